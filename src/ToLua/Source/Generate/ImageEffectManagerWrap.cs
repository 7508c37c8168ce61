/*
 * ToLua binding that exposes ImageEffectManager's static methods to Lua under the same names. Each
 * callback checks the argument count and converts the arguments by stack position. It then calls
 * the C# method and returns the number of values pushed back. Methods with overloads or optional
 * parameters choose a C# call from the number of arguments on the stack, and any other count
 * raises a Lua error. Every C# exception is caught and turned into a Lua error rather than
 * escaping into native Lua code.
 */
using LuaInterface;
using System;
using UnityEngine;

public class ImageEffectManagerWrap {

    /// <summary>
    /// Each Lua name maps to one callback below. ScreenDistortionEffect2, ScreenDistortionEffect3
    /// and ScreenCameraFadeOut are registered once each and choose among the C# overloads by
    /// argument count.
    /// </summary>
    public static void Register(LuaState L) {
        L.BeginClass(typeof(ImageEffectManager), typeof(object), "ImageEffectManager");
        L.RegFunction("IsCameraMainValid", IsCameraMainValid);
        L.RegFunction("clearEffect", clearEffect);
        L.RegFunction("waterWaveEffect", waterWaveEffect);
        L.RegFunction("RedScreenEffect", RedScreenEffect);
        L.RegFunction("GrayScreenEffect", GrayScreenEffect);
        L.RegFunction("FadeInGrayScreenEffect", FadeInGrayScreenEffect);
        L.RegFunction("BlurScreenEffect", BlurScreenEffect);
        L.RegFunction("RapidBlurEffect", RapidBlurEffect);
        L.RegFunction("MotionBlurScreenEffect", MotionBlurScreenEffect);
        L.RegFunction("MotionBlurScreenEffectSec", MotionBlurScreenEffectSec);
        L.RegFunction("GetMainCamera", GetMainCamera);
        L.RegFunction("GetMainCameraGameObject", GetMainCameraGameObject);
        L.RegFunction("MaskScreenDistortionEffect", MaskScreenDistortionEffect);
        L.RegFunction("ScreenDistortionEffect", ScreenDistortionEffect);
        L.RegFunction("ScreenDistortionEffect2", ScreenDistortionEffect2);
        L.RegFunction("ScreenWaterWaveEffect", ScreenWaterWaveEffect);
        L.RegFunction("CloseScreenWaterWaveEffect", CloseScreenWaterWaveEffect);
        L.RegFunction("ScreenDistortionEffect3", ScreenDistortionEffect3);
        L.RegFunction("ScreenWaveEffect", ScreenWaveEffect);
        L.RegFunction("ScreenDistortionEffect4", ScreenDistortionEffect4);
        L.RegFunction("Update", Update);
        L.RegFunction("OtherCameraMotionBlur", OtherCameraMotionBlur);
        L.RegFunction("ScreenCameraFadeOut", ScreenCameraFadeOut);
        // New is offered even though every manager method is static, so the instance it creates
        // carries no state.
        L.RegFunction("New", _CreateImageEffectManager);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegFunction("GetClassType", GetClassType);
        L.EndClass();
    }

