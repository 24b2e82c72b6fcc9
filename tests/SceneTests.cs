/*
 * Drives SceneManager's two-step scene change, Scene's cameras, layers, touch switch and skybox,
 * CameraZoom's gestures and SceneInfoGetManager's Lua output against a stand-up engine with the
 * Script globals loaded. Scene changes go out to Lua, come back through LuaOnRsp0x0302, then load
 * the terrain at once and the level over later frames while progress is reported.
 */
using System.Collections.Generic;
using System.IO;
using AlvaNia.Scene;
using Core;
using LuaInterface;
using UnityEngine;
using Xunit;

// Scene changes, the scene root, the camera control and scene info, with the game's Lua where they use it.
public class SceneTests : LuaGameFixture
{
    /// <summary>
    /// IReqGotoScene stores its arguments as one string, UpdateCameraConfig counts its calls in
    /// told, and Get hands any global back to C#.
    /// </summary>
    const string Script = @"
        GameSceneManager = {}
        function GameSceneManager.IReqGotoScene(id, ln, tf) asked = id .. ',' .. ln .. ',' .. tf end
        told = 0
        function UpdateCameraConfig() told = told + 1 end
        function Get(name) return _G[name] end";

    /// <summary>
    /// Values come back as Lua values, so numbers arrive as double, hence the 3.0 compared with
    /// told.
    /// </summary>
    static object Lua(string name)
    {
        return Call("Get", name)[0];
    }

    [Fact]
    public void GotoSceneAsksLuaThenLoadsTheTerrainAndTheLevelThroughLoading()
    {
        // useLocalAssets makes the terrain and the light prefab load from the Resources files
        // written below.
        StartGame(Script, c => c.useLocalAssets = true);
        MapTests.WriteTerrain("town01", "...", ".#.", "...");
        WriteResource("Prefabs/Others/Directional_light.prefab", "{\"name\": \"Directional_light\", \"components\": []}");
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
        GameObject old = new GameObject("OldScene");
        List<float> progress = new List<float>();
        int loaded = 0;
        bool before = false;

        // GotoScene only asks Lua: asked becomes the scene id, the second argument and the last
        // one, "5,2,1", and nothing loads yet.
        SceneManager.GetIns().GotoScene("5", 2, "town01", () => before = true, id => loaded = id, progress.Add, 1);
        Assert.Equal("5,2,1", Lua("asked"));
        // The reply runs the before callback and reads the terrain at once; in the 3 x 3 map the
        // middle cell, at x 1 and z 1, is the blocked one.
        SceneManager.GetIns().LuaOnRsp0x0302("1001", "town01");
        Assert.True(before);
        Assert.False(MapTerrain.GetInstance().IsWalkable(new Vector3(1, 0, 1)));
        Assert.True(MapTerrain.GetInstance().IsWalkable(new Vector3(2, 0, 1)));

        // The id passed to the loaded callback is the one parsed from the reply string, 1001.
        Assert.True(FrameLoop.RunUntil(() => loaded != 0, 10));
        Assert.Equal(1001, loaded);
        Assert.Equal("Loading", Application.loadedLevelName);
        // Loading the level destroys objects of the old scene.
        Assert.True(old == null);
        // The bar climbs a percent a frame while the level loads, then shows the end.
        Assert.Equal(0.01f, progress[0]);
        Assert.Equal(1f, progress[progress.Count - 1]);
        // Entry i is (i + 1) / 100, so the third report is 0.03; only the last entry breaks the
        // run and jumps to 1.
        for (int i = 0; i < progress.Count - 1; i++)
            Assert.Equal((i + 1) / 100f, progress[i], 4);

        // The first call creates the light from Prefabs/Others/Directional_light, which is why
        // GameObject.Find succeeds after it; later calls only switch it.
        SceneManager.GetIns().SetLightActive(true);
        GameObject light = GameObject.Find("Directional_light");
        SceneManager.GetIns().SetLightActive(false);
        Assert.False(light.activeSelf);
        SceneManager.GetIns().SetLightActive(true);
        Assert.True(light.activeSelf);
    }

    /// <summary>
    /// Steps AssetMgr every frame so its bundle loads advance while FrameLoop runs.
    /// </summary>
    public class AssetStep : MonoBehaviour
    {
        void Update()
        {
            AssetMgr.instance.Step();
        }
    }

