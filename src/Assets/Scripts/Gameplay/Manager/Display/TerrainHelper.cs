/*
 * Drives a scene change as a chain of flags that the per-frame OnUpdate advances. ChangeScene
 * resets every stage flag, stores the Lua callbacks and starts the Unity scene and config loads.
 * The loaders' completion callbacks, plus public flags set from outside, move OnUpdate through
 * these steps in turn: config handling, resource download, component loading, obstacle parsing and
 * the final success step. Separate entry points collect and download missing scene resources,
 * raise the resource level with queued Lua callbacks, build bundle paths, and read terrain height
 * or normal by raycast. The singleton is created lazily on a GameObject that survives scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using LuaInterface;

public class TerrainHelper : MonoBehaviour{
	protected static TerrainHelper mInstance;
	public static TerrainHelper Instance
	{
		get
		{
			// The first access creates the host GameObject, marks it DontDestroyOnLoad and
			// attaches the component. Later calls return that same component.
			if (mInstance == null)
			{
				GameObject go = new GameObject();
				GameObject.DontDestroyOnLoad(go);
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
				mInstance = go.AddComponent<TerrainHelper>();
				go.name = "TerrainHelper";

				return mInstance;
			}

			return mInstance;
		}
	}

		
	[DoNotToLua]
	public Dictionary<string, ConfigData> SceneConfigFile = new Dictionary<string, ConfigData>();

	[DoNotToLua]
	public Dictionary<string, ConfigData> UISceneConfigFile = new Dictionary<string, ConfigData>();
	
	/// <summary>
	/// Scene ids whose config stays in SceneConfigFile after a scene change.
	/// SetNeedCacheConfigFileSceneList replaces the whole list.
	/// </summary>
	private List<string> mNeedCacheConfigFileSceneList = new List<string>();

	void Awake()
	{
	}

	public static TerrainHelper GetInstance(){
		return Instance;
	}


	public string current_load_tips { get; set; }


	public float GetLoadSceneBeginTime()
	{
		return mLoadSceneBeginTime;
	}

    public bool IsLoadingScene()
    {
        return mIsLoadingScene;
    }

    public void OnUpdate()
    {
		// Both the config load and the Unity scene load must be done. Only the config flag is
		// reset here, because the final step below still needs the Unity flag.
		if (mLoadSceneConfigComplete && mLoadUnitySceneComplete)
		{
            mLoadSceneConfigComplete = false;
            // This call sets mDeserializeSceneConfigComplete synchronously when the config is
            // present, so the Lua config callback in the next block runs in the same frame.
            DeserializeSceneAllConfig(mNowSceneID, mMapDataSceneID);
        }
		if (mDeserializeSceneConfigComplete)
		{
			mDeserializeSceneConfigComplete = false;

			HandleLoadConfigCallBack();
		}

		if (mDownloadingRes)
		{
			// The shift by 13 and the division by 128 together divide by 1048576 and truncate to
			// steps of 1/128. For example, 3145728 >> 13 = 384, and 384 / 128 = 3.0.
			float current_size = (mSceneResDownloadSize >> 13) / 128f;
			float all_size = (mSceneResSize >> 13) / 128f;
			if (NotifyProgressStage != null)
				NotifyProgressStage.Call<string, float>("isDownLoadingRes", current_size/all_size);
			
			if (NotifyTipsStage != null)
			{
				// The int overload of Random.Range excludes its upper bound, so the tip index
				// falls in 200..299.
				int tip = UnityEngine.Random.Range(200, 300);
				NotifyTipsStage.Call<string, float, float, int>("isDownLoadingRes", current_size, all_size, tip);
			}
		}

		if (mResDownloadFinish)
		{
			mResDownloadFinish = false;
			
			SceneLoadManager.GetInstance().LoadSceneComponentAsset();
		}

		// mLoadSceneFinish is a public field that nothing in this class sets to true. When it is
		// set, the effect root is created and the obstacle map is parsed from the already loaded
		// config.
		if (mLoadSceneFinish)
			{
				mLoadSceneFinish = false;
				CreateSceneRoot();				
				LoadSceneObstacleInfo();
			}
		

		// Obstacle parsing is the last loading stage. Marking the change complete lets the block
		// at the end of this method finish the scene change in the same frame, if the Unity scene
		// flag is still set.
		if(mLoadSceneObstacleComplete) {
            mLoadSceneBaseModelComplete = false;
            mLoadSceneObstacleComplete = false;
            mChangeSceneComplete = true;
        }

		if (mIsLoadingScene && UpdateProcess != null)
		{
			UpdateProcess.Call();
		}

		// The flag stays true while loading and for 10 seconds after loadingEnd. For example, if
		// loadingEnd ran at 123.7s, the tag is truncated to 123, and the flag clears once realtime
		// passes 133.
		if (mIsLoadingScene || (Time.realtimeSinceStartup - mSceneLoadCompleteTimeTag < 10.0f))
		{
			TerrainHelper.changingScenetimeDelayFlag = true;		
		}else{
			if (TerrainHelper.changingScenetimeDelayFlag)
			{
                TerrainHelper.changingScenetimeDelayFlag = false;	
			}
		}

	    // Runs once per change because both flags are cleared before ChangeSceneSuccess runs.
	    if (mChangeSceneComplete && mLoadUnitySceneComplete) {
        
			if (StatHelper.Instance().getEnableFpsPanel())
			{
                StaticPanel.CreateInstance();
            }
			else
			{
                StaticPanel.Destroy();
            }

            mLoadUnitySceneComplete = false;
            mChangeSceneComplete = false;
            ChangeSceneSuccess();
            SceneLoadManager.GetInstance().CombineMesh();
        }
	}
		
    public void RegisterUnLoadResCompleteCallBack(LuaFunction luaCallBack)
    {
        mUnLoadResCompleteCallBack = luaCallBack;
    }

	/// <summary>
	/// Clears weather effects, then hands control to the Lua callback registered through
	/// RegisterUnLoadResCompleteCallBack, if there is one.
	/// </summary>
	public void UnLoadResourceInPool() {

        RainManager.GetInstance().ChangeSceneToClear();
	    SnowManager.ForceCloseSnow();
        
	    if (mUnLoadResCompleteCallBack != null)
	    {
		    mUnLoadResCompleteCallBack.Call();
	    }
    }

    /// <summary>
    /// Clears pooled objects and the cached models, templates, sounds and effect textures before
    /// the empty "Loading" scene is loaded.
    /// </summary>
    private void UnLoadResourceInPoolInternal()
    {
        PoolManager.instance.ClearAllCache(false);
        TemplateFactoryManager.GetInstance().SubCacheTimeAfterChangeScene();
        ModelResourceManager.GetInstance().SubCacheTimeAfterChangeScene();
        ModelResourceManager.GetInstance().ReleaseAllIdleMeshHolder();
        ModelResourceManager.GetInstance().UnloadAllCommonTexture2D();
        TemplateFactoryManager.GetInstance().PrintWarningInfo();
        soundManager.GetInstance().ClearSoundCache();
        FxManager.GetInstance().ReleaseAllCacheEffectTexture();
    }

    public void LoadLoadingScene() {

        UnLoadResourceInPoolInternal();

		QLog.Log("KeyPath: TerrainHelper load empty scene");
		StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  Load EmptyScene Begin: ");
	    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
		StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  Load EmptyScene End: ");
	}

	public void ChangeScene(string mapName, string dataName, Vector3 playerPosition, bool noNeedHeightInfo, LuaFunction TerrianLoadConfigCallBack) {
		// Forwards without progress, progress-stage or tips callbacks. noNeedHeightInfo is not
		// passed on.
		ChangeScene(mapName, dataName, playerPosition, null, TerrianLoadConfigCallBack, null, null);
	}

	public void ChangeScene(string sceneName, string dataName, Vector3 playerPosition, LuaFunction TerrianLoadProgressCallBack, LuaFunction TerrianLoadConfigCallBack, LuaFunction NotifyProgress, LuaFunction NotityTips)
	{
        // The background loading priority stays High until ChangeSceneSuccess sets it back to
        // Normal.
        SetApplicationBackgroundLoadingPriority(ThreadPriority.High);

        mLoadSceneBeginTime = Time.realtimeSinceStartup;
		QLog.Log("[key-path] [ChangeScene] 1 - Change Scene Begin {0}, Used Memory:{1}, Time:{2}", sceneName, XDevice.GetInstance().GetUsedMemory(), Time.realtimeSinceStartup);
		StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene] ChangeScene Begin:" + sceneName);
		
		xClientProxy.Reset();
		// Runs before the ids below are updated, so it drops the config of the scene being left,
		// unless that scene is in the cache list.
		ClearSceneAllConfig();
		
		// Resets every stage flag so that leftovers from an earlier change cannot trigger a step
		// in OnUpdate.
		mLoadUnitySceneComplete = false;
		mLoadSceneConfigComplete = false;
		mDeserializeSceneConfigComplete = false;
		mLoadSceneBaseModelComplete = false;
		mLoadSceneObstacleComplete = false;
		mChangeSceneComplete = false;
		mDownloadingRes = false;
		mResDownloadFinish = false;
		mIsLoadingScene = true;        

		// The callbacks are stored before the loads start, so a loader that completes immediately
		// still finds them.
		UpdateProcess = TerrianLoadProgressCallBack;
		this.TerrianLoadConfigCallBack = TerrianLoadConfigCallBack;
		NotifyProgressStage = NotifyProgress;
		NotifyTipsStage = NotityTips;
		
		mOldSceneID = mNowSceneID;
		mNowSceneID = sceneName;
		mMapDataSceneID = dataName;
		mPlayerPosition = new Vector3(playerPosition.x, playerPosition.y, playerPosition.z);
		
		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string>("ChangerScene");
		
		if (NotifyTipsStage != null)
			NotifyTipsStage.Call<string>("terrain_init_config");
		
        // Each completion handler is attached before its load is requested.
        SceneLoadManager.GetInstance().mOnSceneLoad = OnLoadSceneUnityComplete;
        SceneLoadManager.GetInstance().LoadSceneAsset(mNowSceneID);

		SceneConfigLoadManager.GetInstance().OnSceneConfigLoad = OnLoadSceneConfigComplete;
        SceneConfigLoadManager.GetInstance().LoadSceneConfig(mNowSceneID, mMapDataSceneID, false);
	}

	public void ChangeSceneObstacle(string dataName)
	{
		QLog.Log("[key-path] [ChangeScene] Change Scene Obstacle From {0} To {1}, Time:{2}", mMapDataSceneID, dataName,Time.realtimeSinceStartup);
        // An ordinal, case-sensitive comparison. The same data name does nothing. A new name
        // reloads only the obstacle data, and its completion re-enters LoadSceneObstacleInfo.
        if (mMapDataSceneID.Equals(dataName, StringComparison.Ordinal) == false)
        {
            mMapDataSceneID = dataName;
            SceneObstacleLoadManager.GetInstance().OnSceneObstacleLoad = OnLoadSceneObstacleComplete;
            SceneObstacleLoadManager.GetInstance().LoadSceneObstacle(mNowSceneID, mMapDataSceneID);
        }
	}

	private void ChangeSceneSuccess()
	{
		// By this point the obstacle map has been parsed. With the new ids, this removes the new
		// scene's config unless the scene is listed for caching.
		ClearSceneAllConfig();
				
		QLog.Log("KeyPath: TerrainHelper do UnloadUnusedAssets and GC");

		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string>("TerrainLoadSuccess");
		
		float loadSceneEndTime = Time.realtimeSinceStartup;
        SetApplicationBackgroundLoadingPriority(ThreadPriority.Normal);

		StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  ChangeScene End:" + mNowSceneID);
		QLog.Log("[key-path] Change Scene End. Change Scene {0},  Used Time:{1}, Used Memory:{2}, Time:{3}", mNowSceneID, loadSceneEndTime-mLoadSceneBeginTime, XDevice.GetInstance().GetUsedMemory(), loadSceneEndTime);
	}

	private void ClearSceneAllConfig()
	{	
		// On devices where IsIos512M is true, both config dictionaries are emptied whatever the
		// cache list says.
		if(XDevice.GetInstance().IsIos512M()){
			GetInstance().UISceneConfigFile.Clear();
			GetInstance().SceneConfigFile.Clear();
			return;
		}

		// Only the entry for the current map data id is removed, and only when the current scene
		// id is not in the cache list.
		if (mNeedCacheConfigFileSceneList.Contains(mNowSceneID) == false && GetInstance().SceneConfigFile.ContainsKey(mMapDataSceneID))
        {
			GetInstance().SceneConfigFile.Remove(mMapDataSceneID);
		}
	}

	private void ClearSceneObstacleConfig()
	{	
		if(XDevice.GetInstance().IsIos512M()){
			GetInstance().SceneConfigFile.Clear();
			return;
		}

		if (mNeedCacheConfigFileSceneList.Contains(mNowSceneID) == false && GetInstance().SceneConfigFile.ContainsKey(mMapDataSceneID))
        {
			GetInstance().SceneConfigFile.Remove(mMapDataSceneID);
		}
	}

	private void CleanSceneRoot()
	{
        DestroyImmediate(SceneRoot);
		DestroyImmediate(SceneEffectRoot);
	}

	private void CreateSceneRoot()
	{		
		// The name is the scene id plus "_effect", for example "701_effect".
		SceneEffectRoot = new GameObject(mNowSceneID+"_effect");
	    SceneEffectRootTransform = SceneEffectRoot.transform;
	}

    [DoNotToLua]
    public void Load2DComponentConfigComplete()
    {
   }

	void DeserializeSceneAllConfig(string sceneID, string mapSceneID)
	{
        QLog.Log(String.Format("[key-path] [ChangeScene] 3 - Deserialize Scene All Config {0} {1} Begin, Time:{2}", sceneID, mapSceneID, Time.realtimeSinceStartup));
		DeserializeSceneAllInfoCoroutine(sceneID, mapSceneID);
	}

	void DeserializeSceneAllInfoCoroutine(string sceneID, string mapSceneID) {
	
		if (NotifyTipsStage != null)
			NotifyTipsStage.Call<string>("terrain_load_model");
		
	    // A missing config only logs and returns. mDeserializeSceneConfigComplete stays false, so
	    // HandleLoadConfigCallBack never runs for this change.
	    if(!SceneConfigFile.ContainsKey(mapSceneID)) {
			QLog.LogWarning("Error: [ChangeScene] 3.1.1 - Load scene config error!");
	        return;
	    }

	    if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string, int>("OnLoadSceneAllConfigComplete", 0);

	    QLog.Log(string.Format("[key-path] [ChangeScene] 3 - Deserialize Scene All Config End, Time:{0}", Time.realtimeSinceStartup));

	    mDeserializeSceneConfigComplete = true;
	}

	void LoadSceneObstacleInfo() {
	    if(!SceneConfigFile.ContainsKey(mMapDataSceneID)) {
	        QLog.Log("Error: [ChangeScene] 6 - Load Scene Obstacle Info Error, Time:{0}", Time.realtimeSinceStartup);
	        return;
	    }

	    TextAsset btxt;
	    // If "map_data" is missing and the data id does not contain "chuangjue", the method
	    // returns without setting the completion flag, so OnUpdate never reaches
	    // ChangeSceneSuccess. If the id contains "chuangjue", btxt is null, parsing is skipped and
	    // the stage still completes.
	    if (SceneConfigFile[mMapDataSceneID].map_config_dic.TryGetValue("map_data", out btxt) == false && mMapDataSceneID.Contains("chuangjue") == false)
	    {
	        QLog.LogWarning("Error : no scene map_data data!!");
	        return ;
	    }
	    if (btxt != null && btxt.bytes != null)
	    {
	        ParseObstacleInfo(btxt.bytes);
	    }

		mLoadSceneObstacleComplete = true;

		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string>("LoadMapComplete");

		QLog.Log("[key-path] [ChangeScene] 6 - Load Scene Obstacle Info End, Time:{0}", Time.realtimeSinceStartup);

		StatManager.PerformanceModule.Instance.ProccessMemMark("[ChangeScene]  Parse Scene ObstacleInfo end: ");
	}

	private void ParseObstacleInfo(byte [] obstacleInfo)
	{
		// A new TerrainLoader is built on each parse. GetTerrainLoader returns the latest one.
		mTerrainLoader = new TerrainLoader();
		mTerrainLoader.loadMapFile(obstacleInfo);

		// The zone grid and the area-number grid both use the loader's mask width and height.
		Singleton<MapInstance>.GetInstance().CreateZoneInfo(mTerrainLoader.m_v, mTerrainLoader.mask_width, mTerrainLoader.mask_height);
		Singleton<MapInstance>.GetInstance().CreateAreaNoInfo(mTerrainLoader.m_area_no, mTerrainLoader.mask_width, mTerrainLoader.mask_height);
    }

    public void OnLoadSceneUnityComplete()
	{
		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string, int>("OnLoadSceneUnityComplete", 0);
    }

    [DoNotToLua]
	public void OnLoadSceneConfigComplete()
	{
		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string, int>("OnLoadSceneConfigComplete", 0);

		// Only records completion. OnUpdate waits for the Unity scene flag as well before
		// deserializing.
		mLoadSceneConfigComplete = true;
    }

    [DoNotToLua]
    public void OnLoadSceneObstacleComplete()
    {
	    LoadSceneObstacleInfo();
    }

	void LoadSceneBaseModelComplete()
	{
		if (NotifyTipsStage != null)
			NotifyTipsStage.Call<string>("terrain_init_map");
		
		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string>("LoadSceneModelComplete");

		mLoadSceneBaseModelComplete = true;
	}
	
	void LoadSceneAuxModelComplete()
	{
		xClientProxy.DoUnloadUnusedAssets(false);
	}
    
	void HandleLoadConfigCallBack()
	{
		// The callback is called once, then disposed and cleared, so it cannot fire twice for one
		// change.
		if (TerrianLoadConfigCallBack != null)
		{
			TerrianLoadConfigCallBack.Call();
			TerrianLoadConfigCallBack.Dispose();
			TerrianLoadConfigCallBack = null;
		}
	}
	
	void OnLoadUISceneComplete()
	{
		if (UISceneLoadCallBack != null)
		{
			UISceneLoadCallBack.Call();
			UISceneLoadCallBack.Dispose();
			UISceneLoadCallBack = null;
		}
	}

	public void AddSceneResInfo(string res_name) {
		// Paths are normalized before the duplicate check, so two names that resolve to the same
		// asset path are queued once.
		string path = Util.NormalizePath(Util.GetAssetPath(res_name));
		if (mTmpResEnsureList.Contains(path) == false)
			mTmpResEnsureList.Add(path);
	}

	public void SetSceneResPriority(string res_name, int priority)
	{
		string path = Util.NormalizePath(Util.GetAssetPath(res_name));
		// The first priority set for a path is kept, and later calls for that path are ignored.
		if (!mSceneResPriorityDict.ContainsKey(path))
			mSceneResPriorityDict.Add(path, priority);
	}

	public void DownloadSceneResEx(LuaFunction callback, bool isDownloadRes) {
		DownloadSceneRes(callback);
	}

	public int GetResLocalLevel()
	{
	    return ClientInfo.ResLocalLevel;
	}

	public void StartDownLoadResBack(int level)
	{
        QLog.Log("[KeyPath] TerrainHelper StartDownLoadResBack");
        ResService.Instance.StartDownLoadResBack(0, level, mSceneResPriorityDict, null);
    }

    private List<LuaFunction> ResLevelCallBacks = new List<LuaFunction>();
    public void SetResLevel(int level, LuaFunction luacallback)
	{
	    // A DownloadingLevel of 0 means no level request has been made yet, so it starts from the
	    // remote level.
	    if (DownloadingLevel == 0)
	    {
	        DownloadingLevel = ClientInfo.ResRemoteLevel;
        }

        // Already requested or reached: the callback gets (ResRemoteLevel, 1) at once and is
        // disposed. For example, with DownloadingLevel 4, a request for 3 returns here.
        if (level <= DownloadingLevel)
        {
            if (luacallback != null)
            {
                luacallback.Call(ClientInfo.ResRemoteLevel, 1);
                luacallback.Dispose();
                luacallback = null;
            }
            QLog.Log("[KeyPath] TerrainHelper SetResLevel DownloadingLevel:{0}, ResRemoteLevel:{1}, level:{2}, return", DownloadingLevel, ClientInfo.ResRemoteLevel, level);
            return;
        }

        if (luacallback != null)
        {
            ResLevelCallBacks.Add(luacallback);
        }

        QLog.Log("[KeyPath] TerrainHelper SetResLevel DownloadingLevel:{0}, ResRemoteLevel:{1} level:{2} luacallback:{3} time:{4}", DownloadingLevel, ClientInfo.ResRemoteLevel, level, luacallback != null, Time.realtimeSinceStartup);
        // The download runs from the current DownloadingLevel to the requested level.
        // DownloadingLevel is raised right away, before it completes. For example, remote level 2
        // and a request for 4 download 2 to 4, and DownloadingLevel becomes 4.
        ResService.Instance.StartDownLoadResBack(DownloadingLevel, level, mSceneResPriorityDict, DownloadLevelCompleted);
        DownloadingLevel = level;
        QLog.Log("[keypath] TerrainHelper LevelDownloadCheck done, time:{0}", Time.realtimeSinceStartup);
    }

    void DownloadLevelCompleted(DownloadResult result, string[] file_list = null)
    {
        // On success, both the local and the remote level become the downloaded level. On failure,
        // DownloadingLevel goes back to the remote level, so the same request can be made again.
        if (result == DownloadResult.SUCCESS)
        {
		    ClientInfo.ResLocalLevel = DownloadingLevel;
		    ClientInfo.ResRemoteLevel = DownloadingLevel;
            QLog.Log("KeyPath: Download Level Resource Completed complete !!! luacallback:{0}", ResLevelCallBacks.Count > 0);
        } else {
            QLog.Log("KeyPath: Download Level Resource failed !!!");
            DownloadingLevel = ClientInfo.ResRemoteLevel;
        }

        // The callbacks are copied and the list is cleared before they are called. A callback that
        // calls SetResLevel again therefore queues into a fresh list, not the one being walked.
        LuaFunction[] callbacks = ResLevelCallBacks.ToArray();
        ResLevelCallBacks.Clear();
        foreach (LuaFunction callback in callbacks)
	    {
	        callback.Call(ClientInfo.ResRemoteLevel, (result == DownloadResult.SUCCESS) ? 1 : 0);
	        callback.Dispose();
	    }
	}
	
	public void AddPriorResInfo(string res_name) {
        string path = Util.NormalizePath(CommonProxy.GetAssetPath(res_name));
		if(mSilenceDownloadList!=null && !mSilenceDownloadList.Contains(path))
			mSilenceDownloadList.Add(path);
	}

    	
	void SceneResDownloadDelegate(DownResInfo info)
	{
		if (info.Result == DownloadResult.SUCCESS)
		{
			mSceneResSuccNum++;
			mSceneResDownloadSize += info.Size;
			QLog.LogDebug("PriorResDownloadDelegate success:{0} {1}", info.Path, mSceneResSuccNum);
		}else{
			mSceneResFailNum++;
			QLog.LogDebug("PriorResDownloadDelegate Failed:{0} {1}", info.Path, mSceneResFailNum);
		}

		// Completes once every queued file has reported, and passes true only when none failed.
		// For example, 5 files with 4 successes and 1 failure give
		// DownloadSceneResComplete(false).
		if (mSceneResSuccNum+mSceneResFailNum >= mSceneResNum)
		{
			bool result = mSceneResFailNum<=0 ? true : false;			
			DownloadSceneResComplete(result);
		}
	}

	//根据添加记录的YPK，计算是否已经下载，计算没有下载的资源列表，去远程ensure一遍文不文件。
	public void DownloadSceneRes(LuaFunction callback) {

		// Works out which files from the queued scene resource list are missing locally, then
		// downloads them at necessary priority. Control returns through DownloadSceneResComplete,
		// and success lets OnUpdate start the component asset load.
		if (NotifyTipsStage != null)
			NotifyTipsStage.Call<string>("terrain_check_res");
		
		if (NotifyProgressStage != null)
			NotifyProgressStage.Call<string>("DownloadSceneRes");
		
		TerrianDownLoadCallback = callback;
		if(ClientInfo.bSceneResDownload) {
			// The download is skipped when scene resource download is off or when ResLocalLevel
			// equals 9999.
			if(ClientInfo.ResLocalLevel != 9999) {
				mLocalResEnsureList.Clear();
				// Fills mLocalResEnsureList with the files still needed and returns their total
				// size. The pending list is then cleared, so each AddSceneResInfo batch is checked
				// once.
				int total_size = ResService.Instance.BatchEnsureFileList(mTmpResEnsureList.ToArray(),ref mLocalResEnsureList);
				mTmpResEnsureList.Clear();
                QLog.Log("DownloadSceneRes size:{0} num:{1}", total_size, mLocalResEnsureList.Count);
                if (total_size == 0)
				{
					DownloadSceneResComplete(true);
					return;
				}
				
				if (NotifyTipsStage != null)
					NotifyTipsStage.Call<string>("terrain_download_res");
				
				// The general download queue is paused while scene files download.
				// DownloadSceneResComplete resumes it on every outcome.
				DownloadManager.GetInstance ().Pause ();
				mDownloadingRes = true;
				// Counters and sizes are reset before any quest is queued, because
				// SceneResDownloadDelegate compares against them.
				mSceneResNum = mLocalResEnsureList.Count;
				mSceneResSuccNum = 0;
				mSceneResFailNum = 0;
				mSceneResSize = total_size;
				mSceneResDownloadSize = 0;
				
				for (int i=0; i<mLocalResEnsureList.Count; ++i) {
				    string res = mLocalResEnsureList[i];
                    ResService.Instance.CreateNewLoadQuest(res, AssetPRI.DownloadPRI_Necessary, SceneResDownloadDelegate);
				}
			} else {
				DownloadSceneResComplete(true);
				return;
			}			
		} else{
			DownloadSceneResComplete(true);
			return;
		}
	}

  
   public enum ResCheckType
    {
        /// <summary>
        /// CheckAll is 3, the bitwise OR of None (1) and CheckUI (2).
        /// </summary>
        None = 1,
        CheckUI = 1 << 1,
        CheckAll = 3
    }

	public ResCheckType checkType = ResCheckType.None;
	
    private IEnumerator ResourceCheck(string []table)
	{
        DiffFileList outResList = new DiffFileList();

        // The frame budget falls back to 30 fps when no target frame rate is set. For example,
        // targetFrameRate -1 gives a stepTime of about 0.033s.
        int fps = Application.targetFrameRate;
        if (fps <= 0)
            fps = 30;
        float stepTime = 1.0f / fps;
        foreach (string path in table)
		{
            string msg = "正在检查资源";
            ClientInfo.ReadLoadingModuleString("resource_check", ref msg);

            // Only paths that need an update are added, each with its remote md5, version and
            // size. The sizes add up to the batch total.
            if (ResService.Instance.CheckIsNeedUpdate(path))
            {
                DataInfo info = new DataInfo();
                string pathTemp = path;
                info.md5 = ResService.Instance.GetRemoteResMd5(pathTemp);
                info.priority = 0;
                info.version = ResService.Instance.GetRemoteResVersion(pathTemp);
                outResList.list.Add(path, info);
                outResList.size += ResService.Instance.GetRemoteResSize(path);
            }
            // The coroutine yields a frame only when the last frame went over budget, so short
            // checks finish in one frame.
            if (Time.deltaTime > stepTime)
                yield return null;
        }
            
		// Files that need updating are batch-downloaded, and DownloadCompleted reports the result.
		// With nothing to update, the check state is cleared and completion is reported at once.
		if (outResList.list.Count > 0) {
            DownloadManager.GetInstance().AddBatchDownload(outResList, DownloadCompleted, FileType.NormalFile);

			if (NotifyTipsStage != null)
				NotifyTipsStage.Call<string>("terrain_download_res");

        }
        else {
            ResService.Instance.remainFileList = null;
            checkType = ResCheckType.None;
            DownloadSceneResComplete(true);
		}
		QLog.Log("[keypath] ResourceCheck end");
	}

    void DownloadCompleted (DownloadResult result )
	{
		if (result == DownloadResult.SUCCESS)
		{
			QLog.Log("DownloadCompleted succ !!!");
			DownloadSceneResComplete(true);
		}else
		{
			QLog.Log("DownloadCompleted fail !!!");

			if (NotifyTipsStage != null)
			NotifyTipsStage.Call<string>("DownLoadError");

			DownloadSceneResComplete(false);
		}

		// The check type is reset to None after either outcome.
		checkType = ResCheckType.None;
    }

    void DownloadSceneResComplete(bool result)
	{
		QLog.Log("DownloadSceneResComplete {0}", result);
        // Called on every path, including those that never paused the queue. Resume is called here
        // with no check.
        DownloadManager.GetInstance().Resume();
        if (result)
		{
			if (NotifyTipsStage != null)
				NotifyTipsStage.Call<string>("scene_loading_finish");
			
			if (NotifyProgressStage != null)
				NotifyProgressStage.Call<string>("DownloadSceneResComplete");

			// Setting mResDownloadFinish hands control to OnUpdate, which starts the scene
			// component asset load. On failure only progress reporting stops, and the loading
			// state is left for the Lua side.
			mResDownloadFinish = true;
			mDownloadingRes = false;
			
		} else {
            
   			mDownloadingRes = false;
			if (NotifyTipsStage != null)
				NotifyTipsStage.Call<string>("terrain_download_failed");
        }
    }

    public void loadingEnd()
	{
		// Ends loading. The download callback gets true and is released, and the progress and tips
		// callbacks are disposed. The completion time is stamped for the 10-second window in
		// OnUpdate.
		mIsLoadingScene = false;
		
		if (TerrianDownLoadCallback != null) {
			mDownloadingRes = false;
			TerrianDownLoadCallback.Call<bool>(true);
			TerrianDownLoadCallback.Dispose();
			TerrianDownLoadCallback = null;
		}
		
		if (UpdateProcess != null){         
			UpdateProcess.Dispose();
			UpdateProcess = null;
		}

		if (NotifyProgressStage != null){
			NotifyProgressStage.Dispose();
			NotifyProgressStage = null;
		}

		if (NotifyTipsStage != null){
			NotifyTipsStage.Dispose();
			NotifyTipsStage = null;
		}
		mSceneLoadCompleteTimeTag = (ulong)Time.realtimeSinceStartup;
    }

	public bool GetChangingScenetimeDelayFlag(){
		return TerrainHelper.changingScenetimeDelayFlag;
	}

	public string GetSceneFileBundle(string scene_id)
	{
        // All the bundle-path builders share CommonConst.StringBuffer. Setting Length to 0 clears
        // it before each format. For example, scene id "701" gives "map/scene/701".
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("map/scene/{0}", scene_id);
        return CommonConst.StringBuffer.ToString();
	}

	public string GetSceneFilePrefabBundle(string scene_id)
	{
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("map/scene/{0}_prefab", scene_id);
        return CommonConst.StringBuffer.ToString();
    }

	public string GetSceneDataFileBundle(string scene_id)
	{
        CommonConst.StringBuffer.Length = 0;
        // The scene id is followed directly by "data", for example "map/data/701data".
        CommonConst.StringBuffer.AppendFormat("map/data/{0}data", scene_id);
        return CommonConst.StringBuffer.ToString();
    }

	public string GetLightMapFileBundle(string scene_id)
	{
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("map/scene/{0}lightmap", scene_id);
        return CommonConst.StringBuffer.ToString();
	}

	public string GetSceneModelAssetFileBundle(string asset, string type)
	{
        CommonConst.StringBuffer.Length = 0;
        // The asset and type are joined by an underscore under map/components, for example
        // "map/components/tree_prefab".
        CommonConst.StringBuffer.AppendFormat("map/components/{0}_{1}", asset, type);
        return CommonConst.StringBuffer.ToString();
	}

	public string[] GetSceneModelAssetList(string scene_id)
	{
		string[] dependencies;
		if (SceneLoadManager.GetInstance().GetDependencies(scene_id, out dependencies))
		{
			return dependencies;
		}
		// Returns an empty array, never null, when the scene has no known dependencies.
		return new string[0];
	}

	public string[] GetSceneEffectAssetList(string effect_name)
	{
		List<string> effects = new List<string>();
		List<string> shaders = null;

		// Only the effect dependency list is returned. Shaders are passed in as null and not
		// returned.
		if (FxManager.GetInstance().GetAllDependencies(effect_name, ref effects, ref shaders))
		{
			return effects.ToArray();
		}
		return new string[0];
    }
    [DoNotToLua]
	public List<string> GetNeedCacheConfigFileSceneList()
	{
		return mNeedCacheConfigFileSceneList;
    }
    [DoNotToLua]
	public string GetCurrentSceneId()
	{
		return mNowSceneID;
    }
    [DoNotToLua]
	public TerrainLoader GetTerrainLoader()
	{
		return mTerrainLoader;
	}
	
    public void SetNeedCacheConfigFileSceneList(string[] sceneList)
	{
        // The list is copied from the array, so later changes to the array do not affect it.
        mNeedCacheConfigFileSceneList = new List<string>(sceneList);
	}
	
	public float GetNowPosHeight(float x,float z)
    {
		// Casts a vertical line from y=500 down to y=-500, on the terrain layer only. It returns
		// the hit height, or -1 when nothing on that layer lies in that span.
		mUpPoint.Set(x,500,z);
		mDownPoint.Set(x,-500,z);
				
		RaycastHit info;
		if ( Physics.Linecast( mUpPoint, mDownPoint, out info, 1 <<CommonConst.TerrainLayer))
		{
			return info.point.y;			
        }
		
        return -1;
    }

    [DoNotToLua]
    public Vector3 GetNowPosNormal(float x, float z)
    {
        // The same vertical line cast as GetNowPosHeight, but it returns the surface normal, or
        // Vector3.zero on a miss.
        mUpPoint.Set(x, 500, z);
        mDownPoint.Set(x, -500, z);

        RaycastHit info;
        if (Physics.Linecast(mUpPoint, mDownPoint, out info, 1 << CommonConst.TerrainLayer))
        {
            return info.normal;
        }

        return Vector3.zero;
    }

    [DoNotToLua]
    public static void SetApplicationBackgroundLoadingPriority(ThreadPriority value)
    {
        Application.backgroundLoadingPriority = value;
    }

    /// <summary>
    /// Current, previous and map data scene ids. ChangeScene sets all three, and
    /// ChangeSceneObstacle changes only the map data id.
    /// </summary>
    string mNowSceneID = "701";
    string mOldSceneID = "701";
    string mMapDataSceneID = "701";

    [DoNotToLua]
    public static LightmapData mainscene_lightmap_data;
    
    bool mLoadSceneBaseModelComplete = false;
    bool mDeserializeSceneConfigComplete = false;
    bool mChangeSceneComplete = false;
    bool mLoadSceneObstacleComplete = false;
    bool mDownloadingRes = false;
    bool mResDownloadFinish = false;

    LuaFunction TerrianLoadConfigCallBack;
	LuaFunction UISceneLoadCallBack;
    LuaFunction TerrianDownLoadCallback;
    LuaFunction UpdateProcess;
    LuaFunction mUnLoadResCompleteCallBack;
	
	public LuaFunction NotifyProgressStage;
	public LuaFunction NotifyTipsStage;

    public GameObject SceneRoot;
    public Transform SceneRootTransform;
    public GameObject SceneEffectRoot;
    public Transform SceneEffectRootTransform;

    private Vector3 mPlayerPosition;
    /// <summary>
    /// Shared scratch endpoints for the terrain line casts. They are static, so every caller reuses
    /// them.
    /// </summary>
    private static Vector3 mUpPoint;
    private static Vector3 mDownPoint;

    public delegate void VoidDelegate();
	
	[DoNotToLua]
	public static bool changingScenetimeDelayFlag = false;

    float mLoadSceneBeginTime;
    /// <summary>
    /// Whole seconds of realtimeSinceStartup, truncated by the ulong cast in loadingEnd.
    /// </summary>
    ulong mSceneLoadCompleteTimeTag;
    bool mIsLoadingScene = false;
    
    TerrainLoader mTerrainLoader;

    [DoNotToLua]
    public bool mLoadUnitySceneComplete;

    [DoNotToLua]
    public bool mLoadSceneConfigComplete;

    [DoNotToLua]
    public bool mLoadSceneFinish;
	[DoNotToLua]
	public bool checkUIResource = false;
		
    [DoNotToLua]
    public int DownloadingLevel = 0;
    List<string> mTmpResEnsureList = new List<string>();
    List<string> mLocalResEnsureList = new List<string>();
    Dictionary<string, int> mSceneResPriorityDict = new Dictionary<string, int>();
    List<string> mSilenceDownloadList = new List<string>();

	/// <summary>
	/// Progress counters for one scene resource download. DownloadSceneRes resets them and
	/// SceneResDownloadDelegate updates them. The sizes are those returned by BatchEnsureFileList
	/// and DownResInfo.Size, and OnUpdate divides them for display.
	/// </summary>
	int mSceneResNum;
	int mSceneResSuccNum;
	int mSceneResFailNum;
	int mSceneResSize;
	int mSceneResDownloadSize;
}
