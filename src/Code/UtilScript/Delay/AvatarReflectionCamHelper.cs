/*
 * Inverts triangle culling only while this object's camera renders, then restores the previous
 * setting.
 */
using UnityEngine;

public class AvatarReflectionCamHelper : MonoBehaviour
{
    bool oldCulling;
    void OnPreRender()
    {
        oldCulling = GL.invertCulling;
        GL.invertCulling = true;
    }

    void OnPostRender()
    {
        GL.invertCulling = oldCulling;
    }
}
