/*
 * Static entry points, mostly called from Lua, that turn screen post-processing components on the
 * main camera on or off and fill in their settings. Nearly every method takes the same path: find
 * Camera.main, logging a warning and returning if there is none, and add the effect component to
 * the camera object if it is missing. It then fetches the component, sets enabled from the
 * caller's flag and copies settings when opening. The camera's components hold all effect state
 * between calls. The only static state is the motion blur component cached by
 * MotionBlurScreenEffect, which Update forwards to. DOTween tweens fade gray luminosity and
 * schedule motion blur shutdown.
 */
using DG.Tweening;
using LuaInterface;
using System;
using UnityEngine;

public class ImageEffectManager {

    /// <summary>
    /// Unity's overloaded null comparison is used here, so a destroyed main camera also reports
    /// false.
    /// </summary>
    public static bool IsCameraMainValid() {
        if (Camera.main == null) {
            return false;
        }
        return true;
    }

    public static void clearEffect() {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        // Every ImageEffectBase component on the main camera is removed. Unity's Destroy takes
        // effect at the end of the frame, so the components still exist for the rest of the
        // current one.
        var effects = Camera.main.GetComponents<ImageEffectBase>();
        for (int i = 0; i < effects.Length; i++) {
            UnityEngine.Object.Destroy(effects[i]);
        }
    }

    public static void waterWaveEffect() {
        // Falls back to Camera.current when no camera is tagged main. Camera.current is only set
        // while a camera is rendering, so outside render callbacks both can be null and the
        // warning is logged.
        Camera camera = Camera.main == null ? Camera.current : Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        GameObject Go = camera.gameObject;
        // The component is added at most once, and this method sets no parameters. Repeated calls
        // leave an existing instance and its settings as they are.
        if (Go.GetComponent<WaterWaveEffect>() == null) {
            Go.AddComponent<WaterWaveEffect>();
        }
    }

