/*
 * Lays out a fixed row of translucent copies of a model along its forward direction, each frozen
 * at a later point of the model's current legacy Animation clip, then fades them all and closes.
 * SetArg stores the settings, and Open captures the clip name, position, rotation and forward
 * direction once. OnUpdate must be called by the owner; it spawns at most one ghost per call on a
 * timer, lowers alpha during the last mFadeOutTime seconds, and calls Close at mLifeTime. Closed
 * ghosts are hidden and pooled for the next Open, and the pool is destroyed when the model's
 * fashion has changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//这个类用来处理连击的鬼影，类似motionghost，需要换一套参数。
public class SkillGhost: MonoBehaviour
{
    /// <summary>
    /// Total seconds from Open to Close; the fade window is the last mFadeOutTime seconds of it.
    /// </summary>
    public float mLifeTime = 2.0f;
    public float mFadeOutTime = 1.0f;

    public void OnUpdate()
    {
        if(mOpen)
        {
            mCurLifeTime += Time.deltaTime;
            // Ghost k, counting from zero, appears once life reaches k × mCreateIntervalTime. For
            // example, an interval of 0.2 with 3 ghosts spawns them at 0, 0.2 and 0.4 seconds.
            // mCurIndex advances only when the model, its instance and the clip name are present,
            // so a skipped attempt is retried on the next call.
            if (mCurIndex < mMaxCntGhostObj && this.mCurLifeTime >= mCreateIntervalTime * this.mCurIndex)
            {
                CreateOneGhostObject();
            }
            // Reaching the lifetime closes the effect, which hides and pools every ghost.
            if (mCurLifeTime >= mLifeTime)
            {
                Close();
            }
            else if(mCurLifeTime >= mLifeTime - mFadeOutTime)
            {
                // Each call subtracts deltaTime / mFadeOutTime, so alpha falls by 1 across the
                // window; starting from mAlpha 0.75 with a 1-second window, ghosts vanish after
                // 0.75 seconds. With mFadeOutTime zero this branch cannot be reached, because the
                // lifetime check fires first, so the division never runs with zero.
                for (int i = 0; i < this.mGhostRender.Count; ++i)
                {
                    try
                    {
                        if (mGhostRender[i] != null)
                        {
                            var material = mGhostRender[i];
                            for (int j = 0; j < material.Length; j++)
                            {
                                var oriColor = material[j].color;
                                material[j].color = new Color(oriColor.r, oriColor.g, oriColor.b, oriColor.a - Time.deltaTime / mFadeOutTime);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure in one entry is logged and the loop goes on.
                        QLog.LogWarning("SkillGhost Update Exception: {0}", e.ToString());
                    }
                }
            }

        }
    }

    /// <summary>
    /// Makes each skinned mesh renderer visible and translucent. Its per-renderer material
    /// instances get ShaderManager's transparent shader version, keep their own RGB with alpha set
    /// to mAlpha, and get intensity 1 where present. Each renderer adds one array to mGhostRender
    /// for the fade.
    /// </summary>
    private void GrabRender(GameObject obj)
    {      
        Renderer[] meshArr;
        meshArr = obj.GetComponentsInChildren<SkinnedMeshRenderer>();

        for (var i = 0; i < meshArr.Length; ++i)
        {
            var materials = meshArr[i].materials;
            meshArr[i].enabled = true;
            for(var j = 0; j < materials.Length; j++)
            {
                var mat = materials[j];
                var oldShader = mat.shader;
                mat.shader = ShaderManager.GetInstance().GetTransparentVersion(oldShader);
                var oldColor = mat.color;
                mat.color = new Color(oldColor.r, oldColor.g, oldColor.b, mAlpha);
                if (mat.HasProperty(ShaderManager.IntensityId))
                {
                    mat.SetFloat(ShaderManager.IntensityId, 1.0f);
                }
            }
            this.mGhostRender.Add(materials);
        }
    }

    /// <summary>
    /// Clears the model and clip name, then destroys live and pooled ghosts and the recorded
    /// material instances.
    /// </summary>
    private void OnDestroy()
    {
        mModel = null;
        mAniName = string.Empty;
        DestroyGameObject();
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, while the list is emptied at once.
    /// </summary>
    private void DestroyCacheGameObject()
    {
        if (this.mGhostObjCache != null)
        {
            for (int i = 0; i < this.mGhostObjCache.Count; ++i)
            {
                GameObject.Destroy(this.mGhostObjCache[i]);
            }
            this.mGhostObjCache.Clear();
        }
    }

    /// <summary>
    /// Hides and pools every live ghost where it stands, then drops the material arrays without
    /// destroying them, because the pooled renderers still use them.
    /// </summary>
    private void CacheGameObject()
    {
        if (this.mGhostObj != null)
        {
            for (int i = 0; i < this.mGhostObj.Count; ++i)
            {
                var go = this.mGhostObj[i];
                Renderer[] meshArr;
                meshArr = go.GetComponentsInChildren<SkinnedMeshRenderer>();

                foreach (var mesh in meshArr)
                {
                    mesh.enabled = false;
                }
                this.mGhostObjCache.Add(go);
            }
            this.mGhostObj.Clear();
        }
        if (this.mGhostRender != null)
        {
            this.mGhostRender.Clear();
        }
    }

    private void DestroyGameObject()
    {
        if (this.mGhostObj != null)
        {
            for (var i = 0; i < mGhostObj.Count; ++i)
            {
                UnityEngine.Object.Destroy(mGhostObj[i]);
            }
            this.mGhostObj.Clear();
        }
        if (this.mGhostObjCache != null)
        {
            for (int i = 0; i < this.mGhostObjCache.Count; ++i)
            {
                UnityEngine.Object.Destroy(this.mGhostObjCache[i]);
            }
            this.mGhostObjCache.Clear();
        }
        if (this.mGhostRender != null)
        {
            for (int i = 0; i < this.mGhostRender.Count; ++i)
            {
                if (mGhostRender[i] != null)
                {
                    var material = mGhostRender[i];
                    for (int j = 0; j < material.Length; ++j)
                    {
                        UnityEngine.Object.Destroy(material[j]);
                    }
                }
            }
            this.mGhostRender.Clear();
        }
    }

    /// <summary>
    /// Spawns the next ghost in the row. mCurIndex is advanced first, so ghost k (from 1) sits k ×
    /// mDeltaDis along mRawForward and is posed at normalized time k / (mMaxCntGhostObj + 2). For
    /// example, 3 ghosts with mDeltaDis 5 get offsets 5, 10 and 15 and times 0.2, 0.4 and 0.6, so
    /// none falls at the clip's start or end.
    /// </summary>
    private void CreateOneGhostObject()
    {       
        if (mModel != null && mModel.GetInstanceObj() != null && !string.IsNullOrEmpty(mAniName))
        {
            var normalizedStep = 1.0f / (this.mMaxCntGhostObj + 2);
            this.mCurIndex++;
            var newGhostPos = this.mRawForward * mDeltaDis * this.mCurIndex;
            var newGhost = TryGetGhostFromCache(newGhostPos);
            if (newGhost == null)
            {
                newGhost = InstantiateNewGhost(newGhostPos);
            }

            if (newGhost != null)
            {
                SampleAnimationForGhost(newGhost, normalizedStep);
            }        
        }
    }

    /// <summary>
    /// Reuses the oldest pooled ghost while the fashion is unchanged, placing it at the pose
    /// captured by Open plus the offset, not at the model's current transform. After a fashion
    /// change the pool is destroyed and null is returned.
    /// </summary>
    private GameObject TryGetGhostFromCache(Vector3 offset)
    {
        GameObject result = null;
        if (!this.mModel.HaveChangedFashion())
        {
            if (mGhostObjCache.Count > 0)
            {
                result = mGhostObjCache[0];
                mGhostObjCache.RemoveAt(0);
                if (result != null)
                {
                    var trans = result.transform;
                    trans.position = mRawPosition + offset;
                    trans.rotation = mRawRotation;
                }
            }
        }
        else
        {
            DestroyCacheGameObject();
        }
        return result;
    }

    /// <summary>
    /// Clones the oldest live ghost when one exists. Otherwise it takes a copy from the model and
    /// strips bound bones and attached FX if the copy is reported as not raw. Both paths place the
    /// ghost at the captured pose plus offset and register it under ModelHierarchyManager's
    /// temporary root.
    /// </summary>
    private GameObject InstantiateNewGhost(Vector3 offset)
    {
        GameObject newGhost;
        if (mGhostObj.Count > 0 && mGhostObj[0] != null)
        {
            newGhost = GameObject.Instantiate(mGhostObj[0], mRawPosition + offset, mRawRotation);
        }
        else
        {
            bool isRealRaw;
            newGhost = mModel.GetRawGameObjectCopy(out isRealRaw);
            if (newGhost != null)
            {
                var trans = newGhost.transform;
                trans.position = mRawPosition + offset;
                trans.rotation = mRawRotation;
                if (!isRealRaw)
                {
                    //相对固定的表现，但是每次duration重新生成、脚本挂接开销等性能稍差
                    RemoveAttachedGameObject(newGhost);
                }
            }
        }
        ModelHierarchyManager.GetInstance().AddtoTempGameObjectRoot(newGhost);
        return newGhost;
    }

    /// <summary>
    /// The deltaTime argument carries the normalized step, not a frame time. The named clip state
    /// is enabled at full weight, Sample writes that single pose, and the state is disabled again
    /// so the ghost stays frozen. The ghost is tracked and its materials grabbed even when it has
    /// no Animation or no such clip.
    /// </summary>
    private void SampleAnimationForGhost(GameObject newGhost, float deltaTime)
    {
        Animation newAni = newGhost.GetComponent(typeof(Animation)) as Animation;
        if (newAni != null)
        {
            AnimationState state = newAni[mAniName];
            if (state != null)
            {
                state.normalizedTime = this.mCurIndex * deltaTime;
                state.enabled = true;
                state.weight = 1.0f;

                newAni.Sample();

                state.enabled = false;
            }
        }

        mGhostObj.Add(newGhost);
        GrabRender(newGhost);
    }

    /// <summary>
    /// Collects all transforms once and shares the array across passes; entries destroyed by an
    /// earlier pass compare equal to null and are skipped later.
    /// </summary>
    private void RemoveAttachedGameObject(GameObject obj)
    {
        //骨骼指向其他模型时，process会自动删除掉对应骨骼
        var tfs = obj.GetComponentsInChildren<Transform>();
        RemoveBindGameObject(obj, tfs);
        RemoveFxFromGameObject(obj, this.mModel.GetCurrentAnimList(), tfs);
        RemoveFxFromGameObject(obj, this.mModel.GetStaticFxList(), tfs);
        RemoveFxFromGameObject(obj, this.mModel.GetPlayOnceFxList(), tfs);
    }

    /// <summary>
    /// Searches only FX in the listed bone- and follow-based stick modes. The first transform named
    /// exactly as the FX's PSName is destroyed with its children, immediately, so later lookups see
    /// it gone.
    /// </summary>
    private void RemoveFxFromGameObject(GameObject obj, List<AttachedFX> tmpList, Transform[] tfs)
    {
        //N级挂接fx也需要被删除，目前主角背部fx
        if (obj != null && tmpList != null && tmpList.Count > 0)
        {
            int cnt = tfs.Length;
            for (int i = 0; i < tmpList.Count; ++i)
            {
                var ref_fx = tmpList[i];
                switch (ref_fx.GetStickMode().Mode)
                {
                    case FxStickMode.TStickMode.UserBone:
                    case FxStickMode.TStickMode.UserBoneNoRotation:
                    case FxStickMode.TStickMode.UserBoneFixedZeroRotation:
                    case FxStickMode.TStickMode.UserBoneNoFixedLocalScale:
                    case FxStickMode.TStickMode.Follow:
                    case FxStickMode.TStickMode.FollowFixedLocalScale:
                    case FxStickMode.TStickMode.PartFollow:
                    case FxStickMode.TStickMode.BoxColiderTop:
                        var name = ref_fx.FX.PSName;
                        for (int j = 0; j < cnt; j++)
                        {
                            if (tfs[j] != null && string.Equals(name, tfs[j].name, StringComparison.Ordinal))
                            {
                                GameObject.DestroyImmediate(tfs[j].gameObject);
                                break;
                            }
                        }
                        break;                
                }
            }
        }
    }

    /// <summary>
    /// For each name in CommonConst.ModelBindBone, destroys at most the first transform with
    /// exactly that name.
    /// </summary>
    private void RemoveBindGameObject(GameObject obj, Transform[] tfs)
    {
        int cnt = tfs.Length;
        foreach (var key in CommonConst.ModelBindBone)
        {
            for (int i = 0; i < cnt; ++i)
            {
                if (tfs[i] != null && string.Equals(key, tfs[i].name, StringComparison.Ordinal))
                {
                    GameObject.DestroyImmediate(tfs[i].gameObject);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stores settings only; they take effect at the next Open, which also needs m to be non-null.
    /// </summary>
    public void SetArg(ModelObject m, float alpha, int maxCount, float lifeTime, float fadeOutTime, float intervalTime, float intervalDis)
    {
        this.mModel = m;
        this.mAlpha = alpha;
        this.mMaxCntGhostObj = maxCount;
        this.mLifeTime = lifeTime;
        this.mFadeOutTime = fadeOutTime;
        this.mCreateIntervalTime = intervalTime;
        this.mDeltaDis = intervalDis;
    }

    /// <summary>
    /// Captures, once, everything the row needs from the model: the clip name, and the forward
    /// direction, position and rotation of its instance. If the instance is missing, the previous
    /// values stay.
    /// </summary>
    private void InitSomeArg()
    {
        this.mAniName = this.mModel.GetCurrentAnimationName();

        var obj_ref = mModel.GetInstanceObj();
        if (obj_ref != null)
        {
            var tmp_trans = obj_ref.transform;
            // Forward is read while the transform is turned by -AdjustAngleFor2D about world
            // right, and then the turn is undone. Spacing therefore follows that turned forward,
            // while position and rotation are read after the restore and match the model as shown.
            tmp_trans.Rotate(Vector3.right, -ModelObject.AdjustAngleFor2D, Space.World);
            this.mRawForward = tmp_trans.forward;
            tmp_trans.Rotate(Vector3.right, ModelObject.AdjustAngleFor2D, Space.World);
            this.mRawPosition = tmp_trans.position;
            this.mRawRotation = tmp_trans.rotation;
        }
    }

    public void Open()
    {
        // Pools ghosts from an earlier run, then resets the timer and index so the row is rebuilt
        // from the first ghost.
        CacheGameObject();
        if (this.mModel != null)
        {
            this.enabled = true;
            mOpen = true;
            this.mCurLifeTime = 0.0f;
            this.mCurIndex = 0;
            InitSomeArg();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Disables the effect and forgets the model, so SetArg is needed again before the next Open
    /// does anything; the ghosts are hidden and pooled, not destroyed.
    /// </summary>
    public void Close()
    {
        this.mOpen = false;
        this.enabled = false;

        this.mModel = null;
        this.mAniName = string.Empty;

        CacheGameObject();
    }
    private ModelObject mModel;
    private float mCurLifeTime;
    private bool mOpen;
    /// <summary>
    /// Number of ghosts spawned since Open, which is also the position and time multiplier of the
    /// latest one.
    /// </summary>
    private int mCurIndex;

    /// <summary>
    /// Live ghosts in creation order; index 0 is the template for cloning.
    /// </summary>
    private List<GameObject> mGhostObj = new List<GameObject>(3);
    private List<GameObject> mGhostObjCache = new List<GameObject>(3);
    private List<Material[]> mGhostRender = new List<Material[]>(6);

    public float mAlpha = 0.75f;
    public int mMaxCntGhostObj = 3;
    public float mDeltaDis = 5.0f;

    /// <summary>
    /// Set by InitSomeArg at Open; every ghost is placed relative to these rather than to the
    /// model's current transform.
    /// </summary>
    private Vector3 mRawForward = Vector3.zero;
    private Vector3 mRawPosition = Vector3.zero;
    private Quaternion mRawRotation = Quaternion.identity;
    private string mAniName = string.Empty;

    public float mCreateIntervalTime = 0.2f;
}
