/*
 * Serializes and parses the client's binary network messages through shared static buffers, driven
 * by short format strings in which each letter picks a field type, "s" plus digits a fixed-width
 * string, and "F" a length-prefixed file. Each read or write path comes in a C# form, which takes
 * or returns object arrays, and a Lua form, which pops values from or pushes them onto the Lua
 * stack via LuaScriptMgr. Reads start at the shared cursor g_read_msg_length in g_read_msg and
 * advance it. To send, WriteBegin starts the message with a 4-byte type header in g_write_msg,
 * WriteFmt or WriteFMT append fields at g_cur_write_length, and Send checks field alignment,
 * optionally XXTEA-encrypts, hands the bytes to NetManager and zeroes the used part of the buffer.
 */
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;
using LuaInterface;

/// <summary>
/// 客户端发送与接收协议类
/// 数据内容 + 数据头 
/// </summary>
public class Protocal {
    /// <summary>
    /// Holds a single unsigned message type; nothing in this class reads or writes it.
    /// </summary>
    public struct MessageHeader {
        public uint msg_type { get; set; }
    }

    public enum MessageConstants
    {
        MT_INVALID = 0,
    }

    /// <summary>
    /// Zero-based index of the field that WriteFMT is currently writing; the Lua-side Write methods
    /// read stack slot m_write_index + 2, so it must be set before each of them runs.
    /// </summary>
    static int m_write_index;

    //写格式串个数
    private static int CharaterCount(string str) {
        // Only letters are counted, so the length digits after 's' add nothing: "is16I" gives 3,
        // one slot per field.
        int j = 0;
        for (int i = 0; i < str.Length; i++) {
            if (char.IsLetter(str[i])) {
                j++;
            }
        }
        return j;
    }
    //解包
    public static object[] ReadFmt(string fmt) 
    {
        int i = 0;
        int j = 0;

        // The array is sized by letter count, so an unknown letter ends the loop early and leaves
        // the later slots null.
        object[] objs = new object[CharaterCount(fmt)];
        for (i = 0; i < fmt.Length; i++) 
        {
            char fmt_char = fmt[i];

            switch (fmt_char) {
                case 'i': objs[j] = ReadInt();break;
                case 'I': objs[j] = ReadUint();break;
                case 'h': objs[j] = ReadShort();break;
                case 'H': objs[j] = ReadUshort();break;
                case 'c': objs[j] = ReadChar();break;
                case 'C': objs[j] = ReadUchar();break;
                case 'l': objs[j] = ReadLong();break;
                case 'L': objs[j] = ReadUlong();break;
                case 'f': objs[j] = ReadFloat();break;
                case 'd': objs[j] = ReadDouble();break;
                case 's': 
                    // The character after 's' must be a digit; otherwise the method logs and
                    // returns null instead of a partial array.
                    if (!char.IsDigit(fmt[++i])) 
                    {
                        QLog.Log("ERROR: pwrite_fmt param s has error format");
                        return null;
                    }
                    int num = 0;
                    // Digits are accumulated in decimal: "s32" gives num = 3 * 10 + 2 = 32 bytes,
                    // and i ends on the first non-digit.
                    for (; i < fmt.Length && char.IsDigit(fmt[i]); i++) {
                        num = num * 10 + fmt[i] - '0';
                    }
                    objs[j] = ReadString(num);
                    // Steps back one because the for loop's own i++ would otherwise skip the
                    // character right after the digits; in "is16I" i stops at 4, drops to 3, and
                    // the loop reads 'I' at 4.
                    i--;
                    break;
                case 'F': objs[j] = ReadFileHelp();break;
                default:
                    // Any character outside the table stops parsing and returns what has been read
                    // so far.
                    return objs;
            }
            
            j++;
        }        
        return objs;
    }

