/*
 * Image effect for a camera that draws each rendered frame through a material built from the
 * "Hidden/FadeBorder" shader, passing fadeoutWidth as _borderWidth. Awake builds the material
 * once, and OnRenderImage skips the blit when either texture reports a zero or negative size.
 */
using UnityEngine;

/// <summary>
/// 摄像机渐变效果
/// </summary>
public class CameraFadeout : MonoBehaviour
{
    [Range(0, 500)]
    [Header("渐变宽度")]
    public float fadeoutWidth = 100f;
    private Material material;

    #region UnityFunctionCustom
    void Awake()
    {
        // Only logs; the material below is still created without a camera.
        if (gameObject.GetComponent<Camera>() == null)
        {
            Debug.LogError("You must attach this script to a camera!");
        }

        material = new Material(ShaderManager.GetInstance().FindShader("Hidden/FadeBorder", true));
    }

    /// <summary>
    /// 自定义渲染屏幕效果
    /// OnRenderImage执行时机在场景所有渲染完成之后
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (source != null)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("CameraFadeout OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (destination != null)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("CameraFadeout OnRenderImage destination width or height <= 0");
                return;
            }
        }

        // Set every frame, so Inspector edits to fadeoutWidth take effect right away.
        material.SetFloat("_borderWidth", fadeoutWidth);
        Graphics.Blit(source, destination, material);
    }
    #endregion
}
