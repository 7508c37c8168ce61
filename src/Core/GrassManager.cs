// The program's own grass manager: ticks the grass patches of the scene each frame; src places none, so it keeps an
// empty list until some are added.
using System.Collections.Generic;
using UnityEngine;

public class GrassManager
{
    /// <summary>
    /// The instance is created on first use and kept; OnDestroy empties its list but leaves the
    /// instance.
    /// </summary>
    private static GrassManager s_instance;
    private readonly List<GameObject> m_patches = new List<GameObject>();

    public static GrassManager GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new GrassManager();
        }
        return s_instance;
    }

    public void Update()
    {
        // patches destroyed with their scene leave the list
        m_patches.RemoveAll(p => p == null);
    }

    public void OnDestroy()
    {
        m_patches.Clear();
    }
}
