// Lua binding of MapInstance (the obstacle map and its path finding), in ToLua's generated form: Lua reaches the map
// through it (MapInstance.GetInstance():FindWay(...), InitSceneJumps with its jump tables, FindPathListAsync with a callback).
using System;
using LuaInterface;
using UnityEngine;

public class MapInstanceWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass names Singleton<MapInstance> as the base type, and every RegFunction up to
		// EndClass goes into MapInstance's Lua class table, so new registrations must stay between
		// these two calls.
		L.BeginClass(typeof(MapInstance), typeof(Singleton<MapInstance>), "MapInstance");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("InitSceneJumps", InitSceneJumps);
		L.RegFunction("FindPathListAsync", FindPathListAsync);
		L.RegFunction("SetMaxMapSize", SetMaxMapSize);
		L.RegFunction("GetAreaNoOfPosition", GetAreaNoOfPosition);
		L.RegFunction("FindWay", FindWay);
		L.RegFunction("IsStraightLine", IsStraightLine);
		L.RegFunction("FindStraightEnd", FindStraightEnd);
		L.RegFunction("getPath", getPath);
		L.RegFunction("getPathLength", getPathLength);
		L.RegFunction("SetBlock", SetBlock);
		L.RegFunction("SetGearBlock", SetGearBlock);
		L.RegFunction("IsBlock", IsBlock);
		L.RegFunction("IsShadowArea", IsShadowArea);
		L.RegFunction("IsSafeArea", IsSafeArea);
		L.RegFunction("IsFlyArea", IsFlyArea);
		L.RegFunction("IsJumpArea", IsJumpArea);
		L.RegFunction("IsSpecialArea", IsSpecialArea);
		L.RegFunction("IsSwimArea", IsSwimArea);
		L.RegFunction("IsObstructionArea", IsObstructionArea);
		L.RegFunction("SetObstructionAreaBlock", SetObstructionAreaBlock);
		L.RegFunction("setPrintMap", setPrintMap);
		L.RegFunction("isDisableFindPathOverOptimize", isDisableFindPathOverOptimize);
		L.RegFunction("setDisableFindPathOverOptimize", setDisableFindPathOverOptimize);
		L.RegFunction("canHitTerrain", canHitTerrain);
		L.RegFunction("setOutPutPathName", setOutPutPathName);
		// Lua's MapInstance.New() builds a separate MapInstance with no arguments, apart from the
		// shared one returned by GetInstance.
		L.RegFunction("New", _CreateMapInstance);
		// __tostring is ToLua's generic conversion, so tostring(map) in Lua goes through it.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	/// <summary>
	/// Every method wrapper reads the MapInstance from stack slot 1, so Lua must call with colon
	/// syntax (map:FindWay(...)); CheckObject raises a Lua error when slot 1 is not a MapInstance,
	/// before any other argument is read.
	/// </summary>
	static MapInstance Self(IntPtr L)
	{
		return (MapInstance)ToLua.CheckObject<MapInstance>(L, 1);
	}

	// The (int x, int y) overloads are taken when the second argument is a number, the Vector2 ones otherwise.
	static bool IsXY(IntPtr L)
	{
		// The type at slot 2 picks the overload: map:IsBlock(3, 4) has a number there and takes
		// (x, y), while map:IsBlock(pos) has a Vector2 and takes the Vector2 form. Any other type
		// also goes the Vector2 way, where CheckVector2 raises the error.
		return LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMapInstance(IntPtr L)
	{
		try
		{
			// The count is zero because New is called with dot syntax and has no self slot; any
			// extra argument raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			ToLua.PushObject(L, new MapInstance());
			return 1;
		}
		catch (Exception e)
		{
			// The .NET exception is turned into a Lua error here, and the same catch ends every
			// wrapper below.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// This reads no arguments, so extra ones are ignored.
		ToLua.Push(L, typeof(MapInstance));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// GetInstance is also called with dot syntax, so it takes no arguments.
			ToLua.PushObject(L, MapInstance.GetInstance());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitSceneJumps(IntPtr L)
	{
		try
		{
			// Four slots are self plus three tables; CheckLuaTable raises a Lua error as soon as
			// any of slots 2 to 4 is not a table.
			ToLua.CheckArgsCount(L, 4);
			Self(L).InitSceneJumps(ToLua.CheckLuaTable(L, 2), ToLua.CheckLuaTable(L, 3), ToLua.CheckLuaTable(L, 4));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindPathListAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			// Slots are self, start, end, a number and a Lua function; nothing is pushed back, so
			// the Lua call itself returns no value.
			Self(L).FindPathListAsync(ToLua.CheckVector2(L, 2), ToLua.CheckVector2(L, 3), (float)LuaDLL.luaL_checknumber(L, 4), ToLua.CheckLuaFunction(L, 5));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaxMapSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// luaL_checknumber gives a double and the int cast truncates toward zero: 10.9 becomes
			// 10 and -1.5 becomes -1.
			Self(L).SetMaxMapSize((int)LuaDLL.luaL_checknumber(L, 2), (int)LuaDLL.luaL_checknumber(L, 3));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAreaNoOfPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The area number is pushed as a Lua integer after the same truncating casts of x and
			// y.
			LuaDLL.lua_pushinteger(L, Self(L).GetAreaNoOfPosition((int)LuaDLL.luaL_checknumber(L, 2), (int)LuaDLL.luaL_checknumber(L, 3)));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindWay(IntPtr L)
	{
		try
		{
			// lua_gettop counts self, so map:FindWay(s, e, 2.5) gives count 4 and the
			// three-argument overload, while map:FindWay(s, e, 2.5, true) gives count 5 and passes
			// the flag.
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			Vector2 start = ToLua.CheckVector2(L, 2);
			Vector2 end = ToLua.CheckVector2(L, 3);
			float range = (float)LuaDLL.luaL_checknumber(L, 4);
			bool o = count >= 5 ? obj.FindWay(start, end, range, LuaDLL.luaL_checkboolean(L, 5)) : obj.FindWay(start, end, range);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsStraightLine(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			Vector2 start = ToLua.CheckVector2(L, 2);
			Vector2 end = ToLua.CheckVector2(L, 3);
			// The same count rule applies here with the flag in slot 4: a count of 3 means start
			// and end only.
			bool o = count >= 4 ? obj.IsStraightLine(start, end, LuaDLL.luaL_checkboolean(L, 4)) : obj.IsStraightLine(start, end);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindStraightEnd(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			Vector2 pos = ToLua.CheckVector2(L, 2);
			Vector2 dir = ToLua.CheckVector2(L, 3);
			float dist = (float)LuaDLL.luaL_checknumber(L, 4);
			// As in FindWay, slot 5 is the optional flag; the resulting Vector2 is pushed back as
			// ToLua's Vector2.
			Vector2 o = count >= 5 ? obj.FindStraightEnd(pos, dir, dist, LuaDLL.luaL_checkboolean(L, 5)) : obj.FindStraightEnd(pos, dir, dist);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// ToLua.Push picks its overload from getPath's return type.
			ToLua.Push(L, Self(L).getPath());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPathLength(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaDLL.lua_pushinteger(L, Self(L).getPathLength());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// SetBlock(pos, flag), SetBlock(from, to, flag) along a segment, SetBlock(p1, p2, p3, p4, flag) over a quad.
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBlock(IntPtr L)
	{
		try
		{
			// The overload is chosen by the total count, self included: 3 is a point and flag, 4
			// is a segment and flag, and 6 is four corners and flag. Only the single-point form
			// pushes its bool result.
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			if (count == 3)
			{
				LuaDLL.lua_pushboolean(L, obj.SetBlock(ToLua.CheckVector2(L, 2), LuaDLL.luaL_checkboolean(L, 3)));
				return 1;
			}
			if (count == 4)
			{
				obj.SetBlock(ToLua.CheckVector2(L, 2), ToLua.CheckVector2(L, 3), LuaDLL.luaL_checkboolean(L, 4));
				return 0;
			}
			if (count == 6)
			{
				obj.SetBlock(ToLua.CheckVector2(L, 2), ToLua.CheckVector2(L, 3), ToLua.CheckVector2(L, 4), ToLua.CheckVector2(L, 5), LuaDLL.luaL_checkboolean(L, 6));
				return 0;
			}
			// Any other count, such as 5 (self plus four arguments) or 2, raises a Lua error that
			// names the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: MapInstance.SetBlock");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGearBlock(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The count is fixed at three, so unlike SetBlock there is only the point-and-flag
			// form, and its bool is returned.
			LuaDLL.lua_pushboolean(L, Self(L).SetGearBlock(ToLua.CheckVector2(L, 2), LuaDLL.luaL_checkboolean(L, 3)));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsBlock(IntPtr L)
	{
		try
		{
			// In the (x, y) form the optional flag is slot 4; in the Vector2 form it is slot 3. So
			// map:IsBlock(3, 4, true) has count 4 and map:IsBlock(pos, true) has count 3, and both
			// pass the flag.
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			bool o;
			if (IsXY(L))
			{
				int x = (int)LuaDLL.luaL_checknumber(L, 2);
				int y = (int)LuaDLL.luaL_checknumber(L, 3);
				o = count >= 4 ? obj.IsBlock(x, y, LuaDLL.luaL_checkboolean(L, 4)) : obj.IsBlock(x, y);
			}
			else
			{
				Vector2 pos = ToLua.CheckVector2(L, 2);
				o = count >= 3 ? obj.IsBlock(pos, LuaDLL.luaL_checkboolean(L, 3)) : obj.IsBlock(pos);
			}
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// The zone queries: (x, y) or (Vector2) where MapInstance has both.
	static int Zone(IntPtr L, Func<MapInstance, int, int, bool> byXY, Func<MapInstance, Vector2, bool> byPos)
	{
		try
		{
			MapInstance obj = Self(L);
			bool o;
			// A null byPos means only the (x, y) form is bound, so map:IsShadowArea(pos) takes
			// this branch and fails the three-slot check with a Lua error.
			if (byPos == null || IsXY(L))
			{
				// The exact count leaves no optional flag, unlike IsBlock.
				ToLua.CheckArgsCount(L, 3);
				o = byXY(obj, (int)LuaDLL.luaL_checknumber(L, 2), (int)LuaDLL.luaL_checknumber(L, 3));
			}
			else
			{
				ToLua.CheckArgsCount(L, 2);
				o = byPos(obj, ToLua.CheckVector2(L, 2));
			}
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsShadowArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsShadowArea(x, y), null); }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSafeArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsSafeArea(x, y), (m, p) => m.IsSafeArea(p)); }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsFlyArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsFlyArea(x, y), (m, p) => m.IsFlyArea(p)); }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsJumpArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsJumpArea(x, y), (m, p) => m.IsJumpArea(p)); }

	/// <summary>
	/// As with IsShadowArea, only the (x, y) form is bound.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSwimArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsSwimArea(x, y), null); }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsObstructionArea(IntPtr L) { return Zone(L, (m, x, y) => m.IsObstructionArea(x, y), (m, p) => m.IsObstructionArea(p)); }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSpecialArea(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The order is a Vector2 then a number, the reverse of the (x, y) queries; the number
			// is truncated to int.
			LuaDLL.lua_pushboolean(L, Self(L).IsSpecialArea(ToLua.CheckVector2(L, 2), (int)LuaDLL.luaL_checknumber(L, 3)));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetObstructionAreaBlock(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			MapInstance obj = Self(L);
			// With a flag (count 2 or more) it is passed on; with self alone the parameterless
			// overload runs.
			if (count >= 2)
			{
				obj.SetObstructionAreaBlock(LuaDLL.luaL_checkboolean(L, 2));
			}
			else
			{
				obj.SetObstructionAreaBlock();
			}
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPrintMap(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Self(L).setPrintMap(LuaDLL.luaL_checkboolean(L, 2));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isDisableFindPathOverOptimize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaDLL.lua_pushboolean(L, Self(L).isDisableFindPathOverOptimize());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDisableFindPathOverOptimize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Self(L).setDisableFindPathOverOptimize(LuaDLL.luaL_checkboolean(L, 2));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int canHitTerrain(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LuaDLL.lua_pushboolean(L, Self(L).canHitTerrain((float)LuaDLL.luaL_checknumber(L, 2), (float)LuaDLL.luaL_checknumber(L, 3)));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setOutPutPathName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			// Slots 2 to 5 are checked in order before MapInstance is called, so a wrong type in
			// any slot stops the call with nothing changed.
			AStarPoint start = (AStarPoint)ToLua.CheckObject(L, 2, typeof(AStarPoint));
			AStarPoint end = (AStarPoint)ToLua.CheckObject(L, 3, typeof(AStarPoint));
			Self(L).setOutPutPathName(start, end, (int)LuaDLL.luaL_checknumber(L, 4), ToLua.CheckString(L, 5));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
