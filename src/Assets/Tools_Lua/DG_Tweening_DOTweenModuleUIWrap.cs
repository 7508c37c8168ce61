/*
 * Exposes the UI tween helpers of DOTween's DOTweenModuleUI to Lua scripts through tolua. Register
 * puts each static C# callback into a static library table under a Lua name. After that, a Lua
 * call reaches the matching callback. The callback reads its arguments off the Lua stack, picks an
 * overload by argument count and sometimes by argument types, calls the DOTween method and pushes
 * the returned tween back as one result. A wrong argument count or type ends in a Lua error, and
 * any C# exception thrown while reading arguments or building the tween is turned into a Lua
 * error. The only shared state is the read-only classType field, which GetClassType returns to
 * Lua.
 */
using System;
using DG.Tweening;
using LuaInterface;

/// <summary>
/// Every member is static, so Lua reaches this class only through the delegates that Register
/// installs, and no instance is needed for that.
/// </summary>
public class DG_Tweening_DOTweenModuleUIWrap
{
	/// <summary>
	/// Must be called on a live LuaState before any Lua code uses DOTweenModuleUI; until then the
	/// table has none of these entries. Each string is the name Lua code must call, and it is
	/// paired with the callback of the same name, so changing a string changes the Lua-side API
	/// while leaving the C# side untouched.
	/// </summary>
	public static void Register(LuaState L)
	{
		// BeginStaticLibs opens the table that the RegFunction calls below fill, and EndStaticLibs
		// closes it, so every registration has to sit between the two calls.
		L.BeginStaticLibs("DOTweenModuleUI");
		L.RegFunction("DOFade", DOFade);
		L.RegFunction("DOColor", DOColor);
		L.RegFunction("DOFillAmount", DOFillAmount);
		L.RegFunction("DOGradientColor", DOGradientColor);
		L.RegFunction("DOFlexibleSize", DOFlexibleSize);
		L.RegFunction("DOMinSize", DOMinSize);
		L.RegFunction("DOPreferredSize", DOPreferredSize);
		L.RegFunction("DOScale", DOScale);
		L.RegFunction("DOAnchorPos", DOAnchorPos);
		L.RegFunction("DOAnchorPosX", DOAnchorPosX);
		L.RegFunction("DOAnchorPosY", DOAnchorPosY);
		L.RegFunction("DOAnchorPos3D", DOAnchorPos3D);
		L.RegFunction("DOAnchorPos3DX", DOAnchorPos3DX);
		L.RegFunction("DOAnchorPos3DY", DOAnchorPos3DY);
		L.RegFunction("DOAnchorPos3DZ", DOAnchorPos3DZ);
		L.RegFunction("DOAnchorMax", DOAnchorMax);
		L.RegFunction("DOAnchorMin", DOAnchorMin);
		L.RegFunction("DOPivot", DOPivot);
		L.RegFunction("DOPivotX", DOPivotX);
		L.RegFunction("DOPivotY", DOPivotY);
		L.RegFunction("DOSizeDelta", DOSizeDelta);
		L.RegFunction("DOPunchAnchorPos", DOPunchAnchorPos);
		L.RegFunction("DOShakeAnchorPos", DOShakeAnchorPos);
		L.RegFunction("DOJumpAnchorPos", DOJumpAnchorPos);
		L.RegFunction("DONormalizedPos", DONormalizedPos);
		L.RegFunction("DOHorizontalNormalizedPos", DOHorizontalNormalizedPos);
		L.RegFunction("DOVerticalNormalizedPos", DOVerticalNormalizedPos);
		L.RegFunction("DOValue", DOValue);
		L.RegFunction("DOText", DOText);
		L.RegFunction("DOBlendableColor", DOBlendableColor);
		// Registered next to the tween functions so that Lua can also get the System.Type of
		// DOTweenModuleUI itself, not only call its methods.
		L.RegFunction("GetClassType", GetClassType);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the method as a native callback with the LuaCSFunction signature, which
	/// ahead-of-time compiled Mono builds need before the Lua runtime can call a static method
	/// through a function pointer; each callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// classType is a static field with an initializer, and the runtime sets it before any
		// static member of the class is used, so it holds the type by the time Lua can call this.
		ToLua.Push(L, classType);
		// The int returned to Lua is the number of values pushed as results; here it is exactly
		// one, the Type.
		return 1;
	}

