// Shared interfaces of the object pools and the orientation watchers.
using System;

// A pooled object that is reset when given back to its pool.
public interface IPooledObjSupporter
{
    void Reset();
}

public interface IObjectPool
{
    bool Initialize(Type objType, object[] cArgs, int minNum, int shrinkPoint);
    object RentObject();
    void GiveBackObject(int key);
    void Dispose();
}

public interface IOrientationWatchable
{
    void OnOrientationChanged(bool isPortrait);
}
