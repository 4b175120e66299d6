/*
 * Binds an object array to the children of content one page at a time, one child per data item;
 * pageColumn items make a page, and 0 shows everything. Setting the data or changing the page
 * calls RefillCells, which destroys surplus children, rebinds the rest to the page's indices and
 * creates the missing ones. Objects are not reused: ReturnObjectToPool destroys them, and
 * GetObjectFromPool always instantiates tableItem. Selection is kept by data index and cleared
 * whenever a new dataProvider is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// GUI组件.分页表格数据绑定器
/// Item 实现 IDataRenderer 的接口，用于赋值
/// </summary>
[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[SelectionBase]
public class GUIDataTable : MonoBehaviour
{
    /// <summary>
    /// Receives the clicked object; returning false cancels the selection.
    /// </summary>
    [HideInInspector] public delegate bool BeforeItemClickHandler(GameObject go);
    /// <summary>
    /// 选择Item时
    /// </summary>
    [HideInInspector] public System.Action<System.Object> selectedChangeHandler;
    /// <summary>
    /// 当前页发生变化时
    /// </summary>
    [HideInInspector] public System.Action currentPageChangeHandler;
    /// <summary>
    /// 点击Item前处理
    /// </summary>
    public BeforeItemClickHandler beforeItemClickHandler;

    #region public属性
    /// <summary>
    /// 表格容器
    /// </summary>
    public Transform content;
    /// <summary>
    /// 表格Item预制体（须继承IDataRenderer接口）
    /// </summary>
    public GameObject tableItem;
    /// <summary>
    /// 表格Item预制体类
    /// </summary>
    [HideInInspector] public Type tableItemRenderer;
    /// <summary>
    /// 表格Item预制体对象池
    /// </summary>
    [HideInInspector] public string prefabPoolName;
    /// <summary>
    /// 总数据量
    /// </summary>
    [HideInInspector] public int totalCount = 0;

    /// <summary>
    /// 每页大小
    /// </summary>
    public int pageColumn = 0;
    /// <summary>
    /// 总页数
    /// </summary>
    public int pageCount = 0;

    /// <summary>
    /// 当前页码
    /// </summary>
    private int _currentPage = 0;
    /// <summary>
    /// 当前页码
    /// </summary>
    public int currentPage
    {
        get { return _currentPage; }
        set
        {
            // Every set fires currentPageChangeHandler, even for the same value, and the page is
            // not clamped here.
            _currentPage = value;
            this.currentPageChangeHandler?.Invoke();
        }
    }
    #endregion

    #region public 方法
    /// <summary>
    /// 选择的Item对象
    /// </summary>
    private IDataRenderer currentSelected;
    /// <summary>
    /// 选择的数据
    /// </summary>
    private System.Object _selectedItem;

    /// <summary>
    /// Refills the current page without recomputing pageCount or resetting the page or selection.
    /// value must not be null.
    /// </summary>
    public void UpdateDataProvider(System.Object[] value)
    {
        _dataProvider = value;
        totalCount = _dataProvider.Length;
        RefillCells();
    }

    /// <summary>
    /// 表格显示的数据源
    /// </summary>
    public System.Object[] dataProvider
    {
        get { return _dataProvider; }
        set
        {
            _dataProvider = value;
            // Selection is cleared before the rebuild. pageCount is rounded up: 25 items at 10 per
            // page gives 3 pages, and the page returns to 0. With pageColumn 0, pageCount and
            // currentPage keep their values.
            ResetSelectItem();
            if (_dataProvider != null)
            {
                totalCount = _dataProvider.Length;
                if (pageColumn != 0)
                {
                    pageCount = Mathf.CeilToInt(totalCount / (float)pageColumn);
                    currentPage = 0;
                }
                this.RefillCells();
            }
            else
            {
                this.ClearCells();
            }
            _dataChanged = true;
        }
    }
    private System.Object[] _dataProvider;
    //数据是否变化过
    private bool _dataChanged = false;

    public void UpdateCells()
    {
        // Rebinds each child by its stored index. Children past the end are detached by
        // ReturnObjectToPool, so i steps back.
        for (var i = 0; i < content.childCount; ++i)
        {
            IDataRenderer child = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
            if (child.index > totalCount - 1)
            {
                ReturnObjectToPool(content.GetChild(i).gameObject);
                --i;
            }
            else
            {
                child.data = _dataProvider[child.index];
            }
        }
    }

    public void NextPage()
    {
        // With pageCount 3, pages 0 to 2 are reachable; beyond that nothing happens.
        if (currentPage < pageCount - 1)
        {
            currentPage++;
            RefillCells();
        }
    }

    public void PervPage()
    {
        if (currentPage > 0)
        {
            currentPage--;
            RefillCells();
        }
    }

    private void Awake()
    {
        // Without an assigned container, items become children of this object.
        if (content == null)
        {
            content = this.transform;
        }
    }
    #endregion

    /// <summary>
    /// 刷新格子（内部调用）
    /// </summary>
    /// <param name="startIdx">Start index.</param>
    public void RefillCells(int startIdx = 0)
    {
        // Does nothing in edit mode, although the component runs there.
        if (Application.isPlaying && content != null)
        {
            Canvas.ForceUpdateCanvases();
            int pageRenderCount;
            if (pageColumn != 0)
            {
                // On the last page only the remainder is shown. With 25 items, 10 per page and
                // page 2, that is 5 rows; a page past the data shows none.
                int remain = totalCount - (currentPage * pageColumn);
                // Negative remainders become 0, so a page past the data shows no rows.
                pageRenderCount = Math.Min(pageColumn, Math.Max(0, remain));
            }
            else
            {
                pageRenderCount = totalCount; //当前页渲染数量
            }
            int surplus = content.childCount - pageRenderCount;
            if (surplus > 0)
            {
                // Surplus children are removed from the front, highest index first, so removing
                // one does not shift the lower indices still to be removed.
                for (var i = surplus - 1; i >= 0; --i)
                {
                    ReturnObjectToPool(content.GetChild(i).gameObject);
                }
            }

            for (int i = 0; i < content.childCount; ++i)
            {
                var renderer = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                // Children are bound to currentPage * pageColumn + i; with pageColumn 0 this is
                // just i.
                int idx = currentPage * pageColumn + i;
                if (idx < _dataProvider.Length)
                {
                    renderer.index = idx;
                    renderer.data = _dataProvider[idx];
                }
            }
            int missing = pageRenderCount - content.childCount;
            // Missing rows continue after the kept children. On page 1 with 10 per page, 4
            // children and 10 to show, items 14 through 19 are created.
            int rowStart = currentPage * pageColumn + content.childCount;
            if (missing > 0)
            {
                for (var i = rowStart; i < currentPage * pageColumn + pageRenderCount; ++i)
                {
                    this.InstantiateNextItem(i);
                }
            }
        }
    }

    private RectTransform InstantiateNextItem(int itemIdx)
    {
        var go = GetObjectFromPool();

        var nextItem = go.GetComponent<RectTransform>();
        nextItem.transform.SetParent(content, false);
        nextItem.gameObject.SetActive(true);

        // Restoring the highlight for the selected index also fires selectedChangeHandler.
        var renderer = nextItem.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        renderer.index = itemIdx;
        renderer.data = _dataProvider[itemIdx];
        if (renderer.index == _selectedIndex)
        {
            SetSelectedRenderer(renderer);
        }
        return nextItem;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearCells()
    {
        if (Application.isPlaying)
        {
            // Destroys every child; totalCount, the page and the selection are left as they are.
            for (int i = content.childCount - 1; i >= 0; --i)
            {
                this.ReturnObjectToPool(content.GetChild(i).gameObject);
            }
        }
    }

    #region 内存池

    private void ReturnObjectToPool(GameObject go)
    {
        go.SetActive(false);
        var renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        if (renderer.index == _selectedIndex)
        {
            renderer.SetSelected(false);
        }
        // Despite the name, the object is detached and then destroyed. Detaching drops
        // content.childCount at once, which the index steps in UpdateCells and RefillCells rely
        // on, because Destroy only takes effect later in the frame.
        go.transform.parent = null;
        GameObject.Destroy(go);
    }

    private GameObject GetObjectFromPool()
    {
        // Every call makes a new copy, adds a tableItemRenderer component and hooks the click.
        GameObject ret = GameObject.Instantiate(tableItem);
        ret.AddComponent(tableItemRenderer);
        EventTriggerListener.Get(ret).OnClick = ItemClickHandler;
        return ret;
    }

    #endregion

    #region 选择

    //内部变量
    private int _selectedIndex = -1;
    /// <summary>
    /// 点击Item处理
    /// </summary>
    /// <param name="go"></param>
    private void ItemClickHandler(GameObject go)
    {
        // Unlike the grid, clicking the selected row again re-highlights it and fires
        // selectedChangeHandler again.
        if (beforeItemClickHandler != null && !beforeItemClickHandler(go))
        {
            return;
        }
        var renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        _selectedIndex = renderer.index;
        _selectedItem = renderer.data;
        SetSelectedRenderer(renderer);
    }

    /// <summary>
    /// 设置选择的Item对象，并执行选择Item的处理
    /// </summary>
    /// <param name="renderer"></param>
    private void SetSelectedRenderer(IDataRenderer renderer)
    {
        // Only moves the highlight and notifies; ItemClickHandler stores the index and data
        // itself.
        if (renderer != null)
        {
            if (currentSelected != null)
            {
                currentSelected.SetSelected(false);
            }
            currentSelected = renderer;
            currentSelected.SetSelected(true);

            if (selectedChangeHandler != null)
            {
                selectedChangeHandler(currentSelected.data);
            }
        }
    }
    /// <summary>
    /// 重置Item的选择状态
    /// </summary>
    private void ResetSelectItem()
    {
        // -1 matches no row index, so no row is highlighted again until something is clicked.
        _selectedIndex = -1;
        _selectedItem = null;
        if (currentSelected != null)
        {
            currentSelected.SetSelected(false);
            currentSelected = null;
        }
    }

    /// <summary>
    /// 获取选择的序号
    /// </summary>
    public int selectIndex()
    {
        return _selectedIndex;
    }
    /// <summary>
    /// 获取选择的对象
    /// </summary>
    public System.Object selectedItem()
    {
        return _selectedItem;
    }
    #endregion


}
