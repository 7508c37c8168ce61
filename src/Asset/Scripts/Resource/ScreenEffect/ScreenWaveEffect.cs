/*
 * Renders the camera into an offscreen texture, optionally downsampled, and draws it back to the
 * screen through a wave-shader pass using the shared polygon mesh. Init builds the material and
 * texture from its parameters, and OnEnable supplies the mesh plus a texture if none exists.
 * OnPreRender redirects the camera into the texture; OnPostRender hands the texture to
 * CharacterPlaneShadow, restores the camera and draws it. The texture is held across frames until
 * Init replaces it or Clear releases it on disable or destroy. Clear also re-enables the
 * plane-shadow camera.
 */
using UnityEngine;

public class ScreenWaveEffect : MonoBehaviour
{    
    /// <summary>
    /// The pass index is static, so it applies to every instance.
    /// </summary>
    public static int mPassNum = 0;
    RenderTexture mMainRT;
    public Material mDistortionMaterial;
    Mesh mScreenMesh;
    float mDownSampleCount = 1.0f;

    void OnPreRender()
    {
        GetComponent<Camera>().targetTexture = mMainRT;
    }

    void OnPostRender()
    {
        CharacterPlaneShadow.HandlePlaneShadowCamForPostEffect(mMainRT);

        GetComponent<Camera>().targetTexture = null;

        RenderTexture.active = null;

        mDistortionMaterial.mainTexture = mMainRT;

        mDistortionMaterial.SetPass(mPassNum);

        // Drawing is skipped while no mesh is held, for example after Clear.
        if (null != mScreenMesh)
        {
            Graphics.DrawMeshNow(mScreenMesh, Vector3.zero, Quaternion.identity);
        }        
    }

    public void Init(float sampleCnt, Vector2 center, float distanceFactor, float timeFactor, float totalFactor, float waveWidth)
    {        
        Shader distortionShader = ShaderManager.Instance.FindShader("T1/ScreenEffect/ScreenWave");
        if (distortionShader == null)
        {
            QLog.LogWarning("ScreenDistortionEffect T1/ScreenEffect/ScreenWave shader create failed");
            enabled = false; return;
        }

        // Destroying the previous material keeps repeated Init calls from piling up material
        // instances.
        if (null != mDistortionMaterial)
        {
            Destroy(mDistortionMaterial);
            mDistortionMaterial = null;
        }
        
        mDistortionMaterial = new Material(distortionShader);

        mDistortionMaterial.SetFloat("_CenterX", center.x);
        mDistortionMaterial.SetFloat("_CenterY", center.y);
        mDistortionMaterial.SetFloat("_DistanceFactor", distanceFactor);
        mDistortionMaterial.SetFloat("_TimeFactor", timeFactor);
        mDistortionMaterial.SetFloat("_TotalFactor", totalFactor);
        mDistortionMaterial.SetFloat("_WaveWidth", waveWidth);
        mDownSampleCount = sampleCnt;
        
        // The held texture is released before a new one is taken, so only one is kept at a time.
        if (null != mMainRT)
        {
            RenderTexture.ReleaseTemporary(mMainRT);
        }
        if (CharacterPlaneShadow.GetOpenPlaneShadow()) 
        {
            // The size is the screen divided by sampleCnt, so 1920x1080 with 2 gives 960x540. The
            // depth is 24 bits when plane shadow is on and 16 otherwise.
            mMainRT = RenderTexture.GetTemporary((int)(Screen.width / mDownSampleCount), //如果要模糊，则是降sample
                                        (int)(Screen.height / mDownSampleCount), 24);            
        }
        else 
        {
            mMainRT = RenderTexture.GetTemporary((int)(Screen.width / mDownSampleCount), //如果要模糊，则是降sample
                                        (int)(Screen.height / mDownSampleCount), 16);
        }
        // Point filtering is set only near full resolution; downsampled textures keep their
        // default filter.
        if (mDownSampleCount < 1.01f)
        {
            mMainRT.filterMode = FilterMode.Point;
        }
    }
        
    protected void OnEnable()
    {
        mScreenMesh = ImageEffectManager.PolygonMesh; 
               

        // When OnEnable runs before Init, this texture uses the current mDownSampleCount (1 by
        // default), and Init later releases and replaces it.
        if (null == mMainRT)
        {
            if (CharacterPlaneShadow.GetOpenPlaneShadow())
            {
                mMainRT = RenderTexture.GetTemporary((int)(Screen.width / mDownSampleCount), //如果要模糊，则是降sample
                                            (int)(Screen.height / mDownSampleCount), 24);
            }
            else
            {
                mMainRT = RenderTexture.GetTemporary((int)(Screen.width / mDownSampleCount), //如果要模糊，则是降sample
                                            (int)(Screen.height / mDownSampleCount), 16);
            }            
        }
    }

    void OnDisable()
    {
        Clear();
    }
    void OnDestroy()
    {
        Clear();  
    }

    void Clear()
    {
        mScreenMesh = null;

        if (null != mMainRT)
        {
            RenderTexture.ReleaseTemporary(mMainRT);
            mMainRT = null;
        }
        Camera planeShadowCam = CharacterPlaneShadow.PlaneShadowCam;
        if (planeShadowCam != null) 
        {
            planeShadowCam.enabled = true;
        }
    }
}
