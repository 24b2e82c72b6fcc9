/*
 * Editor debug view for the walk grid. A single persistent MapDebug object holds the grid,
 * obstacle set and paths handed to it by the static draw calls, and draws them as gizmos on each
 * repaint. Grid points are stored as (z, x) and swapped to (x, 0, z) before being snapped to the
 * terrain. When an obstacle set is present, a small on-screen form toggles one obstacle group by
 * id.
 */
using System.Collections.Generic;
using AlvaNia.Scene;
using UnityEngine;

public class MapDebug : MonoBehaviour
{
    public GameObject target;
    static private MapDebug _tester;
    /// <summary>
    /// Finds an object named "MapDebug" and takes its component, or creates the object, then keeps
    /// it across scene loads.
    /// </summary>
    static public MapDebug tester
    {
        get
        {
            if (!_tester)
            {
                GameObject go = GameObject.Find("MapDebug");
                if (go)
                    _tester = go.GetComponent<MapDebug>();
                if (!_tester)
                    _tester = (new GameObject("MapDebug")).AddComponent<MapDebug>();
                DontDestroyOnLoad(_tester.gameObject);
            }
            return _tester;
        }
    }

    public Grid grid;
    public MapObstacle obstacle;
    public static bool showObstacle = false;
    public List<Vector3> paths = new List<Vector3>();
    /// <summary>
    /// Grid nodes drawn as cubes, yellow when walkable and green otherwise.
    /// </summary>
    public List<GridNode> paths2 = new List<GridNode>();

    /// <summary>
    /// Converts grid points to terrain-snapped world points and replaces the stored path with them.
    /// </summary>
    static public void DrawLine(List<Vector2> paths)
    {
        if (paths == null)
            return;
        List<Vector3> ps = new List<Vector3>();
        for (int ii = 0; ii < paths.Count; ii++)
        {
            var t = paths[ii];
            ps.Add(MapTerrain.SampleTerrainPosition(new Vector3(t.y, 0, t.x)));
        }
        DrawLine(ps);
    }

    static public void DrawLine(List<Vector3> paths)
    {
        if (paths == null)
            return;
        tester.paths = paths;
    }

    static public void DrawGrid(Grid grid, MapObstacle _obstacle)
    {
        if (grid == null)
            return;
        tester.grid = grid;
        tester.obstacle = _obstacle;
    }

    private bool open = false;
    public void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 0, 1, 0.6f);
        // Cubes fill 80% of a cell; both sizes are equal.
        float all = grid != null ? grid.SIDE_LENGTH * 0.8f : 0f;
        float uall = grid != null ? grid.SIDE_LENGTH * 0.8f : 0f;

        if (grid != null)
        {
            // gridWidth bounds the first index passed to getNodeBy, and gridHeight bounds the
            // second.
            int row = grid.gridWidth;
            int col = grid.gridHeight;

            for (int ii = 0; ii < row; ii++)
            {
                for (int jj = 0; jj < col; jj++)
                {
                    GridNode node = grid.getNodeBy(ii, jj);
                    if (node == null || !node.walkable)
                        continue;
                    Vector2 pt = node.point;
                    Gizmos.DrawCube(MapTerrain.SampleTerrainPosition(new Vector3(pt.y, 0, pt.x)), new Vector3(uall, uall, all));
                }
            }

            if (target)
            {
                // Marks the cell under target with a sphere whose radius is one cell's side
                // length, only when that cell is walkable.
                GridNode node = grid.getNode(target.transform.position.z, target.transform.position.x);
                if (node != null && node.walkable)
                {
                    Vector2 t = node.point;
                    Gizmos.DrawSphere(MapTerrain.SampleTerrainPosition(new Vector3(t.y, 0, t.x)), grid.SIDE_LENGTH);
                }
            }
        }

        if (showObstacle)
        {
            if (obstacle != null)
            {
                var infos = obstacle.infos.Values;
                foreach (var info in infos)
                {
                    // Each group gets a new random reddish colour on every repaint, so groups can
                    // be told apart but their colours change each frame.
                    Gizmos.color = new Color(UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 0.5f), UnityEngine.Random.Range(0, 0.5f), 0.6f);
                    foreach (GridNode node in info.obstacles)
                    {
                        Vector2 pt = node.point;
                        Gizmos.DrawCube(MapTerrain.SampleTerrainPosition(new Vector3(pt.y, 0, pt.x)), new Vector3(uall, uall, all));
                    }
                }
            }
        }

        if (paths2 != null)
        {
            for (int ii = 0; ii < paths2.Count; ii++)
            {
                GridNode node = paths2[ii];
                // A null entry has no point, and is drawn at the origin in the fallback colour.
                Vector2 t = node != null ? node.point : Vector2.zero;
                Gizmos.color = Color.yellow;
                if (node != null && node.walkable)
                {
                    Gizmos.DrawCube(MapTerrain.SampleTerrainPosition(new Vector3(t.y, 0, t.x)), new Vector3(uall, uall, all));
                }
                else
                {
                    Gizmos.color = Color.green;
                    Gizmos.DrawCube(MapTerrain.SampleTerrainPosition(new Vector3(t.y, 0, t.x)), new Vector3(uall, uall, all));
                }
            }
        }

        if (paths != null)
        {
            Gizmos.color = Color.red;
            // Starts at 1 so that each segment joins a point to the one before it; the first point
            // gets no sphere. Each line stays in the scene view for 0.2 seconds.
            for (int ii = 1; ii < paths.Count; ii++)
            {
                Debug.DrawLine(paths[ii - 1], paths[ii], Gizmos.color, 0.2f);
                Gizmos.DrawSphere(paths[ii], 0.1f);
            }
        }
    }

    public static bool flt = true;
    /// <summary>
    /// flt hides the form. cy grows before the first row is drawn, so the form starts one row down,
    /// an eighth of the screen width across.
    /// </summary>
    void OnGUI()
    {
        if (!flt)
            return;
        int cx = Screen.width >> 3;
        int cy = 0;
        int width = 100;
        int height = 30;


        if (obstacle != null)
        {
            GUI.Label(new Rect(cx, cy += height, width, height), "id=");
            int parsedId;
            // Text that is not a number leaves id unchanged.
            if (int.TryParse(GUI.TextField(new Rect(cx + 20, cy, width, height), id + string.Empty), out parsedId))
                id = parsedId;
            // Each click flips open and sends the new state for id, and the button label switches
            // with it.
            if (GUI.Button(new Rect(cx + width + 25, cy, width, height), open ? "关障碍" : "开障碍"))
            {
                open = !open;
                obstacle.ChangeObstacleState(id, open);
            }
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Obstacle id edited through the form, starting at 1.
    /// </summary>
    private int id = 1;
}
