/*
 * Checks the screen effects against the engine fixture's record of drawn quads. Each draw adds a
 * material and colour to GL.quads, which Drawn reads as shader names and then clears. The tests
 * step frames with FrameLoop and check quads, layers, camera settings and which objects are
 * active. Table builds the LuaTable that the effect methods take, through a Lua vararg function.
 * BuildScene starts the scene and sets up the UI camera that the guide mask's camera and event
 * settings are checked against.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core;
using LuaInterface;
using UnityEngine;
using Xunit;

public class EffectsTests : LuaStateFixture
{
    Camera mainCam, uiCam;
    UICamera uiEvents;

    public EffectsTests()
    {
        // GL.quads is static, so quads left by earlier tests are cleared first.
        GL.quads.Clear();
    }

    // A Lua table {...} of the items, as the game's scripts pass them.
    LuaTable Table(params object[] items)
    {
        // Calling the Lua function with the items returns {...}, a table holding them in order.
        return (LuaTable)((LuaFunction)lua.DoString("return function(...) return {...} end")[0]).Call(items)[0];
    }

    // The shader names of the quads drawn since the last call.
    string Drawn()
    {
        string names = string.Join(",", GL.quads.Select(q => q.Key.shader.name));
        GL.quads.Clear();
        return names;
    }

    // The scene, its UI camera orthographic with 2D events, started.
    void BuildScene()
    {
        Scene scene = StartScene();
        // Scene.disableTouch is static, so a lock left by an earlier test is cleared first.
        Scene.ResetDisableTouch();
        FrameLoop.Step();
        mainCam = scene.mainCamera;
        uiCam = scene.uiCamera2D;
        uiCam.orthographic = true;
        uiEvents = uiCam.GetComponent<UICamera>();
        uiEvents.eventType = UICamera.EventType.UI_2D;
    }

    [Fact]
    public void FadeRampsTheColourInHoldsAndRampsOutCallingBackAtTheMiddleAndEnd()
    {
        // At 0.25 per frame with 0.5 per phase, each ramp takes two steps: alpha climbs to 0.4
        // then 0.8 and falls to 0.4 then 0. The Fade call draws its first quad at once, so the
        // first step flushes two values; mid runs once the fade-in is done, and end runs a frame
        // after alpha reaches 0.
        FrameLoop.deltaTime = 0.25f;
        FrameLoop.Step();
        List<string> log = new List<string>();
        System.Action flush = () =>
        {
            foreach (KeyValuePair<Material, Color> q in GL.quads)
                log.Add(q.Value.a.ToString("0.##"));
            GL.quads.Clear();
        };
        ScreenEffect.instance.Fade(() => { flush(); log.Add("end"); }, () => { flush(); log.Add("mid"); }, new Color(1, 0, 0, 0.8f), 0.5f, 0.5f, 0.5f);
        // The quad keeps the colour's red and uses the plane shader without zTest.
        Assert.Equal((1f, "Plane/No zTest"), (GL.quads[0].Value.r, GL.quads[0].Key.shader.name));
        for (int i = 0; i < 7; i++)
        {
            FrameLoop.Step();
            flush();
            log.Add("|");
        }
        Assert.Equal("0.4 0.8 | mid 0.8 | 0.8 | 0.4 | 0 | end | |", string.Join(" ", log));

        // Phases of no time are skipped: both callbacks run at once.
        log.Clear();
        ScreenEffect.instance.Fade(() => log.Add("end"), () => log.Add("mid"), Color.black, 0f, 0f, 0f);
        Assert.Equal(new[] { "mid", "end" }, log);
    }

    [Fact]
    public void GuideMaskDimsTheScreenAroundItsTargetsUntilStopped()
    {
        BuildScene();
        GameObject button = new GameObject("button"), other = new GameObject("other");
        button.transform.position = new Vector3(1, 2, 0);
        // On a device that writes a decimal comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // CurrentCulture is shared by the thread, so it is restored in finally even if the call
        // throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The string entry is not a GameObject; only the button is moved.
        try { GuideMaskEffect.ApplyGuideMaskEffect(Table(button, "not an object"), true, 0.6f); }
        finally { CultureInfo.CurrentCulture = culture; }
        FrameLoop.Step();

        // Targets are moved to z -11. The mask camera, made under the UI camera's parent, stays
        // disabled, culls only layer 5 and has a depth of -100.
        Assert.True(button.transform.position == new Vector3(1, 2, -11));
        Camera mask = uiCam.transform.parent.Find("GuideMaskEffect").GetComponent<Camera>();
        Assert.False(mask.enabled);
        Assert.Equal((-100f, -28f, -8f, CameraClearFlags.Nothing, 1 << 5, true), (mask.depth, mask.nearClipPlane, mask.farClipPlane, mask.clearFlags, mask.cullingMask, mask.orthographic));
        UICamera maskEvents = mask.GetComponent<UICamera>();
        Assert.Equal(UICamera.EventType.UI_2D, maskEvents.eventType);
        // While the mask is up, the mask camera's events use the default layer and the UI camera's
        // are limited to notLayer; Stop restores defaltLayer.
        Assert.Equal(Scene.instance.defaltLayer, (int)maskEvents.eventReceiverMask);
        Assert.Equal(Scene.instance.notLayer, (int)uiEvents.eventReceiverMask);
        Assert.Equal("Hidden/uiGrayMask", Drawn());

        // New targets replace the old ones; without the grey mask no quad is drawn.
        GuideMaskEffect.ApplyGuideMaskEffect(Table(other), false);
        FrameLoop.Step();
        // The replaced target goes back to z 0.
        Assert.Equal(0f, button.transform.position.z);
        Assert.Equal(-11f, other.transform.position.z);
        Assert.Equal("", Drawn());

        GuideMaskEffect.StopGuideMaskEffect();
        // One frame after Stop, the focus component, the mask camera and the effect are gone, z is
        // restored and touch is enabled again.
        FrameLoop.Step();
        Assert.Null(other.GetComponent<FocusUIObject>());
        Assert.Equal(0f, other.transform.position.z);
        Assert.Null(uiCam.transform.parent.Find("GuideMaskEffect"));
        Assert.Null(uiCam.GetComponent<GuideMaskEffect>());
        Assert.False(Scene.disableTouch);
        Assert.Equal(Scene.instance.defaltLayer, (int)uiEvents.eventReceiverMask);
    }

    [Fact]
    public void SceneMaskRendersItsTargetLayerAndPostRenderRunsHandlersByPriority()
    {
        // The scene mask's two shaders are written as resources for this test.
        WriteResource("Shader/DepthOnly.shader", "Shader \"DepthOnly\" { }");
        WriteResource("Shader/MaskWithCutoutTex.shader", "Shader \"MaskWithCutoutTex\" { }");
        BuildScene();
        GameObject npc = new GameObject("npc"), body = new GameObject("body");
        body.transform.parent = npc.transform;
        // The target and its child move to layer 22, the main camera's events are limited to that
        // layer, and a camera named xx renders it into the shared blur texture.
        GuideSceneMaskEffect.ApplyGuideSceneMaskEffect(npc);
        FrameLoop.Step();

        Assert.Equal((22, 22, 1 << 22), (npc.layer, body.layer, mainCam.eventMask));
        Assert.NotEqual(0, mainCam.cullingMask & 1 << 22);
        Camera copy = GameObject.Find("xx").GetComponent<Camera>();
        RenderTexture rt = RenderTextureMgr.instance.CreateScreenBlurRT();
        Assert.Same(rt, copy.targetTexture);
        Assert.Equal((1 << 22, CameraClearFlags.Nothing, DepthTextureMode.Depth, 0.8f), (copy.cullingMask, copy.clearFlags, copy.depthTextureMode, copy.backgroundColor.a));
        // The drawn quad samples that same texture.
        Assert.Same(rt, GL.quads[0].Key.GetTexture("_MainTex"));
        Assert.Equal("MaskWithCutoutTex", Drawn());

        // Added later, the guide mask still draws first; a new screen size gets a new texture.
        GuideMaskEffect.ApplyGuideMaskEffect(Table());
        // After a change of Screen.width, the copy camera renders into a texture of the new width.
        Screen.width = 640;
        FrameLoop.Step();
        Assert.Equal("Hidden/uiGrayMask,MaskWithCutoutTex", Drawn());
        Assert.Equal(640, copy.targetTexture.width);

        // A disabled handler stays registered and draws nothing.
        GuideSceneMaskEffect effect = mainCam.GetComponent<GuideSceneMaskEffect>();
        effect.enabled = false;
        effect.AddPostRenderEffect(uiCam, CameraPostRender.PostRenderPriority.GuideSceneMaskEffect);
        FrameLoop.Step();
        Assert.Equal("Hidden/uiGrayMask", Drawn());
        effect.enabled = true;
        FrameLoop.Step();
        Assert.Equal("Hidden/uiGrayMask,MaskWithCutoutTex", Drawn());

        GuideSceneMaskEffect.StopGuideSceneMaskEffect();
        GuideMaskEffect.StopGuideMaskEffect();
        // Two frames let both stops take effect, Drawn discards what they drew, and one more frame
        // must draw nothing.
        FrameLoop.Run(2);
        Drawn();
        FrameLoop.Step();
        Assert.Equal("", Drawn());
        // Layers return to 0, and eventMask to -1, every layer.
        Assert.Equal((0, 0, -1), (npc.layer, body.layer, mainCam.eventMask));
        Assert.Null(GameObject.Find("xx"));
        Assert.Null(mainCam.GetComponent<GuideSceneMaskEffect>());
    }

    static GameObject At(string name, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(0, 0, z);
        return go;
    }

    [Fact]
    public void CameraActiveMgrShowsWhatMeetsTheFrustumOrHandsItToTheTypesHandler()
    {
        mainCam = new GameObject("Main Camera").AddComponent<Camera>();
        mainCam.tag = "MainCamera";
        // The camera sits at the origin looking along +z: z 10 is in view and -10 behind it; extra
        // is managed only in the last part.
        GameObject front = At("front", 10), behind = At("behind", -10), walker = At("walker", -10), tall = At("tall", -2), flag = At("flag", 10), extra = At("extra", 10);
        // Only the collider's box scaled by 2 (z from -5 to 1) reaches past the near plane.
        tall.AddComponent<BoxCollider>().size = new Vector3(1, 1, 3);
        tall.transform.localScale = Vector3.one * 2;
        List<string> handled = new List<string>();
        System.Func<string> shown = () => string.Join("", System.Array.ConvertAll(new[] { front, behind, tall, walker, flag, extra }, g => g.activeSelf ? "1" : "0"));
        CameraActiveMgr.Clear();
        CameraActiveMgr.InitScene();
        CameraActiveMgr.SetHandler(2, (go, show) => handled.Add(go.name + "=" + show));
        // The true flag marks walker as the only entry whose transform is read again after being
        // added.
        CameraActiveMgr.AddActives(Table(front, behind, tall), 1, false);
        CameraActiveMgr.AddActive(walker, 1, true);
        CameraActiveMgr.AddActive(flag, 2, false);
        CameraActiveMgr.UpdateAll();
        // front and tall are shown, behind and walker hidden; flag is a type 2 entry, so it is not
        // toggled, only reported to the handler.
        Assert.Equal("101011", shown());

        // Movable entries follow their transform; Update(type) touches that type only.
        walker.transform.position = new Vector3(0, 0, 10);
        CameraActiveMgr.Update(1);
        Assert.Equal("101111", shown());
        CameraActiveMgr.EnableType(1, false);
        CameraActiveMgr.UpdateAll();
        Assert.Equal("000011", shown());
        CameraActiveMgr.EnableType(1, true);
        // Enabling a type shows all its entries at once, even those out of view, until the next
        // update.
        Assert.Equal("111111", shown());
        CameraActiveMgr.EnableType(2, false);
        CameraActiveMgr.UpdateAll();
        Assert.Equal("101111", shown());
        // flag stays active throughout, and the handler gets each result, ending with false once
        // type 2 is disabled.
        Assert.Equal(new[] { "flag=True", "flag=True", "flag=False" }, handled);

        // Turned round: a removed entry and one refused as a duplicate (the whole list) are left alone.
        CameraActiveMgr.RemoveActive(front);
        CameraActiveMgr.AddActives(Table(extra, behind), 1, false);
        mainCam.transform.rotation = Quaternion.Euler(0, 180, 0);
        FrameLoop.Step();
        CameraActiveMgr.UpdateAll();
        // Facing -z, behind is shown and walker hidden; front is no longer managed and extra was
        // never added, so both stay as they were.
        Assert.Equal("111011", shown());

        // At the cap a new entry is refused until a destroyed one is dropped.
        int cap = CameraActiveMgr.maxActive;
        try
        {
            // Four entries remain (behind, tall, walker, flag), so extra is refused and stays
            // active though out of view; after UpdateAll drops the destroyed behind, extra is
            // taken and hidden.
            CameraActiveMgr.maxActive = 4;
            CameraActiveMgr.AddActive(extra, 1, false);
            CameraActiveMgr.UpdateAll();
            Assert.True(extra.activeSelf);
            Object.Destroy(behind);
            FrameLoop.Step();
            CameraActiveMgr.UpdateAll();
            CameraActiveMgr.AddActive(extra, 1, false);
            CameraActiveMgr.UpdateAll();
            Assert.False(extra.activeSelf);
        }
        finally
        {
            // maxActive is static, so it is restored for the other tests.
            CameraActiveMgr.maxActive = cap;
        }
    }

    [Fact]
    public void BecameVisibleCallsBackAsItsRendererEntersAndLeavesTheMainCameraView()
    {
        BuildScene();
        GameObject npc = new GameObject("npc");
        npc.AddComponent<MeshRenderer>();
        npc.transform.position = new Vector3(0, 0, -10);
        List<bool> calls = new List<bool>();
        npc.AddComponent<BecameVisible>().OnVisible = calls.Add;
        FrameLoop.Step();
        npc.transform.position = new Vector3(0, 0, 10);
        FrameLoop.Run(2);
        npc.transform.position = new Vector3(0, 100, 10);
        FrameLoop.Step();
        // Only changes are reported: nothing while the renderer starts out of view, true when it
        // enters, false when it leaves.
        Assert.Equal(new[] { true, false }, calls);
    }

    [Fact]
    public void ShadowProjectorCameraAndShadowTextureFollowTheTarget()
    {
        Screen.width = 512;
        Screen.height = 256;
        Transform target = new GameObject("hero").transform;
        target.position = new Vector3(5, 0, 5);
        GameObject go = new GameObject("shadow");
        Projector pj = go.AddComponent<Projector>();
        pj.material = new Material(Shader.Find("Projector/Shadow"));
        pj.orthographic = true;
        pj.orthographicSize = 3;
        pj.farClipPlane = 50;
        SimpleShadowProjector sp = go.AddComponent<SimpleShadowProjector>();
        sp.trfTarget = target;
        // After one frame the projector has a disabled camera that renders into a screen-sized
        // texture, which the projector's material samples as _ShadowTex.
        FrameLoop.Step();

        Camera cam = go.GetComponent<Camera>();
        Assert.False(cam.enabled);
        Assert.Equal((512, 256), (cam.targetTexture.width, cam.targetTexture.height));
        Assert.Same(cam.targetTexture, pj.material.GetTexture("_ShadowTex"));
        Assert.Equal((CameraClearFlags.SolidColor, 0f, true, 3f, 50f, RenderingPath.Forward), (cam.clearFlags, cam.backgroundColor.a, cam.orthographic, cam.orthographicSize, cam.farClipPlane, cam.renderingPath));
        Quaternion angle = Quaternion.Euler(145, 45, 0);
        // The camera sits 10 units back from the target along the rotation Euler(145, 45, 0), and
        // follows the target when it moves.
        Assert.True((go.transform.position - (target.position + angle * Vector3.back * 10)).magnitude < 1e-4f);

        target.position = Vector3.zero;
        FrameLoop.Step();
        Assert.True((go.transform.position - angle * Vector3.back * 10).magnitude < 1e-4f);
        // SetCullingMask passes its value straight to the shadow camera.
        sp.SetCullingMask(1 << 9);
        Assert.Equal(1 << 9, cam.cullingMask);
    }
}
