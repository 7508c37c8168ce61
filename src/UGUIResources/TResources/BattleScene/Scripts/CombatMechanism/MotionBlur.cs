/*
 * Blends each rendered frame with a stored history of earlier frames to smear motion. It works
 * either over the whole image or, in ObjectGhost mode, only on user-layer objects that a hidden
 * helper camera draws into the velocity texture. Awake builds the material and, in ghost mode,
 * that camera, and InitTexture binds screen-sized pooled textures to the material. Each frame,
 * OnPreRender lines up the helper camera and passes the camera shift. OnRenderImage then copies
 * the image straight through, or runs the accumulate, optional extra blur and composite passes
 * while the IsObjectMoving subscriber returns true.
 */
using System;
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	/// <summary>
	/// Unity calls Awake before OnEnable, so the material exists by the time OnEnable calls
	/// InitTexture.
	/// </summary>
	public void Awake()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			Debug.Log("Disabling the Motion Blur. Image effects are not supported !");
			base.enabled = false;
			return;
		}
		this.Init();
	}

	/// <summary>
	/// The effect runs only on frames where a subscriber exists and returns true; with no
	/// subscriber every frame is copied through unchanged.
	/// </summary>
	public event MotionBlur.IsObjectMovingEvent IsObjectMoving;

	private void Init()
	{
		this.InitCommon();
		this.InitTexture();
	}

	/// <summary>
	/// needBlur ends up true only in FullScreen mode, so only that mode uses the extra blur passes
	/// and their texture; ghost mode gets the helper camera instead.
	/// </summary>
	private void InitCommon()
	{
		this.needBlur = false;
		Shader shader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/MotionBlur", true);
		this.motionBlurMaterial = new Material(shader);
		if (this.mode == MotionBlur.MotionBlurType.ObjectGhost)
		{
			this.velocityCamera = new GameObject("MotionBlurCamera", new Type[]
			{
				typeof(Camera)
			}).GetComponent<Camera>();
			return;
		}
		this.needBlur = true;
	}

	/// <summary>
	/// Releasing first means the calls from Awake and OnEnable never hold two sets of pooled
	/// textures. Only velocity gets a depth buffer, because a camera renders into it. Material
	/// values are pushed only here, so inspector changes take effect on the next enable.
	/// </summary>
	private void InitTexture()
	{
		this.ReleaseTexture();
		if (this.mode == MotionBlur.MotionBlurType.ObjectGhost)
		{
			this.velocity = RenderTexture.GetTemporary(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
			this.velocity.wrapMode = TextureWrapMode.Clamp;
			this.velocity.useMipMap = false;
			this.velocity.isPowerOfTwo = false;
			this.velocity.filterMode = FilterMode.Bilinear;
		}
		this.accumulation = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
		this.accumulation.wrapMode = TextureWrapMode.Clamp;
		this.accumulation.useMipMap = false;
		this.accumulation.isPowerOfTwo = false;
		this.accumulation.filterMode = FilterMode.Bilinear;
		this.prev = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
		this.prev.wrapMode = TextureWrapMode.Clamp;
		this.prev.useMipMap = false;
		this.prev.isPowerOfTwo = false;
		this.prev.filterMode = FilterMode.Bilinear;
		this.motionBlurMaterial.SetTexture("_PreviousTex", this.prev);
		this.motionBlurMaterial.SetTexture("_AccumulationTex", this.accumulation);
		this.motionBlurMaterial.SetFloat("_MotionBlurAmount", Mathf.Clamp(this.motionBlurAmount, 0f, 1f));
		this.motionBlurMaterial.SetFloat("_Intensity", this.intensity);
		if (this.needBlur && this.extraBlurIterations > 0)
		{
			this.blur = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
			this.blur.wrapMode = TextureWrapMode.Clamp;
			this.blur.useMipMap = false;
			this.blur.isPowerOfTwo = false;
			this.blur.filterMode = FilterMode.Bilinear;
			this.motionBlurMaterial.SetFloat("_ExtraBlurSpread", this.extraBlurSpread);
		}
	}

	private void ReleaseTexture()
	{
		if (this.accumulation != null)
		{
			RenderTexture.ReleaseTemporary(this.accumulation);
			this.accumulation = null;
		}
		if (this.velocity != null)
		{
			RenderTexture.ReleaseTemporary(this.velocity);
			this.velocity = null;
		}
		if (this.prev != null)
		{
			RenderTexture.ReleaseTemporary(this.prev);
			this.prev = null;
		}
		if (this.blur != null)
		{
			RenderTexture.ReleaseTemporary(this.blur);
			this.blur = null;
		}
	}

	public void OnEnable()
	{
		// Makes the next blurred frame seed the history instead of blending against whatever the
		// fresh textures hold.
		this.initTex = true;
		this.InitTexture();
		if (this.velocityCamera != null)
		{
			this.velocityCamera.targetTexture = this.velocity;
			this.velocityCamera.enabled = true;
		}
	}

	public void OnDisable()
	{
		if (this.velocityCamera != null)
		{
			this.velocityCamera.enabled = false;
		}
		this.ReleaseTexture();
	}

	public void OnDestroy()
	{
		if (this.velocityCamera != null)
		{
			UnityEngine.Object.DestroyObject(this.velocityCamera.gameObject);
		}
		this.velocityCamera = null;
		this.ReleaseTexture();
	}

	/// <summary>
	/// The helper camera copies the main camera, then sees only the user layer, clears to
	/// transparent and gets a depth one lower. It therefore renders first, and velocity holds this
	/// frame's objects before OnRenderImage reads them.
	/// </summary>
	public void OnPreRender()
	{
		if (this.mode == MotionBlur.MotionBlurType.ObjectGhost && base.GetComponent<Camera>() != null && this.velocityCamera != null)
		{
			this.velocityCamera.CopyFrom(base.GetComponent<Camera>());
			this.velocityCamera.backgroundColor = Color.clear;
			this.velocityCamera.clearFlags = CameraClearFlags.SolidColor;
			this.velocityCamera.renderingPath = RenderingPath.Forward;
			this.velocityCamera.targetTexture = this.velocity;
			this.velocityCamera.rect = this.normalizedRect;
			this.velocityCamera.cullingMask = 1 << CommonConst.UserLayer;
			this.velocityCamera.depth = base.GetComponent<Camera>().depth - 1f;
			// The shift is the screen movement of the world origin since the last frame, divided
			// by the screen size and scaled by interval. For example, x going from 500 to 490 on a
			// 1000-pixel screen with interval 55 gives (500-490)/1000*55 = 0.55.
			this.curScreenPos = base.GetComponent<Camera>().WorldToScreenPoint(Vector3.zero);
			this.motionBlurMaterial.SetFloat("_CameraXOffset", (this.preScreenPos.x - this.curScreenPos.x) / (float)Screen.width * (float)this.interval);
			this.motionBlurMaterial.SetFloat("_CameraYOffset", (this.preScreenPos.y - this.curScreenPos.y) / (float)Screen.height * (float)this.interval);
			this.preScreenPos = this.curScreenPos;
		}
	}

	public void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (source != null && (source.width <= 0 || source.height <= 0))
		{
			QLog.LogWarning("MotionBlur OnRenderImage source width or height <= 0", new object[0]);
			return;
		}
		if (destination != null && (destination.width <= 0 || destination.height <= 0))
		{
			QLog.LogWarning("MotionBlur OnRenderImage destination width or height <= 0", new object[0]);
			return;
		}
		if (this.IsObjectMoving != null && this.IsObjectMoving())
		{
			this.calculateMotionBlur(source, destination);
			return;
		}
		Graphics.Blit(source, destination);
	}

	private void calculateMotionBlur(RenderTexture source, RenderTexture destination)
	{
		// On the seed frame, FullScreen copies the current image into the history, and ghost mode
		// fills all three textures with pass 4.
		if (this.initTex)
		{
			if (this.mode == MotionBlur.MotionBlurType.FullScreen)
			{
				Graphics.Blit(source, this.accumulation);
			}
			else
			{
				Graphics.Blit(null, this.velocity, this.motionBlurMaterial, 4);
				Graphics.Blit(null, this.accumulation, this.motionBlurMaterial, 4);
				Graphics.Blit(null, this.prev, this.motionBlurMaterial, 4);
			}
		}
		// After seeding, pass 1 renders into accumulation with prev bound as _PreviousTex, and the
		// result is copied into prev as the next frame's history. Pass 2 then composites onto the
		// destination.
		if (this.mode == MotionBlur.MotionBlurType.FullScreen)
		{
			if (!this.initTex)
			{
				this.accumulation.DiscardContents();
				Graphics.Blit(source, this.accumulation, this.motionBlurMaterial, 1);
				this.checkAndApplyBlur(ref this.accumulation);
				this.prev.DiscardContents();
				Graphics.Blit(this.accumulation, this.prev);
			}
			Graphics.Blit(source, destination, this.motionBlurMaterial, 2);
		}
		else if (this.mode == MotionBlur.MotionBlurType.ObjectGhost)
		{
			// Same flow, but the history is built from the helper camera's velocity texture and
			// composited with pass 3.
			if (!this.initTex)
			{
				this.accumulation.DiscardContents();
				Graphics.Blit(this.velocity, this.accumulation, this.motionBlurMaterial, 1);
				this.checkAndApplyBlur(ref this.accumulation);
				this.prev.DiscardContents();
				Graphics.Blit(this.accumulation, this.prev);
			}
			Graphics.Blit(source, destination, this.motionBlurMaterial, 3);
		}
		// initTex is cleared only here, so it stays set through frames where nothing moves, until
		// the first blurred frame.
		if (this.initTex)
		{
			this.initTex = false;
		}
	}

	/// <summary>
	/// Ping-pongs between the given texture and blur, because a blit cannot read and write the same
	/// texture. Even iterations write blur from source, and odd ones write source from blur. It
	/// runs under the same condition that allocated blur in InitTexture.
	/// </summary>
	private void checkAndApplyBlur(ref RenderTexture source)
	{
		if (this.needBlur && this.extraBlurIterations > 0)
		{
			for (int i = 0; i < this.extraBlurIterations; i++)
			{
				if (i % 2 == 0)
				{
					this.blur.DiscardContents();
					Graphics.Blit(source, this.blur, this.motionBlurMaterial, 0);
				}
				else
				{
					source.DiscardContents();
					Graphics.Blit(this.blur, source, this.motionBlurMaterial, 0);
				}
			}
			if (this.extraBlurIterations % 2 == 0)
			{
				source.DiscardContents();
				Graphics.Blit(this.blur, source);
			}
		}
	}

	public MotionBlur.MotionBlurType mode = MotionBlur.MotionBlurType.ObjectGhost;

	public Material motionBlurMaterial;

	private Camera velocityCamera;

	public float motionBlurAmount = 0.5f;

	private RenderTexture accumulation;

	private RenderTexture velocity;

	private RenderTexture prev;

	public int extraBlurIterations = 2;

	private RenderTexture blur;

	public float extraBlurSpread = 1f;

	public float intensity = 4f;

	public int interval = 55;

	private bool initTex;

	private Rect normalizedRect = new Rect(0f, 0f, 1f, 1f);

	private bool needBlur;

	/// <summary>
	/// Screen position of the world origin at the last OnPreRender, used as the baseline for the
	/// next shift.
	/// </summary>
	private Vector3 preScreenPos;

	private Vector3 curScreenPos;

	public delegate bool IsObjectMovingEvent();

	public enum MotionBlurType
	{
		FullScreen,
		ObjectGhost
	}
}
