/*
 * Wraps one pooled Unity model instance so game scripts can create it, move and turn it, play
 * animations, change its materials, attach effects and mounts, and finally give it back.
 * SetInitData runs _CreateObject, which builds a ModelObjectSpawn and registers with a
 * TemplateFactory shared under a key made from the resource and animation names. When loading
 * finishes, _OnObjectCreated or _OnDummyCreated casts the generated GameObject into mInstance and
 * sets its scale, collider, layer, visibility and born animation. Most public calls first check
 * for a real (non-dummy) object. Update advances effects, turning, animation, blink, ghost and
 * burn state once creation has succeeded, while Destroy and Reset undo everything so the object
 * and its GameObject can be pooled again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using HighlightingSystem;
using Xft;
using LuaInterface;
using UnityEngine.Rendering;

/// <summary>
/// ModelObject对象
/// </summary>
public class ModelObject : IPooledObjSupporter
{
    // 基本数据
    private int mId;                        //唯一ID
    private int mSceneKey;                  //场景ID
    private EntityType mEntityType;         //对象类型
    private string mResName;                //模型资源名称
    private string mAnimName;               //动画名称
    private bool mRapidCreate;              //是否优先创建
    private string mTemplateKey;            //模板KEY
    private bool mCreateSucced;             //是否创建成功
    /// <summary>
    /// Set only by _OnObjectCreated when the spawn is not a dummy; while it is false GetInstanceObj
    /// returns null, so every _IsInstanceObjValid and _IsSkinRenderValid check fails for a dummy
    /// even though mCreateSucced is already true.
    /// </summary>
    private bool mCompleteCreateRealObject; //是否创建了真正的对象
    private Instance mInstance;             //实例信息
    private AnimManager mAnimationManager;  //动画管理
    private bool mIsHided;                  //隐藏对象
    private string mBornAnimName;           //出生动画名
    private Vector3 mOriginScale;           //原始大小
    /// <summary>
    /// Multiplied with mOriginScale to give the transform's localScale; values of 2 or more also
    /// shrink the circle-shadow lift (0.1 / mDynScale).
    /// </summary>
    private float mDynScale;                //动态缩放
    /// <summary>
    /// Invoked at most once, then disposed and set to null, either by DoSucCallBack for a real
    /// object or by _OnDummyCreated for a dummy.
    /// </summary>
    private LuaInterface.LuaFunction mSucCallBack; //创建好的回调函数
    private bool mHaveChangedFashion;       //是否换装过
    /// <summary>
    /// Created anew by each _CreateObject or CreateDummyObject call; Reset destroys it and
    /// _RemoveGameObject asks it to ResetObject when the instance is pooled.
    /// </summary>
    [LuaInterface.DoNotToLua]
    public ModelObjectSpawn mObjectSpawn;   //创建器
    /// <summary>
    /// Static tilt in degrees about the model's local right axis, shared by every model;
    /// UnBindMount applies it and GetWantedEulerAngleWithoutAdjustAngle removes it before reading
    /// angles.
    /// </summary>
    [LuaInterface.DoNotToLua]
    public static float AdjustAngleFor2D; //旋转模型以适应2.5D视角

    // 动作/朝向
    private static int AnimEventId = 0;
    private Vector3 mPosition;              //位置
    /// <summary>
    /// Current yaw in degrees; _UpdateDir keeps it in the 0–360 range by wrapping after each step.
    /// </summary>
    private float mOrg;                     //朝向
    private float mWantOrg;                 //想要朝向
    /// <summary>
    /// Signed degrees still to turn, chosen by ComputeAngle as the shorter way round; _UpdateDir
    /// consumes it and a magnitude of 0.001 or less counts as finished.
    /// </summary>
    private float mRoAngle;                 //缓转角度
    /// <summary>
    /// Degrees turned per Update call, not per second, since _UpdateDir adds it without any frame
    /// time; at the default 15 a 180-degree turn takes 12 calls.
    /// </summary>
    private float mRoSpeed;                 //缓转速度
    private Vector3 mWantDir;               //朝向向量

    // 挂接特效信息
    private List<AttachedFX> mAttachedFXListForCurrentAnim;     //动作挂接的特效
    /// <summary>
    /// Entries are removed automatically by _UpdateAttachedFX once IsTimeOut reports true; the
    /// other two lists only shrink through explicit removal.
    /// </summary>
    private List<AttachedFX> mPlayOnceFx;   //针对场景，仅播放一次特效
    private List<AttachedFX> mStaticFx;     //一直播放的特效，比如buff
    /// <summary>
    /// Static scratch values reused to avoid allocations; each call overwrites them before reading,
    /// so nothing is carried between calls or models.
    /// </summary>
    private static Quaternion mTmpRotation = new Quaternion();
    private static Vector3 mTmpVector = new Vector3();

    // 圆形阴影
    private bool mIsOpenCircleShadow;               //是否显示圆形阴影
    private GameObject mCircleShadowObject;         //圆形阴影对象
    private Transform mCircleShadowTransform;       //圆形阴影变换

    // 绑定坐骑信息
    private bool mBindToMount;                      //绑定坐骑
    private bool mIsFlyMountModel;                  //是否飞行坐骑
    private ModelObject mMountModel;                //坐骑对象
    /// <summary>
    /// Parent saved by BindMount and BindModel so UnBindMount and UnBindModel can put the instance
    /// back under it.
    /// </summary>
    private Transform mOldParent;                   //老的父对象

    // 特效组件
    private Highlighter mHighlightgo;               //高亮组件
    private XWeaponTrail mTrail;                    //拖尾组件
    private FlashObject mFlashComponent;            //闪光组件
    private BlinkObject mBlinkComponent;            //闪烁组件
    private BlinkObjectCustomFrame mBlinkComponentCustomFrame;      //闪烁组件使用自定义帧
    private BlinkObjectRimLight mBlinkRimLightComponent;            //闪烁组件rim光
    private MotionGhost2 mGhostComponent;           //拖尾组件
    private SkillGhost mSkillGhostComonent;            //虚影组件
    private GameObject mHeadLight;                  //头顶光组件
    /// <summary>
    /// Added to mPosition each time SetPosition moves the 3D head light; changed only when
    /// OpenHeadLight3D runs.
    /// </summary>
    private Vector3 mHeadLightOffset;

    //材质信息
    private Material[] mRawMats;                 //原始材质
    /// <summary>
    /// Per-renderer overrides used by ChangeMaterialAlpha2 and ChangeModelBurn; Destroy resets its
    /// alpha and dissolve values before the instance goes back to the pool.
    /// </summary>
    private MaterialPropertyBlock mRawMatPropertyBlock; //原始材质属性块
    /// <summary>
    /// Only its alpha is tested by Destroy: any alpha other than 1 means ChangeMaterialAlpha2 faded
    /// the model and the block must be restored.
    /// </summary>
    private Color mRawMatPropertyBlockColor = new Color(1, 1, 1, 1); // 避免内存分配造成GC，预先分配储存
    private Material[] mCurrentMats;             //当前材质
    /// <summary>
    /// True only while mCurrentMats holds a single cloned material; ChangeMaterialAlpha2 then skips
    /// the property-block path because the clone would not see it.
    /// </summary>
    private bool mCurrentMatsState;              //当前材质状态。true：为当前材质，false：从renderer获取
    /// <summary>
    /// Cleared by any mesh-renderer material edit; _RemoveGameObject then destroys the GameObject
    /// instead of pooling it, because a pooled copy would keep the edited materials.
    /// </summary>
    private bool mCanCacheInstance;              //能否缓存对象

    // 其他信息
    private Vector3 mOffsetPosition;                //偏移位置
    private GenGuLightFx mGenGuComponent;           //时光轮
    private MonoVisible mMonoVisible;               //显示组件

    //模型燃烧
    private float mBurnTime;
    private float mBurnChangeTime;
    private bool mIsChangeAngleByPos;
    /// <summary>
    /// A new object goes through the same Init as a pooled one, so both start from one known state.
    /// </summary>
    public ModelObject()
    {
        Init();
    }

    // 初始化
    [LuaInterface.DoNotToLua]
    public void Init()
    {
        // 基本数据
        mInstance = new Instance();
        // Init allocates a fresh Instance, AnimManager and three effect lists; Reset instead keeps
        // these and clears them, and unlike Reset, Init releases no components or callbacks.
        mAnimationManager = new AnimManager();
        mAttachedFXListForCurrentAnim = new List<AttachedFX>(2);
        mPlayOnceFx = new List<AttachedFX>(2);
        mStaticFx = new List<AttachedFX>(2);
        mPosition = Vector3.zero;
        mOrg = 0.0f;
        mWantOrg = 0.0f;
        mRoAngle = 0.0f;
        // Default turn step; Reset puts the same value back after a caller changes it with
        // SetSmoothRotateSpeed.
        mRoSpeed = 15;
        mDynScale = 1;
        mOriginScale.Set(1, 1, 1);
        mIsHided = false;
        mHaveChangedFashion = false;
        mCreateSucced = false;
        mCompleteCreateRealObject = false;
        mMonoVisible = null;

        // 阴影
        mCircleShadowObject = null;
        mCircleShadowTransform = null;
        mIsOpenCircleShadow = false;

        // 坐骑
        mBindToMount = false;
        mIsFlyMountModel = false;
        mMountModel = null;
        mOldParent = null;

        // 特效
        mHighlightgo = null;
        mTrail = null;
        mFlashComponent = null;
        mBlinkComponent = null;
        mBlinkComponentCustomFrame = null;
        mBlinkRimLightComponent = null;
        mGhostComponent = null;
        mSkillGhostComonent = null;
        mHeadLight = null;

        mRawMats = null;
        mRawMatPropertyBlock = null;
        mCurrentMats = null;
        mCurrentMatsState = false;
        mCanCacheInstance = true;

        // 其他
        mBornAnimName = string.Empty;
        mOffsetPosition = Vector3.zero;

        //其他
        mId = -1;
        mSceneKey = -1;
        mEntityType = EntityType.Invalid;
        mRapidCreate = false;
        mSucCallBack = null;
        mResName = string.Empty;
        mAnimName = string.Empty;
        mObjectSpawn = null;
        mTemplateKey = string.Empty;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // The parameterless form always lets the instance return to the template pool if
        // mCanCacheInstance allows it.
        Destroy(true);
    }

    /// <summary>
    /// Order matters: colour and dissolve overrides are cleared first because the pooled GameObject
    /// keeps its renderer's property block, then drag rotation and effects are removed before the
    /// GameObject is destroyed or pooled and the manager forgets the id.
    /// </summary>
    public void Destroy(bool CacheInstance)
    {
        // 恢复初始颜色
        if (_IsSkinRenderValid())
        {
            Renderer rd = GetSingleRender();
            if (rd != null && mRawMatPropertyBlock != null)
            {
                //  修改原始材质属性块
                bool dice = false;
                // An alpha other than 1 can only come from ChangeMaterialAlpha2; putting it back
                // to 1 stops the next user of the pooled instance from starting half transparent.
                if (mRawMatPropertyBlockColor.a != 1)
                {
                    mRawMatPropertyBlockColor.a = 1;
                    mRawMatPropertyBlock.SetColor(ShaderManager.ColorId, mRawMatPropertyBlockColor);
                    dice = true;
                }

                // A threshold above zero is left by ChangeModelBurn; resetting it to 0 shows the
                // full model again for the next user.
                int propertyId = Shader.PropertyToID("_DissolveThreshold");
                float dissoveThreahold = mRawMatPropertyBlock.GetFloat(propertyId);
                if (dissoveThreahold > 0)
                {
                    mRawMatPropertyBlock.SetFloat(propertyId, 0.0f);
                    dice = true;
                }

                // The block is written back only when one of the two resets changed it, which
                // saves a renderer update in the common case.
                if (dice)
                {
                    rd.SetPropertyBlock(mRawMatPropertyBlock);
                }
            }
        }

        //移除拖拽
        if (GetRootObj())
        {
            // DestroyImmediate removes the drag component at once, before the GameObject is
            // possibly pooled and handed out again in the same frame.
            var mdragRotate = GetRootObj().GetComponent<ModelDragRotate>();
            if (mdragRotate != null)
            {
                UnityEngine.Object.DestroyImmediate(mdragRotate);
            }

        }

        // 移除特效
        RemoveAllAttachedFX();

        // 移除对象
        _RemoveGameObject(CacheInstance);

        // 从模型管理器中删除数据
        ModelObjectManager.GetInstance().RemoveModelData(mId);
    }

    /// <summary>
    /// 获取唯一的MeshRenderer
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public Renderer GetSingleRender()
    {
        // A skinned renderer on a real object wins; otherwise exactly one MeshRenderer is needed,
        // so zero or several mesh renderers give null and every material routine built on this
        // does nothing for such models.
        if (_IsSkinRenderValid())
        {
            return mInstance.Renderer;
        }
        else if (_IsInstanceObjValid())
        {
            if (mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1)
            {
                return mInstance.MeshRenders[0];
            }
        }

        return null;
    }

    /// <summary>
    /// SkinRender合法性
    /// </summary>
    /// <returns></returns>
    private bool _IsSkinRenderValid()
    {
        // Goes through GetInstanceObj, so a dummy with a SkinnedMeshRenderer still counts as
        // invalid.
        return GetInstanceObj() != null && mInstance.Renderer != null;
    }

    /// <summary>
    /// 获得场景ID
    /// </summary>
    /// <returns></returns>
    public int GetSceneKey()
    {
        return mSceneKey;
    }

    /// <summary>
    /// When caching is refused by the caller or by mCanCacheInstance, the GameObject is destroyed;
    /// otherwise it is restored to raw materials and origin, returned to the pool under
    /// mTemplateKey with its template scale, and the spawn is reset.
    /// </summary>
    private void _RemoveGameObject(bool cacheInstance = true)
    {
        if (_IsInstanceObjValid())
        {
            ModelObjectManager.GetInstance().UnLinkGameObject2Model(mInstance.InstanceObject);
            // mCanCacheInstance is false after any MeshRenderer material edit, so such instances
            // are never pooled even when the caller asks for caching.
            if (cacheInstance == false || mCanCacheInstance == false)
            {
                GameObject suicideGo = mInstance.UnCast();
                if (suicideGo != null) GameObject.Destroy(suicideGo);
            }
            else
            {
                // Runs before UnCast because _ResetObject relies on _IsInstanceObjValid, which
                // needs the instance still cast.
                _ResetObject();

                GameObject retGo = mInstance.UnCast();
                TemplateFactoryManager.GetInstance().AddInstaceToPool(mTemplateKey, retGo);
                // Setting mOriginScale drops any SetScale factor, so the next user of the pooled
                // copy starts at the template's scale.
                retGo.transform.localScale = mOriginScale;
                if (mObjectSpawn != null)
                {
                    mObjectSpawn.ResetObject();
                }
            }
        }
    }

    /// <summary>
    /// Restores raw materials and puts the transform at the origin with zero rotation, so a pooled
    /// GameObject carries neither this model's look nor its placement.
    /// </summary>
    private void _ResetObject()
    {
        if (_IsInstanceObjValid())
        {
            SetNormalEffect();
            mInstance.mTransform.position = Vector3.zero;
            mInstance.mTransform.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// 重置(对象可重用)
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void Reset()
    {
        // 基本
        mId = -1;
        // Clears this wrapper for reuse: ids, flags and materials are reset, the spawn, callback,
        // shadow and effect components are released, and the instance is UnCast without destroying
        // or pooling it, so Destroy is the path that disposes of the GameObject itself.
        mSceneKey = -1;
        mEntityType = EntityType.Invalid;
        // The GameObject handed back by UnCast is not used here.
        mInstance.UnCast();
        mCreateSucced = false;
        mCompleteCreateRealObject = false;
        mRapidCreate = false;
        mTemplateKey = String.Empty;
        mOriginScale.Set(1, 1, 1);
        mIsHided = false;
        mBornAnimName = string.Empty;
        mAnimationManager.Reset();
        mDynScale = 1;
        mHaveChangedFashion = false;

        //材质
        mCurrentMats = null;
        mCurrentMatsState = false;
        mRawMats = null;
        mRawMatPropertyBlock = null;

        // 特效
        mAttachedFXListForCurrentAnim.Clear();
        mPlayOnceFx.Clear();
        mStaticFx.Clear();

        // 动作/朝向
        mPosition = Vector3.zero;
        mOrg = 0.0f;
        mWantOrg = 0.0f;
        mRoAngle = 0.0f;
        mRoSpeed = 15;

        // 圆形阴影
        mIsOpenCircleShadow = false;

        // 坐骑
        mBindToMount = false;
        mIsFlyMountModel = false;
        mMountModel = null;
        mOldParent = null;

        // 其他
        mCanCacheInstance = true;

        // 其他
        mOffsetPosition = Vector3.zero;
        // The spawn is destroyed and dropped, so IsUsingDummy must not be called again until
        // SetInitData or CreateDummyObject builds a new one.
        if (mObjectSpawn != null)
        {
            mObjectSpawn.Destroy();
            mObjectSpawn = null;
        }

        // Releases the Lua reference if the success callback never ran.
        if (mSucCallBack != null)
        {
            mSucCallBack.Dispose();
            mSucCallBack = null;
        }

        if (mMonoVisible != null)
        {
            mMonoVisible.ChangeState(false);
            mMonoVisible = null;
        }

        // The shadow goes back to the pool under the shared CircleShadowResPath key, so any later
        // model can reuse it through OpenCircleShadow.
        if (mCircleShadowObject != null)
        {
            TemplateFactoryManager.GetInstance().AddInstaceToPool(ModelObjectSpawn.CircleShadowResPath, mCircleShadowObject);
            mCircleShadowObject = null;
            mCircleShadowTransform = null;
        }

        // The highlighter is disabled and told to Die rather than destroyed with
        // GameObject.Destroy.
        if (mHighlightgo != null)
        {
            mHighlightgo.enabled = false;
            mHighlightgo.Die();
            mHighlightgo = null;
        }

        if (mTrail != null)
        {
            GameObject.Destroy(mTrail);
            mTrail = null;
        }

        if (mHeadLight != null)
        {
            GameObject.Destroy(mHeadLight);
            mHeadLight = null;
        }

        if (mFlashComponent != null)
        {
            GameObject.Destroy(mFlashComponent);
            mFlashComponent = null;
        }

        if (mGhostComponent != null)
        {
            GameObject.Destroy(mGhostComponent);
            mGhostComponent = null;
        }

        if (mSkillGhostComonent != null)
        {
            GameObject.Destroy(mSkillGhostComonent);
            mSkillGhostComonent = null;
        }

        // BlinkObject is created with new in SetBlinkEffect rather than added to the GameObject,
        // so it is cleared instead of destroyed; the rim-light blink below is handled the same
        // way.
        if (mBlinkComponent != null)
        {
            mBlinkComponent.Clear();
            mBlinkComponent = null;
        }

        // The custom-frame blink is a component on the GameObject, so it is destroyed like the
        // trail and ghosts.
        if (mBlinkComponentCustomFrame != null)
        {
            GameObject.Destroy(mBlinkComponentCustomFrame);
            mBlinkComponentCustomFrame = null;
        }

        if (mBlinkRimLightComponent != null)
        {
            mBlinkRimLightComponent.Clear();
            mBlinkRimLightComponent = null;
        }

        if (mGenGuComponent != null)
        {
            GameObject.Destroy(mGenGuComponent);
            mGenGuComponent = null;
        }
    }

    /// <summary>
    /// 获得实例对象
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public Instance GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// 更新
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void Update()
    {
        // Nothing runs until a spawn has reported completion (dummy or real). Effects are updated
        // before turning and animation, and the burn fade is advanced last.
        if (mCreateSucced)
        {
            _UpdateAttachedFX();
            _UpdateDir();

            if (mAnimationManager != null)
            {
                mAnimationManager.Update();
            }

            //更新闪烁
            if (mBlinkComponent != null)
            {
                mBlinkComponent.OnUpdate();
            }

            //更新闪烁RIMLIGHT
            if (mBlinkRimLightComponent != null)
            {
                mBlinkRimLightComponent.OnUpdate();
            }

            //更新闪烁
            if (mBlinkComponentCustomFrame != null)
            {
                mBlinkComponentCustomFrame.OnUpdate();
            }

            if (mGhostComponent != null)
            {
                mGhostComponent.OnUpdate();
            }

            if (mSkillGhostComonent != null)
            {
                mSkillGhostComonent.OnUpdate();
            }

            _UpdateModelBurn();
        }
    }

    /// <summary>
    /// 是否使用假人模型
    /// </summary>
    /// <returns></returns>
    public bool IsUsingDummy()
    {
        // Requires mObjectSpawn, which exists only after SetInitData or CreateDummyObject and is
        // cleared by Reset.
        return mObjectSpawn.IsUsingDummy();
    }

    /// <summary>
    /// 使用制定的模型取代假人
    /// </summary>
    /// <param name="sceneKey"></param>
    /// <param name="eType"></param>
    /// <param name="resName"></param>
    /// <param name="sucCallBack"></param>
    /// <param name="rapidCreate"></param>
    public void UseBackNormalRes(int sceneKey, EntityType eType, string resName, LuaInterface.LuaFunction sucCallBack, bool rapidCreate)
    {
        // Acts only while a dummy is shown: it keeps the current id, clears the dummy flag and
        // starts a normal load through SetInitData, whose completion swaps the dummy GameObject
        // for the real one in _SetInstanceObject.
        if (mObjectSpawn != null && mObjectSpawn.IsUsingDummy() == true)
        {
            mObjectSpawn.SetUsingDummy(false);
            SetInitData(mId, sceneKey, eType, resName, sucCallBack, rapidCreate);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="sceneKey"></param>
    /// <param name="eType"></param>
    /// <param name="resName"></param>
    /// <param name="sucCallBack"></param>
    /// <param name="rapidCreate"></param>
    [LuaInterface.DoNotToLua]
    public void SetInitData(int id, int sceneKey, EntityType eType, 
        string resName, LuaInterface.LuaFunction sucCallBack, bool rapidCreate)
    {
        mId = id;
        mSceneKey = sceneKey;
        mEntityType = eType;
        mSucCallBack = sucCallBack;
        mResName = resName;
        // The animation name is looked up from the resource name, so it also feeds the template
        // key built in _CreateObject.
        mAnimName = _GetAnimName(resName);
        mRapidCreate = rapidCreate;

        _CreateObject();
    }

    /// <summary>
    /// 调用成功回调函数
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void DoSucCallBack()
    {
        // Runs the callback only after creation has succeeded, passing this model to Lua; if
        // creation has not finished, the callback stays pending.
        if (mCreateSucced == true)
        {
            if (mSucCallBack != null)
            {
                mSucCallBack.Call(this);

                // Checked again because the Lua code may have called Reset on this model, which
                // already disposes and clears the callback.
                if (mSucCallBack != null)
                {
                    mSucCallBack.Dispose();
                    mSucCallBack = null;
                }
            }
        }
    }

	/// <summary>
	/// 换装过
	/// </summary>
	public bool HaveChangedFashion()
	{
		return mHaveChangedFashion;
	}

    /// <summary>
    /// 刷新朝向
    /// </summary>
    public void RefreshDir()
    {
        // Rotates by mOrg relative to the current rotation, so the result equals yaw mOrg only
        // when the transform starts at yaw 0; each further call adds mOrg again.
        if (mBindToMount && mMountModel != null)
        {
            mMountModel.GetInstance().GetTransform().Rotate(Vector3.up, mOrg, Space.World);
        }
        else
        {
            mInstance.GetTransform().Rotate(Vector3.up, mOrg, Space.World);
        }
    }

    /// <summary>
    /// 创建假人
    /// </summary>
    /// <param name="id"></param>
    /// <param name="sucCallBack"></param>
    public void CreateDummyObject(int id, LuaInterface.LuaFunction sucCallBack)
    {
        // Uses whatever scene key, entity type and rapid flag are already set (initially -1,
        // Invalid and false) and passes no resource or animation name to the spawn.
        mId = id;
        mSucCallBack = sucCallBack;

        // Unlike real loads, completion goes to _OnDummyCreated, which calls the success callback
        // at once instead of queuing a delayed callback.
        mObjectSpawn = new ModelObjectSpawn(mId, mSceneKey, mEntityType, mRapidCreate, null, null);
        mObjectSpawn.RegisterLoadCompleteEvent(_OnDummyCreated);
        mObjectSpawn.CreateDummy();
    }

    /// <summary>
    /// 获得对象id
    /// </summary>
    /// <returns></returns>
    public int GetId()
    {
        return mId;
    }

    /// <summary>
    /// 获得圆形阴影
    /// </summary>
    /// <returns></returns>
    public GameObject GetCircleShadow()
    {
        return mCircleShadowObject;
    }

    /// <summary>
    /// 设定圆形阴影大小
    /// </summary>
    /// <returns></returns>
    public void SetCircleShadowScale(float s)
    {
        // Zero or negative sizes and a missing shadow are ignored; the size is applied equally on
        // all three axes.
        if (s > 0 && mCircleShadowObject != null)
        {
            Vector3 scale = Vector3.one;
            scale.Set(s, s, s);
            mCircleShadowObject.transform.localScale = scale;
        }
    }

    /// <summary>
    /// 获得对象
    /// </summary>
    /// <returns></returns>
    public GameObject GetInstanceObj()
    {
        // A dummy is hidden here, so callers can tell a real model from a placeholder.
        if (mCompleteCreateRealObject == false)
        {
            return null;
        }

        return mInstance.InstanceObject;
    }

    /// <summary>
    /// 设置进入物理世界
    /// </summary>
    public void ChangeToPhysicWorld()
    {
        // Reads mInstance.InstanceObject directly without the real-object check, so it also acts
        // on a dummy but needs some instance to exist.
        Rigidbody rb = mInstance.InstanceObject.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.isKinematic = false;
            rb.useGravity = true;
        }
    }

    /// <summary>
    /// 设置进入常规世界
    /// </summary>
    public void ChangeToNormalWorld()
    {
        Rigidbody rb = mInstance.InstanceObject.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.isKinematic = true;
            rb.useGravity = false;
        }
    }

    /// <summary>
    /// 动作切换额fade模式
    /// </summary>
    /// <param name="type">0-非CROSS而且停止优先级低的动作；1-非CROSS但不停止优先级低的动作；2-CROSS</param>
    /// <returns></returns>
    public bool SetAnimation(string animName, WrapMode wrapMode, EAnimCrossFadeType type, float startTime)
    {
        // All SetAnimation forms play at speed 1.0 with a 0.3-second fade; the layer defaults to
        // 0, and SetAnimation2 lets the caller choose the fade time.
        return mAnimationManager.PlayAnimation(animName, 1.0f, startTime, wrapMode, type, 0.3f, 0);
    }

    public bool SetAnimation(string animName, WrapMode wrapMode, EAnimCrossFadeType type, float startTime, int layer)
    {
        return mAnimationManager.PlayAnimation(animName, 1.0f, startTime, wrapMode, type, 0.3f, layer);
    }

    public bool SetAnimation2(string animName, WrapMode wrapMode, EAnimCrossFadeType type, float startTime, float fadeTime)
    {
        return mAnimationManager.PlayAnimation(animName, 1.0f, startTime, wrapMode, type, fadeTime, 0);
    }

    public bool SetAnimation2(string animName, WrapMode wrapMode, EAnimCrossFadeType type, float startTime, float fadeTime, int layer)
    {
        return mAnimationManager.PlayAnimation(animName, 1.0f, startTime, wrapMode, type, fadeTime, layer);
    }

    public string GetCurrentAnimationName()
    {
        return mAnimationManager.GetCurrenAnimationName();
    }

    public float GetCurrentAnimationNormalizedTime()
    {
        return mAnimationManager.GetCurrentAnimationNormalizedTime();
    }

    /// <summary>
    /// 当前动作是否匹配当前动作
    /// </summary>
    /// <param name="animName"></param>
    /// <returns></returns>
    public bool IsInAnimationPlayingState(string animName)
    {
        return mAnimationManager.IsInPlayingState(animName);
    }

    public void PlayAnimation(string animName)
    {
        mAnimationManager.PlayAnimation(animName);
    }

    /// <summary>
    /// 动作有所改变之后，如果之前有动作，恢复之前的动作
    /// </summary>
    void RestoreCurAnimation()
    {
        mAnimationManager.RestoreCurAnimation();
    }

    /// <summary>
    /// 设置出生后的动作
    /// </summary>
    /// <param name="name"></param>
    public void SetBornAnimName(string name)
    {
        mBornAnimName = name;
    }

    /// <summary>
    /// 暂停动作播放
    /// </summary>
    public void PauseAnimation()
    {
        mAnimationManager.PauseAnimation();
    }

    /// <summary>
    /// 恢复动作播放
    /// </summary>
    public void ResumeAnimation()
    {
        mAnimationManager.ResumeAnimation();
    }

    /// <summary>
    /// 设置动作速度
    /// </summary>
    /// <param name="speed"></param>
    public void SetAnimationSpeed(float speed)
    {
        mAnimationManager.SetAnimationSpeed(speed);
    }

    /// <summary>
    /// 获得某个动作动画时长
    /// </summary>
    /// <param name="anim_name"></param>
    /// <returns></returns>
    public float GetAnimateLength(string anim_name)
    {
        return mAnimationManager.GetAnimateLength(anim_name);
    }

    /// <summary>
    /// 设置动作fade长度
    /// </summary>
    /// <param name="anim_name"></param>
    /// <param name="length"></param>
    public void SetAnimateCrossFade(string anim_name, float length)
    {
        mAnimationManager.SetAnimateCrossFade(anim_name, length);
    }

    /// <summary>
    /// 注册动画回调
    /// </summary>
    /// <param name="anim_name"></param>
    /// <param name="callback"></param>
    /// <param name="mode">循环average, 一次性once</param>
    /// <param name="time">开始</param>
    /// <returns>返回key</returns>
    public string RegisterAnimCallback(string anim_name, LuaInterface.LuaFunction callback,
        AnimCBMode mode, AnimCBTime time)
    {
        return RegisterAnimCallback(anim_name, callback, mode, time, false);
    }

    public string RegisterAnimCallback(string anim_name, LuaInterface.LuaFunction callback,
        AnimCBMode mode, float time)
    {
        return RegisterAnimCallback(anim_name, callback, mode, time, false);
    }

    public string RegisterAnimCallback(string anim_name, LuaInterface.LuaFunction callback,
                                AnimCBMode mode, AnimCBTime time, bool removeOldEvent)
    {
        // AnimStart maps to normalized time 0 and AnimEnd to 1; any other value registers nothing
        // and returns null.
        if (time == AnimCBTime.AnimStart)
        {
            return RegisterAnimCallback(anim_name, callback, mode, 0f, removeOldEvent);
        }
        else if (time == AnimCBTime.AnimEnd)
        {
            return RegisterAnimCallback(anim_name, callback, mode, 1, removeOldEvent);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns a key of the form "&lt;anim_name&gt;#&lt;counter&gt;" that UnRegisterAnimCallback
    /// accepts, or null when there is no real object, the name or callback is missing, or the
    /// manager rejects the animation.
    /// </summary>
    public string RegisterAnimCallback(string anim_name, LuaInterface.LuaFunction callback,
        AnimCBMode mode, float time, bool removeOldEvent)
    {
        // Dummies are rejected here, so callbacks must be registered after the real object exists.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("RegisterAnimCallback: Invalid InstanceObj, anim_name:{0}, sceneKey = {1}, {2}", anim_name, mSceneKey, mResName);
            return null;
        }

        if (string.IsNullOrEmpty(anim_name) || (callback == null))
        {
            return null;
        }

        // Example: if 6 keys were issued before, registering on "attack" yields "attack#7".
        AnimEventId++;
        string key = anim_name + "#" + AnimEventId.ToString();
        AnimCBObject cbObject = AnimCBObject.Create();
        cbObject.anim_name = anim_name;
        cbObject.lua_callback = callback;
        cbObject.anim_mode = mode;
        cbObject.anim_time = time;
        cbObject.key = key;
        // On rejection the pooled callback object is handed back so it is not leaked, and null
        // tells the caller nothing was registered.
        if (false == mAnimationManager.RegisterAnimCallback(cbObject, removeOldEvent))
        {
            cbObject.Release();
            QLog.LogWarning("RegisterAnimCallback failed, invalid animation name!!! objectName = {0}, animName = {1}", mInstance.InstanceObject.name, anim_name);
            return null;
        }

        return key;
    }

    /// <summary>
    /// Returns true whenever a real object and manager exist, whether or not the key was
    /// registered.
    /// </summary>
    public bool UnRegisterAnimCallback(string key)
    {
        if (!_IsInstanceObjValid())
        {
            return false;
        }

        if (mAnimationManager != null)
        {
            mAnimationManager.UnRegisterAnimCallback(key);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 动作有所改变，包括动作有所改变
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void OnAnimationChanged(string aniFrom, string aniTo)
    {
        // Any animation switch clears every AnimFx-type effect, regardless of the from and to
        // names.
        RemoveAnimFx();
    }

    /// <summary>
    /// 返回绑定的根对象
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public GameObject GetRootObj()
    {
        // While riding, the mount's GameObject is the root, because the rider is parented under a
        // bone of the mount.
        if (!mCompleteCreateRealObject)
        {
            return null;
        }

        if (mMountModel != null)
        {
            return mMountModel.GetInstanceObj();
        }

        return mInstance.InstanceObject;
    }

    /// <summary>
    /// 获得属性
    /// </summary>
    /// <returns></returns>
    public Transform GetTransform()
    {
        return mInstance.mTransform;
    }

    /// <summary>
    /// 获得经过 equip 之后的 InstanceObj的copy
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public GameObject GetCurrentGameObjectCopy()
    {
        // Null until a spawn exists; the copy itself is produced by the spawn.
        if (mObjectSpawn == null)
        {
            return null;
        }
        return mObjectSpawn.GetCurrentGameObjectCopy();
    }

    /// <summary>
    /// 不保证返回的是原始的模型，需要通过第二个out参数isRealRaw来确定返回的是为原始模型还是当前模型
    /// </summary>
    /// <param name="isRealRaw"></param>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public GameObject GetRawGameObjectCopy(out bool isRealRaw)
    {
        // isRealRaw is set to false before the null check, so the out value is defined even when
        // no copy can be made.
        isRealRaw = false;
        if (mObjectSpawn == null)
        {
            return null;
        }
        return mObjectSpawn.GetRawGameObjectCopy(out isRealRaw); 
    }

    /// <summary>
    /// 获得位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPosition()
    {
        return mPosition;
    }

    [LuaInterface.DoNotToLua]
    public float GetWantOrg()
    {
        return mWantOrg;
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    [LuaInterface.DoNotToLua]
    public void SetPosition(Vector3 newPos)
    {
        // Stores the position first, because ChangeAngleByPos, the circle shadow and the head
        // light all read mPosition afterwards.
        mPosition = newPos;

        //更新墙体反射的模型地板
        if (IsMainRole())
        {
            PlaneReflection.SetTransformPosition(newPos);
        }

        // Terrain tilt is applied before the move, and only when OpenMoveChangeAngle enabled it.
        ChangeAngleByPos();

        // While riding, the rider's own transform is parented to the mount's bone, so only the
        // mount is moved and the rider follows.
        if (mBindToMount)
        {
            mMountModel.SetPosition(newPos);
        }
        else
        {
            mInstance.Pos = mPosition;
            if (mIsOpenCircleShadow)
            {
                SetCircleShadowPosition();
            }
        }
        // The head light is a separate scene object, not a child, so it must be moved by hand on
        // every position change.
        if (mHeadLight != null)
        {
            if (CommonConst.Use2DHeadLight)
            {
                // The 2D head light keeps the model's x and z but takes a fixed height from
                // WaterHeight plus half of deltaHeight, ignoring the model's y.
                mHeadLight.transform.position = new Vector3(mPosition.x, CommonConst.WaterHeight + CommonConst.deltaHeight / 2, mPosition.z);
            }
            else
            {
                mHeadLight.transform.position = mPosition + mHeadLightOffset;
            }
        }
    }

    public void SetPosition(float x, float y, float z)
    {
        Vector3 tmpPos = new Vector3(x, y, z);
        SetPosition(tmpPos);
    }

    /// <summary>
    /// Adds the offset to the stored position, for example (1,0,2) plus (0,0,1) moves the model to
    /// (1,0,3).
    /// </summary>
    public void SetPositionByDistance(Vector3 distance)
    {
        mPosition = mPosition + distance;
        SetPosition(mPosition);
    }

    /// <summary>
    /// Changes the local position only when the transform has a parent; otherwise the call is
    /// ignored.
    /// </summary>
    public void SetLocalPosition(float x, float y, float z)
    {
        if (_IsInstanceObjValid())
        {
            if (mInstance.GetTransform().parent != null)
            {
                mInstance.GetTransform().localPosition = new Vector3(x, y, z);
            }
        }
    }

    /// <summary>
    /// 计算阴影位置
    /// </summary>
    void SetCircleShadowPosition()
    {
        // The shadow sits at the terrain height under mPosition plus a small lift, not at the
        // model's own height.
        if (mCircleShadowTransform != null)
        {
            float offset = 0.1f;

            //中间点大于2.0f的物体阴影会与地面有间隙，会导致渲染异常
            if (mDynScale >= 2.0f)
            {
                // Example: at scale 4 the lift becomes 0.1 / 4 = 0.025.
                offset /= mDynScale;
            }
            float height = TerrainHelper.GetInstance().GetNowPosHeight(mPosition.x, mPosition.z) + offset;
            // When the sampled height plus the lift lands within 0.0001 of -0.9 (a terrain height
            // of -1.0 with the unscaled 0.1 lift), the model's own y is used instead.
            if (System.Math.Abs(height + 0.9f) < 0.0001)
            {
                height = mPosition.y;
            }
            mTmpVector.Set(mPosition.x, height, mPosition.z);
            mCircleShadowTransform.position = mTmpVector;
        }
    }

    /// <summary>
    /// 设置大小
    /// </summary>
    /// <param name="s"></param>
    public void SetScale(float s)
    {
        // Zero and negative factors are rejected with a warning and leave the current scale
        // unchanged.
        if (s <= 0)
        {
            QLog.LogWarning("SetScale:Scale can't be negative");
            return;
        }

        // Example: template scale (1,1,1) and s = 1.5 give localScale (1.5,1.5,1.5); the factor is
        // stored even without an instance and applied when one is created.
        mDynScale = s;
        RefreshFinalScale();

        if (mIsOpenCircleShadow)
        {
            SetCircleShadowPosition();
        }
    }

    /// <summary>
    /// 设置原始缩放比例
    /// </summary>
    /// <param name="scale"></param>
    void SetOriginalScale(Vector3 scale)
    {
        mOriginScale = scale;
        RefreshFinalScale();
    }

    /// <summary>
    /// 更新最终比例
    /// </summary>
    /// <returns></returns>
    void RefreshFinalScale()
    {
        // Without a real object the stored factors simply wait; _SetOriginalScale applies them
        // when an instance is cast.
        if (!_IsInstanceObjValid())
        {
            return;
        }

        mInstance.mTransform.localScale = mOriginScale * mDynScale;
    }

    /// <summary>
    /// 设置BoundsCenter
    /// </summary>
    /// <param name="center"></param>
    public void SetBoundsCenter(Vector3 center)
    {
        // The box collider exists only for entity types that _AddBoxColliderComponent handles, or
        // when the instance already had one; otherwise nothing changes.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetBoundsCenter: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        BoxCollider box = mInstance.Boxcollider;
        if (box != null)
        {
            box.center = center;
        }
    }

    /// <summary>
    /// 设置BoundsSize
    /// </summary>
    /// <param name="size"></param>
    public void SetBoundsSize(Vector3 size)
    {
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetBoundsSize: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        BoxCollider box = mInstance.Boxcollider;
        if (box != null)
        {
            box.size = size;
        }
    }

    /// <summary>
    /// 设置SkinMeshRender包围盒空间
    /// </summary>
    /// <param name="center"></param>
    /// <param name="size"></param>
    public void SetSkinMeshRenderBounds(Vector3 center, Vector3 size)
    {
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetSkinMeshRenderBounds: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mInstance.Renderer != null)
        {
            mInstance.Renderer.localBounds = new Bounds(center, size);
        }
    }

    /// <summary>
    /// 设置SkinMeshRender 是否一直update
    /// </summary>
    /// <param name="flag"></param>
    public void SetSkinMeshRenderAlwaysUpdate(bool flag)
    {
        // Unlike the bounds setters there is no real-object check here, so a dummy's skinned
        // renderer is changed too.
        if (mInstance.Renderer != null)
        {
            mInstance.Renderer.updateWhenOffscreen = flag;
        }
        else
        {
            QLog.LogWarning("SetSkinMeshRenderAlwaysUpdate: skinmeshrender is null, sceneKey = {0}", mSceneKey);
        }
    }

    /// <summary>
    /// 设置SkinMeshRender 的SkinQuality
    /// </summary>
    /// <param name="quality"></param>
    public void SetSkinMeshRenderQuality(SkinQuality quality)
    {
        if (mInstance.Renderer != null)
        {
            mInstance.Renderer.quality = quality;
        }
        else
        {
            QLog.LogWarning("SetSkinMeshRenderQuality: skinmeshrender is null, sceneKey = {0}", mSceneKey);
        }
    }

    /// <summary>
    /// 设置层级
    /// </summary>
    /// <param name="layer"></param>
    public void SetLayer(int layer)
    {
        // The layer change itself is applied by mInstance; this method only guards against a
        // missing real object.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetLayer: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        mInstance.SetLayer(layer);
    }

    /// <summary>
    /// 设置层级，不会覆盖特效层
    /// </summary>
    /// <param name="layer"></param>
    private void SetLayerExcludeSpecialLayer(int layer, int specLayer)
    {
        // Used by BindModel so a hosted model takes its host's layer while parts on specLayer keep
        // their own.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetLayerExcludeSpecialLayer: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        mInstance.SetLayerExcludeSpecialLayer(layer,specLayer);
    }

    /// <summary>
    /// 设置层级(不包括特效层)
    /// </summary>
    /// <param name="layer"></param>
    public void SetLayerNoContainEffect(int layer)
    {
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("SetLayerNoContainEffect: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        mInstance.SetLayerNoContainEffect(layer);
    }

    /// <summary>
    /// 渐变朝向
    /// </summary>
    /// <param name="destDir"></param>
    public void SmoothDir(Vector3 destDir)
    {
        // The direction is flattened to the ground plane before normalizing, so only yaw changes;
        // a zero or vertical vector leaves the target untouched.
        destDir.y = 0;
        destDir.Normalize();
        mWantDir = destDir;
        // Example: (1,0,0) gives a look rotation of yaw 90, which ComputeAngle then turns into a
        // signed step from the current mOrg.
        if (mWantDir.x != 0 || mWantDir.z != 0)
        {
            mTmpRotation.SetLookRotation(mWantDir);
            mWantOrg = mTmpRotation.eulerAngles.y;
            ComputeAngle();
        }
    }

    /// <summary>
    /// 渐变朝向
    /// </summary>
    /// <param name="wantOrg"></param>
    public void SmoothDir(float wantOrg)
    {
        // ComputeAngle folds differences between -360 and 360 into the shorter turn, so wantOrg is
        // expected in the same 0–360 range as mOrg.
        mWantOrg = wantOrg;
        ComputeAngle();
    }

    /// <summary>
    /// 立刻转向到目标朝向
    /// </summary>
    /// <param name="destDir"></param>
    public void ImmediateDir(Vector3 destDir)
    {
        // Computes the same signed turn as SmoothDir but applies it to the transform in one step,
        // so _UpdateDir has nothing left to do afterwards.
        if (_IsInstanceObjValid())
        {
            destDir.y = 0;
            destDir.Normalize();
            mWantDir = destDir;
            if (mWantDir.x != 0 || mWantDir.z != 0)
            {
                mTmpRotation.SetLookRotation(mWantDir);
                mWantOrg = mTmpRotation.eulerAngles.y;
                ComputeAngle();
                // ComputeAngle has to run before mOrg is overwritten, since it measures from the
                // old yaw.
                mOrg = mWantOrg;

                if (mBindToMount && mMountModel != null)
                {
                    mMountModel.GetInstance().GetTransform().Rotate(Vector3.up, mRoAngle, Space.World);
                }
                else
                {
                    mInstance.GetTransform().Rotate(Vector3.up, mRoAngle, Space.World);
                }
                // Clearing the remaining turn stops _UpdateDir from rotating a second time.
                mRoAngle = 0.0f;
            }
        }      
    }

    /// <summary>
    /// 依照当前朝向和目标朝向，计算最合适的调整角度
    /// </summary>
    void ComputeAngle()
    {
        // Folds the raw difference into the range -180 to 180. Example: mOrg 350 and want 10 give
        // -340, which becomes +20; mOrg 10 and want 350 give +340, which becomes -20; an exact 180
        // becomes -180.
        float disAngle = mWantOrg - mOrg;
        if (disAngle > 0.0f)
        {
            //在区间180～360度内
            if (disAngle >= 180.0f)
            {
                // Turning more than half way forward is replaced by the shorter backward turn.
                mRoAngle = disAngle - 360.0f;
            }
            //在区间0～180度内
            else
            {
                mRoAngle = disAngle;
            }
        }
        else if (disAngle < 0.0f)
        {
            //在区间-180～0度内
            if (disAngle >= -180.0f)
            {
                mRoAngle = disAngle;
            }
            //在区间-360～-180度内
            else
            {
                // Turning more than half way backward is replaced by the shorter forward turn.
                mRoAngle = 360.0f + disAngle;
            }
        }
        else
        {
            mRoAngle = 0.0f;
        }
    }

    /// <summary>
    /// 设置旋转
    /// </summary>
    /// <param name="angle"></param>
    public void SetRotateZ(float angle)
    {
        // Rotates about the local up axis by angle degrees, on the mount while riding; like the
        // other direct rotation setters it leaves mOrg untouched, so a later SmoothDir still
        // measures from the old yaw.
        if (_IsInstanceObjValid())
        {
            if (mBindToMount && mMountModel != null)
            {
                mMountModel.GetInstance().GetTransform().Rotate(Vector3.up, angle, Space.Self);
            }
            else
            {
                mInstance.GetTransform().Rotate(Vector3.up, angle, Space.Self);
            }
        }
    }

    /// <summary>
    /// 设置旋转
    /// </summary>
    /// <param name="angle"></param>
    public void SetRotate(Vector3 axis, float angle, Space relativeTo)
    {
        if (_IsInstanceObjValid())
        {
            if (mBindToMount && mMountModel != null)
            {
                mMountModel.GetInstance().GetTransform().Rotate(axis, angle, relativeTo);
            }
            else
            {
                mInstance.GetTransform().Rotate(axis, angle, relativeTo);
            }
        }
    }

    /// <summary>
    /// 直接设置欧拉角
    /// </summary>
    /// <param name="angle"></param>
    public void SetRotateByEuler(Vector3 angle)
    {
        if (_IsInstanceObjValid())
        {
            
            if (mBindToMount && mMountModel != null)
            {
                mMountModel.GetInstance().GetTransform().eulerAngles = angle;
            }
            else
            {
                mInstance.GetTransform().eulerAngles = angle;
            }
        }
    }

    /// <summary>
    /// Always changes the rider's own local rotation, even while riding.
    /// </summary>
    public void SetLocalRotate(Vector3 angle)
    {
        if (_IsInstanceObjValid())
        {
            mInstance.GetTransform().localEulerAngles = angle;
        }
    }

    /// <summary>
    /// 设置平滑旋转速度
    /// </summary>
    /// <param name="speed"></param>
    public void SetSmoothRotateSpeed(float speed)
    {
        // The value is degrees per Update call; a speed of 0 leaves mRoAngle unchanged, so a
        // pending turn never finishes.
        mRoSpeed = speed;
    }

    /// <summary>
    /// 拿到朝向Vector3
    /// </summary>
    /// <returns></returns>
    public Vector3 GetForwardDir()
    {
        // Returns Vector3.zero when there is no real object, so callers must not treat the result
        // as a unit vector.
        if (_IsInstanceObjValid())
        {
            return mInstance.mTransform.forward;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// 得到模型将要调整到的欧拉角
    /// </summary>
    /// <returns></returns>
    public Vector3 GetWantedEulerAngle()
    {
        // Temporarily applies the unfinished turn, reads the Euler angles and turns back, so
        // callers see where the model will end up while the transform ends where it started.
        if (!_IsInstanceObjValid())
        {
            return Vector3.zero;            
        }
        Transform tf = mInstance.GetTransform();
        // Same 0.001 threshold as _UpdateDir uses to decide a turn is done.
        if (Mathf.Abs(mRoAngle) > 0.001f)
        {
            tf.Rotate(Vector3.up, mRoAngle, Space.World);
            Vector3 euler = tf.eulerAngles;
            tf.Rotate(Vector3.up, -mRoAngle, Space.World);
            return euler;
        }

        return tf.eulerAngles;
    }

    /// <summary>
    /// 得到不带参数调整的，模型将要调整到的欧拉角
    /// </summary>
    /// <returns></returns>
    public Vector3 GetWantedEulerAngleWithoutAdjustAngle()
    {
        // Like GetWantedEulerAngle, but also removes the AdjustAngleFor2D tilt before reading;
        // both rotations are undone in reverse order afterwards.
        if (!_IsInstanceObjValid())
        {
            return Vector3.zero;
        }
        Transform tf = mInstance.GetTransform();
        if (Mathf.Abs(mRoAngle) > 0.001f)
        {
            tf.Rotate(Vector3.up, mRoAngle, Space.World);
            // The tilt is removed about the local right axis after the yaw is applied, matching
            // the order UnBindMount uses to add it.
            tf.Rotate(Vector3.right, -AdjustAngleFor2D, Space.Self);
            Vector3 euler = tf.eulerAngles;
            tf.Rotate(Vector3.right, AdjustAngleFor2D, Space.Self);
            tf.Rotate(Vector3.up, -mRoAngle, Space.World);
            return euler;
        }
        else
        {
            tf.Rotate(Vector3.right, -AdjustAngleFor2D, Space.Self);
            Vector3 euler = tf.eulerAngles;
            tf.Rotate(Vector3.right, AdjustAngleFor2D, Space.Self);
            return euler;
        }        
    }

    /// <summary>
    /// 获得对象类型
    /// </summary>
    /// <returns></returns>
    public EntityType GetEntityType()
    {
        return mEntityType;
    }
    
    /// <summary>
    /// 当前对象是否为玩家
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public bool IsMainRole()
    {
        // Decides whether SetPosition also moves the wall-reflection plane.
        return (mEntityType == EntityType.MainRole);
    }

    /// <summary>
    /// 是否是player
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public bool IsPlayer()
    {
        // Counts both the local player and other players; used to decide whether a collider is
        // added.
        return mEntityType == EntityType.OtherRole || mEntityType == EntityType.MainRole;
    }

    /// <summary>
    /// 获取指定名称的bone
    /// </summary>
    /// <param name="boneName"></param>
    /// <returns></returns>
    public Transform GetBoneByName(string boneName, bool includeInactive = false)
    {
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("GetAllBoneByName: Invalid InstanceObj, sceneKey = {0}, boneName = {1}, {2}", mSceneKey, boneName, mResName);
            return null;
        }

        return mInstance.GetBoneByName(boneName, includeInactive);
    }

    /// <summary>
    /// 设置隐藏
    /// </summary>
    /// <param name="hide"></param>
    public void SetHideObject(bool hide)
    {
        // Checks InstanceObject directly, so hiding also works on a dummy.
        if (mInstance.InstanceObject == null)
        {
            QLog.LogWarning("SetHideObject: Invalid InstanceObj, sceneKey = {0}, {1}", mSceneKey, mResName);
            return;
        }

        // Repeated calls with the same value do nothing, so the renderer and effects are changed
        // only on an actual switch.
        if (mIsHided != hide)
        {
            if (mInstance.Renderer != null)
            {
                mInstance.Renderer.enabled = !hide;
                HideAllAttachedFx(hide);
            }
            else if (mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1)
            {
                mInstance.MeshRenders[0].enabled = !hide;
                HideAllAttachedFx(hide);
            }
            else
            {
                // Models without one skinned or one mesh renderer are hidden by deactivating the
                // whole GameObject; attached effects are not hidden on this path.
                mInstance.InstanceObject.SetActive(!hide);
            }

            // The stored state is reapplied to the renderer by _SetInstanceObject when a new
            // GameObject replaces the current one.
            mIsHided = hide;
        }
    }

    /// <summary>
    /// 获得模型高度
    /// </summary>
    /// <returns></returns>
    public float GetModelHeight()
    {
        //坐骑高度为挂点骨骼的高度加上模型节点的高度
        if (mEntityType == EntityType.Mount)
        {
            // A mount's height is the local y of its "Bip_Spine1_g" bone, plus the local y of a
            // bone named after the resource's last path segment when that bone carries no
            // SkinnedMeshRenderer; other models or a missing spine bone fall through to
            // GetModelHeight2.
            Transform mountBone = GetBoneByName("Bip_Spine1_g");
            if (mountBone != null)
            {
                float modelHeight = 0.0f;
                // Example: for "model/Mount01" the extra bone looked up is "Mount01"; a name with
                // no slash skips this term.
                int index = mResName.LastIndexOf("/");
                if(index >= 0) 
                {
                    string boneName = mResName.Substring(index + 1);
                    Transform boneTrans = GetBoneByName(boneName);
                    if (boneTrans != null && boneTrans.gameObject.GetComponent(typeof(SkinnedMeshRenderer)) == null)
                    {
                        modelHeight += boneTrans.localPosition.y;
                    }
                }
               
                modelHeight += mountBone.localPosition.y;
                return modelHeight;
            }
        }

        return GetModelHeight2();
    }

    /// <summary>
    /// Height is the bone's world y minus the root's world y; a bone at or below the root, or a
    /// missing bone, gives 0.
    /// </summary>
    public float GetBoneHeight(string boneName)
    {
        Transform boneTrans = GetBoneByName(boneName);
        if (boneTrans != null && mInstance.InstanceObject != null)
        {
            float modelHeigth = 0.0f;
            modelHeigth += boneTrans.position.y;
            modelHeigth -= mInstance.InstanceObject.transform.position.y;
            if (modelHeigth > 0)
            {
                return modelHeigth;
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// 获得模型的高度
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public float GetModelHeight2()
    {
        // Uses twice the x half-extent of the skinned local bounds, or twice the box collider's y
        // size, or 0 when neither exists.
        if (_IsSkinRenderValid())
        {
            return mInstance.Renderer.localBounds.extents.x * 2;
        }
        else if (mInstance.Boxcollider != null)
        {
            return mInstance.Boxcollider.size.y * 2;
        }

        return 0;
    }

    /// <summary>
    /// 得到模型最大边界的大小
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public float GetModelMaxBoundsSize()
    {
        // Returns the larger of the x and y values; the skinned path uses half-extents while the
        // collider path uses full sizes.
        if (_IsSkinRenderValid())
        {
            Vector3 extent = mInstance.Renderer.localBounds.extents;
            return (extent.x > extent.y ? extent.x : extent.y);
        }
        else if (mInstance.Boxcollider != null)
        {
            Vector3 extent = mInstance.Boxcollider.size;
            return (extent.x > extent.y ? extent.x : extent.y);
        }
        return 0;
    }

    /// <summary>
    /// 获得模型渲染区域长，宽比例
    /// </summary>
    /// <returns></returns>
    public float GetModelAspect()
    {
        // Skinned models give extents.x / extents.z; if z is zero or there is no skinned renderer
        // the box collider gives size.y / size.x, and 1 is the fallback. Example: extents
        // (0.5,1,0.25) give 2.
        if (_IsSkinRenderValid())
        {
            if (mInstance.Renderer.localBounds.extents.z > 0)
            {
                return mInstance.Renderer.localBounds.extents.x / mInstance.Renderer.localBounds.extents.z;
            }
        }

        if (mInstance.Boxcollider != null && mInstance.Boxcollider.size.x > 0)
        {
            return mInstance.Boxcollider.size.y / mInstance.Boxcollider.size.x;
        }

        return 1;
    }

    /// <summary>
    /// 是否是飞行坐骑模型
    /// </summary>
    /// <param name="flyModel"></param>
    public void SetFlyMountModel(bool flyModel)
    {
        mIsFlyMountModel = flyModel;
    }

    /// <summary>
    /// 设置普通特效
    /// </summary>
    public void SetNormalEffect()
    {
        // Does nothing until TrySaveRawMats has captured the raw materials; then the cloned copies
        // are destroyed and the raw set and saved property block go back on the single renderer.
        if (mRawMats != null)
        {
            Renderer rd = GetSingleRender();
            if (rd != null)
            {
                // 材质恢复
                if (mRawMats[0] != null)
                {
                    ClearCurrentMats();
                    // Both sharedMaterials and materials are set to the raw array so no clone made
                    // by this model stays on the renderer.
                    rd.sharedMaterials = mRawMats;

                    // Color系统
                    rd.materials = mRawMats;
                    if (mRawMatPropertyBlock != null)
                    {
                        rd.SetPropertyBlock(mRawMatPropertyBlock);
                    }
                }
                else
                {
                    QLog.LogError("Model SetNormalEffect failed. raw material is null. {0}", mResName);
                }
            }
        }
    }

    /// <summary>
    /// 增加组件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="removeOld"></param>
    /// <returns></returns>
    public Component AddComponent(string name, bool removeOld)
    {
        // Resolves the type name, finds or adds the component on the real object and returns it,
        // or null when there is no real object or no type matches.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("AddComponent: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return null;
        }

        // Lookup order: the bare name, then the name qualified with the x3dLogic_exe,
        // x3dLogic_base and UnityEngine assemblies; the first hit wins.
        Type type = Type.GetType(name);
        if (type == null)
        {
            type = Type.GetType(string.Format("{0},x3dLogic_exe", name));
        }
        if (type == null)
        {
            type = Type.GetType(string.Format("{0},x3dLogic_base", name));
        }
        if (type == null)
        {
            type = Type.GetType(string.Format("{0},UnityEngine", name));
        }

        // An existing component is either destroyed and added again when removeOld is set, or kept
        // and re-enabled when it is a MonoBehaviour.
        if (type != null)
        {
            Component com = mInstance.InstanceObject.GetComponent(type);
            if (com == null)
            {
                com = mInstance.InstanceObject.AddComponent(type);
            }
            else
            {
                if (removeOld)
                {
                    UnityEngine.Object.Destroy(com);
                    com = mInstance.InstanceObject.AddComponent(type);
                }
                else
                {
                    MonoBehaviour monoBeha = com as MonoBehaviour;
                    if (monoBeha != null)
                    {
                        monoBeha.enabled = true;
                    }
                }
            }
            
            return com;
        }

        return null;
    }

    /// <summary>
    /// 尝试保存原始材质
    /// </summary>
    void TrySaveRawMats()
    {
        // Saves the raw materials once, then makes one owned clone per material and puts the
        // clones on the renderer, so later edits change only this model; with no single renderer
        // the block and state are cleared and nothing is cloned.
        Renderer rd = GetSingleRender();
        if (rd == null)
        {
            mRawMatPropertyBlock = null;
            mCurrentMatsState = false;
            return;
        }

        // The raw copy is taken only once per instance; _SetInstanceObject sets mRawMats to null
        // so a newly cast object is captured again.
        if (mRawMats == null)
        {
            Material[] mats = rd.sharedMaterials;
            int cnt = mats.Length;
            mRawMats = new Material[cnt];

            for (int i = 0; i < cnt; ++i)
            {
                mRawMats[i] = mats[i];
            }

            //  单MESH 初始化原始材质属性块
            if (cnt == 1)
            {
                // The property block is read only for single-material renderers, matching where
                // ChangeMaterialAlpha2 and Destroy use it.
                if (mRawMatPropertyBlock == null)
                {
                    mRawMatPropertyBlock = new MaterialPropertyBlock();
                }

                rd.GetPropertyBlock(mRawMatPropertyBlock);
            }
        }

        // Clones are made only when none exist; ClearCurrentMats or SetNormalEffect must run
        // before fresh clones can be made.
        if (mCurrentMats == null)
        {
            mCurrentMatsState = false;

            if (mRawMats[0] != null)
            {
                int cnt = mRawMats.Length;
                mCurrentMats = new Material[cnt];

                for (int i = 0; i < cnt; ++i)
                {
                    // Each clone is a new Material owned by this model and later destroyed by
                    // ClearCurrentMats.
                    mCurrentMats[i] = new Material(mRawMats[i]);
                }

                rd.materials = mCurrentMats;

                // Only a single clone marks the state true, which tells ChangeMaterialAlpha2 to
                // edit the clone instead of using a property block.
                if (cnt == 1)
                {
                    mCurrentMatsState = true;
                }
            }
            else
            {
                // With a null first raw material no clones are made, so GetCurrentMaterials falls
                // back to the renderer's shared materials.
                QLog.LogError("Model TrySaveRawMats failed, raw material is null. {0}", mResName);
            }
        }
    }

    /// <summary>
    /// 清理当前材质
    /// </summary>
    void ClearCurrentMats()
    {
        // The clones are destroyed before the reference is dropped, so they do not outlive this
        // model.
        if (mCurrentMats != null)
        {
            for (int i = 0; i < mCurrentMats.Length; ++i)
            {
                UnityEngine.Object.Destroy(mCurrentMats[i]);
            }
        }

        mCurrentMats = null;
        mCurrentMatsState = false;
    }

    [LuaInterface.DoNotToLua]
    public Material[] GetCurrentMaterials()
    {
        // Returns the owned clones when present; otherwise the renderer's shared materials, which
        // other renderers may use too, or an empty array when there is no single renderer.
        if (mCurrentMats != null)
        {
            return mCurrentMats;
        }
        else
        {
            mCurrentMatsState = false;

            Renderer rd = GetSingleRender();
            if (rd != null)
            {
                return rd.sharedMaterials;
            }
        }

        return new Material[0];
    }

    [LuaInterface.DoNotToLua]
    public void SetCurrentMaterials(Material[] mats)
    {
        // The array becomes this model's current set and will be destroyed by ClearCurrentMats, so
        // callers hand over the materials along with it.
        Renderer rd = GetSingleRender();
        if (rd != null)
        {
            mCurrentMats = mats;
            rd.materials = mCurrentMats;
            mCurrentMatsState = false;
        }
    }

    /// <summary>
    /// 获得当前材质的拷贝(顺便会尝试返回材质的副本)
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public Material[] GetCopyMaterials()
    {
        // Makes sure clones exist before returning them, so the skinned-path edits in the Change*
        // methods below touch only this model.
        TrySaveRawMats();
        return GetCurrentMaterials();
    }

    /// <summary>
    /// 模型的材质是否存在某个属性
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    public bool MaterialHasProperty(string propertyName)
    {
        int propertyId = Shader.PropertyToID(propertyName);
        return MaterialHasProperty(propertyId);
    }

    /// <summary>
    /// 模型的材质是否存在某个属性
    /// </summary>
    /// <param name="propertyId"></param>
    /// <returns></returns>
    public bool MaterialHasProperty(int propertyId)
    {
        // Read-only check over sharedMaterials, so no material is cloned; the skinned renderer is
        // searched first, otherwise every mesh renderer.
        if (_IsSkinRenderValid())
        {
            foreach (var mat in mInstance.Renderer.sharedMaterials)
            {
                if (mat.HasProperty(propertyId))
                {
                    return true;
                }
            }
        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].sharedMaterials)
                    {
                        if (mat.HasProperty(propertyId))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 更换shader
    /// </summary>
    /// <param name="shader"></param>
    public void ChangeMaterialShader(Shader shader)
    {
        // Each Change* method follows this split: skinned models edit the owned clones from
        // GetCopyMaterials, which SetNormalEffect can undo, while mesh models edit each renderer's
        // materials array and clear mCanCacheInstance.
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            for (int i = 0; i < mats.Length; ++i)
            {
                if (mats[i] == null)
                    continue;

                mats[i].shader = shader;
            }

        }
        else if (_IsInstanceObjValid())
        {
            // A null MeshRenders array leaves the materials and the cache flag untouched.
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].materials)
                    {
                        mat.shader = shader;
                    }
                }
                mCanCacheInstance = false;//在此修改过shader和material，如果还回缓存池，对象池会使用还原过原始材质。所以在此标记不可以缓存还原。
            }
        }
    }

    /// <summary>
    /// 更换UV动画模型的shader
    /// </summary>
    /// <param name="shader"></param>
    public void ChangeUvShader(Shader shader)
    {
        // UV renderers are edited through their materials array, so the instance is marked as not
        // cacheable as soon as the array exists, even when its entries are null.
        if (_IsInstanceObjValid())
        {
            SkinnedMeshRenderer[] rds = mInstance.UvRenderers;
            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    if (rds[i] != null)
                    {
                        foreach (var mat in rds[i].materials)
                        {
                            mat.shader = shader;
                        }
                    }
                    
                    mCanCacheInstance = false;
                }
            }
        }
    }

    /// <summary>
    /// 修改材质贴图
    /// </summary>
    public void ChangeMaterialTexture(string propertyName, Texture texture)
    {
        int propertyId = Shader.PropertyToID(propertyName);
        ChangeMaterialTexture(propertyId, texture);
    }

    public void ChangeMaterialTexture(int propertyId, Texture texture)
    {
        // Applies the texture to every owned clone on skinned models, or to every material of
        // every mesh renderer otherwise.
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            foreach (var mat in mats)
            {
                mat.SetTexture(propertyId, texture);
            }


        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].materials)
                    {
                        mat.SetTexture(propertyId, texture);
                    }
                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 修改材质参数
    /// </summary>
    public void ChangeMaterialColor(string propertyName, Color color)
    {
        int propertyId = Shader.PropertyToID(propertyName);
        ChangeMaterialColor(propertyId, color);
    }

    public void ChangeMaterialColor(int propertyId, Color color)
    {
        // Null clones are skipped on the skinned path; the mesh path sets the colour on every
        // material and blocks pooling.
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            for (int i = 0; i < mats.Length; ++i)
            {
                if (mats[i] == null)
                    continue;

                mats[i].SetColor(propertyId, color);
            }



        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].materials)
                    {
                        mat.SetColor(propertyId, color);
                    }
                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 修改Alpha,  这个方法将会修改材质的参数,所以这样再临时创建出来的对象上调用没有问题;
    /// 但是如果是从池中或缓存中获得模型的话会影响其他模型材质的表现,  应该使用ChangeMaterialAlpha2
    /// </summary>
    /// <param name="value"></param>
    public void ChangeMaterialAlpha(float value)
    {
        // Each material's shader is swapped for the transparent version ShaderManager returns,
        // then the alpha of the colour property is set wherever the material has one.
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            for (int i = 0; i < mats.Length; ++i)
            {
                Shader shader = mats[i].shader;
                // The shader is swapped even when the material has no colour property, so such
                // materials still become transparent-capable.
                mats[i].shader = ShaderManager.GetInstance().GetTransparentVersion(shader);

                if (mats[i].HasProperty(ShaderManager.ColorId))
                {
                    Color clr = mats[i].GetColor(ShaderManager.ColorId);
                    clr.a = value;
                    mats[i].SetColor(ShaderManager.ColorId, clr);
                }
            }
        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    Material[] mats = rds[i].materials;
                    for (int j = 0; j < mats.Length; ++j)
                    {
                        Shader shader = mats[j].shader;
                        mats[j].shader = ShaderManager.GetInstance().GetTransparentVersion(shader);

                        if (mats[j].HasProperty(ShaderManager.ColorId))
                        {
                            Color clr = mats[j].GetColor(ShaderManager.ColorId);
                            clr.a = value;
                            mats[j].SetColor(ShaderManager.ColorId, clr);
                        }
                    }
                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 修改Alpha,  这个方法只适用sharedMaterials,
    /// 而不是会返回拷贝的materials, 可以在对象之间共享材质和材质属性. 适用场景如技能虚像
    /// </summary>
    /// <param name="value"></param>
    public void ChangeMaterialAlpha2(float value)
    {
        //如果使用单一材质
        if (_IsSkinRenderValid())
        {
            // Tries to fade through a property block first so the shared material is left unedited
            // and not cloned; otherwise falls back to ChangeMaterialAlpha.
            Renderer rd = GetSingleRender();
            // The fast path needs a single renderer not already using a single owned clone; when
            // it is, the clone is edited instead through the fallback.
            if (rd != null && !mCurrentMatsState)
            {
                Material[] mats = rd.sharedMaterials;

                if (mats.Length == 1)
                {
                    if (mRawMatPropertyBlock == null)
                    {
                        mRawMatPropertyBlock = new MaterialPropertyBlock();
                    }

                    // RGB is copied from the shared material so only alpha differs. Example: value
                    // 0.5 gives (r, g, b, 0.5); Destroy later puts alpha back to 1.
                    var originalrender = mats[0].GetColor(ShaderManager.ColorId);
                    mRawMatPropertyBlockColor.r = originalrender.r;
                    mRawMatPropertyBlockColor.g = originalrender.g;
                    mRawMatPropertyBlockColor.b = originalrender.b;
                    mRawMatPropertyBlockColor.a = value;

                    // The renderer's current block is read before the colour is set, so other
                    // overrides already on it, such as the burn threshold, survive.
                    rd.GetPropertyBlock(mRawMatPropertyBlock);
                    mRawMatPropertyBlock.SetColor(ShaderManager.ColorId, mRawMatPropertyBlockColor);
                    rd.SetPropertyBlock(mRawMatPropertyBlock);

                    return;
                }
            }

            // Reached for multi-material skinned renderers or when a single owned clone is in use.
            ChangeMaterialAlpha(value);
        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    Material[] mats = rds[i].materials;
                    for (int j = 0; j < mats.Length; ++j)
                    {
                        Shader shader = mats[j].shader;
                        mats[j].shader = ShaderManager.GetInstance().GetTransparentVersion(shader);

                        if (mats[j].HasProperty(ShaderManager.ColorId))
                        {
                            Color clr = mats[j].GetColor(ShaderManager.ColorId);
                            clr.a = value;
                            mats[j].SetColor(ShaderManager.ColorId, clr);
                        }
                    }
                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 修改材质参数
    /// </summary>
    public void ChangeMaterialFloat(string propertyName, float value)
    {
        int propertyId = Shader.PropertyToID(propertyName);
        ChangeMaterialFloat(propertyId, value);
    }

    /// <summary>
    /// Null clones are skipped on the skinned path; the mesh path sets the float on every material
    /// and blocks pooling.
    /// </summary>
    public void ChangeMaterialFloat(int propertyId, float value)
    {
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            for (int i = 0; i < mats.Length; ++i)
            {
                if (mats[i] == null)
                    continue;

                mats[i].SetFloat(propertyId, value);
            }



        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].materials)
                    {
                        mat.SetFloat(propertyId, value);
                    }
                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 修改材质参数
    /// </summary>
    public void ChangeMaterialVector(string propertyName, Vector4 value)
    {
        int propertyId = Shader.PropertyToID(propertyName);
        ChangeMaterialVector(propertyId, value);
    }

    /// <summary>
    /// Sets the vector on every owned clone, or on every mesh-renderer material while blocking
    /// pooling.
    /// </summary>
    public void ChangeMaterialVector(int propertyId, Vector4 value)
    {
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();
            foreach (var mat in mats)
            {
                mat.SetVector(propertyId, value);
            }
        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    foreach (var mat in rds[i].materials)
                    {
                        mat.SetVector(propertyId, value);
                    }
                }

                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// Sets both tiling and offset of the named texture on every material reached by the same
    /// skinned or mesh split.
    /// </summary>
    public void ChangeMaterialTextureArg(string propertyName, Vector2 scale, Vector2 offset)
    {
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCopyMaterials();

            for (int i = 0; i < mats.Length; ++i)
            {
                mats[i].SetTextureScale(propertyName, scale);
                mats[i].SetTextureOffset(propertyName, offset);
            }


        }
        else if (_IsInstanceObjValid())
        {
            MeshRenderer[] rds = mInstance.MeshRenders;

            if (rds != null)
            {
                for (int i = 0; i < rds.Length; ++i)
                {
                    Material[] mats = rds[i].materials;

                    for (int j = 0; j < mats.Length; ++j)
                    {
                        mats[j].SetTextureScale(propertyName, scale);
                        mats[j].SetTextureOffset(propertyName, offset);
                    }

                }
                mCanCacheInstance = false;
            }
        }
    }

    /// <summary>
    /// 根据名称得到模型部件的material,用于运行时修改材质属性, 返回刚克隆出来的材质
    /// </summary>
    /// <param name="keyName"></param>
    /// <returns></returns>
    public Material GetPartElementMat(string keyName)
    {
        // Returns the first material whose name contains keyName; it comes from
        // GetCurrentMaterials, so it is an owned clone only if clones were already made and
        // otherwise a shared material.
        if (_IsSkinRenderValid())
        {
            Material[] mats = GetCurrentMaterials();
            for (int i = 0; i < mats.Length; ++i)
            {
                if (mats[i] && mats[i].name.Contains(keyName))
                {
                    return mats[i];
                }
            }
        }

        return null;
    }

	/// <summary>
	/// 得到该对象的所有部件material数组, 用于运行时修改材质属性, 返回刚克隆出来的材质数组
	/// </summary>
	public Material[] GetAllElementMat()
	{
		// Makes clones first, so the returned array belongs to this model; models without a
		// skinned renderer get null.
		if (_IsSkinRenderValid())
		{
			return GetCopyMaterials();
		}

		return null;
	}

    /// <summary>
    /// 打开拖尾
    /// </summary>
    public void OpenWeaponTrail()
    {
        // A second call just reactivates the existing trail; the first call builds it on the
        // "Bip_Prop1" bone and needs both that bone and the trail texture.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("OpenWeaponTrail: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mTrail != null)
        {
            mTrail.Activate();
            return;
        }

        // The texture path and bone name are fixed, so models without this bone cannot show the
        // trail.
        Texture2D texture = CommonProxy.LoadTexture("textures/slash01.png");
        Transform bone = GetBoneByName("Bip_Prop1");
        if (texture != null && bone != null)
        {
            // Two marker objects under the bone define the trail's edge, running from the bone
            // origin to 1.2 units along the bone's local z.
            GameObject goStart = new GameObject();
            goStart.name = "startP";
            goStart.transform.parent = bone;
            goStart.transform.localPosition = new Vector3(0, 0.0f, 0.0f);
            GameObject goEnd = new GameObject();
            goEnd.name = "endP";
            goEnd.transform.parent = bone;
            goEnd.transform.localPosition = new Vector3(0, 0.0f, 1.2f);

            mTrail = mInstance.InstanceObject.AddComponent(typeof(XWeaponTrail)) as XWeaponTrail;
            mTrail.PointStart = goStart.transform;
            mTrail.PointEnd = goEnd.transform;

            // A new material using the additive particle shader is created for each trail built
            // here.
            Material material = new Material(ShaderManager.GetInstance().FindShader("T1/Particles/Additive", true));
            material.mainTexture = texture;
            mTrail.MyMaterial = material;
            mTrail.Init();
            mTrail.Activate();
        }
        else
        {
            QLog.LogWarning("Invalid texture or Invalid bone name, XWeaponTrail failed!!!");
        }
    }

    /// <summary>
    /// 关闭拖尾
    /// </summary>
    public void CloseWeaponTrail()
    {
        if (mTrail != null)
        {
            mTrail.Deactivate();
        }
    }

    /// <summary>
    /// 闪光效果
    /// </summary>
    /// <param name="srcClr"></param>
    /// <param name="dstClr"></param>
    /// <param name="frequency"></param>
    public void OpenFlashEffect(Color srcClr, Color dstClr, float frequency)
    {
        // Needs a skinned renderer on a real object; the flash component is found or added once
        // and then only given new arguments and enabled.
        if (!_IsSkinRenderValid())
        {
            QLog.LogWarning("Null object or no SkinMeshRender, not support FlashEffect!!!");
            return;
        }

        if (mFlashComponent == null)
        {
            mFlashComponent = mInstance.InstanceObject.GetComponent(typeof(FlashObject)) as FlashObject;
            if (mFlashComponent == null)
            {
                mFlashComponent = mInstance.InstanceObject.AddComponent(typeof(FlashObject)) as FlashObject;
            }
        }

        // The model passes itself so the component can reach its renderer and materials.
        mFlashComponent.SetArg(this, srcClr, dstClr, frequency);
        mFlashComponent.SetEnable(true);
    }

    public void CloseFlashEffect()
    {
        if (mFlashComponent != null)
        {
            mFlashComponent.SetEnable(false);
        }
    }

    /// <summary>
    /// 设置眨眼效果  
    /// </summary>
    /// <param name="duration">1个周期时间</param>
    /// <param name="fromIntensity">开始的光源强度</param>
    /// <param name="toIntensity">闪烁到的光源强度</param>
    public void SetBlinkEffect(float duration, float fromIntensity, float toIntensity)
    {
        // Blinking needs a skinned renderer, or a real object with exactly one MeshRenderer;
        // anything else is rejected with a warning.
        if (!_IsSkinRenderValid() && !(_IsInstanceObjValid() == true && mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1))
        {
            QLog.LogWarning("Null object or multi meshrender, not support BlinkEffect!!!");
            return;
        }

        if (mBlinkComponent == null)
        {
            mBlinkComponent = new BlinkObject();
        }

        mBlinkComponent.SetArg(this, duration, fromIntensity, toIntensity);
        mBlinkComponent.SetEnable(true);
    }

    public void StopBlinkEffect()
    {
        // Only disables the blink; the object is kept so the next SetBlinkEffect reuses it.
        if(_IsSkinRenderValid() || (_IsInstanceObjValid() == true && mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1))
        {
            if(mBlinkComponent != null)
            {
                mBlinkComponent.SetEnable(false);
            }
        }
    }

    
    /// <summary>
    /// 设置眨眼效果(仅支援抗扭曲中使用，抗扭曲取消掉后请还原设置~！)
    /// </summary>
    public void SetBlinkEffectUseCustomFrame()
    {
        // Same renderer rule as SetBlinkEffect, but this variant is a component on the GameObject
        // and takes no timing arguments.
        if (!_IsSkinRenderValid() && !(_IsInstanceObjValid() == true && mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1))
        {
            QLog.LogWarning("Null object or multi meshrender, not support BlinkEffect!!!");
            return;
        }

        if (mBlinkComponentCustomFrame == null)
        {
            mBlinkComponentCustomFrame = mInstance.InstanceObject.GetComponent(typeof(BlinkObjectCustomFrame)) as BlinkObjectCustomFrame;
            if (mBlinkComponentCustomFrame == null)
            {
                mBlinkComponentCustomFrame = mInstance.InstanceObject.AddComponent(typeof(BlinkObjectCustomFrame)) as BlinkObjectCustomFrame;
            }
        }

        mBlinkComponentCustomFrame.SetArg(this);
        mBlinkComponentCustomFrame.SetEnable(true);
    }

    /// <summary>
    /// Same renderer rule as SetBlinkEffect; the rim-light blink is a plain object kept in a field
    /// and driven from Update.
    /// </summary>
    public void SetBlinkEffectRimLight(float duration, float rimPower, Color srcColor, Color dstColor)
    {
        if (!_IsSkinRenderValid() && !(_IsInstanceObjValid() == true && mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1))
        {
            QLog.LogWarning("Null object or multi meshrender, not support BlinkEffect!!!");
            return;
        }

        if (mBlinkRimLightComponent == null)
        {
            mBlinkRimLightComponent = new BlinkObjectRimLight();
        }

        mBlinkRimLightComponent.SetArg(this, duration, rimPower, srcColor, dstColor);
        mBlinkRimLightComponent.SetEnable(true);
    }

    public void StopBlinkEffectRimLight()
    {
        if (_IsSkinRenderValid() || (_IsInstanceObjValid() == true && mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1))
        {
            if (mBlinkRimLightComponent != null)
            {
                mBlinkRimLightComponent.SetEnable(false);
            }
        }
    }
    /// <summary>
    /// 通过设置MaterialProperty大小  设置模型透明度
    /// </summary>
    /// <param name="beginAlpha"></param>
    /// <param name="endAlpha"></param>
    /// <param name="duration"></param>
    public void SetFadeOutEffect(float beginAlpha, float endAlpha, float duration, LuaFunction callBack)
    {
        // The fade component is found or added on the instance each call and is not kept in a
        // field, so Reset does not remove it; the callback is handed to the component.
        if (!_IsSkinRenderValid())
        {
            QLog.LogWarning("Null object or no SkinMeshRender, not support FadeOutEffect!!!");
            return;
        }

        // A previous fade component is reused, so a new call replaces its arguments.
        FadeOutObject component = mInstance.InstanceObject.GetComponent<FadeOutObject>();
        if (component == null)
        {
            component = mInstance.InstanceObject.AddComponent(typeof(FadeOutObject)) as FadeOutObject;
        }

        component.SetArg(this, beginAlpha, endAlpha, duration, callBack);
    }

    /// <summary>
    /// 通过(revealAmount)控制模型，上下渐隐效果。
    /// </summary>
    /// <param name="wavePower"></param>
    /// <param name="waveFreq"></param>
    /// <param name="duration"></param>
    /// <param name="callBack"></param>
    public void SetWaveFadeEffect(float wavePower, float waveFreq, float duration, LuaFunction callBack)
    {
        // Same pattern as SetFadeOutEffect: a skinned renderer is required and the component is
        // looked up on each call.
        if (!_IsSkinRenderValid())
        {
            QLog.LogWarning("Null object or no SkinMeshRender, not support WaveFadeEffect!!!");
            return;
        }

        WaveFadeObject component = mInstance.InstanceObject.GetComponent<WaveFadeObject>();
        if (component == null)
        {
            component = mInstance.InstanceObject.AddComponent(typeof(WaveFadeObject)) as WaveFadeObject;
        }

        component.SetArg(this, wavePower, waveFreq, duration, callBack);
    }

    /// <summary>
    /// 设置动态消融效果
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="callBack"></param>
    public void SetDynamicDissloveEffect(float speed, float startValue, float endValue, Vector4 zeroPos,
        string matBundlePath, LuaFunction callBack)
    {
        // Same pattern as SetFadeOutEffect; the material bundle path and callback go straight to
        // the component.
        if (!_IsSkinRenderValid())
        {
            QLog.LogWarning("Null object or no SkinMeshRender, not support DynamicDissloveEffect!!!");
            return;
        }

        DynamicDisslove component = mInstance.InstanceObject.GetComponent<DynamicDisslove>();
        if (component == null)
        {
            component = mInstance.InstanceObject.AddComponent(typeof(DynamicDisslove)) as DynamicDisslove;
        }
        component.SetArg(this, speed, startValue, endValue, zeroPos, matBundlePath, callBack);
    }


    /// <summary>
    /// 激活头顶光
    /// </summary>
    /// <param name="size">角色经过区域的大小</param>
    /// <param name="intensity">角色被照亮区域的亮度</param>
    /// <param name="farClip">投影仪的最远剪裁范围</param>
    /// <param name="ignoreLayers">投影仪需要忽略的层</param>
    /// <param name="color">灯光颜色</param>
    public void OpenHeadLight(float size, float intensity, float farClip, int ignoreLayers, Color color, float aspect, Vector3 offset)
    {
        // Needs a real object; the CommonConst.Use2DHeadLight flag chooses between the two
        // head-light variants.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("OpenHeadLight: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (CommonConst.Use2DHeadLight)
        {
            OpenHeadLight2D(size, intensity, color, aspect);
        }
        else
        {
            OpenHeadLight3D(size, intensity, farClip, ignoreLayers, color, aspect, offset);
        }
    }

    void OpenHeadLight2D(float size, float intensity, Color color, float aspect)
    {
    }

    /// <summary>
    /// The first call builds a standalone projector object that is not parented to the model; later
    /// calls reactivate it and update clip, aspect, intensity, colour and offset, but not size or
    /// ignored layers.
    /// </summary>
    void OpenHeadLight3D(float size, float intensity, float farClip, int ignoreLayers, Color color, float aspect, Vector3 offset)
    {
        if (mHeadLight == null)
        {
            // Kept outside the model hierarchy, so SetPosition moves it and Reset destroys it.
            mHeadLight = new GameObject("HeadLight3D");
            Projector projector = mHeadLight.AddComponent<Projector>();

            // 材质设置
            Material mat = new Material(ShaderManager.GetInstance().FindShader("T1/ModelEffect/ProjectorLight", true));
            var castTex = CommonProxy.LoadTextureFromBundleFun("model/auxTexture/commonTexture/CharacterShadowFadeout_png.unity3d");
            var dividTex = CommonProxy.LoadTextureFromBundleFun("model/auxTexture/commonTexture/Light_png.unity3d");
            castTex.wrapMode = TextureWrapMode.Clamp;
            dividTex.wrapMode = TextureWrapMode.Clamp;
            mat.SetTexture("_FalloffTex", castTex);
            mat.SetTexture("_ShadowTex", dividTex);
            mat.SetFloat(ShaderManager.IntensityId, intensity);
            mat.SetColor(ShaderManager.ColorId, color);

            projector.nearClipPlane = 0.1f;
            projector.farClipPlane = farClip;
            projector.orthographic = true;
            projector.orthographicSize = size;
            projector.aspectRatio = aspect;
            projector.material = mat;
            projector.ignoreLayers = ignoreLayers;

            mHeadLightOffset = offset;
            mHeadLight.transform.position = mPosition + mHeadLightOffset;
            // Rotating 90 degrees about x points the projector straight down onto the ground.
            mHeadLight.transform.eulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            // The new offset takes effect only at the next SetPosition, since the position is not
            // recomputed here.
            mHeadLight.SetActive(true);
            Projector pro = mHeadLight.GetComponent(typeof(Projector)) as Projector;
            if (pro != null && pro.material != null)
            {
                pro.farClipPlane = farClip;
                pro.aspectRatio = aspect;
                pro.material.SetFloat(ShaderManager.IntensityId, intensity);
                pro.material.SetColor(ShaderManager.ColorId, color);
                mHeadLightOffset = offset;
            }
        }
    }

    /// <summary>
    /// 关闭头顶光
    /// </summary>
    public void CloseHeadLight()
    {
        // Only deactivates the light; the projector and material are kept for the next
        // OpenHeadLight.
        if (mHeadLight != null)
        {
            mHeadLight.SetActive(false);
        }
    }

    /// <summary>
    /// 打开圆形阴影
    /// </summary>
    public bool OpenCircleShadow(bool flag)
    {
        // Returns false only when there is no instance object; a dummy is accepted because
        // InstanceObject is checked directly.
        if (mInstance.InstanceObject == null)
        {
            QLog.LogWarning("OpenCircleShadow: Invalid InstanceObj, sceneKey = {0}, {1}", mSceneKey, mResName);
            return false;
        }

        if (flag)
        {
            // A shadow is looked up in the pool first, then made by an existing factory, and as a
            // last resort its template is loaded and a new factory is created.
            if (mCircleShadowObject == null)
            {
                string respath = ModelObjectSpawn.CircleShadowResPath;
                // The same key is used by Reset to give the shadow back, so shadows move between
                // models.
                mCircleShadowObject = TemplateFactoryManager.GetInstance().GetInstaceFromPool(respath);

                if (mCircleShadowObject == null)
                {
                    mCircleShadowObject = TemplateFactoryManager.GetInstance().ProduceFromFactory(respath);
                }

                // Both pool and factory came up empty, so the template is loaded and a factory
                // registered for later calls.
                if (mCircleShadowObject == null)
                {
                    mIsOpenCircleShadow = flag;
                    GameObject shadowTemplate = UnityEngine.Object.Instantiate<GameObject>(CommonProxy.LoadGameObjectFromBundle(respath));
                    TemplateFactory shadowFactory = TemplateFactoryManager.GetInstance().CreateTemplateFactory(respath);
                    shadowFactory.SetTemplateGameObject(shadowTemplate);
                    shadowFactory.AddRefCount(1);
                    mCircleShadowObject = shadowFactory.Produce();
                }

                if (mCircleShadowObject != null)
                {
                    // CommonConst.StringBuffer is shared, so its length is reset before each use.
                    CommonConst.StringBuffer.Length = 0;
                    CommonConst.StringBuffer.AppendFormat("circleShadow_{0}", mSceneKey);
                    mCircleShadowObject.name = CommonConst.StringBuffer.ToString();

                    mCircleShadowObject.layer = mInstance.GetLayer();

                    // Added to the instance root first and then parented to the model, so it
                    // follows the model and inherits its layer.
                    Singleton<ModelHierarchyManager>.GetInstance().AddToInstanceRoot(mCircleShadowObject);
                    mCircleShadowTransform = mCircleShadowObject.transform;
                    mCircleShadowTransform.parent = mInstance.mTransform;
                    float offset = 0.1f;

                    //中间点大于2.0f的物体阴影会与地面有间隙，会导致渲染异常
                    if (mDynScale >= 2.0f)
                    {
                        offset /= mDynScale;
                    }

                    // The same lift rule as SetCircleShadowPosition applies, with the offset
                    // divided by the scale at 2 or more.
                    mCircleShadowTransform.localPosition = new Vector3(0, offset, 0);

                    // Other players and monsters get a MonoVisible on the shadow, reused and
                    // reactivated if the pooled shadow already has one.
                    if (mEntityType == EntityType.OtherRole || mEntityType == EntityType.Monster)
                    {
                        mMonoVisible = mCircleShadowObject.GetComponent(typeof(MonoVisible)) as MonoVisible;
                        if (mMonoVisible == null)
                        {
                            mMonoVisible = mCircleShadowObject.AddComponent(typeof(MonoVisible)) as MonoVisible;
                        }
                        else
                        {
                            mMonoVisible.ChangeState(true);
                        }

                        if (mMonoVisible != null)
                        {
                            mMonoVisible.SetSceneKey(mSceneKey);
                        }
                    }
                }
            }
            else
            {
                // Reopening only reactivates the kept shadow and restores its transform reference
                // and lift.
                mCircleShadowObject.SetActive(true);
                mCircleShadowTransform = mCircleShadowObject.transform;
                float offset = 0.1f;
                if (mDynScale >= 2.0f)
                {
                    offset /= mDynScale;
                }

                mCircleShadowTransform.localPosition = new Vector3(0, offset, 0);
            }
        }
        else
        {
            // Closing only hides the shadow and drops the transform reference, so SetPosition
            // stops moving it while the object stays attached for reuse.
            if (mIsOpenCircleShadow && mCircleShadowObject != null)
            {
                //关闭时只是隐藏并不解除关联
                mCircleShadowObject.SetActive(false);
                mCircleShadowTransform = null;
            }
        }

        // Recorded last so the open state always matches the request once an instance exists.
        mIsOpenCircleShadow = flag;
        return true;
    }

    /// <summary>
    /// 打开残影效果
    /// </summary>
    /// <param name="useSoulModel"></param>
    /// <param name="color"></param>
    /// <param name="sampleTime"></param>
    /// <param name="maxCount"></param>
    /// <param name="closeDelay"></param>
    public void OpenMotionGhost(bool useSoulModel, Color color, float sampleTime, float maxCount, float closeDelay)
    {
        // Needs a real object; the ghost component is found or added once and each call passes
        // fresh arguments and reopens it.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("OpenMotionGhost: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mGhostComponent == null)
        {
            mGhostComponent = mInstance.InstanceObject.GetComponent<MotionGhost2>();
            if (mGhostComponent == null)
            {
                mGhostComponent = mInstance.InstanceObject.AddComponent(typeof(MotionGhost2)) as MotionGhost2;
            }
        }

        // Update calls OnUpdate on this component each frame while the model is created.
        mGhostComponent.SetArg(this, useSoulModel, color, sampleTime, maxCount, closeDelay);
        mGhostComponent.Open();
    }

    /// <summary>
    /// 关闭残影
    /// </summary>
    public void CloseMotionGhost()
    {
        // Closing keeps the component so a later OpenMotionGhost reuses it.
        if (mGhostComponent != null)
        {
            mGhostComponent.Close();
        }
    }

    /// <summary>
    /// 打开虚影
    /// </summary>
    /// <param name="alpha"></param>
    /// <param name="maxCount"></param>
    /// <param name="lifeTime"></param>
    /// <param name="fadeOutTime"></param>
    /// <param name="intervalTime"></param>
    public void OpenSkillGhost(float alpha, int maxCount, float lifeTime, float fadeOutTime, float intervalTime, float intervalDis)
    {
        // Same pattern as OpenMotionGhost for the skill ghost, which Update also drives each
        // frame.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("OpenMotionGhost: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mSkillGhostComonent == null)
        {
            mSkillGhostComonent = mInstance.InstanceObject.GetComponent<SkillGhost>();
            if (mSkillGhostComonent == null)
            {
                mSkillGhostComonent = mInstance.InstanceObject.AddComponent(typeof(SkillGhost)) as SkillGhost;
            }
        }

        mSkillGhostComonent.SetArg(this, alpha, maxCount, lifeTime, fadeOutTime, intervalTime, intervalDis);
        mSkillGhostComonent.Open();
    }

    /// <summary>
    /// 设置时光轮系统
    /// </summary>
    /// <param name="boneNameStr"></param>
    /// <param name="unactiveFx"></param>
    /// <param name="activeFx"></param>
    /// <param name="prepareFx"></param>
    /// <param name="lightFx"></param>
    /// <param name="lineFx"></param>
    /// <param name="lineWidth"></param>
    /// <param name="level"></param>
    /// <param name="maxLevel"></param>
    public void OpenGenGuSystem(string boneNameStr, string unactiveFx, string activeFx, string prepareFx, string lightFx, string lineFx, float lineWidth, int level, int maxLevel)
    {
        // Needs a real object; the component is found or added once and then given the bone names,
        // effect names, line width and levels.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("OpenGenGuSystem: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mGenGuComponent == null)
        {
            mGenGuComponent = mInstance.InstanceObject.GetComponent<GenGuLightFx>();
            if (mGenGuComponent == null)
            {
                mGenGuComponent = mInstance.InstanceObject.AddComponent(typeof(GenGuLightFx)) as GenGuLightFx;
            }
        }

        // Every call resends all arguments; LightenByLevel only changes the level afterwards.
        mGenGuComponent.SetArg(this, boneNameStr, unactiveFx, activeFx, prepareFx, lightFx, lineFx, lineWidth, level, maxLevel);
    }

    public void LightenByLevel(int level)
    {
        if (mGenGuComponent != null)
        {
            mGenGuComponent.LightenByLevel(level);
        }
    }

    public void CloseGenGuSystem()
    {
        if (mGenGuComponent != null)
        {
            UnityEngine.Object.Destroy(mGenGuComponent);
        }
    }

    /// <summary>
    /// 挂接特效
    /// </summary>
    /// <returns></returns>
    public AttachedFX AttachFx(AttachFxBuildInfo buildInfo)
    {
        // Returns null when the build info or its name is missing, when all effects are globally
        // hidden, or when creation fails; failed effects are cleared and returned to the manager
        // first.
        if (buildInfo == null || string.IsNullOrEmpty(buildInfo.PSName))
        {
            return null;
        }

        // While the global hide-all setting is on, effects are not even created.
        if (StatHelper.Instance().GetHideAllEffect())
        {
            return null;
        }

        AttachedFX fx = Singleton<CAttachedFxManager>.GetInstance().CreateAttachedFx();

        if (fx == null)
        {
            return null;
        }

        // The effect is created against this model, so it can follow its bones.
        if (!fx.Create(this, buildInfo))
        {
            fx.Clear();
            Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(fx);
            return null;
        }

        // 加入管理列表
        switch (buildInfo.FxType)
        {
            // Animation effects live only until the next OnAnimationChanged, which removes them
            // all.
            case AttachedFX.TAttachedFxType.AnimFx:   // 动作特效
                mAttachedFXListForCurrentAnim.Add(fx);
                break;
            case AttachedFX.TAttachedFxType.StaticFx:
                mStaticFx.Add(fx);     // 静态特效
                break;
            case AttachedFX.TAttachedFxType.PlayOnceFx: // 播放一次即消失的特效
                mPlayOnceFx.Add(fx);
                break;
            // Effects of type None are kept with the static ones, so they persist until removed
            // explicitly.
            case AttachedFX.TAttachedFxType.None: // 不关联特效的特效
                mStaticFx.Add(fx);
                break;
            // An unknown type is logged and the effect is still returned, though it joins none of
            // the lists that Update and RemoveAllAttachedFX walk.
            default:
                QLog.LogWarning("Unknown FxType to Attach, fxName={0}", buildInfo.PSName);
                break;
        }

        return fx;
    }

    /// <summary>
    /// 移除关联动作特效
    /// </summary>
    public void RemoveAnimFx()
    {
        // Every entry is cleared and returned to the manager before the list is emptied; null
        // entries are skipped.
        for (int i = mAttachedFXListForCurrentAnim.Count - 1; i >= 0; --i)
        {
            AttachedFX fx = mAttachedFXListForCurrentAnim[i];
            if (fx != null)
            {
                fx.Clear();
                Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(fx);
            }
        }

        mAttachedFXListForCurrentAnim.Clear();
    }

    /// <summary>
    /// 移除播放一次特效
    /// </summary>
    /// <param name="fx"></param>
    public bool RemovePlayOnceFx(AttachedFX fx)
    {
        // Finds the effect by hash code, removes the first match and returns true; a null argument
        // or an effect not in the list returns false.
        if (fx != null)
        {
            // Matching by hash code instead of reference relies on GetHashCode identifying the
            // effect object.
            int hashCode = fx.GetHashCode();

            for (int i = mPlayOnceFx.Count - 1; i >= 0; --i)
            {
                AttachedFX temp = mPlayOnceFx[i];
                if (hashCode == temp.GetHashCode())
                {
                    temp.Clear();
                    Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(temp);
                    mPlayOnceFx.RemoveAt(i);
                    return true;
                }
            }
        }

		return false;
    }

    /// <summary>
    /// 移除静态特效
    /// </summary>
    /// <param name="fx"></param>
    public bool RemoveStaticFx(AttachedFX fx)
    {
        if (fx != null)
        {
            int hashCode = fx.GetHashCode();

            for (int i = mStaticFx.Count - 1; i >= 0; --i)
            {
                AttachedFX temp = mStaticFx[i];
                if (hashCode == temp.GetHashCode())
                {
                    temp.Clear();
                    Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(temp);
                    mStaticFx.RemoveAt(i);
                    return true;
                }
            }
        }

		return false;
    }

    /// <summary>
    /// 移除所有特效
    /// </summary>
    public void RemoveAllAttachedFX()
    {
        // Clears all three lists, each effect being cleared and returned to the manager; Destroy
        // calls this before the GameObject is released.
        for (int i = 0; i < mAttachedFXListForCurrentAnim.Count; ++i)
        {
            mAttachedFXListForCurrentAnim[i].Clear();
            Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(mAttachedFXListForCurrentAnim[i]);
        }
        mAttachedFXListForCurrentAnim.Clear();

        for (int i = 0; i < mPlayOnceFx.Count; ++i)
        {
            mPlayOnceFx[i].Clear();
            Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(mPlayOnceFx[i]);
        }
        mPlayOnceFx.Clear();

        for (int i = 0; i < mStaticFx.Count; ++i)
        {
            mStaticFx[i].Clear();
            Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(mStaticFx[i]);
        }
        mStaticFx.Clear();
    }

    /// <summary>
    /// 隐藏挂接特效
    /// </summary>
    /// <param name="hide"></param>
    public void HideAllAttachedFx(bool hide)
    {
        // Only flags the effects as hidden; none are removed.
        for (int i = 0; i < mAttachedFXListForCurrentAnim.Count; ++i)
        {
            mAttachedFXListForCurrentAnim[i].SetHideObject(hide);
        }

        for (int i = 0; i < mPlayOnceFx.Count; ++i)
        {
            mPlayOnceFx[i].SetHideObject(hide);
        }

        for (int i = 0; i < mStaticFx.Count; ++i)
        {
            mStaticFx[i].SetHideObject(hide);
        }
    }

    /// <summary>
    /// 成为坐骑骑乘对象
    /// </summary>
    /// <param name="mount"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public bool BindMount(ModelObject mount, Vector3 offset)
    {
        // Uses the mount bone named "ride" by default.
        return BindMount(mount, offset, "ride");
    }

    /// <summary>
    /// 成为坐骑骑乘对象
    /// </summary>
    /// <param name="mount"></param>
    /// <param name="offset"></param>
    /// <param name="boneName"></param>
    /// <returns></returns>
    public bool BindMount(ModelObject mount, Vector3 offset, string boneName)
    {
        // The rider is parented to a mount bone: the old mount is released, the mount takes the
        // rider's rotation, the rider gets a fixed local rotation and offset, and from then on
        // SetPosition moves the mount instead of the rider.
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("BindMount failed: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return false;
        }

        if (mount == null)
        {
            QLog.LogWarning("BindMount failed: mount is null");
            return false;
        }

        // 移除旧坐骑
        UnBindMount();

        if (mount == null)
        {
            return false;
        }

        // 获得挂接点
        Transform tranBone = mount.GetBoneByName(boneName);
        // When the bone is missing the call returns false, but any previous mount has already been
        // unbound.
        if (tranBone != null)
        {
            // Saved so UnBindMount can reparent the rider to where it was.
            mOldParent = mInstance.GetTransform().parent;

            mBindToMount = true;
            mMountModel = mount;

            // 校正朝向
            mMountModel.GetInstance().GetTransform().eulerAngles = mInstance.GetTransform().eulerAngles;
            // 绑定对象到挂接点
            mInstance.Parent(tranBone, offset);
            // 校正坐标
            mInstance.GetTransform().localRotation = Quaternion.Euler(0f, -90f, -90f);
            // With mBindToMount now true this moves the mount to the rider's stored position.
            SetPosition(mPosition);

            // 绑定层级
            mMountModel.SetLayerNoContainEffect(mInstance.InstanceObject.layer);

            //座位阴影
            if (mCircleShadowTransform != null)
            {
                // The shadow moves to the mount so it follows the pair rather than the bone.
                mCircleShadowTransform.parent = mMountModel.GetTransform();
                mCircleShadowTransform.localPosition = new Vector3(0.0f, 0.1f, 0.0f);
            }

            return true;
        }
        else
        {
            QLog.LogWarning("BindMount : Can't Find bone socket, sceneKey = {0}, boneName = {1}, {2}", GetSceneKey(), boneName, mResName);
        }

        return false;
    }

    /// <summary>
    /// 脱离坐骑骑乘对象
    /// </summary>
    /// <returns></returns>
    public void UnBindMount()
    {
        // Does nothing unless riding and a real object exists; the rider is put back under its old
        // parent with yaw mOrg plus the 2D tilt, and the shadow returns to it.
        if (mBindToMount && _IsInstanceObjValid())
        {
            // Both fields are cleared before the parent check, so the model counts as unmounted
            // even if the warning path returns early.
            mBindToMount = false;
            mMountModel = null;

            if (mOldParent == null)
            {
                QLog.LogWarning("UnBindMount failed: mOldParent is null");
                return;
            }

            // 自己绑定回原来的挂接点
            mInstance.Parent(mOldParent);
            // 校正坐标
            float angle = mOrg;
            // Yaw comes from mOrg, so turns made while riding carry over to the rider on foot.
            mInstance.GetTransform().eulerAngles = new Vector3(0.0f, angle, 0.0f);
            mInstance.GetTransform().Rotate(Vector3.right, AdjustAngleFor2D, Space.Self);
            // SetPosition now writes the rider's own position, since mBindToMount is false.
            SetPosition(mPosition);

            //座位阴影
            if (mCircleShadowTransform != null)
            {
                mCircleShadowTransform.parent = mInstance.mTransform;
                mCircleShadowTransform.localPosition = new Vector3(0.0f, 0.1f, 0.0f);
            }
        }
    }

    /// <summary>
    /// Hosts this model on a bone of another model while keeping its rotation and takes the host's
    /// layer; mBindToMount is not set, so SetPosition still writes this model's own position.
    /// </summary>
    public bool BindModel(FxStickMode mode, ModelObject model)
    {
        if (mode == null || model == null || !_IsInstanceObjValid())
        {
            return false;
        }
        
        // 获得挂接点
        Transform tranBone = model.GetBoneByName(mode.BoneName);
        if (tranBone != null)
        {
            // Shares mOldParent with BindMount, so binding both ways at once leaves only the last
            // saved parent.
            mOldParent = mInstance.GetTransform().parent;
            // 绑定对象到挂接点
            mInstance.ParentReserveRotation(tranBone, mode.Offset);

            //模型寄宿模型,层级设置(排除特效层)：
            //被寄宿的模型魔染色，导致整个模型的颜色会发生变化。
            SetLayerExcludeSpecialLayer(model.GetInstanceObj().layer, CommonConst.AttachEffectLayer);

            return true;
        }
        else
        {
            QLog.LogWarning("BindModel : Can't Find bone socket, sceneKey = {0}, boneName = {1}, {2}", GetSceneKey(), mode.BoneName, mResName);
        }

        return false;
    }

    /// <summary>
    /// Reparents under the saved parent with zero offset and reapplies mPosition; needs a real
    /// object.
    /// </summary>
    public void UnBindModel()
    {
        if (_IsInstanceObjValid())
        {
            mInstance.ParentReserveRotation(mOldParent, Vector3.zero);
            // 校正坐标
            SetPosition(mPosition);
        }
    }

    /// <summary>
    /// 模型挂接指定物体
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="go"></param>
    /// <returns></returns>
    public bool AttachObject(FxStickMode mode, GameObject go)
    {
        // Parents the object under a bone of this model at the mode's offset; its rotation and
        // scale are not touched.
        if (mode == null || go == null)
        {
            return false;
        }
        
        // 获得挂接点
        Transform tranBone = GetBoneByName(mode.BoneName);
        if (tranBone != null)
        {
            // GetBoneByName returns null without a real object, so this branch also needs one.
            go.transform.parent = tranBone;
            go.transform.localPosition = mode.Offset;

            return true;
        }
        else
        {
            QLog.LogWarning("AttachObject : Can't Find bone socket, sceneKey = {0}, boneName = {1}, {2}", GetSceneKey(), mode.BoneName, mResName);
        }

        return false;
    }

    /// <summary>
    /// The highlighter is added at most once, on the first highlight request after creation or
    /// reset.
    /// </summary>
    private void LazyAddHightLightComponent()
    {
        if (!_IsInstanceObjValid())
        {
            QLog.LogWarning("LazyAddHightLightComponent: Invalid InstanceObj, sceneKey = {0}", mSceneKey);
            return;
        }

        if (mHighlightgo == null)
        {
            mHighlightgo = mInstance.InstanceObject.AddComponent(typeof(Highlighter)) as Highlighter;
        }
    }

    /// <summary>
    /// Adds the highlighter on first use or re-enables it, since the Off methods disable it.
    /// </summary>
    public void ConstantHighLightOn(Color clr)
    {
        if (mHighlightgo == null)
        {
            LazyAddHightLightComponent();
        }
        else
        {
            mHighlightgo.enabled = true;
        }

        if (mHighlightgo != null)
        {
            mHighlightgo.ConstantOn(clr);
        }
    }

    /// <summary>
    /// Turns off the constant highlight and disables the component so it costs nothing until
    /// switched on again.
    /// </summary>
    public void ConstantHighLightOff()
    {
        if (mHighlightgo != null)
        {
            mHighlightgo.ConstantOff();
            mHighlightgo.enabled = false;
        }
    }

    public void FlashHighLightOn(Color clr1, Color clr2, float freq)
    {
        if (mHighlightgo == null)
        {
            LazyAddHightLightComponent();
        }
        else
        {
            mHighlightgo.enabled = true;
        }

        if (mHighlightgo != null)
        {
            mHighlightgo.FlashingOn(clr1, clr2, freq);
        }
    }

    public void FlashHighLightOff()
    {
        if (mHighlightgo != null)
        {
            mHighlightgo.FlashingOff();
            mHighlightgo.enabled = false;
        }
    }

    /// <summary>
    /// 返回当前动作挂接特效列表
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public List<AttachedFX> GetCurrentAnimList()
    {
        // These getters return the live lists, so callers that add or remove entries change what
        // Update and removal will see.
        return mAttachedFXListForCurrentAnim;
    }

    /// <summary>
    /// 返回场景单次特效列表
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public List<AttachedFX> GetPlayOnceFxList()
    {
        return mPlayOnceFx;
    }

    /// <summary>
    /// 返回静态效果列表
    /// </summary>
    /// <returns></returns>
    [LuaInterface.DoNotToLua]
    public List<AttachedFX> GetStaticFxList()
    {
        return mStaticFx;
    }

    /// <summary>
    /// 是否是宠物
    /// </summary>
    /// <returns></returns>
    private bool IsPet()
    {
        return mEntityType == EntityType.Pet;
    }

    private bool IsNpc()
    {
        return mEntityType == EntityType.NPC;
    }

    private bool IsMonster()
    {
        return mEntityType == EntityType.Monster;
    }

    private bool IsAnimItem()
    {
        return mEntityType == EntityType.AnimItem;
    }

    private bool IsWing()
    {
        return mEntityType == EntityType.Wing;
    }
    
    private bool IsItem()
    {
        return mEntityType == EntityType.Item;
    }

    private bool IsMount()
    {
        return mEntityType == EntityType.Mount;
    }

    private bool IsYujian()
    {
        return mEntityType == EntityType.Yujian;
    }

    private bool IsWeapon()
    {
        return mEntityType == EntityType.Weapon;
    }

    private bool IsSprite()
    {
        return mEntityType == EntityType.Sprite;
    }

    private void _CreateObject()
    {
        // An empty resource name stops creation before any spawn exists, so mCreateSucced stays
        // false and Update does nothing.
        if (string.IsNullOrEmpty(mResName))
        {
            QLog.LogWarning("Create _CreateModelObject failed:invalid partElement sceneKey = {0}", mSceneKey);
            return;
        }

        // The spawn reports completion through _OnObjectCreated.
        mObjectSpawn = new ModelObjectSpawn(mId, mSceneKey, mEntityType, mRapidCreate, mResName, mAnimName);
        mObjectSpawn.RegisterLoadCompleteEvent(_OnObjectCreated);

        // Models sharing resource and animation names share one TemplateFactory and thus one
        // loaded template.
        mTemplateKey = _GetTemplateKey();
        mObjectSpawn.SetTemplateKey(mTemplateKey);
        TemplateFactory tmpFactory = TemplateFactoryManager.GetInstance().CreateTemplateFactory(mTemplateKey);

        // A factory marked ready but holding no GameObject is put back to EMPTY so the load below
        // starts again.
        if (tmpFactory.IsInvalidStatus())
        {
            QLog.LogWarning("templateFactory is Ready, but gameobject is null! check it!! {0}", mTemplateKey);
            tmpFactory.SetFactoryStatus(TemplateFactory.FactoryStatus.EMPTY);
        }

        // This id is recorded as requester and holder before the load check, so it is counted
        // whether it starts the load or waits.
        tmpFactory.AddRequestEntityID(mId);
        tmpFactory.AddRefCount(mId);
        // Only a request that finds the factory empty marks it LOADING and starts the spawn's
        // load; later requests for the same key skip loading.
        if (tmpFactory.IsEmpty())
        {
            tmpFactory.SetFactoryStatus(TemplateFactory.FactoryStatus.LOADING);
            mObjectSpawn.CreateWithConfig();
        }
    }

    /// <summary>
    /// 生成模板key
    /// </summary>
    /// <returns></returns>
    private string _GetTemplateKey()
    {
        // Both names are hashed together, so the same resource with another animation set gets a
        // different factory.
        int hashValue = HashUtil.InitHashValue();
        HashUtil.HashCode(ref hashValue, mResName);
        HashUtil.HashCode(ref hashValue, mAnimName);

        CommonConst.StringBuffer.Length = 0;
        // Example form: "<resName>_<hash>"; the shared StringBuffer is reset before use.
        CommonConst.StringBuffer.AppendFormat("{0}_{1}", mResName, hashValue.ToString());

        return CommonConst.StringBuffer.ToString();
    }

    private void _OnObjectCreated()
    {
        // The GameObject is cast before the success flag is set, so Update never sees
        // mCreateSucced true without an instance.
        _SetInstanceObject();
        mCreateSucced = true;

        // 真实对象创建完成后，标记并加入延迟回调
        if (!mObjectSpawn.IsUsingDummy())
        {
            // Only real objects are marked complete and queued with ModelObjectManager for a
            // delayed callback; a dummy spawn leaves both untouched.
            mCompleteCreateRealObject = true;
            ModelObjectManager.GetInstance().AddDelayCallBackModel(mId);
        }
    }

    private void _OnDummyCreated()
    {
        // A dummy needs no delayed queue, so the success callback runs immediately.
        _SetInstanceObject();

        mCreateSucced = true;
        if (mSucCallBack != null)
        {
            // After this the callback is disposed, so a later real load through UseBackNormalRes
            // only gets the callback it is given there.
            mSucCallBack.Call(this);
            mSucCallBack.Dispose();
            mSucCallBack = null;
        }
    }

    private string _GetAnimName(string resName)
    {
        return ModelObjectManager.GetInstance().GetModelAnimName(resName);
    }

    private void _SetInstanceObject(bool notFromTemplate = false)
    {
        // Casts the generated GameObject and re-runs all per-instance setup; when an old object
        // exists, bound skinned parts are detached, other children are moved across, and the old
        // object is destroyed along with the component references on it.
        GameObject oldObject = null;
        GameObject objInstance = mObjectSpawn.Generate(notFromTemplate);
        // A failed Generate returns early with the old object, if any, still in place.
        if (objInstance == null)
        {
            QLog.LogWarning("Create ModelObject Failed, instanceObject is Null. ResName:{0} AnimName:{1}", mResName, mAnimName);
            return;
        }

        // 老对象解绑
        if ((mInstance.InstanceObject != null))
        {
            // Runs only when mCompleteCreateRealObject is already true; since _OnObjectCreated
            // sets it after this method returns, this does nothing when a dummy is being replaced.
            _RemoveBindModel();
            oldObject = mInstance.UnCast();
        }
        
        // 设置新对象
        mInstance.Cast(objInstance, true);
        // The new object is placed under the shared instance root before any child is grafted onto
        // it.
        Singleton<ModelHierarchyManager>.GetInstance().AddToInstanceRoot(objInstance);

        // 老对象销毁
        if (oldObject != null)
        {
            // The old object is unlinked before destruction so the manager no longer maps it to
            // this model.
            ModelObjectManager.GetInstance().UnLinkGameObject2Model(oldObject);
            // Non-bone children are moved before the old object is destroyed; otherwise they would
            // be destroyed with it.
            _GraftOldObjectChild(oldObject);
            UnityEngine.Object.Destroy(oldObject);
            // The cleared components lived on the destroyed object, so the fields must not keep
            // pointing at them.
            _ResetOldComponent();
        }

        _ClearCurrentMats();
        // Raw materials belonged to the old renderer; TrySaveRawMats captures the new one on the
        // next material edit.
        mRawMats = null;

        ModelObjectManager.GetInstance().LinkGameObject2Model(mInstance.InstanceObject, mId);

        // The new object's own localScale becomes the template scale, and mDynScale is applied on
        // top.
        _SetOriginalScale(mInstance.mTransform.localScale);
        // Collider bounds are taken after the final scale is set, since the skinned path reads
        // world-space bounds.
        _AddBoxColliderComponent();

        // The animation manager is initialized with this model for each newly cast object.
        mAnimationManager.OnInit(this);

        // 默认渲染参数
        if (mInstance.Renderer != null)
        {
            // The stored hide state is applied to the new renderer, and shadow casting and
            // receiving are turned off on it.
            mInstance.Renderer.enabled = !mIsHided;
            mInstance.Renderer.shadowCastingMode = ShadowCastingMode.Off;
            mInstance.Renderer.receiveShadows = false;
        }
        else if (mInstance.MeshRenders != null && mInstance.MeshRenders.Length == 1)
        {
            mInstance.MeshRenders[0].enabled = !mIsHided;
            mInstance.MeshRenders[0].receiveShadows = false;
            mInstance.MeshRenders[0].shadowCastingMode = ShadowCastingMode.Off;
        }

        // 假人的时候就不要播放出生动作了，解决问题：入场飘动作
        if (mObjectSpawn.IsUsingDummy() == false)
        {
            //如果有出生动作，播放出生动作
            if (!string.IsNullOrEmpty(mBornAnimName))
            {
                // The born animation plays once with no cross-fade and is cleared, so a later
                // instance swap does not replay it.
                mAnimationManager.PlayAnimation(mBornAnimName, 1.0f, 0.0f, WrapMode.Once, EAnimCrossFadeType.False, 0.3f, 0);
                mBornAnimName = string.Empty;
            }

            _RestoreCurAnimation();
            _UpdateLayer();
        }

        //add monovisable control
        if (mSceneKey >= 0)
        {
            // Only pets, gods, NPCs and the main role get a MonoVisible, placed on the child named
            // like the resource's last path segment.
            if (mEntityType == EntityType.Pet || mEntityType == EntityType.God || mEntityType == EntityType.NPC || mEntityType == EntityType.MainRole)
            {
                int index = mResName.LastIndexOf("/");
                if (index >= 0)
                {
                    //有概率mResName不包含"/", 这样得到boneName可以为空, 会打出一个Warning
                    //如Assets/Resources/Model/Object/Character441001/Character441001.u3d
                    string boneName = mResName.Substring(index + 1);
                    // The child must also carry a SkinnedMeshRenderer; otherwise no MonoVisible is
                    // set.
                    GameObject monoChild = GetMonoChild(boneName);
                    if (monoChild != null)
                    {
                        mMonoVisible = monoChild.GetComponent(typeof(MonoVisible)) as MonoVisible;
                        if (mMonoVisible == null)
                        {
                            mMonoVisible = monoChild.AddComponent(typeof(MonoVisible)) as MonoVisible;
                        }
                        else
                        {
                            mMonoVisible.ChangeState(true);
                        }

                        if (mMonoVisible != null)
                        {
                            mMonoVisible.SetSceneKey(mSceneKey);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新层级
    /// </summary>
    void _UpdateLayer()
    {
        // Main role goes to the user layer, other players, pets and sprites to the player layer,
        // monsters to the monster layer, NPCs to the NPC layer and anything else to the item
        // layer; wings and mounts keep their effect layers.
        if (mEntityType == EntityType.MainRole)
        {
            mInstance.SetLayer(CommonConst.UserLayer);
        }
        else if (mEntityType == EntityType.Wing)
        {
            mInstance.SetLayerExcludeSpecialLayer(CommonConst.PlayerLayer, CommonConst.AttachEffectLayer);
        }
        else if (mEntityType == EntityType.OtherRole ||
            mEntityType == EntityType.Pet ||
            mEntityType == EntityType.Sprite)
        {
            mInstance.SetLayer(CommonConst.PlayerLayer);
        }
        else if (mEntityType == EntityType.Monster)
        {
            mInstance.SetLayer(CommonConst.MonsterLayer);
        }
        else if (mEntityType == EntityType.Mount)
        {
            mInstance.SetLayerNoContainEffect(CommonConst.MonsterLayer);
        }
        else if (mEntityType == EntityType.NPC)
        {
            mInstance.SetLayer(CommonConst.NpcLayer);
        }
        else
        {
            mInstance.SetLayer(CommonConst.ItemLayer);
        }
    }

    /// <summary>
    /// 删除绑定模型
    /// </summary>
    void _RemoveBindModel()
    {
        // Children holding a SkinnedMeshRenderer are detached from every bind bone in
        // CommonConst.ModelBindBone, so models hosted there survive when the old object is
        // destroyed.
        if (mCompleteCreateRealObject == true)
        {
            for (int i = 0; i < CommonConst.ModelBindBone.Length; ++i)
            {
                // 获得挂接点
                Transform tranBone = GetBoneByName(CommonConst.ModelBindBone[i]);
                if (tranBone != null)
                {
                    // Iterates backwards because detaching a child shifts the indices of those
                    // after it.
                    for (int j = tranBone.childCount - 1; j >= 0; --j)
                    {
						Transform child = tranBone.GetChild(j);
						if (child.GetComponentInChildren<SkinnedMeshRenderer>() != null)
						{
							// A null parent moves the child to the scene root; its later placement
							// is left to the bound model.
							child.parent = null;
						}
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将旧对象的子节点移植到新对象上
    /// </summary>
    /// <param name="oldObject"></param>
    void _GraftOldObjectChild(GameObject oldObject)
    {
        // Bone children whose names start with "Bip_" (any case) stay behind; every other direct
        // child is moved to the new object with its local position, scale and angles kept.
        if (oldObject != null)
        {
            // Children are collected first and moved afterwards, because reparenting during the
            // scan would change childCount and skip entries.
            List<Transform> grafts = new List<Transform>();

            Transform oldTran = oldObject.transform;
            int Count = oldTran.childCount;
            for (int i = 0; i < Count; i++)
            {
                Transform tChild = oldTran.GetChild(i);
                // 挂点不移植
                if (tChild.name.StartsWith("Bip_", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                grafts.Add(tChild);
            }

            // 挂载到对象上
            for (int i = 0; i < grafts.Count; ++i)
            {
                // Local values are read before reparenting and written back after it, so the child
                // keeps its pose relative to its new parent.
                Transform tGraft = grafts[i];
                Vector3 pos = tGraft.localPosition;
                Vector3 localScale = tGraft.localScale;
                Vector3 localAngles = tGraft.localEulerAngles;
                tGraft.parent = mInstance.mTransform;
                tGraft.localPosition = pos;
                tGraft.localScale = localScale;
                tGraft.localEulerAngles = localAngles;
            }
        }
    }

    /// <summary>
    /// 清理旧组件引用
    /// </summary>
    void _ResetOldComponent()
    {
        // The fields that pointed to components on the destroyed object are nulled;
        // mGenGuComponent and mHeadLight are not touched here.
        mHighlightgo = null;
        mTrail = null;
        mFlashComponent = null;
        mGhostComponent = null;
        mSkillGhostComonent = null;
        mBlinkComponent = null;
        mBlinkComponentCustomFrame = null;
        mBlinkRimLightComponent = null;

        mMonoVisible = null;
    }

    /// <summary>
    /// 清理当前材质
    /// </summary>
    void _ClearCurrentMats()
    {

    }

    /// <summary>
    /// 恢复动作朝向
    /// </summary>
    void _RestoreCurAnimation()
    {

    }

    /// <summary>
    /// 更新原始缩放比例
    /// </summary>
    /// <param name="scale"></param>
    void _SetOriginalScale(Vector3 scale)
    {
        // Same computation as SetOriginalScale, used during instance setup.
        mOriginScale = scale;
        _RefreshFinalScale();
    }

    /// <summary>
    /// 刷新最终缩放比例
    /// </summary>
    void _RefreshFinalScale()
    {
        if (!_IsInstanceObjValid())
        {
            return;
        }

        mInstance.mTransform.localScale = mOriginScale * mDynScale;
    }

    /// <summary>
    /// InstanceObj合法性
    /// </summary>
    /// <returns></returns>
    bool _IsInstanceObjValid()
    {
        // Fails for dummies because GetInstanceObj hides them.
        return GetInstanceObj() != null;
    }

    void _AddBoxColliderComponent()
    {
        // Only players, monsters, NPCs, items and animated items get a collider; every other
        // entity type returns at once.
        if (!this.IsPlayer() && !this.IsMonster() && !this.IsNpc() && !this.IsItem() && !this.IsAnimItem())
            return;

        // 添加碰撞盒
        if (mObjectSpawn == null || mInstance.InstanceObject == null)
        {
            QLog.LogWarning("AddBoxColliderComponent: Invalid InstanceObj, sceneKey = {0}, {1}", mSceneKey, mResName);
        }
        else
        {
            // An existing collider, such as one left on a pooled object, is re-enabled rather than
            // duplicated.
            if (mInstance.Boxcollider != null)
            {
                mInstance.Boxcollider.enabled = true;
            }
            else
            {
                mInstance.Boxcollider = mInstance.InstanceObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
            }
            
            mInstance.Boxcollider.isTrigger = false;

            // For skinned models the collider center is the world bounds center minus the object's
            // world position, and the size is the world bounds' full extent.
            SkinnedMeshRenderer skinnedMeshRender = mInstance.Renderer;
            if (skinnedMeshRender != null)
            {
                mInstance.Boxcollider.center = skinnedMeshRender.bounds.center - mInstance.InstanceObject.transform.position;
                mInstance.Boxcollider.size = skinnedMeshRender.bounds.max - skinnedMeshRender.bounds.min;
            }
            else
            {
                // Without a skinned renderer the mesh renderers decide the box; with no mesh
                // renderers either, the collider keeps its current values.
                Bounds bounds = new Bounds();
                if (mInstance.MeshRenders != null)
                {
                    //修复假人时候出生无碰撞盒
                    if (mObjectSpawn.IsUsingDummy() && mInstance.MeshRenders.Length > 0)
                    {
                        // A dummy uses only its first mesh renderer's bounds.
                        Bounds b = mInstance.MeshRenders[0].bounds;
                        Vector3 center = b.center;
                        // Small dummies with a half-height of 0.5 or less get a fixed box centered
                        // at y 1 with size 2; larger ones get center (cx, extents.y, cz) and three
                        // times the half-extents. Example: extents (0.4,0.9,0.3) give center y 0.9
                        // and size (1.2,2.7,0.9).
                        if (b.extents.y <= 0.5f)
                        {
                            mInstance.Boxcollider.center = new Vector3(0, 1.0f, 0);
                            mInstance.Boxcollider.size = new Vector3(2, 2, 2);
                        }
                        else
                        {
                            mInstance.Boxcollider.center = new Vector3(center.x, b.extents.y, center.z);
                            mInstance.Boxcollider.size = b.extents * 3;
                        }
                    }
                    else
                    {
                        // The first renderer's bounds start the union and every later one is
                        // encapsulated into it.
                        for (int i = 0; i < mInstance.MeshRenders.Length; ++i)
                        {
                            if (i == 0)
                            {
                                bounds = mInstance.MeshRenders[i].bounds;
                            }
                            else
                            {
                                bounds.Encapsulate(mInstance.MeshRenders[i].bounds);
                            }
                        }

                        // The union center is turned into a local point, while the size stays the
                        // world-space full extent.
                        mInstance.Boxcollider.center = mInstance.GetTransform().InverseTransformPoint(bounds.center);
                        mInstance.Boxcollider.size = bounds.extents * 2;
                    }
                }

            }
        }
    }

    /// <summary>
    /// 增加刚体组件
    /// </summary>
    void _AddRigidBodyComponent()
    {
        if (mInstance.Boxcollider != null) // 添加刚体
        {
            if (mInstance.InstanceObject.GetComponent<Rigidbody>() == null)
            {
                var rb = mInstance.InstanceObject.AddComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.useGravity = false;
                rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                rb.constraints |= RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            }
        }
    }

    /// <summary>
    /// 更新挂接特效
    /// </summary>
    void _UpdateAttachedFX()
    {
        // 动作相关特效
        for (int i = mAttachedFXListForCurrentAnim.Count - 1; i >= 0; --i)
        {
            // All lists are walked backwards, so removal during the pass does not skip entries.
            mAttachedFXListForCurrentAnim[i].Update(this);
        }

        // 静态特效
        for (int i = mStaticFx.Count - 1; i >= 0; --i)
        {
            mStaticFx[i].Update(this);
        }

        // 场景单次特效
        for (int i = mPlayOnceFx.Count - 1; i >= 0; --i)
        {
            // A play-once effect is updated first and then checked for timeout, so it gets its
            // last update before removal.
            AttachedFX fx = mPlayOnceFx[i];
            fx.Update(this);

            // The entry leaves the list before it is cleared and returned to the manager.
            if (fx.IsTimeOut())
            {
                mPlayOnceFx.RemoveAt(i);
                fx.Clear();
                Singleton<CAttachedFxManager>.GetInstance().DestroyAttachedFx(fx);
            }
        }
    }

    /// <summary>
    /// 更新朝向
    /// </summary>
    void _UpdateDir()
    {
        // 判断是否正在转向，如果是则转动dir
        if (Mathf.Abs(mRoAngle) <= 0.001f)
        {
            // Each call turns by at most mRoSpeed. Example: mOrg 0, want 40, speed 15: steps of 15
            // and 15, then mRoAngle reaches -5, so the last step is -5 + 15 = 10 and mOrg snaps to
            // 40.
            return;
        }

        float deltaAngle = 0;
        // A positive remaining angle turns forward and a negative one turns back; mOrg wraps at
        // 360 and 0 so it stays in range.
        if (mRoAngle > 0.0f)
        {
            //变化角度为正
            mOrg += mRoSpeed;
            mRoAngle -= mRoSpeed;
            if (mOrg > 360.0f)
            {
                mOrg -= 360.0f;
            }

            // The overshoot is taken back out of the last step, and mOrg snaps to the target to
            // avoid rounding drift.
            if (mRoAngle <= 0.0f)
            {
                //变化角度已经到0度内
                deltaAngle = mRoAngle + mRoSpeed;
                // mOrg is set exactly to the target so repeated turns do not collect error.
                mOrg = mWantOrg;
                mRoAngle = 0.0f;
            }
            else
            {
                deltaAngle = mRoSpeed;
            }
        }
        else
        {
            //变化角度为负
            mOrg -= mRoSpeed;
            mRoAngle += mRoSpeed;
            if (mOrg < 0.0f)
            {
                mOrg += 360.0f;
            }

            if (mRoAngle >= 0.0f)
            {
                //变化角度已经到0度内
                deltaAngle = mRoAngle - mRoSpeed;
                mOrg = mWantOrg;
                mRoAngle = 0.0f;
            }
            else
            {
                deltaAngle = -mRoSpeed;
            }
        }

        // While riding a ground mount the mount is turned, so the rider turns with it; on a flying
        // mount the rider's own transform turns instead.
        if (mBindToMount && mMountModel != null && mMountModel.mIsFlyMountModel == false)
        {
            Transform tmTran = mMountModel.GetInstance().GetTransform();
            if (tmTran == null)
            {
                return;
            }

            tmTran.Rotate(Vector3.up, deltaAngle, Space.World);
        }
        else
        {
            Transform tran = mInstance.GetTransform();
            if (tran == null)
            {
                return;
            }

            tran.Rotate(Vector3.up, deltaAngle, Space.World);
        }
    }

    public void SetAnimationActive(bool show)
    {
        // Passes the flag to the bool overload of SetAnimationSpeed on the animation manager.
        mAnimationManager.SetAnimationSpeed(show);
    }

    public MonoVisible GetMonoVisible()
    {
        return mMonoVisible;
    }  

    private GameObject GetMonoChild(string name)
    {
        // Searches all descendants, inactive ones included, for an exact ordinal name match that
        // also carries a SkinnedMeshRenderer; the first such match wins.
        Transform[] transforms = mInstance.InstanceObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0, iMax = transforms.Length; i < iMax; ++i)
        {
            Transform current = transforms[i];
            if (current != null 
                && current.name.Equals(name, StringComparison.Ordinal) 
                && current.gameObject.GetComponent(typeof(SkinnedMeshRenderer)) != null)
            {
                return current.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// 设置材质队列，所有粒子一起
    /// </summary>
    /// <param name="renderQueue"></param>
    public void SetMaterialRenderQueue(int renderQueue)
    {
        // Applies to every active renderer under the real object, effects included; reading
        // materials makes per-renderer copies.
        GameObject obj = GetInstanceObj();
        if (obj != null)
        {
            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer r = renderers[i];
                // Every material of each renderer gets the same queue, whatever its previous
                // value.
                Material[] materials = r.materials;

                if (materials != null)
                {
                    for (int j = 0; j < materials.Length; j++)
                    {
                        materials[j].renderQueue = renderQueue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置材质队列偏移
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="maxQueue"></param>
    public void SetMaterialRenderQueueOffset(int offset, int maxQueue = 2500)
    {
        // Shifts every material's queue by offset, except on renderers whose shared material is
        // already above maxQueue (2500 by default); calls add up, so two calls with 10 move a
        // queue of 2000 to 2020.
        GameObject obj = GetInstanceObj();
        if (obj != null)
        {
            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer r = renderers[i];
                //排除特殊材质，防止丢失
                if (r.sharedMaterial && r.sharedMaterial.renderQueue > maxQueue)
                {
                    continue;
                }
                Material[] materials = r.materials;

                if (materials != null)
                {
                    for (int j = 0; j < materials.Length; j++)
                    {
                        // The offset is added to the current queue, not to a stored base.
                        materials[j].renderQueue += offset;
                    }
                }
            }
        }
    }
    #region 模型燃烧
    /// <summary>
    /// 模型燃烧（是将本来的模型渐渐显示为燃烧之后的模型，所以是将需要模型初始化为0的表现开始）
    /// </summary>
    /// <param name="burn_time"></param>
    public void ShowModelBurn(float burn_time)
    {
        // A zero or negative time sets the burn to 0 at once; a positive time restarts the clock,
        // and Update first applies a value at the next frame.
        if (burn_time <= 0.0f)
        {
            mBurnTime = 0.0f;
            ChangeModelBurn(0.0f);
        }
        else
        {
            // The elapsed time restarts, so calling again during a burn starts over.
            mBurnChangeTime = 0.0f;
            mBurnTime = burn_time;
        }
    }
    private void ChangeModelBurn(float burn_value)
    {
        // Only monsters with a skinned renderer whose single shared material uses a shader named
        // with "ModelBurn" are affected; others return without change.
        if (!IsMonster())
        {
            return;
        }

        if (!_IsSkinRenderValid())
        {
            QLog.LogWarning("Null OIbject or no SkinMeshRender, sceneKey = {0}, {1}", mSceneKey, mResName);
            return;
        }

        Renderer rd = GetSingleRender();
        if (rd != null)
        {
            Material[] mats = rd.sharedMaterials;

            // The threshold is set through the property block, so the shared burn material stays
            // unedited and Destroy can reset it to 0.
            if (mats.Length == 1 && mats[0].shader.name.Contains("ModelBurn"))
            {
                if (mRawMatPropertyBlock == null)
                {
                    mRawMatPropertyBlock = new MaterialPropertyBlock();
                }

                int propertyId = Shader.PropertyToID("_DissolveThreshold");

                // The current block is read first so the fade colour set by ChangeMaterialAlpha2
                // is kept.
                rd.GetPropertyBlock(mRawMatPropertyBlock);
                mRawMatPropertyBlock.SetFloat(propertyId, burn_value);
                rd.SetPropertyBlock(mRawMatPropertyBlock);
            }
        }
    }
    private void _UpdateModelBurn()
    {
        // Progress is elapsed / duration. Example: duration 2 and 0.5 seconds elapsed give 0.25;
        // once elapsed passes the duration the value is set to exactly 1 and the timer stops.
        if (mBurnTime > 0)
        {
            mBurnChangeTime += Time.deltaTime;
            if (mBurnChangeTime > mBurnTime)
            {
                mBurnTime = 0.0f;
                ChangeModelBurn(1.0f);
            }
            else
            {
                // Stays below 1 until the last step, because the branch above handles the
                // overshoot.
                ChangeModelBurn(mBurnChangeTime / mBurnTime);
            }
        }
    }
    #endregion

    public void OpenMoveChangeAngle(bool state)
    {
        // Turning tilt off keeps the yaw and clears pitch and roll, but only when it was on
        // before.
        if (mIsChangeAngleByPos && state == false)
        {
            float yangle = mInstance.GetTransform().eulerAngles.y;
            //还原
            Vector3 rotationAngle = new Vector3(0, yangle, 0);
            mInstance.GetTransform().eulerAngles = rotationAngle;
        }

        mIsChangeAngleByPos = state;
    }

    void ChangeAngleByPos()
    {
        // Tilts the model to the terrain normal under mPosition; a nearly flat normal (x and z
        // within ±0.05) stands the model up again, but only when both x and z tilts are non-zero.
        if (mIsChangeAngleByPos)
        {
            float x = mInstance.GetTransform().eulerAngles.x;
            float y = mInstance.GetTransform().eulerAngles.y;
            float z = mInstance.GetTransform().eulerAngles.z;

            Vector3 posnormal = TerrainHelper.GetInstance().GetNowPosNormal(mPosition.x, mPosition.z);
            // Flat ground leaves the model untouched unless it was tilted before.
            if (posnormal.x < 0.05f && posnormal.x > -0.05f && posnormal.z < 0.05f && posnormal.z > -0.05f)
            {
                //如之前没调整过，则直接return;
                //如之前调整过，则扶正回去
                if (x != 0 && z != 0)
                {
                    // Keeps yaw only, standing the model upright.
                    Vector3 rotationAngle = new Vector3(0, y, 0);
                    mInstance.GetTransform().eulerAngles = rotationAngle;
                }
            }
            else
            {
                // Length of the normal's horizontal part, which sets how steep the slope is.
                float length = (float)Mathf.Sqrt(posnormal.x * posnormal.x + posnormal.z * posnormal.z);//当前位置的模型地面法线在投影长度
                // Yaw is converted from degrees to radians so it can be compared with the Atan2
                // result.
                float rangle = y / 180f * 3.1415927f;
                // Angle of the slope direction minus the model's yaw gives the slope direction in
                // the model's own frame; px and pz are its sideways and forward parts.
                float a = Mathf.Atan2(posnormal.x, posnormal.z);
                float b = a - rangle;
                float px = Mathf.Sin(b) * length;
                float pz = Mathf.Cos(b) * length;
                // Pitch from the forward slope part. Example: normal y 0.94 and pz 0.34 give Atan2
                // about 70 degrees, so wantedx is about 20.
                float wantedx = 90f - Mathf.Atan2(posnormal.y, pz) / 3.1415927f * 180;
                // Roll from the sideways slope part, built the same way with the sign turned.
                float wantedz = Mathf.Atan2(posnormal.y, px) / 3.1415927f * 180 - 90;
                // An upright model is tilted in one go; an already tilted one moves toward the
                // target by at most 1 degree per axis per call.
                if (x == 0 && z == 0)
                {
                    Vector3 rotationAngle = new Vector3(wantedx, y, wantedz);
                    mInstance.GetTransform().eulerAngles = rotationAngle;
                }
                else
                {
                    // Euler angles read from the transform lie in 0–360, so differences are first
                    // folded into -180 to 180.
                    float detalx = wantedx - x;
                    float detalz = wantedz - z;
                    //保证角度集中在-180～180范围	
                    for (int i = 0; i < 2; i++)
                    {
                        // At most two folding passes run, and the loop stops early once neither
                        // difference needed changing.
                        bool changesign = false;
                        if (detalx < -180.0f)
                        {
                            detalx += 360.0f;
                            changesign = true;

                        }
                        else if (detalx > 180.0f)
                        {
                            detalx -= 360.0f;
                            changesign = true;
                        }

                        if (detalz < -180.0f)
                        {
                            detalz += 360.0f;
                            changesign = true;
                        }
                        else if (detalz > 180.0f)
                        {
                            detalz -= 360.0f;
                            changesign = true;
                        }
                        if (changesign == false)
                        {
                            break;
                        }
                    }
                    //限制变化速度
                    if (detalx != 0 || detalz != 0)
                    {
                        // Larger differences step by 1 degree from the current angle, smaller ones
                        // snap to the target. Example: x 350 and wanted 5 give -345, folded to
                        // +15, so x becomes 351.
                        if (detalx < -1.0f)
                        {
                            detalx = -1.0f + x;
                        }
                        else if (detalx > 1.0f)
                        {
                            detalx = 1.0f + x;
                        }
                        else
                        {
                            detalx = wantedx;
                        }
                        if (detalz < -1.0f)
                        {
                            detalz = -1.0f + z;
                        }
                        else if (detalz > 1.0f)
                        {
                            detalz = 1.0f + z;
                        }
                        else
                        {

                            detalz = wantedz;
                        }
                        // Yaw is kept as read before the tilt change.
                        Vector3 rotationAngle = new Vector3(detalx, y, detalz);
                        mInstance.GetTransform().eulerAngles = rotationAngle;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deactivates every descendant, inactive ones included, whose name differs; the node kept
    /// therefore stays visible only if its ancestors below the root share its name.
    /// </summary>
    public void SetOnlyShowNodeByName(string name)
    {
        Transform[] transforms = mInstance.InstanceObject.GetComponentsInChildren<Transform>(true);

        // Index 0 is the root's own transform, which GetComponentsInChildren returns first, so the
        // root stays active.
        for (int i = 1, iMax = transforms.Length; i < iMax; ++i)
        {
            Transform current = transforms[i];
            if (current != null
                && current.name.Equals(name, StringComparison.Ordinal) == false)
            {
                current.gameObject.SetActive(false);
            }
        }
    }

    public void AddBloom(float threshold = 1.0f)
    {
        // Uses the first camera under the instance, including inactive ones, and adds the bloom
        // component only when it is missing.
        Camera camera = mInstance.InstanceObject.GetComponentInChildren<Camera>(true);
        if (camera != null)
        {
            BloomEffectSec bloom = camera.gameObject.GetComponent(typeof(BloomEffectSec)) as BloomEffectSec;
            if (bloom == null)
            {
                bloom = camera.gameObject.AddComponent(typeof(BloomEffectSec)) as BloomEffectSec;
            }

            if (bloom != null)
            {
                bloom.SetThreshold(threshold);
            }
        }
    }

    /// <summary>
    /// 隐藏 UV 动画的模型 (UV 动画模型必须是独立模型，暂不支持叠加在 Mesh 下的情况)
    /// </summary>
    /// <param name="hide"></param>
    public void HideModelUV(bool hide)
    {
        // Enables or disables only the UV-animated skinned renderers; nothing happens when the
        // array is null.
        SkinnedMeshRenderer[] uvRenders = mInstance.UvRenderers;
        if (uvRenders != null)
        {
            for (int i = 0; i < uvRenders.Length; i++)
            {
                uvRenders[i].enabled = !hide;
            }
        }
    }

    /// <summary>
    /// 动画回调对象
    /// </summary>
    [LuaInterface.DoNotToLua]
    public class AnimCBObject : IPooledObjSupporter
    {
        /// <summary>
        /// Pooled record handed to the animation manager, holding the animation name, normalized
        /// trigger time, mode, Lua callback and lookup key.
        /// </summary>
        public string anim_name;
        /// <summary>
        /// Filled by RegisterAnimCallback, which maps AnimStart to 0 and AnimEnd to 1.
        /// </summary>
        public float anim_time;
        public AnimCBMode anim_mode;
        public LuaInterface.LuaFunction lua_callback;
        public string key;
        /// <summary>
        /// Cleared by Reset, so a pooled record starts uncalled.
        /// </summary>
        public bool have_already_called;

        private static bool mInitPool = false;
        /// <summary>
        /// Static pool shared by all models, set up lazily on first Create or Release.
        /// </summary>
        private static ObjectPool<AnimCBObject> mPool = new ObjectPool<AnimCBObject>();

        /// <summary>
        /// Hands the record back to the shared pool.
        /// </summary>
        public void Release()
        {
            InPool(this);
        }

        /// <summary>
        /// Disposes the Lua reference before dropping it, so a reused record holds no callback from
        /// before.
        /// </summary>
        public void Reset()
        {
            anim_name = string.Empty;
            anim_time = 0.0f;
            key = string.Empty;
            have_already_called = false;
            // Disposed only when present; the field is then cleared either way.
            if (lua_callback != null)
            {
                lua_callback.Dispose();
            }
            lua_callback = null;
        }

        /// <summary>
        /// The pool is set up on the first call before an object is rented.
        /// </summary>
        public static AnimCBObject Create()
        {
            InitPool();
            return mPool.RentObject() as AnimCBObject;
        }

        /// <summary>
        /// Null is ignored; the pool also gets set up here in case Release runs before any Create.
        /// </summary>
        private static void InPool(AnimCBObject obj)
        {
            if (obj == null)
            {
                return;
            }

            InitPool();
            // Objects are returned by hash code, so the pool identifies entries that way.
            mPool.GiveBackObject(obj.GetHashCode());
        }

        /// <summary>
        /// The static flag makes setup run at most once per process.
        /// </summary>
        private static void InitPool()
        {
            if (mInitPool)
            {
                return;
            }

            mInitPool = true;
            mPool.Initialize(typeof(AnimCBObject), null, 5, 30);
        }
    }

    /// <summary>
    /// 动画回调模式
    /// </summary>
    public enum AnimCBMode
    {
        /// <summary>
        /// None registers no repeat behaviour, Once marks a one-shot callback, and Loop marks a
        /// repeating one; the manager decides what each means when it fires.
        /// </summary>
        AnimCBNone = 0,
        AnimCBOnce = 1,
        AnimCBLoop = 2,
    }

    /// <summary>
    /// 动画回调时机
    /// </summary>
    public enum AnimCBTime
    {
        /// <summary>
        /// The two trigger points RegisterAnimCallback maps to normalized times 0 and 1.
        /// </summary>
        AnimStart = 0,
        AnimEnd = 1,
    }
}
