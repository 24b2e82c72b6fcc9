/*
 * Holds the current map's walk grid, its A* path finder and optional obstacle data, and answers
 * movement queries about world points. World positions go to the grid with z first and x second,
 * and grid points come back in that same swapped order, so callers swap them back. InitTerrain
 * must run before any query and before InitObstacle, since both read the grid it builds. Loading a
 * new terrain drops the old grid, path finder and obstacles. SampleTerrainPosition snaps points
 * onto physics geometry with a downward raycast, falling back to the grid cell's centre.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Utilities;
using System.Text;

namespace AlvaNia.Scene
{
    public class MapTerrain
    {
        /// <summary>
        /// Suffix added to the scene map id to name the obstacle resource that InitObstacle loads.
        /// </summary>
        public const string OBSTACLE_FLG = "_obstacle";

        /// <summary>
        /// Single shared instance, created when the class is first used; SampleTerrainPosition
        /// reads the grid through GetInstance.
        /// </summary>
        private static MapTerrain _instance = new MapTerrain();

        private Grid _grid;
        private MapObstacle _obstacle;
        /// <summary>
        /// Straight down, used by both raycasts in SampleTerrainPosition.
        /// </summary>
        private static Vector3 direction = new Vector3(0f, -1f, 0f);
        private AStar _astar;
        /// <summary>
        /// Reused by every FindPath call, so its contents last only until the next call.
        /// </summary>
        private StringBuilder _strBuilder = new StringBuilder();
        /// <summary>
        /// Static scratch origin shared by all SampleTerrainPosition calls.
        /// </summary>
        static Vector3 hitOrigin;

        public static MapTerrain GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Returns the path as flat comma-separated integers, three per point in x,0,z order and
        /// scaled by 100. For example, a grid point (x=1.234, y=5.6) becomes "560,0,123". An empty
        /// string means no path.
        /// </summary>
        public string FindPath(Vector3 sPt, Vector3 tPt)
        {
            List<Vector2> list = _astar.FindPath(sPt.z, sPt.x, tPt.z, tPt.x);
            // Setting the length to zero empties the shared builder before the new path is
            // written.
            _strBuilder.Length = 0;
            if (list != null)
            {
                for (int ii = 0; ii < list.Count; ii++)
                {
                    _strBuilder.Append(Mathf.RoundToInt(list[ii].y * 100f));
                    _strBuilder.Append(",0,");
                    _strBuilder.Append(Mathf.RoundToInt(list[ii].x * 100f));
                    // No comma follows the last point, so the string never ends with a separator.
                    if (ii < list.Count - 1) _strBuilder.Append(",");
                }
            }

            return _strBuilder.ToString();
        }
        public Vector3 GetOffsetEnable(Vector3 pt, int angle, float speed)
        {
            return _grid.GetOffsetEnable(pt, angle, speed);
        }
        public int GetCanMoveAngel(Vector3 pt, int angle, float speed)
        {
            return _grid.GetCanMoveAngel(pt.z, pt.x, angle, speed);
        }

        public Grid grid
        {
            get { return _grid; }
        }

        /// <summary>
        /// Reads the terrain bytes from the "Terrains" resources and rebuilds the grid and the path
        /// finder on them.
        /// </summary>
        public void InitTerrain(string terrainFile)
        {
            byte[] bytes = Resourcer.GetBytes("Terrains", terrainFile);

            if (_grid != null)
            {
                _grid.Destroy();
                _grid = null;
            }
            _grid = new Grid(bytes);

            if (_astar != null)
            {
                _astar.Destroy();
            }
            _astar = new AStar(_grid);

            // Obstacles belong to the old grid, so they are dropped; InitObstacle must be called
            // again for the new map.
            if (_obstacle != null)
            {
                _obstacle.Clear();
                _obstacle = null;
            }
        }

        public void InitObstacle()
        {
            // Loads the resource named by the current scene map id plus OBSTACLE_FLG. When no such
            // resource exists, no obstacle set is built and ChangeObstacleState does nothing.
            byte[] bytes = Resourcer.GetBytes("Terrains", SceneManager.GetIns().curMapSceneId + OBSTACLE_FLG);
            if (bytes == null)
                return;
            _obstacle = new MapObstacle().Init(_grid, bytes);
        }

        public void ChangeObstacleState(int id, bool open)
        {
            if (_obstacle != null)
            {
                _obstacle.ChangeObstacleState(id, open);
            }
        }

        public bool IsWalkable(Vector3 pt)
        {
            if (_grid != null)
            {
                return _grid.IsWalkable(pt.z, pt.x);
            }
            return false;
        }

        /// <summary>
        /// True only when the point lies on a grid cell and the grid reports that cell as
        /// walk-round.
        /// </summary>
        public bool IsWalkRound(Vector3 pt)
        {
            if (_grid != null)
            {
                GridNode node = _grid.getNode(pt.z, pt.x);
                return node != null && _grid.CanWalkRound(node.row, node.col);
            }
            return false;
        }

        /// <summary>
        /// True only when both points fall in the same cell and that cell is walkable; points in
        /// different cells always give false.
        /// </summary>
        public bool CanWalkTo(Vector3 src, Vector3 to)
        {
            if (_grid != null)
            {
                GridNode snode = _grid.getNode(src.z, src.x);
                GridNode enode = _grid.getNode(to.z, to.x);
                return snode != null && snode.walkable && snode == enode;
            }
            return false;
        }

        /// <summary>
        /// A walkable path means the grid finds no blocking cell on the segment; gives false when
        /// there is no grid.
        /// </summary>
        public bool IsWalkPath(Vector3 spt, Vector3 tpt)
        {
            if (_grid != null)
            {
                return !_grid.isBalkPath(spt.z, spt.x, tpt.z, tpt.x);
            }
            return false;
        }

        public bool CheckInTerrain(Vector3 pt)
        {
            return _grid.CheckInTerrain(pt);
        }

        public Vector3 GetWalkPoint(Vector3 spt, float angle, float dis)
        {
            // The grid picks a point dis away from spt along angle, and then its height is snapped
            // to the terrain.
            return SampleTerrainPosition(_grid.GetWalkPoint(spt, angle, dis));
        }

        /// <summary>
        /// Casts from 100 units above pt straight down for 200 units on AssetConst.PHY_LAYER, so
        /// only surfaces within 100 units above or below pt are found. On a hit, the hit point is
        /// returned.
        /// </summary>
        static public Vector3 SampleTerrainPosition(Vector3 pt)
        {
            hitOrigin = pt;
            hitOrigin.y += 100;
            RaycastHit hit;
            Physics.Raycast(hitOrigin, direction, out hit, 200, AssetConst.PHY_LAYER);
            if (hit.collider != null)
            {
                return hit.point;
            }
            else
            {
                // With no hit, only the height changes: a ray from y=200 down to y=0 over the
                // walkable cell's centre supplies y, while x and z stay as given. If that ray also
                // misses, pt comes back unchanged.
                Grid grid = GetInstance()._grid;
                if (grid != null)
                {
                    GridNode node = grid.getNode(pt.z, pt.x);
                    if (node != null && node.walkable)
                    {
                        // The cell's point is stored as (z, x), so it is swapped back here, as
                        // in the (t.y, 0, t.x) swaps used elsewhere.
                        if (Physics.Raycast(new Vector3(node.point.y, 200, node.point.x), direction, out hit, 200, AssetConst.PHY_LAYER))
                        {
                            pt.y = hit.point.y;
                        }
                    }
                }
            }
            return pt;
        }

        /// <summary>
        /// These overloads act only on live objects; the implicit Unity bool check skips destroyed
        /// ones.
        /// </summary>
        static public void SampleTerrainPositionAndSetPos(Component co, Vector3 pt)
        {
            if (co)
            {
                co.transform.position = SampleTerrainPosition(pt);
            }
        }
        static public void SampleTerrainPositionAndSetPos(GameObject go, Vector3 pt)
        {
            if (go)
            {
                go.transform.position = SampleTerrainPosition(pt);
            }
        }
        static public void SampleTerrainPositionAndSetPos(Component co)
        {
            if (co)
            {
                co.transform.position = SampleTerrainPosition(co.transform.position);
            }
        }
        static public void SampleTerrainPositionAndSetPos(GameObject go)
        {
            if (go)
            {
                go.transform.position = SampleTerrainPosition(go.transform.position);
            }
        }




    }
}
