/*
 * Builds a preview rig that draws 3D models into a screen rectangle over a flat UI background,
 * with an optional planar shadow pass, edge fadeout and bloom. Init creates a fixed hierarchy
 * under this object: a UI root holding an orthographic background camera and a camera-space
 * canvas, and a model root holding the model camera and a shadow camera. All the camera setters
 * write the public fields first and then call AdjustCameras, which rebuilds viewport rects, depths
 * and the shadow camera from those fields. LateUpdate pushes the shadow matrix, colour and light
 * direction to global shader properties every frame. Added models and raw images are tracked in
 * lists so Clear and Remove can destroy them and release misc texture references.
 */
using UI;
using UILib;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// With ExecuteInEditMode, Awake and LateUpdate also run in the editor, so the camera hierarchy is
/// built and the shadow globals are set outside play mode too.
/// </summary>
[ExecuteInEditMode]
public class ModelPreview : MonoBehaviour
{
    // Model Camera 模型摄像机

    [Header("模型摄像机nearClipPlane")]
    public float modelCameraNearClipPlane = 0.01f;
    [Header("模型摄像机farClipPlane")]
    public float modelCameraFarClipPlane = 110f;
    [Header("模型摄像机深度")]
    public float modelCameraDepth = 90f;
    [Header("模型摄像机位置")]
    public Vector3 modelCameraPosition = new Vector3(0f, 0f, 0f);
    [Header("模型摄像机旋转")]
    public Vector3 modelCameraRotation = new Vector3(0f, 0f, 0f);
    [Header("模型摄像机fov")]
    public float modelCameraFieldOfView = 60;
    [Header("模型摄像机正交大小")]
    public float modelCameraOrthographicSize = 2;
    [Header("模型摄像机是正交摄像机?")]
    public bool modelCameraIsOrthographic = false;
    [Header("模型摄像机UI位置,相对UI屏幕中心")]
    public Vector3 modelCameraUIPosition = new Vector3(0f, 0f, 0f);
    [Header("模型摄像机UI大小")]
    public Vector3 modelCameraUISize = new Vector3(0f, 0f, 0f);

    // Shadow 阴影
    [Header("是否启用阴影?")]
    public bool isShadowEnabled = true;
    [Header("阴影颜色")]
    public Color shadowColor = new Color(0f, 0f, 0f, 0.3f);
    [Header("阴影光源反向")]
    public Vector4 shadowLightDirection = new Vector4(0.5f, 0.5f, 0.5f, 0f).normalized;

    // Border Fadeout 边缘渐变
    [Header("是否开启边缘渐变?")]
    public bool isModelCameraFadeoutEnabled = true;
    [Header("边缘渐变宽度")]
    public float modelCameraFadeoutWidth = 100f;

    // Overall setting 整体设置
    [Header("编辑器中自动更新?")]
    public bool autoAdjustAtEditor = true;

    // 资源和副本

    private Shader shadowShader;

    // GameObjects
    private GameObject uiRootGameObject;
    /// <summary>
    /// Parent of the model camera, the shadow camera and every added model's root object.
    /// </summary>
    private GameObject modelRootGameObject;
    private GameObject uiCameraGameObject;
    private GameObject uiCanvasGameObject;
    private Canvas uiCanvas;
    private UnityEngine.UI.CanvasScaler uiCanvasScaler;
    /// <summary>
    /// The model camera's rect, depth and projection are rewritten by AdjustCameras whenever a
    /// setter runs.
    /// </summary>
    private GameObject modelCameraGameObject;

    // 模型的切换角度动画

    private bool isModelRotateEnable = true;
    /// <summary>
    /// Copied into each ModelDragRotate that AddModel or SetModelRotate creates or updates.
    /// </summary>
    private float modelRotateSpeed = 2f;
    private bool isModelRotateYAxis = false;

    // UICamera
    private Camera uiCamera;

    // Model Camera
    private Camera modelCamera;

    // Shadow Camera
    private Camera shadowCamera;

    // Model Camera Bloom
    private ModelCameraBloom modelCameraBloom;

    // Shader相关

    public Matrix4x4 shadowMatrix;

    // 组件数据

    [Header("是否开启辉光?")]
    public bool isModelCameraBloomEnabled = false;

