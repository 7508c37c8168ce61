// The program's own full-screen blur on the main camera; on while enabled.
using UnityEngine;

public class BlurScreenEffect : ImageEffectBase
{
    public float blurSize = 1.0f;
    public int iterations = 2;

    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/BlurScreen");
    }

    /// <summary>
    /// Pushes blurSize to the material every frame, so a change made while the effect runs shows on
    /// the next frame.
    /// </summary>
    void Update()
    {
        if (material != null)
        {
            material.SetFloat("_BlurSize", blurSize);
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        // Each pass reads the previous pass's output, and only the last pass writes destination.
        // With iterations 2: source goes to a temporary A, then A goes to destination, and A is
        // released once read.
        RenderTexture current = source;
        for (int i = 0; i < iterations; i++)
        {
            RenderTexture next = (i == iterations - 1) ? destination : RenderTexture.GetTemporary(source.width, source.height, 0, source.format);
            Graphics.Blit(current, next, material);
            if (current != source)
            {
                RenderTexture.ReleaseTemporary(current);
            }
            current = next;
        }
    }
}
