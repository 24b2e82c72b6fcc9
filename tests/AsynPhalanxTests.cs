/*
 * Builds an AsynPhalanx from a JSON prefab with a template cell at (10, 20), spacing of 100 across
 * and 50 down, firstCount 3 and asynTime 0.2, with asynCount and fill order chosen by each test.
 * The tests check naming, positions and data binding of the copies, reuse on rebuild, the align
 * calls, and batched building over frames that a newer Build cancels.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AsynPhalanxTests : EngineFixture
{
    AsynPhalanx Grid(int asynCount, bool rowFirst)
    {
        WriteResource("UI/grid.prefab", @"{""name"": ""grid"", ""components"": [{""type"": ""AsynPhalanx"", ""fields"": {
            ""template"": {""path"": ""cell""}, ""asynCount"": " + asynCount + @", ""firstCount"": 3, ""asynTime"": 0.2,
            ""isRowFirst"": " + (rowFirst ? "true" : "false") + @", ""spacing"": [100, 50]}}],
            ""children"": [{""name"": ""cell"", ""position"": [10, 20, 0], ""components"": [{""type"": ""AsynPhalanxItem""}]}]}");
        // Each test works on its own instance of the prefab.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/grid"));
        return go.GetComponent<AsynPhalanx>();
    }

    static object[] Data(int n)
    {
        object[] d = new object[n];
        for (int i = 0; i < n; i++)
            d[i] = "d" + i;
        return d;
    }

    [Fact]
    public void BuildLaysCopiesOutAndReusesThemOnRebuild()
    {
        AsynPhalanx grid = Grid(0, true);
        // The template itself is inactive; only its copies are shown.
        Assert.False(grid.template.activeSelf);

        // Two rows by three columns give six cells, so data items 6 and 7 get no cell.
        grid.Build<AsynPhalanxItem, object>(2, 3, Data(8));
        List<GameObject> items = grid.items;
        Assert.Equal(6, items.Count);
        Assert.Equal("cell(Clone)_1_2", items[5].name);
        // In row-first order, index 5 is row 1, column 2: x = 10 + 2 × 100 = 210 and y = 20 − 1 ×
        // 50 = −30, and the name ends in _1_2.
        Assert.True(items[5].transform.localPosition == new Vector3(210, -30, 0));
        Assert.True(items[5].activeSelf);
        Assert.Equal("d5", items[5].GetComponent<AsynPhalanxItem>().data);

        GameObject first = items[0], last = items[5];
        grid.Build<AsynPhalanxItem, object>(2, 3, "x", "y");
        FrameLoop.Step();
        Assert.Equal(2, grid.items.Count);
        Assert.Same(first, grid.items[0]);
        Assert.Equal("y", grid.items[1].GetComponent<AsynPhalanxItem>().data);
        // The existing items are reused in order, and the surplus ones are destroyed by the next
        // frame.
        Assert.True(last == null);

        // One column now: the kept items move into it. Rows grow down, so centring lifts the grid by half their height.
        grid.Build<AsynPhalanxItem, object>(4, 1, Data(3));
        // In one column, index 1 is row 1: x stays 10 and y = 20 − 50 = −30.
        Assert.True(grid.items[1].transform.localPosition == new Vector3(10, -30, 0));
        // Three rows 50 apart span 100 units downward: centring lifts the grid 50 and bottom
        // alignment lifts it 100.
        grid.AlignCenter();
        Assert.Equal(50f, grid.transform.localPosition.y);
        grid.AlignBottom();
        Assert.Equal(100f, grid.transform.localPosition.y);
        // Four columns put all three items in one row, so there is no height to offset.
        grid.Build<AsynPhalanxItem, object>(4, 4, Data(3));
        grid.AlignCenter();
        Assert.Equal(0f, grid.transform.localPosition.y);
        grid.AlignBottom();
        Assert.Equal(0f, grid.transform.localPosition.y);
    }

    [Fact]
    public void ColumnFirstFillsDownEachColumn()
    {
        AsynPhalanx grid = Grid(0, false);
        // Column-first with three rows puts index 4 in column 1, row 1 (4 = 1 × 3 + 1).
        grid.Build<AsynPhalanxItem, object>(3, 2, Data(5));
        Assert.Equal("cell(Clone)_1_1", grid.items[4].name);
        Assert.Equal("d4", grid.items[4].GetComponent<AsynPhalanxItem>().data);
        grid.AlignMiddle();
        grid.AlignMiddle();
        // Two columns 100 apart give a width of 100, so the middle is −50; a second call does not
        // shift the grid again.
        Assert.Equal(-50f, grid.transform.localPosition.x);
        grid.AlignHomePosition();
        Assert.Equal(0f, grid.transform.localPosition.x);
    }

    [Fact]
    public void AsyncBuildAddsBatchesOverTimeAndANewBuildStopsTheOldOne()
    {
        AsynPhalanx grid = Grid(2, true);
        grid.Build<AsynPhalanxItem, object>(4, 4, Data(10));
        // Only firstCount items, 3, exist at once; the rest arrive asynCount (2) at a time after
        // each asynTime wait.
        Assert.Equal(3, grid.items.Count);
        FrameLoop.Run(5);
        Assert.Equal(3, grid.items.Count);
        FrameLoop.Run(2);
        Assert.Equal(5, grid.items.Count);
        Assert.True(FrameLoop.RunUntil(() => grid.items.Count == 10, 5));
        FrameLoop.Run(10);
        // Building stops at the data count and does not go past 10.
        Assert.Equal(10, grid.items.Count);

        grid.Build<AsynPhalanxItem, object>(4, 4, Data(16));
        // The new build starts from the ten existing items, so 12 exist straight away.
        Assert.Equal(12, grid.items.Count);
        // A second Build right away replaces the running one, so the count ends at 14, not 16.
        grid.Build<AsynPhalanxItem, object>(4, 4, Data(14));
        FrameLoop.Run(30);
        Assert.Equal(14, grid.items.Count);
    }
}
