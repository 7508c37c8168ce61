/*
 * Attaches, configures, switches on and switches off full-screen effect components on the main
 * camera's GameObject, and lazily builds two grid meshes that span -1 to 1. Nearly every effect
 * method follows the same pattern. It checks that a main camera exists, fetches that effect's
 * component, adds one if opening and none is present, passes the arguments, and then sets enabled.
 * Several delayed effects are left disabled after setup and stored in static fields; the static
 * Update counts their delay fields down by Time.deltaTime and enables each one when its delay runs
 * out, so Update has to be ticked every frame for them to appear. ImageEffects holds static
 * helpers that set material properties and blit a source texture into a destination through the
 * material.
 */
using UnityEngine;
using LuaInterface;


/// <summary>
/// Image effect manager.
/// 1.dsitorion/coffee screen 扭曲/妄想
/// 2.Blur of next layer 模糊下一层
/// 3.Water wave 水波
/// 4.Red screen/表示被杀 屏幕红色/表示被杀
/// </summary>
public class ImageEffectManager
{
    /// <summary>透明贴图遮罩屏幕扭曲</summary>
    private static MaskScreenDistortionEffect m_MaskScreenDistortionEffect;

    /// <summary>
    /// Gets and sets the polygon mesh.
    /// </summary>
    /// <value>The polygon mesh.</value>
    [DoNotToLua()]
    public static Mesh PolygonMesh
    {
        // Builds the mesh on first access, or again after the setter has cleared it: a 30 by 25
        // vertex grid, which gives 29 × 24 = 696 quads, 1392 triangles and 4176 indices.
        get
        {
            if (m_PolygonMesh == null)
            {
                m_PolygonMesh = CreateMesh(30, 25);
                m_PolygonMesh.name = "PolygonMesh";
            }

            return m_PolygonMesh;
        }
        // Only null is accepted. Assigning null destroys the cached mesh so that the next get
        // rebuilds it. Any other value is rejected with an error log, and the cache is left as it
        // was.
        set
        {
            if(value == null)
            {
                GameObject.Destroy(m_PolygonMesh);
                m_PolygonMesh = null;
            }
            else
            {
                QLog.LogError("Do not set ImageEffectManager m_PolygonMesh any other null value");
            }
        }
    }
    private static Mesh m_PolygonMesh = null;

    /// <summary>
    /// Gets and sets the Square mesh.
    /// </summary>
    /// <value>The square mesh.</value>
    /// 
    [DoNotToLua()]
    public static Mesh SquareMesh
    {
        // A 2 by 2 grid is a single quad made of two triangles, with corners at (-1,-1), (1,-1),
        // (-1,1) and (1,1).
        get
        {
            if (m_SquareMesh == null)
            {
                m_SquareMesh = CreateMesh(2, 2);
                m_SquareMesh.name = "SquareMesh";
            }

            return m_SquareMesh;
        }
        // Same rule as PolygonMesh: null destroys the mesh and forces a rebuild on the next get,
        // and any other value only logs an error.
        set
        {
            if(value == null)
            {
                GameObject.Destroy(m_SquareMesh);
                m_SquareMesh = null;
            }
            else
            {
                QLog.LogError("Do not set ImageEffectManager m_SquareMesh any other null value");
            }
        }
    }
    private static Mesh m_SquareMesh = null;

    /// <summary>
    /// Creates the mesh.make mesh 
    /// </summary>
    /// <returns>The mesh.</returns>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    private static Mesh CreateMesh(int width, int height)
    {
        // Both width and height must be at least 2. With 1, the divisions by (width - 1) or
        // (height - 1) divide by zero, and the vertex positions stop being finite.
        Mesh mesh = new Mesh();

        Vector3[] vertices = new Vector3[width * height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Vertices are stored row by row, with x varying fastest, at index x + width * y.
                // Dividing x by (width - 1) gives 0 to 1; subtracting 0.5 and then doubling maps
                // that to -1 to 1. For width 30, x = 0 gives -1, x = 29 gives 1, and x = 15 gives
                // about 0.034.
                vertices[x + width * y] = new Vector3(((float)x / (float)(width - 1)) - 0.5f, ((float)y / (float)(height - 1)) - 0.5f);
                vertices[x + width * y] *= 2;
            }
        }

