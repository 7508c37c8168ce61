// The program's own PlanarReflection: the reflecting plane; Lua reads and sets the material the plane draws with.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
    private Material m_sharedMaterial;

    // The plane's material: the one set here, else its renderer's.
    public Material sharedMaterial
    {
        get
        {
            if (m_sharedMaterial == null)
            {
                Renderer rend = GetComponent<Renderer>();
                if (rend != null)
                {
                    m_sharedMaterial = rend.sharedMaterial;
                }
            }
            return m_sharedMaterial;
        }
        set
        {
            m_sharedMaterial = value;
            Renderer rend = GetComponent<Renderer>();
            if (rend != null)
            {
                rend.sharedMaterial = value;
            }
        }
    }
}
