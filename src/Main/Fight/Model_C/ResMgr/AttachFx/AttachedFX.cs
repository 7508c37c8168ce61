/*
 * Wraps one pooled particle instance that FxManager creates and attaches to a ModelObject in the
 * way its stick mode asks: spawned at a world point, parented to a bone or to the model root, or
 * moved by hand each frame. Create must run first. It copies the build info, picks the spawn
 * position and parent, and returns false when no instance was made. After that the owner calls
 * Update every frame. Update fires the Lua and C# success callbacks once the instance finishes
 * loading, counts down the play delay, plays, re-applies the model transform once if the first try
 * failed, and applies per-mode follow behaviour. IsTimeOut tells the owner when the effect's
 * lifetime has passed, and Clear hands the instance back to FxManager.
 */
using UnityEngine;
using System;
using LuaInterface;
public class AttachedFX : System.IDisposable, IPooledObjSupporter
{
    public enum TAttachedFxType
    {
        AnimFx,
        StaticFx,
        DynamicFx,
        PlayOnceFx,
        None
    }

    [DoNotToLua]
    public ParticleInstance FX;
    /// <summary>
    /// Private copy filled by Clone in Create, so the caller's build info can be reused. Create may
    /// switch its Mode to Follow when the bone is missing, and Update switches PartFollow to Spawn
    /// once the break time ends.
    /// </summary>
    private FxStickMode StickMode;
    private Vector3 SpawnPos;

    private TAttachedFxType mFxType;
    private float SpawnTime;
    /// <summary>
    /// Absolute Time.time after which IsTimeOut reports true; set in CalcTimeOut when playback
    /// starts.
    /// </summary>
    private float TimeOutDate;
    private Vector3 Offset;
    /// <summary>
    /// Remaining delay in seconds, reduced by Time.deltaTime in TryStartPlay until it reaches zero
    /// or below; Play then sets it to -1.
    /// </summary>
    private float mPlayDelay;
    private float mPlayForwardTime;
    /// <summary>
    /// Countdown used only by PartFollow; when it reaches zero the effect is unparented and left in
    /// place.
    /// </summary>
    private float mBreakTime;
    private bool mIsPlaying;
    /// <summary>
    /// Guards the Lua success callback so it fires only once per Reset.
    /// </summary>
    private bool mHasCalledLuaCB;
    private bool mForceCreate;

    private bool mIgnoreCount;

    /// <summary>
    /// World rotation re-applied every Update in UserBoneNoRotation mode, so the bone's rotation
    /// never turns the effect; SetRotate, SetRotateZ and SetAbsoluteZ store new values here.
    /// </summary>
    private Vector3 mFixedEulerAngle;
    private ModelObject mModelParent;

    private bool mIsHided;

    /// <summary>
    /// Shared static build info that callers can refill and pass to Create; Create copies what it
    /// needs, so refilling it afterwards does not affect effects already created.
    /// </summary>
    public static AttachFxBuildInfo mStaticBuildInfo = new AttachFxBuildInfo();

    /// <summary>
    /// Absolute time after which a failed ChangeTrans from Play is retried once in Update; 0 means
    /// no retry is scheduled.
    /// </summary>
    private float BeforeAttachPrefabTime = 0;

    /// <summary>
    /// True when no retry is pending. Play clears it only when ChangeTrans fails and a positive
    /// attach time exists, and Update sets it back after the retry.
    /// </summary>
    private bool mIsChangeTrans = true;

    [DoNotToLua]
    public mSuccessCallBack mSuccCallBack;

    [DoNotToLua]
    public AttachedFX()
    {
        StickMode = new FxStickMode();

        Reset();
        Clear();
    }