    /// <summary>
    /// Same format grammar as ReadFmt, but each field is pushed onto the Lua stack. It returns the
    /// number of fields pushed, or, when it stops early on a bad 's' or an unknown character, the
    /// index in fmt where it stopped.
    /// </summary>
    public static int ReadFMT(string fmt, IntPtr L) {
        int i = 0;
        int j = 0;

        for (i = 0; i < fmt.Length; i++) 
        {
            char fmt_char = fmt[i];

            switch (fmt_char) {
                case 'i': ReadInt(L);break;
                case 'I': ReadUint(L);break;
                case 'h': ReadShort(L);break;
                case 'H': ReadUshort(L);break;
                case 'c': ReadChar(L);break;
                case 'C': ReadUchar(L);break;
                case 'l': ReadLong(L);break;
                case 'L': ReadUlong(L);break;
                case 'f': ReadFloat(L);break;
                case 'd': ReadDouble(L);break;
                case 's': 
                    if (!char.IsDigit(fmt[++i])) 
                    {
                        QLog.Log("ERROR: pwrite_fmt param s has error format");
                        return i; 
                    }
                    int num = 0;
                    for (; i < fmt.Length && char.IsDigit(fmt[i]); i++) {
                        num = num * 10 + fmt[i] - '0';
                    }
                    ReadString( L, num );
                    i--;
                    break;
                case 'F': ReadFileHelp(L);break;
                default:
                    return i;
            }
            
            j++;
        }        
        return j;
    }

    //设置保存的多媒体文件路径
    public static void SetFileSavePath(string file_path) {
        // The combined path is also stored in g_cur_savefile_path, which both ReadFileHelp
        // overloads use as the folder for received files; the directory is created if it is
        // missing.
        DirectoryInfo directoryInfo = new DirectoryInfo( g_cur_savefile_path = Path.Combine( Application.persistentDataPath, file_path));
        if (!directoryInfo.Exists) {
            directoryInfo.Create();
        }
    }

    public static void SetFileSaveFormate(string cur_formate) {
        // Becomes the extension of every file name ReadFileHelp builds, "tmp" until set.
        g_cur_savefile_format = cur_formate;
    }

    public int pset_gs_id(IntPtr L) {
        return 0;
    }

    public int pcur_msg_to_hex_string(IntPtr L) {
        return 1;
    }

    #region 从协议中读取字段
    //读取网络消息流中的字节
    public static int g_read_msg_type = 0;
    /// <summary>
    /// Despite its name, this is the read cursor: every Read method starts at this offset in
    /// g_read_msg and adds the bytes it consumed. Nothing in this class sets it back to zero.
    /// </summary>
    public static int g_read_msg_length = 0;
    /// <summary>
    /// Fixed 1 MiB buffers; no method here checks a read or write offset against this size before
    /// copying.
    /// </summary>
    public static byte[] g_read_msg = new byte[1048576];
    public static int g_cur_read_length = 0;
    //写入网络消息流中的字节
    public static byte[] g_write_msg = new byte[1048576];

    /// <summary>
    /// Chooses in Send between plain and XXTEA-encrypted sending; toggled by StartEncode and
    /// StopEncode.
    /// </summary>
    private static bool g_encode_flag = false;
    /// <summary>
    /// Receives the encrypted bytes from native memory before they are passed to NetManager;
    /// cleared after each encrypted send.
    /// </summary>
    public static byte[] g_encode_msg = new byte[1048576];

    public static uint g_write_msg_type = 0;
    /// <summary>
    /// Write cursor and final message length for g_write_msg; WriteBegin sets it to 4 after the
    /// type header, each Write adds its field size, and Send passes it as the byte count.
    /// </summary>
    public static int g_cur_write_length = 0;
    public static int g_write_msg_length = 0;

    //临时读取数据
    public static SByte m_reader_SByte = 0;
    /// <summary>
    /// These fields hold the last value read by the matching Lua-side Read method before it is
    /// pushed.
    /// </summary>
    public static Byte m_reader_byte = 0;
    public static Int16 m_reader_Int16 = 0;
    public static UInt16 m_reader_UInt16 = 0;
    public static Int32 m_reader_Int32 = 0;
    public static UInt32 m_reader_Uint32 = 0;
    public static Int64 m_reader_Int64 = 0;
    public static UInt64 m_reader_Uint64 = 0;
    public static float m_reader_float = 0.0f;
    public static double m_reader_double = 0.0;
    public static string m_reader_string = string.Empty;
    /// <summary>
    /// Scratch buffers handed out by GetByteArray so that short strings need no new allocation;
    /// their contents are overwritten by the next string read.
    /// </summary>
    public static byte[] m_reader_byte16 = new byte[16];
    public static byte[] m_reader_byte32 = new byte[32];
    public static byte[] m_reader_byte64 = new byte[64];
    public static byte[] m_reader_byte128 = new byte[128];
    public static byte[] m_reader_byte256 = new byte[256];
    public static byte[] m_reader_byte512 = new byte[512];
    public static byte[] m_reader_byte1024 = new byte[1024];
    /// <summary>
    /// Loop counters for ReadString(IntPtr, int): len1 counts the bytes copied, len2 walks the read
    /// buffer.
    /// </summary>
    public static int m_read_string_len1 = 0;
    public static int m_read_string_len2 = 0;

