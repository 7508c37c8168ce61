// The program's own UI.PostUIDiscolorMaterial: UI post material that shifts colours by a scale.
using UnityEngine;

namespace UI
{
    public class PostUIDiscolorMaterial : BasePostUIMaterial
    {
        [Range(0, 1f)] public float scale = 0f;

        /// <summary>
        /// The property id is looked up once and reused for every SetFloat.
        /// </summary>
        private static readonly int ScaleId = Shader.PropertyToID("_Scale");

        private Shader m_shader;
        /// <summary>
        /// Created on first access of Material.
        /// </summary>
        private Material m_materal;

        protected override string ShaderName
        {
            get { return "UI/Discolor"; }
        }

        protected override Shader Shader
        {
            get
            {
                // UnityEngine.Object's bool test also treats a destroyed shader as missing, so it
                // is fetched again.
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
                    // scale is pushed only when the material is created. Later changes reach the
                    // shader only through SetValue, not by writing the field.
                    m_materal.SetFloat(ScaleId, scale);
                }
                return m_materal;
            }
        }

        public void SetValue(float value)
        {
            scale = value;
            // Going through the Material getter creates the material first if needed.
            Material.SetFloat(ScaleId, scale);
        }
    }
}
