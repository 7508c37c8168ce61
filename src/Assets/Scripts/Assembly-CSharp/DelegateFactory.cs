/*
 * Connects Lua functions to C# delegate types. For each supported delegate type there is a
 * creator, a type check and a push routine. A creator wraps a LuaFunction, and optionally a
 * LuaTable used as self, in a typed nested LuaDelegate subclass. Register fills the static dict
 * keyed by Type and the generic DelegateTraits, TypeTraits and StackTraits slots, so Init or
 * Register has to run before any CreateDelegate call or traits lookup. CreateDelegate finds the
 * creator for a runtime Type, reuses a wrapper already cached on the function's LuaState when
 * there is one, and otherwise builds and caches a new wrapper. RemoveDelegate takes one Lua-backed
 * entry out of a multicast delegate and queues its Lua references with DelayDispose.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds the static registry plus one creator, Check_ and Push_ method per delegate type. The
/// instance methods are reached through the private static factory object, so every table entry is
/// bound to that single instance.
/// </summary>
public class DelegateFactory
{
    /// <summary>
    /// Entry point that only forwards to Register. Because Register clears dict first, calling Init
    /// a second time rebuilds the tables instead of throwing on duplicate keys.
    /// </summary>
    public static void Init()
    {
        DelegateFactory.Register();
    }

    /// <summary>
    /// Fills four parallel tables for the same list of delegate types. A new type needs an entry in
    /// all four blocks, plus a creator, a Check_ method, a Push_ method and a nested event class
    /// further down. The dict block serves CreateDelegate, which only has a runtime Type. The
    /// DelegateTraits, TypeTraits and StackTraits blocks give the same creators, checks and pushers
    /// to generic code that knows the type at compile time.
    /// </summary>
    public static void Register()
    {
        // Clearing is required because Dictionary.Add throws ArgumentException when a key is
        // already present. Without it, a second Register call would fail at the first Add and
        // leave the remaining tables unset.
        DelegateFactory.dict.Clear();
        // Each entry wraps an instance method of the shared factory object in a DelegateCreate.
        // The key must be the exact closed delegate type: TweenCallback here and
        // TweenCallback<int> further down are separate keys with separate creators.
        DelegateFactory.dict.Add(typeof(DG.Tweening.TweenCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback));
        DelegateFactory.dict.Add(typeof(Application.AdvertisingIdentifierCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        DelegateFactory.dict.Add(typeof(Application.LowMemoryCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_LowMemoryCallback));
        DelegateFactory.dict.Add(typeof(Application.LogCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_LogCallback));
        // UnityAction and System.Action, registered a few lines below, share the parameterless
        // void shape but are distinct types. Each therefore has its own key, and a wrapper built
        // for one cannot be handed out as the other.
        DelegateFactory.dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Events_UnityAction));
        // Action<bool> and UnityAction<bool> have the same signature but different types. A Lua
        // function that must serve both ends up in two separate wrapper classes.
        DelegateFactory.dict.Add(typeof(Action<bool>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_bool));
        DelegateFactory.dict.Add(typeof(Func<bool>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Func_bool));
        DelegateFactory.dict.Add(typeof(Action), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action));
        DelegateFactory.dict.Add(typeof(Camera.CameraCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Camera_CameraCallback));
        DelegateFactory.dict.Add(typeof(Font.FontTextureRebuildCallback), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Font_FontTextureRebuildCallback));
        DelegateFactory.dict.Add(typeof(Action<Font>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_UnityEngine_Font));
        // From here to the InputField entry, the keys are nested delegate types declared on
        // classes of this program rather than on the platform. They are looked up exactly like the
        // platform ones.
        DelegateFactory.dict.Add(typeof(MonoHelper.gameObjectDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.MonoHelper_gameObjectDelegate));
        DelegateFactory.dict.Add(typeof(PlatformWinVirtual.HttpDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.PlatformWinVirtual_HttpDelegate));
        DelegateFactory.dict.Add(typeof(AttachedFX.mSuccessCallBack), new DelegateFactory.DelegateCreate(DelegateFactory.factory.AttachedFX_mSuccessCallBack));
        DelegateFactory.dict.Add(typeof(SceneFx.mSuccessCallBack), new DelegateFactory.DelegateCreate(DelegateFactory.factory.SceneFx_mSuccessCallBack));
        DelegateFactory.dict.Add(typeof(ShaderManager.AllShaderFindComplete), new DelegateFactory.DelegateCreate(DelegateFactory.factory.ShaderManager_AllShaderFindComplete));
        DelegateFactory.dict.Add(typeof(ShaderManager.ShaderFindComplete), new DelegateFactory.DelegateCreate(DelegateFactory.factory.ShaderManager_ShaderFindComplete));
        DelegateFactory.dict.Add(typeof(Aoi.aoiDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.Aoi_aoiDelegate));
        // InputField.OnValidateInput is one of the few registered types that returns a value, so
        // its wrapper has to read a result back from Lua after the call.
        DelegateFactory.dict.Add(typeof(UnityEngine.UI.InputField.OnValidateInput), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_UI_InputField_OnValidateInput));
        DelegateFactory.dict.Add(typeof(RectTransform.ReapplyDrivenProperties), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        DelegateFactory.dict.Add(typeof(Canvas.WillRenderCanvases), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Canvas_WillRenderCanvases));
        DelegateFactory.dict.Add(typeof(UnityEngine.Events.UnityAction<bool>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Events_UnityAction_bool));
        DelegateFactory.dict.Add(typeof(Action<UI.UIViewLoadInfo>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_UI_UIViewLoadInfo));
        DelegateFactory.dict.Add(typeof(UI.DragLuaListener.PointerEventDataDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_DragLuaListener_PointerEventDataDelegate));
        DelegateFactory.dict.Add(typeof(UI.UIVirtualList.OnBoolDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_UIVirtualList_OnBoolDelegate));
        DelegateFactory.dict.Add(typeof(UI.UIVirtualList.OnViodDelegate), new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_UIVirtualList_OnViodDelegate));
        // Only this exact closed generic, Func<LogType, object, bool>, is registered. Any other
        // argument list would miss the dict, and CreateDelegate would throw its "not register"
        // LuaException.
        DelegateFactory.dict.Add(typeof(Func<UnityEngine.LogType, object, bool>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Func_UnityEngine_LogType_object_bool));
        // The DOGetter/DOSetter entries come in matching pairs per value type, from float through
        // RectOffset. A tween over any of these types can therefore have both its getter and its
        // setter built from Lua functions.
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<float>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_float));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<float>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_float));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<double>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_double));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<double>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_double));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<int>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_int));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<int>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_int));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<uint>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_uint));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<uint>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_uint));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<long>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_long));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<long>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_long));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<ulong>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_ulong));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<ulong>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_ulong));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<string>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_string));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<string>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_string));
        // The Unity struct types Vector2, Vector3, Vector4, Quaternion, Color and Rect each get a
        // getter and a setter. Their wrappers use dedicated Check and Push routines rather than
        // the numeric ones.
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Vector2>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Vector2>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Vector3>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Vector3>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Vector4>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Vector4>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Quaternion>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Quaternion>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Color>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Color));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Color>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Color));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<Rect>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<Rect>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOGetter<RectOffset>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        DelegateFactory.dict.Add(typeof(DG.Tweening.Core.DOSetter<RectOffset>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        // TweenCallback<int> and TweenCallback<float> are keyed separately from the parameterless
        // TweenCallback registered first. Each of the three resolves to its own wrapper class.
        DelegateFactory.dict.Add(typeof(DG.Tweening.TweenCallback<int>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback_int));
        DelegateFactory.dict.Add(typeof(DG.Tweening.TweenCallback<float>), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback_float));
        // EaseFunction is the last dict entry. The three blocks below repeat the same order, which
        // makes the blocks easy to compare line by line, though no lookup depends on the order.
        DelegateFactory.dict.Add(typeof(DG.Tweening.EaseFunction), new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_EaseFunction));
        // DelegateTraits<T>.Init receives a fresh DelegateCreate over the same factory method as
        // the matching dict entry. The generic path and the Type-keyed path therefore produce
        // identical wrappers for T.
        DelegateTraits<DG.Tweening.TweenCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback));
        DelegateTraits<Application.AdvertisingIdentifierCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        DelegateTraits<Application.LowMemoryCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_LowMemoryCallback));
        DelegateTraits<Application.LogCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Application_LogCallback));
        DelegateTraits<UnityEngine.Events.UnityAction>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Events_UnityAction));
        DelegateTraits<Action<bool>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_bool));
        DelegateTraits<Func<bool>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Func_bool));
        DelegateTraits<Action>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action));
        DelegateTraits<Camera.CameraCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Camera_CameraCallback));
        DelegateTraits<Font.FontTextureRebuildCallback>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Font_FontTextureRebuildCallback));
        DelegateTraits<Action<Font>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_UnityEngine_Font));
        DelegateTraits<MonoHelper.gameObjectDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.MonoHelper_gameObjectDelegate));
        DelegateTraits<PlatformWinVirtual.HttpDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.PlatformWinVirtual_HttpDelegate));
        DelegateTraits<AttachedFX.mSuccessCallBack>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.AttachedFX_mSuccessCallBack));
        DelegateTraits<SceneFx.mSuccessCallBack>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.SceneFx_mSuccessCallBack));
        DelegateTraits<ShaderManager.AllShaderFindComplete>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.ShaderManager_AllShaderFindComplete));
        DelegateTraits<ShaderManager.ShaderFindComplete>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.ShaderManager_ShaderFindComplete));
        DelegateTraits<Aoi.aoiDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.Aoi_aoiDelegate));
        DelegateTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_UI_InputField_OnValidateInput));
        DelegateTraits<RectTransform.ReapplyDrivenProperties>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        DelegateTraits<Canvas.WillRenderCanvases>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Canvas_WillRenderCanvases));
        DelegateTraits<UnityEngine.Events.UnityAction<bool>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UnityEngine_Events_UnityAction_bool));
        DelegateTraits<Action<UI.UIViewLoadInfo>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Action_UI_UIViewLoadInfo));
        DelegateTraits<UI.DragLuaListener.PointerEventDataDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_DragLuaListener_PointerEventDataDelegate));
        DelegateTraits<UI.UIVirtualList.OnBoolDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_UIVirtualList_OnBoolDelegate));
        DelegateTraits<UI.UIVirtualList.OnViodDelegate>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.UI_UIVirtualList_OnViodDelegate));
        DelegateTraits<Func<UnityEngine.LogType, object, bool>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.System_Func_UnityEngine_LogType_object_bool));
        // The tween getter/setter traits follow the same pairing as the dict block. Removing one
        // half of a pair here while keeping it in dict would make the generic path and the Type
        // path disagree for that type.
        DelegateTraits<DG.Tweening.Core.DOGetter<float>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_float));
        DelegateTraits<DG.Tweening.Core.DOSetter<float>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_float));
        DelegateTraits<DG.Tweening.Core.DOGetter<double>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_double));
        DelegateTraits<DG.Tweening.Core.DOSetter<double>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_double));
        DelegateTraits<DG.Tweening.Core.DOGetter<int>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_int));
        DelegateTraits<DG.Tweening.Core.DOSetter<int>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_int));
        DelegateTraits<DG.Tweening.Core.DOGetter<uint>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_uint));
        DelegateTraits<DG.Tweening.Core.DOSetter<uint>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_uint));
        DelegateTraits<DG.Tweening.Core.DOGetter<long>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_long));
        DelegateTraits<DG.Tweening.Core.DOSetter<long>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_long));
        DelegateTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_ulong));
        DelegateTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_ulong));
        DelegateTraits<DG.Tweening.Core.DOGetter<string>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_string));
        DelegateTraits<DG.Tweening.Core.DOSetter<string>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_string));
        DelegateTraits<DG.Tweening.Core.DOGetter<Vector2>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        DelegateTraits<DG.Tweening.Core.DOSetter<Vector2>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        DelegateTraits<DG.Tweening.Core.DOGetter<Vector3>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        DelegateTraits<DG.Tweening.Core.DOSetter<Vector3>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        DelegateTraits<DG.Tweening.Core.DOGetter<Vector4>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        DelegateTraits<DG.Tweening.Core.DOSetter<Vector4>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        DelegateTraits<DG.Tweening.Core.DOGetter<Quaternion>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        DelegateTraits<DG.Tweening.Core.DOSetter<Quaternion>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        DelegateTraits<DG.Tweening.Core.DOGetter<Color>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Color));
        DelegateTraits<DG.Tweening.Core.DOSetter<Color>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Color));
        DelegateTraits<DG.Tweening.Core.DOGetter<Rect>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        DelegateTraits<DG.Tweening.Core.DOSetter<Rect>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        DelegateTraits<DG.Tweening.Core.DOGetter<RectOffset>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        DelegateTraits<DG.Tweening.Core.DOSetter<RectOffset>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        DelegateTraits<DG.Tweening.TweenCallback<int>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback_int));
        DelegateTraits<DG.Tweening.TweenCallback<float>>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_TweenCallback_float));
        DelegateTraits<DG.Tweening.EaseFunction>.Init(new DelegateFactory.DelegateCreate(DelegateFactory.factory.DG_Tweening_EaseFunction));
        // TypeTraits<T>.Init gets a Func<IntPtr, int, bool> checker for T. Every Check_ method
        // below only forwards its type, the pointer L and the stack position to
        // TypeChecker.CheckDelegateType.
        TypeTraits<DG.Tweening.TweenCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_TweenCallback));
        TypeTraits<Application.AdvertisingIdentifierCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback));
        TypeTraits<Application.LowMemoryCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Application_LowMemoryCallback));
        TypeTraits<Application.LogCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Application_LogCallback));
        TypeTraits<UnityEngine.Events.UnityAction>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Events_UnityAction));
        TypeTraits<Action<bool>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Action_bool));
        TypeTraits<Func<bool>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Func_bool));
        TypeTraits<Action>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Action));
        TypeTraits<Camera.CameraCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Camera_CameraCallback));
        TypeTraits<Font.FontTextureRebuildCallback>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Font_FontTextureRebuildCallback));
        TypeTraits<Action<Font>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Action_UnityEngine_Font));
        TypeTraits<MonoHelper.gameObjectDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_MonoHelper_gameObjectDelegate));
        TypeTraits<PlatformWinVirtual.HttpDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_PlatformWinVirtual_HttpDelegate));
        TypeTraits<AttachedFX.mSuccessCallBack>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_AttachedFX_mSuccessCallBack));
        TypeTraits<SceneFx.mSuccessCallBack>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_SceneFx_mSuccessCallBack));
        TypeTraits<ShaderManager.AllShaderFindComplete>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_ShaderManager_AllShaderFindComplete));
        TypeTraits<ShaderManager.ShaderFindComplete>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_ShaderManager_ShaderFindComplete));
        TypeTraits<Aoi.aoiDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_Aoi_aoiDelegate));
        TypeTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_UI_InputField_OnValidateInput));
        TypeTraits<RectTransform.ReapplyDrivenProperties>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_RectTransform_ReapplyDrivenProperties));
        TypeTraits<Canvas.WillRenderCanvases>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Canvas_WillRenderCanvases));
        TypeTraits<UnityEngine.Events.UnityAction<bool>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UnityEngine_Events_UnityAction_bool));
        TypeTraits<Action<UI.UIViewLoadInfo>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Action_UI_UIViewLoadInfo));
        TypeTraits<UI.DragLuaListener.PointerEventDataDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UI_DragLuaListener_PointerEventDataDelegate));
        TypeTraits<UI.UIVirtualList.OnBoolDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UI_UIVirtualList_OnBoolDelegate));
        TypeTraits<UI.UIVirtualList.OnViodDelegate>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_UI_UIVirtualList_OnViodDelegate));
        TypeTraits<Func<UnityEngine.LogType, object, bool>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_System_Func_UnityEngine_LogType_object_bool));
        TypeTraits<DG.Tweening.Core.DOGetter<float>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_float));
        TypeTraits<DG.Tweening.Core.DOSetter<float>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_float));
        TypeTraits<DG.Tweening.Core.DOGetter<double>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_double));
        TypeTraits<DG.Tweening.Core.DOSetter<double>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_double));
        TypeTraits<DG.Tweening.Core.DOGetter<int>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_int));
        TypeTraits<DG.Tweening.Core.DOSetter<int>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_int));
        TypeTraits<DG.Tweening.Core.DOGetter<uint>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_uint));
        TypeTraits<DG.Tweening.Core.DOSetter<uint>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_uint));
        TypeTraits<DG.Tweening.Core.DOGetter<long>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_long));
        TypeTraits<DG.Tweening.Core.DOSetter<long>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_long));
        TypeTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_ulong));
        TypeTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_ulong));
        TypeTraits<DG.Tweening.Core.DOGetter<string>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_string));
        TypeTraits<DG.Tweening.Core.DOSetter<string>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_string));
        TypeTraits<DG.Tweening.Core.DOGetter<Vector2>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        TypeTraits<DG.Tweening.Core.DOSetter<Vector2>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        TypeTraits<DG.Tweening.Core.DOGetter<Vector3>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        TypeTraits<DG.Tweening.Core.DOSetter<Vector3>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        TypeTraits<DG.Tweening.Core.DOGetter<Vector4>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        TypeTraits<DG.Tweening.Core.DOSetter<Vector4>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        TypeTraits<DG.Tweening.Core.DOGetter<Quaternion>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        TypeTraits<DG.Tweening.Core.DOSetter<Quaternion>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        TypeTraits<DG.Tweening.Core.DOGetter<Color>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Color));
        TypeTraits<DG.Tweening.Core.DOSetter<Color>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Color));
        TypeTraits<DG.Tweening.Core.DOGetter<Rect>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        TypeTraits<DG.Tweening.Core.DOSetter<Rect>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        TypeTraits<DG.Tweening.Core.DOGetter<RectOffset>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        TypeTraits<DG.Tweening.Core.DOSetter<RectOffset>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        TypeTraits<DG.Tweening.TweenCallback<int>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_TweenCallback_int));
        TypeTraits<DG.Tweening.TweenCallback<float>>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_TweenCallback_float));
        TypeTraits<DG.Tweening.EaseFunction>.Init(new Func<IntPtr, int, bool>(DelegateFactory.factory.Check_DG_Tweening_EaseFunction));
        // StackTraits<T>.Push is a public field assigned directly, so a later assignment for the
        // same T replaces this one. Every pusher bound here ends in ToLua.Push with the typed
        // delegate.
        StackTraits<DG.Tweening.TweenCallback>.Push = new Action<IntPtr, DG.Tweening.TweenCallback>(DelegateFactory.factory.Push_DG_Tweening_TweenCallback);
        StackTraits<Application.AdvertisingIdentifierCallback>.Push = new Action<IntPtr, Application.AdvertisingIdentifierCallback>(DelegateFactory.factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback);
        StackTraits<Application.LowMemoryCallback>.Push = new Action<IntPtr, Application.LowMemoryCallback>(DelegateFactory.factory.Push_UnityEngine_Application_LowMemoryCallback);
        StackTraits<Application.LogCallback>.Push = new Action<IntPtr, Application.LogCallback>(DelegateFactory.factory.Push_UnityEngine_Application_LogCallback);
        StackTraits<UnityEngine.Events.UnityAction>.Push = new Action<IntPtr, UnityEngine.Events.UnityAction>(DelegateFactory.factory.Push_UnityEngine_Events_UnityAction);
        StackTraits<Action<bool>>.Push = new Action<IntPtr, Action<bool>>(DelegateFactory.factory.Push_System_Action_bool);
        StackTraits<Func<bool>>.Push = new Action<IntPtr, Func<bool>>(DelegateFactory.factory.Push_System_Func_bool);
        StackTraits<Action>.Push = new Action<IntPtr, Action>(DelegateFactory.factory.Push_System_Action);
        StackTraits<Camera.CameraCallback>.Push = new Action<IntPtr, Camera.CameraCallback>(DelegateFactory.factory.Push_UnityEngine_Camera_CameraCallback);
        StackTraits<Font.FontTextureRebuildCallback>.Push = new Action<IntPtr, Font.FontTextureRebuildCallback>(DelegateFactory.factory.Push_UnityEngine_Font_FontTextureRebuildCallback);
        StackTraits<Action<Font>>.Push = new Action<IntPtr, Action<Font>>(DelegateFactory.factory.Push_System_Action_UnityEngine_Font);
        StackTraits<MonoHelper.gameObjectDelegate>.Push = new Action<IntPtr, MonoHelper.gameObjectDelegate>(DelegateFactory.factory.Push_MonoHelper_gameObjectDelegate);
        StackTraits<PlatformWinVirtual.HttpDelegate>.Push = new Action<IntPtr, PlatformWinVirtual.HttpDelegate>(DelegateFactory.factory.Push_PlatformWinVirtual_HttpDelegate);
        StackTraits<AttachedFX.mSuccessCallBack>.Push = new Action<IntPtr, AttachedFX.mSuccessCallBack>(DelegateFactory.factory.Push_AttachedFX_mSuccessCallBack);
        StackTraits<SceneFx.mSuccessCallBack>.Push = new Action<IntPtr, SceneFx.mSuccessCallBack>(DelegateFactory.factory.Push_SceneFx_mSuccessCallBack);
        StackTraits<ShaderManager.AllShaderFindComplete>.Push = new Action<IntPtr, ShaderManager.AllShaderFindComplete>(DelegateFactory.factory.Push_ShaderManager_AllShaderFindComplete);
        StackTraits<ShaderManager.ShaderFindComplete>.Push = new Action<IntPtr, ShaderManager.ShaderFindComplete>(DelegateFactory.factory.Push_ShaderManager_ShaderFindComplete);
        StackTraits<Aoi.aoiDelegate>.Push = new Action<IntPtr, Aoi.aoiDelegate>(DelegateFactory.factory.Push_Aoi_aoiDelegate);
        StackTraits<UnityEngine.UI.InputField.OnValidateInput>.Push = new Action<IntPtr, UnityEngine.UI.InputField.OnValidateInput>(DelegateFactory.factory.Push_UnityEngine_UI_InputField_OnValidateInput);
        StackTraits<RectTransform.ReapplyDrivenProperties>.Push = new Action<IntPtr, RectTransform.ReapplyDrivenProperties>(DelegateFactory.factory.Push_UnityEngine_RectTransform_ReapplyDrivenProperties);
        StackTraits<Canvas.WillRenderCanvases>.Push = new Action<IntPtr, Canvas.WillRenderCanvases>(DelegateFactory.factory.Push_UnityEngine_Canvas_WillRenderCanvases);
        StackTraits<UnityEngine.Events.UnityAction<bool>>.Push = new Action<IntPtr, UnityEngine.Events.UnityAction<bool>>(DelegateFactory.factory.Push_UnityEngine_Events_UnityAction_bool);
        StackTraits<Action<UI.UIViewLoadInfo>>.Push = new Action<IntPtr, Action<UI.UIViewLoadInfo>>(DelegateFactory.factory.Push_System_Action_UI_UIViewLoadInfo);
        StackTraits<UI.DragLuaListener.PointerEventDataDelegate>.Push = new Action<IntPtr, UI.DragLuaListener.PointerEventDataDelegate>(DelegateFactory.factory.Push_UI_DragLuaListener_PointerEventDataDelegate);
        StackTraits<UI.UIVirtualList.OnBoolDelegate>.Push = new Action<IntPtr, UI.UIVirtualList.OnBoolDelegate>(DelegateFactory.factory.Push_UI_UIVirtualList_OnBoolDelegate);
        StackTraits<UI.UIVirtualList.OnViodDelegate>.Push = new Action<IntPtr, UI.UIVirtualList.OnViodDelegate>(DelegateFactory.factory.Push_UI_UIVirtualList_OnViodDelegate);
        StackTraits<Func<UnityEngine.LogType, object, bool>>.Push = new Action<IntPtr, Func<UnityEngine.LogType, object, bool>>(DelegateFactory.factory.Push_System_Func_UnityEngine_LogType_object_bool);
        StackTraits<DG.Tweening.Core.DOGetter<float>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<float>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_float);
        StackTraits<DG.Tweening.Core.DOSetter<float>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<float>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_float);
        StackTraits<DG.Tweening.Core.DOGetter<double>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<double>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_double);
        StackTraits<DG.Tweening.Core.DOSetter<double>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<double>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_double);
        StackTraits<DG.Tweening.Core.DOGetter<int>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<int>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_int);
        StackTraits<DG.Tweening.Core.DOSetter<int>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<int>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_int);
        StackTraits<DG.Tweening.Core.DOGetter<uint>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<uint>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_uint);
        StackTraits<DG.Tweening.Core.DOSetter<uint>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<uint>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_uint);
        StackTraits<DG.Tweening.Core.DOGetter<long>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<long>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_long);
        StackTraits<DG.Tweening.Core.DOSetter<long>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<long>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_long);
        StackTraits<DG.Tweening.Core.DOGetter<ulong>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<ulong>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_ulong);
        StackTraits<DG.Tweening.Core.DOSetter<ulong>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<ulong>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_ulong);
        StackTraits<DG.Tweening.Core.DOGetter<string>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<string>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_string);
        StackTraits<DG.Tweening.Core.DOSetter<string>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<string>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_string);
        StackTraits<DG.Tweening.Core.DOGetter<Vector2>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Vector2>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
        StackTraits<DG.Tweening.Core.DOSetter<Vector2>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Vector2>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
        StackTraits<DG.Tweening.Core.DOGetter<Vector3>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Vector3>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
        StackTraits<DG.Tweening.Core.DOSetter<Vector3>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Vector3>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
        StackTraits<DG.Tweening.Core.DOGetter<Vector4>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Vector4>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
        StackTraits<DG.Tweening.Core.DOSetter<Vector4>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Vector4>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
        StackTraits<DG.Tweening.Core.DOGetter<Quaternion>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Quaternion>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
        StackTraits<DG.Tweening.Core.DOSetter<Quaternion>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Quaternion>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
        StackTraits<DG.Tweening.Core.DOGetter<Color>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Color>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Color);
        StackTraits<DG.Tweening.Core.DOSetter<Color>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Color>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Color);
        StackTraits<DG.Tweening.Core.DOGetter<Rect>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<Rect>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect);
        StackTraits<DG.Tweening.Core.DOSetter<Rect>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<Rect>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect);
        StackTraits<DG.Tweening.Core.DOGetter<RectOffset>>.Push = new Action<IntPtr, DG.Tweening.Core.DOGetter<RectOffset>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
        StackTraits<DG.Tweening.Core.DOSetter<RectOffset>>.Push = new Action<IntPtr, DG.Tweening.Core.DOSetter<RectOffset>>(DelegateFactory.factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
        StackTraits<DG.Tweening.TweenCallback<int>>.Push = new Action<IntPtr, DG.Tweening.TweenCallback<int>>(DelegateFactory.factory.Push_DG_Tweening_TweenCallback_int);
        StackTraits<DG.Tweening.TweenCallback<float>>.Push = new Action<IntPtr, DG.Tweening.TweenCallback<float>>(DelegateFactory.factory.Push_DG_Tweening_TweenCallback_float);
        // Last of the pushers. The list has the same count and order as the dict block, so each
        // registered type ends up with a creator, a checker and a pusher.
        StackTraits<DG.Tweening.EaseFunction>.Push = new Action<IntPtr, DG.Tweening.EaseFunction>(DelegateFactory.factory.Push_DG_Tweening_EaseFunction);
    }

    /// <summary>
    /// Builds a delegate of type t that calls func without a self table (flag false). With func
    /// null it returns the creator's placeholder, which ignores its arguments and returns a default
    /// when the type has a return value. Nothing is cached in that case.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        DelegateFactory.DelegateCreate delegateCreate = null;
        Delegate @delegate;
        // TryGetValue is used instead of the indexer, so an unregistered type produces a
        // LuaException naming the type rather than a KeyNotFoundException.
        if (!DelegateFactory.dict.TryGetValue(t, out delegateCreate))
        {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)), null, 1);
        }
        if (func != null)
        {
            // The wrapper cache belongs to the LuaState that owns func, so the lookup and
            // registration below both go through that state.
            LuaState luaState = func.GetLuaState();
            // Asks the state for a wrapper already made for this function without a self table. It
            // is null the first time a given func is seen.
            LuaDelegate luaDelegate = luaState.GetLuaDelegate(func);
            if (luaDelegate != null)
            {
                // Reuse path: binds a new delegate of type t to the cached wrapper as target,
                // using the MethodInfo stored in its method field. This is why every creator
                // records Method right after building its delegate. For example, a second request
                // for Action with the same func binds a new Action to the same System_Action_Event
                // instance and its Call method.
                return Delegate.CreateDelegate(t, luaDelegate, luaDelegate.method);
            }
            // Builds a fresh wrapper through the registered creator. The delegate's Target is the
            // LuaDelegate subclass the creator constructed, and the next line recovers it for
            // caching.
            @delegate = delegateCreate(func, null, false);
            luaDelegate = (@delegate.Target as LuaDelegate);
            // Caching the wrapper makes the next CreateDelegate for the same func take the reuse
            // path above. It also lets the func-based RemoveDelegate later find the entry by its
            // function.
            luaState.AddLuaDelegate(luaDelegate, func);
        }
        else
        {
            // No function supplied: the placeholder delegate is returned as is, with no wrapper
            // and no cache entry, so there is nothing for RemoveDelegate to dispose later.
            @delegate = delegateCreate(null, null, false);
        }
        return @delegate;
    }

    /// <summary>
    /// Same flow as the overload above, but with self bound. Passing flag true makes every creator
    /// route calls through CallWithSelf, which pushes self before the delegate's own arguments.
    /// Both the cache lookup and the registration receive self along with func.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        DelegateFactory.DelegateCreate delegateCreate = null;
        Delegate @delegate;
        if (!DelegateFactory.dict.TryGetValue(t, out delegateCreate))
        {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)), null, 1);
        }
        if (func != null)
        {
            LuaState luaState = func.GetLuaState();
            // Looks up a wrapper made for this exact func and self pair. A wrapper created by the
            // single-argument overload for the same func is a different lookup.
            LuaDelegate luaDelegate = luaState.GetLuaDelegate(func, self);
            if (luaDelegate != null)
            {
                return Delegate.CreateDelegate(t, luaDelegate, luaDelegate.method);
            }
            // flag true selects the CallWithSelf binding, so the stored method field points at
            // CallWithSelf. A later reuse through the line above rebinds to that same method.
            @delegate = delegateCreate(func, self, true);
            luaDelegate = (@delegate.Target as LuaDelegate);
            luaState.AddLuaDelegate(luaDelegate, func, self);
        }
        else
        {
            // With func null the self table is dropped. The placeholder ignores the flag, so the
            // result is the same no-op or default-returning delegate as from the first overload.
            @delegate = delegateCreate(null, null, true);
        }
        return @delegate;
    }

    /// <summary>
    /// Removes from the multicast obj the first entry whose target wraps func, then queues func
    /// with DelayDispose. func must be non-null, because GetLuaState is called on it before
    /// anything else, and obj must be non-null for GetInvocationList. With no match, obj comes back
    /// unchanged. When the match was the only entry, Delegate.Remove yields null and so does this
    /// method.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, LuaFunction func)
    {
        LuaState luaState = func.GetLuaState();
        // The loop walks this snapshot array, so reassigning obj inside the loop does not disturb
        // the iteration.
        Delegate[] invocationList = obj.GetInvocationList();
        Delegate[] array = invocationList;
        for (int i = 0; i < array.Length; i++)
        {
            // Entries bound to plain C# methods have non-LuaDelegate targets. The as-cast gives
            // null for them and the check below skips them.
            LuaDelegate luaDelegate = array[i].Target as LuaDelegate;
            // Matching is by reference equality on the wrapper's func field, so only wrappers
            // built around this exact LuaFunction object qualify.
            if (luaDelegate != null && luaDelegate.func == func)
            {
                // Delegate.Remove removes the last occurrence of the matching entry. If the same
                // wrapper delegate was added twice, for example obj = A + W + W, one call leaves A
                // + W and a second call is needed for the other copy.
                obj = Delegate.Remove(obj, array[i]);
                // Only func is handed to DelayDispose here. A self table held by the matched
                // wrapper is not passed on by this overload.
                luaState.DelayDispose(luaDelegate.func);
                // Stops after the first match, so at most one entry is removed per call.
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Removes the entry that dg stands for. A dg whose target is not a LuaDelegate is removed with
    /// a plain Delegate.Remove. For a Lua-backed dg, the entry with the very same wrapper instance
    /// is removed, and both its func and its self are queued with DelayDispose. For a wrapper
    /// without self, self is null and is passed as null.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
    {
        LuaDelegate luaDelegate = dg.Target as LuaDelegate;
        if (luaDelegate == null)
        {
            // Non-Lua delegate: standard multicast removal, with nothing to dispose. The result is
            // null if dg was the only entry.
            obj = Delegate.Remove(obj, dg);
            return obj;
        }
        // The state comes from the wrapper's func, so dg's wrapper must hold a non-null func. obj
        // must be non-null for GetInvocationList on the next line.
        LuaState luaState = luaDelegate.func.GetLuaState();
        Delegate[] invocationList = obj.GetInvocationList();
        Delegate[] array = invocationList;
        for (int i = 0; i < array.Length; i++)
        {
            LuaDelegate luaDelegate2 = array[i].Target as LuaDelegate;
            // Compares wrapper instances, not functions. A different wrapper over the same func,
            // such as one bound with a self table, is not matched by this overload.
            if (luaDelegate2 != null && luaDelegate2 == luaDelegate)
            {
                obj = Delegate.Remove(obj, array[i]);
                // The func and self of the removed wrapper are both queued. This differs from the
                // func-based overload above, which queues func only.
                luaState.DelayDispose(luaDelegate2.func);
                luaState.DelayDispose(luaDelegate2.self);
                // Only the first wrapper match is removed. A second copy of the same entry stays
                // in obj.
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// Creator for the parameterless TweenCallback, and the template every creator below follows. A
    /// null func gives an empty callback that can be invoked without a null check. flag false binds
    /// the wrapper's Call, and flag true binds CallWithSelf over a wrapper that also stores self.
    /// In both branches the bound MethodInfo is copied into the wrapper before returning.
    /// </summary>
    public DG.Tweening.TweenCallback DG_Tweening_TweenCallback(LuaFunction func, LuaTable self, bool flag)
    {
        // This branch never reads self or flag. It creates a new empty delegate on each call and
        // touches no cache.
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_TweenCallback_Event dg_Tweening_TweenCallback_Event = new DelegateFactory.DG_Tweening_TweenCallback_Event(func);
            DG.Tweening.TweenCallback tweenCallback = new DG.Tweening.TweenCallback(dg_Tweening_TweenCallback_Event.Call);
            // The method field must be filled from the constructed delegate, because
            // CreateDelegate's reuse path passes this MethodInfo to Delegate.CreateDelegate.
            // Leaving it unset would break the second request for the same func.
            dg_Tweening_TweenCallback_Event.method = tweenCallback.Method;
            return tweenCallback;
        }
        // Whatever self holds, including null, is stored by the two-argument constructor and later
        // pushed as the first Lua argument by CallWithSelf.
        DelegateFactory.DG_Tweening_TweenCallback_Event dg_Tweening_TweenCallback_Event2 = new DelegateFactory.DG_Tweening_TweenCallback_Event(func, self);
        DG.Tweening.TweenCallback tweenCallback2 = new DG.Tweening.TweenCallback(dg_Tweening_TweenCallback_Event2.CallWithSelf);
        dg_Tweening_TweenCallback_Event2.method = tweenCallback2.Method;
        return tweenCallback2;
    }

    /// <summary>
    /// Answers whether the value at stack slot pos can be used as a TweenCallback. The answer comes
    /// entirely from TypeChecker.CheckDelegateType, with the delegate type fixed here.
    /// </summary>
    private bool Check_DG_Tweening_TweenCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback), L, pos);
    }

    /// <summary>
    /// Pushes an existing TweenCallback onto the Lua stack through the generic ToLua.Push. This is
    /// the routine StackTraits&lt;TweenCallback&gt;.Push is bound to in Register.
    /// </summary>
    private void Push_DG_Tweening_TweenCallback(IntPtr L, DG.Tweening.TweenCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Application.AdvertisingIdentifierCallback, which takes a string, a bool and a
    /// string. The placeholder accepts all three and ignores them, while the wrappers forward them
    /// to Lua in the same order.
    /// </summary>
    public Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(string param0, bool param1, string param2)
            {
            };
        }
        if (!flag)
        {
            // Unbound path: the three arguments reach Lua as its first three parameters, with no
            // self in front.
            DelegateFactory.UnityEngine_Application_AdvertisingIdentifierCallback_Event unityEngine_Application_AdvertisingIdentifierCallback_Event = new DelegateFactory.UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
            Application.AdvertisingIdentifierCallback advertisingIdentifierCallback = new Application.AdvertisingIdentifierCallback(unityEngine_Application_AdvertisingIdentifierCallback_Event.Call);
            unityEngine_Application_AdvertisingIdentifierCallback_Event.method = advertisingIdentifierCallback.Method;
            return advertisingIdentifierCallback;
        }
        // Bound path: self comes first, so the Lua function sees four parameters, self followed by
        // the three callback values.
        DelegateFactory.UnityEngine_Application_AdvertisingIdentifierCallback_Event unityEngine_Application_AdvertisingIdentifierCallback_Event2 = new DelegateFactory.UnityEngine_Application_AdvertisingIdentifierCallback_Event(func, self);
        Application.AdvertisingIdentifierCallback advertisingIdentifierCallback2 = new Application.AdvertisingIdentifierCallback(unityEngine_Application_AdvertisingIdentifierCallback_Event2.CallWithSelf);
        unityEngine_Application_AdvertisingIdentifierCallback_Event2.method = advertisingIdentifierCallback2.Method;
        return advertisingIdentifierCallback2;
    }

    /// <summary>
    /// Type check for AdvertisingIdentifierCallback at stack position pos, delegated wholly to
    /// TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Application.AdvertisingIdentifierCallback), L, pos);
    }

    private void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, Application.AdvertisingIdentifierCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Application.LowMemoryCallback, a parameterless callback. The unbound wrapper
    /// calls func.Call directly, while the bound one pushes only self before the protected call.
    /// </summary>
    public Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Empty placeholder for a null func. Invoking it has no effect and returns
            // immediately.
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Application_LowMemoryCallback_Event unityEngine_Application_LowMemoryCallback_Event = new DelegateFactory.UnityEngine_Application_LowMemoryCallback_Event(func);
            Application.LowMemoryCallback lowMemoryCallback = new Application.LowMemoryCallback(unityEngine_Application_LowMemoryCallback_Event.Call);
            unityEngine_Application_LowMemoryCallback_Event.method = lowMemoryCallback.Method;
            return lowMemoryCallback;
        }
        DelegateFactory.UnityEngine_Application_LowMemoryCallback_Event unityEngine_Application_LowMemoryCallback_Event2 = new DelegateFactory.UnityEngine_Application_LowMemoryCallback_Event(func, self);
        Application.LowMemoryCallback lowMemoryCallback2 = new Application.LowMemoryCallback(unityEngine_Application_LowMemoryCallback_Event2.CallWithSelf);
        unityEngine_Application_LowMemoryCallback_Event2.method = lowMemoryCallback2.Method;
        return lowMemoryCallback2;
    }

    /// <summary>
    /// Type check for LowMemoryCallback at stack position pos; nothing beyond the CheckDelegateType
    /// forward.
    /// </summary>
    private bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Application.LowMemoryCallback), L, pos);
    }

    private void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, Application.LowMemoryCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Application.LogCallback, taking two strings and a LogType. The placeholder
    /// ignores all three. The wrappers push the LogType through the Push overload that takes that
    /// enum type.
    /// </summary>
    public Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(string param0, string param1, UnityEngine.LogType param2)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Application_LogCallback_Event unityEngine_Application_LogCallback_Event = new DelegateFactory.UnityEngine_Application_LogCallback_Event(func);
            Application.LogCallback logCallback = new Application.LogCallback(unityEngine_Application_LogCallback_Event.Call);
            unityEngine_Application_LogCallback_Event.method = logCallback.Method;
            return logCallback;
        }
        // Bound variant: self, then the two strings, then the LogType, which is four Lua arguments
        // in that order.
        DelegateFactory.UnityEngine_Application_LogCallback_Event unityEngine_Application_LogCallback_Event2 = new DelegateFactory.UnityEngine_Application_LogCallback_Event(func, self);
        Application.LogCallback logCallback2 = new Application.LogCallback(unityEngine_Application_LogCallback_Event2.CallWithSelf);
        unityEngine_Application_LogCallback_Event2.method = logCallback2.Method;
        return logCallback2;
    }

    /// <summary>
    /// Type check for LogCallback; the only type-specific part is the typeof argument passed to
    /// CheckDelegateType.
    /// </summary>
    private bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Application.LogCallback), L, pos);
    }

    private void Push_UnityEngine_Application_LogCallback(IntPtr L, Application.LogCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for UnityEngine.Events.UnityAction with no parameters. Same shape as the
    /// System.Action creator further down, but registered under its own key, so the two never share
    /// a wrapper class.
    /// </summary>
    public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Events_UnityAction_Event unityEngine_Events_UnityAction_Event = new DelegateFactory.UnityEngine_Events_UnityAction_Event(func);
            UnityEngine.Events.UnityAction unityAction = new UnityEngine.Events.UnityAction(unityEngine_Events_UnityAction_Event.Call);
            unityEngine_Events_UnityAction_Event.method = unityAction.Method;
            return unityAction;
        }
        DelegateFactory.UnityEngine_Events_UnityAction_Event unityEngine_Events_UnityAction_Event2 = new DelegateFactory.UnityEngine_Events_UnityAction_Event(func, self);
        UnityEngine.Events.UnityAction unityAction2 = new UnityEngine.Events.UnityAction(unityEngine_Events_UnityAction_Event2.CallWithSelf);
        unityEngine_Events_UnityAction_Event2.method = unityAction2.Method;
        return unityAction2;
    }

    /// <summary>
    /// Type check for the parameterless UnityAction at pos.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos);
    }

    private void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Action&lt;bool&gt;. The bool reaches Lua as a boolean through func.Push, and the
    /// placeholder discards it.
    /// </summary>
    public Action<bool> System_Action_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(bool param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.System_Action_bool_Event system_Action_bool_Event = new DelegateFactory.System_Action_bool_Event(func);
            Action<bool> action = new Action<bool>(system_Action_bool_Event.Call);
            system_Action_bool_Event.method = action.Method;
            return action;
        }
        // Bound path: Lua receives self and then the bool, two arguments in total.
        DelegateFactory.System_Action_bool_Event system_Action_bool_Event2 = new DelegateFactory.System_Action_bool_Event(func, self);
        Action<bool> action2 = new Action<bool>(system_Action_bool_Event2.CallWithSelf);
        system_Action_bool_Event2.method = action2.Method;
        return action2;
    }

    private bool Check_System_Action_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Action<bool>), L, pos);
    }

    private void Push_System_Action_bool(IntPtr L, Action<bool> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Func&lt;bool&gt;. A null func gives a delegate that always returns false. The
    /// wrappers return whatever CheckBoolean reads from the Lua function's result, so the Lua side
    /// has to return a boolean.
    /// </summary>
    public Func<bool> System_Func_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The placeholder's false is the answer every caller gets when no Lua function was
            // supplied, whatever the question.
            return () => false;
        }
        if (!flag)
        {
            DelegateFactory.System_Func_bool_Event system_Func_bool_Event = new DelegateFactory.System_Func_bool_Event(func);
            Func<bool> func2 = new Func<bool>(system_Func_bool_Event.Call);
            system_Func_bool_Event.method = func2.Method;
            return func2;
        }
        DelegateFactory.System_Func_bool_Event system_Func_bool_Event2 = new DelegateFactory.System_Func_bool_Event(func, self);
        Func<bool> func3 = new Func<bool>(system_Func_bool_Event2.CallWithSelf);
        system_Func_bool_Event2.method = func3.Method;
        return func3;
    }

    /// <summary>
    /// Type check for Func&lt;bool&gt;, forwarded to TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_Func_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Func<bool>), L, pos);
    }

    private void Push_System_Func_bool(IntPtr L, Func<bool> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for System.Action. The unbound wrapper uses func.Call, and the bound one pushes self
    /// before a protected call with no other arguments.
    /// </summary>
    public Action System_Action(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.System_Action_Event system_Action_Event = new DelegateFactory.System_Action_Event(func);
            Action action = new Action(system_Action_Event.Call);
            system_Action_Event.method = action.Method;
            return action;
        }
        DelegateFactory.System_Action_Event system_Action_Event2 = new DelegateFactory.System_Action_Event(func, self);
        Action action2 = new Action(system_Action_Event2.CallWithSelf);
        system_Action_Event2.method = action2.Method;
        return action2;
    }

    /// <summary>
    /// Type check for System.Action at pos.
    /// </summary>
    private bool Check_System_Action(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Action), L, pos);
    }

    private void Push_System_Action(IntPtr L, Action o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Camera.CameraCallback. The Camera argument is pushed with
    /// PushSealed&lt;Camera&gt;, and the placeholder ignores it.
    /// </summary>
    public Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Camera param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Camera_CameraCallback_Event unityEngine_Camera_CameraCallback_Event = new DelegateFactory.UnityEngine_Camera_CameraCallback_Event(func);
            Camera.CameraCallback cameraCallback = new Camera.CameraCallback(unityEngine_Camera_CameraCallback_Event.Call);
            unityEngine_Camera_CameraCallback_Event.method = cameraCallback.Method;
            return cameraCallback;
        }
        // Bound path: self first, then the Camera, two Lua arguments in all.
        DelegateFactory.UnityEngine_Camera_CameraCallback_Event unityEngine_Camera_CameraCallback_Event2 = new DelegateFactory.UnityEngine_Camera_CameraCallback_Event(func, self);
        Camera.CameraCallback cameraCallback2 = new Camera.CameraCallback(unityEngine_Camera_CameraCallback_Event2.CallWithSelf);
        unityEngine_Camera_CameraCallback_Event2.method = cameraCallback2.Method;
        return cameraCallback2;
    }

    /// <summary>
    /// Type check for CameraCallback at stack slot pos.
    /// </summary>
    private bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Camera.CameraCallback), L, pos);
    }

    private void Push_UnityEngine_Camera_CameraCallback(IntPtr L, Camera.CameraCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Font.FontTextureRebuildCallback, which takes no arguments, so the wrappers push
    /// nothing beyond an optional self.
    /// </summary>
    public Font.FontTextureRebuildCallback UnityEngine_Font_FontTextureRebuildCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Font_FontTextureRebuildCallback_Event unityEngine_Font_FontTextureRebuildCallback_Event = new DelegateFactory.UnityEngine_Font_FontTextureRebuildCallback_Event(func);
            Font.FontTextureRebuildCallback fontTextureRebuildCallback = new Font.FontTextureRebuildCallback(unityEngine_Font_FontTextureRebuildCallback_Event.Call);
            unityEngine_Font_FontTextureRebuildCallback_Event.method = fontTextureRebuildCallback.Method;
            return fontTextureRebuildCallback;
        }
        DelegateFactory.UnityEngine_Font_FontTextureRebuildCallback_Event unityEngine_Font_FontTextureRebuildCallback_Event2 = new DelegateFactory.UnityEngine_Font_FontTextureRebuildCallback_Event(func, self);
        Font.FontTextureRebuildCallback fontTextureRebuildCallback2 = new Font.FontTextureRebuildCallback(unityEngine_Font_FontTextureRebuildCallback_Event2.CallWithSelf);
        unityEngine_Font_FontTextureRebuildCallback_Event2.method = fontTextureRebuildCallback2.Method;
        return fontTextureRebuildCallback2;
    }

    /// <summary>
    /// Type check for FontTextureRebuildCallback; the typeof argument is the only difference from
    /// its neighbours.
    /// </summary>
    private bool Check_UnityEngine_Font_FontTextureRebuildCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Font.FontTextureRebuildCallback), L, pos);
    }

    private void Push_UnityEngine_Font_FontTextureRebuildCallback(IntPtr L, Font.FontTextureRebuildCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Action&lt;Font&gt;. The Font is pushed with PushSealed&lt;Font&gt;, in the same
    /// way the Camera callback pushes its Camera.
    /// </summary>
    public Action<Font> System_Action_UnityEngine_Font(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Font param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.System_Action_UnityEngine_Font_Event system_Action_UnityEngine_Font_Event = new DelegateFactory.System_Action_UnityEngine_Font_Event(func);
            Action<Font> action = new Action<Font>(system_Action_UnityEngine_Font_Event.Call);
            system_Action_UnityEngine_Font_Event.method = action.Method;
            return action;
        }
        DelegateFactory.System_Action_UnityEngine_Font_Event system_Action_UnityEngine_Font_Event2 = new DelegateFactory.System_Action_UnityEngine_Font_Event(func, self);
        Action<Font> action2 = new Action<Font>(system_Action_UnityEngine_Font_Event2.CallWithSelf);
        system_Action_UnityEngine_Font_Event2.method = action2.Method;
        return action2;
    }

    /// <summary>
    /// Type check for Action&lt;Font&gt; at pos.
    /// </summary>
    private bool Check_System_Action_UnityEngine_Font(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Action<Font>), L, pos);
    }

    private void Push_System_Action_UnityEngine_Font(IntPtr L, Action<Font> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for MonoHelper.gameObjectDelegate, whose single GameObject argument is pushed with
    /// PushSealed&lt;GameObject&gt;. The placeholder ignores the object.
    /// </summary>
    public MonoHelper.gameObjectDelegate MonoHelper_gameObjectDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(GameObject param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.MonoHelper_gameObjectDelegate_Event monoHelper_gameObjectDelegate_Event = new DelegateFactory.MonoHelper_gameObjectDelegate_Event(func);
            MonoHelper.gameObjectDelegate gameObjectDelegate = new MonoHelper.gameObjectDelegate(monoHelper_gameObjectDelegate_Event.Call);
            monoHelper_gameObjectDelegate_Event.method = gameObjectDelegate.Method;
            return gameObjectDelegate;
        }
        DelegateFactory.MonoHelper_gameObjectDelegate_Event monoHelper_gameObjectDelegate_Event2 = new DelegateFactory.MonoHelper_gameObjectDelegate_Event(func, self);
        MonoHelper.gameObjectDelegate gameObjectDelegate2 = new MonoHelper.gameObjectDelegate(monoHelper_gameObjectDelegate_Event2.CallWithSelf);
        monoHelper_gameObjectDelegate_Event2.method = gameObjectDelegate2.Method;
        return gameObjectDelegate2;
    }

    /// <summary>
    /// Type check for MonoHelper.gameObjectDelegate at stack position pos.
    /// </summary>
    private bool Check_MonoHelper_gameObjectDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(MonoHelper.gameObjectDelegate), L, pos);
    }

    private void Push_MonoHelper_gameObjectDelegate(IntPtr L, MonoHelper.gameObjectDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for PlatformWinVirtual.HttpDelegate, which takes int, string, int and bool. The
    /// wrappers push these four in declaration order, so Lua sees them as parameters one to four,
    /// or two to five when self is bound.
    /// </summary>
    public PlatformWinVirtual.HttpDelegate PlatformWinVirtual_HttpDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Null-func placeholder: accepts the four values and does nothing, so no Lua code runs
            // for these callbacks.
            return delegate(int param0, string param1, int param2, bool param3)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.PlatformWinVirtual_HttpDelegate_Event platformWinVirtual_HttpDelegate_Event = new DelegateFactory.PlatformWinVirtual_HttpDelegate_Event(func);
            PlatformWinVirtual.HttpDelegate httpDelegate = new PlatformWinVirtual.HttpDelegate(platformWinVirtual_HttpDelegate_Event.Call);
            platformWinVirtual_HttpDelegate_Event.method = httpDelegate.Method;
            return httpDelegate;
        }
        DelegateFactory.PlatformWinVirtual_HttpDelegate_Event platformWinVirtual_HttpDelegate_Event2 = new DelegateFactory.PlatformWinVirtual_HttpDelegate_Event(func, self);
        PlatformWinVirtual.HttpDelegate httpDelegate2 = new PlatformWinVirtual.HttpDelegate(platformWinVirtual_HttpDelegate_Event2.CallWithSelf);
        platformWinVirtual_HttpDelegate_Event2.method = httpDelegate2.Method;
        return httpDelegate2;
    }

    /// <summary>
    /// Type check for HttpDelegate, forwarded with its type to CheckDelegateType.
    /// </summary>
    private bool Check_PlatformWinVirtual_HttpDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(PlatformWinVirtual.HttpDelegate), L, pos);
    }

    private void Push_PlatformWinVirtual_HttpDelegate(IntPtr L, PlatformWinVirtual.HttpDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for AttachedFX.mSuccessCallBack. The AttachedFX argument goes through PushObject
    /// rather than PushSealed.
    /// </summary>
    public AttachedFX.mSuccessCallBack AttachedFX_mSuccessCallBack(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(AttachedFX param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.AttachedFX_mSuccessCallBack_Event attachedFX_mSuccessCallBack_Event = new DelegateFactory.AttachedFX_mSuccessCallBack_Event(func);
            AttachedFX.mSuccessCallBack mSuccessCallBack = new AttachedFX.mSuccessCallBack(attachedFX_mSuccessCallBack_Event.Call);
            attachedFX_mSuccessCallBack_Event.method = mSuccessCallBack.Method;
            return mSuccessCallBack;
        }
        DelegateFactory.AttachedFX_mSuccessCallBack_Event attachedFX_mSuccessCallBack_Event2 = new DelegateFactory.AttachedFX_mSuccessCallBack_Event(func, self);
        AttachedFX.mSuccessCallBack mSuccessCallBack2 = new AttachedFX.mSuccessCallBack(attachedFX_mSuccessCallBack_Event2.CallWithSelf);
        attachedFX_mSuccessCallBack_Event2.method = mSuccessCallBack2.Method;
        return mSuccessCallBack2;
    }

    /// <summary>
    /// Type check for AttachedFX.mSuccessCallBack at pos.
    /// </summary>
    private bool Check_AttachedFX_mSuccessCallBack(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(AttachedFX.mSuccessCallBack), L, pos);
    }

    private void Push_AttachedFX_mSuccessCallBack(IntPtr L, AttachedFX.mSuccessCallBack o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for SceneFx.mSuccessCallBack, the same pattern as the AttachedFX one: a single
    /// SceneFx argument pushed with PushObject.
    /// </summary>
    public SceneFx.mSuccessCallBack SceneFx_mSuccessCallBack(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(SceneFx param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.SceneFx_mSuccessCallBack_Event sceneFx_mSuccessCallBack_Event = new DelegateFactory.SceneFx_mSuccessCallBack_Event(func);
            SceneFx.mSuccessCallBack mSuccessCallBack = new SceneFx.mSuccessCallBack(sceneFx_mSuccessCallBack_Event.Call);
            sceneFx_mSuccessCallBack_Event.method = mSuccessCallBack.Method;
            return mSuccessCallBack;
        }
        DelegateFactory.SceneFx_mSuccessCallBack_Event sceneFx_mSuccessCallBack_Event2 = new DelegateFactory.SceneFx_mSuccessCallBack_Event(func, self);
        SceneFx.mSuccessCallBack mSuccessCallBack2 = new SceneFx.mSuccessCallBack(sceneFx_mSuccessCallBack_Event2.CallWithSelf);
        sceneFx_mSuccessCallBack_Event2.method = mSuccessCallBack2.Method;
        return mSuccessCallBack2;
    }

    /// <summary>
    /// Type check for SceneFx.mSuccessCallBack; only the typeof differs from the AttachedFX check
    /// above.
    /// </summary>
    private bool Check_SceneFx_mSuccessCallBack(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(SceneFx.mSuccessCallBack), L, pos);
    }

    private void Push_SceneFx_mSuccessCallBack(IntPtr L, SceneFx.mSuccessCallBack o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for ShaderManager.AllShaderFindComplete. Its UnityEngine.Object[] argument is passed
    /// as one value through the array overload of Push, not spread over several Lua arguments.
    /// </summary>
    public ShaderManager.AllShaderFindComplete ShaderManager_AllShaderFindComplete(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Placeholder ignores the array, including a null one.
            return delegate(UnityEngine.Object[] param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.ShaderManager_AllShaderFindComplete_Event shaderManager_AllShaderFindComplete_Event = new DelegateFactory.ShaderManager_AllShaderFindComplete_Event(func);
            ShaderManager.AllShaderFindComplete allShaderFindComplete = new ShaderManager.AllShaderFindComplete(shaderManager_AllShaderFindComplete_Event.Call);
            shaderManager_AllShaderFindComplete_Event.method = allShaderFindComplete.Method;
            return allShaderFindComplete;
        }
        DelegateFactory.ShaderManager_AllShaderFindComplete_Event shaderManager_AllShaderFindComplete_Event2 = new DelegateFactory.ShaderManager_AllShaderFindComplete_Event(func, self);
        ShaderManager.AllShaderFindComplete allShaderFindComplete2 = new ShaderManager.AllShaderFindComplete(shaderManager_AllShaderFindComplete_Event2.CallWithSelf);
        shaderManager_AllShaderFindComplete_Event2.method = allShaderFindComplete2.Method;
        return allShaderFindComplete2;
    }

    /// <summary>
    /// Type check for AllShaderFindComplete at pos.
    /// </summary>
    private bool Check_ShaderManager_AllShaderFindComplete(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ShaderManager.AllShaderFindComplete), L, pos);
    }

    private void Push_ShaderManager_AllShaderFindComplete(IntPtr L, ShaderManager.AllShaderFindComplete o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for ShaderManager.ShaderFindComplete, which takes no arguments, unlike
    /// AllShaderFindComplete above.
    /// </summary>
    public ShaderManager.ShaderFindComplete ShaderManager_ShaderFindComplete(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.ShaderManager_ShaderFindComplete_Event shaderManager_ShaderFindComplete_Event = new DelegateFactory.ShaderManager_ShaderFindComplete_Event(func);
            ShaderManager.ShaderFindComplete shaderFindComplete = new ShaderManager.ShaderFindComplete(shaderManager_ShaderFindComplete_Event.Call);
            shaderManager_ShaderFindComplete_Event.method = shaderFindComplete.Method;
            return shaderFindComplete;
        }
        DelegateFactory.ShaderManager_ShaderFindComplete_Event shaderManager_ShaderFindComplete_Event2 = new DelegateFactory.ShaderManager_ShaderFindComplete_Event(func, self);
        ShaderManager.ShaderFindComplete shaderFindComplete2 = new ShaderManager.ShaderFindComplete(shaderManager_ShaderFindComplete_Event2.CallWithSelf);
        shaderManager_ShaderFindComplete_Event2.method = shaderFindComplete2.Method;
        return shaderFindComplete2;
    }

    /// <summary>
    /// Type check for ShaderFindComplete at stack slot pos.
    /// </summary>
    private bool Check_ShaderManager_ShaderFindComplete(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ShaderManager.ShaderFindComplete), L, pos);
    }

    private void Push_ShaderManager_ShaderFindComplete(IntPtr L, ShaderManager.ShaderFindComplete o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Aoi.aoiDelegate, taking an AoiType and an int. The wrappers push the enum value
    /// and then the int.
    /// </summary>
    public Aoi.aoiDelegate Aoi_aoiDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(AoiType param0, int param1)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.Aoi_aoiDelegate_Event aoi_aoiDelegate_Event = new DelegateFactory.Aoi_aoiDelegate_Event(func);
            Aoi.aoiDelegate aoiDelegate = new Aoi.aoiDelegate(aoi_aoiDelegate_Event.Call);
            aoi_aoiDelegate_Event.method = aoiDelegate.Method;
            return aoiDelegate;
        }
        DelegateFactory.Aoi_aoiDelegate_Event aoi_aoiDelegate_Event2 = new DelegateFactory.Aoi_aoiDelegate_Event(func, self);
        Aoi.aoiDelegate aoiDelegate2 = new Aoi.aoiDelegate(aoi_aoiDelegate_Event2.CallWithSelf);
        aoi_aoiDelegate_Event2.method = aoiDelegate2.Method;
        return aoiDelegate2;
    }

    /// <summary>
    /// Type check for Aoi.aoiDelegate; the answer comes from CheckDelegateType.
    /// </summary>
    private bool Check_Aoi_aoiDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Aoi.aoiDelegate), L, pos);
    }

    private void Push_Aoi_aoiDelegate(IntPtr L, Aoi.aoiDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for InputField.OnValidateInput, which takes a string, an int and a char and returns
    /// a char. The null-func placeholder returns '\0' for every input. The wrappers send the char
    /// to Lua as its integer code and turn the numeric result back into a char.
    /// </summary>
    public UnityEngine.UI.InputField.OnValidateInput UnityEngine_UI_InputField_OnValidateInput(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(string param0, int param1, char param2)
            {
                // Every character handed to this placeholder maps to '\0', whatever the string and
                // position arguments hold.
                return '\0';
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_UI_InputField_OnValidateInput_Event unityEngine_UI_InputField_OnValidateInput_Event = new DelegateFactory.UnityEngine_UI_InputField_OnValidateInput_Event(func);
            UnityEngine.UI.InputField.OnValidateInput onValidateInput = new UnityEngine.UI.InputField.OnValidateInput(unityEngine_UI_InputField_OnValidateInput_Event.Call);
            unityEngine_UI_InputField_OnValidateInput_Event.method = onValidateInput.Method;
            return onValidateInput;
        }
        DelegateFactory.UnityEngine_UI_InputField_OnValidateInput_Event unityEngine_UI_InputField_OnValidateInput_Event2 = new DelegateFactory.UnityEngine_UI_InputField_OnValidateInput_Event(func, self);
        UnityEngine.UI.InputField.OnValidateInput onValidateInput2 = new UnityEngine.UI.InputField.OnValidateInput(unityEngine_UI_InputField_OnValidateInput_Event2.CallWithSelf);
        unityEngine_UI_InputField_OnValidateInput_Event2.method = onValidateInput2.Method;
        return onValidateInput2;
    }

    /// <summary>
    /// Type check for OnValidateInput at pos.
    /// </summary>
    private bool Check_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.UI.InputField.OnValidateInput), L, pos);
    }

    private void Push_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, UnityEngine.UI.InputField.OnValidateInput o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for RectTransform.ReapplyDrivenProperties. Its RectTransform argument is pushed with
    /// PushSealed&lt;RectTransform&gt;.
    /// </summary>
    public RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(RectTransform param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_RectTransform_ReapplyDrivenProperties_Event unityEngine_RectTransform_ReapplyDrivenProperties_Event = new DelegateFactory.UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
            RectTransform.ReapplyDrivenProperties reapplyDrivenProperties = new RectTransform.ReapplyDrivenProperties(unityEngine_RectTransform_ReapplyDrivenProperties_Event.Call);
            unityEngine_RectTransform_ReapplyDrivenProperties_Event.method = reapplyDrivenProperties.Method;
            return reapplyDrivenProperties;
        }
        DelegateFactory.UnityEngine_RectTransform_ReapplyDrivenProperties_Event unityEngine_RectTransform_ReapplyDrivenProperties_Event2 = new DelegateFactory.UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func, self);
        RectTransform.ReapplyDrivenProperties reapplyDrivenProperties2 = new RectTransform.ReapplyDrivenProperties(unityEngine_RectTransform_ReapplyDrivenProperties_Event2.CallWithSelf);
        unityEngine_RectTransform_ReapplyDrivenProperties_Event2.method = reapplyDrivenProperties2.Method;
        return reapplyDrivenProperties2;
    }

    /// <summary>
    /// Type check for ReapplyDrivenProperties, forwarded with its type.
    /// </summary>
    private bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(RectTransform.ReapplyDrivenProperties), L, pos);
    }

    private void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, RectTransform.ReapplyDrivenProperties o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Canvas.WillRenderCanvases, which takes no arguments, so the unbound wrapper is a
    /// bare func.Call.
    /// </summary>
    public Canvas.WillRenderCanvases UnityEngine_Canvas_WillRenderCanvases(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Canvas_WillRenderCanvases_Event unityEngine_Canvas_WillRenderCanvases_Event = new DelegateFactory.UnityEngine_Canvas_WillRenderCanvases_Event(func);
            Canvas.WillRenderCanvases willRenderCanvases = new Canvas.WillRenderCanvases(unityEngine_Canvas_WillRenderCanvases_Event.Call);
            unityEngine_Canvas_WillRenderCanvases_Event.method = willRenderCanvases.Method;
            return willRenderCanvases;
        }
        DelegateFactory.UnityEngine_Canvas_WillRenderCanvases_Event unityEngine_Canvas_WillRenderCanvases_Event2 = new DelegateFactory.UnityEngine_Canvas_WillRenderCanvases_Event(func, self);
        Canvas.WillRenderCanvases willRenderCanvases2 = new Canvas.WillRenderCanvases(unityEngine_Canvas_WillRenderCanvases_Event2.CallWithSelf);
        unityEngine_Canvas_WillRenderCanvases_Event2.method = willRenderCanvases2.Method;
        return willRenderCanvases2;
    }

    /// <summary>
    /// Type check for WillRenderCanvases at pos.
    /// </summary>
    private bool Check_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Canvas.WillRenderCanvases), L, pos);
    }

    private void Push_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, Canvas.WillRenderCanvases o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for UnityAction&lt;bool&gt;, the same call shape as the Action&lt;bool&gt; creator
    /// but with a separate wrapper class and key.
    /// </summary>
    public UnityEngine.Events.UnityAction<bool> UnityEngine_Events_UnityAction_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(bool param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UnityEngine_Events_UnityAction_bool_Event unityEngine_Events_UnityAction_bool_Event = new DelegateFactory.UnityEngine_Events_UnityAction_bool_Event(func);
            UnityEngine.Events.UnityAction<bool> unityAction = new UnityEngine.Events.UnityAction<bool>(unityEngine_Events_UnityAction_bool_Event.Call);
            unityEngine_Events_UnityAction_bool_Event.method = unityAction.Method;
            return unityAction;
        }
        DelegateFactory.UnityEngine_Events_UnityAction_bool_Event unityEngine_Events_UnityAction_bool_Event2 = new DelegateFactory.UnityEngine_Events_UnityAction_bool_Event(func, self);
        UnityEngine.Events.UnityAction<bool> unityAction2 = new UnityEngine.Events.UnityAction<bool>(unityEngine_Events_UnityAction_bool_Event2.CallWithSelf);
        unityEngine_Events_UnityAction_bool_Event2.method = unityAction2.Method;
        return unityAction2;
    }

    /// <summary>
    /// Type check for UnityAction&lt;bool&gt;; it does not accept Action&lt;bool&gt; in its place
    /// unless CheckDelegateType does.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<bool>), L, pos);
    }

    private void Push_UnityEngine_Events_UnityAction_bool(IntPtr L, UnityEngine.Events.UnityAction<bool> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Action&lt;UI.UIViewLoadInfo&gt;. The UIViewLoadInfo argument is pushed with
    /// PushObject.
    /// </summary>
    public Action<UI.UIViewLoadInfo> System_Action_UI_UIViewLoadInfo(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(UI.UIViewLoadInfo param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.System_Action_UI_UIViewLoadInfo_Event system_Action_UI_UIViewLoadInfo_Event = new DelegateFactory.System_Action_UI_UIViewLoadInfo_Event(func);
            Action<UI.UIViewLoadInfo> action = new Action<UI.UIViewLoadInfo>(system_Action_UI_UIViewLoadInfo_Event.Call);
            system_Action_UI_UIViewLoadInfo_Event.method = action.Method;
            return action;
        }
        DelegateFactory.System_Action_UI_UIViewLoadInfo_Event system_Action_UI_UIViewLoadInfo_Event2 = new DelegateFactory.System_Action_UI_UIViewLoadInfo_Event(func, self);
        Action<UI.UIViewLoadInfo> action2 = new Action<UI.UIViewLoadInfo>(system_Action_UI_UIViewLoadInfo_Event2.CallWithSelf);
        system_Action_UI_UIViewLoadInfo_Event2.method = action2.Method;
        return action2;
    }

    /// <summary>
    /// Type check for Action&lt;UIViewLoadInfo&gt; at stack position pos.
    /// </summary>
    private bool Check_System_Action_UI_UIViewLoadInfo(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Action<UI.UIViewLoadInfo>), L, pos);
    }

    private void Push_System_Action_UI_UIViewLoadInfo(IntPtr L, Action<UI.UIViewLoadInfo> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for UI.DragLuaListener.PointerEventDataDelegate. Its PointerEventData argument is
    /// pushed with PushObject, and the placeholder ignores it.
    /// </summary>
    public UI.DragLuaListener.PointerEventDataDelegate UI_DragLuaListener_PointerEventDataDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(UnityEngine.EventSystems.PointerEventData param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UI_DragLuaListener_PointerEventDataDelegate_Event ui_DragLuaListener_PointerEventDataDelegate_Event = new DelegateFactory.UI_DragLuaListener_PointerEventDataDelegate_Event(func);
            UI.DragLuaListener.PointerEventDataDelegate pointerEventDataDelegate = new UI.DragLuaListener.PointerEventDataDelegate(ui_DragLuaListener_PointerEventDataDelegate_Event.Call);
            ui_DragLuaListener_PointerEventDataDelegate_Event.method = pointerEventDataDelegate.Method;
            return pointerEventDataDelegate;
        }
        DelegateFactory.UI_DragLuaListener_PointerEventDataDelegate_Event ui_DragLuaListener_PointerEventDataDelegate_Event2 = new DelegateFactory.UI_DragLuaListener_PointerEventDataDelegate_Event(func, self);
        UI.DragLuaListener.PointerEventDataDelegate pointerEventDataDelegate2 = new UI.DragLuaListener.PointerEventDataDelegate(ui_DragLuaListener_PointerEventDataDelegate_Event2.CallWithSelf);
        ui_DragLuaListener_PointerEventDataDelegate_Event2.method = pointerEventDataDelegate2.Method;
        return pointerEventDataDelegate2;
    }

    /// <summary>
    /// Type check for PointerEventDataDelegate at pos.
    /// </summary>
    private bool Check_UI_DragLuaListener_PointerEventDataDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UI.DragLuaListener.PointerEventDataDelegate), L, pos);
    }

    private void Push_UI_DragLuaListener_PointerEventDataDelegate(IntPtr L, UI.DragLuaListener.PointerEventDataDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for UI.UIVirtualList.OnBoolDelegate, which takes one bool pushed as a Lua boolean.
    /// </summary>
    public UI.UIVirtualList.OnBoolDelegate UI_UIVirtualList_OnBoolDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(bool param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UI_UIVirtualList_OnBoolDelegate_Event ui_UIVirtualList_OnBoolDelegate_Event = new DelegateFactory.UI_UIVirtualList_OnBoolDelegate_Event(func);
            UI.UIVirtualList.OnBoolDelegate onBoolDelegate = new UI.UIVirtualList.OnBoolDelegate(ui_UIVirtualList_OnBoolDelegate_Event.Call);
            ui_UIVirtualList_OnBoolDelegate_Event.method = onBoolDelegate.Method;
            return onBoolDelegate;
        }
        DelegateFactory.UI_UIVirtualList_OnBoolDelegate_Event ui_UIVirtualList_OnBoolDelegate_Event2 = new DelegateFactory.UI_UIVirtualList_OnBoolDelegate_Event(func, self);
        UI.UIVirtualList.OnBoolDelegate onBoolDelegate2 = new UI.UIVirtualList.OnBoolDelegate(ui_UIVirtualList_OnBoolDelegate_Event2.CallWithSelf);
        ui_UIVirtualList_OnBoolDelegate_Event2.method = onBoolDelegate2.Method;
        return onBoolDelegate2;
    }

    /// <summary>
    /// Type check for OnBoolDelegate, forwarded to CheckDelegateType.
    /// </summary>
    private bool Check_UI_UIVirtualList_OnBoolDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UI.UIVirtualList.OnBoolDelegate), L, pos);
    }

    private void Push_UI_UIVirtualList_OnBoolDelegate(IntPtr L, UI.UIVirtualList.OnBoolDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for UI.UIVirtualList.OnViodDelegate, which has no parameters. The name is used
    /// exactly as declared on UIVirtualList.
    /// </summary>
    public UI.UIVirtualList.OnViodDelegate UI_UIVirtualList_OnViodDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate()
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.UI_UIVirtualList_OnViodDelegate_Event ui_UIVirtualList_OnViodDelegate_Event = new DelegateFactory.UI_UIVirtualList_OnViodDelegate_Event(func);
            UI.UIVirtualList.OnViodDelegate onViodDelegate = new UI.UIVirtualList.OnViodDelegate(ui_UIVirtualList_OnViodDelegate_Event.Call);
            ui_UIVirtualList_OnViodDelegate_Event.method = onViodDelegate.Method;
            return onViodDelegate;
        }
        DelegateFactory.UI_UIVirtualList_OnViodDelegate_Event ui_UIVirtualList_OnViodDelegate_Event2 = new DelegateFactory.UI_UIVirtualList_OnViodDelegate_Event(func, self);
        UI.UIVirtualList.OnViodDelegate onViodDelegate2 = new UI.UIVirtualList.OnViodDelegate(ui_UIVirtualList_OnViodDelegate_Event2.CallWithSelf);
        ui_UIVirtualList_OnViodDelegate_Event2.method = onViodDelegate2.Method;
        return onViodDelegate2;
    }

    /// <summary>
    /// Type check for OnViodDelegate at pos.
    /// </summary>
    private bool Check_UI_UIVirtualList_OnViodDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UI.UIVirtualList.OnViodDelegate), L, pos);
    }

    private void Push_UI_UIVirtualList_OnViodDelegate(IntPtr L, UI.UIVirtualList.OnViodDelegate o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for Func&lt;LogType, object, bool&gt;. A null func gives a delegate returning false
    /// for every LogType and object. The wrappers push both arguments and read a boolean back with
    /// CheckBoolean.
    /// </summary>
    public Func<UnityEngine.LogType, object, bool> System_Func_UnityEngine_LogType_object_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Example: with no Lua function, calling the result with any log type and message
            // object yields false.
            return (UnityEngine.LogType param0, object param1) => false;
        }
        if (!flag)
        {
            DelegateFactory.System_Func_UnityEngine_LogType_object_bool_Event system_Func_UnityEngine_LogType_object_bool_Event = new DelegateFactory.System_Func_UnityEngine_LogType_object_bool_Event(func);
            Func<UnityEngine.LogType, object, bool> func2 = new Func<UnityEngine.LogType, object, bool>(system_Func_UnityEngine_LogType_object_bool_Event.Call);
            system_Func_UnityEngine_LogType_object_bool_Event.method = func2.Method;
            return func2;
        }
        DelegateFactory.System_Func_UnityEngine_LogType_object_bool_Event system_Func_UnityEngine_LogType_object_bool_Event2 = new DelegateFactory.System_Func_UnityEngine_LogType_object_bool_Event(func, self);
        Func<UnityEngine.LogType, object, bool> func3 = new Func<UnityEngine.LogType, object, bool>(system_Func_UnityEngine_LogType_object_bool_Event2.CallWithSelf);
        system_Func_UnityEngine_LogType_object_bool_Event2.method = func3.Method;
        return func3;
    }

    /// <summary>
    /// Type check for Func&lt;LogType, object, bool&gt; at stack slot pos.
    /// </summary>
    private bool Check_System_Func_UnityEngine_LogType_object_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Func<UnityEngine.LogType, object, bool>), L, pos);
    }

    private void Push_System_Func_UnityEngine_LogType_object_bool(IntPtr L, Func<UnityEngine.LogType, object, bool> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;float&gt;. The placeholder returns 0f. The wrappers read the Lua
    /// result through CheckNumber and narrow it to float.
    /// </summary>
    public DG.Tweening.Core.DOGetter<float> DG_Tweening_Core_DOGetter_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0f;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_float_Event dg_Tweening_Core_DOGetter_float_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func);
            DG.Tweening.Core.DOGetter<float> doggetter = new DG.Tweening.Core.DOGetter<float>(dg_Tweening_Core_DOGetter_float_Event.Call);
            dg_Tweening_Core_DOGetter_float_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_float_Event dg_Tweening_Core_DOGetter_float_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func, self);
        DG.Tweening.Core.DOGetter<float> doggetter2 = new DG.Tweening.Core.DOGetter<float>(dg_Tweening_Core_DOGetter_float_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_float_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;float&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<float>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_float(IntPtr L, DG.Tweening.Core.DOGetter<float> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;float&gt;. The wrappers widen the float to double before pushing it,
    /// and the placeholder discards the value.
    /// </summary>
    public DG.Tweening.Core.DOSetter<float> DG_Tweening_Core_DOSetter_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(float param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_float_Event dg_Tweening_Core_DOSetter_float_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func);
            DG.Tweening.Core.DOSetter<float> dosetter = new DG.Tweening.Core.DOSetter<float>(dg_Tweening_Core_DOSetter_float_Event.Call);
            dg_Tweening_Core_DOSetter_float_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_float_Event dg_Tweening_Core_DOSetter_float_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func, self);
        DG.Tweening.Core.DOSetter<float> dosetter2 = new DG.Tweening.Core.DOSetter<float>(dg_Tweening_Core_DOSetter_float_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_float_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;float&gt;, forwarded with its type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<float>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_float(IntPtr L, DG.Tweening.Core.DOSetter<float> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;double&gt;. The placeholder returns 0.0, and the wrappers return
    /// CheckNumber's value with only an explicit cast to double.
    /// </summary>
    public DG.Tweening.Core.DOGetter<double> DG_Tweening_Core_DOGetter_double(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0.0;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_double_Event dg_Tweening_Core_DOGetter_double_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func);
            DG.Tweening.Core.DOGetter<double> doggetter = new DG.Tweening.Core.DOGetter<double>(dg_Tweening_Core_DOGetter_double_Event.Call);
            dg_Tweening_Core_DOGetter_double_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_double_Event dg_Tweening_Core_DOGetter_double_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func, self);
        DG.Tweening.Core.DOGetter<double> doggetter2 = new DG.Tweening.Core.DOGetter<double>(dg_Tweening_Core_DOGetter_double_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_double_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;double&gt; at stack slot pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_double(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<double>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_double(IntPtr L, DG.Tweening.Core.DOGetter<double> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;double&gt;. The double goes to Lua through Push without any
    /// conversion.
    /// </summary>
    public DG.Tweening.Core.DOSetter<double> DG_Tweening_Core_DOSetter_double(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(double param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_double_Event dg_Tweening_Core_DOSetter_double_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func);
            DG.Tweening.Core.DOSetter<double> dosetter = new DG.Tweening.Core.DOSetter<double>(dg_Tweening_Core_DOSetter_double_Event.Call);
            dg_Tweening_Core_DOSetter_double_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_double_Event dg_Tweening_Core_DOSetter_double_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func, self);
        DG.Tweening.Core.DOSetter<double> dosetter2 = new DG.Tweening.Core.DOSetter<double>(dg_Tweening_Core_DOSetter_double_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_double_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;double&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_double(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<double>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_double(IntPtr L, DG.Tweening.Core.DOSetter<double> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;int&gt;. The placeholder returns 0, and the wrappers cast
    /// CheckNumber's result to int, which drops any fraction.
    /// </summary>
    public DG.Tweening.Core.DOGetter<int> DG_Tweening_Core_DOGetter_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_int_Event dg_Tweening_Core_DOGetter_int_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func);
            DG.Tweening.Core.DOGetter<int> doggetter = new DG.Tweening.Core.DOGetter<int>(dg_Tweening_Core_DOGetter_int_Event.Call);
            dg_Tweening_Core_DOGetter_int_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_int_Event dg_Tweening_Core_DOGetter_int_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func, self);
        DG.Tweening.Core.DOGetter<int> doggetter2 = new DG.Tweening.Core.DOGetter<int>(dg_Tweening_Core_DOGetter_int_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_int_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;int&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<int>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_int(IntPtr L, DG.Tweening.Core.DOGetter<int> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;int&gt;. The int is pushed through the int overload of Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<int> DG_Tweening_Core_DOSetter_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(int param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_int_Event dg_Tweening_Core_DOSetter_int_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func);
            DG.Tweening.Core.DOSetter<int> dosetter = new DG.Tweening.Core.DOSetter<int>(dg_Tweening_Core_DOSetter_int_Event.Call);
            dg_Tweening_Core_DOSetter_int_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_int_Event dg_Tweening_Core_DOSetter_int_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func, self);
        DG.Tweening.Core.DOSetter<int> dosetter2 = new DG.Tweening.Core.DOSetter<int>(dg_Tweening_Core_DOSetter_int_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_int_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;int&gt;, forwarded to CheckDelegateType.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<int>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_int(IntPtr L, DG.Tweening.Core.DOSetter<int> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;uint&gt;. The placeholder returns 0U, and the wrappers cast
    /// CheckNumber's result to uint.
    /// </summary>
    public DG.Tweening.Core.DOGetter<uint> DG_Tweening_Core_DOGetter_uint(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0U;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event dg_Tweening_Core_DOGetter_uint_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func);
            DG.Tweening.Core.DOGetter<uint> doggetter = new DG.Tweening.Core.DOGetter<uint>(dg_Tweening_Core_DOGetter_uint_Event.Call);
            dg_Tweening_Core_DOGetter_uint_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event dg_Tweening_Core_DOGetter_uint_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func, self);
        DG.Tweening.Core.DOGetter<uint> doggetter2 = new DG.Tweening.Core.DOGetter<uint>(dg_Tweening_Core_DOGetter_uint_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_uint_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;uint&gt; at stack position pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_uint(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<uint>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_uint(IntPtr L, DG.Tweening.Core.DOGetter<uint> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;uint&gt;. The uint is pushed with Push(uint).
    /// </summary>
    public DG.Tweening.Core.DOSetter<uint> DG_Tweening_Core_DOSetter_uint(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(uint param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event dg_Tweening_Core_DOSetter_uint_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event(func);
            DG.Tweening.Core.DOSetter<uint> dosetter = new DG.Tweening.Core.DOSetter<uint>(dg_Tweening_Core_DOSetter_uint_Event.Call);
            dg_Tweening_Core_DOSetter_uint_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event dg_Tweening_Core_DOSetter_uint_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event(func, self);
        DG.Tweening.Core.DOSetter<uint> dosetter2 = new DG.Tweening.Core.DOSetter<uint>(dg_Tweening_Core_DOSetter_uint_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_uint_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;uint&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_uint(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<uint>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_uint(IntPtr L, DG.Tweening.Core.DOSetter<uint> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;long&gt;. The placeholder returns 0L. The wrappers read the result
    /// with CheckLong rather than casting CheckNumber as the int getter does.
    /// </summary>
    public DG.Tweening.Core.DOGetter<long> DG_Tweening_Core_DOGetter_long(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0L;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_long_Event dg_Tweening_Core_DOGetter_long_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_long_Event(func);
            DG.Tweening.Core.DOGetter<long> doggetter = new DG.Tweening.Core.DOGetter<long>(dg_Tweening_Core_DOGetter_long_Event.Call);
            dg_Tweening_Core_DOGetter_long_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_long_Event dg_Tweening_Core_DOGetter_long_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_long_Event(func, self);
        DG.Tweening.Core.DOGetter<long> doggetter2 = new DG.Tweening.Core.DOGetter<long>(dg_Tweening_Core_DOGetter_long_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_long_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;long&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_long(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<long>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_long(IntPtr L, DG.Tweening.Core.DOGetter<long> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;long&gt;. The value is pushed through the long overload of Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<long> DG_Tweening_Core_DOSetter_long(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(long param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_long_Event dg_Tweening_Core_DOSetter_long_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_long_Event(func);
            DG.Tweening.Core.DOSetter<long> dosetter = new DG.Tweening.Core.DOSetter<long>(dg_Tweening_Core_DOSetter_long_Event.Call);
            dg_Tweening_Core_DOSetter_long_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_long_Event dg_Tweening_Core_DOSetter_long_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_long_Event(func, self);
        DG.Tweening.Core.DOSetter<long> dosetter2 = new DG.Tweening.Core.DOSetter<long>(dg_Tweening_Core_DOSetter_long_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_long_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;long&gt;, forwarded with its type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_long(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<long>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_long(IntPtr L, DG.Tweening.Core.DOSetter<long> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;ulong&gt;. The placeholder returns 0UL, and the wrappers read the
    /// result with CheckULong.
    /// </summary>
    public DG.Tweening.Core.DOGetter<ulong> DG_Tweening_Core_DOGetter_ulong(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => 0UL;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event dg_Tweening_Core_DOGetter_ulong_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event(func);
            DG.Tweening.Core.DOGetter<ulong> doggetter = new DG.Tweening.Core.DOGetter<ulong>(dg_Tweening_Core_DOGetter_ulong_Event.Call);
            dg_Tweening_Core_DOGetter_ulong_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event dg_Tweening_Core_DOGetter_ulong_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event(func, self);
        DG.Tweening.Core.DOGetter<ulong> doggetter2 = new DG.Tweening.Core.DOGetter<ulong>(dg_Tweening_Core_DOGetter_ulong_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_ulong_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;ulong&gt; at stack slot pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_ulong(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<ulong>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_ulong(IntPtr L, DG.Tweening.Core.DOGetter<ulong> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;ulong&gt;. The value goes through the ulong overload of Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<ulong> DG_Tweening_Core_DOSetter_ulong(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(ulong param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event dg_Tweening_Core_DOSetter_ulong_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event(func);
            DG.Tweening.Core.DOSetter<ulong> dosetter = new DG.Tweening.Core.DOSetter<ulong>(dg_Tweening_Core_DOSetter_ulong_Event.Call);
            dg_Tweening_Core_DOSetter_ulong_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event dg_Tweening_Core_DOSetter_ulong_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event(func, self);
        DG.Tweening.Core.DOSetter<ulong> dosetter2 = new DG.Tweening.Core.DOSetter<ulong>(dg_Tweening_Core_DOSetter_ulong_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_ulong_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;ulong&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_ulong(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<ulong>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_ulong(IntPtr L, DG.Tweening.Core.DOSetter<ulong> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;string&gt;. A null func gives a getter returning null, not an empty
    /// string. The wrappers read the Lua result through CheckString.
    /// </summary>
    public DG.Tweening.Core.DOGetter<string> DG_Tweening_Core_DOGetter_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Code tweening a string from this placeholder starts from null, so it has to accept a
            // null start value.
            return () => null;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_string_Event dg_Tweening_Core_DOGetter_string_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_string_Event(func);
            DG.Tweening.Core.DOGetter<string> doggetter = new DG.Tweening.Core.DOGetter<string>(dg_Tweening_Core_DOGetter_string_Event.Call);
            dg_Tweening_Core_DOGetter_string_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_string_Event dg_Tweening_Core_DOGetter_string_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_string_Event(func, self);
        DG.Tweening.Core.DOGetter<string> doggetter2 = new DG.Tweening.Core.DOGetter<string>(dg_Tweening_Core_DOGetter_string_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_string_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;string&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<string>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_string(IntPtr L, DG.Tweening.Core.DOGetter<string> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;string&gt;. The string is pushed as is, and the placeholder discards
    /// it.
    /// </summary>
    public DG.Tweening.Core.DOSetter<string> DG_Tweening_Core_DOSetter_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(string param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_string_Event dg_Tweening_Core_DOSetter_string_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_string_Event(func);
            DG.Tweening.Core.DOSetter<string> dosetter = new DG.Tweening.Core.DOSetter<string>(dg_Tweening_Core_DOSetter_string_Event.Call);
            dg_Tweening_Core_DOSetter_string_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_string_Event dg_Tweening_Core_DOSetter_string_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_string_Event(func, self);
        DG.Tweening.Core.DOSetter<string> dosetter2 = new DG.Tweening.Core.DOSetter<string>(dg_Tweening_Core_DOSetter_string_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_string_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;string&gt;, forwarded to CheckDelegateType.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<string>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_string(IntPtr L, DG.Tweening.Core.DOSetter<string> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Vector2&gt;. The placeholder returns default(Vector2), which is (0,
    /// 0). The wrappers read the result with CheckVector2.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Vector2> DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => default(Vector2);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOGetter<Vector2> doggetter = new DG.Tweening.Core.DOGetter<Vector2>(dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
        DG.Tweening.Core.DOGetter<Vector2> doggetter2 = new DG.Tweening.Core.DOGetter<Vector2>(dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Vector2_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Vector2&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Vector2>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOGetter<Vector2> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Vector2&gt;. The vector is pushed through the Vector2 overload of
    /// Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Vector2> DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Vector2 param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOSetter<Vector2> dosetter = new DG.Tweening.Core.DOSetter<Vector2>(dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
        DG.Tweening.Core.DOSetter<Vector2> dosetter2 = new DG.Tweening.Core.DOSetter<Vector2>(dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Vector2_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Vector2&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Vector2>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOSetter<Vector2> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Vector3&gt;. The placeholder returns default(Vector3), which is (0,
    /// 0, 0). The wrappers read the result with CheckVector3.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Vector3> DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => default(Vector3);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOGetter<Vector3> doggetter = new DG.Tweening.Core.DOGetter<Vector3>(dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
        DG.Tweening.Core.DOGetter<Vector3> doggetter2 = new DG.Tweening.Core.DOGetter<Vector3>(dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Vector3_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Vector3&gt; at stack position pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Vector3>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOGetter<Vector3> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Vector3&gt;. The vector is pushed through the Vector3 overload of
    /// Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Vector3> DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Vector3 param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOSetter<Vector3> dosetter = new DG.Tweening.Core.DOSetter<Vector3>(dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
        DG.Tweening.Core.DOSetter<Vector3> dosetter2 = new DG.Tweening.Core.DOSetter<Vector3>(dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Vector3_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Vector3&gt;, forwarded with its type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Vector3>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOSetter<Vector3> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Vector4&gt;. The placeholder returns default(Vector4) with all four
    /// components zero. The wrappers read the result with CheckVector4.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Vector4> DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => default(Vector4);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOGetter<Vector4> doggetter = new DG.Tweening.Core.DOGetter<Vector4>(dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
        DG.Tweening.Core.DOGetter<Vector4> doggetter2 = new DG.Tweening.Core.DOGetter<Vector4>(dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Vector4_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Vector4&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Vector4>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOGetter<Vector4> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Vector4&gt;. The Vector4 goes through its own Push overload.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Vector4> DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Vector4 param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOSetter<Vector4> dosetter = new DG.Tweening.Core.DOSetter<Vector4>(dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
        DG.Tweening.Core.DOSetter<Vector4> dosetter2 = new DG.Tweening.Core.DOSetter<Vector4>(dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Vector4_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Vector4&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Vector4>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOSetter<Vector4> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Quaternion&gt;. The placeholder returns default(Quaternion), which
    /// has all components zero (0, 0, 0, 0) and so differs from Quaternion.identity (0, 0, 0, 1).
    /// The wrappers read the result with CheckQuaternion.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Quaternion> DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A zero quaternion is what a tween gets as its start rotation when no Lua getter is
            // supplied.
            return () => default(Quaternion);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOGetter<Quaternion> doggetter = new DG.Tweening.Core.DOGetter<Quaternion>(dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
        DG.Tweening.Core.DOGetter<Quaternion> doggetter2 = new DG.Tweening.Core.DOGetter<Quaternion>(dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Quaternion&gt; at stack slot pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Quaternion>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOGetter<Quaternion> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Quaternion&gt;. The rotation is pushed through the Quaternion
    /// overload of Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Quaternion> DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Quaternion param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOSetter<Quaternion> dosetter = new DG.Tweening.Core.DOSetter<Quaternion>(dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
        DG.Tweening.Core.DOSetter<Quaternion> dosetter2 = new DG.Tweening.Core.DOSetter<Quaternion>(dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Quaternion&gt;, forwarded to CheckDelegateType.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Quaternion>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOSetter<Quaternion> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Color&gt;. The placeholder returns default(Color), which is (0, 0,
    /// 0, 0), fully transparent black. The wrappers read the result with CheckColor.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Color> DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => default(Color);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event dg_Tweening_Core_DOGetter_UnityEngine_Color_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOGetter<Color> doggetter = new DG.Tweening.Core.DOGetter<Color>(dg_Tweening_Core_DOGetter_UnityEngine_Color_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Color_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event dg_Tweening_Core_DOGetter_UnityEngine_Color_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
        DG.Tweening.Core.DOGetter<Color> doggetter2 = new DG.Tweening.Core.DOGetter<Color>(dg_Tweening_Core_DOGetter_UnityEngine_Color_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Color_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Color&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Color>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOGetter<Color> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Color&gt;. The colour is pushed through the Color overload of Push.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Color> DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Color param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event dg_Tweening_Core_DOSetter_UnityEngine_Color_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOSetter<Color> dosetter = new DG.Tweening.Core.DOSetter<Color>(dg_Tweening_Core_DOSetter_UnityEngine_Color_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Color_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event dg_Tweening_Core_DOSetter_UnityEngine_Color_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
        DG.Tweening.Core.DOSetter<Color> dosetter2 = new DG.Tweening.Core.DOSetter<Color>(dg_Tweening_Core_DOSetter_UnityEngine_Color_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Color_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Color&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Color>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOSetter<Color> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;Rect&gt;. The placeholder returns default(Rect), with zero position
    /// and size. The wrappers read the result through CheckObject(typeof(Rect)) and unbox it with a
    /// cast, since there is no dedicated Rect reader in use here.
    /// </summary>
    public DG.Tweening.Core.DOGetter<Rect> DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return () => default(Rect);
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOGetter<Rect> doggetter = new DG.Tweening.Core.DOGetter<Rect>(dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
        DG.Tweening.Core.DOGetter<Rect> doggetter2 = new DG.Tweening.Core.DOGetter<Rect>(dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_Rect_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;Rect&gt; at stack position pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<Rect>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOGetter<Rect> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;Rect&gt;. The wrappers push the Rect with PushValue&lt;Rect&gt;
    /// rather than a typed Push overload.
    /// </summary>
    public DG.Tweening.Core.DOSetter<Rect> DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(Rect param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOSetter<Rect> dosetter = new DG.Tweening.Core.DOSetter<Rect>(dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
        DG.Tweening.Core.DOSetter<Rect> dosetter2 = new DG.Tweening.Core.DOSetter<Rect>(dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_Rect_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;Rect&gt;, forwarded with its type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<Rect>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOSetter<Rect> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOGetter&lt;RectOffset&gt;. RectOffset is a class, so the placeholder returns
    /// null rather than an empty instance. The wrappers read the result with CheckObject and a
    /// cast.
    /// </summary>
    public DG.Tweening.Core.DOGetter<RectOffset> DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Unlike the struct getters above, this placeholder's result is null and cannot be
            // dereferenced by the caller.
            return () => null;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOGetter<RectOffset> doggetter = new DG.Tweening.Core.DOGetter<RectOffset>(dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event.Call);
            dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event.method = doggetter.Method;
            return doggetter;
        }
        DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event2 = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
        DG.Tweening.Core.DOGetter<RectOffset> doggetter2 = new DG.Tweening.Core.DOGetter<RectOffset>(dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event2.CallWithSelf);
        dg_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event2.method = doggetter2.Method;
        return doggetter2;
    }

    /// <summary>
    /// Type check for DOGetter&lt;RectOffset&gt; at pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<RectOffset>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOGetter<RectOffset> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for DOSetter&lt;RectOffset&gt;. The RectOffset is pushed with PushObject.
    /// </summary>
    public DG.Tweening.Core.DOSetter<RectOffset> DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(RectOffset param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOSetter<RectOffset> dosetter = new DG.Tweening.Core.DOSetter<RectOffset>(dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event.Call);
            dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event.method = dosetter.Method;
            return dosetter;
        }
        DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event2 = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func, self);
        DG.Tweening.Core.DOSetter<RectOffset> dosetter2 = new DG.Tweening.Core.DOSetter<RectOffset>(dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event2.CallWithSelf);
        dg_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event2.method = dosetter2.Method;
        return dosetter2;
    }

    /// <summary>
    /// Type check for DOSetter&lt;RectOffset&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<RectOffset>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOSetter<RectOffset> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for TweenCallback&lt;int&gt;. The int is pushed as is, the same as in the
    /// DOSetter&lt;int&gt; wrapper.
    /// </summary>
    public DG.Tweening.TweenCallback<int> DG_Tweening_TweenCallback_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(int param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_TweenCallback_int_Event dg_Tweening_TweenCallback_int_Event = new DelegateFactory.DG_Tweening_TweenCallback_int_Event(func);
            DG.Tweening.TweenCallback<int> tweenCallback = new DG.Tweening.TweenCallback<int>(dg_Tweening_TweenCallback_int_Event.Call);
            dg_Tweening_TweenCallback_int_Event.method = tweenCallback.Method;
            return tweenCallback;
        }
        DelegateFactory.DG_Tweening_TweenCallback_int_Event dg_Tweening_TweenCallback_int_Event2 = new DelegateFactory.DG_Tweening_TweenCallback_int_Event(func, self);
        DG.Tweening.TweenCallback<int> tweenCallback2 = new DG.Tweening.TweenCallback<int>(dg_Tweening_TweenCallback_int_Event2.CallWithSelf);
        dg_Tweening_TweenCallback_int_Event2.method = tweenCallback2.Method;
        return tweenCallback2;
    }

    /// <summary>
    /// Type check for TweenCallback&lt;int&gt; at stack slot pos.
    /// </summary>
    private bool Check_DG_Tweening_TweenCallback_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback<int>), L, pos);
    }

    private void Push_DG_Tweening_TweenCallback_int(IntPtr L, DG.Tweening.TweenCallback<int> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for TweenCallback&lt;float&gt;. The float is widened to double before the push, like
    /// the DOSetter&lt;float&gt; wrapper.
    /// </summary>
    public DG.Tweening.TweenCallback<float> DG_Tweening_TweenCallback_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(float param0)
            {
            };
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_TweenCallback_float_Event dg_Tweening_TweenCallback_float_Event = new DelegateFactory.DG_Tweening_TweenCallback_float_Event(func);
            DG.Tweening.TweenCallback<float> tweenCallback = new DG.Tweening.TweenCallback<float>(dg_Tweening_TweenCallback_float_Event.Call);
            dg_Tweening_TweenCallback_float_Event.method = tweenCallback.Method;
            return tweenCallback;
        }
        DelegateFactory.DG_Tweening_TweenCallback_float_Event dg_Tweening_TweenCallback_float_Event2 = new DelegateFactory.DG_Tweening_TweenCallback_float_Event(func, self);
        DG.Tweening.TweenCallback<float> tweenCallback2 = new DG.Tweening.TweenCallback<float>(dg_Tweening_TweenCallback_float_Event2.CallWithSelf);
        dg_Tweening_TweenCallback_float_Event2.method = tweenCallback2.Method;
        return tweenCallback2;
    }

    /// <summary>
    /// Type check for TweenCallback&lt;float&gt;, forwarded to CheckDelegateType.
    /// </summary>
    private bool Check_DG_Tweening_TweenCallback_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback<float>), L, pos);
    }

    private void Push_DG_Tweening_TweenCallback_float(IntPtr L, DG.Tweening.TweenCallback<float> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Creator for EaseFunction, which takes four floats and returns a float. The placeholder
    /// returns 0f for any inputs. The wrappers widen all four arguments to double and narrow the
    /// Lua result back to float.
    /// </summary>
    public DG.Tweening.EaseFunction DG_Tweening_EaseFunction(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Example: any ease evaluated through this placeholder reports 0f at every point, so a
            // tween driven by it never leaves its start value.
            return (float param0, float param1, float param2, float param3) => 0f;
        }
        if (!flag)
        {
            DelegateFactory.DG_Tweening_EaseFunction_Event dg_Tweening_EaseFunction_Event = new DelegateFactory.DG_Tweening_EaseFunction_Event(func);
            DG.Tweening.EaseFunction easeFunction = new DG.Tweening.EaseFunction(dg_Tweening_EaseFunction_Event.Call);
            dg_Tweening_EaseFunction_Event.method = easeFunction.Method;
            return easeFunction;
        }
        DelegateFactory.DG_Tweening_EaseFunction_Event dg_Tweening_EaseFunction_Event2 = new DelegateFactory.DG_Tweening_EaseFunction_Event(func, self);
        DG.Tweening.EaseFunction easeFunction2 = new DG.Tweening.EaseFunction(dg_Tweening_EaseFunction_Event2.CallWithSelf);
        dg_Tweening_EaseFunction_Event2.method = easeFunction2.Method;
        return easeFunction2;
    }

    /// <summary>
    /// Type check for EaseFunction at pos.
    /// </summary>
    private bool Check_DG_Tweening_EaseFunction(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.EaseFunction), L, pos);
    }

    /// <summary>
    /// Last pusher. Like the others, it hands the typed delegate straight to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_EaseFunction(IntPtr L, DG.Tweening.EaseFunction o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Public parameterless constructor. Register binds only to the static factory instance, so
    /// other instances created with it are never referenced by the tables.
    /// </summary>
    public DelegateFactory()
    {
    }

    /// <summary>
    /// Registry keyed by exact delegate Type that CreateDelegate reads. It is public and mutable,
    /// and here it is filled only by Register, after a Clear.
    /// </summary>
    public static Dictionary<Type, DelegateFactory.DelegateCreate> dict = new Dictionary<Type, DelegateFactory.DelegateCreate>();

    /// <summary>
    /// The single instance whose methods back every creator, checker and pusher in Register. As a
    /// static field initializer, it has run before any static method of this class executes, so
    /// Register never sees it null.
    /// </summary>
    private static DelegateFactory factory = new DelegateFactory();

    /// <summary>
    /// Wrapper for the parameterless TweenCallback. The one-argument constructor leaves self unset
    /// and pairs with Call. The two-argument constructor stores self and pairs with CallWithSelf.
    /// func and self come from the LuaDelegate base.
    /// </summary>
    private class DG_Tweening_TweenCallback_Event : LuaDelegate
    {
        public DG_Tweening_TweenCallback_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_TweenCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// With no arguments and no self, the call goes through func.Call, where argument-carrying
        /// calls spell out BeginPCall, PCall and EndPCall.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// self is pushed after BeginPCall and before PCall, ahead of any argument, so the Lua
        /// function receives it as its first parameter, the way a colon-style method call would.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for AdvertisingIdentifierCallback. It carries the func and optional self used to
    /// forward a string, a bool and a string to Lua.
    /// </summary>
    private class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the three arguments in declaration order between BeginPCall and PCall. The Lua
        /// function sees them as its first three parameters.
        /// </summary>
        public void Call(string param0, bool param1, string param2)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// Same as Call with self pushed first. Lua receives self, then the two strings around the
        /// bool.
        /// </summary>
        public void CallWithSelf(string param0, bool param1, string param2)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for LowMemoryCallback, which has no arguments and so needs no pushes beyond an
    /// optional self.
    /// </summary>
    private class UnityEngine_Application_LowMemoryCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Plain func.Call, because there is nothing to push.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Bound variant: self is the only argument given to the Lua function.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for LogCallback, which forwards two strings and a LogType value.
    /// </summary>
    private class UnityEngine_Application_LogCallback_Event : LuaDelegate
    {
        public UnityEngine_Application_LogCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes both strings and then the LogType through the Push overload for that enum type.
        /// </summary>
        public void Call(string param0, string param1, UnityEngine.LogType param2)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the same three values, giving four Lua arguments.
        /// </summary>
        public void CallWithSelf(string param0, string param1, UnityEngine.LogType param2)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for the parameterless UnityAction. Its layout matches the Action wrapper further
    /// down, but it is a separate class.
    /// </summary>
    private class UnityEngine_Events_UnityAction_Event : LuaDelegate
    {
        public UnityEngine_Events_UnityAction_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// No arguments, so func.Call is enough.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Pushes only self before the protected call.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Action&lt;bool&gt;, forwarding one boolean.
    /// </summary>
    private class System_Action_bool_Event : LuaDelegate
    {
        public System_Action_bool_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_bool_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The bool is pushed as a Lua boolean, then the function runs in protected mode.
        /// </summary>
        public void Call(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self precedes the bool, so Lua receives (self, value).
        /// </summary>
        public void CallWithSelf(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Func&lt;bool&gt;. Unlike the void wrappers, it has to read a result back after
    /// the Lua call.
    /// </summary>
    private class System_Func_bool_Event : LuaDelegate
    {
        public System_Func_bool_Event(LuaFunction func) : base(func)
        {
        }

        public System_Func_bool_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// No arguments are pushed. CheckBoolean reads the Lua function's return value after PCall
        /// and before EndPCall, the order every returning wrapper here keeps.
        /// </summary>
        public bool Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // The result is taken before EndPCall runs, then returned to the C# caller.
            bool result = this.func.CheckBoolean();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same as Call with self pushed first. The boolean read after PCall is still the
        /// function's return value.
        /// </summary>
        public bool CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            bool result = this.func.CheckBoolean();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for System.Action, identical in layout to the UnityAction wrapper but bound to a
    /// different delegate type.
    /// </summary>
    private class System_Action_Event : LuaDelegate
    {
        public System_Action_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// No arguments: a bare func.Call.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Bound variant: only self is pushed.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for CameraCallback, forwarding one Camera.
    /// </summary>
    private class UnityEngine_Camera_CameraCallback_Event : LuaDelegate
    {
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Camera is pushed with PushSealed&lt;Camera&gt;, the routine chosen for this sealed
        /// Unity type.
        /// </summary>
        public void Call(Camera param0)
        {
            this.func.BeginPCall();
            this.func.PushSealed<Camera>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the Camera through the same sealed push.
        /// </summary>
        public void CallWithSelf(Camera param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushSealed<Camera>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for FontTextureRebuildCallback, which takes no arguments.
    /// </summary>
    private class UnityEngine_Font_FontTextureRebuildCallback_Event : LuaDelegate
    {
        public UnityEngine_Font_FontTextureRebuildCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Font_FontTextureRebuildCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Nothing to push, so func.Call.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Pushes self as the only argument.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Action&lt;Font&gt;, forwarding one Font.
    /// </summary>
    private class System_Action_UnityEngine_Font_Event : LuaDelegate
    {
        public System_Action_UnityEngine_Font_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_UnityEngine_Font_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Font goes through PushSealed&lt;Font&gt;, like the Camera in the CameraCallback
        /// wrapper.
        /// </summary>
        public void Call(Font param0)
        {
            this.func.BeginPCall();
            this.func.PushSealed<Font>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self then the Font, two Lua arguments.
        /// </summary>
        public void CallWithSelf(Font param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushSealed<Font>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for MonoHelper.gameObjectDelegate, forwarding a GameObject.
    /// </summary>
    private class MonoHelper_gameObjectDelegate_Event : LuaDelegate
    {
        public MonoHelper_gameObjectDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public MonoHelper_gameObjectDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The GameObject is pushed with PushSealed&lt;GameObject&gt;.
        /// </summary>
        public void Call(GameObject param0)
        {
            this.func.BeginPCall();
            this.func.PushSealed<GameObject>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the GameObject.
        /// </summary>
        public void CallWithSelf(GameObject param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushSealed<GameObject>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for HttpDelegate, forwarding int, string, int and bool.
    /// </summary>
    private class PlatformWinVirtual_HttpDelegate_Event : LuaDelegate
    {
        public PlatformWinVirtual_HttpDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public PlatformWinVirtual_HttpDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The four pushes follow the parameter order. Swapping any two would change which Lua
        /// parameter receives which value, since Lua matches by position.
        /// </summary>
        public void Call(int param0, string param1, int param2, bool param3)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.Push(param3);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// Same four values after self, so Lua sees five parameters with self first.
        /// </summary>
        public void CallWithSelf(int param0, string param1, int param2, bool param3)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push(param2);
            this.func.Push(param3);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for AttachedFX.mSuccessCallBack, forwarding the AttachedFX instance.
    /// </summary>
    private class AttachedFX_mSuccessCallBack_Event : LuaDelegate
    {
        public AttachedFX_mSuccessCallBack_Event(LuaFunction func) : base(func)
        {
        }

        public AttachedFX_mSuccessCallBack_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The instance is pushed with PushObject rather than a sealed or typed overload.
        /// </summary>
        public void Call(AttachedFX param0)
        {
            this.func.BeginPCall();
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the AttachedFX through PushObject.
        /// </summary>
        public void CallWithSelf(AttachedFX param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for SceneFx.mSuccessCallBack, the same layout as the AttachedFX wrapper.
    /// </summary>
    private class SceneFx_mSuccessCallBack_Event : LuaDelegate
    {
        public SceneFx_mSuccessCallBack_Event(LuaFunction func) : base(func)
        {
        }

        public SceneFx_mSuccessCallBack_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The SceneFx instance is pushed with PushObject.
        /// </summary>
        public void Call(SceneFx param0)
        {
            this.func.BeginPCall();
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the SceneFx.
        /// </summary>
        public void CallWithSelf(SceneFx param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for AllShaderFindComplete, forwarding an array of UnityEngine.Object.
    /// </summary>
    private class ShaderManager_AllShaderFindComplete_Event : LuaDelegate
    {
        public ShaderManager_AllShaderFindComplete_Event(LuaFunction func) : base(func)
        {
        }

        public ShaderManager_AllShaderFindComplete_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The whole array is pushed as a single Lua value through the array overload of Push, so
        /// Lua receives one parameter, not one per element.
        /// </summary>
        public void Call(UnityEngine.Object[] param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the array as the second parameter.
        /// </summary>
        public void CallWithSelf(UnityEngine.Object[] param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for ShaderFindComplete, which takes no arguments.
    /// </summary>
    private class ShaderManager_ShaderFindComplete_Event : LuaDelegate
    {
        public ShaderManager_ShaderFindComplete_Event(LuaFunction func) : base(func)
        {
        }

        public ShaderManager_ShaderFindComplete_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Nothing to push, so func.Call.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Only self is pushed.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Aoi.aoiDelegate, forwarding an AoiType and an int.
    /// </summary>
    private class Aoi_aoiDelegate_Event : LuaDelegate
    {
        public Aoi_aoiDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public Aoi_aoiDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The enum value is pushed first and the int second, matching the delegate's parameter
        /// order.
        /// </summary>
        public void Call(AoiType param0, int param1)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self, then the AoiType, then the int.
        /// </summary>
        public void CallWithSelf(AoiType param0, int param1)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for InputField.OnValidateInput. It converts the char to a number on the way in and
    /// back to a char on the way out.
    /// </summary>
    private class UnityEngine_UI_InputField_OnValidateInput_Event : LuaDelegate
    {
        public UnityEngine_UI_InputField_OnValidateInput_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_UI_InputField_OnValidateInput_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the text, the int and then the character as its integer code. For example, 'a'
        /// reaches Lua as 97, and a Lua result of 65 comes back as 'A'.
        /// </summary>
        public char Call(string param0, int param1, char param2)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            // Casting to int sends the UTF-16 code unit to Lua as a number, not as a one-character
            // string.
            this.func.Push((int)param2);
            this.func.PCall();
            // CheckNumber returns a number that the explicit cast turns into a char, dropping any
            // fraction: 65.7 becomes 'A'. A Lua result of 0 gives '\0'.
            char result = (char)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same conversions with self pushed ahead of the three arguments.
        /// </summary>
        public char CallWithSelf(string param0, int param1, char param2)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.Push((int)param2);
            this.func.PCall();
            char result = (char)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for ReapplyDrivenProperties, forwarding a RectTransform.
    /// </summary>
    private class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaDelegate
    {
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The RectTransform is pushed with PushSealed&lt;RectTransform&gt;.
        /// </summary>
        public void Call(RectTransform param0)
        {
            this.func.BeginPCall();
            this.func.PushSealed<RectTransform>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the RectTransform.
        /// </summary>
        public void CallWithSelf(RectTransform param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushSealed<RectTransform>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for WillRenderCanvases, which takes no arguments.
    /// </summary>
    private class UnityEngine_Canvas_WillRenderCanvases_Event : LuaDelegate
    {
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Nothing to push, so func.Call.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// self is the only Lua argument.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for UnityAction&lt;bool&gt;, the same layout as the Action&lt;bool&gt; wrapper.
    /// </summary>
    private class UnityEngine_Events_UnityAction_bool_Event : LuaDelegate
    {
        public UnityEngine_Events_UnityAction_bool_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_Events_UnityAction_bool_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the bool and makes a protected call.
        /// </summary>
        public void Call(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the bool.
        /// </summary>
        public void CallWithSelf(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Action&lt;UI.UIViewLoadInfo&gt;.
    /// </summary>
    private class System_Action_UI_UIViewLoadInfo_Event : LuaDelegate
    {
        public System_Action_UI_UIViewLoadInfo_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_UI_UIViewLoadInfo_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The UIViewLoadInfo is pushed with PushObject.
        /// </summary>
        public void Call(UI.UIViewLoadInfo param0)
        {
            this.func.BeginPCall();
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the UIViewLoadInfo.
        /// </summary>
        public void CallWithSelf(UI.UIViewLoadInfo param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DragLuaListener.PointerEventDataDelegate.
    /// </summary>
    private class UI_DragLuaListener_PointerEventDataDelegate_Event : LuaDelegate
    {
        public UI_DragLuaListener_PointerEventDataDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UI_DragLuaListener_PointerEventDataDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The PointerEventData is pushed with PushObject.
        /// </summary>
        public void Call(UnityEngine.EventSystems.PointerEventData param0)
        {
            this.func.BeginPCall();
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the PointerEventData.
        /// </summary>
        public void CallWithSelf(UnityEngine.EventSystems.PointerEventData param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for UIVirtualList.OnBoolDelegate.
    /// </summary>
    private class UI_UIVirtualList_OnBoolDelegate_Event : LuaDelegate
    {
        public UI_UIVirtualList_OnBoolDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UI_UIVirtualList_OnBoolDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the single bool as a Lua boolean.
        /// </summary>
        public void Call(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the bool.
        /// </summary>
        public void CallWithSelf(bool param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for UIVirtualList.OnViodDelegate, which has no arguments.
    /// </summary>
    private class UI_UIVirtualList_OnViodDelegate_Event : LuaDelegate
    {
        public UI_UIVirtualList_OnViodDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UI_UIVirtualList_OnViodDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Nothing to push, so func.Call.
        /// </summary>
        public void Call()
        {
            this.func.Call();
        }

        /// <summary>
        /// Only self is pushed.
        /// </summary>
        public void CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for Func&lt;LogType, object, bool&gt;. It pushes two values and reads a boolean
    /// result.
    /// </summary>
    private class System_Func_UnityEngine_LogType_object_bool_Event : LuaDelegate
    {
        public System_Func_UnityEngine_LogType_object_bool_Event(LuaFunction func) : base(func)
        {
        }

        public System_Func_UnityEngine_LogType_object_bool_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the LogType and then the object through the object overload of Push. The boolean
        /// result is read by CheckBoolean before EndPCall.
        /// </summary>
        public bool Call(UnityEngine.LogType param0, object param1)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.PCall();
            bool result = this.func.CheckBoolean();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// self first, then the two arguments. The return value is read the same way as in Call.
        /// </summary>
        public bool CallWithSelf(UnityEngine.LogType param0, object param1)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.Push(param1);
            this.func.PCall();
            bool result = this.func.CheckBoolean();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;float&gt;, which returns a float read from Lua.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_float_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Calls with no arguments, then narrows CheckNumber's value to float. For example, a Lua
        /// result of 1/3 comes back as 0.33333334f.
        /// </summary>
        public float Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // The narrowing cast drops precision beyond float's roughly seven significant digits.
            float result = (float)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read after pushing self as the only argument.
        /// </summary>
        public float CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            float result = (float)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;float&gt;, forwarding one float.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_float_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The float is widened to double for the push. For example, 0.1f reaches Lua as
        /// 0.100000001490116, the exact double value of that float.
        /// </summary>
        public void Call(float param0)
        {
            this.func.BeginPCall();
            this.func.Push((double)param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the widened float.
        /// </summary>
        public void CallWithSelf(float param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push((double)param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;double&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_double_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Returns CheckNumber's value with an explicit cast to double and no narrowing.
        /// </summary>
        public double Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            double result = (double)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public double CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            double result = (double)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;double&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_double_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The double is pushed unchanged, so no widening is needed.
        /// </summary>
        public void Call(double param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the double.
        /// </summary>
        public void CallWithSelf(double param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;int&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_int_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The cast to int truncates toward zero: a Lua result of 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public int Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // The conversion is an explicit cast from CheckNumber's value; no rounding step is
            // applied first.
            int result = (int)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same truncating read with self pushed first.
        /// </summary>
        public int CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            int result = (int)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;int&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_int_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The int is pushed through its own overload.
        /// </summary>
        public void Call(int param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the int.
        /// </summary>
        public void CallWithSelf(int param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;uint&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_uint_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The cast to uint drops any fraction: a Lua result of 7.5 gives 7U.
        /// </summary>
        public uint Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // As with the int getter, the result comes from CheckNumber followed by an explicit
            // cast.
            uint result = (uint)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public uint CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            uint result = (uint)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;uint&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_uint_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The uint is pushed through the uint overload.
        /// </summary>
        public void Call(uint param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the uint.
        /// </summary>
        public void CallWithSelf(uint param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;long&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_long_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the result with CheckLong instead of casting CheckNumber as the int and uint
        /// getters do.
        /// </summary>
        public long Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // This is the only place the long wrapper differs from the int one, apart from the
            // return type.
            long result = this.func.CheckLong();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same CheckLong read with self pushed first.
        /// </summary>
        public long CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            long result = this.func.CheckLong();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;long&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_long_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The long is pushed through its own overload.
        /// </summary>
        public void Call(long param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the long.
        /// </summary>
        public void CallWithSelf(long param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;ulong&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_ulong_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the result with CheckULong, the unsigned counterpart of the long getter's
        /// CheckLong.
        /// </summary>
        public ulong Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // CheckULong is read before EndPCall, like every other returning wrapper here.
            ulong result = this.func.CheckULong();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public ulong CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            ulong result = this.func.CheckULong();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;ulong&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_ulong_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The ulong is pushed through the ulong overload.
        /// </summary>
        public void Call(ulong param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the ulong.
        /// </summary>
        public void CallWithSelf(ulong param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;string&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_string_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Returns whatever CheckString reads from the Lua result.
        /// </summary>
        public string Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            string result = this.func.CheckString();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public string CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            string result = this.func.CheckString();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;string&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_string_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the string as is, null included.
        /// </summary>
        public void Call(string param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the string.
        /// </summary>
        public void CallWithSelf(string param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Vector2&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the Lua result as a Vector2 through CheckVector2.
        /// </summary>
        public Vector2 Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            Vector2 result = this.func.CheckVector2();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Vector2 CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Vector2 result = this.func.CheckVector2();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Vector2&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Vector2 is pushed through its dedicated overload.
        /// </summary>
        public void Call(Vector2 param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the vector.
        /// </summary>
        public void CallWithSelf(Vector2 param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Vector3&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the Lua result through CheckVector3.
        /// </summary>
        public Vector3 Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            Vector3 result = this.func.CheckVector3();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Vector3 CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Vector3 result = this.func.CheckVector3();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Vector3&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Vector3 is pushed through its dedicated overload.
        /// </summary>
        public void Call(Vector3 param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the vector.
        /// </summary>
        public void CallWithSelf(Vector3 param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Vector4&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the Lua result through CheckVector4.
        /// </summary>
        public Vector4 Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            Vector4 result = this.func.CheckVector4();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Vector4 CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Vector4 result = this.func.CheckVector4();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Vector4&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Vector4 is pushed through its dedicated overload.
        /// </summary>
        public void Call(Vector4 param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the vector.
        /// </summary>
        public void CallWithSelf(Vector4 param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Quaternion&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the Lua result through CheckQuaternion.
        /// </summary>
        public Quaternion Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            Quaternion result = this.func.CheckQuaternion();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Quaternion CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Quaternion result = this.func.CheckQuaternion();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Quaternion&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The rotation is pushed through the Quaternion overload.
        /// </summary>
        public void Call(Quaternion param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the rotation.
        /// </summary>
        public void CallWithSelf(Quaternion param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Color&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Reads the Lua result through CheckColor.
        /// </summary>
        public Color Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            Color result = this.func.CheckColor();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Color CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Color result = this.func.CheckColor();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Color&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The colour is pushed through the Color overload.
        /// </summary>
        public void Call(Color param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the colour.
        /// </summary>
        public void CallWithSelf(Color param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;Rect&gt;. It reads the result through the general CheckObject path.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// CheckObject receives typeof(Rect) and returns an object, which the cast unboxes into the
        /// Rect returned to the tween.
        /// </summary>
        public Rect Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // The unboxing cast requires the object returned to actually be a boxed Rect.
            Rect result = (Rect)this.func.CheckObject(typeof(Rect));
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public Rect CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            Rect result = (Rect)this.func.CheckObject(typeof(Rect));
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;Rect&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The Rect is pushed with PushValue&lt;Rect&gt;, the generic value-type push, rather than
        /// a Rect-specific overload.
        /// </summary>
        public void Call(Rect param0)
        {
            this.func.BeginPCall();
            // This is the only push in this class through PushValue.
            this.func.PushValue<Rect>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the Rect.
        /// </summary>
        public void CallWithSelf(Rect param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushValue<Rect>(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for DOGetter&lt;RectOffset&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// CheckObject with typeof(RectOffset) provides the result, which is then cast to the class
        /// type.
        /// </summary>
        public RectOffset Call()
        {
            this.func.BeginPCall();
            this.func.PCall();
            // RectOffset is a class, so this cast is a reference conversion rather than an
            // unboxing.
            RectOffset result = (RectOffset)this.func.CheckObject(typeof(RectOffset));
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same read with self pushed first.
        /// </summary>
        public RectOffset CallWithSelf()
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PCall();
            RectOffset result = (RectOffset)this.func.CheckObject(typeof(RectOffset));
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Wrapper for DOSetter&lt;RectOffset&gt;.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The RectOffset goes through PushObject, like the other class-typed arguments here.
        /// </summary>
        public void Call(RectOffset param0)
        {
            this.func.BeginPCall();
            // PushObject is used for this class type, while the sealed Unity types above use
            // PushSealed.
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the RectOffset.
        /// </summary>
        public void CallWithSelf(RectOffset param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.PushObject(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for TweenCallback&lt;int&gt;.
    /// </summary>
    private class DG_Tweening_TweenCallback_int_Event : LuaDelegate
    {
        public DG_Tweening_TweenCallback_int_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_TweenCallback_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Pushes the int and makes a protected call.
        /// </summary>
        public void Call(int param0)
        {
            this.func.BeginPCall();
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the int.
        /// </summary>
        public void CallWithSelf(int param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push(param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for TweenCallback&lt;float&gt;.
    /// </summary>
    private class DG_Tweening_TweenCallback_float_Event : LuaDelegate
    {
        public DG_Tweening_TweenCallback_float_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_TweenCallback_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The float is widened to double before the push, as in the DOSetter&lt;float&gt; wrapper.
        /// </summary>
        public void Call(float param0)
        {
            this.func.BeginPCall();
            this.func.Push((double)param0);
            this.func.PCall();
            this.func.EndPCall();
        }

        /// <summary>
        /// self first, then the widened float.
        /// </summary>
        public void CallWithSelf(float param0)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push((double)param0);
            this.func.PCall();
            this.func.EndPCall();
        }
    }

    /// <summary>
    /// Wrapper for EaseFunction. It widens four floats on the way in and narrows one number on the
    /// way out.
    /// </summary>
    private class DG_Tweening_EaseFunction_Event : LuaDelegate
    {
        public DG_Tweening_EaseFunction_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_EaseFunction_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Each of the four floats is pushed as a double in parameter order, and the Lua result is
        /// narrowed back to float after PCall.
        /// </summary>
        public float Call(float param0, float param1, float param2, float param3)
        {
            this.func.BeginPCall();
            this.func.Push((double)param0);
            this.func.Push((double)param1);
            this.func.Push((double)param2);
            this.func.Push((double)param3);
            this.func.PCall();
            // The narrowing cast drops any precision float cannot hold. For example, a Lua result
            // of 0.1 comes back as 0.1f.
            float result = (float)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }

        /// <summary>
        /// Same conversions with self pushed ahead of the four floats, so Lua sees five parameters.
        /// </summary>
        public float CallWithSelf(float param0, float param1, float param2, float param3)
        {
            this.func.BeginPCall();
            this.func.Push(this.self);
            this.func.Push((double)param0);
            this.func.Push((double)param1);
            this.func.Push((double)param2);
            this.func.Push((double)param3);
            this.func.PCall();
            float result = (float)this.func.CheckNumber();
            this.func.EndPCall();
            return result;
        }
    }

    /// <summary>
    /// Shared signature of every creator stored in dict and passed to DelegateTraits. flag true
    /// selects the CallWithSelf binding, flag false the Call binding, and with flag false the self
    /// argument is not used. A null func makes each creator return its placeholder regardless of
    /// the other two arguments.
    /// </summary>
    public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);
}
