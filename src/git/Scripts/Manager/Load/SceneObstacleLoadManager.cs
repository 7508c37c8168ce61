/*
 * Loads a scene's map data text asset and caches it in TerrainHelper.SceneConfigFile under
 * mapDataName. A cached entry makes LoadSceneObstacle call OnSceneObstacleLoad at once. Otherwise
 * a batch is created that queues the scene's data bundle at sync superlative priority and tags the
 * loader with mapDataName. On completion, LoadSceneObstacleComplete reads the asset named by that
 * tag, wraps it in a ConfigData under "map_data", stores it and fires the callback.
 */
using UnityEngine;

public class SceneObstacleLoadManager : Singleton<SceneObstacleLoadManager>
{
    public delegate void SceneObstacleLoadComplete();
    public SceneObstacleLoadComplete OnSceneObstacleLoad;

    public void LoadSceneObstacle(string sceneName, string mapDataName)
    {
        if (TerrainHelper.GetInstance().SceneConfigFile.ContainsKey(mapDataName))
        {
            OnSceneObstacleLoad();
            return;
        }

        WWWLoaderBatch batch = BatchManager.instance.CreateBatchLoader(LoadSceneObstacleComplete, null, true);
        batch.SetBatchName("SceneObstacleLoad");
        if(sceneName != null)
        {
            string localfile = Util.GetAssetPath(TerrainHelper.GetInstance().GetSceneDataFileBundle(sceneName));
            var dependent = BatchManager.instance.AddDependentLoaderToBatch(batch, localfile, priority: AssetPRI.DownloadPRI_Superlative_Sync);
            dependent.MainLoader.assetParams.Add(mapDataName);
        }

        // A null sceneName queues nothing, so the batch is cleared and the callback fires
        // immediately without caching anything.
        if (batch.totalDependentAssetNumInQueue < 1)
        {
            WWWLoaderBatch.ClearBatch(batch);
            OnSceneObstacleLoad();
        }
        else
        {
            batch.CmpInsertElementToBatch();
        }
    }

    void LoadSceneObstacleComplete(WWWLoaderBatch LoaderBatch)
    {
        if (!WWWLoaderBatch.CheckBatchValid(LoaderBatch))
            return;
        if (LoaderBatch.dependentLoaderQueue.Count > 0)
        {
            DependentWWWAssetLoader dependent = LoaderBatch.dependentLoaderQueue[0];
            if (dependent == null || dependent.MainLoader.assetParams == null || dependent.MainLoader.assetParams.Count < 1)
            {
                return;
            }
            WWWLoader mainAssetLoader = dependent.GetMainAssetLoader();
            if (mainAssetLoader != null)
            {
                ConfigData cfgData = new ConfigData();

                string key = (string)mainAssetLoader.assetParams[0];
                // The asset name stored as the loader parameter is also the cache key.
                TextAsset configfile = mainAssetLoader.assetBundle.LoadAsset(key) as TextAsset;
                if (configfile != null)
                {
                    cfgData.map_config_dic.Add("map_data", configfile);
                }

                // The entry is cached even when the text asset is missing. Later calls then hit
                // the cache and get a ConfigData with no "map_data".
                TerrainHelper.GetInstance().SceneConfigFile[key] = cfgData;
                OnSceneObstacleLoad();
            }
        }
        --LoaderBatch.BatchRefCount;
    }
}
