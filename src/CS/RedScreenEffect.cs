// The program's own red screen (shown when the player is hit or killed) on the main camera; on while enabled.
using UnityEngine;

public class RedScreenEffect : ImageEffectBase
{
    public float speed = 1.0f;

    protected override void Start()
    {
        shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/RedScreen");
    }

    void Update()
    {
        if (material != null)
        {
            material.SetFloat("_Speed", speed);
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        ImageEffects.RenderRedScreen(material, source, destination, speed);
    }
}
