/*
 * Drives a linear-dodge UI material whose shader and material are cached statically and shared by
 * every instance. Color and weight reach the material's _Color and _Weight through OnValidate,
 * SetColor and SetWeight. None of these do anything, not even storing the value, until the
 * Material getter has built it. Shine tweens the weight up to 1 and back to 0 with DOTween,
 * sending each step through SetWeight.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LuaInterface;
using UnityEngine;

namespace UI
{
	[AddComponentMenu("[ExUI]/材质/PostUILinearDodgeMaterial")]
	public class PostUILinearDodgeMaterial : BasePostUIMaterial
	{
		[Header("线性减淡权重")] [Range(0, 1f)] public float weight = 0;
		public Color color = new Color(1f,1f,1f,1f);

		private static Shader m_shader;
		private static Material m_materal;

		protected override string ShaderName
		{
			get { return "UI/LinearDodge"; }
		}

		protected override Shader Shader
		{
			get
			{
				if (!m_shader)
				{
					m_shader = GetShader(ShaderName);
				}

				return m_shader;
			}
		}

		protected override Material Material
		{
			get
			{
				if (!m_materal)
				{
					// No color or weight is written at creation; they arrive through the setters
					// or OnValidate.
					m_materal = CreateMaterial(Shader);
				}

				return m_materal;
			}
		}

		private void OnValidate()
		{
			if (!m_materal)
			{
				return;
			}

			m_materal.SetColor("_Color", color);
			m_materal.SetFloat("_Weight", weight);
		}

		public void SetColor(Color col)
		{
			if (!m_materal)
			{
				return;
			}

			color = col;
			m_materal.SetColor("_Color", color);
		}

		public void SetWeight(float weight)
		{
			if (!m_materal)
			{
				return;
			}

			this.weight = weight;
			m_materal.SetFloat("_Weight", this.weight);
		}

		public void Shine(float duration)
		{
			// Each half takes duration/2, so 0.6 s gives 0.3 s rising and then 0.3 s falling. The
			// fall is created only in the rise's OnComplete.
			_Shine(0, 1, duration / 2f)
				.SetEase(Ease.OutExpo)
				.OnComplete(()=>
				{
					_Shine(1, 0, duration / 2f).SetEase(Ease.OutExpo);
				});
		}

		[DoNotToLua]
		private TweenerCore<float,float,FloatOptions> _Shine(float start, float to, float duration)
		{
			// The getter returns the fixed start value, so the tween begins there rather than at
			// the current weight.
			return DOTween.To(()=>start, SetWeight, to, duration);
		}
	}
}
