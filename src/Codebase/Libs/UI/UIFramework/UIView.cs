/*
 * Lists the resource kinds a UI view can use, numbered from zero.
 */
namespace UI
{
    using UnityEngine;

    public enum UIViewResType
    {
        UIViewPrefab = 0,
        UIPrefab = 1,
        UIAtlas = 2,
        Texture = 3,
        StaticFont = 4,
    }
}
