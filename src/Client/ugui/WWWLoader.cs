/*
 * Loads one asset bundle per url, and groups such loads into batches that report when the whole
 * group has finished. StartLoadRes chooses the path. If resource downloading is on and ResService
 * says the url needs an update, it queues a download. Otherwise it loads the local file, either
 * synchronously or inside an MEC coroutine. Each local load attempt and each failed download ends
 * in SetLoadResult, which marks the loader done and notifies BatchManager, the upper-layer
 * callback and any subscribed batches. WWWLoaderBatch wraps loaders in DependentWWWAssetLoader
 * entries and raises its completion event once insertion is closed and every loader is done
 * without errors. Both classes have Reset methods that clear their state so pooled objects can be
 * reused.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UE = UnityEngine;
using MEC;
/// <summary>
///  WWWLoader是一个资源加载器（目前可以加载）
///  Game Project ，异步加载素材。
/// 
/// 用WWWLoader加载资源。强烈建议每个WWWLoader对象只是用一次且只对应一个素材（主素材），
///     在确保本WWWLoader对象用完后用WWWLoader.Reset()清除数据及事件，然后对象放入对象池复用。
/// </summary>
public class WWWLoader : UE.MonoBehaviour
{
    /// <summary>
    /// Defaults to AssetType_AssetBundle, and Reset restores that value.
    /// </summary>
    public enum AssetType
    {
        AssetType_AssetBundle,
        AssetType_Text,
        AssetType_Texture,
        AssetType_StreamAudio,
        AssetType_Movie
    }

    /// <summary>
    /// Used as the download priority in CreateNewLoadQuest, and also decides whether a local load
    /// runs synchronously or in a coroutine.
    /// </summary>
    protected AssetPRI mPRIType = AssetPRI.DownloadPRI_Common;
    protected UE.AssetBundle mAssetBundle;
    protected UE.AssetBundleCreateRequest mBundleCreateRequest;
    protected UE.AssetBundleRequest mBundleRequest;
    protected WWWLoader.AssetType mAssetType = WWWLoader.AssetType.AssetType_AssetBundle;
    protected UE.Object[] mLoadObjects = null;
    protected string mAssetUrl;
    /// <summary>
    /// Starts as Succeed, so error is empty and loadedSuccess is true before any load finishes;
    /// only isDone tells whether a result has been set.
    /// </summary>
    protected AssetResult mLoadResult = AssetResult.Result_Succeed;
    public int mRefCount = 0;
    /// <summary>
    /// mLoaded is set when LoadAll has cached mLoadObjects. mUnLoaded makes UnLoad a no-op until
    /// LoadAll or Reset clears it again.
    /// </summary>
    protected bool mLoaded = false;
    protected bool mIsDone = false;
    protected bool mUnLoaded = false;
    /// <summary>
    /// When set, the coroutine path waits for LoadAllAssetsAsync to finish before reporting
    /// success.
    /// </summary>
    protected bool mLoadAllAfterSelfComplete = false;
    protected List<object> mParams = new List<object>();

    public delegate void ResourceNotFoundCallBack_UpLayer(string url);
    public ResourceNotFoundCallBack_UpLayer mResourceNotFoundCallBack = null;

    public delegate void LoadCompleteCallBack_UpLayer(DependentWWWAssetLoader thisLoader);
    public LoadCompleteCallBack_UpLayer mLoadCompleteCallBack_UpLayer = null;

    public delegate void LoadCompleteCallBack_BatchLayer();
    /// <summary>
    /// WWWLoaderBatch.AddExistUncmpLoader subscribes to this event, so every batch holding this
    /// loader rechecks its own completion when the loader finishes.
    /// </summary>
    public event LoadCompleteCallBack_BatchLayer mCurrLoadComplete_InvokeBatchCB;


    /// <summary>
    /// 下载回执
    /// </summary>
    /// <param name="down_res"></param>
    public delegate void ResourceDownloadCallback(DownResInfo down_res);

    /// <summary>
    /// 附加参数（设置、读取）
    /// </summary>
    public List<object> assetParams
    {
        get
        {
            return mParams;
        }
        set
        {
            if (mParams != value)
            {
                mParams = value;
            }
        }
    }

    /// <summary>
    /// 素材下载URL
    /// </summary>
    public string url
    {
        get
        {
            return mAssetUrl;
        }
        set
        {
            if (mAssetUrl != value)
            {
                mAssetUrl = value;
            }
        }
    }

    public AssetPRI assetPRIType
    {
        get
        {
            return mPRIType;
        }
        set
        {
            if (mPRIType != value)
            {
                mPRIType = value;
            }
            // end if
        }
    }

    /// <summary>
    /// 素材类型
    /// </summary>
    public WWWLoader.AssetType assetType
    {
        get
        {
            return mAssetType;
        }
        set
        {
            if (mAssetType != value)
            {
                mAssetType = value;
            }
            // end if
        }
    }

    public bool loadAllAfterSelfComplete
    {
        get
        {
            return mLoadAllAfterSelfComplete;
        }
        set
        {
            mLoadAllAfterSelfComplete = value;
        }
    }

    /// <summary>
    /// 主素材名称
    /// </summary>
    public string _name
    {
        get
        {
            // Returns the main asset's name only when no error is recorded and the bundle and its
            // mainAsset both exist; otherwise returns an empty string.
            if (string.IsNullOrEmpty(error) && null != assetBundle && null != assetBundle.mainAsset)
            {
                
                return assetBundle.mainAsset.name;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// 引用计数/。批加载对象，强烈建议将对象引用计数设为0，
    /// 当所有内含的所有对象的引用计数都为0时，即可将整批WWWLoader清空，归还到对象池中。
    /// </summary>
    public int WWWLoaderRefCount
    {
        get
        {
            return mRefCount;
        }
        set
        {
            if (mRefCount != value)
            {
                mRefCount = value;
            }
            // end if
        }
    }

    /// <summary>
    /// 本对象的素材是否下载完毕
    /// </summary>
    public bool isDone
    {
        get
        {
            return mIsDone;
        }
    }

    /// <summary>
    /// 载入错误信息
    /// </summary>
    public string error
    {
        get
        {
            // The text is the fixed string "error" or empty; no further detail about the failure
            // is kept.
            if (mLoadResult == AssetResult.Result_Error)
            {
                return "error";
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 判断当前loader是否加载素材成功
    /// </summary>
    public bool loadedSuccess
    {
        get
        {
            return (mLoadResult != AssetResult.Result_Error);
        }
    }

    /// <summary>
    /// 对应的素材
    /// </summary>
    public UE.AssetBundle assetBundle
    {
        get
        {
            // If no bundle has been stored yet, it is taken from the pending create request and
            // kept in mAssetBundle for later calls.
            if (mAssetBundle != null)
            {
                return mAssetBundle;
            }

            if (mBundleCreateRequest != null)
            {
                mAssetBundle = mBundleCreateRequest.assetBundle;
            }

            return mAssetBundle;
        }
        set
        {
            mAssetBundle = value;
        }
    }


    /// <summary>
    /// 重置（即将离开）
    /// </summary>
    public void Reset()
    {
        // Clears every field, including the callbacks and the batch event subscribers. mParams is
        // emptied rather than replaced, so any caller still holding the old list sees it empty.
        mAssetBundle = null;
        mBundleCreateRequest = null;
        mBundleRequest = null;

        mAssetUrl = null;
        mRefCount = 0;
        mLoaded = false;
        mUnLoaded = false;
        mIsDone = false;
        mLoadAllAfterSelfComplete = false;

        mLoadObjects = null;

        mLoadResult = AssetResult.Result_Succeed;
        mPRIType = AssetPRI.DownloadPRI_Common;
        mAssetType = WWWLoader.AssetType.AssetType_AssetBundle;

        mParams.Clear();

        mResourceNotFoundCallBack = null;
        mLoadCompleteCallBack_UpLayer = null;
        mCurrLoadComplete_InvokeBatchCB = null;
    }

    // ------------------------------------------------------------------------
    // Process Flow Member.


    /// <summary>
    /// 资源下载完成回调
    /// </summary>
    private void downloadDelegate(DownResInfo info)
    {
        // Balances the increment made in StartLoadRes before the download was queued.
        BatchManager.instance.wwwDownloadingAssetCnt--;

        if (info.Result == DownloadResult.SUCCESS)
        {
            //进入下一阶段，Caching资源
            BatchManager.instance.OnOneWWWLoaderDownloadComplete(this);
        }
        else
        {
            // 映射模式下文件无法load进内存的收作为加载失败处理
            SetLoadResult(AssetResult.Result_Error);
            // On failure SetLoadResult runs before this log line, so the batch callbacks have
            // already fired by the time the url is logged.
            QLog.Log("Download Resource Failed: {0}", url);
        }
    }

    public void StartLoadRes()
    {
        if (ClientInfo.bPlayResDownload &&
            Singleton<ResService>.Instance.CheckIsNeedUpdate(url))
        {
            if ( mResourceNotFoundCallBack != null )
            {
                // The not-found callback receives the url before the download is queued, so the
                // upper layer learns the file is missing locally.
                mResourceNotFoundCallBack( url );
            }

            BatchManager.instance.wwwDownloadingAssetCnt++;
            Singleton<ResService>.Instance.CreateNewLoadQuest(url, assetPRIType, downloadDelegate);
        }
        else
        {
            LoadResThroughLFF();
        }

    }


    /// <summary>
    /// 尝试首先加载以url指定的本地磁盘资源
    /// </summary>
    private void LoadResThroughLFF()
    {
        // An empty url fails at once, and the failure still goes through SetLoadResult so batches
        // are notified.
        if (string.IsNullOrEmpty(url))
        {
            SetLoadResult(AssetResult.Result_Error);
            QLog.LogError("LoadFromFile: Assetbundle path is null!!");
            return;
        }

        // A leftover request from an earlier load is released first. UnLoad(false) frees the
        // previous bundle but keeps its loaded objects. The explicit nulls also cover the case
        // where UnLoad returned early.
        if (mBundleCreateRequest != null)
        {
            UnLoad(false);
            mBundleCreateRequest = null;
            mBundleRequest = null;
        }

        // When decryption is needed, the load always takes the synchronous LoadFromFile path,
        // regardless of priority.
        if (AssetBundleConfig.NeedDecrypt())
        {
            LoadFromFile();
            return;
        }

        // （1）场景淡入出场景之前会触发场景内角色、特效的加载，
        // 而上场景需要等全部资源加载完毕后才开始淡入执行后续HandlePlayerEnter逻辑，
        // 因此这里在除了loadscene出场景这个阶段（此时游戏正在显示loading界面），
        // 检测到场景内角色或特效的loader时，不要走协程，改走同步，防止卡loading界面。
        // （2）对于表情气泡遇到同样问题
        if ((assetPRIType == AssetPRI.DownloadPRI_Layout &&
             false == TerrainHelper.GetInstance().IsLoadingScene()) || 
             assetPRIType == AssetPRI.DownloadPRI_Superlative_Sync)
        {
            LoadFromFile();
        }
        else
        {
            IEnumerator<float> emt = CoroutineLoadResThroughLFF();
            // The MEC-style IEnumerator<float> is run through xClientProxy; the load finishes on a
            // later frame.
            xClientProxy.RunCoroutine(emt);
        }
    }

    public IEnumerator<float> CoroutineLoadResThroughLFF()
    {
        var resLoadInfo = Singleton<ResService>.GetInstance().GetResLoadInfo(url);
        if (resLoadInfo.Exist())
        {
            if (resLoadInfo.CanLoadWithPath())
            {
                // A path in streaming assets is opened at AssetBundleConfig.Offset; every other
                // path is opened from its start.
                if (resLoadInfo.IsStreamingAssets())
                {
                    mBundleCreateRequest = UE.AssetBundle.LoadFromFileAsync(resLoadInfo.GetPathForLoadfromfile(), 0, AssetBundleConfig.Offset);
                }
                else
                {
                    mBundleCreateRequest = UE.AssetBundle.LoadFromFileAsync(resLoadInfo.GetPathForLoadfromfile());
                }
            }
            else
            {
                // When CanLoadWithPath is false, this coroutine still opens the file by path,
                // unlike LoadFromFile, which reads GetData into memory.
                mBundleCreateRequest = UE.AssetBundle.LoadFromFileAsync(resLoadInfo.GetPathForLoadfromfile());
            }

            yield return Timing.WaitUntilDone(mBundleCreateRequest);
            // Once the request finishes its bundle is stored, so the assetBundle getter and
            // LoadAll can use it.
            mAssetBundle = mBundleCreateRequest.assetBundle;

            if (null != mAssetBundle)
            {
                if (mLoadAllAfterSelfComplete)
                {
                    // mBundleRequest is kept so LoadAll can return its allAssets instead of
                    // loading everything again.
                    mBundleRequest = LoadAllAsync();
                    yield return Timing.WaitUntilDone(mBundleRequest);
                }

                SetLoadResult(AssetResult.Result_Succeed);
            }
            else
            {
                // 该分支不知道怎么触发，目前日志上看不到。由于合了catalog后朴实的悬空资源（资源记录在assetbundle文件，而非catalog中）无法加载
                if (mBundleCreateRequest.isDone)
                {
                    QLog.Log("WWWLoader::CoroutineLoadResThroughLFF Failed, try LoadFromFile; url:{0} path:{1}", url, resLoadInfo.GetPathForLoadfromfile());
                    // If the async request finished with no bundle, the synchronous loader retries
                    // and sets the result itself. The yield break stops a second SetLoadResult
                    // from running here.
                    LoadFromFile();
                    yield break;
                }
                QLog.Log(string.Format(">>> WWWLoader::CoroutineLoadResThroughLFF4 Result_Error, url:{0}, resLoadInfo:{1}, CanLoadWithPath:{2}, IsStreamingAssets:{3}, path:{4}, isDone:{5}", url, resLoadInfo.ToString(), resLoadInfo.CanLoadWithPath(), resLoadInfo.IsStreamingAssets(), resLoadInfo.GetPathForLoadfromfile(), mBundleCreateRequest.isDone));
                SetLoadResult(AssetResult.Result_Error);
            }
            yield break;
        }

        // Reached only when ResService reports that the file does not exist.
        QLog.LogError("File NOT FOUND :{0}", url);
        SetLoadResult(AssetResult.Result_Error);
    }
    /// <summary>
    /// Synchronous counterpart of the coroutine. Any path ending in "loading_music" is read whole,
    /// decrypted and loaded from memory, whether it sits in streaming assets or not.
    /// </summary>
    private void LoadFromFile()
    {
        var resLoadInfo = Singleton<ResService>.GetInstance().GetResLoadInfo(url);
        if (resLoadInfo.Exist())
        {
            // 资源存在目录中
            if (resLoadInfo.CanLoadWithPath())
            {
                string path = resLoadInfo.GetPathForLoadfromfile();
                if (resLoadInfo.IsStreamingAssets())
                {
                    // PersistentPath中资源已被BundleVirtualFile.LoadAlways打开成initialSize_MB份7M的文件在持有，
                    // 因此可以不用偏移Offset的方式加载。StreamingAssets中资源因为没有持有这7M的大文件，必须用偏移Offset的方式访问
                    if (path.EndsWith("loading_music"))
                    {
                        byte[] data = System.IO.File.ReadAllBytes(path);
                        AssetBundleConfig.DecryptDataRaw(ref data);
                        mAssetBundle = UE.AssetBundle.LoadFromMemory(data);
                    }
                    else
                    {
                        mAssetBundle = UE.AssetBundle.LoadFromFile(path, 0, AssetBundleConfig.Offset);
                    }
                }
                else
                {
                    if (path.EndsWith("loading_music"))
                    {
                        byte[] data = System.IO.File.ReadAllBytes(path);
                        AssetBundleConfig.DecryptDataRaw(ref data);
                        mAssetBundle = UE.AssetBundle.LoadFromMemory(data);
                    }
                    else
                    {
                        mAssetBundle = UE.AssetBundle.LoadFromFile(path);
                    }
                }
            }
            else // 资源不能用path加载时，采用BundleVirtualFile读取
            {
                // GetData supplies the bundle bytes when the resource cannot be opened by path.
                mAssetBundle = UE.AssetBundle.LoadFromMemory(resLoadInfo.GetData());
            }


            // Success or failure depends only on whether Unity returned a bundle.
            if (null != mAssetBundle)
            {
                SetLoadResult(AssetResult.Result_Succeed);
            }
            else
            {
                SetLoadResult(AssetResult.Result_Error);
            }
            return;
        }

        QLog.LogError("File NOT FOUND :{0} ..", url);
        SetLoadResult(AssetResult.Result_Error);
    }




    // ------------------------------------------------------------------------
    // Process Call Member.

    /// <summary>
    /// 资源加载成功与否的处理
    /// </summary>
    private void WWWLoaderCallbacks()
    {
        // Notification order is fixed: BatchManager first, then the upper-layer callback, then
        // each subscribed batch's completion check.
        BatchManager.instance.OnOneWWWLoaderComplete(this);
        if (mLoadCompleteCallBack_UpLayer != null)
        {
            WWWLoaderUpLayerCB();
        }

        if (mCurrLoadComplete_InvokeBatchCB != null)
        {
            mCurrLoadComplete_InvokeBatchCB();
        }
    }


    /// <summary>
    /// 执行上层回调函数
    /// </summary>
    private void WWWLoaderUpLayerCB()
    {
        if (mLoadCompleteCallBack_UpLayer != null)
        {
            // Each call builds a new wrapper around this loader, so the callback gets a different
            // DependentWWWAssetLoader object from the one stored in a batch queue.
            DependentWWWAssetLoader dependLoader = new DependentWWWAssetLoader();
            dependLoader.MainLoader = this;

            mLoadCompleteCallBack_UpLayer(dependLoader);
        }
    }

    /// <summary>
    /// 加载素材
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public UE.Object Load(string name)
    {
        // Returns null when no bundle is present; the LoadAsync overloads below call the bundle
        // directly and have no such check.
        return (assetBundle == null ? null : assetBundle.LoadAsset(name));
    }

    /// <summary>
    /// Loads asset with the given name and type.
    /// </summary>
    public UE.Object Load(string name, System.Type type)
    {
        return (assetBundle == null ? null : assetBundle.LoadAsset(name, type));
    }

    /// <summary>
    /// 加载素材
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public AssetBundleRequest LoadAsync(string name)
    {
        return assetBundle.LoadAssetAsync(name);
    }

    /// <summary>
    /// Asynchronously loads asset with the given name and type.
    /// </summary>
    public AssetBundleRequest LoadAsync(string name, System.Type type)
    {
        return assetBundle.LoadAssetAsync(name, type);
    }

    /// <summary>
    /// 加载该素材对应的所有对象
    /// </summary>
    /// <returns></returns>
    public UE.Object[] LoadAll()
    {
        if (mLoaded == true)
        {
            // After the first synchronous LoadAll, the same array is returned on every later call
            // until UnLoad or Reset clears mLoaded.
            return mLoadObjects;
        }
        else
        {
            // it seam like aysnc will not load special asset.
            if (null != mBundleRequest)
            {
                // If an async load-all request exists, its allAssets are returned; neither
                // mLoadObjects nor mLoaded is updated in this case.
                return mBundleRequest.allAssets;
            }
            if (assetBundle == null)
            {
                return null;
            }
            else
            {
                mLoadObjects = assetBundle.LoadAllAssets();
                mLoaded = true;
                mUnLoaded = false;
                return mLoadObjects;
            }
        }
    }

    /// <summary>
    /// 加载该素材对应的所有对象
    /// </summary>
    /// <returns></returns>
    public AssetBundleRequest LoadAllAsync()
    {
        return assetBundle.LoadAllAssetsAsync();
    }

    /// <summary>
    /// 实例化素材对象并返回。Instantiates mainAsset object with given the position and rotation.
    /// </summary>
    /// <returns></returns>
    public UE.Object Instantiate()
    {
        if (assetBundle == null)
        {
            return null;
        }
        else
        {
            UE.Object asset = assetBundle.mainAsset;
            if (asset == null)
            {
                return null;
            }
            else
            {
                // Unity names a copy with a "(Clone)" suffix, so the asset's own name is put back
                // on the copy.
                UE.Object ret = UE.Object.Instantiate(asset);
                ret.name = asset.name;
                return ret;
            }
        }
    }

    /// <summary>
    /// 实例化素材对象并返回
    /// </summary>
    /// <returns></returns>
    public UE.Object Instantiate(Vector3 pos, Quaternion q)
    {
        if (assetBundle == null)
        {
            return null;
        }
        else
        {
            UE.Object asset = assetBundle.mainAsset;
            if (asset == null)
            {
                return null;
            }
            else
            {
                UE.Object ret = UE.Object.Instantiate(asset, pos, q);
                ret.name = asset.name;
                return ret;
            }
        }
    }

    public void UnLoad(bool unloadAllLoadedObjects)
    {
        // Returns early if the bundle is already unloaded or there is none. It clears the requests
        // and mLoaded but leaves mAssetBundle set.
        if (mUnLoaded)
        {
            return;
        }

        if (assetBundle == null)
        {
            return;
        }


        assetBundle.Unload(unloadAllLoadedObjects);
        mUnLoaded = true;
        mLoaded = false;
        mBundleRequest = null;
        mBundleCreateRequest = null;
    }

    static void LogErrorWithLuaStack( string content )
    {
    }

    private void SetLoadResult(AssetResult result)
    {
        // This is the single place that sets isDone. Callbacks run synchronously inside it, so on
        // the synchronous path they finish before StartLoadRes returns.
        mIsDone = true;
        mLoadResult = result;
        this.WWWLoaderCallbacks();
    }


}  // end class WWWLoader


// ----------------------------------------------------------------------------
// 批加载类，管理一组WWWLoader的加载及完成回调
// ----------------------------------------------------------------------------

public class WWWLoaderBatch : IPooledObjSupporter
{
    /// <summary>
    /// Batch(本对象)加载完毕
    /// </summary>
    /// <param name="batch"></param>
    public delegate void BatchComplete(WWWLoaderBatch batch);

    /// <summary>
    /// Batch加载过程中遇到404错误，此时加载回调将永远不会被触发。
    /// 这个事件被触发时Batch将被回收，这导致用户没有机会释放batch资源，
    /// 这时用户可用该事件的触发释放掉batch资源。
    /// </summary>
    /// <param name="batch"></param>
    public delegate void BatchNotFoundCallBack( WWWLoaderBatch batch, string url );



    /// <summary>
    /// Zeroed by both the constructor and Reset.
    /// </summary>
    public int miBatchID = 0;

    private string mBatchName;

    /// <summary>
    /// 引用计数
    /// </summary>
    private int mBatchRefCount = 0;

    /// <summary>
    /// 数据是否输入完毕，若输入完毕，则不再接受新数据输入
    /// </summary>
    private bool mFlag_InsertElementToBatchEnd = false;

    /// <summary>
    /// Makes the completion event fire at most once per SetBatchCompleteEvent; that method re-arms
    /// it.
    /// </summary>
    private bool mFlagBatchEventHasCalled = false;

    /// <summary>
    /// 批加载附加的数据
    /// </summary>
    private List<object> mBatchParams;

    /// <summary>
    /// 下属资源加载者
    /// </summary>
    private List<DependentWWWAssetLoader> mDependentLoaderQueue;

    /// <summary>
    /// 批加载完毕时Function
    /// </summary>
    public BatchComplete mBatchCompleteEvent;

    /// <summary>
    /// 加载过程中有加载状态不是成功的事件。
    /// （往往是因为服务器上文件缺失遇到404）
    /// </summary>
    public BatchNotFoundCallBack mBatchNotFoundEvent;

    /// <summary>
    /// 如果外间忽略Batch加载中间态，则设置为真，
    ///     以免事件排队在加载最末期全部执行，造成冲击。
    /// </summary>
    private bool mImmediateCallBack = false;



    /// <summary>
    /// 本批加载是否完毕
    /// </summary>
    public bool Flag_BatchHasCompleted
    {
        get
        {
            // Recomputed on every read by scanning the whole queue, so the value is never stale.
            return DetectIsBatchLoadCompleted();
        }
    }

    /// <summary>
    /// 批处理全局对象
    /// </summary>
    public List<object> batchParams
    {
        get
        {
            return mBatchParams;
        }
        set
        {
            if (mBatchParams != value)
            {
                mBatchParams = value;
            }
        }
    }

    /// <summary>
    /// 下属资源加载者
    /// </summary>
    public List<DependentWWWAssetLoader> dependentLoaderQueue
    {
        get
        {
            return mDependentLoaderQueue;
        }
    }

    /// <summary>
    /// 引用计数
    /// </summary>
    public int BatchRefCount
    {
        get
        {
            return mBatchRefCount;
        }
        set
        {
            if (mBatchRefCount != value)
            {
                mBatchRefCount = value;
            }
        }
    }


    /// <summary>
    /// 映团下载的素材数量总数
    /// </summary>
    public int totalDependentAssetNumInQueue
    {
        get
        {
            return mDependentLoaderQueue.Count;
        }
    }

    public bool _isErrorLoaderExist
    {
        get
        {
            // Any single entry reporting _ContainLoadFail marks the whole batch as failed.
            int count = mDependentLoaderQueue.Count;
            for (int index = 0; index < count; ++index)
            {
                if (mDependentLoaderQueue[index]._ContainLoadFail)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public WWWLoaderBatch()
    {
        // Puts the batch in the same state Reset does, but with newly allocated lists.
        mBatchParams = new List<object>();
        mDependentLoaderQueue = new List<DependentWWWAssetLoader>();

        mBatchName = "NoName";
        miBatchID = 0;
        mBatchRefCount = 0;

        mBatchCompleteEvent = null;
        mBatchNotFoundEvent = null;

        mFlag_InsertElementToBatchEnd = false;
        mFlagBatchEventHasCalled = false;

        mImmediateCallBack = false;
    }

    /// <summary>
    /// Batch级别，所有数据重置，抛弃原内容。
    /// </summary>
    public void Reset()
    {
        mBatchName = "NoName";
        miBatchID = 0;
        mBatchRefCount = 0;

        // The lists are cleared in place rather than replaced, so references from
        // dependentLoaderQueue or batchParams see them empty.
        mBatchParams.Clear();
        mDependentLoaderQueue.Clear();

        mBatchCompleteEvent = null;
        mBatchNotFoundEvent = null;

        mFlag_InsertElementToBatchEnd = false;
        mFlagBatchEventHasCalled = false;

        mImmediateCallBack = false;
    }
    // ------------------------------------------------------------------------

    public void SetBatchName(string BatchName)
    {
        mBatchName = BatchName;
    }

    public string GetBatchName()
    {
        return mBatchName;
    }

    public void SetImmediateCallBack( bool flag )
    {
        mImmediateCallBack = flag;
    }

    /// <summary>
    /// 通知batch，插入素材已完毕
    /// </summary>
    public void CmpInsertElementToBatch()
    {
        // Closes the batch to new input and checks completion at once. A batch whose loaders are
        // already all done, or one with no loaders, completes right here.
        mFlag_InsertElementToBatchEnd = true;
        AfterEachLoaderCmpInvokeBatchCB();
    }


    /// <summary>
    /// 加载队列逻辑控制
    /// </summary>
    /// <param name="Loader"></param>
    /// <param name="WWWLoaderCmpCBFun"></param>
    /// <param name="NotFoundCallBack"></param>
    public DependentWWWAssetLoader AddExistUncmpLoader(WWWLoader Loader,
                            WWWLoader.LoadCompleteCallBack_UpLayer WWWLoaderCmpCBFun = null,
                            WWWLoader.ResourceNotFoundCallBack_UpLayer NotFoundCallBack = null )
    {
        //引用计数+1
        Loader.WWWLoaderRefCount += 1;

        Loader.mLoadCompleteCallBack_UpLayer += WWWLoaderCmpCBFun;
        Loader.mResourceNotFoundCallBack += NotFoundCallBack;
        Loader.mCurrLoadComplete_InvokeBatchCB += this.AfterEachLoaderCmpInvokeBatchCB;

        return AddLoaderToDependQueue(Loader);
    }

    /// <summary>
    /// 添加已经缓冲了的WWWLoader到Batch中，并立即执行回调。
    /// </summary>
    /// <param name="Loader"></param>
    public DependentWWWAssetLoader AddExistCmpLoader(WWWLoader Loader,
                                   WWWLoader.LoadCompleteCallBack_UpLayer WWWLoaderCmpCBFun = null)
    {
        Loader.WWWLoaderRefCount += 1;

        // The loader has already finished, so the callback runs right away with the same wrapper
        // that was queued; the completion check follows.
        DependentWWWAssetLoader newDependentLoader = AddLoaderToDependQueue(Loader);

        if (WWWLoaderCmpCBFun != null)
        {
            WWWLoaderCmpCBFun(newDependentLoader);
        }

        AfterEachLoaderCmpInvokeBatchCB();
        return newDependentLoader;
    }

    /// <summary>
    /// 查找队列里是否有对应的资源，没有返回null
    /// </summary>
    /// <param name="assetUrl"></param>
    /// <returns></returns>
    public DependentWWWAssetLoader FindDependentLoaderInQueue(string assetUrl)
    {
        // Linear search by MainLoader.url that returns the first match.
        for (int i = dependentLoaderQueue.Count, j = 0; j < i; ++j)
        {
            if (dependentLoaderQueue[j].MainLoader.url == assetUrl)
            {
                return dependentLoaderQueue[j];
            }
        }

        return null;
    }

    /// <summary>
    /// 向Batch中添加WWWLoader对象
    /// </summary>
    /// <param name="CurrLoader">进入队列的Loader对象</param>
    public DependentWWWAssetLoader AddLoaderToDependQueue(WWWLoader CurrLoader)
    {
        DependentWWWAssetLoader new_dWWWLoader = new DependentWWWAssetLoader();
        new_dWWWLoader.MainLoader = CurrLoader;

        mDependentLoaderQueue.Add(new_dWWWLoader);

        return new_dWWWLoader;
    }

    /// <summary>
    /// WWWLoader的载入结束后，都应该调用这个函数，以检查Batch是否都结束了。
    /// </summary>
    public void AfterEachLoaderCmpInvokeBatchCB()
    {
        // Nothing happens until insertion is closed and every loader is done. For example, with
        // three loaders and two done, this check returns without acting.
        if (IsBatchQueueCompleted())
        {
            if (!_isErrorLoaderExist)
            {
                try
                {
                    // The batch calls back at once only when both it and BatchManager allow it.
                    // Otherwise it is queued, which keeps many callbacks from running together at
                    // the end of loading. Exceptions are logged with the batch name.
                    if (mImmediateCallBack && BatchManager.instance.CanBatchCallBack)
                    {
                        HandleBatchCompleteCallBack();
                    }
                    else
                    {
                        BatchManager.instance.AddToCallbackQueue(this);
                    }
                }
                catch (Exception e)
                {
                    QLog.LogError("{0}, batchName={1}", e.ToString(), mBatchName);
                }
            }
            else
            {
                // 加载出错后立即reset batch，允许关卡重入，重新加载出错资源
                BatchRefCount = 0;   //如果没有发生任何事件，则放弃此batch，直接回收错误对象
            }
        }
    }


    /// <summary>
    /// bath加载完成后的回调
    /// </summary>
    public void HandleBatchCompleteCallBack()
    {
        // 去掉批加载事件队列里的他
        BatchManager.instance.RemoveToDownloadedBatchList(this);

        // The batch is removed from BatchManager's list before the event runs, and the event is
        // skipped if it has already fired.
        if (mBatchCompleteEvent != null && !mFlagBatchEventHasCalled)
        {
            mFlagBatchEventHasCalled = true;
            mBatchCompleteEvent(this);
        }
    }

    /// <summary>
    /// 设置Batch加载完毕时的回调
    /// </summary>
    /// <param name="func"></param>
    public void SetBatchCompleteEvent(BatchComplete func)
    {
        mBatchCompleteEvent = func;
        mFlagBatchEventHasCalled = false;
    }

    /// <summary>
    /// 检查本Batch是否加载完毕
    /// </summary>
    private bool DetectIsBatchLoadCompleted()
    {
        return (IsBatchQueueCompleted() && !_isErrorLoaderExist);
    }

    /// <summary>
    /// 本批加载素材的Q是否空
    /// </summary>
    /// <returns></returns>
    private bool IsBatchQueueCompleted()
    {
        // Always false until CmpInsertElementToBatch has been called, so a batch still being
        // filled can never count as complete.
        if (mFlag_InsertElementToBatchEnd == true)
        {
            for (int i = 0; i < dependentLoaderQueue.Count; ++i)
            {
                if (dependentLoaderQueue[i].MainLoader.isDone == false)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public void BatchNotFoundHandle(string url)
    {
        if (mBatchNotFoundEvent != null) 
        {
            // The handler is cleared after one call, so it runs at most once per assignment.
            mBatchNotFoundEvent( this, url );
            mBatchNotFoundEvent = null;
        }                
    }

    /// <summary>
    /// 检验批加载是否有效(可能由于资源丢失造成无效)
    /// </summary>
    /// <param name="batch"></param>
    /// <returns></returns>
    public static bool CheckBatchValid(WWWLoaderBatch batch)
    {
        // A null batch returns false with no side effects.
        if (batch == null)
        {
            //批加载无效
            QLog.LogWarning("Batch Invalid:Batch is Null");
            return false;
        }

        if (batch.dependentLoaderQueue == null ||
            batch.dependentLoaderQueue.Count < 1 || !batch.Flag_BatchHasCompleted)
        {
            // An empty, unfinished or failed batch loses one reference as it is reported invalid.
            batch.BatchRefCount -= 1;
            //批加载无效
            QLog.LogWarning("Batch Invalid:Batch name = {0}", batch.GetBatchName());
            return false;
        }

        return true;
    }

    /// <summary>
    /// 清除无效的批加载
    /// </summary>
    /// <param name="batch"></param>
    public static void ClearBatch(WWWLoaderBatch batch)
    {
        if (batch != null)
        {
            // Drops every reference and the completion event, then takes the batch off
            // BatchManager's list.
            batch.BatchRefCount = 0;
            batch.mBatchCompleteEvent = null;
            BatchManager.instance.RemoveToDownloadedBatchList(batch);
        }
    }

    /// <summary>
    /// The per-instance hash is assigned the first time it is needed and is kept through Reset.
    /// </summary>
    private int myHashIndex = -1;
    private static int hashIndex = 0;
    
    public override int GetHashCode()
    {
        // Each instance draws the next value from a static counter on its first call, so the first
        // batch hashed gets 1, the next gets 2, and later calls return the same number.
        if (myHashIndex < 0)
        {
            hashIndex++;
            if (hashIndex >= int.MaxValue)
            {
                hashIndex = 0;
            }
            myHashIndex = hashIndex;
        }
        return myHashIndex;
    }
}  // end class WWWLoaderBatch
