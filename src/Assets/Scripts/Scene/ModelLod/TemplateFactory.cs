/*
 * Caches one template GameObject under a string key and clones it for each entity that asks for
 * the model. Callers drive the status through SetFactoryStatus and TrySetFactoryReady, while
 * requests queue in a waiting list. Update drains that list once the template is READY or Created,
 * firing each live entity's load-complete event. Entities that hold the template are kept as a set
 * of ids; when the last one leaves, an idle timer starts, and CheckNeedDestroy later reports the
 * factory as expired. Destroy frees the template object and releases every dependent resource
 * reference.
 */
using UnityEngine;
using System.Collections.Generic;


public class TemplateFactory
{
    /// <summary>
    /// Only TrySetFactoryReady and UpdateWaitingList change the status from inside the class; every
    /// other transition comes from callers through SetFactoryStatus.
    /// </summary>
    public enum FactoryStatus
    {
        EMPTY = 0,
        LOADING,
        READY,
        Created,
    }
    

	public TemplateFactory(string key)
	{
		mRefEntityIdList = new List<int>();
        mWaitingEntityIdList = new List<int>();
        mDependResKeyList = new List<ModelResourceManager.ResKey>();

        mCompleteSyncTextureName = new Dictionary<string, int>(3);
        mAllAsyncTextureName = new Dictionary<string, int>(3);

        mStatus = FactoryStatus.EMPTY;
        mTemplateKey = key;
		// Starting the idle clock now means a factory that is never referenced still expires
		// maxCacheTime after it is built.
		mLastUseTime = Time.realtimeSinceStartup;
        mFinishedLoadAsset = false;
        mTotalThreadTextureCount = 0;
        mCompleteThreadTextureCount = 0;
	}
	
	// free memory and gameObject
	public void Destroy()
	{
		if (null != mGameObject)
		{
			MonoBehaviour.Destroy(mGameObject);
			mGameObject = null;
		}
        // The list is cleared after releasing, so a second Destroy subtracts nothing more.
        ClearDependResKey();
	}

    public FactoryStatus GetFactoryStatus()
    {
        return mStatus;
    }
    
    /// <summary>
    /// There is no duplicate check, so each Add is matched by exactly one SubResRefCount in
    /// ClearDependResKey.
    /// </summary>
    public void AddDependResKey(ref ModelResourceManager.ResKey resKey)
    {
        mDependResKeyList.Add(resKey);
    }

    private void ClearDependResKey()
    {
        for (int i = 0, count = mDependResKeyList.Count; i < count; ++i)
        {
            ModelResourceManager.ResKey resKey = mDependResKeyList[i];
            ModelResourceManager.GetInstance().SubResRefCount(ref resKey);
        }
        mDependResKeyList.Clear();
    }

    public void AddRefCount(int id)
	{
		// Ids form a set, so adding the same entity twice still counts it once in GetRefCount.
		if (false == mRefEntityIdList.Contains(id))
		{
			mRefEntityIdList.Add(id);
		}
	}
	
	public void SubRefCount(int id)
	{
		// Unknown ids are ignored. Removing the last id stamps the idle time that CheckNeedDestroy
		// measures from.
		if (mRefEntityIdList.Contains(id))
		{
			mRefEntityIdList.Remove(id);
			if (mRefEntityIdList.Count <= 0)
			{
				mLastUseTime = Time.realtimeSinceStartup;
			}
		}
	}

    public int GetRefCount()
    {
        return mRefEntityIdList.Count;
    }
	
	public bool IsEmpty()
	{
        return mStatus == FactoryStatus.EMPTY;
	}

    public bool IsLoading()
	{
        return mStatus == FactoryStatus.LOADING;
    }

    public bool IsReady()
    {
        return mStatus == FactoryStatus.READY;
    }

    public bool IsCreated()
    {
        return mStatus == FactoryStatus.Created;
    }

    public bool IsReadyOrCreated()
    {
        return IsReady() || IsCreated();
    }

    // 异常的状态，Ready or Create，但是GameObject == null
    public bool IsInvalidStatus()
    {
        return IsReadyOrCreated() && mGameObject == null;
    }

	/*---------------------------------------工厂装载GameObject的状态机---------------------------------------*/
    public bool Update()
    {
		return UpdateWaitingList();
    }

    public bool CheckNeedDestroy(float maxCacheTime)
    {
        // Example: last use at 100 s, now 130 s and maxCacheTime 30 gives true. Any remaining
        // reference gives false whatever the time.
        return (GetRefCount() <= 0) && 
            (Time.realtimeSinceStartup - mLastUseTime >= maxCacheTime);
    }

    public void SubCacheTimeAfterChangeScene()
    {
        if (GetRefCount() <= 0)
        {
            // Moving the stamp back makes unreferenced factories reach maxCacheTime sooner by that
            // constant; referenced ones are left alone.
            mLastUseTime -= CommonConst.FactorySubTimeAfterChangeScene;
        }
    }

