/*
 * Finds a route between two world points on a Grid and returns it as a list of waypoints. FindPath
 * snaps both ends to walkable cells and returns the target alone when the straight line between
 * them is clear. Otherwise _SearchPath runs A* over an open list that _AddNode keeps sorted,
 * _GetPath collapses straight runs of the parent chain, and _OptimizationPath drops corners that
 * have a clear line of sight. Search state lives in instance fields, so calls on one instance must
 * not overlap.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AlvaNia.Scene
{
	public class AStar {
		private List<AStarNode> _openList = new List<AStarNode>();
		/// <summary>
		/// Expansion cap; when it is reached, _SearchPath returns null.
		/// </summary>
		private const int COST_MAXVALUE = 100000;
		public AStar(Grid grid = null){
			if(grid != null) {
				InitGrid(grid);
			}
		}

		/// <summary>
		/// Neighbour steps as (row delta, col delta, cost) triples: straight steps cost 10 and
		/// diagonal steps cost 14.
		/// </summary>
		private static int[] NEARBY = new int[]{-1,-1,14, 0,-1,10, 1,-1,14, 1,0,10, 1, 1,14, 0, 1,10, -1, 1,14, -1,0,10};

		AStarNode _startNode;
		AStarNode _endNode;
		AStarNode _curNode;
		Grid _grid;
		int _gridHeight;
		int _gridWidth;
		/// <summary>
		/// Indexed [col, row]: 0 means unseen, 1 expanded and 99 queued; the array is reused
		/// between searches.
		/// </summary>
		byte[,] _closeSet;
		
		public void InitGrid(Grid grid) {
			_grid = grid;
			_gridHeight = _grid.gridHeight;
			_gridWidth = _grid.gridWidth;
			_closeSet = null;
		}

		public void Destroy() {
			_closeSet = null;
			_openList.Clear();
			_openList = null;
		}

		public List<Vector2> FindPath(float startX, float startY, float endX, float endY) {
			List<Vector2> path = null;
			// Both lookups write it, so it ends up describing only the end point.
			bool hasAmend = false;
			_startNode = new AStarNode(_grid.getAbleNodeBy(startX, startY, ref hasAmend));
			_endNode = new AStarNode(_grid.getAbleNodeBy(endX, endY, ref hasAmend));
			if(_startNode.node.walkable && _endNode.node.walkable && _startNode.node!=_endNode.node) {
				Vector2 targetPt = hasAmend ? new Vector2(_endNode.node.x, _endNode.node.y) : new Vector2(endX, endY);
				if(!_grid.isBalkPath(startX, startY, targetPt.x, targetPt.y)) {
					path = new List<Vector2>();
					path.Add(targetPt);
				} else {
					List<GridNode> _path = _SearchPath();
					if(_path != null) {
						path = _OptimizationPath(_path);
						// Drops the start point, which _OptimizationPath always puts first.
						path.RemoveAt(0);
						path.Add(targetPt);
					}
					_openList.Clear();
				}
			}
			_startNode = null;
			_endNode = null;
			return path;
		}

		/// <summary>
		/// The input runs from the end's predecessor back to the start. Example: [A, B, C, S] with
		/// S to B clear and S to A blocked yields [S, B, A].
		/// </summary>
		private List<Vector2> _OptimizationPath(List<GridNode> path) {
			List<Vector2> op = new List<Vector2>();
			int c = path.Count-1;
			int n = c;
			GridNode focus = path[n];
			op.Add(focus.point);
			n -= 2;
			while(n>=0) {
				GridNode node = path[n];
				if(_grid.isBalkPath(focus, node)) {
					focus = path[n+1];
					op.Add(focus.point);
					n--;
				} else {
					n--;
				}
				if(n<0) {
					op.Add(node.point);
				}
			}
			if(c == 1) op.Add(path[0].point);
			return op;
		}
		private void _ResetCloseSet() {
			if(_closeSet != null) {
				for (int r = 0, n = _gridHeight; r < n; r++) {
					for (int c = 0, l = _gridWidth; c < l; c++) {
						_closeSet[r, c]=0;
					}
				}
			} else {
				_closeSet = new byte[_gridHeight, _gridWidth];
			}
		}

		List<GridNode> _SearchPath() {
			_ResetCloseSet();
			int loop = 0;
			_openList.Add(_startNode);
			// Each neighbour is queued at most once, so a cheaper route to it found later is
			// ignored.
			while(_openList.Count>0 && loop<COST_MAXVALUE) {
				AStarNode curNode = _openList[0];
				_openList.RemoveAt(0);
				_closeSet[curNode.node.col, curNode.node.row] = 1;
				if(curNode.node != _endNode.node) {
					for(int i=0; i<8; i++) {
						GridNode nearNode = _grid.getNodeBy(curNode.node.row + NEARBY[i*3], curNode.node.col + NEARBY[i*3+1]);
						if(nearNode!=null && nearNode.walkable && _closeSet[nearNode.col, nearNode.row]==0) {
							AStarNode node = new AStarNode(nearNode);
							bool near = _grid.balkRound(nearNode.row, nearNode.col);
							// Cells touching a blocked or missing cell cost 10 more, which keeps
							// routes off walls: a diagonal step into such a cell from g=20 gives
							// 44.
							float g = NEARBY[i*3+2] + curNode.g + (near ? 10 : 0);
							// Manhattan distance in whole cells, not on g's 10-per-cell scale: a
							// cell 3 rows and 4 cols away gets h=7.
							float h = Mathf.Abs(nearNode.row-_endNode.node.row) +
								Mathf.Abs(nearNode.col-_endNode.node.col);
							float f = g + h;
							node.g = g;
							node.f = f;
							node.parent = curNode;
							_AddNode(node);
							_closeSet[nearNode.col, nearNode.row] = 99;
						}
					}
				} else {
					// curNode is a different object from _endNode, so the parent is copied over
					// for _GetPath.
					_endNode.parent = curNode.parent;
					return _GetPath();
				}
				loop++;
			}
			return null;
		}

		/// <summary>
		/// Keeps only the cells where the direction changes, then adds the start; the end cell is
		/// excluded. Example: the chain (5,3),(4,3),(3,3),(2,2),(1,1),(0,0) gives
		/// [(5,3),(3,3),(0,0)].
		/// </summary>
		List<GridNode> _GetPath() {
			List<GridNode> path = new List<GridNode>();
			AStarNode pNode = _endNode.parent;
			while(pNode != _startNode) {
				path.Add(pNode.node);
				AStarNode nextNode = pNode.parent;
				if(_startNode == nextNode) {
					break;
				}
				int dr = nextNode.node.row - pNode.node.row;
				int dc = nextNode.node.col - pNode.node.col;
				int index = 1;
				do {
					index++;
					AStarNode pNextNode = nextNode.parent;
					if(pNextNode.node.row == pNode.node.row + dr*index &&
					   pNextNode.node.col == pNode.node.col + dc*index
					){
						nextNode = pNextNode;
					} else {
						break;
					}
				} while(nextNode != _startNode);
				pNode = nextNode;
			}
			path.Add(_startNode.node);
			return path;
		}

		/// <summary>
		/// Binary insertion by ascending f, where a node tying the front goes first. Example: [5,
		/// 8, 12] with nf 9 gives [5, 8, 9, 12].
		/// </summary>
		void _AddNode(AStarNode node){
			if(_openList.Count == 0) {
				_openList.Add(node);
				return;
			}
			float nf = node.f;
			float f = _openList[0].f;
			int minIndex = 0;
			int maxIndex = _openList.Count;
			
			if(nf <= f) {
				_openList.Insert(0, node); return;
			}
			f = _openList[maxIndex-1].f;
			if(nf > f) {
				_openList.Insert(maxIndex, node); return;
			}
			if(nf == f) {
				_openList.Insert(maxIndex-1, node); return;
			}
			while(true) {
				if(minIndex == maxIndex) {
					f = _openList[minIndex].f;
					if(nf > f) {
						_openList.Insert(minIndex+1, node);
					} else {
						_openList.Insert(minIndex, node);
					}
					break;
				}
				int index = minIndex + (maxIndex-minIndex)/2;
				f = _openList[index].f;
				if(nf < f) {
					maxIndex = index;
				} else if(nf > f) {
					minIndex = index+1;
				} else {
					_openList.Insert(index, node); break;
				}
			}
		}


		void _RemoveNode(AStarNode node) {
			float nf = node.f;
			int left = 0;
			int right = _openList.Count;
			while(true) {
				int mid = left + (right-left)/2;
				AStarNode n = _openList[mid];
				float f = n.f;
				if(nf < f) {
					right = mid;
				} else if(nf > f) {
					left = mid+1;
				} else {
					for(int i=mid; i<right; i++) {
						if(node == _openList[i]) {
							_openList.RemoveAt(i);
							return;
						}
					}
					for(int i=mid-1; i>=0; i--) {
						if(node == _openList[i]) {
							_openList.RemoveAt(i);
							return;
						}
					}
					return;
				}
			}
		}

	}

	/// <summary>
	/// Per-search wrapper holding g, f = g + h and the parent link used to rebuild the route.
	/// </summary>
	public class AStarNode {
		public float g;
		public float f;
		public GridNode node;
		public AStarNode parent;
		public AStarNode(GridNode node) {
			this.node = node;
		}
	}
}
