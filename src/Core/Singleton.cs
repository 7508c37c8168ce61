// The program's own Singleton<T> base: one instance of T, created on first use.
public class Singleton<T> where T : class, new()
{
    private static T s_instance;
    private static readonly object s_lock = new object();

    public static T Instance
    {
        get { return GetInstance(); }
    }

    public static T GetInstance()
    {
        // This is an unlocked fast path; CreateInstance checks again under the lock, so two
        // threads that both see null still create only one T.
        if (s_instance == null)
        {
            CreateInstance();
        }
        return s_instance;
    }

    public static void CreateInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
        }
    }

    public static void DestroyInstance()
    {
        lock (s_lock)
        {
            // The next Instance or GetInstance call builds a fresh T.
            s_instance = null;
        }
    }
}
