using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using LuaInterface;

public class PlaneReflection : MonoBehaviour {
    /// <summary>
    /// Target number of reflection renders per second. LateUpdate divides 1 by it to get the
    /// minimum spacing between renders.
    /// </summary>
    public int mReflectionMapRenderTargetFPS = 30;
    [DoNotToLua]
    public int m_TextureSize = 512;
    /// <summary>
    /// Set just before the reflection pass and cleared after it, so a LateUpdate that starts while
    /// it is set returns without rendering.
    /// </summary>
    private bool m_InsideRendering;
    private int m_OldReflectionTextureSize;
    private GameObject m_ReflectionCamera;
    private RenderTexture m_ReflectionTexture;
    /// <summary>
    /// Only the y component is read, as the height of the horizontal mirror plane. It is static, so
    /// every instance reflects about the same height.
    /// </summary>
    private static Vector3 m_TransformPosition = Vector3.zero;

    // 存储反射材质
    private Dictionary<string, Material> m_sMat;

    #region 内存优化
    private float mReflectionMapRenderTime;
    private float mReflectionMapRenderSecond;
    private int mReflectionMapRenderCount;
    /// <summary>
    /// Reflection matrix shared by all instances. GetPlaneReflection fills its diagonal with (1,
    /// -1, 1, 1), and LateUpdate writes the plane-height translation into m13.
    /// </summary>
    private static Matrix4x4 reflectionMat = Matrix4x4.zero;
    #endregion

    /// <summary>
    /// Sets the mirror plane height that the next LateUpdate uses.
    /// </summary>
    [DoNotToLua]
    public static void SetTransformPosition(Vector3 pos) {
        m_TransformPosition = pos;
    }

    /// <summary>
    /// Finds the object tagged zudang01 and attaches the component if it has none. Returns null
    /// when no such object exists.
    /// </summary>
    [DoNotToLua]
    public static PlaneReflection GetPlaneReflection() {
        GameObject zudang = GameObject.FindGameObjectWithTag("zudang01");
        if (zudang == null) {
            return null;
        }

        PlaneReflection pr = zudang.GetComponent<PlaneReflection>();
        if (pr == null) {
            pr = zudang.AddComponent<PlaneReflection>();
        }

        reflectionMat.m00 = 1.0f;
        reflectionMat.m11 = -1.0F;
        reflectionMat.m22 = 1.0f;
        reflectionMat.m33 = 1.0f;
        return pr;
    }

    [DoNotToLua]
    public void ChangeState(bool is_open) {
        if (is_open) {
            enabled = true;
        } else {
            enabled = false;
        }
    }

    /// <summary>
    /// Non-positive sizes are ignored. A new size takes effect in the next LateUpdate, when
    /// CreateMirrorObjects sees that it differs from the old size and rebuilds the texture.
    /// </summary>
    [DoNotToLua]
    public void ChangeTextureSize(int TextureSize) {
        if(TextureSize > 0) {
            m_TextureSize = TextureSize;
        }
    }

    /// <summary>
    /// Registers only the first shared material of the named object's renderer, keyed by material
    /// name, so a later material with the same name is ignored. Because the material is shared,
    /// every renderer using it receives the reflection texture.
    /// </summary>
    [DoNotToLua]
    public void AddMaterial(string scene_model_name) {
        var obj = GameObject.Find(scene_model_name);
        if (obj != null) {
            Renderer rend = obj.GetComponent<Renderer>();
            if (rend != null) {
                Material[] mat = rend.sharedMaterials;
                if (mat != null) {

                    // 存储材质
                    if (m_sMat == null) {
                        m_sMat = new Dictionary<string, Material>();
                    }
                    
                    var m = mat[0];
                    if (m != null) {
                        string n = m.name;
                        if (n != null) {
                            if (!m_sMat.ContainsKey(n)) {
                                m_sMat.Add(n, m);
                            }
                        }

                        // If the texture does not exist yet, CreateMirrorObjects assigns it to all
                        // stored materials when it builds the texture.
                        if (m_ReflectionTexture != null && m.HasProperty("_ReflectionTexture")) {
                            m.SetTexture("_ReflectionTexture", m_ReflectionTexture);
                        }
                    }
                }
            }
        }

    }

