/*
 * Exposes the ModelPreview MonoBehaviour to Lua scripts through ToLua. Register builds a Lua class
 * table that maps each Lua-visible name to a static callback in this class. Each callback reads
 * its arguments from the Lua stack by position, with slot 1 holding the ModelPreview instance. It
 * then calls the matching C# member, pushes any result and returns how many values it pushed.
 * Method callbacks check the exact argument count first, while field getters and setters cast slot
 * 1 directly. Every exception is turned into a Lua error by toluaL_exception instead of unwinding
 * through the native Lua call.
 */
using System;
using LuaInterface;

public class ModelPreviewWrap
{
	/// <summary>
	/// Cached System.Type handed back by GetClassType, so Lua code can obtain the reflection type
	/// without a lookup on each call.
	/// </summary>
	static Type classType = typeof(ModelPreview);

	/// <summary>
	/// Builds the Lua-side class table. BeginClass names MonoBehaviour as the base type, so members
	/// not registered here resolve through the base class registration. Every RegFunction and
	/// RegVar call between BeginClass and EndClass attaches to this one table, so any new entry
	/// must be added before EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ModelPreview), typeof(UnityEngine.MonoBehaviour), "ModelPreview");
		L.RegFunction("GetUIRoot", new LuaCSFunction(GetUIRoot));
		L.RegFunction("GetModelRoot", new LuaCSFunction(GetModelRoot));
		L.RegFunction("AddRawImage", new LuaCSFunction(AddRawImage));
		L.RegFunction("AddRawImageAsync", new LuaCSFunction(AddRawImageAsync));
		L.RegFunction("AddRawImageInMiscTexturesAsync", new LuaCSFunction(AddRawImageInMiscTexturesAsync));
		L.RegFunction("RemoveRawImage", new LuaCSFunction(RemoveRawImage));
		L.RegFunction("AddModel", new LuaCSFunction(AddModel));
		L.RegFunction("RemoveModel", new LuaCSFunction(RemoveModel));
		L.RegFunction("SetModelRotate", new LuaCSFunction(SetModelRotate));
		L.RegFunction("SetModelShadow", new LuaCSFunction(SetModelShadow));
		L.RegFunction("SetCameraArguments", new LuaCSFunction(SetCameraArguments));
		L.RegFunction("SetCameraBorderFadeout", new LuaCSFunction(SetCameraBorderFadeout));
		L.RegFunction("SetCameraBloomEnabled", new LuaCSFunction(SetCameraBloomEnabled));
		L.RegFunction("SetCameraBloomInfo", new LuaCSFunction(SetCameraBloomInfo));
		L.RegFunction("SetCameraEnabled", new LuaCSFunction(SetCameraEnabled));
		L.RegFunction("ClearModel", new LuaCSFunction(ClearModel));
		L.RegFunction("ClearRawImage", new LuaCSFunction(ClearRawImage));
		L.RegFunction("Destroy", new LuaCSFunction(Destroy));
		// Lua's == on two ModelPreview userdata goes through op_Equality below. tostring uses
		// ToLua's shared formatter instead of a callback in this class.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reading or assigning the field from Lua
		// (preview.modelCameraDepth = 2) runs the matching get_ or set_ callback.
		L.RegVar("modelCameraIsOrthographic", new LuaCSFunction(get_modelCameraIsOrthographic), new LuaCSFunction(set_modelCameraIsOrthographic));
		L.RegVar("modelCameraNearClipPlane", new LuaCSFunction(get_modelCameraNearClipPlane), new LuaCSFunction(set_modelCameraNearClipPlane));
		L.RegVar("modelCameraFarClipPlane", new LuaCSFunction(get_modelCameraFarClipPlane), new LuaCSFunction(set_modelCameraFarClipPlane));
		L.RegVar("modelCameraDepth", new LuaCSFunction(get_modelCameraDepth), new LuaCSFunction(set_modelCameraDepth));
		L.RegVar("modelCameraPosition", new LuaCSFunction(get_modelCameraPosition), new LuaCSFunction(set_modelCameraPosition));
		L.RegVar("modelCameraRotation", new LuaCSFunction(get_modelCameraRotation), new LuaCSFunction(set_modelCameraRotation));
		L.RegVar("modelCameraFieldOfView", new LuaCSFunction(get_modelCameraFieldOfView), new LuaCSFunction(set_modelCameraFieldOfView));
		L.RegVar("modelCameraOrthographicSize", new LuaCSFunction(get_modelCameraOrthographicSize), new LuaCSFunction(set_modelCameraOrthographicSize));
		L.RegVar("modelCameraUIPosition", new LuaCSFunction(get_modelCameraUIPosition), new LuaCSFunction(set_modelCameraUIPosition));
		L.RegVar("modelCameraUISize", new LuaCSFunction(get_modelCameraUISize), new LuaCSFunction(set_modelCameraUISize));
		L.RegVar("isShadowEnabled", new LuaCSFunction(get_isShadowEnabled), new LuaCSFunction(set_isShadowEnabled));
		L.RegVar("shadowColor", new LuaCSFunction(get_shadowColor), new LuaCSFunction(set_shadowColor));
		L.RegVar("shadowMatrix", new LuaCSFunction(get_shadowMatrix), new LuaCSFunction(set_shadowMatrix));
		L.RegVar("shadowLightDirection", new LuaCSFunction(get_shadowLightDirection), new LuaCSFunction(set_shadowLightDirection));
		L.RegVar("isModelCameraFadeoutEnabled", new LuaCSFunction(get_isModelCameraFadeoutEnabled), new LuaCSFunction(set_isModelCameraFadeoutEnabled));
		L.RegVar("modelCameraFadeoutWidth", new LuaCSFunction(get_modelCameraFadeoutWidth), new LuaCSFunction(set_modelCameraFadeoutWidth));
		L.RegVar("isModelCameraBloomEnabled", new LuaCSFunction(get_isModelCameraBloomEnabled), new LuaCSFunction(set_isModelCameraBloomEnabled));
		L.RegVar("autoAdjustAtEditor", new LuaCSFunction(get_autoAdjustAtEditor), new LuaCSFunction(set_autoAdjustAtEditor));
		L.RegVar("rawImages", new LuaCSFunction(get_rawImages), new LuaCSFunction(set_rawImages));
		L.RegVar("models", new LuaCSFunction(get_models), new LuaCSFunction(set_models));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		// Closes the class table. Registrations placed after this call would not belong to
		// ModelPreview.
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets this static method be handed to native Lua as a function pointer
	/// under ahead-of-time compilation. The int result is the number of values left on the Lua
	/// stack for the caller, here the single Type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, ModelPreviewWrap.classType);
		return 1;
	}

	/// <summary>
	/// Takes only the instance, so Lua must call it as preview:GetUIRoot(). A dot call with no self
	/// gives zero arguments and fails the count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUIRoot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			UnityEngine.GameObject o = obj.GetUIRoot();
			// GameObject is a sealed type, so it is pushed through PushSealed, which can use the
			// declared type's metatable directly.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors GetUIRoot, but returns the GameObject from GetModelRoot. Lua receives one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetModelRoot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			UnityEngine.GameObject o = obj.GetModelRoot();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Expects four stack slots: the instance, a Texture2D and two Vector3 values. The vectors are
	/// read from Lua Vector3 tables into new C# structs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddRawImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			// The non-generic CheckObject checks slot 2 against the Texture2D type before the
			// cast. A value of another type raises a Lua error through the catch block.
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			UILib.RawImage o = obj.AddRawImage(arg0, arg1, arg2);
			// The RawImage returned by AddRawImage is pushed back, so the Lua caller holds a
			// handle it can later pass to RemoveRawImage.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Expects six slots: the instance, two strings, two Vector3 values and a Lua function, in that
	/// order. CheckString rejects a non-string in slot 2 or 3 with a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddRawImageAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			// CheckLuaFunction requires slot 6 to be a function and wraps it in a LuaFunction
			// object that C# code can invoke.
			LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
			// The RawImage is returned to Lua as soon as this call completes. Whatever
			// ModelPreview does with the callback happens inside that method.
			UILib.RawImage o = obj.AddRawImageAsync(arg0, arg1, arg2, arg3, arg4);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the same layout as AddRawImageAsync minus the second string and the callback, so it
	/// needs four slots instead of six.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddRawImageInMiscTexturesAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			UILib.RawImage o = obj.AddRawImageInMiscTexturesAsync(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the instance and a RawImage. CheckObject&lt;UILib.RawImage&gt; rejects any other
	/// userdata in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveRawImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			UILib.RawImage arg0 = (UILib.RawImage)ToLua.CheckObject<UILib.RawImage>(L, 2);
			obj.RemoveRawImage(arg0);
			// Returning 0 tells Lua the call produced no values, so local x =
			// preview:RemoveRawImage(img) leaves x nil.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a ModelObject in and pushes the ModelObject that AddModel returns, using PushObject
	/// for that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			ModelObject arg0 = (ModelObject)ToLua.CheckObject<ModelObject>(L, 2);
			ModelObject o = obj.AddModel(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Counterpart of AddModel. It pushes nothing, so the Lua call returns no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			ModelObject arg0 = (ModelObject)ToLua.CheckObject<ModelObject>(L, 2);
			obj.RemoveModel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slots 2 and 4 must be Lua booleans and slot 3 a number. The number arrives as a double and
	/// is narrowed to float, so 0.1 becomes about 0.100000001.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetModelRotate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			obj.SetModelRotate(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a boolean, then a Color and a Vector4 from Lua tables, and passes all three to
	/// SetModelShadow in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetModelShadow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			UnityEngine.Color arg1 = ToLua.ToColor(L, 3);
			UnityEngine.Vector4 arg2 = ToLua.ToVector4(L, 4);
			obj.SetModelShadow(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs eleven slots, the instance plus ten arguments. They are mapped by position only: slot
	/// 2 is a boolean, slots 3 to 5 are numbers, slots 6 and 7 are Vector3, slots 8 and 9 are
	/// numbers and slots 10 and 11 are Vector3. A Lua caller that swaps two numbers gets no error,
	/// only different camera values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraArguments(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 11);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			UnityEngine.Vector3 arg4 = ToLua.ToVector3(L, 6);
			UnityEngine.Vector3 arg5 = ToLua.ToVector3(L, 7);
			float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
			float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
			UnityEngine.Vector3 arg8 = ToLua.ToVector3(L, 10);
			UnityEngine.Vector3 arg9 = ToLua.ToVector3(L, 11);
			obj.SetCameraArguments(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a boolean and a number, with the number narrowed from double to float as in the other
	/// setters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraBorderFadeout(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetCameraBorderFadeout(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single boolean argument after the instance. A non-boolean such as nil or 0 is rejected by
	/// luaL_checkboolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraBloomEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetCameraBloomEnabled(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Eight slots: the instance, five numbers narrowed to float, a Color in slot 7 and a boolean
	/// in slot 8. All are passed positionally to SetCameraBloomInfo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraBloomInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 8);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			UnityEngine.Color arg5 = ToLua.ToColor(L, 7);
			bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
			obj.SetCameraBloomInfo(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two booleans after the instance, passed in stack order to SetCameraEnabled.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetCameraEnabled(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the instance and forwards to ClearModel. Lua receives no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			obj.ClearModel();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the instance and forwards to ClearRawImage. Lua receives no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearRawImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			obj.ClearRawImage();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// obj.Destroy() is an instance call with no arguments, so it resolves to ModelPreview's own
	/// Destroy method, not to the static UnityEngine.Object.Destroy.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ModelPreview obj = (ModelPreview)ToLua.CheckObject<ModelPreview>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the __eq metamethod. Slots are read with ToObject rather than CheckObject, so any
	/// userdata is accepted until the cast. Something that is not a UnityEngine.Object throws
	/// InvalidCastException, which the catch block reports as a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so == uses Unity's overloaded
			// operator. It compares the underlying engine objects, and a destroyed object compares
			// equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters skip CheckArgsCount and cast slot 1 directly. If slot 1 is nil, obj is null and the
	/// member access throws NullReferenceException.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraIsOrthographic(IntPtr L)
	{
		// Declared outside the try so the catch block can pass the instance to toluaL_exception,
		// together with a message naming the field that was read.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool ret = obj.modelCameraIsOrthographic;
			// The bool becomes a Lua boolean, so Lua tests it with if
			// preview.modelCameraIsOrthographic then.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraIsOrthographic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraNearClipPlane(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraNearClipPlane;
			// The float is widened to a double for Lua, so a value of 0.3 reads back as about
			// 0.30000001.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraNearClipPlane on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as the near clip getter: one number pushed, and a nil instance is reported with
	/// this field's name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraFarClipPlane(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraFarClipPlane;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFarClipPlane on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float depth as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraDepth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraDepth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraDepth on a nil value");
		}
	}

	/// <summary>
	/// Vector3 is a struct, so Lua receives a copy. preview.modelCameraPosition.x = 1 changes only
	/// that copy; the new vector must be assigned back to reach the setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 ret = obj.modelCameraPosition;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraPosition on a nil value");
		}
	}

	/// <summary>
	/// Returns a Vector3 copy like modelCameraPosition. Edits in Lua take effect only when the
	/// whole vector is assigned back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraRotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 ret = obj.modelCameraRotation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraRotation on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float field as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraFieldOfView(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraFieldOfView;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFieldOfView on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float field as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraOrthographicSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraOrthographicSize;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraOrthographicSize on a nil value");
		}
	}

	/// <summary>
	/// Another Vector3 copy. Changes need a full assignment through set_modelCameraUIPosition.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraUIPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 ret = obj.modelCameraUIPosition;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraUIPosition on a nil value");
		}
	}

	/// <summary>
	/// Another Vector3 copy. Changes need a full assignment through set_modelCameraUISize.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraUISize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 ret = obj.modelCameraUISize;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraUISize on a nil value");
		}
	}

	/// <summary>
	/// Pushes the bool field as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isShadowEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool ret = obj.isShadowEnabled;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShadowEnabled on a nil value");
		}
	}

	/// <summary>
	/// Color is a struct, so Lua gets a copy. Reassign the whole color to change it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shadowColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Color ret = obj.shadowColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowColor on a nil value");
		}
	}

	/// <summary>
	/// Matrix4x4 goes through the generic PushValue path rather than a dedicated overload. The
	/// matching setter reads it back with StackTraits&lt;Matrix4x4&gt;.Check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shadowMatrix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Matrix4x4 ret = obj.shadowMatrix;
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMatrix on a nil value");
		}
	}

	/// <summary>
	/// The field is a Vector4, so it is pushed as a four-component value rather than a Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shadowLightDirection(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector4 ret = obj.shadowLightDirection;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowLightDirection on a nil value");
		}
	}

	/// <summary>
	/// Pushes the bool field as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isModelCameraFadeoutEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool ret = obj.isModelCameraFadeoutEnabled;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isModelCameraFadeoutEnabled on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float field as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelCameraFadeoutWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float ret = obj.modelCameraFadeoutWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFadeoutWidth on a nil value");
		}
	}

	/// <summary>
	/// Pushes the bool field as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isModelCameraBloomEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool ret = obj.isModelCameraBloomEnabled;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isModelCameraBloomEnabled on a nil value");
		}
	}

	/// <summary>
	/// Pushes the bool field as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoAdjustAtEditor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool ret = obj.autoAdjustAtEditor;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoAdjustAtEditor on a nil value");
		}
	}

	/// <summary>
	/// List is a reference type, so Lua gets the same list object the preview holds, not a copy.
	/// Adding or removing entries from Lua changes ModelPreview's list directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rawImages(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			System.Collections.Generic.List<UILib.RawImage> ret = obj.rawImages;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rawImages on a nil value");
		}
	}

	/// <summary>
	/// Pushes the models list by reference, like rawImages. Lua edits act on the preview's own
	/// list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_models(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			System.Collections.Generic.List<ModelObject> ret = obj.models;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index models on a nil value");
		}
	}

	/// <summary>
	/// Setters read the new value from slot 2 and assign it. Like the getters, they do not check
	/// the argument count, and a nil instance in slot 1 is reported with this field's name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraIsOrthographic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			// luaL_checkboolean raises a Lua error unless slot 2 holds a boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.modelCameraIsOrthographic = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraIsOrthographic on a nil value");
		}
	}

	/// <summary>
	/// The Lua number is narrowed from double to float before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraNearClipPlane(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraNearClipPlane = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraNearClipPlane on a nil value");
		}
	}

	/// <summary>
	/// Same narrowing from double to float as the near clip setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraFarClipPlane(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraFarClipPlane = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFarClipPlane on a nil value");
		}
	}

	/// <summary>
	/// Same narrowing from double to float as the other numeric setters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraDepth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraDepth = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraDepth on a nil value");
		}
	}

	/// <summary>
	/// ToVector3 builds a new struct from the Lua vector in slot 2, so later changes to the Lua
	/// value do not reach the preview.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.modelCameraPosition = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraPosition on a nil value");
		}
	}

	/// <summary>
	/// Reads a Vector3 from slot 2 and stores a copy on the preview.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraRotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.modelCameraRotation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraRotation on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float and stores it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraFieldOfView(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraFieldOfView = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFieldOfView on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float and stores it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraOrthographicSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraOrthographicSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraOrthographicSize on a nil value");
		}
	}

	/// <summary>
	/// Reads a Vector3 from slot 2 and stores a copy.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraUIPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.modelCameraUIPosition = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraUIPosition on a nil value");
		}
	}

	/// <summary>
	/// Reads a Vector3 from slot 2 and stores a copy.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraUISize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.modelCameraUISize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraUISize on a nil value");
		}
	}

	/// <summary>
	/// Requires a Lua boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isShadowEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isShadowEnabled = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShadowEnabled on a nil value");
		}
	}

	/// <summary>
	/// ToColor converts the Lua color in slot 2 into a new Color struct.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shadowColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.shadowColor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowColor on a nil value");
		}
	}

	/// <summary>
	/// Counterpart of get_shadowMatrix. StackTraits&lt;Matrix4x4&gt;.Check validates and converts
	/// slot 2 before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shadowMatrix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Matrix4x4 arg0 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 2);
			obj.shadowMatrix = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMatrix on a nil value");
		}
	}

	/// <summary>
	/// Reads a Vector4 from slot 2, matching the type the getter pushes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shadowLightDirection(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 2);
			obj.shadowLightDirection = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowLightDirection on a nil value");
		}
	}

	/// <summary>
	/// Requires a Lua boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isModelCameraFadeoutEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isModelCameraFadeoutEnabled = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isModelCameraFadeoutEnabled on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float and stores it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelCameraFadeoutWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.modelCameraFadeoutWidth = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelCameraFadeoutWidth on a nil value");
		}
	}

	/// <summary>
	/// Requires a Lua boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isModelCameraBloomEnabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isModelCameraBloomEnabled = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isModelCameraBloomEnabled on a nil value");
		}
	}

	/// <summary>
	/// Requires a Lua boolean in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoAdjustAtEditor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.autoAdjustAtEditor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoAdjustAtEditor on a nil value");
		}
	}

	/// <summary>
	/// Replaces the preview's list reference with the list object from slot 2. That list is shared,
	/// so later Lua edits to it act on the preview.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rawImages(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			// CheckObject with the exact List<UILib.RawImage> type rejects a userdata of another
			// type. A plain Lua table is not a List and would not pass as one.
			System.Collections.Generic.List<UILib.RawImage> arg0 = (System.Collections.Generic.List<UILib.RawImage>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UILib.RawImage>));
			obj.rawImages = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rawImages on a nil value");
		}
	}

	/// <summary>
	/// Replaces the models list reference, with the same sharing and type check as set_rawImages.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_models(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ModelPreview obj = (ModelPreview)o;
			System.Collections.Generic.List<ModelObject> arg0 = (System.Collections.Generic.List<ModelObject>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<ModelObject>));
			obj.models = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index models on a nil value");
		}
	}
}
