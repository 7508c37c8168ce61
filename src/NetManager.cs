/*
 * Wraps a native network manager, whose handle is kept in m_net_manager, behind a singleton.
 * OnInit creates the handle, Start registers four static callbacks that route into ProtocalAnalyze
 * and then starts the manager, Update pumps it on each call, and Stop shuts it down. The listen
 * and connect calls return an integer handle, or -1 when the native call reports failure.
 * ConnectAsyn first resolves a host name through DNS, then uses either the dotted-address or the
 * text-based native connect depending on the address family. Connection ids reported to the
 * callbacks are what Send, Disconnect and GetPeerName take.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Text;

public class NetManager : Singleton<NetManager>
{
    /// <summary>
    /// The delegates live in static fields so they stay reachable for as long as native code may
    /// call them; a delegate that was only passed to native code could be collected by the garbage
    /// collector.
    /// </summary>
    private static NetInterface.DelegateAccept accept_callback = new NetInterface.DelegateAccept(ProtocalAnalyze.OnAccept);
    private static NetInterface.DelegateRecv recv_callback = new NetInterface.DelegateRecv(ProtocalAnalyze.OnRecv);
    private static NetInterface.DelegateConnect connect_callback = new NetInterface.DelegateConnect(ProtocalAnalyze.OnConnect);
    private static NetInterface.DelegateDisconnect disconnect_callback = new NetInterface.DelegateDisconnect(ProtocalAnalyze.OnDisconnect);

    /// <summary>
    /// Native manager handle. It is -1 until OnInit stores the value returned by
    /// NetworkManager_Init, and it is passed to every later native call.
    /// </summary>
    private int m_net_manager = -1;
    private ProtocalAnalyze m_call_back = null;
    /// <summary>
    /// Connection id that OnDestroy disconnects before stopping the manager.
    /// </summary>
    public uint net_id = 0;
    public int login_async_handle = -1;
    private bool is_login_in_async_connect = true;

    public void OnDestroy()
    {
        QLog.Log("NetManager ondestroy");
        Disconnect(net_id);
        Stop();
    }
    // 获取网络管理器单例
    public static NetManager GetInstance()
    {
        return Singleton<NetManager>.GetInstance();
    }
    // 销毁网络管理器单例
    public static void DestroyInstance()
    {
        Singleton<NetManager>.DestroyInstance();
    }

    public void OnInit()
    {
        QLog.Log("NetManager Init");

        m_net_manager = NetManaInterface.NetworkManager_Init(ref m_net_manager);
        ProtocalAnalyze.Init();
    }

    #region 服务器相关接口
    // 启动网络管理器
    public void Start()
    {
        QLog.Log("NetManager Start");
        // Callbacks are registered before NetworkManager_Start, so events raised once the manager
        // runs already reach ProtocalAnalyze.
        NetManaInterface.NetworkManager_RegisterCallback(ref m_net_manager, accept_callback, recv_callback, disconnect_callback, connect_callback);
        NetManaInterface.NetworkManager_Start(ref m_net_manager);
    }
    // 刷新网络管理器
    public void Update()
    {
        NetManaInterface.NetworkManager_Update(ref m_net_manager);
    }
    // 关闭网络管理器
    public void Stop()
    {
        NetManaInterface.NetworkManager_Stop(ref m_net_manager);
    }
    #endregion

    #region 客户端端相关接口
    // 主动监听某个端口
    public int Listen(ushort port, int backlog, string ip_bind)
    {
        int handle = -1;
        // On success the native call writes the listener handle into handle; on failure the value
        // is forced back to -1, whatever the call left there.
        if (!NetManaInterface.NetworkManager_Listen(m_net_manager, port, backlog, ref handle, ip_bind))
        {
            handle = -1;
        }

        return handle;
    }
    // 主动连接远端服务器
    public int Connect(uint IP, ushort port, ulong time_out)
    {
        int handle = -1;
        // Same contract as Listen: the handle is written through ref, and -1 means failure.
        if (!NetManaInterface.NetworkManager_Connect(ref m_net_manager, IP, port, ref handle, time_out))
        {
            handle = -1;
        }

        return handle;
    }

    private string GetIPv6(string host)
    {
        return host + "&&ipv4";
    }
    private void GetIPType(string serverIp, out string newServerIp, out AddressFamily IPType)
    {
        IPType = AddressFamily.InterNetwork;
        newServerIp = serverIp;
        try
        {
            string hostInfo = GetIPv6(serverIp);
            if (!String.IsNullOrEmpty(hostInfo))
            {
                string[] INFO_ADDRESS = Regex.Split(hostInfo, "&&");
                if (INFO_ADDRESS != null && INFO_ADDRESS.Length >= 2 && INFO_ADDRESS[1] == "ipv6")
                {
                    newServerIp = INFO_ADDRESS[0];
                    IPType = AddressFamily.InterNetworkV6;
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogErrorFormat("GetIPv6 error: {0}", e.Message);
        }
    }
    private bool IsIPAddress(string data)
    {
        return Regex.Match(data, @"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b").Success;
    }

    // 主动连接远端服务器
    public int ConnectAsyn(string IP, ushort port, ulong time_out)
    {
        string tmpIP = IP;
        bool useIPv6 = false;

        IPAddress ipa;
        if (!System.Net.IPAddress.TryParse(tmpIP, out ipa))
        {
            IPAddress[] Addresses;
            try
            {
                Addresses = System.Net.Dns.GetHostAddresses(tmpIP);
            }
            catch (Exception e)
            {
                QLog.Log("[KeyPath] NetManaInterface.ConnectAsyn GetHostAddresses {0} Fail {1}", tmpIP, e.Message);
                return -1;
            }

            if (Addresses.Length == 0)
            {
                QLog.Log("[KeyPath] NetManaInterface.ConnectAsyn GetHostAddresses {0} Fail", tmpIP);
                return -1;
            }
            tmpIP = Addresses[0].ToString();
            // useIPv6 keeps the resolved family, because tmpIP is now only a string. A literal
            // input such as "::1" leaves useIPv6 false here.
            if (Addresses[0].AddressFamily == AddressFamily.InterNetworkV6)
            {
                useIPv6 = true;
            }
        }
        QLog.Log("[KeyPath] Connect IP {0} {1}", tmpIP, useIPv6);

        string tmpHost = tmpIP;
        AddressFamily tmpAddressFamily = AddressFamily.InterNetwork;
        GetIPType(tmpIP, out tmpHost, out tmpAddressFamily);
        if (!String.IsNullOrEmpty(tmpHost))
        {
            tmpIP = tmpHost;
            QLog.Log("[KeyPath] convertedHost {0} AddressFamily {1}", tmpIP, tmpAddressFamily);
        }

        int handle = -1;
        // IPv6 targets go to ConnectAsynByWithDns, which passes the address as UTF-8 bytes; every
        // other target uses the dotted-string native connect.
        if (useIPv6 || tmpAddressFamily == AddressFamily.InterNetworkV6)
        {
            return ConnectAsynByWithDns(tmpIP, port, time_out);
        }

        if (!NetManaInterface.NetworkManager_ConnectAsynByDotted(ref m_net_manager, tmpIP, port, ref handle, time_out))
        {
            QLog.Log("[KeyPath] NetManaInterface.NetworkManager_ConnectAsynByDotted False");
            handle = -1;
        }

        return handle;
    }
    // 主动连接远端服务器
    public int ConnectAsynByDotted(string IP, ushort port, ulong time_out)
    {
        int handle = -1;
        if (!NetManaInterface.NetworkManager_ConnectAsynByDotted(ref m_net_manager, IP, port, ref handle, time_out))
        {
            handle = -1;
        }
        return handle;
    }

    public int ConnectAsynByWithDns(string IP, ushort port, ulong time_out)
    {
        int handle = -1;
        byte[] strbytes = System.Text.Encoding.UTF8.GetBytes(IP);
        if (!NetManaInterface.NetworkManager_ConnectAsynByWithDns(ref m_net_manager, strbytes, port, ref handle, time_out))
        {
            handle = -1;
        }

        return handle;
    }

    // 发送消息给服务器
    public bool Send(uint netid, byte[] data, int len)
    {
        // netid is a connection id, such as the net_id reported to OnConnect, which is separate
        // from the handle the connect methods return.
        return NetManaInterface.NetworkManager_Send(ref m_net_manager, netid, data, len);
    }
    // 断开指定网络连接
    public void Disconnect(uint netid)
    {
        NetManaInterface.NetworkManager_Disconnect(ref m_net_manager, netid);
    }

    public string GetPeerName(uint netid)
    {
        return NetManaInterface.NetworkManager_GetPeerName(m_net_manager, netid);
    }

    #endregion

    //设置底层收消息后是否进行处理
    //count:处理消息的数量
    public void SetFrameDealCount(int count)
    {
        QLog.Log("[keypath] NetManager.SetFrameDelaCount    {0}", count);
        // Unlike the other calls, this setting and SetPaused take no manager handle.
        NetManaInterface.NetworkManager_SetFrameDealCount(count);
    }

    //设置底层是否暂停收取网络消息
    //paused: 1暂停 0不暂停
    public void SetPaused(int paused)
    {
        QLog.Log("[keypath] NetManager.SetPaused    {0}", paused);
        NetManaInterface.NetworkManager_SetPaused(paused);
    }
}
