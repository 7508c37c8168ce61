/*
 * Applies a screen distortion that is masked by the objects on one layer. After a delay, a child
 * camera renders that layer into a downsampled mask texture. The main camera renders into its own
 * texture, and OnPostRender draws a full-screen mesh with a distortion material that samples the
 * scene, the noise and the mask. Init runs lazily when the delay ends: it finds the shaders and
 * creates the extra camera, and any failure keeps the component disabled. After mDuration the
 * component disables itself, which releases its render textures. SetArg reconfigures the effect
 * and restarts the timing.
 */
using System;
using UnityEngine;

public class MaskScreenDistortionEffect : MonoBehaviour
{
	/// <summary>
	/// Sent to the material as _DistortTimeFactor; mDistortStrength likewise goes to
	/// _DistortStrength.
	/// </summary>
	[Range(0f, 1f)]
	public float mDistortTimeFactor = 0.15f;

	[Range(0f, 0.5f)]
	public float mDistortStrength = 0.01f;

	/// <summary>
	/// Seconds of distortion after the delay ends, counted with Time.deltaTime; then the component
	/// disables itself.
	/// </summary>
	public float mDuration = 10f;

	public Texture mNoiseTexture;

	public float mDelayTime;

	/// <summary>
	/// When false, the mask camera draws its objects with the MaskObj replacement shader; when
	/// true, they keep their own shaders.
	/// </summary>
	public bool mUseAlphaMask;

	/// <summary>
	/// Test mode loads shaders with Shader.Find instead of ShaderManager and reapplies the material
	/// values and the replacement shader every frame.
	/// </summary>
	public bool mTestMode;

	/// <summary>
	/// A layer index; the mask camera culls to 1 &lt;&lt; this layer.
	/// </summary>
	public static int SPECIALlAYER = CommonConst.SceneObjHuge;

	/// <summary>
	/// Screen size divisors: with 4, a 1920x1080 screen gives a 480x270 mask, and a main divisor of
	/// 1 gives a full-size scene texture.
	/// </summary>
	private float mMaskTexDownSampleCount = 4f;

	private float mMainTexDownSampleCount = 1f;

	private Shader mMaskObjShader;

	private Camera mAdditionalCam;

	private RenderTexture mMaskRT;

	private RenderTexture mMainRT;

	private Material mDistortionMaterial;

	private Mesh mScreenMesh;

	private bool mInited;

	private bool mCanEnable;

	private bool mBegined;

	private float mCurPassTime;

	private void Init()
	{
		// Setup runs once; later calls only reapply the cached result, which is false when either
		// shader is missing or the extra camera was refused.
		if (!this.mInited)
		{
			this.mCanEnable = true;
			this.mInited = true;
			Shader shader;
			if (this.mTestMode)
			{
				shader = Shader.Find("T1/ScreenEffect/MaskScreenDistortionEffect");
			}
			else
			{
				shader = Singleton<ShaderManager>.Instance.FindShader("T1/ScreenEffect/MaskScreenDistortionEffect", true);
			}
			if (shader == null)
			{
				QLog.LogWarning("MaskScreenDistortionEffect T1/ScreenEffect/MaskScreenDistortionEffect shader create failed", new object[0]);
				this.mCanEnable = false;
			}
			if (this.mTestMode)
			{
				this.mMaskObjShader = Shader.Find("T1/ScreenEffect/MaskObj");
			}
			else
			{
				this.mMaskObjShader = Singleton<ShaderManager>.Instance.FindShader("T1/ScreenEffect/MaskObj", true);
			}
			if (this.mMaskObjShader == null)
			{
				QLog.LogWarning("MaskScreenDistortionEffect T1/ScreenEffect/MaskObj shader create failed", new object[0]);
				this.mCanEnable = false;
			}
			if (shader != null)
			{
				this.mDistortionMaterial = new Material(shader);
			}
			this.mScreenMesh = ImageEffectManager.PolygonMesh;
			this.mCanEnable &= this.InitAdditionalCam();
			base.enabled = this.mCanEnable;
		}
		else
		{
			base.enabled = this.mCanEnable;
		}
	}