    public void SetFactoryStatus(FactoryStatus status)
    {
        mStatus = status;
    }

    public bool TrySetFactoryReady()
    {
        // Readiness rests only on the flag set through SetFinishedLoadAsset.
        if (AllDependAssetAreReady())
        {
            SetFactoryStatus(FactoryStatus.READY);
            return true;
        }
        return false;
    }
        
    public void AddRequestEntityID(int id)
    {
        // Duplicates are kept, and each entry gets its own completion event.
        mWaitingEntityIdList.Add(id);
    }

    private bool UpdateWaitingList()
    {
        // Returns true after the list is drained and cleared. Returns false when the template is
        // not usable yet, when nothing waits, or when loading was handed to another entity.
        int waitingCout = mWaitingEntityIdList.Count;
        if (IsReadyOrCreated() && waitingCout > 0)
        {
            for (int i = 0; i < waitingCout; ++i)
            {
                ModelObject dstObj = ModelObjectManager.GetInstance().GetModelObject(mWaitingEntityIdList[i]);
                if ((null != dstObj) && (null != dstObj.mObjectSpawn))
                {
                    dstObj.mObjectSpawn.CallLoadCompleteEvent();
                }
                else
                {
                    // 赋值队列中的头个不为空的对象来重复利用产出装载后的游戏物件
                    if (i == 0 && !IsCreated())
                    {
                        GameObject.Destroy(mGameObject);
                        mGameObject = null;

                        ModelObject suddenObj = null;
                        int suddenIndex = 1;
                        for (; suddenIndex < waitingCout; ++suddenIndex)
                        {
                            suddenObj = ModelObjectManager.GetInstance().GetModelObject(mWaitingEntityIdList[suddenIndex]);
                            if ((null != suddenObj) && null != suddenObj.mObjectSpawn)
                            {
                                break;
                            }
                        }

                        if (suddenIndex < waitingCout)
                        {
                            SetFactoryStatus(FactoryStatus.LOADING);
                            suddenObj.mObjectSpawn.CreateWithConfig();
                            mWaitingEntityIdList.RemoveRange(0, suddenIndex);
                            return false;
                        }
                        else
                        {
                            // No live requester remains, so the factory falls back to EMPTY and
                            // the whole list is cleared below.
                            SetFactoryStatus(FactoryStatus.EMPTY);
                        }
                        break;
                    }
                }
            }
            mWaitingEntityIdList.Clear();
            return true;
        }
        return false;
    }

    /*--------------------------------------- 实例化与模板读取 ---------------------------------------*/ 
	public GameObject Produce()
	{
        // Callers always get a non-null object, even if the template is missing.
        if (null == mGameObject)
        {
            QLog.LogWarning("Template game object is still null when try to produce game object from template!!!");
            return new GameObject();
        }

		// Every call returns a fresh clone; the template itself is never handed out.
		GameObject go = GameObject.Instantiate(mGameObject) as GameObject;
        go.SetActive(true); // 这里流程有个注意事项：DontDestoryOnLoad在下一帧才会过来挂接，这里不能设为！false
		return go;
	}
	
	public bool SetTemplateGameObject(GameObject go)
	{
		// The template cannot be replaced while entities reference it. Otherwise the old one is
		// destroyed, and the new one is renamed to the key and parked under the template root.
		if (GetRefCount()> 0 && mGameObject != null)
		{
			QLog.LogWarning("Try to set an already exit template to an another!! templateKey = {0}", mTemplateKey);
			return false;
		}
		
		if (null != mGameObject)
		{
			GameObject.Destroy(mGameObject);
		}
		mGameObject = go;
		mGameObject.name = mTemplateKey;
        Singleton<ModelHierarchyManager>.GetInstance().AddToObjectTemplateRoot(mGameObject);

		return true;
	}
	
	public GameObject GetTemplateGameObject()
	{
		return mGameObject;
	}

    public string GetTemplateKey()
    {
		return mTemplateKey;
    }

    public float GetLastUseTime()
    {
        return mLastUseTime;
    }

    public void SetFinishedLoadAsset(bool flag)
    {
        mFinishedLoadAsset = flag;
    }

    public bool AllDependAssetAreReady()
    {
        return mFinishedLoadAsset;
    }

	/*------------------------------------------数据成员------------------------------------------*/
	private GameObject mGameObject;
	private List<int> mRefEntityIdList;
    private List<int> mWaitingEntityIdList;
    protected List<ModelResourceManager.ResKey> mDependResKeyList;
    private FactoryStatus mStatus;
	private float mLastUseTime;
	
    private string mTemplateKey;
    private bool mFinishedLoadAsset;

    // 以下为贴图异步处理的计数和队列
    private int mTotalThreadTextureCount;
    private int mCompleteThreadTextureCount;
    private Dictionary<string, int> mCompleteSyncTextureName;
    private Dictionary<string, int> mAllAsyncTextureName;
}
