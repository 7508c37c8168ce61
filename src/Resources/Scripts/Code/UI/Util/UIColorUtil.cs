/*
 * Converts between Unity colors and HTML-style hex color strings.
 */
using UnityEngine;

namespace UI
{
    public static class UIColorUtil
    {
        public static Color GetColor(string htmlString)
        {
            Color c = Color.white;
            ColorUtility.TryParseHtmlString(htmlString, out c);
            return c;
        }

        public static string GetHtmlString(Color color)
        {
            // The result is eight hex digits in RRGGBBAA order with no leading '#'; pure red gives
            // FF0000FF.
            return ColorUtility.ToHtmlStringRGBA(color);
        }
    }
}
