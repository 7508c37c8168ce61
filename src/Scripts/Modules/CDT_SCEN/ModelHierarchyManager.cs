/*
 * Creates five root GameObjects when the manager is constructed and reparents model objects under
 * them: live instances, pooled instances, object templates, bone templates and temporary objects.
 * The pool and template Add methods also deactivate the object and move it far from the root's
 * origin, while the instance and temp Add methods only reparent. Every Add method ignores a null
 * object. Two logging helpers print a row for each direct child of the instance root or the object
 * template pool, showing whether it has a mesh renderer, a skinned mesh renderer, a shared
 * material or an Animation component.
 */
using UnityEngine;

/// <summary>
/// Model Hierarchy Manager
/// 管理模型的父节点
/// </summary>
public class ModelHierarchyManager : Singleton<ModelHierarchyManager>
{
	GameObject mInstanceRootNode;
	GameObject mInstancePoolNode;
	GameObject mBoneTemplatePoolNode;
	GameObject mObjectTemplatePoolNode;
	GameObject mTempGameObjectRootNode;
	
	Transform mInstanceRootTransform;
	Transform mInstancePoolTransform;
	Transform mBoneTemplatePoolTransform;
	Transform mObjectTemplatePoolTransform;
	Transform mTempGameObjectRootTransform;

	/// <summary>
	/// Creates the five roots and caches their transforms, so the Add methods can reparent without
	/// a .transform lookup on every call.
	/// </summary>
	public ModelHierarchyManager()
	{
		mInstanceRootNode = new GameObject("ModelInstanceRoot");
		mInstancePoolNode = new GameObject("ModelInstancePool");
		mBoneTemplatePoolNode = new GameObject("BoneTemplatePool");
		mObjectTemplatePoolNode = new GameObject("ModelTemplatePool");
		mTempGameObjectRootNode = new GameObject("TempGameObjectRoot");

		mInstanceRootTransform = mInstanceRootNode.transform;
		mInstancePoolTransform = mInstancePoolNode.transform;
		mBoneTemplatePoolTransform = mBoneTemplatePoolNode.transform;
		mObjectTemplatePoolTransform = mObjectTemplatePoolNode.transform;
		mTempGameObjectRootTransform = mTempGameObjectRootNode.transform;

		// DontDestroyOnLoad keeps each root, and everything parented under it, alive across scene
		// loads.
		GameObject.DontDestroyOnLoad(mBoneTemplatePoolNode);
		GameObject.DontDestroyOnLoad(mInstanceRootNode);
		GameObject.DontDestroyOnLoad(mInstancePoolNode);
		GameObject.DontDestroyOnLoad(mObjectTemplatePoolNode);
		GameObject.DontDestroyOnLoad(mTempGameObjectRootNode);
	}

	public void AddToInstanceRoot(GameObject go)
	{
		if (go != null)
		{
			// Assigning transform.parent keeps the object's world position, so the object is
			// regrouped under the root but not moved.
			go.transform.parent = mInstanceRootTransform;
		}
	}

	public void AddToInstancePoolRoot(GameObject go)
	{
		if (go != null)
		{
			// The object is deactivated before it is reparented, so it is already inactive when it
			// joins the pool root; the localPosition set below is relative to that root.
			go.SetActive(false);
			go.transform.parent = mInstancePoolTransform;
            go.transform.localPosition = new Vector3(-10000, -10000, -10000);//InActive后会调用一下gameObject的Awake、OnDestroy等方法，暂时特殊处理下
		}
	}

	public void AddToObjectTemplateRoot(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(false);
			go.transform.parent = mObjectTemplatePoolTransform;
            go.transform.localPosition = new Vector3(-10000, -10000, -10000);//InActive后会调用一下gameObject的Awake、OnDestroy等方法，暂时特殊处理下
		}
	}

	public void AddToBoneTemplateRoot(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(false);
			go.transform.parent = mBoneTemplatePoolTransform;
            go.transform.localPosition = new Vector3(-10000, -10000, -10000);//InActive后会调用一下gameObject的Awake、OnDestroy等方法，暂时特殊处理下
		}
	}

	public void AddtoTempGameObjectRoot(GameObject go)
	{
		if (go != null)
		{
			go.transform.parent = mTempGameObjectRootTransform;
		}
	}

	/// <summary>
	/// Only the direct children of root are inspected, not deeper descendants, and each child gets
	/// one debug line; a childless root logs nothing. materialExist is true if either the
	/// MeshRenderer or the SkinnedMeshRenderer has a shared material.
	/// </summary>
	public void GetModelRootAllInfo(GameObject root)
	{
		int count = root.transform.childCount;
		if (count == 0)
		{
			return;
		}

		for (int i = 0; i < count; ++i)
		{
			GameObject childGO = root.transform.GetChild(i).gameObject;

			MeshRenderer mr = childGO.GetComponent<MeshRenderer>();
			SkinnedMeshRenderer smr = childGO.GetComponent<SkinnedMeshRenderer>();
			Animation animation = childGO.GetComponent<Animation>();

			string name = childGO.name;
			bool meshRendererExist = false;
			bool skinnedMeshRendererExist = false;
			bool materialExist = false;
			bool animationExist = false;

			if (mr != null)
			{
				meshRendererExist = true;

				if (mr.sharedMaterial != null)
				{
					materialExist = true;
				}
			}

			if (smr != null)
			{
				skinnedMeshRendererExist = true;

				if (smr.sharedMaterial != null)
				{
					materialExist = true;
				}
			}

			if (animation != null)
			{
				animationExist = true;
			}

			// The format pads the name to 20 characters and each flag to 8, so the rows line up
			// under the header that the two callers print first.
			QLog.LogDebug("{0, 20}  {1,8}    {2,8}  {3,8}   {4,8}", name, meshRendererExist, skinnedMeshRendererExist, materialExist, animationExist);
		}
	}

	public void GetModelTemplatePoolNodeAllInfo()
	{
		QLog.LogDebug("------------------------------------------------------");
		QLog.LogDebug("-----------ModelTemplatePoolNode All Info ------------");
		QLog.LogDebug("------------------------------------------------------");
		QLog.LogDebug("modelName    meshRenderExist    skinnedMeshRenderExist    matExist    animationExits");
		GetModelRootAllInfo(mObjectTemplatePoolNode);
	}

	public void GetModelRootNodeAllInfo()
	{
		QLog.LogDebug("------------------------------------------------------");
		QLog.LogDebug("---------------ModelRootNode All Info ----------------");
		QLog.LogDebug("------------------------------------------------------");
		QLog.LogDebug("modelName    meshRenderExist    skinnedMeshRenderExist    matExist    animationExits");
		GetModelRootAllInfo(mInstanceRootNode);
	}

	/// <summary>
	/// Returns the cached transform of the instance root, so callers can parent objects under it
	/// directly.
	/// </summary>
	public Transform GetModelInstanceRoot()
	{
		return mInstanceRootTransform;
	}
}
