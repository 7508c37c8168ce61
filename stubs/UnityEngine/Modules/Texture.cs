// Stand-in for the Unity engine: Texture, Texture2D (pixels kept in memory; PNG/JPG size read from the header, PNG written), RenderTexture, Cubemap and their enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
        RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, YUY2 = 21, RGB9e5Float = 22, BC4 = 26, BC5 = 27, BC6H = 24, BC7 = 25,
        DXT1Crunched = 28, DXT5Crunched = 29, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34,
        EAC_R = 41, EAC_R_SIGNED = 42, EAC_RG = 43, EAC_RG_SIGNED = 44, ETC2_RGB = 45, ETC2_RGBA1 = 46, ETC2_RGBA8 = 47,
        ASTC_4x4 = 48, ASTC_5x5 = 49, ASTC_6x6 = 50, ASTC_8x8 = 51, ASTC_10x10 = 52, ASTC_12x12 = 53, RG16 = 62, R8 = 63
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9,
        ARGB64 = 10, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20,
        RGB111110Float = 22, RG32 = 23, RGBAUShort = 24, RG16 = 25, BGRA10101010_XR = 26, BGR101010_XR = 27, R16 = 28
    }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum RenderTextureMemoryless { None = 0, Color = 1, Depth = 2, MSAA = 4 }
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }
    public enum CubemapFace { Unknown = -1, PositiveX = 0, NegativeX = 1, PositiveY = 2, NegativeY = 3, PositiveZ = 4, NegativeZ = 5 }

    public partial class Texture : Object
    {
        internal int m_Width, m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        /// <summary>
        /// Both U and V read and write the single wrapMode here, so setting one changes the other,
        /// unlike Unity, where each axis keeps its own wrap mode.
        /// </summary>
        public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
        public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public virtual int mipmapCount { get { return 1; } }
        public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); } }
        public virtual TextureDimension dimension { get { return TextureDimension.Tex2D; } }
        /// <summary>
        /// Gives the instance id as a pointer in this stub; Unity returns the graphics API's native
        /// texture handle.
        /// </summary>
        public IntPtr GetNativeTexturePtr() { return new IntPtr(GetInstanceID()); }

        public static int masterTextureLimit { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
    }

    public sealed partial class Texture2D : Texture
    {
        Color[] m_Pixels;
        byte[] m_EncodedBytes;
        TextureFormat m_Format;
        bool m_MipChain;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            m_MipChain = mipChain;
            m_Pixels = NewPixels(m_Width, m_Height);
        }

        static Color[] NewPixels(int w, int h)
        {
            Color[] p = new Color[w * h];
            Color fill = new Color(0.8039216f, 0.8039216f, 0.8039216f, 0.8039216f);
            for (int i = 0; i < p.Length; i++) p[i] = fill;
            return p;
        }

        public TextureFormat format { get { return m_Format; } }
        public override int mipmapCount { get { return m_MipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_Width, m_Height)), 2)) : 1; } }
        /// <summary>
        /// Always true here, also after Apply with makeNoLongerReadable, whereas Unity reports
        /// false once the texture's CPU-side copy has been dropped.
        /// </summary>
        public bool isReadable { get { return true; } }
        public bool alphaIsTransparency { get; set; }

        static Texture2D s_White, s_Black, s_Gray, s_Normal;
        public static Texture2D whiteTexture { get { return s_White ?? (s_White = Solid("UnityWhite", Color.white)); } }
        public static Texture2D blackTexture { get { return s_Black ?? (s_Black = Solid("UnityBlack", new Color(0f, 0f, 0f, 0f))); } }
        public static Texture2D grayTexture { get { return s_Gray ?? (s_Gray = Solid("UnityGrey", new Color(0.5f, 0.5f, 0.5f, 0.5f))); } }
        public static Texture2D normalTexture { get { return s_Normal ?? (s_Normal = Solid("UnityNormalMap", new Color(0.5f, 0.5f, 1f, 0.5f))); } }

        static Texture2D Solid(string texName, Color c)
        {
            Texture2D t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c;
            t.name = texName;
            return t;
        }

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % m_Width) + m_Width) % m_Width;
                y = ((y % m_Height) + m_Height) % m_Height;
            }
            else
            {
                x = Mathf.Clamp(x, 0, m_Width - 1);
                y = Mathf.Clamp(y, 0, m_Height - 1);
            }
            return y * m_Width + x;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            return m_Pixels[Index(x, y)];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.LerpUnclamped(a, b, ty);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
            m_EncodedBytes = null;
        }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        /// <summary>
        /// The mip level is ignored, here and in the SetPixels overload below: both use the
        /// full-size pixels, where Unity addresses the given mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }

        public Color32[] GetPixels32()
        {
            Color32[] r = new Color32[m_Pixels.Length];
            for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i];
            return r;
        }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null) throw new ArgumentException("colors must not be null");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public void SetPixels32(Color32[] colors)
        {
            Color[] c = new Color[colors.Length];
            for (int i = 0; i < c.Length; i++) c[i] = colors[i];
            SetPixels(c);
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// makeNoLongerReadable is ignored, so pixels stay readable and isReadable stays true,
        /// unlike Unity.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>
        /// Does nothing here, so format keeps its value; in Unity it compresses the texture at
        /// runtime and changes its format to a compressed one.
        /// </summary>
        public void Compress(bool highQuality) { }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = NewPixels(width, height);
            m_EncodedBytes = null;
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_Format = format;
            m_MipChain = hasMipMap;
            return Resize(width, height);
        }

        // Reads what was drawn to the active render target: the stand-in draws nothing, so the area reads as cleared (black).
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                    SetPixel(destX + i, destY + j, Color.black);
        }

        // Keeps the bytes; reads the size of a PNG or JPG (the pixels themselves are not decoded).
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            if (data == null || !ReadImageSize(data, out w, out h))
            {
                Resize(8, 8);
                return false;
            }
            Resize(w, h);
            m_Format = IsPng(data) ? TextureFormat.ARGB32 : TextureFormat.RGB24;
            m_EncodedBytes = (byte[])data.Clone();
            return true;
        }

        /// <summary>
        /// Ignores the bytes, so the pixels are not replaced, unlike Unity, which fills the texture
        /// from raw data laid out in its format.
        /// </summary>
        public void LoadRawTextureData(byte[] data) { m_EncodedBytes = null; }
        /// <summary>
        /// Always four bytes per pixel in RGBA order for the single level, whatever format says; a
        /// 4x4 texture gives 64 bytes. Unity returns the data in the texture's own format, with all
        /// its mip levels.
        /// </summary>
        public byte[] GetRawTextureData()
        {
            byte[] r = new byte[m_Pixels.Length * 4];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                Color32 c = m_Pixels[i];
                r[i * 4] = c.r; r[i * 4 + 1] = c.g; r[i * 4 + 2] = c.b; r[i * 4 + 3] = c.a;
            }
            return r;
        }

        static bool IsPng(byte[] d) { return d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47; }

        static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (IsPng(d))
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (sof)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        // The loaded PNG bytes as they were, else the pixels written as a PNG (RGBA, stored deflate blocks).
        public byte[] EncodeToPNG()
        {
            if (m_EncodedBytes != null && IsPng(m_EncodedBytes))
                return (byte[])m_EncodedBytes.Clone();
            return PngWriter.Write(m_Width, m_Height, m_Pixels);
        }
    }

    internal static class PngWriter
    {
        static uint[] s_CrcTable;

        internal static byte[] Write(int width, int height, Color[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            byte[] data = raw.ToArray();

            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x01);
            int pos = 0;
            do
            {
                int len = Math.Min(65535, data.Length - pos);
                z.WriteByte((byte)(pos + len >= data.Length ? 1 : 0));
                z.WriteByte((byte)len); z.WriteByte((byte)(len >> 8));
                z.WriteByte((byte)~len); z.WriteByte((byte)(~len >> 8));
                z.Write(data, pos, len);
                pos += len;
            } while (pos < data.Length);
            uint a = 1, b = 0;
            foreach (byte v in data) { a = (a + v) % 65521; b = (b + a) % 65521; }
            WriteBE(z, (b << 16) | a);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            MemoryStream ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)width); WriteBE(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBE(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, t), data) ^ 0xFFFFFFFFu;
            WriteBE(s, crc);
        }

        static uint Crc(uint crc, byte[] data)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            foreach (byte v in data) crc = s_CrcTable[(crc ^ v) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public partial class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_Pool = new List<RenderTexture>();
        static RenderTexture s_Active;
        bool m_Created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
            antiAliasing = 1;
        }

        public RenderTexture(RenderTexture textureToCopy) : this(textureToCopy.width, textureToCopy.height, textureToCopy.depth, textureToCopy.format) { }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public bool enableRandomWrite { get; set; }
        public bool isPowerOfTwo { get { return Mathf.IsPowerOfTwo(m_Width) && Mathf.IsPowerOfTwo(m_Height); } set { } }
        /// <summary>
        /// Always false here, because the readWrite argument to the constructor is never stored;
        /// Unity reports true for a render texture that does sRGB conversion.
        /// </summary>
        public bool sRGB { get { return false; } }
        public int volumeDepth { get; set; } = 1;
        public RenderTextureMemoryless memorylessMode { get; set; }
        TextureDimension m_Dimension = TextureDimension.Tex2D;
        public override TextureDimension dimension { get { return m_Dimension; } }
        public RenderBuffer colorBuffer { get { return new RenderBuffer(this); } }
        public RenderBuffer depthBuffer { get { return new RenderBuffer(this); } }

        public static RenderTexture active
        {
            get { return s_Active; }
            set { s_Active = value; }
        }

        public bool Create() { m_Created = true; return true; }
        public void Release() { m_Created = false; }
        public bool IsCreated() { return m_Created; }
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
        public void MarkRestoreExpected() { }
        public static bool SupportsStencil(RenderTexture rt) { return rt != null && rt.depth >= 24; }

        public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0, RenderTextureFormat.Default); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return GetTemporary(width, height, depthBuffer, format, RenderTextureReadWrite.Default, 1); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return GetTemporary(width, height, depthBuffer, format, readWrite, 1); }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
        {
            lock (s_Pool)
            {
                for (int i = 0; i < s_Pool.Count; i++)
                {
                    RenderTexture rt = s_Pool[i];
                    if (rt.m_Destroyed)
                    {
                        s_Pool.RemoveAt(i--);
                        continue;
                    }
                    if (rt.m_Width == width && rt.m_Height == height && rt.depth == depthBuffer && rt.format == format && rt.antiAliasing == antiAliasing)
                    {
                        s_Pool.RemoveAt(i);
                        return rt;
                    }
                }
            }
            RenderTexture t = new RenderTexture(width, height, depthBuffer, format, readWrite);
            t.antiAliasing = Math.Max(1, antiAliasing);
            t.name = "TempBuffer " + t.GetInstanceID() + " " + width + "x" + height;
            t.m_Created = true;
            return t;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null)
                return;
            lock (s_Pool)
            {
                if (!s_Pool.Contains(temp))
                    s_Pool.Add(temp);
            }
        }
    }

    public partial struct RenderBuffer
    {
        internal RenderTexture m_Texture;

        internal RenderBuffer(RenderTexture texture) { m_Texture = texture; }

        /// <summary>
        /// Always zero in this stub; Unity returns the native render buffer handle.
        /// </summary>
        public IntPtr GetNativeRenderBufferPtr() { return IntPtr.Zero; }
    }

    public sealed partial class Cubemap : Texture
    {
        /// <summary>
        /// mipChain is ignored, so mipmapCount stays 1 for every cubemap here, whereas a Unity
        /// cubemap made with a mip chain has several levels.
        /// </summary>
        public Cubemap(int width, TextureFormat format, bool mipChain) { m_Width = width; m_Height = width; this.format = format; }

        public TextureFormat format { get; private set; }
        public override TextureDimension dimension { get { return TextureDimension.Cube; } }
        public void Apply() { }
    }
}
