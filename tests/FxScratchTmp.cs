using System;
using System.IO;
using UnityEngine;
using Xunit;
public class FxScratchTmp
{
    [Fact]
    public void Smoke()
    {
        TestWorld.Reset();
        GameObject cam = new GameObject("Main Camera"); cam.tag = "MainCamera"; cam.AddComponent<Camera>();
        LuaScriptMgr lua = TestWorld.Lua();
        string logf = "/tmp/fxsmoke.txt"; File.WriteAllText(logf, "");
        Application.LogCallback cb = (c, st, t) => { if (t != LogType.Log) File.AppendAllText(logf, t + " " + c + " | " + st.Split('\n')[0] + " " + (st.Split('\n').Length > 1 ? st.Split('\n')[1] : "") + "\n"); };
        Application.logMessageReceived += cb;
        string[] calls = {
            "ImageEffectManager.GrayScreenEffect(true)", "ImageEffectManager.BlurScreenEffect(true)",
            "ImageEffectManager.MotionBlurScreenEffect(true, 2, 1, 2, 1, 0.2, function() mb = true end)",
            "ImageEffectManager.MotionBlurScreenEffectSec(true, 2, 1, 2, 0.2, 0.2, 1, 0.2, function() mb2 = true end)",
            "ImageEffectManager.ScreenDistortionEffect2(true, {x=0.5,y=0.5}, 0.1, 1, 10, 0.2, function() d2 = true end)",
            "ImageEffectManager.ScreenDistortionEffect3(true, {x=0.5,y=0.5}, 0.1, 1, 10, 0.2, 1, 0, function() d3 = true end)",
            "ImageEffectManager.ScreenDistortionEffect4(true, {x=0.5,y=0.5}, 0.1, 0.1, 1, 10, 0.2, 1, 0, 1, function() d4 = true end)",
            "ImageEffectManager.ScreenWaterWaveEffect(60, -30, 1, 0.3, 0.6, function() ww = true end)",
            "ImageEffectManager.ScreenWaveEffect(true, 2, {x=0.5,y=0.5}, 60, -30, 1, 0.3)",
            "ImageEffectManager.OtherCameraMotionBlur(ImageEffectManager.GetMainCameraGameObject(), 2, 1, 2, 1)",
            "ImageEffectManager.MaskScreenDistortionEffect(true, 0.1, 0.01, 0.1, 1, false, 'noise', 4, 1)",
        };
        foreach (string c in calls)
        {
            try { lua.DoString(c); } catch (Exception e) { File.AppendAllText(logf, "LUAERR " + c + " " + e.Message + "\n"); }
        }
        cam.AddComponent<MotionBlur>(); cam.AddComponent<MotionGhost>(); cam.AddComponent<CameraFadeout>(); cam.AddComponent<ModelCameraBloom>(); cam.AddComponent<AvatarReflectionCamHelper>();
        cam.AddComponent<MeleeWeaponTrail>();
        TestWorld.Frames(5); for (int i = 0; i < 60; i++) { TestWorld.Frames(1); ImageEffectManager.Update(); }
        foreach (string m in new[] { "OnPreRender", "OnPostRender" }) cam.SendMessage(m, SendMessageOptions.DontRequireReceiver);
        object[] r = lua.lua.DoString("return tostring(mb), tostring(mb2), tostring(d2), tostring(d3), tostring(d4), tostring(ww)");
        File.AppendAllText(logf, "RESULT " + string.Join(",", r) + "\n");
        foreach (var c in cam.GetComponents<MonoBehaviour>()) File.AppendAllText(logf, "COMP " + c.GetType().Name + " " + c.enabled + "\n");
        Application.logMessageReceived -= cb;
    }
}
