/*
 * Holds the walkable-cell map decoded from a byte blob and answers spatial queries on it. These
 * cover turning coordinates into cell indices, finding the nearest walkable cell, sampling
 * straight lines for obstacles and steering headings around blocked cells. The first index, named
 * row, follows x and the second, col, follows y, while _data is stored [col, row]. The movement
 * helpers below feed world z as the grid's x and world x as its y. Cells absent from the blob are
 * null, and the walkability checks treat null, out-of-range and unwalkable cells alike.
 */
using UnityEngine;
using System;

namespace AlvaNia.Scene
{
	public class Grid {
		public float SIDE_LENGTH;
		public float SEARCH_UNIT;

		GridNode[,] _data;

		int _gridWidth;
		int _gridHeight;
		float _offsetX;
		float _offsetY;
		int angleEnable = 60;
		float conss = Mathf.Deg2Rad;

		public float OffsetX {
			get {
				return _offsetX;
			}
		}

		public float OffsetY {
			get {
				return _offsetY;
			}
		}

		public int gridWidth {
			get {
				return _gridWidth;
			}
		}

		public int gridHeight {
			get {
				return _gridHeight;
			}
		}

		public Grid(byte[] data) { 
			InitTerrain(data);
		}

		public void Destroy() {
			_data = null;
		}

		/// <summary>
		/// The header holds five int32 values in the machine's byte order: width, height, then x
		/// offset, y offset and cell side in hundredths. From byte 20 each bit, lowest first, marks
		/// one cell in row-major order by width, and bits past width times height are ignored.
		/// Example: with width 10, bit index 23 lands in y-row 2, x-column 3, giving x = offsetX +
		/// 3 times side.
		/// </summary>
		public void InitTerrain(byte[] data) {
			int length = data.Length;
			_gridWidth = BitConverter.ToInt32(data, 0);
			_gridHeight = BitConverter.ToInt32(data, 4);
			_offsetX = BitConverter.ToInt32(data, 8) / 100f;
			_offsetY = BitConverter.ToInt32(data, 12) / 100f;
			SIDE_LENGTH = BitConverter.ToInt32(data, 16) / 100f;
			SEARCH_UNIT = SIDE_LENGTH*0.5f;
			_data = new GridNode[_gridHeight, _gridWidth];
			int index = 0;
			for(int start=20; start<length; start++) {
				byte b = data[start];
				for(int i=0; i<8; i++) {
					bool able = ((b>>i)&1) > 0;
					int row = index / _gridWidth;
					int col = index % _gridWidth;
					if(row < _gridHeight) {
						if(able) {
							float _x = _offsetX + col * SIDE_LENGTH;
							float _y = _offsetY + row * SIDE_LENGTH;
							// The arguments go in (col, row) order, so the node's row is its x
							// index.
							_data[row, col] = new GridNode(col, row, _x, _y, able);
						} else {
							_data[row, col] = null;
						}
					}
					index++;
				}
			}
		}

		public float ToX(int row) {
			return row*SIDE_LENGTH - SEARCH_UNIT + _offsetX;
		}
		public float ToY(int col) {
			return col*SIDE_LENGTH - SEARCH_UNIT + _offsetY;
		}

		public int ToRow(float x) {
			// Adding half a cell before flooring picks the nearest cell centre: with side 0.5 and
			// no offset, 0.74 gives 1 and 0.76 gives 2.
			return Mathf.FloorToInt(((x-_offsetX)+SEARCH_UNIT)/SIDE_LENGTH*1000f*0.001f);
		}

		public int ToCol(float y) {
			return Mathf.FloorToInt(((y-_offsetY)+SEARCH_UNIT)/SIDE_LENGTH*1000f*0.001f);
		}

		public GridNode getNode(float x, float y) {
			int row = ToRow(x);
			int col = ToCol(y);
			return getNodeBy(row, col);
		}

		public GridNode getNodeBy(int row, int col) {
			// row must be below width and col below height; any other index yields null.
			if(row>=0 && row<_gridWidth && col>=0 && col<_gridHeight) {
				return _data[col, row];
			}
			return null;
		}

		/// <summary>
		/// The new node is always walkable and overwrites whatever was stored at that cell.
		/// </summary>
		public GridNode CreateNode(int row, int col) {
			GridNode node = new GridNode(row, col, _offsetX + row*SIDE_LENGTH, _offsetY + col*SIDE_LENGTH, true);
			_data[col, row] = node;
			return node;
		}

