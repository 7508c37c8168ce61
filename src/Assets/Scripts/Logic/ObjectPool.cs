/*
 * Keeps idle GameObjects for reuse, grouped by a string key, and releases them when the pool grows
 * too large or a key goes unused. ObjectCachePool maps each key to a CachedObjectInfo, which
 * stores objects by hash code and hands them out oldest first. AddCache shrinks every group before
 * adding once the total reaches the cap, and TryHitCache stamps the group with the time of the
 * hit. Update, at a throttled interval, shrinks groups whose stamp has aged past the worn time and
 * drops groups that become empty, and released objects go through the constructor's delegate.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class ObjectCachePool
{
    /// <summary>
    /// The dictionary finds an object by hash code and the list keeps insertion order, so the
    /// oldest object is handed out and released first. Weight holds the realtimeSinceStartup of the
    /// last hit.
    /// </summary>
    public class CachedObjectInfo 
    {
        Dictionary<int, UnityEngine.GameObject> mHashTableObjects = new Dictionary<int, UnityEngine.GameObject>(10);
        List<int> mKeyArray = new List<int>(10);
        List<int> mTempArray = new List<int>(10);
        public string Key;
        float Weight;
        ReleaseCacheHandle mReleaser;
        /// <summary>
        /// An empty key leaves Weight at -1 and returns false. Otherwise Weight starts at 0, so
        /// until the first hit the group's age in ObjectCachePool.Update equals the time since
        /// startup.
        /// </summary>
        public bool InitCache(string key, ReleaseCacheHandle releaser)
        {
            if (string.IsNullOrEmpty(key))
            {
                Weight = -1f;
                return false;
            }
            this.Key = key;
            this.mReleaser = releaser;
            Weight = 0f;
            return true;
        }
        public void AddToCache(UnityEngine.GameObject value)
        {
            Int32 hashCode = value.GetHashCode();
            //add duplicate check
            if (mHashTableObjects.ContainsKey(hashCode)) return;

            mKeyArray.Add(hashCode);
            mHashTableObjects.Add(hashCode,value);
        }
        /// <summary>
        /// Takes index 0, the oldest object, and removes it from both collections so they stay in
        /// step. Returns null when the group is empty.
        /// </summary>
        public UnityEngine.GameObject TryHitCache()
        {
            UnityEngine.GameObject go = null;
            if (mKeyArray.Count > 0)
            {
                int hashCode = mKeyArray[0];
                go = mHashTableObjects[hashCode];
                mKeyArray.RemoveAt(0);
                mHashTableObjects.Remove(hashCode);
            }
            return go;
        }
        public bool ContainsObj(int hashCode)
        {
            return mHashTableObjects.ContainsKey(hashCode);
        }
        public void UpdateWeight(float weight)
        {
            Weight = weight;
        }
        public float GetWeight()
        {
            return Weight;
        }
        public int GetFreeCacheCount()
        {
            return mKeyArray.Count;
        }
        /// <summary>
        /// Releases at most shrinkCount of the oldest objects and returns how many it released.
        /// With 5 stored, a shrinkCount of 3 releases 3, and a shrinkCount of 8 releases all 5.
        /// Keys are collected first and removed in a second pass, so the index loop is not shifted
        /// under itself.
        /// </summary>
        public int Shrink(int shrinkCount)
        {
            if (shrinkCount <= 0) return 0;
            int cnt = 0;
            mTempArray.Clear();
            int count = mKeyArray.Count;
            for (cnt = 0; cnt < count && cnt < shrinkCount; cnt++)
            {
                int hashcode = mKeyArray[cnt];
                UnityEngine.GameObject go = mHashTableObjects[hashcode];
                if (mReleaser != null) mReleaser(go);
                mTempArray.Add(hashcode);
            }
            for (int i = 0; i < mTempArray.Count; i++)
            {
                int hashcode = mTempArray[i];
                this.mKeyArray.Remove(hashcode);
                mHashTableObjects.Remove(hashcode);
            }
            //释放无用的资源
            xClientProxy.UnloadUnusedAssets(1);
			return cnt;
        }
        /// <summary>
        /// Every stored object goes to the releaser, then both collections are emptied.
        /// </summary>
        public void DestroyAllCache()
        {
            for (int i = 0; i < mKeyArray.Count; i++)
            {
                int hashcode = (int)mKeyArray[i];
                UnityEngine.GameObject go = (UnityEngine.GameObject)mHashTableObjects[hashcode];
                if (mReleaser != null) mReleaser(go);
            }
            mKeyArray.Clear();
            mHashTableObjects.Clear();
            //释放无用的资源
            xClientProxy.UnloadUnusedAssets(10);
        }
    }
  
    //缓存对象被释放时的回调委托
    public delegate void ReleaseCacheHandle(UnityEngine.GameObject go);

    ReleaseCacheHandle releaseHandle;
    /// <summary>
    /// Cap on the total of idle objects across all keys, checked in AddCache.
    /// </summary>
    private int mCacheBlockMaxCount;
    private float mLastUpdateTime;
    /// <summary>
    /// Holds the same keys as pool, in insertion order, for Update's index loop. The two are added
    /// to and removed from together.
    /// </summary>
    List<string> poolKeyArray;
    Dictionary<string, CachedObjectInfo> pool;

    /// <summary>
    /// Per-key count for Update to release each pass. A missing or 0 entry makes Update derive the
    /// count from the age.
    /// </summary>
    public Dictionary<string, int> shrinkSpeed;
    public Dictionary<string, float> shrinkList;

    public ObjectCachePool(ReleaseCacheHandle releaser, int maxCacheCount = 64)
    {
        this.mCacheBlockMaxCount = maxCacheCount;
        releaseHandle += releaser;
        this.mLastUpdateTime = UnityEngine.Time.realtimeSinceStartup;
        this.pool = new Dictionary<string, CachedObjectInfo>(20);
        this.poolKeyArray = new List<string>(20);
        shrinkSpeed = new Dictionary<string, int>(10);
        shrinkList = new Dictionary<string, float>(10);
    }
    CachedObjectInfo GetCacheInfo(string key)
    {
        CachedObjectInfo result;
        pool.TryGetValue(key, out result);
        return result;
    }
    public bool IsContainCacheInfo(string key)
    {
        return pool.ContainsKey(key);
    }
    CachedObjectInfo AddCacheInfo(string key)
    {
        if (string.IsNullOrEmpty(key)) return null;
        CachedObjectInfo result;
        if (pool.TryGetValue(key, out result) && result != null) return result;
        //add new
        result = new CachedObjectInfo();
        result.InitCache(key, releaseHandle);
        //add to dirctionary
        pool.Add(key, result);
        poolKeyArray.Add(key);
        return result;
    }
    /// <summary>
    /// Each group loses a third of its idle objects, rounded down. 9 idle gives 3, while 2 idle
    /// gives none.
    /// </summary>
    void TryFixPool(int totoalcacheCount)
    {
        var tempEnumerator = pool.GetEnumerator();
        while (tempEnumerator.MoveNext())
        {
            var value = tempEnumerator.Current.Value;
            int currentFreeCount = value.GetFreeCacheCount();
            //每次强制减少1/3的缓存对象
            value.Shrink(currentFreeCount / 3);
        }
        tempEnumerator.Dispose();
    }
    /// <summary>
    /// Returns false for an empty key, a null object, or an object already in this group. At the
    /// cap the shrink runs before the add: one key holding 64 under the default cap loses 21, and
    /// the add leaves 44.
    /// </summary>
    public bool AddCache(string key, UnityEngine.GameObject value)
    {
        if (string.IsNullOrEmpty(key) || value == null) return false;
        CachedObjectInfo info = GetCacheInfo(key);
        if (info == null)
        {
            info = AddCacheInfo(key);
            if (info == null) return false;
        }
        //add duplicate check
        if (info.ContainsObj(value.GetHashCode())) return false;

        int total = GetAllCacheCount();
        if (total >= mCacheBlockMaxCount)
        {
            this.TryFixPool(total);
        }
        info.AddToCache(value);
        return true;
    }
    public UnityEngine.GameObject TryHitCache(string key)
    {
        if (string.IsNullOrEmpty(key)) return null;
        CachedObjectInfo info = GetCacheInfo(key);
        if (info == null) return null;
        UnityEngine.GameObject go = info.TryHitCache();
        // Only a hit refreshes the weight; a miss leaves the group aging toward release.
        if (go != null)
            info.UpdateWeight(UnityEngine.Time.realtimeSinceStartup);
        return go;
    }
    public int GetAllCacheCount()
    {
        int total = 0;
        var tempEnumerator = pool.GetEnumerator();
        while (tempEnumerator.MoveNext())
        {
            var value = tempEnumerator.Current.Value;
            total += value.GetFreeCacheCount();
        }
        tempEnumerator.Dispose();
        return total;
    }
    public void ClearAllCache()
    {
        var tempEnumerator = pool.GetEnumerator();
        while (tempEnumerator.MoveNext())
        {
            var value = tempEnumerator.Current.Value;
            value.DestroyAllCache();
        }
        tempEnumerator.Dispose();
        pool.Clear();
        poolKeyArray.Clear();
    }
    public void CalShrinkSpeed(string key, int objectCount)
    {
        if (objectCount == 0) return;
        CachedObjectInfo info = null;
        if (pool.TryGetValue(key, out info) && info != null)
        {
            // The division is done on integers before becoming float. 10 idle with objectCount 3
            // gives 3, while 2 idle with objectCount 5 gives 0, which is raised to 1.
            float count = info.GetFreeCacheCount() / objectCount;
            if (count < 1) count = 1;
            shrinkSpeed[key] = (int)count;
        }
    }
    public void Update()
    {
        float updateSpeed = HardWareQuality.GetQualityInfo().mUpdateFrequency;
        float wornTime = HardWareQuality.GetQualityInfo().mWornTime;
        float current = UnityEngine.Time.realtimeSinceStartup;
        // Runs only when mUpdateFrequency seconds have passed since the last pass.
        if (current - mLastUpdateTime < updateSpeed) return;
        shrinkList.Clear();
        mLastUpdateTime = current;
        for (int i = 0; i < poolKeyArray.Count; i++)
        {
            string key = poolKeyArray[i];
            float weight = mLastUpdateTime - pool[key].GetWeight();
            if (weight >= wornTime)
            {
                shrinkList[key] = weight;
            }
        }
        var pos = shrinkList.GetEnumerator();
        while (pos.MoveNext())
        {
            string key = pos.Current.Key;
            float weight = pos.Current.Value;
            CachedObjectInfo info = pool[key];
            int total = 0;
            int count = 0;
            if (shrinkSpeed.TryGetValue(key, out count) && count != 0)
            {
                total = count;
            }
            else
            {
                // With no shrinkSpeed entry, the count is age over worn time. For example, a worn
                // time of 30 and an age of 95 release 3.
                total = (int)(weight / wornTime);
            }
            info.Shrink(total);
            // Empty groups leave both collections; a later AddCache makes a new one with weight 0.
            if (info.GetFreeCacheCount() <= 0)
            {
                pool.Remove(key);
                poolKeyArray.Remove(key);
            }
        }
        pos.Dispose();
    }
}
