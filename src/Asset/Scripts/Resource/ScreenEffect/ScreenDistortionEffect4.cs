/*
 * Drives an expanding screen-distortion ring on the camera it is attached to. Each frame,
 * OnPreRender redirects the camera into a pooled, screen-sized render texture. OnPostRender then
 * draws that texture back to the screen through the distortion material using the shared polygon
 * mesh, and returns the texture to the pool. Init stores the ring parameters, and the first Update
 * after each enable pushes the fixed ones to the material. Every Update then feeds the growing
 * radius until it reaches the maximum; at that point the component disables itself and runs the
 * Lua end callback once.
 */
using UnityEngine;
using Protocol;
using LitJson;
using UI;
using LuaInterface;
public class ScreenDistortionEffect4 : MonoBehaviour
{
    /// <summary>
    /// The shader property IDs are static, so every instance shares them; each Awake recomputes the
    /// same values.
    /// </summary>
    static int mRadiusId;
    static int mCenterXId;
    static int mCenterYId;
    static int mWaveSizeId;
    static int mRadiusSizeId;
    static int mBeginDistId;
    static int mScreenRateId;
    static int mAmplitudeId;
    RenderTexture mMainRT;
    public Material mDistortionMaterial;
    Mesh mScreenMesh;
    Vector2 mCenter = Vector2.zero;
    float mCurRadius = 0.0f;
    float mDeltaRadius = 0.01f;
    public float mMaxRadius = 1.5f;
    public float mWaveSize = 0.5f;
    float mOrgRadius;
    private float mRadiusSize = 1.0f;
    private float mBeginDist = 1.5f;
    private float mAmplitude = 0.01f;
    public float mDelayTime = 0.0f;
    public LuaInterface.LuaFunction mEndCallBack = null;
    bool mInitAll = false;

    protected void Awake()
    {
        mRadiusId = Shader.PropertyToID("_Radius");
        mCenterXId = Shader.PropertyToID("_CenterX");
        mCenterYId = Shader.PropertyToID("_CenterY");
        mWaveSizeId = Shader.PropertyToID("_WaveSize");
        mRadiusSizeId = Shader.PropertyToID("_RadiusSize");
        mBeginDistId = Shader.PropertyToID("_BeginDist");
        mScreenRateId = Shader.PropertyToID("_ScreenRate");
        mAmplitudeId = Shader.PropertyToID("_Amplitude");

        Shader distortionShader = ShaderManager.Instance.FindShader("T1/FX/ScreenDistortionEffect4");

        // When the lookup fails, Awake returns early and no material is created.
        if (distortionShader == null)
        {
            QLog.LogWarning("ScreenDistortionEffect T1/FX/ScreenDistortionEffect4 shader create failed");
            return;
        }

        mDistortionMaterial = new Material(distortionShader);
    }

    protected void OnEnable()
    {
        mScreenMesh = ImageEffectManager.PolygonMesh;
        mInitAll = false;
    }

    void OnPreRender()
    {
        // A fresh temporary texture is taken every frame and released at the end of OnPostRender,
        // so none is held between frames.
        mMainRT = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
        mMainRT.filterMode = FilterMode.Point;
        GetComponent<Camera>().targetTexture = mMainRT;
    }

    void OnPostRender()
    {
        GetComponent<Camera>().targetTexture = null;
        // Clearing the active target makes the following draw go to the screen rather than into
        // the texture it samples.
        RenderTexture.active = null;
        mDistortionMaterial.mainTexture = mMainRT;
        mDistortionMaterial.SetPass(0);
        Graphics.DrawMeshNow(mScreenMesh, Vector3.zero, Quaternion.identity);
        RenderTexture.ReleaseTemporary(mMainRT);
    }

    public void Init(Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float radiusSize, float beginDist, float amplitude, LuaInterface.LuaFunction endCallBack)
    {
        mCenter = center;
        mOrgRadius = curValue;
        mCurRadius = curValue;
        mDeltaRadius = deltaValue;
        mMaxRadius = maxValue;
        mWaveSize = waveSize;
        mDelayTime = delayTime;
        mRadiusSize = radiusSize;
        mBeginDist = beginDist;
        // The shader receives the amplitude scaled down by 100; for example, 5 becomes 0.05.
        mAmplitude = amplitude * 0.01f;
        mEndCallBack = endCallBack;
    }

    public void Update()
    {
        // This block runs once per enable, since OnEnable clears mInitAll; values from an Init
        // made after that first Update reach the material only after the next enable.
        if (mInitAll == false)
        {
            mDistortionMaterial.SetFloat(mWaveSizeId, mWaveSize);

            mDistortionMaterial.SetFloat(mCenterXId, mCenter.x);

            mDistortionMaterial.SetFloat(mCenterYId, mCenter.y);

            mDistortionMaterial.SetFloat(mRadiusSizeId, mRadiusSize);

            mDistortionMaterial.SetFloat(mBeginDistId, mBeginDist);

            mDistortionMaterial.SetFloat(mAmplitudeId, mAmplitude);

            mDistortionMaterial.SetFloat(mScreenRateId, (float)Screen.width / (float)Screen.height);

            mInitAll = true;
        }
        // The radius is sent before it is stepped. With start 0, step 0.25 and max 0.5, the shader
        // sees 0 and then 0.25. On the third frame the check fires: the radius is reset to 0 and
        // sent, then left at 0.25 for a later re-enable.
        if (mCurRadius >= mMaxRadius)
        {
            enabled = false;

            mCurRadius = mOrgRadius;

            // The callback is disposed and cleared after its call, so it fires at most once per
            // Init.
            if (null != mEndCallBack)
            {
                mEndCallBack.Call();
                (mEndCallBack as LuaInterface.LuaFunction).Dispose();
                mEndCallBack = null;
            }
        }
        mDistortionMaterial.SetFloat(mRadiusId, mCurRadius);
        mCurRadius += mDeltaRadius;
    }

    private void OnDisable()
    {
        mScreenMesh = null;
    }
}