		public GridNode getAbleNodeBy(float x, float y, ref bool hasAmend) {
			GridNode node = getNode(x, y);
			// True when the cell is missing or blocked; AmendNode may still return null if it
			// finds nothing walkable.
			hasAmend = node == null || !node.walkable;
			if(hasAmend) {
				int sr = ToRow(x);
				int sc = ToCol(y);
				node = AmendNode(sr, sc);
			}
			return node;
		}

		public GridNode getAbleNode(int row, int col) {
			GridNode node = getNodeBy(row, col);
			if(node != null && node.walkable) {
				return node;
			}
			return null;
		}


		/// <summary>
		/// Probes outward one step at a time, checking the four straight cells and then the four
		/// diagonal cells at each distance, so cells off those eight lines are never tried. Returns
		/// null after width + height - 1 distances without a hit.
		/// </summary>
		public GridNode AmendNode(int row, int col) {
			int offset = 1, maxOffset = _gridWidth+_gridHeight;
			GridNode node= null;
			while(offset<maxOffset) {
				if((node = getAbleNode(row, col-offset)) != null) {
					break;
				}
				if((node = getAbleNode(row, col+offset)) != null) {
					break;
				}
				if((node = getAbleNode(row-offset, col)) != null) {
					break;
				}
				if((node = getAbleNode(row+offset, col)) != null) {
					break;
				}
				if((node = getAbleNode(row-offset, col-offset)) != null) {
					break;
				}
				if((node = getAbleNode(row-offset, col+offset)) != null) {
					break;
				}
				if((node = getAbleNode(row+offset, col-offset)) != null) {
					break;
				}
				if((node = getAbleNode(row+offset, col+offset)) != null) {
					break;
				}
				offset++;
			}
			return node;
		}

		/// <summary>
		/// Tries headings 5, 10 and so on up to 60 degrees either side of angle, the minus side
		/// first, each probing two cells ahead. The first probed cell that is walkable with no
		/// blocked neighbour moves pt by speed along that heading, and pt takes its height from the
		/// terrain sample. pt is returned unchanged if no heading qualifies. Angle 0 points along
		/// world z.
		/// </summary>
		public Vector3 GetOffsetEnable(Vector3 pt, int angle, float speed) {
			int angleEnable = 60;
			float conss = Mathf.Deg2Rad;
			for(int i=5; i<=angleEnable; i+=5) {
				float cs = (angle-i) * conss;
				float coss = Mathf.Cos(cs);
				float sins = Mathf.Sin(cs);
				float colZ = pt.z + coss*SIDE_LENGTH*2;
				float rowX = pt.x + sins*SIDE_LENGTH*2;
				GridNode node = getNode(colZ, rowX);
				if(node!=null && node.walkable && !balkRound(node.row, node.col)) {
					Vector3 cellPos = new Vector3(node.y, pt.y, node.x);
					pt.y = MapTerrain.SampleTerrainPosition(cellPos).y;
					pt.x = pt.x + sins*speed;
					pt.z = pt.z + coss*speed;
					return pt;
				}
				cs = (angle+i) * conss;
				coss = Mathf.Cos(cs);
				sins = Mathf.Sin(cs);
				colZ = pt.z + coss*SIDE_LENGTH*2;
				rowX = pt.x + sins*SIDE_LENGTH*2;
				node = getNode(colZ, rowX);
				if(node!=null && node.walkable && !balkRound(node.row, node.col)) {
					Vector3 cellPos = new Vector3(node.y, pt.y, node.x);
					pt.y = MapTerrain.SampleTerrainPosition(cellPos).y;
					pt.x = pt.x + sins*speed;
					pt.z = pt.z + coss*speed;
					return pt;
				}
			}
			return pt;
		}

		float _StandardAngle(float angle) {
			// Wraps only once, so 270 becomes -90 but values beyond plus or minus 540 stay out of
			// range.
			if (angle > 180)
				angle -= 360;
			else if (angle < -180)
				angle += 360;
			return angle;
		}

		Vector2 GetNodePosByAngelEx(int row, int col, float angle)
		{
			angle = _StandardAngle(angle);
			// Maps a heading to one of four neighbour cells, in quarters centred on 0, 90, 180 and -90.
			if (angle < -135)
				--row;
			else if (angle < -45)
				--col;
			else if (angle < 45)
				++row;
			else if (angle < 135)
				++col;
			else if (angle <= 180)
				--row;
			else
			{
				Logger.LogError(" angle 角度错误:" + angle);
			}
			return new Vector2(row, col);
		}

