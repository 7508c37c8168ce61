/*
 * Leaves a fading trail behind user-layer objects. A hidden top-down camera snapshots them at a
 * fixed interval, and each frame that snapshot, or black between snapshots, is blended into a
 * history that is composited over the main image. Awake prepares the material and camera but keeps
 * the component disabled. Callers set values with SetArg, start with Open and stop with Close.
 * After Close the trail keeps updating for the close delay, and then SetDisable frees the pooled
 * textures.
 */
using System;
using UnityEngine;

public class MotionGhost : MonoBehaviour
{
	/// <summary>
	/// The component is always left disabled here; only Open turns it on.
	/// </summary>
	public void Awake()
	{
		if (!HardWareQuality.SupportImageEffects())
		{
			QLog.LogWarning("Disabling the Motion Ghost. Image effects are not supported !!", new object[0]);
			this.mIsSupported = false;
		}
		else
		{
			this.mIsSupported = true;
			this.Init();
		}
		base.enabled = false;
	}

	private void Init()
	{
		Shader shader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/MotionGhost", true);
		this.mIsSupported = (this.mIsSupported && shader.isSupported);
		if (this.mIsSupported)
		{
			this.mMotionGhostMaterial = new Material(shader);
			// This camera is turned to look straight down and has a depth one below the main
			// camera, so it renders first. Its target is still null at this point; Open assigns
			// the texture once it exists.
			GameObject gameObject = new GameObject("motionGhostCamera");
			this.mGhostCamera = gameObject.AddComponent<Camera>();
			this.mGhostCamera.CopyFrom(ImageEffectManager.GetMainCamera());
			this.mGhostCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			this.mGhostCamera.backgroundColor = Color.clear;
			this.mGhostCamera.clearFlags = CameraClearFlags.SolidColor;
			this.mGhostCamera.targetTexture = this.mGhostTex;
			this.mGhostCamera.cullingMask = 1 << CommonConst.UserLayer;
			this.mGhostCamera.depth = ImageEffectManager.GetMainCamera().depth - 1f;
			this.mGhostCameraTrans = this.mGhostCamera.transform;
			this.mInitedTexture = false;
		}
		else
		{
			QLog.LogWarning("Disabling the Motion Ghost. MotionGhost shader are not supported !!", new object[0]);
		}
	}

	private void CalculateTexSize()
	{
		// For a 1920x1080 screen with scale 2, the result is 960x540. The wider side, 960, lies in
		// 256..1023 and becomes 512, and the other side keeps the aspect ratio: 512*1080/1920 =
		// 288.
		int num = Screen.width / this.mTextureScale;
		int num2 = Screen.height / this.mTextureScale;
		if (num > num2)
		{
			if (num >= 1024)
			{
				num = 1024;
			}
			else if (num >= 256)
			{
				num = 512;
			}
			else
			{
				num = 256;
			}
			num2 = (int)((float)num * (float)Screen.height / ((float)Screen.width * 1f));
		}
		else
		{
			if (num2 >= 1024)
			{
				num2 = 1024;
			}
			else if (num2 >= 256)
			{
				num2 = 512;
			}
			else
			{
				num2 = 256;
			}
			num = (int)((float)num2 * (float)Screen.width / ((float)Screen.height * 1f));
		}
		this.mTexWidth = 1024;
		this.mTexHeight = 512;
		QLog.Log("Motion Ghost RenderTexture size width = {0}, height = {1}", new object[]
		{
			num,
			num2
		});
	}

