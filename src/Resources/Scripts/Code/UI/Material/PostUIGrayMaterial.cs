/*
 * Provides a grayscale UI material for the base class. The UI/DefaultGray shader and one material
 * built from it sit in static fields, so all instances of this component share them. The first
 * access to Material builds it with that instance's luminance and the grayscale keyword.
 * OnValidate copies later inspector edits onto it.
 */
using UnityEngine;

namespace UI
{
    [AddComponentMenu("[ExUI]/材质/PostUIGrayMaterial")]
    public class PostUIGrayMaterial : BasePostUIMaterial
    {
        [Header("亮度")] [Range(0, 5f)] public float luminance = 1f;

        private static Shader m_shader;
        private static Material m_materal;

        protected override string ShaderName
        {
            get { return "UI/DefaultGray"; }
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
                    // The material is built only once. Instances that read it later reach it with
                    // their own luminance only through OnValidate.
                    m_materal = CreateMaterial(Shader);

                    m_materal.SetFloat(UIShaderConst.Luminance, luminance);
                    m_materal.EnableKeyword("UNITY_UI_GRAYSCALE");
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

			m_materal.SetFloat(UIShaderConst.Luminance, luminance);
			m_materal.EnableKeyword("UNITY_UI_GRAYSCALE");
		}
	}
}
