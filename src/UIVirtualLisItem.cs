/*
 * Represents one pooled cell of a UIVirtualList. The list gives it a data index. Setting the index
 * to -1 recycles the cell: it is hidden, parked at the list's position for -1, and reported to the
 * dispose callback with the index it showed before. Setting a non-negative index activates the
 * cell and asks the Lua initialize callback to fill it for that index. Clicks go to the list's
 * click callback together with the previously clicked cell.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
namespace UI
{
    [DisallowMultipleComponent]
    public class UIVirtualLisItem : MonoBehaviour,IPointerClickHandler {
        int index;
        /// <summary>
        /// Holds the index the cell showed before it was recycled; it is only updated when Index is
        /// set to -1.
        /// </summary>
        int lastIndex;//上次角标
        UIVirtualList virtualList;
        void OnDestroy(){
            virtualList = null;
        }
        //设置所属的虚拟列表
        public UIVirtualList WarpContent
        {
            // Must be assigned before Index is set, because the Index setter reads the list's
            // callbacks and asks it for positions.
            set{
                virtualList = value;
            }
        }
        //动态设置item的位置
        public void SetItemPosition(Vector3 v3){
            transform.localPosition = v3;
        }
        /// <summary>
        /// item数据
        /// 当Index == -1 ==> Dispose(进行缓存）
        /// 当Index >= 0 ==>UpdateView 更新数据
        /// </summary>
        public int Index {
            get {
                return index;
            }
            set {
                // lastIndex has to be captured before index is overwritten, since the dispose
                // callback reports the data index the cell showed before recycling.
                if(value == -1){
                    lastIndex = index;
                }
                index = value;
                // Names are zero-padded below 10, e.g. index 7 gives "07" and 12 gives "12"; for
                // -1 the name is replaced with "Dispose" just below.
                gameObject.name = (index<10)?"0" + index : index.ToString();
                if (-1 == index){ 
                    //回收item
                    transform.position = virtualList.GetLocalPositionByIndex(-1);
                    gameObject.name = "Dispose";
                    UIObjUtil.SetActive(gameObject,false);
                    if (virtualList.onDisposeItem != null && gameObject != null)
                    {
                        virtualList.onDisposeItem.Call(gameObject,lastIndex);
                    }
                    return;
                }
                if (virtualList.onInitializeItem != null && index >= 0 && gameObject != null)
                {
                    //激活item并进行初始化
                    UIObjUtil.SetActive(gameObject,true);
                    virtualList.onInitializeItem.Call(gameObject, index);
                }
            }
        }

        public void OnPointerClick(PointerEventData data){
            if (virtualList.onClickItem != null && index >= 0)
            {
                // The previous click's index and object are passed only when a previous object was
                // recorded, otherwise -1 and null; afterwards this cell becomes the recorded
                // previous click.
                virtualList.onClickItem.Call(index, gameObject, (virtualList.pre_click_go != null) ? virtualList.pre_click_index : -1, (virtualList.pre_click_go != null) ? virtualList.pre_click_go : null);
                virtualList.pre_click_go = gameObject;
                virtualList.pre_click_index = index;
            }
        }
    }
}
