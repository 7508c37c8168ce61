/*
 * Makes a model's copied materials pulse between two colors on a sine wave until told to stop.
 * SetArg stores the model, colors and frequency and runs Init. Init records the first material's
 * current color, and it disables the component if there is no model or that material lacks the
 * color property. Update recolors every copy material each frame, and SetEnable(false) restores
 * the recorded color and releases the model.
 */
using UnityEngine;

public class FlashObject : MonoBehaviour
{
    ModelObject modelData;
    float frequency = 2f;
    Color dstColor = Color.red;
    Color srcColor = Color.white;
    Color rawColor = Color.white;

    public void Init()
    {
        if ( this.modelData != null )
        {
            // A negative frequency is clamped to zero, which freezes the blend at the midpoint
            // color, since sin(0) gives a factor of 0.5.
            this.frequency = Mathf.Max( 0, this.frequency );
            Material[] mats = this.modelData.GetCopyMaterials();
            if ( mats != null && mats.Length > 0 && mats[0].HasProperty(ShaderManager.ColorId))
            {
                rawColor = mats[0].color;
            }
            else
            {
                QLog.LogWarning( "Material doesn't have _Color property, can't use flashobject component!" );
                this.enabled = false;
            }
        }
        else
        {
            this.enabled = false;
        }
    }

    public void Update()
    {
        if ( this.modelData != null )
        {
            Material[] mats = this.modelData.GetCopyMaterials();
            if ( mats != null )
            {
                for ( int i = 0; i < mats.Length; ++i )
                {
                    // The blend factor 0.5*sin(t*f*π)+0.5 stays within 0..1 and repeats every 2/f
                    // seconds; at the default frequency of 2 the color goes src→dst→src once a
                    // second. Real time is used, so Time.timeScale does not change the speed.
                    mats[i].color = Color.Lerp( this.srcColor, this.dstColor, 0.5f * Mathf.Sin( Time.realtimeSinceStartup * this.frequency * Mathf.PI ) + 0.5f );
                }
            }
        }
    }

    public void SetEnable( bool flag )
    {
        if ( this.modelData != null )
        {
            Material[] mats = this.modelData.GetCopyMaterials();
            if ( flag )
            {
                if ( mats != null && mats.Length > 0 && mats[0].HasProperty(ShaderManager.ColorId))
                {
                    this.enabled = true;
                }
            }
            else
            {
                if ( mats != null && mats.Length > 0 && mats[0].HasProperty(ShaderManager.ColorId))
                {
                    for ( int i = 0; i < mats.Length; ++i )
                    {
                        mats[i].color = rawColor;
                    }
                }
                // The model is dropped here, so turning the flash back on later needs SetArg, not
                // SetEnable(true).
                this.enabled = false;
                modelData = null;
            }
        }
    }

    public void SetArg( ModelObject model, Color src, Color dst, float fre )
    {
        this.modelData = model;
        this.srcColor = src; this.dstColor = dst; this.frequency = fre;
        this.Init();
    }
}
