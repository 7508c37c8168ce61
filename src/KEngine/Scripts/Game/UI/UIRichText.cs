/*
 * Lays out a Unity UI block from a small tag markup, or from elements added by code, as text runs
 * and atlas sprites in wrapped lines of a set width. ParseRichText turns the markup into
 * RichElement objects. RendererData expands them into one measured RenderElement per character,
 * image or newline. FormatRenderers wraps these into lines, merges neighbouring same-style
 * characters into runs, computes line heights and alignment, then fills pooled Text, Image and
 * line GameObjects. The element list, the render list and three object pools are instance state
 * reused across passes, so RendererData must follow any change of text or added elements; with
 * USE_ASYNC_LOAD_SPRITE set, images start as placeholders and finished loads start another pass,
 * while Update steps multi-sprite images as frame animations.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UILib;
using System.Collections.Generic;
using CFUtilPoolLib;
using HorizontalLayoutGroup = UnityEngine.UI.HorizontalLayoutGroup;
using VerticalLayoutGroup = UnityEngine.UI.VerticalLayoutGroup;
using LayoutElement = UnityEngine.UI.LayoutElement;
using Outline = UnityEngine.UI.Outline;

namespace UI
{
    /// <summary>
    /// Awake and Update also run outside play mode, so the inspector richText is parsed and frame
    /// animation advances in the editor too.
    /// </summary>
    [ExecuteInEditMode]
    public class UIRichText : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Fallback atlas and sprite for an image tag that lacks atlas or sprite; RendererData and
        /// Update also show this sprite while an asynchronous load is still pending.
        /// </summary>
        public static string DEFAULT_IMAGE_ATLAS = "main_ui_f2";
        public static string DEFAULT_IMAGE_SPRITE = "empty";
        /// <summary>
        /// Static, so one switch moves every instance between direct GetOrLoadSprite calls and the
        /// asynchronous path with placeholders and re-rendering.
        /// </summary>
        public static bool USE_ASYNC_LOAD_SPRITE = false;

        /// <summary>
        /// Tag and attribute names matched by ParseRichText; the attribute dictionary uses default
        /// string keys, so matching is case-sensitive.
        /// </summary>
        private const string C_text = "text";
        private const string C_color = "color";
        private const string C_txt = "txt";
        private const string C_size = "size";
        private const string C_b = "b";
        private const string C_i = "i";
        private const string C_underline = "underline";
        private const string C_oColor = "oColor";
        private const string C_oWidth = "oWidth";
        private const string C_sColor = "sColor";
        private const string C_sX = "sX";
        private const string C_sY = "sY";
        private const string C_image = "image";
        private const string C_atlas = "atlas";
        private const string C_sprite = "sprite";
        private const string C_sWidth = "sWidth";
        private const string C_sHeight = "sHeight";
        private const string C_newline = "newline";

        /// <summary>
        /// One TextGenerator shared by all instances, used only to measure each single character's
        /// preferred width and height in RendererData.
        /// </summary>
        private static TextGenerator textGen = new TextGenerator();

        /// <summary>
        /// 富文本类型
        /// </summary>
        public enum RichType
        {
            /// <summary>
            /// Expanded by RendererData into one RenderElement per character of its txt.
            /// </summary>
            Text,
            /// <summary>
            /// Becomes one RenderElement; the first sprite name sets its size and further names act
            /// as animation frames.
            /// </summary>
            Image,
            /// <summary>
            /// Forces a line break in FormatRenderers and adds lineHeight to its line's height but
            /// nothing to its width.
            /// </summary>
            Newline,
        }

        /// <summary>
        /// 水平对齐方式
        /// </summary>
        public enum HAlignType
        {
            /// <summary>
            /// Value order matters: GetChildAlignType adds this index (0 to 2) to three times the
            /// VAlignType index to get a TextAnchor.
            /// </summary>
            Left,
            Center,
            Right,
        }
        /// <summary>
        /// 垂直对齐方式
        /// </summary>
        public enum VAlignType
        {
            /// <summary>
            /// The index also picks the pivot that GetCacheText and GetCacheImage give pooled
            /// objects and the vertical offset chosen in FormatRenderers.
            /// </summary>
            Top,
            Center,
            Bottom,
        }
        /// <summary>
        /// 布局的中心点
        /// </summary>
        public enum AlignType
        {
            /// <summary>
            /// Only chooses the pivot of this RectTransform at the start of RendererData.
            /// </summary>
            LeftTop,
            CenterTop,
            RightTop,
            Center,
        }

        /// <summary>
        /// 富文本元素
        /// </summary>
        public class RichElement
        {
            /// <summary>
            /// Set by each subclass constructor; RendererData switches on it and casts to the
            /// matching subclass, so it must agree with the concrete type.
            /// </summary>
            public RichType type { get; protected set; }
            public Color color { get;protected set; }
            //节点点击事件
            public LuaFunction onClick { get; protected set; }
        }

        //富文本元素文本
        public class RichElementText : RichElement
        {
            /// <summary>
            /// RendererData splits this into single characters; an empty string gives no render
            /// elements at all.
            /// </summary>
            public string txt { get; private set; }
            //富文本元素字号
            public int size { get; private set; }
            /// <summary>
            /// b makes MakeText add a TextBoldEffect component; i turns the font style to Italic
            /// through GetFontStyle.
            /// </summary>
            public bool b { get; private set; }
            public bool i { get; private set; }
            public bool underline { get; private set; }
            /// <summary>
            /// ParseRichText sets outline only when oColor is given and shadow only when sColor is
            /// given; without them oWidth, sX and sY have no effect.
            /// </summary>
            public bool outline { get; private set; }
            public bool shadow { get; private set; }
            public Color oColor { get; private set; }
            public int oWidth { get; private set; }
            public Color sColor { get; private set; }
            public float sX { get; private set; }
            public float sY { get; private set; }
            /// <summary>
            /// A font name looked up through UIResManager for every character in RendererData; null
            /// means defaultFont.
            /// </summary>
            public string font { get; private set; }

            /// <summary>
            /// The two colours become start and end colour of a GraphicColorGradientEffect;
            /// ParseRichText always passes false, so only InsertElementText callers turn it on.
            /// </summary>
            public bool gradient { get; private set; }
            public Color gColorTop { get; private set; }
            public Color gColorBottom { get; private set; }

            public RichElementText(Color color,string txt,int size,bool b,bool i,bool underline,bool outline,bool shadow,bool gradient,Color oColor,int oWidth,Color sColor,float sX,float sY,Color gColorTop,Color gColorBottom,string font,LuaFunction onClick)
            {
                this.type = RichType.Text;
                this.color = color;
                this.onClick = onClick;
                this.txt = txt;
                this.size = size;
                this.b = b;
                this.i = i;
                this.underline = underline;
                this.outline = outline;
                this.shadow = shadow;
                this.oColor = oColor;
                this.oWidth = oWidth;
                this.sColor = sColor;
                this.sX = sX;
                this.sY = sY;
                this.font = font;
                this.gradient = gradient;
                this.gColorTop = gColorTop;
                this.gColorBottom = gColorBottom;
            }
        }

        //富文本元素图片
        public class RichElementImage : RichElement
        {
            public string atlas { get; private set; }
            /// <summary>
            /// Frame names inside atlas; entry 0 is loaded for the first sprite and size, and more
            /// than one entry puts the Image on the frame animation list in MakeImage.
            /// </summary>
            public string[] spriteList { get; private set; }
            /// <summary>
            /// A width or height of 0 means the loaded sprite's own rect size is used instead.
            /// </summary>
            public int width { get; private set; }
            public int height { get; private set; }

            public RichElementImage(string atlas, string[] sprites, int sWidth, int sHeight,LuaFunction onClick)
            {
                type = RichType.Image;
                this.onClick = onClick;
                this.atlas = atlas;
                this.spriteList = sprites;
                this.width = sWidth;
                this.height = sHeight;
            }
        }

        /// <summary>
        /// Holds nothing beyond its type; it only marks a forced line break.
        /// </summary>
        public class RichElementNewline : RichElement
        {
            public RichElementNewline()
            {
                type = RichType.Newline;
            }
        }

        /// <summary>
        /// Per-item layout record: RendererData creates one per character, image or newline,
        /// FormatRenderers gives it a line and x offset, then replaces each line's character runs
        /// with merged copies whose txt is the joined text and whose width is the summed width.
        /// </summary>
        public struct RenderElement
        {
            public RichType type;
            public Color color;
            /// <summary>
            /// While wrapping, x is the pixel offset within the line and y is minus the 1-based
            /// line number; grouping later casts y to int to find each line.
            /// </summary>
            public Vector2 pos;
            public int width;
            public int height;
            public Font font;
            //text attribute
            public string txt;
            public int size;
            public bool b;
            public bool i;
            public bool underline;
            public bool outline;
            public bool shadow;
            public Color oColor;
            public int oWidth;
            public Color sColor;
            public float sX;
            public float sY;
            //image attribute
            public string atlas;
            public string[] spriteList;
            public Sprite spriteAsset;

            /// <summary>
            /// FormatRenderers tests this flag rather than type when deciding to start a new line.
            /// </summary>
            public bool newline;

            //event
            public LuaFunction onClick;

            public bool gradient;
            public Color gColorTop;
            public Color gColorBottom;
            
            /// <summary>
            /// Field-by-field copy; font, spriteList, spriteAsset and onClick are reference types,
            /// so the copy shares those objects with the source.
            /// </summary>
            public RenderElement Clone()
            {
                RenderElement elem;
                elem.type = type;
                elem.color = color;
                elem.pos = pos;
                elem.width = width;
                elem.height = height;
                elem.font = font;
                elem.txt = txt;
                elem.size = size;
                elem.b = b;
                elem.i = i;
                elem.underline = underline;
                elem.outline = outline;
                elem.shadow = shadow;
                elem.oColor = oColor;
                elem.oWidth = oWidth;
                elem.sColor = sColor;
                elem.sX = sX;
                elem.sY = sY;
                elem.atlas = atlas;
                elem.spriteList = spriteList;
                elem.spriteAsset = spriteAsset;
                elem.newline = newline;
                elem.onClick = onClick;
                elem.gradient = gradient;
                elem.gColorTop = gColorTop;
                elem.gColorBottom = gColorBottom;
                return elem;
            }

            /// <summary>
            /// Compares colour, font, size and every effect field; txt, pos, width, height and
            /// onClick are not compared, so FormatRenderers checks onClick itself before joining
            /// two characters into one run.
            /// </summary>
            public bool IsSameTextStyle(RenderElement elem)
            {
                return color == elem.color
                    && font == elem.font
                    && size == elem.size
                    && b == elem.b
                    && i == elem.i
                    && underline == elem.underline
                    && outline == elem.outline
                    && shadow == elem.shadow
                    && gradient == elem.gradient
                    && gColorTop == elem.gColorTop
                    && gColorBottom == elem.gColorBottom
                    && oColor == elem.oColor
                    && oWidth == elem.oWidth
                    && sColor == elem.sColor
                    && sX == elem.sX
                    && sY == elem.sY;
            }
        }

        /// <summary>
        /// Wrapper for a pooled GameObject; isUse marks it as handed out in the current pass and
        /// RemoveAllElements clears the flag on every entry.
        /// </summary>
        public class RichCacheElement
        {
            public GameObject gameObject;
            public bool isUse;

            public RichCacheElement(GameObject gameObject)
            {
                this.gameObject = gameObject;
            }

            /// <summary>
            /// Clears the sprite and restores white so an Image last used as a coloured underline
            /// or another picture starts clean on its next use.
            /// </summary>
            public void ResetCacheImage()
            {
                if (gameObject != null)
                {
                    var img = gameObject.GetComponent<Image>();
                    if (img != null)
                    {
                        img.sprite = null;
                        img.color = Color.white;
                    }
                }
            }
        }

        //富文本的字符串
        [TextArea]
        public string richText;
        /// <summary>
        /// Pixels added to each laid-out line after its height is found; lineHeight 20 with
        /// lineSpace 2 gives a 22-pixel line.
        /// </summary>
        public int lineSpace = 2;

        //富文本元素列表
        private List<RichElement> _richElements = new List<RichElement>();
        /// <summary>
        /// Flat layout list rebuilt on every RendererData pass; asynchronous load callbacks patch
        /// entries in it by index.
        /// </summary>
        private List<RenderElement> _elemRenderArr = new List<RenderElement>();

        //布局对齐方式

        public AlignType alignType;
        public HAlignType m_hAlignType;
        /// <summary>
        /// Setting it re-aligns the pooled line objects at once; the offsetX computed in
        /// FormatRenderers only follows on the next RendererData.
        /// </summary>
        public HAlignType hAlignType
        {
            get { return m_hAlignType; }
            set
            {
                // Uses the current vertical alignment together with the new horizontal value.
                for (int i = 0; i < _cacheLineObj.Count; i++)
                {
                    _cacheLineObj[i].gameObject.GetComponent<HorizontalLayoutGroup>().childAlignment = GetChildAlignType(value, vAlignType);
                }

                m_hAlignType = value;
            }
        }
        public VAlignType m_vAlignType;
        /// <summary>
        /// Same as hAlignType with the roles swapped; pivots of already created Text objects are
        /// not changed, since GetCacheText sets them only on creation.
        /// </summary>
        public VAlignType vAlignType
        {
            get { return m_vAlignType; }
            set
            {
                for (int i = 0; i < _cacheLineObj.Count; i++)
                {
                    _cacheLineObj[i].gameObject.GetComponent<HorizontalLayoutGroup>().childAlignment = GetChildAlignType(hAlignType, value);
                }

                m_vAlignType = value;
            }
        }

        //一行的宽度
        public float rectWidth;
        /// <summary>
        /// Found or added in InitRichText; its width is the default wrap width and its size is set
        /// to the laid-out size at the end of each pass.
        /// </summary>
        private RectTransform rectTransform;

        //缓存Text对象
        private List<RichCacheElement> _cacheTextElements = new List<RichCacheElement>();
        //缓存Img对象
        private List<RichCacheElement> _cacheImgElements = new List<RichCacheElement>();    
        //缓存Line对象
        private List<RichCacheElement> _cacheLineObj = new List<RichCacheElement>();
        //默认字号
        public int defaultTextSize = 20;
        //默认字体颜色
        public string defaultTextColor = "#FFFFFFFF";
        //富文本行高（建议等于字号大小）
        public int lineHeight;
        //是否全局响应RayCast
        public bool globalRaycastTarget;

        //文本的默认字体
        public Font defaultFont;

        /// <summary>
        /// Asset keys this component has added through CacheRes; each is released once in
        /// OnDestroy, and duplicates are skipped so there is one release per key.
        /// </summary>
        private List<string> refAssetKeys = new List<string>();

        /// <summary>
        /// Setting a different value reparses into the element list but draws nothing until
        /// RendererData is called; setting the same value does nothing.
        /// </summary>
        public string text
        {
            get { return richText; }
            set
            {
                if (richText != value)
                {
                    richText = value;
                    ParseRichText(richText);
                }
            }
        }

        /// <summary>
        /// Images with more than one sprite name that Update advances; RemoveAllElements empties it
        /// at the start of every pass.
        /// </summary>
        private List<Image> _frameAnimationImgList = new List<Image>();

        //所有文本最终的高度
        public int realRectHeight { get; private set; }
        //所有文本最终的宽度
        public int realRectWidth { get; private set; }

        /// <summary>
        /// Seconds of real time between frame advances, measured with Time.realtimeSinceStartup;
        /// the default gives about three frames per second.
        /// </summary>
        public float frameInterval = 0.3333f;

        /// <summary>
        /// Added in InitRichText when missing; it stacks the per-line objects vertically inside
        /// this RectTransform.
        /// </summary>
        private VerticalLayoutGroup verticalLayoutGroup;

        //点击回调
        public LuaFunction onClick;

        //渲染完成回调
        public LuaFunction onRenderEnd;

        /// <summary>
        /// Prepares the component once; nothing is drawn until RendererData is called.
        /// </summary>
        void Awake()
        {
            InitRichText();
        }

        /// <summary>
        /// Lets InitRichText run only once, whether first reached from Awake or from an earlier
        /// RendererData call.
        /// </summary>
        private bool isInit = false;
        private void InitRichText()
        {
            if (isInit)
            {
                return;
            }

            // A RectTransform is needed for pivot and size changes in RendererData and
            // FormatRenderers, so one is added if absent.
            rectTransform = gameObject.GetComponent<RectTransform>();
            if (!rectTransform)
            {
                rectTransform = gameObject.AddComponent<RectTransform>();
            }
            // A rectWidth of 0 means lines wrap at the RectTransform's current width.
            if (rectWidth == 0)
            {
                rectWidth = rectTransform.sizeDelta.x;
            }

            if (defaultFont == null)
            {
                defaultFont = UIResManager.Instance.GetDynamicsFont("mainfont");
            }

            // Parses the inspector richText into elements so a later RendererData can draw it.
            if (!string.IsNullOrEmpty(richText))
            {
                ParseRichText(richText);
            }

            verticalLayoutGroup = gameObject.GetComponent<VerticalLayoutGroup>();
            if (!verticalLayoutGroup)
            {
                verticalLayoutGroup = gameObject.AddComponent<VerticalLayoutGroup>();
            }

            isInit = true;
        }

        /// <summary>
        /// Releases every asset key recorded by CacheRes and disposes the block-level Lua click
        /// handler.
        /// </summary>
        void OnDestroy()
        {
            foreach (var item in refAssetKeys)
            {
                UIResManager.Instance.RemoveAssetReference(item);
            }
            // With the list null, any later CacheRes call, such as from a load finishing after
            // destruction, is skipped.
            refAssetKeys = null;

            if (onClick != null)
            {
                onClick.Dispose();
                onClick = null;
            }
        }

        //解析富文本
        // 标签格式: <text txt="..." color=#RRGGBBAA size=20 b=1 i=1 underline=1 oColor=.. oWidth=.. sColor=.. sX=.. sY=.. />
        //          <image atlas=.. sprite=a,b,c sWidth=.. sHeight=.. />  <newline />; 其他标签交给specHandleFunc
        private void ParseRichText(string content, System.Action<string, Dictionary<string, string>> specHandleFunc = null)
        {
            // Old elements, parsed or inserted, are dropped first, so parsing replaces rather than
            // appends; empty content leaves the list empty.
            _richElements.Clear();
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            // 元素名与属性之间以换行分隔(ParseRichElemString的约定)
            content = System.Text.RegularExpressions.Regex.Replace(content, @"<\s*(\w+)\s+", m => "<" + m.Groups[1].Value + System.Environment.NewLine);

            // Each tag arrives as a name and an attribute dictionary; text between tags never
            // reaches this handler and is dropped.
            ParseRichElemString(content, (elemName, attrs) =>
            {
                string val;
                switch (elemName.Trim())
                {
                    case C_text:
                        {
                            // Missing attributes fall back to defaultTextColor, an empty string
                            // and defaultTextSize; a non-numeric size, oWidth, sX or sY makes
                            // Parse throw.
                            Color color = GetColor(attrs.TryGetValue(C_color, out val) ? val : defaultTextColor);
                            string txt = attrs.TryGetValue(C_txt, out val) ? val : string.Empty;
                            int size = attrs.TryGetValue(C_size, out val) ? int.Parse(val) : defaultTextSize;
                            // Giving oColor alone turns the outline on and sColor alone the
                            // shadow; default outline width is 1 and default shadow offset is (1,
                            // -1).
                            bool outline = attrs.TryGetValue(C_oColor, out val);
                            Color oColor = outline ? GetColor(val) : Color.black;
                            int oWidth = attrs.TryGetValue(C_oWidth, out val) ? int.Parse(val) : 1;
                            bool shadow = attrs.TryGetValue(C_sColor, out val);
                            Color sColor = shadow ? GetColor(val) : Color.black;
                            float sX = attrs.TryGetValue(C_sX, out val) ? float.Parse(val) : 1f;
                            float sY = attrs.TryGetValue(C_sY, out val) ? float.Parse(val) : -1f;
                            // Parsed text never uses a gradient, so both gradient colours are just
                            // white.
                            InsertElementText(color, txt, size, IsTrue(attrs, C_b), IsTrue(attrs, C_i), IsTrue(attrs, C_underline), outline, shadow, false,
                                oColor, oWidth, sColor, sX, sY, Color.white, Color.white);
                        }
                        break;
                    case C_image:
                        {
                            string atlas = attrs.TryGetValue(C_atlas, out val) ? val : DEFAULT_IMAGE_ATLAS;
                            // sprite=a,b,c becomes three frame names; without a sprite attribute
                            // there is a single default name.
                            string[] sprites = (attrs.TryGetValue(C_sprite, out val) ? val : DEFAULT_IMAGE_SPRITE).Split(',');
                            // Both default to 0, which later means the sprite's own size.
                            int sWidth = attrs.TryGetValue(C_sWidth, out val) ? int.Parse(val) : 0;
                            int sHeight = attrs.TryGetValue(C_sHeight, out val) ? int.Parse(val) : 0;
                            InsertElementImage(atlas, sprites, null, sWidth, sHeight);
                        }
                        break;
                    case C_newline:
                        InsertElementNewline();
                        break;
                    // Unknown tag names go to specHandleFunc; the calls in this class pass none,
                    // so such tags are skipped.
                    default:
                        if (specHandleFunc != null)
                        {
                            specHandleFunc(elemName.Trim(), attrs);
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// True only when the key is present and its value is neither "0" nor "false" in any case;
        /// b=1 and b=yes give true, b=0 and b=FALSE give false, no b gives false.
        /// </summary>
        private static bool IsTrue(Dictionary<string, string> attrs, string key)
        {
            string val;
            return attrs.TryGetValue(key, out val) && val != "0" && val.ToLower() != "false";
        }

        /// <summary>
        /// Appends to the element list for building content without markup; callers usually call
        /// ClearRenderElements first and RendererData afterwards.
        /// </summary>
        public void InsertElementText(Color color, string txt, int size,bool b, bool i, bool underline,bool outline,bool shadow,bool gradient, Color oColor, int oWidth, Color sColor, float sX, float sY,Color gColorTop,Color gColorBottom, string font = null, LuaFunction onClick=null)
        {
            _richElements.Add(new RichElementText(color, txt, size, b, i,underline, outline, shadow, gradient, oColor, oWidth, sColor, sX, sY,gColorTop,gColorBottom, font, onClick));
        }

        public void InsertElementImage(string atlas, string[] sprites, LuaFunction onClick = null, int sWidth = 0, int sHeight = 0)
        {
            _richElements.Add(new RichElementImage(atlas, sprites, sWidth, sHeight, onClick));
        }

        public void InsertElementNewline()
        {
            _richElements.Add(new RichElementNewline());
        }

        //清理所有的富文本对象
        public void ClearRenderElements()
        {
            // Empties only the element and render lists; pooled GameObjects stay visible until the
            // next RendererData hides them.
            _richElements.Clear();
            _elemRenderArr.Clear();
        }
        
        /// <summary>
        /// 渲染富文本通过 _richElements
        /// </summary>
        public void RendererData(bool isResourceLaodCallback = false)
        {
            // Calls InitRichText first so a call before Awake still has rectTransform, defaultFont
            // and the vertical layout group ready.
            InitRichText();
            // Hides every pooled object and marks it free before anything new is placed.
            RemoveAllElements();
            
            // LeftTop gives pivot (0, 1), CenterTop (0.5, 1), RightTop (1, 1) and Center (0.5,
            // 0.5), so the block grows away from that point when its size is set.
            if (alignType == AlignType.LeftTop)
            {
                rectTransform.pivot = new Vector2(0, 1f);
            }
            else if (alignType == AlignType.CenterTop)
            {
                rectTransform.pivot = new Vector2(0.5f, 1f);
            }
            else if (alignType == AlignType.RightTop)
            {
                rectTransform.pivot = new Vector2(1f, 1f);
            }
            else if (alignType == AlignType.Center)
            {
                rectTransform.pivot = new Vector2(0.5f, 0.5f);
            }

            // A count left from an earlier pass is dropped; with asynchronous loading it is
            // recounted just below.
            if (asyncLoadSpriteCounter > 0)
            {
              asyncLoadSpriteCounter = 0;
            }

            int length = _richElements.Count;

            // Each pass gets a new queue index that load callbacks capture and compare, so results
            // from an older pass are ignored; the counter starts at the number of image elements
            // and falls as each sprite is resolved.
            if (USE_ASYNC_LOAD_SPRITE)
            {
                asyncUpdateQueueIndex++;
                asyncLoadSpriteCounter = 0;
                for (int i = 0; i < length; i++)
                {
                    if (_richElements[i].type == RichType.Image)
                    {
                        asyncLoadSpriteCounter++;
                    }
                }
            }

            _elemRenderArr.Clear();
            for (int i = 0; i < length; i++)
            {
                // length was read before the loop; this re-check stops indexing past the end if
                // the element list shrinks while the loop runs.
                if (i < _richElements.Count)
                {
                    var elem = _richElements[i];

                    if (elem.type == RichType.Text)
                    {
                        RichElementText elemTxt = elem as RichElementText;

                        // Every character becomes its own RenderElement with the full style so
                        // wrapping can break between any two characters; FormatRenderers merges
                        // them back into runs per line.
                        for (int j = 0, charNumber = elemTxt.txt.Length; j < charNumber; j++)
                        {

                            var cacheText = new RenderElement();
                            cacheText.type = RichType.Text;
                            cacheText.color = elemTxt.color;
                            cacheText.onClick = elemTxt.onClick;

                            cacheText.font = elemTxt.font == null ? defaultFont : UIResManager.Instance.GetDynamicsFont(elemTxt.font);
                            cacheText.txt = elemTxt.txt[j].ToString();
                            cacheText.size = elemTxt.size;
                            cacheText.b = elemTxt.b;
                            cacheText.i = elemTxt.i;
                            cacheText.underline = elemTxt.underline;
                            cacheText.outline = elemTxt.outline;
                            cacheText.shadow = elemTxt.shadow;
                            cacheText.oColor = elemTxt.oColor;
                            cacheText.oWidth = elemTxt.oWidth;
                            cacheText.sColor = elemTxt.sColor;
                            cacheText.sX = elemTxt.sX;
                            cacheText.sY = elemTxt.sY;

                            cacheText.gradient = elemTxt.gradient;
                            cacheText.gColorTop = elemTxt.gColorTop;
                            cacheText.gColorBottom = elemTxt.gColorBottom;

                            // Measures the single character with no wrapping, no line spacing and
                            // scale 1; the float result is truncated, so an 11.6-pixel glyph
                            // counts as 11.
                            var settings = new TextGenerationSettings();
                            settings.font = cacheText.font;
                            settings.fontSize = cacheText.size;
                            settings.fontStyle = GetFontStyle(cacheText.i);
                            settings.lineSpacing = 0;
                            settings.scaleFactor = 1f;
                            settings.verticalOverflow = VerticalWrapMode.Overflow;
                            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
                            cacheText.width = (int)textGen.GetPreferredWidth(cacheText.txt, settings);
                            cacheText.height = (int)textGen.GetPreferredHeight(cacheText.txt, settings);

                            _elemRenderArr.Add(cacheText);
                        }
                    }
                    else if (elem.type == RichType.Image)
                    {
                        var elemImg = elem as RichElementImage;
                        var cachaImg = new RenderElement();
                        cachaImg.type = RichType.Image;
                        cachaImg.onClick = elemImg.onClick;
                        cachaImg.atlas = elemImg.atlas;
                        cachaImg.spriteList = elemImg.spriteList;

                        if (USE_ASYNC_LOAD_SPRITE)
                        {
                            // Captures the current pass and the slot this image will take in
                            // _elemRenderArr, which equals the current count since the image is
                            // appended below.
                            var updateIndex = asyncUpdateQueueIndex;
                            var renderIndex = _elemRenderArr.Count;
                            var sp = GetOrLoadSpriteAsync(cachaImg.atlas, cachaImg.spriteList[0], (info) =>
                            {
                                // A newer RendererData pass has begun, so this result belongs to a
                                // discarded layout.
                                if (updateIndex != asyncUpdateQueueIndex)
                                {//脏数据
                                    return;
                                }

                                // A failed load still counts as resolved; the last pending image
                                // starts one more pass, unless this pass was itself started by a
                                // callback.
                                if (info.asset == null)
                                {//加载失败
                                    asyncLoadSpriteCounter--;
                                    if (asyncLoadSpriteCounter <= 0 && !isResourceLaodCallback)
                                    {
                                        RendererData(true);
                                    }
                                    return;
                                }
                                var atlas = info.asset as UIAtlasHolder;
                                var _sp = atlas.GetSprite(info.assetName);

                                // The render list may have been cleared or shortened by a later
                                // pass, so the stored slot is checked first.
                                if(renderIndex<0 || renderIndex>= _elemRenderArr.Count)
                                {
                                    return;
                                }
                                var _cha = _elemRenderArr[renderIndex];

                                // Explicit sWidth and sHeight win; otherwise the sprite rect size
                                // in pixels, truncated to int.
                                _cha.width = (elemImg.width != 0 ? elemImg.width : (int)_sp.rect.size.x) * 1;
                                _cha.height = (elemImg.height != 0 ? elemImg.height : (int)_sp.rect.size.y) * 1;

                                _cha.spriteAsset = _sp;
                                _elemRenderArr[renderIndex] = _cha;
                                //刷新渲染(最后一个异步Sprite加载成功后刷新界面)
                                OnGetSprite(info.abPath);

                            });

                            // A sprite that is already available is used at once and counted as
                            // resolved, and its atlas key is recorded with a uiatlas/ prefix for
                            // release on destroy.
                            if (sp != null)
                            {
                                cachaImg.width = (elemImg.width != 0 ? elemImg.width : (int)sp.rect.size.x) * 1;
                                cachaImg.height = (elemImg.height != 0 ? elemImg.height : (int)sp.rect.size.y) * 1;
                                cachaImg.spriteAsset = sp;
                                CacheRes("uiatlas/" + cachaImg.atlas);
                                asyncLoadSpriteCounter--;
                            }
                            else
                            {
                                // Until the load ends the default sprite stands in, sized by
                                // sWidth and sHeight, which are 0 when the tag did not set them.
                                var _sp = GetOrLoadSprite(DEFAULT_IMAGE_ATLAS, DEFAULT_IMAGE_SPRITE);
                                cachaImg.width = elemImg.width;
                                cachaImg.height = elemImg.height;
                                cachaImg.spriteAsset = _sp;
                            }
                        }
                        else
                        {
                            // The direct path gets the sprite at once, records its asset key
                            // through GetOrLoadSprite and uses the same size rule.
                            var sp = GetOrLoadSprite(cachaImg.atlas, cachaImg.spriteList[0]);
                            cachaImg.width = (elemImg.width != 0 ? elemImg.width : (int)sp.rect.size.x) * 1;
                            cachaImg.height = (elemImg.height != 0 ? elemImg.height : (int)sp.rect.size.y) * 1;
                            cachaImg.spriteAsset = sp;
                        }

                        _elemRenderArr.Add(cachaImg);
                    }
                    else if (elem.type == RichType.Newline)
                    {//换行
                        // Only the flag and type are set; FormatRenderers gives it width 10 and
                        // height lineHeight.
                        var cachaText = new RenderElement();
                        cachaText.newline = true;
                        cachaText.type = RichType.Newline;

                        _elemRenderArr.Add(cachaText);
                    }
                }
            }

            // While asynchronous images are pending the element list is kept so the pass started
            // from OnGetSprite can rebuild from it; otherwise it is emptied, and a later
            // RendererData draws nothing until new elements are added.
            if (asyncLoadSpriteCounter <= 0 || isResourceLaodCallback)
            {
                _richElements.Clear();
            }

            FormatRenderers();
        }

        //移除所有元素缓存对象
        private void RemoveAllElements()
        {
            // Pooled text and image objects are hidden and moved back under this RectTransform,
            // out of the line objects they sat in, so lines can be reused without old children;
            // line objects already live here and are only hidden.
            int length = _cacheTextElements.Count;
            for (int i = 0; i < length; i++)
            {
                _cacheTextElements[i].isUse = false;
                if (_cacheTextElements[i].gameObject != null)
                {
                    _cacheTextElements[i].gameObject.SetActive(false);
                    _cacheTextElements[i].gameObject.transform.SetParent(rectTransform, false);
                }
            }
            length = _cacheImgElements.Count;
            for (int i = 0; i < length; i++)
            {
                _cacheImgElements[i].isUse = false;
                // Image pool entries also serve as underlines, so sprite and colour are reset
                // here.
                _cacheImgElements[i].ResetCacheImage();
                if (_cacheImgElements[i].gameObject != null)
                {
                    _cacheImgElements[i].gameObject.SetActive(false);
                    _cacheImgElements[i].gameObject.transform.SetParent(rectTransform, false);
                }
            }
            length = _cacheLineObj.Count;
            for (int i = 0; i < length; i++)
            {
                _cacheLineObj[i].isUse = false;
                if (_cacheLineObj[i].gameObject != null)
                {
                    _cacheLineObj[i].gameObject.SetActive(false);
                }
            }

            _elemRenderArr.Clear();
            ClearFrameAnimationImageList();
        }

        /// <summary>
        /// Four passes over _elemRenderArr: give each item a line and x with word wrapping, group
        /// items by line, merge neighbouring same-style characters into runs, then compute heights,
        /// alignment offsets and overall size and fill pooled objects.
        /// </summary>
        private void FormatRenderers()
        {
            // totalLength is the width used so far on the current line; line is 1-based and kept
            // as -line in pos.y.
            int totalLength = 0;
            int line = 1;
            bool lineFeed = false;
            int renderNumber = _elemRenderArr.Count;

            for (int i = 0; i < renderNumber; i++)
            {
                lineFeed = false;
                var element = _elemRenderArr[i];
                // A newline element moves to the start of the next line and sits on it; its width
                // of 10 is not added to totalLength.
                if (element.newline)
                {//换行符
                    totalLength = 0;
                    line += 1;

                    element.width = 10;
                    element.height = lineHeight;
                    element.pos = new Vector2(totalLength, -line);
                }
                else
                {
                    // Wraps when the item would pass rectWidth; with rectWidth 100 and 12-pixel
                    // characters, eight characters reach 96 and the ninth (96 + 12 > 100) wraps.
                    if (totalLength + element.width > rectWidth)
                    {//超出边界，需要换行
                        if (element.type == RichType.Text)
                        {
                            // A character IsChinese accepts, or a newline string, may break
                            // anywhere, so only this character moves down.
                            if (IsChinese(element.txt) || element.txt == System.Environment.NewLine)
                            {
                                totalLength = 0;
                                line += 1;
                                //换行了
                                element.pos = new Vector2(totalLength, -line);
                                totalLength = element.width;
                            }
                            else
                            {
                                // For other text, look back on the same line for a break point so
                                // the whole word moves down together.
                                int tempIndex = 0;
                                int index = 0;
                                index = i;
                                int tempNumber = 0;
                                // The first search only checks the seven items just before this
                                // one for a space, a comma or a newline string.
                                while (index > 0)
                                {
                                    index -= 1;
                                    if (tempNumber < 7)
                                    {
                                        if (_elemRenderArr[index].txt == " " || _elemRenderArr[index].txt == "," || _elemRenderArr[index].txt == System.Environment.NewLine)
                                        {
                                            // The candidate must share the line of item i-1, so a
                                            // separator left on an earlier line is not used.
                                            if (_elemRenderArr[index].pos.y == _elemRenderArr[i - 1].pos.y)
                                            {
                                                tempIndex = index;
                                                break;
                                            }
                                        }
                                        tempNumber++;
                                    }
                                }

                                // Without a nearby separator, search the whole line backwards for
                                // a character IsChinese accepts or a newline string and break
                                // after it.
                                if (tempIndex == 0)
                                {
                                    index = i;
                                    while (index > 0)
                                    {
                                        index -= 1;
                                        if (IsChinese(_elemRenderArr[index].txt) || _elemRenderArr[index].txt == System.Environment.NewLine)
                                        {
                                            if (_elemRenderArr[index].pos.y == _elemRenderArr[i - 1].pos.y)
                                            {
                                                tempIndex = index;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // tempIndex 0 means no break point was found, so only this
                                // character moves to the new line.
                                if (tempIndex == 0)
                                {
                                    totalLength = 0;
                                    line += 1;
                                    //换行了
                                    element.pos = new Vector2(totalLength, -line);
                                    totalLength = element.width;
                                }
                                else
                                {
                                    // Items after the break point through i move in order onto the
                                    // new line with x restarting at 0; a break at index 4 with i =
                                    // 9 moves items 5 to 9.
                                    totalLength = 0;
                                    line += 1;
                                    lineFeed = true;

                                    for (int j = tempIndex + 1; j <= i; j++)
                                    {
                                        var cache = _elemRenderArr[j];
                                        cache.pos = new Vector2(totalLength, -line);
                                        totalLength += cache.width;
                                        _elemRenderArr[j] = cache;
                                    }
                                }
                            }
                        }
                        else if (element.type == RichType.Image)
                        {
                            // An image that does not fit starts a new line at x 0 and its width
                            // becomes the used length, so an image wider than rectWidth makes the
                            // next item wrap too.
                            line += 1;
                            element.pos = new Vector2(0, -line);
                            totalLength = element.width;
                        }
                    }
                    else
                    {
                        element.pos = new Vector2(totalLength, -line);
                        totalLength += element.width;
                    }
                }

                // When a word moved, item i was already written with its new position inside that
                // loop; writing the local copy back would restore the old one.
                if (!lineFeed)
                {
                    _elemRenderArr[i] = element;
                }
            }

            // Groups items by the int of pos.y, one list per line, keeping their order within each
            // line.
            var posYRenderElementArr = new Dictionary<int, List<RenderElement>>();
            List<int> keyList = new List<int>();
            renderNumber = _elemRenderArr.Count; ;
            for (int i = 0; i < renderNumber; i++)
            {
                var renderElem = _elemRenderArr[i];
                if (!posYRenderElementArr.ContainsKey((int)renderElem.pos.y))
                {
                    var newPosList = new List<RenderElement>();
                    posYRenderElementArr[(int)renderElem.pos.y] = newPosList;
                }

                var posList = posYRenderElementArr[(int)renderElem.pos.y];
                posList.Add(renderElem);
            }

            //合并文本块
            var newRenderArr = new List<List<RenderElement>>();

            // Keys are -line, so negating and sorting ascending gives lines top to bottom: keys
            // -3, -1, -2 become 1, 2, 3.
            Dictionary<int, List<RenderElement>>.Enumerator enun = posYRenderElementArr.GetEnumerator();
            while (enun.MoveNext())
            {
                keyList.Add(-1 * enun.Current.Key);
            }
            keyList.Sort();

            renderNumber = keyList.Count;
            for (int i = 0; i < renderNumber; i++)
            {
                int key = -1 * keyList[i];
                // The shared StringBuffer is emptied for each line because it accumulates the text
                // of the run being merged.
                CommonConst.StringBuffer.Length = 0;

                int builder_width = 0;

                // Both start as the line's first item; txtResultElem is the template whose style
                // the merged run copies, while StringBuffer and builder_width collect the run's
                // text and width.
                var lastElem = posYRenderElementArr[key][0];
                var txtResultElem = posYRenderElementArr[key][0];

                if (posYRenderElementArr[key].Count > 0)
                {
                    var newLine = new List<RenderElement>();

                    int posListCount = posYRenderElementArr[key].Count;
                    for (int j = 0; j < posListCount; j++)
                    {
                        var elem = posYRenderElementArr[key][j];

                        // Consecutive text items with the same style and the same onClick extend
                        // the open run; otherwise the run so far is emitted as one element and a
                        // new run starts from elem.
                        if (lastElem.type == RichType.Text && elem.type == RichType.Text)
                        {
                            if (lastElem.IsSameTextStyle(elem) && lastElem.onClick == elem.onClick)
                            {
                                CommonConst.StringBuffer.Append(elem.txt);
                                builder_width += elem.width;
                            }
                            else
                            {
                                if (txtResultElem.type == RichType.Text)
                                {
                                    RenderElement newRenderer = txtResultElem.Clone();
                                    newRenderer.txt = CommonConst.StringBuffer.ToString();
                                    newRenderer.width = builder_width;
                                    newLine.Add(newRenderer);

                                    txtResultElem = elem;
                                    CommonConst.StringBuffer.Length = 0;

                                    CommonConst.StringBuffer.Append(elem.txt);
                                    builder_width = elem.width;
                                }

                            }
                        }
                        else if (elem.type == RichType.Image || elem.type == RichType.Newline)
                        {
                            // An image or newline first closes any open text run, then is appended
                            // itself, so output order matches the line's order.
                            if (txtResultElem.type == RichType.Text)
                            {
                                RenderElement newRenderer = txtResultElem.Clone();
                                newRenderer.txt = CommonConst.StringBuffer.ToString();
                                newRenderer.width = builder_width;

                                CommonConst.StringBuffer.Length = 0;
                                
                                builder_width = 0;
                                newLine.Add(newRenderer);
                            }

                            newLine.Add(elem);
                        }
                        else if (lastElem.type != RichType.Text)
                        {
                            // Text after an image or newline starts a fresh run with this item as
                            // its style template.
                            txtResultElem = elem;
                            if (elem.type == RichType.Text)
                            {   
                                CommonConst.StringBuffer.Length = 0;
                                CommonConst.StringBuffer.Append(elem.txt);
                                builder_width = elem.width;
                            }
                        }

                        lastElem = elem;
                    }

                    // Emits the last open run; white H and i followed by a red ! become two
                    // elements, "Hi" with width w(H) + w(i), then "!".
                    if (txtResultElem.type == RichType.Text)
                    {
                        RenderElement newRenderer = txtResultElem.Clone();
                        newRenderer.txt = CommonConst.StringBuffer.ToString();
                        newRenderer.width = builder_width;
                        newLine.Add(newRenderer);
                    }
                    
                    newRenderArr.Add(newLine);
                }
            }

            // height is the running total of line heights from the top and sets each line's
            // vertical offset.
            float height = 0;
            realRectHeight = 0;


            renderNumber = newRenderArr.Count;
            for (int i = 0; i < renderNumber; i++)
            {
                var lineElems = newRenderArr[i];
                int lineHeight = 0;
                int lineWidth = 0;
                int elemNumber = lineElems.Count;
                for (int j = 0; j < elemNumber;j++)
                {
                    //计算行高
                    lineHeight = Mathf.Max(this.lineHeight, Mathf.Max(lineHeight, lineElems[j].height));

                    // Line height is the largest of the lineHeight field and every item height,
                    // newline items included; line width leaves newline items out.
                    if (lineElems[j].type != RichType.Newline)
                    {
                        lineWidth += lineElems[j].width;
                    }
                }
                // Items 23 high with lineHeight 20 and lineSpace 2 give a 25-pixel line.
                lineHeight += lineSpace;
                
                realRectHeight += lineHeight;
                height += lineHeight;

                // For Top the line's own height is taken off the running total, so a first line of
                // 22 gets posY 0; Center takes half (11) and Bottom nothing (22).
                float posY = height + (vAlignType == VAlignType.Bottom ? 0 : (vAlignType == VAlignType.Top ? -lineHeight : -0.5f * lineHeight));

                // Center splits the spare width: rectWidth 300 and a 200-pixel line give offsetX
                // 50; Right gives 100; Left keeps 0.
                float offsetX = 0;
                if (hAlignType == HAlignType.Center)
                {
                    offsetX = (rectWidth - lineWidth) / 2;
                }
                else if (hAlignType == HAlignType.Right)
                {
                    offsetX = rectWidth - lineWidth;
                }

                for (int j = 0; j < elemNumber;j++)
                {
                    var newElem = lineElems[j];
                    // Shifts each stored position by the alignment offsets; realRectHeight grows
                    // if a shifted y lies further down than the summed line heights.
                    newElem.pos = new Vector2(newElem.pos.x + offsetX, newElem.pos.y - posY);
                    realRectHeight = (int)Mathf.Max(realRectHeight,Mathf.Abs( newElem.pos.y));
                    lineElems[j] = newElem;
                }
                newRenderArr[i] = lineElems;
            }

            realRectWidth = 0;
            GameObject tmpCacheTxtObj = null;

            var underLines = new List<GameObject>();

            {
                int length = newRenderArr.Count;
                for (int i = 0; i < length; i++)
                {
                
                    // One pooled line object per merged line, placed under this RectTransform so
                    // the VerticalLayoutGroup stacks the lines.
                    var lineObj = GetChacheLineObj();
                    lineObj.SetActive(true);
                    lineObj.transform.SetParent(rectTransform, false);

                    var lineObj_width = 0;
                    var lineObj_height = 0;
                    for (int j = 0, l = newRenderArr[i].Count; j < l; j++)
                    {
                        var elem = newRenderArr[i][j];

                        if (elem.type != RichType.Newline)
                        {
                            if (elem.type == RichType.Text)
                            {
                                // Each merged text run gets one pooled Text object; its underline,
                                // if any, is collected so its RectTransform can be set once all
                                // lines are built.
                                tmpCacheTxtObj = GetCacheText();

                                GameObject underLine;
                                MakeText(tmpCacheTxtObj, elem, out underLine);

                                if (underLine != null)
                                {
                                    underLines.Add(underLine);
                                }

                                lineObj_width += elem.width;
                            }
                            else if (elem.type == RichType.Image)
                            {
                                tmpCacheTxtObj = GetCacheImage();
                                MakeImage(tmpCacheTxtObj, elem);
                                lineObj_width += elem.width;
                            }

                            // Activated and parented into the line only after MakeText or
                            // MakeImage has set it up, so the line's HorizontalLayoutGroup places
                            // it in order.
                            tmpCacheTxtObj.SetActive(true);
                            tmpCacheTxtObj.transform.SetParent(lineObj.transform, false);
                            // Text objects carry a ContentSizeFitter for preferred width;
                            // SetLayoutHorizontal applies that width now rather than on the next
                            // layout pass.
                            var csf = tmpCacheTxtObj.GetComponent<ContentSizeFitter>();
                            if (csf != null)
                            {
                                csf.SetLayoutHorizontal();
                            }

                            // The line object is as tall as its tallest item but at least the
                            // lineHeight field; unlike the earlier pass it leaves out lineSpace
                            // and newline items.
                            lineObj_height = Mathf.Max(lineHeight, Mathf.Max(lineObj_height, elem.height));
                        }
                    }
                    // The line is sized to the sum of its item widths, then its horizontal layout
                    // is applied at once.
                    lineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(lineObj_width, lineObj_height);
                    lineObj.GetComponent<HorizontalLayoutGroup>().SetLayoutHorizontal();

                    realRectWidth = Mathf.Max(lineObj_width, realRectWidth);
                
                }
            }
            // Width stays rectWidth while height becomes the measured realRectHeight;
            // realRectWidth reports the widest line to callers.
            rectTransform.sizeDelta = new Vector2(rectWidth, realRectHeight);

            // Runs after every text object has its final size, since underlines stretch to their
            // parent.
            UpdateUnderLineSize(underLines);

            // Called after every pass, including passes started by asynchronous loads, so the Lua
            // handler can run more than once for one content change.
            if (onRenderEnd != null)
            {
                onRenderEnd.Call();
            }
        }

        /// <summary>
        /// Stretches each underline along the bottom edge of its parent text with anchors (0,0) to
        /// (1,0), height 1 and centre 0.5 pixel up, so its width follows the text's final width.
        /// </summary>
        private void UpdateUnderLineSize(List<GameObject> underLines)
        {
            if (underLines != null && underLines.Count > 0)
            {
                foreach (var underLine in underLines)
                {
                    RectTransform rt = underLine.transform as RectTransform; 
                    rt.sizeDelta = Vector2.up;
                    rt.anchorMin = Vector2.zero;
                    rt.anchorMax = Vector2.right;
                    rt.pivot = 0.5f * Vector2.one;
                    rt.anchoredPosition = 0.5f * Vector2.up;
                }
            }
        }

        //生成text控件元素
        private void MakeText(GameObject obj, RenderElement elem, out GameObject outUnderLine)
        {
            ((RectTransform)obj.transform).sizeDelta = new Vector2(elem.width, elem.height);

            // Sets up one pooled Text GameObject for a merged run: measured size, font and style,
            // click handling, an optional underline, and effect components matching the run's
            // flags.
            outUnderLine = null;

            Text txt = obj.GetComponent<Text>();

            if (txt != null)
            {
                txt.font = elem.font;
                txt.text = elem.txt;
                txt.fontSize = elem.size;

                var style = GetFontStyle(elem.i);
                txt.fontStyle = style;
                // Tag-like characters in a run are shown literally, since rich-text parsing in
                // Text is turned off.
                txt.supportRichText = false;
                txt.color = elem.color;
                txt.lineSpacing = 0;
                txt.verticalOverflow = VerticalWrapMode.Overflow;
                txt.horizontalOverflow = HorizontalWrapMode.Overflow;
                txt.alignment = TextAnchor.MiddleCenter;

                // Clickable runs get a ClickLuaListener and take raycasts; otherwise a listener
                // left from an earlier use of this pooled object is disabled and raycasting
                // follows globalRaycastTarget.
                if (elem.onClick != null)
                {
                    var lsn = ClickLuaListener.Get(obj);
                    lsn.onClick = elem.onClick;
                    lsn.enabled = true;
                    txt.raycastTarget = true;
                }
                else
                {
                    var oldLsn = obj.GetComponent<ClickLuaListener>();
                    if (oldLsn != null)
                    {
                        oldLsn.onClick = null;
                        oldLsn.enabled = false;
                    }
                    txt.raycastTarget = globalRaycastTarget;
                }
            }

            // The underline is a pooled image with ignoreLayout set, so the text's layout does not
            // move it; it uses the text colour.
            if (elem.underline)
            {
                var cacheImg = GetCacheImage(true);

                var img = cacheImg.GetComponent<Image>();
                img.sprite = Image.DefaultWhiteSprite;
                img.raycastTarget = false;
                img.color = elem.color;

                cacheImg.SetActive(true);
                cacheImg.transform.SetParent(obj.transform, false);
                cacheImg.transform.localScale = new Vector3(1, 1, 1);
                outUnderLine = cacheImg;
            }

            // Pooled objects keep components from earlier runs, so each effect is added or updated
            // when its flag is set and destroyed when it is not; Destroy takes effect at the end
            // of the frame.
            var gcObj = obj.GetComponent<GraphicColorGradientEffect>();
            if (elem.gradient)
            {
                if (gcObj == null)
                {
                    gcObj = obj.AddComponent<GraphicColorGradientEffect>();
                }
                gcObj.startColor = elem.gColorTop;
                gcObj.endColor = elem.gColorBottom;
            }
            else if (gcObj)
            {
                GameObject.Destroy(gcObj);
            }

            var tbEffObj = obj.GetComponent<TextBoldEffect>();
            if (elem.b)
            {
                if (tbEffObj == null)
                {
                    tbEffObj = obj.AddComponent<TextBoldEffect>();
                }
            }
            else if (tbEffObj)
            {
                GameObject.Destroy(tbEffObj);
            }

            // oWidth sets both axes, so 2 gives an effectDistance of (2, 2).
            var outlineObj = obj.GetComponent<Outline>();
            if (elem.outline)
            {
                if (outlineObj == null)
                {
                    outlineObj = obj.AddComponent<Outline>();
                }
                outlineObj.effectColor = elem.oColor;
                outlineObj.effectDistance = new Vector2(elem.oWidth, elem.oWidth);
            }
            else if (outlineObj)
            {
                GameObject.Destroy(outlineObj);
            }

            // sX and sY are used as given; the parser defaults give (1, -1).
            var shadowObj = obj.GetComponent<Shadow>();
            if (elem.shadow)
            {
                if (shadowObj == null)
                {
                    shadowObj = obj.AddComponent<Shadow>();
                }
                shadowObj.effectColor = elem.sColor;
                shadowObj.effectDistance = new Vector2(elem.sX, elem.sY);
            }
            else if (shadowObj)
            {
                GameObject.Destroy(shadowObj);
            }
        }

        //生成image控件元素
        private void MakeImage(GameObject obj, RenderElement elem)
        {
            ((RectTransform)obj.transform).sizeDelta = new Vector2(elem.width, elem.height);

            // Applies the measured size, atlas, resolved sprite and click handling to a pooled
            // UILib Image, following the same listener rule as MakeText.
            var img = obj.GetComponent<Image>();
            if (elem.spriteList.Length > 1)
            {
                // 关键帧动画sprite队列
                img.spriteList = elem.spriteList;
                AddFrameAnimationImage(img);
            }
            if (img != null)
            {
                img.atlas = elem.atlas;
                img.sprite = elem.spriteAsset;
                img.curSpriteIndex = 1;

                if (elem.onClick != null)
                {
                    var lsn = ClickLuaListener.Get(obj);
                    lsn.onClick = elem.onClick;
                    lsn.enabled = true;
                    img.raycastTarget = true;
                }
                else
                {
                    var oldLsn = obj.GetComponent<ClickLuaListener>();
                    if (oldLsn != null)
                    {
                        oldLsn.onClick = null;
                        oldLsn.enabled = false;
                    }
                    img.raycastTarget = globalRaycastTarget;
                }
            }
        }

        /// <summary>
        /// Returns the first free pooled Text object and marks it used, or creates one; a new
        /// object is anchored to its parent's top-left corner, fits its preferred width and gets a
        /// pivot fixed from vAlignType at that moment.
        /// </summary>
        private GameObject GetCacheText()
        {
            GameObject tempTxtObj = null;

            int length = _cacheTextElements.Count;
            for (int i = 0; i < length; i++)
            {
                var element = _cacheTextElements[i];
                if (element.isUse == false)
                {
                    element.isUse = true;
                    tempTxtObj = element.gameObject;
                    break;
                }
            }

            if (tempTxtObj == null)
            {
                tempTxtObj = new GameObject("Text");
                tempTxtObj.AddComponent<UILib.Text>();

                var temp = tempTxtObj.GetComponent<RectTransform>();

                // Top gives pivot (0, 1), Center (0, 0.5), Bottom (0, 0).
                temp.pivot = vAlignType != VAlignType.Bottom ? (vAlignType == VAlignType.Top ? Vector2.up : new Vector2(0, 0.5f)) : Vector2.zero;

                temp.anchorMax = new Vector2(0, 1f);
                temp.anchorMin = new Vector2(0, 1f);

                tempTxtObj.AddComponent<ContentSizeFitter>();
                tempTxtObj.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

                var elem = new RichCacheElement(tempTxtObj);
                elem.isUse = true;
                _cacheTextElements.Add(elem);
            }

            return tempTxtObj;
        }

        /// <summary>
        /// Same pool pattern for Image objects, shared by images and underlines; every fetch resets
        /// ignoreLayout (true only for underlines) and re-applies pivot and top-left anchors, since
        /// a previous use as an underline stretched its anchors.
        /// </summary>
        private GameObject GetCacheImage(bool ignoreLayout = false)
        {
            GameObject tempTxtObj = null;

            int length = _cacheImgElements.Count;
            for (int i = 0; i < length; i++)
            {
                var element = _cacheImgElements[i];
                if (element.isUse == false)
                {
                    element.isUse = true;
                    tempTxtObj = element.gameObject;
                    break;
                }
            }

            if (tempTxtObj == null)
            {
                tempTxtObj = new GameObject("Image");
                tempTxtObj.layer = UIDefine.UILayer;
                var img = tempTxtObj.AddComponent<UILib.Image>();
                var csf = tempTxtObj.AddComponent<LayoutElement>();
                csf.ignoreLayout = true;

                var elemImg = new RichCacheElement(tempTxtObj);
                elemImg.isUse = true;
                _cacheImgElements.Add(elemImg);
            }
            tempTxtObj.GetComponent<LayoutElement>().ignoreLayout = ignoreLayout;
            var temp = tempTxtObj.GetComponent<RectTransform>();
            temp.pivot = vAlignType != VAlignType.Bottom ? (vAlignType == VAlignType.Top ? Vector2.up : 0.5f * Vector2.up) : Vector2.zero;


            temp.anchorMax = Vector2.up;
            temp.anchorMin = Vector2.up;

            return tempTxtObj;
        }

        /// <summary>
        /// Same pool pattern for line objects, which stay parented under this RectTransform between
        /// passes.
        /// </summary>
        private GameObject GetChacheLineObj()
        {
            GameObject tempTxtObj = null;

            int length = _cacheLineObj.Count;
            for (int i = 0; i < length; i++)
            {
                var element = _cacheLineObj[i];
                if (element.isUse == false)
                {
                    element.isUse = true;
                    tempTxtObj = element.gameObject;
                    break;
                }
            }

            if (tempTxtObj == null)
            {
                tempTxtObj = new GameObject("Line");
                var hlo = tempTxtObj.AddComponent<HorizontalLayoutGroup>();
                // Child alignment starts from the current alignment; the hAlignType and vAlignType
                // setters update it later.
                hlo.childAlignment = GetChildAlignType(hAlignType, vAlignType);
                // Children are neither expanded nor resized, so they keep the sizes set in
                // MakeText and MakeImage.
                hlo.childForceExpandWidth = false;
                hlo.childForceExpandHeight = false;
                hlo.childControlWidth = false;
                hlo.childControlHeight = false;

                var element = new RichCacheElement(tempTxtObj);
                element.isUse = true;
                _cacheLineObj.Add(element);
            }

            return tempTxtObj;
        }


        /// <summary>
        /// True when any character is above 127 and IsBreakUnicode accepts it; FormatRenderers then
        /// allows a break at that item. Null or empty gives false, and é (233) gives false since it
        /// lies in 128 to 255.
        /// </summary>
        bool IsChinese(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            bool isZh = false;
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] > 127 && IsBreakUnicode(text[i]))
                {
                    isZh = true;
                }
            }
            return isZh;
        }

        /// <summary>
        /// Returns false for ASCII letters and the listed Latin ranges and true for every other
        /// code, digits and punctuation included; IsChinese only asks about codes above 127.
        /// </summary>
        bool IsBreakUnicode(char c)
        {
            int code = c;
            //英文字符
            if (code >= 65 && code <= 90)
            {//大写字母
                return false;
            }
            if (code >= 97 && code <= 122)
            {//小写字母
                return false;
            }
            //英文字符

            //扩展字符

            if (code >= 128 && code <= 255)
            {//西欧语言补充
                return false;
            }

            if (code >= 256 && code <= 383)
            {//拉丁语扩展
                return false;
            }
            if (code >= 384 && code <= 591)
            {//拉丁语扩展
                return false;
            }
            if (code >= 7680 && code <= 7935)
            {//附加拉丁语扩展
                return false;
            }
            if (code >= 11360 && code <= 11391)
            {//附加拉丁语扩展
                return false;
            }
            if (code >= 42784 && code <= 43007)
            {//附加拉丁语扩展
                return false;
            }
            //扩展字符


            return true;
        }

        /// <summary>
        /// Splits the content into tag bodies, then each body at its first NewLine into a name and
        /// attribute text; attributes are split on spaces and then on = outside double quotes, so
        /// quoted values can hold both.
        /// </summary>
        private void ParseRichElemString(string content, System.Action<string, Dictionary<string, string>> handleFunc)
        {
            List<string> matches = new List<string>();

            int start = 0;

            matches = ExecuteParseRichElem(matches, content, start);

            for (int i = 0, len = matches.Count; i < len; i++)
            {
                string elemName;
                var elemAttrDic = new Dictionary<string, string>();

                // With no NewLine in the body the whole body is the name and the attribute
                // dictionary stays empty.
                int index = matches[i].IndexOf(System.Environment.NewLine);
                if (index == -1)
                {
                    elemName = matches[i];
                }
                else
                {
                    elemName = matches[i].Substring(0, index);
                    string attrContent = matches[i].Substring(index + 1);

                    string[] subStrings = SaftSplite(attrContent, ' ');
                    for (int j = 0, sublength = subStrings.Length; j < sublength; j++)
                    {
                        string[] speAttr = SaftSplite(subStrings[j], '=');
                        // Pieces without = are skipped, such as extra spaces; an unquoted value
                        // with a second = keeps only the part before it, as a=b=c gives b.
                        if (speAttr.Length < 2)
                        {
                            continue;
                        }

                        string key = speAttr[0].Trim();
                        string val = speAttr[1].Trim();

                        // Quotes are stripped only when the value both starts and ends with one,
                        // so txt="a b" gives a b; a repeated key makes Dictionary.Add throw.
                        if (val.EndsWith("\"") && val.StartsWith("\""))
                        {
                            elemAttrDic.Add(key, val.Trim('\"'));
                        }
                        else
                        {
                            elemAttrDic.Add(key, val);
                        }
                    }
                }

                handleFunc(elemName, elemAttrDic);
            }
        }

        /// <summary>
        /// Splits on separater except inside double-quoted spans, where a quote after a backslash
        /// does not toggle the state; quotes stay in the pieces, empty pieces between separators
        /// are kept and an empty last piece is dropped, so a="x y" b=2 on space gives a="x y" and
        /// b=2.
        /// </summary>
        private string[] SaftSplite(string content, char separater)
        {
            List<string> list = new List<string>();

            char[] cs = content.ToCharArray();
            bool yFlag = false;
            var lastStr = new List<char>();
            for (var i = 0; i < cs.Length; i++)
            {
                if (cs[i] == '"' && cs[i - 1] != '\\')
                {
                    yFlag = !yFlag;
                }

                if (cs[i] == separater)
                {
                    if (!yFlag)
                    {
                        list.Add(new string(lastStr.ToArray()));
                        lastStr.Clear();
                    }
                    else
                    {
                        lastStr.Add(cs[i]);
                    }
                }
                else
                {
                    lastStr.Add(cs[i]);
                }
            }
            if (lastStr.Count > 0)
            {
                list.Add(new string(lastStr.ToArray()));
            }

            return list.ToArray();
        }

        //递归
        private List<string> ExecuteParseRichElem(List<string> result, string content, int startIndex)
        {
            // Collects the text between each < and the next />, then recurses from just after />;
            // it stops at the first < with no later />, and anything outside those spans is
            // ignored, so x<a b/>y<c/> gives "a b" and "c".
            bool hasNext = false;
            int start1 = content.IndexOf("<",startIndex);
            if (start1!=-1)
            {
                startIndex = start1;
                var start2 = content.IndexOf("/>",startIndex);
                if (start2 != -1)
                {
                    hasNext = true;
                    result.Add(content.Substring(startIndex+1 , start2 - (startIndex+1)));
                    startIndex = start2 + 2;
                }
            }
            if (hasNext)
            {
                return ExecuteParseRichElem(result, content, startIndex);
            }

            return result;
        }

        /// <summary>
        /// Reads colours in the forms ColorUtility accepts, such as #RRGGBB, #RRGGBBAA or a colour
        /// name.
        /// </summary>
        private Color GetColor(string htmlString)
        {
            Color newCol = Color.white;
            ColorUtility.TryParseHtmlString(htmlString, out newCol);
            return newCol;
        }

        private FontStyle GetFontStyle(bool i)
        {
            if (i)
            {
                return FontStyle.Italic;
            }
            else
            {
                return FontStyle.Normal;
            }
        }

        /// <summary>
        /// Block-level click, separate from the per-run ClickLuaListener handlers; the Lua function
        /// gets this GameObject's name.
        /// </summary>
        public void OnPointerClick(PointerEventData data)
        {
            if (onClick != null)
            {
                onClick.Call(gameObject.name);
            }
        }

        /// <summary>
        /// 计算行对齐方式
        /// </summary>
        /// <param name="hAlign"></param>
        /// <param name="vAlign"></param>
        /// <returns></returns>
        public TextAnchor GetChildAlignType(HAlignType hAlign, VAlignType vAlign)
        {
            // TextAnchor lists the Upper, Middle and Lower rows each as Left, Center, Right, so
            // row * 3 + column maps directly: Top+Left gives 0 (UpperLeft), Center+Right 5
            // (MiddleRight), Bottom+Center 7 (LowerCenter).
            return (TextAnchor)((int)vAlign * 3 + (int)hAlign);
        }

        private float lastUpdateTime;
        /// <summary>
        /// Advances every frame-animated image once per frameInterval of real time; images join the
        /// list only in MakeImage and leave it on the next pass.
        /// </summary>
        private void Update()
        {
            //处理动态帧图片
            if (_frameAnimationImgList == null || _frameAnimationImgList.Count == 0) return;

            if (Time.realtimeSinceStartup - lastUpdateTime > frameInterval)
            {
                //循环图片
                foreach (var _fImg in _frameAnimationImgList)
                {
                    var fImg = _fImg;
                    // The next frame is asked for asynchronously: if available now it is shown and
                    // the index advances; otherwise the default sprite shows and the callback sets
                    // that frame and advances the index when the atlas arrives, while a failed
                    // load leaves the image unchanged.
                    if (USE_ASYNC_LOAD_SPRITE)
                    {
                        var targetSpriteName = fImg.GetNextFrameSpriteName();
                        var aSprite = GetOrLoadSpriteAsync(fImg.atlas, targetSpriteName, (info) =>
                        {
                            if (info.asset == null)
                            {
                                return;
                            }
                            var atlas = info.asset as UIAtlasHolder;
                            var sp = atlas.GetSprite(targetSpriteName);

                            // Unity's null check also treats a destroyed Image as null, so an
                            // image removed before the load finishes is skipped.
                            if (fImg != null)
                            {
                                fImg.sprite = sp;
                                fImg.ToNextSpriteIndex();
                            }

                        });

                        if (aSprite != null)
                        {
                            fImg.sprite = aSprite;
                            fImg.ToNextSpriteIndex();
                        }
                        else
                        {
                            fImg.sprite = GetOrLoadSprite(DEFAULT_IMAGE_ATLAS, DEFAULT_IMAGE_SPRITE);
                        }
                    }
                    else
                    {
                        // Direct path: load the next frame at once and move the index on.
                        fImg.sprite = GetOrLoadSprite(fImg.atlas, fImg.GetNextFrameSpriteName());
                        fImg.ToNextSpriteIndex();
                    }
                }


                // Taken after the batch, so the next interval is counted from the end of this
                // advance.
                lastUpdateTime = Time.realtimeSinceStartup;
            }

        }

        /// <summary>
        /// Adding the same Image twice has no effect.
        /// </summary>
        private void AddFrameAnimationImage(Image img)
        {
            if (!_frameAnimationImgList.Contains(img))
            {
                _frameAnimationImgList.Add(img);
            }
        }

        private void ClearFrameAnimationImageList()
        {
            if (_frameAnimationImgList != null)
            {
                _frameAnimationImgList.Clear();
            }
        }

        /// <summary>
        /// 获取sprite
        /// </summary>
        /// <param name="atlas"></param>
        /// <param name="sprite"></param>
        /// <returns></returns>
        private Sprite GetOrLoadSprite(string atlas, string sprite)
        {

            // Direct fetch through UIResManager; the returned asset key is recorded so OnDestroy
            // releases it.
            string assetKey = null;
            Sprite result = UIResManager.Instance.GetOrLoadSprite(atlas, sprite, out assetKey);
            CacheRes(assetKey);
            return result;
        }

        /// <summary>
        /// Images of the current pass still waiting for a sprite; falling to 0 or below starts
        /// another pass.
        /// </summary>
        private int asyncLoadSpriteCounter = 0;
        /// <summary>
        /// Pass number for asynchronous loading; callbacks from older passes compare against it and
        /// return.
        /// </summary>
        private int asyncUpdateQueueIndex = 0;
        /// <summary>
        /// Unlike GetOrLoadSprite this records no asset key; RendererData records the atlas key for
        /// sprites available at once and OnGetSprite records the loaded path.
        /// </summary>
        private Sprite GetOrLoadSpriteAsync(string atlas, string sprite, System.Action<UIViewLoadInfo> OnAtlasLoad)
        {

            string assetKey = null;
            Sprite result = UIResManager.Instance.GetOrLoadSpriteAsync(atlas, sprite, OnAtlasLoad, out assetKey);
            return result;
        }

        /// <summary>
        /// Called from a successful load callback of the current pass; once the last pending image
        /// resolves it renders again with isResourceLaodCallback true, which lets RendererData
        /// empty the element list afterwards.
        /// </summary>
        private void OnGetSprite(string assetkey)
        {
            CacheRes(assetkey);

            //剩余图片数--
            asyncLoadSpriteCounter--;
            if (asyncLoadSpriteCounter <= 0)
            {
                // 渲染
                RendererData(true);
            }
        }

        /// <summary>
        /// 引用缓存
        /// </summary>
        /// <param name="assetkey"></param>
        private void CacheRes(string assetkey)
        {
            // Null keys and calls after OnDestroy are skipped, and each key is kept only once.
            if (assetkey != null && refAssetKeys != null)
            {
                if (!refAssetKeys.Contains(assetkey))
                {
                    refAssetKeys.Add(assetkey);
                }
            }
        }


    }
}