    private void LateUpdate() {
        if (!enabled) {
            return;
        }

        if (m_sMat == null) {
            return;
        }
        if (m_sMat.Count <= 0) {
            return;
        }

        Camera cam = Camera.main;
        if (!cam) {
            return;
        }

        if (m_InsideRendering) {
            return;
        }
        m_InsideRendering = true;

        CreateMirrorObjects(cam);

        Camera reflectionCamera = m_ReflectionCamera.GetComponent<Camera>();
        UpdateCameraModes(cam, reflectionCamera);
        // Together with the flipped y axis, this maps world y to 2h - y, a reflection across the
        // plane y = h. For h = 1, a point at y = 3 lands at y = -1.
        reflectionMat.m13 = 2.0F * m_TransformPosition.y;
        // The reflection is applied in world space before the main camera's view, so the
        // reflection camera sees the mirrored scene from the main camera's viewpoint.
        reflectionCamera.worldToCameraMatrix = cam.worldToCameraMatrix*reflectionMat;

        #region 渲染优化
        // Starts a new one-second counting window once more than a second has passed since the
        // current window began.
        if (mReflectionMapRenderSecond + 1 < Time.time)
        {
            mReflectionMapRenderSecond = Time.time;
            mReflectionMapRenderCount = 0;
        }
        var ds = 1f / mReflectionMapRenderTargetFPS;
        // Renders when a full interval has passed since the last render, or when the renders in
        // this window lag behind schedule. At 30 fps, a window starting at 10.0 with 3 renders
        // allows another render after 10.1.
        if (Time.time >= mReflectionMapRenderTime + ds
            || Time.time > mReflectionMapRenderSecond + mReflectionMapRenderCount * ds)
        {
            mReflectionMapRenderTime = Time.time;
            mReflectionMapRenderCount++;
            reflectionCamera.Render();
        }
        #endregion

        m_InsideRendering = false;
    }

    private void CreateMirrorObjects(Camera currentCamera) {
        Camera reflectionCamera = null;
        //创建相机对象
        if (!m_ReflectionCamera) {
            m_ReflectionCamera = new GameObject("ReflectionCamera", typeof(Camera));
            reflectionCamera = m_ReflectionCamera.GetComponent<Camera>();
            // Disabled so that it draws only when LateUpdate calls Render.
            reflectionCamera.enabled = false;
            reflectionCamera.transform.position = transform.position; 
            reflectionCamera.transform.rotation = transform.rotation;
            reflectionCamera.useOcclusionCulling = false;
            reflectionCamera.allowHDR = false;
            reflectionCamera.allowMSAA = false;
            //用户层反射
            reflectionCamera.cullingMask = 1 << CommonConst.UserLayer;
        }

        //创建RenderTexture
        if (!m_ReflectionTexture || m_OldReflectionTextureSize != m_TextureSize) {
            if (m_ReflectionTexture) {
                DestroyImmediate(m_ReflectionTexture);
                m_ReflectionTexture = null;
            }
            // Square texture with a 16-bit depth buffer.
            m_ReflectionTexture = new RenderTexture(m_TextureSize, m_TextureSize, 16);
            m_ReflectionTexture.name = "ReflectionTexture";
            m_ReflectionTexture.isPowerOfTwo = true;
            m_ReflectionTexture.filterMode = FilterMode.Point;
            m_OldReflectionTextureSize = m_TextureSize;

            // reflectionCamera is set here only when the camera was created in this same call.
            if (reflectionCamera == null) {
                reflectionCamera = m_ReflectionCamera.GetComponent<Camera>();
            }
            reflectionCamera.targetTexture = m_ReflectionTexture;

            foreach (var m in m_sMat.Values) {
                if (m.HasProperty("_ReflectionTexture")) {
                    m.SetTexture("_ReflectionTexture", m_ReflectionTexture);
                }
            }
        }
    }

    /// <summary>
    /// Disabling drops the stored materials, so after ChangeState(true) nothing renders until
    /// AddMaterial registers materials again.
    /// </summary>
    private void OnDisable() {
        ClearAll();
    }

    private void OnDestroy() {
        ClearAll();
    }

    //清除所有材质
    private void ClearAll() {
        if (m_sMat != null) {
            m_sMat.Clear();
            m_sMat = null;
        }

        if (m_ReflectionTexture) {
            DestroyImmediate(m_ReflectionTexture);
            m_ReflectionTexture = null;
        }
        if (m_ReflectionCamera) {
            DestroyImmediate(m_ReflectionCamera);
            m_ReflectionCamera = null;
        }
    }

    /// <summary>
    /// Copied every frame so that the mirrored view uses the same projection as the main camera.
    /// Position and orientation come from worldToCameraMatrix instead.
    /// </summary>
    private void UpdateCameraModes(Camera src, Camera dest) {
        if (dest == null) {
            return;
        }
        //以下信息，需要和Main Camera保持同步
        dest.farClipPlane = src.farClipPlane;
        dest.nearClipPlane = src.nearClipPlane;
        dest.orthographic = src.orthographic;
        dest.fieldOfView = src.fieldOfView;
        dest.aspect = src.aspect;
        dest.orthographicSize = src.orthographicSize;
        dest.renderingPath = src.renderingPath;
    }
}
