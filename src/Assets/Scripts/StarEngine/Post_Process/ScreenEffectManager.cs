/*
 * Static entry point that forwards screen-effect requests to a PostRenderEffect component on the
 * main camera. These cover bloom, fog, fast-scene, shadows, channel mixing, motion blur, water
 * wave, LUT, depth of field, colour grading, FXAA and screen wave. Init caches Camera.main's
 * GameObject and finds or adds the component, and most entry points call it first and do nothing,
 * or return null, when there is no main camera. The cached camera and component are static and
 * shared, and ClearPostEffect destroys the component and clears both so the next call binds again.
 * Lens flare and circle shadows skip Init.
 */
using LuaInterface;
using UnityEngine;

/// <summary>
/// 屏幕效果管理器
/// </summary>
public class ScreenEffectManager : MonoBehaviour {
	
	/// <summary>
	/// Returns false only when no main camera can be found; Unity's null check makes a destroyed
	/// camera be resolved again from Camera.main.
	/// </summary>
	static private bool Init()
	{
		if (m_mainCamera == null && Camera.main != null)
		{
			m_mainCamera = Camera.main.gameObject;
		}

		if( m_mainCamera == null )
		{
			return false;
		}
		
		// Finding before adding keeps a single PostRenderEffect on the camera.
		if ( m_PostRenderEffect == null)
		{
			m_PostRenderEffect = m_mainCamera.GetComponent (typeof(PostRenderEffect)) as PostRenderEffect;
			if (m_PostRenderEffect == null)
			{
				m_PostRenderEffect = m_mainCamera.AddComponent (typeof(PostRenderEffect)) as PostRenderEffect;
    		}
        }

		
		return true;
	}
    
	static public void ClearPostEffect()
	{
		// Only clears when both are cached; otherwise the cached values are left as they are.
		if( m_PostRenderEffect == null )
		{
			return ;
		}
		
		if( m_mainCamera == null )
		{
			return ;
		}

		// Unity's Destroy removes the component at the end of the frame, while the references are
		// cleared right away.
		Destroy(m_PostRenderEffect);
		m_mainCamera= null;
		m_PostRenderEffect= null;
	
	}

	/// <summary>
	/// 是否打开泛光效果
	/// </summary>
	static public void OpenBloom(bool isOpenBloom
		                        ,float intensity
		                        ,float threshold
		                        ,float softThreshold
		                        ,float anamorphicRatio
		                        ,float diffusion
		                        ,Color bloomAddColor
								,bool isFastMode
		                        )
	{
		if(!Init())
		{	
			return ;
		}
		
		m_PostRenderEffect.OpenBloom(isOpenBloom);
		// The bloom parameters are applied only when turning bloom on; when turning it off they
		// are ignored.
		if(isOpenBloom)
		{
			m_PostRenderEffect.ChangeBloomInfo(intensity,
												threshold,
												softThreshold,
												anamorphicRatio,
												diffusion,
												bloomAddColor,
												isFastMode);
		}
	}

	/// <summary>
	/// 是否打开泛光效果 测试函数
	/// </summary>
	static public void TestBloom(int bloomtesttype)
	{
		if(!Init())
		{	
			return ;
		}
		m_PostRenderEffect.TestBloom(bloomtesttype);
	}

	/// <summary>
	/// 测试函数
	/// </summary>
	static public void TestFog(int fogtesttype)
	{
		if(!Init())
		{	
			return ;
		}
		m_PostRenderEffect.TestFog(fogtesttype);
	}

	/// <summary>
	/// 是否打开雾效果
	/// </summary>
	static public void OpenFog(bool isOpenFog
		                        ,float globalDensity
		                        ,float startHeight
		                        ,float heightFallOff
		                        ,float startDistance
		                        ,float distanceFallOff
		                        ,Color fogColor
								,bool is_linear_h
								,bool is_linear_d
		                        )
	{
		if(!Init())
		{	
			return ;
		}
		m_PostRenderEffect.OpenFog(isOpenFog);
		if(isOpenFog)
		{
			m_PostRenderEffect.ChangeFogInfo(globalDensity,
												startHeight,
												heightFallOff,
												startDistance,
												distanceFallOff,
												fogColor,
												is_linear_h,
												is_linear_d);
		}
	}

