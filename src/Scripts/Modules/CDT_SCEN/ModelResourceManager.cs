/*
 * Caches loaded assets in one dictionary keyed by asset type and name, with a reference count and
 * a last-use time on each entry. SetResCache adds entries, AddResRefCount and SubResRefCount track
 * users, and OnUpdate, which something outside must call each frame, evicts entries that have had
 * no users for mCacheUnUsedTime seconds, unloading or destroying their assets by type. GameObject
 * entries are kept as inactive templates under the bone template root of ModelHierarchyManager,
 * and lookups hand back active clones. Separate maps of common textures and materials are not ref
 * counted and are never swept by OnUpdate. Entry holders come from a static object pool and return
 * to it on eviction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 模型资源管理器
/// </summary>
public class ModelResourceManager : MonoBehaviour
{
    /// <summary>
    /// 最大卸载时间，当refCount小于等于0的res距离上次被使用超过该时间时，卸载该资源
    /// </summary>
    public float mCacheUnUsedTime = CommonConst.ModelResCacheTime;

    /// <summary>
    /// 每5秒检查一下缓存情况
    /// </summary>
    public float mCheckIntervalTime = 5f;

    /// <summary>
    /// 每次最多释放个数
    /// </summary>
    public int mCheckTickCount = 1;

    static private ModelResourceManager _Instance;
    /// <summary>
    /// Creates the manager lazily on a new DontDestroyOnLoad GameObject and runs Init, which is
    /// where the dictionaries are built; most methods read mResMap without a null check, so the
    /// manager should be reached through this property or GetInstance. Unity's overloaded == also
    /// treats a destroyed instance as null, so a new manager is built in that case.
    /// </summary>
    static public ModelResourceManager instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject go = new GameObject("ModelResourceManager");
                DontDestroyOnLoad(go);
                _Instance = go.AddComponent(typeof(ModelResourceManager)) as ModelResourceManager;
                _Instance.Init();
            }
            return _Instance;
        }
    }

    public float GetCacheUnUsedTime()
    {
        return mCacheUnUsedTime;
    }
    public static ModelResourceManager GetInstance()
    {
        return instance;
    }
    
    /// <summary>
    /// 资源类型
    /// </summary>
    public enum ResCacheType
    {
        /// <summary>
        /// 材质
        /// </summary>
        MaterialType = 0,
        /// <summary>
        /// 贴图
        /// </summary>
        TextureType = 1,
        /// <summary>
        /// 动画
        /// </summary>
        AnimationType = 2,
        /// <summary>
        /// GameObject
        /// </summary>
        GameObjectType = 3,
        /// <summary>
        /// Mesh
        /// </summary>
        MeshType = 4,
        /// <summary>
        /// Object
        /// </summary>
        ObjectType = 5,
    }

    /// <summary>
    /// res cache key，string拼接起来本来也可以当作res cache key，但是那样有些情况下性能不好(string一般长度都不短)，所以使用struct
    /// </summary>
    public struct ResKey : IEquatable<ResKey>
    {
        public ResCacheType resType;
        public string resName;

        /// <summary>
        /// IEquatable
        /// </summary>
        public bool Equals(ResKey other)
        {
            // Delegates to operator ==, so both Equals overloads and the operators share one
            // definition of equality.
            return this == other;
        }

        /// <summary>
        /// A boxed ResKey is unboxed and compared by value; null or any other type gives false.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            if (obj is ResKey)
            {
                ResKey tmp = (ResKey)obj;
                return Equals(tmp);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash mixes the same two fields that operator == compares, so equal keys hash
            // alike; if == changes, this must change with it.
            int hashCode = HashUtil.InitHashValue();

            HashUtil.HashCode(ref hashCode, resType);
            HashUtil.HashCode(ref hashCode, resName);

            return hashCode;
        }

        static public bool operator ==(ResKey a, ResKey b)
        {
            // An ordinal compare matches names by exact characters with no culture rules; two null
            // names compare equal, and a null name never equals a non-null one.
            return a.resType == b.resType && string.Compare(a.resName, b.resName, StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// !=
        /// </summary>
        static public bool operator !=(ResKey a, ResKey b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// ResValue
    /// </summary>
    public class ResValue : IPooledObjSupporter
    {
        static bool mInitPool = false;
        static ObjectPool<ResValue> mPool = new ObjectPool<ResValue>();

        public Object obj;
        /// <summary>
        /// Holds the array form used by animation entries; CreateValue sets either obj or objs and
        /// leaves the other null.
        /// </summary>
        public Object[] objs;
        public int refCount;
        public float lastUseTime;//暂时只用realtimeSinceStartup
        /// <summary>
        /// 额外的延缓缓存时间
        /// </summary>
        public float extraCacheTime;

        /// <summary>
        /// Returns this holder to the shared pool, so it must not be used after this call because
        /// the pool can hand it out again.
        /// </summary>
        public void Release()
        {
            InPool(this);
        }

        public void Reset()
        {
            obj = null;
            objs = null;
            refCount = 0;
            lastUseTime = 0;
            extraCacheTime = 0;
        }

        static public ResValue Create()
        {
            InitPool();
            return mPool.RentObject() as ResValue;
        }

        static void InPool(ResValue obj)
        {
            if (obj == null)
            {
                return;
            }

            InitPool();
            // ResValue does not override GetHashCode, so the value passed here is the default
            // per-object hash of this instance.
            mPool.GiveBackObject(obj.GetHashCode());
        }

        /// <summary>
        /// Sets up the static pool on first use only, so Create and InPool can be called in any
        /// order.
        /// </summary>
        static void InitPool()
        {
            if (mInitPool)
            {
                return;
            }
            mInitPool = true;

            mPool.Initialize(typeof(ResValue), null, 20, 50);
        }
    }

    /// <summary>
    /// Each dictionary is created only if it is missing, so calling Init again keeps the existing
    /// cache.
    /// </summary>
    void Init()
    {
        if (mResMap == null)
        {
            mResMap = new Dictionary<ResKey, ResValue>();
        }

        if (mCommTextureMap == null)
        {
            mCommTextureMap = new Dictionary<string, Texture2D>();
        }
        if(mCommTextureMap2 == null)
        {
            mCommTextureMap2 = new Dictionary<string, Texture2D>();
        }

        if (mCommMaterialMap == null)
        {
            mCommMaterialMap = new Dictionary<string, Material>();
        }
    }

    /// <summary>
    /// FindResValue
    /// </summary>
    bool FindResValue(ref ResKey key, out ResValue value)
    {
        value = null;

        if (mResMap == null)
        {
            return false;
        }

        return mResMap.TryGetValue(key, out value);
    }

    bool FindResValue(ResCacheType resType, out ResValue value, string resName)
    {
        ResKey key;
        CreateKey(resType, resName, out key);
        return FindResValue(ref key, out value);
    }

    /// <summary>
    /// Contains
    /// </summary>
    bool Contains(ref ResKey key)
    {
        if (mResMap == null)
        {
            return false;
        }

        return mResMap.ContainsKey(key);
    }

    /// <summary>
    /// CreateKey
    /// </summary>
    static public void CreateKey(ResCacheType resType,string resName,out ResKey resKey)
    {
        // No validation is done here; a null or empty name still makes a key.
        resKey = new ResKey();
        resKey.resName = resName;
        resKey.resType = resType;
    }

    /// <summary>
    /// CreateValue
    /// </summary>
    ResValue CreateValue(Object obj, float extraTime = 0)
    {
        // CreateValue assigns every field, so a rented holder is fully set whatever state the pool
        // returns it in. refCount starts at 0, so a new entry can be evicted once the cache time
        // has passed unless a caller adds a reference.
        ResValue value = ResValue.Create();
        value.obj = obj;
        value.objs = null;
        value.refCount = 0;
        value.lastUseTime = Time.realtimeSinceStartup;
        value.extraCacheTime = extraTime;
        return value;
    }

    /// <summary>
    /// CreateValue
    /// </summary>
    ResValue CreateValue(Object[] objs, float extraTime = 0)
    {
        ResValue value = ResValue.Create();
        value.obj = null;
        value.objs = objs;
        value.refCount = 0;
        value.lastUseTime = Time.realtimeSinceStartup;
        value.extraCacheTime = extraTime;
        return value;
    }

    /// <summary>
    /// 根据实体类型获取额外的缓存时间
    /// </summary>
    float GetExtraCacheTimeByType(EntityType eType, ResCacheType resType)
    {
        // The texture check comes first, so a texture gets the negative cache time whatever the
        // entity type is. extraCacheTime is read only by ReleaseAllIdleMeshHolder; the OnUpdate
        // sweep ignores it.
        if (resType == ResCacheType.TextureType)
        {
            return -CommonConst.ModelResCacheTime;
        }

        if (eType == EntityType.MainRole)
        {
            return CommonConst.MainRoleResExtraCacheTime;
        }
        if (eType == EntityType.OtherRole)
        {
            return CommonConst.PlayerResExtraCacheTime;
        }
        if (eType == EntityType.Pet)
        {
            return CommonConst.PetResExtraCacheTime;
        }
        if (eType == EntityType.Mount || eType == EntityType.Yujian)
        {
            return CommonConst.MountResExtraCacheTime;
        }
        if (eType == EntityType.Wing)
        {
            return CommonConst.WingResExtraCacheTime;
        }

        return 0f;
    }

    /// <summary>
    /// SetResCache
    /// </summary>
    public void SetResCache(Object res, ResCacheType resType,string resName, EntityType eType)
    {
        // A null asset or an empty name is ignored. If the key already holds a live entry, the
        // first asset stays cached and res is neither stored nor destroyed. No reference is added,
        // so callers must call AddResRefCount to keep the entry alive.
        if (res == null || string.IsNullOrEmpty(resName))
        {
            return;
        }

        ResKey key;
        CreateKey(resType, resName, out key);

        ResValue oldValue;
        if (mResMap.TryGetValue(key, out oldValue)==false || oldValue == null)
        {
            float extraTime = GetExtraCacheTimeByType(eType, resType);

            ResValue value = CreateValue(res, extraTime);
            mResMap[key] = value;

            if (resType == ResCacheType.GameObjectType)
            {
                // A GameObject entry is renamed to its key and parked inactive under the bone
                // template root; TryGetCacheGameObject and TryGetCacheBone later return clones of
                // it.
                res.name = resName;
                Singleton<ModelHierarchyManager>.GetInstance().AddToBoneTemplateRoot(res as GameObject);
            }
        }
    }

    /// <summary>
    /// SetResCache
    /// </summary>
    public ResValue SetResCache(Object[] res, ResCacheType resType, string resName, EntityType eType, bool completed = true)
    {
        // When completed is false a null array is accepted, which leaves a placeholder entry with
        // null objs. There is no empty-name check here. The returned holder is the live cached
        // one, so anything the caller changes on it changes the cache.
        if (res == null && completed == true)
        {
            return null;
        }

        ResKey key;
        CreateKey(resType, resName, out key);

        ResValue oldValue;
        if (mResMap.TryGetValue(key, out oldValue) == false || oldValue == null)
        {
            float extraTime = GetExtraCacheTimeByType(eType, resType);

            oldValue = CreateValue(res, extraTime);
            mResMap[key] = oldValue;
        }

        return oldValue;
    }

    /// <summary>
    /// GetResCache
    /// </summary>
    public ResValue GetResCache(ResCacheType resType, string resName)
    {
        // Returns null when the key is absent.
        ResKey key;
        CreateKey(resType, resName, out key);

        ResValue value;
        mResMap.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// AddResRefCount
    /// </summary>
    public void AddResRefCount(ResCacheType resType, string resName)
    {
        ResKey key;
        CreateKey(resType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            value.refCount++;
        }
    }

    /// <summary>
    /// AddResRefCount
    /// </summary>
    public bool AddResRefCount(ref ResKey key)
    {
        // Unlike the string overload, a miss is logged and reported as false; the logged value is
        // null in that case.
        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            value.refCount++;
            return true;
        }

        QLog.LogWarning("ModelResourceManager AddResRefCount failed, reskey not in cache nor resvalue is null, resType={0}, resName={1}, resValue={2}",
            key.resType, key.resName, value);

        return false;
    }

    /// <summary>
    /// SubResRefCount
    /// </summary>
    public void SubResRefCount(ResCacheType resType, string resName)
    {
        // The count is clamped at 0, and lastUseTime is stamped only when the last reference goes,
        // so the idle countdown starts then. Example: refCount 1 becomes 0 with lastUseTime set to
        // now, and the entry becomes eligible once mCacheUnUsedTime more seconds pass. A further
        // call at 0 keeps 0 but refreshes the time, which delays eviction.
        ResKey key;
        CreateKey(resType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            value.refCount--;
            if (value.refCount <= 0)
            {
                value.refCount = 0;
                value.lastUseTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// SubResRefCount
    /// </summary>
    public void SubResRefCount(ref ResKey key)
    {
        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            value.refCount--;
            if (value.refCount <= 0)
            {
                value.refCount = 0;
                value.lastUseTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// GetCommTexture2D
    /// </summary>
    public Texture2D GetCommTexture2D(string texName)
    {
        Texture2D tex;
        if (mCommTextureMap.TryGetValue(texName, out tex))
        {
            return tex;
        }

        return null;
    }

    /// <summary>
    /// AddCommTexture2D
    /// </summary>
    public void AddCommTexture2D(string texName, Texture2D tex)
    {
        // The first non-null texture for a name wins; a slot whose stored texture is null or
        // destroyed is overwritten.
        if (tex == null)
        {
            return;
        }

        Texture2D oldTex;
        if (mCommTextureMap.TryGetValue(texName, out oldTex) == false || oldTex == null)
        {
            mCommTextureMap[texName] = tex;
        }
    }

    /// <summary>
    /// GetCommTexture2D2
    /// </summary>
    public Texture2D GetCommTexture2D2(string texName)
    {
        Texture2D tex;
        if (mCommTextureMap2.TryGetValue(texName, out tex))
        {
            return tex;
        }

        return null;
    }

    /// <summary>
    /// AddCommTexture2D2
    /// </summary>
    public void AddCommTexture2D2(string texName, Texture2D tex)
    {
        if(tex == null)
        {
            return;
        }

        Texture2D oldTex;
        if(mCommTextureMap2.TryGetValue(texName, out oldTex) == false || oldTex == null)
        {
            mCommTextureMap2[texName] = tex;
        }
    }

    /// <summary>
    /// UnloadAllCommonTexture2D
    /// </summary>
    public void UnloadAllCommonTexture2D()
    {
        // Only the second common texture map is unloaded and cleared; mCommTextureMap keeps its
        // entries.
        foreach(KeyValuePair<string, Texture2D> pair in mCommTextureMap2)
        {
            if(pair.Value != null)
            {
                Resources.UnloadAsset(pair.Value);
            }
        }
        mCommTextureMap2.Clear();
    }


    /// <summary>
    /// GetCommMaterial
    /// </summary>
    public Material GetCommMaterial(string matName)
    {
        Material m;
        if (mCommMaterialMap.TryGetValue(matName, out m))
        {
            return m;
        }

        return null;
    }

    /// <summary>
    /// AddCommMaterial
    /// </summary>
    public void AddCommMaterial(string matName, Material mat)
    {
        // Unlike the texture add methods, a name already present is never replaced, even if its
        // stored material is null.
        if (!mCommMaterialMap.ContainsKey(matName) && mat != null)
        {
            mCommMaterialMap.Add(matName, mat);
        }
    }

    // Helper

    /// <summary>
    /// TryGetCacheTexture2D
    /// </summary>
    public Texture2D TryGetCacheTexture2D(string resName)
    {
        // These lookups return the asset without touching refCount or lastUseTime, so a lookup
        // alone does not keep an entry alive; an asset of another type gives null through the as
        // cast.
        ResKey key;
        CreateKey(ResCacheType.TextureType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            return value.obj as Texture2D;
        }

        return null;
    }

    /// <summary>
    /// TryGetCacheMaterial
    /// </summary>
    public Material TryGetCacheMaterial(string resName)
    {
        ResKey key;
        CreateKey(ResCacheType.MaterialType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            return value.obj as Material;
        }

        return null;
    }

    /// <summary>
    /// TryGetCacheObject
    /// </summary>
    public Object TryGetCacheObject(string resName)
    {
        ResKey key;
        CreateKey(ResCacheType.ObjectType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            return value.obj;
        }

        return null;
    }

    /// <summary>
    /// TryGetCacheMesh
    /// </summary>
    public Mesh TryGetCacheMesh(string resName)
    {
        ResKey key;
        CreateKey(ResCacheType.MeshType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            return value.obj as Mesh;
        }

        return null;
    }


    /// <summary>
    /// TryGetCacheGameObject;
    /// </summary>
    public GameObject TryGetCacheGameObject(string resName)
    {
        ResKey key;
        CreateKey(ResCacheType.GameObjectType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null && value.obj != null)
        {
            // The cached template is inactive, so the clone is activated before it is returned;
            // the caller owns the clone, and the template stays in the cache.
            GameObject go = Instantiate(value.obj) as GameObject;
            go.SetActive(true);
            return go;
        }

        return null;
    }

    /// <summary>
    /// TryGetCacheBone;
    /// </summary>
    public GameObject TryGetCacheBone(string resName)
    {
        ResKey key;
        // Uses the same GameObjectType key as TryGetCacheGameObject, so bones and models share one
        // set of names.
        CreateKey(ResCacheType.GameObjectType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null && value.obj != null)
        {
            GameObject go = Instantiate(value.obj) as GameObject;
            go.SetActive(true);
            return go;
        }

        return null;
    }

    /// <summary>
    /// TryGetCacheAnim
    /// </summary>
    public UnityEngine.Object[] TryGetCacheAnim(string resName)
    {
        ResKey key;
        CreateKey(ResCacheType.AnimationType, resName, out key);

        ResValue value;
        if (mResMap.TryGetValue(key, out value) && value != null)
        {
            // Returns the cached array itself, not a copy.
            return value.objs;
        }

        return null;
    }

    /// <summary>
    /// GetResMap
    /// </summary>
    public Dictionary<ResKey, ResValue> GetResMap()
    {
        // Returns the live dictionary, so changes made by callers affect the cache directly.
        return mResMap;
    }

    /// <summary>
    /// 更新，在Update中调用
    /// </summary>
    public void OnUpdate()
    {
        // Time keeps accumulating even before the map exists; the sweep resets it to 0 each time
        // it runs.
        mCurDeltaTime += Time.deltaTime;

        if (mResMap == null)
        {
            return;
        }

        // A sweep runs every mCheckIntervalTime seconds, or on the next call after mImmediateCheck
        // is set. An entry is evicted when it has no references and its idle time reaches
        // mCacheUnUsedTime.
        if (mImmediateCheck == true || mCurDeltaTime >= mCheckIntervalTime)//每n秒才检查一次
        {
            mCurDeltaTime = 0f;
            mImmediateCheck = false;//immediate只执行一次

            float curTime = Time.realtimeSinceStartup;
            mTmpDelList.Clear();

            var iter = mResMap.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<ResKey, ResValue> pair = iter.Current;
                ResKey resKey = pair.Key;
                ResValue resValue = pair.Value;

                if (resValue.refCount <= 0 && curTime - resValue.lastUseTime >= mCacheUnUsedTime)
                {
                    mTmpDelList.Add(resKey);

                    if (resKey.resType == ResCacheType.MaterialType)
                    {
                        if (resValue.obj != null)
                        {
                            Resources.UnloadAsset(resValue.obj);
                        }
                    }
                    else if (resKey.resType == ResCacheType.TextureType)
                    {
                        if (resValue.obj != null)
                        {
                            // The true argument allows destroying assets. Textures, plain objects
                            // and GameObject templates are destroyed, materials and animation
                            // clips are unloaded, and mesh entries are only dropped from the map.
                            DestroyImmediate(resValue.obj, true);
                        }
                    }
                    else if (resKey.resType == ResCacheType.ObjectType || resKey.resType == ResCacheType.GameObjectType)
                    {
                        if (resValue.obj != null)
                        {
                            DestroyImmediate(resValue.obj, true);
                        }
                    }
                    else if (resKey.resType == ResCacheType.AnimationType)
                    {
                        if (resValue.objs != null)
                        {
                            for(int i = 0; i < resValue.objs.Length; i++)
                            {
                                Resources.UnloadAsset(resValue.objs[i]);
                            }
                        }
                    }

                    // The holder is returned to the pool while its key is still in the map; the
                    // keys are removed after enumeration because a Dictionary cannot be changed
                    // while it is being enumerated.
                    resValue.Release();

                    //一次性不能遍历，否则卡顿、而且释放资源也非常耗时
                    if (mCacheUnUsedTime > 0 && mTmpDelList.Count >= mCheckTickCount)
                    {
                        mImmediateCheck = true;
                        break;
                    }
                }
            }
            iter.Dispose();

            //删除资源
            for (int i = 0; i < mTmpDelList.Count; i++)
            {
                mResMap.Remove(mTmpDelList[i]);
            }
            mTmpDelList.Clear();
        }
    }

    /// <summary>
    /// 每次手动卸载，在场景中调用
    /// </summary>
    public void ReleaseAllIdleMeshHolder()
    {
        // Covers ObjectType entries only, and their threshold adds extraCacheTime. Example: a
        // cache time of 60 with an extra of 30 means 90 idle seconds. The cached object is not
        // destroyed or unloaded here; only the entry is removed and its holder pooled.
        var iter = mResMap.GetEnumerator();
        mTmpDelList.Clear();
        float curTime = Time.realtimeSinceStartup;

        while (iter.MoveNext())
        {
            KeyValuePair<ResKey, ResValue> pair = iter.Current;
            ResKey resKey = pair.Key;

            //现阶段之需要释放ModelMeshHolder
            if (resKey.resType == ResCacheType.ObjectType)
            {
                ResValue resValue = pair.Value;
                if (resValue.refCount <= 0 && curTime - resValue.lastUseTime >= mCacheUnUsedTime + resValue.extraCacheTime)
                {
                    mTmpDelList.Add(resKey);
                    resValue.Release();
                }
            }
        }
        iter.Dispose();

        //删除资源
        for (int i = 0; i < mTmpDelList.Count; i++)
        {
            mResMap.Remove(mTmpDelList[i]);
        }
        mTmpDelList.Clear();
    }

    /// <summary>
    /// 切换场景之后，减小资源的缓存时间，使其马上进入检测队列，之所以提出来是为了防止场景跳转卡顿
    /// </summary>
    public void SubCacheTimeAfterChangeScene()
    {
        // Moves lastUseTime back for every unreferenced entry, so these entries reach the idle
        // threshold sooner; nothing is evicted here, and the next OnUpdate sweep does it. Repeated
        // calls add up.
        if (mResMap != null)
        {
            mTmpDelList.Clear();

            var iter = mResMap.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<ResKey, ResValue> pair = iter.Current;
                ResValue resValue = pair.Value;

                if (resValue.refCount <= 0)
                {
                    resValue.lastUseTime -= CommonConst.ModelResSubTimeAfterChangeScene;
                }
            }
        }
    }

    /// <summary>
    /// 立即清除所有缓存
    /// </summary>
    public void ImmediateReleaseAllUnUsedCache()
    {
        // Setting the flag makes OnUpdate sweep now, whatever the interval.
        mImmediateCheck = true;

        float oldTime = mCacheUnUsedTime;
        // With a negative cache time every unreferenced entry passes the idle test, and the
        // per-call limit is skipped, so one sweep evicts them all; referenced entries stay. The
        // old value is restored afterwards.
        mCacheUnUsedTime = -1000;

        OnUpdate();

        mCacheUnUsedTime = oldTime;
    }

    private Dictionary<ResKey, ResValue> mResMap;

    /// <summary>
    /// Common texture and material maps are filled by the Add methods, are not ref counted and are
    /// never swept by OnUpdate.
    /// </summary>
    private Dictionary<string, Texture2D> mCommTextureMap;
    private Dictionary<string, Texture2D> mCommTextureMap2;
    private Dictionary<string, Material> mCommMaterialMap;

    /// <summary>
    /// A scratch list shared by OnUpdate and ReleaseAllIdleMeshHolder; each clears it before and
    /// after use.
    /// </summary>
    private List<ResKey> mTmpDelList = new List<ResKey>();

    /// <summary>
    /// 已经过去的时间
    /// </summary>
    public float mCurDeltaTime;

    //立即检测一次
    private bool mImmediateCheck;
}
