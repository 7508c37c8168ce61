/*
 * Loads one shader bundle through a WWW loader batch and hands every object in it to a listener.
 * LoadIndependentShader creates the batch with LoadAllShaderComplete as its completion callback.
 * It then asks createShaderAsset to queue a high-priority dependent loader for "shader/<name>",
 * tagging that loader with the asset name. When the batch finishes, each tagged dependent's main
 * loader has LoadAll called on it. The result is kept in AllShader and passed to
 * OnIndependentShaderLoad. That delegate is invoked without a null check, so it must be assigned
 * before the batch completes.
 */
using UnityEngine;

public class AllShaderLoadManagerEx : Singleton<AllShaderLoadManagerEx>
{
    public delegate void AllShaderDownloadComplete();
    public delegate void IndependentShaderLoad(Object[] AllShader);

    public Object[] AllShader = null;

    public IndependentShaderLoad OnIndependentShaderLoad;
    public AllShaderDownloadComplete OnAllShaderDownloadComplete;

    public void LoadIndependentShader(string shaderAssetName)
    {
        WWWLoaderBatch.BatchComplete batchLoadComplete = null;
        batchLoadComplete += LoadAllShaderComplete;
        WWWLoaderBatch batch = BatchManager.instance.CreateBatchLoader(batchLoadComplete);
        batch.SetBatchName("LoadIndependentShader");
        if(createShaderAsset(ref shaderAssetName, ref batch))
        {
            // If nothing was queued, the batch is released instead of started, and no completion
            // callback runs.
            if (batch.totalDependentAssetNumInQueue < 1)
            {
                WWWLoaderBatch.ClearBatch(batch);
            }
            else
            {
                batch.CmpInsertElementToBatch();
            }
        }
    }

    bool createShaderAsset(ref string shaderAssetName, ref WWWLoaderBatch batch)
    {
        AssetPRI priAsset = AssetPRI.DownloadPRI_High;

        string shaderFile = shaderAssetName;
        // CommonConst.StringBuffer is a shared builder, so it is emptied before each use. For the
        // name "all", the result is "shader/all".
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("shader/{0}", shaderFile);
        shaderFile = CommonConst.StringBuffer.ToString();

        if (shaderFile != null)
        {
            string localfile = Util.GetAssetPath(shaderFile);
            var dependent = BatchManager.instance.AddDependentLoaderToBatch(batch, localfile, priority: priAsset);
            // The asset name is the only parameter on the main loader. LoadAllShaderComplete
            // treats an empty parameter list as a failed entry.
            dependent.MainLoader.assetParams.Clear();
            dependent.MainLoader.assetParams.Add(shaderAssetName);
            return true;
        }
        return false;
    }

    public void LoadAllShaderComplete(WWWLoaderBatch LoaderBatch)
    {
        if (!WWWLoaderBatch.CheckBatchValid(LoaderBatch))
            return;
        int dependNum = LoaderBatch.dependentLoaderQueue.Count;

        for (int i = 0; i < dependNum; ++i)
        {
            DependentWWWAssetLoader dependent = LoaderBatch.dependentLoaderQueue[i];
            // One invalid entry ends the whole pass, but the batch's reference count is still
            // released before returning.
            if (dependent == null || dependent.MainLoader.assetParams == null || dependent.MainLoader.assetParams.Count < 1)
            {
                --LoaderBatch.BatchRefCount;
                return;
            }
            WWWLoader mainAssetLoader = dependent.GetMainAssetLoader();
            if (mainAssetLoader != null)
            {
                LoadShaderAsset(ref mainAssetLoader);
            }
        }
        // Releases this callback's hold on the batch once every dependent has been processed.
        --LoaderBatch.BatchRefCount;
    }

    public void LoadShaderAsset(ref WWWLoader mainAssetLoader)
    {
        QLog.Log("[keypath] AllShaderLoadManagerEx mainAssetLoader.LoadAll Begin: {0}", Time.realtimeSinceStartup);
        // AllShader is overwritten on each load, so it holds only the most recently loaded
        // bundle's objects.
        AllShader = mainAssetLoader.LoadAll();
        QLog.Log("[keypath] AllShaderLoadManagerEx mainAssetLoader.LoadAll End: {0}", Time.realtimeSinceStartup);
        OnIndependentShaderLoad(AllShader);
    }
}