    [Fact]
    public void UpdateModeLoadsTheSceneBundlesAsTheFirstHalfOfTheBar()
    {
        StartGame(Script);
        AssetMgr.useUpdate = true;
        string cache = Path.Combine(Application.persistentDataPath, "assets") + "/";
        AssetConst.localCacheURI = cache;
        AssetConst.www_localCacheURI = "file://" + cache;
        MapTests.WriteTerrain("town01", "...", ".#.", "...");
        Directory.CreateDirectory(cache + "Terrains");
        // The terrain is moved, not copied, so the walkable check after the reply can only pass if
        // the terrain was read from the cache bundle.
        File.Move(Path.Combine(Application.dataPath, "Resources/Terrains/town01.bytes"), cache + "Terrains/town01.unity3d");
        Directory.CreateDirectory(cache + "Scenes/town_com");
        File.WriteAllText(cache + "Scenes/town_com/town_com.unity3d", "group");
        File.WriteAllText(cache + "Scenes/town01.unity3d", "level");
        GameObject loader = new GameObject("SceneLoader");
        loader.AddComponent<SceneLoader>();
        loader.AddComponent<AssetStep>();
        List<float> progress = new List<float>();
        int loaded = 0;

        SceneManager.GetIns().GotoScene("5", 2, "town01", null, id => loaded = id, progress.Add, 1);
        SceneManager.GetIns().LuaOnRsp0x0302("1002", "town01");
        Assert.True(MapTerrain.GetInstance().IsWalkable(new Vector3(2, 0, 1)));
        Assert.True(FrameLoop.RunUntil(() => loaded != 0, 10));
        Assert.Equal(1002, loaded);
        Assert.Equal("Scenes/town01", AssetMgr.instance.GetSceneLevel());
        Assert.Equal("Scenes/town_com/town_com", AssetMgr.instance.GetSceneLevelGroup());
        // The bundles fill the first half of the bar, the level the second.
        int level = progress.FindIndex(p => p > 0.5f);
        Assert.All(progress.GetRange(0, level), p => Assert.True(p <= 0.5f));
        Assert.Equal(0.505f, progress[level], 4);
        Assert.Equal(1f, progress[progress.Count - 1]);
    }

    // The scene with a viewport and a skybox on the main camera and the name panel under the UI root, started.
    static Scene StartSkyScene()
    {
        Scene scene = StartScene();
        Camera.main.rect = new Rect(0, 0.1f, 1, 0.8f);
        Camera.main.gameObject.AddComponent<Skybox>();
        new GameObject("NamePanel").transform.SetParent(GameObject.Find("UIRootPrefab").transform);
        // The two frames run after the skybox and panel are added, so the scene's lookups include
        // them.
        FrameLoop.Run(2);
        return scene;
    }

    [Fact]
    public void SceneFindsItsCamerasAndLayersAndSwitchesThem()
    {
        Scene scene = StartSkyScene();
        Assert.Equal("Main Camera", scene.mainCamera.name);
        Assert.Equal("UIRootPrefab", scene.uiLayer2D.name);
        Assert.Equal("NamePanel", scene.uiNameParent.name);
        Assert.Null(scene.uiDropParent);
        // The UI camera copies the main camera's viewport, here the band from 0.1 to 0.9 of the
        // screen height.
        Assert.Equal(scene.mainCamera.rect, scene.uiCamera2D.rect);
        Application.LoadLevel("Loading");
        FrameLoop.Step();
        // Both the camera and the UI root are kept across the load of the Loading level.
        Assert.True(scene.mainCamera != null && scene.uiLayer2D != null);

        scene.mainCamera.cullingMask = 7;
        // ClearCamera zeroes both culling masks; RevertCamera puts back the main camera's earlier
        // 7 and sets the UI camera to layer 5 only.
        scene.ClearCamera();
        Assert.Equal(0, scene.mainCamera.cullingMask + scene.uiCamera2D.cullingMask);
        scene.RevertCamera();
        Assert.Equal(7, scene.mainCamera.cullingMask);
        Assert.Equal(1 << 5, scene.uiCamera2D.cullingMask);

        UICamera events = scene.uiCamera2D.GetComponent<UICamera>();
        // disableTouch acts as a count: two sets of true need two of false before touch is back,
        // and the UI camera's event mask follows, notLayer while held and defaltLayer after.
        Scene.disableTouch = true;
        Scene.disableTouch = true;
        Scene.disableTouch = false;
        Assert.True(Scene.disableTouch);
        Assert.Equal(scene.notLayer, (int)events.eventReceiverMask);
        Scene.disableTouch = false;
        Scene.disableTouch = false;
        Assert.False(Scene.disableTouch);
        Assert.Equal(scene.defaltLayer, (int)events.eventReceiverMask);

        WriteResource("Skybox/Night.mat", "");
        Skybox sky = scene.mainCamera.GetComponent<Skybox>();
        // SetSkyBox loads the material by resource path onto the main camera's Skybox, and null
        // clears it.
        scene.SetSkyBox("Skybox/Night");
        Assert.Equal("Night", sky.material.name);
        scene.SetSkyBox(null);
        Assert.Null(sky.material);
        scene.SetSkyBoxEnable(false);
        Assert.False(sky.enabled);
    }

