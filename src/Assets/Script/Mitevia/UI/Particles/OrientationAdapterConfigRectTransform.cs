// The program's own OrientationAdapterConfigRectTransform: one saved RectTransform layout (portrait or landscape), copied by value.
using UnityEngine;

[System.Serializable]
public struct OrientationAdapterConfigRectTransform
{
    /// <summary>
    /// Each field holds the RectTransform property of the same name, so one saved layout can be
    /// applied in full.
    /// </summary>
    public Quaternion localRotation;
    public Vector3 localScale;
    public Vector2 anchorMin;
    public Vector2 anchorMax;
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
    public Vector2 pivot;
}