	private bool InitAdditionalCam()
	{
		if (this.mAdditionalCam == null)
		{
			// The extra camera is parented under this object's camera, so a child with this name
			// means another instance has already made one.
			if (base.transform.Find("additionalDistortCam") != null)
			{
				QLog.LogWarning("Already have one MaskScreenDistortionEffect running, not support multiple MaskScreenDistortionEffect instance!", new object[0]);
				return false;
			}
			GameObject gameObject = new GameObject("additionalDistortCam");
			this.mAdditionalCam = gameObject.AddComponent<Camera>();
			this.SetAdditionalCam();
		}
		return true;
	}

	public void SetArg(float distortTimeFactor, float distortStrength, float delayTime, float duration, bool useAlphaMask, string noiseTexture, float maskDownSample, float mainDownSample)
	{
		this.mDistortTimeFactor = distortTimeFactor;
		this.mDistortStrength = distortStrength;
		this.mDelayTime = delayTime;
		this.mDuration = duration;
		this.mUseAlphaMask = useAlphaMask;
		this.mMaskTexDownSampleCount = maskDownSample;
		this.mMainTexDownSampleCount = mainDownSample;
		// The noise name becomes a bundle path and is loaded synchronously; the down-sample values
		// apply only to textures allocated after this call.
		string path = string.Format("model/auxTexture/commonTexture/{0}.unity3d", noiseTexture);
		this.mNoiseTexture = SyncResLoader.LoadTextureFromBundle(path);
		// Clearing these restarts the delay before the effect begins.
		this.mBegined = false;
		this.mCurPassTime = 0f;
	}

	private void Update()
	{
		if (!this.mBegined)
		{
			this.mCurPassTime += Time.deltaTime;
			if (this.mCurPassTime >= this.mDelayTime)
			{
				this.mBegined = true;
				this.Init();
				this.UpdateMaterial();
				// The timer is reset so the duration counts from the moment the effect begins.
				this.mCurPassTime = 0f;
				return;
			}
		}
		else
		{
			this.mCurPassTime += Time.deltaTime;
			if (this.mCurPassTime >= this.mDuration)
			{
				// Disabling triggers OnDisable, which releases both render textures.
				base.enabled = false;
				this.mBegined = false;
			}
			else if (this.mTestMode)
			{
				this.UpdateMaterial();
				if (this.mAdditionalCam != null)
				{
					if (!this.mUseAlphaMask)
					{
						this.mAdditionalCam.SetReplacementShader(this.mMaskObjShader, string.Empty);
					}
					else
					{
						this.mAdditionalCam.ResetReplacementShader();
					}
				}
			}
		}
	}

	private void OnEnable()
	{
		this.mScreenMesh = ImageEffectManager.PolygonMesh;
		// Before Init has created the extra camera this does nothing; after a disable it
		// reallocates the mask texture.
		this.SetAdditionalCam();
		if (this.mAdditionalCam != null)
		{
			this.mAdditionalCam.enabled = true;
		}
	}

	private void OnDisable()
	{
		this.mScreenMesh = null;
		if (this.mAdditionalCam != null)
		{
			this.mAdditionalCam.targetTexture = null;
			this.mAdditionalCam.enabled = false;
		}
		if (this.mMaskRT != null)
		{
			RenderTexture.ReleaseTemporary(this.mMaskRT);
			this.mMaskRT = null;
		}
		if (this.mMainRT != null)
		{
			// The camera's target is cleared before the texture is released, so the camera no
			// longer renders into it.
			base.GetComponent<Camera>().targetTexture = null;
			RenderTexture.ReleaseTemporary(this.mMainRT);
			this.mMainRT = null;
		}
	}

