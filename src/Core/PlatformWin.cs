// Stand-in for the Windows window host of the platform layer, named by the code as its own: there is no window to maximize here.
public class PlatformWin : Singleton<PlatformWin>
{
    public void SetWindowMaximize()
    {
        QLog.Log("PlatformWin: no window to maximize");
    }
}
