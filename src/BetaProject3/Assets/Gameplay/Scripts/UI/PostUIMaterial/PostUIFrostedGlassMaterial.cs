// The program's own UI.PostUIFrostedGlassMaterial: UI post material that blurs what is behind the UI (frosted glass) by a scale.
using UnityEngine;

namespace UI
{
    public class PostUIFrostedGlassMaterial : BasePostUIMaterial
    {
        /// <summary>
        /// The blur amount runs from 0 to 10.
        /// </summary>
        [Range(0, 10f)] public float scale = 1f;

        private Shader m_shader;
        private Material m_materal;

        protected override string ShaderName
        {
            get { return "UI/FrostedGlass"; }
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
                    m_materal = CreateMaterial(Shader);
                    // The keyword is enabled once at creation, selecting the shader's fast-blur
                    // variant.
                    m_materal.EnableKeyword(UIShaderConst.Keyword_UNITY_UI_FASTBLUR);
                    // scale reaches the shader only here and in SetValue.
                    m_materal.SetFloat(UIShaderConst.BlurFactor, scale);
                }
                return m_materal;
            }
        }

        public void SetValue(float value)
        {
            scale = value;
            // Going through the Material getter builds the material, keyword included, if it does
            // not exist yet.
            Material.SetFloat(UIShaderConst.BlurFactor, scale);
        }
    }
}