		int GetNodeAngel(int row,int col,int tRow, int tCol){
			// Angle 0 is +row and 90 is +col, matching GetNodePosByAngelEx; the step (1, 1) gives
			// 45.
			int angle = (int)(Mathf.Atan2(tCol-col, tRow-row)*180/Mathf.PI);
			return angle;
		}

		/// <summary>
		/// For a straight step, tries shifting the target one cell sideways to a diagonal that
		/// passes CanWalkRound. Example: from (5,5) toward (6,5), if (6,4) qualifies the result is
		/// -45.
		/// </summary>
		int _GetLeanAngel(int row, int col, int tRow, int tCol) {
			if(tRow == row) {
				if(CanWalkRound(tRow-1, tCol)) {
					tRow--;
				} else if(CanWalkRound(tRow+1, tCol)) {
					tRow++;
				}
			} else if(tCol==col) {
				if(CanWalkRound(tRow, tCol-1)) {
					tCol--;
				} else if(CanWalkRound(tRow, tCol+1)) {
					tCol++;
				}
			}
			return GetNodeAngel(row, col, tRow, tCol);
		}

		/// <summary>
		/// Snaps angle to the neighbour cell it points into and returns that direction if the cell
		/// passes CanWalkRound. Failing that, a walkable neighbour may yield a diagonal lean within
		/// 90 degrees of angle. Next, an angle within 10 degrees of the snapped direction is kept,
		/// and otherwise the direction turned 90 degrees toward angle's side is tried. Example:
		/// angle 30 snaps to 0, and if that cell is blocked, 90 is tried.
		/// </summary>
		public int GetCanMoveAngel(float x, float y, int angle, float speed) {
			int row = ToRow(x);
			int col = ToCol(y);
			Vector2 st = GetNodePosByAngelEx(row, col, angle);
			if((int)st.x == row && (int)st.y == col) {
				return angle;
			}
			int sa = GetNodeAngel(row, col, (int)st.x, (int)st.y);
			if(CanWalkRound((int)st.x, (int)st.y)) {
				return sa;
			} else {
				if(_IsWalkable((int)st.x, (int)st.y)) {
					int rsa = _GetLeanAngel(row, col, (int)st.x, (int)st.y);
					if(rsa != sa) {
						float ca = _StandardAngle(angle - rsa);
						if(Mathf.Abs(ca) < 90) {
							return rsa;
						}
					}
				}
			}
			int cangle = (int)_StandardAngle(angle - sa);
			if(Mathf.Abs(cangle) < 10) {
				return angle;
			}
			if(cangle>0) {
				sa += 90;
			} else {
				sa -= 90;
			}
			Vector2 ed = GetNodePosByAngelEx(row, col, sa);
			if(CanWalkRound((int)ed.x, (int)ed.y)) {
				return sa;
			} else {
				return angle;
			}
		}
		Vector3 rayOrigin = new Vector3(0, 100, 0);
		Vector3 rayDirection = new Vector3(0, -1, 0);
		/// <summary>
		/// Casts down from height 100 for 200 units on AssetConst.PHY_LAYER, and any hit counts as
		/// in terrain. The shared rayOrigin field is overwritten on each call.
		/// </summary>
		public bool CheckInTerrain(Vector3 pt) {
			return CheckInTerrain(pt.x, pt.z);
		}

