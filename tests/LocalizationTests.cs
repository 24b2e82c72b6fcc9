/*
 * Starts GameConfig on the Korean test platform, then runs HLocalize components over NGUI widgets
 * after one frame step. The OT table "ui" is filled before LoadDefaultOT, and a later LoadOT on
 * the same table updates labels already showing its keys.
 */
using System.Collections.Generic;
using Core.Manager;
using UnityEngine;
using Xunit;

// The language table of GameConfig and HLocalize's labels from the OT tables.
public class LocalizationTests : EngineFixture
{
    [Fact]
    public void TextsAndFontsFollowThePlatformLanguage()
    {
        GameConfig config = StartConfig(PlatformDataEnum.ixdevikKoreaTest);
        Assert.Equal("종료?", config.GetLanguageById(LanguageId.ExitGameHint));
        Assert.Equal(new[] { "kr", "kr2" }, config.GetFonts());
        // The KR table lacks Notice, and the missing id throws instead of falling back to another
        // table.
        Assert.Throws<KeyNotFoundException>(() => config.GetLanguageById(LanguageId.Notice));
    }

    [Fact]
    public void HLocalizeSetsLabelInputAndBackgroundFromTheTablesWithItsAlignment()
    {
        StartConfig(PlatformDataEnum.ixdevikKoreaTest);
        OTManager.instance.Clear();
        OTManager.instance.AddOT("ui", "title\t제목\nhint\t입력\n");
        OTManager.instance.LoadDefaultOT();

        GameObject box = new GameObject("box");
        UISprite background = box.AddComponent<UISprite>();
        background.width = 150;
        UILabel label = new GameObject("title").AddComponent<UILabel>();
        label.transform.parent = box.transform;
        label.width = 300;
        HLocalize title = label.gameObject.AddComponent<HLocalize>();
        title.key = "title";
        title.needSprite = true;
        // normal holds the default layout; special entries are picked by language, and the KR one
        // applies here because the platform language is Korean.
        title.normal = new LocalizeData { maxWidth = 200, lrInterval = 10, needSprite = true, alignment = JZAlignment.Left };
        title.special = new[] { new LocalizeData { language = Language.KR, maxWidth = 240, lrInterval = 20, needSprite = true,
            alignment = JZAlignment.right, localPosition = new Vector3(5, 0, 0) } };

        UIInput input = new GameObject("input").AddComponent<UIInput>();
        input.label = new GameObject("label").AddComponent<UILabel>();
        input.label.transform.parent = input.transform;
        input.label.text = "typed";
        HLocalize hint = input.label.gameObject.AddComponent<HLocalize>();
        hint.key = "hint";
        hint.normal = new LocalizeData { maxWidth = 200 };
        FrameLoop.Step();

        // The Korean entry: the label shrinks to 240, the background grows to 240 + 2 * 20, text on the right.
        Assert.Equal("제목", label.text);
        Assert.Equal(240, label.width);
        Assert.Equal(UILabel.Overflow.ShrinkContent, label.overflowMethod);
        Assert.Equal(280, background.width);
        Assert.Equal(NGUIText.Alignment.Right, label.alignment);
        Assert.Equal(new Vector3(5, 0, 0), label.transform.localPosition);
        // On an input's label the text goes to the input's defaultText, and the typed text stays.
        Assert.Equal("입력", input.defaultText);
        Assert.Equal("typed", input.label.text);

        // Reloading "ui" updates the label at once, and UpdateContent rewrites a cleared label
        // from the table.
        OTManager.instance.LoadOT("title\t새 제목\n", "ui");
        Assert.Equal("새 제목", label.text);
        label.text = "";
        title.UpdateContent();
        Assert.Equal("새 제목", label.text);
        HLocalize.Init(null);
    }
}
