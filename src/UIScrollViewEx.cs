/*
 * Reuses a small pool of item views to show a longer data list in an NGUI scroll view. SetData
 * stores the prefab, the data count and a refill callback, then restarts the Init coroutine. Init
 * computes a grid position for every data index, clones views a few per frame and places them. As
 * the panel scrolls, LateUpdate turns its offset into the first visible data index. ResetPostion
 * then moves the views that fell off one end to the other, keeping data index d in slot d % pool
 * size, and calls the callback to refill each moved view. UpdateItem and ResetNumAndPosition apply
 * a changed data count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Utilities;

[RequireComponent(typeof(UIScrollView))]
[AddComponentMenu("NGUI/Interaction/Scroll View Ex")]
public class UIScrollViewEx : MonoBehaviour {
    /// <summary>
    /// Receives the view, the data index it should now show and its slot in the pool; every refill
    /// in this class goes through it.
    /// </summary>
    public delegate void ScrollViewDataChangeUpdate(GameObject item, int dataIndex, int itemIndex);
    /// <summary>
    /// Receives all created views once, after CreateItems finishes and before the first placement.
    /// </summary>
    public delegate void ScrollViewItemCreateDelForLua(Transform[] childs);

    /// <summary>
    /// Horizontal mode reads only x, as views per column; vertical and other modes read only y, as
    /// views per row.
    /// </summary>
    public Vector2 _gridSize; //网格数量（x：行，y：列)
    public Vector2 _itemSize; //子节点大小
    public Vector2 _spaceSize; //子节点间隔大小

    public bool _bMoveBeyondBound; // 是否可以越顶

    public float _fAutoVelocity = 8f; //自动运动速度

    public GameObject _scrollViewItem; // 预设目标

    private ScrollViewDataChangeUpdate _dataChangedUpdateDel; //数据更改回调，每移动一次请求一次
    private ScrollViewItemCreateDelForLua _itemCreatedDelForLua; // 创建后通知回调（提供给Lua使用）

    private int _iMaxNums; // 最大数据数量
    private int _iCurrentNums; // 当前预制件数量（数据不足时为请求数量）
    private GameObject _gItemPrefab; // 预制件
    private int _iCurrentItemIdx; // 当前数据首位下表
    private UIScrollView _scrollView; // 滑动框
    private UIPanel _panel;

    /// <summary>
    /// Last panel position handled by LateUpdate; GotoIndex also keeps the axes it does not scroll
    /// from this value.
    /// </summary>
    private Vector3 _panelPos = Vector3.zero;
    /// <summary>
    /// Rest position recorded at the end of Init; the drag-finished spring returns the panel here.
    /// </summary>
    private Vector3 _panelOrgLocalPos;
    private List<Transform> _itemList = new List<Transform>();
    /// <summary>
    /// One local position per data index, rebuilt by InitPositionData whenever the data count
    /// changes.
    /// </summary>
    private List<Vector3> _posList = new List<Vector3>();
    private Transform _tItemRoot = null;

    /// <summary>
    /// Maps each pool slot to the data index it shows; ResetPostion writes it and UpdateItem reads
    /// it. Its length bounds the pool at 1000 views.
    /// </summary>
    private int[] dataIndexMap = new int[1000];

    public bool isAuto = false;
    public int maxNum = 0;
    public int curNum = 0;

    /// <summary>
    /// Finds or creates the ROOT parent of all views and moves it to the view's left edge for
    /// horizontal scrolling or its top edge for vertical. The grid from InitPositionData starts
    /// there; for a view 400 wide, ROOT sits at x = -200.
    /// </summary>
    void Awake() {
        _scrollView = GetComponent<UIScrollView>();
        _panel = GetComponent<UIPanel>();
        _tItemRoot = UIUtil.GetChildByName(transform, "ROOT");
        if (_tItemRoot == null) {
            GameObject go = new GameObject();
            go.name = "ROOT";
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;
            if (_scrollView.movement == UIScrollView.Movement.Horizontal) {
                go.transform.localPosition = new Vector3(-_panel.GetViewSize().x / 2, 0, 0);
            } else if (_scrollView.movement == UIScrollView.Movement.Vertical) {
                go.transform.localPosition = new Vector3(0, _panel.GetViewSize().y / 2, 0);
            }
            _tItemRoot = go.transform;
        } else {
            if (_scrollView.movement == UIScrollView.Movement.Horizontal) {
                _tItemRoot.localPosition = new Vector3(-_panel.GetViewSize().x / 2, 0, 0);
            } else if (_scrollView.movement == UIScrollView.Movement.Vertical) {
                _tItemRoot.localPosition = new Vector3(0, _panel.GetViewSize().y / 2, 0);
            }
        }
    }

    void Start() {
        // _gItemPrefab is still unset at this point, so this path depends on _scrollViewItem,
        // which SetData uses in its place.
        if(isAuto){
            SetData(_gItemPrefab, maxNum, curNum, null);
        }
    }

    /// <summary>
    /// Acts only when the panel has moved. Stops shifting once beyondCount passes finalTopCount,
    /// where the pool already reaches the last entry.
    /// </summary>
    void LateUpdate()
    {
        Vector3 newPos = _panel.transform.localPosition;
        if (newPos.Equals(_panelPos))
        {
            return;
        }
        _panelPos = newPos;

        int currentIdx = 0;
        int beyondCount = 0;
        int finalTopCount = 0;
        if (_scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // Content scrolling left moves the panel toward negative x, so -x over the column
            // pitch counts whole columns scrolled past.
            beyondCount = (int)(-_panelPos.x / (_itemSize.x + _spaceSize.x));
            currentIdx = beyondCount * (int)_gridSize.x;
            finalTopCount = Mathf.CeilToInt((_iMaxNums - _iCurrentNums) / _gridSize.x);
        }
        else if (_scrollView.movement == UIScrollView.Movement.Vertical)
        {
            beyondCount = (int)(_panelPos.y / (_itemSize.y + _spaceSize.y));
            currentIdx = beyondCount * (int)_gridSize.y;
            // Example: vertical, 100-high items, 10 spacing, 2 per row, 20 entries, 10 views.
            // Panel y 350 gives beyondCount 3 and index 6. finalTopCount is ceil(10 / 2) = 5, so
            // the views shift to show data 6..15.
            finalTopCount = Mathf.CeilToInt((_iMaxNums - _iCurrentNums) / _gridSize.y);
        }

        // Pulling past the start gives a negative index.
        currentIdx = currentIdx < 0 ? 0 : currentIdx;
        if (currentIdx == _iCurrentItemIdx)
            return;
        if (beyondCount > finalTopCount)
            return;
        ResetPostion(currentIdx, false);
    }

    public void SetData(GameObject itemPrefab, int maxNums, int currentNums, ScrollViewDataChangeUpdate del) {
        _gItemPrefab = itemPrefab;
        if(_scrollViewItem != null)
        {
            _gItemPrefab = _scrollViewItem;
            // The template stays inactive; CreateItems activates each clone.
            _gItemPrefab.SetActive(false);
        }
        _iMaxNums = maxNums;
        _iCurrentNums = currentNums;
        _dataChangedUpdateDel = del;
        _iCurrentItemIdx = 0;
        // Started by name so that a new SetData and OnDestroy can stop it with StopCoroutine("Init"),
        // and the views it is still making with StopCoroutine("CreateItems").
        StopCoroutine("Init");
        StopCoroutine("CreateItems");
        StartCoroutine("Init");
    }

    /// <summary>
    /// The four-argument SetData never clears this callback, so it stays set for later calls.
    /// </summary>
    public void SetData(GameObject itemPrefab, int maxNums, int currentNums, ScrollViewDataChangeUpdate del, ScrollViewItemCreateDelForLua delForLua) {
        _itemCreatedDelForLua = delForLua;
        SetData(itemPrefab, maxNums, currentNums, del);
    }

    /// <summary>
    /// Places the views from data index idx in ring order. idx plus the pool size must stay within
    /// the data count, since _posList holds one entry per data index.
    /// </summary>
    public void ResetPostion(int idx = 0) {
        ResetPostion(idx, true);
    }

    /// <summary>
    /// Hides views past the data count and, with isInit, places every view by the ring rule. It
    /// then moves only the views whose data scrolled out: moving back, each index from the old
    /// first index - 1 down to idx goes to its own slot. Moving forward, the slot that showed data
    /// i takes data i + pool size. Moved views are refilled through the callback.
    /// </summary>
    public void ResetPostion(int idx, bool isInit) {
        int itemCnt = _itemList.Count;
        for (int i = 0; i < itemCnt; i++) {
            if (i >= _iMaxNums) {
                _itemList[i].gameObject.SetActive(false);
            } else {
                if (isInit) {
                    // Data i + idx goes to slot (i + idx) % count, the ring the scrolling below keeps.
                    _itemList[(i + idx) % itemCnt].localPosition = _posList[i + idx];
                    dataIndexMap[(i + idx) % itemCnt] = i + idx;
                }
                _itemList[i].gameObject.SetActive(true);
            }
        }
        /*
         * 1，2，3，4，5
         * 1，2，3
         * 3，4，5
         */
        if (_iCurrentItemIdx > idx && (idx + itemCnt <= _iMaxNums)) {
            for (int i = _iCurrentItemIdx - 1; i >= idx && i >= 0; i--) {
                // i stays at or above 0, so this equals i % itemCnt, the ring slot for data i.
                int realIdx = (i + itemCnt) % itemCnt;
                _itemList[realIdx].localPosition = _posList[i];
                _itemList[realIdx].name = "Item" + realIdx + "-" + i;
                dataIndexMap[realIdx] = i;
                if (_dataChangedUpdateDel != null) {
                    _dataChangedUpdateDel(_itemList[realIdx].gameObject, i, realIdx);
                }
            }
            _iCurrentItemIdx = idx;
        } else if (_iCurrentItemIdx < idx && (itemCnt + _iCurrentItemIdx <= _iMaxNums)) {
            // Example: 10 views, 30 entries, first index going from 0 to 3. Slots 0, 1 and 2 give
            // up data 0..2 and take data 10, 11 and 12.
            for (int i = _iCurrentItemIdx; i < idx && (itemCnt + i < _iMaxNums); i++) {
                int realIdx = i % itemCnt;
                int realIdx2 = itemCnt + i;
                _itemList[realIdx].localPosition = _posList[realIdx2];
                _itemList[realIdx].name = "Item" + realIdx + "-" + realIdx2;
                dataIndexMap[realIdx] = realIdx2;
                if (_dataChangedUpdateDel != null) {
                    _dataChangedUpdateDel(_itemList[realIdx].gameObject, itemCnt + i, realIdx);
                }
            }
            _iCurrentItemIdx = idx;
        }
    }

    /// <summary>
    /// Setting the index before ResetPostion leaves it only the ring placement; UpdateItem then
    /// refills every shown view.
    /// </summary>
    public void ResetNumAndPosition(int maxNums, int idx) {
        _iMaxNums = maxNums;
        _iCurrentItemIdx = idx;
        InitPositionData();
        ResetPostion(idx);
        UpdateItem();
        _scrollView.ResetPosition();
    }

    /// <summary>
    /// Refills each shown slot through the callback with the data index stored for that slot.
    /// </summary>
    public void UpdateItem() {
        int itemCnt = _itemList.Count;
        for (int i = 0; i < itemCnt; i++) {
            if (i >= _iMaxNums) {
                SetDisablePosition(_itemList[i]);
                _itemList[i].gameObject.SetActive(false);
            } else {
                _itemList[i].gameObject.SetActive(true);
                if (_dataChangedUpdateDel != null) {
                    _dataChangedUpdateDel(_itemList[i].gameObject, dataIndexMap[i], i);
                }
            }
        }
    }

    public void UpdateItem(int maxNums) {
        // Shrinking restarts at index 0, since views may point past the new end. Growing keeps the
        // current index, held where all views still have data, and places the views there again, as
        // views hidden by a shrink come back. A list that started shorter than its view count made
        // fewer views; it is set again, at index 0 as it never scrolled, to make the rest.
        if (maxNums < _iMaxNums) {
            ResetNumAndPosition(maxNums, 0);
        } else if (_itemList.Count < Mathf.Min(maxNums, _iCurrentNums)) {
            SetData(_gItemPrefab, maxNums, _iCurrentNums, _dataChangedUpdateDel);
        } else {
            _iMaxNums = maxNums;
            InitPositionData();
            // With 25 entries, 10 views and a current index of 18, the index becomes min(18, 15) =
            // 15, so data 15..24 fill all views.
            ResetPostion(Mathf.Min(_iCurrentItemIdx, Mathf.Max(0, _iMaxNums - _itemList.Count)));
            UpdateItem();
        }
    }

    /// <summary>
    /// idx is a grid line, a column when horizontal and a row when vertical. Multiplying by the
    /// views per line finds its first entry; the panel then springs so that line starts at the view
    /// edge.
    /// </summary>
    public void GotoIndex(int idx) {
        if (idx < 0) {
            return;
        }
        Vector3 pos = Vector3.zero;
        if (_scrollView.movement == UIScrollView.Movement.Horizontal) {
            // _posList x is column * pitch + half an item, so the target is -column * pitch, the
            // offset LateUpdate reads back as that column.
            pos = new Vector3(-_posList[idx * (int)_gridSize.x].x + _itemSize.x / 2f,
                _panelPos.y, _panelPos.z);
        } else if (_scrollView.movement == UIScrollView.Movement.Vertical) {
            // _posList y is -(row * pitch) - half an item, so the target is row * pitch.
            pos = new Vector3(_panelPos.x, -_posList[idx * (int)_gridSize.y].y - _itemSize.y / 2f,
                _panelPos.z);
        } 
        SpringPanel.Begin(_panel.cachedGameObject, pos, _fAutoVelocity);
    }

    /// <summary>
    /// Re-anchors ROOT to the new view edge the same way Awake does.
    /// </summary>
    public void ChangeSize(Vector4 clipSize, Vector2 offset) {
        _panel.baseClipRegion = clipSize;
        _panel.clipOffset = offset;
        if(_scrollView.movement == UIScrollView.Movement.Horizontal) {
            _tItemRoot.localPosition = new Vector3(-_panel.GetViewSize().x / 2, 0, 0);
        } else if(_scrollView.movement == UIScrollView.Movement.Vertical) {
            _tItemRoot.localPosition = new Vector3(0, _panel.GetViewSize().y / 2, 0);
        }
    }

    /// <summary>
    /// Builds positions first, because ResetPostion reads them, then waits for CreateItems to
    /// finish across frames. After that it calls the Lua callback, places the views from index 0
    /// and refills them. One frame later it pivots the content to left or top and resets the scroll
    /// position.
    /// </summary>
    IEnumerator Init() {
        InitPositionData();
        yield return StartCoroutine("CreateItems");
        if (_itemCreatedDelForLua != null) {
            _itemCreatedDelForLua(_itemList.ToArray());
        }
        ResetPostion(0);
        UpdateItem();
        yield return null;
        if (_scrollView.movement == UIScrollView.Movement.Horizontal) {
            _scrollView.contentPivot = UIWidget.Pivot.Left;
        } else {
            _scrollView.contentPivot = UIWidget.Pivot.Top;
        }
        _scrollView.ResetPosition();
        
        // Recorded after the reset, so the spring-back target is the list's start.
        _panelOrgLocalPos = _panel.transform.localPosition;
    }

    /// <summary>
    /// Horizontal mode fills each column before the next, with rows centred on y 0. With 3 per
    /// column, 100x80 items and 10 spacing, index 4 falls in row 1, column 1, at (160, 0).
    /// </summary>
    void InitPositionData() {
        _posList.Clear();
        if(_scrollView.movement == UIScrollView.Movement.Horizontal) {
            for (int i = 0; i < _iMaxNums; i++) {
                int row = i % (int)_gridSize.x;
                int col = Mathf.FloorToInt(i / (_gridSize.x));
                float px = col * (_itemSize.x + _spaceSize.x) + _itemSize.x / 2;
                float py = (row - (_gridSize.x - 1) / 2) * (_itemSize.y + _spaceSize.y);
                Vector3 pos = new Vector3(px, py, 0);
                _posList.Add(pos);
            }
        } else if(_scrollView.movement == UIScrollView.Movement.Vertical) {
            // Example: with 2 per row, 100-high items and 10 spacing, index 5 is in the third row,
            // at y = -2 * 110 - 50 = -270.
            for (int i = 0; i < _iMaxNums; i++) {
                int col = Mathf.FloorToInt(i / (_gridSize.y));
                int row = i % (int)_gridSize.y;
                float px = (row - (_gridSize.y - 1) / 2) * (_itemSize.x + _spaceSize.x);
                float py = -(_itemSize.y + _spaceSize.y) * col - _itemSize.y / 2;
                Vector3 pos = new Vector3(px, py, 0);
                _posList.Add(pos);
            }
        } else {
            // Other movement modes stack rows upward, starting at y = item height + spacing, with
            // no spacing across a row.
            for (int i = 0; i < _iMaxNums; i++) {
                int col = Mathf.FloorToInt(i / (_gridSize.y));
                int row = i % (int)_gridSize.y;
                float px = (row - (_gridSize.y - 1) / 2) * (_itemSize.x);
                float py = (_itemSize.y * col) + _itemSize.y + _spaceSize.y;
                Vector3 pos = new Vector3(px, py, 0);
                _posList.Add(pos);
            }
        }
    }

    IEnumerator CreateItems() {
        if (_iMaxNums <= 0) {
            yield break;
        }
        //向上回弹
        if (_iMaxNums < _iCurrentNums - 1) {
            // Replaces any existing onDragFinished handler. A drag that leaves the panel past its
            // rest position, against the scroll direction, springs it back.
            _scrollView.onDragFinished = () =>
            {
                if (_scrollView.movement == UIScrollView.Movement.Horizontal)
                {
                    if (_panel.transform.localPosition.x > _panelOrgLocalPos.x)
                        SpringPanel.Begin(_panel.cachedGameObject, _panelOrgLocalPos, _fAutoVelocity);
                }
                else if (_scrollView.movement == UIScrollView.Movement.Vertical)
                {
                    if (_panel.transform.localPosition.y < _panelOrgLocalPos.y)
                        SpringPanel.Begin(_panel.cachedGameObject, _panelOrgLocalPos, _fAutoVelocity);
                }
            };
        }
        // Creates up to min(data count, requested count) views. Existing views are kept, so
        // _iCurrentNums never falls below the number already made; nor below the requested count,
        // which a list that grows later makes up to.
        int needChildItemCount = _iMaxNums > _iCurrentNums ? _iCurrentNums : _iMaxNums;
        int childCount = _itemList.Count;
        _iCurrentNums = childCount > _iCurrentNums ? childCount : _iCurrentNums;
        for (int i = childCount; i < needChildItemCount; i++) {
            GameObject go = Resourcer.Clone(_gItemPrefab, _tItemRoot);
            go.SetActive(true);
            go.transform.localScale = _gItemPrefab.transform.localScale;
            // Clones wait far off screen until ResetPostion gives them a slot.
            go.transform.localPosition = Vector3.one * 10000;
            _itemList.Add(go.transform);
            // Yields a frame after the clones at i = 0, 10, 20 and so on; creating 25 views from
            // none takes three yields.
            if (i % 10 == 0)
                yield return null;
        }
    }

    /// <summary>
    /// Clears both callbacks, stops the Init build and passes each view to Resourcer.Recycle.
    /// </summary>
    protected virtual void OnDestroy()
    {
        _dataChangedUpdateDel = null;
        _itemCreatedDelForLua = null;
        StopCoroutine("Init");
        int itemCnt = _itemList.Count;
        for (int i = 0; i < itemCnt; i++)
        {
            Resourcer.Recycle(_itemList[i].gameObject, false);
        }
    }

    /// <summary>
    /// Destroys every view and empties the pool, so a later CreateItems clones from zero.
    /// </summary>
    void ClearItems() {
        if (_tItemRoot == null) {
            return;
        }
        int childCount = _itemList.Count;
        for (int i = 0; i < childCount; i++) {
            Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
    }
    
    void SetDisablePosition(Transform trans) {
    }
}
