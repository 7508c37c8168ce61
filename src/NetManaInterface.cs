// The program's socket layer (its native library is missing): TCP over System.Net.Sockets, each message framed by a 4-byte little-endian length; callbacks run on the thread that calls NetworkManager_Update.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using NetInterface;

/// <summary>
/// Managers are numbered records in s_managers. Background accept, connect and receive threads only
/// put events into a manager's queue, and the public NetworkManager_Update takes them out and runs
/// the registered callbacks. Connections are keyed by netId and listeners by handle, both inside
/// the manager that made them.
/// </summary>
public static class NetManaInterface
{
    /// <summary>
    /// Largest body a header may announce: 16 MiB, or 16,777,216 bytes. ReceiveLoop ends the
    /// connection on a longer or negative length.
    /// </summary>
    private const int MAX_FRAME_LENGTH = 16 * 1024 * 1024;

    private enum NetEventType
    {
        Accept,
        Connect,
        Recv,
        Disconnect,
    }

    /// <summary>
    /// The fields that are filled depend on type. Recv carries netId and data. Connect carries
    /// isSuc, handle, netId, ip and port. Accept carries handle and netId. Disconnect carries only
    /// netId.
    /// </summary>
    private class NetEvent
    {
        public NetEventType type;
        public bool isSuc;
        public int handle;
        public uint netId;
        public uint ip;
        public ushort port;
        public byte[] data;
    }

    private class Connection
    {
        public uint netId;
        public Socket socket;
        public string peerName;
        /// <summary>
        /// Keeps whole frames from different sending threads from interleaving their bytes on the
        /// socket.
        /// </summary>
        public readonly object sendLocker = new object();
        /// <summary>
        /// Set before a close the caller asked for, so that ReceiveLoop, when its read then fails,
        /// does not queue a Disconnect event.
        /// </summary>
        public volatile bool closedByUser;
    }

    private class Manager
    {
        public int id;
        public DelegateAccept onAccept;
        public DelegateRecv onRecv;
        public DelegateDisconnect onDisconnect;
        public DelegateConnect onConnect;
        /// <summary>
        /// started gates Update. stopped is read under locker by AddConnection, so a connection
        /// finished by a background thread after Stop is refused.
        /// </summary>
        public bool started;
        public bool stopped;
        public readonly object locker = new object();
        public readonly Queue<NetEvent> events = new Queue<NetEvent>();
        public readonly Dictionary<uint, Connection> connections = new Dictionary<uint, Connection>();
        public readonly Dictionary<int, TcpListener> listeners = new Dictionary<int, TcpListener>();
        /// <summary>
        /// nextHandle numbers listen and connect requests, and nextNetId numbers connections. Both
        /// start at 1, so 0 is never a live id.
        /// </summary>
        public int nextHandle = 1;
        public uint nextNetId = 1;
    }

    /// <summary>
    /// s_locker guards the manager table and its counter. Each manager's own locker guards its
    /// queue, dictionaries and counters.
    /// </summary>
    private static readonly object s_locker = new object();
    private static readonly Dictionary<int, Manager> s_managers = new Dictionary<int, Manager>();
    private static int s_nextManagerId = 1;
    /// <summary>
    /// Static and shared by all managers: the most Recv events delivered per Update call, with 0 or
    /// less meaning no limit. s_paused is volatile because it may be set from any thread.
    /// </summary>
    private static int s_frameDealCount = 0;
    private static volatile bool s_paused = false;

    private static Manager GetManager(int id)
    {
        lock (s_locker)
        {
            Manager mgr;
            s_managers.TryGetValue(id, out mgr);
            return mgr;
        }
    }

    /// <summary>
    /// The new id is both returned and written through the ref. Ids count up from 1, and nothing in
    /// this class removes a manager from s_managers.
    /// </summary>
    public static int NetworkManager_Init(ref int manager)
    {
        lock (s_locker)
        {
            Manager mgr = new Manager();
            mgr.id = s_nextManagerId++;
            s_managers[mgr.id] = mgr;
            manager = mgr.id;
            return mgr.id;
        }
    }

