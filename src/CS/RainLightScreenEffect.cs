// The program's own lightning flash of the rain weather on the main camera: flashes lightSpriteFrame times over lightEffectTime seconds, then turns off.
using UnityEngine;

public class RainLightScreenEffect : ImageEffectBase
{
    public float mLightEffectTime = 0.0f;
    // How bright the flash is (0: white).
    public float mLightScreenIntensity = 0.0f;
    public int mLightSpriteFrame = 1;
    // The flash's strength now (0: none, 1: full).
    public float mFlash = 0.0f;
    float mElapsed = 0.0f;

    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/RainLightScreen");
    }

    public void LightScreen(float lightEffectTime, float lightScreenIntensity, int lightSpriteFrame)
    {
        mLightEffectTime = lightEffectTime;
        mLightScreenIntensity = lightScreenIntensity;
        mLightSpriteFrame = Mathf.Max(1, lightSpriteFrame);
        mElapsed = 0.0f;
        enabled = true;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mLightEffectTime <= 0.0f || mElapsed >= mLightEffectTime)
        {
            mFlash = 0.0f;
            Apply();
            enabled = false;
            return;
        }
        float t = mElapsed / mLightEffectTime;
        float phase = t * mLightSpriteFrame;
        mFlash = (1.0f - (phase - Mathf.Floor(phase))) * (1.0f - t);
        Apply();
    }

    void Apply()
    {
        if (material != null)
        {
            material.SetFloat("_Flash", mFlash);
            material.SetFloat("_Intensity", mLightScreenIntensity);
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        Graphics.Blit(source, destination, material);
    }
}
