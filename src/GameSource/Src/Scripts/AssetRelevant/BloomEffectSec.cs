// Bloom on a model's own camera: the parts brighter than the threshold are blurred at half size and added back (shader Hidden/Bloom).
using UnityEngine;

public class BloomEffectSec : MonoBehaviour
{
    public float mThreshold = 1.0f;
    public float mSoftThreshold = 0.5f;

    private Material mMaterial;

    public void SetThreshold(float threshold)
    {
        mThreshold = threshold;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (mMaterial == null)
        {
            // The material is created once, on the first frame the shader is found; until then
            // frames are copied through unchanged.
            Shader shader = ShaderManager.GetInstance().FindShader("Hidden/Bloom", true);
            if (shader != null)
            {
                mMaterial = new Material(shader);
            }
        }
        if (mMaterial == null || source == null)
        {
            Graphics.Blit(source, destination);
            return;
        }

        float threshold = Mathf.GammaToLinearSpace(mThreshold);
        // The small constant keeps 0.25 / knee finite when mSoftThreshold is 0; for example,
        // threshold 1 (also 1 in linear space) with soft 0.5 gives knee 0.50001 and a filter of
        // (1, 0.49999, 1.00002, about 0.5).
        float knee = threshold * mSoftThreshold + 1E-05f;
        mMaterial.SetVector("_BloomEffectFilter", new Vector4(threshold, threshold - knee, knee * 2f, 0.25f / knee));
        mMaterial.SetFloat("_SampleScale", 1f);

        // The target is half the source size, at least 1 pixel each way, in the source's format.
        RenderTexture bright = RenderTexture.GetTemporary(Mathf.Max(source.width / 2, 1), Mathf.Max(source.height / 2, 1), 0, source.format);
        Graphics.Blit(source, bright, mMaterial, 0);
        mMaterial.SetTexture("_SourceTex", source);
        // Pass 6 reads the original image from _SourceTex, which is set just before this call.
        Graphics.Blit(bright, destination, mMaterial, 6);
        // The temporary texture is released every frame, so each frame gets a fresh one.
        RenderTexture.ReleaseTemporary(bright);
    }

    void OnDestroy()
    {
        if (mMaterial != null)
        {
            Destroy(mMaterial);
            mMaterial = null;
        }
    }
}