    /// <summary>
    /// Every RawImage created by AddRawImage, including the async variants, so membership is how a
    /// late load callback tells whether its image was removed.
    /// </summary>
    [HideInInspector]
    public List<RawImage> rawImages = new List<RawImage>();
    [HideInInspector]
    public List<ModelObject> models = new List<ModelObject>();
    [HideInInspector]
    private Dictionary<RawImage, string> rawImageMiscTexturePathDictionary = new Dictionary<RawImage, string>();

    void Awake()
    {
        // Init has to run before any setter, because every setter dereferences the cameras it
        // creates.
        Init();
    }

    void LateUpdate()
    {
        // The first model's root defines the shadow receiver space; with no usable model the
        // matrix keeps its last value.
        if (models != null && models.Count > 0 && models[0].GetRootObj() != null)
        {
            shadowMatrix = models[0].GetRootObj().transform.worldToLocalMatrix;
        }
        // Globals are pushed every frame, so colour and direction changes made through
        // SetModelShadow or in the inspector show up without touching materials.
        Shader.SetGlobalMatrix(Shader.PropertyToID("_World2Receiver"), shadowMatrix);
        Shader.SetGlobalColor("_ShadowColor", shadowColor);
        Shader.SetGlobalVector("_LightDirection", shadowLightDirection);
    }

    private void Init()
    {
        // Replacement shader used by the shadow camera when shadows are enabled.
        shadowShader = ShaderManager.GetInstance().FindShader("T1/ModelEffect/ScenePlaneShadow", true);

        // UIRoot
        DontDestroyOnLoad(gameObject);

        // Lifted 20 units above this object; the background camera inside it only sees 0.01 to 20
        // units ahead, with the canvas at 10.
        uiRootGameObject = new GameObject("UIRoot");
        uiRootGameObject.transform.SetParent(gameObject.transform, false);
        uiRootGameObject.transform.localPosition = new Vector3(0f, 20f, 0f);

        // ModelRoot
        modelRootGameObject = new GameObject("ModelRoot");
        modelRootGameObject.transform.SetParent(gameObject.transform, false);

        // UICamera

        uiCameraGameObject = new GameObject("BackgroundCamera");
        uiCameraGameObject.transform.SetParent(uiRootGameObject.transform, false);
        uiCameraGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        uiCamera = uiCameraGameObject.AddComponent<Camera>();
        // Depth-only clear keeps whatever cameras with lower depth have already drawn, so the
        // preview overlays the scene instead of wiping it.
        uiCamera.clearFlags = CameraClearFlags.Depth;
        uiCamera.cullingMask = UIDefine.UI3DLayerMask;
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = UIDefine.StandardOrthographicSize;
        uiCamera.nearClipPlane = 0.01f;
        uiCamera.farClipPlane = 20f;
        // This starting depth is replaced by AdjustCameras, which places the background camera
        // just below the model camera.
        uiCamera.depth = modelCameraDepth;
        uiCamera.useOcclusionCulling = false;
        uiCamera.allowHDR = false;
        uiCamera.allowMSAA = false;

        // UICanvas
        uiCanvasGameObject = new GameObject("UICanvas");
        // The canvas sits on the UI3D layer, which is the only layer the background camera culls
        // for.
        UIUtil.SetUILayer(uiCanvasGameObject, UIDefine.UI3DLayer);
        uiCanvasGameObject.transform.SetParent(uiRootGameObject.transform, false);

        uiCanvas = uiCanvasGameObject.AddComponent<Canvas>();
        uiCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        uiCanvas.pixelPerfect = false;
        uiCanvas.worldCamera = uiCamera;
        // Ten units in front of the background camera, inside its 20-unit far plane.
        uiCanvas.planeDistance = 10f;

        uiCanvasScaler = uiCanvasGameObject.AddComponent<UnityEngine.UI.CanvasScaler>();
        uiCanvasScaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
        uiCanvasScaler.referenceResolution = UIDefine.StandardResolution;
        uiCanvasScaler.referencePixelsPerUnit = 100f;
        // Expand mode scales the canvas so the whole reference resolution stays visible at any
        // aspect ratio.
        uiCanvasScaler.screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand;

        // ModelCamera
        modelCameraGameObject = new GameObject("ModelCamera");
        modelCameraGameObject.transform.SetParent(modelRootGameObject.transform, false);

        modelCamera = modelCameraGameObject.AddComponent<Camera>();
        // These values are set again in AdjustCameras, which also applies position, rotation and
        // the viewport rect.
        modelCamera.orthographic = modelCameraIsOrthographic;
        modelCamera.nearClipPlane = modelCameraNearClipPlane;
        modelCamera.farClipPlane = modelCameraFarClipPlane;
        modelCamera.depth = modelCameraDepth;
        modelCamera.fieldOfView = modelCameraFieldOfView;
        modelCamera.orthographicSize = modelCameraOrthographicSize;
        modelCamera.clearFlags = CameraClearFlags.Depth;
        modelCamera.cullingMask = LayerMask.GetMask(new string[] { "Default", "TransparentFX", "Ignore_Raycast", "Water", "Terrain", "User", "Player", "Monster", "NPC", "ItemObject", "Avatar", "Effect", "AttachEffect", "SceneEffect", "AirWall", "UI_3D", "UI", "Tree" });
        modelCamera.useOcclusionCulling = false;
        modelCamera.allowHDR = false;
        modelCamera.allowMSAA = false;

        // Keeps a reference because the bloom setters and SetCameraEnabled drive this component
        // directly.
        modelCameraBloom = modelCamera.gameObject.AddComponent<ModelCameraBloom>();
        modelCamera.gameObject.AddComponent<CameraFadeout>();

        // ModelShadowCamera
        var shadowCameraGameObject = new GameObject("ModelShadowCamera");
        shadowCameraGameObject.transform.SetParent(modelRootGameObject.transform, false);
        shadowCamera = shadowCameraGameObject.AddComponent<Camera>();
        // Both cameras get a CameraFadeout so the shadow edges fade with the same width as the
        // model.
        shadowCamera.gameObject.AddComponent<CameraFadeout>();

        //adjust at init
        AdjustCameras();
        // Runs after AdjustCameras so both cameras already exist and carry their fadeout
        // components.
        SetCameraBorderFadeout(isModelCameraFadeoutEnabled, modelCameraFadeoutWidth);
        SetCameraBloomEnabled(isModelCameraBloomEnabled);
    }

