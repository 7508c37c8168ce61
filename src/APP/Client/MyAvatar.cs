/*
 * Renders one model into an offscreen render texture and shows it in a UI RawImage, with
 * drag-to-rotate. The constructor either clones the entity's game object or borrows the entity's
 * own object. SetAvatar then moves it to the avatar layer, and InitCamera builds the mask
 * material, a size-matched temporary render texture and a dedicated perspective camera placed at
 * the model's position. SetUiSprite must follow construction to bind that texture and material to
 * the image and hook the drag listener, whose begin, drag and end callbacks toggle rotation and
 * turn the model. Destroy frees the model first and then the texture, material, camera and atlas
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UILib;
using LuaInterface;
using UI;


public class MyAvatar
{
    /// <summary>
    /// Material built from the mask shader in InitCamera; it is assigned to the UI image and freed
    /// in Clear.
    /// </summary>
    private Material FullAvatarMat;
    private Texture mMaskTexture;
    /// <summary>
    /// Temporary render texture the camera draws into; it is returned with
    /// RenderTexture.ReleaseTemporary, as Clear and InitCamera do, not destroyed.
    /// </summary>
    private RenderTexture mFullRenderTexture;
    private Camera FullAvatarCam;

    /// <summary>
    /// Size the current render texture was built for; InitCamera compares mWidth and mHeight
    /// against these and rebuilds the texture when either differs.
    /// </summary>
    public int oldWidth;
    public int oldHeight;

    private GameObject mGameObj;
    private int mEntityId;
    /// <summary>
    /// Set only when the model is not cloned; while non-null, position, rotation and animation go
    /// through the entity instead of the transform.
    /// </summary>
    private ModelObject mEntity;
    /// <summary>
    /// When true the avatar owns a copy of the entity's object and destroys it; when false the
    /// entity's live object is borrowed and never destroyed here.
    /// </summary>
    private bool mIsCloneObj;
    private GameObject mAtlasGameObject;
    private RawImage mUISprite;

    /// <summary>
    /// True between the begin-drag and end-drag callbacks; OnDrag rotates only while it is set.
    /// </summary>
    private bool mCanRotate;
    private string mCurPlayAnimName;
    private int mLayer;
    private int mCullingLayer;

    private DragLuaListener mEventListener;
    
    /// <summary>
    /// World position the model is moved to; the camera also starts here.
    /// </summary>
    private Vector3 mObjPos = Vector3.zero;
    /// <summary>
    /// Last euler angles after a drag, reapplied by RefreshAvatar so a rebuilt model keeps its
    /// facing.
    /// </summary>
    private Vector3 mCurRotate = Vector3.zero;
    public int mWidth = 300;
    public int mHeight = 300;
    private float mFieldOfView = 60f;
    private Color backgroupColor = Color.clear;

    private bool mNeedClip = false;

    public MyAvatar(ModelObject entity, Vector3 pos, int width, int height, float fieldOfView, bool isClone, bool isClear, bool needClip = false)
    {
        // The id is kept so RefreshAvatar can look the entity up again; entity is dereferenced
        // here before InitAvatar's null check runs.
        mEntityId = entity.GetId();
        mLayer = CommonConst.AvatarLayer;
        mCullingLayer = 0;
        mObjPos = pos;
        mWidth = width;
        mHeight = height;
        mFieldOfView = fieldOfView;
        mIsCloneObj = isClone;
        // isClear true gives a transparent background around the model, false a solid black one.
        backgroupColor = (isClear == true) ? Color.clear : Color.black;
        mNeedClip = needClip;
        // Size, clip flag and layer are stored first because InitCamera, reached through
        // InitAvatar, reads them.
        InitCommon();
        InitAvatar(entity);
    }

    private void InitCommon()
    {
        mAtlasGameObject = null;
        mCurPlayAnimName = string.Empty;
    }

    private bool InitAvatar(ModelObject entity)
    {
        // On this early return no camera or texture is created, so later calls that test
        // FullAvatarCam or mGameObj do nothing.
        if (entity == null || entity.GetInstance().InstanceObject == null)
        {
            return false;
        }

        GameObject obj;
        if (mIsCloneObj)
        {
            obj = entity.GetCurrentGameObjectCopy();
            if (obj == null)
            {
                return false;
            }
            obj.name = "avatar";
        }
        else
        {
            mEntity = entity;
            obj = entity.GetInstance().InstanceObject;
        }

        SetAvatar(obj);
        return true;
    }

    private bool SetAvatar(GameObject obj)
    {
        // Only a clone belongs to this object; a borrowed entity object is replaced without being
        // destroyed.
        if (mGameObj != null && mIsCloneObj == true)
        {
            GameObject.Destroy(mGameObj);
        }

        mGameObj = obj;
        if (mGameObj == null)
        {
            return false;
        }

        // Moves the model and its children onto the avatar layer.
        ObjectCommon.SetObjectAndChildrenLayer(mGameObj, mLayer, CommonConst.AttachEffectLayer);

        // A borrowed entity places its own object, so position goes through it rather than the
        // transform.
        if (mEntity != null)
        {
            mEntity.SetPosition(mObjPos);
        }
        else
        {
            mGameObj.transform.position = mObjPos;
        }

        SkinnedMeshRenderer smr = mGameObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
        if (smr == null)
        {
            mGameObj.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        Animation anim = mGameObj.GetComponent<Animation>();
        if (anim != null)
        {
            // AlwaysAnimate keeps the model animating even when Unity would otherwise cull it as
            // offscreen, since it is seen only through the avatar camera.
            anim.cullingType = AnimationCullingType.AlwaysAnimate;
        }

        InitCamera();
        return true;
    }

    public void DestroyFromMgr()
    {
        AvatarManager.GetInstance().DestroyAvatar(this);
    }

    /// <summary>
    /// Frees the model before the render resources; DestroyFromMgr instead goes through
    /// AvatarManager.
    /// </summary>
    public void Destroy()
    {
        DestroyAvatar();
        Clear();
    }

    public void Clear()
    {
        RenderTexture.ReleaseTemporary(mFullRenderTexture);
        mFullRenderTexture = null;

        GameObject.Destroy(FullAvatarMat);
        FullAvatarMat = null;

        // Resets the active render target so it does not keep pointing at the released texture.
        RenderTexture.active = null;

        if (FullAvatarCam != null)
        {
            // The target is detached before the camera's game object is destroyed.
            FullAvatarCam.targetTexture = null;
            GameObject.Destroy(FullAvatarCam.gameObject);
            FullAvatarCam = null;
        }

        if (mAtlasGameObject != null)
        {
            GameObject.Destroy(mAtlasGameObject);
            mAtlasGameObject = null;
        }

        RemoveBoxColliderEvent();
        mUISprite = null;
    }

    [DoNotToLua]
    public void DestroyAvatar()
    {
        if (mGameObj != null)
        {
            if (mIsCloneObj == true)
            {
                GameObject.Destroy(mGameObj);
            }
            mEntity = null;
            mGameObj = null;
        }
    }

    /// <summary>
    /// Call after construction: binds the render texture and mask material to the image and sizes
    /// it to mWidth by mHeight; a null image only logs a warning.
    /// </summary>
    public void SetUiSprite(RawImage uiSprite, bool isDrag)
    {
        if (null == uiSprite)
        {
            QLog.LogWarning("Create avatar failed, uiSprite is null");
            return;
        }
        mUISprite = uiSprite;
        uiSprite.texture = mFullRenderTexture;
        uiSprite.material = FullAvatarMat;
        uiSprite.rectTransform.sizeDelta = new Vector2(mWidth, mHeight);

        SetChildBoxCollider(uiSprite, isDrag);
    }

    /// <summary>
    /// Works only after SetUiSprite and only if the image already carries a BoxCollider; otherwise
    /// nothing changes.
    /// </summary>
    public void SetBoxColliderInfo(Vector3 center, Vector3 size)
    {
        if (mUISprite != null)
        {
            BoxCollider box = mUISprite.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.size = size;
                box.center = center;
            }
        }
        else
        {
            QLog.LogWarning("Set Avatar info error: mUISprite is null, use SetUiSprite before SetBoxColliderInfo !!!");
        }
    }

    private void SetChildBoxCollider(RawImage uiSprite, bool isDrag)
    {
        // The listener is looked up or added only on the first call; later calls reuse it.
        if (mEventListener == null)
        {
            mEventListener = uiSprite.gameObject.GetComponent<DragLuaListener>();
            if (mEventListener == null)
            {
                mEventListener = uiSprite.gameObject.AddComponent<DragLuaListener>();
            }
        }

        // Without isDrag no drag handlers are set, so the model cannot be turned.
        if (isDrag)
        {
            mEventListener._onBeginDrag = OnPress;
            mEventListener._onDrag = OnDrag;
            mEventListener._onEndDrag = OnPressUp;
        }
    }

    private void RemoveBoxColliderEvent()
    {
    }

    public DragLuaListener GetEventListener()
    {
        return mEventListener;
    }

    public void OnPress(PointerEventData data)
    {
        mCanRotate = true;
    }

    public void OnPressUp(UnityEngine.EventSystems.PointerEventData data)
    {
        mCanRotate = false;
    }

    public void OnDrag(PointerEventData data)
    {
        // data.delta is the pointer movement in pixels since the previous drag event.
        Vector2 deltaPos = data.delta;

        if (mCanRotate == true && mGameObj != null)
        {
            if (mEntity != null)
            {
                // Each pixel of horizontal drag turns the model one degree the opposite way about
                // the vertical axis: a 10 pixel drag to the right turns it by -10 degrees.
                mEntity.SetRotateZ(-deltaPos.x);
            }
            else
            {
                mGameObj.transform.Rotate(Vector3.up, -deltaPos.x, Space.World);
            }
            // Stored so RefreshAvatar can restore the facing after a rebuild.
            mCurRotate = mGameObj.transform.eulerAngles;
        }
    }

    public bool SetAvatarAnimation(string aniName, UnityEngine.WrapMode mode)
    {
        // Requires an Animation component on the object even when the entity plays the clip.
        if (mGameObj == null || mGameObj.GetComponent<Animation>() == null)
        {
            return false;
        }
        if (mEntity != null)
        {
            mEntity.SetAnimation(aniName, mode, EAnimCrossFadeType.Default, 0f);
        }
        else
        {
            mGameObj.GetComponent<Animation>().Play(aniName);
            mGameObj.GetComponent<Animation>().wrapMode = mode;
        }
        // Remembered so RefreshAvatar can restart the same clip, always looped.
        mCurPlayAnimName = aniName;
        return true;
    }

    /// <summary>
    /// Rebuilds the model from the entity registered under the stored id, then restores the last
    /// rotation and animation; returns false when that entity no longer exists.
    /// </summary>
    public bool RefreshAvatar()
    {
        ModelObject entity = ModelObjectManager.GetInstance().GetModelObject(mEntityId);
        if (entity != null)
        {
            // For a clone, SetAvatar destroys the previous copy before taking the new one.
            InitAvatar(entity);
            if (mEntity != null)
            {
                mEntity.SetRotateByEuler(mCurRotate);
            }
            else if (mGameObj != null)
            {
                mGameObj.transform.eulerAngles = mCurRotate;
            }
            SetAvatarAnimation(mCurPlayAnimName, UnityEngine.WrapMode.Loop);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Renders one frame on demand into the texture and binds it as _MainTex; returns null before
    /// the camera and material exist.
    /// </summary>
    private Material GetFullAvatar()
    {
        RenderTexture.active = mFullRenderTexture;
        if (FullAvatarCam == null || FullAvatarMat == null)
        {
            return null;
        }

        FullAvatarCam.Render();
        FullAvatarMat.SetTexture("_MainTex", mFullRenderTexture);
        return FullAvatarMat;
    }

    private void InitializeCamera()
    {
        // The camera starts exactly at the model's position; SetCameraPosition and SetCameraArg
        // move it from there.
        Camera fullCam = new GameObject("FullAvatarCam")
        {
            transform = { position = mGameObj.transform.position + new Vector3(0, 0, 0) }
        }.AddComponent(typeof(Camera)) as Camera;

        // A yaw of 180 degrees makes the camera look along negative Z.
        fullCam.transform.localEulerAngles = new Vector3(0, 180, 0);
        fullCam.orthographic = false;
        // Matches the aspect to the requested image size so the model is not stretched.
        fullCam.aspect = (float)mWidth / (float)mHeight;
        fullCam.fieldOfView = mFieldOfView;
        // The camera draws into the texture rather than the screen.
        fullCam.targetTexture = mFullRenderTexture;
        fullCam.farClipPlane = 60.0f;
        fullCam.backgroundColor = backgroupColor;
        fullCam.clearFlags = CameraClearFlags.SolidColor;
        fullCam.renderingPath = RenderingPath.Forward;

        fullCam.useOcclusionCulling = false;
        fullCam.allowHDR = false;
        fullCam.allowMSAA = false;

        FullAvatarCam = fullCam;
    }

    private bool InitCamera()
    {
        // Material and mask texture are made once and kept across texture rebuilds; a missing
        // shader returns false before any texture or camera exists.
        if (FullAvatarMat == null)
        {
            Shader shader = ShaderManager.GetInstance().FindShader("T1/UI/UIHeadMask");
            if (shader == null)
            {
                return false;
            }

            FullAvatarMat = new Material(shader);
            if (FullAvatarMat == null)
            {
                return false;
            }

            /**
            * Open this config file if developer wants to get clipping Out picture (which is not rectangle) 
            **/
            if (mNeedClip)
            {
                // This keyword turns on the shader's alpha clip path, cutting the picture to a
                // non-rectangular shape.
                FullAvatarMat.EnableKeyword("UNITY_UI_ALPHACLIP");
            }


            mMaskTexture = CommonProxy.LoadTexture("textures/avatarMask.png");
            FullAvatarMat.SetTexture(ShaderManager.MaskTexId, mMaskTexture);
        }

        // Rebuilds the render texture on first use or when mWidth or mHeight differ from the size
        // it was built for.
        if (mFullRenderTexture == null || mWidth != oldWidth || mHeight != oldHeight) 
        {
            oldWidth = mWidth;
            oldHeight = mHeight;

            int fullwidth = 0;
            int width = 0;
            // The second out value is the height despite its name.
            GetBestRenderTextureSize(out width, out fullwidth);

            if (mFullRenderTexture != null)
            {
                RenderTexture.ReleaseTemporary(mFullRenderTexture);
                mFullRenderTexture = null;
            }

            // 24-bit depth with ARGB32 color, so the background alpha survives.
            mFullRenderTexture = RenderTexture.GetTemporary(width, fullwidth, 24, RenderTextureFormat.ARGB32);
            if (mFullRenderTexture.useMipMap == true)
            {
                mFullRenderTexture.useMipMap = false;
            }

            mFullRenderTexture.autoGenerateMips = false;
            mFullRenderTexture.filterMode = FilterMode.Bilinear;

            // An existing camera and image are repointed so neither keeps the released texture.
            if (FullAvatarCam != null)
            {
                FullAvatarCam.targetTexture = mFullRenderTexture;
            }

            if (mUISprite != null)
            {
                mUISprite.texture = mFullRenderTexture;
            }
        }

        # region Camera

        // The camera is made last because InitializeCamera reads mFullRenderTexture and the
        // model's position.
        if (FullAvatarCam == null)
        {
            InitializeCamera();
            return true;
        }

        #endregion

        return true;
    }

    /// <summary>
    /// Picks the texture size from the scaled image height, or, when the screen height exceeds it,
    /// from the screen height times the UI scale; this is capped at 2048, rounded up to a power of
    /// two, and the width follows the image aspect. A 300 by 300 image at scale 1 on a 720 pixel
    /// screen gives height 1024 and width 300 * 1024 / 300 = 1024.
    /// </summary>
    private void GetBestRenderTextureSize(out int width, out int height)
    {
        /// 修改此方法是为了能支持到高分辨率下的带头像的界面,将高度(即TextureCamera的ytics,最好不要小于纯3D游戏的场景高度)
        float fScale = UIUtil.GetUIPixelScale();

        //拿玩家头像显示区域高度，转成真实分辨率，强制先不要降低模型质量，最新考虑按照分辨率和机型来判断
        height = (int)(mHeight * fScale);

        if (Screen.height > height)
        {
            //拿屏幕高度，转成真实分辨率，强制先不要降低模型质量，最新考虑按照分辨率和机型来判断
            height = (int)(Screen.height * fScale);         
        }

        if (height > 2048)
        {
            QLog.LogWarning("MyAvatar RenderTexture 过大, 请检查优化");
            height = 2048;
        }

        // Rounds up to the next power of two, at least 2: 720 gives 1024 and 1025 gives 2048.
        int th = 2;
        while (th < height)
            th = th << 1;
        height = th;

        width = (int)(mWidth * height / (float)mHeight);

        // A wide aspect can push the width past 2048, so the width is capped and the height
        // recomputed, and may then not be a power of two: a 600 by 300 image with height 2048
        // gives width 4096, capped to 2048 with height 1024.
        if (width > 2048)
        {
            width = 2048;
            height = (int)(mHeight * ((float)width / (float)mWidth));
        }
    }

    /// <summary>
    /// The offset is relative to the model, so repeated calls do not accumulate.
    /// </summary>
    public void SetCameraPosition(Vector3 offset)
    {
        if (FullAvatarCam != null && mGameObj != null)
        {
            FullAvatarCam.transform.position = mGameObj.transform.position + offset;
        }
    }

    public void SetCameraArg(Vector3 offset, Vector3 eulerAngle, float farclip)
    {
        if (FullAvatarCam != null)
        {
            // Unlike SetCameraPosition, this adds to the camera's current position, so repeated
            // calls accumulate.
            FullAvatarCam.transform.position = FullAvatarCam.transform.position + offset;
            FullAvatarCam.transform.localEulerAngles = eulerAngle;
            FullAvatarCam.farClipPlane = farclip;
        }
    }

    public Camera GetCamera()
    {
        return FullAvatarCam;
    }

    public void SetActive(bool flag)
    {
        if (FullAvatarCam != null)
        {
            // A disabled camera stops drawing new frames into the texture.
            FullAvatarCam.enabled = flag;
        }
    }
}
