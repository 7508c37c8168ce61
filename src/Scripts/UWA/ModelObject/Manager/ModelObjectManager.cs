/*
 * Tracks every live ModelObject by an integer id, renting instances from a pool when they are
 * created and returning them when they are removed. ReadModelManifest loads the bundle manifest
 * and registers the shared shaders with ShaderManager, and it keeps the shader and auxiliary
 * texture bundles open; dependency lookups return false until it has succeeded. OnUpdate ticks
 * every tracked model each frame, and OnLateUpdate fires the success callbacks queued through
 * AddDelayCallBackModel. A second map links GameObject hash codes to model ids, so that raycast
 * hits and other GameObject lookups can be resolved to a model and its scene key.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class ModelObjectManager : Singleton<ModelObjectManager>
{
    /// <summary>
    /// Holds the last id handed out; 0 means none has been issued yet, so the first id is 1.
    /// </summary>
    private int mIdCount = 0;
    private Dictionary<int, ModelObject> mModelMap;
    private ObjectPool<ModelObject> mModelObjectPool;

    /// <summary>
    /// Filled only when CommonConst.CheckAvatarLeak is set, with the Lua traceback captured when
    /// each id was created; RemoveModelData deletes the entry, so any entry left behind belongs to
    /// a model that was never removed.
    /// </summary>
    private Dictionary<int, string> mCreateLuaTrace = null;

    /// <summary>
    /// Holds ids whose success callbacks are deferred to the next OnLateUpdate.
    /// </summary>
    private List<int> mDelayCallBackModel;

    /// <summary>
    /// Maps GameObject.GetHashCode() to a model id.
    /// </summary>
    private Dictionary<int, int> mObject2Model = null;
    /// <summary>
    /// This list and the next one are reused by every GetHitEntitysByScreenPos call instead of
    /// being allocated per call.
    /// </summary>
    private List<int> mHitResults = null;
    private List<int> mFilterLayers = null;

    private Dictionary<string, SkinQuality> mSkinQualityConfig = null;
    // model's manifest file
    private AssetBundleManifest mMainfest = null;
    // model share shader
    private AssetBundle mModelShaderAB = null;
    // model auxiliary textures
    private AssetBundle mModelAuxTexAB = null;

    int _GetNextId()
    {
        // Resets the counter before it can overflow, so ids stay in the range 1 to int.MaxValue
        // and then start again from 1.
        if (mIdCount >= int.MaxValue)
        {
            mIdCount = 0;
        }
        ++mIdCount;
        return mIdCount;
    }

    public ModelObjectManager()
    {
        Init();
    }

    ~ModelObjectManager()
    {

    }

    public static ModelObjectManager GetInstance()
    {
        return Singleton<ModelObjectManager>.GetInstance();
    }

    [DoNotToLua]
    public void Init()
    {
        mIdCount = 0;
        mModelMap = new Dictionary<int, ModelObject>();
        mModelObjectPool = new ObjectPool<ModelObject>();
        mModelObjectPool.Initialize(typeof(ModelObject), null, 5, 50);

        mCreateLuaTrace = new Dictionary<int, string>();

        mDelayCallBackModel = new List<int>();
        mObject2Model = new Dictionary<int, int>();
        mHitResults = new List<int>(3);
        mFilterLayers = new List<int>(3);
        mMainfest = null;
        mModelShaderAB = null;
        mModelAuxTexAB = null;
    }

    [DoNotToLua]
    public bool ReadModelManifest()
    {
        // 释放清单文件
        if (mMainfest != null)
        {
            // Releasing the previous manifest and bundles first lets this method be called again
            // to reload; Unload(true) also destroys any assets already loaded from those bundles.
            Resources.UnloadAsset(mMainfest);
        }

        if (mModelShaderAB != null)
        {
            mModelShaderAB.Unload(true);
        }

        if (mModelAuxTexAB != null)
        {
            mModelAuxTexAB.Unload(true);
        }

        string modelPath = "model/model";
        string shaderPath = "model/model_shader";
        string auxTexPath = "model/model_auxtex";

        AssetBundle loadedAssetBundle = SyncResLoader.LoadBundle(modelPath);
        if (null == loadedAssetBundle)
        {
            return false;
        }

        mMainfest = loadedAssetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        // The manifest object was loaded before this line, so it stays alive after the bundle is
        // unloaded with false.
        loadedAssetBundle.Unload(false);

        if (null == mMainfest)
        {
            return false;
        }

        // 加载model_shader.assetbundle
        mModelShaderAB = SyncResLoader.LoadBundle(shaderPath);
        if (null == mModelShaderAB)
        {
            return false;
        }

        // 获取资源
        var shaders = mModelShaderAB.LoadAllAssets();
        for (int i = 0; i < shaders.Length; ++i)
        {
            var obj = shaders[i] as Shader;
            ShaderManager.Instance.AddShader(obj);
        }

        // 加载model_auxtex.assetbundle
        mModelAuxTexAB = SyncResLoader.LoadBundle(auxTexPath);
        if (null == mModelAuxTexAB)
        {
            return false;
        }

        return true;
    }

    [DoNotToLua]
    public void OnUpdate()
    {
        // Update must not add models to or remove them from mModelMap, because changing a
        // Dictionary while enumerating it throws InvalidOperationException.
        var enumerator = mModelMap.GetEnumerator();
        while(enumerator.MoveNext())
        {
            enumerator.Current.Value.Update();
        }
        enumerator.Dispose();
    }

    [DoNotToLua]
    public void OnLateUpdate()
    {
        // The count is taken before the loop, so ids queued by a callback wait for the next frame
        // and RemoveRange drops only the ids processed now; ids whose model has since been removed
        // give null and are skipped.
        int count = mDelayCallBackModel.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                ModelObject modelObject = GetModelObject(mDelayCallBackModel[i]);
                if (modelObject != null)
                {
                    modelObject.DoSucCallBack();
                }
            }
            mDelayCallBackModel.RemoveRange(0, count);
        }
    }

    // 得到模型
    public ModelObject GetModelObject(int id)
    {
        ModelObject _model;
        if (mModelMap.TryGetValue(id, out _model))
        {
            return _model;
        }
        return null;
    }

    // 创建空对象
	public ModelObject CreateModelObject(int sceneKey, EntityType eType, string resName, LuaFunction sucCallBack, bool rapidCreate = false)
	{
        // Ids only increase, so the existing-model branch is reached only after the counter wraps
        // around onto an id that is still in use.
        int id = _GetNextId();
		ModelObject _model = GetModelObject (id);
		if (_model == null) 
		{
			_model = mModelObjectPool.RentObject() as ModelObject;
			mModelMap.Add(id, _model);
            _model.SetInitData(id, sceneKey, eType, resName, sucCallBack, rapidCreate);

            if (CommonConst.CheckAvatarLeak)
            {
                // Calls the Lua traceback function with an empty message and keeps its first
                // result as the creation trace for this id.
                object[] results = LuaScriptMgr.Instance.CallLuaFunction("traceback", new object[] { string.Empty });
                string tracback = (string)results[0];
                mCreateLuaTrace[id] = tracback;
            }
            return _model;
		} 
		else
		{
			QLog.LogWarning("A same id model already exist, please check it!!!, id={0},scenekey={1}, eType={2}, resName:{3}", id, sceneKey, eType, resName);
			return null;
		}
	}

	// 销毁模型
	public bool RemoveModelData(int id)
	{
        if (CommonConst.CheckAvatarLeak && mCreateLuaTrace.ContainsKey(id))
        {
            mCreateLuaTrace.Remove(id);
        }

	    if (mModelMap.ContainsKey(id))
        {
            ModelObject obj = mModelMap[id];
            // Unlinks the GameObject before the model goes back to the pool, so hash-code lookups
            // stop resolving to this id.
            UnLinkGameObject2Model(obj.GetInstance().InstanceObject);
            mModelMap.Remove(id);
			// The pool is told which instance to take back by its hash code.
			mModelObjectPool.GiveBackObject(obj.GetHashCode());
			return true;
		}
		return false;
	}

	//加载dummy
	public void CreateDummy(LuaFunction callback)
	{
        // Follows the same steps as CreateModelObject but returns nothing, so the new id is not
        // handed back from here.
        int id = _GetNextId();
        ModelObject _model = GetModelObject(id);
		if (_model == null) 
		{
			_model = mModelObjectPool.RentObject() as ModelObject;
			mModelMap.Add(id, _model);
            _model.CreateDummyObject(id, callback);

            if (CommonConst.CheckAvatarLeak)
            {
                object[] results = LuaScriptMgr.Instance.CallLuaFunction("traceback", new object[] { string.Empty });
                string tracback = (string)results[0];
                mCreateLuaTrace[id] = tracback;
            }
        }
        else
        {
			QLog.LogWarning("A same id model already exist, please check it!!!, id={0}", id);
		}
	}

    public void AddDelayCallBackModel(int id)
    {
        mDelayCallBackModel.Add(id);
    }

    public void UnLinkGameObject2Model(GameObject go)
    {
        if (go != null)
        {
            mObject2Model.Remove(go.GetHashCode());
        }
    }

	public void LinkGameObject2Model(GameObject go, int id)
    {
        // The first link wins: a second call for the same GameObject is ignored until
        // UnLinkGameObject2Model removes the entry.
        if (!mObject2Model.ContainsKey(go.GetHashCode()))
        {
            mObject2Model.Add(go.GetHashCode(), id);
        }
    }

    public bool GetSceneKeyByObject(GameObject go, out int sceneKey)
    {
        if (go != null)
        {
            int id = -1;
            if (mObject2Model.TryGetValue(go.GetHashCode(), out id))
            {
                ModelObject _object = GetModelObject(id);
                if (_object != null)
                {
                    sceneKey = _object.GetSceneKey();
                    return true;
                }
            }
        }
        // This fixed value is written whenever the lookup fails, so callers should rely on the
        // return value rather than on sceneKey.
        sceneKey = -100100000;
        return false;
    }

    public ModelObject GetModelObjectByObject(GameObject go)
    {
        ModelObject _object = null;
        if (go != null)
        {
            int id = -1;
            if (mObject2Model.TryGetValue(go.GetHashCode(), out id))
            {
                _object = GetModelObject(id);
            }
        }
        return _object;
    }

    public int GetModelObjectCount()
    {
        if (mModelMap != null)
        {
            return mModelMap.Count;
        }
        return 0;
    }

    public int[] GetHitEntitysByScreenPos(Vector3 pos, int[] layers)
    {
        mHitResults.Clear();
        if (ImageEffectManager.GetMainCamera() == null)
            return mHitResults.ToArray();

        mFilterLayers.Clear();
        // GameObjects on any of the listed layers are left out of the results.
        mFilterLayers.AddRange(layers);
 
        // Casts with no distance limit; Unity does not sort RaycastAll results by distance, so the
        // order of the returned keys follows the hit order.
        RaycastHit[] hits = Physics.RaycastAll(ImageEffectManager.GetMainCamera().ScreenPointToRay(pos), Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider == null || hits[i].collider.gameObject == null){
                continue;
            }
            GameObject go = hits[i].collider.gameObject;
            int sceneKey = 0;
            // Hits on excluded layers or on GameObjects with no linked model are dropped; if one
            // model owns several hit colliders, its scene key can be added more than once.
            if (!mFilterLayers.Contains(go.layer) && GetSceneKeyByObject(go, out sceneKey))
            {
                mHitResults.Add(sceneKey);
                continue;
            }
        }
        // ToArray returns a fresh array, so callers never hold the reused list.
        return mHitResults.ToArray();
    }

    public void SetModelDefaultResPath(string path)
    {
        ModelObjectSpawn.SetDefaultDummyResPath(path);
    }

    public Dictionary<int, ModelObject> GetModelMap()
    {
        // Returns the live dictionary, not a copy, so changes made by a caller act on the
        // manager's own state.
        return mModelMap;
    }

    [DoNotToLua]
    public string GetModelAnimName(string resName)
    {
        string[] dependOnAB = null;
        if (GetAllDependencies(resName, ref dependOnAB) && dependOnAB != null)
        {
            for (int i = 0; i < dependOnAB.Length; ++i)
            {
                // Returns the first dependency whose name ends in "_anim"; if there is none, or
                // the manifest is not loaded, the result is the empty string.
                if (dependOnAB[i].EndsWith("_anim"))
                {
                    return dependOnAB[i];
                }
            }
        }

        return string.Empty;
    }

    [DoNotToLua]
    public bool GetAllDependencies(string resName, ref string[] dependencies)
    {
        if (mMainfest == null)
        {
            return false;
        }

        // Unity's manifest returns indirect dependencies as well as direct ones.
        dependencies = mMainfest.GetAllDependencies(resName);
        return true;
    }

    [DoNotToLua]
    public bool AssetAlreadyLoad(string asset)
    {
        // Null or empty names and the three shared bundle paths count as already loaded; for
        // example "model/model_shader" gives true, and any other name gives false.
        if (string.IsNullOrEmpty(asset) || 
            asset.Equals("model/model_shader") || 
            asset.Equals("model/model_auxtex") ||
            asset.Equals("effect/effect_shader"))
        {
            return true;
        }
        return false;
    }
}