    /// <summary>
    /// One RedScreenEffect stays on the camera and is only enabled or disabled, never destroyed
    /// here, so its state survives between toggles.
    /// </summary>
    public static void RedScreenEffect(bool isOpen) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<RedScreenEffect>() == null) {
            camera.gameObject.AddComponent<RedScreenEffect>();
        }
        var temp = camera.gameObject.GetComponent<RedScreenEffect>();
        // Equals(null) on a Unity object is also true when its native object has been destroyed,
        // so a destroyed component is left untouched.
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
        }
    }

    /// <summary>
    /// Same toggle pattern as RedScreenEffect. The luminosity last reached by
    /// FadeInGrayScreenEffect stays on the component when it is enabled again.
    /// </summary>
    public static void GrayScreenEffect(bool isOpen) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<GrayScreenEffect>() == null) {
            camera.gameObject.AddComponent<GrayScreenEffect>();
        }
        var temp = camera.gameObject.GetComponent<GrayScreenEffect>();
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
        }
    }

    /// <summary>
    /// Enables the gray effect and tweens its luminosity from the current value to the target over
    /// time seconds. For example, time 2 with luminosity 0 fades over two seconds, and the
    /// completion then disables the component. Any non-zero target leaves it enabled. A call made
    /// while a fade runs starts a second tween on the same field.
    /// </summary>
    public static void FadeInGrayScreenEffect(float time ,float luminosity) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<GrayScreenEffect>() == null) {
            camera.gameObject.AddComponent<GrayScreenEffect>();
        }
        var temp = camera.gameObject.GetComponent<GrayScreenEffect>();
        if (!temp.Equals(null))
        {
            temp.enabled = true;
            // The lambdas capture temp, so the fade keeps working on the component found here even
            // if another camera becomes main. SetAutoKill(true) releases the tween once it
            // completes.
            DG.Tweening.DOTween.To(() => temp.luminosity, x => temp.luminosity = x , luminosity, time).OnComplete(() => {
                // The exact comparison works because DOTween writes the end value on completion,
                // so a target of 0 reads back as exactly 0.
                if(luminosity == 0)
                temp.enabled = false;
            }).SetAutoKill(true);
        }
    }

    public static void BlurScreenEffect(bool isOpen) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<BlurScreenEffect>() == null) {
            camera.gameObject.AddComponent<BlurScreenEffect>();
        }
        var temp = camera.gameObject.GetComponent<BlurScreenEffect>();
        // Flips enabled only when it differs from the request, which ends in the same state as
        // assigning isOpen directly.
        if (!temp.Equals(null) && temp.enabled != isOpen)
        {
            temp.enabled = !temp.enabled;
        }
    }

    /// <summary>
    /// The Lua wrapper passes the same defaults of 1 for omitted trailing values. Blur settings are
    /// copied only when opening, so closing keeps the last spread, times and duration on the
    /// component.
    /// </summary>
    public static void RapidBlurEffect(bool isOpen,float spread=1f,int intensity=1,int hour=1) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<RapidBlurEffect>() == null) {
            camera.gameObject.AddComponent<RapidBlurEffect>();
        }
        var temp = camera.gameObject.GetComponent<RapidBlurEffect>();
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
            if (isOpen) {
                temp.Blurspread = spread;
                temp.Blurtimes = intensity;
                temp.Blurduration = hour;
            }

        }
    }

    /// <summary>
    /// Set only by the first successful MotionBlurScreenEffect call and driven by Update. Later
    /// calls, clearEffect and MotionBlurScreenEffectSec never replace it.
    /// </summary>
    private static MotionBlurScreenEffect s_MotionBlurScreenEffect = null;

    /// <summary>
    /// Configures motion blur and returns the cached component for the caller to keep. Returns null
    /// when there is no main camera.
    /// </summary>
    public static MotionBlurScreenEffect MotionBlurScreenEffect(bool isOpen, int SampleTimes, float shutterSpeed, float minVelocity, float maxVelocity, float recoverSpeed, LuaFunction OnCompleteCallBack) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return null;
        }
        MotionBlurScreenEffect mbsc = camera.gameObject.GetComponent<MotionBlurScreenEffect>();
        if (mbsc == null) {
            mbsc = camera.gameObject.AddComponent<MotionBlurScreenEffect>();
        }

        // Tweens the captured local recoverSpeed to 0 over 3 seconds. The completion then reads 0
        // and disables mbsc, so every call schedules the effect to switch off three seconds later
        // whatever isOpen was. The tween starts on a later update, so the assignment below still
        // copies the caller's value.
        DOTween.To(() => recoverSpeed, x => recoverSpeed = x, 0, 3f).OnComplete(() =>
        {
            if (recoverSpeed == 0)
            mbsc.enabled = false;
        }).SetAutoKill(true);

        // Only the first component found is stored. On later calls the settings below go to that
        // stored component, which is a different object from mbsc if the main camera has changed.
        if (s_MotionBlurScreenEffect==null) {
            s_MotionBlurScreenEffect = mbsc;
        }

        s_MotionBlurScreenEffect.enabled = isOpen;
        s_MotionBlurScreenEffect.RecoverSpeend = recoverSpeed;
        s_MotionBlurScreenEffect.SampleTimes = SampleTimes;
        s_MotionBlurScreenEffect.ShutterSpeed = shutterSpeed;
        s_MotionBlurScreenEffect.MaxVelocity = maxVelocity;
        s_MotionBlurScreenEffect.MinVelocity = minVelocity;
        // effect always points at mbsc, the component on the current main camera, even when the
        // cached component belongs to an earlier one.
        s_MotionBlurScreenEffect.effect = mbsc;
        s_MotionBlurScreenEffect.OnCompleteCallBack = OnCompleteCallBack;

        return s_MotionBlurScreenEffect;
    }

    /// <summary>
    /// Like MotionBlurScreenEffect, but it writes straight to the current camera's component and
    /// adds the MaxRangeX and MaxRangeY limits. It returns nothing and leaves the static cache
    /// alone.
    /// </summary>
    public static void MotionBlurScreenEffectSec(bool isOpen, int SampleTimes, float shutterSpeed, float minVelocity, float maxVelocity,float MaxRangeX, float MaxRangeY, float recoverSpeed, LuaFunction OnCompleteCallBack) {

        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        MotionBlurScreenEffect mbsc = camera.gameObject.GetComponent<MotionBlurScreenEffect>();
        if (mbsc == null) {
            mbsc = camera.gameObject.AddComponent<MotionBlurScreenEffect>();
        }
        // This can only switch the effect on. If it is already enabled, isOpen false leaves it
        // enabled, and the 3-second tween below is what turns it off.
        if (!mbsc.enabled) {
            mbsc.enabled = isOpen;
        }
        DOTween.To(() => recoverSpeed, x => recoverSpeed = x, 0, 3f).OnComplete(() =>
        {
            if (recoverSpeed == 0)
            mbsc.enabled = false;
        }).SetAutoKill(true);
        mbsc.RecoverSpeend = recoverSpeed;
        mbsc.SampleTimes = SampleTimes;
        mbsc.ShutterSpeed = shutterSpeed;
        mbsc.MaxVelocity = maxVelocity;
        mbsc.MinVelocity = minVelocity;
        mbsc.OnCompleteCallBack = OnCompleteCallBack;
        mbsc.MaxRangeX = MaxRangeX;
        mbsc.MaxRangeY = MaxRangeY;
        mbsc.effect = mbsc;
    }

    /// <summary>
    /// Returns Camera.main unchanged, which is null when no camera is tagged main.
    /// </summary>
    public static Camera GetMainCamera() {
        return Camera.main;
    }

    public static GameObject GetMainCameraGameObject()
    {
        return Camera.main.gameObject;
    }

    //画面扭曲效果
    public static void MaskScreenDistortionEffect(bool isOpen, float angle, float x, float y, float strength, bool isClick, string p, float speed, float particleSpeed) {
        // Opens a distortion centred on a screen point, with a particle system placed there and
        // textures taken from paths packed into p. p must split on '|' into at least four parts,
        // and its first part must contain '/'. Otherwise the array indexing or Substring below
        // throws.
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<MaskScreenDistortionEffect>() == null) {
            camera.gameObject.AddComponent<MaskScreenDistortionEffect>();
        }
        var temp = camera.gameObject.GetComponent<MaskScreenDistortionEffect>();
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
            if (isOpen)
            {
                temp.isClick = isClick;

                temp.waveSpeed = speed;
                // A zero or negative particleSpeed keeps the particle speed already on the
                // component.
                if (particleSpeed > 0)
                    temp.particleSpeed = particleSpeed;
                temp.particle.GetComponent<ParticleSystem>().Play();
                temp.center = new Vector2(x, y);
                // The pixel position goes through the component's own cameraObj into viewport
                // space, then is moved 5 units along negative z. For example, (960, 540) on a
                // 1920x1080 screen becomes (0.5, 0.5, -5).
                temp.particle.transform.position = temp.cameraObj.ScreenToViewportPoint(temp.center) - new Vector3(0,0,5);
                // The rotation axis is the particle's current right vector, so the result depends
                // on the orientation it already has.
                temp.particle.transform.rotation = Quaternion.AngleAxis(angle, temp.particle.transform.right);
                // Strength goes only into z; x and y of waveDistance keep their previous values.
                temp.waveDistance = new Vector3(temp.waveDistance.x, temp.waveDistance.y, strength);
                // For example, p "fx/a/tex|surf|trip|inv" gives texPath "fx/a/tex" and path
                // "fx/a", the text before the last '/'. The other three parts fill surfacePath,
                // tripPath and inversePath in order.
                string[] s = p.Split('|');
                temp.texPath = s[0];
                string path = s[0].Substring(0, s[0].LastIndexOf("/"));
                temp.surfacePath = s[1];
                temp.tripPath = s[2];
                temp.inversePath = s[3];
                // ApplyData runs only after all four path fields are set, and it receives the
                // folder of the first path.
                temp.ApplyData(path);
            }
        }
    }

    /// <summary>
    /// The callback is stored even when closing, unlike ScreenDistortionEffect2. Opening restarts
    /// the wave at the centre by zeroing WaveDistanceFromCenter. Here time and scope go into
    /// Refractive, while the numbered variants set them on the component itself.
    /// </summary>
    public static void ScreenDistortionEffect(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion, LuaFunction OnCompleteCallBack) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect>() == null) {
            camera.gameObject.AddComponent<WaveCircleEffect>();
        } 
        var temp = camera.gameObject.GetComponent<WaveCircleEffect>();
        if (!temp.Equals(null))
        {
            temp.OnCompleteCallBack = OnCompleteCallBack;
            temp.enabled = isOpen;
            if (isOpen)
            {
                temp.WaveDistanceFromCenter = 0;
                temp.Refractive.UVCenter = UVCenter;
                temp.Refractive.Time = Time;
                temp.Refractive.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
            }
        }
    }

    /// <summary>
    /// Callback and settings are written only when opening, so after a close the callback from the
    /// last open is still on the component.
    /// </summary>
    public static void ScreenDistortionEffect2(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion, LuaFunction OnCompleteCallBack) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect2>() == null) {
            camera.gameObject.AddComponent<WaveCircleEffect2>();
        }
        var temp = camera.gameObject.GetComponent<WaveCircleEffect2>();
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
            if (isOpen)
            {
                temp.OnCompleteCallBack = OnCompleteCallBack;
                temp.WaveDistanceFromCenter = 0;
                temp.Refractive.UVCenter = UVCenter;
                temp.Time = Time;
                temp.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
            }
        }
    }
    /// <summary>
    /// Same as the overload above, plus vertical and horizontal values written into Refractive.
    /// </summary>
    public static void ScreenDistortionEffect2(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion, float vertical, float horizontal, LuaFunction OnCompleteCallBack)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect2>() == null)
        {
            camera.gameObject.AddComponent<WaveCircleEffect2>();
        }
        var temp = camera.gameObject.GetComponent<WaveCircleEffect2>();
        if (!temp.Equals(null))
        {
            temp.enabled = isOpen;
            if (isOpen)
            {
                temp.OnCompleteCallBack = OnCompleteCallBack;
                temp.WaveDistanceFromCenter = 0;
                temp.Refractive.UVCenter = UVCenter;
                temp.Time = Time;
                temp.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
                temp.Refractive.vertical = vertical;
                temp.Refractive.horizontal = horizontal;
            }
        }
    }

    /// <summary>
    /// Always enables the effect and restarts it from WaveSpeed 0 with the given speed range and
    /// ramp times, even if it is already running. WaveAmount 200, waveDistanceFactor 60 and a UV
    /// centre of (0.5, 0.5), the middle of the screen, are fixed here and replace any earlier
    /// values.
    /// </summary>
    public static void ScreenWaterWaveEffect(float WaveSpeed,float speedUpTime, float speedDownTime,float minSpeed, float maxSpeed, LuaFunction OnCompleteCallBack) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaterWaveEffect>() == null) {
            camera.gameObject.AddComponent<WaterWaveEffect>();
        }
        var temp = camera.gameObject.GetComponent<WaterWaveEffect>();
        if (!temp.Equals(null))
        {
            temp.enabled = true;
            temp.speed = WaveSpeed;
            temp.WaveSpeed = 0;
            temp.speedUpTime = speedUpTime;
            temp.speedDownTime = speedDownTime;
            temp.minSpeed = minSpeed;
            temp.maxSpeed = maxSpeed;
            temp.WaveAmount = 200;
            temp.waveDistanceFactor = 60;
            temp.UVWaveCenter = new Vector2(0.5f, 0.5f);
            temp.OnCompleteCallBack = OnCompleteCallBack;
        }
    }

    /// <summary>
    /// Disables nothing directly. It makes sure AllTime holds a start time and hands over to SetUp,
    /// and does nothing when the camera has no WaterWaveEffect.
    /// </summary>
    public static void CloseScreenWaterWaveEffect() {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaterWaveEffect>()) {
            WaterWaveEffect waterWaveEffect = camera.gameObject.GetComponent<WaterWaveEffect>();
            // AllTime is written only while it is still 0, so repeated close calls keep the first
            // recorded Time.time.
            if (waterWaveEffect.AllTime == 0)
                waterWaveEffect.AllTime = Time.time;
            waterWaveEffect.SetUp();
        }
    }

    /// <summary>
    /// The component's own WaveDistanceFromCenter is reset to 0 on both open and close. The
    /// argument of the same name goes into Refractive instead, and cameraObj is refreshed on every
    /// open.
    /// </summary>
    public static void ScreenDistortionEffect3(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion,float WaveDistanceFromCenter ,float refractive, LuaFunction OnCompleteCallBack) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect3>() == null) {
            camera.gameObject.AddComponent<WaveCircleEffect3>();
        }
        var temp = camera.gameObject.GetComponent<WaveCircleEffect3>();
        if (!temp.Equals(null))
        {
            temp.OnCompleteCallBack = OnCompleteCallBack;
            temp.enabled = isOpen;
            temp.WaveDistanceFromCenter = 0;
            if (isOpen)
            {
                temp.cameraObj = camera;
                temp.Refractive.UVCenter = UVCenter;
                temp.Time = Time;
                temp.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
                temp.Refractive.WaveDistanceFromCenter = WaveDistanceFromCenter;
                temp.Refractive.Refractive = refractive;
            }
        }
    }
    /// <summary>
    /// Same as the overload above, plus vertical and horizontal values written into Refractive.
    /// </summary>
    public static void ScreenDistortionEffect3(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion, float WaveDistanceFromCenter, float refractive,float vertical, float horizontal, LuaFunction OnCompleteCallBack)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect3>() == null)
        {
            camera.gameObject.AddComponent<WaveCircleEffect3>();
        }
        var temp = camera.gameObject.GetComponent<WaveCircleEffect3>();
        if (!temp.Equals(null))
        {
            temp.OnCompleteCallBack = OnCompleteCallBack;
            temp.enabled = isOpen;
            temp.WaveDistanceFromCenter = 0;
            if (isOpen)
            {
                temp.cameraObj = camera;
                temp.Refractive.UVCenter = UVCenter;
                temp.Time = Time;
                temp.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
                temp.Refractive.WaveDistanceFromCenter = WaveDistanceFromCenter;
                temp.Refractive.Refractive = refractive;
                temp.Refractive.vertical = vertical;
                temp.Refractive.horizontal = horizontal;
            }
        }
    }

    /// <summary>
    /// Time and time are different parameters: Time is stored as timeum and time as period, while
    /// scope becomes peak.
    /// </summary>
    public static void ScreenWaveEffect(bool isOpen, float angle, Vector2 center, float Time, float scope, float time, float height) {
        Camera camera = Camera.main;
        if (camera == null) {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        WaveEffect effect = camera.gameObject.GetComponent<WaveEffect>();
        if (effect == null) {
            effect = camera.gameObject.AddComponent<WaveEffect>();
        }
        effect.enabled = isOpen;
        if (isOpen) {
            effect.center = center;
            // The stored angle is 90 less than the caller's, so 90 becomes 0 and 0 becomes -90.
            effect.angle = angle - 90;
            effect.period = time;
            effect.timeum = Time;
            effect.peak = scope;
            effect.height = height;
        }
    }

    /// <summary>
    /// Unlike ScreenDistortionEffect3, this does not reset the component's own
    /// WaveDistanceFromCenter, so reopening keeps its last value.
    /// </summary>
    public static void ScreenDistortionEffect4(bool isOpen, Vector2 UVCenter, float Time, float scope, float bigWaveRegion, float smallWaveRegion, float WaveDistanceFromCenter, float refractive, float vertical, float horizontal, LuaFunction OnCompleteCallBack)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            LogMgr.LogWarning("Not found Camera.main");
            return;
        }
        if (camera.gameObject.GetComponent<WaveCircleEffect4>() == null)
        {
            camera.gameObject.AddComponent<WaveCircleEffect4>();
        }
        var temp = camera.gameObject.GetComponent<WaveCircleEffect4>();
        if (!temp.Equals(null))
        {
            temp.OnCompleteCallBack = OnCompleteCallBack;
            temp.enabled = isOpen;
            if (isOpen)
            {
                temp.cameraObj = camera;
                temp.Refractive.UVCenter = UVCenter;
                temp.Time = Time;
                temp.Scope = scope;
                temp.Refractive.BigWaveRegion = bigWaveRegion;
                temp.Refractive.SmallWaveRegion = smallWaveRegion;
                temp.Refractive.WaveDistanceFromCenter = WaveDistanceFromCenter;
                temp.Refractive.Refractive = refractive;
                temp.Refractive.vertical = vertical;
                temp.Refractive.horizontal = horizontal;
            }
        }
    }

    /// <summary>
    /// Forwards a tick to the cached motion blur component and does nothing before the first
    /// MotionBlurScreenEffect call. Unity's null comparison also skips a cached component that has
    /// since been destroyed.
    /// </summary>
    public static void Update() {
        if (s_MotionBlurScreenEffect != null)
        {
            s_MotionBlurScreenEffect.Update();
        }
    }

    /// <summary>
    /// Works on any camera object instead of Camera.main and always enables the effect. It neither
    /// caches the component, schedules a shutdown tween nor sets a callback.
    /// </summary>
    public static void OtherCameraMotionBlur(GameObject camera,int SampleTimes, float shutterSpeed, float minVelocity, float maxVelocity, float recoverSpeed)
    {
        if (camera == null)
        {
            Debug.LogError("为空");
            return;
        }
        MotionBlurScreenEffect mbsc = camera.gameObject.GetComponent<MotionBlurScreenEffect>();
        if (mbsc == null)
        {
            mbsc = camera.gameObject.AddComponent<MotionBlurScreenEffect>();
        }
        mbsc.enabled = true;
        mbsc.RecoverSpeend = recoverSpeed;
        mbsc.SampleTimes = SampleTimes;
        mbsc.ShutterSpeed = shutterSpeed;
        mbsc.MaxVelocity = maxVelocity;
        mbsc.MinVelocity = minVelocity;
    }

    /// <summary>
    /// Shorthand for the overload below applied to the main camera's object.
    /// </summary>
    public static void ScreenCameraFadeOut(bool enabled, float speed) {
        GameObject cameraObj = Camera.main.gameObject;
        ScreenCameraFadeOut(cameraObj, enabled, speed);
    }

    /// <summary>
    /// Black colour, radius 1, thickness 2 and speed are applied only when the component is first
    /// added. Later calls change only enabled, so a different speed passed then has no effect.
    /// </summary>
    public static void ScreenCameraFadeOut(GameObject camera, bool enabled, float speed) {
        ScreenCameraPartialFadeOut effect = camera.gameObject.GetComponent<ScreenCameraPartialFadeOut>();
        if (effect == null) {
            effect = camera.gameObject.AddComponent<ScreenCameraPartialFadeOut>();
            effect.color = new Vector4(0, 0, 0, 1);
            effect.radius = 1;
            effect.thickness = 2;
            effect.speed = speed;
        }
        effect.enabled = enabled;
    }

}
