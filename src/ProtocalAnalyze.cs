/*
 * Receives the native network callbacks and forwards them to Lua. OnRecv copies each incoming
 * message into the shared Protocal.g_read_msg buffer, decrypting it first when Protocal.IsEncode
 * is true, then reads its leading 32-bit message type and calls the Lua function cached by
 * RegisterRecvCallback. OnConnect and OnDisconnect pass their arguments to the Lua functions
 * OnNetAsyncConnected and OnNetDisconnect, while OnAccept only logs. The callbacks are static and
 * marked MonoPInvokeCallback so native code can call them under ahead-of-time compilation.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using LuaInterface;

public class ProtocalAnalyze
{
    protected int m_screen_handle_type = 0;//Windows = 0, iOS, Android
    public const int MAX_MSG_LENGHT = 1048576;  // 1M

    /// <summary>
    /// Set only by RegisterRecvCallback. OnRecv calls it with no null check, so registration must
    /// happen before the first message arrives.
    /// </summary>
    private static LuaInterface.LuaFunction onNetRecv = null;//Luafuction Ref

    static public void Init()
    {
    }

    static public void RegisterRecvCallback()
    {
        onNetRecv = LuaScriptMgr.Instance.GetLuaFunction("OnNetRecv");
    }

    #region 网络消息回调
    /// <summary>
    /// net消息回调
    /// </summary>
    /// <param name="netid"></param>
    /// <param name="msg"></param>
    /// <param name="length"></param>
    [MonoPInvokeCallback(typeof(NetInterface.DelegateRecv))]
    static public void OnRecv(uint netid, IntPtr msg, int length)
    {
        // Messages over 1048576 bytes are dropped without notice, before any copy is made.
        if (length > MAX_MSG_LENGHT)
        {
            return;
        }

        if (!Protocal.IsEncode())
        {
            Array.Clear(Protocal.g_read_msg, 0, Protocal.g_read_msg_length);
            Marshal.Copy(msg, Protocal.g_read_msg, 0, length);
        }
        else
        {
            int len = 0;
            bool copied = false;
            // The decrypted block is native memory. It is copied out only if it fits g_read_msg,
            // and it is freed whenever a non-zero pointer with positive length comes back. A
            // failed or oversized result drops the message.
            IntPtr str = CommonInterface.xxtea_decrypt2(msg, length, out len);


            if (str != IntPtr.Zero && len > 0)
            {
                if (len <= Protocal.g_read_msg.Length)
                {
                    Array.Clear(Protocal.g_read_msg, 0, len);
                    Marshal.Copy(str, Protocal.g_read_msg, 0, len);
                    copied = true;
                }
                CommonInterface.xxtea_free(str);
            }
            if (!copied)
            {
                return;
            }
        }

        // 分发
        Protocal.g_read_msg_type = BitConverter.ToInt32(Protocal.g_read_msg, 0);
        // The first four bytes, read in machine byte order, become the message type. The read
        // length is then set to 4, the bytes the type has already taken.
        Protocal.g_read_msg_length = 4;
        Protocal.m_align_string_fmt = "";//用于解包对齐
        onNetRecv.Call(Protocal.g_read_msg_type, (int)netid);//增加了两个参数一个消息类型g_read_msg_type;一个是client_id =(int)netid应该是不用 connectionId中去取
        // Runs only after the Lua handler returns, so it sees whatever state the handler left in
        // Protocal.
        Protocal.CheckProtocolAlign();
    }

    /// <summary>
    /// 网络接受事件回调
    /// </summary>
    [MonoPInvokeCallback(typeof(NetInterface.DelegateAccept))]
    static public void OnAccept()
    {
        QLog.Log("ProtocalAnalyze OnAccept");
    }
    /// <summary>
    /// 网络断开回调
    /// </summary>
    /// <param name="netid"></param>
    [MonoPInvokeCallback(typeof(NetInterface.DelegateDisconnect))]
    static public void OnDisconnect(uint netid)
    {
        QLog.Log("ProtocalAnalyze OnDisconnect");
		Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("OnNetDisconnect", netid);
    }
    /// <summary>
    /// 网络连接回调
    /// </summary>
    /// <param name="is_suc"></param>
    /// <param name="handle"></param>
    /// <param name="net_id"></param>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    [MonoPInvokeCallback(typeof(NetInterface.DelegateConnect))]
    static public void OnConnect(bool is_suc, int handle, uint net_id, uint ip, ushort port)
    {
        // The uint ip is turned into a decimal string and parsed back by IPAddress.Parse, which
        // accepts a single number as an IPv4 address; the result is used only in this log line.
        QLog.Log("ProtocalAnalyze OnConnect handle :{0} is_suc : {1} net_id:{2} ip:{3} port:{4}", handle, is_suc, net_id, IPAddress.Parse(ip.ToString()).ToString(), port);

		Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("OnNetAsyncConnected", is_suc, handle, net_id);
    }
    #endregion
}
