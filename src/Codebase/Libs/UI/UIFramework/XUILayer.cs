// The program's own XUILayer: the UI layers under the names the loading panel uses (same values as UI.UILayer).
public enum XUILayer
{
    LowestLayer = 0,
    BottomLayer = 1,
    NormalLayer = 2,
    TopLayer = 3,
    FullScreenLayer = 4,
    PopupLayer = 5,
    HighestLayer = 6,
    LoadingLayer = 7,
    TipsLayer = 8,
    SystemLayer = 9,
}
