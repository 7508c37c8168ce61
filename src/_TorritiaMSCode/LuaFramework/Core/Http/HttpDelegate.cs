// Callback HttpManager gives the platform SDK: result (1 ok, -1 failed), response text, its length, and a flag.
namespace PlatformWinVirtual
{
    /// <summary>
    /// Changing this signature breaks every method bound to it as a callback.
    /// </summary>
    public delegate void HttpDelegate(int result, string content, int length, bool flag);
}
