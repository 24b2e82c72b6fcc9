/*
 * Runs the boot scene from BootFixture and checks what the game looks up by name: the UI camera,
 * the skybox, a scene change through a Lua request and response, the error log panel and its
 * buttons, and on Android the back key and the exit panel. Dispose restores SDKHelper.liveness,
 * which the Android test turns off.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AlvaNia.Scene;
using LuaInterface;
using UnityEngine;
using Xunit;

// What the game's code looks up by name on the boot scene and in the game's data, on the running game.
public class BootSceneTests : BootFixture
{
    /// <summary>
    /// Both flags are needed: paragraphs is an instance field and Logger's _logPath is static.
    /// </summary>
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

    public override void Dispose()
    {
        SDKHelper.liveness = true;
        base.Dispose();
    }

    /// <summary>
    /// A key press is seen only on the frame step that follows it.
    /// </summary>
    static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        FrameLoop.Step();
    }

    [Fact]
    public void TheGameFindsItsCamerasAndSkyboxAndChangesScene()
    {
        StartServer(serverRoot);
        // MainRan is true once the Lua main state returns true for isDebug.
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        GameObject ui = GameObject.Find("UIRootPrefab/Camera");
        Assert.Same(ui.GetComponent<UICamera>(), Lua("Core.Utilities.UIUtil.GetMainUICamera()"));
        // A new object on layer 5 with WindowAutoYaw is expected to pick up the same UI camera.
        Assert.Same(ui.GetComponent<Camera>(), new GameObject("Window") { layer = 5 }.AddComponent<WindowAutoYaw>().uiCamera);
        WriteResource("Skybox/Night.mat", "");
        Scene.instance.SetSkyBox("Skybox/Night");
        Assert.Equal("Night", Camera.main.GetComponent<Skybox>().material.name);

        // The Lua manager is replaced so that the scene request stores its id in the global asked.
        LuaClient.GetMainState().DoString("GameSceneManager = { IReqGotoScene = function(id) asked = id end }");
        MapTests.WriteTerrain("town01", "...");
        Directory.CreateDirectory(Cache("Scenes/town_com"));
        // The group and level bundles are placed where the scene load looks for town01 in the
        // cache.
        File.WriteAllText(Cache("Scenes/town_com/town_com.unity3d"), "group");
        File.WriteAllText(Cache("Scenes/town01.unity3d"), "level");
        int loaded = 0;
        SceneManager.GetIns().GotoScene("5", 2, "town01", null, id => loaded = id, null, 1);
        Assert.Equal("5", Lua("asked"));
        // The response brings id 1001 as text, and the completion callback receives it as the int
        // 1001.
        SceneManager.GetIns().LuaOnRsp0x0302("1001", "town01");
        Assert.True(FrameLoop.RunUntil(() => loaded != 0, 10));
        Assert.Equal(1001, loaded);
        Assert.Equal("Loading", Application.loadedLevelName);
        SceneManager.GetIns().SetLightActive(true);
        Assert.NotNull(GameObject.Find("Directional_light"));
    }

    [Fact]
    public void TheUpdatersErrorGoesToTheLogFileAndTheLogPanelWhoseButtonsClearAndCloseIt()
    {
        // No server is started in this test; the updater's error brings up the confirm panel that
        // is awaited here.
        Assert.True(FrameLoop.RunUntil(() => GameObject.Find("UI_LoadConfirmPanel2") != null, 20));
        FrameLoop.Step();
        Engine.instance.ShowLogPanel();
        // This is the panel's live paragraph list, so the clear below empties this same list.
        List<string> shown = (List<string>)typeof(UITextList).GetField("paragraphs", Private)
            .GetValue(Engine.instance._logPanel.GetComponent<LogPanel>().textList);
        Assert.Contains("Error:VersionBehaviour.error:", shown[0]);
        string log = (string)typeof(Logger).GetField("_logPath", Private).GetValue(null);
        Assert.Contains("\nVersionBehaviour.error:", File.ReadAllText(Path.Combine(log, "Error")));

        GameObject panel = Engine.instance._logPanel;
        // SendMessage with OnClick acts as a press of the button.
        panel.transform.Find("btn_clear").SendMessage("OnClick");
        Assert.Empty(shown);
        Assert.Equal("", Engine.instance.GetLogError());
        panel.transform.Find("btn_close").SendMessage("OnClick");
        FrameLoop.Step();
        // Closing destroys the panel and clears the engine's reference, so the next ShowLogPanel
        // creates a new one.
        Assert.True(panel == null && Engine.instance._logPanel == null);
        Engine.instance.ShowLogPanel();
        Assert.NotNull(Engine.instance._logPanel);
    }

    [Fact]
    public void OnAndroidTheBackKeyGoesToLuaOrClosesTheExitPanelThatOpensOnce()
    {
        Restart(RuntimePlatform.Android);
        StartServer(serverRoot);
        Assert.True(FrameLoop.RunUntil(MainRan, 20));
        // Back presses are counted in the Lua global backs, which comes back as the double 1.0.
        LuaClient.GetMainState().DoString("PanelManager = { OnBackDown = function() backs = (backs or 0) + 1 end }");
        Escape();
        Assert.Equal(1.0, Lua("backs"));

        SDKHelper.liveness = false;
        SDKHelper.instance.GetExitPanel();
        // Asking twice in a row still opens only one exit panel.
        SDKHelper.instance.GetExitPanel();
        FrameLoop.Step();
        GameObject panel = SDKHelper.showExitPanelObject;
        Assert.Single(Scene.instance.uiLayer2D.GetComponentsInChildren<ExitPanel>());
        Assert.Equal(GameConfig.instance.GetLanguageById(LanguageId.ExitGameHint), panel.transform.Find("trsContent/txt_label").GetComponent<UILabel>().text);
        panel.transform.Find("trsContent/btn_cancel").SendMessage("OnClick");
        FrameLoop.Step();
        Assert.True(panel == null && !SDKHelper.showExitPanel);

        SDKHelper.instance.GetExitPanel();
        FrameLoop.Step();
        // With the exit panel open, Escape closes it instead of reaching Lua, so backs stays at 1.
        Escape();
        Assert.True(SDKHelper.showExitPanelObject == null && !SDKHelper.showExitPanel);
        Assert.Equal(1.0, Lua("backs"));
        SDKHelper.instance.GetExitPanel();
        FrameLoop.Step();
        // The OK button quits the application, which RunUntilQuit waits for.
        SDKHelper.showExitPanelObject.transform.Find("trsContent/btn_ok").SendMessage("OnClick");
        Assert.True(FrameLoop.RunUntilQuit(0));
    }
}
