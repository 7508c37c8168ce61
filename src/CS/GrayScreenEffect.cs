// The program's own grey screen on the main camera: luminosity 0 keeps the colours, 1 is fully grey; FadeGrayScreen moves it over a time.
using UnityEngine;

public class GrayScreenEffect : ImageEffectBase
{
    public float luminosity = 1.0f;
    float mFadeFrom = 1.0f;
    float mFadeTo = 1.0f;
    float mFadeTime = 0.0f;
    float mFadeElapsed = 0.0f;

    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/GrayScreen");
        Apply();
    }

    // Turns the effect on and moves luminosity to intensity over deltaTime seconds.
    public void FadeGrayScreen(float deltaTime, float intensity)
    {
        enabled = true;
        mFadeFrom = luminosity;
        mFadeTo = Mathf.Clamp01(intensity);
        mFadeTime = deltaTime;
        mFadeElapsed = 0.0f;
        if (mFadeTime <= 0.0f)
        {
            luminosity = mFadeTo;
        }
        Apply();
    }

    void Update()
    {
        if (mFadeElapsed < mFadeTime)
        {
            mFadeElapsed += Time.deltaTime;
            luminosity = Mathf.Lerp(mFadeFrom, mFadeTo, mFadeElapsed / mFadeTime);
        }
        Apply();
    }

    void Apply()
    {
        if (material != null)
        {
            material.SetFloat("_LuminosityAmount", luminosity);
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
