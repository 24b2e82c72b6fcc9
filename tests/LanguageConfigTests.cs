/*
 * Checks that a LanguageConfigs asset deserializes from a JSON prefab under Resources, and that
 * GameConfig uses the first table when the platform's language has none.
 */
using UnityEngine;
using Xunit;

public class LanguageConfigTests : EngineFixture
{
    public class LanguageHolder : MonoBehaviour
    {
        public LanguageConfigs languageConfig;
    }

    [Fact]
    public void LanguageTableLoadsFromTheConfigAsset()
    {
        // The KR table names one id and gives the other as the number 0; both must become
        // LanguageId values.
        WriteResource("config.prefab", @"{""name"": ""config"", ""components"": [{""type"": ""LanguageConfigTests+LanguageHolder"", ""fields"": {
            ""languageConfig"": {""tpls"": [
                {""language"": ""ZH_CN"", ""datas"": [{""id"": ""Notice"", ""value"": ""通知""}], ""fonts"": [""cn""]},
                {""language"": ""KR"", ""datas"": [{""id"": ""ExitGameHint"", ""value"": ""exit?""}, {""id"": 0, ""value"": ""notice""}], ""fonts"": []}]}}}]}");
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("config"));
        LanguageConfigs configs = go.GetComponent<LanguageHolder>().languageConfig;

        LanguageConfig kr = System.Array.Find(configs.tpls, t => t.language == Language.KR);
        Assert.Equal(LanguageId.ExitGameHint, kr.datas[0].id);
        // The numeric id 0 reads back as LanguageId.Notice.
        Assert.Equal(LanguageId.Notice, kr.datas[1].id);
        Assert.Equal("通知", configs.tpls[0].datas[0].value);
        Assert.Equal(new[] { "cn" }, configs.tpls[0].fonts);
    }

    [Fact]
    public void APlatformLanguageWithoutATableStartsOnTheFirstTable()
    {
        // The inspector sets VN as the platform language; there is no VN table, so the first,
        // ZH_CN, table supplies texts and fonts.
        GameConfig config = StartConfig(PlatformDataEnum.ixdevikKoreaTest, c => c.platformData = new PlatformData { language = Language.VN });
        Assert.Same(config, GameConfig.instance);
        Assert.Equal("退出游戏?", config.GetLanguageById(LanguageId.ExitGameHint));
        Assert.Equal(new[] { "cn" }, config.GetFonts());
    }
}
