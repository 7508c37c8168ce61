/*
 * Generic pool of plain objects built with new T() and keyed by each instance's hash code. mObjMap
 * holds every live object and mIdleKeyStack holds the keys ready to rent. RentObject pops or
 * creates an object, and GiveBackObject pushes the key back, resets the object and may shrink the
 * pool once idle objects exceed the shrink point. Initialize registers the pool with PoolMonitor,
 * which reads the counting properties by name through reflection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using OPS.Obfuscator.Attribute;

public class ObjectPool<T>  : IObjectPool where T : new()
{
    public Dictionary<int, System.Object> mObjMap = new Dictionary<int, System.Object>();
    protected Stack<int> mIdleKeyStack = new Stack<int>();

    //properties
    [DoNotRenameAttribute]
    public string PoolTypeName { get { return mDestType != null ? mDestType.Name: string.Empty; } }
    public int MinObjCount { get { return mMinObjCount; } }
    /// <summary>
    /// PoolMonitor reads these properties, and MinObjCount, by their exact names through
    /// reflection, so renaming any of them breaks its lookups.
    /// </summary>
    [DoNotRenameAttribute]
    public int TotalObjCount { get { return mObjMap.Count; } }
    [DoNotRenameAttribute]
    public int IdleObjCount { get { return mIdleKeyStack.Count; } }
    [DoNotRenameAttribute]
    public int ShrinkPoint { get { return mShrinkPoint; } }

    // pool management info
    private bool mInited = false;
    protected Type mDestType;
    protected object[] mCtorArgs;
    private int mMinObjCount;
    private int mShrinkPoint;
    protected bool mSupportReset;

    // functions ------ ------ ------

    public bool Initialize(Type objType, object[] cArgs, int minNum, int shrinkPoint)
    {
        if (mInited)
            return false;
        // Registration happens before the fields below are set, so the monitor's first snapshot
        // shows an empty name and zero counts until GetLastPoolInfo refreshes it.
        PoolMonitor.GetInstance().AddObjectPoolIns(this);
        mInited = true;

        if (minNum < 1)
            minNum = 1;
        if (shrinkPoint < 1)
            shrinkPoint = 1;

        this.mDestType = objType;
        this.mCtorArgs = cArgs;
        this.mMinObjCount = minNum;
        this.mShrinkPoint = shrinkPoint;

        // if objType is assignble to IPooledObjSupporter then it support reset
        if (typeof(IPooledObjSupporter).IsAssignableFrom(objType))
        {
            mSupportReset = true;
        }

        InitIdleObjects();
        return true;
    }

    private void InitIdleObjects()
    {
        for (int i = 0; i < mMinObjCount; ++i)
        {
            var obj = CreateOneObject();
            if (obj != null)
            {
                mIdleKeyStack.Push(obj.GetHashCode());
            }
        }
    }

    // create one obj in pool use full property, call CreateInstens<T>
    protected virtual object CreateOneObject()
    {
        object newObj = null;
        try
        {
            // Instances always come from T's parameterless constructor, and mDestType only names
            // the pool in properties and logs.
            newObj = new T();
        }
        catch (System.Exception ex)
        {
            PrintPoolStatus();
            QLog.LogWarning("ObjectPool: {0} create instance failed!!!!!, ex = {1}",mDestType.ToString(), ex.ToString());
            return null;
        }

        if (newObj != null)
        {
            int newObjKey = newObj.GetHashCode();
            // On a hash clash the new instance is dropped without being registered, and creation
            // recurses to make another.
            if (mObjMap.ContainsKey(newObjKey))
            {
                QLog.LogWarning("ObjectPool Warning: Created two same hashCode object, this shoudn't be happen!!! type = {0}", mDestType);
                return CreateOneObject();
            }
            mObjMap.Add(newObjKey, newObj);
        }
        return newObj;
    }

    /// <summary>
    /// Virtual so a subclass can add teardown. An unknown key does nothing, and the idle stack is
    /// left to the caller.
    /// </summary>
    protected virtual void DestroyOneObject(int key)
    {
        object o = null;
        if (mObjMap.TryGetValue(key, out o) && o != null)
        {
            var disposableObj = o as IDisposable;
            if (disposableObj != null)
            {
                disposableObj.Dispose();
            }
            mObjMap.Remove(key);
        }
    }

    virtual public System.Object RentObject()
    {
        object o = null;
        // Keys whose objects have left mObjMap are skipped. A newly created object is registered
        // in mObjMap but not pushed, which marks it as rented.
        while (mIdleKeyStack.Count > 0)
        {
            int key = mIdleKeyStack.Pop();
            if (mObjMap.TryGetValue(key, out o) && o != null)
                break;
        }

        if (o == null)
        {
            o = CreateOneObject();
        }
        return o;
    }

    // this method called by PooledObj which just be destroied
    virtual public void GiveBackObject(int key)
    {
        // A key that is already idle counts as a double return, so it is logged and ignored.
        // Unknown keys are ignored without a log.
        if (mIdleKeyStack.Contains(key))
        {
            QLog.LogWarning("ObjectPool GiveBackObject failed, check object had been destroyed multiply times or not. key={0}, type={1}", key, mDestType);
            QLog.Log("GiveBackObject lua stack track as follow:");
            return;
        }
        object o = null;
        if (mObjMap.TryGetValue(key, out o) && o != null)
        {
            mIdleKeyStack.Push(key);
            // if this object supports reset, reset it
            if (mSupportReset)
            {
                var resetter = o as IPooledObjSupporter;
                resetter.Reset();
            }
            if (CanShrink())
            {
                Shrink();
            }
        }
    }

    /// <summary>
    /// Returns the object for a key whether it is rented or idle, or null if the pool does not hold
    /// it.
    /// </summary>
    public object GetObjByKey(int key)
    {
        object o = null;
        mObjMap.TryGetValue(key, out o);
        return o;
    }

    protected bool CanShrink()
    {
        return IdleObjCount > mShrinkPoint;
    }

    // destroy half of the objs
    protected void Shrink()
    {
        // Example: shrinkPoint 10, minimum 3, and 11 idle out of 15 total give a goal of 5, so
        // seven objects are destroyed and 4 stay idle. The minimum check can end the loop sooner.
        int shrinkGoal = mShrinkPoint / 2; // this a practical value from my study
        while (mIdleKeyStack.Count > 0)
        {
            int key = mIdleKeyStack.Pop();
            DestroyOneObject(key);
            if (IdleObjCount < shrinkGoal
                || TotalObjCount <= mMinObjCount)
            {
                break;
            }
        }
    }

    [DoNotRenameAttribute]
    public void ForceShrinkMin()
    {
        Debug.Log("ForceShrinkMin " + GetType().ToString());
        while (mIdleKeyStack.Count > 0)
        {
            int key = mIdleKeyStack.Pop();
            DestroyOneObject(key);
        }
    }

    // destroy all the items in the pool, use when clean
    public void Dispose()
    {
        // dispose all objs, include idle and active items, mayby not a good implement
        foreach (var key in new List<int>(mObjMap.Keys))
        {
            // The keys are copied because DestroyOneObject removes entries during the loop.
            DestroyOneObject(key);
        }
        mObjMap.Clear();
        mIdleKeyStack.Clear();
    }

    public void PrintPoolStatus()
    {
        QLog.Log("Object Type:{0} -> (Current:{1} /Idle:{2})", mDestType.ToString(), TotalObjCount, IdleObjCount);
    }
}
