/*
 * Defines OpenItem, a value ordered by its f field, and PoolMonitor, a component that survives
 * scene loads and keeps a list of object pools with parallel lists of their names and counts.
 * Pools add themselves through AddObjectPoolIns. The monitor reads their counting properties and
 * calls ForceShrinkMin by name through reflection, so any registered object with those public
 * members works. GetLastPoolInfo refreshes the lists in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct OpenItem : IComparable<OpenItem>
{
    public int x;
    public int y;
    public int f;

    public OpenItem(int _x = 0, int _y = 0, int _f = 0)
    {
        x = _x;
        y = _y;
        f = _f;
    }

    /// <summary>
    /// Orders by f alone, ignoring x and y, so items with equal f compare as equal and a sort keeps
    /// no set order among them.
    /// </summary>
    public int CompareTo(OpenItem other)
    {
        if (f < other.f)
        {
            return -1;
        }
        if (f > other.f)
        {
            return 1;
        }
        return 0;
    }
}
/// <summary>
/// 池监视器 - 统计各个类对象池使用情况
/// </summary>
public class PoolMonitor : MonoBehaviour
{
    #region 字段 Field
    //----------- 对象池列表 --------------
    public List<System.Object> mObjectPoolList = new List<System.Object>(5);
    //----------- 对象池名称 --------------
    public List<string> mObjectPoolName = new List<string>(5);
    //----------- 对象池大小 --------------
    public List<int> mObjectPoolTotalCnt = new List<int>(5);
    //----------- 对象池空闲 --------------
    public List<int> mObjectPoolIdleCnt = new List<int>(5);
    //----------- 对象池使用 --------------
    public List<int> mObjectPoolUsedCnt = new List<int>(5);
    //----------- 对象池收缩值 --------------
    public List<int> MObjectPoolShrinkPoint = new List<int>(5);


    private static PoolMonitor _instance;
    #endregion

    #region 方法 function


    /// <summary>
    /// Creates the GameObject when none exists, marks it DontDestroyOnLoad and adds the monitor, so
    /// one monitor survives scene changes. A destroyed instance compares equal to null under
    /// Unity's check and is replaced.
    /// </summary>
    public static PoolMonitor GetInstance()
    {
        if(_instance == null)
        {
            GameObject go = new GameObject("ObjectPoolMonitor");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent(typeof(PoolMonitor)) as PoolMonitor;
        }
        return PoolMonitor._instance;
    }
    /// <summary>
    /// 添加对象池
    /// </summary>
    /// <param name="instance"></param>
    public void AddObjectPoolIns(System.Object instance)
    {
        // Appends to all six lists together, so index i in each list describes mObjectPoolList[i].
        // The used count is total minus idle, so 10 total and 4 idle record 6 used.
        mObjectPoolList.Add(instance);
        // get things init 
        string poolName = GetValueByReflection("PoolTypeName", instance) as string;
        int idle = (int)GetValueByReflection("IdleObjCount", instance);
        int total = (int)GetValueByReflection("TotalObjCount", instance);
        int shinkT = (int)GetValueByReflection("ShrinkPoint", instance);
        mObjectPoolName.Add(poolName);
        mObjectPoolIdleCnt.Add(idle);
        mObjectPoolTotalCnt.Add(total);
        mObjectPoolUsedCnt.Add(total - idle);
        this.MObjectPoolShrinkPoint.Add(shinkT);
    }

    /// <summary>
    /// 通过反射方式获取值
    /// </summary>
    /// <returns></returns>
    public object GetValueByReflection(string fieldName, System.Object instance)
    {
        // GetProperty finds public properties only. A missing name makes info null and GetValue
        // then throws, and the callers' int casts throw if the value is null.
        var info = instance.GetType().GetProperty(fieldName);

        return info.GetValue(instance, null);
    }
    /// <summary>
    /// 通过反射方法调用方法
    /// </summary>
    /// <param name="MethodName">方法名</param>
    /// <param name="instance">对象</param>
    public void CallMethodByReflection(string MethodName, System.Object instance)
    {
        // Finds a public method by name and invokes it with no arguments. If no such method
        // exists, info is null and the call throws.
        var info = instance.GetType().GetMethod(MethodName);
        info.Invoke(instance, null);
    }
    /// <summary>
    /// 获取最后池的信息
    /// </summary>
    public void GetLastPoolInfo()
    {
        for (int i = 0; i < this.mObjectPoolList.Count; i++)
        {
            System.Object obj = this.mObjectPoolList[i];
            // Null entries are skipped and keep their old values in the parallel lists.
            if (obj == null)
            {
                continue;
            }
            // get things init 摄取东西
            string poolName = GetValueByReflection("PoolTypeName", obj) as string;
            int idle = (int)this.GetValueByReflection("IdleObjCount", obj);
            int total = (int)this.GetValueByReflection("TotalObjCount", obj);
            int shinkT = (int)this.GetValueByReflection("ShrinkPoint", obj);
            this.mObjectPoolName[i] = poolName;
            this.mObjectPoolIdleCnt[i] = idle;
            this.mObjectPoolTotalCnt[i] = total;
            this.mObjectPoolUsedCnt[i] = total - idle;
            this.MObjectPoolShrinkPoint[i] = shinkT;
        }

    }

    public string GetPoolInfo(string pool_name)
    {
        for (int i = 0; i < this.mObjectPoolList.Count; i++)
        {
            System.Object obj = this.mObjectPoolList[i];
            if (obj == null)
            {
                continue;
            }
            // get things init 
            string poolName = GetValueByReflection("PoolTypeName", obj) as string;
            // Returns the first pool whose type name matches, formatted with its minimum size and
            // shrink point. Pools of the same type share a name, so later ones are never reached.
            // Returns null when nothing matches.
            if(poolName == pool_name)
            {
                return string.Format("最小池大小{0},收缩值{1}", GetValueByReflection("MinObjCount", obj).ToString(), GetValueByReflection("ShrinkPoint", obj).ToString());
            }
        }
        return null;
    }

    /// <summary>
    /// 所有对象池,清除回到初始大小
    /// </summary>
    public void ForceShrinkMin()
    {
        for (int i = 0; i < this.mObjectPoolList.Count; i++)
        {
            System.Object obj = this.mObjectPoolList[i];
            if (obj == null)
            {
                continue;
            }
            // For an ObjectPool<T>, this destroys every idle object and leaves rented ones in
            // place.
            CallMethodByReflection("ForceShrinkMin", obj);
        }
    }

    #endregion
}
