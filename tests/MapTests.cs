using System;
using System.Collections.Generic;
using System.IO;
using AlvaNia.Scene;
using Core;
using UnityEngine;
using Xunit;

// MapTerrain over Grid, AStar and MapObstacle, with terrain and obstacle files read through Resourcer.
public class MapTests : EngineFixture
{
    readonly MapTerrain map = MapTerrain.GetInstance();

    // Writes Terrains/<name>: width, height, offsets and side times 100, then one bit a cell ('#' blocked).
    // Line j holds the cells at world x = j, its character i the cell at world z = i (side 1, no offset).
    internal static void WriteTerrain(string name, params string[] lines)
    {
        int w = lines[0].Length, h = lines.Length;
        int[] head = { w, h, 0, 0, 100 };
        byte[] data = new byte[20 + (w * h + 7) / 8];
        Buffer.BlockCopy(head, 0, data, 0, 20);
        for (int k = 0; k < w * h; k++)
            if (lines[k / w][k % w] != '#')
                data[20 + k / 8] |= (byte)(1 << (k % 8));
        WriteTerrainFile(name, data);
    }

    static void WriteTerrainFile(string name, byte[] data)
    {
        string file = Path.Combine(Application.dataPath, "Resources", "Terrains", name + ".bytes");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, data);
    }

    // A 12 x 12 field; world x = 6 is a wall over z = 0..5, or over all of it but for the gate.
    static string[] Field(string wall)
    {
        string[] lines = new string[12];
        for (int j = 0; j < 12; j++)
            lines[j] = j == 6 ? wall : "............";
        return lines;
    }

    [Fact]
    public void PathsGoAroundTheWallAndWalkQueriesFollowTheGrid()
    {
        WriteTerrain("field", Field("######......"));
        map.InitTerrain("field");

        Assert.Equal("900,0,800", map.FindPath(new Vector3(3, 0, 8), new Vector3(9, 0, 8)));
        Assert.Equal("800,0,700,900,0,600", map.FindPath(new Vector3(3, 0, 7), new Vector3(9, 0, 6)));
        Assert.Equal("300,0,500,500,0,700,800,0,700,900,0,800", map.FindPath(new Vector3(3, 0, 2), new Vector3(9, 0, 8)));
        Assert.Equal("", map.FindPath(new Vector3(3, 0, 2), new Vector3(3.2f, 0, 2.1f)));
        Assert.False(map.IsWalkPath(new Vector3(3, 0, 7), new Vector3(9, 0, 6)));
        Assert.True(map.IsWalkPath(new Vector3(3, 0, 8), new Vector3(9, 0, 8)));

        Assert.False(map.IsWalkable(new Vector3(6, 0, 2)));
        Assert.True(map.IsWalkable(new Vector3(6, 0, 8)));
        Assert.False(map.IsWalkable(new Vector3(-3, 0, 2)));
        Assert.True(map.IsWalkRound(new Vector3(3, 0, 3)));
        Assert.False(map.IsWalkRound(new Vector3(0, 0, 0)));
        Assert.True(map.CanWalkTo(new Vector3(3, 0, 3), new Vector3(3.2f, 0, 2.9f)));
        Assert.False(map.CanWalkTo(new Vector3(3, 0, 3), new Vector3(4, 0, 3)));

        // Headings: 0 is +z, 90 is +x. Into the wall a heading turns along it; in the open it snaps to the cell.
        Assert.Equal(180, map.GetCanMoveAngel(new Vector3(5, 0, 2), 100, 1));
        Assert.Equal(0, map.GetCanMoveAngel(new Vector3(5, 0, 2), 80, 1));
        Assert.Equal(90, map.GetCanMoveAngel(new Vector3(3, 0, 8), 100, 1));
        Assert.Equal(180, map.GetCanMoveAngel(new Vector3(3, 0, 8), 140, 1));
        Assert.Equal(-180, map.GetCanMoveAngel(new Vector3(7, 0, 2), -100, 1));
        Assert.Equal(-180, map.GetCanMoveAngel(new Vector3(7, 0, 2), 260, 1));
        Assert.Equal(-135, map.GetCanMoveAngel(new Vector3(5, 0, 1), 170, 1));
        Vector3 moved = map.GetOffsetEnable(new Vector3(3, 0, 8), 90, 1);
        Assert.Equal(3 + Mathf.Sin(85 * Mathf.Deg2Rad), moved.x, 4);
        Assert.Equal(8 + Mathf.Cos(85 * Mathf.Deg2Rad), moved.z, 4);
        Assert.Equal(new Vector3(5, 0, 2), map.GetOffsetEnable(new Vector3(5, 0, 2), 90, 1));
        Assert.Equal(new Vector3(5, 0, 3), map.GetWalkPoint(new Vector3(3, 0, 3), 90, 10));
    }

    [Fact]
    public void ObstacleAreaOpensAndClosesTheGate()
    {
        WriteTerrain("gate", Field("############"));
        // Area 7: the wall cells at z = 5 and 6.
        int[] area = { 7, 2, 5, 6, 6, 6 };
        byte[] bytes = new byte[area.Length * 4];
        Buffer.BlockCopy(area, 0, bytes, 0, bytes.Length);
        WriteTerrainFile("gate" + MapTerrain.OBSTACLE_FLG, bytes);
        SceneManager.GetIns().GotoScene("1", 0, "gate", null, null, null, 0);
        map.InitTerrain("gate");
        Vector3 from = new Vector3(3, 0, 2), to = new Vector3(9, 0, 5);
        Assert.Equal("", map.FindPath(from, to));

        map.InitObstacle();
        Assert.Equal("600,0,500,800,0,500,900,0,500", map.FindPath(from, to));
        Assert.Equal(new Vector3(6, 0, 6), map.GetWalkPoint(new Vector3(6, 0, 5), 0, 10));
        map.ChangeObstacleState(7, false);
        Assert.Equal("", map.FindPath(from, to));
        Assert.False(map.IsWalkable(new Vector3(6, 0, 5)));
        map.ChangeObstacleState(7, true);
        Assert.True(map.IsWalkable(new Vector3(6, 0, 5)));

        // MapDebug keeps what it is given across level loads and draws it with the engine's gizmos.
        MapDebug.DrawGrid(map.grid, null);
        MapDebug.DrawLine(new List<Vector2> { new Vector2(5, 6), new Vector2(5, 8) });
        Application.LoadLevel("Loading");
        FrameLoop.Step();
        MapDebug.tester.OnDrawGizmos();
        Assert.Same(map.grid, MapDebug.tester.grid);
        Assert.Equal(new List<Vector3> { new Vector3(6, 0, 5), new Vector3(8, 0, 5) }, MapDebug.tester.paths);
        Assert.Equal(Color.red, Gizmos.color);
    }
}
