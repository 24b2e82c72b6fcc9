/*
 * Decodes obstacle records into groups of grid cells and opens or closes each group by toggling
 * the cells' walkable flag. Init clears old groups, then reads records until the data ends, each
 * an int32 id, an int32 count and that many (row, col) int32 pairs. Cells missing from the grid
 * are created walkable. Grid and AStar read the flag live, so closing a group blocks it for later
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlvaNia.Scene
{
	public class MapObstacle {
		Dictionary<int, ObstacleInfo> _infos = new Dictionary<int, ObstacleInfo>();

		public MapObstacle() {}

		public Dictionary<int, ObstacleInfo> infos {
			get {
				return _infos;
			}
		}

		public MapObstacle Init(Grid grid, byte[] data) {
			Clear();
			int length = data.Length;
			int index = 0;
			while(index < length) {
				int oid = BitConverter.ToInt32(data, index);
				index += 4;
				int num = BitConverter.ToInt32(data, index);
				index += 4;

				ObstacleInfo info = new ObstacleInfo();
				info.id = oid;
				info.num = num;
				info.obstacles = new GridNode[num];
				for(int j=0; j<num; j++) {
					int rd = BitConverter.ToInt32(data, index);
					index += 4;
					int cd = BitConverter.ToInt32(data, index);
					index += 4;
					GridNode node = grid.getNodeBy(rd, cd);
					if(node == null) {
						node = grid.CreateNode(rd ,cd);
					}
					info.obstacles[j] = node;
				}
				// Dictionary.Add throws on a repeated id.
				_infos.Add(oid , info);
			}
			return this;
		}

		/// <summary>
		/// Unknown ids are ignored.
		/// </summary>
		public void ChangeObstacleState(int id, bool open) {
			ObstacleInfo info = null;
			if(_infos.TryGetValue(id, out info)) {
				if(open) {
					info.Open();
				} else {
					info.Close();
				}
			}
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear() {
			// Releases each group's node references first; the GridNodes themselves stay in the
			// grid.
			if(_infos.Count > 0) {
				foreach(ObstacleInfo ido in _infos.Values) {
					ido.Clear();
				}
			}
			_infos.Clear();
		}

		public override string ToString ()
		{
			StringBuilder builder = new StringBuilder();
			foreach(ObstacleInfo ido in _infos.Values) {
				// Each entry is followed by a comma, including the last one.
				builder.Append(ido).Append(',');
			}
			return builder.ToString();
		}
	}

	public class ObstacleInfo {
		internal int id;
		internal int num;
		internal GridNode[] obstacles;
		internal bool isOpen = true;

		public ObstacleInfo() {}

		public void Open() {
			isOpen = true;
			for(int i=num-1; i>=0; i--) {
				obstacles[i].walkable = isOpen;
			}
		}

		public void Close() {
			isOpen = false;
			for(int i=num-1; i>=0; i--) {
				obstacles[i].walkable = isOpen;
			}
		}

		public void Clear() {
			for(int i=num-1; i>=0; i--) {
				obstacles[i] =null;
			}
			obstacles = null;
		}

		public override string ToString ()
		{
			return string.Format ("[ObstacleInfo:id={0},num={1},isOpen={2}]", id, num, isOpen);
		}
	}
}