	/// <summary>
	/// Chooses among five DOFade overloads that all take three arguments. It tests the type of
	/// argument 1 in the order Outline, Text, Image, CanvasGroup, Graphic, and the first test that
	/// passes decides the overload, so reordering the branches can change which overload a given
	/// component reaches. The end value is an alpha number and not a Color in every branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOFade(IntPtr L)
	{
		try
		{
			// Lua hands a C function only its own arguments on the stack, so lua_gettop is the
			// number of arguments the Lua caller passed.
			int num = LuaDLL.lua_gettop(L);
			// CheckTypes tests arguments 1 to 3 against the listed types and returns false instead
			// of raising an error, so a failed test just moves on to the next branch.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Outline, float, float>(L, 1))
			{
				// After the type test has passed, ToObject and lua_tonumber read the values
				// without checking them a second time.
				UnityEngine.UI.Outline target = (UnityEngine.UI.Outline)ToLua.ToObject(L, 1);
				float endValue = (float)LuaDLL.lua_tonumber(L, 2);
				float duration = (float)LuaDLL.lua_tonumber(L, 3);
				// The static DOTweenModuleUI method is called with the typed target, so C#
				// overload resolution at compile time, not the runtime type, picks the Outline
				// overload here.
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o = DG.Tweening.DOTweenModuleUI.DOFade(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Text, float, float>(L, 1))
			{
				UnityEngine.UI.Text target2 = (UnityEngine.UI.Text)ToLua.ToObject(L, 1);
				float endValue2 = (float)LuaDLL.lua_tonumber(L, 2);
				float duration2 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOFade(target2, endValue2, duration2);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Image, float, float>(L, 1))
			{
				UnityEngine.UI.Image target3 = (UnityEngine.UI.Image)ToLua.ToObject(L, 1);
				float endValue3 = (float)LuaDLL.lua_tonumber(L, 2);
				float duration3 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o3 = DG.Tweening.DOTweenModuleUI.DOFade(target3, endValue3, duration3);
				ToLua.PushObject(L, o3);
				return 1;
			}
			// This branch handles CanvasGroup, which is not a Graphic.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.CanvasGroup, float, float>(L, 1))
			{
				UnityEngine.CanvasGroup target4 = (UnityEngine.CanvasGroup)ToLua.ToObject(L, 1);
				float endValue4 = (float)LuaDLL.lua_tonumber(L, 2);
				float duration4 = (float)LuaDLL.lua_tonumber(L, 3);
				// For a CanvasGroup the tween is a float tween and not a Color tween, unlike the
				// other branches, yet it is pushed to Lua the same way.
				DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> o4 = DG.Tweening.DOTweenModuleUI.DOFade(target4, endValue4, duration4);
				ToLua.PushObject(L, o4);
				return 1;
			}
			// Being last, this branch takes any Graphic that none of the more specific branches
			// above accepted.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Graphic, float, float>(L, 1))
			{
				UnityEngine.UI.Graphic target5 = (UnityEngine.UI.Graphic)ToLua.ToObject(L, 1);
				float endValue5 = (float)LuaDLL.lua_tonumber(L, 2);
				float duration5 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o5 = DG.Tweening.DOTweenModuleUI.DOFade(target5, endValue5, duration5);
				ToLua.PushObject(L, o5);
				return 1;
			}
			// Reached when the count is not 3 or argument 1 matches none of the five types.
			// luaL_throw reports the message as a Lua error, and its result is returned as this
			// callback's result.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOFade");
		}
		catch (Exception e)
		{
			// Any C# exception, such as a failed cast or an error from DOTween, becomes a Lua
			// error here instead of unwinding through the native Lua frames that called this
			// method.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same dispatch pattern as DOFade, over Outline, Text, Graphic and Image, with a
	/// Color end value at argument 2. Each DOColor is called as an extension method on argument 1,
	/// and the first type test that passes decides the branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOColor(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Outline, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Outline self = (UnityEngine.UI.Outline)ToLua.ToObject(L, 1);
				// ToColor converts argument 2 into a UnityEngine.Color; the CheckTypes call above
				// has already required a Color in that slot.
				UnityEngine.Color endValue = ToLua.ToColor(L, 2);
				float duration = (float)LuaDLL.lua_tonumber(L, 3);
				// The extension call binds to the overload for the declared type of self, which is
				// why each branch first casts argument 1 to its own type.
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o = self.DOColor(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Text, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Text self2 = (UnityEngine.UI.Text)ToLua.ToObject(L, 1);
				UnityEngine.Color endValue2 = ToLua.ToColor(L, 2);
				float duration2 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o2 = self2.DOColor(endValue2, duration2);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Graphic, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Graphic self3 = (UnityEngine.UI.Graphic)ToLua.ToObject(L, 1);
				UnityEngine.Color endValue3 = ToLua.ToColor(L, 2);
				float duration3 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o3 = self3.DOColor(endValue3, duration3);
				ToLua.PushObject(L, o3);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Image, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Image self4 = (UnityEngine.UI.Image)ToLua.ToObject(L, 1);
				UnityEngine.Color endValue4 = ToLua.ToColor(L, 2);
				float duration4 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> o4 = self4.DOColor(endValue4, duration4);
				ToLua.PushObject(L, o4);
				return 1;
			}
			// The message names DOColor, so a Lua error shows which binding rejected the
			// arguments.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOColor");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has a single Image signature, so it uses checking readers instead of type tests.
	/// CheckArgsCount raises a Lua error unless exactly three arguments were passed, and
	/// CheckObject and luaL_checknumber raise an error on a wrong type in their slot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOFillAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.UI.Image self = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			// Lua numbers arrive as double and the cast to float rounds them; 0.1, for example,
			// becomes the nearest float, about 0.10000000149.
			float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			// The result is a float tween, since fill amount is a single number.
			DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> o = self.DOFillAmount(endValue, duration);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exposes only the Image overload, with exactly three arguments. Argument 2 must be a Gradient
	/// userdata, or CheckObject raises a Lua error. The result is a Sequence rather than a single
	/// tweener.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOGradientColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.UI.Image self = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			UnityEngine.Gradient gradient = (UnityEngine.Gradient)ToLua.CheckObject<UnityEngine.Gradient>(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Sequence o = self.DOGradientColor(gradient, duration);
			// In this class Sequence results go through PushSealed, while Tweener and TweenerCore
			// results go through PushObject.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks an overload from the argument count alone. Three arguments call the form without
	/// snapping, four arguments add a snapping flag read from argument 4, and any other count ends
	/// in the error below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOFlexibleSize(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				// No type test runs before this branch, so CheckObject is what rejects an argument
				// 1 that is not a LayoutElement, by raising a Lua error.
				UnityEngine.UI.LayoutElement target = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				// The end value is a Vector2 read from argument 2.
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOFlexibleSize(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.LayoutElement target2 = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// luaL_checkboolean requires an actual boolean in slot 4, so passing nil or a
				// number there raises an error instead of being read as false.
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOFlexibleSize(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			// Reached for counts other than three and four, for example a call with only a target
			// and an end value.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOFlexibleSize");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same count-based dispatch as DOFlexibleSize with a LayoutElement target, routed to
	/// DOMinSize; only the three- and four-argument forms exist.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOMinSize(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.LayoutElement target = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOMinSize(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.LayoutElement target2 = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// The optional fourth argument is passed on as the snapping flag.
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOMinSize(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOMinSize");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same count-based dispatch as DOFlexibleSize with a LayoutElement target, routed to
	/// DOPreferredSize; a fourth argument must be the snapping boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOPreferredSize(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.LayoutElement target = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOPreferredSize(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.LayoutElement target2 = (UnityEngine.UI.LayoutElement)ToLua.CheckObject<UnityEngine.UI.LayoutElement>(L, 1);
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOPreferredSize(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOPreferredSize");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the Outline overload is exposed, so CheckArgsCount fixes the call at three arguments:
	/// the Outline, a Vector2 end value and a duration.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.UI.Outline self = (UnityEngine.UI.Outline)ToLua.CheckObject<UnityEngine.UI.Outline>(L, 1);
			UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			// The extension call on the typed Outline resolves to the Outline overload of DOScale
			// at compile time.
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOScale(endValue, duration);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses count-based dispatch over the RectTransform overloads. This group reads argument 1 with
	/// the CheckObject form that takes a Type, which raises a Lua error unless the argument is a
	/// RectTransform.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// Argument 2 gives the target anchored position as a Vector2.
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOAnchorPos(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// The optional fourth argument is the snapping flag and must be a real boolean.
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOAnchorPos(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one float end value for a single axis instead of a Vector2. The tween is still a
	/// Vector2 tween, as its TweenerCore type shows, so Lua gets back the same kind of object as
	/// from DOAnchorPos.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPosX(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// Here argument 2 is a number checked with luaL_checknumber, not a vector.
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOAnchorPosX(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform self2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = self2.DOAnchorPosX(endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPosX");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors DOAnchorPosX for the other axis: one float end value, an optional snapping flag at
	/// argument 4, and a Vector2 tween as the result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPosY(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOAnchorPosY(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform self2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = self2.DOAnchorPosY(endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPosY");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This is the Vector3 form of DOAnchorPos. Argument 2 is read with ToVector3, and the result
	/// is a Vector3 TweenerCore.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPos3D(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// A Vector3 end value carries a third component in addition to the two that
				// DOAnchorPos uses.
				UnityEngine.Vector3 endValue = ToLua.ToVector3(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOAnchorPos3D(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector3 endValue2 = ToLua.ToVector3(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOAnchorPos3D(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPos3D");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a single float for one axis of the Vector3 anchored position; the tween itself is a
	/// Vector3 tween.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPos3DX(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOAnchorPos3DX(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform self2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o2 = self2.DOAnchorPos3DX(endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPos3DX");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as DOAnchorPos3DX for the next axis: a float end value, a duration and an
	/// optional snapping boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPos3DY(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOAnchorPos3DY(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform self2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o2 = self2.DOAnchorPos3DY(endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPos3DY");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as the other single-axis Vector3 functions, here for the third axis.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorPos3DZ(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o = self.DOAnchorPos3DZ(endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform self2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, DG.Tweening.Plugins.Options.VectorOptions> o2 = self2.DOAnchorPos3DZ(endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorPos3DZ");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses count-based dispatch for anchorMax with a Vector2 end value at argument 2 and an
	/// optional snapping flag at argument 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorMax(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOAnchorMax(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOAnchorMax(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorMax");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same dispatch as DOAnchorMax, routed to DOAnchorMin.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOAnchorMin(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOAnchorMin(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOAnchorMin(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOAnchorMin");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Unlike the anchor functions, the pivot functions expose no snapping form. CheckArgsCount
	/// therefore fixes them at exactly three arguments, and a fourth argument raises a Lua error
	/// instead of being ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOPivot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// Argument 2 is the target pivot as a Vector2.
			UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOPivot(self, endValue, duration);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has a single fixed signature of three arguments; argument 2 is one float for a single pivot
	/// axis, and the result is a Vector2 tween.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOPivotX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOPivotX(self, endValue, duration);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has the same fixed three-argument shape as DOPivotX, for the other pivot axis.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOPivotY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
			float duration = (float)LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOPivotY(self, endValue, duration);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses count-based dispatch for sizeDelta: a Vector2 end value, a duration, and an optional
	/// snapping boolean at argument 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOSizeDelta(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o = DG.Tweening.DOTweenModuleUI.DOSizeDelta(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> o2 = DG.Tweening.DOTweenModuleUI.DOSizeDelta(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOSizeDelta");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts three to six arguments. Each extra argument adds one trailing parameter in order:
	/// vibrato, then elasticity, then snapping. Parameters left out take the default values of the
	/// DOTween overload that is called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOPunchAnchorPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				// Argument 2 is the punch offset, read as a Vector2.
				UnityEngine.Vector2 punch = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DOPunchAnchorPos(target, punch, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 punch2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// luaL_checknumber returns a double and the int cast truncates toward zero, so a
				// vibrato of 10.9 becomes 10 and -2.5 becomes -2.
				int vibrato = (int)LuaDLL.luaL_checknumber(L, 4);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DOPunchAnchorPos(target2, punch2, duration2, vibrato);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 5)
			{
				UnityEngine.RectTransform target3 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 punch3 = ToLua.ToVector2(L, 2);
				float duration3 = (float)LuaDLL.luaL_checknumber(L, 3);
				int vibrato2 = (int)LuaDLL.luaL_checknumber(L, 4);
				// Elasticity stays a float, so fractional values such as 0.5 pass through
				// unchanged.
				float elasticity = (float)LuaDLL.luaL_checknumber(L, 5);
				DG.Tweening.Tweener o3 = DG.Tweening.DOTweenModuleUI.DOPunchAnchorPos(target3, punch3, duration3, vibrato2, elasticity);
				ToLua.PushObject(L, o3);
				return 1;
			}
			if (num == 6)
			{
				UnityEngine.RectTransform target4 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 punch4 = ToLua.ToVector2(L, 2);
				float duration4 = (float)LuaDLL.luaL_checknumber(L, 3);
				int vibrato3 = (int)LuaDLL.luaL_checknumber(L, 4);
				float elasticity2 = (float)LuaDLL.luaL_checknumber(L, 5);
				// The snapping flag at argument 6 must be an actual boolean.
				bool snapping = LuaDLL.luaL_checkboolean(L, 6);
				DG.Tweening.Tweener o4 = DG.Tweening.DOTweenModuleUI.DOPunchAnchorPos(target4, punch4, duration4, vibrato3, elasticity2, snapping);
				ToLua.PushObject(L, o4);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOPunchAnchorPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has the most overloads of this class. Argument 1 is the target and argument 2 the duration;
	/// from argument 3 on, the count and the types pick the form. Counts 3 to 7 add strength,
	/// vibrato, randomness, fadeOut and snapping in that order, and strength may be a number or a
	/// Vector2. Each count from 3 up therefore has two branches, told apart by CheckTypes starting
	/// at argument 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOShakeAnchorPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only one form takes two arguments, so no type test is needed; CheckObject and
			// luaL_checknumber raise an error on a wrong type.
			if (num == 2)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration = (float)LuaDLL.luaL_checknumber(L, 2);
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			// The test starts at argument 3, so arguments 1 and 2 are not part of the match and
			// are checked only by the readers inside the branch.
			if (num == 3 && TypeChecker.CheckTypes<float>(L, 3))
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float strength = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target2, duration2, strength);
				ToLua.PushObject(L, o2);
				return 1;
			}
			// Tested after the float-strength branch; a Vector2 at argument 3 selects the overload
			// that shakes each axis by its own strength.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.Vector2>(L, 3))
			{
				UnityEngine.RectTransform target3 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration3 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2 strength2 = ToLua.ToVector2(L, 3);
				DG.Tweening.Tweener o3 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target3, duration3, strength2);
				ToLua.PushObject(L, o3);
				return 1;
			}
			// With four arguments the Vector2-strength form is tested first. The two branches
			// differ only in the type expected at argument 3, and both require an int vibrato at
			// argument 4.
			if (num == 4 && TypeChecker.CheckTypes<UnityEngine.Vector2, int>(L, 3))
			{
				UnityEngine.RectTransform target4 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration4 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2 strength3 = ToLua.ToVector2(L, 3);
				// vibrato is read with lua_tonumber after the type test, and the int cast drops
				// any fraction, so 7.5 would become 7.
				int vibrato = (int)LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o4 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target4, duration4, strength3, vibrato);
				ToLua.PushObject(L, o4);
				return 1;
			}
			if (num == 4 && TypeChecker.CheckTypes<float, int>(L, 3))
			{
				UnityEngine.RectTransform target5 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration5 = (float)LuaDLL.luaL_checknumber(L, 2);
				float strength4 = (float)LuaDLL.lua_tonumber(L, 3);
				int vibrato2 = (int)LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o5 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target5, duration5, strength4, vibrato2);
				ToLua.PushObject(L, o5);
				return 1;
			}
			if (num == 5 && TypeChecker.CheckTypes<UnityEngine.Vector2, int, float>(L, 3))
			{
				UnityEngine.RectTransform target6 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration6 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2 strength5 = ToLua.ToVector2(L, 3);
				int vibrato3 = (int)LuaDLL.lua_tonumber(L, 4);
				// Randomness is taken as a float straight from argument 5, which CheckTypes has
				// already matched.
				float randomness = (float)LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o6 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target6, duration6, strength5, vibrato3, randomness);
				ToLua.PushObject(L, o6);
				return 1;
			}
			if (num == 5 && TypeChecker.CheckTypes<float, int, float>(L, 3))
			{
				UnityEngine.RectTransform target7 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration7 = (float)LuaDLL.luaL_checknumber(L, 2);
				float strength6 = (float)LuaDLL.lua_tonumber(L, 3);
				int vibrato4 = (int)LuaDLL.lua_tonumber(L, 4);
				float randomness2 = (float)LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o7 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target7, duration7, strength6, vibrato4, randomness2);
				ToLua.PushObject(L, o7);
				return 1;
			}
			if (num == 6 && TypeChecker.CheckTypes<UnityEngine.Vector2, int, float, bool>(L, 3))
			{
				UnityEngine.RectTransform target8 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration8 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2 strength7 = ToLua.ToVector2(L, 3);
				int vibrato5 = (int)LuaDLL.lua_tonumber(L, 4);
				float randomness3 = (float)LuaDLL.lua_tonumber(L, 5);
				// lua_toboolean reads without raising an error; the CheckTypes call above has
				// already required a boolean at argument 6.
				bool fadeOut = LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o8 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target8, duration8, strength7, vibrato5, randomness3, fadeOut);
				ToLua.PushObject(L, o8);
				return 1;
			}
			if (num == 6 && TypeChecker.CheckTypes<float, int, float, bool>(L, 3))
			{
				UnityEngine.RectTransform target9 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration9 = (float)LuaDLL.luaL_checknumber(L, 2);
				float strength8 = (float)LuaDLL.lua_tonumber(L, 3);
				int vibrato6 = (int)LuaDLL.lua_tonumber(L, 4);
				float randomness4 = (float)LuaDLL.lua_tonumber(L, 5);
				bool fadeOut2 = LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o9 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target9, duration9, strength8, vibrato6, randomness4, fadeOut2);
				ToLua.PushObject(L, o9);
				return 1;
			}
			// With seven arguments the float-strength branch comes first, the reverse of the order
			// used for counts 4 to 6. Again only the type expected at argument 3 separates the two
			// branches.
			if (num == 7 && TypeChecker.CheckTypes<float, int, float, bool, bool>(L, 3))
			{
				UnityEngine.RectTransform target10 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration10 = (float)LuaDLL.luaL_checknumber(L, 2);
				float strength9 = (float)LuaDLL.lua_tonumber(L, 3);
				int vibrato7 = (int)LuaDLL.lua_tonumber(L, 4);
				float randomness5 = (float)LuaDLL.lua_tonumber(L, 5);
				bool fadeOut3 = LuaDLL.lua_toboolean(L, 6);
				// Argument 7 is the snapping flag, read after CheckTypes has matched it as a
				// boolean.
				bool snapping = LuaDLL.lua_toboolean(L, 7);
				DG.Tweening.Tweener o10 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target10, duration10, strength9, vibrato7, randomness5, fadeOut3, snapping);
				ToLua.PushObject(L, o10);
				return 1;
			}
			if (num == 7 && TypeChecker.CheckTypes<UnityEngine.Vector2, int, float, bool, bool>(L, 3))
			{
				UnityEngine.RectTransform target11 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				float duration11 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2 strength10 = ToLua.ToVector2(L, 3);
				int vibrato8 = (int)LuaDLL.lua_tonumber(L, 4);
				float randomness6 = (float)LuaDLL.lua_tonumber(L, 5);
				bool fadeOut4 = LuaDLL.lua_toboolean(L, 6);
				bool snapping2 = LuaDLL.lua_toboolean(L, 7);
				DG.Tweening.Tweener o11 = DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos(target11, duration11, strength10, vibrato8, randomness6, fadeOut4, snapping2);
				ToLua.PushObject(L, o11);
				return 1;
			}
			// Reached when no count and type pattern matches, for example a string strength or
			// eight arguments.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOShakeAnchorPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs five or six arguments: target, end position, jump power, number of jumps and duration,
	/// plus an optional snapping flag. The result is a Sequence and is pushed with PushSealed, like
	/// the result of DOGradientColor.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOJumpAnchorPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Fewer than five arguments lack the required jump count or duration and fall through
			// to the error below.
			if (num == 5)
			{
				UnityEngine.RectTransform target = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float jumpPower = (float)LuaDLL.luaL_checknumber(L, 3);
				// numJumps goes through an int cast, so 2.9 becomes 2 jumps and 0.5 becomes 0.
				int numJumps = (int)LuaDLL.luaL_checknumber(L, 4);
				float duration = (float)LuaDLL.luaL_checknumber(L, 5);
				// The duration comes after jump power and jump count in this signature, not third
				// as in most functions of this class.
				DG.Tweening.Sequence o = DG.Tweening.DOTweenModuleUI.DOJumpAnchorPos(target, endValue, jumpPower, numJumps, duration);
				ToLua.PushSealed(L, o);
				return 1;
			}
			if (num == 6)
			{
				UnityEngine.RectTransform target2 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float jumpPower2 = (float)LuaDLL.luaL_checknumber(L, 3);
				int numJumps2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool snapping = LuaDLL.luaL_checkboolean(L, 6);
				DG.Tweening.Sequence o2 = DG.Tweening.DOTweenModuleUI.DOJumpAnchorPos(target2, endValue2, jumpPower2, numJumps2, duration2, snapping);
				ToLua.PushSealed(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOJumpAnchorPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Count-based dispatch for ScrollRect. Argument 1 is read with the generic
	/// CheckObject&lt;ScrollRect&gt;, argument 2 is a Vector2 normalized position, and argument 4
	/// is an optional snapping boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DONormalizedPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.ScrollRect target = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				UnityEngine.Vector2 endValue = ToLua.ToVector2(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				// The result is returned as a plain Tweener rather than a typed TweenerCore.
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DONormalizedPos(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.ScrollRect target2 = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				UnityEngine.Vector2 endValue2 = ToLua.ToVector2(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DONormalizedPos(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DONormalizedPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a single float end value for the horizontal normalized position, with an optional
	/// snapping boolean at argument 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOHorizontalNormalizedPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.ScrollRect target = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DOHorizontalNormalizedPos(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.ScrollRect target2 = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DOHorizontalNormalizedPos(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOHorizontalNormalizedPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors DOHorizontalNormalizedPos for the vertical normalized position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOVerticalNormalizedPos(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.ScrollRect target = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DOVerticalNormalizedPos(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.ScrollRect target2 = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 1);
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DOVerticalNormalizedPos(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOVerticalNormalizedPos");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slider overloads: a float end value and a duration, plus an optional snapping boolean; the
	/// result is a float TweenerCore.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOValue(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.Slider target = (UnityEngine.UI.Slider)ToLua.CheckObject<UnityEngine.UI.Slider>(L, 1);
				float endValue = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> o = DG.Tweening.DOTweenModuleUI.DOValue(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.Slider target2 = (UnityEngine.UI.Slider)ToLua.CheckObject<UnityEngine.UI.Slider>(L, 1);
				float endValue2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool snapping = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> o2 = DG.Tweening.DOTweenModuleUI.DOValue(target2, endValue2, duration2, snapping);
				ToLua.PushObject(L, o2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOValue");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts three to six arguments. Each extra argument adds, in order, richTextEnabled,
	/// scrambleMode and scrambleChars, and the others keep the defaults of the DOTween overload
	/// that is called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOText(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UnityEngine.UI.Text target = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
				// CheckString reads argument 2 as the string the Text tweens toward.
				string endValue = ToLua.CheckString(L, 2);
				float duration = (float)LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions> o = DG.Tweening.DOTweenModuleUI.DOText(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4)
			{
				UnityEngine.UI.Text target2 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
				string endValue2 = ToLua.CheckString(L, 2);
				float duration2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// The rich-text flag must be an actual boolean at argument 4.
				bool richTextEnabled = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions> o2 = DG.Tweening.DOTweenModuleUI.DOText(target2, endValue2, duration2, richTextEnabled);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 5)
			{
				UnityEngine.UI.Text target3 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
				string endValue3 = ToLua.CheckString(L, 2);
				float duration3 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool richTextEnabled2 = LuaDLL.luaL_checkboolean(L, 4);
				// The scramble mode arrives as a Lua number, is truncated to int and then cast to
				// ScrambleMode by value. A C# enum cast performs no range check, so a number that
				// matches no enum member still becomes a ScrambleMode value.
				DG.Tweening.ScrambleMode scrambleMode = (DG.Tweening.ScrambleMode)(int)LuaDLL.luaL_checknumber(L, 5);
				DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions> o3 = DG.Tweening.DOTweenModuleUI.DOText(target3, endValue3, duration3, richTextEnabled2, scrambleMode);
				ToLua.PushObject(L, o3);
				return 1;
			}
			if (num == 6)
			{
				UnityEngine.UI.Text target4 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
				string endValue4 = ToLua.CheckString(L, 2);
				float duration4 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool richTextEnabled3 = LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.ScrambleMode scrambleMode2 = (DG.Tweening.ScrambleMode)(int)LuaDLL.luaL_checknumber(L, 5);
				// Argument 6 is the set of characters used while scrambling, read as a string.
				string scrambleChars = ToLua.CheckString(L, 6);
				DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions> o4 = DG.Tweening.DOTweenModuleUI.DOText(target4, endValue4, duration4, richTextEnabled3, scrambleMode2, scrambleChars);
				ToLua.PushObject(L, o4);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOText");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Dispatches over Text, Image and Graphic like DOFade, testing the type of argument 1 in that
	/// order, and returns the result as a plain Tweener. Any count other than three ends in the
	/// error below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DOBlendableColor(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Text, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Text target = (UnityEngine.UI.Text)ToLua.ToObject(L, 1);
				// The end value is a full Color read from argument 2.
				UnityEngine.Color endValue = ToLua.ToColor(L, 2);
				float duration = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.DOTweenModuleUI.DOBlendableColor(target, endValue, duration);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Image, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Image target2 = (UnityEngine.UI.Image)ToLua.ToObject(L, 1);
				UnityEngine.Color endValue2 = ToLua.ToColor(L, 2);
				float duration2 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o2 = DG.Tweening.DOTweenModuleUI.DOBlendableColor(target2, endValue2, duration2);
				ToLua.PushObject(L, o2);
				return 1;
			}
			// Being last, this branch takes any Graphic that the Text and Image tests did not
			// accept.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.UI.Graphic, UnityEngine.Color, float>(L, 1))
			{
				UnityEngine.UI.Graphic target3 = (UnityEngine.UI.Graphic)ToLua.ToObject(L, 1);
				UnityEngine.Color endValue3 = ToLua.ToColor(L, 2);
				float duration3 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o3 = DG.Tweening.DOTweenModuleUI.DOBlendableColor(target3, endValue3, duration3);
				ToLua.PushObject(L, o3);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTweenModuleUI.DOBlendableColor");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This is the value GetClassType returns to Lua; typeof runs once when the class is
	/// initialized.
	/// </summary>
	private static Type classType = typeof(DG.Tweening.DOTweenModuleUI);
}
