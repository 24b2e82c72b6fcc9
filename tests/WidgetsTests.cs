/*
 * Builds small NGUI hierarchies by hand and lets FrameLoop run frames so the scripts' Start and
 * Update happen. The tests then inspect the widgets, sprites, materials and transforms the scripts
 * changed. Values are changed on the components between frames to see how each script follows
 * them, and clicks are delivered through SendMessage.
 */
using UnityEngine;
using Xunit;

// NGUI widget scripts as the engine runs them; clicks are sent as UICamera sends them (SendMessage "OnClick").
public class WidgetsTests : EngineFixture
{
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Setting the parent through the transform keeps the new object's world position.
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void SymbolLabelTurnsAtlasCodesIntoSpritesAndLeavesOthersAsText()
    {
        GameObject go = new GameObject("label");
        UILabel label = go.AddComponent<UILabel>();
        label.pivot = UIWidget.Pivot.TopLeft;
        label.width = 400;
        // 05 is in the atlas and 07 is not, so only #05# should become a sprite.
        label.text = "ab#05#cd#07#";
        UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
        atlas.spriteList.Add(new UISpriteData { name = "05" });
        SymbolLabel symbols = go.AddComponent<SymbolLabel>();
        symbols.label = label;
        symbols.atlas = atlas;
        FrameLoop.Step();

        // UpdateLabel returns true when it placed a symbol, and false when it placed none.
        Assert.True(symbols.UpdateLabel());

        // 16-pixel characters: the code becomes "=*" (two characters, the symbol's 32 pixels) on a new second line.
        Assert.Equal("\nab[00000000]=*[-]cd#07#", label.text);
        UISprite sprite = Assert.Single(go.GetComponentsInChildren<UISprite>());
        Assert.Equal("05", sprite.spriteName);
        Assert.Equal(new Vector3(40, -24, 0), sprite.transform.localPosition);
        Assert.Equal(32, sprite.width);
        // The sprite draws one depth above the label, so it shows over the text.
        Assert.Equal(label.depth + 1, sprite.depth);

        label.text = "x#07#";
        Assert.False(symbols.UpdateLabel());
        Assert.Equal("x#07#", label.text);
        // Without a matching code, the text is left as it was and the earlier sprite is removed.
        Assert.Empty(go.GetComponentsInChildren<UISprite>());

        // Another label, its SymbolLabel given only an atlas: it finds its label, and the returned sprite takes that atlas.
        GameObject other = new GameObject("other");
        other.AddComponent<UILabel>().text = "#05#";
        SymbolLabel otherSymbols = other.AddComponent<SymbolLabel>();
        otherSymbols.atlas = Object.Instantiate(atlas);
        FrameLoop.Step();
        Assert.True(otherSymbols.UpdateLabel());
        Assert.Same(otherSymbols.atlas, other.GetComponentInChildren<UISprite>().atlas);
    }

    [Fact]
    public void UISliderColorsFollowsTheSliderAcrossTheColourSteps()
    {
        GameObject bar = new GameObject("bar");
        UISlider slider = bar.AddComponent<UISlider>();
        UISprite sprite = new GameObject("fg").AddComponent<UISprite>();
        sprite.alpha = 0.5f;
        bar.AddComponent<UISliderColors>().sprite = sprite;

        slider.value = 0.75f;
        FrameLoop.Step();
        // At 0.75 the colour is halfway between the step colour below and full green, while the
        // sprite's alpha of 0.5 is kept.
        Assert.Equal(new Color(0.5f, (0.921568632f + 1f) / 2, 0.0156862754f / 2, 0.5f), sprite.color);
        slider.value = 1f;
        FrameLoop.Step();
        Assert.Equal(new Color(0, 1, 0, 0.5f), sprite.color);
    }

