// Stand-in for the platform SDK host (sign-in, store, device events), named by the code as its own: here there is no platform, so nothing signs in, nothing is bought, and calls answer "".
public class PlatformSDK : Singleton<PlatformSDK>
{
    private bool m_inited = false;

    public void Init()
    {
        m_inited = true;
        QLog.Log("PlatformSDK: no platform");
    }

    public void Update()
    {
    }

    // Reports and queries go to the platform; with none, they are logged and answer "".
    public string CallPlatformFunc(string funcName, string param, string extra = "")
    {
        QLog.Log("PlatformSDK: {0}({1}) - no platform{2}", funcName, param, m_inited ? "" : " (not inited)");
        return string.Empty;
    }

    public void OnStartLuaDone()
    {
        CallPlatformFunc("start_lua_done", string.Empty);
    }

    public void QuitGame()
    {
        CallPlatformFunc("quit_game", string.Empty);
    }
}
