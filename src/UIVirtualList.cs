/*
 * Builds a scrolling list that keeps cells alive only near the visible region. From the content's
 * anchored position it computes a fractional line index. From that it derives a window of data
 * indices spanning displayLine plus cacheLine lines. Cells outside the window are recycled into a
 * queue, and missing indices get reused or new cells, which are then positioned. Line sizes come
 * from cellWidth/cellHeight or from a Lua callback, and positions and content size are running
 * sums of those sizes. Init creates the item collections and must run before the other calls.
 * Scroll events re-run the window logic. Jumps and size recalculation are deferred through
 * last_jump_index and needReCalSize, and isMove guards overlapping moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Collections;
using UILib;
using DG.Tweening;
using LuaInterface;
namespace UI
{
    /// <summary>
    /// 虚拟列表 
    /// </summary>
    [DisallowMultipleComponent]
    public class UIVirtualList :MonoBehaviour {

        public LuaFunction onInitializeItem;//实例化item
        public LuaFunction onDisposeItem;//销毁item
        public LuaFunction onClickItem;//item的点击事件
        /// <summary>
        /// Called with a data index; its first two return values are read as width and height.
        /// </summary>
        public LuaFunction onGetCellSize;//获取列表尺寸
        /// <summary>
        /// Receives the content's anchored x and y on every scroll change.
        /// </summary>
        public LuaFunction onMoveCallback;
        /// <summary>
        /// Receives the current line index, rounded to nearest, when a move finishes.
        /// </summary>
        public LuaFunction onMoveEndCallback;
        public LuaFunction onResetCellCallback;//重置cell
        public LuaFunction onDestroyCellCallback;//删除cell

        public bool isUseCoroutineForInit = false;//是否使用协同处理数据初始化cell
        /// <summary>
        /// True while the coroutine in CreateItems is creating cells; reset to false when its loop
        /// ends.
        /// </summary>
        public bool isCoroutineCreatingItems = false;
        /// <summary>
        /// When false, Init does not subscribe to scroll changes, so cells are only refreshed by
        /// explicit calls.
        /// </summary>
        public bool isUpdate = true;
        /// <summary>
        /// Velocity threshold, checked on both axes, below which a released scroll snaps to the
        /// nearest line.
        /// </summary>
        private const int autoDockVel = 100; 
        public bool autoDock = false;//自动停靠
        public float autoDockDuration = 0.05f;
        [Range(1, 50)]
        public int maxPerLine = 1;//一列或一行多少个
        /// <summary>
        /// Together with cacheLine this sizes the window of live cells; with the default -1 and
        /// cacheLine 1 the window spans zero lines, so no cells are created.
        /// </summary>
        public int displayLine = -1;//显示列，行
        public float cellWidth = 200;//item宽度
        public float cellHeight = 200;//item高度
        public bool isVerticalUp = false;
        public float lineOffset = 0;		//1行偏移距离
        public float lineInterval = 0;		//1行间隔距离
        public float lineIntervalFactor = 1.0f;		//1行间隔系数

        //排列方向
        public enum Arrangement
        {
            Horizontal,
            Vertical
        }
        public Arrangement arrangement;
        [Range(0, 50)]
        public float cellWidthSpace = 0;
        [Range(-100, 100)]
        public float cellHeightSpace = 0;

        public UILib.ScrollRect scrollRect;
        /// <summary>
        /// The RectTransform of this object, fetched in Init; its size bounds the move-mode range.
        /// </summary>
        private RectTransform viewpoint;
        public RectTransform content;
        public GameObject goItemPrefab;
        [Range(0, 30)]
        public int cacheLine = 1; //允许缓存几个

        private int dataCount = 0;
        /// <summary>
        /// Fractional line index of the current scroll position; -1 until the first window update.
        /// </summary>
        private float curScrollPerLineIndex = -1;
        /// <summary>
        /// Data index of a pending jump, or -1; it is repeated after a size recalculation so the
        /// jump lands on recalculated positions.
        /// </summary>
        private int last_jump_index = -1;//跳转缓存记录

        /// <summary>
        /// Cells currently bound to data indices, in no particular order.
        /// </summary>
        List<UIVirtualLisItem> listItem;
        /// <summary>
        /// Hidden recycled cells, reused before any new instance is created.
        /// </summary>
        Queue<UIVirtualLisItem> unUseItem;

        /// <summary>
        /// Data index being created right now; a CreateItem for the same index while it is set
        /// returns early.
        /// </summary>
        private int pre_create_item_data_index = -1;
        public GameObject pre_click_go;//记录点击UIItem前一次
        public int pre_click_index;//记录点击UIItem前一次
        #region 记录拖拽滚动

        /// <summary>
        /// Set by InitMove; enables the edge checks in Init, Move and onValueChanged that invoke
        /// onMoveToMinPos and onMoveToMaxPos.
        /// </summary>
        private bool isMoveMode = false; //是否开启移动

        /// <summary>
        /// Move-mode bounds on the content's x: minPos is the viewport's anchored position, and
        /// maxPos is the content size minus the viewport size.
        /// </summary>
        private Vector2 minPos;
        private Vector2 maxPos;
        private Vector2 rectVector;

        /// <summary>
        /// While set, Move and MoveTo ignore new requests; MoveEnd clears it.
        /// </summary>
        private bool isMove = false;//是否是移动中
        public delegate void OnBoolDelegate(bool active);
        public OnBoolDelegate onMoveToMinPos; //已经移动到最小坐标
        public OnBoolDelegate onMoveToMaxPos; //已经移动到最大
        public delegate void OnViodDelegate();
        public OnViodDelegate onMoveEnd; //移动结束

        //移动方向
        public enum MoveDirType
        {
            Left,
            Right
        }
        #endregion

        #region 列表排列函数
        /// <summary>
        ///  清除所有孩子
        /// </summary>
        /// <param name="parent"></param>
        public void RemoveAllChild(Transform parent){
            // Destroys every child of parent, recycled cells included, which is why Clean empties
            // both item collections right after.
            foreach(Transform child in parent) {
                GameObject.Destroy(child.gameObject);
            }
        }
        /// <summary>
        ///  清除，还原数据
        /// </summary>
        public void Clean(){
            // Resets the count and scroll position and destroys all cells. It also removes the
            // scroll listener, so Init can add it again without registering it twice.
            dataCount = 0;
            content.localPosition = Vector3.zero;
            RemoveAllChild(content.transform);
            scrollRect.onValueChanged.RemoveListener(onValueChanged);
            unUseItem.Clear();
            listItem.Clear();

        }
        /// <summary>
        /// 初始化 
        /// </summary>
        /// <param name="dataCount">数据数量</param>
        public void Init(int dataCount)
        {
            // The collections are recreated on every Init, so references from an earlier Init are
            // dropped; Clean then destroys their objects.
            viewpoint = gameObject.GetComponent<RectTransform>();
            listItem = new List<UIVirtualLisItem>();
            unUseItem = new Queue<UIVirtualLisItem>();
            // Only the axis that matches the arrangement scrolls.
            scrollRect.horizontal = this.arrangement == UIVirtualList.Arrangement.Horizontal;
            scrollRect.vertical = this.arrangement == UIVirtualList.Arrangement.Vertical;
            if (scrollRect == null || content == null || goItemPrefab == null)
            {
                Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...." +scrollRect  +" _"+content +"_" +goItemPrefab);
                return;
            }
            // A negative count returns before anything is cleaned or built.
            if (dataCount < 0)
            {
                return;
            }
            // Clean sets dataCount to 0 first, so SetDataCount sees a change and resizes content
            // for the new count; a count of 0 skips the resize.
            Clean();//先重置数据
            this.SetDataCount(dataCount); //设置数据量
            if (isUpdate)
            {
                scrollRect.onValueChanged.AddListener(onValueChanged);
            }
            // The first window is computed from the content position that Clean just reset to
            // zero.
            float scrollPerLineIndex = this.GetCurScrollPerLineIndex();
            this.SetUpdateRectItem(scrollPerLineIndex);
            // InitMoveData reads content.sizeDelta, so it has to come after SetDataCount has
            // resized the content.
            InitMoveData();
            if (isMoveMode){
                //每次初始化都检查当前移动的坐标
                onMoveToMinPos(true);
            }
            // Applies a recalculation requested through ReCalVirtualListSize before or during
            // Init.
            UpdateVirtualListSize();
        }
        /// <summary>
        /// 重设postemNum
        /// </summary>
        /// <param name="dataCount"></param>
        public void ResetCellNum(int dataCount)
        {
            // Unlike Init, this changes the count in place and keeps the scroll position and
            // existing cells.
            if (dataCount < 0)
            {
                return;
            }
            if (onResetCellCallback != null)
            {
                onResetCellCallback.Call();
            }
            // Items are added or deleted without refreshing the window each time. The window is
            // refreshed once below with updateExistData, so every live cell in it re-runs its
            // initialize callback.
            ResetItemData(dataCount);
            float scrollPerLineIndex = this.GetCurScrollPerLineIndex();
            this.SetUpdateRectItem(scrollPerLineIndex, true);
            //由于需要知道ANCHOR（需要计算完成相关对象的重组）
            UpdateVirtualListSize();
        }
        /// <summary>
        /// 重置item数据
        /// </summary>
        /// <param name="dataCount"></param>
        private void ResetItemData(int dataCount)
        {
            //如果重置数据量大于0 
            if (dataCount - this.dataCount > 0)
            {
                for (int i = this.dataCount; i < dataCount; i++)
                {
                    this.AddItem(i, false);
                }
            }
            else
            {
                for (int i = this.dataCount - 1; i >= dataCount; i--)
                {
                    this.DelItem(i, false);
                }
            }
            // AddItem and DelItem already move dataCount by one per call, so it equals the target
            // here and this call returns without resizing.
            this.SetDataCount(dataCount);
        }

        //是否需要重新计算尺寸，anchor等
        private bool needReCalSize = false;
        /// <summary>
        /// 重新计算虚拟列表的尺寸
        /// </summary>
        public void ReCalVirtualListSize()
        {
            // Only flags the request. The work runs in UpdateVirtualListSize, called after Init,
            // ResetCellNum, UpdateCellIndex, UpdateCurrentItem and MoveEnd, or on the next scroll
            // change.
            needReCalSize = true;
        }
        /// <summary>
        /// 刷新虚拟列表
        /// </summary>
        private void UpdateVirtualListSize()
        {
            if (needReCalSize)
            {
                // The content size is recomputed before positions, which use the same line sizes.
                // The flag is cleared before AdjustJumpPos, because the jump's forced MoveTo calls
                // onValueChanged, which would otherwise recalculate again.
                SetUpdateContentSize();
                UpdateItemPosition();
                needReCalSize = false;
                AdjustJumpPos();
            }
        }
        /// <summary>
        /// 调整跳转位置
        /// </summary>
        private void AdjustJumpPos()
        {
            // A jump recorded by TargetJump is repeated with force so it uses the new sizes; the
            // index is cleared afterwards because TargetJump records it again.
            if (last_jump_index != -1)
            {
                TargetJump(last_jump_index, true);
                last_jump_index = -1;
            }
        }

        //设置数据源
        private void SetDataCount(int count)
        {
            // Equal counts skip the content resize.
            if (dataCount == count)
            {
                return;
            }
            dataCount = count;
            SetUpdateContentSize();
        }
        /// <summary>
        /// scrollRect滚动过程中的回调
        /// </summary>
        /// <param name="vt2"></param>
        public void onValueChanged(Vector2 vt2)
        {
            // Each scroll change rebuilds the window for the new position before any other
            // handling.
            float scrollPerLineIndex = this.GetCurScrollPerLineIndex();
            this.SetUpdateRectItem(scrollPerLineIndex);
            if (onMoveCallback != null) {
                onMoveCallback.Call(content.anchoredPosition.x,content.anchoredPosition.y);
            }
            //停靠相关
            if (autoDock && !scrollRect.IsDraging && (Mathf.Abs(scrollRect.velocity.x) < autoDockVel) && (Mathf.Abs(scrollRect.velocity.y) < autoDockVel) && (scrollRect.velocity != Vector2.zero))
            {
                float per = GetCurScrollPerLineIndex();
                per += 0.5f;
               
                // The target is the first data index of that line, and the content moves to the
                // negation of its local position.
                Vector3 v3 = GetLocalPositionByIndex(Mathf.FloorToInt(per) * maxPerLine);
                MoveTo(-v3.x, -v3.y, false, autoDockDuration);
            }
            //ui列表跳转刷新 
            if (last_jump_index != -1) {
                //重组刷新尺寸的缓存成功之后才可以进行跳转
                if (needReCalSize)
                {
                    SetUpdateContentSize();
                    UpdateItemPosition();
                    needReCalSize = false;
                    TargetJump(last_jump_index, true);
                    last_jump_index = -1;
                }
            }  else{
                //尺寸刷新
                if (needReCalSize){ 
                    SetUpdateContentSize();
                    UpdateItemPosition();
                    needReCalSize = false;
                }
            }
            //添加的移动监听
            if (isMoveMode){ 
                OnUpdateCheck();
            }
        } 
        /// <summary>
        /// 更新item
        /// </summary>
        /// <param name="index"></param>
        public void UpdateCellIndex(int index) {
            // Re-assigning a cell's own index re-runs its initialize callback, so only a currently
            // shown data item is refreshed; indices without a live cell are untouched.
            for (int i = 0; i < listItem.Count; i++)
            {
                UIVirtualLisItem item = listItem[i];
                if (index == item.Index)
                {
                    item.Index = item.Index;
                }
            }
            UpdateVirtualListSize();
        }
        //跳转到指定位置
        public void TargetJump(int index, bool force = false){
            int datIndex = index; //数据源的位置
            // Recorded before moving, so a later size recalculation can repeat this jump.
            last_jump_index = datIndex;//跳转缓存记录，当刷新的时候再去执行
            Vector2 v2 = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y);
            switch (this.arrangement)
            {
                case Arrangement.Horizontal:
                    {
                        int row = datIndex / maxPerLine;
                        //根据当前数据源的index向上级累汁；
                        float width = 0;
                        for (int i = 0; i < row; i++){
                            Vector2 v3 = GetCellSize(i * maxPerLine);
                            width = width + v3.x + cellWidthSpace;
                        }
                        v2 = new Vector2(-width, content.anchoredPosition.y);
                        break;
                    }
                case Arrangement.Vertical:
                    {
                        float height = 0;
                        int col = datIndex / maxPerLine;
                        // Bottom-up lists measure from the last line down to the line after the
                        // target, mirroring GetLocalPositionByIndex.
                        if (isVerticalUp)
                        {
                            for (int i = Mathf.CeilToInt(dataCount / (float)maxPerLine) - 1; i > col; i--)
                            {
                                Vector2 v3 = GetCellSize(i * maxPerLine);
                                height = height + v3.y + cellHeightSpace;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < col; i++)
                            {
                                Vector2 v3 = GetCellSize(i * maxPerLine);
                                height = height + v3.y + cellHeightSpace;
                            }
                        }
                        v2 = new Vector2(content.anchoredPosition.x, height);
                        break;
                    }
                default:
                    break;
            }
            // MoveTo clamps the offset to the scrollable range; without force it tweens and is
            // ignored while another move runs.
            MoveTo(v2.x, v2.y, force);
        }

        /// <summary>
        /// 动态刷新item
        /// </summary>
        /// <param name="scrollPerLineIndex"></param>
        /// <param name="updateExistData"></param>
        void SetUpdateRectItem(float scrollPerLineIndex, bool updateExistData = false)
        {
            // A negative line index leaves the current cells as they are.
            if (scrollPerLineIndex < 0)
            {
                return;
            }
            this.curScrollPerLineIndex = scrollPerLineIndex;
            // The window starts at the first data index of the floored line. For example, line
            // index 3.7 with maxPerLine 2, displayLine 4 and cacheLine 1 covers data indices 6 up
            // to, but not including, 16.
            int dataStartIndex = Mathf.FloorToInt(curScrollPerLineIndex) * maxPerLine;
            int dataEndIndex = dataStartIndex + (displayLine + cacheLine) * maxPerLine;
            if (IsVerticalUp())
            {
                // Bottom-up, the window ends cacheLine lines past the ceiling of the line index
                // and spans the same number of lines backwards.
                dataEndIndex = (Mathf.CeilToInt(curScrollPerLineIndex) + cacheLine) * maxPerLine;
                dataStartIndex = dataEndIndex - ((displayLine + cacheLine) * maxPerLine);
            }
            // Walks backwards because cells are removed from listItem inside the loop; each cell
            // outside the window is disposed through Index = -1 and queued for reuse.
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                var index = listItem[i];
                int dataIndex = index.Index;
                if (dataIndex < dataStartIndex || dataIndex >= dataEndIndex)
                {
                    index.Index = -1;
                    listItem.Remove(index);
                    unUseItem.Enqueue(index);
                }
            }
            //使用协程创建item
            if (isUseCoroutineForInit)
            {
                // The coroutine, started through xClientProxy, creates one missing cell per step
                // and repositions after each.
                xClientProxy.StartCoroutineFunc(this.CreateItems(dataStartIndex, dataEndIndex, updateExistData));
            }
            else
            {
                for (int i = dataStartIndex; i < dataEndIndex; i++)
                {
                    // Indices outside 0..dataCount-1 are skipped, so windows near either end
                    // create fewer cells. Existing cells are skipped, or refreshed in place when
                    // updateExistData is set.
                    if (i < 0 || i >= dataCount)
                        continue;
                    if (IsExistDataByDataIndex(i, updateExistData))
                        continue;
                    CreateItem(i);
                }
                UpdateItemPosition();
            }
        }
        //使用协程创建item
        IEnumerator<bool> CreateItems(int startDataIndex, int endDataIndex, bool updateExistData)
        {
            if (gameObject != null)
            {
                for (int dataIndex = startDataIndex; dataIndex < endDataIndex; dataIndex++)
                {
                    if (dataIndex < 0 || dataIndex >= dataCount)
                        continue;
                    if (IsExistDataByDataIndex(dataIndex, updateExistData))
                        continue;
                    // Set only when a cell is actually about to be created.
                    isCoroutineCreatingItems = true;
                    this.CreateItem(dataIndex);
                    UpdateItemPosition();
                    // Yields after each creation, so building many cells is spread over successive
                    // steps.
                    yield return false;
                }
            }
            isCoroutineCreatingItems = false;
        }
        /// <summary>
        /// 更新item的位置
        /// </summary>
        public void UpdateItemPosition() {
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                var item = listItem[i];
                float curIndex = item.Index / maxPerLine - curScrollPerLineIndex;
                // Without lineInterval or lineOffset, cells sit exactly at
                // GetLocalPositionByIndex.
                if (lineInterval != 0 || lineOffset != 0){
                    Vector3 v3 = GetLocalPositionByIndex(item.Index);
                    if (lineInterval != 0)
                    {
                        // 行内非首个item的横向间隔偏移
                        float tmpOffsetValue = 0;

                        // Only cells after the first in their line shift, by curIndex *
                        // lineIntervalFactor * lineInterval times their slot. For example,
                        // curIndex 1.5, factor 1, interval 10 and slot 1 add 15.
                        int offsetIndex = item.Index % maxPerLine;
                        if (offsetIndex != 0)
                        {
                            tmpOffsetValue = curIndex * lineIntervalFactor * lineInterval;
                            tmpOffsetValue = tmpOffsetValue * offsetIndex;
                            v3.x += tmpOffsetValue;
                        }
                    }
                    if (lineOffset != 0)
                    {
                        // 按所在行的横向偏移
                        float tmpOffsetValue = 0;
                        // The shift scales with the distance from displayLine. With lineOffset 30
                        // and displayLine 4, curIndex 1 adds 30 / 3 * 3 = 30, and curIndex 4 adds
                        // 0.
                        tmpOffsetValue = lineOffset / (displayLine - 1) * (displayLine - curIndex);
                        v3.x += tmpOffsetValue;
                    }
                    item.SetItemPosition(v3);
                }else{
                    item.SetItemPosition(GetLocalPositionByIndex(item.Index));
                }
            }
        }

        public void AddItem(int dataIndex, bool needUpdate = true)
        {
            // dataIndex may equal dataCount, which appends at the end.
            if (dataIndex < 0 || dataIndex > dataCount)
            {
                return;
            }
            // True when some live cell shows the current last index, i.e. the end of the data has
            // a cell.
            bool isLastItem = false;
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                if (listItem[i].Index >= dataCount - 1)
                {
                    isLastItem = true;
                    break;
                }
            }
            // The count grows before any cells shift, so the content is resized for the new item.
            this.SetDataCount(dataCount + 1);
            if (isLastItem)
            {
                // Live cells at or after the insertion point move up one index and re-run their
                // initialize callback. For example, inserting at 3 turns cells 3 and 4 into 4 and
                // 5, and the window update then creates the missing 3.
                for (int i = 0; i < listItem.Count; i++)
                {
                    var item = listItem[i];
                    int listItemDataIndex = item.Index;
                    if (listItemDataIndex >= dataIndex)
                    {
                        item.Index = listItemDataIndex + 1;
                    }
                    item = null;
                }
                if (needUpdate)
                {
                    SetUpdateRectItem(GetCurScrollPerLineIndex());
                }
            }
            else
            {
                for (int i = 0; i < listItem.Count; i++)
                {
                    var item = listItem[i];
                    int listItemDataIndex = item.Index;
                    if (listItemDataIndex >= dataIndex)
                    {
                        item.Index = listItemDataIndex;
                    }
                    item = null;
                }
            }
        }

        public void DelItem(int dataIndex, bool needUpdate = true)
        {
            if (dataIndex < 0 || dataIndex >= dataCount)
            {
                return;
            }
            // When the live cells number at least the data count, the removed cell's object is
            // destroyed after onDestroyCellCallback instead of being recycled.
            bool isNeedDestroy = listItem.Count >= dataCount;
            this.SetDataCount(dataCount - 1);
            // Walks backwards because cells are removed during the loop. Cells after the deleted
            // index shift down one; for example, deleting 2 turns cells 3 and 4 into 2 and 3.
            for (int i = listItem.Count - 1; i >= 0; i--)
            {
                UIVirtualLisItem item = listItem[i];
                int listItemDataIndex = item.Index;
                if (listItemDataIndex == dataIndex)
                {
                    listItem.Remove(item);
                    if (isNeedDestroy)
                    {
                        if (onDestroyCellCallback != null && gameObject != null)
                        {
                            onDestroyCellCallback.Call(item.gameObject,listItemDataIndex);
                        }

                        Destroy(item.gameObject);
                    }
                    else
                    {
                        item.Index = -1;
                        unUseItem.Enqueue(item);
                    }
                }
                if (listItemDataIndex > dataIndex)
                {
                    item.Index = listItemDataIndex - 1;
                }
            }
            // Refreshing the window fills an index that shifted into view after the deletion.
            if (needUpdate)
            {
                SetUpdateRectItem(GetCurScrollPerLineIndex());
            }
        }
        /// <summary>
        ///  更新当前展示的item
        /// </summary>
        public void UpdateCurrentItem(){
            // Re-runs the initialize callback on every live cell without changing indices or
            // creating cells.
            for (int i = 0; i < listItem.Count; i++)
            {
                var item = listItem[i];
                item.Index = item.Index;
            }
            UpdateVirtualListSize();

        }
        /// <summary>
        /// 根据序列号得到item锚点路径对应坐标
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Vector3 GetLocalPositionByIndex(int index)
        {
            // Positions are relative to the content's top-left anchor: x grows to the right, and y
            // goes down as a negative value.
            float xValue = 0;
            float yValue = 0;
            float zValue = 0;
            switch (this.arrangement)
            {
                case Arrangement.Horizontal:
                    float width = 0;
                    for (int i = 0; i < index / (maxPerLine); i++)
                    {
                        Vector2 v3 = GetCellSize(i * maxPerLine);
                        width = width + v3.x + cellWidthSpace;
                    }
                    xValue = width;
                    yValue = -(index % maxPerLine) * (cellHeight + cellHeightSpace);
                    break;
                case Arrangement.Vertical:
                    // Vertical: x steps by the fixed cellWidth per slot, and y sums the heights of
                    // the preceding lines, or of the following lines when bottom-up.
                    xValue = (float)(index % maxPerLine) * (cellWidth + cellWidthSpace);
                    float height = 0;
                    if (this.isVerticalUp)
                    {
                        for (int i = index / (maxPerLine) + 1; i < Mathf.CeilToInt(dataCount / (float)maxPerLine); i++)
                        {
                            Vector2 v3 = GetCellSize(i * maxPerLine);
                            height = height + v3.y + cellHeightSpace;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < index / (maxPerLine); i++)
                        {
                            Vector2 v3 = GetCellSize(i * maxPerLine);
                            height = height + v3.y + cellHeightSpace;
                        }
                    }
                    yValue = -height;
                    break;
                default:
                    break;
            }
            return new Vector3(xValue, yValue, zValue);
        } 
        /// <summary>
        ///  创建单个item
        /// </summary>
        /// <param name="dataIndex"></param>
        void CreateItem(int dataIndex)
        {
            if (pre_create_item_data_index == dataIndex)
            {
                return;
            }
            pre_create_item_data_index = dataIndex;
            UIVirtualLisItem item;
            // Recycled cells are reused first; a new instance is made under content only when the
            // queue is empty.
            if (unUseItem.Count > 0)
            {
                item = unUseItem.Dequeue();
            }
            else
            {
                item = this.AddChild(this.goItemPrefab, content).AddComponent<UIVirtualLisItem>();
                // An EmptyGraphic is added only to new instances, and only when onClickItem is
                // already set at that moment.
                if (onClickItem != null && gameObject != null) {//对itemGo添加点击响应
                    item.gameObject.AddComponent<UILib.EmptyGraphic>();
                }
            }
            // The list is assigned before Index, because setting Index calls back into the list.
            item.WarpContent = this;
            item.Index = dataIndex;
            listItem.Add(item);
            // Cleared after a successful creation, so the same index can be created again later.
            pre_create_item_data_index = -1;
        }
        /// <summary>
        ///  判断是否存在item
        /// </summary>
        /// <param name="dataIndex"></param>
        /// <param name="updateExistData"></param>
        /// <returns></returns>
        bool IsExistDataByDataIndex(int dataIndex, bool updateExistData = false)
        {

            // With updateExistData, the matching cell's index is re-assigned, which re-runs its
            // initialize callback.
            if (listItem == null || listItem.Count <= 0)
            {
                return false;
            }
            for (int i = 0; i < listItem.Count; i++)
            {
                if (listItem[i].Index == dataIndex)
                {
                    if (updateExistData)
                    {
                        listItem[i].Index = dataIndex;
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取scrollPerLineIndex
        /// </summary>
        /// <returns></returns>
        float GetCurScrollPerLineIndex()
        {
            switch (this.arrangement)
            {
                case Arrangement.Horizontal:
                    if (this.content.anchoredPosition.x > 0)
                    {
                        return 0;
                    }
                    else
                    {
                        float width = 0;
                        for (int i = 0; i < this.dataCount / maxPerLine; i++)
                        {
                            Vector2 v3 = GetCellSize(i * maxPerLine);
                            width = width + v3.x + cellWidthSpace;
                            if (-this.content.anchoredPosition.x < width)
                            {
                                return i + (-this.content.anchoredPosition.x - width + v3.x + cellWidthSpace) / (v3.x + cellWidthSpace);
                            }
                        }
                        // Past the last counted line it returns dataCount / maxPerLine using
                        // integer division, e.g. 7 items at 3 per line give 2.
                        return this.dataCount / maxPerLine;
                    }
                case Arrangement.Vertical:
                    if (this.content.anchoredPosition.y < 0)
                    {
                        if (isVerticalUp)
                        {
                            return this.dataCount / maxPerLine;
                        }
                        return 0;
                    }
                    else
                    {
                        if (isVerticalUp)
                        {
                            float height = 0;
                            for (int i = Mathf.CeilToInt(dataCount / (float)maxPerLine) - 1; i >= 0; i--)
                            {
                                Vector2 v3 = GetCellSize(i * maxPerLine);
                                height = height + v3.y + cellHeightSpace;
                                if (this.content.anchoredPosition.y < height)
                                {
                                    return i + (height - this.content.anchoredPosition.y) / (v3.y + cellHeightSpace) - 1; ;
                                }
                            }
                            return 0;
                        } 
                        else
                        {
                            float height = 0;
                            for (int i = 0; i < this.dataCount / maxPerLine; i++)
                            {
                                Vector2 v3 = GetCellSize(i * maxPerLine);
                                height = height + v3.y + cellHeightSpace;
                                if (this.content.anchoredPosition.y < height)
                                {
                                    return i + (this.content.anchoredPosition.y - height + v3.y + cellHeightSpace) / (v3.y + cellHeightSpace);
                                }
                            }
                            return this.dataCount / maxPerLine;
                        }
                    }
                default:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// 重算连接对象的大小
        /// </summary>
        private void SetUpdateContentSize()
        {
            // Rounds up to count a partial last line, e.g. 7 items at 3 per line give 3 lines.
            int maxRow = Mathf.CeilToInt(dataCount / (float)maxPerLine);
            //固定锚点左上
            content.anchorMin = new Vector2(0, 1);
            content.anchorMax = new Vector2(0, 1);
            switch (this.arrangement)
            {
                case Arrangement.Horizontal:
                    // The horizontal content gets its summed width only when dataCount is at least
                    // displayLine; otherwise its width is set to 0.
                    if(dataCount >= displayLine)
                    {
                        float width = 0;
                        for (int i = 0; i < maxRow; i++)
                        {
                            Vector2 v3 = GetCellSize(i * maxPerLine);
                            width = width + v3.x + this.cellWidthSpace;
                        }
                        // The spacing after the last line is subtracted, e.g. 3 lines of 100 with
                        // spacing 10 give 330 - 10 = 320.
                        content.sizeDelta = new Vector2(width - cellWidthSpace, content.sizeDelta.y);
                    }
                    else
                    {
                        content.sizeDelta = new Vector2(0, content.sizeDelta.y);
                    }                    
                    break;
                case Arrangement.Vertical:
                    float height = 0;
                    for (int i = 0; i < maxRow; i++)
                    {
                        Vector2 v3 = GetCellSize(i * maxPerLine);
                        height = height + v3.y + this.cellHeightSpace;
                    }
                    content.sizeDelta = new Vector2(content.sizeDelta.x, height - cellHeightSpace);  
                break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 添加到指定父节点
        /// </summary>
        /// <param name="goPrefab"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        GameObject AddChild(GameObject goPrefab, Transform parent)
        {
            // Logs and returns null when the prefab or parent is missing.
            if (goPrefab == null || parent == null)
            {
                Debug.LogError("异常。UIWarpContent.cs addChild(goPrefab = null  || parent = null)");
                return null;
            }
            GameObject go = GameObject.Instantiate(goPrefab) as GameObject;
            // The instance takes the parent's layer; SetParent with false keeps the prefab's local
            // values.
            go.layer = parent.gameObject.layer;
            Transform transform = go.transform;
            transform.SetParent(parent, false);
            return go;
        }
#endregion

#region 拖动
        /// <summary>
        /// 必须在Init之前调用
        /// </summary>
        public void InitMove(){
            // Only sets the flag; Init reads it, so this has to be called before Init.
            isMoveMode = true;
        }
        /// <summary>
        /// 初始化移动的数据
        /// </summary>
        public void InitMoveData(){
            //求得内容区的宽高
            float viewWidth = viewpoint.rect.width;
            float viewHeight = viewpoint.rect.height;
            //求得内容区的矩形数据
            rectVector = new Vector2(viewWidth, viewHeight);

            Vector2 contentSize = content.sizeDelta;
            // maxPos is how far the content exceeds the viewport on each axis; Move and
            // OnUpdateCheck use its negated x as the right-hand limit.
            Vector2 maxVector = new Vector2(contentSize.x - rectVector.x , contentSize.y - rectVector.y);
            minPos = viewpoint.anchoredPosition;
            maxPos = maxVector;
            // Bottom-up vertical lists start scrolled to the bottom: y is the content height minus
            // the scroll rect's height, and onValueChanged then builds the window for that
            // position.
            if(IsVerticalUp()){
                Vector2 v = new Vector2(content.anchoredPosition.x,content.sizeDelta.y - scrollRect.gameObject.GetComponent<RectTransform>().rect.height);
                content.anchoredPosition = v;
                onValueChanged(content.anchoredPosition);
            }
        }
        /// <summary>
        /// 点击向左
        /// </summary>
        public void OnLeftClick(){
            Move(MoveDirType.Left);
        }
        /// <summary>
        /// 点击向右
        /// </summary>
        public void OnRightClick(){
            Move(MoveDirType.Right);
        }
        private void Move(MoveDirType dir)
        {
            //是否是移动中
            if (isMove){
                return;
            }
            isMove = true;
            Vector3 tPos = content.anchoredPosition;
            switch (dir)
            {   
                case MoveDirType.Left:
                {
                    // Left targets the previous line; if that reaches minPos.x, the content is
                    // clamped there and the min-edge delegate is notified.
                    Vector3 v3 = GetVectorByIndex(MoveDirType.Left);
                    tPos.x = -v3.x;
                    if (-v3.x >= minPos.x){
                        tPos.x = minPos.x;
                        onMoveToMinPos(true);//已经移动到最左侧
                    }
                    else
                    {
                        onMoveToMinPos(false);
                        onMoveToMaxPos(false);
                    }
                    break;
                }
                case MoveDirType.Right:
                {
                    // Right targets the next line; if that passes -maxPos.x, it is clamped there
                    // and the max-edge delegate is notified.
                    Vector3 v3 = GetVectorByIndex(MoveDirType.Right);
                    tPos.x = -v3.x;
                    if (-v3.x <= -maxPos.x)
                    {
                        tPos.x = -maxPos.x;
                        onMoveToMaxPos(true);
                    }
                    else
                    {
                        onMoveToMinPos(false);
                        onMoveToMaxPos(false);
                    }
                    break;
                }
                default:
                    break;
            }
            // isMove is cleared before MoveTo, because MoveTo ignores calls while it is set.
            // onValueChanged then runs at the current position, since the tween has only started.
            scrollRect.StopMovement();
            isMove = false;
            MoveTo(tPos.x, tPos.y);
            onValueChanged(content.anchoredPosition);
        }
        /// <summary>
        /// 移动每帧回调检测
        /// </summary>
        private void OnUpdateCheck()
        {
            //根据横向移动检查区域
            float checkPos = content.anchoredPosition.x;
            // Reports the min edge, the max edge or neither, comparing the content's x against
            // minPos.x and -maxPos.x.
            if (checkPos >= minPos.x)
            {
                checkPos = minPos.x;
                //移动到左侧， 右侧正常
                onMoveToMinPos(true);
                return;
            }else if(checkPos <= -maxPos.x)
            {
                checkPos = -maxPos.x;
                //移动到右侧， 左侧正常
                onMoveToMaxPos(true);
                return;
            } else{
                onMoveToMinPos(false);
                onMoveToMaxPos(false);
                return;
            }
        }
        /// <summary>
        /// 得到index对应的Content坐标
        /// </summary>
        /// <param name="tDir"></param>
        /// <returns></returns>
        Vector3 GetVectorByIndex(MoveDirType tDir){//得到index对应的Content坐标
            float backCurScroll = GetCurScrollPerLineIndex();
            int curindex = 0;
            switch (tDir){
                case MoveDirType.Left:
                    // A 0.15 tolerance treats a position that is almost on a line as on it. At
                    // 2.1, Left gives ceil(1.95) - 1 = 1 and Right gives floor(2.25) + 1 = 3; at
                    // 2.5, Left gives 2 and Right 3.
                    curindex = Mathf.CeilToInt(backCurScroll - 0.15f);
                    curindex -= 1;
                    break;
                case MoveDirType.Right:
                    curindex = Mathf.FloorToInt(backCurScroll + 0.15f);
                    curindex += 1;
                    break;
            }
            
            return GetLocalPositionByIndex(curindex);
        }
        /// <summary>
        ///  得到item宽高
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Vector2 GetCellSize(int index){
            //有回调时使用回调返回的尺寸
            if (onGetCellSize != null){
                // The first two return values are parsed through their string forms. Every caller
                // passes the first index of a line, so that index's size stands for the whole
                // line.
                object[] objs = onGetCellSize.Call(new object[] { index });
                float x = float.Parse(objs[0].ToString());
                float y = float.Parse(objs[1].ToString());
                return new Vector2(x, y);
            }
            // Without a callback, every line uses cellWidth and cellHeight.
            return new Vector2(cellWidth, cellHeight);
        }
        /// <summary>
        /// 是否垂直方向反转滚动
        /// </summary>
        /// <returns></returns>
        bool IsVerticalUp()
        {
            // isVerticalUp only takes effect for a vertical arrangement.
            return arrangement == Arrangement.Vertical && isVerticalUp;
        }
        void MoveTo(float x, float y, bool force = false, float duration = 0.35f)
        {
            if (isMove){
                return;
            }
            isMove = true;
            switch (arrangement) {
            case Arrangement.Horizontal:
                // Horizontal x is clamped to [viewport width - content width, 0], e.g. a 500
                // viewport and 1200 content give [-700, 0]. Content narrower than the viewport
                // ends at 0, because the upper bound is applied last.
                float minX = scrollRect.gameObject.GetComponent<RectTransform>().rect.width - content.sizeDelta.x;
                x = Mathf.Max(x, minX);
                x = Mathf.Min(x, 0);
                break;
            case Arrangement.Vertical:
                // Vertical y is clamped to [0, content height - viewport height]. Content shorter
                // than the viewport ends at 0, because the lower bound is applied last.
                float minY = content.sizeDelta.y - scrollRect.gameObject.GetComponent<RectTransform>().rect.height;
                y = Mathf.Min(y, minY);
                y = Mathf.Max(y, 0);
                break;
            default:
                break;
            }

            // force sets the position at once and finishes immediately. Otherwise a DOTween tween
            // moves the local position with integer snapping, and isMove stays set until MoveEnd
            // runs on completion.
            if (force){
                content.anchoredPosition = new Vector2(x, y);
                MoveEnd();
                onValueChanged(content.anchoredPosition);
            }
            else{
                content.DOLocalMove(new Vector3(x,y), duration, true).OnComplete(delegate {
                    MoveEnd();
                });
            }
        }
        /// <summary>
        /// 移动结束
        /// </summary>
        void MoveEnd(){
            scrollRect.StopMovement();
            if (onMoveEndCallback != null) {
                // The callback gets the line index rounded to nearest, e.g. 2.6 gives 3.
                int count = Mathf.FloorToInt(GetCurScrollPerLineIndex() + 0.5f);
                onMoveEndCallback.Call(count);
            }
            // isMove is cleared before UpdateVirtualListSize so that a pending jump's forced
            // MoveTo is not ignored.
            isMove = false;
            UpdateVirtualListSize();
        }

#endregion
        /// <summary>
        /// Disposes each of the eight Lua callbacks and drops the references held by the list.
        /// </summary>
        void OnDestroy(){
            scrollRect = null;
            content = null;
            goItemPrefab = null;
            if (onInitializeItem != null)
            {
                onInitializeItem.Dispose();
                onInitializeItem = null;
            }
            if (onDisposeItem != null)
            {
                onDisposeItem.Dispose();
                onDisposeItem = null;
            }
            if (onClickItem != null)
            {
                onClickItem.Dispose();
                onClickItem = null;
            }
            if (onGetCellSize != null)
            {
                onGetCellSize.Dispose();
                onGetCellSize = null;
            }
            if (onMoveCallback != null)
            {
                onMoveCallback.Dispose();
                onMoveCallback = null;
            }
            if (onMoveEndCallback != null)
            {
                onMoveEndCallback.Dispose();
                onMoveEndCallback = null;
            }
            if (onResetCellCallback != null)
            {
                onResetCellCallback.Dispose();
                onResetCellCallback = null;
            }
            if (onDestroyCellCallback != null)
            {
                onDestroyCellCallback.Dispose();
                onDestroyCellCallback = null;
            }
            listItem = null;
            unUseItem = null;
        }
     }
}
