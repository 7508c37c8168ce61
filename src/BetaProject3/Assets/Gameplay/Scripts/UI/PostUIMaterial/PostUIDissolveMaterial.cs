// The program's own UI.PostUIDissolveMaterial: UI post material that dissolves the UI along a noise map.
using UnityEngine;

namespace UI
{
    public class PostUIDissolveMaterial : BasePostUIMaterial
    {
        [Range(0, 1f)] public float dissolveValue = 0f;
        public float colorFactor = 1f;

        private static readonly int DissolveId = Shader.PropertyToID("_Dissolve");
        private static readonly int ColorFactorId = Shader.PropertyToID("_ColorFactor");
        private static readonly int DissolveMapId = Shader.PropertyToID("_DissolveMap");

        private Shader m_shader;
        private Material m_materal;
        /// <summary>
        /// Key of the asset reference held on the current dissolve map, or null when none is held.
        /// </summary>
        private string m_mapAssetKey;

        protected override string ShaderName
        {
            get { return "UI/Dissolve"; }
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
                    // Initial values are pushed once at creation. Later changes go through the
                    // setter methods.
                    m_materal.SetFloat(DissolveId, dissolveValue);
                    m_materal.SetFloat(ColorFactorId, colorFactor);
                }
                return m_materal;
            }
        }

        public void SetDissolveValue(float value)
        {
            dissolveValue = value;
            Material.SetFloat(DissolveId, dissolveValue);
        }

        public void SetColorFactor(float value)
        {
            colorFactor = value;
            Material.SetFloat(ColorFactorId, colorFactor);
        }

        // The noise map is the UI texture pName in the folder pMapType ("uitexture/<pMapType>").
        public void SetDissolveMap(string pName, string pMapType)
        {
            // The previous map's reference is dropped before the new load, so at most one
            // reference is held at a time.
            ReleaseMap();
            Texture map = UIResManager.Instance.GetOrLoadTexture(pMapType, pName);
            // The key is recorded only for a successful load, so a failed load never leads to a
            // later RemoveAssetReference. The key has the form pMapType/pName.
            if (map != null)
            {
                m_mapAssetKey = pMapType + "/" + pName;
            }
            // A null map is still assigned, which clears the material's dissolve map.
            Material.SetTexture(DissolveMapId, map);
        }

        private void ReleaseMap()
        {
            // The null check plus the reset make repeat releases no-ops, so one reference is never
            // removed twice.
            if (m_mapAssetKey != null)
            {
                UIResManager.Instance.RemoveAssetReference(m_mapAssetKey);
                m_mapAssetKey = null;
            }
        }

        void OnDestroy()
        {
            // Releases the map reference when the component goes away.
            ReleaseMap();
        }
    }
}
