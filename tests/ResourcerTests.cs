/*
 * Checks Resourcer's pool of instantiated prefabs, its shared asset cache released by key, and its
 * Lua and byte reads, all over resource files written to disk. Pooled and recycled objects are
 * destroyed only on a later frame step, and pooled ones expire only after poolTime has passed and
 * Resourcer.Step has run, so each check steps the frame loop first.
 */
using Core;
using Core.Utilities;
using UnityEngine;
using Xunit;

public class ResourcerTests : EngineFixture
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the Panel prefab and
    /// Global.lua on disk.
    /// </summary>
    public ResourcerTests()
    {
        WriteResource("GUI/Panel.prefab", "{\"name\":\"Panel\",\"children\":[{\"name\":\"Label\",\"components\":[{\"type\":\"UILabel\"}]}]}");
        WriteResource("Lua/Common/Global.lua", "x = 1");
    }

    [Fact]
    public void RecycledInstancesComeBackFromTheirPoolAndExpire()
    {
        Transform parent = new GameObject("ui").transform;
        GameObject first = Resourcer.Get("GUI", "Panel", parent);
        Assert.Equal("Panel", first.name);
        Assert.NotNull(first.transform.Find("Label").GetComponent<UILabel>());
        Assert.Same(parent, first.transform.parent);

        // Recycling with true deactivates the instance and keeps it, so the next Get of the same
        // prefab returns that very object, active again under the new parent.
        Resourcer.Recycle(first, true);
        Assert.False(first.activeInHierarchy);
        Assert.Same(first, Resourcer.Get("GUI", "Panel", parent));
        Assert.True(first.activeInHierarchy);

        GameObject second = Resourcer.Get("GUI", "Panel");
        Assert.NotSame(first, second);
        // Recycling with false destroys the object; the engine's == against null only turns true
        // after the frame step.
        Resourcer.Recycle(second, false);
        Resourcer.Recycle(first, true);
        FrameLoop.Step();
        Assert.True(second == null);
        Assert.True(first != null);

        // The frame count treats poolTime as seconds at 30 frames each, with two to spare, so
        // first has expired when Resourcer.Step sweeps the pool.
        FrameLoop.Run((int)(Resourcer.poolTime * 30) + 2);
        Resourcer.Step();
        FrameLoop.Step();
        Assert.True(first == null);
        Assert.Null(Resourcer.Get("GUI", "Missing", parent));

        // A restart destroys what waits in the pool and releases its prefab.
        Resourcer.Recycle(Resourcer.Get("GUI", "Panel"), true);
        new GameObject("Engine").AddComponent<Engine>().ClearGame(0);
        Assert.DoesNotContain("GUI/Panel", AssetMgr.instance.GetCacheInfo());
    }

    [Fact]
    public void ClonesAreDestroyedOnRecycleAndLuaIsReadByEitherName()
    {
        GameObject template = Resourcer.Get("GUI", "Panel");
        // A clone is not taken into the pool: recycling it, even with true, destroys it on the
        // next step.
        GameObject clone = Resourcer.Clone(template, template.transform);
        Assert.Equal("Panel", clone.name);
        Resourcer.Recycle(clone, true);
        FrameLoop.Step();
        Assert.True(clone == null);

        // GetLua finds the same file by its path with extension and by its dotted module name.
        Assert.Equal("x = 1", System.Text.Encoding.UTF8.GetString(Resourcer.GetLua("Lua/", "Common/Global.lua")));
        Assert.Equal("x = 1", System.Text.Encoding.UTF8.GetString(Resourcer.GetLua("Lua/", "Common.Global")));
        Assert.Null(Resourcer.GetBytes("Terrains", "none"));
    }

    [Fact]
    public void AssetsOfEachKindAreSharedUntilRecycledByTheirKey()
    {
        WriteResource("Texture/icon.png", "");
        WriteResource("Materials/sky.mat", "");
        WriteResource("Shaders/mask.shader", "");
        WriteResource("Terrains/map1.bytes", "v1");
        Texture icon = Resourcer.GetTexture("Texture", "icon");
        Assert.Equal("icon", icon.name);
        Assert.Same(icon, Resourcer.GetTexture("Texture", "icon"));
        // Each GetTexture takes one reference and each Recycle drops one: three gets and three
        // recycles bring the count to zero, so the fourth get loads a new texture.
        Resourcer.Recycle("Texture/icon");
        Assert.Same(icon, Resourcer.GetTexture("Texture", "icon"));
        Resourcer.Recycle("Texture/icon");
        Resourcer.Recycle("Texture/icon");
        Assert.NotSame(icon, Resourcer.GetTexture("Texture", "icon"));
        Assert.Equal("sky", Resourcer.GetMaterial("Materials/sky").name);
        Assert.Equal("mask", Resourcer.GetShader("Shaders/mask").name);
        Assert.Null(Resourcer.GetShader("Shaders/none"));

        Assert.Equal("v1", System.Text.Encoding.UTF8.GetString(Resourcer.GetBytes("Terrains", "map1")));
        // GetBytes reads the file again on each call, so the rewritten contents show at once.
        WriteResource("Terrains/map1.bytes", "v2");
        Assert.Equal("v2", System.Text.Encoding.UTF8.GetString(Resourcer.GetBytes("Terrains", "map1")));
    }
}