    public static int g_gs_id = 0;

    public static string g_cur_savefile_path = "";
    public static string g_cur_savefile_format = "tmp";
    /// <summary>
    /// Increments on every received file, so two files saved within the same Time.time tick still
    /// get different names.
    /// </summary>
    private static int m_save_file_index = 0;


    public static SByte ReadChar() {
        byte[] buf = new byte[1];
        // Copies one byte at the cursor and reinterprets it as signed, so 0xFF reads as -1.
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 1);
        ++g_read_msg_length;
        return (SByte)buf[0];
    }
    public static Byte ReadUchar() {
        byte[] buf = new byte[1];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 1);
        ++g_read_msg_length;
        return (Byte)buf[0];
    }

    public static Int16 ReadShort() {
        byte[] buf = new byte[2];
        // BitConverter reads in the platform's byte order, so the sender must use the same order;
        // on a little-endian device bytes 0x34 0x12 give 0x1234.
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 2);
        g_read_msg_length += 2;
        return System.BitConverter.ToInt16(buf, 0);
    }
    public static UInt16 ReadUshort() {
        byte[] buf = new byte[2];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 2);
        g_read_msg_length += 2;
        return System.BitConverter.ToUInt16(buf, 0);
    }

    public static Int32 ReadInt() {
        byte[] buf = new byte[4];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 4);
        g_read_msg_length += 4;
        return System.BitConverter.ToInt32(buf, 0);
    }
    public static UInt32 ReadUint() {
        byte[] buf = new byte[4];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 4);
        g_read_msg_length += 4;
        return System.BitConverter.ToUInt32(buf, 0);
    }

    public static Int64 ReadLong() {
        byte[] buf = new byte[8];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 8);
        g_read_msg_length += 8;
        return System.BitConverter.ToInt64(buf, 0);
    }
    public static UInt64 ReadUlong() {
        byte[] buf = new byte[8];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 8);
        g_read_msg_length += 8;
        return System.BitConverter.ToUInt64(buf, 0);
    }

    public static System.Single ReadFloat() {
        byte[] buf = new byte[4];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 4);
        g_read_msg_length += 4;
        return System.BitConverter.ToSingle(buf, 0);
    }
    public static double ReadDouble() {
        byte[] buf = new byte[8];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, 8);
        g_read_msg_length += 8;
        return System.BitConverter.ToDouble(buf, 0);
    }

    /// <summary>
    /// Returns the smallest shared buffer whose size is at least len, for example the 32-byte one
    /// for len 20; above 1024 it allocates a new array each time.
    /// </summary>
    private static byte[] GetByteArray(int len)
    {
        if(len <= 16)
        { return m_reader_byte16; }
        else if(len <= 32)
        { return m_reader_byte32; }
        else if(len <= 64)
        { return m_reader_byte64; }
        else if(len <= 128)
        { return m_reader_byte128; }
        else if(len <= 256)
        { return m_reader_byte256; }
        else if(len <= 512)
        { return m_reader_byte512; }
        else if(len <= 1024)
        { return m_reader_byte1024; }
        else{ return new byte[len]; }
    }
    public static string ReadString(int len)
    {
        byte[] buf = GetByteArray(len);
        // Takes exactly len bytes, however many of them are text.
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, len);
        g_read_msg_length += len ;
        // Decodes all len bytes, so any zero padding after the text stays in the returned string
        // as NUL characters, unlike the Lua overload, which stops at the first zero byte.
        return System.Text.Encoding.UTF8.GetString( buf, 0, len );
    }

    public static string ReadFileHelp() 
    {
        CommonConst.StringBuffer.Length = 0;
        // The name joins Time.time in microseconds, the next save index and the current extension:
        // at Time.time 12.5, index 3 and format "tmp" it is "file_12500000_3.tmp".
        CommonConst.StringBuffer.AppendFormat("file_{0}_{1}.{2}", ((long)(Time.time * 1000000.0f)).ToString(), (++m_save_file_index).ToString(), g_cur_savefile_format);
        string file_name = CommonConst.StringBuffer.ToString();
        string path = Path.Combine(g_cur_savefile_path, file_name);
        byte[] byte_len = new byte[4];
        // A file field is a 4-byte length followed by that many content bytes; both are consumed
        // from the cursor.
        System.Array.Copy(g_read_msg, g_read_msg_length, byte_len, 0, 4);
        g_read_msg_length += 4;
        int file_len = System.BitConverter.ToInt32(byte_len, 0);
        byte[] buf = new byte[file_len];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, file_len);
        g_read_msg_length += file_len;
        // Only the bare file name is returned; the full path is g_cur_savefile_path joined with
        // it.
        FileHelperEx.WriteFile( buf, path );
        return file_name;
    }

    public static int ReadChar(IntPtr L) {
        // The Lua-side readers decode straight from g_read_msg at the cursor without a temporary
        // copy, push one value and return 1, the count of pushed values.
        m_reader_SByte = (SByte)g_read_msg[g_read_msg_length];
        ++g_read_msg_length;
        LuaScriptMgr.Push(L, m_reader_SByte);
        return 1;
    }
    public static int ReadUchar(IntPtr L) {
        m_reader_byte = g_read_msg[g_read_msg_length];
        ++g_read_msg_length;
        LuaScriptMgr.Push(L, m_reader_byte);
        return 1;
    }

    public static int ReadShort(IntPtr L) {
        m_reader_Int16 = System.BitConverter.ToInt16(g_read_msg, g_read_msg_length);
        g_read_msg_length += 2;
        LuaScriptMgr.Push(L, m_reader_Int16);
        return 1;
    }
    public static int ReadUshort(IntPtr L) {
        m_reader_UInt16 = System.BitConverter.ToUInt16(g_read_msg, g_read_msg_length);
        g_read_msg_length += 2;
        LuaScriptMgr.Push(L, m_reader_UInt16);
        return 1;
    }

    public static int ReadInt(IntPtr L) {
        m_reader_Int32 = System.BitConverter.ToInt32(g_read_msg, g_read_msg_length);
        g_read_msg_length += 4;
        LuaScriptMgr.Push(L, m_reader_Int32);
        return 1;
    }
    public static int ReadUint(IntPtr L) {
        m_reader_Uint32 = System.BitConverter.ToUInt32(g_read_msg, g_read_msg_length);
        g_read_msg_length += 4;
        LuaScriptMgr.Push(L, m_reader_Uint32);
        return 1;
    }

    public static int ReadLong(IntPtr L) {
        m_reader_Int64 = System.BitConverter.ToInt64(g_read_msg, g_read_msg_length);
        g_read_msg_length += 8;
        LuaScriptMgr.Push(L, m_reader_Int64);
        return 1;
    }
    public static int ReadUlong(IntPtr L) {
        m_reader_Uint64 = System.BitConverter.ToUInt64(g_read_msg, g_read_msg_length);
        g_read_msg_length += 8;
        LuaScriptMgr.Push(L, m_reader_Uint64);
        return 1;
    }

    public static int ReadFloat(IntPtr L) {
        m_reader_float = System.BitConverter.ToSingle(g_read_msg, g_read_msg_length);
        g_read_msg_length += 4;
        LuaScriptMgr.Push(L, m_reader_float);
        return 1;
    }

    public static int ReadDouble(IntPtr L) {
        m_reader_double = System.BitConverter.ToDouble(g_read_msg, g_read_msg_length);
        g_read_msg_length += 8;
        LuaScriptMgr.Push(L, m_reader_double);
        return 1;
    }

    public static int ReadString(IntPtr L, int len) {
        byte[] buf = GetByteArray(len);
        m_read_string_len1 = 0;
        // Copies until a zero byte or until len bytes: for len 16 and data "abc\0…", three bytes
        // are copied.
        for(m_read_string_len2=g_read_msg_length; g_read_msg[m_read_string_len2]!=0 && m_read_string_len1<len; ++m_read_string_len1, ++m_read_string_len2)
        {
            buf[m_read_string_len1] = g_read_msg[m_read_string_len2];
        }
        // The cursor moves over the whole fixed-width slot, not just the copied bytes, so the next
        // field starts at the right offset.
        g_read_msg_length += len;
        // Only the m_read_string_len1 bytes before the terminator are pushed.
        LuaScriptMgr.Push(L, buf, m_read_string_len1);
        return 1;
    }

    /// <summary>
    /// Same file-saving steps as ReadFileHelp(), but the file name is pushed onto the Lua stack
    /// instead of returned.
    /// </summary>
    public static int ReadFileHelp(IntPtr L) {
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("file_{0}_{1}.{2}", ((long)(Time.time * 1000000.0f)).ToString(), (++m_save_file_index).ToString(), g_cur_savefile_format);
        string file_name = CommonConst.StringBuffer.ToString();
        string path = Path.Combine(g_cur_savefile_path, file_name);
        byte[] byte_len = new byte[4];
        System.Array.Copy(g_read_msg, g_read_msg_length, byte_len, 0, 4);
        g_read_msg_length += 4;
        int file_len = System.BitConverter.ToInt32(byte_len, 0);
        byte[] buf = new byte[file_len];
        System.Array.Copy(g_read_msg, g_read_msg_length, buf, 0, file_len);
        g_read_msg_length += file_len;
        FileHelperEx.WriteFile( buf, path );
        LuaScriptMgr.Push(L, file_name);
        return 1;
    }
    #endregion 从协议中读取字段

    #region 向协议中设置字段
    public static int WriteBegin(uint msg_type) 
    {
        // Zeroes only the bytes the previous message used, which keeps unwritten string padding at
        // zero in the new message.
        System.Array.Clear(g_write_msg, 0, g_cur_write_length);
        g_write_msg_type = msg_type;
        // Mirrors the outgoing type into g_read_msg_type, which CheckProtocolAlign and
        // FilterProtocol use to name and filter the message being sent.
        g_read_msg_type = (int)g_write_msg_type;
        g_cur_write_length = 0;
        // Every outgoing message starts with its type as 4 bytes, so fields begin at offset 4;
        // WriteBegin must run before any Write call.
        System.Array.Copy(System.BitConverter.GetBytes(msg_type), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 0;
    }

    /// <summary>
    /// Each format letter consumes the next argument; the loop stops at the end of either the
    /// format or the argument list, whichever comes first.
    /// </summary>
    public static int WriteFmt(string fmt, params object[] args) {
        int i = 0;
        int j = 0;

        for (i = 0; i < fmt.Length && j < args.Length; ++j, ++i) 
        {
            try
            {
                char fmt_char = fmt[i];
                switch (fmt_char) 
                {
                    case 'i':
                        WriteInt(System.Convert.ToInt32(args[j]));
                        break;
                    case 'I': WriteUint(System.Convert.ToUInt32(args[j])); break;
                    case 'h': WriteShort(System.Convert.ToInt16(args[j]));break;
                    case 'H': WriteUshort(System.Convert.ToUInt16(args[j]));break;
                    case 'c': WriteChar(System.Convert.ToSByte(args[j]));break;
                    case 'C': WriteUchar(System.Convert.ToByte(args[j]));break;
                    case 'l': WriteLong(System.Convert.ToInt64(args[j]));break;
                    case 'L': WriteUlong(System.Convert.ToUInt64(args[j]));break;
                    case 'f': WriteFloat(System.Convert.ToSingle(args[j]));break;
                    case 'd': WriteDouble(System.Convert.ToDouble(args[j]));break;
                    case 's':
                        if (!char.IsDigit(fmt[++i])) 
                        {
                            QLog.Log("ERROR: pwrite_fmt param s has error format");
                            return 0;
                        }
                        int num = 0;
                        for (; i < fmt.Length && char.IsDigit(fmt[i]); i++) {
                            num = num * 10 + fmt[i] - '0';
                        }
                        // A non-string argument makes this cast throw; the catch below reports it.
                        WriteString((string)args[j], num);
                        i--;
                        break;
                    case 'F': WriteFileHelp(System.Convert.ToString(args[j])); break;
                    default: return i;
                }
            }
            catch(System.Exception ex)
            {
                // A failing field is logged and shown in an alert window, then the loop moves on
                // to the next field; if the conversion threw before writing, that field adds no
                // bytes.
                QLog.LogError("WriteFmt Exception, msg_type {0}, index {1} value {2}, reason {3}", g_write_msg_type, j, args[j], ex.Message);
                StatHelper.Instance().AlertWindow("WriteFmt Exception", string.Format("msg_type {0}, index {1}, value {2}, reason {3}", g_write_msg_type, j, args[j], ex.Message), true);
            }
        }
        // Returns the format index reached, not the number of fields written.
        return i;
    }

    public static int WriteFMT(string fmt, IntPtr L) {
        // The first Lua stack slot is not a field, so n_top is the number of field values, which
        // start at slot 2.
        int n_top = LuaDLL.lua_gettop( L ) - 1;
        int i = 0;
        m_write_index = 0;
        for (i = 0; i < fmt.Length && m_write_index < n_top; ++i) 
        {
            char fmt_char = fmt[i];

            switch (fmt_char) {
                case 'i':
                    WriteInt(L);
                    break;
                case 'I': WriteUint(L);break;
                case 'h': WriteShort(L);break;
                case 'H': WriteUshort(L);break;
                case 'c': WriteChar(L);break;
                case 'C': WriteUchar(L);break;
                case 'l': WriteLong(L);break;
                case 'L': WriteUlong(L);break;
                case 'f': WriteFloat(L);break;
                case 'd': WriteDouble(L);break;
                case 's':
                    if (!char.IsDigit(fmt[++i])) 
                    {
                        QLog.Log("ERROR: pwrite_fmt param s has error format");
                        // A bad 's' spec returns 0, the same value as an empty format, and leaves
                        // the fields already written in the buffer.
                        return 0;
                    }
                    int num = 0;
                    for (; i < fmt.Length && char.IsDigit(fmt[i]); i++) {
                        num = num * 10 + fmt[i] - '0';
                    }
                    WriteString(L, num);
                    i--;
                    break;
                case 'F': WriteFileHelp(L); break;
                default: return i;
            }
            // Advances to the next stack slot only after a field is written; the 's' digits do not
            // count as fields.
            ++m_write_index;
        }
        return i;
    }

    public static int WriteChar(SByte i) {
        // The value is widened to short and only the first of its two bytes is copied, which on a
        // little-endian platform is the low byte: -1 becomes 0xFF.
        System.Array.Copy(System.BitConverter.GetBytes((short)i), 0, g_write_msg, g_cur_write_length, 1);
        ++g_cur_write_length;
        return 1;
    }
    public static int WriteUchar(Byte i) {
        System.Array.Copy(System.BitConverter.GetBytes((short)i), 0, g_write_msg, g_cur_write_length, 1);
        ++g_cur_write_length;
        return 1;
    }

    public static int WriteShort(Int16 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 2);
        g_cur_write_length += 2;
        return 1;
    }
    public static int WriteUshort(UInt16 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 2);
        g_cur_write_length += 2;
        return 1;
    }

    public static int WriteInt(Int32 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;

        return 1;
    }
    public static int WriteUint(UInt32 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 1;
    }

    public static int WriteLong(Int64 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }
    public static int WriteUlong(UInt64 i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }

    public static int WriteFloat(float i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 1;
    }
    public static int WriteDouble(double i) {
        System.Array.Copy(System.BitConverter.GetBytes(i), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }

    public static int WriteString(string str, int len) {
        // A string fits when its UTF-8 bytes number at most len; "abc" with len 16 writes 3 bytes
        // and leaves 13 as they are in the buffer, which WriteBegin and Send zero.
        if (System.Text.Encoding.UTF8.GetBytes(str).Length <= len) 
        {
            System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(str), 0, g_write_msg, g_cur_write_length, System.Text.Encoding.UTF8.GetBytes(str).Length);
            g_cur_write_length += len;
            return 1;
        }
        // An over-long string writes no bytes at all but still reserves the full len, so later
        // fields keep their offsets; the 0 result tells the caller.
        g_cur_write_length += len;
        return 0;
    }

    /// <summary>
    /// Reads the named file under persistentDataPath and writes it as a 4-byte length followed by
    /// its bytes; an empty name writes nothing, and the result is always 0.
    /// </summary>
    public static int WriteFileHelp(string file_name) {
        if (file_name != "") {
            string path = Application.persistentDataPath + "/";
            path += file_name;
            FileInfo fi = new FileInfo( path );
            int file_len = (int)fi.Length;
            Stream sfile = new FileStream(path, FileMode.Open );
            byte[] buffer = new byte[file_len];
            sfile.Read( buffer, 0, file_len );
            sfile.Close();
            WriteInt( file_len );
            System.Array.Copy(buffer, 0, g_write_msg, g_cur_write_length, file_len);
            g_cur_write_length += file_len;
        }
        return 0;
    }

    public static int WriteChar(IntPtr L) {
        // Lua numbers are fetched from slot m_write_index + 2 and cast to the field type before
        // encoding, so fractions are dropped and out-of-range values are cast, not checked.
        System.Array.Copy(System.BitConverter.GetBytes((short)((SByte)LuaScriptMgr.GetNumber(L, m_write_index+ 2))), 0, g_write_msg, g_cur_write_length, 1);
        ++g_cur_write_length;
        return 1;
    }
    public static int WriteUchar(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((short)((Byte)LuaScriptMgr.GetNumber(L, m_write_index+ 2))), 0, g_write_msg, g_cur_write_length, 1);
        ++g_cur_write_length;
        return 1;
    }

    public static int WriteShort(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((Int16)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 2);
        g_cur_write_length += 2;
        return 1;
    }
    public static int WriteUshort(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((UInt16)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 2);
        g_cur_write_length += 2;
        return 1;
    }

    public static int WriteInt(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((Int32)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 1;
    }
    public static int WriteUint(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((UInt32)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 1;
    }

    public static int WriteLong(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((Int64)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }
    public static int WriteUlong(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((UInt64)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }
    public static int WriteFloat(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((float)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 4);
        g_cur_write_length += 4;
        return 1;
    }
    public static int WriteDouble(IntPtr L) {
        System.Array.Copy(System.BitConverter.GetBytes((double)LuaScriptMgr.GetNumber(L, m_write_index+ 2)), 0, g_write_msg, g_cur_write_length, 8);
        g_cur_write_length += 8;
        return 1;
    }

    public static int WriteString(IntPtr L, int len) {
        LuaStringBuffer lsb = LuaScriptMgr.GetStringBuffer(L, m_write_index+ 2);
        // Compares the raw byte length of the Lua string with the slot width, the same rule as
        // WriteString(string, int).
        if (lsb.buffer.Length <= len) 
        {
            System.Array.Copy(lsb.buffer, 0, g_write_msg, g_cur_write_length, lsb.buffer.Length);
            g_cur_write_length += len;
            return 1;
        }
        g_cur_write_length += len;
        return 0;
    }

    /// <summary>
    /// Like WriteFileHelp(string), but it checks that the file exists first; an empty name writes
    /// nothing.
    /// </summary>
    public static int WriteFileHelp(IntPtr L) {
        string file_name = LuaScriptMgr.GetString(L, m_write_index+ 2);
        if (file_name != "") 
        {
            string strPath = UnityEngine.Application.persistentDataPath;
            strPath += "/";
            strPath += file_name;
            if(File.Exists(strPath))
            {
                FileInfo fi = new FileInfo(strPath);
                int file_len = (int)fi.Length;
                Stream sfile = new FileStream(strPath, FileMode.Open);
                byte[] buffer = new byte[file_len];
                sfile.Read(buffer, 0, file_len);
                sfile.Close();
                System.Array.Copy(System.BitConverter.GetBytes(file_len), 0, g_write_msg, g_cur_write_length, 4);
                g_cur_write_length += 4;
                System.Array.Copy(buffer, 0, g_write_msg, g_cur_write_length, file_len);
                g_cur_write_length += file_len;
            }
            else
            {
                // A missing file is sent as a zero length with no content, so the receiver still
                // finds a valid length field.
                System.Array.Copy(System.BitConverter.GetBytes(0), 0, g_write_msg, g_cur_write_length, 4);
                g_cur_write_length += 4;
            }
        }
        return 0;
    }
    /**
     * 协议打包约束检查
     * 	c/C、h/H 需与后面的 c/C、h/H 凑满4字节，
     * 	s 的长度需为4的倍数
     * **/
	public static bool checkFmt (string fmt)
	{
		int idx = 0;
		int len = 0;
		int i;

		// Walks the format and returns false if a run of c/C/h/H does not add up to exactly 4
		// bytes or an 's' width is not a multiple of 4; other letters are accepted as they are.
		for (idx = 0; idx < fmt.Length; idx++) {
			char fmt_char = fmt [idx];
			switch (fmt_char) {
			case 'C':
			case 'c':
				len = 1;
				// Adds the sizes of the following small fields until the run reaches 4: "CCH"
				// gives 1+1+2 = 4, while "CH" stops at 3 and "CHH" jumps to 5, both failing.
				for (i = idx + 1; i < fmt.Length; i++) {
					if (fmt [i] == 'H' || fmt [i] == 'h') {
						len += 2;
					} else if (fmt [i] == 'C' || fmt [i] == 'c') {
						len += 1;
					} else {
						break;
					}
					if (len == 4) {
						break;
					}
				}
				if (len != 4) {
					return false;
				}
				// Moves idx to the field that completed the 4 bytes, so the outer idx++ goes on
				// after the whole group.
				idx = i;
				break;
			case 'H':
			case 'h':
				len = 2;
				for (i = idx + 1; i < fmt.Length; i++) {
					if (fmt [i] == 'H' || fmt [i] == 'h') {
						len += 2;
					} else if (fmt [i] == 'C' || fmt [i] == 'c') {
						len += 1;
					} else {
						break;
					}
					if (len == 4) {
						break;
					}
				}
				if (len != 4) {
					return false;
				}
				idx = i;
				break;
			case 'I':
			case 'i':
			case 'l':
			case 'L':
			case 'f':
			case 'd':
				break;
			case 's':
				int num = 0;
				// Reads the width digits after 's': "s16" passes, "s10" fails, and an 's' with no
				// digits gives 0, which passes.
				for (idx = idx + 1; idx < fmt.Length && char.IsDigit (fmt [idx]); idx++) {
					num = num * 10 + fmt [idx] - '0';
				}
				// Steps back so the outer idx++ lands on the first character after the digits.
				idx--;
				if (num % 4 != 0) {
					return false;
				}
				break;
			default:
				break;
			}
		}
		return true;
	}

    //过滤一些会导致错误的警报
    public static bool FilterProtocol()
    {
        // Returns false for message types 701, 8150, 8151 and 8100 to 8105, which stops
        // CheckProtocolAlign from alerting for them.
        if (g_read_msg_type == 701 || g_read_msg_type == 8150 || g_read_msg_type == 8151 ||
                (g_read_msg_type>=8100 && g_read_msg_type <= 8105))
        {
            return false;
        }
        return true;
    }
    public static void CheckProtocolAlign()
    {
        // Only when checking is switched on: a misaligned m_align_string_fmt for a type
        // FilterProtocol does not exclude raises an alert window with the message type and the
        // format.
        if(m_is_check_protocol_align && !checkFmt(m_align_string_fmt) && FilterProtocol())
        {
            CommonConst.StringBuffer.Length = 0;
            CommonConst.StringBuffer.AppendFormat("协议号为: {0} 的对齐方式有误 {1}", g_read_msg_type, m_align_string_fmt);
            StatHelper.Instance().AlertWindow("对齐方式",CommonConst.StringBuffer.ToString(), false);
        }
        // Always cleared, even when checking is off, so each sent message is checked on its own
        // format only.
        m_align_string_fmt = "";
    }

    public static string m_align_string_fmt = "";
    public static bool m_is_check_protocol_align = false;
    #endregion 向协议中设置字段

    #region 协议
    public static void StopEncode() {
        g_encode_flag = false;
    }

    public static void StartEncode() {
        g_encode_flag = true;
    }

    public static bool IsEncode() {
        return g_encode_flag;
    }

    /// <summary>
    /// Always reports support as 1.
    /// </summary>
    public static int EncodeSupported() {
        return 1;
    }

    /// <summary>
    /// 发送协议
    /// </summary>
    /// <returns>The send.</returns>
    /// <param name="net_id">Net_id.</param>
    public static int Send(uint net_id) 
    {
        // The alignment check runs before anything is sent, using the type set by WriteBegin.
        CheckProtocolAlign();

        if(!g_encode_flag)
        {
            Singleton<NetManager>.GetInstance().Send(net_id, g_write_msg, g_cur_write_length);
        }
        else
        {
            int len = 0;
            // The native encrypt call returns an unmanaged buffer and its length through len; the
            // bytes are copied into g_encode_msg before that buffer is released.
            IntPtr buf_intr = CommonInterface.xxtea_encrypt2(g_write_msg, g_cur_write_length, out len);
            if(buf_intr!=IntPtr.Zero && len>0)
            {
                // If the encrypted result is larger than g_encode_msg, nothing is sent for this
                // message, but the native buffer is still freed.
                if(len <= g_encode_msg.Length)
                {
                    Marshal.Copy(buf_intr, g_encode_msg, 0, len);
                    Singleton<NetManager>.GetInstance().Send(net_id, g_encode_msg, len);
                    System.Array.Clear(g_encode_msg, 0, (int)len);
                }
                CommonInterface.xxtea_free(buf_intr);
            }
        }
        
        // Zeroes the bytes just sent; g_cur_write_length is left as it is until the next
        // WriteBegin resets it.
        System.Array.Clear( g_write_msg, 0, g_cur_write_length );
        return 0;
    }
    #endregion 协议
}
