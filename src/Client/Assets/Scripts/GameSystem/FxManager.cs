/*
 * Wraps one effect GameObject and drives all of its particle systems, line and trail renderers,
 * animators, legacy animations and attached prefabs as a single effect. Cast collects those
 * components into cached arrays. Play, Stop, MyFxSetActive and the speed setters act on all of
 * them at once, and UnCast or Reset drop them again. While the real prefab is not ready, the
 * instance can hold a fake object; LoadResourceComplete later swaps in a pooled or cloned copy and
 * hands the fake to FxManager. Lifetime and attach time are worked out on first read and cached
 * until Reset. Quality tiers and UI-only parts are shown or hidden by matching child names against
 * suffixes that FxManager supplies.
 */
using System;
using DG.Tweening;
using LitJson;
using LuaInterface;
using UnityEngine;
using UnityEngine.Video;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ParticleInstance : Instance,IPooledObjSupporter
{
    /// <summary>
    /// -1 means no key assigned yet. PsKey fills it on first read, and Reset leaves it as is, so
    /// the key stays with this object across reuse.
    /// </summary>
    private int mPsKey = -1;
    #region private member
    private Animator[] mAnimator;
    private Animation[] mAnimation;
    /// <summary>
    /// Curve animations are looked up by Animation name in Play, so Animations those curves drive
    /// are not started directly.
    /// </summary>
    private NcCurveAnimation[] mAnimationCurve;
    private NcAttachPrefab[] mAnimationAttach;
    /// <summary>
    /// Filled only when the effect has Animators. Only the Animator branch of MyFxSetActive reads
    /// it.
    /// </summary>
    private Renderer[] mRender;
    private ParticleSystem[] mParticleSystem;
    private LineRenderer[] mLineRender;
    private TrailRenderer[] mTrailRender;
    private Camera mCamera;
    private ChainLightingFx mChainLightingFx;
    private ParticleTimeout mParticleTimeout;
    /// <summary>
    /// Cleared by SetScale, because scaling changes the particle systems in place.
    /// </summary>
    private bool mObjectCanCache = true;
    private FxHideStrategy mHideEffectStrategy = FxHideStrategy.NotHide;
    string mPSName;
    string mPSPoolName;
    int mLayer = CommonConst.EffectLayer;
    /// <summary>
    /// True while the instance holds a fake object. Play, SetLightningEffect and the UI toggles do
    /// nothing then, and LoadResourceComplete only acts while it is set.
    /// </summary>
    bool mIsUsingFakeObject = false;
    /// <summary>
    /// Set by Play and cleared by Stop. TryUpdatePlaySpeed pushes a new speed only while it is
    /// true.
    /// </summary>
    bool mPlaying = false;
    /// <summary>
    /// Negative means not yet computed. Reset sets it back to -1 so LifeTime recomputes for the
    /// next object.
    /// </summary>
    private float mMaxLifeTime = -1.0f;
    bool mIsHide = false;
    /// <summary>
    /// Cast raises this to the longest TrailRenderer.time, or sets it to 0 when there are no
    /// trails.
    /// </summary>
    float mDelayRemoveTime = 0.0f;
    LuaFunction mSucCallBack = null;
    private bool mCreateComplete = false;
    private bool mFroceLoop = false;
    private bool mIsIgnoreCount = false;
    private bool mIsUIEffect = false;
    private bool mIsUIEffectFitScale = false;
    private bool mReuseFromPool = false;
    private Vector3 mOriginAngle = Vector3.zero;
    /// <summary>
    /// Shared counter across all instances. Each new PsKey takes the next value, starting at 1.
    /// </summary>
    private static int hashIndex = 0;
    /// <summary>
    /// Shared scratch buffer for reading bursts in LifeTime. It grows to the largest burst count
    /// seen and never shrinks.
    /// </summary>
    private static ParticleSystem.Burst[] mBurstArray = new ParticleSystem.Burst[4];
    #endregion

    #region property
    public float DelayRemoveTime { get { return mDelayRemoveTime; } set { mDelayRemoveTime = value; } }
    /// <summary>
    /// Estimated play length in seconds, computed once and cached in mMaxLifeTime. A
    /// ParticleTimeout component wins outright and is not divided by play speed. Otherwise the
    /// largest particle-system estimate is taken together with any Animation clip length. Without
    /// particle systems, the longest Animation clip is used, and failing that the first Animator's
    /// current state length.
    /// </summary>
    public float LifeTime
    {
        get
        {
            if (mMaxLifeTime<0f)
            {
                mMaxLifeTime = 0.0f;
                if (mParticleTimeout)
                {
                    mMaxLifeTime = mParticleTimeout.Timeout;
                    return mMaxLifeTime;
                }
                if (mParticleSystem.Length > 0)
                {
                    for (int i = mParticleSystem.Length - 1; i >= 0; --i)
                    {
                        ParticleSystem ps = mParticleSystem[i];
                        float lifeTime = 0.0f;
                        // Per system: delay plus lifetime, plus every burst time plus a lifetime
                        // each, minus one lifetime, plus duration for non-looping systems that
                        // emit. Example: delay 0.5, lifetime 2, bursts at 0 and 1, duration 3,
                        // non-looping: 0.5+2 = 2.5, then 4.5, then 7.5, minus 2 gives 5.5, plus 3
                        // gives 8.5.
                        lifeTime += ps.startDelay;
                        lifeTime += ps.startLifetime;
                        int burstCount = ps.emission.burstCount;
                        if (burstCount > 0)
                        {
                            if (burstCount > mBurstArray.Length)
                            {
                                Array.Resize(ref mBurstArray, burstCount);
                            }
                            // Only the first burstCount entries are read. The buffer may be longer
                            // from an earlier, larger effect.
                            ps.emission.GetBursts(mBurstArray);
                            for (int bIdx = 0; bIdx < burstCount; bIdx++)
                            {
                                lifeTime += mBurstArray[bIdx].time;
                                lifeTime += ps.startLifetime;
                            }
                            lifeTime -= ps.startLifetime;
                        }
                        if (!ps.loop && ps.emissionRate >= 0.01f)
                        {
                            lifeTime += ps.duration;
                        }

                        if (lifeTime > mMaxLifeTime)
                        {
                            mMaxLifeTime = lifeTime;
                        }
                    }

                    for (int i = 0; i < mAnimation.Length; ++i)
                    {
                        Animation ani = mAnimation[i];
                        if (ani != null && ani.clip != null)
                        {
                            float animTime = ani.clip.length;
                            if (animTime > mMaxLifeTime)
                            {
                                mMaxLifeTime = animTime;
                            }
                        }
                    }
                }
                else if (mAnimation.Length > 0)
                {
                    for (int i = 0; i < mAnimation.Length; ++i)
                    {
                        Animation ani = mAnimation[i];
                        if (ani != null && ani.clip != null)
                        {
                            float animTime = ani.clip.length;
                            if (animTime > mMaxLifeTime)
                            {
                                mMaxLifeTime = animTime;
                            }
                        }
                    }
                }
                else if (mAnimator.Length > 0)
                {
                    // Failures are caught and logged, and the lifetime is left at 0.
                    try
                    {
                        mMaxLifeTime = mAnimator[0].GetCurrentAnimatorStateInfo(0).length;
                    }
                    catch
                    {
                        QLog.LogWarning("Get Animator length failed !!! fx = {0}", mPSName);
                    }
                }

                // A faster speed shortens the result: 8.5 s at speed 2 gives 4.25 s. Speed 0
                // leaves it undivided. A later SetPlaySpeed does not recompute the cached value.
                if (mPlaySpeed != 0f)
                {
                    mMaxLifeTime /= mPlaySpeed;
                }
            }
            return mMaxLifeTime;
        }
    }

    /// <summary>
    /// Assigned lazily from the static counter, so keys are unique per process and in order of
    /// first read.
    /// </summary>
    public int PsKey
    {
        get
        {
            if (mPsKey==-1)
            {
                mPsKey = (hashIndex += 1);
            }
            return mPsKey;
        }
    }

    public string PSPoolName
    {
        get { return mPSPoolName; }
        set { mPSPoolName = value; }
    }

    public string PSName
    {
        get { return mPSName; }
        set { mPSName = value; }
    }

    public bool IsUsingFakeObject
    {
        get { return mIsUsingFakeObject; }
        set { mIsUsingFakeObject = value; }
    }

    public bool IsCreateComplete
    {
        get { return mCreateComplete; }
        set { mCreateComplete = value; }
    }

    public bool IsIgnoreCount
    {
        get { return mIsIgnoreCount; }
        set { mIsIgnoreCount = value; }
    }

    public bool IsUIEffect
    {
        get { return mIsUIEffect; }
        set { mIsUIEffect = value; }
    }

    public bool IsUIEffectFitScale
    {
        get { return mIsUIEffectFitScale; }
        set { mIsUIEffectFitScale = value; }
    }


    public bool ReUseFromPool
    {
        get { return mReuseFromPool; }
        set { mReuseFromPool = value; }
    }

    public Vector3 OriginAngle
    {
        get
        {
            return mOriginAngle;
        }
    }
    /// <summary>
    /// Counts only systems currently playing. It returns 0 when no object is cast.
    /// </summary>
    public int ActiveParticleSystemCnt
    {
        get
        {
            int activeCnt = 0;
            if (mParticleSystem != null)
            {
                for (int i = 0; i < mParticleSystem.Length; i++)
                {
                    if (mParticleSystem[i].isPlaying)
                        activeCnt++;
                }
            }
            return activeCnt;
        }
    }
    /// <summary>
    /// Total live particles across playing systems only.
    /// </summary>
    public int ActiveParticleNumCnt
    {
        get
        {
            int activeNumCnt = 0;
            if (mParticleSystem != null)
            {
                for (int i = 0; i < mParticleSystem.Length; i++)
                {
                    if (mParticleSystem[i].isPlaying)
                        activeNumCnt += mParticleSystem[i].particleCount;
                }
            }

            return activeNumCnt;
        }
    }

    private float mMinAttachPrefabTIme = -1f;
    /// <summary>
    /// The largest positive attach-prefab delay plus 0.1 s, cached until Reset. Example: delays 0,
    /// 0.4 and 1.2 give 1.3. With no delayed attachments it is 0.
    /// </summary>
    public float AttachPrefabTime
    {
        get
        {
            if (mMinAttachPrefabTIme < 0f)
            {
                mMinAttachPrefabTIme = 0.0f;
                if (mAnimationAttach.Length > 0)
                {
                    for (int i = mAnimationAttach.Length - 1; i >= 0; --i)
                    {
                        NcAttachPrefab aniAttach = mAnimationAttach[i];
                        if (aniAttach.m_fDelayTime > 0)
                        {
                            float attachTime = aniAttach.m_fDelayTime + 0.1f;
                            if (attachTime > mMinAttachPrefabTIme)
                            {
                                mMinAttachPrefabTIme = attachTime;
                            }
                        }

                    }
                }
            }
            return mMinAttachPrefabTIme;
        }
    }

    #endregion

    #region IFx
    /// <summary>
    /// Hands the GameObject back through FxManager first, while the cached component arrays are
    /// still set, so Stop can deactivate it. Then it clears every per-object field so a pooled
    /// instance starts clean. The pending Lua callback is disposed rather than just dropped.
    /// </summary>
    public override void Reset()
    {
        SafeDestroyOrCacheObject();
        base.Reset();
        mPSName = string.Empty;
        mParticleSystem = null;
        mLineRender = null;
        mChainLightingFx = null;
        mTrailRender = null;
        mAnimator = null;
        mAnimation = null;
        mAnimationCurve = null;
        mAnimationAttach = null;
        mCamera = null;
        mRender = null;
        mIsUsingFakeObject = false;
        mPlaying = false;
        mMaxLifeTime = -1.0f;
        mIsHide = false;
        mCreateComplete = false;
        mObjectCanCache = true;
        if (mSucCallBack != null)
        {
            mSucCallBack.Dispose();
        }
        mSucCallBack = null;
        mFroceLoop = false;
        mDelayRemoveTime = 0.0f;
        mIsUIEffect = false;
        mIsUIEffectFitScale = false;
        mOriginAngle = Vector3.zero;
        mHideEffectStrategy = FxHideStrategy.NotHide;
        mPlaySpeed = 1f;
        mReuseFromPool = false;
        mMinAttachPrefabTIme = -1.0f;
    }

    /// <summary>
    /// Only releases the GameObject. Flags, callbacks and cached values are left as they are.
    /// </summary>
    public override void Dispose()
    {
        SafeDestroyOrCacheObject();
    }

    private void SafeDestroyOrCacheObject()
    {
        if (InstanceObject != null)
        {
            DestroyOrCacheObject();
        }
    }

    /// <summary>
    /// Stops and clears the effect first, then lets FxManager.DestroyParticleInstance decide
    /// whether the object is destroyed or pooled.
    /// </summary>
    public void DestroyOrCacheObject()
    {
        Stop();
        FxManager.GetInstance().DestroyParticleInstance(this);
    }

    public bool IsInstanceObjValid()
    {
        return InstanceObject != null;
    }

    public void SetObjectCanBeCache(bool canBeCache)
    {
        mObjectCanCache = canBeCache;
    }

    public void SetHideAdvanceEffect(FxHideStrategy strategy)
    {
        this.mHideEffectStrategy = strategy;
    }

    public FxHideStrategy GetHideAdvanceEffect()
    {
        return mHideEffectStrategy;
    }

    public bool ObjectCanBeCache()
    {
        return mObjectCanCache;
    }

    private void CanclePlayOnAwake()
    {
        if (InstanceObject != null)
        {
            if (mParticleSystem != null && mParticleSystem.Length > 0)
            {
                for (int i = 0; i < mParticleSystem.Length; i++)
                {
                    mParticleSystem[i].playOnAwake = false;
                }
            }
        }
    }

    /// <summary>
    /// After the base cast, it applies the quality-tier strategy only to fresh, real, non-UI
    /// objects. It hides UI-only parts on non-UI effects and records the starting rotation. It then
    /// caches the components the control methods need. Particles, lines, trails and the camera are
    /// taken from active children only, while animators, animations and attach prefabs include
    /// inactive ones.
    /// </summary>
    public override void Cast(GameObject go, bool destroyOldObject = true)
    {
        base.Cast(go, destroyOldObject);


        if (mObject != null)
        {
            if (!mIsUIEffect && !ReUseFromPool && !IsUsingFakeObject)
            {
                HandleHideEffectStrategy();
            }

            if (!mIsUIEffect)
            {
                OpenUiSpecialEffect(false);
            }
            //记录一下初始角度
            mOriginAngle = GetTransform().localEulerAngles;

            mParticleSystem = mObject.GetComponentsInChildren<ParticleSystem>(false);
            mLineRender = mObject.GetComponentsInChildren<LineRenderer>(false);
            mTrailRender = mObject.GetComponentsInChildren<TrailRenderer>(false);
            mAnimator = mObject.GetComponentsInChildren<Animator>(true);
            mAnimation = mObject.GetComponentsInChildren<Animation>(true);
            mAnimationCurve = mObject.GetComponentsInChildren<NcCurveAnimation>(true);
            mAnimationAttach = mObject.GetComponentsInChildren<NcAttachPrefab>(true);
            mCamera = mObject.GetComponentInChildren<Camera>(false);
            mParticleTimeout = mObject.GetComponent<ParticleTimeout>();
            // Renderers are gathered only for Animator effects, because MyFxSetActive toggles them
            // only in that branch.
            if (mAnimator.Length > 0)
            {
                mRender = mObject.GetComponentsInChildren<Renderer>(true);
            }
            ChainLightingFx[] fx = mObject.GetComponentsInChildren<ChainLightingFx>();
            if (fx.Length > 0)
            {
                mChainLightingFx = fx[0];
            }
            else
            {
                mChainLightingFx = null;
            }


            // A real UI effect starts hidden. resetPos is false so its placed position is kept.
            if (mIsUIEffect && !mIsUsingFakeObject)
            {
                MyFxSetActive(false, false);
            }
        }
        else
        {
            mParticleSystem = null;
            mLineRender = null;
            mChainLightingFx = null;
            mTrailRender = null;
            mAnimator = null;
            mAnimation = null;
            mAnimationCurve = null;
            mAnimationAttach = null;
            mRender = null;
        }
        // Trails need time to fade. The removal delay becomes the longest trail time: trails of
        // 0.3 s and 0.8 s give 0.8.
        if (mTrailRender != null && mTrailRender.Length > 0)
        {
            for (int i = 0; i < mTrailRender.Length; ++i)
            {
                if (mTrailRender[i].time > mDelayRemoveTime)
                {
                    mDelayRemoveTime = mTrailRender[i].time;
                }
            }
        }
        else
        {
            mDelayRemoveTime = 0.0f;
        }
    }
    /// <summary>
    /// Multiplies startSize in place, so calls compound: scaling by 2 twice gives 4x. The object is
    /// then marked as not cacheable.
    /// </summary>
    public void SetScale(float scale)
    {
        for (int i = 0; i < mParticleSystem.Length; i++)
        {
            mParticleSystem[i].startSize = mParticleSystem[i].startSize * scale;
        }
        SetObjectCanBeCache(false);
    }

    /// <summary>
    /// Any strategy other than the two hide levels, including NotHide, re-shows both tiers. This
    /// undoes hiding left on a reused object.
    /// </summary>
    private void HandleHideEffectStrategy()
    {
        if (mHideEffectStrategy == FxHideStrategy.HideHighLevel)
        {
            ParticleInstance.HideHighLevelEffect(mObject);
        }
        else if(mHideEffectStrategy == FxHideStrategy.HideMiddleLevel)
        {
            ParticleInstance.HideMiddelLevelEffect(mObject);
        }
        else
        {
            ShowAllLevelEffect();
        }
    }

    /// <summary>
    /// Deactivates active descendants whose names end with the high-level suffix. It also tells
    /// delay-created attach prefabs to apply the same strategy to parts they spawn later.
    /// </summary>
    public static void HideHighLevelEffect(GameObject gameObject)
    {
        string highLevelName = FxManager.GetInstance().HighLevelEffectPostFixName;
        string middleLevelName = FxManager.GetInstance().MidLevelEffectPostFixName;
        Transform[] childTransArray = gameObject.GetComponentsInChildren<Transform>(false);
        Transform childTrans;
        GameObject childGameObject;
        for (int i = 0, ilen = childTransArray.Length; i < ilen; ++i)
        {
            childTrans = childTransArray[i];
            childGameObject = childTrans.gameObject;
            if (childGameObject.activeSelf && childTrans.name.CustomEndsWith(highLevelName))
            {
                childGameObject.SetActive(false);
            }
            else if (!childGameObject.activeSelf && childTrans.name.CustomEndsWith(middleLevelName))
            {
                childGameObject.SetActive(true);
            }
        }
        NcAttachPrefab[] attachArr = gameObject.GetComponentsInChildren<NcAttachPrefab>(false);
        foreach (var item in attachArr)
        {
            if (item.IsDealyCreate())
            {
                item.SetHideMode(NcAttachPrefab.FxHideStrategy.HideHighLevel);
            }
        }
    }

    /// <summary>
    /// Lower tier than HideHighLevelEffect: both high- and middle-suffix descendants are
    /// deactivated, and delay-created attach prefabs get HideMiddleLevel.
    /// </summary>
    public static void HideMiddelLevelEffect(GameObject gameObject)
    {
        string highLevelName = FxManager.GetInstance().HighLevelEffectPostFixName;
        string middleLevelName = FxManager.GetInstance().MidLevelEffectPostFixName;
        Transform[] childTransArray = gameObject.GetComponentsInChildren<Transform>(false);
        Transform childTrans;
        GameObject childGameObject;
        for (int i = 0, ilen = childTransArray.Length; i < ilen; ++i)
        {
            childTrans = childTransArray[i];
            childGameObject = childTrans.gameObject;
            if (childGameObject.activeSelf)
            {
                if (childTrans.name.CustomEndsWith(highLevelName) || childTrans.name.CustomEndsWith(middleLevelName))
                {
                    childGameObject.SetActive(false);
                }
            }
        }
        NcAttachPrefab[] attachArr = gameObject.GetComponentsInChildren<NcAttachPrefab>(false);
        foreach (var item in attachArr)
        {
            if (item.IsDealyCreate())
            {
                item.SetHideMode(NcAttachPrefab.FxHideStrategy.HideMiddleLevel);
            }
        }
    }

    /// <summary>
    /// Stops and disables every legacy Animation under the object, inactive ones included.
    /// </summary>
    public static void DisableAllAnimation(GameObject gameObject)
    {
        Animation[] anims = gameObject.GetComponentsInChildren<Animation>(true);
        if (anims != null)
        {
            for (int i = 0; i < anims.Length; ++i)
            {
                anims[i].Stop();
                anims[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Only direct children of the root are checked, unlike the hide methods, which walk the whole
    /// active hierarchy.
    /// </summary>
    private void ShowAllLevelEffect()
    {
        string highLevelName = FxManager.GetInstance().HighLevelEffectPostFixName;
        string middleLevelName = FxManager.GetInstance().MidLevelEffectPostFixName;
        Transform topTransform = mObject.transform;
        int count = topTransform.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform childTrans = topTransform.GetChild(i);
            GameObject childGameObject = childTrans.gameObject;
            if (!childGameObject.activeSelf)
            {
                if (childTrans.name.CustomEndsWith(highLevelName) || childTrans.name.CustomEndsWith(middleLevelName))
                {
                    childGameObject.SetActive(true);

                }
            }
        }
    }


    /// <summary>
    /// Detaches the object via the base class and drops all cached component arrays, so later calls
    /// see no components.
    /// </summary>
    public override GameObject UnCast()
    {
        GameObject go = base.UnCast();
        mParticleSystem = null;
        mLineRender = null;
        mChainLightingFx = null;
        // Trail points are cleared before the references are dropped, so the detached object does
        // not keep its old trail.
        if(mTrailRender != null)
        {
            for (int i = mTrailRender.Length - 1; i >= 0; --i)
            {
                if(mTrailRender[i] != null)
                {
                    mTrailRender[i].Clear();
                }
            }
        }
        mTrailRender = null;
        mAnimator = null;
        mAnimation = null;
        mAnimationCurve = null;
        mAnimationAttach = null;
        mRender = null;
        mIsUsingFakeObject = false;
        return go;
    }
    #endregion

    #region function
    /// <summary>
    /// With forceCreate, a missing AudioSource is added to the root. Without it, null is returned.
    /// Null is also returned when no object is cast.
    /// </summary>
    public AudioSource GetAudioSource(bool forceCreate = true)
    {
        if (InstanceObject == null) return null;

        AudioSource ibs = InstanceObject.GetComponent<AudioSource>();

        if (ibs == null && forceCreate)
        {
            ibs = InstanceObject.AddComponent<AudioSource>();
        }

        return ibs;
    }
    /// <summary>
    /// Does nothing for a missing or fake object. Speeds are applied before each component starts.
    /// restart clears existing particles first, so the effect begins empty instead of continuing.
    /// startTime is not read here.
    /// </summary>
    public void Play(float startTime = 0, bool restart = false)
    {
        if (mObject == null)
            return;

        if (IsUsingFakeObject)
        {
            return;
        }

        MyFxSetActive(true);

        if (!mObject.activeSelf)
        {
            mObject.SetActive(true);
        }

        #region animator

        if (mAnimator != null)
        {
            for (int i = 0; i < mAnimator.Length; ++i)
            {
                mAnimator[i].speed = mPlaySpeed;
            }
        }

        #endregion
        #region animation

        if (mAnimation != null)
        {
            for (int i = 0; i < mAnimation.Length; ++i)
            {
                Animation ani = mAnimation[i];

                if (null != ani.clip)
                {
                    // The clip's own AnimationState carries the speed. A clip with no matching
                    // state is left at its current speed.
                    AnimationState state = ani[ani.clip.name];
                    if (null != state)
                    {
                        state.speed = mPlaySpeed;
                    }
                }
                // An Animation is started here only if no curve animation refers to it by name, it
                // is not named "clone", and no attach prefab plays it.
                bool played = true;
                for (int curveIdx = 0; curveIdx < mAnimationCurve.Length; curveIdx++)
                {
                    if (mAnimationCurve[curveIdx].GetCurveInfo(ani.name) != null)
                    {
                        played = false;
                        break;
                    }
                }
                if (played)
                {
                    if (ani.name == "clone")
                    {
                        played = false;
                        continue;
                    }
                    for (int attachIdx = 0; attachIdx < mAnimationAttach.Length; ++attachIdx)
                    {
                        if (mAnimationAttach[attachIdx].IsPlayAnimationByAttach(ani.name))
                        {
                            played = false;
                            break;
                        }
                    }
                }
                if (played)
                {
                    ani.Play();                    
                }
            }
        }

        #endregion

        if (mParticleSystem != null)
        {
            for (int i = mParticleSystem.Length - 1; i >= 0; --i)
            {
                if (restart)
                    mParticleSystem[i].Clear(false);
                mParticleSystem[i].playbackSpeed = mPlaySpeed;
                mParticleSystem[i].Play(false);
                // Force-loop is applied after Play and stays set on the object.
                if (mFroceLoop)
                    mParticleSystem[i].loop = true;
            }
        }
        // Marks the effect as playing so later SetPlaySpeed calls reach the running components.
        mPlaying = true;
    }
    /// <summary>
    /// Adjusts the height of POSITION-type EffectChangeTrans parts with a positive distance. The
    /// height follows the terrain difference between the parent point and the point at that
    /// distance along angle_use. With angle 0 and part angle 0, angle_use is 90, so the offset is
    /// (0, distance) in x and z. The method returns true when any EffectChangeTrans exists, even if
    /// none was adjusted.
    /// </summary>
    public bool ChangeTrans(Vector3 parent_pos, float angle)
    {
        float parentHeight = TerrainHelper.GetInstance().GetNowPosHeight(parent_pos.x, parent_pos.z);

        EffectChangeTrans[] etc = mObject.GetComponentsInChildren<EffectChangeTrans>(true);
        for (int i = 0; i < etc.Length; ++i)
        {
            if (etc[i].effectchange == EffectChangeTrans.EffectChange.POSITION && etc[i].distance > 0.0f)
            {
                float angle_use = 90 - angle - etc[i].angle;
                float x = Mathf.Cos(Mathf.PI / 180.0f * (angle_use)) * etc[i].distance;
                float z = Mathf.Sin(Mathf.PI / 180.0f * (angle_use)) * etc[i].distance;

                float nowHeight = TerrainHelper.GetInstance().GetNowPosHeight(parent_pos.x + x, parent_pos.z + z);

                etc[i].ChangeHeight(nowHeight - parentHeight);
            }
        }
        if (etc.Length > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Deactivates and, in the Animator branch, resets Pos to zero through MyFxSetActive's default
    /// resetPos.
    /// </summary>
    public void Stop()
    {
        MyFxSetActive(false);
        mPlaying = false;
    }
    /// <summary>
    /// Turns only the emission modules on or off. Particles already alive keep playing.
    /// </summary>
    public void EnableEmission(bool flag)
    {
        if (mObject == null)
            return;

        if (mParticleSystem != null)
        {
            for (int i = mParticleSystem.Length - 1; i >= 0; --i)
            {
                if (mParticleSystem[i] != null)
                {
                    ParticleSystem.EmissionModule em = mParticleSystem[i].emission;
                    em.enabled = flag;
                }
            }
        }
    }
    public void Pause()
    {
        if (mObject == null)
            return;

        if (mParticleSystem != null)
        {
            for (int i = mParticleSystem.Length - 1; i >= 0; --i)
            {
                if (mParticleSystem[i] != null)
                    mParticleSystem[i].Pause();
            }
        }
    }
    /// <summary>
    /// Play on a paused system continues from where it paused.
    /// </summary>
    public void Resume()
    {
        if (mObject == null)
            return;

        if (mParticleSystem != null)
        {
            for (int i = mParticleSystem.Length - 1; i >= 0; --i)
            {
                if (mParticleSystem[i] != null)
                    mParticleSystem[i].Play();
            }
        }
    }
    /// <summary>
    /// The layer is stored even without an object, so LoadResourceComplete can apply it to the real
    /// object later. Children are only relayered when the root's layer differs.
    /// </summary>
    public override void SetLayer(int layer)
    {
        mLayer = layer;
        if (mObject == null)
            return;
        if (mObject.layer == layer)
            return;
        ObjectCommon.SetObjectAndChildrenLayer(mObject, layer, CommonConst.UINormalLayer);
    }

    /// <summary>
    /// Always turns the root. Unless onlyParent is set, each particle system's transform is also
    /// turned to face the target.
    /// </summary>
    public void LookAtTarget(Vector3 worldPosTarget, bool onlyParent)
    {
        InstanceObject.transform.LookAt(worldPosTarget);

        if (!onlyParent && mParticleSystem != null)
        {
            for (int i = mParticleSystem.Length - 1; i >= 0; --i)
            {
                mParticleSystem[i].transform.LookAt(worldPosTarget);
            }
        }
    }
#endregion
#region lighting
    /// <summary>
    /// Does nothing until the real object is loaded. A LineRenderer and a ChainLightingFx are added
    /// to the root when missing, and the chain target is always set. Colour, widths and noise are
    /// passed only when segmentFac is positive.
    /// </summary>
    public void SetLightningEffect(Vector3 dstPos, Transform targetTra, Vector3 offset, Color clr = default(Color), float startWidth = 0, float endWidth = 0, int segmentFac = 0, float noiseFac = 0)
    {
        if (!IsCreateComplete || mObject == null || mIsUsingFakeObject)
        {
            return;
        }
        if (mLineRender == null || mLineRender.Length == 0)
        {
            mLineRender = new LineRenderer[] { InstanceObject.AddComponent(typeof(LineRenderer)) as LineRenderer };
        }
        if (mChainLightingFx == null)
        {
            mChainLightingFx = InstanceObject.AddComponent(typeof(ChainLightingFx)) as ChainLightingFx;
        }
        mChainLightingFx.SetChainTarget(dstPos, targetTra, offset);

        if (segmentFac > 0)
        {
            mChainLightingFx.SetChainArg(clr, startWidth, endWidth, segmentFac, noiseFac);

        }
    }
#endregion

#region IResourceObject

    /// <summary>
    /// Acts only while a fake object is held. It takes a pooled copy by pool name, or clones the
    /// template by name if the pool has none. It swaps that copy in and returns the fake to
    /// FxManager's fake pool. Names are read from the particleInstance argument, not from this
    /// instance. On failure the fake stays in place and an error is logged.
    /// </summary>
    public void LoadResourceComplete(ParticleInstance particleInstance)
    {

        if (!mIsUsingFakeObject || InstanceObject == null)
        {
            return;
        }
        string nameString = particleInstance.PSName;

        GameObject ob = FxManager.GetInstance().GetGameObjectFromPool(particleInstance.PSPoolName);
        if (ob == null)
        {
            ob = FxManager.GetInstance().CloneFromTemplate(nameString);
        }

        if (ob != null)
        {
            // A non-default layer set on the fake wins over the stored mLayer. Either way, the new
            // object and its children get the chosen layer.
            if (InstanceObject.layer != CommonConst.DefaultLayer)
            {
                mLayer = InstanceObject.layer;
            }
            ObjectCommon.SetObjectAndChildrenLayer(ob, mLayer, CommonConst.UINormalLayer);
            mIsUsingFakeObject = false;
            GameObject tmpObj = ReplaceInstanceObject(ob);

            FxManager.GetInstance().AddFakeGameObjectToPool(tmpObj);


            FxManager.GetInstance().AddActiveParticleCount(nameString, particleInstance);

            // Set only after the swap, so methods gated on IsCreateComplete now run on the real
            // object.
            IsCreateComplete = true;
            if (StatHelper.Instance().GetOpenLogDebug())
            {
                QLog.LogDebug(string.Format("ParticleInstance LoadResourceComplete name {0}  instance partical over ", nameString));
            }
        }
        else
        {
            QLog.LogError("Error:Load effect failed! name: {0}", nameString);
        }
    }

    

#endregion
#region IFx

    public bool IsHide()
    {
        return mIsHide;
    }

    /// <summary>
    /// Goes through the base SetActive, not MyFxSetActive, so components keep their state and Pos
    /// is not reset.
    /// </summary>
    public void SetHideObject(bool hide)
    {
        mIsHide = hide;
        SetActive(!hide);
    }

    /// <summary>
    /// A UI effect is marked visible before the callback runs. The callback is one-shot and
    /// disposed after its call.
    /// </summary>
    public void CallLuaSucCallBack()
    {
        if (IsUIEffect)
        {
            mIsHide = false;
        }
        if (mSucCallBack != null)
        {
            mSucCallBack.Call();
            // Checked again because the Lua call can re-enter this instance, for example through
            // Reset, which disposes and nulls the field.
            if (mSucCallBack != null)
            {
                mSucCallBack.Dispose();
                mSucCallBack = null;
            }
        }
    }

    /// <summary>
    /// A previously registered callback is disposed before being replaced, so only the latest one
    /// runs.
    /// </summary>
    public void RegisterLuaSucCB(LuaFunction cb)
    {
        if (mSucCallBack != null)
        {
            mSucCallBack.Dispose();
        }
        mSucCallBack = cb;
    }

    public void SetForceLoop(bool loop)
    {
        mFroceLoop = loop;
    }

    /// <summary>
    /// Without Animators, only the root and the legacy Animations are toggled. With Animators,
    /// every cached component is toggled. Particle systems are stopped and cleared when hiding, and
    /// Pos goes to zero if resetPos is set.
    /// </summary>
    public void MyFxSetActive(bool active, bool resetPos = true)
    {
        if (mObject == null)
            return;
        mIsHide = !active;
        mObject.SetActive(active);
        if (mAnimator == null || mAnimator.Length == 0)
        {
            if (mAnimation != null)
            {
                for (int i = 0; i < mAnimation.Length; ++i)
                {
                    if (!active)
                    {
                        mAnimation[i].Stop();
                    }
                    mAnimation[i].enabled = active;
                }
            }
        }
        else
        {
            if (mCamera != null)
            {
                mCamera.enabled = active;
            }
            if (mParticleSystem != null)
            {
                for (int i = mParticleSystem.Length - 1; i >= 0; --i)
                {
                    if (mParticleSystem[i] != null)
                    {
                        if (!active)
                        {
                            mParticleSystem[i].Stop();
                            mParticleSystem[i].Clear();
                        }
                        ParticleSystem.EmissionModule em = mParticleSystem[i].emission;
                        em.enabled = active;
                    }
                }
            }
            if (mChainLightingFx != null)
            {
                mChainLightingFx.enabled = active;
            }
            if (mLineRender != null)
            {
                for (int i = 0; i < mLineRender.Length; ++i)
                {
                    if (mLineRender[i] != null)
                        mLineRender[i].enabled = active;
                }
            }
            if (mTrailRender != null)
            {
                for (int i = mTrailRender.Length - 1; i >= 0; --i)
                {
                    if (mTrailRender[i] != null)
                        mTrailRender[i].enabled = active;
                }
            }
            if (mAnimator != null)
            {
                for (int i = 0; i < mAnimator.Length; ++i)
                {
                    mAnimator[i].enabled = active;
                }
            }
            if (mAnimation != null)
            {
                for (int i = 0; i < mAnimation.Length; ++i)
                {
                    if (!active)
                    {
                        mAnimation[i].Stop();
                    }
                    mAnimation[i].enabled = active;
                }
            }
            if (mRender != null)
            {
                for (int i = 0; i < mRender.Length; ++i)
                {
                    mRender[i].enabled = active;
                }
            }
            if (!active && resetPos)
            {
                Pos = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Default 1. Read by LifeTime, Play and TryUpdatePlaySpeed, and set back to 1 by Reset.
    /// </summary>
    private float mPlaySpeed = 1f;
    /// <summary>
    /// Changes smaller than float epsilon are ignored. Otherwise the new speed is stored and, if
    /// playing, pushed to the running components.
    /// </summary>
    public void SetPlaySpeed(float speed)
    {
        if (Mathf.Abs(mPlaySpeed - speed) > Mathf.Epsilon)
        {
            mPlaySpeed = speed;

            TryUpdatePlaySpeed();
        }
    }

    /// <summary>
    /// Same speed application as in Play but without starting anything, so a running effect changes
    /// speed in place.
    /// </summary>
    private void TryUpdatePlaySpeed()
    {
        if (mPlaying)
        {
            if (mObject == null)
                return;

            if (IsUsingFakeObject)
            {
                return;
            }

            #region animator
            if (mAnimator != null)
            {
                for (int i = 0; i < mAnimator.Length; ++i)
                {
                    mAnimator[i].speed = mPlaySpeed;
                }
            }

            #endregion
            #region animation
            if (mAnimation != null)
            {
                for (int i = 0; i < mAnimation.Length; ++i)
                {
                    Animation ani = mAnimation[i];

                    if (null != ani.clip)
                    {
                        AnimationState state = ani[ani.clip.name];
                        if (null != state)
                        {
                            state.speed = mPlaySpeed;
                        }
                    }
                }
            }
            #endregion
            if (mParticleSystem != null)
            {
                for (int i = mParticleSystem.Length - 1; i >= 0; --i)
                {
                    mParticleSystem[i].playbackSpeed = mPlaySpeed;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Only direct children whose names match nodeName exactly are moved to the distortion layer.
    /// The screen distortion is started once, and only if at least one child matched.
    /// </summary>
    public void SetMaskDistortionEffect(string nodeName,float timeFactor, float strength, float delayTime, float duration, bool useAlphaMask , string noiseTexture , float maskDownSample , float mainDownSample)
    {
        if (IsCreateComplete && mObject!=null && !mIsUsingFakeObject)
        {
            Transform topTrans = mObject.transform;
            int count = topTrans.childCount;
            bool isFind = false;
            for (int i = 0; i < count; i++)
            {
                Transform childTrans = topTrans.GetChild(i);
                GameObject childObj = childTrans.gameObject;
                if (childTrans.name.Equals(nodeName, StringComparison.Ordinal))
                {
                    childObj.layer = MaskScreenDistortionEffect.SPECIALlAYER;
                    isFind = true;
                }
            }

            if(isFind)
            {
                ImageEffectManager.MaskScreenDistortionEffect(true, timeFactor, strength, delayTime, duration, useAlphaMask, noiseTexture, maskDownSample, mainDownSample);
            }

        }
    }

    /// <summary>
    /// Opening searches inactive children too, so hidden UI-only parts can be found and turned on.
    /// Closing only needs the active ones.
    /// </summary>
    public void OpenUiSpecialEffect(bool is_open)
    {
        if (mObject!=null && !mIsUsingFakeObject)
        {
            string UISpecialEffectPostFixName = FxManager.GetInstance().UISpecialEffectPostFixName;
            if (is_open)
            {
                Transform[] childTransArray = mObject.GetComponentsInChildren<Transform>(true);
                Transform childTrans;
                GameObject childGameObject;
                for (int i = 0, ilen = childTransArray.Length; i < ilen; ++i)
                {
                    childTrans = childTransArray[i];
                    childGameObject = childTrans.gameObject;
                    if (!childGameObject.activeSelf && childTrans.name.CustomEndsWith(UISpecialEffectPostFixName))
                    {
                        childGameObject.SetActive(true);
                    }
                }
            }
            else
            {
                Transform[] childTransArray = mObject.GetComponentsInChildren<Transform>(false);
                Transform childTrans;
                GameObject childGameObject;
                for (int i = 0, ilen = childTransArray.Length; i < ilen; ++i)
                {
                    childTrans = childTransArray[i];
                    childGameObject = childTrans.gameObject;
                    if (childGameObject.activeSelf && childTrans.name.CustomEndsWith(UISpecialEffectPostFixName))
                    {
                        childGameObject.SetActive(false);
                    }
                }
            }
        }
    }

    #region DoNotToLua
    /// <summary>
    /// Kept out of the Lua bindings. It returns the first cached Animator and expects at least one
    /// to exist.
    /// </summary>
    [DoNotToLua()]
    public Animator GetAnimator()
    {
        return mAnimator[0];
    }

    [DoNotToLua()]
    public ParticleSystem[] GetParticleSystemList()
    {
        return mParticleSystem;
    }

    [DoNotToLua()]
    public LineRenderer[] GetLineRendererList()
    {
        return mLineRender;
    }

    [DoNotToLua()]
    public TrailRenderer[] GetTrailRendererList()
    {
        return mTrailRender;
    }

    [DoNotToLua()]
    public ChainLightingFx GetChainLightingFx()
    {
        return mChainLightingFx;
    }

    [DoNotToLua()]
    public GameObject GetGO()
    {
        return mObject;
    }
    #endregion
}
