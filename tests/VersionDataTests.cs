/*
 * Parses version JSON into VersionData and checks the patch-step lookups; GetData gives back
 * exactly the text it was set from, and non-JSON text throws.
 */
using Core;
using Xunit;

public class VersionDataTests
{
    [Fact]
    public void NextVersionAndSizeFollowThePatchSteps()
    {
        var vd = new VersionData();
        string text = "{\"appVersion\":2,\"appShowVersion\":\"1.2.0\",\"updateVersion\":5,\"updateShowVersion\":\"1.2.5\","
            + "\"updates\":[{\"version\":3,\"size\":100},{\"version\":5,\"size\":250}]}";
        vd.SetData(text);
        Assert.Equal(2, vd.appVersion);
        Assert.Equal("1.2.5", vd.updateShowVersion);
        Assert.Equal(text, vd.GetData());

        // From version 1, both steps 3 and 5 lie ahead, so the size is 100 + 250 = 350 and the
        // next version is 3. From 3 or 4, only step 5 remains.
        Assert.Equal(350, vd.GetUpdateVersionSize(1));
        Assert.Equal(3, vd.GetNextVersion(1));
        Assert.Equal(250, vd.GetUpdateVersionSize(3));
        Assert.Equal(5, vd.GetNextVersion(4));
        Assert.Equal(0, vd.GetUpdateVersionSize(5));
        Assert.True(vd.GetNextVersion(5) <= 0);
    }

    [Fact]
    public void BadTextThrows()
    {
        Assert.ThrowsAny<System.Exception>(() => new VersionData().SetData("<html>404</html>"));
    }
}
