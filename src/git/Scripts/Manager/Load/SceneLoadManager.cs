/*
 * Drives a scene change in stages that share the batch in mSceneBatch and the name in
 * loadingSceneName. LoadSceneAsset queues the scene bundle, and its completion only raises a
 * TerrainHelper flag while keeping the batch alive. LoadSceneComponentAsset then reuses that same
 * batch. It swaps in a new completion callback and adds the scene's manifest dependencies. When
 * they finish, the scene loads asynchronously, mOnSceneLoad fires, and the batch reference is
 * released. ReadSceneManifest must run first for dependencies to be found, and ReadSceneShader
 * registers scene shaders with ShaderManager. CombineMesh static-batches the loaded scene
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneLoadManager : Singleton<SceneLoadManager>
{
    public delegate void SceneLoadComplete();
    public SceneLoadComplete mOnSceneLoad;

    public string loadingSceneName = string.Empty;
    private AssetBundle mSceneShaderAB = null;
    private AssetBundleManifest mMainfest = null;

    WWWLoaderBatch mSceneBatch = null;

    public void ReadSceneShader()
    {
        QLog.Log("ReadSceneShader");
        if (mSceneShaderAB != null)
        {
            // Passing true unloads the shaders loaded from the previous bundle as well as the
            // bundle itself, before loading it again.
            mSceneShaderAB.Unload(true);
            mSceneShaderAB = null;
        }
        mSceneShaderAB = SyncResLoader.LoadBundle("map/sceneshader");
        if (mSceneShaderAB == null)
            return;

        Object[] shaderlist = mSceneShaderAB.LoadAllAssets();
        foreach (Object obj in shaderlist)
        {
            Shader shader = obj as Shader;
            // Non-shader objects become null here, and ShaderManager.AddShader ignores null.
            ShaderManager.Instance.AddShader(shader);
        }
    }

    public bool ReadSceneManifest()
    {
        if (mMainfest != null)
        {
            // Frees the previous manifest so repeated calls do not keep old copies loaded.
            Resources.UnloadAsset(mMainfest);
        }
        AssetBundle mapManiftAB = SyncResLoader.LoadBundle("map/map");
        if (null == mapManiftAB)
        {
            return false;
        }
        mMainfest = mapManiftAB.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        // Unload(false) frees the bundle but keeps the manifest object that was loaded from it.
        mapManiftAB.Unload(false);
        if (null == mMainfest)
        {
            return false;
        }
        return true;
    }

    public void LoadSceneAsset(string sceneName)
    {
        QLog.Log("[key-path] [ChangeScene] 2.1.1 - Load Scene Asset Begin {0}, Time:{1}", sceneName, Time.realtimeSinceStartup);

        StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  LoadUnityScene Begin:");
        loadingSceneName = sceneName;

        // A batch left from an earlier scene load is cleared before a new one replaces it.
        if (mSceneBatch != null)
            WWWLoaderBatch.ClearBatch(mSceneBatch);
        WWWLoaderBatch.BatchComplete batchCom = new WWWLoaderBatch.BatchComplete(LoadSceneAssetComplete);
        mSceneBatch = BatchManager.instance.CreateBatchLoader(batchCom, fun2: _AssetNotFoundHandle);
        mSceneBatch.SetBatchName("LoadSceneAsset");

        string sceneBundleName = Util.GetAssetPath(TerrainHelper.GetInstance().GetSceneFileBundle(sceneName));
        var dependent = BatchManager.instance.AddDependentLoaderToBatch(mSceneBatch, sceneBundleName, priority: AssetPRI.DownloadPRI_Necessary);
        dependent.MainLoader.assetParams.Clear();
        // The scene name becomes the main loader's parameter. LoadSceneComponentAssetComplete
        // later compares it with loadingSceneName to confirm that the first dependent is this
        // scene's bundle.
        dependent.MainLoader.assetParams.Add(sceneName);

        if (mSceneBatch.totalDependentAssetNumInQueue < 1)
        {
            WWWLoaderBatch.ClearBatch(mSceneBatch);
        }
        else
        {
            mSceneBatch.CmpInsertElementToBatch();
        }
    }

    public void LoadSceneComponentAsset()
    {
        QLog.Log("[key-path] [ChangeScene] 4.1 - Load Scene Component Asset Begin {0}, Time:{1}", loadingSceneName, Time.realtimeSinceStartup);

        if (mSceneBatch == null)
        {
            QLog.LogError("[key-path] [ChangeScene] 4.1.1 - Load Scene Component Asset invalid sceneBatch {0}, Time:{1}", loadingSceneName, Time.realtimeSinceStartup);
            return;
        }

        WWWLoaderBatch.BatchComplete batchCom = new WWWLoaderBatch.BatchComplete(LoadSceneComponentAssetComplete);
        // The same batch is reused, so only its completion callback changes. Its first dependent
        // is still the scene bundle queued by LoadSceneAsset.
        mSceneBatch.SetBatchCompleteEvent(batchCom);
        if (CreateSceneAsset(loadingSceneName, mSceneBatch))
        {
            QLog.Log("[key-path] [ChangeScene] 4.1 - Load Scene Component Asset Begin {0}, dependent asset number:{1}, Time:{2}", loadingSceneName, mSceneBatch.totalDependentAssetNumInQueue, Time.realtimeSinceStartup);

            if (mSceneBatch.totalDependentAssetNumInQueue < 1)
            {
                QLog.LogError("[key-path] [ChangeScene] 4.1.2 - Load Scene Component Asset totalDependentAssetNumInQueueh {0}, Time:{1}", mSceneBatch.totalDependentAssetNumInQueue, Time.realtimeSinceStartup);
                WWWLoaderBatch.ClearBatch(mSceneBatch);
                mSceneBatch = null;
            }
            else
            {
                mSceneBatch.CmpInsertElementToBatch();
            }
        }
        else
            QLog.LogError("[key-path] [ChangeScene] 4.1.3 - Load Scene Component Asset CreateSceneAsset {0}, Time:{1}", loadingSceneName, Time.realtimeSinceStartup);

    }


    void _AssetNotFoundHandle(WWWLoaderBatch batch, string url)
    {
        QLog.Log("[key-path] [ChangeScene] 2.1.1 Load Scene Asset not found, scene:{0}, asset:{1}", loadingSceneName, string.IsNullOrEmpty(url) ? "" : url);
    }

    bool CreateSceneAsset(string sceneName, WWWLoaderBatch batch)
    {
        if (sceneName == null)
            return false;
        string[] dependencies;
        // Without a manifest, no dependency loaders are added, yet the method still reports
        // success.
        if (GetDependencies(sceneName, out dependencies))
        {
            for (int i = 0; i < dependencies.Length; i++)
            {
                // Both scene shader bundles are skipped here. ReadSceneShader loads
                // "map/sceneshader" synchronously instead.
                if (dependencies[i] == "sceneshader" || dependencies[i] == "sceneshader_old")
                    continue;
                CommonConst.StringBuffer.Length = 0;
                // For dependency "tree01", this gives "assetbundle/<os type>/map/tree01".
                CommonConst.StringBuffer.AppendFormat("assetbundle/{0}/map/{1}", ClientInfo.GetOsType(), dependencies[i]);
                QLog.Log("CreateSceneAsset {0} {1}", i, CommonConst.StringBuffer.ToString());
                var dependent = BatchManager.instance.AddDependentLoaderToBatch(batch, CommonConst.StringBuffer.ToString(), priority: AssetPRI.DownloadPRI_Superlative);
                dependent.MainLoader.assetParams.Clear();
                dependent.MainLoader.assetParams.Add(dependencies[i]);
            }
        }
        return true;
    }

    public void LoadSceneAssetComplete(WWWLoaderBatch loaderBatch)
    {
        QLog.Log("[key-path] [ChangeScene] 2.1.2 - Load Scene Asset End, Time:{0}", Time.realtimeSinceStartup);
        if (!WWWLoaderBatch.CheckBatchValid(loaderBatch))
        {
            QLog.Log("[key-path] [ChangeScene] 2.1.2 - Load Scene Asset failed, invalid batch, Time:{0}", Time.realtimeSinceStartup);
            return;
        }

        // Only the first dependent, the scene bundle, is checked. On success, the reference count
        // is not released and mSceneBatch is kept, because LoadSceneComponentAsset reuses the
        // batch.
        DependentWWWAssetLoader dependent = loaderBatch.dependentLoaderQueue[0];
        if (dependent == null || dependent.MainLoader.assetParams == null || dependent.MainLoader.assetParams.Count < 1)
        {
            --loaderBatch.BatchRefCount;
            mSceneBatch = null;
            QLog.LogError("LoadSceneAssetComplete Fail{0} ", loadingSceneName);
            return;
        }

        // Only raises a flag. The next stage is started elsewhere by calling
        // LoadSceneComponentAsset.
        TerrainHelper.GetInstance().mLoadUnitySceneComplete = true;
    }

    public void LoadSceneComponentAssetComplete(WWWLoaderBatch loaderBatch)
    {
        QLog.Log("[key-path] [ChangeScene] 4.2 - Load Scene Component Asset End {0}, Time:{0}", loadingSceneName, Time.realtimeSinceStartup);
        if (!WWWLoaderBatch.CheckBatchValid(loaderBatch))
        {
            QLog.LogError("[key-path] [ChangeScene] 4.2.1 - Load Scene Component Asset Asset failed");
            return;
        }
        // A single bad dependency aborts the scene load, releasing the batch reference and
        // dropping mSceneBatch.
        for (int i = 0; i < loaderBatch.dependentLoaderQueue.Count; ++i)
        {
            DependentWWWAssetLoader tempDependent = loaderBatch.dependentLoaderQueue[i];
            if (tempDependent == null || tempDependent.MainLoader.assetParams == null || tempDependent.MainLoader.assetParams.Count < 1)
            {
                --loaderBatch.BatchRefCount;
                mSceneBatch = null;
                QLog.LogError("[key-path] [ChangeScene] 4.2.2 - LoadSceneComponentAssetComplete Asset failed");
                return;
            }
        }

        DependentWWWAssetLoader dependent = mSceneBatch.dependentLoaderQueue[0];
        WWWLoader mainAssetLoader = dependent.GetMainAssetLoader();
        // The scene is loaded only if the batch still starts with the bundle tagged with
        // loadingSceneName.
        if (mainAssetLoader != null && mainAssetLoader.assetParams[0].Equals(loadingSceneName))
        {
            LoadScene(ref mainAssetLoader, loaderBatch);
        }
        else
        {
            QLog.LogError("[key-path] [ChangeScene] 4.2.3 - LoadSceneComponentAssetComplete Asset failed, mainAssetLoader:{0}, assetParams[0]:{1}", mainAssetLoader != null, mainAssetLoader != null ? mainAssetLoader.assetParams[0] : "");
        }
    }

    public void LoadScene(ref WWWLoader mainAssetLoader, WWWLoaderBatch loaderBatch)
    {
        QLog.Log("[key-path] [ChangeScene] 5 - Load Scene Begin, Time:{0}", Time.realtimeSinceStartup);
        // The coroutine is run through Util.StartCoroutineFunc, because this singleton is not
        // itself a MonoBehaviour.
        Util.StartCoroutineFunc(LoadSceneAsync(loadingSceneName, loaderBatch));
        StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  LoadUnityScene End: ");
    }

    IEnumerator LoadSceneAsync(string scene, WWWLoaderBatch loaderBatch)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scene);
        // Waits one frame before polling isDone.
        yield return null;
        while (true)
        {

            if (async.isDone)
            {
                // mOnSceneLoad is called without a null check, so it must be assigned before a
                // scene load starts.
                mOnSceneLoad();
                QLog.Log("[key-path] [ChangeScene] 5 - Load Scene Async End, Time:{0}", Time.realtimeSinceStartup);
                // This is where the batch reference kept since LoadSceneAssetComplete is finally
                // released.
                --loaderBatch.BatchRefCount;
                mSceneBatch = null;
                TerrainHelper.GetInstance().mLoadSceneFinish = true;
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    void LoadSceneSync(string scene, WWWLoaderBatch loaderBatch)
    {
        // Has the same completion bookkeeping as LoadSceneAsync, but uses the blocking
        // SceneManager call.
        SceneManager.LoadScene(scene);
        mOnSceneLoad();
        TerrainHelper.GetInstance().mLoadSceneFinish = true;
        QLog.Log("[key-path] [ChangeScene] 2.1.4 - Load Scene Sync End, Time:{0}", Time.realtimeSinceStartup);
        --loaderBatch.BatchRefCount;

        mSceneBatch = null;
    }

    public bool GetDependencies(string sceneName, out string[] dependencies)
    {
        if (mMainfest == null)
        {
            dependencies = null;
            return false;
        }
        CommonConst.StringBuffer.Length = 0;
        // Manifest entries are keyed as "scene/<name>". GetAllDependencies returns direct and
        // indirect dependencies.
        CommonConst.StringBuffer.AppendFormat("scene/{0}", sceneName);
        dependencies = mMainfest.GetAllDependencies(CommonConst.StringBuffer.ToString());
        return true;
    }

    public void CombineMesh()
    {
        // The scene's root object is expected to carry the scene name.
        GameObject rootObj = GameObject.Find(loadingSceneName);
        if (rootObj == null)
        {
            QLog.LogError("root {0} not exist ", loadingSceneName);
            return;
        }
        List<GameObject> combineGroupList = new List<GameObject>();
        int count = rootObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tranSform = rootObj.transform.GetChild(i);
            // A child is skipped only when instancing is supported and the child is tagged
            // NoStaticBatch. Without instancing support, every child is combined.
            if (!SystemInfo.supportsInstancing || !tranSform.CompareTag("NoStaticBatch"))
            {
                combineGroupList.Add(tranSform.gameObject);
            }
        }

        Util.StartCoroutineFunc(CombineMeshCoroutine(combineGroupList));
    }

    IEnumerator CombineMeshCoroutine(List<GameObject> combineGroupList)
    {
        for (int i = 0; i < combineGroupList.Count; i++)
        {
            // Combines one group per frame to spread the cost over several frames.
            StaticBatchingUtility.Combine(combineGroupList[i]);
            yield return null;
        }
        // Runs only after every group has been combined.
        Resources.UnloadUnusedAssets();
    }
}