    public GameObject GetUIRoot()
    {
        return uiRootGameObject;
    }

    public GameObject GetModelRoot()
    {
        return modelRootGameObject;
    }

    public RawImage AddRawImage(Texture2D texture, Vector3 size, Vector3 position)
    {
        // Children of the canvas at a local position, so positions are canvas units measured from
        // the canvas centre.
        var gameObject = new GameObject("RawImage");
        gameObject.transform.SetParent(uiCanvasGameObject.transform, false);
        gameObject.transform.localPosition = position;
        UIUtil.SetUILayer(gameObject, UIDefine.UI3DLayer);
        var rawImage = gameObject.AddComponent<RawImage>();
        // Registered before any texture arrives, which lets the async loaders check later whether
        // the image is still owned.
        rawImages.Add(rawImage);
        rawImage.texture = texture;
        rawImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, size.x);
        rawImage.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, size.y);
        rawImage.rectTransform.localScale = new Vector3(1f, 1f, 1f);
        return rawImage;
    }

    public RawImage AddRawImageAsync(string dir, string textureName, Vector3 size, Vector3 position, LuaFunction onLoadedCallback)
    {
        QLog.Log(string.Format("key-path>>>>>>>> AddRawImageAsync dir: {0} textureName: {1}", dir, textureName));
        // Starts out transparent and is swapped for the loaded texture inside the callback.
        var rawImage = AddRawImage(RawImage.DefaultTransparentTexture, size, position);

        UIResManager.Instance.SetRawImageTexture(null, rawImage, dir, textureName, onLoadedCallback,
            null,
            (UI.UIViewLoadInfo info) =>
            {
                // If the loader reports no image, the Lua callback is neither called nor disposed
                // here.
                if (info.rawImage == null)
                {
                    return;
                }

                rawImage.texture = info.asset as Texture;
                if (info.action != null)
                {
                    // The Lua callback runs once, then is disposed and cleared so it cannot be
                    // called again or leak.
                    info.action.Call();
                    info.action.Dispose();
                    info.action = null;
                }
            }
        );
        return rawImage;
    }

    // 加载杂图纹理
    public RawImage AddRawImageInMiscTexturesAsync(string miscTexturePath, Vector3 size, Vector3 position)
    {
        // Every misc path gets the /misc/ prefix, and the prefixed string is the key used for
        // reference counting.
        miscTexturePath = string.Format("/misc/{0}", miscTexturePath);
        var rawImage = AddRawImage(RawImage.DefaultTransparentTexture, size, position);

        UIResManager.Instance.SetRawImageMiscTexture(rawImage, miscTexturePath,
            (UI.UIMiscTextureLoadInfo info) =>
            {
                // onDone之后查询是否已经任然持有rawImage组件，否则降低miscTexture引用
                if (rawImages == null || !rawImages.Contains(rawImage))
                {
                    // The image was removed before loading finished, so the reference taken for
                    // this load is given back and the texture is not applied.
                    UIResManager.Instance.DecreaseMiscTextureReference(miscTexturePath);
                    return;
                }

                rawImage.texture = info.Texture2D;
                // Recording the path here is what lets RemoveRawImage and ClearRawImage release
                // the reference later.
                rawImageMiscTexturePathDictionary[rawImage] = miscTexturePath;
            });

        return rawImage;
    }

    public void RemoveRawImage(RawImage rawImage)
    {
        // The image is destroyed whether or not its misc texture has loaded; a later callback sees
        // it is gone from rawImages and releases the reference itself.
        DestroyImmediate(rawImage.gameObject);
        rawImages.Remove(rawImage);

        var miscTexturePath = string.Empty;

        // Only images whose misc texture finished loading have an entry, so plain or still-loading
        // images skip the release.
        if (rawImageMiscTexturePathDictionary.TryGetValue(rawImage, out miscTexturePath))
        {
            if (!string.IsNullOrEmpty(miscTexturePath))
            {
                UIResManager.Instance.DecreaseMiscTextureReference(miscTexturePath);
            }
            rawImageMiscTexturePathDictionary.Remove(rawImage);
        }
    }

    public ModelObject AddModel(ModelObject model)
    {
        // Returns null instead of throwing, so callers must check the result.
        if (model == null || model.GetRootObj() == null)
        {
            Debug.LogError("UI3dSubCamera AddModel model is null or model root object is null.");
            return null;
        }
        // Reparented without keeping world position, so the model's local transform is now
        // relative to the model root.
        model.GetRootObj().transform.SetParent(modelRootGameObject.transform, false);
        if (model.GetRootObj().GetComponent<ModelDragRotate>() == null)
        {
            // A ModelDragRotate already on the model is left unchanged; only a newly added one
            // receives the current speed.
            model.GetRootObj().AddComponent<ModelDragRotate>().rotationSpeed = modelRotateSpeed;
        }
        models.Add(model);
        return model;
    }

    public void RemoveModel(ModelObject model)
    {
        models.Remove(model);
        // The model is removed from the list before it is destroyed, so LateUpdate stops reading
        // its root for the shadow matrix.
        model.Destroy(false);
    }

    public void SetModelRotate(bool isEnabled, float rotateSpeed, bool isRotateYAxis)
    {
        isModelRotateEnable = isEnabled;
        modelRotateSpeed = rotateSpeed;
        this.isModelRotateYAxis = isRotateYAxis;
        // Applies the settings to models already added; models added later get a component through
        // AddModel.
        foreach (var model in models)
        {
            var rotateComponent = model.GetRootObj().GetComponent<ModelDragRotate>();
            if (isModelRotateEnable)
            {
                if (rotateComponent == null)
                {
                    rotateComponent = model.GetRootObj().AddComponent<ModelDragRotate>();
                }
                rotateComponent.rotationSpeed = modelRotateSpeed;
                rotateComponent.isRotateYAxis = isModelRotateYAxis;
            }
            else
            {
                if (rotateComponent != null)
                {
                    // Disabling removes the component outright, and enabling again adds a fresh
                    // one with the stored speed and axis flag.
                    DestroyImmediate(rotateComponent);
                }
            }
        }
    }

    public void SetModelShadow(bool isEnabled, Color color, Vector4 lightDirection)
    {
        isShadowEnabled = isEnabled;
        shadowColor = color;
        shadowLightDirection = lightDirection.normalized;
        // AdjustCameras turns the shadow camera on or off and swaps its replacement shader; colour
        // and direction reach the shaders in LateUpdate.
        AdjustCameras();
    }

    public void SetCameraArguments(bool isOrthographic, float nearClipPlane, float farClipPlane, float depth, Vector3 position, Vector3 rotation, float fieldOfView, float orthographicSize, Vector3 uiPosition, Vector3 uiSize)
    {
        modelCameraIsOrthographic = isOrthographic;
        modelCameraNearClipPlane = nearClipPlane;
        modelCameraFarClipPlane = farClipPlane;
        modelCameraDepth = depth;
        modelCameraPosition = position;
        modelCameraRotation = rotation;
        modelCameraFieldOfView = fieldOfView;
        modelCameraOrthographicSize = orthographicSize;
        modelCameraUIPosition = uiPosition;
        modelCameraUISize = uiSize;
        // Every argument is stored first so AdjustCameras can rebuild both cameras from the fields
        // alone.
        AdjustCameras();
    }

    public void SetCameraBorderFadeout(bool isEnabled, float width)
    {
        isModelCameraFadeoutEnabled = isEnabled;
        modelCameraFadeoutWidth = width;
        // Width is given in design units and scaled by the UI-height ratio, e.g. 100 with a scale
        // of 1.5 becomes 150.
        var scale = UIUtil.GetScreenUIHeightToDesignHeightScale();

        var modelCameraFadeout = modelCamera.gameObject.GetComponent<CameraFadeout>();
        modelCameraFadeout.enabled = isModelCameraFadeoutEnabled;
        modelCameraFadeout.fadeoutWidth = modelCameraFadeoutWidth * scale;

        var shadowCameraFadeout = shadowCamera.gameObject.GetComponent<CameraFadeout>();
        shadowCameraFadeout.enabled = isModelCameraFadeoutEnabled;
        shadowCameraFadeout.fadeoutWidth = modelCameraFadeoutWidth * scale;
    }

    public void SetCameraBloomEnabled(bool isEnabled)
    {
        // Nothing happens when the state is unchanged or when there is no bloom component.
        if (isEnabled == isModelCameraBloomEnabled)
        {
            return;
        }
        if (modelCameraBloom == null)
        {
            return;
        }
        isModelCameraBloomEnabled = isEnabled;
        modelCameraBloom.OpenBloom(isEnabled);
        modelCameraBloom.enabled = isEnabled;
    }

    public void SetCameraBloomInfo(
        float intensity,
        float threshold,
        float softThreshold,
        float anamorphicRatio,
        float diffusion,
        Color bloomAddColor,
        bool isFastMode)
    {
        // Without a bloom component the parameters are dropped, not stored.
        if (modelCameraBloom == null)
        {
            return;
        }

        modelCameraBloom.ChangeBloomInfo(
            intensity,
            threshold,
            softThreshold,
            anamorphicRatio,
            diffusion,
            bloomAddColor,
            isFastMode);
    }

    public void SetCameraEnabled(bool isModelCameraEnabled, bool isUICameraEnabled)
    {
        modelCamera.enabled = isModelCameraEnabled;
        uiCamera.enabled = isUICameraEnabled;
        // The shadow camera only runs while the model camera runs and shadows are enabled.
        shadowCamera.enabled = modelCamera.enabled && isShadowEnabled;
        // Bloom follows the stored flag and not the model camera's enabled state.
        modelCameraBloom.SetEnable(isModelCameraBloomEnabled);
        modelCameraBloom.enabled = isModelCameraBloomEnabled;
    }

    public void ClearModel()
    {
        foreach (var model in models)
        {
            // Destroy is called here with its default argument, while RemoveModel passes false.
            model.Destroy();
        }
        models.Clear();
    }

    public void ClearRawImage()
    {
        foreach (var rawImage in rawImages)
        {
            string miscTexturePath;
            // Releases the misc texture reference before destroying each image that finished
            // loading one.
            if (rawImageMiscTexturePathDictionary.TryGetValue(rawImage, out miscTexturePath) && !string.IsNullOrEmpty(miscTexturePath))
            {
                UIResManager.Instance.DecreaseMiscTextureReference(miscTexturePath);
            }
            DestroyImmediate(rawImage.gameObject);
        }
        rawImages.Clear();
        rawImageMiscTexturePathDictionary.Clear();
    }

    public void Destroy()
    {
        ClearModel();
        ClearRawImage();

        // Destroying the UI root also removes the background camera and canvas.
        DestroyImmediate(uiRootGameObject);

        foreach (var model in models)
        {
            if (model.GetRootObj())
            {
                var rotateComponent = model.GetRootObj().GetComponent<ModelDragRotate>();
                if (rotateComponent != null)
                {
                    DestroyImmediate(rotateComponent);
                }
            }
            model.Destroy();
        }
        // Setting the lists to null makes any pending misc load callback see its image as gone and
        // release its reference.
        models = null;
        DestroyImmediate(modelRootGameObject);

        rawImages = null;
    }

    private void AdjustCameras()
    {
        modelCamera.orthographic = modelCameraIsOrthographic;
        modelCamera.nearClipPlane = modelCameraNearClipPlane;
        modelCamera.farClipPlane = modelCameraFarClipPlane;
        modelCamera.depth = modelCameraDepth;
        modelCamera.transform.localPosition = modelCameraPosition;
        modelCamera.transform.localRotation = Quaternion.Euler(modelCameraRotation.x,
                                                               modelCameraRotation.y,
                                                               modelCameraRotation.z);

        // 根据当前界面高和设计高的比例缩放摄像机
        var canvasToDesignScale = UIUtil.GetScreenUIHeightToDesignHeightScale();

        // Only the value for the active projection is applied; the other one keeps its last
        // setting.
        if (!modelCamera.orthographic)
        {
            modelCamera.fieldOfView = modelCameraFieldOfView;
        }
        else
        {
            modelCamera.orthographicSize = modelCameraOrthographicSize;
        }

        // Size becomes a fraction of the screen for the viewport rect; e.g. on a 1920x1080 screen
        // with a scale of 1 and a 1080 design height, a 960x540 UI size gives width and height of
        // 0.5.
        var uiSizeXRatio = (modelCameraUISize.x * canvasToDesignScale / Screen.width) * (Screen.height / UIDefine.StandardResolution.y);
        var uiSizeYRatio = ((modelCameraUISize.y * canvasToDesignScale / Screen.height) * (Screen.height / UIDefine.StandardResolution.y));
        var uiPosXRatio = modelCameraUIPosition.x;
        var uiPosYRatio = modelCameraUIPosition.y;

        // Chooses height or width to map design units to pixels, depending on whether the UI is
        // scaled up or down relative to the design height.
        float screenToDesignScale = canvasToDesignScale >= 1f
            ? Screen.height / UIDefine.StandardResolution.y
            : Screen.width / UIDefine.StandardResolution.x;
        float width = uiSizeXRatio;
        float height = uiSizeYRatio;
        // Centres the rect, then shifts it by the UI offset; in the example above an offset of
        // zero gives x = 0.5 - 0.25 = 0.25.
        float xPosition = 0.5f - width / 2f + uiPosXRatio * screenToDesignScale / Screen.width;
        float yPosition = 0.5f - height / 2f + uiPosYRatio * screenToDesignScale / Screen.height;
        modelCamera.rect = new Rect(xPosition, yPosition, width, height);

        // The shadow camera starts as a full copy of the model camera, then has its rect, mask,
        // shader and depth overridden.
        shadowCamera.CopyFrom(modelCamera);
        shadowCamera.enabled = modelCamera.enabled && isShadowEnabled;
        if (isShadowEnabled)
        {
            // The shadow camera draws only the User and Player layers, rendered with the planar
            // shadow shader.
            shadowCamera.rect = new Rect(xPosition - 0.000001f, yPosition, width, height);
            shadowCamera.cullingMask = LayerMask.GetMask(new string[] { "User", "Player" });
            shadowCamera.SetReplacementShader(shadowShader, string.Empty);
        }
        else
        {
            shadowCamera.ResetReplacementShader();
        }
        // Depths drop by small steps so the background renders first, then the shadow, then the
        // model on top.
        shadowCamera.depth = modelCamera.depth - 0.001f;
        uiCamera.depth = modelCameraDepth - 0.002f;
    }
}
