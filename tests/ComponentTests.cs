using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Data components of the game as the engine creates them: from a prefab, through Instantiate.
public class ComponentTests : EngineFixture
{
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
        ""children"": [{""name"": ""icon"", ""components"": [
            {""type"": ""T4MBillBObjSC"", ""fields"": {""Transf"": {""path"": ""icon""}}},
            {""type"": ""MonutLangInfo"", ""fields"": {""trigger_radius"": ""3.5"", ""mount_id"": ""12""}}]}]}";

    [Fact]
    public void HReferenceLooksUpValuesOfItsInstanceByKey()
    {
        WriteResource("UI/panel.prefab", Prefab);
        GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>("UI/panel"));
        HReference r = go.GetComponent<HReference>();
        Transform icon = go.transform.Find("icon");

        Assert.Same(icon, r.GetComponentByKey<Transform>("icon"));
        Assert.Same(icon, r.GetComponentByKey("icon"));
        Assert.Null(r.GetComponentByKey("none"));
        Assert.Equal(Color.red, r.GetColorByKey("red"));
        Assert.Equal(Color.white, r.GetColorByKey("none"));
        Assert.Equal("Hello", r.GetStringByKey("title"));
        Assert.Null(r.GetStringByKey("none"));
        Assert.Equal(7, r.GetIntByKey("n"));
        Assert.Equal(0, r.GetFloatByKey("none"));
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
        Assert.Equal(string.Empty, h.GetString("none"));
        Assert.Empty(h.GetFloats("none"));
        int[] list = h.GetInts("list");
        Assert.Equal(new[] { 4, 5 }, list);
        list[0] = 9;
        Assert.Equal(9, h.GetInts("list")[0]);
        h.enums[0].value = 3;
        Assert.Equal(2, h.GetEnum("e"));
    }

    [Fact]
    public void SceneDataComponentsKeepTheirValuesInCopies()
    {
        WriteResource("Map/mount.json", Prefab);
        GameObject template = Resources.Load<GameObject>("Map/mount");
        GameObject copy = (GameObject)Object.Instantiate(template);
        MonutLangInfo info = copy.GetComponentsInChildren<MonutLangInfo>()[0];
        T4MBillBObjSC bill = copy.GetComponentInChildren<T4MBillBObjSC>();
        FrameLoop.Run(2);

        Assert.Equal("3.5", info.trigger_radius);
        Assert.Equal("12", info.mount_id);
        Assert.Same(bill.transform, bill.Transf);
        Assert.Null(bill.Render);
        Assert.Empty(template.GetComponentsInChildren<MonutLangInfo>());
    }

    [Fact]
    public void BecameVisibleReportsVisibilityUntilDestroyed()
    {
        GameObject go = new GameObject("model");
        BecameVisible bv = go.AddComponent<BecameVisible>();
        List<bool> seen = new List<bool>();
        bv.OnVisible = seen.Add;

        go.SendMessage("OnBecameVisible");
        go.SendMessage("OnBecameInvisible");
        Object.Destroy(go);
        FrameLoop.Step();

        Assert.Equal(new[] { true, false }, seen);
        Assert.Null(bv.OnVisible);
        Assert.True(bv == null);
    }

    [Fact]
    public void ClipConfigCircleRunsClockwiseFromTheTop()
    {
        Vector2[] nodes = ClipConfig.CIRCLE_CLIP_NODES;
        Assert.Equal(64, nodes.Length);
        Assert.True(nodes[0] == new Vector2(0.5f, 1f));
        Assert.True(nodes[16] == new Vector2(1f, 0.5f));
        Assert.True(nodes[32] == new Vector2(0.5f, 0f));
    }
}