    // Fingers at (x, y) pairs for one frame.
    static void Touch(params float[] xy)
    {
        // Finger ids run from 0 in order; calling with no pairs lifts every finger, which ends one
        // gesture before the next.
        Touch[] touches = new Touch[xy.Length / 2];
        for (int i = 0; i < touches.Length; i++)
            touches[i] = new Touch { fingerId = i, position = new Vector2(xy[2 * i], xy[2 * i + 1]) };
        Input.SetTouches(touches);
        FrameLoop.Step();
    }

    [Fact]
    public void CameraZoomTurnsPinchesAndDragsIntoTheCameraConfig()
    {
        StartGame(Script, c => c.useLocalAssets = true);
        GameConfig config = GameConfig.instance;
        // CameraZoom takes its starting distance from this stored value, so the config shows 10
        // after its first frame.
        PlayerPrefs.SetFloat(CameraZoom.CAMERQ_ZOOM_DISTANCE, 10);
        Scene scene = StartSkyScene();
        scene.mainCamera.gameObject.AddComponent<CameraZoom>();
        FrameLoop.Step();
        Assert.Equal(10, config.cameraDistance);

        // Fingers 100 apart, then 110: 10 closer and flatter by 0.13 each; then 10 apart: clamped far and steep.
        Touch(100, 100, 200, 100);
        Touch(100, 100, 210, 100);
        // The pinch went from 100 to 110 apart, and 10 times 0.13 gives the 1.3 drop from 10 to
        // 8.7.
        Assert.Equal(8.7f, config.cameraDistance, 4);
        Assert.Equal(37.7f, config.cameraAngle, 4);
        Touch(100, 100, 110, 100);
        Assert.Equal(14f, config.cameraDistance);
        Assert.Equal(38f, config.cameraAngle);
        // The clamped distance and angle are saved to PlayerPrefs as soon as they change.
        Assert.Equal(14f, PlayerPrefs.GetFloat(CameraZoom.CAMERQ_ZOOM_DISTANCE));
        Assert.Equal(38f, PlayerPrefs.GetFloat(CameraZoom.CAMERQ_ZOOM_ANGLE));

        // One finger from (100, 140) to (110, 144): 14 along both axes turns the lens by 2.8.
        Touch();
        Touch(100, 140);
        Touch(110, 144);
        Assert.Equal(-42.2f, config.cameraLensRotation, 4);
        Assert.Equal(-42.2f, PlayerPrefs.GetFloat(CameraZoom.CAMERQ_ZOOM_ANGLE_Y), 4);
        // told is 3 because only three frames changed the config: the wider pinch, the narrow
        // pinch and the drag; the first two-finger frame and the first one-finger frame only set
        // where a gesture starts.
        Assert.Equal(3.0, Lua("told"));

        // While camera operation is off the touch changes nothing, and CameraResetDefault sets the
        // defaults without calling UpdateCameraConfig, so told stays 3.
        Scene.EnableCameraOpreate(false);
        Touch(150, 150);
        scene.CameraResetDefault();
        Assert.Equal(new[] { -45f, 35f, 11f }, new[] { config.cameraLensRotation, config.cameraAngle, config.cameraDistance });
        Assert.Equal(3.0, Lua("told"));
    }

    [Fact]
    public void SceneInfoComesAsLuaSource()
    {
        SceneInfoGetManager info = new SceneInfoGetManager();
        // Without a MounLans object the source still parses and returns nil.
        Assert.Equal("return nil;", info.GetMountLangInfos());
        Transform mounts = new GameObject("MounLans").transform;
        mounts.position = new Vector3(10, 0, 0);
        foreach (string id in new[] { "3", "4" })
        {
            GameObject point = new GameObject("point" + id);
            point.transform.SetParent(mounts, false);
            // Positions are reported in world space: the parent's x 10 plus local x 3 and 4 gives
            // 13 and 14.
            point.transform.localPosition = new Vector3(int.Parse(id), 1.5f, -2);
            MonutLangInfo mount = point.AddComponent<MonutLangInfo>();
            mount.trigger_radius = "2.5";
            mount.mount_id = id;
        }
        using (LuaState lua = new LuaState())
        {
            // Each piece of source is a chunk body ending in return, so it is wrapped in a
            // function and called to get its table.
            object[] r = lua.DoString("local m = (function() " + info.GetMountLangInfos() + " end)()\n" +
                "local s = (function() " + info.StringToArray("魔a") + " end)()\n" +
                "return #m, m[2].x, m[2].y, m[2].z, m[2].trigger_radius, m[2].mount_id, m[1].x, s[1], s[2]");
            // The second entry is mount 4; trigger_radius and mount_id come back as numbers, and
            // StringToArray keeps the non-ASCII character as one element.
            Assert.Equal(new object[] { 2.0, 14.0, 1.5, -2.0, 2.5, 4.0, 13.0, "魔", "a" }, r);
        }
        // StringTonString puts each character on its own line, each followed by a newline.
        Assert.Equal("a\nb\n", info.StringTonString("ab"));
    }
}
