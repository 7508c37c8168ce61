/*
 * Holds one hidden material, kept out of saved scenes, built from the first non-null shader
 * assigned. Later assignments are ignored, and the getter returns that material's shader.
 */
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
    protected Material material;
    protected virtual void Start() { }
    public Shader shader {
        set {
            if (value != null && material == null) {
                material = new Material(value);
                material.hideFlags = HideFlags.HideAndDontSave;
            }   
        }
        get {
            return material != null ? material.shader : null;
        }
    }
}
