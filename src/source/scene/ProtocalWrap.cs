/*
 * Exposes the static Protocal message API to Lua by registering a class table whose functions and
 * properties forward to Protocal. Each wrapper reads its arguments from the Lua stack by index,
 * converts Lua numbers with explicit C# casts, calls Protocal, pushes any result back, and returns
 * how many values Lua should receive. The g_ and m_reader_ properties are paired getter and setter
 * callbacks over static Protocal fields, so every Lua state that registers this class reads and
 * writes the same shared buffers, lengths and message types. Only pset_gs_id and
 * pcur_msg_to_hex_string act on an instance, which Lua passes as its first argument.
 */
using System;
using LuaInterface;

public class ProtocalWrap
{
	/// <summary>
	/// Builds the Lua class table for Protocal in one pass. Every name given to RegFunction or
	/// RegVar is the exact key Lua scripts use, so renaming a string here breaks scripts while
	/// leaving the C# compiling.
	/// </summary>
	public static void Register(LuaState L)
	{
		// BeginClass must come first. It opens the table that every later RegFunction and RegVar
		// call adds to, with System.Object as the base type.
		L.BeginClass(typeof(Protocal), typeof(System.Object), "Protocal");
		L.RegFunction("ReadFmt", ReadFmt);
		L.RegFunction("ReadFMT", ReadFMT);
		L.RegFunction("SetFileSavePath", SetFileSavePath);
		L.RegFunction("SetFileSaveFormate", SetFileSaveFormate);
		L.RegFunction("ReadChar", ReadChar);
		L.RegFunction("ReadUchar", ReadUchar);
		L.RegFunction("ReadShort", ReadShort);
		L.RegFunction("ReadUshort", ReadUshort);
		L.RegFunction("ReadInt", ReadInt);
		L.RegFunction("ReadUint", ReadUint);
		L.RegFunction("ReadLong", ReadLong);
		L.RegFunction("ReadUlong", ReadUlong);
		L.RegFunction("ReadFloat", ReadFloat);
		L.RegFunction("ReadDouble", ReadDouble);
		L.RegFunction("ReadString", ReadString);
		L.RegFunction("ReadFileHelp", ReadFileHelp);
		L.RegFunction("WriteBegin", WriteBegin);
		L.RegFunction("WriteFmt", WriteFmt);
		L.RegFunction("WriteFMT", WriteFMT);
		L.RegFunction("WriteChar", WriteChar);
		L.RegFunction("WriteUchar", WriteUchar);
		L.RegFunction("WriteShort", WriteShort);
		L.RegFunction("WriteUshort", WriteUshort);
		L.RegFunction("WriteInt", WriteInt);
		L.RegFunction("WriteUint", WriteUint);
		L.RegFunction("WriteLong", WriteLong);
		L.RegFunction("WriteUlong", WriteUlong);
		L.RegFunction("WriteFloat", WriteFloat);
		L.RegFunction("WriteDouble", WriteDouble);
		L.RegFunction("WriteString", WriteString);
		L.RegFunction("WriteFileHelp", WriteFileHelp);
		L.RegFunction("Send", Send);
		L.RegFunction("EncodeSupported", EncodeSupported);
		L.RegFunction("StartEncode", StartEncode);
		L.RegFunction("StopEncode", StopEncode);
		L.RegFunction("pset_gs_id", pset_gs_id);
		L.RegFunction("pcur_msg_to_hex_string", pcur_msg_to_hex_string);
		// Lua calls Protocal.New, but that name is bound to _CreateProtocal, the constructor
		// wrapper below.
		L.RegFunction("New", _CreateProtocal);
		L.RegFunction("GetClassType", GetClassType);
		// Each RegVar pairs a getter and a setter, so reading the field from Lua runs the get_
		// callback and assigning to it runs the set_ callback.
		L.RegVar("g_read_msg_type", get_g_read_msg_type, set_g_read_msg_type);
		L.RegVar("g_read_msg_length", get_g_read_msg_length, set_g_read_msg_length);
		L.RegVar("g_read_msg", get_g_read_msg, set_g_read_msg);
		L.RegVar("g_cur_read_length", get_g_cur_read_length, set_g_cur_read_length);
		L.RegVar("g_write_msg", get_g_write_msg, set_g_write_msg);
		L.RegVar("g_write_msg_type", get_g_write_msg_type, set_g_write_msg_type);
		L.RegVar("g_cur_write_length", get_g_cur_write_length, set_g_cur_write_length);
		L.RegVar("g_write_msg_length", get_g_write_msg_length, set_g_write_msg_length);
		L.RegVar("m_reader_SByte", get_m_reader_SByte, set_m_reader_SByte);
		L.RegVar("m_reader_byte", get_m_reader_byte, set_m_reader_byte);
		L.RegVar("m_reader_Int16", get_m_reader_Int16, set_m_reader_Int16);
		L.RegVar("m_reader_UInt16", get_m_reader_UInt16, set_m_reader_UInt16);
		L.RegVar("g_gs_id", get_g_gs_id, set_g_gs_id);
		L.RegVar("g_cur_savefile_path", get_g_cur_savefile_path, set_g_cur_savefile_path);
		L.RegVar("g_cur_savefile_format", get_g_cur_savefile_format, set_g_cur_savefile_format);
		// Closes the table opened by BeginClass. Registrations placed after this line would not be
		// added to Protocal.
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as callable from native Lua code, which ahead-of-time compiled Mono
	/// builds require for any delegate passed to the Lua runtime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateProtocal(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless constructor is exposed. Protocal.New() pushes a new object and
		// returns one result.
		if (count == 0)
		{
			Protocal obj = new Protocal();
			ToLua.PushObject(L, obj);
			return 1;
		}
		else
		{
			// Any argument makes the call log an error and return zero results, so the Lua caller
			// receives nil and no exception is raised.
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type itself, not an instance, so Lua code can compare or inspect the
		// type.
		ToLua.Push(L, typeof(Protocal));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_read_msg_type(IntPtr L)
	{
		// Static-field getters ignore any object on the stack, push the current value and return
		// one result. They take no snapshot, so a later write from C# or Lua shows up on the next
		// read.
		LuaScriptMgr.Push(L, Protocal.g_read_msg_type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_read_msg_length(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_read_msg_length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_read_msg(IntPtr L)
	{
		// The byte buffer is cast to Array so ToLua.Push takes its array overload and hands Lua
		// the array as one object.
		ToLua.Push(L, (Array)Protocal.g_read_msg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_cur_read_length(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_cur_read_length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_write_msg(IntPtr L)
	{
		ToLua.Push(L, (Array)Protocal.g_write_msg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_write_msg_type(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_write_msg_type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_cur_write_length(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_cur_write_length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_write_msg_length(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_write_msg_length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_reader_SByte(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.m_reader_SByte);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_reader_byte(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.m_reader_byte);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_reader_Int16(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.m_reader_Int16);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_reader_UInt16(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.m_reader_UInt16);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_gs_id(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_gs_id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_cur_savefile_path(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_cur_savefile_path);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_g_cur_savefile_format(IntPtr L)
	{
		LuaScriptMgr.Push(L, Protocal.g_cur_savefile_format);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_read_msg_type(IntPtr L)
	{
		// In a property setter, index 1 holds the table or object being assigned to and index 2
		// holds the new value. The cast truncates the Lua number toward zero, so 7.9 is stored as
		// 7 and -1.5 as -1.
		Protocal.g_read_msg_type = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_read_msg_length(IntPtr L)
	{
		Protocal.g_read_msg_length = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_read_msg(IntPtr L)
	{
		// Replaces the shared read buffer with the array Lua passes. The message lengths are
		// separate fields and are not updated here.
		Protocal.g_read_msg = LuaScriptMgr.GetNetObject<System.Byte[]>(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_cur_read_length(IntPtr L)
	{
		Protocal.g_cur_read_length = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_write_msg(IntPtr L)
	{
		Protocal.g_write_msg = LuaScriptMgr.GetNetObject<System.Byte[]>(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_write_msg_type(IntPtr L)
	{
		// The write message type is stored unsigned, unlike the read message type, which is an
		// Int32.
		Protocal.g_write_msg_type = (System.UInt32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_cur_write_length(IntPtr L)
	{
		Protocal.g_cur_write_length = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_write_msg_length(IntPtr L)
	{
		Protocal.g_write_msg_length = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_reader_SByte(IntPtr L)
	{
		// Lua numbers are doubles, so the value is truncated into an 8-bit signed field. Only
		// whole values from -128 to 127 survive unchanged.
		Protocal.m_reader_SByte = (System.SByte)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_reader_byte(IntPtr L)
	{
		Protocal.m_reader_byte = (System.Byte)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_reader_Int16(IntPtr L)
	{
		Protocal.m_reader_Int16 = (System.Int16)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_reader_UInt16(IntPtr L)
	{
		Protocal.m_reader_UInt16 = (System.UInt16)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_gs_id(IntPtr L)
	{
		Protocal.g_gs_id = (System.Int32)LuaScriptMgr.GetNumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_cur_savefile_path(IntPtr L)
	{
		// Path and format strings are stored exactly as Lua supplies them. Nothing here checks
		// them.
		Protocal.g_cur_savefile_path = LuaScriptMgr.GetString(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_g_cur_savefile_format(IntPtr L)
	{
		Protocal.g_cur_savefile_format = LuaScriptMgr.GetString(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFmt(IntPtr L)
	{
		// Requires exactly one argument, the format string. It returns two values to Lua: the
		// decoded objects as an array and that array's length.
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Object[] o = Protocal.ReadFmt(arg0);
		ToLua.Push(L, (Array)o);
		// The length is pushed as a second result so Lua can loop over the array without computing
		// its size. For a result of three objects, Lua receives the array and the number 3.
		System.Int32 o1 = o.Length;
		LuaScriptMgr.Push(L,o1);
		return 2;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFMT(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The Lua state is passed through and Protocal.ReadFMT's return value becomes the number
		// of results. That method therefore decides how many values Lua receives.
		int o = Protocal.ReadFMT(arg0,L);
		return o;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadChar(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// With no arguments, the next signed byte is read and pushed as a normal return value.
		if (count == 0)
		{
			System.SByte o = Protocal.ReadChar();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			// With one argument, the Lua state itself is handed to the overload. The wrapper
			// pushes nothing and still returns 1, so Lua receives whatever value is on top of the
			// stack when the call ends.
			IntPtr arg0 = L;
			Protocal.ReadChar(arg0);
			return 1;
		}
		else
		{
			// Two or more arguments are rejected with a log entry and zero results. The same shape
			// repeats for every fixed-size Read wrapper below.
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadChar");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUchar(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Byte o = Protocal.ReadUchar();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadUchar(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadUchar");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShort(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Int16 o = Protocal.ReadShort();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadShort(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadShort");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUshort(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.UInt16 o = Protocal.ReadUshort();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			// Same two-way dispatch as ReadChar. Only the element width and signedness differ,
			// here an unsigned 16-bit value.
			IntPtr arg0 = L;
			Protocal.ReadUshort(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadUshort");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInt(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Int32 o = Protocal.ReadInt();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadInt(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadInt");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUint(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.UInt32 o = Protocal.ReadUint();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadUint(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadUint");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadLong(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Int64 o = Protocal.ReadLong();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadLong(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadLong");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUlong(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			// The 64-bit value is pushed through LuaScriptMgr.Push. The overload selected for
			// UInt64 decides how Lua represents values too large for a double.
			System.UInt64 o = Protocal.ReadUlong();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadUlong(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadUlong");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloat(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Single o = Protocal.ReadFloat();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadFloat(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadFloat");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadDouble(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			System.Double o = Protocal.ReadDouble();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 1)
		{
			IntPtr arg0 = L;
			Protocal.ReadDouble(arg0);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadDouble");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadString(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			// With one argument, that argument is the string length. The length is truncated to an
			// int before the read.
			System.Int32 arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
			System.String o = Protocal.ReadString(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			// With two arguments, the length moves to index 2 and the Lua state is passed as well.
			// As in the fixed-size readers, the pushed result comes from the callee.
			IntPtr arg0 = L;
			System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			Protocal.ReadString(arg0, arg1);
			return 1;
		}
		else
		{
			Debugger.LuaLog(1, "invalid arguments to method: Protocal.ReadString");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFileSavePath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Stores the save path through Protocal instead of assigning g_cur_savefile_path directly,
		// so any extra logic in that method runs.
		Protocal.SetFileSavePath(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFileSaveFormate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		Protocal.SetFileSaveFormate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFileHelp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and returns one string.
		System.String o = Protocal.ReadFileHelp();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteBegin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Starts a new outgoing message of the given type. The number is truncated to unsigned
		// before the call, and Protocal's int return value goes back to Lua.
		System.UInt32 arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		System.Int32 o = Protocal.WriteBegin(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFmt(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Gathers every argument after the format string into an object array. For WriteFmt("ii",
		// 5, 6), count is 3 and the array holds 5 and 6, taken from index 2 on. No count check is
		// made, so any number of values can follow the format.
		System.Object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
		System.Int32 o = Protocal.WriteFmt(arg0,objs1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFMT(IntPtr L)
	{
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Unlike WriteFmt, the values are not collected here. Protocal.WriteFMT receives the Lua
		// state and reads the remaining stack slots itself, and only its int result is pushed.
		int o = Protocal.WriteFMT(arg0,L);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteChar(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Each typed writer takes exactly one number, truncates it to the field's type, and pushes
		// Protocal's int return value. For example, 3.7 is written as 3.
		int o = Protocal.WriteChar((System.SByte)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUchar(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteUchar((System.Byte)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteShort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteShort((System.Int16)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUshort(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteUshort((System.UInt16)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteInt((System.Int32)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUint(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteUint((System.UInt32)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteLong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteLong((System.Int64)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUlong(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The value passes through a double on its way from Lua, so unsigned 64-bit values beyond
		// 2^53 lose precision before this cast.
		int o = Protocal.WriteUlong((System.UInt64)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFloat(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteFloat((System.Single)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteDouble(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int o = Protocal.WriteDouble((System.Double)LuaScriptMgr.GetNumber(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The length at index 2 is read before the string at index 1, so a length argument that
		// cannot be read fails before the string is fetched.
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int o = Protocal.WriteString(LuaScriptMgr.GetLuaString(L, 1),arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFileHelp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Requires exactly one string argument and returns Protocal's int result.
		int o = Protocal.WriteFileHelp(LuaScriptMgr.GetLuaString(L, 1));
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.UInt32 arg0 = (uint)LuaScriptMgr.GetNumber(L, 1);
		// Passes the message type as an unsigned value, truncated from the Lua number, and returns
		// Protocal's int result.
		int o = Protocal.Send(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EncodeSupported(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Returns an int, not a boolean, so Lua scripts must compare the value numerically rather
		// than test it for truth.
		int o = Protocal.EncodeSupported();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartEncode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Start and stop return no values. They only change state inside Protocal.
		Protocal.StartEncode();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopEncode(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		Protocal.StopEncode();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pset_gs_id(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Instance method: the Protocal object is expected at index 1, as when Lua calls
		// obj:pset_gs_id(n), and the argument is at index 2.
		Protocal obj = LuaScriptMgr.GetNetObject<Protocal>(L, 1);
		// The Lua number is truncated to a long and wrapped as an IntPtr. Fractional parts are
		// dropped, and the value is not checked before the call.
		IntPtr arg0 = new IntPtr((long)LuaScriptMgr.GetNumber(L, 2));
		int o = obj.pset_gs_id(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int pcur_msg_to_hex_string(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Protocal obj = LuaScriptMgr.GetNetObject<Protocal>(L, 1);
		IntPtr arg0 = new IntPtr((long)LuaScriptMgr.GetNumber(L, 2));
		// Same self-and-number calling shape as pset_gs_id. The int result is pushed as the single
		// return value.
		int o = obj.pcur_msg_to_hex_string(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
