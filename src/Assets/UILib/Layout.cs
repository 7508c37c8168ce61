// The program's own UILib layout components: UGUI fitters under UILib names.
namespace UILib
{
    public class AspectRatioFitter : UnityEngine.UI.AspectRatioFitter
    {
    }

    public class ContentSizeFitter : UnityEngine.UI.ContentSizeFitter
    {
    }
}
