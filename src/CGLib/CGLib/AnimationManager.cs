/*
 * Wraps a Unity Animator for one ModelObject. OnInit caches clip lengths by name, and Update fires
 * registered Lua callbacks once the current state's normalized time reaches their threshold. A
 * full request flows through PlayAnimation, ChangeAnimation, CheckCanPlayNext and then
 * PlayAnimationImpl. PlayAnimationImpl drives the Animator, sets its "loopPlay" bool parameter,
 * records the request in mCurAnimData and arms the callback list for the new name. Callbacks are
 * stored per animation name in mAnimCallBackDic, and mCurAnimCallBackList points at the list for
 * the name last played. OnInit must run first: until then mAnim is null, CheckAnimation rejects
 * every name and most calls do nothing.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
public struct AnimationData
{
    public string AnimationName;//动画名字
    public float AnimationSpeed;//动画速度
    public WrapMode AnimWrapMode;//WrapMode
    public bool IsCrossFade;//是否动画混合
    public float StartTime;//从第几帧开始播放（0.0~1.0之间）
    public float FadeTime;//动画混合的时间
    public int layer;
    /// <summary>
    /// Time.frameCount of the frame in which PlayAnimationImpl last recorded a request; -1 after
    /// Reset means no frame is recorded.
    /// </summary>
    public float CurrentFrame;

    public void Reset()
    {
        AnimationName = null;
        // ResumeAnimation restores whatever speed is stored here, so 1 is the value used before
        // any play.
        AnimationSpeed = 1.0f;
        AnimWrapMode = WrapMode.Default;
        IsCrossFade = false;
        StartTime = 0f;
        FadeTime = 0f;
        layer = 0;

        CurrentFrame = -1;
    }
}
public class AnimManager
{
    private ModelObject mEntity;
    private Animator mAnim;
    private AnimationData mCurAnimData;
    /// <summary>
    /// Static scratch request shared by every instance and reused by each PlayAnimation call.
    /// PlayAnimation rewrites every field that ChangeAnimation and PlayAnimationImpl read, so no
    /// earlier request leaks through.
    /// </summary>
    private static AnimationData msTmpAnimationData;
    /// <summary>
    /// Hash of the Animator bool parameter "loopPlay"; PlayAnimationImpl keeps it true while a Loop
    /// request is active and clears it otherwise or on a failed play.
    /// </summary>
    static int _loopPlay = Animator.StringToHash("loopPlay");
    /// <summary>
    /// Callback lists keyed by animation name. They are created lazily by RegisterAnimCallback and
    /// released by ClearAllAnimCallBack.
    /// </summary>
    Dictionary<string,List<ModelObject.AnimCBObject>> mAnimCallBackDic;
    List<ModelObject.AnimCBObject> mCurAnimCallBackList;
    /// <summary>
    /// Clip name to clip length in seconds, filled by OnInit. It stays null when there is no
    /// Animator or controller.
    /// </summary>
    Dictionary<string,float> mClipList;
    /// <summary>
    /// Returns the manager to its unbound state and releases every stored callback, so callbacks
    /// must be registered again after the next OnInit.
    /// </summary>
    public void Reset()
    {
        mCurAnimData.Reset();
        mAnim = null;
        mEntity = null;
        mCurAnimCallBackList = null;
        ClearAllAnimCallBack();
        mClipList = null;
    }
    void ClearAllAnimCallBack()
    {
        if(mAnimCallBackDic != null)
        {
            var iter = mAnimCallBackDic.GetEnumerator();
            while (iter.MoveNext())
            {
                var list = iter.Current.Value;
                if(list != null)
                {
                    for(int i = 0;i < list.Count;++i)
                    {
                        list[i].Release();
                    }
                }
            }
            iter.Dispose();
        }
        mAnimCallBackDic = null;
    }
    public void OnInit(ModelObject entity)
    {
        if (entity == null)
        {
            return;
        }
        mEntity = entity;
        // If the instance has no Animator or no controller, mClipList stays null and
        // CheckAnimation rejects every name afterwards.
        mAnim = entity.GetInstance().ObjAnimation;
        if (mAnim != null && mAnim.runtimeAnimatorController != null)
        {
            // Unity keeps evaluating states while the renderer is off-screen but skips writing
            // transforms.
            mAnim.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
            mClipList = new Dictionary<string, float>();
            foreach (var clip in mAnim.runtimeAnimatorController.animationClips)
            {
                // A controller's clip array can list the same clip more than once, so only the
                // first clip with a given name is kept.
                if(clip != null && !mClipList.ContainsKey(clip.name))
                {
                    mClipList.Add(clip.name, clip.length);
                }
            }
        }

    }
    /// <summary>
    /// True when name is the recorded current animation and the current frame differs from the one
    /// in which PlayAnimationImpl started it. In that start frame the Animator still reports the
    /// previous state's time, so callbacks are held off for one frame.
    /// </summary>
    bool IsPlayingState(string name)
    {
        if(mAnim == null)
        {
            return false;
        }
        if (mCurAnimData.AnimationName != name)
        {
            return false;
        }
        else
        {
            return Time.frameCount != mCurAnimData.CurrentFrame;//动画每帧只能赋值一次
        }
    }
    /// <summary>
    /// Call once per frame. It walks the current list from the end so that RemoveAt(i) never shifts
    /// an entry not yet visited. A callback fires at most once per play: have_already_called is set
    /// before the Lua call, and only SetCurCallBackList clears it when that animation is played
    /// again.
    /// </summary>
    public void Update()
    {
        //updateAnimCallBack
        if(mCurAnimCallBackList != null && mCurAnimCallBackList.Count > 0)
        {
            var list = mCurAnimCallBackList;
            for(int i = list.Count - 1;i >= 0;--i)
            {
                var cb = list[i];
                // Example: an anim_time of 0.5 on a 2-second clip fires about one second in.
                // Normalized time counts completed loops in its integer part, so a looping state
                // stays at or above 0.5 after its first cycle.
                if(!cb.have_already_called && IsPlayingState(cb.anim_name) && 
                    GetCurrentAnimationNormalizedTime() >= cb.anim_time)
                {
                    cb.have_already_called = true;
                    if(cb.lua_callback != null)
                    {
                        cb.lua_callback.Call();
                    }
                    // The Lua call may reset the manager, unregister entries or play another
                    // animation. If the dictionary is gone or entry i is no longer this callback,
                    // the list can't be walked reliably and the pass ends.
                    if(mAnimCallBackDic == null || i >= list.Count || list[i] != cb)
                    {
                        break;
                    }
                    // Only looping callbacks that still have a Lua function stay in the list,
                    // marked as called until the animation is replayed. All others are disposed,
                    // released and removed after firing once.
                    if (cb.lua_callback == null || cb.anim_mode != ModelObject.AnimCBMode.AnimCBLoop)
                    {
                        if (cb.lua_callback != null)
                        {
                            cb.lua_callback.Dispose();
                            cb.lua_callback = null;
                        }
                        cb.Release();
                        list.RemoveAt(i);
                        
                    }
                }
                // A callback that started another animation has replaced mCurAnimCallBackList, so
                // the old list is not walked further.
                if(list != mCurAnimCallBackList)
                {
                    break;
                }
            }
        }
    }

    public string GetCurrenAnimationName()
	{
        return CurrentAnimName;
    }

    /// <summary>
    /// Reads layer 0 only. During a transition it reports the state being entered, so callbacks for
    /// the new animation measure its progress rather than the outgoing state's. Before OnInit it
    /// logs an error and returns 0.
    /// </summary>
    public float GetCurrentAnimationNormalizedTime()
	{
        if (mAnim == null)
		{
            QLog.LogError("[AnimManager] GetNormalize Failed!");
            return 0;
        }
        else
        {
            if (mAnim.IsInTransition(0))
            {
                return mAnim.GetNextAnimatorStateInfo(0).normalizedTime;
            }
            else
            {
                return mAnim.GetCurrentAnimatorStateInfo(0).normalizedTime;
            }
        }
    }

    /// <summary>
	/// 判断动画是否正在播放
	/// </summary>
	public bool IsInPlayingState(string animName)
	{
        // CurrentAnimName is the last requested name, which PlayAnimationImpl records even when
        // the clip failed to play.
        return string.Equals(CurrentAnimName, animName, StringComparison.Ordinal);
	}

    /// <summary>
    /// The result is false only when both requests are Loop with the same name and the Animator's
    /// loopPlay is still true. Example: "walk" Loop requested while "walk" Loop plays gives false
    /// for the first test and (Loop &amp;&amp; !true) = false, so it is ignored. If a failed play
    /// had cleared loopPlay, the same request passes and restarts the loop.
    /// </summary>
    private bool CheckCanPlayNext(ref AnimationData curAnim, ref AnimationData nextAnim)
    {
        var result = curAnim.AnimWrapMode != nextAnim.AnimWrapMode ||
             curAnim.AnimWrapMode != WrapMode.Loop ||
            !curAnim.AnimationName.Equals(nextAnim.AnimationName, StringComparison.Ordinal);

        if(result == false && mAnim != null)
        {
            result = nextAnim.AnimWrapMode == WrapMode.Loop &&
                   !mAnim.GetBool(_loopPlay);
        }

        return result;
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName">要播放的动画名称</param>
    /// <param name="animWrapMode">动画播放模式(0使用默认，1播放一次，2循环播放，4往返播放，8播放到最后一帧静止)</param>
    /// <param name="fadeType">动画交叉模式(0：自动模式， 1：交叉，2：强制播放)</param>
    /// <param name="speedMultifer">速度系数</param>
    /// <param name="fadeTime">动画交叉时长</param>
    /// <param name="layer">动画图层</param>
    /// <param name="startTime">从动画第几帧开始（0~1）</param>
    public bool PlayAnimation(string animName, float speedMultifer, float startTime = 0, WrapMode animWrapMode = WrapMode.Default, EAnimCrossFadeType fadeType = EAnimCrossFadeType.Default, float fadeTime = 0.3f, int layer = 0)
    {
        // Fills the shared scratch request and hands it to ChangeAnimation. A null or empty name
        // is rejected before any state changes.
        if (string.IsNullOrEmpty(animName))
            return false;
        msTmpAnimationData.AnimationName = animName;
        msTmpAnimationData.AnimationSpeed = speedMultifer;
        msTmpAnimationData.StartTime = startTime;
        msTmpAnimationData.FadeTime = fadeTime;
        msTmpAnimationData.layer = layer;
        // An unspecified mode becomes ClampForever, so the last frame is held. Only an explicit
        // Loop sets loopPlay in PlayAnimationImpl.
        if (animWrapMode != WrapMode.Default)
        {
            msTmpAnimationData.AnimWrapMode = animWrapMode;
        }
        else
        {
            msTmpAnimationData.AnimWrapMode = WrapMode.ClampForever;
        }
        // Default and True both cross-fade over fadeTime (0.3 unless given); any other value
        // switches instantly with Animator.Play.
        if (fadeType == EAnimCrossFadeType.Default)
        {
            msTmpAnimationData.IsCrossFade = true;
        }else if (fadeType == EAnimCrossFadeType.True)
        {
            msTmpAnimationData.IsCrossFade = true;

        }
        else
        {
            msTmpAnimationData.IsCrossFade = false;
        }
        return ChangeAnimation(ref msTmpAnimationData);
    }

    /// <summary>
    /// Requires an entity from OnInit. The previous name is captured before PlayAnimationImpl
    /// overwrites mCurAnimData, so OnAnimationChanged gets both old and new names, and only when
    /// the clip actually played.
    /// </summary>
    bool ChangeAnimation(ref AnimationData nextAnim)
    {
        if (mEntity != null && CheckCanPlayNext(ref mCurAnimData, ref nextAnim) == true)
        {
            var curName = CurrentAnimName;
            bool played = PlayAnimationImpl(ref nextAnim);
            if (played)
            {
                mEntity.OnAnimationChanged(curName, nextAnim.AnimationName);
            }
            return played;
        }

        return false;
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void WarningLogForNoAnim(string animName)
    {
        if (!mEntity.IsUsingDummy())
        {
            if(mAnim == null)
            {
            }
        }
    }

    bool PlayAnimationImpl(ref AnimationData nextAnimData)
    {
        bool ret = true;
        // An unplayable name clears loopPlay, which lets a later identical Loop request pass
        // CheckCanPlayNext.
        if (!CheckAnimation(nextAnimData.AnimationName))
        {
            QLog.LogWarning("PlayAnimation Failed, AnimationName = {0}", nextAnimData.AnimationName);
            ret = false;

            if (mAnim != null)
            {
                mAnim.SetBool(_loopPlay, false);
            }
        }
        else
        {
            // mAnim is non-null here because CheckAnimation required it. loopPlay is written only
            // when the wrap mode changes or a Loop request finds it cleared: ClampForever to Loop
            // sets it true, and Loop to Once sets it false.
            if (mCurAnimData.AnimWrapMode != nextAnimData.AnimWrapMode ||
                (nextAnimData.AnimWrapMode == WrapMode.Loop &&
                   !mAnim.GetBool(_loopPlay)))
            {
                if (nextAnimData.AnimWrapMode == WrapMode.Loop)
                {
                    mAnim.SetBool(_loopPlay, true);
                }
                else
                {
                    mAnim.SetBool(_loopPlay, false);
                }
            }
            // 自动化模式, 自动修正WrapMode
            mAnim.speed = nextAnimData.AnimationSpeed;
            // The first play, with no recorded name, always uses Play because there is nothing to
            // fade from.
            if (string.IsNullOrEmpty(mCurAnimData.AnimationName))
            {
                mAnim.Play(nextAnimData.AnimationName, nextAnimData.layer, nextAnimData.StartTime);
            }
            else
            {
                if (!nextAnimData.IsCrossFade)
                {
                    mAnim.Play(nextAnimData.AnimationName, nextAnimData.layer, nextAnimData.StartTime);
                }
                else
                {
                    mAnim.CrossFade(nextAnimData.AnimationName, nextAnimData.FadeTime, nextAnimData.layer, nextAnimData.StartTime);
                }
            }

            // Points Update at this name's callbacks and re-arms them.
            SetCurCallBackList(nextAnimData.AnimationName);
        }
        // These fields are written even when the clip could not play, so CurrentAnimName reports
        // the requested name and the next CheckCanPlayNext compares against it. CurrentFrame marks
        // this frame for IsPlayingState.
        mCurAnimData.AnimWrapMode = nextAnimData.AnimWrapMode;
        mCurAnimData.AnimationName = nextAnimData.AnimationName;
        mCurAnimData.AnimationSpeed = nextAnimData.AnimationSpeed;
        mCurAnimData.CurrentFrame = Time.frameCount;
        return ret;
    }

    /// <summary>
    /// A lighter replay used by RestoreCurAnimation: layer 0 from normalized time 0, or a 0.3 fade.
    /// It sets only the stored name and the callback list; wrap mode, speed, loopPlay and
    /// CurrentFrame are left unchanged, and the entity is not notified.
    /// </summary>
    public void PlayAnimation(string animName)
    {
        if (string.IsNullOrEmpty(animName))
            return;
        if (CheckAnimation(animName))
        {
            mCurAnimData.AnimationName = animName;
            if (!mCurAnimData.IsCrossFade)
                mAnim.Play(animName, 0, 0f);
            else
                mAnim.CrossFade(animName, 0.3f, 0);
            SetCurCallBackList(animName);
        }
    }

    void SetCurCallBackList(string animName)
    {
        // When the dictionary exists but lacks the name, TryGetValue writes null into
        // mCurAnimCallBackList, so the previous animation's callbacks stop being checked.
        if(mAnimCallBackDic == null || ! mAnimCallBackDic.TryGetValue(animName,out mCurAnimCallBackList) || mCurAnimCallBackList == null)
        {
            return;
        }
        for (int i = 0; i < mCurAnimCallBackList.Count; ++i)
        {
            mCurAnimCallBackList[i].have_already_called = false;
        }
    }

    /// <summary>
    /// 分辨率发生变动后，动画可能被重置，这个接口用于恢复动画
    /// </summary>
    public void RestoreCurAnimation()
    {
        // Does nothing if no animation has been recorded, because the overload rejects a null or
        // empty name.
        PlayAnimation(mCurAnimData.AnimationName);
    }
    /// <summary>
    /// 不播放，只得到动画的长度
    /// </summary>
    /// <param name="anim_name"></param>
    public float GetAnimateLength(string anim_name)
    {
        // Returns the length in seconds from the OnInit cache. It returns 0 before OnInit and for
        // any name not cached, including "null" unless a clip has that name.
        if (!CheckAnimation(anim_name))
        {
            return 0.0f;
        }
        if (mClipList == null)
        {
            return 0.0f;
        }
        if (!mClipList.ContainsKey(anim_name))
        {
            return 0.0f;
        }
        return mClipList[anim_name];
    }
    /// <summary>
    /// 以指定时长交叉过渡到动画
    /// </summary>
    /// <param name="anim_name"></param>
    /// <param name="length"></param>
    public void SetAnimateCrossFade(string anim_name,float length)
    {
        if (!CheckAnimation(anim_name))
        {
            return;
        }
        // Calls the Animator directly on layer 0, so mCurAnimData, loopPlay and the callback list
        // are not updated.
        mAnim.CrossFade(anim_name, length, 0 );
    }
    /// <summary>
    /// 动画时间回调函数
    /// key用于如果有1秒和0.5秒两个读同一个回调，需要对key做区分
    /// remove_all_old_same_animname为true，则先清除该动画名下已有的所有回调
    /// remove_all_old_same_animname为false，则直接追加回调，同一动画可以有多个回调
    /// </summary>
    /// <param name="anim_cb"></param>
    /// <param name="remove_all_old_same_animname"></param>
    /// <returns></returns>
    public bool RegisterAnimCallback(ModelObject.AnimCBObject anim_cb, bool remove_all_old_same_animname)
    {
        // The name must be a cached clip; the ContainsKey test below also rejects "null", which
        // CheckAnimation lets through.
        if (!CheckAnimation(anim_cb.anim_name))
        {
            return false;
        }
        if (mClipList == null)
        {
            return false;
        }
        if (!mClipList.ContainsKey(anim_cb.anim_name))
        {
            return false;
        }
        if(mAnimCallBackDic == null)
        {
            mAnimCallBackDic = new Dictionary<string, List<ModelObject.AnimCBObject>>();
        }
        List<ModelObject.AnimCBObject> list;
        // A newly created list is not assigned to mCurAnimCallBackList, so a first callback for
        // the animation already playing waits until that animation is played again. Appending to
        // an existing list takes effect at once, because the current pointer shares that list.
        if(!mAnimCallBackDic.TryGetValue(anim_cb.anim_name, out list) || list == null)
        {
            list = new List<ModelObject.AnimCBObject>();
            mAnimCallBackDic[anim_cb.anim_name] = list;
        }
        else if (remove_all_old_same_animname)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].Release();
            }
            list.Clear();
        }
        list.Add(anim_cb);
        return true;
    }

    /// <summary>
    /// Releases and removes only the first entry whose key matches ordinally, searching lists in
    /// dictionary order, then stops. Other entries with the same key remain.
    /// </summary>
    public void UnRegisterAnimCallback(string key)
    {
        if(mAnimCallBackDic != null)
        {
            var iter = mAnimCallBackDic.GetEnumerator();
            while (iter.MoveNext())
            {
                var list = iter.Current.Value;
                if(list != null)
                {
                    bool bRemove = false;
                    for(int i = 0;i < list.Count;++i)
                    {
                        if (list[i].key.Equals(key, StringComparison.Ordinal))
                        {
                            list[i].Release();
                            list.RemoveAt(i);
                            bRemove = true;
                            break;
                        }
                    }
                    if(bRemove)
                    {
                        break;
                    }
                }
            }
            iter.Dispose();
        }
    }

    /// <summary>
    /// 暂停动画，这种方式暂停动画会发现动画不播放了，但是动画的其他行为还在发生，比如事件，比如模型的transform改变
    /// </summary>
    public void PauseAnimation()
    {
        // Speed 0 freezes playback while mCurAnimData keeps the last speed for ResumeAnimation.
        if (mAnim == null)
            return;
        mAnim.speed = 0;
    }

    public void ResumeAnimation()
    {
        if (mAnim == null)
            return;
        mAnim.speed = mCurAnimData.AnimationSpeed;
    }

    public void SetAnimationSpeed(float speed)
    {
        if (mAnim == null)
            return;
        mAnim.speed = speed;
        // The speed is also stored, so a later ResumeAnimation keeps it rather than an older
        // value.
        mCurAnimData.AnimationSpeed = speed;

    }

	public bool IsPalying()
	{
		// Always reports true, whatever the Animator is doing.
		return true;
	}

    /// <summary>
    /// 检测动画是否能播放
    /// </summary>
    /// <param name="animName"></param>
    /// <returns></returns>
    public bool CheckAnimation(string animName)
    {
        if (string.IsNullOrEmpty(animName)) return false;
        if (mAnim == null) return false;
        // The literal name "null" is accepted without a clip lookup, even when mClipList is null.
        if (animName == "null")
        {
            return true;
        }
        return mClipList != null && mClipList.ContainsKey(animName);
    }

    /// <summary>
    /// 获取当前动画
    /// </summary>
    private string CurrentAnimName
    {
        get
        {
            return mCurAnimData.AnimationName;
        }
    }

    /// <summary>
    /// Despite its name, this overload enables or disables the Animator component and leaves speed
    /// and mCurAnimData untouched.
    /// </summary>
    public void SetAnimationSpeed(bool show)
    {
        if (mAnim == null)
            return;
        mAnim.enabled = show;
    }
}
