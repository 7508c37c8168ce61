/*
 * Renders the camera into its own screen-sized colour and depth textures, then runs a chain of
 * full-screen passes over the result before it reaches the screen. OnPreRender rebuilds those
 * textures when the screen size changes, binds them to the camera, places an optional orthographic
 * shadow camera and pushes per-frame shader data: bloom sizing, fog frustum rays and shadow
 * matrices. OnPostRender copies the colour texture into a pooled temporary and sends it through
 * fog, bloom, colour grading, depth of field, LUT, motion blur and water wave in that fixed order,
 * releasing each stage's input, then draws the result to the screen. The public Open and Change
 * methods only set flags and material values that these two callbacks read later. The final image
 * is held in mLastPostRT until the next OnPreRender releases it.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UI;
using UnityEngine;

public class PostRenderEffect : MonoBehaviour
{
    /// <summary>
    /// Static, so one instance is shared by every PostRenderEffect; OpenMotionBlurEffect creates it
    /// on first use, and OnDestroy on any instance sets it back to null.
    /// </summary>
    private static PostMotionBlurEffect mPostMotionBlurEffect;

    /// <summary>
    /// Read by Update and OnPostRender; Update clears it once the effect's DoUpdate returns false,
    /// which is how a timed blur ends itself.
    /// </summary>
    private static bool mMotionBlurOpen;

    private static PostWaterWaveEffect mPostWaterWaveEffect;

    private static bool mWaterWaveOpen;

    /// <summary>
    /// Static like the other effect objects, while its flag mPostDofOpen is per instance.
    /// </summary>
    private static PostDepthOfField mPostDepthOfField;

    public bool mDebug;

    public bool mBloomIsOpen;

    public bool mBloomDebug;

    public float mBloomIntensity = 1.2f;

    /// <summary>
    /// Upper bound for mRealIterations, and equal to the length of mBloomTextures, so a pyramid
    /// index can never run past the array.
    /// </summary>
    private int mBloomIterations = 16;

    public float mBloomThreshold = 1f;

    public float mBloomSoftThreshold;

    /// <summary>
    /// Converted with GammaToLinearSpace before being sent as _BloomEffectClamp.
    /// </summary>
    private float mBloomClamp = 65472f;

    /// <summary>
    /// ChangeBloomInfo caps this at 10; it is added to log2 of the bloom texture size to choose how
    /// many pyramid levels to build.
    /// </summary>
    public float mBloomDiffusion = 7f;

    /// <summary>
    /// Clamped to [-1, 1] by ChangeBloomInfo; a negative value keeps more horizontal resolution in
    /// the first bloom texture and a positive value keeps more vertical resolution.
    /// </summary>
    public float mBloomAnamorphicRatio;

    public Color mBloomAddColor;

    private bool mBloomFastMode;

    private Shader mBloomShader;

    private Material mBloomMaterial;

    /// <summary>
    /// Size of the first bloom level, recomputed every frame from mColorRT1; mTH is the matching
    /// height.
    /// </summary>
    private int mTW = 512;

    private int mTH = 512;

    /// <summary>
    /// Number of pyramid levels DoBloomRender actually builds, kept between 1 and mBloomIterations.
    /// </summary>
    private int mRealIterations = 1;

    /// <summary>
    /// Holds each downsampled level so the upsample pass can blend it back in; slots are set to
    /// null as they are consumed.
    /// </summary>
    private RenderTexture[] mBloomTextures = new RenderTexture[16];

    public bool mFogIsOpen;

    public Color mFogColor = Color.white;

    public float mFogGlobalDensity = 8f;

    /// <summary>
    /// Sent unchanged, while the two fall-off values are divided by 1000 before they reach the
    /// shader.
    /// </summary>
    public float mFogStartHeight = 220f;

    public float mFogHeightFallOff = 12f;

    public float mFogStartDistance = 40f;

    public float mFogDistanceFallOff = 1.2f;

    /// <summary>
    /// Drives the _LINEAR_ON keyword; mLinearHLastState drives _LINEARH_ON.
    /// </summary>
    public bool mLinearDLastState;

    public bool mLinearHLastState;

    private Shader mFogShader;

    private Material mFogMaterial;

    private Transform myCameraTransform;

    private Camera myCamera;

    /// <summary>
    /// Camera colour target with no depth buffer of its own; paired with mDepthRT1 through
    /// SetTargetBuffers and recreated whenever the screen size changes.
    /// </summary>
    private RenderTexture mColorRT1;

    private RenderTexture mDepthRT1;

    /// <summary>
    /// Screen size at the last target rebuild; TestFog sets the width to 0 so the next OnPreRender
    /// treats the screen as resized.
    /// </summary>
    private int mLastScreenWidth;

    private int mLastScreenHeight;

    /// <summary>
    /// Compared against stage numbers in DoBloomRender; a match blits that intermediate bloom level
    /// straight to the screen.
    /// </summary>
    private int mBloomTestType;

    private int mFogTestType;

    private Shader mNormalSceneShader;

    private Shader mFastSceneShader;

    private UnityEngine.Rendering.CommandBuffer mBlitOpaqueBufCMD;

    private GameObject mShadowObject;

    private Camera mShadowCamera;

    private Shader mFastShadowShader;

    private bool mFastShadowIsOpen;

    /// <summary>
    /// The shadow map side is mShadowMapSize / mShadowMapRatio, which is 512 with the defaults.
    /// </summary>
    private int mShadowMapSize = 512;

    private float mShadowMapRatio = 1f;

    private Matrix4x4 mShadowSpaceMatri;

    private Vector3 mLightOffset = new Vector3(0f, 0f, 0f);

    private Color mShadowColor = Color.white;

    private RenderTexture mShadowMap;

    private Transform mTargetTransform;

    /// <summary>
    /// Half the target model's height; the shadow camera aims at the target raised by this amount.
    /// </summary>
    private float mLookPointOffset;

    /// <summary>
    /// A value of 0 passed to OpenShadow is replaced by the model's largest bounds size plus 2.
    /// </summary>
    private float mShadowCamOrthoSize;

    /// <summary>
    /// Pooled temporary holding last frame's final image; it is released at the end of the next
    /// OnPreRender, so GetPostRenderTexture only returns a live texture until then.
    /// </summary>
    private RenderTexture mLastPostRT;

    private Shader mLutShader;

    private Material mLutMaterial;

    private Texture2D mLutLookupTexture;

    /// <summary>
    /// DoLutRender copies the source unchanged when this is 0 or below; otherwise it is sent as the
    /// w component of _Params.
    /// </summary>
    [Range(0f, 1f)]
    [Tooltip("Blending factor.")]
    public float mLutBlend = 1f;

    public bool mLutIsOpen;

    /// <summary>
    /// Keyed by dir + "/" + texture, so each lookup texture is loaded once per component.
    /// </summary>
    private Dictionary<string, Texture2D> mLutTextureCache = new Dictionary<string, Texture2D>();

    /// <summary>
    /// When set together with bloom, DoBloomRender finishes with pass 10, which reads the
    /// _ChannelMixer vectors, instead of pass 6.
    /// </summary>
    private bool mIsChannelMixer;

    [Range(-200f, 200f)]
    private float mixerRedOutGreenIn;

    [Range(-200f, 200f)]
    private float mixerRedOutBlueIn;

    [Range(-200f, 200f)]
    private float mixerRedOutRedIn = 100f;

    [Range(-200f, 200f)]
    private float mixerGreenOutRedIn;

    [Range(-200f, 200f)]
    private float mixerGreenOutBlueIn;

    [Range(-200f, 200f)]
    private float mixerGreenOutGreenIn = 100f;

    [Range(-200f, 200f)]
    private float mixerBlueOutRedIn;

    [Range(-200f, 200f)]
    private float mixerBlueOutGreenIn;

    [Range(-200f, 200f)]
    private float mixerBlueOutBlueIn = 100f;

    public bool mPostDofOpen;

    public bool mPostDofDebug;

    /// <summary>
    /// Set from the model passed to OpenPostDofEffect.
    /// </summary>
    public Transform mDofFocusOn;

    public float mDofDist;

    public float mDofRange = 0.5f;

    public float mDofBlurSpread = 0.6f;

    public int mDofBlurIteration = 3;

    public int mDofBlurSample = 2;

    public float mDofBlurDist = 0.02f;

    private Shader mColourScreenShader;

    private Material mColourScreenMaterial;

    public bool mColourScreenOpen;

    public bool mFXAAOpen;

    /// <summary>
    /// Pushed as the global _gShadowBias only when OpenShadow runs, so a change takes effect on the
    /// next OpenShadow call.
    /// </summary>
    [Range(0f, 0.1f)]
    public float ShadowBias = 0.003f;

    /// <summary>
    /// Property IDs cached in Awake so the per-frame global sets in OnPreRender avoid string
    /// lookups.
    /// </summary>
    private int shadowMapTextureId;

    private int worldToShadowVPMatrixId;

    private int worldToShadowVMatrixId;

    public bool mScreenWaveOpen;

    private Shader mScreenWaveShader;

    private Material mScreenWaveMaterial;

    /// <summary>
    /// Picks the first supported format, trying ARGBHalf, then RGB111110Float, then Default; it
    /// queries SystemInfo on every access.
    /// </summary>
    public static RenderTextureFormat defaultHDRRenderTextureFormat
	{
		get
		{
			if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf))
			{
				return RenderTextureFormat.ARGBHalf;
			}
			if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB111110Float))
			{
				return RenderTextureFormat.RGB111110Float;
			}
			return RenderTextureFormat.Default;
		}
	}

    /// <summary>
    /// Turns the component off when image effects or the Depth render texture format are
    /// unsupported, since OnPreRender needs a Depth texture; otherwise it only logs the chosen HDR
    /// format.
    /// </summary>
    private void CheckSupport()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			QLog.Log("SystemInfo.supportsImageEffects not Support");
			base.enabled = false;
			return;
		}
		if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
		{
			QLog.Log("Depth textures aren't supported on this device");
			base.enabled = false;
			return;
		}
		QLog.Log("PostRenderEffect->defaultHDRRenderTextureFormat: {0}", defaultHDRRenderTextureFormat);
	}

    private void Awake()
	{
		shadowMapTextureId = Shader.PropertyToID("_gShadowMapTexture");
		worldToShadowVPMatrixId = Shader.PropertyToID("_gWorldToShadowVPMatrix");
		worldToShadowVMatrixId = Shader.PropertyToID("_gWorldToShadowVMatrix");
	}

    /// <summary>
    /// Looks up all shaders again on every enable, then runs the support check, which may disable
    /// the component at once. The camera is taken from this GameObject only when none is cached
    /// yet.
    /// </summary>
    private void OnEnable()
	{
		mBloomShader = ShaderManager.GetInstance().FindShader("Hidden/Bloom", true);
		mNormalSceneShader = ShaderManager.GetInstance().FindShader("T1/SceneNew/T4M_4_Textures_Bump", true);
		mFastSceneShader = ShaderManager.GetInstance().FindShader("T1/SceneNew/T4M_4_Fast_Scene", true);
		mFogShader = ShaderManager.GetInstance().FindShader("Hidden/DepthBuffFog", true);
		mFastShadowShader = ShaderManager.GetInstance().FindShader("Hidden/ShadowModel", true);
		mLutShader = ShaderManager.GetInstance().FindShader("Hidden/Lutify_2D", true);
		mColourScreenShader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/Colour_ScreenEffect_Shader", true);
		mScreenWaveShader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/ScreenWave", true);
		CheckSupport();
		if (myCamera == null)
		{
			myCamera = GetComponent<Camera>();
			if (myCamera == null)
			{
				return;
			}
			return;
		}
	}

    /// <summary>
    /// Effects whose DoUpdate returns false switch themselves off here, so a timed effect stops
    /// before the next OnPostRender. With mDebug set, inspector values for bloom, fog, depth of
    /// field and FXAA are reapplied every frame so edits show up live.
    /// </summary>
    private void Update()
	{
		if (mMotionBlurOpen && !mPostMotionBlurEffect.DoUpdate())
		{
			mMotionBlurOpen = false;
		}
		if (mWaterWaveOpen && !mPostWaterWaveEffect.DoUpdate())
		{
			mWaterWaveOpen = false;
		}
		if (mPostDofOpen && !mPostDepthOfField.DoUpdate())
		{
			mPostDofOpen = false;
		}
		if (!mDebug)
		{
			return;
		}
		_ChangeBloomInfo();
		_ChangeFogInfo();
		if (mPostDepthOfField != null)
		{
			mPostDepthOfField.SetArgs(this, mDofBlurDist, mDofRange, mDofBlurSpread, mDofBlurIteration, mDofBlurSample);
			mPostDepthOfField.OpenDebug(mPostDofDebug);
		}
		if (mFogMaterial)
		{
			if (mFogIsOpen)
			{
				mFogMaterial.EnableKeyword("_FOG_ON");
			}
			else
			{
				mFogMaterial.DisableKeyword("_FOG_ON");
			}
			if (mFXAAOpen)
			{
				mFogMaterial.EnableKeyword("_FXAA_ON");
			}
			else
			{
				mFogMaterial.DisableKeyword("_FXAA_ON");
			}
		}
	}

    /// <summary>
    /// Destroys the materials this component created, releases its render textures and drops shader
    /// references. Because the effect fields and their flags are static, clearing them here also
    /// turns those effects off for any other instance.
    /// </summary>
    private void OnDestroy()
	{
		if (mBloomMaterial)
		{
			UnityEngine.Object.DestroyImmediate(mBloomMaterial);
			mBloomMaterial = null;
		}
		if (mFogMaterial)
		{
			UnityEngine.Object.DestroyImmediate(mFogMaterial);
			mFogMaterial = null;
		}
		if (mDepthRT1 != null)
		{
			mDepthRT1.Release();
			mDepthRT1 = null;
		}
		if (mColorRT1 != null)
		{
			mColorRT1.Release();
			mColorRT1 = null;
		}
		if (mShadowMap != null)
		{
			mShadowMap.Release();
			mShadowMap = null;
		}
		if (mLastPostRT != null)
		{
			mLastPostRT.Release();
			mLastPostRT = null;
		}
		if (mLutMaterial)
		{
			UnityEngine.Object.DestroyImmediate(mLutMaterial);
			mLutMaterial = null;
		}
		if (mColourScreenMaterial)
		{
			UnityEngine.Object.DestroyImmediate(mColourScreenMaterial);
			mColourScreenMaterial = null;
		}
		if (mScreenWaveMaterial)
		{
			UnityEngine.Object.DestroyImmediate(mScreenWaveMaterial);
			mScreenWaveMaterial = null;
		}
		mPostMotionBlurEffect = null;
		mMotionBlurOpen = false;
		mPostWaterWaveEffect = null;
		mWaterWaveOpen = false;
		mPostDepthOfField = null;
		myCameraTransform = null;
		myCamera = null;
		mFogShader = null;
		mBloomShader = null;
		mNormalSceneShader = null;
		mFastSceneShader = null;
		mLutShader = null;
		mColourScreenShader = null;
		mScreenWaveShader = null;
		mLutLookupTexture = null;
		mLutTextureCache.Clear();
		mLutTextureCache = null;
	}

    /// <summary>
    /// Opening only sets the flag; the _FOG_ON keyword is turned on by _ChangeFogInfo, so
    /// ChangeFogInfo should follow. Closing removes the keyword at once.
    /// </summary>
    public void OpenFog(bool isOpen)
	{
		mFogIsOpen = isOpen;
		if (!mFogIsOpen && (bool)mFogMaterial)
		{
			mFogMaterial.DisableKeyword("_FOG_ON");
		}
	}

    /// <summary>
    /// Stores the values and applies them immediately, but _ChangeFogInfo does nothing while fog is
    /// closed, so call OpenFog(true) first for the values to reach the material.
    /// </summary>
    public void ChangeFogInfo(float globalDensity, float startHeight, float heightFallOff, float startDistance, float distanceFallOff, Color fogColor, bool is_linear_h, bool is_linear_d)
	{
		mFogColor = fogColor;
		mFogGlobalDensity = globalDensity;
		mFogStartHeight = startHeight;
		mFogHeightFallOff = heightFallOff;
		mFogStartDistance = startDistance;
		mFogDistanceFallOff = distanceFallOff;
		mLinearDLastState = is_linear_d;
		mLinearHLastState = is_linear_h;
		QLog.Log("Open Fog");
		_ChangeFogInfo();
	}

    /// <summary>
    /// Creates the fog material on first use and returns quietly if the shader was not found.
    /// Fall-offs are scaled down by 1000, so the default height fall-off of 12 is sent as 0.012.
    /// </summary>
    private void _ChangeFogInfo()
	{
		if (!mFogIsOpen)
		{
			return;
		}
		if (mFogMaterial == null)
		{
			if (mFogShader == null)
			{
				return;
			}
			mFogMaterial = new Material(mFogShader);
		}
		mFogMaterial.SetColor("_FogColor", mFogColor);
		mFogMaterial.SetFloat("_GlobalDensity", mFogGlobalDensity);
		mFogMaterial.SetFloat("_StartHeight", mFogStartHeight);
		mFogMaterial.SetFloat("_HeightFallOff", mFogHeightFallOff / 1000f);
		mFogMaterial.SetFloat("_StartDistance", mFogStartDistance);
		mFogMaterial.SetFloat("_DistanceFallOff", mFogDistanceFallOff / 1000f);
		if (mLinearDLastState)
		{
			mFogMaterial.EnableKeyword("_LINEAR_ON");
		}
		else
		{
			mFogMaterial.DisableKeyword("_LINEAR_ON");
		}
		if (mLinearHLastState)
		{
			mFogMaterial.EnableKeyword("_LINEARH_ON");
		}
		else
		{
			mFogMaterial.DisableKeyword("_LINEARH_ON");
		}
		if (mFogIsOpen)
		{
			mFogMaterial.EnableKeyword("_FOG_ON");
		}
		else
		{
			mFogMaterial.DisableKeyword("_FOG_ON");
		}
	}

    /// <summary>
    /// With open false only the flag is cleared and the existing effect, which may be null, is
    /// returned. Each open call runs Init again with the new arguments.
    /// </summary>
    public PostMotionBlurEffect OpenMotionBlurEffect(bool open, int downSampleCount, float SampleDist, float SampleStrength, float lastTime, float delayTime, LuaFunction callBack)
	{
		mMotionBlurOpen = open;
		if (open)
		{
			if (mPostMotionBlurEffect == null)
			{
				mPostMotionBlurEffect = new PostMotionBlurEffect();
			}
			mPostMotionBlurEffect.Init(downSampleCount, SampleDist, SampleStrength, lastTime, delayTime, callBack);
		}
		return mPostMotionBlurEffect;
	}

    public PostWaterWaveEffect OpenWaterWaveEffect(bool open, float distanceFactor, float timeFactor, float totalFactor, float waveWidth, float waveSpeed, LuaFunction endCallBack)
	{
		mWaterWaveOpen = open;
		if (open)
		{
			if (mPostWaterWaveEffect == null)
			{
				mPostWaterWaveEffect = new PostWaterWaveEffect();
			}
			mPostWaterWaveEffect.Init(distanceFactor, timeFactor, totalFactor, waveWidth, waveSpeed, endCallBack);
		}
		return mPostWaterWaveEffect;
	}

    /// <summary>
    /// Opening needs a model whose transform becomes the focus; a null model logs a warning, leaves
    /// the effect closed and returns null. The depth texture given here may still be null before
    /// the first frame, and OnPreRender hands over a new one whenever it rebuilds mDepthRT1.
    /// </summary>
    public PostDepthOfField OpenPostDofEffect(bool open, ModelObject model, float dist, float range, float blurSpread, int blurIteration, int blurSample)
	{
		mPostDofOpen = open;
		if (open)
		{
			if (model == null)
			{
				QLog.LogWarning("OpenPostDofEffect model is null");
				mPostDofOpen = false;
				return null;
			}
			if (mPostDepthOfField == null)
			{
				mPostDepthOfField = new PostDepthOfField();
			}
			mDofBlurDist = dist;
			mDofRange = range;
			mDofBlurSpread = blurSpread;
			mDofBlurIteration = blurIteration;
			mDofBlurSample = blurSample;
			mDofFocusOn = model.GetTransform();
			mPostDepthOfField.Init(myCamera, mDofFocusOn, dist, range, blurSpread, blurIteration, blurSample);
			mPostDepthOfField.SetDepthTex(mDepthRT1);
		}
		return mPostDepthOfField;
	}

    /// <summary>
    /// Only sets the flag; the material values come from ChangeBloomInfo, whose apply step is
    /// skipped while bloom is closed.
    /// </summary>
    public void OpenBloom(bool isOpen)
	{
		mBloomIsOpen = isOpen;
	}

    /// <summary>
    /// Clamps the anamorphic ratio to [-1, 1] and the diffusion to at most 10 before storing, then
    /// applies everything through _ChangeBloomInfo.
    /// </summary>
    public void ChangeBloomInfo(float intensity, float threshold, float softThreshold, float anamorphicRatio, float diffusion, Color bloomAddColor, bool isFastMode)
	{
		mBloomIntensity = intensity;
		mBloomThreshold = threshold;
		mBloomSoftThreshold = softThreshold;
		mBloomAnamorphicRatio = Mathf.Clamp(anamorphicRatio, -1f, 1f);
		mBloomDiffusion = Mathf.Min(diffusion, 10f);
		mBloomAddColor = bloomAddColor;
		mBloomFastMode = isFastMode;
		QLog.Log("Open Bloom");
		_ChangeBloomInfo();
	}

    /// <summary>
    /// Splits the anamorphic ratio into a horizontal part (num) and a vertical part (num2). With a
    /// 1920x1080 colour texture and ratio 0, mTW = 960 and mTH = 540. With diffusion 7, log2(960) +
    /// 7 - 10 ≈ 6.907, so six levels are used and _SampleScale is 0.5 + 0.907 = 1.407.
    /// </summary>
    private void _ChangeBloomInfo()
	{
		if (!mBloomIsOpen)
		{
			return;
		}
		float num = ((mBloomAnamorphicRatio < 0f) ? (0f - mBloomAnamorphicRatio) : 0f);
		float num2 = ((mBloomAnamorphicRatio > 0f) ? mBloomAnamorphicRatio : 0f);
		if (mBloomMaterial == null)
		{
			if (mBloomShader == null)
			{
				return;
			}
			mBloomMaterial = new Material(mBloomShader);
		}
		if (mColorRT1 != null)
		{
			mTW = Mathf.FloorToInt((float)mColorRT1.width / (2f - num));
			mTH = Mathf.FloorToInt((float)mColorRT1.height / (2f - num2));
			float num3 = Mathf.Log(Mathf.Max(mTW, mTH), 2f) + mBloomDiffusion - 10f;
			int num4 = Mathf.FloorToInt(num3);
			float value = 0.5f + num3 - (float)num4;
			mBloomMaterial.SetFloat("_SampleScale", value);
			mRealIterations = Mathf.Clamp(num4, 1, mBloomIterations);
		}
		// Equals 2^(intensity / 10) - 1, because 0.6931472 is ln 2; the default 1.2 gives about
		// 0.087, and 0 gives no bloom.
		mBloomMaterial.SetFloat("_Intensity", Mathf.Exp(mBloomIntensity / 10f * 0.6931472f) - 1f);
		float linear = Mathf.GammaToLinearSpace(mBloomThreshold);
		// The knee is threshold × soft threshold, plus 1e-5 so that 0.25 / knee stays finite. With
		// threshold 1 and soft 0 the filter is (1, 0.99999, 0.00002, 25000).
		float num5 = linear * mBloomSoftThreshold + 1E-05f;
		Vector4 value2 = new Vector4(linear, linear - num5, num5 * 2f, 0.25f / num5);
		mBloomMaterial.SetVector("_BloomEffectFilter", value2);
		mBloomMaterial.SetVector("_Color", mBloomAddColor);
		mBloomMaterial.SetFloat("_BloomEffectClamp", Mathf.GammaToLinearSpace(mBloomClamp));
	}

    public void OpenFastScene(bool isOpen, int fail_index)
	{
	}

    /// <summary>
    /// Copies the splat, bump, shadow and light inputs of the first MeshRenderer under the object
    /// tagged "Terrain" into the fog material, then swaps that shared material to the fast scene
    /// shader. Changing a shared material affects every renderer that uses it. The numbers 1 to 4
    /// passed to OpenFastScene tell which lookup failed.
    /// </summary>
    public void ChangeFastSceneInfo()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Terrain");
		if (gameObject == null)
		{
			OpenFastScene(false, 1);
			return;
		}
		MeshRenderer componentInChildren = gameObject.GetComponentInChildren<MeshRenderer>();
		if (componentInChildren == null)
		{
			OpenFastScene(false, 2);
			return;
		}
		Material sharedMaterial = componentInChildren.sharedMaterial;
		if (sharedMaterial == null)
		{
			OpenFastScene(false, 3);
			return;
		}
		if (mFogMaterial == null)
		{
			if (mFogShader != null)
			{
				mFogMaterial = new Material(mFogShader);
			}
			else
			{
				// With no fog shader the copy is impossible, so the terrain is set back to the
				// normal scene shader.
				OpenFastScene(false, 4);
				if ((bool)mNormalSceneShader)
				{
					componentInChildren.sharedMaterial.shader = mNormalSceneShader;
				}
				return;
			}
		}
		mFogMaterial.SetTexture("_Control", sharedMaterial.GetTexture("_Control"));
		mFogMaterial.SetTexture("_Splat0", sharedMaterial.GetTexture("_Splat0"));
		mFogMaterial.SetTexture("_Splat1", sharedMaterial.GetTexture("_Splat1"));
		mFogMaterial.SetTexture("_Splat2", sharedMaterial.GetTexture("_Splat2"));
		mFogMaterial.SetTexture("_Splat3", sharedMaterial.GetTexture("_Splat3"));
		mFogMaterial.SetTextureScale("_Splat0", sharedMaterial.GetTextureScale("_Splat0"));
		mFogMaterial.SetTextureScale("_Splat1", sharedMaterial.GetTextureScale("_Splat1"));
		mFogMaterial.SetTextureScale("_Splat2", sharedMaterial.GetTextureScale("_Splat2"));
		mFogMaterial.SetTextureScale("_Splat3", sharedMaterial.GetTextureScale("_Splat3"));
		mFogMaterial.SetTexture("_BumpSplat0", sharedMaterial.GetTexture("_BumpSplat0"));
		mFogMaterial.SetTexture("_BumpSplat1", sharedMaterial.GetTexture("_BumpSplat1"));
		mFogMaterial.SetTexture("_BumpSplat2", sharedMaterial.GetTexture("_BumpSplat2"));
		mFogMaterial.SetTexture("_BumpSplat3", sharedMaterial.GetTexture("_BumpSplat3"));
		mFogMaterial.SetTexture("_ShadowTex", sharedMaterial.GetTexture("_ShadowTex"));
		mFogMaterial.SetTexture("_LightTex", sharedMaterial.GetTexture("_LightTex"));
		mFogMaterial.SetColor("_LightColor", sharedMaterial.GetColor("_LightColor"));
		mFogMaterial.SetVector("_LightPos", sharedMaterial.GetVector("_LightPos"));
		mFogMaterial.SetFloat("_LightMapST", sharedMaterial.GetFloat("_LightMapST"));
		mFogMaterial.SetFloat("_SceneGroundX", sharedMaterial.GetFloat("_SceneGroundX"));
		mFogMaterial.SetFloat("_SceneGroundY", sharedMaterial.GetFloat("_SceneGroundY"));
		if ((bool)mFastSceneShader)
		{
			componentInChildren.sharedMaterial.shader = mFastSceneShader;
		}
	}

    /// <summary>
    /// Selects a bloom stage to preview: 2 to n for the downsample levels and n + 1 to 2n - 1 for
    /// the upsample levels, where n is mRealIterations.
    /// </summary>
    public void TestBloom(int type)
	{
		mBloomTestType = type;
	}

    /// <summary>
    /// Sends the test mode to the fog shader and zeroes mLastScreenWidth, so the next OnPreRender
    /// rebuilds the screen targets.
    /// </summary>
    public void TestFog(int type)
	{
		if (mFogMaterial == null && mFogShader != null)
		{
			mFogMaterial = new Material(mFogShader);
		}
		mFogMaterial.SetFloat("_FogTest", type);
		mFogTestType = type;
		mLastScreenWidth = 0;
	}

    /// <summary>
    /// Resets the far scale to 1 and stops the shadow camera; its GameObject and shadow map are
    /// kept for a later OpenShadow.
    /// </summary>
    public void CloseShadow()
	{
		mFastShadowIsOpen = false;
		Shader.SetGlobalFloat("_gShadowFarScale", 1f);
		if ((bool)mShadowCamera)
		{
			mShadowCamera.enabled = false;
		}
	}

    /// <summary>
    /// The far plane is the truncated length of lightOffset plus 15, so an offset of (3, 4, 0)
    /// gives 20. When the shadow camera does not exist yet, OnPreRender applies these settings when
    /// it creates it and uses 30 for a zero offset; an existing camera keeps its old far plane when
    /// the offset is zero.
    /// </summary>
    public void OpenShadow(ModelObject target, Vector3 lightOffset, Color shadowColor, int shadowMapSize = 512, float orthoSize = 0f)
	{
		mFastShadowIsOpen = true;
		mTargetTransform = target.GetTransform();
		mLightOffset = lightOffset;
		mShadowColor = shadowColor;
		mLookPointOffset = target.GetModelHeight2() / 2f;
		mShadowCamOrthoSize = orthoSize;
		mShadowMapSize = shadowMapSize;
		if (mShadowCamOrthoSize == 0f)
		{
			mShadowCamOrthoSize = target.GetModelMaxBoundsSize() + 2f;
		}
		if (mShadowCamera != null)
		{
			if (mLightOffset.x != 0f || mLightOffset.y != 0f || mLightOffset.z != 0f)
			{
				mShadowCamera.farClipPlane = (int)Math.Sqrt(mLightOffset.x * mLightOffset.x + mLightOffset.y * mLightOffset.y + mLightOffset.z * mLightOffset.z);
				mShadowCamera.farClipPlane += 15f;
			}
			mShadowCamera.orthographicSize = mShadowCamOrthoSize;
			mShadowCamera.cullingMask = 1 << CommonConst.UserLayer;
		}
		if (mFogMaterial == null && mFogShader != null)
		{
			mFogMaterial = new Material(mFogShader);
		}
		Shader.SetGlobalFloat("_gShadowBias", ShadowBias);
		// Only the red channel of the shadow colour is used, as the strength.
		Shader.SetGlobalFloat("_gShadowStrength", mShadowColor.r);
		if ((bool)myCamera)
		{
			// Sent as 1 / far plane of the main camera, so a far plane of 1000 gives 0.001.
			Shader.SetGlobalFloat("_gShadowFarScale", 1f / myCamera.farClipPlane);
		}
	}

    public void OpenChannelMixer(bool is_open)
	{
		QLog.Log("OpenChannelMixer {0}", is_open);
		mIsChannelMixer = is_open;
	}

    /// <summary>
    /// Ignored unless at least nine values arrive and both the channel mixer and bloom are open.
    /// The values are percentages, three per output channel in red, green and blue order, so a row
    /// of 100, 0, 0 becomes (1, 0, 0).
    /// </summary>
    public void ChangeChannelMixerColor(float[] mixerColor)
	{
		if (mixerColor.Length >= 9 && mIsChannelMixer && mBloomIsOpen)
		{
			if (mBloomMaterial == null && mBloomShader != null)
			{
				mBloomMaterial = new Material(mBloomShader);
			}
			if (mBloomMaterial != null)
			{
				Vector4 value = new Vector4(mixerColor[0], mixerColor[1], mixerColor[2], 0f);
				Vector4 value2 = new Vector4(mixerColor[3], mixerColor[4], mixerColor[5], 0f);
				Vector4 value3 = new Vector4(mixerColor[6], mixerColor[7], mixerColor[8], 0f);
				mBloomMaterial.SetVector("_ChannelMixerRed", value / 100f);
				mBloomMaterial.SetVector("_ChannelMixerGreen", value2 / 100f);
				mBloomMaterial.SetVector("_ChannelMixerBlue", value3 / 100f);
			}
		}
	}

    public void OpenLut(bool isOpen)
	{
		mLutIsOpen = isOpen;
	}

    /// <summary>
    /// TryGetValue sets mLutLookupTexture to null on a miss, so a failed load leaves no lookup
    /// texture and DoLutRender then only copies. This does not open the LUT pass; OpenLut does
    /// that.
    /// </summary>
    public void ChangeLutInfo(string dir, string texture, float blend)
	{
		string key = dir + "/" + texture;
		if (!mLutTextureCache.TryGetValue(key, out mLutLookupTexture))
		{
			mLutLookupTexture = UIResManager.Instance.GetOrLoadTexture(dir, texture) as Texture2D;
			if (mLutLookupTexture == null)
			{
				QLog.LogWarning("Lut Texture Not Found！" + key);
				return;
			}
			mLutTextureCache.Add(key, mLutLookupTexture);
		}
		mLutBlend = blend;
		QLog.Log("Open Lut");
	}

    /// <summary>
    /// Sets the flag and the shader values in one call; without the shader, DoColourScreenRender
    /// just copies the image.
    /// </summary>
    public void ChangeColourScreenInfo(bool isOpen, float saturation, float brightness, float contrast)
	{
		mColourScreenOpen = isOpen;
		if (mColourScreenMaterial == null && mColourScreenShader != null)
		{
			mColourScreenMaterial = new Material(mColourScreenShader);
		}
		if (mColourScreenMaterial != null)
		{
			mColourScreenMaterial.SetFloat("_Saturation", saturation);
			mColourScreenMaterial.SetFloat("_Value", brightness);
			mColourScreenMaterial.SetFloat("_Contrast", contrast);
		}
	}

    /// <summary>
    /// FXAA is a keyword on the fog material, so it only has an effect through the fog pass.
    /// </summary>
    public void OpenFXAA(bool isOpen)
	{
		mFXAAOpen = isOpen;
		if ((bool)mFogMaterial)
		{
			if (mFXAAOpen)
			{
				mFogMaterial.EnableKeyword("_FXAA_ON");
			}
			else
			{
				mFogMaterial.DisableKeyword("_FXAA_ON");
			}
		}
	}

    /// <summary>
    /// Only sets the flag; until ChangeScreenWaveEffectInfo creates the material,
    /// DoScreenWaveRender just copies to the screen.
    /// </summary>
    public void OpenScreenWaveEffect(bool isOpen)
	{
		mScreenWaveOpen = isOpen;
	}

    /// <summary>
    /// Creates the material only when the shader exists and is supported; otherwise it logs and
    /// keeps no material.
    /// </summary>
    public void ChangeScreenWaveEffectInfo(Vector2 center, float distanceFactor, float timeFactor, float totalFactor, float waveWidth)
	{
		if (mScreenWaveMaterial == null)
		{
			if (mScreenWaveShader != null && mScreenWaveShader.isSupported)
			{
				mScreenWaveMaterial = new Material(mScreenWaveShader);
			}
			else
			{
				QLog.Log("mScreenWaveShader is null/not supported !");
				return;
			}
		}
		mScreenWaveMaterial.SetFloat("_CenterX", center.x);
		mScreenWaveMaterial.SetFloat("_CenterY", center.y);
		mScreenWaveMaterial.SetFloat("_DistanceFactor", distanceFactor);
		mScreenWaveMaterial.SetFloat("_TimeFactor", timeFactor);
		mScreenWaveMaterial.SetFloat("_TotalFactor", totalFactor);
		mScreenWaveMaterial.SetFloat("_WaveWidth", waveWidth);
	}

    /// <summary>
    /// Meant for textures taken from RenderTexture.GetTemporary: their contents are discarded so
    /// the GPU need not keep them, then the texture goes back to the pool.
    /// </summary>
    private void DiscardRT(RenderTexture rt)
	{
		if (rt != null)
		{
			rt.DiscardContents();
			RenderTexture.ReleaseTemporary(rt);
		}
	}

    /// <summary>
    /// Runs before the main camera draws. It prepares the shadow camera and map, rebuilds screen
    /// targets on resize, binds them, refreshes bloom sizing, fog rays and shadow globals, and
    /// releases last frame's final image.
    /// </summary>
    private void OnPreRender()
	{
		if (mFastShadowIsOpen)
		{
			// The shadow camera is created on the first frame after OpenShadow. Its replacement
			// shader draws only the user layer, and any existing shadow map is discarded so it is
			// fetched again and assigned to the new camera.
			if (mShadowObject == null)
			{
				mShadowObject = new GameObject("ShadowCamera", typeof(Camera));
				mShadowCamera = mShadowObject.GetComponent<Camera>();
				mShadowCamera.SetReplacementShader(mFastShadowShader, string.Empty);
				mShadowCamera.clearFlags = CameraClearFlags.SolidColor;
				mShadowCamera.backgroundColor = Color.black;
				mShadowCamera.cullingMask = 1 << CommonConst.UserLayer;
				mShadowCamera.orthographic = true;
				mShadowCamera.useOcclusionCulling = false;
				mShadowCamera.allowHDR = false;
				mShadowCamera.allowMSAA = false;
				mShadowCamera.nearClipPlane = 0.1f;
				mShadowCamera.orthographicSize = mShadowCamOrthoSize;
				if (mLightOffset.x != 0f || mLightOffset.y != 0f || mLightOffset.z != 0f)
				{
					mShadowCamera.farClipPlane = (int)Math.Sqrt(mLightOffset.x * mLightOffset.x + mLightOffset.y * mLightOffset.y + mLightOffset.z * mLightOffset.z);
					mShadowCamera.farClipPlane += 15f;
				}
				else
				{
					mShadowCamera.farClipPlane = 30f;
				}
				if (mShadowMap != null)
				{
					DiscardRT(mShadowMap);
					mShadowMap = null;
				}
			}
			if (mShadowMap == null)
			{
				// Square map whose side is mShadowMapSize / mShadowMapRatio; RFloat is used when
				// the device supports it.
				int num = (int)((float)mShadowMapSize / mShadowMapRatio);
				if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RFloat))
				{
					mShadowMap = RenderTexture.GetTemporary(num, num, 24, RenderTextureFormat.RFloat);
				}
				else
				{
					mShadowMap = RenderTexture.GetTemporary(num, num, 24);
				}
				mShadowMap.isPowerOfTwo = true;
				mShadowMap.wrapMode = TextureWrapMode.Clamp;
				mShadowMap.filterMode = FilterMode.Point;
				mShadowCamera.targetTexture = mShadowMap;
			}
			if (mFogMaterial == null && mFogShader != null)
			{
				mFogMaterial = new Material(mFogShader);
			}
			// Places the shadow camera at the raised target point plus the light offset, looking
			// back at that point.
			if (mTargetTransform != null)
			{
				Vector3 position = mTargetTransform.position;
				position.y += mLookPointOffset;
				mShadowObject.transform.localPosition = position + mLightOffset;
				mShadowObject.transform.LookAt(position);
			}
		}
		// A resize releases both screen targets; the null checks below then recreate them at the
		// new size.
		if (Screen.width != mLastScreenWidth || Screen.height != mLastScreenHeight)
		{
			QLog.Log("Screen.width: {0} Screen.height: {1} ", Screen.width, Screen.height);
			mLastScreenWidth = Screen.width;
			mLastScreenHeight = Screen.height;
			if (mDepthRT1 != null)
			{
				mDepthRT1.Release();
			}
			if (mColorRT1 != null)
			{
				mColorRT1.Release();
			}
			mDepthRT1 = null;
			mColorRT1 = null;
		}
		if (mColorRT1 == null)
		{
			mColorRT1 = new RenderTexture(Screen.width, Screen.height, 0, defaultHDRRenderTextureFormat);
			mColorRT1.name = "colorRT1";
		}
		if (mDepthRT1 == null)
		{
			mDepthRT1 = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Depth);
			mDepthRT1.name = "depthRT1";
			// The depth of field effect keeps its own reference, so it must receive every new
			// depth texture.
			if (mPostDepthOfField != null)
			{
				mPostDepthOfField.SetDepthTex(mDepthRT1);
			}
		}
		myCamera.SetTargetBuffers(mColorRT1.colorBuffer, mDepthRT1.depthBuffer);
		// Same sizing as _ChangeBloomInfo, repeated every frame so the pyramid follows screen size
		// changes.
		if (mBloomIsOpen)
		{
			if (mBloomMaterial == null && mBloomShader != null)
			{
				mBloomMaterial = new Material(mBloomShader);
			}
			if (mBloomMaterial != null)
			{
				float num2 = ((mBloomAnamorphicRatio < 0f) ? (0f - mBloomAnamorphicRatio) : 0f);
				float num3 = ((mBloomAnamorphicRatio > 0f) ? mBloomAnamorphicRatio : 0f);
				mTW = Mathf.FloorToInt((float)mColorRT1.width / (2f - num2));
				mTH = Mathf.FloorToInt((float)mColorRT1.height / (2f - num3));
				float num4 = Mathf.Log(Mathf.Max(mTW, mTH), 2f) + mBloomDiffusion - 10f;
				int num5 = Mathf.FloorToInt(num4);
				float value = 0.5f + num4 - (float)num5;
				mBloomMaterial.SetFloat("_SampleScale", value);
				mRealIterations = Mathf.Clamp(num5, 1, mBloomIterations);
			}
		}
		// Builds rays to the four near-plane corners: with half height h = near × tan(fov / 2),
		// for example 0.3 × tan 30° ≈ 0.173. Each ray is normalised and scaled by corner length /
		// near, so a linear depth times the ray gives the world offset from the camera. The
		// corners are symmetric, so one length serves all four. The rows are bottom-left,
		// bottom-right, top-left and top-right.
		if (mFogIsOpen)
		{
			if (mFogMaterial == null && mFogShader != null)
			{
				mFogMaterial = new Material(mFogShader);
			}
			if (mFogMaterial != null && myCamera != null)
			{
				myCameraTransform = myCamera.transform;
				Matrix4x4 identity = Matrix4x4.identity;
				float fieldOfView = myCamera.fieldOfView;
				float nearClipPlane = myCamera.nearClipPlane;
				_ = myCamera.farClipPlane;
				float aspect = myCamera.aspect;
				float num6 = nearClipPlane * Mathf.Tan(fieldOfView * 0.5f * ((float)Math.PI / 180f));
				Vector3 vector = myCameraTransform.right * num6 * aspect;
				Vector3 vector2 = myCameraTransform.up * num6;
				Vector3 vector3 = myCameraTransform.forward * nearClipPlane;
				Vector3 vector4 = vector3 + vector + vector2;
				Vector3 v = vector3 - vector2 - vector;
				Vector3 v2 = vector3 + vector - vector2;
				Vector3 v3 = vector3 + vector2 - vector;
				float magnitude = v3.magnitude / nearClipPlane;
				vector4.Normalize();
				vector4 *= magnitude;
				v3.Normalize();
				v3 *= magnitude;
				v.Normalize();
				v *= magnitude;
				v2.Normalize();
				v2 *= magnitude;
				identity.SetRow(0, v);
				identity.SetRow(1, v2);
				identity.SetRow(2, v3);
				identity.SetRow(3, vector4);
				mFogMaterial.SetMatrix("_FrustumCornersRay", identity);
				mFogMaterial.SetTexture("_DepthTex", mDepthRT1);
			}
		}
		// The bias matrix maps clip space from -1..1 to 0..1 on x, y and z. It must multiply on
		// the left of projection × view, because matrices apply right to left.
		if (mFastShadowIsOpen && mShadowCamera != null)
		{
			Matrix4x4 identity2 = Matrix4x4.identity;
			identity2[0, 0] = 0.5f;
			identity2[1, 1] = 0.5f;
			identity2[2, 2] = 0.5f;
			identity2[0, 3] = 0.5f;
			identity2[1, 3] = 0.5f;
			identity2[2, 3] = 0.5f;
			Shader.SetGlobalTexture(shadowMapTextureId, mShadowMap);
			Shader.SetGlobalMatrix(worldToShadowVPMatrixId, identity2 * mShadowCamera.projectionMatrix * mShadowCamera.worldToCameraMatrix);
			Shader.SetGlobalMatrix(worldToShadowVMatrixId, mShadowCamera.worldToCameraMatrix);
		}
		// Released only here, so the texture stays valid for GetPostRenderTexture until the next
		// frame starts rendering.
		if (mLastPostRT != null)
		{
			DiscardRT(mLastPostRT);
			mLastPostRT = null;
		}
	}

    /// <summary>
    /// The first copy out of mColorRT1 means no stage ever releases the camera target itself. Each
    /// enabled stage draws into a new temporary and releases its input, so only one intermediate is
    /// alive between stages.
    /// </summary>
    private void OnPostRender()
	{
		if (myCamera == null)
		{
			return;
		}
		myCameraTransform = myCamera.transform;
		RenderTextureFormat format = mColorRT1.format;
		myCamera.targetTexture = null;
		RenderTexture renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
		Graphics.Blit(mColorRT1, renderTexture);
		RenderTexture renderTexture2 = null;
		if (mFogIsOpen)
		{
			renderTexture2 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			DoFogRender(renderTexture, renderTexture2);
			DiscardRT(renderTexture);
			renderTexture = renderTexture2;
		}
		RenderTexture renderTexture3 = null;
		if (mBloomIsOpen)
		{
			renderTexture3 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			DoBloomRender(renderTexture, renderTexture3);
			DiscardRT(renderTexture);
			renderTexture = renderTexture3;
		}
		RenderTexture renderTexture4 = null;
		if (mColourScreenOpen)
		{
			renderTexture4 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			DoColourScreenRender(renderTexture, renderTexture4);
			DiscardRT(renderTexture);
			renderTexture = renderTexture4;
		}
		RenderTexture renderTexture5 = null;
		if (mPostDofOpen)
		{
			renderTexture5 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			mPostDepthOfField.DoPostRender(renderTexture, renderTexture5);
			DiscardRT(renderTexture);
			renderTexture = renderTexture5;
		}
		RenderTexture renderTexture6 = null;
		if (mLutIsOpen)
		{
			renderTexture6 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			DoLutRender(renderTexture, renderTexture6);
			DiscardRT(renderTexture);
			renderTexture = renderTexture6;
		}
		RenderTexture renderTexture7 = null;
		if (mMotionBlurOpen)
		{
			renderTexture7 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			mPostMotionBlurEffect.DoPostRender(renderTexture, renderTexture7);
			DiscardRT(renderTexture);
			renderTexture = renderTexture7;
		}
		RenderTexture renderTexture8 = null;
		if (mWaterWaveOpen)
		{
			renderTexture8 = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, format);
			mPostWaterWaveEffect.DoPostRender(renderTexture, renderTexture8);
			DiscardRT(renderTexture);
			renderTexture = renderTexture8;
		}
		renderTexture = ((renderTexture == null) ? mColorRT1 : renderTexture);
		// The wave path also draws the plain image first and then overlays the wave mesh.
		if (mScreenWaveOpen)
		{
			DoScreenWaveRender(renderTexture);
		}
		else
		{
			Graphics.Blit(renderTexture, null);
		}
		// Ownership moves to mLastPostRT, which the next OnPreRender releases.
		mLastPostRT = renderTexture;
		renderTexture = null;
	}

	/// <summary>
	/// Pass 0 of the fog material reads _DepthTex and _FrustumCornersRay, which OnPreRender set
	/// this frame.
	/// </summary>
	private void DoFogRender(RenderTexture source, RenderTexture destination)
	{
		if (mFogMaterial == null)
		{
			if (mFogShader != null)
			{
				mFogMaterial = new Material(mFogShader);
			}
			else
			{
				QLog.LogWarning("FogShader is null");
			}
		}
		if (mFogMaterial != null)
		{
			destination.DiscardContents();
			Graphics.Blit(source, destination, mFogMaterial, 0);
		}
	}

	/// <summary>
	/// Builds a bloom pyramid and blends it back up. Level 0 prefilters mColorRT1, the camera
	/// image, not source, using pass 0 or pass 1 in fast mode. Level 1 is a plain copy at the same
	/// size, and later levels halve the size, so 960x540 with six levels gives 960, 960, 480, 240,
	/// 120 and 60 pixels wide. The upsample loop blends each smaller level into the next larger one
	/// with pass 4 or 5, and source only enters the final combine as _SourceTex.
	/// </summary>
	private void DoBloomRender(RenderTexture source, RenderTexture destination)
	{
		if (mBloomMaterial == null && mBloomShader != null)
		{
			mBloomMaterial = new Material(mBloomShader);
		}
		if (mBloomMaterial != null)
		{
			RenderTexture renderTexture = null;
			int num = (mBloomFastMode ? 1 : 0);
			RenderTextureFormat format = mColorRT1.format;
			int width = mTW;
			int height = mTH;
			RenderTexture renderTexture2 = (mBloomTextures[0] = RenderTexture.GetTemporary(width, height, 0, format));
			Graphics.Blit(mColorRT1, renderTexture2, mBloomMaterial, num);
			renderTexture = renderTexture2;
			int i;
			for (i = 1; i < mRealIterations; i++)
			{
				// Levels after the first are created in the default format rather than the colour
				// texture format.
				renderTexture2 = (mBloomTextures[i] = RenderTexture.GetTemporary(width, height, 0));
				if (i == 1)
				{
					Graphics.Blit(renderTexture, renderTexture2);
				}
				else
				{
					Graphics.Blit(renderTexture, renderTexture2, mBloomMaterial, 2 + num);
				}
				if (mBloomTestType == i + 1)
				{
					Graphics.Blit(renderTexture, null);
				}
				renderTexture = renderTexture2;
				width = Mathf.Max(width / 2, 1);
				height = Mathf.Max(height / 2, 1);
			}
			// After the loop i equals mRealIterations. The smallest level stays in renderTexture,
			// so its slot is cleared and upsampling starts two below at the second-smallest level;
			// with a single level the upsample loop is skipped.
			mBloomTextures[mRealIterations - 1] = null;
			i -= 2;
			for (; i >= 0; i--)
			{
				renderTexture2 = mBloomTextures[i];
				mBloomTextures[i] = null;
				mBloomMaterial.SetTexture("_BloomTex", renderTexture2);
				if (i > 0)
				{
					Graphics.Blit(renderTexture, renderTexture2, mBloomMaterial, 4 + num);
				}
				else
				{
					Graphics.Blit(renderTexture, renderTexture2);
				}
				// For six levels, the upsample stages i = 4 down to 0 match test types 7 to 11.
				if (mBloomTestType == 2 * mRealIterations - i - 1)
				{
					Graphics.Blit(renderTexture, null);
				}
				RenderTexture.ReleaseTemporary(renderTexture);
				renderTexture = renderTexture2;
			}
			if (source != null)
			{
				mBloomMaterial.SetTexture("_SourceTex", source);
			}
			else
			{
				mBloomMaterial.SetTexture("_SourceTex", mColorRT1);
			}
			// Debug shows the bloom alone; otherwise pass 10 with the channel mixer or pass 6
			// combines the bloom with _SourceTex.
			if (mBloomDebug)
			{
				destination.DiscardContents();
				Graphics.Blit(renderTexture, destination);
			}
			else if (mIsChannelMixer)
			{
				destination.DiscardContents();
				Graphics.Blit(renderTexture, destination, mBloomMaterial, 10);
			}
			else
			{
				destination.DiscardContents();
				Graphics.Blit(renderTexture, destination, mBloomMaterial, 6);
			}
			if (renderTexture != null)
			{
				renderTexture.DiscardContents();
				RenderTexture.ReleaseTemporary(renderTexture);
				renderTexture = null;
			}
		}
	}

    /// <summary>
    /// Returns a pooled temporary owned by this component, or null before the first frame; callers
    /// must not release it or keep it past the next OnPreRender.
    /// </summary>
    public RenderTexture GetPostRenderTexture()
	{
		return mLastPostRT;
	}

	/// <summary>
	/// Copies unchanged when there is no lookup texture or the blend is 0 or below. The lookup is a
	/// 2D strip whose slice count is sqrt(width), so a 256-wide texture gives 16 and sends 15 as
	/// _Params.z, next to texel sizes and the blend.
	/// </summary>
	private void DoLutRender(RenderTexture source, RenderTexture destination)
	{
		if (mLutMaterial == null && mLutShader != null)
		{
			mLutMaterial = new Material(mLutShader);
		}
		if (mLutMaterial != null)
		{
			if (mLutLookupTexture == null || mLutBlend <= 0f)
			{
				destination.DiscardContents();
				Graphics.Blit(source, destination);
				return;
			}
			mLutLookupTexture.filterMode = FilterMode.Bilinear;
			float w = Mathf.Sqrt(mLutLookupTexture.width);
			mLutMaterial.SetTexture("_LookupTex2D", mLutLookupTexture);
			mLutMaterial.SetVector("_Params", new Vector4(1f / (float)mLutLookupTexture.width, 1f / (float)mLutLookupTexture.height, w - 1f, mLutBlend));
			destination.DiscardContents();
			Graphics.Blit(source, destination, mLutMaterial, 0);
		}
	}

	/// <summary>
	/// Falls back to a plain copy without the material, so the chain always fills destination.
	/// </summary>
	private void DoColourScreenRender(RenderTexture source, RenderTexture destination)
	{
		if (mColourScreenMaterial == null && mColourScreenShader != null)
		{
			mColourScreenMaterial = new Material(mColourScreenShader);
		}
		if (mColourScreenMaterial != null)
		{
			destination.DiscardContents();
			Graphics.Blit(source, destination, mColourScreenMaterial, 0);
		}
		else
		{
			destination.DiscardContents();
			Graphics.Blit(source, destination);
		}
	}

	/// <summary>
	/// Draws source to the screen, then, if the material exists, draws the polygon mesh on top at
	/// once with pass 0 and source as the main texture.
	/// </summary>
	private void DoScreenWaveRender(RenderTexture source)
	{
		Graphics.Blit(source, null);
		if (mScreenWaveMaterial != null)
		{
			mScreenWaveMaterial.mainTexture = source;
			mScreenWaveMaterial.SetPass(0);
			Graphics.DrawMeshNow(ImageEffectManager.PolygonMesh, Vector3.zero, Quaternion.identity);
		}
	}
}