	private void OnDestroy()
	{
		this.mScreenMesh = null;
		this.mNoiseTexture = null;
		if (this.mAdditionalCam != null)
		{
			this.mAdditionalCam.targetTexture = null;
			UnityEngine.Object.DestroyImmediate(this.mAdditionalCam.gameObject);
			this.mAdditionalCam = null;
		}
		if (this.mMaskRT != null)
		{
			RenderTexture.ReleaseTemporary(this.mMaskRT);
			this.mMaskRT = null;
		}
		if (this.mMainRT != null)
		{
			base.GetComponent<Camera>().targetTexture = null;
			RenderTexture.ReleaseTemporary(this.mMainRT);
			this.mMainRT = null;
		}
	}

	private void OnPreRender()
	{
		if (this.mBegined)
		{
			if (this.mMainRT == null)
			{
				// Allocated lazily with a 16-bit depth buffer; at divisor 1 it matches the screen
				// size, so point filtering keeps the pixels unblurred.
				this.mMainRT = RenderTexture.GetTemporary((int)((float)Screen.width / this.mMainTexDownSampleCount), (int)((float)Screen.height / this.mMainTexDownSampleCount), 16);
				if (this.mMainTexDownSampleCount <= 1.01f)
				{
					this.mMainRT.filterMode = FilterMode.Point;
				}
			}
			// While the effect runs, the scene renders into this texture instead of to the screen.
			base.GetComponent<Camera>().targetTexture = this.mMainRT;
		}
	}

	private void OnPostRender()
	{
		if (this.mBegined)
		{
			// After rendering, the target goes back to the screen and the full-screen mesh is
			// drawn with pass 0, sampling the captured scene as the main texture.
			base.GetComponent<Camera>().targetTexture = null;
			RenderTexture.active = null;
			this.mDistortionMaterial.mainTexture = this.mMainRT;
			this.mDistortionMaterial.SetPass(0);
			Graphics.DrawMeshNow(this.mScreenMesh, Vector3.zero, Quaternion.identity);
		}
		else
		{
			base.GetComponent<Camera>().targetTexture = null;
		}
	}

	private void UpdateMaterial()
	{
		if (this.mDistortionMaterial)
		{
			this.mDistortionMaterial.SetTexture("_NoiseTex", this.mNoiseTexture);
			this.mDistortionMaterial.SetTexture("_MaskTex", this.mMaskRT);
			this.mDistortionMaterial.SetFloat("_DistortTimeFactor", this.mDistortTimeFactor);
			this.mDistortionMaterial.SetFloat("_DistortStrength", this.mDistortStrength);
		}
	}

	private void SetAdditionalCam()
	{
		if (this.mAdditionalCam != null)
		{
			Camera component = base.GetComponent<Camera>();
			if (component != null)
			{
				this.mAdditionalCam.CopyFrom(component);
				this.mAdditionalCam.transform.parent = component.transform;
				this.mAdditionalCam.transform.localEulerAngles = Vector3.zero;
				this.mAdditionalCam.transform.localRotation = Quaternion.identity;
				this.mAdditionalCam.transform.localScale = Vector3.one;
				this.mAdditionalCam.backgroundColor = Color.clear;
				// Clearing only depth to a transparent background leaves the mask texture holding
				// just the special-layer objects, and a depth one below the main camera makes this
				// camera render first.
				this.mAdditionalCam.clearFlags = CameraClearFlags.Depth;
				this.mAdditionalCam.cullingMask = 1 << MaskScreenDistortionEffect.SPECIALlAYER;
				this.mAdditionalCam.depth = component.depth - 1f;
				if (this.mMaskRT == null)
				{
					// The mask is requested without a depth buffer.
					this.mMaskRT = RenderTexture.GetTemporary((int)((float)Screen.width / this.mMaskTexDownSampleCount), (int)((float)Screen.height / this.mMaskTexDownSampleCount), 0);
				}
				this.mAdditionalCam.targetTexture = this.mMaskRT;
				if (!this.mUseAlphaMask)
				{
					this.mAdditionalCam.SetReplacementShader(this.mMaskObjShader, string.Empty);
				}
			}
			else
			{
				// Without a camera on this object the effect cannot run, so the component turns
				// itself off.
				base.enabled = false;
			}
		}
	}
}
