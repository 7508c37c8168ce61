// Stand-in for the Unity engine: Camera with real projection math (draws nothing), its enums and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum OpaqueSortMode { Default = 0, FrontToBack = 1, NoDistanceSort = 2 }
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2, CustomAxis = 3 }
    public enum StereoTargetEyeMask { None = 0, Left = 1, Right = 2, Both = 3 }

    public sealed partial class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        public static CameraCallback onPreCull;
        public static CameraCallback onPreRender;
        public static CameraCallback onPostRender;

        static readonly List<Camera> s_Cameras = new List<Camera>();
        static Camera s_Current;

        readonly Dictionary<CameraEvent, List<CommandBuffer>> m_CommandBuffers = new Dictionary<CameraEvent, List<CommandBuffer>>();
        Matrix4x4? m_Projection;
        Matrix4x4? m_WorldToCamera;
        float m_Aspect = -1f;
        Shader m_ReplacementShader;
        string m_ReplacementTag;

        public Camera()
        {
            lock (s_Cameras)
                s_Cameras.Add(this);
        }

        static IEnumerable<Camera> Live()
        {
            Camera[] all;
            lock (s_Cameras)
            {
                s_Cameras.RemoveAll(c => ReferenceEquals(c, null) || c.m_Destroyed);
                all = s_Cameras.ToArray();
            }
            foreach (Camera c in all)
                if (c.isActiveAndEnabled)
                    yield return c;
        }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Live())
                    if (c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public static Camera current { get { return s_Current; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>(Live());
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public static int GetAllCameras(Camera[] cameras)
        {
            Camera[] all = allCameras;
            int n = Math.Min(all.Length, cameras.Length);
            Array.Copy(all, cameras, n);
            return n;
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }
        public int targetDisplay { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        /// <summary>
        /// UsePlayerSettings always gives Forward here, whereas Unity takes the path from the
        /// project's graphics settings.
        /// </summary>
        public RenderingPath actualRenderingPath { get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; } }
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; } = true;
        public bool hdr { get { return allowHDR; } set { allowHDR = value; } }
        public bool useOcclusionCulling { get; set; } = true;
        public bool forceIntoRenderTexture { get; set; }
        public bool layerCullSpherical { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public OpaqueSortMode opaqueSortMode { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public Vector3 transparencySortAxis { get; set; } = Vector3.forward;
        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;
        /// <summary>
        /// Always false here, while Unity reports true when the camera renders in stereo.
        /// </summary>
        public bool stereoEnabled { get { return false; } }
        public bool useJitteredProjectionMatrixForTransparentRendering { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int commandBufferCount { get { int n = 0; foreach (List<CommandBuffer> l in m_CommandBuffers.Values) n += l.Count; return n; } }

        int TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        int TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                return new Rect(r.x * TargetWidth, r.y * TargetHeight, r.width * TargetWidth, r.height * TargetHeight);
            }
            set
            {
                float w = Math.Max(1, TargetWidth), h = Math.Max(1, TargetHeight);
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        /// <summary>
        /// Equal to the pixel size here; Unity scales these by the dynamic resolution factor.
        /// </summary>
        public int scaledPixelWidth { get { return pixelWidth; } }
        public int scaledPixelHeight { get { return pixelHeight; } }

        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { m_Aspect = value; }
        }

        public void ResetAspect() { m_Aspect = -1f; }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_Projection.HasValue) return m_Projection.Value;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set { m_Projection = value; }
        }

        public void ResetProjectionMatrix() { m_Projection = null; }
        /// <summary>
        /// Returns and sets projectionMatrix itself, since this stub keeps no separate jittered
        /// matrix.
        /// </summary>
        public Matrix4x4 nonJitteredProjectionMatrix { get { return projectionMatrix; } set { projectionMatrix = value; } }
        /// <summary>
        /// Built from the current matrices rather than the previous frame's, unlike Unity.
        /// </summary>
        public Matrix4x4 previousViewProjectionMatrix { get { return projectionMatrix * worldToCameraMatrix; } }

        // Right-handed view space looking down -z, as Unity's.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                if (m_WorldToCamera.HasValue) return m_WorldToCamera.Value;
                Transform t = transform;
                Matrix4x4 camToWorld = Matrix4x4.TRS(t.position, t.rotation, Vector3.one);
                return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * camToWorld.inverse;
            }
            set { m_WorldToCamera = value; }
        }

        public void ResetWorldToCameraMatrix() { m_WorldToCamera = null; }
        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
        /// <summary>
        /// Always zero, where Unity derives the camera's velocity from its movement.
        /// </summary>
        public Vector3 velocity { get { return Vector3.zero; } }

        /// <summary>
        /// The eye is ignored, so each eye gets the mono matrix; CalculateFrustumCorners ignores
        /// its eye in the same way.
        /// </summary>
        public Matrix4x4 GetStereoProjectionMatrix(int eye) { return projectionMatrix; }
        public Matrix4x4 GetStereoViewMatrix(int eye) { return worldToCameraMatrix; }

        // ---- projections ----

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Matrix4x4 view = worldToCameraMatrix;
            Vector3 vp = view.MultiplyPoint(position);
            Vector4 clip = projectionMatrix * new Vector4(vp.x, vp.y, vp.z, 1f);
            float w = clip.w;
            if (Math.Abs(w) < 1e-12f) w = 1e-12f;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -vp.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            Matrix4x4 invProj = projectionMatrix.inverse;
            Vector3 a = invProj.MultiplyPoint(new Vector3(nx, ny, -1f));
            Vector3 b = invProj.MultiplyPoint(new Vector3(nx, ny, 1f));
            Vector3 viewPoint;
            float dz = b.z - a.z;
            if (Math.Abs(dz) < 1e-12f)
                viewPoint = new Vector3(a.x, a.y, -position.z);
            else
                viewPoint = Vector3.LerpUnclamped(a, b, (-position.z - a.z) / dz);
            return cameraToWorldMatrix.MultiplyPoint(viewPoint);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 further = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(origin, further - origin);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            if (outCorners == null || outCorners.Length < 4)
                throw new ArgumentException("outCorners minimum size is 4", "outCorners");
            Vector2[] uv = { new Vector2(viewport.xMin, viewport.yMin), new Vector2(viewport.xMin, viewport.yMax), new Vector2(viewport.xMax, viewport.yMax), new Vector2(viewport.xMax, viewport.yMin) };
            Matrix4x4 w2c = worldToCameraMatrix;
            for (int i = 0; i < 4; i++)
                outCorners[i] = w2c.MultiplyPoint(ViewportToWorldPoint(new Vector3(uv[i].x, uv[i].y, z)));
        }

        public enum MonoOrStereoscopicEye { Left = 0, Right = 1, Mono = 2 }

        // ---- rendering (draws nothing) ----

        public void Render()
        {
            Camera previous = s_Current;
            s_Current = this;
            try
            {
                if (onPreCull != null) onPreCull(this);
                if (onPreRender != null) onPreRender(this);
                if (onPostRender != null) onPostRender(this);
            }
            finally
            {
                s_Current = previous;
            }
        }

        /// <summary>
        /// The shader and tag are ignored and a plain Render runs.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag) { Render(); }
        public void SetReplacementShader(Shader shader, string replacementTag) { m_ReplacementShader = shader; m_ReplacementTag = replacementTag; }
        public void ResetReplacementShader() { m_ReplacementShader = null; m_ReplacementTag = null; }
        /// <summary>
        /// Returns true without rendering anything into the cubemap.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap) { return true; }
        public bool RenderToCubemap(RenderTexture cubemap) { return true; }
        public bool RenderToCubemap(Cubemap cubemap, int faceMask) { return true; }
        /// <summary>
        /// Only the colour buffer's texture is kept; the depth buffer is ignored.
        /// </summary>
        public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { targetTexture = colorBuffer.m_Texture; }
        public void CopyFrom(Camera other)
        {
            if (other == null) return;
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture; rect = other.rect; depthTextureMode = other.depthTextureMode;
            renderingPath = other.renderingPath; allowHDR = other.allowHDR; allowMSAA = other.allowMSAA;
            useOcclusionCulling = other.useOcclusionCulling; m_Aspect = other.m_Aspect;
            transform.position = other.transform.position; transform.rotation = other.transform.rotation;
        }

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            List<CommandBuffer> list;
            if (!m_CommandBuffers.TryGetValue(evt, out list)) m_CommandBuffers[evt] = list = new List<CommandBuffer>();
            list.Add(buffer);
        }

        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            List<CommandBuffer> list;
            if (m_CommandBuffers.TryGetValue(evt, out list)) list.Remove(buffer);
        }

        public void RemoveCommandBuffers(CameraEvent evt) { m_CommandBuffers.Remove(evt); }
        public void RemoveAllCommandBuffers() { m_CommandBuffers.Clear(); }

        public CommandBuffer[] GetCommandBuffers(CameraEvent evt)
        {
            List<CommandBuffer> list;
            return m_CommandBuffers.TryGetValue(evt, out list) ? list.ToArray() : new CommandBuffer[0];
        }
    }
}
