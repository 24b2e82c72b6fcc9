/*
 * A cell's indices, centre point and walkable flag. Grid passes its x-axis index as row and its
 * y-axis index as col.
 */
using UnityEngine;

namespace AlvaNia.Scene
{
	public class GridNode {
		public const float SIDE_LENGTH = 0.5f;
		int _areaid;
		int _col;
		int _row;
		bool _walkable;
		Vector2 _point;
		public GridNode(int row, int col, float x, float y, bool walkable) {
			_row = row;
			_col = col;
			_point = new Vector2(x, y);
			_walkable = walkable;
		}

		public int col {
			get {
				return _col;
			}
		}

		public int row {
			get {
				return _row;
			}
		}

		public Vector2 point {
			get {
				return _point;
			}
		}

		public float x {
			get {
				return _point.x;
			}
		}

		public float y {
			get {
				return _point.y;
			}
		}

		public bool walkable {
			get {
				return _walkable;
			}
			// The internal setter lets ObstacleInfo open and close cells in place, and later path
			// queries see the change.
			internal set {
				_walkable = value;
			}
		}

		public override string ToString ()
		{
			return string.Format ("GridNode[col={0},row={1},able={2}]", col, row, walkable);
		}
	}
}
