// Helpers on GameObject hierarchies shared by models and effects.
using UnityEngine;

public static class ObjectCommon
{
    // Sets the layer of go and all its children, except the children already on keepLayer.
    public static void SetObjectAndChildrenLayer(GameObject go, int layer, int keepLayer)
    {
        if (go == null)
        {
            return;
        }
        Transform[] children = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            GameObject child = children[i].gameObject;
            if (child.layer != keepLayer || child == go)
            {
                child.layer = layer;
            }
        }
    }
}
