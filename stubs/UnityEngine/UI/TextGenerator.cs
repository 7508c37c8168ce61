// Stand-in for the Unity engine: Font, TextGenerator and their types. Plain layout: each character advances by a fixed share of the font size.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
        public Vector2 uvBottomLeft;
        public Vector2 uvBottomRight;
        public Vector2 uvTopRight;
        public Vector2 uvTopLeft;

        public int bearing { get { return minX; } }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
        public Vector4 uv2;
        public Vector4 uv3;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
            uv0 = Vector4.zero,
            uv1 = Vector4.zero,
            uv2 = Vector4.zero,
            uv3 = Vector4.zero
        };
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public sealed partial class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        /// <summary>
        /// This stub never raises this event or textureRebuildCallback, because no font texture is
        /// ever built. Unity raises them when a dynamic font's texture is rebuilt.
        /// </summary>
        public static event Action<Font> textureRebuilt;

        public event FontTextureRebuildCallback textureRebuildCallback;

        readonly Dictionary<long, CharacterInfo> m_Requested = new Dictionary<long, CharacterInfo>();

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }
        public string[] fontNames { get; set; }
        public bool dynamic { get; set; } = true;
        public int fontSize { get; set; } = 16;
        /// <summary>
        /// Both ascent and lineHeight are fixed to fontSize in this stub, while Unity reads them
        /// from the font's own metrics.
        /// </summary>
        public int ascent { get { return fontSize; } }
        public int lineHeight { get { return fontSize; } }

        public CharacterInfo[] characterInfo
        {
            get
            {
                CharacterInfo[] all = new CharacterInfo[m_Requested.Count];
                m_Requested.Values.CopyTo(all, 0);
                return all;
            }
            set
            {
                m_Requested.Clear();
                if (value == null)
                    return;
                foreach (CharacterInfo ci in value)
                    m_Requested[Key((char)ci.index, ci.size, ci.style)] = ci;
            }
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            Font f = new Font(fontname);
            f.fontNames = new[] { fontname };
            f.fontSize = size;
            return f;
        }

        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size)
        {
            Font f = new Font(fontnames != null && fontnames.Length > 0 ? fontnames[0] : "");
            f.fontNames = fontnames;
            f.fontSize = size;
            return f;
        }

        public static string[] GetOSInstalledFontNames()
        {
            // This stub always gives an empty array, unlike Unity, which lists the fonts installed
            // on the system.
            return new string[0];
        }

        public static int GetMaxVertsForString(string str)
        {
            return str.Length * 4 + 4;
        }

        public bool HasCharacter(char c)
        {
            // Any character counts as present here while dynamic is true, which is its default.
            // Unity checks whether the font actually has the glyph.
            return dynamic || m_Requested.ContainsKey(Key(c, 0, FontStyle.Normal));
        }

        public void RequestCharactersInTexture(string characters)
        {
            RequestCharactersInTexture(characters, 0, FontStyle.Normal);
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
            RequestCharactersInTexture(characters, size, FontStyle.Normal);
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            if (characters == null)
                return;
            foreach (char c in characters)
            {
                long k = Key(c, size, style);
                if (m_Requested.ContainsKey(k))
                    continue;
                int s = size > 0 ? size : fontSize;
                int adv = Mathf.RoundToInt(TextGenerator.Advance(c, s));
                // The metrics here come from the fixed advance rule in TextGenerator.Advance, and
                // the uv corners are left at zero because no glyph is rendered into a texture, as
                // it would be in Unity.
                CharacterInfo ci = new CharacterInfo
                {
                    index = c,
                    size = size,
                    style = style,
                    advance = adv,
                    glyphWidth = adv,
                    glyphHeight = s,
                    minX = 0,
                    maxX = adv,
                    minY = 0,
                    maxY = s
                };
                m_Requested[k] = ci;
            }
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            return GetCharacterInfo(ch, out info, 0, FontStyle.Normal);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            return m_Requested.TryGetValue(Key(ch, size, style), out info);
        }

        static long Key(char c, int size, FontStyle style)
        {
            return ((long)c << 32) | ((long)(size & 0xFFFFFF) << 8) | (long)style;
        }
    }

    public sealed class TextGenerator
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<UICharInfo> m_Characters = new List<UICharInfo>();
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        string m_LastString;
        TextGenerationSettings m_LastSettings;
        bool m_HasGenerated;
        Rect m_Extents;
        int m_VisibleChars;

        public TextGenerator()
        {
        }

        public TextGenerator(int initialCapacity)
        {
        }

        public IList<UIVertex> verts { get { return m_Verts; } }
        public IList<UICharInfo> characters { get { return m_Characters; } }
        public IList<UILineInfo> lines { get { return m_Lines; } }
        public Rect rectExtents { get { return m_Extents; } }
        public int vertexCount { get { return m_Verts.Count; } }
        public int characterCount { get { return m_Characters.Count; } }
        public int characterCountVisible { get { return m_VisibleChars; } }
        public int lineCount { get { return m_Lines.Count; } }
        public int fontSizeUsedForBestFit { get; private set; }

        public void Invalidate()
        {
            m_HasGenerated = false;
        }

        public void GetCharacters(List<UICharInfo> characters) { characters.Clear(); characters.AddRange(m_Characters); }
        public void GetLines(List<UILineInfo> lines) { lines.Clear(); lines.AddRange(m_Lines); }
        public void GetVertices(List<UIVertex> vertices) { vertices.Clear(); vertices.AddRange(m_Verts); }
        public UIVertex[] GetVerticesArray() { return m_Verts.ToArray(); }
        public UICharInfo[] GetCharactersArray() { return m_Characters.ToArray(); }
        public UILineInfo[] GetLinesArray() { return m_Lines.ToArray(); }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return m_Extents.width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return m_Extents.height;
        }

        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
        {
            // In this stub the context is ignored, nothing is logged and the result is always
            // true, even with a null font. Unity reports a failed generation instead.
            return Populate(str, settings);
        }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            if (m_HasGenerated && str == m_LastString && SameSettings(settings, m_LastSettings))
                return true;
            m_LastString = str;
            m_LastSettings = settings;
            m_HasGenerated = true;
            Generate(str ?? "", settings);
            return true;
        }

        static bool SameSettings(TextGenerationSettings a, TextGenerationSettings b)
        {
            return a.font == b.font && a.color == b.color && a.fontSize == b.fontSize && a.lineSpacing == b.lineSpacing
                && a.richText == b.richText && a.scaleFactor == b.scaleFactor && a.fontStyle == b.fontStyle
                && a.textAnchor == b.textAnchor && a.resizeTextForBestFit == b.resizeTextForBestFit
                && a.resizeTextMinSize == b.resizeTextMinSize && a.resizeTextMaxSize == b.resizeTextMaxSize
                && a.verticalOverflow == b.verticalOverflow && a.horizontalOverflow == b.horizontalOverflow
                && a.generationExtents == b.generationExtents && a.pivot == b.pivot;
        }

        // Advance of one character: full size for wide (CJK, fullwidth) characters, half for the others.
        internal static float Advance(char c, float size)
        {
            if (c == '\n' || c == '\r')
                return 0f;
            return (c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6))) ? size : size * 0.5f;
        }

        static readonly string[] s_Tags = { "b", "i", "color", "size", "material", "quad" };

        // Removes rich text tags, keeping the index in the source of each kept character.
        static string StripTags(string str, List<int> sourceIndex)
        {
            StringBuilder sb = new StringBuilder(str.Length);
            int i = 0;
            while (i < str.Length)
            {
                if (str[i] == '<')
                {
                    int close = str.IndexOf('>', i + 1);
                    if (close > i)
                    {
                        string tag = str.Substring(i + 1, close - i - 1).TrimStart('/');
                        int eq = tag.IndexOfAny(new[] { '=', ' ' });
                        string tagName = (eq >= 0 ? tag.Substring(0, eq) : tag).ToLowerInvariant();
                        if (Array.IndexOf(s_Tags, tagName) >= 0)
                        {
                            i = close + 1;
                            continue;
                        }
                    }
                }
                sb.Append(str[i]);
                sourceIndex.Add(i);
                i++;
            }
            return sb.ToString();
        }

        void Generate(string str, TextGenerationSettings s)
        {
            m_Verts.Clear();
            m_Characters.Clear();
            m_Lines.Clear();
            m_VisibleChars = 0;
            float scale = s.scaleFactor > 0f ? s.scaleFactor : 1f;
            int size = s.fontSize > 0 ? s.fontSize : (s.font != null ? s.font.fontSize : 14);
            List<int> srcIndex = new List<int>();
            // Tags are removed but their effects are not applied here, so bold, italic, color,
            // size, material and quad change nothing in the layout or the vertices, as they would
            // in Unity.
            string text = s.richText ? StripTags(str, srcIndex) : str;
            if (!s.richText)
            {
                for (int k = 0; k < str.Length; k++)
                    srcIndex.Add(k);
            }
            List<List<int>> lines = null;
            if (s.resizeTextForBestFit)
            {
                int max = Math.Max(s.resizeTextMaxSize, 1);
                int min = Math.Max(Math.Min(s.resizeTextMinSize, max), 1);
                for (size = max; size >= min; size--)
                {
                    lines = BreakLines(text, s, size * scale, scale);
                    float h = lines.Count * size * scale * LineSpacing(s);
                    float w = 0f;
                    foreach (List<int> l in lines)
                        w = Math.Max(w, LineWidth(text, l, size * scale));
                    if ((s.generationExtents.y <= 0f || h <= s.generationExtents.y * scale) && (s.generationExtents.x <= 0f || w <= s.generationExtents.x * scale))
                        break;
                }
                size = Math.Max(size, min);
            }
            fontSizeUsedForBestFit = size;
            float px = size * scale;
            if (lines == null || s.resizeTextForBestFit)
                lines = BreakLines(text, s, px, scale);
            float lineHeight = px * LineSpacing(s);
            if (s.verticalOverflow == VerticalWrapMode.Truncate && s.generationExtents.y > 0f)
            {
                int fit = Math.Max((int)Math.Floor((s.generationExtents.y * scale + 0.001f) / Math.Max(lineHeight, 0.0001f)), 0);
                if (lines.Count > fit)
                    lines.RemoveRange(fit, lines.Count - fit);
            }

            Vector2 ext = s.generationExtents * scale;
            float xMin = -s.pivot.x * ext.x;
            float yMax = (1f - s.pivot.y) * ext.y;
            int h3 = (int)s.textAnchor % 3;
            int v3 = (int)s.textAnchor / 3;
            float blockHeight = lines.Count * lineHeight;
            float top = v3 == 0 ? yMax : v3 == 1 ? yMax - (ext.y - blockHeight) * 0.5f : yMax - ext.y + blockHeight;
            float maxWidth = 0f;
            Color32 col = s.color;
            for (int li = 0; li < lines.Count; li++)
            {
                List<int> line = lines[li];
                float w = LineWidth(text, line, px);
                maxWidth = Math.Max(maxWidth, w);
                float x = h3 == 0 ? xMin : h3 == 1 ? xMin + (ext.x - w) * 0.5f : xMin + ext.x - w;
                float lineTop = top - li * lineHeight;
                m_Lines.Add(new UILineInfo
                {
                    startCharIdx = line.Count > 0 ? srcIndex[line[0]] : m_Characters.Count,
                    height = Mathf.RoundToInt(lineHeight),
                    topY = lineTop,
                    leading = lineHeight - px
                });
                foreach (int ci in line)
                {
                    char c = text[ci];
                    // Each glyph takes its fixed advance from Advance and ignores fontStyle,
                    // kerning and the font's real metrics, so widths differ from Unity's.
                    float adv = Advance(c, px);
                    m_Characters.Add(new UICharInfo { cursorPos = new Vector2(x, lineTop), charWidth = adv / scale });
                    if (!char.IsWhiteSpace(c))
                    {
                        m_VisibleChars++;
                        AddQuad(x, lineTop - px, x + adv, lineTop, col);
                    }
                    x += adv;
                }
            }
            float left = h3 == 0 ? xMin : h3 == 1 ? xMin + (ext.x - maxWidth) * 0.5f : xMin + ext.x - maxWidth;
            m_Extents = new Rect(left, top - blockHeight, maxWidth, blockHeight);
        }

        static float LineSpacing(TextGenerationSettings s)
        {
            return s.lineSpacing > 0f ? s.lineSpacing : 1f;
        }

        static float LineWidth(string text, List<int> line, float px)
        {
            float w = 0f;
            foreach (int i in line)
                w += Advance(text[i], px);
            // trailing spaces do not widen the line
            for (int k = line.Count - 1; k >= 0 && text[line[k]] == ' '; k--)
                w -= Advance(' ', px);
            return w;
        }

        static List<List<int>> BreakLines(string text, TextGenerationSettings s, float px, float scale)
        {
            bool wrap = s.horizontalOverflow == HorizontalWrapMode.Wrap && s.generationExtents.x > 0f;
            float maxW = s.generationExtents.x * scale;
            List<List<int>> lines = new List<List<int>>();
            List<int> cur = new List<int>();
            float w = 0f;
            int lastBreak = -1;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r')
                    continue;
                if (c == '\n')
                {
                    lines.Add(cur);
                    cur = new List<int>();
                    w = 0f;
                    lastBreak = -1;
                    continue;
                }
                float adv = Advance(c, px);
                if (wrap && c != ' ' && w + adv > maxW + 0.001f && cur.Count > 0)
                {
                    List<int> next = new List<int>();
                    if (lastBreak >= 0 && Advance(c, px) < px)
                    {
                        // break after the last space or wide character of the line
                        next.AddRange(cur.GetRange(lastBreak + 1, cur.Count - lastBreak - 1));
                        cur.RemoveRange(lastBreak + 1, cur.Count - lastBreak - 1);
                    }
                    lines.Add(cur);
                    cur = next;
                    w = 0f;
                    foreach (int k in cur)
                        w += Advance(text[k], px);
                    lastBreak = -1;
                }
                cur.Add(i);
                w += adv;
                if (c == ' ' || adv >= px)
                    lastBreak = cur.Count - 1;
            }
            lines.Add(cur);
            return lines;
        }

        void AddQuad(float x0, float y0, float x1, float y1, Color32 col)
        {
            UIVertex v = UIVertex.simpleVert;
            v.color = col;
            // uv0 spans 0 to 1 across each quad in this stub, rather than the glyph's place in a
            // font texture as in Unity.
            v.position = new Vector3(x0, y1, 0f); v.uv0 = new Vector4(0f, 1f, 0f, 0f); m_Verts.Add(v);
            v.position = new Vector3(x1, y1, 0f); v.uv0 = new Vector4(1f, 1f, 0f, 0f); m_Verts.Add(v);
            v.position = new Vector3(x1, y0, 0f); v.uv0 = new Vector4(1f, 0f, 0f, 0f); m_Verts.Add(v);
            v.position = new Vector3(x0, y0, 0f); v.uv0 = new Vector4(0f, 0f, 0f, 0f); m_Verts.Add(v);
        }
    }
}