	/// <summary>
	/// Textures are allocated once until ReleaseTexture clears mInitedTexture. Every call still
	/// clears all three with pass 2 and rebinds the history, color and falloff, so each Open starts
	/// an empty trail using the current SetArg values.
	/// </summary>
	private void InitTexture()
	{
		if (!this.mInitedTexture)
		{
			if (this.mTexWidth <= 0)
			{
				this.CalculateTexSize();
			}
			RenderTextureFormat format;
			if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf))
			{
				format = RenderTextureFormat.ARGB32;
			}
			else
			{
				format = RenderTextureFormat.ARGB32;
			}
			this.mGhostTex = RenderTexture.GetTemporary(this.mTexWidth, this.mTexHeight, 0, format);
			this.mGhostTex.wrapMode = TextureWrapMode.Clamp;
			this.mGhostTex.isPowerOfTwo = false;
			this.mGhostTex.filterMode = FilterMode.Bilinear;
			this.mAccumulationTex = RenderTexture.GetTemporary(this.mTexWidth, this.mTexHeight, 0, format);
			this.mAccumulationTex.wrapMode = TextureWrapMode.Clamp;
			this.mAccumulationTex.isPowerOfTwo = false;
			this.mAccumulationTex.filterMode = FilterMode.Bilinear;
			this.mPreGhostTex = RenderTexture.GetTemporary(this.mTexWidth, this.mTexHeight, 0, format);
			this.mPreGhostTex.wrapMode = TextureWrapMode.Clamp;
			this.mPreGhostTex.isPowerOfTwo = false;
			this.mPreGhostTex.filterMode = FilterMode.Bilinear;
			this.mInitedTexture = true;
		}
		Graphics.Blit(null, this.mGhostTex, this.mMotionGhostMaterial, 2);
		Graphics.Blit(null, this.mAccumulationTex, this.mMotionGhostMaterial, 2);
		Graphics.Blit(null, this.mPreGhostTex, this.mMotionGhostMaterial, 2);
		this.mMotionGhostMaterial.SetTexture("_PreviousTex", this.mPreGhostTex);
		this.mMotionGhostMaterial.SetFloat("_FallOffFactor", this.mFalloffFactor);
		this.mMotionGhostMaterial.SetColor("_GhostColor", this.mGhostColor);
	}

	private void ReleaseTexture()
	{
		if (this.mAccumulationTex != null)
		{
			RenderTexture.ReleaseTemporary(this.mAccumulationTex);
			this.mAccumulationTex = null;
		}
		if (this.mGhostTex != null)
		{
			// Unbinds the active render target so the ghost texture is not still bound when it
			// returns to the pool.
			RenderTexture.active = null;
			RenderTexture.ReleaseTemporary(this.mGhostTex);
			this.mGhostTex = null;
		}
		if (this.mPreGhostTex != null)
		{
			RenderTexture.ReleaseTemporary(this.mPreGhostTex);
			this.mPreGhostTex = null;
		}
		this.mInitedTexture = false;
	}

	/// <summary>
	/// Call this before Open, since Open pushes color and falloff to the material. Resetting the
	/// sample timer delays the first snapshot by one full interval.
	/// </summary>
	public void SetArg(ModelObject model, Color color, float sampleTime, int textureScale, float falloffFactor, float closeDelay)
	{
		this.mGhostModel = model;
		this.mGhostCameraPrePos = ImageEffectManager.GetMainCamera().transform.position;
		this.mGhostColor = color;
		this.mSampleIntervalTime = sampleTime;
		this.mCurSampleAccumulateTime = 0f;
		this.mTextureScale = textureScale;
		this.mFalloffFactor = falloffFactor;
		this.mCloseDelaytime = closeDelay;
	}

	public void Open()
	{
		if (this.mIsSupported)
		{
			this.mOpen = true;
			base.enabled = true;
			this.InitTexture();
			if (this.mGhostCamera != null)
			{
				this.mGhostCamera.targetTexture = this.mGhostTex;
				this.mGhostCamera.enabled = false;
				this.mGhostCameraTrans.position = ImageEffectManager.GetMainCamera().transform.position;
			}
		}
	}

	/// <summary>
	/// The component stays enabled, so the trail keeps receiving black input and fades until Update
	/// reaches the close delay and calls SetDisable.
	/// </summary>
	public void Close()
	{
		this.mOpen = false;
		this.mCurCloseAccumulateTime = 0f;
		if (this.mGhostCamera != null)
		{
			this.mGhostCamera.targetTexture = null;
			this.mGhostCamera.enabled = false;
		}
	}

	public void SetDisable()
	{
		base.enabled = false;
		this.ReleaseTexture();
		this.mGhostModel = null;
	}

	public void OnDestroy()
	{
		if (this.mGhostCamera != null)
		{
			UnityEngine.Object.DestroyObject(this.mGhostCamera.gameObject);
		}
		this.mGhostCamera = null;
		this.mGhostCameraTrans = null;
		this.mGhostModel = null;
		this.ReleaseTexture();
	}

	/// <summary>
	/// While open, elapsed time adds up until it reaches mSampleIntervalTime; then the camera is
	/// enabled for one frame, and OnRenderImage turns it off again. At 0.15 s and 60 fps, that is
	/// about one snapshot every ten frames.
	/// </summary>
	public void Update()
	{
		if (this.mGhostCamera != null)
		{
			this.mGhostCameraTrans.position = ImageEffectManager.GetMainCamera().transform.position;
		}
		if (this.mOpen)
		{
			if (this.mGhostCamera != null && !this.mGhostCamera.enabled)
			{
				if (this.mCurSampleAccumulateTime >= this.mSampleIntervalTime)
				{
					this.mCurSampleAccumulateTime = 0f;
					this.mGhostCamera.enabled = true;
					return;
				}
				this.mCurSampleAccumulateTime += Time.deltaTime;
				return;
			}
		}
		else
		{
			if (this.mCurCloseAccumulateTime >= this.mCloseDelaytime)
			{
				this.SetDisable();
				return;
			}
			this.mCurCloseAccumulateTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Passes the screen shift of the ghost camera position since the last frame, divided by the
	/// screen size. For example, x going from 640 to 600 on a 1280-pixel screen gives 0.03125.
	/// </summary>
	public void OnPreRender()
	{
		if (ImageEffectManager.GetMainCamera() != null && this.mGhostModel != null)
		{
			Vector3 position = this.mGhostCameraTrans.position;
			this.mCurScreenPos = ImageEffectManager.GetMainCamera().WorldToScreenPoint(position);
			this.mPreScreenPos = ImageEffectManager.GetMainCamera().WorldToScreenPoint(this.mGhostCameraPrePos);
			this.mMotionGhostMaterial.SetFloat("_CameraXOffset", (this.mPreScreenPos.x - this.mCurScreenPos.x) / (float)Screen.width);
			this.mMotionGhostMaterial.SetFloat("_CameraYOffset", (this.mPreScreenPos.y - this.mCurScreenPos.y) / (float)Screen.height);
			this.mGhostCameraPrePos = position;
		}
	}

	public void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (source != null && (source.width <= 0 || source.height <= 0))
		{
			QLog.LogWarning("MotionGhost OnRenderImage source width or height <= 0", new object[0]);
			return;
		}
		if (destination != null && (destination.width <= 0 || destination.height <= 0))
		{
			QLog.LogWarning("MotionGhost OnRenderImage destination width or height <= 0", new object[0]);
			return;
		}
		if (this.mGhostCamera != null)
		{
			this.CalculatemotionGhost(source, destination);
			this.mGhostCamera.enabled = false;
			return;
		}
		Graphics.Blit(source, destination);
	}

	/// <summary>
	/// A sample frame feeds the fresh snapshot into pass 0, and any other frame feeds black. The
	/// result is copied into mPreGhostTex, bound as _PreviousTex for the next frame, and pass 1
	/// composites onto the destination.
	/// </summary>
	private void CalculatemotionGhost(RenderTexture source, RenderTexture destination)
	{
		if (this.mGhostCamera.enabled)
		{
			this.mAccumulationTex.DiscardContents();
			Graphics.Blit(this.mGhostTex, this.mAccumulationTex, this.mMotionGhostMaterial, 0);
		}
		else
		{
			this.mAccumulationTex.DiscardContents();
			Graphics.Blit(Texture2D.blackTexture, this.mAccumulationTex, this.mMotionGhostMaterial, 0);
		}
		this.mPreGhostTex.DiscardContents();
		Graphics.Blit(this.mAccumulationTex, this.mPreGhostTex);
		Graphics.Blit(source, destination, this.mMotionGhostMaterial, 1);
	}

	public Material mMotionGhostMaterial;

	public float mFalloffFactor = 0.97f;

	public Color mGhostColor = new Color(1f, 1f, 1f, 1f);

	private float mCloseDelaytime = 2f;

	public float mSampleIntervalTime = 0.15f;

	public int mTextureScale = 2;

	private float mCurCloseAccumulateTime;

	private float mCurSampleAccumulateTime;

	/// <summary>
	/// A value of -1 marks the size as not yet computed, so the size is computed only once.
	/// </summary>
	private int mTexWidth = -1;

	private int mTexHeight = -1;

	private Camera mGhostCamera;

	private Transform mGhostCameraTrans;

	private RenderTexture mAccumulationTex;

	private RenderTexture mGhostTex;

	private RenderTexture mPreGhostTex;

	private Vector3 mPreScreenPos;

	private Vector3 mCurScreenPos;

	private ModelObject mGhostModel;

	private Vector3 mGhostCameraPrePos;

	private bool mOpen;

	private bool mIsSupported;

	private bool mInitedTexture;
}