    /// <summary>
    /// MonoPInvokeCallback marks each static callback so it can be handed to native Lua code on
    /// ahead-of-time platforms such as IL2CPP.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateImageEffectManager(IntPtr L) {
        try {
            int count = LuaDLL.lua_gettop(L);

            // Only a call with no arguments builds an instance; any other count raises a Lua
            // error.
            if (count == 0) {
                ImageEffectManager obj = new ImageEffectManager();
                ToLua.PushObject(L, obj);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ImageEffectManager.New");
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Pushes the System.Type of ImageEffectManager held in classType.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L) {
        ToLua.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IsCameraMainValid(IntPtr L) {
        try {
            // Any extra argument fails CheckArgsCount. The result reaches Lua as a plain boolean.
            ToLua.CheckArgsCount(L, 0);
            bool valid = ImageEffectManager.IsCameraMainValid();
            LuaDLL.lua_pushboolean(L, valid);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int clearEffect(IntPtr L) {
        try {
            // Takes no arguments and pushes nothing, hence the return of 0.
            ToLua.CheckArgsCount(L, 0);
            ImageEffectManager.clearEffect();
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int waterWaveEffect(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 0);
            ImageEffectManager.waterWaveEffect();
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int RedScreenEffect(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            // luaL_checkboolean raises a Lua error for a non-boolean argument instead of applying
            // Lua truthiness, so nil or 0 is rejected.
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            ImageEffectManager.RedScreenEffect(isOpen);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GrayScreenEffect(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            ImageEffectManager.GrayScreenEffect(isOpen);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int FadeInGrayScreenEffect(IntPtr L) {
        try {
            // Argument 1 is the fade duration in seconds and argument 2 the target luminosity, in
            // that order.
            ToLua.CheckArgsCount(L, 2);
            float time = (float)LuaDLL.luaL_checknumber(L, 1);
            float luminosity = (float)LuaDLL.luaL_checknumber(L, 2);
            ImageEffectManager.FadeInGrayScreenEffect(time, luminosity);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int BlurScreenEffect(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            ImageEffectManager.BlurScreenEffect(isOpen);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int RapidBlurEffect(IntPtr L) {
        try {
            // Accepts one to four arguments and fills each missing trailing value with 1, matching
            // the C# defaults. Intensity and hour are cast to int, which truncates toward zero:
            // 2.9 becomes 2 and -1.5 becomes -1.
            int count = LuaDLL.lua_gettop(L);

            if (count == 1) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                ImageEffectManager.RapidBlurEffect(isOpen, 1f, 1, 1);
                return 0;
            } else if (count == 2) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                float spread = (float)LuaDLL.luaL_checknumber(L, 2);
                ImageEffectManager.RapidBlurEffect(isOpen, spread, 1, 1);
                return 0;
            } else if (count == 3) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                float spread = (float)LuaDLL.luaL_checknumber(L, 2);
                int intensity = (int)LuaDLL.luaL_checknumber(L, 3);
                ImageEffectManager.RapidBlurEffect(isOpen, spread, intensity, 1);
                return 0;
            } else if (count == 4) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                float spread = (float)LuaDLL.luaL_checknumber(L, 2);
                int intensity = (int)LuaDLL.luaL_checknumber(L, 3);
                int hour = (int)LuaDLL.luaL_checknumber(L, 4);
                ImageEffectManager.RapidBlurEffect(isOpen, spread, intensity, hour);
                return 0;
            } else {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ImageEffectManager.RapidBlurEffect");
            }
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int MotionBlurScreenEffect(IntPtr L) {
        try {
            // Exactly seven arguments with the completion function in position 7. This is the only
            // effect call here that pushes a result back: the component C# returned.
            ToLua.CheckArgsCount(L, 7);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            // The cast truncates a fractional sample count, so 4.7 becomes 4.
            int sampleTimes = (int)LuaDLL.luaL_checknumber(L, 2);
            float shutterSpeed = (float)LuaDLL.luaL_checknumber(L, 3);
            float minVelocity = (float)LuaDLL.luaL_checknumber(L, 4);
            float maxVelocity = (float)LuaDLL.luaL_checknumber(L, 5);
            float recoverSpeed = (float)LuaDLL.luaL_checknumber(L, 6);
            LuaFunction callback = ToLua.CheckLuaFunction(L, 7);
            MotionBlurScreenEffect effect = ImageEffectManager.MotionBlurScreenEffect(isOpen, sampleTimes, shutterSpeed, minVelocity, maxVelocity, recoverSpeed, callback);
            ToLua.PushSealed(L, effect);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int MotionBlurScreenEffectSec(IntPtr L) {
        try {
            // Nine arguments: positions 6 and 7 are the X and Y ranges, 8 the recover speed and 9
            // the callback. Nothing is returned to Lua.
            ToLua.CheckArgsCount(L, 9);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            int sampleTimes = (int)LuaDLL.luaL_checknumber(L, 2);
            float shutterSpeed = (float)LuaDLL.luaL_checknumber(L, 3);
            float minVelocity = (float)LuaDLL.luaL_checknumber(L, 4);
            float maxVelocity = (float)LuaDLL.luaL_checknumber(L, 5);
            float maxRangeX = (float)LuaDLL.luaL_checknumber(L, 6);
            float maxRangeY = (float)LuaDLL.luaL_checknumber(L, 7);
            float recoverSpeed = (float)LuaDLL.luaL_checknumber(L, 8);
            LuaFunction callback = ToLua.CheckLuaFunction(L, 9);
            ImageEffectManager.MotionBlurScreenEffectSec(isOpen, sampleTimes, shutterSpeed, minVelocity, maxVelocity, maxRangeX, maxRangeY, recoverSpeed, callback);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetMainCamera(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 0);
            // The camera is pushed as is, so Lua receives whatever the C# call returned, including
            // the case with no main camera.
            Camera camera = ImageEffectManager.GetMainCamera();
            ToLua.PushSealed(L, camera);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetMainCameraGameObject(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 0);
            GameObject go = ImageEffectManager.GetMainCameraGameObject();
            ToLua.PushSealed(L, go);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int MaskScreenDistortionEffect(IntPtr L) {
        try {
            // Argument 7 is the '|'-separated path string. Any exception from splitting it on the
            // C# side comes back as a Lua error through the catch below.
            ToLua.CheckArgsCount(L, 9);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            float angle = (float)LuaDLL.luaL_checknumber(L, 2);
            float x = (float)LuaDLL.luaL_checknumber(L, 3);
            float y = (float)LuaDLL.luaL_checknumber(L, 4);
            float strength = (float)LuaDLL.luaL_checknumber(L, 5);
            bool isClick = LuaDLL.luaL_checkboolean(L, 6);
            string paths = ToLua.CheckString(L, 7);
            float speed = (float)LuaDLL.luaL_checknumber(L, 8);
            float particleSpeed = (float)LuaDLL.luaL_checknumber(L, 9);
            ImageEffectManager.MaskScreenDistortionEffect(isOpen, angle, x, y, strength, isClick, paths, speed, particleSpeed);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenDistortionEffect(IntPtr L) {
        try {
            // Position 2 holds the UV centre as a Lua vector, positions 3 to 6 are numbers and
            // position 7 is the callback.
            ToLua.CheckArgsCount(L, 7);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            Vector2 uvCenter = ToLua.ToVector2(L, 2);
            float time = (float)LuaDLL.luaL_checknumber(L, 3);
            float scope = (float)LuaDLL.luaL_checknumber(L, 4);
            float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
            float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
            LuaFunction callback = ToLua.CheckLuaFunction(L, 7);
            ImageEffectManager.ScreenDistortionEffect(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, callback);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenDistortionEffect2(IntPtr L) {
        try {
            // Seven arguments select the overload without vertical and horizontal. Nine select the
            // one that takes them at positions 7 and 8, moving the callback to 9.
            int count = LuaDLL.lua_gettop(L);

            if (count == 7) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                Vector2 uvCenter = ToLua.ToVector2(L, 2);
                float time = (float)LuaDLL.luaL_checknumber(L, 3);
                float scope = (float)LuaDLL.luaL_checknumber(L, 4);
                float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
                float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
                LuaFunction callback = ToLua.CheckLuaFunction(L, 7);
                ImageEffectManager.ScreenDistortionEffect2(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, callback);
                return 0;
            } else if (count == 9) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                Vector2 uvCenter = ToLua.ToVector2(L, 2);
                float time = (float)LuaDLL.luaL_checknumber(L, 3);
                float scope = (float)LuaDLL.luaL_checknumber(L, 4);
                float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
                float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
                float vertical = (float)LuaDLL.luaL_checknumber(L, 7);
                float horizontal = (float)LuaDLL.luaL_checknumber(L, 8);
                LuaFunction callback = ToLua.CheckLuaFunction(L, 9);
                ImageEffectManager.ScreenDistortionEffect2(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, vertical, horizontal, callback);
                return 0;
            } else {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ImageEffectManager.ScreenDistortionEffect2");
            }
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenWaterWaveEffect(IntPtr L) {
        try {
            // Six arguments with the callback last. The wave amount, distance factor and centre
            // are fixed on the C# side and cannot be set from here.
            ToLua.CheckArgsCount(L, 6);
            float waveSpeed = (float)LuaDLL.luaL_checknumber(L, 1);
            float speedUpTime = (float)LuaDLL.luaL_checknumber(L, 2);
            float speedDownTime = (float)LuaDLL.luaL_checknumber(L, 3);
            float minSpeed = (float)LuaDLL.luaL_checknumber(L, 4);
            float maxSpeed = (float)LuaDLL.luaL_checknumber(L, 5);
            LuaFunction callback = ToLua.CheckLuaFunction(L, 6);
            ImageEffectManager.ScreenWaterWaveEffect(waveSpeed, speedUpTime, speedDownTime, minSpeed, maxSpeed, callback);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CloseScreenWaterWaveEffect(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 0);
            ImageEffectManager.CloseScreenWaterWaveEffect();
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenDistortionEffect3(IntPtr L) {
        try {
            // Nine or eleven arguments: the longer form takes vertical and horizontal at positions
            // 9 and 10 and moves the callback to 11.
            int count = LuaDLL.lua_gettop(L);

            if (count == 9) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                Vector2 uvCenter = ToLua.ToVector2(L, 2);
                float time = (float)LuaDLL.luaL_checknumber(L, 3);
                float scope = (float)LuaDLL.luaL_checknumber(L, 4);
                float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
                float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
                float waveDistanceFromCenter = (float)LuaDLL.luaL_checknumber(L, 7);
                float refractive = (float)LuaDLL.luaL_checknumber(L, 8);
                LuaFunction callback = ToLua.CheckLuaFunction(L, 9);
                ImageEffectManager.ScreenDistortionEffect3(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, waveDistanceFromCenter, refractive, callback);
                return 0;
            } else if (count == 11) {
                bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
                Vector2 uvCenter = ToLua.ToVector2(L, 2);
                float time = (float)LuaDLL.luaL_checknumber(L, 3);
                float scope = (float)LuaDLL.luaL_checknumber(L, 4);
                float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
                float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
                float waveDistanceFromCenter = (float)LuaDLL.luaL_checknumber(L, 7);
                float refractive = (float)LuaDLL.luaL_checknumber(L, 8);
                float vertical = (float)LuaDLL.luaL_checknumber(L, 9);
                float horizontal = (float)LuaDLL.luaL_checknumber(L, 10);
                LuaFunction callback = ToLua.CheckLuaFunction(L, 11);
                ImageEffectManager.ScreenDistortionEffect3(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, waveDistanceFromCenter, refractive, vertical, horizontal, callback);
                return 0;
            } else {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ImageEffectManager.ScreenDistortionEffect3");
            }
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenWaveEffect(IntPtr L) {
        try {
            // Lua argument 4 reaches the C# Time parameter, stored as timeum, and argument 6
            // reaches the lowercase time parameter, stored as period.
            ToLua.CheckArgsCount(L, 7);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            float angle = (float)LuaDLL.luaL_checknumber(L, 2);
            Vector2 center = ToLua.ToVector2(L, 3);
            float timeum = (float)LuaDLL.luaL_checknumber(L, 4);
            float scope = (float)LuaDLL.luaL_checknumber(L, 5);
            float period = (float)LuaDLL.luaL_checknumber(L, 6);
            float height = (float)LuaDLL.luaL_checknumber(L, 7);
            ImageEffectManager.ScreenWaveEffect(isOpen, angle, center, timeum, scope, period, height);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenDistortionEffect4(IntPtr L) {
        try {
            // ScreenDistortionEffect4 has a single C# form, so only eleven arguments are accepted.
            ToLua.CheckArgsCount(L, 11);
            bool isOpen = LuaDLL.luaL_checkboolean(L, 1);
            Vector2 uvCenter = ToLua.ToVector2(L, 2);
            float time = (float)LuaDLL.luaL_checknumber(L, 3);
            float scope = (float)LuaDLL.luaL_checknumber(L, 4);
            float bigWaveRegion = (float)LuaDLL.luaL_checknumber(L, 5);
            float smallWaveRegion = (float)LuaDLL.luaL_checknumber(L, 6);
            float waveDistanceFromCenter = (float)LuaDLL.luaL_checknumber(L, 7);
            float refractive = (float)LuaDLL.luaL_checknumber(L, 8);
            float vertical = (float)LuaDLL.luaL_checknumber(L, 9);
            float horizontal = (float)LuaDLL.luaL_checknumber(L, 10);
            LuaFunction callback = ToLua.CheckLuaFunction(L, 11);
            ImageEffectManager.ScreenDistortionEffect4(isOpen, uvCenter, time, scope, bigWaveRegion, smallWaveRegion, waveDistanceFromCenter, refractive, vertical, horizontal, callback);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Update(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 0);
            ImageEffectManager.Update();
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OtherCameraMotionBlur(IntPtr L) {
        try {
            // Argument 1 must be a GameObject, and CheckObject raises a Lua error for any other
            // type. The four numbers follow in positions 2 to 5.
            ToLua.CheckArgsCount(L, 5);
            GameObject camera = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
            int sampleTimes = (int)LuaDLL.luaL_checknumber(L, 2);
            float shutterSpeed = (float)LuaDLL.luaL_checknumber(L, 3);
            float minVelocity = (float)LuaDLL.luaL_checknumber(L, 4);
            float maxVelocity = (float)LuaDLL.luaL_checknumber(L, 5);
            ImageEffectManager.OtherCameraMotionBlur(camera, sampleTimes, shutterSpeed, minVelocity, maxVelocity);
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ScreenCameraFadeOut(IntPtr L) {
        try {
            // Two arguments target the main camera. Three put the camera GameObject first,
            // followed by the enabled flag and speed.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2) {
                bool enabled = LuaDLL.luaL_checkboolean(L, 1);
                float speed = (float)LuaDLL.luaL_checknumber(L, 2);
                ImageEffectManager.ScreenCameraFadeOut(enabled, speed);
                return 0;
            } else if (count == 3) {
                GameObject camera = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
                bool enabled = LuaDLL.luaL_checkboolean(L, 2);
                float speed = (float)LuaDLL.luaL_checknumber(L, 3);
                ImageEffectManager.ScreenCameraFadeOut(camera, enabled, speed);
                return 0;
            } else {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ImageEffectManager.ScreenCameraFadeOut");
            }
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// The Type pushed by GetClassType.
    /// </summary>
    static Type classType = typeof(ImageEffectManager);
}
