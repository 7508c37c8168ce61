/*
 * Runs a timed screen-space wave distortion over the rendered image. Init stores the parameters,
 * records the start time, builds the material once from a shader found through ShaderManager, and
 * sends the fixed shader values. DoPostRender runs every frame: it sets the current wave distance
 * from elapsed time and blits source to destination through the material. DoUpdate reports whether
 * the effect is still alive, and fires the Lua end callback once when it expires.
 */
using LuaInterface;
using UnityEngine;

public class PostWaterWaveEffect
{
    public float				distanceFactor =	60		;	///< 距离系数
    public float				timeFactor =	-30     ;	///< 时间系数
    public float				totalFactor =	1.0f    ;	///< 整体系数
    public float				waveWidth =		0.3f    ;	///< 波的宽度
	public float				waveSpeed =		0.6f    ;	///< 波的扩散速度

    private float 				waveStartTime			;   ///< 水波开始时间
	private Material 			mMaterial				;   ///< 水波材质
	/// <summary>
	/// Static, so every instance shares this property ID; it is assigned only by the instance that
	/// first creates its material.
	/// </summary>
	private static int			curWAveDis				;   ///< 当前波的距离
	private LuaFunction         mEndCallBack			;	///< 结束回调

	public bool DoUpdate() 
	{
		// The 3-second lifetime runs from the waveStartTime set in Init and does not depend on
		// waveSpeed. Nulling the callback after the call means it fires once, and later calls
		// simply return false.
		if (Time.time - waveStartTime > 3.0f) {
			if (mEndCallBack != null) {
                mEndCallBack.Call();
                mEndCallBack.Dispose();
                mEndCallBack = null;
			}
			return false;
		}
		return true;
	}

	public void Init(float distanceFactor, float timeFactor, float totalFactor, float waveWidth, float waveSpeed, LuaFunction endCallBack) 
	{
		this.distanceFactor = distanceFactor;					//设置距离系数
		this.timeFactor = timeFactor;
		this.totalFactor = totalFactor;
		this.waveWidth = waveWidth;
		this.waveSpeed = waveSpeed;
		mEndCallBack = endCallBack;

		waveStartTime = Time.time;
		// The material is built once and reused across repeated Init calls; later calls only reset
		// the start time and shader values.
		if (mMaterial == null) {
			Shader shader = Singleton<ShaderManager>.Instance.FindShader("T1/FX/ScreenWaterWaveEffect", true);
			if(shader == null) {
				QLog.LogWarning("ScreenDistortionEffect T1/FX/PostWaterWaveEffect shader create failed");
				// Returning here leaves mMaterial null and skips sending the shader values.
				return;
			}
			mMaterial = new Material(shader);
			mMaterial.hideFlags = HideFlags.DontSave;				//材质不加入生存cycle
			curWAveDis = Shader.PropertyToID("_curWaveDis");		//获取shader参数 id 提升效率
		}

		//传入参数
		mMaterial.SetFloat("_distanceFactor", distanceFactor);
		mMaterial.SetFloat("_timeFactor", timeFactor);
		mMaterial.SetFloat("_totalFactor", totalFactor);
		mMaterial.SetFloat("_waveWidth", waveWidth);
	}

	//实现post process 效果
	[DoNotToLua]
	public void DoPostRender(RenderTexture source, RenderTexture destination) 
	{
		// The wave distance grows linearly with time, for example 1.5 s after Init with waveSpeed
		// 0.6 gives 0.9.
		float now = (Time.time - waveStartTime) * waveSpeed;
		mMaterial.SetFloat(curWAveDis, now);

		//进行渲染
		Graphics.Blit(source, destination, mMaterial);
	}
}
