/*
 * Exposes NoticePush to Lua with object as its base type. Lua can construct one with New() and
 * then schedule, cancel or prepare notifications through its instance methods. Each method
 * callback reads the NoticePush from stack index 1, converts the remaining stack values to C#
 * values and calls the method of the same name. C# exceptions come back as Lua errors. Only New
 * and GetClassType push a value back to Lua.
 */
using System;
using LuaInterface;

public class NoticePushWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(NoticePush), typeof(object), "NoticePush");
		L.RegFunction("scheduleNotification", new LuaCSFunction(NoticePushWrap.scheduleNotification));
		L.RegFunction("unscheduleNotification", new LuaCSFunction(NoticePushWrap.unscheduleNotification));
		L.RegFunction("unscheduleAllNotifications", new LuaCSFunction(NoticePushWrap.unscheduleAllNotifications));
		L.RegFunction("readyForNotificationService", new LuaCSFunction(NoticePushWrap.readyForNotificationService));
		L.RegFunction("New", new LuaCSFunction(NoticePushWrap._CreateNoticePush));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(NoticePushWrap.GetClassType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateNoticePush(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only a call with no arguments constructs an instance; anything else raises a Lua
			// error.
			if (num == 0)
			{
				NoticePush o = new NoticePush();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: NoticePush.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, NoticePushWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int scheduleNotification(IntPtr L)
	{
		int result;
		try
		{
			// The call form is chosen by stack size, which includes the instance.
			// notice:scheduleNotification(30, 7, "t", "d") leaves 5 values and passes
			// repeatDailyTimes as 0, while a sixth value is passed through as repeatDailyTimes.
			int num = LuaDLL.lua_gettop(L);
			if (num == 5)
			{
				NoticePush noticePush = (NoticePush)ToLua.CheckObject<NoticePush>(L, 1);
				// The delay and id are truncated to int; for example, 30.5 becomes 30.
				int delayTime_in_min = (int)LuaDLL.luaL_checknumber(L, 2);
				int id = (int)LuaDLL.luaL_checknumber(L, 3);
				string title = ToLua.CheckString(L, 4);
				string des = ToLua.CheckString(L, 5);
				noticePush.scheduleNotification(delayTime_in_min, id, title, des, 0);
				result = 0;
			}
			else if (num == 6)
			{
				NoticePush noticePush2 = (NoticePush)ToLua.CheckObject<NoticePush>(L, 1);
				int delayTime_in_min2 = (int)LuaDLL.luaL_checknumber(L, 2);
				int id2 = (int)LuaDLL.luaL_checknumber(L, 3);
				string title2 = ToLua.CheckString(L, 4);
				string des2 = ToLua.CheckString(L, 5);
				int repeatDailyTimes = (int)LuaDLL.luaL_checknumber(L, 6);
				noticePush2.scheduleNotification(delayTime_in_min2, id2, title2, des2, repeatDailyTimes);
				result = 0;
			}
			else
			{
				// Any other count, such as 4 or 7, raises a Lua error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: NoticePush.scheduleNotification");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int unscheduleNotification(IntPtr L)
	{
		int result;
		try
		{
			// Expects two values: the instance and the notification id.
			ToLua.CheckArgsCount(L, 2);
			NoticePush noticePush = (NoticePush)ToLua.CheckObject<NoticePush>(L, 1);
			int id = (int)LuaDLL.luaL_checknumber(L, 2);
			noticePush.unscheduleNotification(id);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int unscheduleAllNotifications(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NoticePush noticePush = (NoticePush)ToLua.CheckObject<NoticePush>(L, 1);
			noticePush.unscheduleAllNotifications();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int readyForNotificationService(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the instance. Calling notice.readyForNotificationService() with a dot and
			// no instance leaves 0 values and fails the count check.
			ToLua.CheckArgsCount(L, 1);
			NoticePush noticePush = (NoticePush)ToLua.CheckObject<NoticePush>(L, 1);
			noticePush.readyForNotificationService();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Cached Type that GetClassType pushes on every call.
	/// </summary>
	private static Type classType = typeof(NoticePush);
}
