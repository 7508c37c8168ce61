/*
 * Wraps one particle effect placed in the scene and drives its lifetime. Create copies settings
 * from a SceneFxBuildInfo, asks FxManager for a ParticleInstance and registers this object. Each
 * Update waits until that instance has loaded, runs the success callbacks once, starts playback,
 * and for play-once types destroys or hides the effect after its lifetime. Clear hands the
 * instance to its destroy-or-cache path and invokes the Lua destroy callback. The remaining
 * methods forward position, rotation, scale, lightning, layer and playback settings to the
 * instance when it exists.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using MessageID = System.Int32;
using LuaInterface;

public class SceneFx : IDisposable, IPooledObjSupporter
{
    /// <summary>
    /// Null until Create succeeds and again after Clear; almost every method checks it first.
    /// </summary>
    [DoNotToLua]
    public ParticleInstance FX;

    /// <summary>
    ///  scene middle spawn pos
    /// </summary>
    Vector3 SpawnPos = new Vector3();

    /// <summary>
    /// fx spawn time
    /// </summary>
    float SpawnTime = new float();

    /// <summary>
    /// fx time out .remove in sceneFxmanager
    /// </summary>
    float TimeOutDate = new float();

    /// <summary>
    /// fx type
    /// </summary>
    SceneFxType FxType = SceneFxType.None;

    /// <summary>
    /// Ensures the success callbacks run only on the first Update after loading; Reset clears it
    /// for reuse.
    /// </summary>
    bool mHasCalledLuaCB = false;

    /// <summary>
    /// Owned by this object: Clear calls it and then disposes it, while Reset disposes it without
    /// calling it.
    /// </summary>
    LuaFunction mDestroyLuaCB = null;

    /// <summary>
    /// When set, Update returns right after invoking it, so playback starts on the following
    /// Update.
    /// </summary>
    public mSuccessCallBack mSuccCallBack;

    string m_effectName = "";

    public delegate void mSuccessCallBack(SceneFx fx);

    /// <summary>
    /// PlayOnceDestroy is released by Update when its time runs out, PlayOnceHide is deactivated,
    /// and PlayLoop is forced to loop; None is the value SceneFxBuildInfo.Reset sets.
    /// </summary>
    public enum SceneFxType
    {
        PlayOnceDestroy = 0,
        PlayOnceHide = 1,
        PlayLoop = 2,
        None = 3,
    };



    [DoNotToLua]
	public void Reset()
    {
        SpawnPos.Set(0.0f, 0.0f, 0.0f);
         SpawnTime = 0.0f;
         TimeOutDate = 0.0f;

         mHasCalledLuaCB = false;

         if(mDestroyLuaCB != null)
         {
             mDestroyLuaCB.Dispose();
         }
         mDestroyLuaCB = null;

         mSuccCallBack = null;

        mIsPlaying = false;
	}

    [DoNotToLua]
    public void Dispose()
    {
        Clear();
    }

    /// <summary>
    /// The instance is released before the Lua destroy callback runs.
    /// </summary>
    public void Clear()
    {
        if (FX != null && !FX.Empty())
        {
            // for sceneFx     scene effect only used by sceneFx
            FX.DestroyOrCacheObject();
            FX = null;
        }


        if (mDestroyLuaCB != null)
        {
            mDestroyLuaCB.Call();

            // Tested again because the callback runs Lua code that can reach this object and clear
            // the field.
            if (mDestroyLuaCB != null)
            {
                mDestroyLuaCB.Dispose();
                mDestroyLuaCB = null;
            }
        }
    }


    /// <summary>
    /// will remove 
    /// </summary>
    public void Destroy()
    {
        // Play-once-destroy effects ignore this call; Update removes them through
        // DestroyPlayOnceFx instead.
        if(FxType == SceneFxType.PlayOnceDestroy)
        {
            return;
        }

        Clear();
        // The scene manager destroys this object only if FxManager still had it registered, so a
        // second call does not destroy it twice.
        if (Singleton<FxManager>.GetInstance().RemoveSceneFx(this))
        {
            Singleton<CSceneFxManager>.GetInstance().DestroySceneFx(this);
        }
        
    }

    //just destroy play once fx 
    private void DestroyPlayOnceFx()
    {
        // Unlike Destroy, this does not check the FxManager result before the scene manager
        // destroys the object.
        Clear();
        Singleton<CSceneFxManager>.GetInstance().DestroySceneFx(this);
        Singleton<FxManager>.GetInstance().RemoveSceneFx(this);
    }

    public void Create(SceneFxBuildInfo sceneFxBuildInfo)
    {
        mDestroyLuaCB = sceneFxBuildInfo.destroyCallBack;

        // Uses scaled game time, unlike GameObjectPool, which uses real time.
        SpawnTime = Time.time;

        SpawnPos = sceneFxBuildInfo.spawnPos;

        FxType = sceneFxBuildInfo.fxType;

        mSuccCallBack = sceneFxBuildInfo.mSuccessCallBack;

        FX = Singleton<FxManager>.GetInstance().CreateParticleInstance(sceneFxBuildInfo.fxName,
            SpawnPos,
            sceneFxBuildInfo.fxWeight,
            sceneFxBuildInfo.sucCallBack,
            sceneFxBuildInfo.forceCreate,
            sceneFxBuildInfo.hideFxStrategy,
            sceneFxBuildInfo.isFitScale,
            sceneFxBuildInfo.pri
            );

        // If no instance is created, the object is never registered, Update does nothing and
        // IsTimeOut reports true; the Lua destroy callback is still kept.
        if (FX == null)
        {
            return;
        }

        if(FxType == SceneFxType.PlayLoop)
        {
            FX.SetForceLoop(true);
        }

        Singleton<FxManager>.GetInstance().AddSceneFx(this);

    }

    //根据FX.LifeTime时间修改TimeOutDate
    public void CalcTimeOut()
    {
        // Only play-once types get a deadline. Example: Time.time 12 with LifeTime 3 gives a
        // deadline of 15. FX is read without a null check, which Play guarantees.
        if (FxType == SceneFxType.PlayOnceDestroy
            || FxType == SceneFxType.PlayOnceHide
            )
        {
            SpawnTime = Time.time;
            TimeOutDate = SpawnTime + FX.LifeTime;
        }
    }

    //判断PlayOnceDestory这种类型的scenefx是否生命周期到了需要销毁
    public bool IsTimeOut()
    {
        if (FX == null)
            return true;

        // True only after loading, while playing and past the deadline.
        if (FX.IsCreateComplete
            && this.mIsPlaying
            && (Time.time > TimeOutDate)
            )
        {
            return true;
        }
        return false;
    }


    public bool IsOnceTimeOut(float addInterval)
    {
        if (FX == null)
            return true;
        // Counterpart for stopped effects: with a deadline of 15 and addInterval 5, it turns true
        // once Time.time passes 20 while not playing.
        if (FX.IsCreateComplete
            && !this.mIsPlaying
            && (Time.time > TimeOutDate + addInterval)
            )
        {
            return true;
        }
       return false;
    }



    [DoNotToLua]
    public void Update()
    {
        // Nothing happens until the instance has finished loading.
        if (FX == null || !FX.IsCreateComplete || FX.Empty())
        {
            return;
        }

        if (mHasCalledLuaCB == false)
        {
            mHasCalledLuaCB = true;

            // 回调只做一次
            FX.CallLuaSucCallBack();
                        
            // The Lua success callback can destroy this effect, so FX is checked again before use.
            if (FX == null || FX.Empty())
                return; //(在sucCallBack中destroy了)
            
            if(mSuccCallBack != null)
            {
                mSuccCallBack(this);
                return;
            }
        }

        // While hidden, neither the playback start nor the timeout checks run.
        if (FX.IsHide())
        {
            return;
        }

        if (mIsPlaying == false)
        {
            Play();
        }

        //SceneFx playOnceDestroyfx 在播放完后被销毁
        //SceneFx PlayOnceHide 在播放完后被隐藏
        if (FxType == SceneFxType.PlayOnceDestroy)
        {
            // After the lifetime ends, the effect is cleared and unregistered from both managers.
            if (IsTimeOut())
            {
                DestroyPlayOnceFx();
            }
            return;
        }
        else if (FxType == SceneFxType.PlayOnceHide)
        {
            if (IsTimeOut())
            {
                FX.MyFxSetActive(false);
                // Marking it stopped is what lets IsOnceTimeOut report this effect.
                mIsPlaying = false;
            }

        }
        
    }

   

    bool mIsPlaying = false;

    //修改 mIsPlaying
    public void Play()
    {
        if (FX != null && FX.IsCreateComplete)
        {
            mIsPlaying = true;
            if (FxType == SceneFxType.PlayOnceHide)
            {
                FX.Play();
            }
            else
            {
                FX.Play(0.0f, false);            	
            }
            
            CalcTimeOut();
        }
    }

    /// <summary>
    /// 设置反坐标效果
    /// </summary>
    /// <param name="pos"></param>
    public void SetPosition(Vector3 pos)
    {
        if (FX != null)
        {
            // The z axis is negated, so (1, 2, 3) becomes (1, 2, -3); the local-position setters
            // do not negate it.
            FX.Pos = new Vector3(pos.x, pos.y, -pos.z);
        }
    }

    public void SetPosition(float x, float y, float z)
    {
        if (FX != null)
        {
            FX.Pos = new Vector3(x, y, -z);
        }
    }

    /// <summary>
    /// 设置LocalPos
    /// </summary>
    /// <param name="pos"></param>
    public void SetLocalPosition(Vector3 pos)
    {
        if(FX != null)
        {
            FX.LocalPos = new Vector3(pos.x, pos. y, pos.z);
        }
    }

    public void SetLocalPosition(float x,float y,float z)
    {
        if(FX != null)
        {
            FX.LocalPos = new Vector3(x,y,z);
        }
    }

    public void SetRotate(Vector3 axis, float angle, Space relativeTo)
    {
        // Requires a valid instance object because it reads its transform.
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.GetTransform().Rotate(axis, angle, relativeTo);
        }
    }

    public void SetRotateZ(float angle)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            // Rotates relative to the current orientation around the local Y axis.
            FX.GetTransform().Rotate(Vector3.up, angle, Space.Self);
        }
    }

    public void SetAbsoluteZ(float angle)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            // Replaces the whole rotation with (0, angle, 0), dropping any X or Z tilt.
            FX.GetTransform().eulerAngles = new Vector3(0.0f, angle, 0.0f);
        }
    }


    public void LookAtTarget(Vector3 worldPosTarget, bool onlyParent)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.LookAtTarget(worldPosTarget, onlyParent);
        }
    }

    public Vector3 GetPosition()
    {
        if (FX != null)
        {
            return FX.Pos;
        }

        return Vector3.zero;
    }

    public void SetHideObject(bool hide)
    {
        if (FX != null)
        {
            FX.SetHideObject(hide);
        }
    }

    public GameObject GetGameObject()
    {
        if (FX != null)
        {
            return FX.InstanceObject;
        }

        return null;
    }

    public void SetScale(float scale)
    {
        GameObject fxObj = GetGameObject();
        if (fxObj != null)
        {
            // The scale compounds: two calls with 2 leave the object at four times its size. The
            // factor is also passed to the instance.
            Vector3 localScale = fxObj.transform.localScale;
            fxObj.transform.localScale = localScale * scale;
        }

        if (FX != null)
        {
            FX.SetScale(scale);
        }
    }


    /// <summary>
    /// 设置闪电特效目标
    /// </summary>
    /// <param name="dstPos"></param>
    public void SetLightningEffect(Vector3 dstPos)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            // Targets given as a position pass a null transform and a zero offset; targets given
            // as a transform pass a zero position. The single-width overloads use the width for
            // both ends.
            FX.SetLightningEffect(dstPos, null, Vector3.zero);
        }
    }

    /// <summary>
    /// 设置闪电特效目标、颜色、宽度、噪声高度
    /// </summary>
    /// <param name="dstPos">目标位置</param>
    /// <param name="clr">颜色</param>
    /// <param name="width">宽度</param>
    /// <param name="segmentFac">分段数量基数</param>
    /// <param name="noiseFac">噪声大小系数</param>
    public void SetLightningEffect(Vector3 dstPos, Color clr, float width, int segmentFac, float noiseFac)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetLightningEffect(dstPos, null, Vector3.zero, clr, width, width, segmentFac, noiseFac);
        }
    }

    /// <summary>
    /// 设置闪电特效目标、颜色、大端头小端头宽度、噪声高度
    /// </summary>
    /// <param name="dstPos"></param>
    /// <param name="clr">颜色</param>
    /// <param name="startWidth">小端头宽度</param>
    /// <param name="endWidth">大端头宽度</param>
    /// <param name="segmentFac">分段数量基数</param>
    /// <param name="noiseFac">噪声大小系数</param>
    public void SetLightningEffect(Vector3 dstPos, Color clr, float startWidth, float endWidth, int segmentFac, float noiseFac)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetLightningEffect(dstPos, null, Vector3.zero, clr, startWidth, endWidth, segmentFac, noiseFac);
        }
    }

    /// <summary>
    /// 设置闪电特效目标为场景Model并加偏移
    /// </summary>
    /// <param name="targetTra"></param>
    /// <param name="offset"></param>
    public void SetLightningEffect(Transform targetTra, Vector3 offset)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetLightningEffect(Vector3.zero, targetTra, offset);
        }
    }

    /// <summary>
    /// 设置闪电特效目标为场景Model并加偏移、颜色、宽度、噪声高度
    /// </summary>
    /// <param name="targetTra"></param>
    /// <param name="offset"></param>
    /// <param name="clr"></param>
    /// <param name="width"></param>
    /// <param name="segmentFac"></param>
    /// <param name="noiseFac"></param>
    public void SetLightningEffect(Transform targetTra, Vector3 offset, Color clr, float width, int segmentFac, float noiseFac)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetLightningEffect(Vector3.zero, targetTra, offset, clr, width, width, segmentFac, noiseFac);
        }
    }

    /// <summary>
    /// 设置闪电特效目标为场景Model并加偏移、颜色、大端头小端头宽度、噪声高度
    /// </summary>
    /// <param name="targetTra"></param>
    /// <param name="offset"></param>
    /// <param name="clr"></param>
    /// <param name="startWidth"></param>
    /// <param name="endWidth"></param>
    /// <param name="segmentFac"></param>
    /// <param name="noiseFac"></param>
    public void SetLightningEffect(Transform targetTra, Vector3 offset, Color clr, float startWidth, float endWidth, int segmentFac, float noiseFac)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetLightningEffect(Vector3.zero, targetTra, offset, clr, startWidth, endWidth, segmentFac, noiseFac);
        }
    }

    public void SetMaskDistortionEffect(string nodeName, float timeFactor, float strength, float delayTime, float duration, bool useAlphaMask, string noiseTexture, float maskDownSample, float mainDownSample)
    {
        if (FX != null && FX.IsInstanceObjValid())
        {
            FX.SetMaskDistortionEffect(nodeName, timeFactor, strength, delayTime, duration, useAlphaMask, noiseTexture, maskDownSample, mainDownSample);
        }
    }

    public void SetLayer(int layer)
    {
        if (FX != null)
        {
            FX.SetLayer(layer);
        }
    }

    /// <summary>
    /// 停止或播放所有粒子
    /// </summary>
    /// <param name="flag">true:播放，false:停止</param>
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
        if (FX != null)
        {
            FX.Resume();
        }
    }

    public bool IsFxHideByPerformance()
    {
        if (FX != null)
        {
            // With no instance, this returns true and logs a warning.
            return FX.IsUsingFakeObject;
        }

        QLog.LogWarning("IsFxHideByPerformance: fx instance is null");
        return true;
    }

    public FxHideStrategy GetHideAdvanceEffect()
    {
        if (FX != null)
        {
            return FX.GetHideAdvanceEffect();
        }

        QLog.LogWarning("GetHideAdvanceEffect: fx instance is null");
        // With no instance, this falls back to NotHide.
        return FxHideStrategy.NotHide;
    }

    public void SetPlaySpeed(float speed)
    {
        if (FX != null)
        {
            FX.SetPlaySpeed(speed);
        }
    }

    [DoNotToLua]
    public string GetEffectName()
    {
        return m_effectName;
    }

    [DoNotToLua]
    public void SetEffectName(string sceneName)
    {
        m_effectName = sceneName;
    }

    public GameObject GetGameobject()
    {
        if(FX != null)
        {
            return FX.InstanceObject;
        }
        return null;
    }

    public void OpenUiSpecialEffect(bool is_open)
    {
        if (FX != null)
        {
            FX.OpenUiSpecialEffect(is_open);
        }
    }

    [DoNotToLua]
    public static SceneFxBuildInfo mSceneBuildInfo = new SceneFxBuildInfo();
}




/// <summary>
/// Holds the arguments for SceneFx.Create, which copies the type and callbacks and passes the rest
/// to FxManager.
/// </summary>
public class SceneFxBuildInfo
{
    public string fxName;

    public Vector3 spawnPos;

    public SceneFx.SceneFxType fxType;

    public FxWeight fxWeight;
    
    public LuaFunction sucCallBack;

    public LuaFunction destroyCallBack;

    public bool forceCreate;

    public int repeatTimes;

    public FxHideStrategy hideFxStrategy;

    public bool isFitScale;

    public AssetPRI pri;

    public SceneFx.mSuccessCallBack mSuccessCallBack;

    /// <summary>
    /// Restores the defaults, so a caller filling the shared instance starts from known values.
    /// </summary>
    public void Reset()
    {
        fxName = string.Empty;
        spawnPos.Set(0.0f, 0.0f, 0.0f);
        fxType = SceneFx.SceneFxType.None;
        fxWeight = FxWeight.DestroyOnLoad;
        sucCallBack = null;
        destroyCallBack = null;
        forceCreate = false;
        repeatTimes = 0;
        mSuccessCallBack = null;
        hideFxStrategy = FxHideStrategy.HideMiddleLevel;
        isFitScale = false;
        pri = AssetPRI.DownloadPRI_Common;
    }
};
