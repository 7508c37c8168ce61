// The program's own UI.BasePostMaterial / UI.BasePostUIMaterial: a component that puts one shared material on every UI graphic under it.
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public abstract class BasePostMaterial : MonoBehaviour
    {
    }

    public abstract class BasePostUIMaterial : BasePostMaterial
    {
        protected abstract string ShaderName { get; }

        protected abstract Shader Shader { get; }

        protected abstract Material Material { get; }

        protected virtual void OnEnable()
        {
            SetMaterialEnable(true);
        }

        protected virtual void OnDisable()
        {
            SetMaterialEnable(false);
        }

        // On: every graphic under this object draws with the material; off: they draw with their default one again.
        public void SetMaterialEnable(bool enable)
        {
            Material material = enable ? Material : null;
            Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
            foreach (Graphic graphic in graphics)
            {
                graphic.material = material;
            }
        }

        protected Shader GetShader(string shaderName)
        {
            return Singleton<ShaderManager>.GetInstance().FindShader(shaderName, true);
        }

        protected Material CreateMaterial(Shader shader)
        {
            Material material = new Material(shader);
            material.name = ShaderName;
            return material;
        }
    }
}
