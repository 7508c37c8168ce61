/*
 * Schedules asset bundle downloads in batches and frees them by reference count. Callers create a
 * batch with CreateBatchLoader and add urls to it with AddDependentLoaderToBatch. That method
 * reuses a loader already held in the total dictionary or makes a new one through LoadResources,
 * which starts it at once if the parallel limit allows or else parks it in the wait list. As
 * loaders finish, OnOneWWWLoaderComplete starts waiting loaders in priority order, and finished
 * batches move to the downloaded list through RemoveToDownloadedBatchList. Each OnLateUpdate call
 * releases one batch whose count reached zero, unloads a few unreferenced loaders and runs a
 * capped number of queued batch callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class BatchManager : MonoBehaviour
{
    /// <summary>
    /// Cap on parallel loads, tested against the loading list size minus wwwDownloadingAssetCnt;
    /// SetMaxParaCount only accepts a positive value for it.
    /// </summary>
    private int mMaxParaLoadCount = 6;
    /// <summary>
    /// Batches that were created and have not yet been moved to the downloaded list.
    /// </summary>
    private List<WWWLoaderBatch> mBatchLoaderQueue = new List<WWWLoaderBatch>(5);
    /// <summary>
    /// Batches whose loads have finished; they stay here until OnLateUpdate or
    /// TryReleaseBatchImmediateNoUnload frees them at a BatchRefCount of zero or below.
    /// </summary>
    private List<WWWLoaderBatch> mDownloadedBatchs = new List<WWWLoaderBatch>(10);
    /// <summary>
    /// Every live loader keyed by url, so a second request for the same url shares one loader
    /// instead of starting another download.
    /// </summary>
    private Dictionary<string, WWWLoader> mWWWAssetLoaderQueue_TotalDict = new Dictionary<string, WWWLoader>(50);
    private List<WWWLoader> mWWWAssetLoaderQueue_WaitList = new List<WWWLoader>(20);
    private List<WWWLoader> mWWWAssetLoaderQueue_LoadingList = new List<WWWLoader>(5);
    /// <summary>
    /// Holds keys to drop while the dictionary is being enumerated, because removing entries during
    /// enumeration would invalidate the enumerator.
    /// </summary>
    private List<string> mTmpList = new List<string>();
    private Queue<WWWLoaderBatch> mWaitCallBackBatchQueue = new Queue<WWWLoaderBatch>(5);
    private MonoBehaviourPool mWWWLoaderPool = new MonoBehaviourPool();
    private ObjectPool<WWWLoaderBatch> mWWWLoaderBatchPool = new ObjectPool<WWWLoaderBatch>();
    /// <summary>
    /// Incremented once per created batch, so each batch gets a distinct miBatchID that
    /// RemoveToDownloadedBatchList matches on.
    /// </summary>
    private int mBatchTotalId;

    private static BatchManager _Instance;

    /// <summary>
    /// Cleared when the application pauses; while it is false, OnLateUpdate skips the
    /// unreferenced-loader sweep.
    /// </summary>
    private bool mCanBatchCallBack = true;

    private int mResumeFrameCount;

    public bool CanBatchCallBack
    {
        get
        {
            // Callbacks stay blocked until at least two frames after resume, e.g. a resume at
            // frame 100 gives 1 at frame 101 (still false) and 2 at frame 102 (true again).
            if (!mCanBatchCallBack && Time.frameCount - mResumeFrameCount > 1)
            {
                mCanBatchCallBack = true;
            }

            return mCanBatchCallBack;
        }
    }

    public static BatchManager instance
    {
        get
        {
            // Created lazily on first access and kept across scene loads, with both pools
            // initialized before the instance is handed out.
            if (_Instance == null)
            {
                GameObject managerGo = new GameObject("BatchManager");
                DontDestroyOnLoad(managerGo);
                _Instance = managerGo.AddComponent(typeof(BatchManager)) as BatchManager;
                _Instance.mWWWLoaderPool.Initialize(typeof(WWWLoader), 20, 40, managerGo, "Asset");
                _Instance.mWWWLoaderBatchPool.Initialize(typeof(WWWLoaderBatch), null, 5, 10);
            }

            return _Instance;
        }
    }

    private int _wwwDownloadingAssetCnt = 0;

    public int wwwDownloadingAssetCnt
    {
        get { return _wwwDownloadingAssetCnt; }
        set
        {
            // Negative values are ignored, so the count never drops below zero through this
            // setter.
            if (value < 0 || value == _wwwDownloadingAssetCnt)
                return;

            _wwwDownloadingAssetCnt = value;
        }
    }

    /// <summary>
    /// Disposes the loader pool and clears the batch lists; the wait, loading and total collections
    /// are left as they are.
    /// </summary>
    public void Destroy()
    {
        mWWWLoaderPool.Dispose();
        mWWWLoaderPool = null;
        mBatchLoaderQueue.Clear();
        mDownloadedBatchs.Clear();
    }

    public void SetMaxParaCount(int count)
    {
        if (count <= 0)
            return;
        mMaxParaLoadCount = count;
        QLog.Log("BatchManager SetMaxParaCount count = {0}", count);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        QLog.Log("OnApplicationPause = {0}", pauseStatus);
        if (pauseStatus)
        {
            mCanBatchCallBack = false;
            return;
        }

        // Only the resume frame is recorded here; CanBatchCallBack re-enables itself from it
        // later.
        mResumeFrameCount = Time.frameCount;
    }

    public void OnLateUpdate()
    {
        if (mDownloadedBatchs.Count > 0)
        {
            // Frees at most one batch per call; the break after RemoveAt also avoids continuing
            // over the shifted indices.
            for (int i = 0; i < mDownloadedBatchs.Count; i++)
            {
                WWWLoaderBatch batch = mDownloadedBatchs[i];
                if (batch.BatchRefCount <= 0)
                {
                    for (int j = batch.dependentLoaderQueue.Count - 1; j >= 0; j--)
                    {
                        // Each dependent loader drops the reference this batch held, so a loader
                        // shared with other batches survives until all of them release it.
                        batch.dependentLoaderQueue[j].MainLoader.WWWLoaderRefCount--;
                    }

                    DestroyLoaderBatch(batch);

                    mDownloadedBatchs.RemoveAt(i);
                    break;
                }
            }
        }

        bool assetHasDelete = false;
        int wwwAssetTotalCount = mWWWAssetLoaderQueue_TotalDict.Count;
        if(wwwAssetTotalCount > 0 && CanBatchCallBack)
        {
            //防止字典在删除过程中变化引发错误，先记录需要删除的对象
            mTmpList.Clear();

            // At most two unreferenced loaders are unloaded per call, which spreads the cost over
            // frames; during a scene load the limit becomes the whole dictionary size.
            int configNum = 2;
            // 如果当前正在加载场景，则快速全部删除掉
            if (TerrainHelper.GetInstance() != null && TerrainHelper.GetInstance().IsLoadingScene())
            {
                configNum = wwwAssetTotalCount;
            }

            var assetIter = mWWWAssetLoaderQueue_TotalDict.GetEnumerator();
            while (assetIter.MoveNext())
            {
                KeyValuePair<string, WWWLoader> kv = assetIter.Current;
                WWWLoader asset = kv.Value;
                if (asset.WWWLoaderRefCount <= 0)
                {
                    assetHasDelete = true;

                    // Only loaders whose reference count fell to zero or below are unloaded and
                    // returned to the pool, and the key is recorded for removal once enumeration
                    // ends.
                    asset.UnLoad(false);
                    DestoryLoader(asset);
                    KeyValuePair<string, WWWLoader> kv2 = assetIter.Current;
                    mTmpList.Add(kv2.Key);
                    configNum--;
                    if (configNum <= 0)
                        break;
                }
            }

            assetIter.Dispose();
            for (int j = 0; j < mTmpList.Count; j++)
            {
                mWWWAssetLoaderQueue_TotalDict.Remove(mTmpList[j]);
            }
        }

        // Unused engine assets are purged only on frames where at least one loader was actually
        // freed.
        if (assetHasDelete)
            xClientProxy.UnloadUnusedAssets(1);

        if (mWaitCallBackBatchQueue.Count > 0)
        {
            // At most CommonConst.BatchCallBackCntEachFrame batches have their completion
            // callbacks run per call, in FIFO order; the rest wait for later calls.
            int cnt = CommonConst.BatchCallBackCntEachFrame;
            while (mWaitCallBackBatchQueue.Count > 0)
            {
                if (cnt > 0)
                {
                    WWWLoaderBatch batch = mWaitCallBackBatchQueue.Dequeue();
                    batch.HandleBatchCompleteCallBack();
                    cnt--;
                    continue;
                }

                break;
            }
        }
    }

    /// <summary>
    /// Frees a batch at once instead of waiting for OnLateUpdate: dependents whose count reaches
    /// zero leave the total dictionary and go back to the pool without UnLoad being called, and the
    /// batch is removed from both batch lists.
    /// </summary>
    public void TryReleaseBatchImmediateNoUnload(WWWLoaderBatch wWWLoaderBatch)
    {
        if (wWWLoaderBatch != null && wWWLoaderBatch.BatchRefCount <= 0)
        {
            for (int j = wWWLoaderBatch.dependentLoaderQueue.Count - 1; j >= 0; j--)
            {
                WWWLoader asset = wWWLoaderBatch.dependentLoaderQueue[j].MainLoader;
                asset.WWWLoaderRefCount--;
                if (asset.WWWLoaderRefCount <= 0)
                {
                    if (mWWWAssetLoaderQueue_TotalDict.ContainsKey(asset.url))
                    {
                        mWWWAssetLoaderQueue_TotalDict.Remove(asset.url);
                    }

                    DestoryLoader(asset);
                }
            }

            DestroyLoaderBatch(wWWLoaderBatch);
            if (mBatchLoaderQueue.Contains(wWWLoaderBatch))
            {
                mBatchLoaderQueue.Remove(wWWLoaderBatch);
            }

            if (mDownloadedBatchs.Contains(wWWLoaderBatch))
            {
                mDownloadedBatchs.Remove(wWWLoaderBatch);
            }
        }
    }

    /***************  创建任务  ***************/
    public WWWLoaderBatch CreateBatchLoader(WWWLoaderBatch.BatchComplete fun, string sMainUrl, List<string> depends, WWWLoaderBatch.BatchNotFoundCallBack fun2 = null, bool immediateCallBack = false)
    {
        // Pooled batch objects are reused, so every field that matters is set here before the
        // batch is queued.
        WWWLoaderBatch newBatch = CreateLoaderBatch();

        newBatch.miBatchID = mBatchTotalId++;
        newBatch.mBatchCompleteEvent = fun;
        newBatch.mBatchNotFoundEvent = fun2;
        newBatch.SetImmediateCallBack(immediateCallBack);
        mBatchLoaderQueue.Add(newBatch);
        // The creator holds the first reference; the batch can only be freed after that reference
        // is released and the count falls to zero or below.
        newBatch.BatchRefCount++;
        return newBatch;
    }

    public WWWLoaderBatch CreateBatchLoader(WWWLoaderBatch.BatchComplete fun, WWWLoaderBatch.BatchNotFoundCallBack fun2 = null, bool immediateCallBack = false)
    {
        WWWLoaderBatch newBatch = CreateLoaderBatch();

        newBatch.miBatchID = mBatchTotalId++;
        newBatch.mBatchCompleteEvent = fun;
        newBatch.mBatchNotFoundEvent = fun2;
        newBatch.BatchRefCount++;
        newBatch.SetImmediateCallBack(immediateCallBack);
        mBatchLoaderQueue.Add(newBatch);
        return newBatch;
    }

    /***************  添加loader到任务里 ***************/
    public DependentWWWAssetLoader AddDependentLoaderToBatch(WWWLoaderBatch batch, string assetUrl, List<string> dependes = null, WWWLoader.LoadCompleteCallBack_UpLayer WWWLoaderCmpCBFun = null, AssetPRI priority = AssetPRI.DownloadPRI_Common, bool loadAllAfterSelfComplete = false)
    {
        // Returns null for a null batch or an empty url.
        if (batch == null || string.IsNullOrEmpty(assetUrl) || dependes != null)
        {
            return null;
        }

        WWWLoader asset;
        bool bSourceExist = mWWWAssetLoaderQueue_TotalDict.TryGetValue(assetUrl, out asset);
        if (!bSourceExist || asset == null)
        {
            DependentWWWAssetLoader dependentLoader = null;
            // When the batch already has a dependent loader for this url but the dictionary has
            // none, nothing is created and null is returned.
            DependentWWWAssetLoader dp = batch.FindDependentLoaderInQueue(assetUrl);
            if (dp == null)
            {
                //创建加载任务
                asset = LoadResources(batch, assetUrl, WWWLoaderCmpCBFun, WWWLoader.AssetType.AssetType_AssetBundle, batch.BatchNotFoundHandle, priority, loadAllAfterSelfComplete);
                dependentLoader = batch.AddLoaderToDependQueue(asset);
                mWWWAssetLoaderQueue_TotalDict.Add(assetUrl, asset);
            }

            return dependentLoader;
        }
        else
        {
            // A shared loader still in progress is attached with the not-found handler as well,
            // while an already finished one is attached with only the completion callback.
            if (asset.isDone == false)
            {
                return batch.AddExistUncmpLoader(asset, WWWLoaderCmpCBFun, batch.BatchNotFoundHandle);
            }
            else
            {
                return batch.AddExistCmpLoader(asset, WWWLoaderCmpCBFun);
            }
        }
    }

    private WWWLoader LoadResources(WWWLoaderBatch batch, string path, WWWLoader.LoadCompleteCallBack_UpLayer fun, WWWLoader.AssetType assetType, WWWLoader.ResourceNotFoundCallBack_UpLayer fun2, AssetPRI assetPRIType = AssetPRI.DownloadPRI_Common, bool loadAllAfterSelfComplete = false)
    {
        WWWLoader loader = BatchManager.instance.CreateLoader();
        loader.name = path;
        loader.Reset();
        loader.assetPRIType = assetPRIType;
        // Priorities at or above MaxDownloadCount are clamped to DownloadPRI_Low, so the wait-list
        // scan can still compare them.
        if(loader.assetPRIType >= AssetPRI.MaxDownloadCount)
        {
            loader.assetPRIType = AssetPRI.DownloadPRI_Low;
        }

        loader.assetType = assetType;
        loader.url = path;

        loader.loadAllAfterSelfComplete = loadAllAfterSelfComplete;
        loader.mLoadCompleteCallBack_UpLayer = fun;
        loader.mResourceNotFoundCallBack = fun2;

        // Hooks the batch into this loader's completion so the batch can track when every
        // dependent has finished.
        loader.mCurrLoadComplete_InvokeBatchCB += batch.AfterEachLoaderCmpInvokeBatchCB;
        // The new loader starts with the reference of the batch that requested it; OnLateUpdate
        // unloads it once every holder has released it.
        loader.WWWLoaderRefCount++;

        //限制并行
        int canLoadCnt = mWWWAssetLoaderQueue_LoadingList.Count - _wwwDownloadingAssetCnt;
        if(canLoadCnt < 0)
        {
            QLog.LogError("wwwAssetLoadingCnt is less than zero !!!");
        }

        if (canLoadCnt < mMaxParaLoadCount)
        {
            mWWWAssetLoaderQueue_LoadingList.Add(loader);
            loader.StartLoadRes();
        }
        else
        {
            mWWWAssetLoaderQueue_WaitList.Add(loader);
        }
        

        return loader;
    }

    /// <summary>
    /// Moves the finished loader from the loading list to the wait list, then promotes waiting
    /// loaders only if the parallel limit has room.
    /// </summary>
    public void OnOneWWWLoaderDownloadComplete(WWWLoader asset)
    {
        if (mWWWAssetLoaderQueue_LoadingList.Contains(asset))
        {
            mWWWAssetLoaderQueue_LoadingList.Remove(asset);
        }

        mWWWAssetLoaderQueue_WaitList.Add(asset);

        //限制并行
        int canLoadCnt = mWWWAssetLoaderQueue_LoadingList.Count - _wwwDownloadingAssetCnt;
        if (canLoadCnt < 0)
        {
            QLog.LogError("wwwAssetLoadingCnt is less than zero !!!");
        }

        if (canLoadCnt < mMaxParaLoadCount)
        {
            OnOneWWWLoaderComplete(asset);
        }
    }

    public void OnOneWWWLoaderComplete(WWWLoader asset)
    {
        if (mWWWAssetLoaderQueue_LoadingList.Contains(asset))
        {
            mWWWAssetLoaderQueue_LoadingList.Remove(asset);
        }

        // Keeps starting loaders until the parallel limit is reached or the wait list is empty.
        while ((mWWWAssetLoaderQueue_LoadingList.Count - _wwwDownloadingAssetCnt) < mMaxParaLoadCount && mWWWAssetLoaderQueue_WaitList.Count > 0)
        {
            //下个待执行任务asset
            int priLevelPev = (int)AssetPRI.DefaultPRI_Value;
            WWWLoader nextLoaderToExcute = null;
            //优先级最高的开始执行
            int loaderWaitLenth = mWWWAssetLoaderQueue_WaitList.Count;
            for (int i = 0; i < loaderWaitLenth; i++)
            {
                WWWLoader item = mWWWAssetLoaderQueue_WaitList[i];
                // A lower enum value wins; on equal priority the earlier entry in the wait list is
                // kept because the test is strictly less than.
                if ((int)item.assetPRIType < priLevelPev)
                {
                    priLevelPev = (int)item.assetPRIType;
                    nextLoaderToExcute = item;
                }
            }

            //当等待队列不为空的时候
            if (nextLoaderToExcute != null)
            {
                int canLoadCnt = mWWWAssetLoaderQueue_LoadingList.Count - _wwwDownloadingAssetCnt;
                if (canLoadCnt < 0)
                {
                    QLog.LogError("wwwAssetLoadingCnt is less than zero !!!");
                }

                // The loader is moved from the wait list to the loading list before StartLoadRes,
                // so the limit check on the next pass sees it.
                if (canLoadCnt < mMaxParaLoadCount && !mWWWAssetLoaderQueue_LoadingList.Contains(nextLoaderToExcute))
                {
                    mWWWAssetLoaderQueue_WaitList.Remove(nextLoaderToExcute);
                    mWWWAssetLoaderQueue_LoadingList.Add(nextLoaderToExcute);
                    nextLoaderToExcute.StartLoadRes();
                }
            }

        }
    }

    /// <summary>
    /// Removes the batch from the active queue by id and appends it to the downloaded list once,
    /// ignoring repeated calls for the same id.
    /// </summary>
    public void RemoveToDownloadedBatchList(WWWLoaderBatch batch)
    {
        for (int i = mBatchLoaderQueue.Count - 1; i >= 0; i--)
        {
            WWWLoaderBatch item = mBatchLoaderQueue[i];
            if (item.miBatchID == batch.miBatchID)
            {
                mBatchLoaderQueue.RemoveAt(i);
            }
        }

        for (int i = mDownloadedBatchs.Count - 1; i >= 0; i--)
        {
            WWWLoaderBatch item = mDownloadedBatchs[i];
            if (item.miBatchID == batch.miBatchID)
            {
                return;
            }
        }

        mDownloadedBatchs.Add(batch);
    }

    public WWWLoaderBatch CreateLoaderBatch()
    {
        WWWLoaderBatch wwwLoaderBatch = mWWWLoaderBatchPool.RentObject() as WWWLoaderBatch;
        return wwwLoaderBatch;
    }

    public void DestroyLoaderBatch(WWWLoaderBatch loaderBatch)
    {
        // The pool identifies the object by its hash code, so the same instance that was rented
        // must be passed back.
        mWWWLoaderBatchPool.GiveBackObject(loaderBatch.GetHashCode());
    }

    public WWWLoader CreateLoader()
    {
        WWWLoader WWWLoader = mWWWLoaderPool.RentObject() as WWWLoader;
        return WWWLoader;
    }

    public void DestoryLoader(WWWLoader asset)
    {
        // Renamed so that a pooled object no longer carries the url of its last load as its name.
        asset.name = "WWWLoader_pool_obj";
        mWWWLoaderPool.GiveBackObject(asset.GetHashCode());
    }

    public void AddToCallbackQueue(WWWLoaderBatch batch)
    {
        // A batch already waiting is not queued twice, so its completion callback runs once per
        // enqueue.
        if (!mWaitCallBackBatchQueue.Contains(batch))
            mWaitCallBackBatchQueue.Enqueue(batch);
    }
}