    [Fact]
    public void CommonHelpPanelTogglesOnHelpButtonAndMask()
    {
        GameObject help = new GameObject("help");
        help.AddComponent<UIButton>();
        GameObject panel = Child(help, "helpPanel");
        GameObject mask = Child(panel, "mask");
        mask.AddComponent<UIButton>();
        help.AddComponent<CommonHelpPanel>();
        FrameLoop.Step();

        help.SendMessage("OnClick");
        // The panel starts active, so the first click hides it and the second shows it; a click on
        // its mask hides it.
        Assert.False(panel.activeSelf);
        help.SendMessage("OnClick");
        Assert.True(panel.activeSelf);
        mask.SendMessage("OnClick");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void LoadLuaPanelStartsEmptyAndSetProgressMovesTheBar()
    {
        GameObject go = new GameObject("LoadLuaPanel");
        // The object stays inactive while _slider is assigned, so Awake and OnEnable run only
        // after the slider is set.
        go.SetActive(false);
        UISlider slider = Child(go, "slider").AddComponent<UISlider>();
        LoadLuaPanel panel = go.AddComponent<LoadLuaPanel>();
        panel._slider = slider;
        go.SetActive(true);
        FrameLoop.Step();

        // Starting the panel resets the slider to 0, and SetProgress writes its value straight to
        // the slider.
        Assert.Equal(0f, slider.value);
        panel.SetProgress(0.4f);
        Assert.Equal(0.4f, slider.value);
    }

    [Fact]
    public void Tutorial5SetsChildTweenDurationsFromTheProgressBar()
    {
        GameObject go = new GameObject("tutorial");
        Tutorial5 tutorial = go.AddComponent<Tutorial5>();
        TweenPosition move = Child(go, "arrow").AddComponent<TweenPosition>();
        TweenRotation turn = Child(go, "hand").AddComponent<TweenRotation>();
        UISlider slider = new GameObject("speed").AddComponent<UISlider>();
        EventDelegate.Add(slider.onChange, tutorial.SetDurationToCurrentProgress);
        FrameLoop.Step();

        slider.value = 0.5f;
        // The slider value reaches Tutorial5 through onChange; at 0.5 both child tweens get 1.25
        // seconds.
        Assert.Equal(1.25f, move.duration);
        Assert.Equal(1.25f, turn.duration);
    }

    [Fact]
    public void WindowAutoYawTurnsWithItsPlaceInTheView()
    {
        // The main camera renders layer 0 and the UI camera renders layer 5; the window is on
        // layer 5, so WindowAutoYaw picks the UI camera.
        new GameObject("main").AddComponent<Camera>().cullingMask = 1;
        Camera ui = new GameObject("uiCamera").AddComponent<Camera>();
        ui.orthographic = true;
        ui.orthographicSize = 1;
        ui.aspect = 1;
        ui.cullingMask = 1 << 5;
        GameObject window = new GameObject("window");
        window.layer = 5;
        window.transform.position = new Vector3(0.5f, 0, 0);
        WindowAutoYaw yaw = window.AddComponent<WindowAutoYaw>();

        FrameLoop.Step();
        Assert.Same(ui, yaw.uiCamera);
        // With orthographic size 1 and aspect 1 the view spans -1..1. At x 0.5, halfway to the
        // right edge, the yaw is 10 degrees; at x -1, the left edge, it is -20.
        Assert.True(Quaternion.Euler(0, 10, 0) == window.transform.localRotation);
        window.transform.position = new Vector3(-1, 0, 0);
        FrameLoop.Step();
        Assert.True(Quaternion.Euler(0, -20, 0) == window.transform.localRotation);
        yaw.enabled = false;
        // Disabling the script restores the identity rotation at once, without a frame.
        Assert.True(Quaternion.identity == window.transform.localRotation);
    }

    [Fact]
    public void ParticleSystemClipperGivesTheMaterialThePanelClipRange()
    {
        GameObject root = new GameObject("UIRoot");
        root.AddComponent<UIRoot>();
        root.AddComponent<AspectUtility>();
        GameObject panelGo = Child(root, "panel");
        panelGo.transform.position = new Vector3(1, 0, 0);
        UIPanel panel = panelGo.AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(0, 0, 360, 180);
        GameObject fx = Child(panelGo, "fx");
        Renderer renderer = fx.AddComponent<Renderer>();
        renderer.sharedMaterial = new Material(Shader.Find("Particles/Additive"));
        // renderer.material gives the renderer's own material instance, and later reads return
        // that same object, so mat shows what the clipper sets.
        Material mat = renderer.material;
        fx.AddComponent<ParticleSystemClipper>();

        // 720 pixels of UI are 2 world units: 360 x 180 pixels around (1, 0) span 0.5..1.5 by -0.25..0.25.
        FrameLoop.Run(4);
        Assert.Equal(new Vector4(0.5f, -0.25f, 1.5f, 0.25f), mat.GetVector("_WorldPanelRange"));
        Assert.Equal(1f, mat.GetFloat("_Clip"));

        panel.clipOffset = new Vector2(36, 0);
        FrameLoop.Run(15);
        // At this scale 36 pixels are 0.1 world units, so both x ends move by 0.1.
        Assert.Equal(new Vector4(0.6f, -0.25f, 1.6f, 0.25f), mat.GetVector("_WorldPanelRange"));

        panel.clipping = UIDrawCall.Clipping.None;
        FrameLoop.Run(15);
        // With clipping off, the range is zeroed and _Clip is set to 0.
        Assert.Equal(Vector4.zero, mat.GetVector("_WorldPanelRange"));
        Assert.Equal(0f, mat.GetFloat("_Clip"));
    }

    [Fact]
    public void LanguageSelectionListsKnownLanguagesAndChoosingOneSetsTheLanguage()
    {
        Localization.knownLanguages = new[] { "English", "Chinese" };
        Localization.language = "English";
        GameObject go = new GameObject("languages");
        go.AddComponent<LanguageSelection>();
        FrameLoop.Step();

        UIPopupList list = go.GetComponent<UIPopupList>();
        // The popup's items come from knownLanguages and its value from the current language;
        // choosing an item sets Localization.language.
        Assert.Equal(Localization.knownLanguages, list.items);
        Assert.Equal("English", list.value);
        list.value = "Chinese";
        Assert.Equal("Chinese", Localization.language);
    }
}
