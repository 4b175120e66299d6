/*
 * Keeps a scrolling list or grid bound to an object array while only the rows near the viewport
 * exist as children of content. The rendered data indices form the range itemTypeStart up to, but
 * not including, itemTypeEnd. UpdateItems compares the view bounds with the content bounds and
 * adds or removes a row of contentConstraintCount items at either end. When rows change at the
 * start, it shifts content and the base class's stored positions so the visible items do not jump.
 * Removed rows are deactivated onto a stack under a Pool child and reused before new copies of
 * tableItem are made. Selection is kept by data index, so a selected row highlights again when it
 * scrolls back in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// GUI组件.迭代器
/// Usage:
/// 1.Inspector:
///		接口 startChangeHandler : 创建新Item时回调
///	2.代码:
///		var dg = GetComponentInChildren<GUIDataGridII>();
///		dg.dataProvider = _model;
///	
/// Item 实现 IDataRenderer 的接口，用于赋值
/// </summary>
public class GUIDataGridII : UnityEngine.UI.GUIScrollRect
{
    #region Delegate
    /// <summary>
    /// Returning false from this callback cancels the click before the selection changes.
    /// </summary>
    [HideInInspector]
    public delegate bool BeforeItemClickHandler(System.Object _data);
    #endregion

    #region Public Properties
    /// <summary>
    /// Item 类
    /// </summary>
    [HideInInspector] public Type tableItemRenderer;
    /// <summary>
    /// Item 从池里取，不显示的时候，取出放到池里
    /// </summary>
    [HideInInspector] private GameObject poolRoot;
    /// <summary>
    /// 移动时，新Item将创建
    /// </summary>
    [HideInInspector] public Action<int> startChangeHandler;
    /// <summary>
    /// 选择Item时
    /// </summary>
    [HideInInspector] public Action<System.Object> selectedChangeHandler;
    /// <summary>
    /// 选择的数据
    /// </summary>
    private System.Object _selectedItem;
    /// <summary>
    /// 选择对象
    /// </summary>
    private IDataRenderer _currentSelected;
    /// <summary>
    /// 总数据个数
    /// </summary>
    [HideInInspector] public int totalCount;
    /// <summary>
    /// 点击Item前处理
    /// </summary>
    public BeforeItemClickHandler beforeItemClickHandler;
    /// <summary>
    /// GoToEnd
    /// </summary>
    [HideInInspector] public Action goToEndHandler;

    /// <summary>
    /// First data index currently rendered; content's children follow in data order from here.
    /// </summary>
    protected int _itemTypeStart; //当前创建的Index的开始
    /// <summary>
    /// Exclusive end of the rendered range; NewItemAtEnd binds the item at this index next.
    /// </summary>
    protected int _itemTypeEnd; //当前创建的Index的结束

    public int itemTypeStart
    {
        get { return _itemTypeStart; }
        set
        {
            //因为这是紧凑型结构，所以这个也就不刷新了
            _itemTypeStart = value;
        }
    }

    public int itemTypeEnd
    {
        get { return _itemTypeEnd; }
        set
        {
            _itemTypeEnd = value;
            // Every set that lands on totalCount fires goToEndHandler, even when the value is
            // unchanged. So adding the last row triggers it, and so does refilling an empty list
            // from index 0.
            if (_itemTypeEnd == totalCount)
            {
                this.goToEndHandler?.Invoke();
            }
        }
    }

    /// <summary>
    /// Extra distance past the view edge that content may reach before rows at that end are
    /// removed. UpdateItems raises it to 1.1 times any added row larger than it, for example a
    /// 150-unit row gives 165, so a freshly added row is not dropped on the next pass.
    /// </summary>
    [HideInInspector] public float threshold = 100;

    /// <summary>
    /// Inactive row objects ready for reuse, last returned first.
    /// </summary>
    protected Stack<GameObject> availableObjStack = new Stack<GameObject>();

    /// <summary>
    /// -1 means nothing is selected.
    /// </summary>
    private int _selectedIndex = -1;

    /// <summary>
    /// A negative value means not yet read. The getter caches the layout group's spacing on first
    /// use, so later changes to that spacing are not picked up.
    /// </summary>
    private float m_ContentSpacing = -1;
    /// <summary>
    /// Spacing.
    /// </summary>
    protected float contentSpacing
    {
        get
        {
            if (m_ContentSpacing >= 0)
                return m_ContentSpacing;
            m_ContentSpacing = 0;
            if (content != null)
            {
                var layout = this.content.GetComponent<HorizontalOrVerticalLayoutGroup>();
                if (layout != null)
                {
                    m_ContentSpacing = layout.spacing;
                }
                else
                {
                    var grid = this.content.GetComponent<GridLayoutGroup>();
                    if (grid != null)
                    {
                        // A grid has spacing on both axes; only the one along the scroll direction
                        // is used.
                        m_ContentSpacing = this.GetDimension(grid.spacing);
                    }
                }
            }
            return m_ContentSpacing;
        }
    }

    /// <summary>
    /// Zero means not yet read. It is cached like m_ContentSpacing and gives the items per row: the
    /// grid's constraintCount, or 1 without a GridLayoutGroup.
    /// </summary>
    private int m_ContentConstraintCount;
    /// <summary>
    /// 行数
    /// </summary>
    protected int contentConstraintCount
    {
        get
        {
            if (m_ContentConstraintCount > 0)
                return m_ContentConstraintCount;
            m_ContentConstraintCount = 1;
            if (content != null)
            {
                var grid = this.content.GetComponent<GridLayoutGroup>();
                if (grid != null)
                {
                    m_ContentConstraintCount = grid.constraintCount;
                }
            }
            return m_ContentConstraintCount;
        }
    }
    /// <summary>
    /// 数据 gridModel
    /// </summary>
    private System.Object[] _dataProvider;
    #endregion

    #region 坐标计算

    /// <summary>
    /// 获取Item的实际大小(含 ContentSpacing 值)
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    protected virtual float GetSize(RectTransform item)
    {
        // The row's extent along the scroll direction plus spacing, which is how far content moves
        // when a row is added or removed at the start.
        if (m_DirectionType == DirectionType.Horizontal)
        {
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        }
        return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
    }

    /// <summary>
    /// 获取Item 的方向值
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    protected virtual float GetDimension(Vector2 vector)
    {
        if (m_DirectionType == DirectionType.Horizontal)
        {
            return vector.x;
        }
        return vector.y;
    }

    /// <summary>
    /// 设置 一个Item的大小;
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    protected virtual Vector2 GetVector(float value)
    {
        // Horizontal offsets are negated, so adding a row at the left moves content left by its
        // width. A vertical add moves content up by positive y.
        if (m_DirectionType == DirectionType.Horizontal)
        {
            return new Vector2(-value, 0);
        }
        return new Vector2(0, value);
    }
    /// <summary>
    /// 开始之前的 新的 Items
    /// </summary>
    protected float NewItemAtStart()
    {
        // Adds nothing unless a full row exists before itemTypeStart. With itemTypeStart 2 and 3
        // items per row, 2 - 3 < 0, so 0 is returned.
        if (totalCount >= 0 && itemTypeStart - contentConstraintCount < 0)
        {
            return 0;
        }

        float size = 0;
        // Items are inserted one at a time as the first sibling while itemTypeStart steps down.
        // From start 6 with 3 per row, this binds 5, 4, 3 and leaves them in order 3, 4, 5. The
        // row size is that of the largest item.
        for (var i = 0; i < contentConstraintCount; i++)
        {
            itemTypeStart--;
            var newItem = this.InstantiateNextItem(itemTypeStart);
            newItem.SetAsFirstSibling();
            size = Mathf.Max(this.GetSize(newItem), size);
        }

        // Content and the base class's m_PrevPosition and m_ContentStartPosition move by the row
        // size, so items already shown stay where they were on screen.
        Vector2 offset = this.GetVector(size);
        content.anchoredPosition += offset;
        this.m_PrevPosition += offset;
        this.m_ContentStartPosition += offset;
        return size;
    }

    /// <summary>
    /// 删除 之前 的 items
    /// </summary>
    protected float DeleteItemAtStart()
    {
        // Returns 0 with no children, so UpdateItems records no change.
        if (content.childCount == 0)
        {
            return 0;
        }
        float size = 0;
        for (var i = 0; i < contentConstraintCount; i++)
        {
            // Always takes child 0: returning it to the pool reparents it, so the next item
            // becomes child 0.
            var oldItem = content.GetChild(0) as RectTransform;
            size = Mathf.Max(this.GetSize(oldItem), size);
            this.ReturnObjectToPool(oldItem.gameObject);
            itemTypeStart++;
            if (content.childCount == 0)
            {
                break;
            }
        }

        // Undoes the row's extent so the remaining items keep their screen position.
        Vector2 offset = this.GetVector(size);
        content.anchoredPosition -= offset;
        this.m_PrevPosition -= offset;
        this.m_ContentStartPosition -= offset;
        return size;
    }
    /// <summary>
    /// 开始之后 的 items
    /// </summary>
    protected float NewItemAtEnd()
    {
        // Nothing more once the rendered range reaches the data end.
        if (totalCount >= 0 && itemTypeEnd >= totalCount)
        {
            return 0;
        }

        float size = 0;
        // Fills a row forward from itemTypeEnd and stops at the data end, so the last row may be
        // partial. With 10 items, 3 per row and end 9, only item 9 is added. No content shift is
        // needed, since earlier items do not move.
        for (var i = 0; i < contentConstraintCount; i++)
        {
            var newItem = this.InstantiateNextItem(itemTypeEnd);
            size = Mathf.Max(this.GetSize(newItem), size);
            itemTypeEnd++;
            if (totalCount >= 0 && itemTypeEnd >= totalCount)
            {
                break;
            }
        }

        return size;
    }
    /// <summary>
    /// 删除 最后 的 Items
    /// </summary>
    protected float DeleteItemAtEnd()
    {
        // Nothing is removed while itemTypeStart is below one row's worth, or when content is
        // empty.
        if ((totalCount >= 0 && itemTypeStart < contentConstraintCount) || content.childCount == 0)
        {
            return 0;
        }
        float size = 0;
        // Removes from the last child backwards until itemTypeEnd is a multiple of the row size,
        // so a partial last row goes alone. With end 10 and 3 per row, only item 9 is removed and
        // the loop stops at 9.
        for (var i = 0; i < contentConstraintCount; i++)
        {
            var oldItem = content.GetChild(content.childCount - 1) as RectTransform;
            size = Mathf.Max(this.GetSize(oldItem), size);
            this.ReturnObjectToPool(oldItem.gameObject);
            itemTypeEnd--;
            if (itemTypeEnd % contentConstraintCount == 0 || content.childCount == 0)
            {
                break;
            }
        }
        return size;
    }

    /// <summary>
    /// 在一个成新的Item
    /// </summary>
    /// <param name="itemIdx"></param>
    /// <returns></returns>
    private RectTransform InstantiateNextItem(int itemIdx)
    {
        // Takes a pooled or new object and binds it to data index itemIdx. SetParent appends it as
        // the last child, which NewItemAtEnd relies on; NewItemAtStart moves it to the front
        // afterwards.
        var go = GetObjectFromPool();

        var nextItem = go.GetComponent<RectTransform>();
        nextItem.transform.SetParent(content, false);
        nextItem.gameObject.SetActive(true);

        var renderer = nextItem.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        renderer.data = _dataProvider[itemIdx];
        renderer.index = itemIdx;
        // Restores the highlight for the selected index as the row scrolls in; this also reruns
        // selectedChangeHandler.
        if (renderer.index == _selectedIndex)
        {
            SetSelectedRenderer(renderer);
        }

        // startChangeHandler receives every index that gets a row, whether the row is new or
        // reused.
        if (startChangeHandler != null)
        {
            startChangeHandler(itemIdx);
        }

        return nextItem;
    }

    /// <summary>
    /// 重写 基类
    /// </summary>
    /// <param name="viewBounds"></param>
    /// <param name="contentBounds"></param>
    protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
    {
        // Horizontal: if the view's right edge passes content's right edge, a row is added at the
        // end; if content reaches more than threshold beyond the view, one is removed. The left
        // edge is handled the same way at the start. At most one row changes per end per call, and
        // the result tells whether anything changed.
        bool updated = false;
        if (this.m_DirectionType == DirectionType.Horizontal)
        {
            if (viewBounds.max.x > contentBounds.max.x)
            {
                var size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                var size = DeleteItemAtEnd();
                if (size > 0)
                {
                    updated = true;
                }
            }

            if (viewBounds.min.x < contentBounds.min.x)
            {
                var size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                var size = DeleteItemAtStart();
                if (size > 0)
                {
                    updated = true;
                }
            }
        }
        else
        {
            // Vertical: the data end is at the bottom. The 1-unit margins add a row slightly
            // before the view edge reaches the content edge.
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                var size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                var size = DeleteItemAtEnd();
                if (size > 0)
                {
                    updated = true;
                }
            }

            // The top edge mirrors the bottom one, adding or removing rows before itemTypeStart.
            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                var size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                var size = DeleteItemAtStart();
                if (size > 0)
                {
                    updated = true;
                }
            }
        }

        return updated;
    }

    #endregion

    #region public Methods

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="value"></param>
    public void UpdateDataProvider(System.Object[] value)
    {
        // Keeps the scroll position and rendered range; UpdateCells only rebinds visible rows and
        // trims those past the new length. Unlike the dataProvider setter, value must not be null,
        // since its Length is read.
        _dataProvider = value;
        totalCount = _dataProvider.Length;
        UpdateCells();
    }

    /// <summary>
    /// 总 dataProvider
    /// </summary>
    public System.Object[] dataProvider
    {
        get { return _dataProvider; }
        set
        {
            // Assigning an array rebinds from index 0 and scrolls to the start; null pools every
            // row. The selected index is kept in both cases.
            _dataProvider = value;
            if (_dataProvider != null)
            {
                totalCount = _dataProvider.Length;
                this.RefillCells(0);
            }
            else
            {
                this.ClearCells();
            }
        }
    }

    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
        // Reuses a child named Pool or creates one. ReturnObjectToPool parents rows to it, so it
        // must exist before any row is removed.
        base.Start();
        if (poolRoot == null)
        {
            var poolTr = this.transform.Find("Pool");
            if (poolTr == null)
            {
                poolRoot = new GameObject();
                poolRoot.transform.SetParent(this.transform);
                poolRoot.name = "Pool";
            }
            else
            {
                poolRoot = poolTr.gameObject;
            }
        }
    }

    public void UpdateCells()
    {
        // Rows whose index is past the new end go back to the pool. That removes child i from
        // content, so i steps back to visit the child that moved into its place. Row indices are
        // not changed here.
        for (var i = 0; i < content.childCount; ++i)
        {
            var child = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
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
        // The rows left end at the new last item, so later rows are added from there.
        if (totalCount >= 0 && itemTypeEnd > totalCount)
        {
            itemTypeEnd = totalCount;
            // Clamping start as well keeps start no greater than end after shrinking below the
            // first shown index.
            itemTypeStart = Math.Min(itemTypeStart, totalCount);
        }
    }

    public void RefillCells(int startIdx = 0)
    {
        // Runs only in play mode. Existing children are rebound in order from startIdx, so child 0
        // gets startIdx. Children past the data end are pooled. No rows are created here; further
        // rows come from UpdateItems.
        if (Application.isPlaying)
        {
            this.StopMovement();
            itemTypeStart = startIdx;
            itemTypeEnd = itemTypeStart;

            Canvas.ForceUpdateCanvases();
            for (int i = 0; i < content.childCount; ++i)
            {
                if (totalCount < 0 || itemTypeEnd < totalCount)
                {
                    var renderer = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                    renderer.data = _dataProvider[itemTypeEnd];
                    renderer.index = itemTypeEnd;
                    itemTypeEnd++;
                }
                else
                {
                    ReturnObjectToPool(content.GetChild(i).gameObject);
                    --i;
                }
            }
            // The highlight moves to the row now bound to the selected index.
            selectIndex = _selectedIndex;
            //滚动到最开始的地方
            if (content.childCount > 0)
            {
                // Layout is rebuilt before the scroll axis is reset to 0 and the bounds are
                // recomputed against the rebound rows.
                Canvas.ForceUpdateCanvases();
                var offset = content.anchoredPosition;
                if (m_DirectionType == DirectionType.Vertical)
                {
                    offset.y = 0;
                }
                else if (m_DirectionType == DirectionType.Horizontal)
                {
                    offset.x = 0;
                }
                content.anchoredPosition = offset;
                this.UpdateBounds(true);
            }
        }
    }

    public void EndCells()
    {
        if (Application.isPlaying)
        {
            this.StopMovement();
            // Slides the rendered window to the data end one row at a time: each pass adds a row
            // after and drops one before. With itemTypeEnd already at totalCount, the loop does
            // not run.
            while (itemTypeEnd < totalCount)
            {
                this.NewItemAtEnd();
                this.DeleteItemAtStart();
            }
        }
    }

    public void ClearCells()
    {
        if (Application.isPlaying)
        {
            // The range and count are reset before the rows are pooled; the selected index is
            // kept. Children are removed from the last one back, so each GetChild(i) still points
            // at a remaining child.
            itemTypeStart = 0;
            itemTypeEnd = 0;
            totalCount = 0;
            for (int i = content.childCount - 1; i >= 0; --i)
            {
                this.ReturnObjectToPool(content.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 设置选择的值的显示
    /// </summary>
    /// <value>The index of the select.</value>
    public int selectIndex
    {
        get
        {
            return _selectedIndex;
        }
        set
        {
            // Highlights only a row that is currently visible. Other indices are highlighted by
            // InstantiateNextItem when they scroll in; the row highlighted before loses it.
            _selectedIndex = value;
            if (_currentSelected != null)
            {
                _currentSelected.SetSelected(false);
                _currentSelected = null;
            }
            // Out-of-range values, or no data, leave selectedItem null while the index still holds
            // value; -1 clears the selection.
            _selectedItem = _dataProvider != null && value >= 0 && value < _dataProvider.Length ? _dataProvider[value] : null;
            var childCount = content.childCount;
            // A visible match is highlighted through SetSelectedRenderer, which also calls
            // selectedChangeHandler.
            for (int i = 0; i < childCount; ++i)
            {
                var child = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                if (child.index == _selectedIndex)
                {
                    SetSelectedRenderer(child);
                }
            }
        }
    }

    /// <summary>
    /// 选择的结果
    /// </summary>
    /// <value>The selected item.</value>
    public System.Object selectedItem
    {
        get
        {
            return _selectedItem;
        }
    }

    public virtual bool GoToEnd(bool forced = true)
    {
        // Only sets a flag; the scroll happens in the next LateUpdate. Unforced, it acts only when
        // the rendered range ends at the data end or one before it, and returns whether it will.
        if (forced)
        {
            isGoToEnd = true;
            return true;
        }
        else
        {
            if (itemTypeEnd == totalCount || itemTypeEnd == (totalCount - 1))
            {
                isGoToEnd = true;
                return true;
            }
            return false;
        }
    }

    public virtual void GoToItem(int index)
    {
        // Deferred like GoToEnd; LateUpdate computes the offset from the rows rendered at that
        // time.
        goIndex = index;
        isGoToItem = true;

    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        if (isGoToItem)
        {
            isGoToItem = false;
            if (content.childCount > 0)
            {
                Vector2 offset = Vector2.zero;
                // Rows are counted from the first one shown (itemTypeStart), contentConstraintCount
                // items a row, and every row is taken as the size of the first child. Index 5 from
                // start 0, one a row, with 80-unit rows (spacing included) gives an offset of 400.
                int rows = Mathf.FloorToInt((goIndex - itemTypeStart) / (float)contentConstraintCount);
                if (horizontal)
                {
                    offset.x = -1 * rows * GetSize(content.GetChild(0).transform as RectTransform);
                }
                if (vertical)
                {
                    offset.y = rows * GetSize(content.GetChild(0).transform as RectTransform);
                }

                // The offset replaces the content position instead of adding to it.
                this.SetContentAnchoredPosition(offset);
            }
        }

        if (isGoToEnd)
        {
            isGoToEnd = false;
            // EndCells first moves the rendered rows to the data end; then the base scrolls to the
            // end position.
            this.EndCells();
            this.SetNormalizedPositionToEnd(1);
        }

    }

    /// <summary>
    /// Requests set by GoToEnd and GoToItem, which LateUpdate handles and clears.
    /// </summary>
    bool isGoToEnd = false;
    bool isGoToItem = false;
    int goIndex = 0;

    #endregion

    #region 内存池

    private void ReturnObjectToPool(GameObject go)
    {
        // Deactivates the row and removes its highlight if it holds the selected index. The row
        // keeps its data and index until reuse rebinds them.
        go.SetActive(false);
        var renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        if (renderer.index == _selectedIndex)
        {
            renderer.SetSelected(false);
        }
        availableObjStack.Push(go);
        go.transform.SetParent(poolRoot.transform, false);
    }

    public void ClearItemsPool()
    {
        GameObject go;
        // Destroys only pooled, inactive objects; rows on content stay.
        while (availableObjStack.Count > 0)
        {
            go = availableObjStack.Pop();
            UnityEngine.Object.Destroy(go);
        }
        availableObjStack.Clear();
    }

    private GameObject GetObjectFromPool()
    {
        GameObject ret = null;
        // Reuses the most recently returned object. Only when the stack is empty is tableItem
        // copied and given a tableItemRenderer component and a click handler. So tableItemRenderer
        // must be set before the first row is created, and it must implement IDataRenderer.
        if (availableObjStack.Count > 0)
        {
            ret = availableObjStack.Pop();
        }
        else
        {
            ret = GameObject.Instantiate(tableItem);

            ret.AddComponent(tableItemRenderer);

            EventTriggerListener.Get(ret).OnClick = ItemClickHandler;
        }
        return ret;
    }

    #endregion

    #region 选择相关接口
    /// <summary>
    /// Item 的点击
    /// </summary>
    /// <param name="go"></param>
    private void ItemClickHandler(GameObject go)
    {
        var renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        // beforeItemClickHandler sees the row's data and can veto the click. Clicking the already
        // selected index does nothing, so selectedChangeHandler is not fired again.
        if (beforeItemClickHandler != null && !beforeItemClickHandler(renderer.data))
        {
            return;
        }
        if (_selectedIndex != renderer.index)
        {
            SetSelectedRenderer(renderer);
        }
    }

    /// <summary>
    /// 设置选择的Item对象，并执行选择Item的处理
    /// </summary>
    /// <param name="renderer"></param>
    private void SetSelectedRenderer(IDataRenderer renderer)
    {
        // Ignores null. Otherwise it moves the highlight from the previous renderer, stores the
        // new data and index, and notifies selectedChangeHandler.
        if (renderer != null)
        {
            if (_currentSelected != null)
            {
                _currentSelected.SetSelected(false);
            }
            _currentSelected = renderer;
            _currentSelected.SetSelected(true);
            _selectedItem = _currentSelected.data;
            _selectedIndex = _currentSelected.index;
            if (selectedChangeHandler != null)
            {
                selectedChangeHandler(_currentSelected.data);
            }
        }
    }
    #endregion

}
