/*
 * Applies an oscillating twirl distortion to the camera image through
 * ImageEffects.RenderDistortion. Update swings the angle as 1.3 times the sine of time times
 * factor, so it ranges from -1.3 to 1.3. With factor 1, one full swing takes about 6.28 seconds.
 */
using UnityEngine;

public class TwirlEffect : ImageEffectBase
{

    public Vector2 radius = new Vector2(0.3f, 0.3f);

    public float factor = 1.0f;

    public Vector2 center = new Vector2(0.5f, 0.5f);

    private float angle;

    /// <summary>
    /// Only assigns the shader; the material passed to rendering comes from the base class.
    /// </summary>
    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/Twirt_Effect_Shader");
    }

    void Update()
    {
        angle = 1.3f * Mathf.Sin(Time.time * factor);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (null != source)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("TwirlEffect OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (null != destination)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("TwirlEffect OnRenderImage destination width or height <= 0");
                return;
            }
        }

        ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
    }
}
