/*
 * Lays out clones of a template as a grid of children under this object, one per data element, and
 * keeps the grid in step with each new data array. Build sets the grid size, moves kept items to
 * their new cells and passes the data to _Refresh. _Refresh either trims surplus items and rebinds
 * the rest, or through _CreateComponent rebinds existing items and adds the missing ones row-first
 * or column-first. With asynCount above zero, additions run in a coroutine that pauses between
 * batches, and each Build bumps _curBuildingIndex so an older coroutine stops. The Align methods
 * shift the container from a stored home position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsynPhalanx : MonoBehaviour
{
    public GameObject template;              //添加的物体的模板
    /// <summary>
    /// The coroutines never pause before the cell with index firstCount - 1 is built, so the first
    /// firstCount cells appear together; after that they pause every asynCount items.
    /// </summary>
    public int firstCount;
    public int asynCount;                    //间隔asynCount批量加载一次
    /// <summary>
    /// Build generation counter: each Build increments it, and every coroutine stops once the value
    /// it started with differs from it.
    /// </summary>
    int _curBuildingIndex;
    /// <summary>
    /// Container local position recorded by the first call of any Align method; every Align method
    /// computes from it, so repeated calls do not add up their shifts.
    /// </summary>
    Vector3 _homePosition;
    /// <summary>
    /// Set by the first Align call, which takes the local position then as the home position.
    /// </summary>
    bool _isAligned = false;

    /// <summary>
    /// 一共最大多少行
    /// </summary>
    public int maxRows = 4;
    /// <summary>
    /// 一行显示多少格
    /// </summary>
    public int maxColumns = 4;

    /// <summary>
    /// 行优先 ：true，行优先 false 列优先
    /// </summary>
    public bool isRowFirst = true;

    /// <summary>
    /// 行间隔，列间隔
    /// </summary>
    public Vector2 spacing = new Vector2(100, 100);

    public float asynTime = 0.2f;

    public List<GameObject> items
    {
        get
        {
            return _items;
        }
    }

    /// <summary>
    /// Built items in build order; index i holds the clone bound to datas[i] and placed in grid
    /// cell i.
    /// </summary>
    private List<GameObject> _items = new List<GameObject>();

    void Awake()
    {
        if (template != null)
        {
            template.SetActive(false);
        }
    }

    public void Build<TItem, TData>(int maxRows, int maxColumns, params TData[] datas)
    where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        if (Application.isEditor && _curBuildingIndex < 1 && _items.Count > 0)
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                Destroy(_items[i]);
                _items.RemoveAt(i);
            }
        }

        // Incrementing this first makes any coroutine from an earlier Build stop at its next
        // check, before it adds another item.
        _curBuildingIndex++;
        this.maxRows = maxRows;
        this.maxColumns = maxColumns;
        // Items kept from the last build move to their cells in the new grid, where _BuildItem
        // puts them.
        for (int i = 0; i < _items.Count; i++)
        {
            // Example, column-first with maxRows 4: item 6 goes to x = 6 / 4 = 1, y = 6 % 4 = 2;
            // row-first with maxColumns 4 it goes to x = 2, y = 1.
            int x = isRowFirst ? i % maxColumns : i / maxRows;
            int y = isRowFirst ? i / maxColumns : i % maxRows;
            _items[i].transform.localPosition = new Vector3(template.transform.localPosition.x + x * spacing.x, template.transform.localPosition.y - y * spacing.y, 0);
        }
        _Refresh<TItem, TData>(datas);
    }

    void _Refresh<TItem, TData>(TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        // Cells beyond the grid are never filled: a 4 x 4 grid with 20 data elements needs 16
        // items, with 6 elements it needs 6, and an empty array gives 0, which removes every item.
        int total = Mathf.Min(maxColumns * maxRows, datas.Length);      //最终需要的条目数
        int i = 0;
        if (_items.Count >= total)
        {
            //求多余了，需要删除
            i = _items.Count - 1;
            // Removing from the end keeps the indices of the items still to be checked stable;
            // Destroy takes effect later in the frame, but the list entry goes at once.
            for (; i >= total; i--)
            {
                Destroy(_items[i]);
                _items.RemoveAt(i);
            }
            //但其余的需要设条目数据为新数据
            i = 0;
            for (; i < total; i++)
            {
                TItem item = _items[i].GetComponent<TItem>();
                item.data = datas[i];
            }
        }
        else if (_items.Count < total)
        {
            _CreateComponent<TItem, TData>(datas);
        }
    }
    void _CreateComponent<TItem, TData>(TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {

        if (template != null)
        {
            if (isRowFirst)
            {
                // The next free cell follows the item count: with 5 items and 4 columns, building
                // resumes at row 1, column 1, which is cell 5.
                int row = _items.Count / maxColumns;        //开始创建的行
                int column = _items.Count % maxColumns;     //开始创建的列
                _ResetDataRowFirst<TItem, TData>(row, column, datas);
                if (asynCount > 0)
                {
                    StartCoroutine(_AsynBuildRowFirst<TItem, TData>(row, column, datas, _curBuildingIndex));
                }
                else
                {
                    _BuildRowFirst<TItem, TData>(row, column, datas);
                }
            }
            else
            {
                int column = _items.Count / maxRows;       //开始创建的列
                int row = _items.Count % maxRows;          //开始创建的行
                _ResetDataColumnFirst<TItem, TData>(row, column, datas);
                if (asynCount > 0)
                {
                    StartCoroutine(_AsynBuildColumnFirst<TItem, TData>(row, column, datas, _curBuildingIndex));
                }
                else
                {
                    _BuildColumnFirst<TItem, TData>(row, column, datas);
                }
            }

        }
    }

    /// <summary>
    /// Rebinds every existing item. column * maxRows + row equals the item count that
    /// _CreateComponent derived them from, and each index is below datas.Length because the caller
    /// runs only when there are more data elements than items.
    /// </summary>
    void _ResetDataColumnFirst<TItem, TData>(int row, int column, params TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        for (int i = 0; i < column * maxRows + row; i++)
        {
            TItem item = _items[i].GetComponent<TItem>();

            if (item == null)
            {
                // An item that lacks the requested item component, for instance one built for
                // another TItem type, gets one added before it is bound.
                item = _items[i].AddComponent<TItem>();
            }
            item.data = datas[i];
        }
    }

    void _ResetDataRowFirst<TItem, TData>(int row, int column, params TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        for (int i = 0; i < row * maxColumns + column; i++)
        {
            TItem item = _items[i].GetComponent<TItem>();
            if (item == null)
            {
                item = _items[i].AddComponent<TItem>();
            }
            item.data = datas[i];
        }
    }

    /// <summary>
    /// Builds the missing items at once, down each column and then on to the next column. Example,
    /// maxRows 4, 6 items, 10 data elements: it begins at column 1, row 2 and builds cells 6, 7, 8
    /// and 9, stopping after 9 because that is the last data index.
    /// </summary>
    void _BuildColumnFirst<TItem, TData>(int beginRow, int beginColumn, params TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        bool brFlag = false;
        int i = 0;
        for (int x = beginColumn; x < maxColumns; x++)
        {
            int beginY = beginRow;
            if (x > beginColumn)
            {
                beginY = 0;
            }
            for (int y = beginY; y < maxRows; y++)
            {
                i = y + x * maxRows;
                _BuildItem<TItem, TData>(x, y, datas[i]);
                // Stops after the last data element; when data outnumbers cells, the loops end at
                // the grid's last cell instead.
                if (i + 1 >= datas.Length)
                {
                    brFlag = true; break;
                }
            }
            if (brFlag)
            {
                break;
            }
        }
    }


    void _BuildRowFirst<TItem, TData>(int beginRow, int beginColumn, params TData[] datas) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        bool brFlag = false;
        int i = 0;
        for (int y = beginRow; y < maxRows; y++)
        {
            int beginX = beginColumn;
            if (y > beginRow)
            {
                beginX = 0;
            }
            for (int x = beginX; x < maxColumns; x++)
            {
                i = x + y * maxColumns;
                _BuildItem<TItem, TData>(x, y, datas[i]);
                if (i + 1 >= datas.Length)
                {
                    brFlag = true; break;
                }
            }
            if (brFlag)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Coroutine version of _BuildColumnFirst that adds items in timed batches and quits once
    /// another Build has begun.
    /// </summary>
    IEnumerator _AsynBuildColumnFirst<TItem, TData>(int beginRow, int beginColumn, TData[] datas, int buildIndex) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        bool brFlag = false;
        int i = 0;
        int count = 0;
        for (int x = beginColumn; x < maxColumns; x++)
        {
            int beginY = beginRow;
            if (x > beginColumn)
            {
                beginY = 0;
            }
            for (int y = beginY; y < maxRows; y++)
            {
                // Checked before every item, including right after a wait, so a superseded build
                // adds nothing more.
                if (buildIndex != _curBuildingIndex)
                {
                    brFlag = true; break;
                }
                i = y + x * maxRows;
                _BuildItem<TItem, TData>(x, y, datas[i]);
                if (i + 1 >= datas.Length)
                {
                    brFlag = true;
                    break;
                }
                count++;
                // Example starting from no items, with firstCount 8 and asynCount 3: cells 0 to 7
                // appear at once, the first wait comes after index 7, and then the coroutine waits
                // after every third item, after 10, 13 and so on.
                if (count >= asynCount && i + 2 > firstCount)
                {
                    count = 0;
                    yield return new WaitForSeconds(asynTime);
                }
            }
            if (brFlag)
            {
                break;
            }
        }

    }


    IEnumerator _AsynBuildRowFirst<TItem, TData>(int beginRow, int beginColumn, TData[] datas, int buildIndex) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        bool brFlag = false;
        int i = 0;
        int count = 0;
        for (int y = beginRow; y < maxRows; y++)
        {
            int beginX = beginColumn;
            if (y > beginRow)
            {
                beginX = 0;
            }
            for (int x = beginX; x < maxColumns; x++)
            {
                if (buildIndex != _curBuildingIndex)
                {
                    brFlag = true; break;
                }
                i = x + y * maxColumns;
                _BuildItem<TItem, TData>(x, y, datas[i]);
                if (i + 1 >= datas.Length)
                {
                    brFlag = true;
                    break;
                }
                count++;
                if (count >= asynCount && i + 2 > firstCount)
                {
                    count = 0;
                    yield return new WaitForSeconds(asynTime);
                }
            }
            if (brFlag)
            {
                break;
            }
        }

    }


    /// <summary>
    /// 创建组件图
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void _BuildItem<TItem, TData>(int x, int y, TData data) where TItem : MonoBehaviour, IAsynPhalanxItem<TData>
    {
        GameObject go = NGUITools.AddChild(this.gameObject, template);
        go.name = go.name + "_" + y + "_" + x;
        // Columns go right and rows go down from the template's own position: with the template at
        // (0, 0) and spacing (100, 100), cell x = 2, y = 1 lands at (200, -100, 0).
        go.transform.localPosition = new Vector3(template.transform.localPosition.x + x * spacing.x, template.transform.localPosition.y - y * spacing.y,0);
        TItem item = go.GetComponent<TItem>();
        if (item == null)
        {
            item = go.AddComponent<TItem>();
        }
        // Needed because the template is kept inactive; the item data is set only after
        // activation.
        go.SetActive(true);
        item.data = data;
        // Items are created in cell order starting at the current count, so the list index stays
        // equal to the cell index.
        _items.Add(go);
    }

    /// <summary>
    /// 把容器位置归位到初始位置
    /// </summary>
    public void AlignHomePosition()
    {
        if (!_isAligned)
        {
            _homePosition = this.transform.localPosition;
            _isAligned = true;
        }
        this.transform.localPosition = _homePosition;
    }

    /// <summary>
    /// 居中对齐
    /// </summary>
    public void AlignMiddle()
    {
        if (!_isAligned)
        {
            _homePosition = this.transform.localPosition;
            _isAligned = true;
        }

        Vector3 tmpPos = this.transform.localPosition;
        if (_items.Count > maxColumns)
        {
            // Shifts left by half the grid width: spacing.x 100 with 4 columns gives home.x - 150,
            // while 3 items in one row give home.x - 100 below.
            tmpPos.x = _homePosition.x - spacing.x * (maxColumns - 1) / 2;
        }
        else
        {
            tmpPos.x = _homePosition.x - spacing.x * (_items.Count - 1) / 2;
        }
        this.transform.localPosition = tmpPos;
    }


    /// <summary>
    /// 居右对齐
    /// </summary>
    public void AlignRight()
    {
        if (!_isAligned)
        {
            _homePosition = this.transform.localPosition;
            _isAligned = true;
        }

        Vector3 tmpPos = this.transform.localPosition;
        if (_items.Count > maxColumns)
        {
            // Shifts left by the full width so the last column lands at home.x: 4 columns at
            // spacing.x 100 give home.x - 300.
            tmpPos.x = _homePosition.x - spacing.x * (maxColumns - 1);
        }
        else
        {
            tmpPos.x = _homePosition.x - spacing.x * (_items.Count - 1);
        }
        this.transform.localPosition = tmpPos;
    }

    /// <summary>
    /// 水平中对齐
    /// </summary>
    public void AlignCenter()
    {
        if (!_isAligned)
        {
            _homePosition = this.transform.localPosition;
            _isAligned = true;
        }

        Vector3 tmpPos = this.transform.localPosition;
        // Rows grow downward, so the container moves up by half the height taken up by the rows;
        // a single row needs no offset.
        if (_items.Count > maxColumns)
        {
            // The count of extra rows comes from integer division: 10 items in 4 columns give (9 /
            // 4) = 2, so with spacing.y 100 the container rises by 100.
            tmpPos.y = _homePosition.y + spacing.y * ((_items.Count - 1) / maxColumns) / 2;
        }
        else
        {
            tmpPos.y = _homePosition.y;
        }
        this.transform.localPosition = tmpPos;
    }

    /// <summary>
    /// 水平底对齐
    /// </summary>
    public void AlignBottom()
    {
        if (!_isAligned)
        {
            _homePosition = this.transform.localPosition;
            _isAligned = true;
        }

        Vector3 tmpPos = this.transform.localPosition;
        if (_items.Count > maxColumns)
        {
            // Rises by the full height of the extra rows, 200 in the same 10-item example, so the
            // last row takes the place the first row had.
            tmpPos.y = _homePosition.y + spacing.y * ((_items.Count - 1) / maxColumns);
        }
        else
        {
            tmpPos.y = _homePosition.y;
        }
        this.transform.localPosition = tmpPos;
    }

}