    /// <summary>
    /// An unknown id is ignored. A callback left null makes Dispatch drop that kind of event
    /// without calling anything.
    /// </summary>
    public static void NetworkManager_RegisterCallback(ref int manager, DelegateAccept accept, DelegateRecv recv, DelegateDisconnect disconnect, DelegateConnect connect)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return;
        }
        mgr.onAccept = accept;
        mgr.onRecv = recv;
        mgr.onDisconnect = disconnect;
        mgr.onConnect = connect;
    }

    public static void NetworkManager_Start(ref int manager)
    {
        Manager mgr = GetManager(manager);
        if (mgr != null)
        {
            // stopped is cleared under the lock, so AddConnection accepts connections again after
            // a Stop. Setting started then lets Update deliver events.
            lock (mgr.locker)
            {
                mgr.stopped = false;
            }
            mgr.started = true;
        }
    }

    // Delivers queued events: connects, accepts and disconnects always, received messages up to the frame count unless paused.
    public static void NetworkManager_Update(ref int manager)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null || !mgr.started)
        {
            return;
        }
        // Counts only the Recv events delivered in this call, so the limit starts over on each
        // call.
        int recvCount = 0;
        while (true)
        {
            NetEvent ev;
            lock (mgr.locker)
            {
                if (mgr.events.Count == 0)
                {
                    break;
                }
                ev = mgr.events.Peek();
                // Peek leaves a held message at the head, and the loop ends there, so events
                // queued behind it wait as well and queue order is kept. Example: with a frame
                // count of 2 and a queue of Recv, Recv, Recv, Disconnect, two messages are
                // delivered and the Disconnect waits for a later call.
                if (ev.type == NetEventType.Recv && (s_paused || (s_frameDealCount > 0 && recvCount >= s_frameDealCount)))
                {
                    break;
                }
                mgr.events.Dequeue();
            }
            // The event is run outside the lock, so receive threads are not held up while a
            // callback works. A callback that throws is logged and the loop goes on to the next
            // event.
            try
            {
                Dispatch(mgr, ev);
            }
            catch (Exception e)
            {
                QLog.LogError("NetManaInterface: {0} callback of netid {1} failed: {2}", ev.type, ev.netId, e);
            }
            if (ev.type == NetEventType.Recv)
            {
                recvCount++;
            }
        }
    }

    private static void Dispatch(Manager mgr, NetEvent ev)
    {
        switch (ev.type)
        {
            case NetEventType.Accept:
                if (mgr.onAccept != null)
                {
                    mgr.onAccept();
                }
                break;
            case NetEventType.Connect:
                if (mgr.onConnect != null)
                {
                    mgr.onConnect(ev.isSuc, ev.handle, ev.netId, ev.ip, ev.port);
                }
                break;
            case NetEventType.Recv:
                if (mgr.onRecv != null)
                {
                    // The body is pinned so its address stays fixed. The pointer is good only
                    // during the callback, and the finally block frees the pin even if the
                    // callback throws.
                    GCHandle pin = GCHandle.Alloc(ev.data, GCHandleType.Pinned);
                    try
                    {
                        mgr.onRecv(ev.netId, pin.AddrOfPinnedObject(), ev.data.Length);
                    }
                    finally
                    {
                        pin.Free();
                    }
                }
                break;
            case NetEventType.Disconnect:
                if (mgr.onDisconnect != null)
                {
                    mgr.onDisconnect(ev.netId);
                }
                break;
        }
    }

    public static void NetworkManager_Stop(ref int manager)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return;
        }
        List<Connection> conns;
        List<TcpListener> listeners;
        // Everything is collected and the tables are cleared under the lock, and the sockets are
        // closed outside it. Clearing events drops anything not yet delivered. Clearing
        // connections makes each ReceiveLoop's Remove fail, so no Disconnect is queued.
        lock (mgr.locker)
        {
            mgr.started = false;
            mgr.stopped = true;
            conns = new List<Connection>(mgr.connections.Values);
            listeners = new List<TcpListener>(mgr.listeners.Values);
            mgr.connections.Clear();
            mgr.listeners.Clear();
            mgr.events.Clear();
        }
        foreach (TcpListener listener in listeners)
        {
            // A stopped listener makes AcceptSocket throw, which ends that AcceptLoop thread.
            listener.Stop();
        }
        foreach (Connection conn in conns)
        {
            conn.closedByUser = true;
            CloseSocket(conn.socket);
        }
    }

    public static bool NetworkManager_Listen(int manager, ushort port, int backlog, ref int handle, string ip_bind)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return false;
        }
        // An empty ip_bind means all addresses. A literal address is used as it is. Any other text
        // is resolved by DNS and the first address taken, and false is returned when nothing
        // resolves.
        IPAddress bindAddress = IPAddress.Any;
        if (!string.IsNullOrEmpty(ip_bind) && !IPAddress.TryParse(ip_bind, out bindAddress))
        {
            IPAddress[] addresses = ResolveHost(ip_bind);
            if (addresses.Length == 0)
            {
                return false;
            }
            bindAddress = addresses[0];
        }
        TcpListener listener = null;
        // With no address given, a dual-mode IPv6 listener is tried. If it fails, bindAddress is
        // still IPv4 Any and the code below listens there instead. A backlog of 0 or less becomes
        // 16.
        if (string.IsNullOrEmpty(ip_bind) && Socket.OSSupportsIPv6)
        {
            // No address given: listen on every IPv4 and IPv6 address, so a host name that resolves to either reaches it.
            try
            {
                listener = new TcpListener(IPAddress.IPv6Any, port);
                listener.Server.DualMode = true;
                listener.Start(backlog > 0 ? backlog : 16);
            }
            catch (Exception)
            {
                if (listener != null)
                {
                    listener.Stop();
                }
                listener = null;
            }
        }
        if (listener == null)
        {
            listener = new TcpListener(bindAddress, port);
            try
            {
                listener.Start(backlog > 0 ? backlog : 16);
            }
            catch (SocketException e)
            {
                QLog.LogError("NetworkManager_Listen {0}:{1} failed: {2}", bindAddress, port, e.Message);
                return false;
            }
        }
        // A handle is taken only after the listen has succeeded. It is copied to a local because a
        // C# lambda cannot capture a ref parameter.
        lock (mgr.locker)
        {
            handle = mgr.nextHandle++;
            mgr.listeners[handle] = listener;
        }
        int listenHandle = handle;
        Thread thread = new Thread(() => AcceptLoop(mgr, listener, listenHandle));
        thread.IsBackground = true;
        thread.Name = "NetAccept" + listenHandle;
        thread.Start();
        return true;
    }

    /// <summary>
    /// Loops until AcceptSocket throws. It also ends when AddConnection refuses a socket because
    /// the manager was stopped, closing that socket first.
    /// </summary>
    private static void AcceptLoop(Manager mgr, TcpListener listener, int handle)
    {
        while (true)
        {
            Socket socket;
            try
            {
                socket = listener.AcceptSocket();
            }
            catch (Exception)
            {
                return;
            }
            Connection conn = AddConnection(mgr, socket);
            if (conn == null)
            {
                CloseSocket(socket);
                return;
            }
            Enqueue(mgr, new NetEvent { type = NetEventType.Accept, handle = handle, netId = conn.netId });
            StartReceive(mgr, conn);
        }
    }

    public static bool NetworkManager_Connect(ref int manager, uint ip, ushort port, ref int handle, ulong time_out)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return false;
        }
        // The handle is used up even if the connect fails. On failure only false is returned and
        // no event is queued.
        lock (mgr.locker)
        {
            handle = mgr.nextHandle++;
        }
        // ip is read most significant byte first. For example, 0xC0A80001 gives the bytes 192,
        // 168, 0, 1, which is 192.168.0.1. This call blocks its caller for up to the timeout.
        IPAddress address = new IPAddress(new byte[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip });
        Socket socket = ConnectSocket(new IPAddress[] { address }, port, time_out);
        if (socket == null)
        {
            return false;
        }
        Connection conn = AddConnection(mgr, socket);
        if (conn == null)
        {
            CloseSocket(socket);
            return false;
        }
        // The Connect event is queued before the receive thread starts, so it always comes before
        // any Recv from this connection.
        Enqueue(mgr, new NetEvent { type = NetEventType.Connect, isSuc = true, handle = handle, netId = conn.netId, ip = ip, port = port });
        StartReceive(mgr, conn);
        return true;
    }

    public static bool NetworkManager_ConnectAsynByDotted(ref int manager, string ip, ushort port, ref int handle, ulong time_out)
    {
        return ConnectAsync(manager, ip, port, ref handle, time_out);
    }

    public static bool NetworkManager_ConnectAsynByWithDns(ref int manager, byte[] host, ushort port, ref int handle, ulong time_out)
    {
        if (host == null)
        {
            return false;
        }
        // Only the bytes before the first zero byte are decoded, or all of them if there is none.
        // For example, "a.b\0xyz" gives "a.b".
        int len = Array.IndexOf(host, (byte)0);
        string hostName = System.Text.Encoding.UTF8.GetString(host, 0, len < 0 ? host.Length : len);
        return ConnectAsync(manager, hostName, port, ref handle, time_out);
    }

    /// <summary>
    /// Returns true as soon as the thread starts. The real outcome arrives later as a Connect event
    /// whose isSuc is false on failure, with netId and ip left at 0.
    /// </summary>
    private static bool ConnectAsync(int manager, string host, ushort port, ref int handle, ulong time_out)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null || string.IsNullOrEmpty(host))
        {
            return false;
        }
        lock (mgr.locker)
        {
            handle = mgr.nextHandle++;
        }
        int connectHandle = handle;
        Thread thread = new Thread(() =>
        {
            IPAddress address;
            // A literal address is tried directly. Otherwise every resolved address is tried in
            // order by ConnectSocket.
            IPAddress[] addresses = IPAddress.TryParse(host, out address) ? new IPAddress[] { address } : ResolveHost(host);
            Socket socket = ConnectSocket(addresses, port, time_out);
            Connection conn = socket != null ? AddConnection(mgr, socket) : null;
            if (conn == null)
            {
                CloseSocket(socket);
                Enqueue(mgr, new NetEvent { type = NetEventType.Connect, isSuc = false, handle = connectHandle, port = port });
                return;
            }
            IPEndPoint remote = (IPEndPoint)socket.RemoteEndPoint;
            // ip is the address actually reached, converted by ToUInt, and an IPv6 peer gives 0.
            Enqueue(mgr, new NetEvent { type = NetEventType.Connect, isSuc = true, handle = connectHandle, netId = conn.netId, ip = ToUInt(remote.Address), port = port });
            StartReceive(mgr, conn);
        });
        thread.IsBackground = true;
        thread.Name = "NetConnect" + connectHandle;
        thread.Start();
        return true;
    }

    public static bool NetworkManager_Send(ref int manager, uint netid, byte[] data, int len)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null || data == null || len < 0 || len > data.Length)
        {
            return false;
        }
        Connection conn;
        lock (mgr.locker)
        {
            if (!mgr.connections.TryGetValue(netid, out conn))
            {
                return false;
            }
        }
        // Each frame is a 4-byte little-endian length followed by the first len bytes of data. For
        // example, len 300 (0x012C) gives the header 2C 01 00 00.
        byte[] frame = new byte[4 + len];
        frame[0] = (byte)len;
        frame[1] = (byte)(len >> 8);
        frame[2] = (byte)(len >> 16);
        frame[3] = (byte)(len >> 24);
        Buffer.BlockCopy(data, 0, frame, 4, len);
        try
        {
            lock (conn.sendLocker)
            {
                int sent = 0;
                while (sent < frame.Length)
                {
                    // Socket.Send may take fewer bytes than asked, so the loop goes on until the
                    // whole frame is out.
                    sent += conn.socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                }
            }
            return true;
        }
        catch (Exception e)
        {
            QLog.LogWarning("NetworkManager_Send netid {0} failed: {1}", netid, e.Message);
            // The connection stays registered and closedByUser stays false. Closing the socket
            // therefore ends its ReceiveLoop, which removes it and queues a Disconnect.
            CloseSocket(conn.socket);
            return false;
        }
    }

    // Closes the connection; the disconnect callback is for connections closed by the peer or by an error.
    public static void NetworkManager_Disconnect(ref int manager, uint netid)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return;
        }
        Connection conn;
        lock (mgr.locker)
        {
            if (!mgr.connections.TryGetValue(netid, out conn))
            {
                return;
            }
            // Removed before the close, so ReceiveLoop's Remove fails, and closedByUser also holds
            // back the event.
            mgr.connections.Remove(netid);
        }
        conn.closedByUser = true;
        CloseSocket(conn.socket);
    }

    /// <summary>
    /// Gives "address:port", with an IPv4-mapped address shown as plain IPv4, or "" for an unknown
    /// manager or netid.
    /// </summary>
    public static string NetworkManager_GetPeerName(int manager, uint netid)
    {
        Manager mgr = GetManager(manager);
        if (mgr == null)
        {
            return string.Empty;
        }
        lock (mgr.locker)
        {
            Connection conn;
            return mgr.connections.TryGetValue(netid, out conn) ? conn.peerName : string.Empty;
        }
    }

    /// <summary>
    /// Takes effect from the next Update call of every manager.
    /// </summary>
    public static void NetworkManager_SetFrameDealCount(int count)
    {
        s_frameDealCount = count;
    }

    public static void NetworkManager_SetPaused(int paused)
    {
        s_paused = paused != 0;
    }

    private static void Enqueue(Manager mgr, NetEvent ev)
    {
        lock (mgr.locker)
        {
            mgr.events.Enqueue(ev);
        }
    }

    private static Connection AddConnection(Manager mgr, Socket socket)
    {
        // Turns off Nagle's algorithm so small frames are sent at once. peerName is worked out
        // before the lock is taken. Null means the manager was stopped or is unknown, and the
        // caller then closes the socket.
        socket.NoDelay = true;
        Connection conn = new Connection();
        conn.socket = socket;
        IPEndPoint remote = socket.RemoteEndPoint as IPEndPoint;
        conn.peerName = remote == null ? string.Empty : new IPEndPoint(remote.Address.IsIPv4MappedToIPv6 ? remote.Address.MapToIPv4() : remote.Address, remote.Port).ToString();
        lock (mgr.locker)
        {
            if (!s_managers.ContainsKey(mgr.id) || mgr.stopped)
            {
                return null;
            }
            conn.netId = mgr.nextNetId++;
            mgr.connections[conn.netId] = conn;
        }
        return conn;
    }

    private static void StartReceive(Manager mgr, Connection conn)
    {
        Thread thread = new Thread(() => ReceiveLoop(mgr, conn));
        thread.IsBackground = true;
        thread.Name = "NetRecv" + conn.netId;
        thread.Start();
    }

    /// <summary>
    /// Each connection has its own thread blocked in Receive. The thread ends when the peer closes,
    /// a read throws, or a bad length arrives.
    /// </summary>
    private static void ReceiveLoop(Manager mgr, Connection conn)
    {
        byte[] header = new byte[4];
        try
        {
            while (true)
            {
                if (!ReadFull(conn.socket, header, 4))
                {
                    break;
                }
                // For example, the header bytes 10 00 00 00 give a length of 16. A set top bit in
                // the last byte makes len negative.
                int len = header[0] | (header[1] << 8) | (header[2] << 16) | (header[3] << 24);
                if (len < 0 || len > MAX_FRAME_LENGTH)
                {
                    QLog.LogError("NetManaInterface: bad frame length {0} on netid {1}", len, conn.netId);
                    break;
                }
                // A length of 0 gives an empty body. ReadFull returns true at once, so an empty
                // message is still queued.
                byte[] body = new byte[len];
                if (!ReadFull(conn.socket, body, len))
                {
                    break;
                }
                Enqueue(mgr, new NetEvent { type = NetEventType.Recv, netId = conn.netId, data = body });
            }
        }
        catch (Exception)
        {
        }
        // Disconnect is queued only if the connection was still registered and was not closed by
        // the user.
        CloseSocket(conn.socket);
        bool known;
        lock (mgr.locker)
        {
            known = mgr.connections.Remove(conn.netId);
        }
        if (known && !conn.closedByUser)
        {
            Enqueue(mgr, new NetEvent { type = NetEventType.Disconnect, netId = conn.netId });
        }
    }

    private static bool ReadFull(Socket socket, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            // Receive returns 0 once the peer has closed, and that counts as a failed read.
            int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    private static Socket ConnectSocket(IPAddress[] addresses, ushort port, ulong time_out)
    {
        // The timeout is in milliseconds, and 0 or anything above int.MaxValue becomes 30,000.
        // Each address gets a fresh socket, and any socket that is not returned is closed.
        int timeoutMs = time_out == 0 || time_out > int.MaxValue ? 30000 : (int)time_out;
        foreach (IPAddress address in addresses)
        {
            Socket socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult ar = socket.BeginConnect(address, port, null, null);
                if (ar.AsyncWaitHandle.WaitOne(timeoutMs))
                {
                    socket.EndConnect(ar);
                    if (socket.Connected)
                    {
                        return socket;
                    }
                }
                QLog.LogWarning("NetManaInterface: connect {0}:{1} timed out", address, port);
            }
            catch (Exception e)
            {
                QLog.LogWarning("NetManaInterface: connect {0}:{1} failed: {2}", address, port, e.Message);
            }
            CloseSocket(socket);
        }
        return null;
    }

    private static IPAddress[] ResolveHost(string host)
    {
        try
        {
            return Dns.GetHostAddresses(host);
        }
        catch (Exception e)
        {
            QLog.LogWarning("NetManaInterface: resolve {0} failed: {1}", host, e.Message);
            return new IPAddress[0];
        }
    }

    // IPv4 address as a number whose decimal text IPAddress.Parse reads back as the same address.
    private static uint ToUInt(IPAddress address)
    {
        if (address.IsIPv4MappedToIPv6)
        {
            address = address.MapToIPv4();
        }
        if (address.AddressFamily != AddressFamily.InterNetwork)
        {
            return 0;
        }
        byte[] b = address.GetAddressBytes();
        return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
    }

    private static void CloseSocket(Socket socket)
    {
        if (socket == null)
        {
            return;
        }
        try
        {
            // Shutdown can throw on a socket that is not connected or is already closed. It is
            // ignored so that Close still runs.
            socket.Shutdown(SocketShutdown.Both);
        }
        catch (Exception)
        {
        }
        socket.Close();
    }
}
