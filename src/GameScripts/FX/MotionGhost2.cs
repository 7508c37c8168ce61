/*
 * Leaves a trail of fading translucent copies of a model's pose. OnUpdate is not Unity's Update
 * and must be called by the owner. Once per sample interval it lowers every tracked material's
 * alpha, retires the oldest ghost when a material fades out, trims ghosts over the limit and
 * spawns a copy at the model's transform. mGhostObj holds live ghosts oldest first, and
 * mGhostRender holds their renderer material arrays in the same order, mPerObjRenderCnt per ghost,
 * so both are trimmed from the front together. Retired ghosts are hidden and pooled in
 * mGhostObjCache, and SetArg must run before Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MotionGhost2: MonoBehaviour
{
    public void OnUpdate()
    {
        // The fade step below and the spawn step share this timer, so both run on the same call.
        mCurSampleTime += Time.deltaTime;
        // Each material loses mFalloffFactor of alpha per interval. For example, mMaxCntGhostObj 3
        // gives a factor of 0.25, so a ghost starting at alpha 1 reads 0.75, 0.5, 0.25 and then 0,
        // and on that fourth fade it is retired.
        if(this.mGhostRender != null && mCurSampleTime >= mSampleInterval)
        {
            for(int i = 0; i < this.mGhostRender.Count; ++i)
            {
                try
                {
                    var material = mGhostRender[i];
                    if (material == null)
                        continue;
                    bool needSetInactive = false;
                    for (int j = 0; j < material.Length; j++)
                    {
                        if (material[j] != null)
                        {
                            var oriColor = material[j].color;
                            var newAlpha = oriColor.a - mFalloffFactor;
                            material[j].color = new Color(oriColor.r, oriColor.g, oriColor.b, newAlpha);
                            // Any single material at or below 0.01 marks the entry as faded. Using
                            // 0.01 instead of 0 lets a value left just above zero by repeated
                            // float subtraction still count.
                            if (newAlpha <= 0.01f)
                            {
                                needSetInactive = true;
                            }
                        }
                    }

                    if (needSetInactive)
                    {
                        // This removes the oldest ghost and the first mPerObjRenderCnt entries of
                        // mGhostRender, which is not necessarily entry i.
                        ShrinkOldGhostByCount(1);
                    }
                }
                catch (Exception e)
                {
                    // A failure in one entry is logged and the loop moves on to the next entry.
                    QLog.LogWarning("MotionGhost2 Update Exception: {0}", e.ToString());
                }
            }
        }
        if (mOpen)
        {
            // Trimming runs before the spawn, so right after this step up to mMaxCntGhostObj + 1
            // ghosts exist. The timer is reset to zero rather than reduced by the interval, so any
            // overshoot is dropped.
            if (mCurSampleTime >= mSampleInterval)
            {
                TryShrinkExceedOldGhost();
                mCurSampleTime = 0;
                CreateOneGhostObject();
            }
        }
        else
        {
            // Close has already hidden and pooled all ghosts, so this countdown only decides when
            // RealClose disables the component and drops the model. For example, with
            // mDelayCloseTime 1.5, RealClose runs on the first call after 1.5 seconds of
            // accumulated delta time.
            mCurDelayTime += Time.deltaTime;
            if(mCurDelayTime >= mDelayCloseTime)
            {
                RealClose();
            }
        }
    }

    /// <summary>
    /// For example, 5 live ghosts with mMaxCntGhostObj 3 retire the 2 oldest.
    /// </summary>
    private void TryShrinkExceedOldGhost()
    {
        if (mGhostObj.Count > mMaxCntGhostObj)
        {
            int delCnt = mGhostObj.Count - mMaxCntGhostObj;
            ShrinkOldGhostByCount(delCnt);
        }
    }

    /// <summary>
    /// Retires the delCnt oldest ghosts: it hides their skinned meshes, pools them, and drops their
    /// material arrays from the front of mGhostRender. delCnt must not exceed mGhostObj.Count,
    /// because indices 0 to delCnt - 1 are read directly.
    /// </summary>
    private void ShrinkOldGhostByCount(int delCnt)
    {
        for (int i = 0; i < delCnt; i++)
        {
            GameObject go = mGhostObj[i];
            Renderer[] meshArr = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var mesh in meshArr)
            {
                mesh.enabled = false;
            }
            // Unlike CacheGameObject, this keeps the pooled ghost at its current position; reuse
            // moves it later.
            this.mGhostObjCache.Add(go);
        }
        this.mGhostObj.RemoveRange(0, delCnt);

        // For example, 4 renderers per ghost and delCnt 2 remove the first 8 material arrays. If
        // fewer than 8 exist, none are removed.
        int renderDelCnt = delCnt * mPerObjRenderCnt;
        if (this.mGhostRender.Count >= renderDelCnt)
            this.mGhostRender.RemoveRange(0, renderDelCnt);
    }

    /// <summary>
    /// Spawns one ghost at the model instance's current position and rotation, reusing a pooled one
    /// when possible, then poses it and registers its materials. If the model instance is gone, the
    /// effect shuts down at once without the close delay.
    /// </summary>
    private void CreateOneGhostObject()
    {
        if (this.mModel != null)
        {
            var objRef = mModel.GetInstanceObj();
            if (objRef != null)
            {
                var newGhostPos = objRef.transform.position;
                var newGhostRotate = objRef.transform.rotation;
                var newGhost = TryGetGhostFromCache(newGhostPos, newGhostRotate);
                // Starts true, so a ghost taken from the pool is always re-posed; only the
                // instantiate path can set it false.
                var isRaw = true;
                if (newGhost == null)
                {
                    newGhost = InstantiateNewGhost(newGhostPos, newGhostRotate, out isRaw);
                }
                
                if (newGhost != null)
                {
                    // A copy reported as not raw is re-posed only when HaveChangedFashion is true.
                    if (isRaw)
                    {
                        SampleAnimationForGhost(newGhost);
                    }
                    else if (mModel.HaveChangedFashion())
                    {
                        SampleAnimationForGhost(newGhost);
                    }
                    mGhostObj.Add(newGhost);
                    // Added before GrabRender, so the new material arrays land at the end of
                    // mGhostRender in the same order as mGhostObj.
                    GrabRender(newGhost);
                }
            }
            else
            {
                QLog.LogWarning("GameObject is null!! Close motion ghost !!");
                RealClose();
            }
        }
    }

    /// <summary>
    /// Hands out the oldest pooled ghost, moved to the given pose, as long as the model's fashion
    /// is unchanged. After a fashion change the whole pool is destroyed and null is returned, so
    /// the caller builds a new copy.
    /// </summary>
    private GameObject TryGetGhostFromCache(Vector3 pos, Quaternion rotate)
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
                    trans.position = pos;
                    trans.rotation = rotate;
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
    /// Builds a ghost when the pool gives none. If the fashion is unchanged and a live ghost
    /// exists, it clones the oldest one and reports it as raw. Otherwise it asks the model for a
    /// copy, places it, scales it to 0.667 on each axis, and strips bound bones and attached FX
    /// from copies reported as not raw.
    /// </summary>
    private GameObject InstantiateNewGhost(Vector3 pos, Quaternion rotate, out bool isRealRaw)
    {
        GameObject newGhost;
        if (!mModel.HaveChangedFashion() && mGhostObj.Count > 0 && mGhostObj[0] != null)
        {
            isRealRaw = true;
            newGhost = GameObject.Instantiate(mGhostObj[0], pos, rotate);
        }
        else
        {
            newGhost = mModel.GetRawGameObjectCopy(out isRealRaw);
            if (newGhost != null)
            {
                var trans = newGhost.transform;
                trans.position = pos;
                trans.rotation = rotate;
                trans.localScale = new Vector3(0.667f, 0.667f, 0.667f);
                if (!isRealRaw)
                {
                    //相对固定的表现，但是每次duration重新生成、脚本挂接开销等性能稍差
                    RemoveAttachedGameObject(newGhost);
                }
            }
        }
        // Both paths register the ghost under ModelHierarchyManager's temporary root.
        ModelHierarchyManager.GetInstance().AddtoTempGameObjectRoot(newGhost);
        return newGhost;
    }

    /// <summary>
    /// Poses the ghost on layer 0 at the model's current clip and normalized time, then Update(0)
    /// applies that pose immediately without advancing time. AlwaysAnimate keeps culling from
    /// skipping the evaluation. Nothing happens if the ghost has no Animator or the clip length is
    /// not positive.
    /// </summary>
    private void SampleAnimationForGhost(GameObject newGhost)
    {
        Animator newAnimator = newGhost.GetComponent(typeof(Animator)) as Animator;
        if (newAnimator != null)
        {
            var curAniName = this.mModel.GetCurrentAnimationName();
            if (this.mModel.GetAnimateLength(curAniName) > 0)
            {
                var normalizedTime = this.mModel.GetCurrentAnimationNormalizedTime();
                newAnimator.Play(curAniName, 0, normalizedTime);
                newAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                newAnimator.Update(0);
            }
        }
    }

    /// <summary>
    /// Gathers every transform under the copy once and passes the same array to each removal pass.
    /// Entries destroyed by an earlier pass then compare equal to null under Unity's overload and
    /// are skipped.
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
    /// Searches only FX in the bone- and follow-based stick modes listed here, and leaves other
    /// modes in place. For each such FX, the first transform whose name equals its PSName exactly
    /// is destroyed, children included. DestroyImmediate removes it right away, so later lookups in
    /// tfs see it as null.
    /// </summary>
    private void RemoveFxFromGameObject(GameObject obj, List<AttachedFX> tmpList, Transform[] tfs)
    {
        //N级挂接fx也需要被删除，目前主角背部fx
        if (obj != null && tmpList != null && tmpList.Count > 0)
        {
            int cnt = tfs.Length;
            for (int i = 0; i < tmpList.Count; i++)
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
                        for (int j = 0;  j < cnt; j++)
                        {
                            if(tfs[j] != null && string.Equals(name, tfs[j].name, StringComparison.Ordinal))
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
    /// exactly that name, together with its children.
    /// </summary>
    private void RemoveBindGameObject(GameObject obj, Transform[] tfs)
    {
        int cnt = tfs.Length;
        foreach (var key in CommonConst.ModelBindBone)
        {
            for (int i = 0; i < cnt; i++)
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
    /// Makes each skinned mesh renderer of a ghost visible and translucent and records its material
    /// array. Reading materials yields per-renderer instances, so these edits leave the model's
    /// shared materials alone; DestroyGameObject later destroys these instances.
    /// </summary>
    private void GrabRender(GameObject obj)
    {
        Renderer[] meshArr;
        meshArr = obj.GetComponentsInChildren<SkinnedMeshRenderer>();

        //NOTE:目前主角每个render的rendermaterial数量一致
        if (mPerObjRenderCnt <= 0)
            mPerObjRenderCnt = meshArr.Length;

        for (var i = 0; i < meshArr.Length; ++i)
        {
            var materials = meshArr[i].materials;

            meshArr[i].enabled = true;
            for (var j = 0; j < materials.Length; j++)
            {
                var mat = materials[j];

                // The soul-model path swaps in one fixed shader. The other path asks ShaderManager
                // for a transparent version of each shader and sets cutoff 0.05 and intensity 1
                // where those properties exist.
                if (mUseSoulModel)
                {
                    mat.shader = mTranspartShader;
                }
                else
                {
                    var oldShader = mat.shader;
                    mat.shader = ShaderManager.GetInstance().GetTransparentVersion(oldShader);

                    if (mat.HasProperty(ShaderManager.CutOffId))
                    {
                        mat.SetFloat(ShaderManager.CutOffId, 0.05f);
                    }
                    if (mat.HasProperty(ShaderManager.IntensityId))
                    {
                        mat.SetFloat(ShaderManager.IntensityId, 1f);
                    }
                }
                // mColor's alpha is the starting value that the fade in OnUpdate subtracts from.
                mat.color = mColor;
            }

            this.mGhostRender.Add(materials);
        }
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
    /// Hides every live ghost, moves it to local position -10000 on each axis and pools it. It then
    /// forgets all material arrays without destroying them, since the pooled renderers still use
    /// them.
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
                go.transform.localPosition = new Vector3(-10000, -10000, -10000);
            }
            this.mGhostObj.Clear();
        }
        if (this.mGhostRender != null)
        {
            this.mGhostRender.Clear();
        }
    }

    /// <summary>
    /// Destroys live and pooled ghosts and the material instances recorded in mGhostRender.
    /// </summary>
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
    /// Stores the effect's settings. maxCount is truncated to int, so 3.9 gives 3, and the fade
    /// step is 1 / (max + 1); max 4 gives 0.2, so alpha 1 reaches the cutoff on the fifth fade.
    /// Resetting mPerObjRenderCnt makes the next ghost recount its renderers.
    /// </summary>
    public void SetArg(ModelObject m, bool useSoulModel, Color clr, float sampleInterval, float maxCount, float delayCloseTime)
    {
        this.mModel = m;
        this.mUseSoulModel = useSoulModel;
        this.mColor = clr;
        this.mSampleInterval = sampleInterval;
        this.mMaxCntGhostObj = (int)maxCount;
        this.mFalloffFactor = 1.0f / (this.mMaxCntGhostObj + 1);
        this.mDelayCloseTime = delayCloseTime;

        this.mPerObjRenderCnt = 0;
    }

    //open和close方法都需要对this.mGhostObj缓存一次
    public void Open()
    {
        // Pools any ghosts left from a previous run before starting.
        CacheGameObject();
        if (this.mModel != null)
        {
            this.enabled = true;
            mOpen = true;
            // Starting at minus one interval delays the first spawn until two intervals have
            // passed; with 0.03 that is about 0.06 seconds. Without a model the effect shuts down
            // at once.
            mCurSampleTime = -mSampleInterval * 1.0f;
        }
        else
        {
            RealClose();
        }
    }

    public void Close()
    {
        // Hides and pools ghosts at once and starts the close countdown; mModel stays set until
        // RealClose.
        CacheGameObject();

        mCurDelayTime = 0;
        mOpen = false;
    }

    /// <summary>
    /// Pools ghosts, disables the component and drops the model, so a later Open without SetArg
    /// comes straight back here.
    /// </summary>
    private void RealClose()
    {
        CacheGameObject();
        this.enabled = false;
        this.mModel = null;
    }

    /// <summary>
    /// Pooled ghosts and material instances are removed together with the component.
    /// </summary>
    private void OnDestroy()
    {
        DestroyGameObject();
    }
    #region some data
    public float mSampleInterval = 0.03f;
    
    /// <summary>
    /// Index 0 is the ghost that gets retired first and the one that gets cloned.
    /// </summary>
    private List<GameObject> mGhostObj = new List<GameObject>(8);
    private List<GameObject> mGhostObjCache = new List<GameObject>(8);
    /// <summary>
    /// One entry per ghost renderer, grouped by ghost in mGhostObj order.
    /// </summary>
    private List<Material[]> mGhostRender = new List<Material[]>(8);
    public float mFalloffFactor = 0.2f; 

    private float mDelayCloseTime = 1.5f;
    private Color mColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private ModelObject mModel;
    private float mCurSampleTime = 0.0f;
    private bool mOpen = false;
    private float mCurDelayTime = 0f;

    public int mMaxCntGhostObj = 3;

    private int mPerObjRenderCnt = 0;
    #endregion

    /// <summary>
    /// Fixed shader for the soul-model path, looked up through ShaderManager when the component is
    /// constructed.
    /// </summary>
    Shader mTranspartShader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/SoulModel", true);
    private bool mUseSoulModel = false;
    
}
