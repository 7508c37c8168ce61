// Stand-in for the Unity engine: UnityEngine.Rendering (CommandBuffer keeps its commands' count and draws nothing; the rendering enums).
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
    public enum CullMode { Off = 0, Front = 1, Back = 2 }
    public enum StencilOp { Keep = 0, Zero = 1, Replace = 2, IncrementSaturate = 3, DecrementSaturate = 4, Invert = 5, IncrementWrap = 6, DecrementWrap = 7 }
    [Flags] public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum DefaultReflectionMode { Skybox = 0, Custom = 1 }
    public enum GraphicsDeviceType { OpenGL2 = 0, Direct3D9 = 1, Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D12 = 18, Vulkan = 21 }

    public enum CameraEvent
    {
        BeforeDepthTexture = 0, AfterDepthTexture = 1, BeforeDepthNormalsTexture = 2, AfterDepthNormalsTexture = 3, BeforeGBuffer = 4, AfterGBuffer = 5,
        BeforeLighting = 6, AfterLighting = 7, BeforeFinalPass = 8, AfterFinalPass = 9, BeforeForwardOpaque = 10, AfterForwardOpaque = 11,
        BeforeImageEffectsOpaque = 12, AfterImageEffectsOpaque = 13, BeforeSkybox = 14, AfterSkybox = 15, BeforeForwardAlpha = 16, AfterForwardAlpha = 17,
        BeforeImageEffects = 18, AfterImageEffects = 19, AfterEverything = 20, BeforeReflections = 21, AfterReflections = 22, BeforeHaloAndLensFlares = 23, AfterHaloAndLensFlares = 24
    }

    public enum LightEvent { BeforeShadowMap = 0, AfterShadowMap = 1, BeforeScreenspaceMask = 2, AfterScreenspaceMask = 3, BeforeShadowMapPass = 4, AfterShadowMapPass = 5 }

    public enum BuiltinRenderTextureType
    {
        PropertyName = -4, BufferPointer = -3, RenderTexture = -2, BindableTexture = -1, None = 0, CurrentActive = 1, CameraTarget = 2, Depth = 3, DepthNormals = 4,
        ResolvedDepth = 5, PrepassNormalsSpec = 7, PrepassLight = 8, PrepassLightSpec = 9, GBuffer0 = 10, GBuffer1 = 11, GBuffer2 = 12, GBuffer3 = 13, Reflections = 14, MotionVectors = 15
    }

    public partial struct RenderTargetIdentifier
    {
        internal BuiltinRenderTextureType m_Type;
        internal int m_NameID;
        internal Texture m_Texture;

        public RenderTargetIdentifier(BuiltinRenderTextureType type) { m_Type = type; m_NameID = -1; m_Texture = null; }
        public RenderTargetIdentifier(int nameID) { m_Type = BuiltinRenderTextureType.PropertyName; m_NameID = nameID; m_Texture = null; }
        public RenderTargetIdentifier(string name) : this(Shader.PropertyToID(name)) { }
        public RenderTargetIdentifier(Texture tex) { m_Type = BuiltinRenderTextureType.RenderTexture; m_NameID = -1; m_Texture = tex; }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }
        public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(nameID); }
        public static implicit operator RenderTargetIdentifier(string name) { return new RenderTargetIdentifier(name); }
        public static implicit operator RenderTargetIdentifier(Texture tex) { return new RenderTargetIdentifier(tex); }
    }

    // Records how many commands were added; executes nothing.
    public partial class CommandBuffer : IDisposable
    {
        /// <summary>
        /// Keeps only a label for each recorded call and none of its arguments, unlike Unity, whose
        /// command buffer stores each command with its parameters so the GPU can run it later.
        /// </summary>
        readonly List<string> m_Commands = new List<string>();

        public CommandBuffer() { name = string.Empty; }

        public string name { get; set; }
        /// <summary>
        /// Counts a fixed 16 bytes per recorded call, so three calls give 48, whereas Unity reports
        /// the real size of the encoded command data.
        /// </summary>
        public int sizeInBytes { get { return m_Commands.Count * 16; } }

        void Add(string command) { m_Commands.Add(command); }

        public void Clear() { m_Commands.Clear(); }
        /// <summary>
        /// Only empties the label list, so the same object can go on recording; Unity's Release
        /// frees the native command buffer's memory.
        /// </summary>
        public void Release() { m_Commands.Clear(); }
        public void Dispose() { Release(); }

        /// <summary>
        /// Every recording method from here on ignores all its arguments and appends just its own
        /// name, so nothing is blitted, allocated, drawn or set when the buffer is used, unlike
        /// Unity, which records and later runs the full command.
        /// </summary>
        public void Blit(Texture source, RenderTargetIdentifier dest) { Add("Blit"); }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat) { Add("Blit"); }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat, int pass) { Add("Blit"); }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { Add("Blit"); }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { Add("Blit"); }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) { Add("Blit"); }
        public void GetTemporaryRT(int nameID, int width, int height) { Add("GetTemporaryRT"); }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer) { Add("GetTemporaryRT"); }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) { Add("GetTemporaryRT"); }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { Add("GetTemporaryRT"); }
        public void ReleaseTemporaryRT(int nameID) { Add("ReleaseTemporaryRT"); }
        public void SetRenderTarget(RenderTargetIdentifier rt) { Add("SetRenderTarget"); }
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) { Add("SetRenderTarget"); }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { Add("ClearRenderTarget"); }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { Add("ClearRenderTarget"); }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { Add("DrawMesh"); }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex) { Add("DrawMesh"); }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass) { Add("DrawMesh"); }
        public void DrawRenderer(Renderer renderer, Material material) { Add("DrawRenderer"); }
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex) { Add("DrawRenderer"); }
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex, int shaderPass) { Add("DrawRenderer"); }
        public void SetGlobalFloat(string name, float value) { Add("SetGlobalFloat"); }
        public void SetGlobalFloat(int nameID, float value) { Add("SetGlobalFloat"); }
        public void SetGlobalVector(string name, Vector4 value) { Add("SetGlobalVector"); }
        public void SetGlobalVector(int nameID, Vector4 value) { Add("SetGlobalVector"); }
        public void SetGlobalColor(int nameID, Color value) { Add("SetGlobalColor"); }
        public void SetGlobalMatrix(int nameID, Matrix4x4 value) { Add("SetGlobalMatrix"); }
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) { Add("SetGlobalTexture"); }
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) { Add("SetGlobalTexture"); }
        public void SetViewProjectionMatrices(Matrix4x4 view, Matrix4x4 proj) { Add("SetViewProjectionMatrices"); }
        public void EnableShaderKeyword(string keyword) { Add("EnableShaderKeyword"); }
        public void DisableShaderKeyword(string keyword) { Add("DisableShaderKeyword"); }
    }
}
