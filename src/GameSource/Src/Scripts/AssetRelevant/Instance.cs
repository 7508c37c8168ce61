// The GameObject behind a model or an effect: its transform, renderers and collider, layers, bones and parenting.
using UnityEngine;

public class Instance
{
    protected GameObject mObject;
    public Transform mTransform;

    // The main skinned renderer; skinned parts whose name holds "uv" are the UV-animated ones.
    public SkinnedMeshRenderer Renderer;
    public MeshRenderer[] MeshRenders;
    public SkinnedMeshRenderer[] UvRenderers;

    public Animator ObjAnimation;

    private BoxCollider mBoxcollider;

    public GameObject InstanceObject
    {
        get { return mObject; }
    }

    public BoxCollider Boxcollider
    {
        get { return mBoxcollider; }
        set { mBoxcollider = value; }
    }

    public Vector3 Pos
    {
        get { return mTransform != null ? mTransform.position : Vector3.zero; }
        set
        {
            if (mTransform != null)
            {
                mTransform.position = value;
            }
        }
    }

    public Vector3 LocalPos
    {
        get { return mTransform != null ? mTransform.localPosition : Vector3.zero; }
        set
        {
            if (mTransform != null)
            {
                mTransform.localPosition = value;
            }
        }
    }

    public Transform GetTransform()
    {
        return mTransform;
    }

    public bool Empty()
    {
        return mObject == null;
    }

    public bool IsActive()
    {
        return mObject != null && mObject.activeSelf;
    }

    public void SetActive(bool active)
    {
        if (mObject != null)
        {
            mObject.SetActive(active);
        }
    }

    public virtual void Cast(GameObject go, bool destroyOldObject = true)
    {
        if (mObject != null && mObject != go && destroyOldObject)
        {
            Object.Destroy(mObject);
        }
        mObject = go;
        mTransform = go != null ? go.transform : null;
        Renderer = null;
        MeshRenders = null;
        UvRenderers = null;
        ObjAnimation = null;
        mBoxcollider = null;
        if (go == null)
        {
            return;
        }
        // A cast object is live: its callers hide it again where they want it hidden (ParticleInstance.Cast for UI effects).
        go.SetActive(true);

        SkinnedMeshRenderer[] skins = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        int uvCount = 0;
        for (int i = 0; i < skins.Length; i++)
        {
            if (IsUvRenderer(skins[i]))
            {
                uvCount++;
            }
            else if (Renderer == null)
            {
                Renderer = skins[i];
            }
        }
        UvRenderers = new SkinnedMeshRenderer[uvCount];
        for (int i = 0, j = 0; i < skins.Length; i++)
        {
            if (IsUvRenderer(skins[i]))
            {
                UvRenderers[j++] = skins[i];
            }
        }
        MeshRenders = go.GetComponentsInChildren<MeshRenderer>(true);
        mBoxcollider = go.GetComponent<BoxCollider>();
        ObjAnimation = go.GetComponentInChildren<Animator>();
    }

    private static bool IsUvRenderer(SkinnedMeshRenderer renderer)
    {
        return renderer.gameObject.name.ToLowerInvariant().Contains("uv");
    }

    // Lets go of the object and hands it back (not destroyed).
    public virtual GameObject UnCast()
    {
        GameObject go = mObject;
        mObject = null;
        mTransform = null;
        Renderer = null;
        MeshRenders = null;
        UvRenderers = null;
        ObjAnimation = null;
        mBoxcollider = null;
        return go;
    }

    // Puts go where the current object is (parent, local transform, active state) and gives back the old object.
    protected GameObject ReplaceInstanceObject(GameObject go)
    {
        GameObject old = mObject;
        if (old != null && go != null)
        {
            Transform oldTrans = old.transform;
            Transform newTrans = go.transform;
            newTrans.parent = oldTrans.parent;
            newTrans.localPosition = oldTrans.localPosition;
            newTrans.localRotation = oldTrans.localRotation;
            newTrans.localScale = oldTrans.localScale;
        }
        Cast(go, false);
        if (old != null && go != null)
        {
            go.SetActive(old.activeSelf);
        }
        return old;
    }

    public virtual void Reset()
    {
        UnCast();
    }

    public virtual void Dispose()
    {
        GameObject go = UnCast();
        if (go != null)
        {
            Object.Destroy(go);
        }
    }

    public virtual void SetLayer(int layer)
    {
        if (mObject != null)
        {
            ObjectCommon.SetObjectAndChildrenLayer(mObject, layer, -1);
        }
    }

    // Every child takes the layer except those already on specLayer.
    public void SetLayerExcludeSpecialLayer(int layer, int specLayer)
    {
        if (mObject != null)
        {
            ObjectCommon.SetObjectAndChildrenLayer(mObject, layer, specLayer);
        }
    }

    // Every child takes the layer except the effects attached to it.
    public void SetLayerNoContainEffect(int layer)
    {
        if (mObject == null)
        {
            return;
        }
        Transform[] children = mObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            GameObject child = children[i].gameObject;
            int cur = child.layer;
            if (cur != CommonConst.EffectLayer && cur != CommonConst.AttachEffectLayer && cur != CommonConst.SceneEffectLayer)
            {
                child.layer = layer;
            }
        }
    }

    public int GetLayer()
    {
        return mObject != null ? mObject.layer : 0;
    }

    public Transform GetBoneByName(string boneName, bool includeInactive = false)
    {
        if (mObject == null || string.IsNullOrEmpty(boneName))
        {
            return null;
        }
        Transform[] children = mObject.GetComponentsInChildren<Transform>(includeInactive);
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name == boneName)
            {
                return children[i];
            }
        }
        return null;
    }

    // Attaches under parent at the local offset, facing as the parent does.
    public void Parent(Transform parent, Vector3 offset)
    {
        if (mTransform == null)
        {
            return;
        }
        mTransform.parent = parent;
        mTransform.localPosition = offset;
        mTransform.localRotation = Quaternion.identity;
    }

    // Attaches under parent at the local offset, keeping the size it has in the world.
    public void ParentFixedScale(Transform parent, Vector3 offset)
    {
        if (mTransform == null)
        {
            return;
        }
        Vector3 worldScale = mTransform.lossyScale;
        Parent(parent, offset);
        Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
        mTransform.localScale = new Vector3(
            parentScale.x != 0 ? worldScale.x / parentScale.x : worldScale.x,
            parentScale.y != 0 ? worldScale.y / parentScale.y : worldScale.y,
            parentScale.z != 0 ? worldScale.z / parentScale.z : worldScale.z);
    }

    // Detaches to the scene root, keeping the world position.
    public void UnParent()
    {
        if (mTransform != null)
        {
            mTransform.parent = null;
        }
    }

    // Attaches under parent, keeping the world position.
    public void Parent(Transform parent)
    {
        if (mTransform != null)
        {
            mTransform.parent = parent;
        }
    }

    // Attaches under parent at the local offset, keeping the world rotation.
    public void ParentReserveRotation(Transform parent, Vector3 offset)
    {
        if (mTransform == null)
        {
            return;
        }
        Quaternion rotation = mTransform.rotation;
        mTransform.parent = parent;
        mTransform.localPosition = offset;
        mTransform.rotation = rotation;
    }
}
