// The program's own keyboard helper: keeps the UI's virtual screen size (the standard UI height, the width following
// the screen's aspect) for placing the on-screen keyboard.
using UnityEngine;

public static class QKeyboard
{
    private const float UI_HEIGHT = 720f;
    private static Vector2 s_ui_screen_size = new Vector2(1280f, UI_HEIGHT);

    public static void SetUIScreenSize()
    {
        float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 16f / 9f;
        s_ui_screen_size = new Vector2(UI_HEIGHT * aspect, UI_HEIGHT);
        QLog.Log("QKeyboard: UI screen size {0}x{1}", s_ui_screen_size.x, s_ui_screen_size.y);
    }
}