	/// <summary>
	/// 打开快速天空近平面视坐标计算
	/// </summary>
	static public void OpenFastScene(bool isOpenFastScene)
	{
		if(!Init())
		{	
			return ;
		}
		m_PostRenderEffect.OpenFastScene(isOpenFastScene, 0);
	}

	[DoNotToLua]
	static public void CheckFastScene()
	{
		if(!Init())
		{	
			return ;
		}
		m_PostRenderEffect.ChangeFastSceneInfo();
	}

	/// <summary>
	/// 是否打开太阳光晕效果
	/// </summary>
	static public void OpenLensFlare(bool isOpenLensFlare)
	{
		// Unlike the other methods, this does not call Init, so it never adds PostRenderEffect; it
		// only needs the camera.
		if( m_mainCamera == null && Camera.main != null )
		{
			m_mainCamera = Camera.main.gameObject;
		}

		if( m_mainCamera == null )
		{
			return ;
		}

		FlareLayer flareLayer = m_mainCamera.GetComponent (typeof(FlareLayer)) as FlareLayer;
		if (flareLayer == null)
		{
			flareLayer = m_mainCamera.AddComponent (typeof(FlareLayer)) as FlareLayer;
		}

		flareLayer.enabled = isOpenLensFlare;
		
	}

	/// <summary>
	/// 是否打开阴影效果
	/// </summary>
	static private Matrix4x4 shadowMatri = Matrix4x4.identity;
	/// <summary>
	/// Records which kind of shadow the last OpenShadow chose, so that CloseShadow undoes that
	/// kind.
	/// </summary>
	static private bool m_isCircleShadow = false;
	static public void OpenShadow(ModelObject target, Vector3 lightOffset, Color shadowColor, int shadowMapSize = 512, float orthoSize = 0f)
	{
		// A map size of 0 selects the texture-based shadow on the model and skips Init; with a
		// null target the flag is left unchanged and nothing happens.
		if(shadowMapSize == 0)
		{
			if (target != null)
			{
				// 打开由贴图组成的阴影
				m_isCircleShadow = true;
				target.OpenCircleShadow(true);
			}
			return;
		}

		if(!Init())
		{	
			return ;
		}
		m_isCircleShadow = false;

		m_PostRenderEffect.OpenShadow(target, lightOffset, shadowColor, shadowMapSize, orthoSize);
	}

	/// <summary>
	/// 关闭阴影
	/// </summary>
	static public void CloseShadow(ModelObject target)
	{
		// A circle shadow is turned off only on the target passed in; otherwise the component's
		// shadow is closed if the component exists, without calling Init.
		if (m_isCircleShadow)
		{
			if (target != null)
			{
				target.OpenCircleShadow(false);
			}
			return;
		}

		if (m_PostRenderEffect)
		{
			m_PostRenderEffect.CloseShadow();
		}
	}

	static GameObject m_mainCamera = null;
	static PostRenderEffect m_PostRenderEffect = null;

	/// <summary>
	/// 是否打开混色效果
	/// </summary>
	static public void OpenChannelMixer(bool is_open , float[] mixerColor)
	{
		
		if(!Init())
		{	
			return ;
		}
		if(!is_open)
		{
			m_PostRenderEffect.OpenChannelMixer(false);
			return;
		}
		else
		{
			
			// With fewer than 9 values nothing changes, and the mixer keeps its previous state.
			if(mixerColor.Length < 9)
				return ;
			m_PostRenderEffect.OpenChannelMixer(true);
			m_PostRenderEffect.ChangeChannelMixerColor(mixerColor);
		}
	}

