// Stand-in for the platform's message host (privacy dialog, web log, log upload, platform HTTP answers), named by the code as its own: with no platform, nothing is sent and no answer comes.
using LuaInterface;

public class PlatformMsgHandler : Singleton<PlatformMsgHandler>
{
    // No platform asks for a privacy confirmation: it stays false until the Lua side or the states set it.
    public static bool privacyConfirm = false;
    public static bool is_open_buggly = false;

    private static LuaFunction s_http_callback;

    public static void Init()
    {
        QLog.Log("PlatformMsgHandler: no platform");
    }

    // Lua's handler for the platform's HTTP answers; kept, but no platform answers.
    public static void SetHttpCallBack(LuaFunction callback)
    {
        if (s_http_callback != null && s_http_callback != callback)
        {
            s_http_callback.Dispose();
        }
        s_http_callback = callback;
    }

    public static void WebLog()
    {
        QLog.Log("PlatformMsgHandler: web log of the first start - no platform");
    }

    public void StartPostUpload(string platUserName)
    {
        QLog.Log("PlatformMsgHandler: log upload for {0} - no platform", platUserName);
    }
}