    [DoNotToLua]
    public void Reset()
    {
        SpawnPos.Set(0f, 0f, 0f);
        mFxType = TAttachedFxType.None;
        SpawnTime = 0f;
        TimeOutDate = 0f;
        mPlayDelay = 0f;
        mPlayForwardTime = 0f;
        mBreakTime = 0f;
        mIsPlaying = false;
        mHasCalledLuaCB = false;
        mForceCreate = false;
        mFixedEulerAngle = Vector3.zero;
        mModelParent = null;

        mIsHided = false;

        BeforeAttachPrefabTime = 0;

        mIsChangeTrans = true;
    }

    [DoNotToLua]
    public void Dispose()
    {
        Clear();
    }

    [DoNotToLua]
    public void Clear()
    {
        if (FX != null)
        {
            if (FX.InstanceObject != null)
            {
                FX.InstanceObject.transform.parent = null;
            }
            FX.DestroyOrCacheObject();
            FX = null;
        }
    }

    [DoNotToLua]
    public bool Create(ModelObject parent, AttachFxBuildInfo buildInfo)
    {
        mModelParent = parent;
        mPlayDelay = buildInfo.PlayDelay;
        mPlayForwardTime = buildInfo.PlayForwardTime;
        mBreakTime = buildInfo.BreakTime;
        StickMode.Clone(buildInfo.StickMode);
        // Offset is a working copy; BoxColiderTop raises its y without changing StickMode.Offset.
        Offset = StickMode.Offset;
        mFxType = buildInfo.FxType;

        switch (StickMode.Mode)
        {
            case FxStickMode.TStickMode.Spawn:
            case FxStickMode.TStickMode.FollowNoRotation:
            case FxStickMode.TStickMode.SpawnNoPerspective:
            case FxStickMode.TStickMode.FollowNoRotationNoPerspective:
            case FxStickMode.TStickMode.SpawnNoRotation:
                // These modes are never parented. Spawn modes stay where they were created, and
                // the FollowNoRotation modes are repositioned by Update each frame.
                SpawnPos = parent.GetPosition() + Offset;
                FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy,false, buildInfo.pri);
                break;

            case FxStickMode.TStickMode.UserBone:
            case FxStickMode.TStickMode.UserBoneNoRotation:
            case FxStickMode.TStickMode.UserBoneFixedZeroRotation:
            case FxStickMode.TStickMode.UserBoneNoFixedLocalScale:
                // With no loaded model instance, no bone can be looked up, so the effect falls
                // back to a world spawn at the model position plus the offset.
                if (parent.GetInstance() == null || parent.GetInstance().InstanceObject == null)
                {
                    SpawnPos = parent.GetPosition() + Offset;
                    FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy,false, buildInfo.pri);
                }
                else
                {
                    Transform boneTor = parent.GetInstance().GetBoneByName(StickMode.BoneName, false);
                    if (boneTor != null)
                    {
                        // The spawn point is the bone's world position plus the offset.
                        // UserBoneNoFixedLocalScale is parented with Parent, and the other bone
                        // modes with ParentFixedScale.
                        SpawnPos = Offset + boneTor.position;
                        FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy, false, buildInfo.pri); 
                        if (FX != null)
                        {
                            if(StickMode.Mode == FxStickMode.TStickMode.UserBoneNoFixedLocalScale)
                            {
                                FX.Parent(boneTor, Offset);
                            }
                            else
                            {
                                FX.ParentFixedScale(boneTor, Offset);
                            }
                        }
                    }
                    else
                    {
                        QLog.LogWarning("Not find stick bone, stickBone={0}, sceneKey={1}, fxName={2}", StickMode.BoneName, parent.GetSceneKey(), buildInfo.PSName);
                        // A missing bone downgrades the effect to Follow on the model root, so
                        // later TryStartPlay and Update calls treat it as a plain follow effect.
                        StickMode.Mode = FxStickMode.TStickMode.Follow;
                        FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy,false, buildInfo.pri);
                        if (FX != null)
                        {
                            FX.Parent(parent.GetInstance().GetTransform(), Offset);
                        }
                    }
                }
                break;

            case FxStickMode.TStickMode.Follow:
            case FxStickMode.TStickMode.PartFollow:
            case FxStickMode.TStickMode.FollowFixedLocalScale:
                // These modes create an instance only when the model's instance object is loaded;
                // unlike the other branches they have no world-position fallback.
                if (parent.GetInstance() != null && parent.GetInstance().InstanceObject != null)
                {
                    FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy, false, buildInfo.pri);
                    if (FX != null)
                    {
                        if (StickMode.Mode == FxStickMode.TStickMode.FollowFixedLocalScale) {
                            FX.ParentFixedScale(parent.GetInstance().GetTransform(), Offset);
                        }
                        else {
                            FX.Parent(parent.GetInstance().GetTransform(), Offset);
                        }
                    }
                }
                
                break;

            case FxStickMode.TStickMode.BoxColiderTop:
                if (parent.GetInstance() == null || parent.GetInstance().InstanceObject == null)
                {
                    SpawnPos = parent.GetPosition() + Offset;
                    FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy, false, buildInfo.pri);
                }
                else
                {
                    BoxCollider boxCollider = parent.GetInstance().Boxcollider;
                    if (boxCollider != null)
                    {
                        // The collider's local height is added to the offset. For example, an
                        // offset y of 0.5 and a size.y of 2 give 2.5, which is used both for the
                        // spawn point and for the local offset under the model.
                        Offset.y += boxCollider.size.y;
                    }

                    SpawnPos = parent.GetPosition() + Offset;
                    FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(buildInfo.PSName, SpawnPos, buildInfo.FxWeight, buildInfo.SucCallBack, buildInfo.ForceCreate, buildInfo.HideFxStrategy,false, buildInfo.pri);
                    if (FX != null)
                    {
                        FX.Parent(parent.GetInstance().GetTransform(), Offset);
                    }
                }
                break;
        }

        if (FX == null)
            return false;

        if (mFxType == TAttachedFxType.StaticFx)
        {
            // Static effects are forced to loop, so they keep playing while attached.
            FX.SetForceLoop(true);
        }

        // Only FightingHideEffectLayer is kept as given; any other LayerType, including the
        // default from AttachFxBuildInfo.Reset, puts the effect on AttachEffectLayer.
        if (buildInfo.LayerType == CommonConst.FightingHideEffectLayer) {
            FX.SetLayer(CommonConst.FightingHideEffectLayer);
        }
        else {
            FX.SetLayer(CommonConst.AttachEffectLayer);
        }

        return true;
    }

    /// <summary>
    /// Runs from Update while the effect is not hidden, and does nothing once mIsPlaying is set.
    /// With a 0.2 s delay at 60 fps, about 12 frames pass before Play; during them an already
    /// active instance is kept stopped.
    /// </summary>
    public void TryStartPlay()
    {
        // 控制延时播放
        if (!mIsPlaying)
        {
            mPlayDelay -= Time.deltaTime;

            if (mPlayDelay <= 0)
            {
                // 这里进行eulerangles的设定是因为fx可能存在再parentfixedscale发生的transform的parent变换
                // 需要在Particleitem中播放前进行随parent变换的面向位置的变换
                if (FX != null)
                {
                    // The facing is set just before play from the model's wanted angle.
                    // NoPerspective variants use the angle without adjustment, and
                    // UserBoneFixedZeroRotation zeroes rotation relative to the bone.
                    if (StickMode.Mode == FxStickMode.TStickMode.Spawn || StickMode.Mode == FxStickMode.TStickMode.FollowNoRotation)
                    {
                        FX.GetTransform().eulerAngles = mModelParent.GetWantedEulerAngle();
                    }
                    else if (StickMode.Mode == FxStickMode.TStickMode.SpawnNoPerspective || StickMode.Mode == FxStickMode.TStickMode.FollowNoRotationNoPerspective)
                    {
                        FX.GetTransform().eulerAngles = mModelParent.GetWantedEulerAngleWithoutAdjustAngle();
                    }
                    else if (StickMode.Mode == FxStickMode.TStickMode.UserBoneFixedZeroRotation)
                    {
                        FX.GetTransform().localEulerAngles = Vector3.zero;
                    }
                }

                Play();
            }
            else
            {
                if (FX != null && FX.IsActive())
                {
                    FX.Stop();
                }
            }
        }
    }
    /// <summary>
    /// Starts playback from mPlayForwardTime and computes the time-out and retry times while
    /// mPlayDelay still holds the leftover delay, which is zero or slightly negative. For example,
    /// a leftover of -0.01 gives a time-out of now - 0.01 + LifeTime. It then tries to move the
    /// effect to the model's position and orientation.
    /// </summary>
    private void Play()
    {
        if (FX != null)
        {
            FX.Play(mPlayForwardTime, false);
        }

        //计算播放时间( 注意如果ParticleItem里关闭了预加载，IsActive会返回false,此时播放时间为0 )
        CalcTimeOut();
        CalcBeforeAttachPrefabTime();

        // A failed ChangeTrans is retried from Update only when CalcBeforeAttachPrefabTime
        // scheduled a positive time.
        if (FX != null && mModelParent != null && FX.ChangeTrans(mModelParent.GetPosition(), mModelParent.GetWantOrg()) == false && BeforeAttachPrefabTime > 0)
        {
            mIsChangeTrans = false;
        }

        mIsPlaying = true;
        mPlayDelay = -1.0f;
    }

    private void CalcBeforeAttachPrefabTime()
    {
        // Fake objects and a zero AttachPrefabTime leave BeforeAttachPrefabTime at 0, which Play
        // treats as no retry.
        if (FX != null && !FX.IsUsingFakeObject && FX.AttachPrefabTime > 0)
        {
            SpawnTime = Time.time;
            BeforeAttachPrefabTime = SpawnTime + mPlayDelay + FX.AttachPrefabTime;
        }
        else
        {
            BeforeAttachPrefabTime = 0;
        }
    }

    /// <summary>
    /// True only when a retry is pending, the instance is loaded and playing, and the scheduled
    /// time has passed.
    /// </summary>
    private bool BeforeAttachPrefab()
    {
        if (mIsChangeTrans)
        {
            return false;
        }

        if (FX == null)
            return false;

        if (!FX.IsCreateComplete || !mIsPlaying)
            return false;

        if (Time.time > BeforeAttachPrefabTime)
        {
            return true;
        }

        return false;
    }

    private void CalcTimeOut()
    {
        // A fake object gets a time-out of 0, so IsTimeOut reports true as soon as it is loaded
        // and playing.
        if (FX != null && !FX.IsUsingFakeObject)
        {
            SpawnTime = Time.time;
            TimeOutDate = SpawnTime + mPlayDelay + FX.LifeTime;
        }
        else
        {
            TimeOutDate = 0;
        }
    }

    [DoNotToLua]
    public bool IsTimeOut()
    {
        if (FX == null)
            return true;

        if (!FX.IsCreateComplete || !mIsPlaying)
            return false;

        if (Time.time > TimeOutDate)
        {
            return true; 
        }

        return false;
    }

    [DoNotToLua]
    public void Update(ModelObject parent)
    {
        // Nothing runs until the instance exists and has finished loading, and callbacks, play and
        // follow logic all wait for that point. The model reference stored by Create is used here.
        if (mModelParent == null || FX == null || !FX.IsCreateComplete || FX.Empty())
            return;

        if (!mHasCalledLuaCB && FX.IsCreateComplete)
        {
            mHasCalledLuaCB = true;
            FX.CallLuaSucCallBack();
        }

        //　一定要在成功回调后才把mSuccCallBack设置为空
        if (mSuccCallBack != null && FX.IsCreateComplete)
        {                              
            mSuccCallBack(this);
            mSuccCallBack = null;
        }

        // While hidden, the play delay does not count down, so a hidden effect starts only after
        // it is shown again.
        if (!mIsHided)
        {
            TryStartPlay();
        }

        // The deferred ChangeTrans runs at most once, because mIsChangeTrans is set back to true
        // first.
        if (BeforeAttachPrefab())
        {
            mIsChangeTrans = true;
            if (mModelParent != null)
            {
                FX.ChangeTrans(mModelParent.GetPosition(), mModelParent.GetWantOrg());
            }
        }

        // Parented and spawned modes need no per-frame work; only the modes below adjust the
        // transform by hand.
        switch (StickMode.Mode)
        {
            case FxStickMode.TStickMode.Spawn:
            case FxStickMode.TStickMode.UserBone:
            case FxStickMode.TStickMode.UserBoneFixedZeroRotation:
            case FxStickMode.TStickMode.Follow:
            case FxStickMode.TStickMode.BoxColiderTop:
            case FxStickMode.TStickMode.SpawnNoPerspective:
            case FxStickMode.TStickMode.UserBoneNoFixedLocalScale:
            case FxStickMode.TStickMode.FollowFixedLocalScale:
            case FxStickMode.TStickMode.SpawnNoRotation:
                break;
            case FxStickMode.TStickMode.UserBoneNoRotation:
                FX.GetTransform().eulerAngles = mFixedEulerAngle;
                break;
            case FxStickMode.TStickMode.FollowNoRotation:
            case FxStickMode.TStickMode.FollowNoRotationNoPerspective:
                // FollowNoRotation modes are not parented, so the position is copied from the
                // model each frame while the rotation set at play start is kept.
                FX.Pos = mModelParent.GetPosition() + Offset;
                break;
            case FxStickMode.TStickMode.PartFollow:
                // For example, a BreakTime of 0.5 s keeps the effect on the model for about half a
                // second; then it is unparented and treated as Spawn, so it stays in the world.
                mBreakTime -= Time.deltaTime;
                if (mBreakTime <= 0)
                {
                    FX.UnParent();
                    StickMode.Mode = FxStickMode.TStickMode.Spawn;
                }
                break;
        }
    }

    [DoNotToLua]
    public delegate void mSuccessCallBack(AttachedFX fx);

    /// <summary>
    /// In UserBoneNoRotation mode, the resulting world rotation is stored so that Update keeps
    /// re-applying it instead of undoing the turn.
    /// </summary>
    public void SetRotate(Vector3 axis, float angle, Space relativeTo)//上层继承去掉model的rotate，因为unity的位置child的parent设置后，位置会变，所以用child转向实现翻转
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.GetTransform().Rotate(axis, angle, relativeTo);

            if (StickMode.Mode == FxStickMode.TStickMode.UserBoneNoRotation)
            {
                mFixedEulerAngle = FX.GetTransform().eulerAngles;
            }
        }
    }

    /// <summary>
    /// 绕着自身的YAxis转向
    /// </summary>
    /// <param name="angle">转向的幅度</param>
    public void SetRotateZ(float angle)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.GetTransform().Rotate(Vector3.up, angle);

            if (StickMode.Mode == FxStickMode.TStickMode.UserBoneNoRotation)
            {
                mFixedEulerAngle = FX.GetTransform().eulerAngles;
            }
        }
    }

    /// <summary>
    /// 设置绝对朝向
    /// </summary>
    public void SetAbsoluteZ(float angle)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            // Sets world yaw only and zeroes pitch and roll.
            Vector3 eulerAngles = new Vector3(0, angle, 0);
            FX.GetTransform().eulerAngles = eulerAngles;

            if (StickMode.Mode == FxStickMode.TStickMode.UserBoneNoRotation)
            {
                mFixedEulerAngle = eulerAngles;
            }
        }
    }

    /// <summary>
    /// 特效朝向目标点
    /// </summary>
    public void LookAtTarget(Vector3 worldPosTarget, bool onlyParent) {
        if (FX != null && FX.IsInstanceObjValid()) {
            FX.LookAtTarget(worldPosTarget, onlyParent);
        }
    }

    //设置闪电特效
    public void SetLightningEffect(Vector3 dstPos) {
        if (FX != null && FX.IsInstanceObjValid()) {
            // Fixed world target with no target transform; the other arguments are passed as
            // Color.clear and zeros.
            FX.SetLightningEffect(dstPos, null, Vector3.zero, Color.clear, 0, 0, 0, 0);
        }
    }

    public void SetLightningEffect(Vector3 dstPos, Color clr, float width, int segmentFac, float noiseFac) {
        if (FX != null && FX.IsInstanceObjValid()) {
            // The same width is passed for both the start and the end of the bolt.
            FX.SetLightningEffect(dstPos, null, Vector3.zero, clr, width, width, segmentFac, noiseFac);
        }
    }

    /// <summary>
    /// Targets a transform plus offset instead of a fixed world point.
    /// </summary>
    public void SetLightningEffect(Transform targetTra, Vector3 offset) {
        if (FX != null && FX.IsInstanceObjValid()) {
            FX.SetLightningEffect(Vector3.zero, targetTra, offset, Color.clear, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// 加入闪电特效组件的特效 可以 动态更改闪电的相关参数，必须是AttachedFX物件
    /// </summary>
    public void SetLightningEffect(Transform targetTra, Vector3 offset, Color clr, float width, int segmentFac, float noiseFac) {
        if (FX != null && FX.IsInstanceObjValid()) {
            FX.SetLightningEffect(Vector3.zero, targetTra, offset, clr, width, width, segmentFac, noiseFac);
        }
    }

    public void SetMaskDistortionEffect(string nodeName, float timeFactor,float strength, float delayTime, float duration, bool useAlphaMask, string noiseTexture, float maskDownSample, float mainDownSample) {
        if (FX != null && FX.IsInstanceObjValid()) {
            FX.SetMaskDistortionEffect( nodeName, timeFactor,strength, delayTime,  duration, useAlphaMask, noiseTexture, maskDownSample, mainDownSample);
        }
    }

    public void SetHideObject(bool hide)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetHideObject(hide);
        }

        // The flag is stored even when there is no valid instance, so TryStartPlay stays paused
        // until the effect is shown.
        mIsHided = hide;
    }

    public GameObject GetGameobject()
    {
        if (FX != null)
        {
            return FX.InstanceObject;
        }
        return null;
    }

    public void SetLayer(int layer)
    {
        if (FX != null)
        {
            FX.SetLayer(layer);
        }
    }

    public void SetScale(float scale)
    {
        // Spawn modes also set the root object's local scale directly to a uniform value; every
        // mode then passes the scale on to the particle instance.
        if (StickMode.Mode == FxStickMode.TStickMode.Spawn || StickMode.Mode == FxStickMode.TStickMode.SpawnNoPerspective || StickMode.Mode == FxStickMode.TStickMode.SpawnNoRotation)
        {
            GameObject go = GetGameobject();
            if (go != null)
            {
                go.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        if (FX != null)
        {
            FX.SetScale(scale);
        }
    }

    public void EnableEmission(bool flag)
    {
        if (FX != null)
        {
            FX.EnableEmission(flag);
        }
    }

    public void Pause()
    {
        if (FX != null)
        {
            FX.Pause();
        }
    }

    public void Resume()
    {
        //大招暂停要能继续播放 
        if (FX != null) 
        {
            FX.Resume(); 
        }  
    }

    public void SetPlaySpeed(float speed)
    {
        if(FX != null)
        {
            FX.SetPlaySpeed(speed);
        }
    }

    [DoNotToLua]
    public FxStickMode GetStickMode()
    {
        return StickMode;
    }

    public void OpenUiSpecialEffect(bool is_open) 
	{
        if (FX != null) 
		{
            FX.OpenUiSpecialEffect(is_open);
        }
	}
}
