/*
 * Keeps one process-wide registry that maps a model's full resource path to a TemplateFactory,
 * plus one shared GameObjectPool for finished model instances. Callers create or look up factories
 * by name and produce objects through them. OnUpdate ticks every factory, removes those that
 * CheckNeedDestroy reports as unused too long (clearing their pooled instances first), and then
 * merges factories that were created while that tick was running. Instances go back through
 * AddInstaceToPool and come out through GetInstaceFromPool. Init must run before any other member
 * is used, which GetInstance does on first access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TemplateFactoryManager : MonoBehaviour
{
    /// <summary>
    /// Lazily builds a GameObject that survives scene loads, attaches this component to it and
    /// calls Init once; every later call returns that same instance.
    /// </summary>
    public static TemplateFactoryManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject gameObject = new GameObject("TemplateFactoryManager");
            GameObject.DontDestroyOnLoad(gameObject);
            _instance = gameObject.AddComponent(typeof(TemplateFactoryManager)) as TemplateFactoryManager;
            _instance.Init();
        }
        return _instance;
    }

    public void Init()
    {
        mTemplateFactoryMap = new Dictionary<string, TemplateFactory>();
        // Objects the pool evicts are passed to ReleaseModelInstance, which destroys them; 60 is
        // handed to the pool as given.
        mModelInstacePool = new GameObjectPool(new GameObjectPool.ReleaseCacheHandle(ReleaseModelInstance), 60);
        mDelKey = new List<string>();
        mMaxCacheTime = CommonConst.TemplateFactoryCacheTime;

        mTmpTemplateFactoryList = new List<TemplateFactory>();
        mIsUpdating = false;
    }

    /// <summary>
    /// Works in three phases: tick every factory and collect the keys of expired ones, remove those
    /// factories, then move pending factories into the map. Keys are collected first because
    /// removing from a Dictionary while enumerating it throws.
    /// </summary>
    public void OnUpdate()
    {
        if(mTemplateFactoryMap.Count > 0)
        {
            // While this flag is set, CreateTemplateFactory queues new factories in
            // mTmpTemplateFactoryList instead of adding them to the map being enumerated.
            mIsUpdating = true;
            mDelKey.Clear();

            using(var enumerator = mTemplateFactoryMap.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    KeyValuePair<string, TemplateFactory> item = enumerator.Current;
                    TemplateFactory tf = item.Value;
                    tf.Update();

                    //移除一段时间没有使用的对象工厂
                    if(tf.CheckNeedDestroy(mMaxCacheTime))
                    {
                        mDelKey.Add(enumerator.Current.Key);
                    }
                }
            }
            mIsUpdating = false;
        }

        if (mDelKey.Count > 0)
        {
            for (int i = 0; i < mDelKey.Count; ++i)
            {
                string key = mDelKey[i];
                // The factory is read before its key is removed, so its pooled instances can be
                // cleared and it can be destroyed afterwards.
                TemplateFactory tf = mTemplateFactoryMap[key];
                mTemplateFactoryMap.Remove(mDelKey[i]);
                ClearInstancePoolByKey(tf.GetTemplateKey());
                tf.Destroy();
            }

            mDelKey.Clear();
        }

        // Pending factories join the map only after enumeration has ended; if the key is already
        // present, the map keeps its existing factory and the pending one is not added.
        if (mTmpTemplateFactoryList.Count > 0)
        {
            for (int i = 0; i < mTmpTemplateFactoryList.Count; ++i)
            {
                TemplateFactory tf = mTmpTemplateFactoryList[i];
                if(tf != null && !mTemplateFactoryMap.ContainsKey(tf.GetTemplateKey()))
                {
                    mTemplateFactoryMap.Add(tf.GetTemplateKey(), tf);
                }
            }

            mTmpTemplateFactoryList.Clear();
        }
    }

    /// <summary>
    /// Returns null for a null or empty name, the mapped factory if the name is already known, and
    /// otherwise a new factory. Only the map is checked here, not the pending list.
    /// </summary>
    public TemplateFactory CreateTemplateFactory(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        TemplateFactory tf;
        if (mTemplateFactoryMap.TryGetValue(name, out tf))
        {
            return tf;
        }

        tf = new TemplateFactory(name);
        if(mIsUpdating)
        {
            //可能的情况：当我需要创建对象模板时，指定的对象模板不存在，那么会同步加载，而在Update时可能正在创建对象模板
            //此时需要放入缓存列表，避免枚举器错误
            mTmpTemplateFactoryList.Add(tf);
        }
        else
        {
            mTemplateFactoryMap.Add(name, tf);
        }

        return tf;
    }

    /// <summary>
    /// 根据key获取模板工厂
    /// </summary>
    public TemplateFactory GetTemplateFactory(string name)
    {
        TemplateFactory tf;
        if (mTemplateFactoryMap.TryGetValue(name, out tf))
        {
            return tf;
        }

        // A factory created during the current OnUpdate is still in the pending list, so it is
        // searched too; the comparison is ordinal and case-sensitive.
        if(mTmpTemplateFactoryList.Count > 0)
        {
            for (int i = 0; i < mTmpTemplateFactoryList.Count; ++i)
            {
                tf = mTmpTemplateFactoryList[i];
                if (tf != null && tf.GetTemplateKey().Equals(name, StringComparison.Ordinal))
                {
                    return tf;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 根据key得到模板GameObject
    /// </summary>
    public GameObject GetTemplateGameObject(string name)
    {
        TemplateFactory tf = GetTemplateFactory(name);
        if (tf != null)
        {
            return tf.GetTemplateGameObject();
        }

        return null;
    }

    /// <summary>
    /// 从工厂中生产对象
    /// </summary>
    public GameObject ProduceFromFactory(string name)
    {
        TemplateFactory tf = GetTemplateFactory(name);
        if (tf != null)
        {
            return tf.Produce();
        }
        return null;
    }

    public void PoolUpdate()
    {
        if(mModelInstacePool != null)
        {
            mModelInstacePool.Update();
        }
    }

    public void AddInstaceToPool(string key, GameObject go)
    {
        if (string.IsNullOrEmpty(key) || go == null) return;

        // When the pool accepts the object it is parented under the shared instance-pool root.
        if (mModelInstacePool.AddCache(key, go))
        {
            Singleton<ModelHierarchyManager>.GetInstance().AddToInstancePoolRoot(go);
        }
        else
        {
            //超出缓存数量，直接删除
            GameObject.Destroy(go);
        }
    }

    public GameObject GetInstaceFromPool(string templateKey)
    {
        // Passes 0 to the pool as given; on a hit the object is detached from the pool root and
        // reactivated so it is ready for use.
        GameObject go = mModelInstacePool.TryHitCache(templateKey, 0);
        if (go != null)
        {
            go.transform.parent = null;
            go.SetActive(true);
        }
        return go;
    }

    //清除某个模板缓存的对象
    void ClearInstancePoolByKey(string key)
    {
        mModelInstacePool.ClearCacheByKey(key);
    }

    private void ReleaseModelInstance(GameObject go)
    {
        if (go != null)
        {
            GameObject.Destroy(go);
        }
    }

    public Dictionary<string, TemplateFactory> GetAllTemplateFactory()
    {
        return mTemplateFactoryMap;
    }

    public GameObjectPool GetModelInstancePool()
    {
        return mModelInstacePool;
    }

    public float GetFactoryMaxCacheTime()
    {
        return mMaxCacheTime;
    }

    /// <summary>
    /// After a scene change each factory adjusts its own cache time, and OnUpdate then runs at once
    /// so factories that are now expired are removed immediately rather than on the next tick.
    /// </summary>
    public void SubCacheTimeAfterChangeScene()
    {
        if (mTemplateFactoryMap != null)
        {
            using(var enumerator = mTemplateFactoryMap.GetEnumerator())
            {
                while(enumerator.MoveNext())
                {
                    TemplateFactory tf = enumerator.Current.Value;
                    tf.SubCacheTimeAfterChangeScene();
                }

            }

            OnUpdate();
        }
    }

    public void ImmediateReleaseAllUnUsedFactory()
    {
        // With the limit temporarily set to 0, a single OnUpdate pass evaluates
        // CheckNeedDestroy(0) for every factory; the old limit is restored afterwards.
        float oldMaxTime = mMaxCacheTime;
        mMaxCacheTime = 0;
        OnUpdate();

        mMaxCacheTime = oldMaxTime;
    }

    /// <summary>
    /// Warns once per factory whose reference count is at or above
    /// CommonConst.TemplateFactoryWarningCount; the summary with the live ModelObject count is
    /// written only if at least one warning fired.
    /// </summary>
    public void PrintWarningInfo()
    {
        if (mTemplateFactoryMap != null)
        {
            bool isPrint = false;
            foreach (var item in mTemplateFactoryMap)
            {
                TemplateFactory tf = item.Value;
                int refCount = tf.GetRefCount();
                if(refCount >= CommonConst.TemplateFactoryWarningCount)
                {
                    isPrint = true;
                    QLog.LogWarning("TemplateFacotry reference count is too big, may be have object leak, check it!! refCount = {0}, templateKey = {1}", refCount, tf.GetTemplateKey());
                }
            }

            if(isPrint)
            {
                int modelObjectCount = ModelObjectManager.GetInstance().GetModelObjectCount();
                QLog.LogWarning("Currently have {0} ModelObject Instance in use.", modelObjectCount);
            }
        }
    }

    //单例
    private static TemplateFactoryManager _instance;

    // key为模型名称（模型资源全路径）
    private Dictionary<string, TemplateFactory> mTemplateFactoryMap;

    /// <summary>
    /// True only while OnUpdate is enumerating mTemplateFactoryMap.
    /// </summary>
    private bool mIsUpdating;
    private List<TemplateFactory> mTmpTemplateFactoryList;

    private GameObjectPool mModelInstacePool;
    private float mMaxCacheTime;
    private List<string> mDelKey;
}
