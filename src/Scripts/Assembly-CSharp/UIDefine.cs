namespace UI
{
    /// <summary>
    /// UI3DCameraDepth is 100 - 10 = 90. The lower-depth UI_3D camera renders before the UI camera,
    /// so UI draws on top.
    /// </summary>
    public static class UIDefine
    {
        /// <summary>
        /// UI层级名
        /// </summary>
        public const string UILayerName = "UI";

        /// <summary>
        /// UI_3D层级名
        /// </summary>
        public const string UI3DLayerName = "UI_3D";

        /// <summary>
        /// UI相机深度
        /// </summary>
        public const int UICameraDepth = 100;

        /// <summary>
        /// UI_3D相机深度
        /// </summary>
        public const int UI3DCameraDepth = UICameraDepth - 10;

        /// <summary>
        /// UI相机近裁面
        /// </summary>
        public const float UICameraNearClipPlane = 0.01f;

        /// <summary>
        /// UI相机远裁面
        /// </summary>
        public const float UICameraFarClipPlane = 50f;

        /// <summary>
        /// 每个单元UI像素长度：用于准备适配
        /// </summary>
        public const int PixelsPerUnit = 100;

        /// <summary>
        /// UI适配宽
        /// </summary>
        public const int MatchWidth = 0;
        
        /// <summary>
        /// UI适配高
        /// </summary>
        public const int MatchHeight = 1;

        /// <summary>
        /// UI正交相机都是固定z距离，避免Canvas的z值不同导致UI的位置有偏移
        /// </summary>
        public const int PlaneDistance = 10;

        /// <summary>
        /// 每个排序层级的间隔
        /// </summary>
        public const int SortingOrderSpace = 100;

        /// <summary>
        /// UI层级名集合
        /// </summary>
        public static readonly string[] UILayerNames = new string[] { "UILowest", "UIBottom", "UI", "UITop", "UIFullScreen", "UIHighest", "UIPopup", "UILoading", "UITips" };

        /// <summary>
        /// UI层级值
        /// </summary>
        public static readonly int UILayer = UnityEngine.LayerMask.NameToLayer(UILayerName);

        /// <summary>
        /// UI层级遮罩
        /// </summary>
        public static readonly int UILayerMask = UnityEngine.LayerMask.GetMask(UILayerNames);

        /// <summary>
        /// UI_3D层级值
        /// </summary>
        public static readonly int UI3DLayer = UnityEngine.LayerMask.NameToLayer(UI3DLayerName);

        /// <summary>
        /// UI_3D层级遮罩
        /// </summary>
        public static readonly int UI3DLayerMask = UnityEngine.LayerMask.GetMask(new string[] { UI3DLayerName, UILayerName, "AttachEffect" });

        /// <summary>
        /// 编辑器下UI根节点位置的偏移值
        /// </summary>
        public static readonly UnityEngine.Vector2 UIRootPosOffset = new UnityEngine.Vector2(1000f, 1000f);

        /// <summary>
        /// 编辑器下UI_3D根节点位置的偏移值
        /// </summary>
        public static readonly UnityEngine.Vector2 UI3DRootPosOffset = new UnityEngine.Vector2(1500f, 1500f);

        /// <summary>
        /// 标准分辨率
        /// </summary>
        public static readonly UnityEngine.Vector2 StandardResolution = new UnityEngine.Vector2(1280f, 720f);

        /// <summary>
        /// 当前分辨率
        /// </summary>
        public static readonly UnityEngine.Vector2 CurrResolution = new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);

        /// <summary>
        /// 标准宽高比
        /// </summary>
        public static readonly float StandardAspectRatio = StandardResolution.x / StandardResolution.y;

        /// <summary>
        /// 当前宽高比
        /// </summary>
        public static readonly float CurrAspectRatio = CurrResolution.x / CurrResolution.y;

        /// <summary>
        /// 标准正交视图尺寸
        /// </summary>
        public static readonly float StandardOrthographicSize = StandardResolution.y / 2f / PixelsPerUnit;

        /// <summary>
        /// 当前正交视图尺寸
        /// </summary>
        public static readonly float CurrOrthographicSize = CurrResolution.y / 2f / PixelsPerUnit;
    }
}
