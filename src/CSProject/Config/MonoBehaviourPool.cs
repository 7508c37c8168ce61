/*
 * Pools components of one MonoBehaviour type, each on its own GameObject and keyed by the
 * component's hash code. objMap holds every live object, rented or idle, and idleKeyStack holds
 * the keys that are free to rent. RentObject pops a key and activates its object. GiveBackObject
 * pushes the key back, resets and deactivates the object, and shrinks the pool once idle objects
 * exceed shrinkPoint. Initialize must run first to set the type and prefill the minimum number of
 * idle objects.
 */
#pragma warning disable 67

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class MonoBehaviourPool : IObjectPool
{
    // delegates
    public event CallBackObjPool PoolShrinked;    // call back when pool's obj reach it's shrink count
    public event CallBackObjPool MemoryUseOut;    // call back when pool can't create more object

    // members ------ ------ ------
    private string mName = string.Empty;
    private Dictionary<int, System.Object> objMap = new Dictionary<int, System.Object>();
    private Stack<int> idleKeyStack = new Stack<int>();

    // properties
    public int curObjCount { get { return objMap.Count; } }
    public int idleObjCount { get { return idleKeyStack.Count; } }

    // pool management info
    private bool inited = false;
    private Type destType;
    private int minObjCount;
    private int shrinkPoint;
    private bool supportReset;
    private GameObject mParent;

    /// <summary>
    /// Interface entry point that forwards to the overload below with no parent and the default
    /// object name.
    /// </summary>
    public bool Initialize(Type objType, object[] cArgs, int minNum, int shrinkPoint)
    {
        return Initialize(objType, minNum, shrinkPoint, null);
    }

    public bool Initialize(Type objType, int minNum, int shrinkPoint, GameObject parent = null, string name = "GameObj")
    {
        // Only the first call configures the pool, and later calls return false and change
        // nothing. Counts below 1 are raised to 1, so prefill always attempts at least one object.
        if (inited)
            return false;
        inited = true;

        if (minNum < 1)
            minNum = 1;
        if (shrinkPoint < 1)
            shrinkPoint = 1;

        this.destType = objType;
        this.minObjCount = minNum;
        this.shrinkPoint = shrinkPoint;

        // if objType is assignble to IPooledObjSupporter then it support reset
        if (typeof(IPooledObjSupporter).IsAssignableFrom(objType))
        {
            supportReset = true;
        }
        mParent = parent;
        mName = name;
        InitIdleObjects();

        return true;
    }

    private void InitIdleObjects()
    {
        for (int i = 0; i < minObjCount; ++i)
        {
            var obj = CreateOneObject();
            if (obj != null)
            {
                idleKeyStack.Push(obj.GetHashCode());
            }
        }
    }

    private object CreateOneObject()
    {
        System.Object newObj = null;
        try
        {
            // Each object gets its own GameObject, parented under mParent when one is set, and
            // stays inactive until rented. A failure here is logged and yields null.
            var tmp = new GameObject(mName);
            var t = tmp.transform;
            if (mParent != null)
                t.parent = mParent.transform;
            newObj = tmp.AddComponent(destType);
            tmp.SetActive(false);
        }
        catch (System.Exception ex)
        {
            QLog.LogWarning("MonoBahaviourPool: create gameobject failed!!!!!, ex = {0}", ex.ToString());
            return null;
        }

        if (newObj != null)
        {
            // Callers must pass this same hash-code key back to GiveBackObject. Dictionary.Add
            // throws if the key is already present.
            int newObjKey = newObj.GetHashCode();
            objMap.Add(newObjKey, newObj);
        }
        return newObj;
    }

    /// <summary>
    /// Disposes the object if it is IDisposable, removes it from objMap and destroys its
    /// GameObject, and an unknown key does nothing. idleKeyStack is not touched, so callers pop the
    /// key first (Shrink) or clear the stack afterwards (Dispose).
    /// </summary>
    private void DestroyOneObject(int key)
    {
        object o = null;
        if (objMap.TryGetValue(key, out o) && o != null)
        {
            var disposableObj = o as System.IDisposable;
            if (disposableObj != null)
            {
                disposableObj.Dispose();
            }
            objMap.Remove(key);
            var mono = o as UnityEngine.MonoBehaviour;
            if (mono != null)
            {
                UnityEngine.Object.Destroy(mono.gameObject);
            }
            else
            {
                QLog.LogWarning("MonoBehaviourPool DestroyOneObject error");
            }
        }
    }

    public object RentObject()
    {
        object o = null;
        // Keys whose objects are no longer in objMap are popped and skipped. When no idle object
        // remains, a new one is created. It goes into objMap but not onto the stack, which marks
        // it as rented.
        while (idleKeyStack.Count > 0)
        {
            var key = idleKeyStack.Pop();
            if (objMap.TryGetValue(key, out o) && o != null)
                break;
        }

        if (o == null)
        {
            o = CreateOneObject();
        }

        if (o != null)
        {
            var mono = o as UnityEngine.MonoBehaviour;
            if (mono != null)
            {
                mono.gameObject.SetActive(true);
            }
        }
        return o;
    }

    public void GiveBackObject(int key)
    {
        // A key that is already idle is ignored, so a double return cannot stack the same object
        // twice. Keys not in objMap are also ignored. Contains scans the whole stack.
        if (idleKeyStack.Contains(key))
        {
            return;
        }

        object o = null;
        if (objMap.TryGetValue(key, out o) && o != null)
        {
            idleKeyStack.Push(key);
            if (supportReset)
            {
                var resetter = o as IPooledObjSupporter;
                resetter.Reset();
            }
            var mono = o as UnityEngine.MonoBehaviour;
            if (mono != null)
            {
                mono.gameObject.SetActive(false);
            }
            if (CanShrink())
            {
                Shrink();
            }
        }
    }

    /// <summary>
    /// Example: with shrinkPoint 10, the return that makes 11 objects idle triggers Shrink.
    /// </summary>
    private bool CanShrink()
    {
        return idleObjCount > shrinkPoint;
    }

    // destroy half of the objs
    private void Shrink()
    {
        // Integer half of shrinkPoint. Example: shrinkPoint 10, minimum 3, and 11 idle out of 15
        // total give a goal of 5, so seven objects are destroyed and 4 idle remain out of 8 total.
        // With shrinkPoint 1 the goal is 0, so only the minimum or an empty stack ends the loop.
        var shrinkGoal = shrinkPoint / 2; // this a practical value from my study
        while (idleKeyStack.Count > 0)
        {
            var key = idleKeyStack.Pop();
            DestroyOneObject(key);
            if (idleObjCount < shrinkGoal || curObjCount <= minObjCount)
            {
                break;
            }
        }

        if (PoolShrinked != null)
        {
            PoolShrinked();
        }
    }

    // destroy all the items in the pool, use when clean
    public void Dispose()
    {
        // dispose all objs, include idle and active items, mayby not a good implement
        foreach (var key in new List<int>(objMap.Keys))
        {
            // The keys are copied first because DestroyOneObject removes entries during the loop.
            // Rented objects are destroyed as well.
            DestroyOneObject(key);
        }
        objMap.Clear();
        idleKeyStack.Clear();
    }
}
