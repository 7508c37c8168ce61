/*
 * Keeps two snapshots of a target's layout, one per orientation, and copies the chosen one onto
 * the target. The abstract base fixes the apply, save, compare and reset contract, and the
 * RectTransform adapter implements it for seven RectTransform properties.
 */
using UnityEngine;

[System.Serializable]
public abstract class OrientationAdapter<TargetType, ConfigType>
{
    public TargetType target;
    public ConfigType landscapeConfig;
    public ConfigType portraitConfig;

    public abstract void ApplyConfig(bool isPortrait);
    public abstract void SaveConfig(TargetType component, bool isPortrait);
    public abstract bool IsSameConfig();
    public abstract void ResetConfig();

}

[System.Serializable]
public class OrientationRectTransformAdapter : OrientationAdapter<RectTransform, OrientationAdapterConfigRectTransform>
{
    public override void ApplyConfig(bool isPortrait)
    {
        if (isPortrait)
        {
            _ApplyConfig(ref portraitConfig, target);
        }
        else
        {
            _ApplyConfig(ref landscapeConfig, target);
        }
    }

    /// <summary>
    /// Sets the same seven properties that _SaveConfig reads, so saving and then applying one
    /// orientation reproduces that layout.
    /// </summary>
    void _ApplyConfig(ref OrientationAdapterConfigRectTransform config, RectTransform target)
    {
        target.localRotation = config.localRotation;
        target.localScale = config.localScale;
        target.anchorMin = config.anchorMin;
        target.anchorMax = config.anchorMax;
        target.anchoredPosition = config.anchoredPosition;
        target.sizeDelta = config.sizeDelta;
        target.pivot = config.pivot;
    }

    public override void SaveConfig(RectTransform component, bool isPortrait)
    {
        if (isPortrait)
        {
            _SaveConfig(ref portraitConfig, component);
        }
        else
        {
            _SaveConfig(ref landscapeConfig, component);
        }
    }

    /// <summary>
    /// The ref parameter makes the writes land in the portraitConfig or landscapeConfig field
    /// itself, even if the config type is a struct.
    /// </summary>
    void _SaveConfig(ref OrientationAdapterConfigRectTransform config, RectTransform component)
    {
        config.localRotation = component.localRotation;
        config.localScale = component.localScale;
        config.anchorMin = component.anchorMin;
        config.anchorMax = component.anchorMax;
        config.anchoredPosition = component.anchoredPosition;
        config.sizeDelta = component.sizeDelta;
        config.pivot = component.pivot;
    }

    public override bool IsSameConfig()
    {
        // Unity's == on Vector2, Vector3 and Quaternion compares within a small tolerance, so
        // nearly identical layouts also count as the same; RemoveSameConfigAdapters uses this to
        // drop adapters that would change nothing.
        return landscapeConfig.localScale == portraitConfig.localScale
        && landscapeConfig.anchoredPosition == portraitConfig.anchoredPosition
        && landscapeConfig.localRotation == portraitConfig.localRotation
        && landscapeConfig.pivot == portraitConfig.pivot
        && landscapeConfig.anchorMin == portraitConfig.anchorMin
        && landscapeConfig.anchorMax == portraitConfig.anchorMax
        && landscapeConfig.sizeDelta == portraitConfig.sizeDelta;
    }

    public override void ResetConfig()
    {
        // Makes portrait use the landscape values, after which IsSameConfig returns true.
        portraitConfig = landscapeConfig;
    }
}