		public bool CheckInTerrain(float x, float y) {
			rayOrigin.x = x;
			rayOrigin.z = y;
			RaycastHit htinfo;
			Physics.Raycast(rayOrigin, rayDirection, out htinfo, 200f, AssetConst.PHY_LAYER);
			if(htinfo.collider != null) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Marches from spt along the heading in half-cell steps, clamping the last step to dis,
		/// and stops at the first missing or blocked cell. Returns the centre of the last walkable
		/// cell with y 0, or spt's x and z when the first step is blocked. Example: dis 1.2 with a
		/// half-cell of 0.25 samples 0.25, 0.5, 0.75, 1.0 and 1.2.
		/// </summary>
		public Vector3 GetWalkPoint(Vector3 spt, float angle, float dis) {
			float rad = angle / 180f * Mathf.PI;
			float rd = 0;
			float _r = 0;
			float _c = 0;
			float cy = spt.z;
			float cx = spt.x;
			bool stepping = true;
			while(stepping) {
				rd += SEARCH_UNIT;
				if(rd > dis) {
					rd = dis;
					stepping = false;
				}
				_r = spt.z + Mathf.Cos(rad) * rd;
				_c = spt.x + Mathf.Sin(rad) * rd;
				GridNode node = getNode(_r, _c);
				if(node != null && node.walkable) {
					cy = node.x;
					cx = node.y;
				} else {
					stepping = false;
				}
			}
			return new Vector3(cx, 0, cy);
		}

		/// <summary>
		/// True if any sample is off the grid, blocked or next to a blocked cell; the start point
		/// itself is not sampled.
		/// </summary>
		public bool isBalkPath(float sx, float sy, float tx, float ty) {
			float dis = Mathf.Sqrt((sx - tx)*(sx - tx) + (sy - ty)*(sy - ty));
			// Samples at most every half cell, the last sample on the target. A zero distance
			// gives sub=0 and returns false, so the offsets are never used.
			float sub = Mathf.CeilToInt(dis / SEARCH_UNIT);
			float xoffset = (tx-sx)/sub;
			float yoffset = (ty-sy)/sub;
			float tmpx = sx; float tmpy = sy;
			while(sub>0) {
				tmpx += xoffset; tmpy += yoffset;
				GridNode node = getNode(tmpx, tmpy);
				if(node == null || !node.walkable) {
					return true;
				}
				if(balkRound(node.row, node.col)) {
					return true;
				}
				sub--;
			}
			return false;
		}

		/// <summary>
		/// Grid edges count as blocked neighbours, because out-of-range cells read as null.
		/// </summary>
		public bool balkRound(int row, int col, int r = 1) {
			if(getAbleNode(row, col-r) == null) {
				return true;
			}
			if(getAbleNode(row, col+r) == null) {
				return true;
			}
			if(getAbleNode(row-r, col) == null) {
				return true;
			}
			if(getAbleNode(row+r, col) == null) {
				return true;
			}
			if(getAbleNode(row-r, col-r) == null) {
				return true;
			}
			if(getAbleNode(row-r, col+r) == null) {
				return true;
			}
			if(getAbleNode(row+r, col-r) == null) {
				return true;
			}
			if(getAbleNode(row+r, col+r) == null) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// False for a blocked cell, or for a cell with a fully blocked corner (a diagonal plus
		/// both cells beside it), unless a straight passage crosses it.
		/// </summary>
		public bool CanWalkRound(int row, int col) {
			if(!_IsWalkable(row, col)) {
				return false;
			}
			if(_IsWalkable(row-1, col) && _IsWalkable(row+1, col)) { //前后可以过
				return true;
			}
			if(_IsWalkable(row, col+1) && _IsWalkable(row, col-1)) { //左右可以过
				return true;
			}
			if(!_IsWalkable(row-1, col-1) && !_IsWalkable(row-1, col) && !_IsWalkable(row, col-1)) {
				return false;
			}
			if(!_IsWalkable(row-1, col+1) && !_IsWalkable(row-1, col) && !_IsWalkable(row, col+1)) {
				return false;
			}
			if(!_IsWalkable(row+1, col+1) && !_IsWalkable(row+1, col) && !_IsWalkable(row, col+1)) {
				return false;
			}
			if(!_IsWalkable(row+1, col-1) && !_IsWalkable(row+1, col) && !_IsWalkable(row, col-1)) {
				return false;
			}
			return true;
		}

		public bool IsWalkable(float x, float y) {
			GridNode node = getNode(x, y);
			if(node==null) {
				return false;
			}
			return node.walkable;
		}

		bool _IsWalkable(int row, int col) {
			GridNode node = getNodeBy(row, col);
			if(node!=null) {
				return node.walkable;
			}
			return false;
		}

		public bool IsWalkable(Vector2 pt) {
			return IsWalkable(pt.x, pt.y);
		}

		public bool IsWalkable(Vector3 pt) {
			return IsWalkable(pt.x, pt.z);
		}

		public bool isBalkPath(GridNode sNode, GridNode tNode){
			return isBalkPath(sNode.x, sNode.y, tNode.x, tNode.y);
		}
	}

}