        // Each of the (width - 1) × (height - 1) cells needs two triangles of three indices. A 2
        // by 2 grid therefore needs 6 indices.
        int[] triangles = new int[(width - 1) * (height - 1) * 2 * 3];
        for (int x = 0; x < width - 1; x++)
        {
            for (int y = 0; y < height - 1; y++)
            {
                // Each cell owns six slots, starting at x * 6 + (width - 1) * 6 * y. The first
                // triangle is bottom-left, top-left, top-right. The second reuses bottom-left and
                // top-right and ends on bottom-left + 1, which is the bottom-right vertex. For the
                // 2 by 2 grid this yields triangles 0,2,3 and 0,3,1.
                triangles[(x * 6) + (width - 1) * 6 * y + 0] = x + width * y;
                triangles[(x * 6) + (width - 1) * 6 * y + 1] = x + width * (y + 1);
                triangles[(x * 6) + (width - 1) * 6 * y + 2] = x + 1 + width * (y + 1);

                triangles[(x * 6) + (width - 1) * 6 * y + 3] = triangles[(x * 6) + (width - 1) * 6 * y + 0];
                triangles[(x * 6) + (width - 1) * 6 * y + 4] = triangles[(x * 6) + (width - 1) * 6 * y + 2];
                triangles[(x * 6) + (width - 1) * 6 * y + 5] = triangles[(x * 6) + (width - 1) * 6 * y + 0] + 1;
            }
        }
        // The vertices are assigned before the triangles because Unity checks triangle indices
        // against the mesh's current vertex count.
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        return mesh;
    }
    /// <summary>
    /// Every main-camera effect method checks this first, so those calls do nothing when the scene
    /// has no camera tagged as main.
    /// </summary>
    public static bool IsCameraMainValid()
    {
        if (Camera.main != null && Camera.main.gameObject != null) return true;
        return false;
    }
    /// <summary>
    ///  clear effect.
    /// </summary>
    public static void clearEffect()
    {
        // Removes every ImageEffectBase-derived component on the main camera. Destroy takes effect
        // at the end of the frame. After that, Unity's overloaded null check makes the static
        // references held below compare equal to null for whichever of those components were
        // destroyed.
        if (IsCameraMainValid())
        {
            ImageEffectBase[] effects = Camera.main.gameObject.GetComponents<ImageEffectBase>();
            foreach (ImageEffectBase effect in effects)
            {
                Object.Destroy(effect);
            }
        }
    }

    /// <summary>
    /// Waters the wave effect.
    /// </summary>
    public static void waterWaveEffect()
    {
        if (IsCameraMainValid())
        {
            // The three twirls are added only when none exists yet. Later calls reuse the
            // components already attached and simply rewrite their settings, so repeated calls do
            // not stack more components.
            if (Camera.main.gameObject.GetComponent(typeof(TwirlEffect)) == null)
            {
                Camera.main.gameObject.AddComponent(typeof(TwirlEffect));
                Camera.main.gameObject.AddComponent(typeof(TwirlEffect));
                Camera.main.gameObject.AddComponent(typeof(TwirlEffect));
            }
            // The components are addressed by their order in GetComponents. All three share
            // radius.y 0.8 and are placed at center.x 0.25, 0.5 and 0.75 across the screen width.
            // The third twirl uses a stronger factor, 0.7 instead of 0.5.
            TwirlEffect ef = (TwirlEffect)Camera.main.gameObject.GetComponents(typeof(TwirlEffect))[0];
            ef.radius.y = 0.8f;
            ef.factor = 0.5f;
            ef.center.x = 0.25f;
            TwirlEffect ef2 = (TwirlEffect)Camera.main.gameObject.GetComponents(typeof(TwirlEffect))[1];
            ef2.radius.y = 0.8f;
            ef2.factor = 0.5f;
            ef2.center.x = 0.5f;
            TwirlEffect ef3 = (TwirlEffect)Camera.main.gameObject.GetComponents(typeof(TwirlEffect))[2];
            ef3.radius.y = 0.8f;
            ef3.factor = 0.7f;
            ef3.center.x = 0.75f;
        }
    }

    /// <summary>
    /// Reds the screen effect.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    public static void RedScreenEffect(bool open)
    {
        // Opening adds the component if it is missing and then enables it. Closing only disables
        // it, so the component stays attached and is reused on the next open. GrayScreenEffect and
        // BlurScreenEffect work the same way.
        if (IsCameraMainValid())
        {
            RedScreenEffect red_screen_effect = (RedScreenEffect)Camera.main.gameObject.GetComponent(typeof(RedScreenEffect));
            if (open)
            {
                if (red_screen_effect == null)
                {
                    red_screen_effect = Camera.main.gameObject.AddComponent(typeof(RedScreenEffect)) as RedScreenEffect;
                }
                red_screen_effect.enabled = true;
            }
            else
            {
                if (red_screen_effect != null)
                {
                    red_screen_effect.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Grays the screen effect.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    public static void GrayScreenEffect(bool open)
    {
        if (IsCameraMainValid())
        {
            GrayScreenEffect gray_screen_effect = (GrayScreenEffect)Camera.main.gameObject.GetComponent(typeof(GrayScreenEffect));
            if (open)
            {
                if (gray_screen_effect == null)
                {
                    gray_screen_effect = Camera.main.gameObject.AddComponent(typeof(GrayScreenEffect)) as GrayScreenEffect;
                }
                gray_screen_effect.enabled = true;
            }
            else
            {
                if (gray_screen_effect != null)
                {
                    gray_screen_effect.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Fades in the gray screen effect.
    /// </summary>
    /// <param name="deltaTime">Delta time.</param>
    /// <param name="intensity">Intensity.</param>
    public static void FadeInGrayScreenEffect(float deltaTime, float intensity)
    {
        // This guarantees a GrayScreenEffect exists and then hands the frame time and target
        // intensity to FadeGrayScreen. It does not change the component's enabled flag.
        if (IsCameraMainValid())
        {
            GrayScreenEffect gray_scren_effect = (GrayScreenEffect)Camera.main.gameObject.GetComponent(typeof(GrayScreenEffect));
            if (gray_scren_effect == null)
            {
                gray_scren_effect = Camera.main.gameObject.AddComponent(typeof(GrayScreenEffect)) as GrayScreenEffect;
            }
            gray_scren_effect.FadeGrayScreen(deltaTime, intensity);
        }
    }

    /// <summary>
    /// Screens the blur effect.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    public static void BlurScreenEffect(bool open)
    {
        if (IsCameraMainValid())
        {
            BlurScreenEffect blur_screen_effect = (BlurScreenEffect)Camera.main.gameObject.GetComponent(typeof(BlurScreenEffect));
            if (open)
            {
                if (blur_screen_effect == null)
                {
                    blur_screen_effect = Camera.main.gameObject.AddComponent(typeof(BlurScreenEffect)) as BlurScreenEffect;
                }
                blur_screen_effect.enabled = true;
            }
            else
            {
                if (blur_screen_effect != null)
                {
                    blur_screen_effect.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// With the defaults, the spread, sample count and iterations are all 1. The arguments are
    /// applied before the component is enabled, so its first enabled frame already uses them.
    /// </summary>
    public static void RapidBlurEffect(bool open, float spread_size = 1f, int sample_num = 1,int iterations = 1)
    {
        if (IsCameraMainValid())
        {
            RapidBlurEffect rapid_blur_screen_effect = (RapidBlurEffect)Camera.main.gameObject.GetComponent(typeof(RapidBlurEffect));
            if (open)
            {
                if (rapid_blur_screen_effect == null)
                {
                    rapid_blur_screen_effect = Camera.main.gameObject.AddComponent(typeof(RapidBlurEffect)) as RapidBlurEffect;
                }
                rapid_blur_screen_effect.setArgs(spread_size, sample_num, iterations);
                rapid_blur_screen_effect.enabled = true;
            }
            else
            {
                if (rapid_blur_screen_effect != null)
                {
                    rapid_blur_screen_effect.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Holds the component most recently fetched from the main camera, so that Update can count
    /// down its mDelayTime.
    /// </summary>
    private static MotionBlurScreenEffect m_MotionBlurScreenEffect;

    /// <summary>
    /// Motions the blur screen effect.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    /// <param name="downSampleCount">Down sample count.</param>
    /// <param name="SampleDist">Sample dist.</param>
    /// <param name="SampleStrength">Sample strength.</param>
    /// <param name="lastTime">Last time.</param>
    public static MotionBlurScreenEffect MotionBlurScreenEffect(bool open, int downSampleCount, float SampleDist, float SampleStrength, float lastTime,float delayTime,LuaFunction callBack)
    {
        if (IsCameraMainValid())
        {
            m_MotionBlurScreenEffect = (MotionBlurScreenEffect)GetMainCameraGameObject().GetComponent(typeof(MotionBlurScreenEffect));
            if (open)
            {
                if (m_MotionBlurScreenEffect == null)
                {
                    m_MotionBlurScreenEffect = GetMainCameraGameObject().AddComponent(typeof(MotionBlurScreenEffect)) as MotionBlurScreenEffect;
                }
                // The component is disabled before init, and nothing in this method turns it back
                // on. It is enabled only when Update sees its mDelayTime go from above 0.0001 to
                // below it.
                m_MotionBlurScreenEffect.enabled = false;
                m_MotionBlurScreenEffect.init(downSampleCount, SampleDist, SampleStrength, lastTime,delayTime,callBack);
            }
            else
            {
                if (m_MotionBlurScreenEffect != null)
                {
                    m_MotionBlurScreenEffect.enabled = false;
                }
            }
            // Returns the component to the caller. This is null when closing with none attached,
            // and also null when there is no main camera.
            return m_MotionBlurScreenEffect;
        }
        return null;
    }
    private static MotionBlurScreenEffectSec m_MotionBlurScreenEffectSec;
    /// <summary>
    /// Follows the same setup as MotionBlurScreenEffect, but also passes the start and end change
    /// times, and returns nothing. Update enables it after its delay in the same way.
    /// </summary>
    public static void MotionBlurScreenEffectSec(bool open, int downSampleCount, float SampleDist, float SampleStrength, float sChangeTime, float eChangeTime, float lastTime, float delayTime, LuaFunction callBack)
    {
        if (IsCameraMainValid())
        {
            m_MotionBlurScreenEffectSec = (MotionBlurScreenEffectSec)GetMainCameraGameObject().GetComponent(typeof(MotionBlurScreenEffectSec));
            if (open)
            {
                if (m_MotionBlurScreenEffectSec == null)
                {
                    m_MotionBlurScreenEffectSec = GetMainCameraGameObject().AddComponent(typeof(MotionBlurScreenEffectSec)) as MotionBlurScreenEffectSec;
                }
                m_MotionBlurScreenEffectSec.enabled = false;
                m_MotionBlurScreenEffectSec.init(downSampleCount, SampleDist, SampleStrength, sChangeTime,eChangeTime, lastTime, delayTime, callBack);
            }
            else
            {
                if (m_MotionBlurScreenEffectSec != null)
                {
                    m_MotionBlurScreenEffectSec.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Rains the light effect.
    /// </summary>
    /// <param name="m_LightEffectTime">M light effect time.</param>
    /// <param name="m_LightScreenIntensity">M light screen intensity. 0 - white </param>
    /// <param name="lightSpriteFrame"> Light sprite frame.</param>
    [DoNotToLua()]
    public static void RainLightEffect(float m_LightEffectTime, float m_LightScreenIntensity, int lightSpriteFrame)
    {
        // Adds the component on demand and hands the duration, intensity and frame index to
        // LightScreen. This method does not check for a valid main camera and does not set
        // enabled.
        RainLightScreenEffect rainLight = (RainLightScreenEffect)Camera.main.gameObject.GetComponent(typeof(RainLightScreenEffect));
        if (rainLight == null)
        {
            rainLight = Camera.main.gameObject.AddComponent(typeof(RainLightScreenEffect)) as RainLightScreenEffect;
        }
        rainLight.LightScreen(m_LightEffectTime, m_LightScreenIntensity,lightSpriteFrame);
    }
    private static Camera m_mainCamera = null;
    /// <summary>
    /// Caches Camera.main. The cache is refreshed when the cached camera has been destroyed, which
    /// Unity reports as null, or when a different camera has become main. Camera.main is still read
    /// on every call for that comparison.
    /// </summary>
    public static Camera GetMainCamera()
    {
        if(m_mainCamera == null || m_mainCamera != Camera.main)
        {
            m_mainCamera = Camera.main;
        }

        return m_mainCamera;
    }
    /// <summary>
    /// Returns null when there is no main camera. Callers in this class reach it only after
    /// IsCameraMainValid has passed.
    /// </summary>
    public static GameObject GetMainCameraGameObject()
    {
        Camera c = GetMainCamera();
        if (c != null)
        {
            return c.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Masks the screen distortion effect.
    /// </summary>
    /// <param name="open">If set to <c>true</c> open.</param>
    /// <param name="distortTimeFactor">Distort time factor.</param>
    /// <param name="distortStrength">Distort strength.</param>
    public static void MaskScreenDistortionEffect(bool open, float distortTimeFactor, float distortStrength, float delayTime, float duration, bool useAlphaMask, string noiseTexture, float maskDownSample, float mainDownSample)
    {
        if (IsCameraMainValid())
        {
            // On open, all settings go through SetArg, including the noise texture name and the
            // separate mask and main downsample factors. This method never sets enabled to true;
            // only closing touches the flag.
            m_MaskScreenDistortionEffect = (MaskScreenDistortionEffect)GetMainCameraGameObject().GetComponent(typeof(MaskScreenDistortionEffect));
            if (open)
            {
                if (m_MaskScreenDistortionEffect == null)
                {
                    m_MaskScreenDistortionEffect = GetMainCameraGameObject().AddComponent(typeof(MaskScreenDistortionEffect)) as MaskScreenDistortionEffect;
                }
                m_MaskScreenDistortionEffect.SetArg(distortTimeFactor,distortStrength,delayTime,duration,useAlphaMask,noiseTexture,maskDownSample,mainDownSample);
            }
            else
            {
                if (m_MaskScreenDistortionEffect != null)
                {
                    m_MaskScreenDistortionEffect.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Kept so that Update can count down m_DelayTime. This effect uses a 0.01 threshold, where the
    /// other delayed effects use 0.0001.
    /// </summary>
    private static ScreenDistortionEffect m_ScreenDistortionEffect;

    public static void ScreenDistortionEffect(bool open, Vector2 center, float deltaValue, float maxValue, float waveSize, float delayTime, LuaFunction endCallBack)
    {
        if (IsCameraMainValid())
        {
            m_ScreenDistortionEffect = (ScreenDistortionEffect)GetMainCameraGameObject().GetComponent(typeof(ScreenDistortionEffect));
            if (open)
            {
                if (m_ScreenDistortionEffect == null)
                {
                    m_ScreenDistortionEffect = GetMainCameraGameObject().AddComponent(typeof(ScreenDistortionEffect)) as ScreenDistortionEffect;
                }
                // Disabled before Init, like the motion blur, so Update is what enables it once
                // m_DelayTime falls below 0.01.
                m_ScreenDistortionEffect.enabled = false;
                m_ScreenDistortionEffect.Init(center,deltaValue,maxValue, waveSize,delayTime, endCallBack);
            }
            else
            {
                if (m_ScreenDistortionEffect != null)
                {
                    m_ScreenDistortionEffect.enabled = false;
                }
            }
        }
    }

    private static ScreenDistortionEffect2 m_ScreenDistortionEffect2;
    /// <summary>
    /// A shorthand overload that fills in curValue 0.1 and sampleCnt 2.
    /// </summary>
    public static void ScreenDistortionEffect2(bool open, Vector2 center, float deltaValue, float maxValue, float waveSize, float delayTime, LuaFunction endCallBack)
    {
        ScreenDistortionEffect2(open, center, 0.1f, deltaValue, maxValue, waveSize, delayTime, 2f, endCallBack);
    }

    /// <summary>
    /// Unlike ScreenDistortionEffect, this does not disable the component before Init. Update can
    /// still enable it once mDelayTime drops below 0.0001.
    /// </summary>
    public static void ScreenDistortionEffect2(bool open, Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float sampleCnt, LuaFunction endCallBack)
    {
        if (IsCameraMainValid())
        {
            m_ScreenDistortionEffect2 = (ScreenDistortionEffect2)GetMainCameraGameObject().GetComponent(typeof(ScreenDistortionEffect2));
            if (open)
            {
                if (m_ScreenDistortionEffect2 == null)
                {
                    m_ScreenDistortionEffect2 = GetMainCameraGameObject().AddComponent(typeof(ScreenDistortionEffect2)) as ScreenDistortionEffect2;
                }
                m_ScreenDistortionEffect2.Init(center, curValue, deltaValue, maxValue, waveSize, delayTime, sampleCnt, endCallBack);
            }
            else
            {
                if (m_ScreenDistortionEffect2 != null)
                {
                    m_ScreenDistortionEffect2.enabled = false;
                }
            }
        }
    }

    private static ScreenWaterWaveEffect m_ScreenWaterWaveEffect;

    /// <summary>
    /// There is no open flag here. Each call adds the component if needed, reinitialises it and
    /// enables it straight away; CloseScreenWaterWaveEffect is the only way to switch it off.
    /// </summary>
    public static void ScreenWaterWaveEffect(float distanceFactor, float timeFactor, float totalFactor, float waveWidth, float waveSpeed, LuaFunction endCallBack)
    {
        if (IsCameraMainValid())
        {
            m_ScreenWaterWaveEffect = (ScreenWaterWaveEffect)GetMainCameraGameObject().GetComponent(typeof(ScreenWaterWaveEffect));
            if (m_ScreenWaterWaveEffect == null)
            {
                m_ScreenWaterWaveEffect = GetMainCameraGameObject().AddComponent(typeof(ScreenWaterWaveEffect)) as ScreenWaterWaveEffect;
            }
            m_ScreenWaterWaveEffect.Init(distanceFactor, timeFactor, totalFactor, waveWidth, waveSpeed, endCallBack);
            m_ScreenWaterWaveEffect.enabled = true;
        }
    }

    /// <summary>
    /// Refetches the component rather than relying on the cached field, so it still finds a
    /// component added by another path.
    /// </summary>
    public static void CloseScreenWaterWaveEffect()
    {
        if (IsCameraMainValid())
        {
            m_ScreenWaterWaveEffect = (ScreenWaterWaveEffect)GetMainCameraGameObject().GetComponent(typeof(ScreenWaterWaveEffect));
            if (m_ScreenWaterWaveEffect != null)
            {
                m_ScreenWaterWaveEffect.enabled = false;
            }
        }
    }

    private static ScreenDistortionEffect3 m_ScreenDistortionEffect3;
    /// <summary>
    /// 有圈圈的波纹
    /// </summary>
    public static void ScreenDistortionEffect3(bool open, Vector2 center, float deltaValue, float maxValue, float waveSize, float delayTime, float radiusSize, float beginDist, LuaFunction endCallBack)
    {
        // A shorthand overload that fills in curValue 0.1 and sampleCnt 2, and passes the ring
        // radius size and starting distance through.
        ScreenDistortionEffect3(open, center, 0.1f, deltaValue, maxValue, waveSize, delayTime, radiusSize, beginDist, 2f, endCallBack);
    }
	
    public static void ScreenDistortionEffect3(bool open, Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float radiusSize, float beginDist, float sampleCnt, LuaFunction endCallBack)
    {
        if (IsCameraMainValid())
        {
            m_ScreenDistortionEffect3 = (ScreenDistortionEffect3)GetMainCameraGameObject().GetComponent(typeof(ScreenDistortionEffect3));
            if (open)
            {
                if (m_ScreenDistortionEffect3 == null)
                {
                    m_ScreenDistortionEffect3 = GetMainCameraGameObject().AddComponent(typeof(ScreenDistortionEffect3)) as ScreenDistortionEffect3;
                }
                // Init receives both the ring settings and the delay. Update enables the component
                // once mDelayTime drops below 0.0001.
                m_ScreenDistortionEffect3.Init(center, curValue, deltaValue, maxValue, waveSize, delayTime, radiusSize, beginDist, sampleCnt, endCallBack);
            }
            else
            {
                if (m_ScreenDistortionEffect3 != null)
                {
                    m_ScreenDistortionEffect3.enabled = false;
                }
            }
        }
    }

    private static ScreenWaveEffect m_ScreenWaveEffect;
    /// <summary>
    /// Enabled immediately after Init. This effect has no delay and is not handled in Update.
    /// </summary>
    public static void ScreenWaveEffect(bool open, float sampleCnt, Vector2 center, float distanceFactor, float timeFactor, float totalFactor, float waveWidth)
    {
        if (IsCameraMainValid())
        {
            m_ScreenWaveEffect = (ScreenWaveEffect)GetMainCameraGameObject().GetComponent(typeof(ScreenWaveEffect));
            if (open)
            {
                if (m_ScreenWaveEffect == null)
                {
                    m_ScreenWaveEffect = GetMainCameraGameObject().AddComponent(typeof(ScreenWaveEffect)) as ScreenWaveEffect;
                }
                m_ScreenWaveEffect.Init(sampleCnt, center, distanceFactor, timeFactor, totalFactor, waveWidth);
                m_ScreenWaveEffect.enabled = true;
            }
            else
            {
                if (m_ScreenWaveEffect != null)
                {
                    m_ScreenWaveEffect.enabled = false;
                }
            }
        }
    }

    private static ScreenDistortionEffect4 m_ScreenDistortionEffect4;
    /// <summary>
    /// Adds an amplitude argument and has no shorthand overload, so callers must supply curValue
    /// themselves.
    /// </summary>
    public static void ScreenDistortionEffect4(bool open, Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float radiusSize, float beginDist,float amplitude, LuaFunction endCallBack)
    {
        if (IsCameraMainValid())
        {
            m_ScreenDistortionEffect4 = (ScreenDistortionEffect4)GetMainCameraGameObject().GetComponent(typeof(ScreenDistortionEffect4));
            if (open)
            {
                if (m_ScreenDistortionEffect4 == null)
                {
                    m_ScreenDistortionEffect4 = GetMainCameraGameObject().AddComponent(typeof(ScreenDistortionEffect4)) as ScreenDistortionEffect4;
                }
                m_ScreenDistortionEffect4.Init(center, curValue, deltaValue, maxValue, waveSize, delayTime, radiusSize, beginDist, amplitude, endCallBack);
            }
            else
            {
                if (m_ScreenDistortionEffect4 != null)
                {
                    m_ScreenDistortionEffect4.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Updates the ImageEffectManager 
    /// </summary>
    public static void Update()
    {
        // Runs once per frame. Each cached delayed effect whose delay is above its threshold is
        // decremented by Time.deltaTime and enabled on the frame it crosses below. For example, a
        // delay of 0.5 with 0.016 s frames becomes -0.012 on the 32nd call, and the effect is
        // enabled then. Once a delay sits below its threshold, its block is skipped. The effect is
        // therefore enabled only once, and a later disable is not undone here.
        if (m_ScreenDistortionEffect != null && m_ScreenDistortionEffect.m_DelayTime > 0.01f)
        {
            m_ScreenDistortionEffect.m_DelayTime -= Time.deltaTime;
            if (m_ScreenDistortionEffect.m_DelayTime < 0.01f)
            {
                m_ScreenDistortionEffect.enabled = true;
            }
        }
        // This threshold and all the ones after it are 0.0001, unlike the 0.01 used for
        // ScreenDistortionEffect above.
        if (m_MotionBlurScreenEffect != null && m_MotionBlurScreenEffect.mDelayTime > 0.0001f)
        {
            m_MotionBlurScreenEffect.mDelayTime -= Time.deltaTime;
            if (m_MotionBlurScreenEffect.mDelayTime < 0.0001f)
            {
                m_MotionBlurScreenEffect. enabled = true;
            }
        }
        if (m_MotionBlurScreenEffectSec != null && m_MotionBlurScreenEffectSec.mDelayTime > 0.0001f)
        {
            m_MotionBlurScreenEffectSec.mDelayTime -= Time.deltaTime;
            if (m_MotionBlurScreenEffectSec.mDelayTime < 0.0001f)
            {
                m_MotionBlurScreenEffectSec.enabled = true;
            }
        }
        if (m_ScreenDistortionEffect2 != null && m_ScreenDistortionEffect2.mDelayTime > 0.0001f)
        {
            m_ScreenDistortionEffect2.mDelayTime -= Time.deltaTime;
            if (m_ScreenDistortionEffect2.mDelayTime < 0.0001f)
            {
                m_ScreenDistortionEffect2.enabled = true;
            }
        }
        if (m_ScreenDistortionEffect3 != null && m_ScreenDistortionEffect3.mDelayTime > 0.0001f)
        {
            m_ScreenDistortionEffect3.mDelayTime -= Time.deltaTime;
            if (m_ScreenDistortionEffect3.mDelayTime < 0.0001f)
            {
                m_ScreenDistortionEffect3.enabled = true;
            }
        }
        if (m_ScreenDistortionEffect4 != null && m_ScreenDistortionEffect4.mDelayTime > 0.0001f)
        {
            m_ScreenDistortionEffect4.mDelayTime -= Time.deltaTime;
            if (m_ScreenDistortionEffect4.mDelayTime < 0.0001f)
            {
                m_ScreenDistortionEffect4.enabled = true;
            }
        }
    }

    /// <summary>
    /// Works on any given GameObject, enabled immediately, with zero delay and no callback. The
    /// local variable shadows the static field, so Update never counts this component down. obj
    /// must be non-null.
    /// </summary>
    public static void OtherCameraMotionBlur(GameObject obj, int downSampleCount, float SampleDist, float SampleStrength, float lastTime)
    {
        MotionBlurScreenEffect m_MotionBlurScreenEffect = (MotionBlurScreenEffect)obj.GetComponent(typeof(MotionBlurScreenEffect));
        if (m_MotionBlurScreenEffect == null)
        {
            m_MotionBlurScreenEffect = obj.AddComponent(typeof(MotionBlurScreenEffect)) as MotionBlurScreenEffect;
        }
        m_MotionBlurScreenEffect.enabled = true;
        m_MotionBlurScreenEffect.init(downSampleCount, SampleDist, SampleStrength , lastTime,0f,null);
    }

    private static ScreenFadeOut m_ScreenFadeOut;
    public static void ScreenCameraFadeOut(bool open,float FadeOutSpeed)
    {
        if (IsCameraMainValid())
        {
            // Opening reinitialises the fade speed and enables the component. Closing disables it
            // only if it exists.
            m_ScreenFadeOut = (ScreenFadeOut)GetMainCameraGameObject().GetComponent(typeof(ScreenFadeOut));
            if (open)
            {
                if (m_ScreenFadeOut == null)
                {
                    m_ScreenFadeOut = GetMainCameraGameObject().AddComponent(typeof(ScreenFadeOut)) as ScreenFadeOut;
                }
                m_ScreenFadeOut.Init(FadeOutSpeed);
                m_ScreenFadeOut.enabled = true;
            }
            else
            {
                if (m_ScreenFadeOut != null)
                {
                    m_ScreenFadeOut.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// This overload targets the given object and adds the component even when closing, then
    /// disables it.
    /// </summary>
    public static void ScreenCameraFadeOut(GameObject obj,bool open, float FadeOutSpeed)
    {
        ScreenFadeOut m_ScreenFadeOut = (ScreenFadeOut)obj.GetComponent(typeof(ScreenFadeOut));
        if (m_ScreenFadeOut == null)
        {
            m_ScreenFadeOut = obj.AddComponent(typeof(ScreenFadeOut)) as ScreenFadeOut;
        }
        if (open)
        {
            m_ScreenFadeOut.Init(FadeOutSpeed);
            m_ScreenFadeOut.enabled = true;
        }
        else
        {
            m_ScreenFadeOut.enabled = false;
        }
    }
}


/// <summary>
/// Each helper pushes its parameters into the material and then blits the source into the
/// destination through that material.
/// </summary>
public class ImageEffects
{
        public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		// A negative texelSize.y means the source is stored upside down. Mirroring center.y and
		// negating the angle keeps the twirl's position and direction the same on screen; for
		// example, center.y 0.3 becomes 0.7.
		if (source.texelSize.y < 0.0f) {
			center.y = 1.0f - center.y;
			angle = -angle;
		}
		// Builds a rotation about Z by angle degrees. The same angle is also sent in radians, so
		// 90 degrees becomes about 1.5708.
		var matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (0, 0, angle), Vector3.one);
		material.SetMatrix ("_RotationMatrix", matrix);
		// Packs the center and radius into one vector: center in xy, radius in zw.
		material.SetVector ("_CenterRadius", new Vector4 (center.x, center.y, radius.x, radius.y));
		material.SetFloat ("_Angle", angle * Mathf.Deg2Rad);
		Graphics.Blit (source, destination, material);
	}

    public static void RenderRedScreen(Material material, RenderTexture source, RenderTexture destination, float speed)
    {
        // Looks up the red overlay texture on every render, passing a second path as the fallback
        // argument. It then sets the texture and the speed before blitting.
        Texture2D redscreen = SyncResLoader.LoadTexture("textures/RedScreen.png",false, "textures/default.png");
        material.SetTexture("_RedScreen",redscreen);
        material.SetFloat("_Speed", speed);
        Graphics.Blit(source, destination, material);
    }

    /// <summary>
    /// Sets no properties and blits using whatever state the material already has.
    /// </summary>
    public static void RenderFlashScreen(Material material, RenderTexture source, RenderTexture dest)
    {
        Graphics.Blit(source, dest, material);
    }
}
