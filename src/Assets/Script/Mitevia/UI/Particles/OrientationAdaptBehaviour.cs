/*
 * Switches RectTransform layouts with screen orientation: while enabled, the object is a watcher
 * of OrientationManager, and each notification applies every adapter's portrait or landscape
 * config, in edit mode too.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class OrientationAdaptBehaviour : MonoBehaviour, IOrientationWatchable
{
    [Header("RectTransform Orientation Adapters")]
    public List<OrientationRectTransformAdapter> rectTransformAdapters = new List<OrientationRectTransformAdapter>();

    void Awake()
    {
        Debug.Log("Awake");

    }

    void OnDisable()
    {
        Debug.Log("OnDisable");

        Singleton<OrientationManager>.Instance.RemoveWatcher(this);
    }

    void OnEnable()
    {
        Debug.Log("OnEnable");

        // Passing true makes the manager push its current orientation at once, so the layouts
        // apply as soon as the object is enabled.
        Singleton<OrientationManager>.Instance.AddWatcher(this, true);
    }

    // Listen to orientation change event
    public void OnOrientationChanged(bool isPortrait)
    {

        Debug.Log("OrientationAdaptBehaviour::OnOrientationChanged isPortrait: " + isPortrait);

        foreach (var rectTransformAdapter in rectTransformAdapters)
        {
            rectTransformAdapter.ApplyConfig(isPortrait);
        }
    }

    public void RemoveSameConfigAdapters()
    {
        // Walks backwards so RemoveAt does not shift items that have not been visited yet.
        for (int i = rectTransformAdapters.Count - 1; i >= 0; i--)
        {
            if (rectTransformAdapters[i].IsSameConfig())
            {
                rectTransformAdapters.RemoveAt(i);
            }
        }
    }
}
