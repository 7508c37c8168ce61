/*
 * Declares Cdecl callback signatures that native code can call through marshalled function
 * pointers for accept, connect, disconnect and receive events.
 */
namespace NetInterface
{
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DelegateAccept();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DelegateConnect(bool is_suc, int handle, uint net_id, uint ip, ushort port);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DelegateDisconnect(uint netid);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DelegateRecv(uint netid, System.IntPtr msg, int length);
}
