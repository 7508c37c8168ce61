// Network: two NetManagers (one listening, one connecting) or a plain socket peer on 127.0.0.1, driven from Lua through
// NetManagerWrap and ProtocalWrap as the game drives them; Lua's OnNetRecv/OnNetAsyncConnected/OnNetDisconnect receive.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

public class NetworkTests
{
    // Globals of the game's protocol (OnNetRecv and friends) plus a table nt holding both managers and what Lua saw.
    private const string Setup = @"
nt = { connected = {}, disc = {}, handlers = {}, count = 0 }
nt.server = NetManager.New()
nt.server:OnInit() nt.server:Start()
nt.client = NetManager.GetInstance()
nt.client:OnInit() nt.client:Start()
function nt.tick() nt.server:Update() nt.client:Update() end
function nt.join(t)
    local o = {}
    for i, v in ipairs(t) do o[i] = type(v) == 'number' and string.format('%.17g', v) or tostring(v) end
    return table.concat(o, ',')
end
function OnNetAsyncConnected(ok, handle, netid) nt.connected[handle] = { ok = ok, netid = netid } end
function OnNetDisconnect(netid) table.insert(nt.disc, netid) end
function OnNetRecv(msgtype, netid) nt.count = nt.count + 1 local h = nt.handlers[msgtype] if h then h(netid) end end
";

    private static LuaScriptMgr Start()
    {
        TestWorld.Reset();
        LuaScriptMgr lua = TestWorld.Lua();
        lua.DoString(Setup);
        // This routes received messages to OnNetRecv.
        ProtocalAnalyze.RegisterRecvCallback();
        return lua;
    }

