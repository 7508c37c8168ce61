/*
 * Fades the camera image over time by blitting it through a fade material whose strength grows
 * from 0 to 1. OnEnable records the start, and each OnRenderImage sets the strength to elapsed
 * seconds times the speed, clamped at 1.
 */
using UnityEngine;

public class ScreenFadeOut : MonoBehaviour
{
    [Range(0.0f, 1.0f), Header("渐变范围")]

    float fadeout_color;
    float start_time;
    private Material material;
    float fadeout_speed = 0.5f;

    void Awake()
    {
        if (gameObject.GetComponent<Camera>() == null)
        {
            Debug.LogError("You must attach this script to a camera!");
        }
        material = new Material(ShaderManager.GetInstance().FindShader("T1/FX/ScreenFadeOut"));
    }

    //此方法非常关键：此方法只有当前脚本挂载的摄影机拍摄完成后调用
    //RenderTexture source：  截取到的摄影机图像
    //RenderTexture destination: 目的纹理，若为空，则渲染至帧缓存，若不为空，将图像渲染至该目的纹理
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // A texture with no size makes the method return before Blit, leaving the destination
        // unwritten this frame.
        if (null != source)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("ScreenFadeOut OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (null != destination)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("ScreenFadeOut OnRenderImage destination width or height <= 0");
                return;
            }
        }

        // With the default speed of 0.5, one second gives 0.5, and the value stays at 1 from two
        // seconds on.
        fadeout_color = (Time.time - start_time) * fadeout_speed;
        if (fadeout_color > 1.0)
        {
            fadeout_color = 1.0f;
        }

        material.SetFloat("_colorFloat", fadeout_color);

        //调用Graphics.Blit函数，对截取到的摄影机图像 source 应用指定的sharder "material"                    
        Graphics.Blit(source, destination, material);
    }

    /// <summary>
    /// The speed is read every frame, so changing it mid-fade rescales the time already elapsed.
    /// </summary>
    public void Init(float FadeOutSpeed)
    {
        fadeout_speed = FadeOutSpeed;
    }

    void OnEnable()
    {
        start_time = Time.time; //一开始执行效果，记录当前开始的时间
    }
}
