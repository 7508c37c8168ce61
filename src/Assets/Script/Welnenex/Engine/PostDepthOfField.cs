/*
 * Depth-of-field post effect that blurs a downsampled copy of the frame and lets a shader blend it
 * with the sharp source according to focus. Init or SetArgs supplies the blur settings. DoUpdate
 * turns the focus target's distance into a 0–1 value between the camera clip planes. DoPostRender
 * uses that value to decide whether to run the blur passes. The material is built once, by the
 * first Init that finds the shader.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Rendering;

public class PostDepthOfField
{
    private Camera mainCamera;
    private float FocusDistance = 0.5f;
    private Transform FocusOn;
    private float FocusRange = 0.5f;
    private float BlurSpread = 0.6f;
    private int BlurIterations = 3;
    private int BlurDownSample = 2;
    private float BlurDistance = 0.02f;

    private Material mMaterial;
    private int FocusDistancePro;

    private PostRenderEffect postRenderEffect;
    private bool debug = false;

    [DoNotToLua]
    public void Init(Camera camera, Transform transform, float dist, float range, float blurSpread, int blurIteration, int blurSample)
    {
        mainCamera = camera;
        FocusOn = transform;
        BlurDistance = dist;
        FocusRange = range;
        BlurSpread = blurSpread;
        BlurIterations = blurIteration;
        BlurDownSample = blurSample;

        if (mMaterial == null)
        {
            Shader mPostSharder = ShaderManager.GetInstance().FindShader("Hidden/DepthOfFiled", true);
            if (mPostSharder == null)
            {
                QLog.LogWarning($"Custom/DepthOfFiled shader create failed");
                return;
            }
            mMaterial = new Material(mPostSharder);
            mMaterial.hideFlags = HideFlags.DontSave;
            FocusDistancePro = Shader.PropertyToID("_FocusDistance");
        }

        // Maps the range inversely onto 10 to 0: a range of 0.5 gives 5, and 1 gives 0.
        mMaterial.SetFloat("_FocusRange", (10 - 10 * FocusRange));
    }

    // 传参数
    [DoNotToLua]
    public void SetArgs(PostRenderEffect pre, float dist, float range, float blurSpread, int blurIteration, int blurSample)
    {
        // Unlike Init, this keeps the camera and focus target and records the effect object that
        // DoUpdate reports the focus distance to.
        postRenderEffect = pre;
        BlurDistance = dist;
        FocusRange = range;
        BlurSpread = blurSpread;
        BlurIterations = blurIteration;
        BlurDownSample = blurSample;
        mMaterial.SetFloat("_FocusRange", (10 - 10 * FocusRange));
    }

    [DoNotToLua]
    public void SetDepthTex(RenderTexture depthTex)
    {
        if (mMaterial != null)
            mMaterial.SetTexture("_DepthTex", depthTex);
    }

    [DoNotToLua]
    public void OpenDebug(bool open)
    {
        debug = open;
    }

    [DoNotToLua]
    public bool DoUpdate()
    {
        if (FocusOn != null && mainCamera != null)
        {
            // Normalised depth of the focus point: at distance 10 with clip planes 0.3 and 100,
            // (10 − 0.3) / 99.7 ≈ 0.097. Without a target or camera, the previous value stays.
            FocusDistance = ((FocusOn.position - mainCamera.transform.position).magnitude - mainCamera.nearClipPlane) / (mainCamera.farClipPlane - mainCamera.nearClipPlane);
            if (postRenderEffect != null)
                postRenderEffect.mDofDist = FocusDistance;
        }
        return true;
    }

    [DoNotToLua]
    public void DoPostRender(RenderTexture source, RenderTexture destination)
    {
        // Blurs only while the normalised focus distance is below BlurDistance; with BlurDistance
        // 0.02, the 0.097 example above just copies the frame.
        if (mMaterial != null && Math.Abs(FocusDistance) < BlurDistance)
        {
            // Integer division: a 1920×1080 source with BlurDownSample 2 gives 960×540.
            int rtW = source.width / BlurDownSample;
            int rtH = source.height / BlurDownSample;
            RenderTexture temporary = RenderTexture.GetTemporary(rtW, rtH, 0);
            temporary.filterMode = FilterMode.Bilinear;
            Graphics.Blit(source, temporary);
            mMaterial.SetFloat(FocusDistancePro, FocusDistance);

            for (int i = 0; i < BlurIterations; i++)
            {
                // The blur radius widens each iteration: a spread of 0.6 over 3 iterations gives
                // 1.0, 1.6 and 2.2.
                mMaterial.SetFloat("_BlurSize", 1.0F + i * BlurSpread);

                RenderTexture renderTexture = RenderTexture.GetTemporary(rtW, rtH, 0);

                // vertical blur
                Graphics.Blit(temporary, renderTexture, mMaterial, 0);
                // Each source is released as soon as it has been read, so at most two temporaries
                // are held at once.
                RenderTexture.ReleaseTemporary(temporary);
                temporary = renderTexture;
                renderTexture = RenderTexture.GetTemporary(rtW, rtH, 0);

                // horizontal blur
                Graphics.Blit(temporary, renderTexture, mMaterial, 1);
                RenderTexture.ReleaseTemporary(temporary);
                temporary = renderTexture;
            }
            // With zero iterations, the unblurred downsampled copy is used here.
            mMaterial.SetTexture("_BlurTex", temporary);
            if (debug)
            {
                Graphics.Blit(source, destination, mMaterial, 3);
            }
            else
            {
                Graphics.Blit(source, destination, mMaterial, 2);
            }
            // Released only after the final blit, which reads it through _BlurTex.
            RenderTexture.ReleaseTemporary(temporary);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
