/*
 * Caches idle GameObjects grouped under a string key so callers can reuse them instead of building
 * new ones. Each key maps to a CachedObjectInfo, rented from a static ObjectPool, that keeps its
 * objects by hash code in the order they were added. AddCache stores an object, and TryHitCache
 * pops the oldest one and stamps the key's last-use time. Update runs on a throttled schedule: it
 * finds keys idle for at least the quality setting's worn time, shrinks them a few objects per
 * pass, passes each removed object to the release delegate given to the constructor, and drops
 * keys that become empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool
{
    /// <summary>
    /// Signature of the callback that receives each object leaving a cache through Shrink or
    /// DestroyAllCache.
    /// </summary>
    public delegate void ReleaseCacheHandle(GameObject go);

    /// <summary>
    /// Built from the constructor's argument and handed to every CachedObjectInfo this pool
    /// creates; a null releaser means removed objects are only dropped from the cache.
    /// </summary>
    private ReleaseCacheHandle releaseHandle;

    /// <summary>
    /// Soft limit on the total free objects across all keys; reaching it in AddCache triggers
    /// TryFixPool before the add, but the add still happens.
    /// </summary>
    private int mCacheBlockMaxCount;

    /// <summary>
    /// Real time of the last Update pass that got past the frequency throttle.
    /// </summary>
    private float mLastUpdateTime;

    /// <summary>
    /// Set when a pass hits the per-frame release cap, so the next Update skips the throttle and
    /// keeps shrinking.
    /// </summary>
    private bool mImmediateCheck;

    public GameObjectPool(ReleaseCacheHandle releaser, int maxCacheCount = 64)
    {
        mCacheBlockMaxCount = maxCacheCount;
        releaseHandle += releaser;
        // Starting from the current time makes the first Update wait a full interval.
        mLastUpdateTime = Time.realtimeSinceStartup;
        mImmediateCheck = false;

        pool = new Dictionary<string, CachedObjectInfo>(20);
        poolKeyArray = new List<string>(20);
        shrinkSpeed = new Dictionary<string, int>(10);
        shrinkList = new Dictionary<string, float>(10);
    }

    #region Cache_Info
    /// <summary>
    /// Holds the free objects of one key; mKeyArray and mHashTableObjects must stay in step, the
    /// list giving order and the dictionary giving lookup by hash code.
    /// </summary>
    public class CachedObjectInfo : IPooledObjSupporter
    {
        /// <summary>
        /// Guards the one-time setup of the shared static pool.
        /// </summary>
        private static bool mInitPool = false;


        /// <summary>
        /// A rented instance has no key until InitCache is called, as AddCacheInfo does right
        /// after.
        /// </summary>
        static public CachedObjectInfo Create()
        {
            InitPool();
            return mPool.RentObject() as CachedObjectInfo;
        }

        /// <summary>
        /// Instances are given back by their hash code.
        /// </summary>
        private static void InPool(CachedObjectInfo obj)
        {
            if (obj == null)
                return;

            InitPool();
            mPool.GiveBackObject(obj.GetHashCode());
        }


        private static void InitPool()
        {
            if (mInitPool)
                return;

            mInitPool = true;
            mPool.Initialize(typeof(CachedObjectInfo), null, 20, 64);
        }


        /// <summary>
        /// Drops all held objects without calling the releaser; Release runs DestroyAllCache first
        /// so the releaser still sees them.
        /// </summary>
        public void Reset()
        {
            Key = string.Empty;

            mHashTableObjects.Clear();
            mKeyArray.Clear();
            mTempArray.Clear();

            mReleaser = null;
        }

        /// <summary>
        /// After this the instance is back in the shared pool, so the owner must already have
        /// removed it from its dictionary, as ClearCacheByKey and Update do.
        /// </summary>
        public void Release()
        {
            DestroyAllCache();

            InPool(this);
        }


        private static ObjectPool<CachedObjectInfo> mPool = new ObjectPool<CachedObjectInfo>();

        public string Key;

        // 此hash表仅用到以整数为key的Add方法和查找方法，不用进行释放内存操作，所以采用了GC分配方式的Dictionary
        private Dictionary<int, GameObject> mHashTableObjects = new Dictionary<int, GameObject>(10);
        /// <summary>
        /// Front holds the oldest entries, so TryHitCache and Shrink both take the oldest objects
        /// first.
        /// </summary>
        private List<int> mKeyArray = new List<int>(10);
        /// <summary>
        /// Scratch list for Shrink so keys are not removed from mKeyArray while it is being
        /// indexed.
        /// </summary>
        private List<int> mTempArray = new List<int>(10);

        /// <summary>
        /// Compared against the current real time in Update; an empty key sets it to -1.
        /// </summary>
        private float mLastUseTime;


        private ReleaseCacheHandle mReleaser;

        /// <summary>
        /// An empty key leaves Key and the releaser unchanged and returns false.
        /// </summary>
        public bool InitCache(string key, ReleaseCacheHandle releaser)
        {
            if (string.IsNullOrEmpty(key))
            {
                mLastUseTime = -1.0f;
                return false;
            }

            Key = key;
            mReleaser = releaser;
            mLastUseTime = Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>
        /// The value must be non-null because its hash code is read; AddCache checks this. A
        /// repeated hash code is ignored.
        /// </summary>
        public void AddToCache(GameObject value)
        {
            int hashcode = value.GetHashCode();
            if (mHashTableObjects.ContainsKey(hashcode))
            {
                return;
            }

            mKeyArray.Add(hashcode);
            mHashTableObjects.Add(hashcode, value);
        }

        //此函数暂时无意义，返回值恒为false
        private bool CheckEffectHasRightRepeatTimes(GameObject gameObject, ref int repeatTimes)
        {
            return false;
        }

        /// <summary>
        /// With repeatTimes at zero or below, the first entry is popped from both collections.
        /// Above zero, the check always yields false, so null is returned. An empty cache also
        /// gives null.
        /// </summary>
        public GameObject TryHitCache(int repeatTimes = 0)
        {
            GameObject gameObject = null;
            //命中就直接从Dictinary中弹出
            int keyArrayCount = mKeyArray.Count;
            for (int i = 0; i < keyArrayCount; ++i)
            {
                int key = mKeyArray[i];
                gameObject = mHashTableObjects[key];

                if (repeatTimes <= 0 || CheckEffectHasRightRepeatTimes(gameObject, ref repeatTimes))
                {
                    //pop
                    mKeyArray.RemoveAt(i);
                    mHashTableObjects.Remove(key);
                    break;
                }

                // Cleared so a rejected candidate is not returned when the loop ends.
                gameObject = null;
            }

            return gameObject;
        }

        public bool ContainsObj(int hashCode)
        {
            return mHashTableObjects.ContainsKey(hashCode);
        }

        /// <summary>
        /// The stored value is compared in Update against real time, so callers pass
        /// Time.realtimeSinceStartup.
        /// </summary>
        public void UpdateLastUseTime(float weight)
        {
            mLastUseTime = weight;
        }

        public float GetLastUseTime()
        {
            return mLastUseTime;
        }

        public int GetFreeCacheCount()
        {
            return mKeyArray.Count;
        }

        /// <summary>
        /// 根据当前可以收紧的数量来预估收紧的速度
        /// </summary>
        /// <returns>预估的收缩数量</returns>
        public int GetShrinkSpeedByFreeCount()
        {
            // Example: 11 free gives (11-3)/2 = 4, while 4 free gives 0 and is raised to 1. The
            // result is capped at MaxGameObjectReleaseOneFrame.
            int count = (mKeyArray.Count - 3) / 2;
            if (count < 1)
            {
                count = 1;
            }
            else if (count > CommonConst.MaxGameObjectReleaseOneFrame)
            {
                count = CommonConst.MaxGameObjectReleaseOneFrame;
            }

            return count;
        }

        /// <summary>
        /// Returns how many were removed, the smaller of shrinkCount and the free count; 5 free
        /// with a request of 8 returns 5.
        /// </summary>
        public int Shrink(int shrinkCount)
        {
            if (shrinkCount <= 0)
            {
                return 0;
            }

            int i = 0;
            mTempArray.Clear();
            int keyArrayCount = mKeyArray.Count;
            for (; i < keyArrayCount && i < shrinkCount; ++i)
            {
                int key = mKeyArray[i];
                GameObject gameObject = mHashTableObjects[key];

                //将资源池清理的GameObject加入处理链中，多帧清理，减少信息抛出过多导致的问题
                if (mReleaser != null)
                {
                    mReleaser(gameObject);
                }

                //pop
                mTempArray.Add(key);
            }

            for (int j = 0; j < mTempArray.Count; ++j)
            {
                int key = mTempArray[j];
                // Removing by value works because AddToCache never stores the same hash code
                // twice.
                mKeyArray.Remove(key);
                mHashTableObjects.Remove(key);
            }

            return i;
        }

        private void DestroyAllCache()
        {
            for (int i = 0; i < mKeyArray.Count; ++i)
            {
                int key = mKeyArray[i];
                GameObject gameObject = mHashTableObjects[key];
                if (mReleaser != null)
                    mReleaser(gameObject);
            }

            mKeyArray.Clear();
            mHashTableObjects.Clear();
        }
    }

    
    /// <summary>
    /// Returns null when the key is absent.
    /// </summary>
    private CachedObjectInfo GetCacheInfo(string key)
    {
        CachedObjectInfo info;

        pool.TryGetValue(key, out info);

        return info;
    }

    public bool IsContainCacheInfo(string key)
    {
        return pool.ContainsKey(key);
    }

    private CachedObjectInfo AddCacheInfo(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }

        CachedObjectInfo cacheInfo;

        // An existing entry is reused; otherwise one is rented, initialised and recorded in both
        // pool and poolKeyArray so Update's indexed walk can find it.
        if (pool.TryGetValue(key, out cacheInfo) && cacheInfo != null)
        {
            return cacheInfo;
        }

        cacheInfo = CachedObjectInfo.Create();
        cacheInfo.InitCache(key, releaseHandle);

        pool.Add(key, cacheInfo);

        //Add a key to list
        poolKeyArray.Add(key);

        return cacheInfo;
    }

    /// <summary>
    /// 员额不足时，尝试对资源池进行修正，缩减一部分
    /// </summary>
    /// <param name="totoalcacheCount"></param>
    private void TryFixPool(int totoalcacheCount)
    {
        // Each key loses a third of its free objects by integer division, so 10 free lose 3 and
        // fewer than 3 lose none. Keys emptied here stay in the pool until Update removes them.
        foreach (KeyValuePair<string, CachedObjectInfo> pair in pool)
        {
            CachedObjectInfo info = pair.Value;

            int shrinkCount = info.GetFreeCacheCount();
            shrinkCount = shrinkCount / 3;

            info.Shrink(shrinkCount);
        }
    }


    /// <summary>
    /// 将GameObject对象放入缓存池
    /// </summary>
    /// <param name="key">资源关键字</param>
    /// <param name="value">GameObject</param>
    /// <returns>若key值非法或value为空或value已存在则返回false</returns>
    public bool AddCache(string key, GameObject value)
    {
        // Order is validate, get or create the key's entry, reject duplicates, trim if at the
        // limit, then add. Example: limit 64 with 64 objects under one key trims 21 first, leaving
        // 44 before the add.
        if (string.IsNullOrEmpty(key) || value == null)
        {
            return false;
        }

        CachedObjectInfo cacheInfo = GetCacheInfo(key);

        if (cacheInfo == null)
        {
            cacheInfo = AddCacheInfo(key);
            if (cacheInfo == null)
                return false;
        }

        // Only this key's entry is checked, so the same object under another key is not detected.
        if (cacheInfo.ContainsObj(value.GetHashCode()))
        {
            // avoid add the same object into pool
            return false;
        }

        // Walks every key, so each add costs time in proportion to the number of keys.
        int allCacheCount = GetAllCacheCount();

        //块大于上限则预释放掉部分资源，以免清理的时候产生大量的数据
        if (allCacheCount >= mCacheBlockMaxCount)
        {
            TryFixPool(allCacheCount);
        }

        cacheInfo.AddToCache(value);

        return true;
    }

    /// <summary>
    /// 尝试获取缓存中的GameObject对象
    /// </summary>
    /// <param name="key">资源名称</param>
    /// <param name="repeatTimes">主要用于区分DamageEffect</param>
    /// <returns>若无缓存则返回null</returns>
    public GameObject TryHitCache(string key, int repeatTimes = 0)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }

        CachedObjectInfo cacheInfo = GetCacheInfo(key);

        if (cacheInfo == null)
        {
            return null;
        }

        GameObject cachedGameObj = cacheInfo.TryHitCache(repeatTimes);
        // The last-use time is refreshed only on a hit, so a key that is asked for while empty
        // still ages toward shrinking.
        if (cachedGameObj != null)
        {
            cacheInfo.UpdateLastUseTime(Time.realtimeSinceStartup);
        }
        return cachedGameObj;
    }

    /// <summary>
    /// 获取所有缓存的数量
    /// </summary>
    /// <returns></returns>
    public int GetAllCacheCount()
    {
        int count = 0;

        foreach (var item in pool)
        {
            count += item.Value.GetFreeCacheCount();
        }

        return count;
    }

    /// <summary>
    /// 获取缓存中对应Key的Cache数量
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int GetCacheCountByKey(string key)
    {
        // Unknown keys count as 0.
        CachedObjectInfo info = GetCacheInfo(key);
        if (info != null)
        {
            return info.GetFreeCacheCount();
        }

        return 0;
    }

    /// <summary>
    /// 根据Key值清除该缓存
    /// </summary>
    /// <param name="key"></param>
    public void ClearCacheByKey(string key)
    {
        CachedObjectInfo info = GetCacheInfo(key);
        if (info != null)
        {
            // Removed from both collections before Release, so Update never indexes an entry that
            // is already back in the shared pool.
            pool.Remove(key);

            poolKeyArray.Remove(key);
            info.Release();
        }
    }

    public void ClearAllCache()
    {
        foreach (var item in pool)
        {
            // Entries in shrinkSpeed are kept after this.
            item.Value.Release();
        }
        pool.Clear();
        poolKeyArray.Clear();
    }


    //用于强制释Pool的，currently，sceneFX中会强制鞭尸
    public void CalShrinkSpeed(string key, int objectCount)
    {
        if (objectCount == 0)
        {   // avoid crash
            return;
        }

        CachedObjectInfo info;

        if (pool.TryGetValue(key, out info) && info != null)
        {
            int shrinkCount = info.GetFreeCacheCount() / objectCount;

            if (shrinkCount < 1)
            {
                shrinkCount = 1;
            }
            else if (shrinkCount > CommonConst.MaxGameObjectReleaseOneFrame)
            {
                shrinkCount = CommonConst.MaxGameObjectReleaseOneFrame;
            }

            shrinkSpeed[key] = shrinkCount;
        }
    }

    public void Update()
    {
        // Both the throttle interval and the idle threshold come from the current hardware quality
        // settings.
        float updateFrequency = HardWareQuality.GetQualityInfo().mUpdateFrequency;
        float wornTime = HardWareQuality.GetQualityInfo().mWornTime;

        float curTime = Time.realtimeSinceStartup;

        // use in fx fly into skill bar
        if (!mImmediateCheck)
        {
            if (curTime - mLastUpdateTime < updateFrequency)
            {
                return;
            }
        }

        mImmediateCheck = false;

        //Stop Cache from deleteing recently
        shrinkList.Clear();

        mLastUpdateTime = curTime;

        for (int i = 0; i < poolKeyArray.Count; ++i)//这是为了 脱下战备装备的时候 不销毁资源池 导致内存 占用高
        {
            string key = poolKeyArray[i];

            // Example: worn time 30, last use at 100, now 135 gives 35, so the key is shrunk; a
            // key never hit ages from its creation time.
            float delt = mLastUpdateTime - pool[key].GetLastUseTime();
            if (delt >= wornTime)
            {
                shrinkList[key] = delt;
            }
        }

        int shrinkSpace = 0;
        // Removing from pool while enumerating is fine because only shrinkList is being
        // enumerated.
        Dictionary<string, float>.Enumerator it = shrinkList.GetEnumerator();
        while (it.MoveNext())
        {
            KeyValuePair<string, float> item = it.Current;
            string key = item.Key;

            CachedObjectInfo cacheObjInfo = pool[key];

            int shrinkCount = 0;
            // A stored rate from CalShrinkSpeed takes priority; a missing or zero rate falls back
            // to the free-count estimate.
            if (!shrinkSpeed.TryGetValue(key, out shrinkCount) || shrinkCount == 0)
            {
                // count为定值
                shrinkCount = cacheObjInfo.GetShrinkSpeedByFreeCount();
            }

            cacheObjInfo.Shrink(shrinkCount);

            // Emptied keys are dropped and their info returned to the shared pool; a later
            // AddCache creates a new one.
            if (cacheObjInfo.GetFreeCacheCount() <= 0)
            {
                pool.Remove(key);
                poolKeyArray.Remove(key);
                cacheObjInfo.Release();
            }

            // The budget counts the requested amount, even if Shrink removed fewer.
            shrinkSpace += shrinkCount;

            // Once the per-frame cap is reached, the remaining idle keys wait for the next Update,
            // which runs at once because of mImmediateCheck.
            if (shrinkSpace >= CommonConst.MaxGameObjectReleaseOneFrame)
            {
                mImmediateCheck = true;
                break;
            }
        }
        it.Dispose();
    }


    public List<string> GetPoolKeyList()
    {
        // Returns the internal list itself, which changes as keys are added and removed.
        return poolKeyArray;
    }

    private Dictionary<string, CachedObjectInfo> pool;

    private List<string> poolKeyArray;

    public Dictionary<string, int> shrinkSpeed;

    public Dictionary<string, float> shrinkList;
    #endregion
}
