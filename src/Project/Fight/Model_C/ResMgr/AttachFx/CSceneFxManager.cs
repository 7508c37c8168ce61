/// <summary>
/// Singleton that rents SceneFx objects from a pool initialised with 10 and 10, gives them back by
/// hash code, and adds a static GetInstance that forwards to the Singleton accessor.
/// </summary>
public class CSceneFxManager : Singleton<CSceneFxManager>
{
    public static CSceneFxManager GetInstance()
    {
        return Singleton<CSceneFxManager>.GetInstance();
    }

    ObjectPool<SceneFx> mSceneFxPool = new ObjectPool<SceneFx>();

    public CSceneFxManager()
    {
        mSceneFxPool.Initialize(typeof(SceneFx), null, 10, 10);
    }

    public SceneFx CreateSceneFx()
    {
        return mSceneFxPool.RentObject() as SceneFx;
    }

    public void DestroySceneFx(SceneFx sfx)
    {
        mSceneFxPool.GiveBackObject(sfx.GetHashCode());
    }
}
