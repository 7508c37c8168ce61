/*
 * Runs an expanding distortion ring as a post effect on its camera and reports the end to Lua.
 * OnRenderImage blits each frame through the distortion material, which carries the ring state set
 * on it. Init stores the parameters, and the first Update after each enable pushes the fixed ones.
 * Every Update steps the radius and sends it; once the radius reaches the maximum, Update disables
 * the component and fires the end callback. On that reset, the radius and its step go back to the
 * values given to Init.
 */
using UnityEngine;
using Protocol;
using LitJson;
using UI;
using LuaInterface;
public class ScreenDistortionEffect3 : MonoBehaviour
{
    static int mRadiusId;
    static int mCenterXId;
    static int mCenterYId;
    static int mWaveSizeId;
    static int mRadiusSizeId;
    static int mBeginDistId;    
    public static int mPassNum = 0;
    RenderTexture mMainRT;
    public Material mDistortionMaterial;
    Mesh mScreenMesh;
    Vector2 mCenter = Vector2.zero;
    float mCurRadius = 0.0f;    
    float mDeltaRadius = 0.01f;
    public float mMaxRadius = 1.34f;  
    float mDownSampleCount = 2.0f;
    float mOrgRadius;
    /// <summary>
    /// Holds the step from Init so that it can be restored when the ring finishes.
    /// </summary>
    float mBeginDelataRadius;
    public float mWaveSize;
    private float mRadiusSize = 1.0f;
    private float mBeginDist = 1.5f;
    public float mDelayTime = 0.0f;
    public LuaFunction mEndCallBack = null;
    bool mBeginReduction = false;
    public bool mBlitWithMaterial = true;
    bool mInitAll = false;

    protected void Awake()
    {
        mRadiusId = Shader.PropertyToID("_Radius");
        mCenterXId = Shader.PropertyToID("_CenterX");
        mCenterYId = Shader.PropertyToID("_CenterY");
        mWaveSizeId = Shader.PropertyToID("_WaveSize");
        mRadiusSizeId = Shader.PropertyToID("_RadiusSize");
        mBeginDistId = Shader.PropertyToID("_BeginDist");

        Shader distortionShader = ShaderManager.Instance.FindShader("T1/FX/ScreenDistortionEffect3");

       // Awake returns without a material when the shader lookup fails.
       if (distortionShader == null)
       {
           QLog.LogWarning("ScreenDistortionEffect T1/FX/ScreenDistortionEffect3 shader create failed");
           return;
       }

       mDistortionMaterial = new Material(distortionShader);
    }

    protected void OnEnable()
    {
        mScreenMesh = ImageEffectManager.PolygonMesh;
        mInitAll = false;
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (null != source)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("ScreenDistortionEffect3 OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (null != destination)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("ScreenDistortionEffect3 OnRenderImage destination width or height <= 0");
                return;
            }
        }
         
        mDistortionMaterial.mainTexture = source; 
        Graphics.Blit(source, destination, mDistortionMaterial);
    }

    public void Init(Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float radiusSize, float beginDist, float sampleCnt, LuaInterface.LuaFunction endCallBack)
    {
        mCenter = center;
        mDeltaRadius = deltaValue;
        mMaxRadius = maxValue;
        mOrgRadius = curValue;
        mCurRadius = curValue;
        mBeginDelataRadius = deltaValue;
        // waveSize is turned into an angular frequency; for example, 0.5 gives 2π/0.5, about
        // 12.57.
        mWaveSize = (float)System.Math.PI * 2 / waveSize;
        mEndCallBack = endCallBack;
        mDelayTime = delayTime;
        mDownSampleCount = sampleCnt;
        mRadiusSize = radiusSize;
        mBeginDist = beginDist;        
    }
      
    public void Update()
    {
        // This block runs once per enable, since OnEnable clears the flag; Init values set after
        // it reach the shader only after the next enable.
        if(mInitAll == false)
        {
            mDistortionMaterial.SetFloat(mWaveSizeId, mWaveSize);

            mDistortionMaterial.SetFloat(mCenterXId, mCenter.x);

            mDistortionMaterial.SetFloat(mCenterYId, mCenter.y);

            mDistortionMaterial.SetFloat(mRadiusSizeId, mRadiusSize);

            mDistortionMaterial.SetFloat(mBeginDistId, mBeginDist);

            mInitAll = true;
        }
        // The radius is stepped before it is sent. With start 0, step 0.25 and max 0.5, the shader
        // sees 0.25 and then 0.5. On the third frame the radius resets to 0, then is stepped and
        // sent as 0.25, the last value before the component stops updating.
        if (mCurRadius >= mMaxRadius)
        {
            enabled = false;

            mCurRadius = mOrgRadius;
            mDeltaRadius = mBeginDelataRadius;

            // The callback is disposed and cleared after the call, so it runs at most once per
            // Init.
            if (null != mEndCallBack )
            {
                mEndCallBack.Call();
                (mEndCallBack as LuaInterface.LuaFunction).Dispose();
                mEndCallBack = null; 
            }
        }

        mCurRadius += mDeltaRadius;        
        mDistortionMaterial.SetFloat(mRadiusId, mCurRadius);
    }

    private void OnDisable()
    {
        mScreenMesh = null;
    }
}
