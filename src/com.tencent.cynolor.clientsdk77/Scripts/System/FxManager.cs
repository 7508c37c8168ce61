/*
 * Loads, caches and hands out particle effect objects for a Unity client. A request goes through
 * CreateParticleInstance, which takes an object from a main-role slot, from the shared object pool
 * or from a clone of a loaded template. When no template exists yet, it parks a placeholder,
 * queues the instance in LoadSuccessDic and starts an asset bundle batch; that batch's completion
 * coroutine builds materials, textures and the template, then serves the queued instances.
 * Dependency tables read by ReadEffectDependencyConfig decide which bundles a batch downloads, and
 * a reference-counted texture cache lets materials reuse textures already in memory.
 * DestroyParticleInstance returns objects to the pools, while PoolUpdate ages out unused templates
 * and OnUpdate destroys at most one queued object per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using LitJson;
using OPS.Obfuscator.Attribute;

/// <summary>
/// Construction runs Init. Most tables below are keyed by effect name, by pool name or by object
/// hash code, as noted on each field.
/// </summary>
public class FxManager : Singleton<FxManager>
{
    /// <summary>
    /// Only end lets CloneFromTemplate copy a template; a template stored at begin is refused, so
    /// requests for it fall back to loading.
    /// </summary>
    [DoNotToLua]
    public enum EffectDecodeLevel
    {
        ignore = -1,
        begin,
        end
    }

    /// <summary>
    /// m_info maps an effect resource name to its direct dependencies, parsed from effect.txt;
    /// _GetDirectDependencies walks it recursively.
    /// </summary>
    private class EffectDependInfo
    {
        [DoNotRenameAttribute]
        public Dictionary<string, List<string>> m_info = new Dictionary<string, List<string>>();
    };

    /// <summary>
    /// Maps a material path to its texture slots, keyed "maintext", "masktext" and "flowtex", each
    /// naming the texture file to bind.
    /// </summary>
    [DoNotToLua]
    public class EffectMatDependInfo
    {
        [DoNotRenameAttribute]
        [DoNotToLua]
        public Dictionary<string, Dictionary<string, string>> m_info = new Dictionary<string, Dictionary<string, string>>();
    };

    static int particleInstanceKey = 0;
    ObjectPool<ParticleInstance> mParticleInstancePool;

    /// <summary>
    /// Scratch list for TryClearOutDataTemplate, which gathers keys here and writes them back after
    /// each loop so no dictionary is changed while being enumerated; it is cleared after each use.
    /// </summary>
    private List<string> tmpList = new List<string>(8);
    // get fx template by full name
    private Dictionary<string, TemplateEffectInfo> mFxTemplateMap;
    /// <summary>
    /// Seconds since startup of each template's last use; set to -1 once TryClearOutDataTemplate
    /// destroys the template, so the positive check there skips it afterwards.
    /// </summary>
    private Dictionary<string, float> mLastUseTimeStamp;
    /// <summary>
    /// True while the name has been used since the last clearing pass; a false flag lets the
    /// template age toward removal.
    /// </summary>
    private Dictionary<string, bool> mIsLastUseTimeCache;

    // cached fx gameobjects
    private GameObjectPool mFxObjectPool;

    /// <summary>
    /// Scene effects ticked by OnUpdate on each call.
    /// </summary>
    private List<SceneFx> mSceneFxList;

    // cached gameobject to destroy
    private Dictionary<int, GameObject> mObjectToDestroy;

    /// <summary>
    /// Count of registered instances that hold a real effect object rather than a placeholder;
    /// clamped at zero when lowered.
    /// </summary>
    private int mTotalNonFakeEffectCount;
    /// <summary>
    /// Number of live non-placeholder instances per pool name; each change is passed to the object
    /// pool's CalShrinkSpeed for that name.
    /// </summary>
    [DoNotToLua]
    public Dictionary<string, int> mNonFakeEffectDic;
    /// <summary>
    /// Every registered instance keyed by its GetHashCode, placeholders included; the active-count
    /// queries walk this table.
    /// </summary>
    private Dictionary<int, ParticleInstance> mAllParticleInstance;

    /// <summary>
    /// Instances waiting for an effect's template, keyed by effect name; the first waiter for a
    /// name starts the download and later waiters only append.
    /// </summary>
    private Dictionary<string, List<LoadingEffectInfo>> LoadSuccessDic;
    /// <summary>
    /// Names with an asset bundle batch in flight, so a second request for the same name does not
    /// start another batch.
    /// </summary>
    private Dictionary<string, bool> mLoadingFxMap;
    private float mLastClearTime;
    /// <summary>
    /// Lua callbacks for pending preloads, keyed by effect name; an entry lives from the preload
    /// request until TryCallPreLoadCompleteCallBack calls and disposes it.
    /// </summary>
    private Dictionary<string, LuaFunction> mPreLoadCallBackMap;
    /// <summary>
    /// Weight per effect name; DestroyOnLoad-weighted templates escape periodic clearing and also
    /// survive a ClearAllCache call made without clearHighWeightResource.
    /// </summary>
    private Dictionary<string, FxWeight> mFxWeightMap;
    private Transform mFxPoolTransform;
    private Transform mSceneFxRootTransform;
    private Transform mFxTemplateTransform;

    /// <summary>
    /// When true, PoolUpdate skips TryClearOutDataTemplate, so templates are released only by
    /// ClearAllCache.
    /// </summary>
    public static bool mIsOnlyChangeSceneRelease = false;


    private delegate void LoadFxBundleSuccess(ParticleInstance pi);

    /// <summary>
    /// A loaded template, with its decode level and the main-role pool key it was loaded for; as a
    /// struct, TryGetValue hands back a copy.
    /// </summary>
    private struct TemplateEffectInfo
    {
        public GameObject go;
        public EffectDecodeLevel decodedLevel;
        public string mainRoleInstanceKey;

        public TemplateEffectInfo(GameObject _go, EffectDecodeLevel flag, string _mainRoleInstanceKey)
        {
            go = _go;
            decodedLevel = flag;
            mainRoleInstanceKey = _mainRoleInstanceKey;
        }
    };

    /// <summary>
    /// Identifies one instance waiting for a template: hashCode finds it in the particle pool, and
    /// psKey must still match when the load completes.
    /// </summary>
    private struct LoadingEffectInfo
    {
        public int hashCode;
        public int psKey;
        public LoadFxBundleSuccess loadCallBack;

        public LoadingEffectInfo(int _hashCode, int _psKey, LoadFxBundleSuccess fun)
        {
            hashCode = _hashCode;
            psKey = _psKey;
            loadCallBack = fun;
        }
    }

    /// <summary>
    /// Name given to placeholder objects that stand in for an effect that is hidden, over budget or
    /// still loading; the pools and counters recognise placeholders by this exact name.
    /// </summary>
    public string FakeGameObjectName = "_tempFxObj";

    public string HighLevelEffectPostFixName = "_gj";
    public string MidLevelEffectPostFixName = "_zj";
    /// <summary>
    /// GetFxPoolName appends these suffixes to form per-strategy pool keys, and
    /// TryCallPreLoadCompleteCallBack checks them to decide which effect level to hide.
    /// </summary>
    public string HighLevelEffectPoolName = "_gjpool";
    public string MidLevelEffectPoolName = "_zjpool";
    public string UISpecialEffectPostFixName = "_spcl";

    /// <summary>
    /// Reloads the shader bundle and both dependency tables. The tables are cleared first, so a
    /// parse error leaves that table empty rather than stale, and the method still returns true. It
    /// returns false only when the shader bundle cannot be loaded; in that case both tables stay
    /// empty.
    /// </summary>
    [DoNotToLua]
    public bool ReadEffectDependencyConfig()
    {
        QLog.Log("FxManager Reload");

        mFxdependInfo.m_info.Clear();
        mMatdependInfo.m_info.Clear();

        if (mEffectShaderAB != null)
        {
            // Unload(true) also releases assets already loaded from the old bundle, so the shaders
            // are registered again from the new bundle below.
            mEffectShaderAB.Unload(true);
            mEffectShaderAB = null;
        }

        string mEffectShaderABName = "effect/effect_shader";

        // The bundle loads synchronously, so the shaders are registered before either table is
        // parsed.
        mEffectShaderAB = SyncResLoader.LoadBundle(mEffectShaderABName);
        if (mEffectShaderAB == null)
        {
            return false;
        }

        UnityEngine.Object[] effectAssetList = mEffectShaderAB.LoadAllAssets();
        // Each asset in the bundle is handed to ShaderManager cast as a Shader.
        foreach (UnityEngine.Object obj in effectAssetList)
        {
            Shader s = obj as Shader;
            Singleton<ShaderManager>.Instance.AddShader(s);
        }


        try
        {
            string content = AssetBundleConfig.DecryptByFile("/misc/" + ClientInfo.GetOsType() + "/" + "effect.txt");
            // The parsed object replaces the cleared table that _GetDirectDependencies walks.
            mFxdependInfo = JsonMapper.ToObject<EffectDependInfo>(content);
        }
        catch (Exception e)
        {
            QLog.Log("Load File effect.txt error: {0}", e.Message);
        }


        try
        {
            string content = AssetBundleConfig.DecryptByFile("/misc/" + ClientInfo.GetOsType() + "/" + "effect_mat.txt");
            // Fills the material-to-texture table read by _GetMatDependencies and by the
            // completion coroutine.
            mMatdependInfo = JsonMapper.ToObject<EffectMatDependInfo>(content);

        }
        catch (Exception e)
        {
            QLog.Log("Load File effect_mat.txt error: {0}", e.Message);
        }


        // 加载完特效表之后，主动释放一次内存
        xClientProxy.DoGCCollect();

        return true;
    }

    /// <summary>
    /// Construction runs Init, whose flag guard turns any repeated call into a no-op.
    /// </summary>
    public FxManager()
    {
        Init();
    }

    public static FxManager GetInstance()
    {
        return Singleton<FxManager>.GetInstance();
    }
    /// <summary>
    /// Builds the pools, the lookup tables and four root objects that survive scene loads. It must
    /// run before any other member is used, since every table it creates starts out null.
    /// </summary>
    private void Init()
    {
        if(mIsInited)
        {
            return;
        }
        mMainRoleEffectGameObjects = new Dictionary<string, GameObject>();
        // Objects the pool evicts go through ReleaseFxGameObject into the deferred destroy queue
        // instead of being destroyed at once.
        mFxObjectPool = new GameObjectPool(ReleaseFxGameObject, 80);
        mParticleInstancePool = new ObjectPool<ParticleInstance>();
        mParticleInstancePool.Initialize(typeof(ParticleInstance), null, 15, 100);

        // Pooled instances, live scene effects, inactive templates and main-role objects each get
        // their own root, so moving an object between these states is just a reparent.
        GameObject fxpoolroot = new GameObject("FxInstancePool");
        GameObject sceneFxRoot = new GameObject("SceneFxInstaceRoot");
        GameObject fxTemplateRoot = new GameObject("FxTemplatePool");
        GameObject mainroleInstanceRoot = new GameObject("PreInstanceMainRoleEffectRoot");

        // all fx instance to this go
        GameObject.DontDestroyOnLoad(fxpoolroot);
        GameObject.DontDestroyOnLoad(sceneFxRoot);
        GameObject.DontDestroyOnLoad(fxTemplateRoot);
        GameObject.DontDestroyOnLoad(mainroleInstanceRoot);

        mFxPoolTransform = fxpoolroot.transform;
        mSceneFxRootTransform = sceneFxRoot.transform;
        mFxTemplateTransform = fxTemplateRoot.transform;
        mMainRoleEffecTransform = mainroleInstanceRoot.transform;

        mFxTemplateMap = new Dictionary<string, TemplateEffectInfo>();
        mPreLoadCallBackMap = new Dictionary<string, LuaFunction>();
        mFxWeightMap = new Dictionary<string, FxWeight>();
        mLastUseTimeStamp = new Dictionary<string, float>();
        mIsLastUseTimeCache = new Dictionary<string, bool>();
        mNonFakeEffectDic = new Dictionary<string, int>();
        mSceneFxList = new List<SceneFx>();
        mObjectToDestroy = new Dictionary<int, GameObject>();
        LoadSuccessDic = new Dictionary<string, List<LoadingEffectInfo>>(10);

        // Starts the clearing interval now, so the first TryClearOutDataTemplate pass waits one
        // full interval.
        mLastClearTime = Time.realtimeSinceStartup;

        mIsInited = true;

        // Field initializers run before the constructor body, so both tables already exist when
        // they are cleared here.
        mFxdependInfo.m_info.Clear();
        mMatdependInfo.m_info.Clear();
        mEffectShaderAB = null;
        mEffectShareTexture = new Dictionary<string, ShareTexture>(50);
        mLoadingFxMap = new Dictionary<string, bool>(10);
        mAllParticleInstance = new Dictionary<int, ParticleInstance>(40);
        mHashCodeEffectMap = new Dictionary<int, string>(20);
    }

    private EffectDependInfo mFxdependInfo = new EffectDependInfo();
    private EffectMatDependInfo mMatdependInfo = new EffectMatDependInfo();

    /// <summary>
    /// Builds the download list for an effect: every transitive dependency from effect.txt, then
    /// the textures of any material among them. Example: A → [B, C] and B → [D.mat] gives [D.mat,
    /// B, C]; if D.mat maps maintext to t.png, t.png is appended to both lists. allDependencies
    /// must be a non-null list; matDependencies may be null to skip collecting textures. An empty
    /// or unknown name nulls both lists and returns false.
    /// </summary>
    [DoNotToLua]
    public bool GetAllDependencies(string resName, ref List<string> allDependencies, ref List<string> matDependencies)
    {
        if (string.IsNullOrEmpty(resName) || !_GetDirectDependencies(resName, ref allDependencies))
        {
            allDependencies = null;
            matDependencies = null;
            return false;
        }

        // length is fixed before the loop, so texture paths appended below are not scanned again
        // as materials.
        for (int i = 0, length = allDependencies.Count; i < length; i++)
        {
            List<string> allTRefDepends = new List<string>();
            if (_GetMatDependencies(allDependencies[i], ref allTRefDepends))
            {
                for (int j = 0; j < allTRefDepends.Count; j++)
                {
                    string path = allTRefDepends[j];
                    // The Contains checks keep a texture shared by several materials to one entry;
                    // each check is a linear scan.
                    if (!allDependencies.Contains(path))
                    {
                        allDependencies.Add(path);
                    }

                    if (matDependencies != null && !matDependencies.Contains(path))
                    {
                        matDependencies.Add(path);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Works depth first: each child's own dependencies are added before the parent's direct list,
    /// so deeper entries come first. A name listed under several parents is added once per
    /// occurrence. Returns false only when resName has no entry or a null entry.
    /// </summary>
    private bool _GetDirectDependencies(string resName, ref List<string> dependencies)
    {
        List<string> dependList = null;
        if (mFxdependInfo.m_info.TryGetValue(resName, out dependList) && dependList != null)
        {
            for (int i = 0; i < dependList.Count; ++i)
            {
                _GetDirectDependencies(dependList[i], ref dependencies);
            }

            dependencies.AddRange(dependList);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the output first. Returns false for a name not ending in .mat, and true for any
    /// material, even one missing from the table, in which case the list stays empty.
    /// </summary>
    private bool _GetMatDependencies(string matName, ref List<string> dependencies)
    {
        dependencies.Clear();

        if (!matName.EndsWith(".mat"))
        {
            return false;
        }

        Dictionary<string, string> dependList = null;
        if (mMatdependInfo.m_info.TryGetValue(matName, out dependList) && dependList != null && dependList.Count > 0)
        {
            string mainText_name = string.Empty;
            string maskText_name = string.Empty;
            string flowText_name = string.Empty;
            // TryGetValue sets a missing slot to null, which the IsNullOrEmpty checks below then
            // skip.
            dependList.TryGetValue("maintext", out mainText_name);
            dependList.TryGetValue("masktext", out maskText_name);
            dependList.TryGetValue("flowtex", out flowText_name);

            if (!string.IsNullOrEmpty(mainText_name))
            {
                dependencies.Add(mainText_name);
            }

            if (!string.IsNullOrEmpty(maskText_name))
            {
                dependencies.Add(maskText_name);
            }

            if (!string.IsNullOrEmpty(flowText_name))
            {
                dependencies.Add(flowText_name);
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a pool key from the effect name and hide strategy in the shared
    /// CommonConst.StringBuffer, which is reset first because other methods use it too. Example:
    /// "fx_a" with HideHighLevel gives "fx_a_gjpool", with HideMiddleLevel gives "fx_a_zjpool", and
    /// with any other strategy stays "fx_a".
    /// </summary>
    [DoNotToLua]
    public string GetFxPoolName(string name, FxHideStrategy strategy)
    {
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("{0}", name);
        if (strategy == FxHideStrategy.HideHighLevel)
        {
            CommonConst.StringBuffer.AppendFormat("{0}", HighLevelEffectPoolName);
        }
        if (strategy == FxHideStrategy.HideMiddleLevel)
        {
            CommonConst.StringBuffer.AppendFormat("{0}", MidLevelEffectPoolName);
        }
        return CommonConst.StringBuffer.ToString();
    }
    // Preload and cache a cache, including all dependencies
    public bool PreInstanceMainRoleFx(string name, LuaFunction sucCallBack, FxWeight createWeight, FxHideStrategy strategy, AssetPRI pri = AssetPRI.DownloadPRI_Low)
    {
        // The pool name doubles as the main-role slot key, so the finished template is cloned once
        // into that slot and has the strategy's level hidden.
        string poolName = GetFxPoolName(name, strategy);
        return PreLoadFxTemplateInternal(name, sucCallBack, createWeight, poolName, pri);
    }
    public bool PreInstanceMainRoleFx(string name, LuaFunction sucCallBack, FxWeight createWeight, bool loadPrefabDirectly, bool isMainRoleNeedInstance, AssetPRI pri = AssetPRI.DownloadPRI_Low)
    {
        // This overload always uses the NotHide pool name, so the main-role copy keeps every
        // effect level visible.
        string poolName = GetFxPoolName(name, FxHideStrategy.NotHide);
        return PreLoadFxTemplateInternal(name, sucCallBack, createWeight, poolName, pri);
    }
    // Preload and cache a cache, including all dependencies
    public bool PreLoadFxTemplate(string name, LuaFunction sucCallBack, FxWeight createWeight, bool loadPrefabDirectly, AssetPRI pri = AssetPRI.DownloadPRI_Low)
    {
        // An empty instance key means no main-role copy is made when the template arrives.
        return PreLoadFxTemplateInternal(name, sucCallBack, createWeight, string.Empty, pri);
    }

    /// <summary>
    /// Records the weight even when it refuses, so a later request can change how an already loaded
    /// template is cleared. Returns false when the template is loaded or a preload for the name is
    /// pending; the new callback is then not stored. Otherwise it stores the callback and starts
    /// loading. If CreateParticleInstance already has a batch in flight for the name, no second
    /// batch starts, and the callback fires when that batch adds the template, using that batch's
    /// instance key.
    /// </summary>
    private bool PreLoadFxTemplateInternal(string name, LuaFunction sucCallBack, FxWeight createWeight, string mainRoleInstanceKey, AssetPRI pri = AssetPRI.DownloadPRI_Low)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        mFxWeightMap[name] = createWeight;

        if (mFxTemplateMap.ContainsKey(name) || mPreLoadCallBackMap.ContainsKey(name))
        {
            return false;
        }

        {
            mPreLoadCallBackMap[name] = sucCallBack;
            WWWLoaderBatch.BatchComplete batchComplete = new WWWLoaderBatch.BatchComplete(DelegateAddTemplete);
            CreateLoaderBatch(name, batchComplete, mainRoleInstanceKey, pri);
            return true;
        }
    }

    /// <summary>
    /// Completes a preload, whether the load succeeded or failed. With a non-empty key, it clones
    /// the template into the main-role slot. A slot already holding another live object rejects the
    /// clone, which then goes to the destroy queue; an accepted clone has its high or middle level
    /// hidden according to the key's suffix. The Lua function runs before its entry is removed and
    /// disposed, so a failed load still reaches Lua once.
    /// </summary>
    private void TryCallPreLoadCompleteCallBack(string name, string mainRoleInstanceKey)
    {
        // Clearing the in-flight flag lets a later request start a fresh batch for this name.
        if (mLoadingFxMap.ContainsKey(name))
        {
            mLoadingFxMap.Remove(name);
        }

        LuaFunction lf;
        if (mPreLoadCallBackMap.TryGetValue(name, out lf))
        {
            if (!string.IsNullOrEmpty(mainRoleInstanceKey))
            {
                // On the failure path no template exists, so CloneFromTemplate returns null and
                // nothing is pooled.
                GameObject go = CloneFromTemplate(name);
                if (go != null)
                {
                    var result = AddMainRoleGameObjectToPool(mainRoleInstanceKey, go, go.transform.localEulerAngles);
                    if (!result)
                    {
                        PushGameObjectToDestroy(go);
                    }
                    else
                    {
                        if (StringUtil.CustomEndsWith(mainRoleInstanceKey, HighLevelEffectPoolName))
                        {
                            ParticleInstance.HideHighLevelEffect(go);
                        }
                        else
                        if (StringUtil.CustomEndsWith(mainRoleInstanceKey, MidLevelEffectPoolName))
                        {
                            ParticleInstance.HideMiddelLevelEffect(go);
                        }
                    }
                }
            }

            if (lf != null)
            {
                lf.Call();
            }
            mPreLoadCallBackMap.Remove(name);
            if (null != lf)
            {
                lf.Dispose();
            }
        }
    }


    /// <summary>
    /// Maps the hash code of an instance waiting in LoadSuccessDic to the effect name it waits for,
    /// so DestroyParticleInstance can find and drop its entry.
    /// </summary>
    private Dictionary<int, string> mHashCodeEffectMap;
    /// <summary>
    /// Returns an instance bound either to a real effect object or to a placeholder. A real object
    /// is sought only when effects are not all hidden and the request is forced, UI-weighted, or
    /// within the hardware budget for active effects. The object comes from the main-role slot, the
    /// shared pool or a template clone, in that order. Otherwise, or when no template is loaded
    /// yet, a placeholder is used; in the loading case the instance is queued and handed to
    /// LoadResourceComplete once the template arrives. Returns null for an empty name or when the
    /// pool yields no instance.
    /// </summary>
    [DoNotToLua]
    public ParticleInstance CreateParticleInstance(string name, Vector3 pos
            , FxWeight createrWeight = FxWeight.DestroyOnLoad
            , LuaFunction sucCallBack = null
            , bool forceCreate = false
            , FxHideStrategy strategy = FxHideStrategy.HideMiddleLevel
            , bool fixScale = false, AssetPRI pri = AssetPRI.DownloadPRI_Low)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if(StatHelper.Instance().GetOpenLogDebug())
        {
            QLog.LogDebug(string.Format("CreateParticleInstance name {0}  begin ", name));
        }

        // create particle instance
        ParticleInstance _instance = mParticleInstancePool.RentObject() as ParticleInstance;
        if (_instance == null)
        {
            return null;
        }

        _instance.SetHideAdvanceEffect(strategy);
        _instance.RegisterLuaSucCB(sucCallBack);

        // All pool lookups below use this strategy-specific key rather than the bare effect name.
        _instance.PSPoolName = GetFxPoolName(name, strategy);

        GameObject psRoot = null;

        if (psRoot == null)
        {
            if( !StatHelper.Instance().GetHideAllEffect()
                && 
                ( 
                    forceCreate 
                    || createrWeight == FxWeight.UI 
                    || IsSystemLeisure()
                ) 
             )
            {
                if (psRoot == null)
                {
                    // Taking the main-role object leaves its key with a null value, so the object
                    // can return to the same slot later.
                    psRoot = GetMainRoleObjectFromPool(_instance.PSPoolName);
                }

                if (psRoot == null)
                {
                    psRoot = GetGameObjectFromPool(_instance.PSPoolName);
                }

                if (psRoot == null)
                {
                    // Returns null when the template is absent or still at the begin level, which
                    // leads to the loading branch below.
                    psRoot = CloneFromTemplate(name);
                }
                else
                {
                    // Only objects taken from a slot or from the pool are marked as reused; fresh
                    // clones are not.
                    _instance.ReUseFromPool = true;
                }

                if(StatHelper.Instance().GetOpenLogDebug())
                {
                    QLog.LogDebug(string.Format("CreateParticleInstance name {0}  Get gameobject from cache and GameObejct exist: {1}   ", name, psRoot != null));
                }
            }
            else
            {
                // Hidden or over-budget requests get a placeholder instead of loading anything. It
                // takes the else branch below and counts as an instance, but not as a non-fake
                // effect, because it carries the placeholder name.
                psRoot=RentFakeGameObject(pos);
                _instance.IsUsingFakeObject = true;

                if(StatHelper.Instance().GetOpenLogDebug())
                {
                    QLog.LogDebug(string.Format("CreateParticleInstance name {0}  Get gameobject from fake pool ", name));
                }
            }
        }

        // Only the first weight seen for a name is kept here, whereas a preload request overwrites
        // it.
        if(!mFxWeightMap.ContainsKey(name))
        {
            mFxWeightMap[name] = createrWeight;
        }
        // UI effects are never cached on release, so DestroyParticleInstance sends their objects
        // to the destroy queue.
        if (createrWeight == FxWeight.UI)
        {
            _instance.IsUIEffect = true;
            _instance.IsUIEffectFitScale = fixScale;
            _instance.SetObjectCanBeCache(false);
        }

        // Reached when no real object could be found, because the template is not loaded yet or
        // cannot be cloned.
        if (psRoot == null)
        {
            int key = _instance.PsKey;
            var hashCode = _instance.GetHashCode();
            // The placeholder holds the instance's place at pos until the real object arrives.
            psRoot = RentFakeGameObject(pos);
            _instance.IsUsingFakeObject = true;
            _instance.Cast(psRoot, true);

            WWWLoaderBatch.BatchComplete batchComplete = new WWWLoaderBatch.BatchComplete(DelegateAddTemplete);
            // TryLoadSuccessCallBack serves this instance only if the pooled object at this hash
            // still carries the PsKey recorded here.
            LoadingEffectInfo info = new LoadingEffectInfo(hashCode, key, LoadBundleSuccess);

            if (_instance.InstanceObject != null)
            {
                _instance.Pos = pos;
                _instance.PSName = name;
            }

            List<LoadingEffectInfo> loadingList;
            // The first waiter for a name creates the list and starts the only batch; later
            // waiters only append, and all of them are served together when the template arrives.
            if (!LoadSuccessDic.TryGetValue(name, out loadingList) || loadingList == null)
            {
                loadingList = new List<LoadingEffectInfo>();
                LoadSuccessDic.Add(name, loadingList);
                loadingList.Add(info);
                CreateLoaderBatch(name, batchComplete, string.Empty, pri);
            }
            else
            {
                loadingList.Add(info);
            }

            // A stale entry for the same hash is logged and replaced, so each hash maps to one
            // effect name.
            if (mHashCodeEffectMap.ContainsKey(hashCode))
            {
                QLog.LogWarning("mHashCodeEffectMap contain the same hascode {0} {1}", hashCode, name);
                mHashCodeEffectMap.Remove(hashCode);
            }
            mHashCodeEffectMap.Add(hashCode, name);
        }
        else
        {
            // The object, real or placeholder, is moved under the scene root at pos before the
            // instance takes it.
            RecoverGameObject(psRoot, pos);
            _instance.Cast(psRoot, true);
            _instance.IsCreateComplete = true;

            // Counting goes by the object's name, so a placeholder registers without raising the
            // non-fake counters.
            AddActiveParticleCount(psRoot.name, _instance);

            if(StatHelper.Instance().GetOpenLogDebug())
            {
                QLog.LogDebug(string.Format("CreateParticleInstance name {0}  recovert gameobject ", name));
            }

            if (_instance.InstanceObject != null)
            {
                _instance.Pos = pos;
                _instance.PSName = name;
            }
        }

        return _instance;

    }

    /// <summary>
    /// Drops the pending load of a released instance. It finds the effect name through
    /// mHashCodeEffectMap, removes the first waiting entry with that hash, then forgets the hash.
    /// Hashes with no mapping are ignored.
    /// </summary>
    private void RemoveEffectAtLoadSuccessDic(int hashCode)
    {
        string oldPsName;
        if (mHashCodeEffectMap.TryGetValue(hashCode, out oldPsName) && !oldPsName.Equals(string.Empty))
        {
            List<LoadingEffectInfo> loadingInfoList;
            if (LoadSuccessDic.TryGetValue(oldPsName, out loadingInfoList) && loadingInfoList != null)
            {
                for (int i = 0; i < loadingInfoList.Count; ++i)
                {
                    if (loadingInfoList[i].hashCode == hashCode)
                    {
                        loadingInfoList.RemoveAt(i);
                        break;
                    }
                }
            }
            mHashCodeEffectMap.Remove(hashCode);
        }
    }
    private bool mIsInited;
    private static int debugCount = 0;

    /// <summary>
    /// Loads the prefab synchronously from Resources under Effect/, so the template is added and
    /// any waiters are served before this returns. If a template with that name already exists, the
    /// new copy is pooled under the effect name instead.
    /// </summary>
    private void _CreateLoaderBatchResourcesMode(string name, WWWLoaderBatch.BatchComplete batchComplete, string mainRoleInstanceKey)
    {
        UnityEngine.Object obj = UnityEngine.Resources.Load("Effect/" + name);
        if (obj != null)
        {
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;

            go.name = name;
            go.layer = CommonConst.EffectLayer;
            // Resource prefabs are stored at the end level, so they can be cloned at once and
            // AddTemplate fires any pending preload callback.
            EffectDecodeLevel decode = EffectDecodeLevel.end;
            bool result = AddTemplate(go, decode, mainRoleInstanceKey);
            if (!result)
            {
                AddGameObjectToPool(go.name, go, go.transform.localEulerAngles);
            }
            TryLoadSuccessCallBack(name);
        }
    }

    private AssetBundle mEffectShaderAB;

    /// <summary>
    /// Works out which bundles to download and hands them to AddWWWLoaderQueueToBatch. A name with
    /// no entry in effect.txt returns here without starting a batch.
    /// </summary>
    private void _CreateLoaderBatchAssetBundleMode(string name, WWWLoaderBatch.BatchComplete batchComplete, string mainRoleInstanceKey, AssetPRI pri)
    {
        List<string> dependes = new List<string>();
        List<string> matDependes = new List<string>();
        if (!GetAllDependencies(name, ref dependes, ref matDependes))
        {
            return;
        }

        for (int i = 0; i < matDependes.Count; ++i)
        {
            string tmpLoadingName = matDependes[i];
            // A texture already in the shared cache is not downloaded again. Its count is raised
            // by one here and lowered by one by the completion coroutine, which finds it missing
            // from the batch, so the count is back where it was once the batch finishes.
            Texture2D shareTex = TryGetCacheTexture(tmpLoadingName);
            if (shareTex != null)
            {
                AddCacheTextureRef(tmpLoadingName, 1);
                if (dependes.Contains(tmpLoadingName))
                {
                    dependes.Remove(tmpLoadingName);
                }
            }
        }

        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("effect/{0}", name);
        // The main prefab bundle path is resolved through Util.GetAssetPath from effect/<name>.
        string MainAssetUrl = Util.GetAssetPath(CommonConst.StringBuffer.ToString());

        AddWWWLoaderQueueToBatch(MainAssetUrl, dependes, batchComplete, name, mainRoleInstanceKey, pri);
    }

    /// <summary>
    /// Chooses the load path from ClientInfo.effectLoadMode. Mode 1 loads from Resources on every
    /// call and skips the in-flight check. Any other value loads asset bundles, starting at most
    /// one batch per name until TryLoadSuccessCallBack or TryCallPreLoadCompleteCallBack clears the
    /// flag.
    /// </summary>
    private void CreateLoaderBatch(string name, WWWLoaderBatch.BatchComplete batchComplete, string mainRoleInstanceKey, AssetPRI pri)
    {

        if (ClientInfo.effectLoadMode == 1)
        {
            _CreateLoaderBatchResourcesMode(name, batchComplete, mainRoleInstanceKey);
            return;
        }

        if (mLoadingFxMap.ContainsKey(name))
        {
            return;
        }
        else
        {
            mLoadingFxMap.Add(name, true);
        }


        _CreateLoaderBatchAssetBundleMode(name, batchComplete, mainRoleInstanceKey, pri);

    }

    /// <summary>
    /// Assembles and submits one batch. batchParams hold the effect name at index 0 and the
    /// main-role key at index 1, the positions CoroutineDelegateAddTemplete reads. The completion
    /// coroutine takes queue entry 0 as the prefab and later entries as dependencies, so the main
    /// asset is added before them.
    /// </summary>
    private void AddWWWLoaderQueueToBatch(String MainAssetUrl, List<String> dependes, WWWLoaderBatch.BatchComplete fun, string name, string mainRoleInstanceKey, AssetPRI pri)
    {
        var batchLoader = BatchManager.instance.CreateBatchLoader(fun, MainAssetUrl, dependes);
        batchLoader.SetBatchName(name);

        batchLoader.batchParams.Add(name);


        batchLoader.batchParams.Add(mainRoleInstanceKey);

        if (MainAssetUrl != null)
        {
            BatchManager.instance.AddDependentLoaderToBatch(batchLoader, MainAssetUrl, null, null, pri);
        }

        if (dependes != null && dependes.Count > 0)
        {
            for (int i = 0; i < dependes.Count; i++)
            {
                CommonConst.StringBuffer.Length = 0;
                // Each dependency path is assetbundle/<os>/effect/<name>. The bare name is stored
                // in assetParams so the coroutine can sort the bundle by extension.
                CommonConst.StringBuffer.AppendFormat("assetbundle/{0}/effect/{1}", ClientInfo.GetOsType(), dependes[i]);
                var depend_loader = BatchManager.instance.AddDependentLoaderToBatch(batchLoader, CommonConst.StringBuffer.ToString(), null, null, pri);
                depend_loader.MainLoader.assetParams.Add(dependes[i]);
            }
        }

        batchLoader.CmpInsertElementToBatch();
    }

    /// <summary>
    /// Returns a placeholder under the scene root at pos: a pooled one when available, otherwise a
    /// new empty object created inactive.
    /// </summary>
    private GameObject RentFakeGameObject(Vector3 pos)
    {
        GameObject psRoot = GetGameObjectFromPool(FakeGameObjectName);
        if (psRoot == null)
        {
            psRoot = new GameObject(FakeGameObjectName);
            psRoot.SetActive(false);
            psRoot.transform.parent = mSceneFxRootTransform;
            psRoot.transform.position = pos;
        }
        else
        {
            RecoverGameObject(psRoot, pos);
        }
        return psRoot;
    }

    /// <summary>
    /// Copies the bytes of the text asset named mainTexName out of the bundle held by the matching
    /// loader, and also of &lt;mainTexName&gt;_a when needAlpha is set, unloading each asset after
    /// copying. Returns true whenever the loader is found, even if an asset is missing, in which
    /// case that byte array is left as it was. Returns false only when no loader has that key.
    /// </summary>
    bool LoadBytesFromBundle(Dictionary<string, WWWLoader> loaderDict, string mainTexName, bool needAlpha, ref byte[] mainBytes, ref byte[] alphaBytes)
    {
        WWWLoader loader;
        if (loaderDict.TryGetValue(mainTexName, out loader))
        {
            TextAsset mainasset = loader.assetBundle.LoadAsset(mainTexName, typeof(TextAsset)) as TextAsset;
            if (mainasset != null)
            {
                mainBytes = mainasset.bytes;
                Resources.UnloadAsset(mainasset);
            }

            if (needAlpha)
            {
                CommonConst.StringBuffer.Length = 0;
                CommonConst.StringBuffer.AppendFormat("{0}_a", mainTexName);
                string aTexName = CommonConst.StringBuffer.ToString();
                TextAsset alphaasset = loader.assetBundle.LoadAsset(aTexName, typeof(TextAsset)) as TextAsset;
                if (alphaasset != null)
                {
                    alphaBytes = alphaasset.bytes;
                    Resources.UnloadAsset(alphaasset);
                }
            }

            return true;
        }
        else
        {
            QLog.LogWarning("FxManager LoadBytesFromBundle : can't find loader in dictionary, keyName = {0}", mainTexName);
            return false;
        }
    }

    /// <summary>
    /// Serves every instance waiting on a freshly added template. Without a loaded template, it
    /// returns after clearing the in-flight flag and leaves the waiters queued. Each waiter is
    /// looked up in the particle pool by hash and served only if its PsKey still matches. The whole
    /// list is then removed, including waiters that were skipped.
    /// </summary>
    void TryLoadSuccessCallBack(string ps_name)
    {
        if (string.IsNullOrEmpty(ps_name))
        {
            return;
        }

        if (mLoadingFxMap.ContainsKey(ps_name))
        {
            mLoadingFxMap.Remove(ps_name);
        }
        TemplateEffectInfo info;
        if (!mFxTemplateMap.TryGetValue(ps_name, out info) || info.go == null)
        {
            return;
        }
        List<LoadingEffectInfo> loadingList;
        if (LoadSuccessDic.TryGetValue(ps_name, out loadingList) && loadingList != null)
        {
            for (int i = 0; i < loadingList.Count; ++i)
            {
                LoadingEffectInfo tmpInfo = loadingList[i];
                var _instance = mParticleInstancePool.GetObjByKey(tmpInfo.hashCode) as ParticleInstance;
                if (_instance != null && _instance.PsKey == tmpInfo.psKey && tmpInfo.loadCallBack!=null)
                {
                    // The template is moved to the waiter's position before LoadBundleSuccess runs
                    // for that waiter.
                    info.go.transform.position = _instance.Pos;
                    tmpInfo.loadCallBack(_instance);
                }
            }
            LoadSuccessDic.Remove(ps_name);
        }
    }


    /// <summary>
    /// Batch completion hook; the work runs as a coroutine so that material and texture setup can
    /// spread over several frames.
    /// </summary>
    private void DelegateAddTemplete(WWWLoaderBatch LoaderBatch)
    {
        xClientProxy.StartCoroutineFunc(CoroutineDelegateAddTemplete(LoaderBatch));
    }

    /// <summary>
    /// Returns the last '/'-separated segment: "fx/a/b.prefab" gives "b.prefab", and a path without
    /// '/' comes back whole.
    /// </summary>
    private string GetFileName(string path)
    {
        string[] fileNameList = path.Split('/');
        if (fileNameList.Length == 0)
        {
            return string.Empty;
        }
        return fileNameList[fileNameList.Length - 1];
    }


    /// <summary>
    /// Turns a finished batch into a template. An invalid batch only completes the pending preload,
    /// and a failed or incomplete dependency clears the waiters through ClearFailedLoad. Otherwise
    /// materials are loaded and bound to textures from the batch or the shared cache, and the
    /// prefab is instantiated, registered with AddTemplate and used to serve the waiters.
    /// BatchRefCount is lowered on the dependency-failure exits, on the null-object exit and at the
    /// normal end.
    /// </summary>
    IEnumerator CoroutineDelegateAddTemplete(WWWLoaderBatch LoaderBatch)
    {
        if (!WWWLoaderBatch.CheckBatchValid(LoaderBatch))
        {
            if (null != LoaderBatch && LoaderBatch.batchParams.Count > 0)
            {
                string psnameFail = LoaderBatch.batchParams[0].ToString();
                TryCallPreLoadCompleteCallBack(psnameFail, string.Empty);
            }
            yield break;
        }

        bool isDontDestroyOnLoad = false;
        string psName = null;
        string mainRoleInstanceKey = string.Empty;
        bool loadPrefabDirectly = true;
        int paramSize = LoaderBatch.batchParams.Count;
        if (paramSize > 0)
        {
            psName = LoaderBatch.batchParams[0].ToString();
            // The weight is read before loading because it sets the reference count given to
            // textures added to the cache below.
            isDontDestroyOnLoad = IsDontDestroyOnLoad(psName);
        }
        if (paramSize > 1)
        {
            // Index 1 holds the main-role key set by AddWWWLoaderQueueToBatch; it is empty for
            // plain loads.
            mainRoleInstanceKey = (string)LoaderBatch.batchParams[1];
        }

        // 加载所有的材质和贴图
        Dictionary<string, WWWLoader> loader_list = new Dictionary<string, WWWLoader>();
        Dictionary<string, Material> matAsset_list = new Dictionary<string, Material>();

        // Counts costly loads; the coroutine yields a frame after every four.
        int need_yield_return = 0;
        // Starts at 1 because entry 0 is the prefab bundle, which is loaded after the materials
        // are ready.
        for (int i = 1; i < LoaderBatch.dependentLoaderQueue.Count; i++)
        {
            DependentWWWAssetLoader dependentLoader = LoaderBatch.dependentLoaderQueue[i];

            // Any missing, incomplete or failed dependency aborts the whole effect: the waiters
            // are dropped and the preload callback still runs.
            if (dependentLoader == null || !dependentLoader.IsCompleted() || dependentLoader._ContainLoadFail)
            {
                ClearFailedLoad(psName);
                LoaderBatch.BatchRefCount--;
                yield break;
            }

            if (dependentLoader.GetMainAssetLoader() == null)
            {
                ClearFailedLoad(psName);
                LoaderBatch.BatchRefCount--;
                yield break;
            }

            string loadingBundleName = string.Empty;
            if (dependentLoader.MainLoader.assetParams.Count != 0)
            {
                loadingBundleName = dependentLoader.MainLoader.assetParams[0].ToString();
            }

            // Materials are loaded now and their textures in the second pass. Image bundles are
            // only remembered, so a texture is read from its bundle only when a material needs it
            // and the cache lacks it.
            if (loadingBundleName.EndsWith(".mat"))
            {
                string assetName = System.IO.Path.GetFileNameWithoutExtension(loadingBundleName);
                Material matasset = dependentLoader.MainLoader.assetBundle.LoadAsset(assetName, typeof(Material)) as Material;

                matAsset_list[loadingBundleName] = matasset;
                need_yield_return++;
            }
            else if (loadingBundleName.EndsWith(".png") || loadingBundleName.EndsWith(".tga"))
            {
                loader_list[loadingBundleName] = dependentLoader.MainLoader;
            }
            else
            {
                // Other dependencies are loaded by file name without extension, and the result is
                // not kept.
                string assetNameNotMatTextureNotImage = System.IO.Path.GetFileNameWithoutExtension(loadingBundleName);
                dependentLoader.MainLoader.assetBundle.LoadAsset(assetNameNotMatTextureNotImage);
                need_yield_return++;
            }

            // Example: with six material entries and no images, the count reaches four on the
            // fourth material, one frame is yielded and the count restarts, so the other two load
            // in the next frame.
            if (need_yield_return >= 4)
            {
                need_yield_return = 0;
                yield return null;
            }
        }

        string mainText_name = string.Empty;
        string maskText_name = string.Empty;
        string flowText_name = string.Empty;

        need_yield_return = 0;

        foreach (KeyValuePair<string, Material> item in matAsset_list)
        {
            string name = item.Key;
            Material matasset = item.Value;

            Dictionary<string, string> dependList = null;

            // Texture names come from effect_mat.txt for this material path.
            if (mMatdependInfo.m_info.TryGetValue(name, out dependList) && dependList != null && dependList.Count > 0)
            {
                dependList.TryGetValue("maintext", out mainText_name);
                dependList.TryGetValue("masktext", out maskText_name);
                dependList.TryGetValue("flowtex", out flowText_name);
            }

            if (!string.IsNullOrEmpty(mainText_name))
            {
                // A cached texture is reused. When this batch did not download it, the +1 added by
                // _CreateLoaderBatchAssetBundleMode is taken back here.
                Texture2D tex = TryGetCacheTexture(mainText_name);
                if (tex != null)
                {
                    if (!loader_list.ContainsKey(mainText_name))
                    {
                        AddCacheTextureRef(mainText_name, -1);
                    }
                }
                else
                {
                    WWWLoader loader;
                    if (loader_list.TryGetValue(mainText_name, out loader))
                    {
                        string assetName = System.IO.Path.GetFileNameWithoutExtension(mainText_name);
                        tex = loader.assetBundle.LoadAsset(assetName, typeof(Texture2D)) as Texture2D;
                        // Effects weighted DestroyOnLoad store their textures with a count of 1,
                        // which keeps them through ReleaseAllCacheEffectTexture while it stays
                        // above zero. Other effects store 0, and their textures are dropped by
                        // that call.
                        AddTextureToCache(mainText_name, tex, isDontDestroyOnLoad ? 1 : 0);
                        need_yield_return++;
                    }
                }

                if (tex != null)
                {
                    tex.name = mainText_name;
                    matasset.mainTexture = tex;
                }
            }

            if (!string.IsNullOrEmpty(maskText_name))
            {
                Texture2D tex = TryGetCacheTexture(maskText_name);
                if (tex != null)
                {
                    if (!loader_list.ContainsKey(maskText_name))
                    {
                        AddCacheTextureRef(maskText_name, -1);
                    }
                }
                else
                {
                    WWWLoader loader;
                    if (loader_list.TryGetValue(maskText_name, out loader))
                    {
                        string assetName = System.IO.Path.GetFileNameWithoutExtension(maskText_name);
                        tex = loader.assetBundle.LoadAsset(assetName, typeof(Texture2D)) as Texture2D;

                        AddTextureToCache(maskText_name, tex, isDontDestroyOnLoad ? 1 : 0);
                        need_yield_return++;
                    }
                }
                if (tex != null)
                {
                    tex.name = maskText_name;
                    matasset.SetTexture(ShaderManager.MaskTexId, tex);
                }
            }

            if (!string.IsNullOrEmpty(flowText_name))
            {
                Texture2D tex = TryGetCacheTexture(flowText_name);
                if (tex != null)
                {
                    if (!loader_list.ContainsKey(flowText_name))
                    {
                        AddCacheTextureRef(flowText_name, -1);
                    }
                }
                else
                {
                    WWWLoader loader;
                    if (loader_list.TryGetValue(flowText_name, out loader))
                    {
                        string assetName = System.IO.Path.GetFileNameWithoutExtension(flowText_name);
                        tex = loader.assetBundle.LoadAsset(assetName, typeof(Texture2D)) as Texture2D;

                        AddTextureToCache(flowText_name, tex, isDontDestroyOnLoad ? 1 : 0);
                        need_yield_return++;
                    }

                }

                if (tex != null)
                {
                    tex.name = flowText_name;
                    matasset.SetTexture(ShaderManager.FlowTexId, tex);
                }
            }

            if (need_yield_return >= 4)
            {
                need_yield_return = 0;
                yield return null;
            }
        }

        //加载prefab
        string assetname = System.IO.Path.GetFileNameWithoutExtension(psName);
        // The prefab is read from queue entry 0 by its file name without extension.
        UnityEngine.Object prefab = LoaderBatch.dependentLoaderQueue[0].MainLoader.Load(assetname, typeof(GameObject));
        if (prefab == null)
        {
            yield break;
        }

        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        // Animations are turned off on the new object before it is stored as the template that
        // later clones copy.
        ParticleInstance.DisableAllAnimation(go);

        if (go == null)
        {
            QLog.LogWarning("Error: Effect Prefab Gameobject is null!!: {0}", psName);
            LoaderBatch.BatchRefCount--;
            yield break;
        }

        go.name = psName;
        go.layer = CommonConst.EffectLayer;

        // loadPrefabDirectly is set to true above, so the template is stored at the end level and
        // AddTemplate completes any pending preload.
        EffectDecodeLevel decode = EffectDecodeLevel.begin;
        if (loadPrefabDirectly)
        {
            decode = EffectDecodeLevel.end;
        }

        bool result = AddTemplate(go, decode, mainRoleInstanceKey);
        // AddTemplate refuses a name that already has a template; the new object is then pooled
        // under the effect name instead.
        if (!result)
        {
            AddGameObjectToPool(go.name, go, go.transform.localEulerAngles);
        }
        TryLoadSuccessCallBack(psName);
        loader_list.Clear();
        LoaderBatch.BatchRefCount--;
    }

    /// <summary>
    /// Drops every instance waiting on psName (each keeps its placeholder) and completes the
    /// pending preload with no main-role copy.
    /// </summary>
    private void ClearFailedLoad(string psName)
    {
        if (string.IsNullOrEmpty(psName))
        {
            return;
        }
        LoadSuccessDic.Remove(psName);
        TryCallPreLoadCompleteCallBack(psName, string.Empty);
    }

    private void LoadBundleSuccess(ParticleInstance particleInstance)
    {
        particleInstance.LoadResourceComplete(particleInstance);
    }

    /// <summary>
    /// Stores a template under its object name, keeps it across scene loads, parks it inactive
    /// under the template root and stamps its use time. Returns false for a null object or a name
    /// already present. Only the end level fires the preload callback here.
    /// </summary>
    private bool AddTemplate(GameObject template, EffectDecodeLevel decodeLevel, string mainRoleInstanceKey)
    {
        if (template == null || mFxTemplateMap.ContainsKey(template.name))
        {
            return false;
        }
        string name = template.name;
        GameObject.DontDestroyOnLoad(template);
        AddToFxTemplateRoot(template);
        TemplateEffectInfo info = new TemplateEffectInfo(template, decodeLevel, mainRoleInstanceKey);
        mFxTemplateMap.Add(name, info);
        mLastUseTimeStamp[name] = Time.realtimeSinceStartup;
        mIsLastUseTimeCache[name] = true;
        if (decodeLevel == EffectDecodeLevel.end)
        {
            TryCallPreLoadCompleteCallBack(name, mainRoleInstanceKey);
        }
        return true;
    }

    /// <summary>
    /// Copies a stored template. Returns null for an empty name, for a missing or destroyed
    /// template, or for one still at the begin level. The copy is renamed to the effect name, since
    /// Instantiate adds a suffix, and is placed under the scene root at the origin; like its
    /// template, it starts inactive.
    /// </summary>
    [DoNotToLua]
    public GameObject CloneFromTemplate(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        TemplateEffectInfo info;
        if (!mFxTemplateMap.TryGetValue(name, out info) || info.go == null)
        {
            return null;
        }
        if (info.decodedLevel == EffectDecodeLevel.begin)
        {
            return null;
        }

        GameObject go = GameObject.Instantiate<GameObject>(info.go);
        if (go != null)
        {
            RecoverGameObject(go, Vector3.zero);
            go.name = name;
            // Stamping the use time keeps TryClearOutDataTemplate from aging this template out.
            mLastUseTimeStamp[name] = Time.realtimeSinceStartup;
            mIsLastUseTimeCache[name] = true;
        }
        return go;
    }

    /// <summary>
    /// One object per main-role pool key; a key whose object has been handed out keeps a null
    /// value, so the object can come back to it.
    /// </summary>
    private Dictionary<string, GameObject> mMainRoleEffectGameObjects;
    private Transform mMainRoleEffecTransform;

    /// <summary>
    /// Fills a main-role slot. It rejects an empty key, a null object, any name containing "_temp"
    /// (which covers placeholders), and a slot already holding a different live object. Putting
    /// back the same object, or filling an empty or null slot, succeeds. The object is parked under
    /// the main-role root with unit scale and the given angles.
    /// </summary>
    [DoNotToLua]
    public bool AddMainRoleGameObjectToPool(string key, GameObject go, Vector3 originAngle)
    {
        if (string.IsNullOrEmpty(key) || go == null || go.name.Contains("_temp"))
        {
            return false;
        }

        GameObject go_temp = null;
        if (mMainRoleEffectGameObjects.TryGetValue(key, out go_temp) && go_temp != null && go_temp.GetHashCode() != go.GetHashCode())
        {
            return false;
        }
        mMainRoleEffectGameObjects[key] = go;
        Transform tansform = go.transform;
        tansform.parent = mMainRoleEffecTransform;
        tansform.localScale = Vector3.one;
        tansform.localEulerAngles = originAngle;
        return true;
    }

    /// <summary>
    /// Destroys every slot's object and removes all keys, so later releases no longer return
    /// objects to main-role slots.
    /// </summary>
    public void ClearMainRoleGameObjectsPool()
    {
        List<string> keyList = new List<string>();
        foreach (KeyValuePair<string, GameObject> item in mMainRoleEffectGameObjects)
        {
            string key = item.Key;
            keyList.Add(key);
        }
        int count = keyList.Count;
        for (var i = 0; i < count; ++i)
        {
            GameObject go = mMainRoleEffectGameObjects[keyList[i]];
            if (go != null)
            {
                MonoBehaviour.Destroy(go);
            }

        }
        mMainRoleEffectGameObjects.Clear();
    }


    /// <summary>
    /// Parks an object under the pool root and caches it under key; if the pool refuses it, the
    /// object goes to the destroy queue.
    /// </summary>
    [DoNotToLua]
    public void AddGameObjectToPool(string key, GameObject obj, Vector3 originAngle)
    {
        if (string.IsNullOrEmpty(key) || obj == null)
        {
            return;
        }

        AddToFxPoolRoot(obj, originAngle);

        bool addSuc = mFxObjectPool.AddCache(key, obj);
        if (addSuc == false)
        {
            PushGameObjectToDestroy(obj);
        }
    }

    /// <summary>
    /// Accepts only objects named exactly as placeholders, and caches them under that name for
    /// RentFakeGameObject.
    /// </summary>
    [DoNotToLua]
    public void AddFakeGameObjectToPool(GameObject obj)
    {
        if (obj == null || !obj.name.Equals(FakeGameObjectName, StringComparison.Ordinal))
        {
            return;
        }

        AddToFxPoolRoot(obj, Vector3.zero);

        bool addSuc = mFxObjectPool.AddCache(FakeGameObjectName, obj);
        if (addSuc == false)
        {
            PushGameObjectToDestroy(obj);
        }
    }

    /// <summary>
    /// Moves an object under the scene root at pos; scale and rotation are left unchanged.
    /// </summary>
    private void RecoverGameObject(GameObject Go, Vector3 pos)
    {
        if (Go == null)
        {
            return;
        }
        Transform tansform = Go.transform;
        tansform.parent = mSceneFxRootTransform;
        tansform.position = pos;
    }

    /// <summary>
    /// Hands out a slot's object and sets the slot to null without removing the key, which
    /// DestroyParticleInstance checks to route the object back.
    /// </summary>
    [DoNotToLua]
    public GameObject GetMainRoleObjectFromPool(string name)
    {
        GameObject go_temp = null;
        if (mMainRoleEffectGameObjects.TryGetValue(name, out go_temp) && go_temp != null)
        {
            mMainRoleEffectGameObjects[name] = null;
            return go_temp;
        }

        return null;
    }

    /// <summary>
    /// Takes an object from the shared pool and, on a hit, stamps the use time of the key; callers
    /// pass a pool name, which can differ from the bare effect name.
    /// </summary>
    [DoNotToLua]
    public GameObject GetGameObjectFromPool(string name)
    {
        GameObject go = mFxObjectPool.TryHitCache(name, 0);
        if (go != null)
        {
            mLastUseTimeStamp[name] = Time.realtimeSinceStartup;
            mIsLastUseTimeCache[name] = true;
        }
        return go;
    }

    /// <summary>
    /// Parks an object under the pool root, resetting its scale to one and its local angles to the
    /// given ones.
    /// </summary>
    private void AddToFxPoolRoot(GameObject Go, Vector3 originAngle)
    {
        if (Go == null)
        {
            return;
        }
        Transform tansform = Go.transform;
        tansform.parent = mFxPoolTransform;
        tansform.localScale = Vector3.one;
        tansform.localEulerAngles = originAngle;
    }

    /// <summary>
    /// Deactivating the template keeps it out of the scene while clones are made from it.
    /// </summary>
    private void AddToFxTemplateRoot(GameObject Go)
    {
        if (Go == null)
        {
            return;
        }
        Go.SetActive(false);
        Go.transform.parent = mFxTemplateTransform;
    }

    /// <summary>
    /// Ticks the scene effects, then destroys at most one object from the deferred queue, spreading
    /// destruction over frames.
    /// </summary>
    [DoNotToLua]
    public void OnUpdate(float deltaTime)
    {
        // update existing pstemplate
        for (int i = 0; i < mSceneFxList.Count; i++)
        {
            mSceneFxList[i].Update();
        }

        // destroy fake parpool gameobject and release to system
        GameObject go = PopGameObjectToDestroy();
        if (go != null)
        {
            GameObject.Destroy(go);
        }
    }

    /// <summary>
    /// Updates the shared pool and, unless mIsOnlyChangeSceneRelease is set, runs the template
    /// aging pass.
    /// </summary>
    [DoNotToLua]
    public void PoolUpdate()
    {
        if (mFxObjectPool != null)
        {
            mFxObjectPool.Update();
        }

        // 切景不清理特效模板资源缓存
        if (!mIsOnlyChangeSceneRelease)
        {
            TryClearOutDataTemplate();
        }
    }

    /// <summary>
    /// Destroys templates left unused longer than the quality setting allows, running at most once
    /// per mFxUpdateFrequency seconds. A name with no pooled objects has its timestamp refreshed if
    /// it was used since the last pass, then its flag cleared. A name whose flag is clear, whose
    /// weight is not DestroyOnLoad and whose stamp is positive is destroyed once its age reaches
    /// mFxTemplateLiveTime.
    /// </summary>
    [DoNotToLua]
    public void TryClearOutDataTemplate()
    {
        float currentTime = Time.realtimeSinceStartup;

        float ClearUpdateFrequency = HardWareQuality.GetQualityInfo().mFxUpdateFrequency;
        float TemplateCacheLiveTime = (float)HardWareQuality.GetQualityInfo().mFxTemplateLiveTime;

        if ((currentTime - mLastClearTime) > ClearUpdateFrequency)
        {
            mLastClearTime = currentTime;

            // Names found in the pool's cache info keep their flag for this pass, so their
            // templates are not aged out in this run.
            foreach (KeyValuePair<string, bool> item in mIsLastUseTimeCache)
            {
                string name = item.Key;
                if (!mFxObjectPool.IsContainCacheInfo(name))
                {
                    if (mIsLastUseTimeCache[name])
                    {
                        mLastUseTimeStamp[name] = currentTime;
                    }
                    tmpList.Add(name);
                }
            }

            for (int i = 0; i < tmpList.Count; i++)
            {
                mIsLastUseTimeCache[tmpList[i]] = false;
            }
            tmpList.Clear();

            // Example: with a live time of 60, a stamp of 100 and the time now at 170, the age is
            // 70 ≥ 60, so the template is destroyed and its stamp set to -1, which the positive
            // check skips on later passes.
            foreach (KeyValuePair<string, float> item in mLastUseTimeStamp)
            {
                string name = item.Key;
                FxWeight leve;
                // Names with no recorded weight are never aged out here.
                if (mFxWeightMap.TryGetValue(name, out leve) && leve != FxWeight.DestroyOnLoad)
                {
                    if (!mIsLastUseTimeCache[name])
                    {
                        float last = item.Value;

                        if (last > 0)
                        {
                            //destroy the gameobject and free memory
                            if (currentTime - last >= TemplateCacheLiveTime)
                            {
                                TemplateEffectInfo info;
                                if (mFxTemplateMap.TryGetValue(name, out info) && info.go)
                                {
                                    mFxTemplateMap.Remove(name);
                                    GameObject.Destroy(info.go);
                                    // Unused assets are unloaded after each template is removed.
                                    CommonProxy.UnloadUnusedAssets(1);
                                    tmpList.Add(name);
                                }
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < tmpList.Count; i++)
            {
                mLastUseTimeStamp[tmpList[i]] = -1;
            }
            tmpList.Clear();
        }
    }

    /// <summary>
    /// Releases an instance. Its object goes back to its main-role slot if that key exists.
    /// Otherwise it goes to the shared pool, under the placeholder name or the pool name, when the
    /// instance may be cached, and to the destroy queue when it may not. The pending load entry is
    /// dropped before the instance returns to the particle pool, so a later rental of the same
    /// object cannot be served by the old load.
    /// </summary>
    [DoNotToLua]
    public void DestroyParticleInstance(ParticleInstance instance)
    {
        if (instance != null)
        {
            string psname = instance.PSName;
            GameObject gobj = instance.InstanceObject;

            if (gobj != null)
            {
                // Placeholders are told apart by their exact name, which decides both the counter
                // change and the cache key.
                bool fake = gobj.name.Equals(FakeGameObjectName, StringComparison.Ordinal);

                SubActiveParticleCount(psname, fake, instance);

                instance.UnCast();

                bool needRecycled = false;
                if (mMainRoleEffectGameObjects.ContainsKey(instance.PSPoolName))
                {
                    needRecycled = AddMainRoleGameObjectToPool(instance.PSPoolName, gobj, instance.OriginAngle);
                }
                if (!needRecycled)
                {
                    if (instance.ObjectCanBeCache())
                    {
                        AddToFxPoolRoot(gobj, instance.OriginAngle);
                        if (fake)
                        {
                            bool addSucc = mFxObjectPool.AddCache(FakeGameObjectName, gobj);
                            if (addSucc == false)
                            {
                                PushGameObjectToDestroy(gobj);
                            }
                        }
                        else
                        {
                            // Marks the effect as used, so the next aging pass keeps its template.
                            mIsLastUseTimeCache[psname] = true;
                            bool addSucc = mFxObjectPool.AddCache(instance.PSPoolName, gobj);
                            if (addSucc == false)
                            {
                                PushGameObjectToDestroy(gobj);
                            }
                        }
                    }
                    else
                    {
                        PushGameObjectToDestroy(gobj);
                    }
                }
            }
            else
            {
                // Without an object, only the counters are updated.
                SubActiveParticleCount(psname, false, instance);
            }

            RemoveEffectAtLoadSuccessDic(instance.GetHashCode());
            mParticleInstancePool.GiveBackObject(instance.GetHashCode());
        }
    }

    /// <summary>
    /// Eviction hook for the shared pool; evicted objects are destroyed later through the deferred
    /// queue.
    /// </summary>
    private void ReleaseFxGameObject(GameObject go)
    {
        if (go != null)
        {
            PushGameObjectToDestroy(go);
        }
    }

    /// <summary>
    /// Queues an object for deferred destruction, keyed by its hash code. If an object with the
    /// same hash is already queued, that queued object is destroyed at once and replaced by this
    /// one.
    /// </summary>
    private void PushGameObjectToDestroy(GameObject go)
    {
        if (go != null)
        {
            int hashCode = go.GetHashCode();
            GameObject goToDestroy = null;
            if (mObjectToDestroy.TryGetValue(hashCode, out goToDestroy) && goToDestroy != null)
                {
                    MonoBehaviour.Destroy(mObjectToDestroy[hashCode]);
                    mObjectToDestroy[hashCode] = null;
                    goToDestroy = null;
                }
            mObjectToDestroy[hashCode] = go;
        }
    }

    /// <summary>
    /// Removes and returns the first entry in the queue's enumeration order, or null when the queue
    /// is empty; a queued null value is removed and returned as null.
    /// </summary>
    private GameObject PopGameObjectToDestroy()
    {
        int keyIndex = -1;
        GameObject goToDestroy = null;
        foreach (KeyValuePair<int, GameObject> item in mObjectToDestroy)
        {
            keyIndex = item.Key;
            goToDestroy = item.Value;
            break;
        }
        if (mObjectToDestroy.Count > 0)
        {
            mObjectToDestroy.Remove(keyIndex);
        }
        return goToDestroy;
    }

    /// <summary>
    /// Empties the shared pool and destroys templates along with all their tracking data. By
    /// default, DestroyOnLoad-weighted templates and the main-role slots survive; with
    /// clearHighWeightResource both go too. Templates are queued, then destroyed at once together
    /// with everything else in the queue, and the queue is emptied.
    /// </summary>
    [DoNotToLua]
    public void ClearAllCache(bool clearHighWeightResource = false)
    {
        if (clearHighWeightResource)
        {
            ClearMainRoleGameObjectsPool();
        }

        mFxObjectPool.ClearAllCache();

        // Names are collected first because the dictionaries are edited in the second loop.
        List<string> templateKeyList = new List<string>(mFxWeightMap.Count);

        foreach (KeyValuePair<string, FxWeight> item in mFxWeightMap)
        {
            string name = item.Key;
            if (mFxTemplateMap.ContainsKey(name))
            {
                if (clearHighWeightResource)
                {
                    templateKeyList.Add(name);
                }
                else
                {
                    if (item.Value != FxWeight.DestroyOnLoad)
                    {
                        templateKeyList.Add(name);
                    }
                }
            }
        }

        for (int i = 0; i < templateKeyList.Count; i++)
        {
            string name = templateKeyList[i];
            PushGameObjectToDestroy(mFxTemplateMap[name].go);
            // Removing the weight as well means a later request for the name records its own
            // weight afresh.
            mFxWeightMap.Remove(name);
            mFxTemplateMap.Remove(name);
            mLastUseTimeStamp.Remove(name);
            mIsLastUseTimeCache.Remove(name);
            // Waiters for a cleared template are dropped.
            if (LoadSuccessDic.ContainsKey(name))
            {
                LoadSuccessDic.Remove(name);
            }
        }

        foreach (KeyValuePair<int, GameObject> item in mObjectToDestroy)
        {
            GameObject go = item.Value;
            if (go != null)
            {
                MonoBehaviour.Destroy(go);
            }
        }

        mObjectToDestroy.Clear();
    }

    [DoNotToLua]
    public List<SceneFx> GetSceneFxList()
    {
        return mSceneFxList;
    }

    [DoNotToLua]
    public void AddSceneFx(SceneFx sfx)
    {
        mSceneFxList.Add(sfx);
    }

    [DoNotToLua]
    public bool RemoveSceneFx(SceneFx sfx)
    {
        if (mSceneFxList.Contains(sfx))
        {
            mSceneFxList.Remove(sfx);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Registers an instance once, by hash code. A non-placeholder name also raises the total and
    /// the per-pool count, and the new count is passed to the pool's CalShrinkSpeed; a second live
    /// instance in "fx_a_zjpool", for example, sends 2. A repeated registration is only logged.
    /// </summary>
    [DoNotToLua]
    public void AddActiveParticleCount(string psName, ParticleInstance instance)
    {
        if (string.IsNullOrEmpty(psName))
        {
            return;
        }

        if (instance == null)
        {
            QLog.LogWarning("Warning: AddActiveParticleCount failed, psName={0}", psName);
            return;
        }

        int key = instance.GetHashCode();
        if (!mAllParticleInstance.ContainsKey(key))
        {
            mAllParticleInstance.Add(key, instance);
            if (!psName.Equals(FakeGameObjectName, StringComparison.Ordinal))
            {
                mTotalNonFakeEffectCount++;

                if (!mNonFakeEffectDic.ContainsKey(instance.PSPoolName))
                {
                    mNonFakeEffectDic[instance.PSPoolName] = 1;
                }
                else
                {
                    mNonFakeEffectDic[instance.PSPoolName] += 1;
                }
                mFxObjectPool.CalShrinkSpeed(instance.PSPoolName, mNonFakeEffectDic[instance.PSPoolName]);
            }
        }
        else
        {
            ParticleInstance existInstance = mAllParticleInstance[key];
            QLog.LogWarning("Warning: AddActiveParticleCount failed, instance already in dictionary. createPsName={0}, existPsName={1}, instanceEqual={2}",
                psName, existInstance.PSName, (instance == existInstance));
        }
    }

    /// <summary>
    /// Undoes AddActiveParticleCount. The counts are clamped at zero, with a warning for the total;
    /// an unknown instance logs a warning only when it is not a placeholder.
    /// </summary>
    private void SubActiveParticleCount(string psName, bool isFakeObj, ParticleInstance instance)
    {
        if (instance == null)
        {
            QLog.LogWarning("Warning: SubActiveParticleCount failed, psName={0}", psName);
            return;
        }

        int key = instance.GetHashCode();
        if (mAllParticleInstance.ContainsKey(key))
        {
            mAllParticleInstance.Remove(key);
            if (!isFakeObj)
            {
                mTotalNonFakeEffectCount--;
                if (mTotalNonFakeEffectCount < 0)
                {
                    QLog.LogWarning("Warning: Active particleCount small than zero, something wrong!!!! psName = {0}", psName);
                    mTotalNonFakeEffectCount = 0;
                }
                if (mNonFakeEffectDic.ContainsKey(instance.PSPoolName))
                {
                    int num = mNonFakeEffectDic[instance.PSPoolName] - 1;
                    if (num < 0)
                    {
                        num = 0;
                    }
                    mNonFakeEffectDic[instance.PSPoolName] = num;
                    mFxObjectPool.CalShrinkSpeed(instance.PSPoolName, num);
                }
            }
        }
        else if (!isFakeObj)
        {
            QLog.LogWarning("Warning: SubActiveParticleCount failed, instance already not in dictionary. psName={0}", psName);
        }
    }

    /// <summary>
    /// True while the number of effect objects active in the hierarchy is at most the hardware
    /// budget; each call walks every registered instance.
    /// </summary>
    private bool IsSystemLeisure()
    {
        return GetTotalActiveEffectCount() <= HardWareQuality.GetParticleBalanceCount();
    }

    // 处理用纹理图集制作的低端机特效
    public class ShareTexture
    {
        /// <summary>
        /// A cached texture and its reference count; ReleaseAllCacheEffectTexture drops entries
        /// whose count is zero or below.
        /// </summary>
        public Texture2D tex;
        public int loadingRef;

        public ShareTexture(Texture2D t, int r)
        {
            tex = t;
            loadingRef = r;
        }
    }
    /// <summary>
    /// Shared textures keyed by path, so materials of different effects can reuse one texture.
    /// </summary>
    private Dictionary<string, ShareTexture> mEffectShareTexture;
    /// <summary>
    /// Adds a texture only when the key is new; an existing entry keeps its texture and its count.
    /// A null texture or an empty key is ignored.
    /// </summary>
    [DoNotToLua]
    public void AddTextureToCache(string key, Texture2D tex, int r = 0)
    {
        if (tex && !string.IsNullOrEmpty(key))
        {
            if (!mEffectShareTexture.ContainsKey(key))
            {
                ShareTexture st = new ShareTexture(tex, r);

                mEffectShareTexture.Add(key, st);
            }
        }
    }
    /// <summary>
    /// Returns the cached texture, or null when the key is absent; a null key makes the dictionary
    /// lookup throw.
    /// </summary>
    [DoNotToLua]
    public Texture2D TryGetCacheTexture(string key)
    {
        ShareTexture st;
        if (mEffectShareTexture.TryGetValue(key, out st))
        {
            return st.tex;
        }
        else
        {
            return null;
        }


    }

    /// <summary>
    /// Adds delta to the count and clamps the result at zero; returns the new count, or -1 when the
    /// key is not cached. Example: a count of 0 with a delta of -1 stays 0.
    /// </summary>
    [DoNotToLua]
    public int AddCacheTextureRef(string key, int delta = 1)
    {
        ShareTexture st;
        if (mEffectShareTexture.TryGetValue(key, out st))
        {
            st.loadingRef += delta;
            if (st.loadingRef < 0)
            {
                st.loadingRef = 0;
            }

            return st.loadingRef;
        }

        return -1;
    }

    /// <summary>
    /// Drops cache entries whose count is zero or below; the textures are only removed from the
    /// cache here, not destroyed. Keys are gathered first because removing entries during
    /// enumeration would throw.
    /// </summary>
    [DoNotToLua]
    public void ReleaseAllCacheEffectTexture()
    {
        List<string> list = new List<string>(64);
        foreach (KeyValuePair<string, ShareTexture> item in mEffectShareTexture)
        {
            if (item.Value.loadingRef <= 0)
            {
                list.Add(item.Key);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            mEffectShareTexture.Remove(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Counts every registered instance, placeholders included.
    /// </summary>
    [DoNotToLua]
    public int GetTotalEffectCount()
    {
        return mAllParticleInstance.Count;
    }

    [DoNotToLua]
    public int GetTotalNonFakeEffectCount()
    {
        return mTotalNonFakeEffectCount;
    }

    /// <summary>
    /// Counts the registered instances whose object is active in the hierarchy.
    /// </summary>
    [DoNotToLua]
    public int GetTotalActiveEffectCount()
    {
        int totalActiveEffectCount = 0;
        foreach (KeyValuePair<int, ParticleInstance> item in mAllParticleInstance)
        {
            var ef = item.Value;
            {
                var go = ef.InstanceObject;
                if (go != null && go.activeInHierarchy == true)
                {
                    totalActiveEffectCount += 1;
                }
            }
        }
        return totalActiveEffectCount;
    }


    /// <summary>
    /// Sums ActiveParticleSystemCnt over the instances whose object is active.
    /// </summary>
    [DoNotToLua]
    public int GetTotalActiveParticleSystemCount()
    {
        int totalActiveParticleSystemCount = 0;
        foreach (KeyValuePair<int, ParticleInstance> item in mAllParticleInstance)
        {
            var ef = item.Value;
            var go = ef.InstanceObject;
            if (go != null && go.activeInHierarchy == true)
            {
                totalActiveParticleSystemCount += ef.ActiveParticleSystemCnt;
            }
        }
        return totalActiveParticleSystemCount;
    }

    [DoNotToLua]
    public int GetTotalActiveParticleNumCount()
    {
        int totalActiveParticleNumCount = 0;
        foreach (KeyValuePair<int, ParticleInstance> item in mAllParticleInstance)
        {
            var ef = item.Value;
            var go = ef.InstanceObject;
            if (go != null && go.activeInHierarchy == true)
            {
                totalActiveParticleNumCount += ef.ActiveParticleNumCnt;
            }
        }
        return totalActiveParticleNumCount;
    }

    /// <summary>
    /// Returns the live table itself, not a copy, so callers see and can change the manager's own
    /// data.
    /// </summary>
    [DoNotToLua]
    public Dictionary<int, ParticleInstance> GetAllParticleInstance()
    {
        return mAllParticleInstance;
    }


    /// <summary>
    /// Returns true only when psName's recorded weight is DestroyOnLoad; the completion coroutine
    /// uses this to give cached textures a count of 1.
    /// </summary>
    bool IsDontDestroyOnLoad(string psName)
    {
        FxWeight weight;
        if (mFxWeightMap.TryGetValue(psName, out weight))
        {
            if (weight == FxWeight.DestroyOnLoad)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Report target and outstanding work count for the timing test run by SendEffectInitMessage
    /// and CreateSuccess.
    /// </summary>
    private static string m_EffectInfoReportUrl = "";
    private static int m_EffectInitCount = 0;

    /// <summary>
    /// Starts an instantiation timing test. It reads effect.txt through ResService and collects the
    /// prefab entries; when no effect name is given, it drops prefabs listed as dependencies of a
    /// prefab already collected. It then creates a scene effect for each remaining prefab, or only
    /// for those whose name contains effect_name + ".prefab", adding 10 to the outstanding count
    /// each time.
    /// </summary>
    public void SendEffectInitMessage(string url, string effect_name)
    {
        List<string> effectList = new List<string>(100);
        m_EffectInfoReportUrl = url;
        string content = System.Text.Encoding.UTF8.GetString(Singleton<ResService>.Instance.ReadFileWithVersion("/misc/" + CommonProxy.GetOsType() + "/" + "effect.txt"));
        EffectDependInfo fxdependInfo = JsonHelper.ToObject<EffectDependInfo>(content);
        foreach (KeyValuePair<string, List<string>> item in fxdependInfo.m_info)
        {
            if (item.Key.Contains("prefab"))
            {
                if (!effectList.Contains(item.Key))
                {
                    effectList.Add(item.Key);
                }
                List<string> dependList = item.Value;
                for (int i = 0; i < dependList.Count; i++)
                {
                    string name = dependList[i];
                    if (name.Contains(".prefab"))
                    {
                        if (effectList.Contains(name) && effect_name == "")
                        {
                            effectList.Remove(name);
                        }
                    }
                }
            }
        }
        for (int i = 0; i < effectList.Count; i++)
        {
            if (effect_name != "" && !effectList[i].Contains(effect_name + ".prefab"))
            {
                continue;
            }

            m_EffectInitCount += 10;
            // The scene effect is created by name without the .prefab extension.
            string tmpList = effectList[i].Replace(".prefab", "");
            SceneFx sceneFx = CSceneFxManager.GetInstance().CreateSceneFx();
            SceneFx.mSceneBuildInfo.Reset();
            SceneFx.mSceneBuildInfo.fxName = tmpList;
            SceneFx.mSceneBuildInfo.mSuccessCallBack = new SceneFx.mSuccessCallBack(CreateSuccess);
            sceneFx.SetEffectName(tmpList);
            sceneFx.Create(SceneFx.mSceneBuildInfo);
        }
    }

    /// <summary>
    /// Times ten instantiations of the created object, recording each duration and lowering the
    /// outstanding count by one per copy, or by ten when the object is missing. Example: three
    /// effects add 30; after the third effect's callback the count is 0, and the collected data is
    /// reported.
    /// </summary>
    [DoNotToLua]
    public void CreateSuccess(SceneFx fx)
    {
        GameObject go = fx.GetGameobject();
        string name = fx.GetEffectName();

        for (int i = 0; i < 10; ++i)
        {
            if (go == null)
            {
                m_EffectInitCount -= 10;
                break;
            }
            go.SetActive(true);
            DateTime UseEffectTime = System.DateTime.Now;

            GameObject _go = GameObject.Instantiate<GameObject>(go);
            double ts = (System.DateTime.Now - UseEffectTime).TotalMilliseconds;
            CollectEffectDataManager.CollectEffectInitInfo(name, ts);

            m_EffectInitCount--;
            GameObject.Destroy(_go);
        }
        fx.Destroy();
        if (m_EffectInitCount <= 0)
        {
            CollectEffectDataManager.GetInstance().CollectEffectInitInfo(m_EffectInfoReportUrl);
            QLog.Log("Effect Performance Completed!");
        }
    }

    /// <summary>
    /// Logs, in order: active particle count, active effect count, active particle system count,
    /// total instances and non-placeholder instances; then each scene effect's name and whether it
    /// is empty.
    /// </summary>
    [DoNotToLua]
    public void PrintInfo()
    {
        QLog.Log("SceneFx num {0}", mSceneFxList.Count);
        QLog.Log("{0} {1} {2} {3} {4} ", GetTotalActiveParticleNumCount(), GetTotalActiveEffectCount(), GetTotalActiveParticleSystemCount(), GetTotalEffectCount(), GetTotalNonFakeEffectCount());


        for (int i = 0; i < mSceneFxList.Count; i++)
        {
            SceneFx sfx = mSceneFxList[i];
            QLog.Log("SceneFx {0} {1}", sfx.FX.PSName, sfx.FX.Empty());
        }
    }
}
