/*
 * Checks AssetConst's static helpers: how the first folder of a path picks its AssetType and the
 * rules tied to that type, a round trip of the local version text (current number plus updated
 * paths), and parsing of the file-size list and the preload list.
 */
using System.Collections.Generic;
using Xunit;

public class AssetConstTests
{
    [Fact]
    public void CategoriesFollowThePathsFirstFolder()
    {
        Assert.Equal(AssetType.scene, AssetConst.GetAssetType(AssetConst.GetAssetDir(AssetType.scene) + "town01"));
        Assert.Equal(AssetType.lua, AssetConst.GetAssetType("Lua/Main"));
        // The type comes from the first folder, so a name that contains Lua under UI still gives
        // def.
        Assert.Equal(AssetType.def, AssetConst.GetAssetType("UI/LuaMain"));
        Assert.True(AssetConst.IsPackBundle(AssetType.scene));
        Assert.False(AssetConst.CanUnLoadAsset("Scenes/town01"));
        Assert.True(AssetConst.CanUnLoadAsset("UI/Common"));
        Assert.True(AssetConst.InResoures(AssetConst.GetAssetType("Lua/Main")));
        Assert.False(AssetConst.IsAppSources("Scenes/town01"));
        Assert.Equal("town_com", AssetConst.GetSceneCom(AssetConst.GetSceneGroup("town01")));
    }

    [Fact]
    public void LocalVersionFileRoundTrips()
    {
        var updates = new List<string> { "UI/Main", "Lua/Main" };
        string text = AssetConst.SetCurrentNumber(12) + AssetConst.SetUpdate(updates);
        Assert.Equal(12, int.Parse(AssetConst.GetCurrentNumber(text)));
        Assert.Equal(updates, AssetConst.GetUpdate(text));
        // An empty update list comes back empty, not as one empty entry.
        Assert.Empty(AssetConst.GetUpdate(AssetConst.SetCurrentNumber(3) + AssetConst.SetUpdate(new List<string>())));
    }

    [Fact]
    public void FileListsParseAndPreloadsStayInMemory()
    {
        // The \r\n endings and the blank line are skipped: two entries, each mapped to the size
        // text after its comma.
        var sizes = AssetConst.VerToDic("UI/Main.unity3d,120\r\n\r\nScenes/town01.unity3d,4096\n");
        Assert.Equal("4096", sizes["Scenes/town01.unity3d"]);
        Assert.Equal(2, sizes.Count);
        // Reading the preload list also records its paths in stayMemery.
        Assert.Equal(new List<string> { "UI/Common", "Font/Main" }, AssetConst.GetComFileList("UI/Common\nFont/Main\n"));
        Assert.Contains("Font/Main", AssetConst.stayMemery);
    }
}
