/// <summary>
/// Singleton that rents AttachedFX objects from a pool initialised with 50 and 100, and gives each
/// back by its hash code.
/// </summary>
public class CAttachedFxManager : Singleton<CAttachedFxManager>
{
    ObjectPool<AttachedFX> mAttachedFxPool = new ObjectPool<AttachedFX>();

    public CAttachedFxManager()
    {
        mAttachedFxPool.Initialize(typeof(AttachedFX), null, 50, 100);
    }

    public AttachedFX CreateAttachedFx()
    {
        return mAttachedFxPool.RentObject() as AttachedFX;
    }

    public void DestroyAttachedFx(AttachedFX afx)
    {
        mAttachedFxPool.GiveBackObject(afx.GetHashCode());
    }
}