	/// <summary>
	/// 用lua函数 更新矩阵的光源坐标
	/// </summary>
	static public void ChangeSceneInfo(float[] shadowMatriList)
	{
		// With 12 or more values, they fill rows 0 to 2 in row-major order (0–3, 4–7, 8–11), and
		// the static matrix is published globally as _gWorldToShadow; row 3 is never set and keeps
		// its identity values (0, 0, 0, 1). With fewer than 12 values the call is ignored.
		if(shadowMatriList.Length < 12)
			return ;
		shadowMatri.SetRow(0, new Vector4(shadowMatriList[0],shadowMatriList[1],shadowMatriList[2],shadowMatriList[3]));
		shadowMatri.SetRow(1, new Vector4(shadowMatriList[4],shadowMatriList[5],shadowMatriList[6],shadowMatriList[7]));
		shadowMatri.SetRow(2, new Vector4(shadowMatriList[8],shadowMatriList[9],shadowMatriList[10],shadowMatriList[11]));
		Shader.SetGlobalMatrix("_gWorldToShadow", shadowMatri);
	}

    /// <summary>
    /// 打开径向模糊效果
    /// </summary>
    static public PostMotionBlurEffect OpenMotionBlurEffect(bool open, int downSampleCount, float SampleDist, float SampleStrength, float lastTime, float delayTime, LuaFunction callBack)
    {
        if(!Init())
        {	
            return null;
        }

		// Returns the component's effect object, or null when there is no main camera.
		return m_PostRenderEffect.OpenMotionBlurEffect(open, downSampleCount, SampleDist, SampleStrength, lastTime, delayTime, callBack);

    }
	
    /// <summary>
    /// 开始水波纹扩散效果
    /// </summary>
    static public PostWaterWaveEffect OpenWaterWaveEffect(bool open, float distanceFactor, float timeFactor, float totalFactor, float waveWidth, float waveSpeed, LuaFunction endCallBack)
    {
        if(!Init())
        {	
            return null;
        }

		// Returns the component's PostWaterWaveEffect, or null when there is no main camera.
		return m_PostRenderEffect.OpenWaterWaveEffect(open, distanceFactor, timeFactor, totalFactor, waveWidth, waveSpeed, endCallBack);
    }

    static public void OpenLut(bool isOpenLut, string dir, string texture, float blend)
    {
        if(!Init())
        {	
            return ;
        }

        m_PostRenderEffect.OpenLut(isOpenLut);
        // The LUT settings are applied only when enabling it.
        if(isOpenLut)
        {
            m_PostRenderEffect.ChangeLutInfo(dir, texture, blend);
        }

    }

    static public void OpenPostDofEffect(bool open, ModelObject model, float dist, float range, float blurSpread, int blurIteration, int blurSample)
    {
        if(!Init())
        {	
            return ;
        }

        m_PostRenderEffect.OpenPostDofEffect(open, model, dist, range, blurSpread, blurIteration, blurSample);
    }

	//将彩色画面转化为灰色画面
	static public void SetColourScreenEffect(bool isOpen, float saturation, float brightness, float contrast)
	{
		if(!Init())
        {	
			return ;
		}
		m_PostRenderEffect.ChangeColourScreenInfo(isOpen, saturation, brightness, contrast);
	}

    static public void OpenAntiAliasing(bool isOpen)
    {
        if(!Init())
        {   
            return;
        }

        m_PostRenderEffect.OpenFXAA(isOpen);
    }

    static public void OpenScreenWaveEffect(bool isOpen, Vector2 center, float distanceFactor, float timeFactor, float totalFactor, float waveWidth)
    {
        if(!Init())
        {
            return;
        }

        m_PostRenderEffect.OpenScreenWaveEffect(isOpen);
        // The wave parameters are applied only when opening the effect.
        if (isOpen)
        {
            m_PostRenderEffect.ChangeScreenWaveEffectInfo(center, distanceFactor, timeFactor, totalFactor, waveWidth);
        }
    }
	
}
