// The program's own fast blur on the main camera (spread, down-sampling and iterations set by setArgs); on while enabled.
using UnityEngine;

public class RapidBlurEffect : ImageEffectBase
{
    public float BlurSpreadSize = 1.0f;
    public int DownSampleNum = 1;
    public int BlurIterations = 1;

    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/RapidBlurEffect");
        Apply();
    }

    public void setArgs(float spread_size, int sample_num, int iterations)
    {
        BlurSpreadSize = spread_size;
        // Negative counts are clamped to zero; DownSampleNum is used as a shift amount and
        // BlurIterations as a loop bound.
        DownSampleNum = Mathf.Max(0, sample_num);
        BlurIterations = Mathf.Max(0, iterations);
        Apply();
    }

    void Apply()
    {
        if (material != null)
        {
            // The spread shrinks as down-sampling grows: spread 1 with DownSampleNum 1 gives 0.5,
            // and with 3 gives 0.25.
            material.SetFloat("_DownSampleValue", BlurSpreadSize * (1.0f / (1.0f + DownSampleNum)));
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        // Each step of DownSampleNum halves the size, so 1920x1080 with 2 becomes 480x270; at
        // least one pixel is kept.
        int width = Mathf.Max(1, source.width >> DownSampleNum);
        int height = Mathf.Max(1, source.height >> DownSampleNum);
        RenderTexture buffer = RenderTexture.GetTemporary(width, height, 0, source.format);
        buffer.filterMode = FilterMode.Bilinear;
        Graphics.Blit(source, buffer);
        // Every iteration blurs into a fresh temporary and releases the one it read, so only
        // buffer is held after the loop.
        for (int i = 0; i < BlurIterations; i++)
        {
            RenderTexture next = RenderTexture.GetTemporary(width, height, 0, source.format);
            next.filterMode = FilterMode.Bilinear;
            Graphics.Blit(buffer, next, material);
            RenderTexture.ReleaseTemporary(buffer);
            buffer = next;
        }
        // The final blit stretches the small buffer back to the destination's size, without the
        // material.
        Graphics.Blit(buffer, destination);
        RenderTexture.ReleaseTemporary(buffer);
    }
}
