/*
 * Binds NetManager to Lua through tolua. Register builds a Lua class table whose base type is
 * Singleton<NetManager> and maps each Lua-visible name to a static callback in this class. Most
 * method callbacks follow one pattern: they check the argument count on the Lua stack and take the
 * NetManager from index 1. They then convert the remaining stack slots to C# types, call the
 * matching method, push any result and return how many values were pushed. Exceptions thrown on
 * the C# side are caught and turned into Lua errors. Two fields, login_async_handle and net_id,
 * are exposed as Lua properties through getter and setter pairs.
 */
using System;
using LuaInterface;

public class NetManagerWrap
{
	/// <summary>
	/// Passing Singleton&lt;NetManager&gt; as the base lets Lua resolve members that are not
	/// registered here on the base class table. All registrations between BeginClass and EndClass
	/// land on the one NetManager table, so EndClass must come last.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(NetManager), typeof(Singleton<NetManager>), "NetManager");
		L.RegFunction("OnDestroy", new LuaCSFunction(NetManagerWrap.OnDestroy));
		L.RegFunction("GetInstance", new LuaCSFunction(NetManagerWrap.GetInstance));
		L.RegFunction("DestroyInstance", new LuaCSFunction(NetManagerWrap.DestroyInstance));
		L.RegFunction("OnInit", new LuaCSFunction(NetManagerWrap.OnInit));
		L.RegFunction("Start", new LuaCSFunction(NetManagerWrap.Start));
		L.RegFunction("Update", new LuaCSFunction(NetManagerWrap.Update));
		L.RegFunction("Stop", new LuaCSFunction(NetManagerWrap.Stop));
		L.RegFunction("Listen", new LuaCSFunction(NetManagerWrap.Listen));
		L.RegFunction("Connect", new LuaCSFunction(NetManagerWrap.Connect));
		L.RegFunction("ConnectAsyn", new LuaCSFunction(NetManagerWrap.ConnectAsyn));
		L.RegFunction("ConnectAsynByDotted", new LuaCSFunction(NetManagerWrap.ConnectAsynByDotted));
		L.RegFunction("ConnectAsynByWithDns", new LuaCSFunction(NetManagerWrap.ConnectAsynByWithDns));
		L.RegFunction("Send", new LuaCSFunction(NetManagerWrap.Send));
		L.RegFunction("Disconnect", new LuaCSFunction(NetManagerWrap.Disconnect));
		L.RegFunction("GetPeerName", new LuaCSFunction(NetManagerWrap.GetPeerName));
		L.RegFunction("SetFrameDealCount", new LuaCSFunction(NetManagerWrap.SetFrameDealCount));
		L.RegFunction("SetPaused", new LuaCSFunction(NetManagerWrap.SetPaused));
		// New is the constructor name Lua sees, and __tostring lets Lua's tostring() print the
		// wrapped C# object.
		L.RegFunction("New", new LuaCSFunction(NetManagerWrap._CreateNetManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading mgr.login_async_handle in Lua calls the
		// get_ callback and assigning to it calls the set_ callback.
		L.RegVar("login_async_handle", new LuaCSFunction(NetManagerWrap.get_login_async_handle), new LuaCSFunction(NetManagerWrap.set_login_async_handle));
		L.RegVar("net_id", new LuaCSFunction(NetManagerWrap.get_net_id), new LuaCSFunction(NetManagerWrap.set_net_id));
		L.RegFunction("GetClassType", new LuaCSFunction(NetManagerWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time compiled builds need. The int returned is the number of values the callback
	/// leaves for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateNetManager(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only a call with no arguments constructs an instance; NetManager.New(x) reaches
			// luaL_throw and raises a Lua error.
			if (num == 0)
			{
				NetManager o = new NetManager();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: NetManager.New");
			}
		}
		catch (Exception e)
		{
			// Catching here stops a C# exception from unwinding through native Lua frames;
			// toluaL_exception reports it as a Lua error instead.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type so Lua can hand the NetManager type to C# APIs that take a
		// Type. This callback reads no arguments and has no try block.
		ToLua.Push(L, NetManagerWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		int result;
		try
		{
			// The count includes the instance: mgr:OnDestroy() puts mgr at index 1, so exactly 1
			// value is expected.
			ToLua.CheckArgsCount(L, 1);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			netManager.OnDestroy();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		int result;
		try
		{
			// GetInstance and DestroyInstance are static, so Lua calls them with a dot and no
			// arguments; NetManager.GetInstance(x) fails this count check.
			ToLua.CheckArgsCount(L, 0);
			NetManager instance = NetManager.GetInstance();
			// PushObject wraps the instance as tolua userdata, and result 1 tells Lua that one
			// value was returned.
			ToLua.PushObject(L, instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyInstance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			NetManager.DestroyInstance();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			netManager.OnInit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			netManager.Start();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			netManager.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Stop(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			netManager.Stop();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Listen(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// Lua numbers arrive as doubles, so the casts truncate any fraction; for example,
			// 8080.7 becomes port 8080.
			ushort port = (ushort)LuaDLL.luaL_checknumber(L, 2);
			int queue_size = (int)LuaDLL.luaL_checknumber(L, 3);
			string address = ToLua.CheckString(L, 4);
			// Listen's int result goes back to Lua as an integer.
			int d = netManager.Listen(port, queue_size, address);
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Connect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// ip travels as a Lua number and is truncated to uint. Every uint up to 4294967295
			// fits a double exactly.
			uint ip = (uint)LuaDLL.luaL_checknumber(L, 2);
			ushort port = (ushort)LuaDLL.luaL_checknumber(L, 3);
			// data is read with the uint64 checker rather than as a double. A double holds
			// integers exactly only up to 2^53, so larger 64-bit values would be rounded.
			ulong data = LuaDLL.tolua_checkuint64(L, 4);
			int d = netManager.Connect(ip, port, data);
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ConnectAsyn(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// Unlike Connect, which takes a numeric uint, ConnectAsyn and the two variants below
			// take the address or host as a string. All of them return an int that is pushed back
			// to Lua.
			string ip = ToLua.CheckString(L, 2);
			ushort port = (ushort)LuaDLL.luaL_checknumber(L, 3);
			ulong data = LuaDLL.tolua_checkuint64(L, 4);
			int d = netManager.ConnectAsyn(ip, port, data);
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ConnectAsynByDotted(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			string ip_dotted = ToLua.CheckString(L, 2);
			ushort port = (ushort)LuaDLL.luaL_checknumber(L, 3);
			ulong data = LuaDLL.tolua_checkuint64(L, 4);
			int d = netManager.ConnectAsynByDotted(ip_dotted, port, data);
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ConnectAsynByWithDns(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			string host = ToLua.CheckString(L, 2);
			ushort port = (ushort)LuaDLL.luaL_checknumber(L, 3);
			ulong data = LuaDLL.tolua_checkuint64(L, 4);
			int d = netManager.ConnectAsynByWithDns(host, port, data);
			LuaDLL.lua_pushinteger(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Send(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			uint ip = (uint)LuaDLL.luaL_checknumber(L, 2);
			// CheckByteBuffer converts the Lua value at index 3 into a byte array; len is passed
			// on unchanged as a separate argument.
			byte[] buffer = ToLua.CheckByteBuffer(L, 3);
			int len = (int)LuaDLL.luaL_checknumber(L, 4);
			// Send's bool result becomes a Lua boolean.
			bool b = netManager.Send(ip, buffer, len);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Disconnect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// Takes the same numeric uint ip value as Connect and Send, truncated from the Lua
			// number.
			uint ip = (uint)LuaDLL.luaL_checknumber(L, 2);
			netManager.Disconnect(ip);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPeerName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			uint ip = (uint)LuaDLL.luaL_checknumber(L, 2);
			string peerName = netManager.GetPeerName(ip);
			// lua_pushstring hands the C# string to Lua as a Lua string.
			LuaDLL.lua_pushstring(L, peerName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFrameDealCount(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// A fractional count is truncated; for example, 2.9 becomes 2.
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			netManager.SetFrameDealCount(num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetPaused(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			NetManager netManager = (NetManager)ToLua.CheckObject<NetManager>(L, 1);
			// paused is read as a number, so Lua must pass a value such as 0 or 1. A boolean fails
			// luaL_checknumber and raises a Lua error.
			int paused = (int)LuaDLL.luaL_checknumber(L, 2);
			netManager.SetPaused(paused);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_login_async_handle(IntPtr L)
	{
		// Property getters skip the count check because a property read passes only the object at
		// index 1. obj is declared before try so the catch can hand it, together with a message
		// naming the field, to toluaL_exception.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			NetManager netManager = (NetManager)obj;
			int login_async_handle = netManager.login_async_handle;
			LuaDLL.lua_pushinteger(L, login_async_handle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index login_async_handle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_net_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			NetManager netManager = (NetManager)obj;
			uint net_id = netManager.net_id;
			// The uint is pushed with lua_pushnumber, a double, which holds every uint value
			// exactly.
			LuaDLL.lua_pushnumber(L, net_id);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index net_id on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_login_async_handle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			NetManager netManager = (NetManager)obj;
			// A setter receives the object at index 1 and the assigned value at index 2; a
			// non-number value makes luaL_checknumber raise a Lua error before the field changes.
			int login_async_handle = (int)LuaDLL.luaL_checknumber(L, 2);
			netManager.login_async_handle = login_async_handle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index login_async_handle on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_net_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			NetManager netManager = (NetManager)obj;
			uint net_id = (uint)LuaDLL.luaL_checknumber(L, 2);
			netManager.net_id = net_id;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index net_id on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Cached once, so every GetClassType call pushes the same Type object.
	/// </summary>
	private static Type classType = typeof(NetManager);
}
