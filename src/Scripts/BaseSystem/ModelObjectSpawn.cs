/*
 * Loads one model's root prefab and its animation controller through a batch loader, instantiates
 * the root, and hands out game objects for a scene entity. When an asset cannot be found, it falls
 * back to a placeholder model at CircleShadowResPath. CreateWithConfig queues each uncached asset
 * by appending an AssetType tag and a name to the loader's assetParams, and records where that tag
 * sits in batchParams. The completion handlers then walk the loaders in the same order and
 * dispatch to the root or animation routines. Each resource reference taken is owned either by the
 * TemplateFactory looked up from the key given to SetTemplateKey, or by mDependResKeyList, which
 * Destroy releases. Whether LoadPartCompleteEvent is registered switches between the whole-model
 * path and the part-change path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;


/// <summary>
/// spawn对象管理类
/// </summary>
public class ModelObjectSpawn
{
    /// <summary>
    /// Raised once the model or the placeholder is available. It stays registered while a
    /// placeholder is in use, so it can fire again.
    /// </summary>
    public delegate void LoadCompleteHandle();
    /// <summary>
    /// Raised after a part-change batch finishes. Its presence alone marks the spawn as changing
    /// parts, as tested by _IsChangingElement.
    /// </summary>
    public delegate void LoadPartCompleteHandle();
    
    /// <summary>
    /// Tags stored in a loader's assetParams just before the asset name, so the completion handlers
    /// know which load routine to run for that loader.
    /// </summary>
    private enum AssetType
    {
        AnimAsset = 0,
        RootAsset = 1,
        DependAsset = 2,
    }

    /// <summary>
    /// Resource path of the placeholder model used by CreateDummy. It also serves as the template
    /// key for that placeholder's factory, and SetDefaultDummyResPath can replace it.
    /// </summary>
    public static string CircleShadowResPath = "model/other/circleshadow/circleshadow";
    
    /// <summary>
    /// Passed to the template factory's SubRefCount on Destroy.
    /// </summary>
    private int                         mId = 0;                          //id标识
    private int                         mSceneKey = 0;                    //场景中的id标识
    private EntityType                  mEntityType;
    /// <summary>
    /// Selects high download priority and synchronous completion handling instead of a coroutine.
    /// </summary>
    private bool                        mRapidCreate = false;             //是否需要快速创建
    private bool                        mHaveCreatedRes = false;          //标记资源被创建出来过
    private GameObject                  mGameObject = null;               //加载出来的对象
    private bool                        mAlreadyDestroyed = false;        //已经被销毁过了
    private string                      mResName;                         //资源名字
    private string                      mAnimName;                        //动画名字
    /// <summary>
    /// When true, new resource keys go to mDependResKeyList instead of the factory, and loaded
    /// roots are not offered as the factory template. GetRawGameObjectCopy then clones the live
    /// object.
    /// </summary>
    private bool                        mIsChangedElement = false;        //对象是否进行过换装
    private bool                        mIsUsingDummy = false;            //是否在使用伪资源替换
    private string                      mTemplateKey;
    /// <summary>
    /// Resource references owned by this spawn alone and released in Destroy. Keys taken while a
    /// template factory is attached go to that factory instead.
    /// </summary>
    private List<ModelResourceManager.ResKey> mDependResKeyList = null;   //依赖资源列表
    private TemplateFactory             mTemplateFactory = null;
    /// <summary>
    /// Load-finished flag used only during a part change; otherwise the flag lives on the template
    /// factory.
    /// </summary>
    private bool                        mFinishedLoadAsset = false;
    /// <summary>
    /// Animation names that already hold a reference, so one spawn adds at most one reference per
    /// animation. It stays null until the first add.
    /// </summary>
    private List<string> mAlreadyAddAnimDependList = null;
    private event LoadCompleteHandle    mLoadCompleteHandle;
    private event LoadPartCompleteHandle LoadPartCompleteEvent;

    /// <summary>
    /// A null or empty name keeps the string.Empty set by Reset. Reset runs before the list exists,
    /// which is why Reset clears the list with a null check.
    /// </summary>
    public ModelObjectSpawn(int id, int sceneKey, EntityType eType, bool rapidCreate, 
        string resName, string animName)
    {
        Reset();

        mId = id;
        mSceneKey = sceneKey;
        mEntityType = eType;
        mRapidCreate = rapidCreate;
        if (!string.IsNullOrEmpty(resName)) { mResName = resName; }
        if (!string.IsNullOrEmpty(animName)) { mAnimName = animName; }
        mDependResKeyList = new List<ModelResourceManager.ResKey>(5);
    }

    /// <summary>
    /// Replaces any earlier handler rather than adding to it.
    /// </summary>
    public void RegisterLoadCompleteEvent(LoadCompleteHandle eve)
    {
        mLoadCompleteHandle = eve;
    }

    public void RegisterPartCompleteEvent(LoadPartCompleteHandle eve)
    {
        LoadPartCompleteEvent = eve;
    }

    /// <summary>
    /// The root is either instantiated at once from cache or queued, and the animation is queued
    /// only if it is a listed dependency of the root. With nothing queued, loading finishes
    /// synchronously here. Otherwise completion arrives through _AssetLoadingComplete or
    /// _AssetNotFoundHandle.
    /// </summary>
    public void CreateWithConfig()
    {
        if (string.IsNullOrEmpty(mResName) == true)
        {
            QLog.LogWarning("ModelObjectSpawn CreateWithConfig failed, Missing RootPart");
            return;
        }
        mTemplateFactory = TemplateFactoryManager.GetInstance().GetTemplateFactory(mTemplateKey);
        mHaveCreatedRes = true;
        var batch = BatchManager.instance.CreateBatchLoader(_AssetLoadingComplete, _AssetNotFoundHandle, mRapidCreate);
        batch.SetBatchName("ModelObjectSpawn");
        // batchParams must line up one-to-one with the batch's dependent loaders, so it starts
        // empty.
        batch.batchParams.Clear();

        AssetPRI priorityType = AssetPRI.DownloadPRI_Common;
        if (mRapidCreate == true) { priorityType = AssetPRI.DownloadPRI_High; }

        _TryLoadRoot(batch, mResName, priorityType);
        _TryLoadDependencies(batch, mResName, mAnimName, priorityType);
        // Everything came from cache, so the batch is discarded and readiness is signalled
        // immediately.
        if (batch.totalDependentAssetNumInQueue < 1)
        {
            WWWLoaderBatch.ClearBatch(batch);
            _SetFinishedLoadAsset(true);
            _SetTemplateFactoryReady();
        }
        else
        {
            _SetFinishedLoadAsset(false);
            batch.CmpInsertElementToBatch();
        }
    }

    /// <summary>
    /// Tries the placeholder's existing factory first. Only when that produces nothing is the
    /// placeholder loaded synchronously and a factory created for it. The load-complete handler
    /// fires in either case unless the synchronous load throws.
    /// </summary>
    public void CreateDummy()
    {
        mIsUsingDummy = true;
        mGameObject = TemplateFactoryManager.GetInstance().ProduceFromFactory(CircleShadowResPath);
        if (mGameObject != null)
        {
            CallLoadCompleteEvent();
            return;
        }
        _SyncLoadingDummyAsset();
    }

    /// <summary>
    /// isRealRaw is true only when the copy is a fresh factory product; after a part change, the
    /// live object is cloned instead. Returns null when nothing has loaded or there is no factory.
    /// </summary>
    public GameObject GetRawGameObjectCopy(out bool isRealRaw)
    {
        isRealRaw = false;
        if (mGameObject == null)
        {
            return null;
        }
        if (mIsChangedElement == true)
        {
            return GetCurrentGameObjectCopy();
        }
        else if (mTemplateFactory != null)
        {
            isRealRaw = true;
            return mTemplateFactory.Produce();
        }
        return null;
    }

    public GameObject GetCurrentGameObjectCopy()
    {
        if (mGameObject == null)
        {
            return null;
        }
        // The clone carries the live object's current state, but its rotation is reset so the copy
        // starts unrotated.
        GameObject outOb = GameObject.Instantiate(mGameObject);
        outOb.transform.rotation = Quaternion.identity;
        return outOb;
    }

    /// <summary>
    /// Looks the factory up immediately, so later loads can register their template and resource
    /// keys with it.
    /// </summary>
    public void SetTemplateKey(string templateKey)
    {
        mTemplateKey = templateKey;
        mTemplateFactory = TemplateFactoryManager.GetInstance().GetTemplateFactory(templateKey);
    }

    /// <summary>
    /// 获取游戏对象,默认情况下根据pe创建游戏对象，在换装不成功的情况下notFromTemplate==true
    /// </summary>
    public GameObject Generate(bool notFromTemplate = false)
    {
        // Placeholder mode takes precedence over both other paths.
        if (mIsUsingDummy == true)
        {
            return _GenerateDummy();
        }

        if (notFromTemplate == true)
        {
            // CombineGameObject returns its argument unchanged, so this yields the live object
            // itself, not a copy.
            return CombineGameObject(mGameObject, true);
        }
        else
        {
            return _GetObjectFromTemplateFactory();
        }
    }

    public void SetUsingDummy(bool flag)
    {
        mIsUsingDummy = flag;
    }

    public bool IsUsingDummy()
    {
        return mIsUsingDummy;
    }

    /// <summary>
    /// Drops the reference only; the object is not destroyed.
    /// </summary>
    public void ResetObject()
    {
        mGameObject = null;
    }

    public void ResCreated()
    {
        mHaveCreatedRes = true;
    }

    /// <summary>
    /// The destroyed flag makes late loader callbacks skip instantiation and reference counting.
    /// The factory reference is dropped by mId, and each key in mDependResKeyList is released once;
    /// keys owned by the factory stay with it.
    /// </summary>
    public void Destroy()
    {
        mAlreadyDestroyed = true;

        if (mTemplateFactory != null)
        {
            mTemplateFactory.SubRefCount(mId);
        }

        for (int i = 0; i < mDependResKeyList.Count; i++)
        {
            var resKey = mDependResKeyList[i];
            ModelResourceManager.GetInstance().SubResRefCount(ref resKey);
        }
        mDependResKeyList.Clear();
        if (mGameObject != null)
        {
            GameObject.Destroy(mGameObject);
            mGameObject = null;
        }
    }

    /// <summary>
    /// Clears state and handlers but neither releases references nor destroys the object; Destroy
    /// does that.
    /// </summary>
    public void Reset()
    {
        mHaveCreatedRes = false;
        mGameObject = null;
        mAlreadyDestroyed = false;
        mResName = string.Empty;
        mAnimName = string.Empty;
        mIsChangedElement = false;
        mIsUsingDummy = false;
        mTemplateKey = string.Empty;
        mTemplateFactory = null;
        mLoadCompleteHandle = null;
        LoadPartCompleteEvent = null;
        mFinishedLoadAsset = false;
        mAlreadyAddAnimDependList = null;
        mDependResKeyList?.Clear();
    }

    public static void SetDefaultDummyResPath(string path) { CircleShadowResPath = path; }

    /// <summary>
    /// Returns root as is. Callers treat a null result as failure.
    /// </summary>
    public GameObject CombineGameObject(GameObject root, bool changeElement = false)
    {
        return root;
    }

    public GameObject GetObject()
    {
        return mGameObject;
    }

    /// <summary>
    /// Exceptions from the handler are logged and swallowed. The handler is one-shot unless a
    /// placeholder is in use, in which case it stays registered for a later call.
    /// </summary>
    public void CallLoadCompleteEvent()
    {
        try
        {
            if (mLoadCompleteHandle != null)
            {
                mLoadCompleteHandle();
                if (!mIsUsingDummy)
                {
                    mLoadCompleteHandle = null;
                }
            }
        }
        catch (Exception e)
        {
            QLog.LogWarning(e.ToString());
        }
    }

    private GameObject _GenerateDummy()
    {
        //指定dummy对象的时候先不考虑修改对象颜色
        if (mGameObject != null)
        {
            // Reuses the live placeholder object and tilts it about X by
            // ModelObject.AdjustAngleFor2D; no copy is made.
            mGameObject.transform.eulerAngles = new Vector3(ModelObject.AdjustAngleFor2D, 0, 0);
            return mGameObject;
        }

        // With nothing loaded, an empty object carrying a SkinnedMeshRenderer is returned, so
        // callers still get an object.
        GameObject go = new GameObject();
        go.AddComponent<SkinnedMeshRenderer>();
        return go;
    }

    /// <summary>
    /// A Created factory hands out pooled instances. A Ready factory is promoted to Created, or to
    /// EMPTY on failure, and then produces its first instance. Any case that yields nothing falls
    /// back to Produce. Without a factory, the live object is returned unchanged.
    /// </summary>
    private GameObject _GetObjectFromTemplateFactory()
    {
        GameObject go = null;
        if (mTemplateFactory != null)
        {
            if (mTemplateFactory.IsCreated())
            {
                go = TemplateFactoryManager.GetInstance().GetInstaceFromPool(mTemplateKey);
            }
            else if (mTemplateFactory.IsReady())
            {
                if (CombineGameObject(mTemplateFactory.GetTemplateGameObject()) != null)
                {
                    mTemplateFactory.SetFactoryStatus(TemplateFactory.FactoryStatus.Created);
                }
                else
                {
                    mTemplateFactory.SetFactoryStatus(TemplateFactory.FactoryStatus.EMPTY);
                    QLog.LogWarning("TemplateFactory create template failed, templateKey = {0}, templateObject = {1}",
                        new object[]{mTemplateKey, mTemplateFactory.GetTemplateGameObject()});
                }
            }
            else
            {
                QLog.LogWarning("TemplateFactory status invalid, status = {0}, templateKey = {1}",
                        mTemplateFactory.GetFactoryStatus(), mTemplateKey);
            }

            if (go == null)
            {
                go = mTemplateFactory.Produce();
            }
            // StringBuffer is shared, so it is cleared and read back immediately. Example: key
            // "hero01_123" and scene key 7 give "hero01_123_7".
            CommonConst.StringBuffer.Length = 0;
            CommonConst.StringBuffer.AppendFormat("{0}_{1}", mTemplateKey, mSceneKey);
            go.name = CommonConst.StringBuffer.ToString();
            mGameObject = go;
        }
        else
        {
            go = CombineGameObject(mGameObject);
            mGameObject = go;
        }
        return mGameObject;
    }


    

    private void _SyncLoadingDummyAsset()
    {
        try
        {
            // Synchronous bundle load. The instantiated clone becomes the template of a new
            // factory keyed by the placeholder path, so later CreateDummy calls produce from it.
            GameObject go = CommonProxy.LoadGameObjectFromBundle(CircleShadowResPath);
            if(go != null)
            {
                mGameObject = GameObject.Instantiate(go) as GameObject;
                var factory = TemplateFactoryManager.GetInstance().CreateTemplateFactory(CircleShadowResPath);
                factory.SetTemplateGameObject(mGameObject);
                // Registers id 0 on the new factory's reference count.
                factory.AddRefCount(0);   
                mGameObject = factory.Produce();
            }
            else
            {
                // A missing placeholder asset still yields a named empty object, so the
                // load-complete handler can fire.
                mGameObject = new GameObject("Empty_DummyObj");
            }

            CallLoadCompleteEvent();
        }
        catch (Exception e)
        {
            QLog.LogWarning("SyncDummyAssetLoading Exception: {0}", e.ToString());
        }
    }

    /// <summary>
    /// A cache hit is instantiated right away. A miss queues a loader and appends the RootAsset tag
    /// and the name to its assetParams.
    /// </summary>
    private void _TryLoadRoot(WWWLoaderBatch batch, string rootName, AssetPRI assetPRIType)
    {
        if (string.IsNullOrEmpty(rootName))
        {
            QLog.LogWarning("ModelObjectSpawn _TryLoadRoot failed, Missing RootPart");
            return;
        }
        var target = ModelResourceManager.GetInstance().TryGetCacheObject(rootName);
        if (target == null)
        {
            var url = _GetResPath(rootName);
            var loader = BatchManager.instance.AddDependentLoaderToBatch(batch, url, null, null, assetPRIType, false);
            // Records the index before appending, so batchParams[i] points at the tag and the name
            // follows at index+1. Example: a loader whose assetParams already holds 2 entries
            // stores 2, then holds RootAsset at 2 and the name at 3.
            batch.batchParams.Add(loader.MainLoader.assetParams.Count);
            loader.MainLoader.assetParams.Add(AssetType.RootAsset);
            loader.MainLoader.assetParams.Add(rootName);
        }
        else
        {
            _LoadRoot(target, rootName);
        }
    }

    /// <summary>
    /// Only a dependency that equals animName and is not yet loaded gets queued; other dependencies
    /// of the root are left alone here.
    /// </summary>
    private void _TryLoadDependencies(WWWLoaderBatch batch, string rootName, string animName, AssetPRI assetPRIType)
    {
        if(string.IsNullOrEmpty(rootName))
        {
            QLog.LogWarning("ModelObjectSpawn _TryLoadDependencies failed, Missing RootPart");
            return;
        }
        string[] dependencies = null;
        if (ModelObjectManager.GetInstance().GetAllDependencies(rootName, ref dependencies) == true)
        {
            if (dependencies != null)
            {
                for (int i = 0; i < dependencies.Length; i++)
                {
                    var dependRes = dependencies[i];

                    if (!ModelObjectManager.GetInstance().AssetAlreadyLoad(dependRes)
                        && !string.IsNullOrEmpty(animName) && animName.Equals(dependRes))
                    {
                        _TryLoadAnim(batch, animName, assetPRIType);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// index is the tag position taken from batchParams, and the name must exist at index+1. The
    /// asset is requested by file name without extension, e.g. "hero/hero01" gives "hero01", and is
    /// cached under the full root name before instantiation.
    /// </summary>
    private void _LoadRootAsset(WWWLoader loader,int index)
    {
        if (loader.assetParams.Count >= index + 2)
        {
            string rootName = (string)loader.assetParams[index + 1];
            UnityEngine.Object resObj = ModelResourceManager.GetInstance().TryGetCacheObject(rootName);
            if (resObj == null)
            {
                string baseName = Path.GetFileNameWithoutExtension(rootName);
                resObj = loader.Load(baseName, typeof(GameObject));
                if (resObj == null)
                {
                    QLog.LogError("_LoadRootAsset is null, rootName={0}", new object[] { rootName });
                    return;
                }
                ModelResourceManager.GetInstance().SetResCache(resObj, ModelResourceManager.ResCacheType.ObjectType, rootName, mEntityType);
            }
            _LoadRoot(resObj, rootName);
        }
    }

    /// <summary>
    /// Does nothing once destroyed. The instance keeps the source's name if the factory accepts it
    /// as its template. Otherwise it is renamed root_sceneKey, e.g. "hero01_5".
    /// </summary>
    private void _LoadRoot(UnityEngine.Object obj, string rootName)
    {
        if (mAlreadyDestroyed) { return; }
        GameObject go = GameObject.Instantiate(obj) as GameObject;
        if (go == null) { return; }
        go.name = obj.name;
        var isTemplateTarget = _SetTemplateGameObject(go);
        if (mGameObject != null)
        {
            // Replaces any earlier root immediately, with asset destruction allowed.
            GameObject.DestroyImmediate(mGameObject, true);
        }
        mGameObject = go;
        if (isTemplateTarget == false)
        {
            //对于模板对象是不做如下修改以防止修改原始模型的名字
            CommonConst.StringBuffer.Length = 0;
            CommonConst.StringBuffer.AppendFormat("{0}_{1}", rootName, mSceneKey);
            go.name = CommonConst.StringBuffer.ToString();
        }
        // Attaches the animation only if it is already cached; an uncached one is attached later
        // by _LoadAnimAsset.
        if (string.IsNullOrEmpty(mAnimName) == false)
        {
            UnityEngine.Object[] objs = ModelResourceManager.GetInstance().TryGetCacheAnim(mAnimName);
            if (objs != null)
            {
                _AddAnimClip(mGameObject, objs, mAnimName);
            }
        }
        _AddDependResKey(ModelResourceManager.ResCacheType.ObjectType, rootName);
    }

    /// <summary>
    /// There are three outcomes. Uncached: it is queued with an AnimAsset tag, the same way as the
    /// root. Cached with a live object: the controller is attached now. Cached before the root
    /// exists: only the reference is taken, and _LoadRoot attaches the cached controller later.
    /// </summary>
    private void _TryLoadAnim(WWWLoaderBatch batch, string animName, AssetPRI assetPRIType)
    {
        if (string.IsNullOrEmpty(animName))
        {
            QLog.LogWarning("ModelObjectSpawn _LoadAnim failed");
            return;
        }
        var objs = ModelResourceManager.GetInstance().TryGetCacheAnim(animName);
        if (objs == null)
        {
            var url = _GetResPath(animName);
            var loader = BatchManager.instance.AddDependentLoaderToBatch(batch, url, null, null, assetPRIType, false);
            batch.batchParams.Add(loader.MainLoader.assetParams.Count);
            loader.MainLoader.assetParams.Add(AssetType.AnimAsset);
            loader.MainLoader.assetParams.Add(animName);
        }
        else if(mGameObject != null)
        {
            _AddAnimClip(mGameObject, objs, animName);
        }
        else
        {
            _AddAnimDependResKey(animName);
        }
    }

    /// <summary>
    /// When the animation is not cached, every object in the bundle is loaded and the set is
    /// cached. The controller is attached only if the root already exists.
    /// </summary>
    private void _LoadAnimAsset(WWWLoader loader, int index)
    {
        if (loader.assetParams.Count >= index + 2)
        {
            var animName = (string)loader.assetParams[index + 1];
            var objs = ModelResourceManager.GetInstance().TryGetCacheAnim(animName);
            if (objs == null)
            {
                objs = loader.LoadAll();
                if (objs == null || objs.Length == 0)
                {
                    QLog.LogError("_LoadAnimAsset Fail, controller not exists {0}",  animName);
                    return;
                }
                ModelResourceManager.GetInstance().SetResCache(objs, ModelResourceManager.ResCacheType.AnimationType, animName, mEntityType, true);
            }

            if (mGameObject != null)
            {
                _AddAnimClip(mGameObject, objs, animName);
            }
        }
    }

    /// <summary>
    /// Takes one reference on the resource and records its owner. The template factory owns it
    /// while parts are unchanged and a factory exists; otherwise this spawn's list does. Nothing is
    /// recorded if AddResRefCount fails, after Destroy, or for an empty name.
    /// </summary>
    private void _AddDependResKey(ModelResourceManager.ResCacheType type, string resName, bool checkTemplate = true)
    {
        if (mAlreadyDestroyed == true)
        {
            return;
        }
        if (string.IsNullOrEmpty(resName))
        {
            return;
        }
        ModelResourceManager.ResKey resKey;
        ModelResourceManager.CreateKey(type, resName, out resKey);
        if (ModelResourceManager.GetInstance().AddResRefCount(ref resKey))
        {
            //需要和TemplateFactory产生关联，在换装之后的产生新template的时候做资源解除管理
            if (mIsChangedElement == false && mTemplateFactory != null)
            {
                mTemplateFactory.AddDependResKey(ref resKey);
            }
            else
            {
                mDependResKeyList.Add(resKey);
            }
        }
    }

    /// <summary>
    /// Falls back to the placeholder only for whole-model loads; during a part change, the missing
    /// asset is just logged.
    /// </summary>
    private void _AssetNotFoundHandle(WWWLoaderBatch batch, string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            QLog.Log("ObjectSpawn Asset not found {0}, using dummy asset instead !!! scenekey = {1}",
                url, mSceneKey);
        }

        if (_IsChangingElement() == false)
        {
            mIsUsingDummy = true;
            CreateDummy();
        }
    }

    /// <summary>
    /// Part-change counterpart that only logs, with no placeholder.
    /// </summary>
    private void _AssetNotFoundHandle2(WWWLoaderBatch batch, string url)
    {
        QLog.Log("ChangeElement Resource not found !!! Wait for download!! {0}, {1}",
            batch.GetBatchName(), url);
    }

    /// <summary>
    /// After Destroy, the batch is released and ignored unless the factory exists and is neither
    /// Ready nor Created; in that case processing continues. A valid batch is handled inline for
    /// rapid creation, or by a coroutine otherwise. An invalid batch marks the factory EMPTY.
    /// </summary>
    private void _AssetLoadingComplete(WWWLoaderBatch batch)
    {
        if (mAlreadyDestroyed == true)
        {
            if (mTemplateFactory == null || mTemplateFactory.IsReadyOrCreated())
            {
                if (batch != null)
                {
                    batch.BatchRefCount--;
                }
                return;
            }
        }

        if (WWWLoaderBatch.CheckBatchValid(batch))
        {
            if (mRapidCreate == true)
            {
                _HandleLoadingComplete(batch, mTemplateFactory);
            }
            else
            {
                CommonProxy.StartCoroutineFunc(_CoroutineHandleLoadingComplete(batch, mTemplateFactory));
            }
        }
        else
        {
            if (mTemplateFactory != null)
            {
                mTemplateFactory.SetFactoryStatus(TemplateFactory.FactoryStatus.EMPTY);
            }
        }
    }

    /// <summary>
    /// Part-change completion always uses the coroutine with changeElement set and no factory.
    /// After Destroy, only the batch reference is released.
    /// </summary>
    private void _ChangeAssetLoadingComplete(WWWLoaderBatch batch)
    {
        if (mAlreadyDestroyed == false)
        {
            if (WWWLoaderBatch.CheckBatchValid(batch))
            {
                CommonProxy.StartCoroutineFunc(_CoroutineHandleLoadingComplete(batch, null, true));
            }
        }
        else
        {
            if (batch != null)
            {
                batch.BatchRefCount--;
            }
        }
    }

    /// <summary>
    /// Walks the loaders in queue order, reading each tag position from batchParams[i]. A loader
    /// lacking a tag and name ends the walk early, releasing the batch without reporting
    /// completion. One frame is yielded after each animation asset, and completion is reported
    /// after the batch reference is released.
    /// </summary>
    private IEnumerator _CoroutineHandleLoadingComplete(WWWLoaderBatch batch, TemplateFactory templateFactory, bool changeElement = false)
    {
        int count = batch.dependentLoaderQueue.Count;
        for (var i = 0; i < count; i++)
        {
            var assetLoader = batch.dependentLoaderQueue[i].GetMainAssetLoader();
            if (assetLoader == null || assetLoader.assetParams == null || assetLoader.assetParams.Count < 2)
            {
                batch.BatchRefCount--;
                yield break;
            }
            var index = (int) batch.batchParams[i];
            var assetType = (AssetType) assetLoader.assetParams[index];
            switch (assetType)
            {
                case AssetType.RootAsset:
                {
                    _LoadRootAsset(assetLoader, index);
                    break;
                }
                case AssetType.AnimAsset:
                {
                    _LoadAnimAsset(assetLoader, index);
                    yield return null;
                    break;
                }
            }
        }
        batch.BatchRefCount--;
        _AllAssetsLoadComplete(changeElement);
    }

    /// <summary>
    /// Same walk as the coroutine, but in one call with no frame yields.
    /// </summary>
    private void _HandleLoadingComplete(WWWLoaderBatch batch, TemplateFactory templateFactory, bool changeElement = false)
    {
        int count = batch.dependentLoaderQueue.Count;
        for (var i = 0; i < count; i++)
        {
            var assetLoader = batch.dependentLoaderQueue[i].GetMainAssetLoader();
            if (assetLoader == null || assetLoader.assetParams == null || assetLoader.assetParams.Count < 2)
            {
                batch.BatchRefCount--;
                return;
            }
            var index = (int) batch.batchParams[i];
            var assetType = (AssetType) assetLoader.assetParams[index];
            switch (assetType)
            {
                case AssetType.RootAsset:
                {
                    _LoadRootAsset(assetLoader, index);
                    break;
                }
                case AssetType.AnimAsset:
                {
                    _LoadAnimAsset(assetLoader, index);
                    break;
                }
            }
        }
        batch.BatchRefCount--;
        _AllAssetsLoadComplete(changeElement);
    }

    /// <summary>
    /// A part change fires the one-shot part event. A whole-model load marks the factory ready, or
    /// fires load-complete when there is no factory.
    /// </summary>
    private void _AllAssetsLoadComplete(bool changeElement)
    {
        _SetFinishedLoadAsset(true);

        if (changeElement)
        {
            _CallLoadPartCompleteEvent();
        }
        else
        {
            _SetTemplateFactoryReady();
        }
    }

    /// <summary>
    /// Example: "hero/hero01" becomes "model/hero/hero01" before CommonProxy.GetAssetPath maps it.
    /// </summary>
    private string _GetResPath(string resName)
    {
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("model/{0}", resName);
        return CommonProxy.GetAssetPath(CommonConst.StringBuffer.ToString());
    }

    /// <summary>
    /// Stored locally during a part change, otherwise on the factory; with neither, the flag is
    /// dropped.
    /// </summary>
    private void _SetFinishedLoadAsset(bool flag)
    {
        if (_IsChangingElement())
        {
            mFinishedLoadAsset = flag;
        }
        else
        {
            if (mTemplateFactory != null)
            {
                mTemplateFactory.SetFinishedLoadAsset(flag);
            }
        }
    }

    /// <summary>
    /// Leaves placeholder mode only when the factory reports all its dependent assets ready.
    /// </summary>
    private void _TrySetIsUsingDummyFalse()
    {
        if (mTemplateFactory != null && mTemplateFactory.AllDependAssetAreReady())
        {
            mIsUsingDummy = false;
        }
    }

    /// <summary>
    /// Ignored during a part change.
    /// </summary>
    private void _SetTemplateFactoryReady()
    {
        if (_IsChangingElement() == false)
        {
            if (mTemplateFactory != null)
            {
                _TrySetIsUsingDummyFalse();
                mTemplateFactory.TrySetFactoryReady();
            }
            else
            {
                CallLoadCompleteEvent();
            }
        }
    }

    private bool _IsChangingElement()
    {
        return LoadPartCompleteEvent != null;
    }

    /// <summary>
    /// One-shot: clearing the event after it fires also ends the part-change state tested by
    /// _IsChangingElement. Exceptions are logged.
    /// </summary>
    private void _CallLoadPartCompleteEvent()
    {
        try
        {
            if (LoadPartCompleteEvent != null)
            {
                LoadPartCompleteEvent();
                LoadPartCompleteEvent = null;
            }
        }
        catch (Exception e)
        {
            QLog.LogWarning(e.ToString());
        }
    }

    /// <summary>
    /// Offers go as the factory's template only while parts are unchanged, and returns whether the
    /// factory accepted it.
    /// </summary>
    private bool _SetTemplateGameObject(GameObject go)
    {
        if (mIsChangedElement == false && mTemplateFactory != null && go != null
            && mTemplateFactory.SetTemplateGameObject(go))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the first Animator under go, adding one to the root if none exists. It assigns the
    /// first RuntimeAnimatorController found in objs, or null if objs holds none. The animation's
    /// reference is then taken through _AddAnimDependResKey. After Destroy, it returns silently.
    /// </summary>
    private void _AddAnimClip(GameObject go, UnityEngine.Object[] objs, string animName)
    {
        if (mAlreadyDestroyed || objs == null || go == null)
        {
            if (!mAlreadyDestroyed)
            {
                QLog.Log("AddAnimClip failed, mAlreadyDestroyed={0}, animName={1}}", mAlreadyDestroyed, animName);
            }
            return;
        }

        var an = go.GetComponentInChildren<Animator>();
        if (an == null)
        {
            an = go.AddComponent<Animator>();
        }

        RuntimeAnimatorController rac = null;
        for (var i = 0; i < objs.Length; i++)
        {
            rac = objs[i] as RuntimeAnimatorController;
            if (rac) { break; }
        }

        if (an.runtimeAnimatorController == null || an.runtimeAnimatorController != rac)
        {
            an.runtimeAnimatorController = rac;
        }
        _AddAnimDependResKey(animName);
    }

    /// <summary>
    /// Prevents a second reference when the same animation is attached both on load and from cache.
    /// </summary>
    private void _AddAnimDependResKey(string animName)
    {
        if (mAlreadyAddAnimDependList == null)
        {
            mAlreadyAddAnimDependList = new List<string>();
            mAlreadyAddAnimDependList.Add(animName);
            _AddDependResKey(ModelResourceManager.ResCacheType.AnimationType, animName);
        }
        else
        {
            if(mAlreadyAddAnimDependList.Contains(animName) == false)
            {
                mAlreadyAddAnimDependList.Add(animName);
                _AddDependResKey(ModelResourceManager.ResCacheType.AnimationType, animName);
            }
        }
    }
}
