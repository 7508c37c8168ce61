/*
 * Renders one character into a texture with a hidden orthographic camera and projects that texture
 * onto the ground with a Projector that sits on the same child object, so the projection retraces
 * the camera's view. CreateProjectShadow keeps a single persistent host object. OpenShadow then
 * supplies the target and sizes, Start builds the child camera and projector, and LateUpdate
 * allocates the texture lazily, moves the child with the target and renders at a capped rate.
 * OpenCircleShadow switches to the target's own circle shadow and hides the child. CloseShadow
 * disables the component, whose OnDisable releases the texture.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
    /// <summary>
    /// Half-height of the view, shared by camera and projector in UpdateCamera so that both cover
    /// exactly the same area; OpenShadow overwrites it.
    /// </summary>
    private float m_orthoSize = 2f;          //投影相机视野大小
    private float m_farClipPlane = 10f;      //投影相机Z裁剪平面
    private float m_aspect = 1f;             //投影相机视野高宽比

    private Color m_shadowColor = new Color(0.5f, 0.5f, 0.5f, 1f); //投影颜色

    private Quaternion m_lightRotation = new Quaternion(0, 0, 0, 0);   //光源旋转值

    private int m_textureSize = 512;                                   //投影相机成像大小                           
    /// <summary>
    /// Copied into the material as _OffsetX/_OffsetY when the material is first built and again in
    /// OpenShadow.
    /// </summary>
    private Vector2 m_UVOffset = new Vector2(-0.010f, 0.005f);           //超出投影相机视野的贴图UV偏移

    // 投影相机平移坐标偏移（相对模型中心位置）
    private Vector3 m_lightOffset = new Vector3(0, 0, 0);

    /// <summary>
    /// Read in LateUpdate as the number of renders allowed per second; 30 gives one render every
    /// 1/30 ≈ 0.033 s.
    /// </summary>
    public int mShadowMapRenderTargetFPS = 30; //设置影子RT更新刷新频率

    /// <summary>
    /// Static, so every caller shares one host, and DontDestroyOnLoad keeps it across scene loads.
    /// </summary>
    private static GameObject ProjectorShadowObject = null;

    public static CharacterShadow CreateProjectShadow()
    {
        // Only the first call creates the host; later calls return the component already on it,
        // and a destroyed host compares equal to null, so a new one is made.
        if (null == ProjectorShadowObject)
        {
            ProjectorShadowObject = new GameObject("ProjectShadowObj");
            DontDestroyOnLoad(ProjectorShadowObject);
            // Start runs later, so settings from an OpenShadow call made straight after creation
            // are already stored when Start builds the child.
            CharacterShadow mCharacterShadow = ProjectorShadowObject.AddComponent(typeof(CharacterShadow)) as CharacterShadow;
            return mCharacterShadow;
        }

        CharacterShadow shadow = ProjectorShadowObject.GetComponent(typeof(CharacterShadow)) as CharacterShadow;
        return shadow;
    }

    private ModelObject m_target;               //影子目标断层模型
    public float m_targetForward;

    private Texture m_fadeoutTexture = null;    //剔除AlphaTest

    private int m_cameraCullingLayer;  //相机剔除层

    private int m_projectIgnoreLayers;

    //目标断层模型中心点座标
    private Transform m_targetTransform = null;
    private Transform m_childTransform = null; 
    private RenderTexture m_shadowmap = null;
    private GameObject m_child = null;
    private int m_savedPixelLightCount = 0;
    private Material m_ProjectorMaterial = null;
    private Projector m_projectCom = null;
    private Camera shadowCamera = null;

    /// <summary>
    /// Built on first access, so OpenShadow and SetLightInfo can set values before Start, which
    /// later hands this same instance to the projector.
    /// </summary>
    private Material projectorMaterial
    {
        get
        {
            if (null == m_ProjectorMaterial)
            {
                Shader projectorShader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/ProjectorMultiply");
                m_ProjectorMaterial = new Material(projectorShader);

                m_ProjectorMaterial.SetFloat("_OffsetX", m_UVOffset[0]);
                m_ProjectorMaterial.SetFloat("_OffsetY", m_UVOffset[1]);
            }

            return m_ProjectorMaterial;
        }
    }

    //设置影子相机剔除层
    public int ShadowCullingMask
    {
        get
        {
            // Before Start there is no camera and all layers (~0) are reported; m_child and
            // shadowCamera are set together in Start.
            if (null != m_child)
            {
                return shadowCamera.cullingMask;
            }

            return ~0;
        }

        set
        {
            // Stored so that Start applies it when the camera is created later.
            m_cameraCullingLayer = value;

            if (null != m_child)
            {
                shadowCamera.cullingMask = value;
            }
        }
    }

    public int ProjectIgnoreLayer
    {
        get
        {
            if (null != m_projectCom)
            {
                return m_projectCom.ignoreLayers;
            }

            return ~0;
        }

        set
        {
            // The value names the layers that should receive the shadow, and it is inverted into
            // an ignore mask. For example, 1<<8 gives a mask with every bit set except bit 8, so
            // only layer 8 is drawn on. The getter returns this inverted mask, not the value
            // passed in.
            m_projectIgnoreLayers = (~0) & (~value);
            if (null != m_projectCom)
            {
                m_projectCom.ignoreLayers = m_projectIgnoreLayers;
            }
        }
    }

    void Start()
    {
        // 创建子物体作为投影相机
        m_child = new GameObject("ChildCamProjector", new System.Type[] {
                                                typeof(Camera),
                                                typeof(Projector),
                                                });

        shadowCamera = m_child.GetComponent<Camera>();

        m_childTransform = m_child.transform;

        //下面设置主要用于拍投影图,为Projector提供数据用
        shadowCamera.clearFlags = CameraClearFlags.SolidColor;
        // Cleared to black with zero alpha so that texels without the character stay empty in the
        // shadow texture.
        shadowCamera.backgroundColor = new Color(0, 0, 0, 0);
        shadowCamera.cullingMask = m_cameraCullingLayer;
        shadowCamera.orthographic = true; //正交投影机
        shadowCamera.useOcclusionCulling = false;
        shadowCamera.allowHDR = false;
        shadowCamera.allowMSAA = false;

        Shader shadowCasterShader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/RawModel");
        // The empty tag makes every object the camera draws use this one shader.
        shadowCamera.SetReplacementShader(shadowCasterShader, string.Empty);            //相机使用相同的着色器

        //文档说明这样还是不够，还需要把他的component禁掉
        shadowCamera.enabled = false;

        //设置投影物体
        m_projectCom = m_child.GetComponent<Projector>();
        m_projectCom.orthographic = true;
        // Applies any ProjectIgnoreLayer value that was set before Start.
        m_projectCom.ignoreLayers = m_projectIgnoreLayers;
        m_projectCom.material = projectorMaterial;

        m_fadeoutTexture = CommonProxy.LoadTexture("textures/fadeout.png");
        m_fadeoutTexture.wrapMode = TextureWrapMode.Clamp;
        m_projectCom.material.SetTexture("_FalloffTex", m_fadeoutTexture);

        m_projectCom.material.SetColor(ShaderManager.ColorId, m_shadowColor);

        //将子节点绑定到脚本所属物体上
        m_childTransform.parent = transform;

        // Position comes first, because LookAt orients from the child's current position.
        OrientToEncloseTarget();
        RorateToTarget();

        UpdateCamera();

        // Handles an OpenCircleShadow call made before Start by hiding the new child at once.
        if (m_isCircleShadow)
        {
            m_child.SetActive(false);
        }
    }

    private bool m_isCircleShadow = false;
    private float mShadowMapRenderTime  = 0.0f;

    /// <summary>
    /// Start of the current one-second window and the number of renders made within it.
    /// </summary>
    private float mShadowMapRenderSecond = 0f;
    private int mShadowMapRenderCount = 0;
    void LateUpdate()
    {
       if (m_isCircleShadow)
        {
            return;
        }

        // 必要时候需要创建投影贴图
        if (null == m_shadowmap)
        {
            //201803 修复24XX平台不支持RT 类型
            if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB565))
            {
                QLog.Log("SystemInfo.SupportsRenderTextureFormat RGB565");

                //考虑到projector相机近平面大小通常不会超过1，
                //影子贴图大小为长：宽=1：1就已经足够了，此处取长宽
                int mShadowMapMinHeight = (int)(m_textureSize / m_projectCom.aspectRatio);
                if (mShadowMapMinHeight <= 0) mShadowMapMinHeight = 4;
                //根据底片的宽高比设置渲染纹理
                m_shadowmap = RenderTexture.GetTemporary(m_textureSize, mShadowMapMinHeight, 0, RenderTextureFormat.RGB565);
            }
            else
            {
                int mShadowMapMinHeight = (int)(m_textureSize / m_projectCom.aspectRatio);
                if (mShadowMapMinHeight <= 0) mShadowMapMinHeight = 4;
                //根据底片的宽高比设置渲染纹理
                m_shadowmap = RenderTexture.GetTemporary(m_textureSize, mShadowMapMinHeight, 0, RenderTextureFormat.ARGB32);
            }
            
            m_shadowmap.isPowerOfTwo = true;
            m_shadowmap.wrapMode = TextureWrapMode.Clamp;
            m_shadowmap.filterMode = FilterMode.Bilinear;

            // The camera writes into this texture and the projector reads it as _ShadowTex.
            shadowCamera.targetTexture = m_shadowmap;
            m_projectCom.material.SetTexture("_ShadowTex", m_shadowmap);
        }

        // Only the position follows the target each frame; the orientation changes only in Start
        // and SetLightInfo.
        OrientToEncloseTarget();

        //每秒重新计数
        if (mShadowMapRenderSecond + 1f < Time.time)
        {
            mShadowMapRenderSecond = Time.time;

            mShadowMapRenderCount = 0;
        }

        float mShadowMapRenderFrameTime = (1.0f / mShadowMapRenderTargetFPS);

        // 投影贴图创建后，定期刷新贴图
        if (Time.time >= mShadowMapRenderTime + mShadowMapRenderFrameTime || Time.time > (mShadowMapRenderSecond + ((float)mShadowMapRenderCount*mShadowMapRenderFrameTime)) )
        {
            mShadowMapRenderTime = Time.time;
            mShadowMapRenderCount++;
            shadowCamera.Render();
        }
    }

    void OnDisable()
    {
        //清理Camera对RT的引用
        if ((null != m_child) && (null != m_child.GetComponent<Camera>()))
        {
            // Detaches the texture from the camera before it is returned to the temporary pool.
            shadowCamera.targetTexture = null;
            RenderTexture.active = null;
        }

        RenderTexture.ReleaseTemporary(m_shadowmap);
        // Cleared so that LateUpdate requests a fresh texture if the component is enabled again.
        m_shadowmap = null;
    }

    //遍历子树设置层次
    private static void SetLayerRecursive(Transform tr, int layer, int whereLayer)
    {
        // Changes only objects whose layer equals whereLayer, and walks every descendant
        // depth-first.
        GameObject gameObject = tr.gameObject;

        if (gameObject.layer == whereLayer)
        {
            gameObject.layer = layer;
        }

        foreach (Transform transform in tr)
        {
            SetLayerRecursive(transform, layer, whereLayer);
        }
    }
    //设置投影相机朝向
    private void OrientToEncloseTarget()
    {
        if(null != m_targetTransform && null != m_childTransform)
        {
            // The offset is added in world axes and does not rotate with the target.
            m_childTransform.localPosition = m_targetTransform.position + m_lightOffset;
        }
    }

    //设置投影旋转角度为目标旋转角度
    private void RorateToTarget()
    {
        if (null != m_childTransform && null != m_targetTransform)
        {
            // Aims at half the model height above the target's pivot; a height of 2 gives a point
            // 1 unit up.
            float angleY = m_target.GetModelHeight2() / 2f;
            Vector3 targetPos = m_targetTransform.position;
            targetPos.y += angleY;
            m_childTransform.LookAt(targetPos);
        }
    }

    //设置相机参数
    private void UpdateCamera()
    {
        if (null == shadowCamera || null == m_projectCom)
        {
            return;
        }

        shadowCamera.orthographicSize = m_orthoSize;
        shadowCamera.nearClipPlane = 0.1f;
        shadowCamera.farClipPlane = m_farClipPlane;
        shadowCamera.aspect = m_aspect;

        m_projectCom.orthographicSize = m_orthoSize;
        m_projectCom.nearClipPlane = 0.1f;
        m_projectCom.farClipPlane = m_farClipPlane;
        m_projectCom.aspectRatio = m_aspect;
    }

    //设置相机偏移数据
    public void SetLightInfo(Vector3 lightOffset, Color shadowColor)
    {
        m_lightOffset = lightOffset;
        // Lifts the offset by the same half height that RorateToTarget aims at; m_target must
        // already be set by OpenShadow.
        m_lightOffset.y += m_target.GetModelHeight2() / 2f;
        m_shadowColor = shadowColor;

        // The projector uses this same material instance, so the new color takes effect at once.
        projectorMaterial.SetColor(ShaderManager.ColorId, m_shadowColor);

        OrientToEncloseTarget();
        RorateToTarget();
    }

    public void OpenShadow(ModelObject target, float farClipPlane = 10f, int texSize = 512, float offsetX = 0.0f, float offsetY = 0.0f, float orthoSize=0.0f)
    {
        if (null != m_child)
        {
            m_child.SetActive(true);
        }

        m_isCircleShadow = false;

        // 设置影子参数
        m_target = target;
        m_targetTransform = target.GetTransform();

        // Values under 0.1 choose the size automatically as max(5, height*1.1): height 3 gives 5,
        // height 6 gives 6.6.
        if (orthoSize < 0.1f)
        {
            m_orthoSize = Mathf.Max(5f, target.GetModelHeight2() * 1.1f);
        }
        else
        {
            m_orthoSize = orthoSize;
        }
        
        m_aspect = Mathf.Max(0.6f, target.GetModelAspect());

        m_farClipPlane = farClipPlane;
        m_textureSize = texSize;

        // 投影贴图UV偏移
        m_UVOffset.x = offsetX;
        m_UVOffset.y = offsetY;

        projectorMaterial.SetFloat("_OffsetX", offsetX);
        projectorMaterial.SetFloat("_OffsetY", offsetY);

        //设置投影用GameObject
        m_target.OpenCircleShadow(false);

        // 设置影子投影参数
        UpdateCamera();

        // Moves the tagged object to the terrain layer. If it has only a MeshCollider, it gets a
        // MeshFilter with the collider's mesh and a renderer, because a Projector draws only onto
        // rendered geometry. The MeshFilter check stops components being added twice.
        GameObject dl = GameObject.FindGameObjectWithTag("zudang01");
        if (dl != null)
        {
            dl.layer = CommonConst.TerrainLayer;
            var tmpcolider = dl.GetComponent<MeshCollider>();
            if (tmpcolider != null && dl.GetComponent<MeshFilter>() == null)
            {
                dl.AddComponent<MeshFilter>().sharedMesh = tmpcolider.sharedMesh;
                Shader shader = ShaderManager.GetInstance().FindShader("T1/Scene/AlphaPixel");
                dl.AddComponent<MeshRenderer>().sharedMaterial = new Material(shader);
            }
        }
    }

    public void OpenCircleShadow(ModelObject target)
    {
        // A null target leaves the current mode unchanged.
        if (target == null)
            return;

        m_target = target;
        // In this mode LateUpdate returns early, so no shadow texture is rendered.
        m_isCircleShadow = true;
        m_target.OpenCircleShadow(true);
        if (null != m_child)
        {
            m_child.SetActive(false);
        }
    }

    public void CloseShadow()
    {
        // Disabling stops LateUpdate and runs OnDisable, which releases the shadow texture.
        enabled = false;
        if (null != m_child)
        {
            m_child.SetActive(false);
        }    

        if (m_target != null)
        {
            m_target.OpenCircleShadow(false);
        }
    }
}