    private static void Stop(LuaScriptMgr lua)
    {
        // Protocal's state is static; encoding started in one test would otherwise carry into the
        // next.
        lua.DoString(@"Protocal.StopEncode() nt.client:SetPaused(0) nt.client:SetFrameDealCount(0)
            nt.client:Stop() nt.server:Stop() NetManager.DestroyInstance()
            nt, OnNetRecv, OnNetDisconnect, OnNetAsyncConnected = nil, nil, nil, nil");
    }

    private static object Eval(LuaScriptMgr lua, string expr)
    {
        return lua.lua.DoString("return " + expr)[0];
    }

    // Runs frames, ticking both managers from Lua after each, until the Lua condition holds (at most about 5 s).
    private static void Until(LuaScriptMgr lua, string condition)
    {
        for (int i = 0; i < 500; i++)
        {
            TestWorld.Frames(1);
            lua.CallLuaFunction("nt.tick");
            // true.Equals also covers a nil or non-boolean result.
            if (true.Equals(Eval(lua, condition)))
            {
                return;
            }
            // The sleep gives socket I/O time: 500 tries of 10 ms make about 5 s.
            Thread.Sleep(10);
        }
        Assert.True(false, "timed out waiting for " + condition);
    }

    private static int FreePort()
    {
        // Port 0 makes the system pick a free port; the listener is stopped so a manager can bind
        // it.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void LuaMessageWrittenByProtocalIsReadBackByTheListeningManagerAndItsReplyByLua()
    {
        LuaScriptMgr lua = Start();
        try
        {
            // The 'F' field reads this file from persistent data and sends its bytes.
            File.WriteAllBytes(Path.Combine(TestWorld.PersistentData, "up.bin"), new byte[] { 1, 0, 2, 255 });
            int port = FreePort();
            lua.DoString(string.Format("nt.listen = nt.server:Listen({0}, 8, '127.0.0.1') nt.handle = nt.client:ConnectAsyn('127.0.0.1', {0}, 3000)", port));
            Assert.True(Convert.ToInt32(Eval(lua, "nt.listen")) >= 0);
            Until(lua, "nt.connected[nt.handle] ~= nil");
            lua.DoString(@"
Protocal.SetFileSavePath('netfiles') Protocal.SetFileSaveFormate('bin')
nt.handlers[100] = function(sid)
    nt.peer = nt.server:GetPeerName(sid)
    nt.req = { Protocal.ReadFMT('iIhHcClLfds8Fi') }
    Protocal.WriteBegin(101)
    Protocal.WriteFMT('iIhHcClLfds8Fi', nt.req[1], nt.req[2], nt.req[3], nt.req[4], nt.req[5], nt.req[6], nt.req[7],
        nt.req[8], nt.req[9], nt.req[10], nt.req[11], 'netfiles/' .. nt.req[12], nt.req[13])
    nt.sent = nt.server:Send(sid, Protocal.g_write_msg, Protocal.g_cur_write_length)
end
nt.handlers[101] = function(cid)
    nt.reply_netid = cid
    nt.reply = { Protocal.ReadInt(0), Protocal.ReadUint(), Protocal.ReadShort(0), Protocal.ReadUshort(), Protocal.ReadChar(0),
        Protocal.ReadUchar(), Protocal.ReadLong(0), Protocal.ReadUlong(), Protocal.ReadFloat(0), Protocal.ReadDouble(),
        Protocal.ReadString(0, 8) }
    nt.file = Protocal.ReadFileHelp()
    nt.last = Protocal.ReadInt()
    Protocal.g_read_msg_length = 4
    nt.again = Protocal.ReadInt()
end
local c = nt.connected[nt.handle]
assert(c.ok, 'connected')
Protocal.WriteBegin(100)
Protocal.WriteFMT('iIhHcClLfds8Fi', -5, 4000000000, -300, 60000, -7, 200, -1234567890123, 9000000000000, 1.5, 3.25, 'hi', 'up.bin', 77)
Protocal.Send(c.netid)");
            Until(lua, "nt.last ~= nil");

            // Values past the signed ranges (4000000000, 60000, 200, 9000000000000) check the
            // unsigned fields; 1.5 and 3.25 are exact as floats.
            const string fields = "-5,4000000000,-300,60000,-7,200,-1234567890123,9000000000000,1.5,3.25,hi";
            Assert.Equal(fields + ",77", Eval(lua, "nt.join({ table.unpack(nt.req, 1, 11) }) .. ',' .. nt.req[13]"));
            Assert.Equal(true, Eval(lua, "nt.sent"));
            Assert.Equal(fields, Eval(lua, "nt.join(nt.reply)"));
            Assert.Equal(77L, Convert.ToInt64(Eval(lua, "nt.last")));
            Assert.Equal(-5L, Convert.ToInt64(Eval(lua, "nt.again")));
            Assert.Equal(true, Eval(lua, "nt.reply_netid == nt.connected[nt.handle].netid"));
            Assert.StartsWith("127.0.0.1:", (string)Eval(lua, "nt.peer"));
            string saved = Path.Combine(TestWorld.PersistentData, "netfiles", (string)Eval(lua, "nt.file"));
            Assert.Equal(new byte[] { 1, 0, 2, 255 }, File.ReadAllBytes(saved));
        }
        finally
        {
            Stop(lua);
        }
    }

    [Fact]
    public void EncryptedMessageGoesOutEncryptedAndItsEchoIsReadBackByLua()
    {
        LuaScriptMgr lua = Start();
        TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
        peer.Start();
        try
        {
            int port = ((IPEndPoint)peer.LocalEndpoint).Port;
            lua.DoString(string.Format("nt.handle = nt.client:ConnectAsyn('127.0.0.1', {0}, 3000)", port));
            using (Socket s = peer.AcceptSocket())
            {
                Until(lua, "nt.connected[nt.handle] ~= nil");
                lua.DoString(@"
nt.handlers[200] = function(cid) nt.back = { Protocal.ReadFMT('is4') } end
Protocal.StartEncode()
Protocal.WriteBegin(200)
Protocal.WriteInt(42) Protocal.WriteString('ok', 4)
Protocal.Send(nt.connected[nt.handle].netid)");
                s.ReceiveTimeout = 5000;
                byte[] head = Receive(s, 4);
                int len = BitConverter.ToInt32(head, 0);
                // The length prefix says 16 bytes, though the plain message is 12.
                Assert.Equal(16, len);
                byte[] body = Receive(s, len);
                byte[] plain = { 200, 0, 0, 0, 42, 0, 0, 0, (byte)'o', (byte)'k', 0, 0 };
                // The plain layout is the type 200, the int 42 and "ok" padded to 4; the body must
                // not carry it in the clear.
                Assert.NotEqual(plain, SubArray(body, 12));
                // The same frame is echoed back for the client to decrypt.
                s.Send(head);
                s.Send(body);
                Until(lua, "nt.back ~= nil");
                Assert.Equal("42,ok", Eval(lua, "nt.join(nt.back)"));
                // A frame that fails to decrypt reaches no handler: only the echo sent after it does.
                long count = Convert.ToInt64(Eval(lua, "nt.count"));
                lua.DoString("nt.back = nil");
                s.Send(head);
                // A zero-filled body of the same length fails to decrypt.
                s.Send(new byte[len]);
                s.Send(head);
                s.Send(body);
                Until(lua, "nt.back ~= nil");
                Assert.Equal(count + 1, Convert.ToInt64(Eval(lua, "nt.count")));
            }
        }
        finally
        {
            peer.Stop();
            Stop(lua);
        }
    }

    [Fact]
    public void XxteaMatchesTheReferenceAndRefusesMalformedInput()
    {
        byte[] data = System.Text.Encoding.UTF8.GetBytes("Hello World! 你好，中国！");
        int len;
        IntPtr enc = CommonInterface.xxtea_encrypt(data, data.Length, "1234567890", out len);
        byte[] cipher = new byte[len];
        Marshal.Copy(enc, cipher, 0, len);
        Assert.Equal("QncB1C0rHQoZ1eRiPM4dsZtRi9pNrp7sqvX76cFXvrrIHXL6", Convert.ToBase64String(cipher));
        IntPtr dec = CommonInterface.xxtea_decrypt(enc, len, "1234567890", out len);
        byte[] back = new byte[len];
        Marshal.Copy(dec, back, 0, len);
        Assert.Equal(data, back);
        // The native buffers are freed only after their bytes are copied out.
        CommonInterface.xxtea_free(enc);
        CommonInterface.xxtea_free(dec);

        GCHandle pin = GCHandle.Alloc(cipher, GCHandleType.Pinned);
        try
        {
            // A cipher cut to 6 bytes is refused.
            Assert.Equal(IntPtr.Zero, CommonInterface.xxtea_decrypt(pin.AddrOfPinnedObject(), 6, "1234567890", out len));
            Assert.Equal(IntPtr.Zero, CommonInterface.xxtea_decrypt2(pin.AddrOfPinnedObject(), cipher.Length, out len));
        }
        finally
        {
            pin.Free();
        }
    }

    [Fact]
    public void ConnectsByHostNameNumberAndAddressAndAPeerCloseReachesOnNetDisconnect()
    {
        LuaScriptMgr lua = Start();
        try
        {
            int port = FreePort();
            // Nothing listens on this port, so the connection is refused.
            int closed = FreePort();
            lua.DoString(string.Format(@"
assert(nt.server:Listen({0}, 8, '') >= 0)
nt.byname = nt.client:ConnectAsyn('localhost', {0}, 3000)
nt.bynumber = nt.client:Connect(2130706433, {0}, 3000)
nt.refused = nt.client:ConnectAsynByDotted('127.0.0.1', {1}, 3000)
nt.handlers[300] = function(sid) nt.server:Disconnect(sid) end", port, closed));
            Until(lua, "nt.connected[nt.byname] ~= nil and nt.connected[nt.bynumber] ~= nil and nt.connected[nt.refused] ~= nil");
            Assert.Equal(true, Eval(lua, "nt.connected[nt.byname].ok and nt.connected[nt.bynumber].ok"));
            Assert.Equal(false, Eval(lua, "nt.connected[nt.refused].ok"));

            lua.DoString("Protocal.WriteBegin(300) Protocal.Send(nt.connected[nt.byname].netid)");
            Until(lua, "#nt.disc > 0");
            Assert.Equal(true, Eval(lua, "#nt.disc == 1 and nt.disc[1] == nt.connected[nt.byname].netid"));
            // Sending on a connection that is gone returns false.
            Assert.Equal(false, Eval(lua, "nt.client:Send(nt.disc[1], 'x', 1)"));
        }
        finally
        {
            Stop(lua);
        }
    }

    [Fact]
    public void PauseHoldsMessagesBackAndFrameDealCountLimitsThemPerUpdate()
    {
        LuaScriptMgr lua = Start();
        try
        {
            int port = FreePort();
            lua.DoString(string.Format("nt.server:Listen({0}, 8, '127.0.0.1') nt.handle = nt.client:ConnectAsyn('127.0.0.1', {0}, 3000)", port));
            Until(lua, "nt.connected[nt.handle] ~= nil");
            lua.DoString(@"nt.client:SetPaused(1)
for i = 1, 3 do Protocal.WriteBegin(400) Protocal.WriteFMT('i', i) Protocal.Send(nt.connected[nt.handle].netid) end");
            for (int i = 0; i < 30; i++)
            {
                TestWorld.Frames(1);
                lua.CallLuaFunction("nt.tick");
                Thread.Sleep(10);
            }
            Assert.Equal(0L, Convert.ToInt64(Eval(lua, "nt.count")));

            lua.DoString("nt.client:SetPaused(0) nt.client:SetFrameDealCount(1)");
            for (int i = 1; i <= 3; i++)
            {
                // Messages already received are handed out one per Update, so no frame needs to
                // run.
                lua.CallLuaFunction("nt.tick");
                Assert.Equal((long)i, Convert.ToInt64(Eval(lua, "nt.count")));
            }
        }
        finally
        {
            Stop(lua);
        }
    }

    [Fact]
    public void ConnectingToAHostNameThatDoesNotResolveReturnsMinusOne()
    {
        LuaScriptMgr lua = Start();
        try
        {
            Assert.Equal(-1L, Convert.ToInt64(Eval(lua, "nt.client:ConnectAsyn('no-such-host.invalid', 80, 1000)")));
        }
        finally
        {
            Stop(lua);
        }
    }

    private static byte[] Receive(Socket s, int count)
    {
        byte[] buf = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = s.Receive(buf, read, count - read, SocketFlags.None);
            Assert.True(n > 0, "peer closed");
            read += n;
        }
        return buf;
    }

    private static byte[] SubArray(byte[] a, int count)
    {
        byte[] r = new byte[count];
        Array.Copy(a, r, count);
        return r;
    }

    [Fact]
    public void AnOverlongFixedWidthStringKeepsTheFieldsAfterItInPlace()
    {
        TestWorld.Reset();
        LuaScriptMgr lua = TestWorld.Lua();
        lua.DoString("Protocal.WriteBegin(300) Protocal.WriteFMT('s2i', 'abc', 7) Protocal.WriteString('xyz', 2) Protocal.WriteInt(9)");
        // 's2i' cuts 'abc' to 2 bytes, so 7 sits at offset 6 after the 4-byte type; 'xyz' cut to 2
        // fills 10 and 11, 9 sits at 12, and the length is 16.
        Assert.Equal(16, Protocal.g_cur_write_length);
        Assert.Equal(7, BitConverter.ToInt32(Protocal.g_write_msg, 6));
        Assert.Equal(9, BitConverter.ToInt32(Protocal.g_write_msg, 12));
    }

    [Fact]
    public void TwoFilesReadInOneFrameAreSavedUnderTwoNames()
    {
        TestWorld.Reset();
        Protocal.g_cur_savefile_path = TestWorld.PersistentData;
        // Two file records, each a 4-byte length of 1 followed by one byte, read from position 0.
        Array.Copy(new byte[] { 1, 0, 0, 0, 10, 1, 0, 0, 0, 20 }, Protocal.g_read_msg, 10);
        Protocal.g_read_msg_length = 0;
        string a = Protocal.ReadFileHelp();
        string b = Protocal.ReadFileHelp();
        // Two files read in the same frame need different names, or the second would overwrite the
        // first.
        Assert.NotEqual(a, b);
        Assert.Equal(new byte[] { 10 }, File.ReadAllBytes(Path.Combine(TestWorld.PersistentData, a)));
    }
}
