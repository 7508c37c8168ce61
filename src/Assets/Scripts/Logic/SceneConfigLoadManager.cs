/*
 * Loads a scene's text configuration from its data bundle and stores it in TerrainHelper's
 * SceneConfigFile or UISceneConfigFile under the map data name. When the entry is already cached,
 * LoadSceneConfig raises OnSceneConfigLoad or OnUISceneConfigLoad at once. Otherwise it queues a
 * batch load, and its completion starts a coroutine that reads the assets, stores them and raises
 * the same callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using StatManager;
using LuaInterface;

public class SceneConfigLoadManager : Singleton<SceneConfigLoadManager>
{
    public delegate void SceneConfigLoadComplete();

    public SceneConfigLoadComplete OnSceneConfigLoad;

    public delegate void UISceneConfigLoadComplete();

    public UISceneConfigLoadComplete OnUISceneConfigLoad;

    /// <summary>
    /// Cached entries are looked up by mapDataName, not sceneName, so scenes sharing map data share
    /// one entry.
    /// </summary>
    public void LoadSceneConfig(string sceneName, string mapDataName, bool loadUIScene)
    {
        if (loadUIScene)
        {
            QLog.Log(String.Format("[key-path] [LoadUIScene] Load Scene Config {0}, Time:{1}", sceneName, Time.realtimeSinceStartup));
            if (TerrainHelper.GetInstance().UISceneConfigFile.ContainsKey(mapDataName))
            {
                OnUISceneConfigLoad();
                return;
            }
        }
        else
        {
            QLog.Log(String.Format("[key-path] [ChangeScene] 2.2.1 - Load Scene Config Begin {0} {1}, Time:{2}", sceneName, mapDataName, Time.realtimeSinceStartup));
            if (TerrainHelper.GetInstance().SceneConfigFile.ContainsKey(mapDataName))
            {
                OnSceneConfigLoad();
                return;
            }
        }

        PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  LoadSceneConfig Begin: ");
        WWWLoaderBatch LoaderBatch = BatchManager.instance.CreateBatchLoader(LoadSceneConfigComplete);
        LoaderBatch.SetBatchName("SceneConfigLoad");
        if (null != sceneName)
        {
            string AssetPath = Util.GetAssetPath(TerrainHelper.GetInstance().GetSceneDataFileBundle(sceneName));
            DependentWWWAssetLoader dependentLoader = BatchManager.instance.AddDependentLoaderToBatch(LoaderBatch, AssetPath, null, null, AssetPRI.DownloadPRI_Superlative_Sync);
            // CoroutineLoadSceneConfig reads these parameters by index in this order: sceneName,
            // mapDataName, loadUIScene.
            dependentLoader.MainLoader.assetParams.Add(sceneName);
            dependentLoader.MainLoader.assetParams.Add(mapDataName);
            dependentLoader.MainLoader.assetParams.Add(loadUIScene);
        }

        // With a null sceneName nothing is queued, so the empty batch is cleared and the callback
        // raised directly.
        if (LoaderBatch.totalDependentAssetNumInQueue < 1)
        {
            WWWLoaderBatch.ClearBatch(LoaderBatch);
            if (loadUIScene)
                OnUISceneConfigLoad();
            else
                OnSceneConfigLoad();
            return;
        }
        LoaderBatch.CmpInsertElementToBatch();
    }

    /// <summary>
    /// Yields one frame before and after each loader and reports progress on a 0 to 10 scale. With
    /// 3 loaders, i = 1 reports round(3.33) = 3. The loop stops at the first loader without
    /// parameters, and the batch ref count is lowered after the loop.
    /// </summary>
    IEnumerator CoroutineLoadSceneConfig(WWWLoaderBatch LoaderBatch)
    {
        QLog.Log(String.Format("[key-path] [ChangeScene] 2.2.2 - Load Scene Config End, Start Coroutine LoadAsset, Time:{0}", Time.realtimeSinceStartup));
        if (TerrainHelper.Instance.NotifyTipsStage != null)
            TerrainHelper.Instance.NotifyTipsStage.Call("terrain_init_config");

        if (WWWLoaderBatch.CheckBatchValid(LoaderBatch))
        {
            int total = LoaderBatch.dependentLoaderQueue.Count;
            for (int i = 0; i < total; i++)
            {
                if (TerrainHelper.Instance.NotifyProgressStage != null)
                    TerrainHelper.Instance.NotifyProgressStage.Call("CoroutineLoadSceneConfig", Mathf.RoundToInt((float)i / total * 10));
                yield return null;
                DependentWWWAssetLoader dependentLoader = LoaderBatch.dependentLoaderQueue[i];
                if (null == dependentLoader || null == (dependentLoader.MainLoader.assetParams) || dependentLoader.MainLoader.assetParams.Count < 1)
                {
                    break;
                }
                WWWLoader loader = dependentLoader.GetMainAssetLoader();
                if (loader != null)
                {
                    ConfigData tmp = new ConfigData();
                    // Index 0 is the prefix for the effect and prefab asset names. Index 1 is both
                    // the map data asset name and the storage key.
                    string p = (string)loader.assetParams[0];
                    string name = (string)loader.assetParams[1];
                    bool loadUIScene = (bool)loader.assetParams[2];
                    var asset = loader.assetBundle.LoadAsset(name) as TextAsset;
                    if (asset != null)
                        tmp.map_config_dic.Add("map_data", asset);

                    // Where IsIos512M is true, map_effect_info is left out of the config.
                    if (!XDevice.GetInstance().IsIos512M())
                    {
                        // The shared buffer is emptied before each use so the previous name is not
                        // left in front.
                        CommonConst.StringBuffer.Length = 0;
                        CommonConst.StringBuffer.AppendFormat("{0}{1}", p, "_effect_info");
                        var effect = loader.assetBundle.LoadAsset(CommonConst.StringBuffer.ToString()) as TextAsset;
                        if (effect != null)
                            tmp.map_config_dic.Add("map_effect_info", effect);

                    }
                    CommonConst.StringBuffer.Length = 0;
                    CommonConst.StringBuffer.AppendFormat("{0}{1}", p, "_prefab_info");
                    var prefab = loader.assetBundle.LoadAsset(CommonConst.StringBuffer.ToString()) as TextAsset;
                    if (prefab != null)
                        tmp.map_config_dic.Add("map_prefab_info", prefab);

                    // The callback is raised for each loader that loads, inside the loop.
                    if (loadUIScene)
                    {
                        // Once more than three UI configs are stored, the dictionary is emptied
                        // before the new one is added, so it holds at most four.
                        if (TerrainHelper.GetInstance().UISceneConfigFile.Count > 3)
                            TerrainHelper.GetInstance().UISceneConfigFile.Clear();
                        TerrainHelper.GetInstance().UISceneConfigFile[name] = tmp;
                        OnUISceneConfigLoad();
                    }
                    else
                    {
                        TerrainHelper.GetInstance().SceneConfigFile[name] = tmp;
                        OnSceneConfigLoad();
                    }
                }
                yield return null;
            }

            LoaderBatch.BatchRefCount--;
            PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  LoadSceneConfig End: ");
        }
    }

    void LoadSceneConfigComplete(WWWLoaderBatch LoaderBatch)
    {
        Util.StartCoroutineFunc(CoroutineLoadSceneConfig(LoaderBatch));
    }
}
