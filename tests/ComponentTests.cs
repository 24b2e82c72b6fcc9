/*
 * Loads a prefab written as JSON through Resources, instantiates it, and checks the key lookups of
 * HReference and HMonoBehaviour on the copy, then the visibility callback of BecameVisible. The
 * prefab's component entry points to its icon child by path, so the lookups must return the
 * instance's own child.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Data components of the game as the engine creates them: from a prefab, through Instantiate.
public class ComponentTests : EngineFixture
{
    /// <summary>
    /// Colours are written with three components and read back as Color.red, so alpha becomes 1;
    /// the empty lists are there for the defaults returned on a miss.
    /// </summary>
    const string Prefab = @"{""name"": ""panel"", ""components"": [
        {""type"": ""HReference"", ""fields"": {
            ""components"": [{""key"": ""icon"", ""value"": {""path"": ""icon""}}],
            ""colors"": [{""key"": ""red"", ""value"": [1, 0, 0]}],
            ""strings"": [{""key"": ""title"", ""value"": ""Hello""}],
            ""floats"": [], ""ints"": [{""key"": ""n"", ""value"": 7}]}},
        {""type"": ""HMonoBehaviour"", ""fields"": {
            ""enums"": [{""key"": ""e"", ""value"": 2}], ""bools"": [], ""ints"": [], ""floats"": [],
            ""vector2s"": [], ""vector3s"": [{""key"": ""v"", ""value"": [1, 2, 3]}], ""colors"": [],
            ""strings"": [], ""enumss"": [], ""intss"": [{""key"": ""list"", ""value"": [4, 5]}], ""floatss"": []}}],
        ""children"": [{""name"": ""icon""}]}";

    [Fact]
    public void HReferenceLooksUpValuesOfItsInstanceByKey()
    {
        WriteResource("UI/panel.prefab", Prefab);
        GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>("UI/panel"));
        HReference r = go.GetComponent<HReference>();
        Transform icon = go.transform.Find("icon");

        // The generic and untyped lookups both return the instance's child, and an unknown key
        // gives null.
        Assert.Same(icon, r.GetComponentByKey<Transform>("icon"));
        Assert.Same(icon, r.GetComponentByKey("icon"));
        Assert.Null(r.GetComponentByKey("none"));
        // A missed key gives a default: white for colours, null for strings, 0 for numbers.
        Assert.Equal(Color.red, r.GetColorByKey("red"));
        Assert.Equal(Color.white, r.GetColorByKey("none"));
        Assert.Equal("Hello", r.GetStringByKey("title"));
        Assert.Null(r.GetStringByKey("none"));
        Assert.Equal(7, r.GetIntByKey("n"));
        Assert.Equal(0, r.GetFloatByKey("none"));
        // Asking for a type the stored component is not throws InvalidCastException instead of
        // returning null.
        Assert.Throws<System.InvalidCastException>(() => r.GetComponentByKey<Camera>("icon"));
    }

    [Fact]
    public void HMonoBehaviourCachesFirstLookupsAndDefaults()
    {
        WriteResource("UI/panel.prefab", Prefab);
        HMonoBehaviour h = ((GameObject)Object.Instantiate(Resources.Load("UI/panel"))).GetComponent<HMonoBehaviour>();

        Assert.Equal(2, h.GetEnum("e"));
        Assert.Equal(new Vector3(1, 2, 3), h.GetVector3("v"));
        Assert.Equal(Color.white, h.GetColor("none"));
        // HMonoBehaviour's defaults differ from HReference's: an empty string, not null.
        Assert.Equal(string.Empty, h.GetString("none"));
        Assert.Empty(h.GetFloats("none"));
        int[] list = h.GetInts("list");
        Assert.Equal(new[] { 4, 5 }, list);
        // GetInts hands out the stored array itself, so writing to it changes later lookups.
        list[0] = 9;
        Assert.Equal(9, h.GetInts("list")[0]);
        // After the first lookup the value is cached, so editing the enums list afterwards is not
        // seen.
        h.enums[0].value = 3;
        Assert.Equal(2, h.GetEnum("e"));
    }

    [Fact]
    public void BecameVisibleReportsVisibilityUntilDestroyed()
    {
        GameObject go = new GameObject("model");
        BecameVisible bv = go.AddComponent<BecameVisible>();
        List<bool> seen = new List<bool>();
        bv.OnVisible = seen.Add;

        // SendMessage plays the part of the renderer's events; after Destroy and a frame the
        // callback is cleared and the component compares equal to null.
        go.SendMessage("OnBecameVisible");
        go.SendMessage("OnBecameInvisible");
        Object.Destroy(go);
        FrameLoop.Step();

        Assert.Equal(new[] { true, false }, seen);
        Assert.Null(bv.OnVisible);
        Assert.True(bv == null);
    }
}
