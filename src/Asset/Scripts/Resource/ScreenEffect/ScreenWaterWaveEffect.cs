/*
 * Plays a timed water-ripple post effect on the camera it is attached to and reports the end to
 * Lua. OnEnable stamps the start time, and the first Update after it pushes the wave-shape
 * parameters to the material. OnRenderImage sets the ripple distance from elapsed time on every
 * frame. Five seconds after enabling, Update disables the component, which stops the rendering,
 * and fires the end callback once.
 */
using UnityEngine;
using Protocol;
using LitJson;
using UI;
using LuaInterface;
public class ScreenWaterWaveEffect : MonoBehaviour
{
    public float distanceFactor = 60.0f;
    public float timeFactor = -30.0f;
    public float totalFactor = 1.0f;
    public float waveWidth = 0.3f;
    public float waveSpeed = 0.6f; //波动的速度;
    float waveStartTime;

    bool mInitAll = false;
    private Material mMaterial;
    static int curWAveDis;
    private LuaInterface.LuaFunction mEndCallBack = null;

    void Awake()
    {
        Shader sheader = Singleton<ShaderManager>.Instance.FindShader("T1/FX/ScreenWaterWaveEffect");

        if (sheader == null)
        {
            QLog.LogWarning("ScreenDistortionEffect T1/FX/ScreenWaterWaveEffect shader create failed");
            return;
        }

        mMaterial = new Material(sheader);
        // DontSave keeps the runtime material from being saved with the scene or unloaded as
        // unused.
        mMaterial.hideFlags = HideFlags.DontSave;

        curWAveDis = Shader.PropertyToID("_curWaveDis");
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (null != source)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("ScreenWaterWaveEffect OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (null != destination)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("ScreenWaterWaveEffect OnRenderImage destination width or height <= 0");
                return;
            }
        }

        // The distance grows linearly with time; with speed 0.6, two seconds after enable it is
        // 1.2.
        float curWaveDis = (Time.time - waveStartTime) * waveSpeed; //用来控制波纹扩散的距离；        
        mMaterial.SetFloat(curWAveDis, curWaveDis);
        Graphics.Blit(source, destination, mMaterial);
    }

    public void Update()
    {
        // Only the first Update after each enable pushes these values, so an Init made later
        // reaches the shader at the next enable; waveSpeed, by contrast, is read every frame and
        // applies at once.
        if (mInitAll == false)
        {
            mMaterial.SetFloat("_distanceFactor", distanceFactor);

            mMaterial.SetFloat("_timeFactor", timeFactor);

            mMaterial.SetFloat("_totalFactor", totalFactor);

            mMaterial.SetFloat("_waveWidth", waveWidth);

            mInitAll = true;
        }

        // The end time is fixed at five seconds from enable, independent of waveSpeed.
        if (Time.time - waveStartTime > 5)
        {
            enabled = false;

            if (null != mEndCallBack )
            {
                mEndCallBack.Call();
                (mEndCallBack as LuaInterface.LuaFunction).Dispose();
                // Clearing the callback keeps any further Update past the limit from calling it
                // again.
                mEndCallBack = null;
            }
        }
    }

    public void Init(float distanceFactor, float timeFactor, float totalFactor, float waveWidth, float waveSpeed, LuaInterface.LuaFunction endCallBack)
    {
        this.distanceFactor = distanceFactor;
        this.timeFactor = timeFactor;
        this.totalFactor = totalFactor;
        this.waveWidth = waveWidth;
        this.waveSpeed = waveSpeed;
        mEndCallBack = endCallBack;
    }

    void OnEnable()
    {
        mInitAll = false;
        waveStartTime = Time.time;
    }
}
