/*
 * Applies a sorting layer and order either to a Canvas on this object or to the renderers under
 * it. Only SetDepth applies them; the public fields just record the last values passed in.
 */
using UnityEngine;

namespace UI
{
    [AddComponentMenu("[ExUI]/深度/UIDepth")]
    public class UIDepth : MonoBehaviour
    {
        /// <summary>
        /// 类型枚举
        /// </summary>
        public enum TargetType
        {
            UI = 0,         //UI
            Effect,         //特效
        }

        /// <summary>
        /// 类型
        /// </summary>
        public TargetType type = TargetType.Effect;

        /// <summary>
        /// 层级名
        /// </summary>
        public string layerName = null;

        /// <summary>
        /// 排序
        /// </summary>
        public int sortingOrder = 0;

        /// <summary>
        /// 设置深度
        /// (这里不能用province中的方法, 可能在province未初始化前调用
        /// </summary>
        public void SetDepth(TargetType type, string layerName, int sortingOrder)
        {
            this.type = type;
            this.layerName = layerName;
            this.sortingOrder = sortingOrder;

            switch (this.type)
            {
                case TargetType.UI:
                    {
                        Canvas canvas = GetComponent<Canvas>();
                        if (canvas == null)
                        {
                            canvas = gameObject.AddComponent<Canvas>();
                        }
                        // overrideSorting makes this Canvas use its own layer and order instead of
                        // the parent canvas's; an existing Canvas is reused, and one is added only
                        // when absent.
                        canvas.overrideSorting = true;
                        canvas.sortingLayerName = layerName;
                        canvas.sortingOrder = sortingOrder;
                    }
                    break;
                case TargetType.Effect:
                    // Collects renderers on this object and its active children at call time.
                    // Renderers added or activated later keep their old sorting until SetDepth
                    // runs again.
                    Renderer[] renderers = GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        renderer.sortingLayerName = layerName;
                        renderer.sortingOrder = this.sortingOrder;
                    }
                    break;
            }
        }
    }
}
