/*
 * Parses version and bundle configs and a loose JsonData object with AlvaNia.Json, checking the
 * numbers derived from version strings and the text of plain and nested values.
 */
using AlvaNia.Json;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void VersionConfigsParseFromJson()
    {
        var config = JsonMapper.ToObject<VersionConfig>("{\"version\":\"1.2.3\",\"os\":\"And\",\"other\":[{\"key\":\"k\",\"value\":\"v\"}]}");
        // versionValue joins the parts of "1.2.3" into 123; "1.10.0" gives 1100, so parts are not
        // padded to a fixed width.
        Assert.Equal(123, config.versionValue);
        Assert.Equal("v", config.other[0].value);

        var bundles = JsonMapper.ToObject<VersionBundleConfig>("{\"version\":\"1.10.0\",\"bundles\":[{\"id\":\"ui\",\"url\":\"ui.unity3d\",\"level\":0,\"crc\":12,\"size\":300,\"isEncrypted\":false}]}");
        Assert.Equal(1100, bundles.versionValue);
        // Bundle size is read as an unsigned number.
        Assert.Equal(300u, bundles.bundles[0].size);
        Assert.Contains("\"id\":\"ui\"", JsonMapper.ToJson(bundles));
    }

    [Fact]
    public void JsonDataReadsKeysAndPlainValues()
    {
        var data = JsonData.ToJsonObject("{\"errMsg\":\"bad\",\"n\":12,\"o\":{\"a\":1}}");
        Assert.True(data.HasKey("errMsg"));
        Assert.False(data.HasKey("none"));
        Assert.Equal("bad", data["errMsg"].ToString());
        Assert.Equal(12, int.Parse(data["n"].ToString()));
        // ToString on an object value gives its JSON text.
        Assert.Equal("{\"a\":1}", data["o"].ToString());
        Assert.Equal("v", JsonMapper.ToObject("{\"k\":\"v\"}")["k"].ToString());
    }
}
