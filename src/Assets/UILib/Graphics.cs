// The program's own UILib graphics: UGUI Text/Image/RawImage with the extras the UI code uses.
using System.Collections.Generic;
using UnityEngine;

namespace UILib
{
    public class Text : UnityEngine.UI.Text
    {
    }

    public class Image : UnityEngine.UI.Image
    {
        public bool autoNativeSize;
        public string atlas;
        /// <summary>
        /// spriteList is the frame sequence. curSpriteIndex points at the frame
        /// GetNextFrameSpriteName returns, and ToNextSpriteIndex advances it.
        /// </summary>
        public string[] spriteList;
        public int curSpriteIndex;

        private static Sprite s_defaultWhiteSprite;

        /// <summary>
        /// Created once on first access and shared by every caller. It covers all of
        /// Texture2D.whiteTexture with a centred pivot.
        /// </summary>
        public static Sprite DefaultWhiteSprite
        {
            get
            {
                if (s_defaultWhiteSprite == null)
                {
                    Texture2D tex = Texture2D.whiteTexture;
                    s_defaultWhiteSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    s_defaultWhiteSprite.name = "DefaultWhiteSprite";
                }
                return s_defaultWhiteSprite;
            }
        }

        // Name of the sprite shown at the next animation frame.
        public string GetNextFrameSpriteName()
        {
            // Returns null when there are no frames.
            if (spriteList == null || spriteList.Length == 0)
            {
                return null;
            }
            // A stale index, such as one left over after the list shrank, is reset to 0 and
            // stored, so playback restarts from the first frame.
            if (curSpriteIndex < 0 || curSpriteIndex >= spriteList.Length)
            {
                curSpriteIndex = 0;
            }
            // Reading does not advance the index. The caller moves on with ToNextSpriteIndex.
            return spriteList[curSpriteIndex];
        }

        public void ToNextSpriteIndex()
        {
            if (spriteList == null || spriteList.Length == 0)
            {
                curSpriteIndex = 0;
                return;
            }
            // Wraps around. With 3 sprites, index 2 goes back to 0.
            curSpriteIndex = (curSpriteIndex + 1) % spriteList.Length;
        }
    }

    public class RawImage : UnityEngine.UI.RawImage
    {
        public bool autoNativeSize;

        private static Texture2D s_defaultTransparentTexture;

        /// <summary>
        /// A single clear pixel, built once and shared.
        /// </summary>
        public static Texture2D DefaultTransparentTexture
        {
            get
            {
                if (s_defaultTransparentTexture == null)
                {
                    s_defaultTransparentTexture = new Texture2D(1, 1);
                    s_defaultTransparentTexture.name = "DefaultTransparentTexture";
                    s_defaultTransparentTexture.SetPixel(0, 0, Color.clear);
                    // Apply uploads the SetPixel change to the GPU. Without it the texture would
                    // keep its initial contents.
                    s_defaultTransparentTexture.Apply();
                }
                return s_defaultTransparentTexture;
            }
        }
    }

    // An Image used as a plain colour block.
    public class ColorGraphic : UnityEngine.UI.Image
    {
    }

    // A graphic that draws nothing but still takes raycasts (an invisible touch area).
    public class EmptyGraphic : UnityEngine.UI.MaskableGraphic
    {
        protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
        {
            // Leaves no vertices at all, so nothing is drawn while the graphic keeps its rect.
            vh.Clear();
        }
    }
}
