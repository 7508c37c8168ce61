/*
 * Wraps a Lua script's raw bytes in a ScriptableObject; CreateLuaBytesHolder builds one and sets
 * both fields.
 */
using LuaInterface;
using UnityEngine;

public  class LuaScriptHolder:ScriptableObject{
	
	public byte[] bytes = null;
	public bool isBytes = false;
	//静态创建holder
	public static LuaScriptHolder CreateLuaBytesHolder(byte[] bytes,bool isBytes){
		LuaScriptHolder lsh = ScriptableObject.CreateInstance<LuaScriptHolder>();
		lsh.bytes = bytes;
		lsh.isBytes = isBytes;
		return lsh;
	}
}
