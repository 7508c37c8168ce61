/*
 * Describes UI layers three ways: as an enum, as int constants and as sorting-layer name strings.
 */
namespace UI
{
    /// <summary>
    /// Each value equals the UILayerDef constant of the same name, so casting between the enum and
    /// those ints keeps the layer.
    /// </summary>
    public enum UILayer
    {
        Lowest = 0,
        Bottom = 1,
        Normal = 2,
        Top = 3,
        FullScreen = 4,
        Popup = 5,
        Highest = 6,
        Loading = 7,
        Tips = 8,
        System = 9,
    }

    public static class UILayerDef
    {
        /// <summary>
        /// None is 99, outside the 0 to 9 range of real layers, so it never matches one.
        /// </summary>
        public const int None = 99;
        public const int Lowest = 0;
        public const int Bottom = 1;
        public const int Normal = 2;
        public const int Top = 3;
        public const int FullScreen = 4;
        public const int Popup = 5;
        public const int Highest = 6;
        public const int Loading = 7;
        public const int Tips = 8;
        public const int System = 9;
    }

    public static class UISortingLayerDefine
    {
        public const string Lowest = "UILowest";
        public const string Bottom = "UIBottom";
        public const string Normal = "UINormal";
        public const string Top = "UITop";
        public const string FullScreen = "UIFullScreen";
        /// <summary>
        /// Highest is declared before Popup here, unlike the enum, but constants are read by name,
        /// so their order has no effect.
        /// </summary>
        public const string Highest = "UIHighest";
        public const string Popup = "UIPopup";
        public const string Loading = "UILoading";
        public const string Tips = "UITips";
        public const string System = "UISystem";
    }
}
