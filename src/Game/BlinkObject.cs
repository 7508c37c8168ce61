/*
 * Pulses a float intensity on the copied materials of one model for a set time, driven by outside
 * calls to OnUpdate. SetArg picks the model, duration and range, SetEnable(true) starts the pulse,
 * and SetEnable(false) ends it by writing 1.0 back.
 */
using UnityEngine;

public class BlinkObject {

    public void OnUpdate()
    {
        if (this.modelData != null && this.enabled)
        {
            Material[] matList = modelData.GetCopyMaterials();
            if (matList != null)
            {
                // Mathf.Lerp clamps its factor, and the sine takes elapsed seconds directly, so
                // with defaults (0.3 s, 1 to 6) the factor climbs only to about 0.30 and intensity
                // ends near 2.48.
                float cur_intensity = Mathf.Lerp(fromIntensity, toIntensity, Mathf.Sin(accuTime));
                for (int i = 0; i < matList.Length; ++i)
                {
                    if (matList[i] != null)
                    {
                        matList[i].SetFloat(ShaderManager.IntensityId, cur_intensity);
                    }
                }

                accuTime += Time.unscaledDeltaTime;
                if (accuTime >= duration)
                {
                    this.SetEnable(false);
                }
            }
        }
    }

    public void SetEnable(bool flag)
    {
        if (this.modelData != null)
        {
            Material[] matList = modelData.GetCopyMaterials();

            if (flag)
            {
                // Only the first material is checked for the intensity property.
                if (matList == null || matList.Length <= 0 || !matList[0].HasProperty(ShaderManager.IntensityId))
                {
                    this.enabled = false;
                    return;
                }

                this.enabled = true;
                this.accuTime = 0.0f;

                // The immediate update writes the start value at once, since sin(0) is 0.
                OnUpdate();
            }
            else
            {

                this.enabled = false;
                if (matList != null)
                {
                    for (int i = 0; i < matList.Length; ++i)
                    {
                        if (matList[i] != null)
                        {
                            matList[i].SetFloat(ShaderManager.IntensityId, 1.0f);
                        }
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Stops the pulse without writing material values back.
    /// </summary>
    public void SetArg(ModelObject model, float dur, float from, float to)
    {
        this.enabled = false;
        this.modelData = model;
        this.fromIntensity = from;
        this.duration = dur;
        this.toIntensity = to;
    }


    /// <summary>
    /// Drops the model without restoring its material values.
    /// </summary>
    public void Clear()
    {
        this.enabled = false;
        this.modelData = null;
    }

    private float duration       =  0.3f;
    private float fromIntensity  =  1.0f;
    private float toIntensity    =  6.0f;

    private bool enabled;
    private float accuTime;
    private ModelObject modelData;

}
