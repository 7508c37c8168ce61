/*
 * Thin setters for UILib Image, RawImage and Text components, plus a child lookup, each applying
 * one change straight to the passed component. The alpha variants keep the current RGB, and the
 * three-float color variants force alpha to 1. The sprite and texture setters resize to native
 * size only when the component's autoNativeSize is on.
 */
using UILib;
using UnityEngine;

namespace UI
{
    public static class UIComUtil
    {
        public static GameObject FindObject(Component com, string path)
        {
            // When Find cannot resolve the path it yields null, so reading gameObject throws;
            // UIObjUtil.FindObject returns null in that case instead.
            return com.transform.Find(path).gameObject;
        }

        public static void SetImage(Image imageCom, Sprite sprite)
        {
            imageCom.sprite = sprite;
            if (imageCom.autoNativeSize)
            {
                imageCom.SetNativeSize();
            }
        }

        public static void SetImageAlpha(Image imageCom, float a)
        {
            // Only alpha changes: a color of (1, 0.5, 0, 1) with a = 0.3 becomes (1, 0.5, 0, 0.3).
            Color orginColor = imageCom.color;
            imageCom.color = new Color(orginColor.r, orginColor.g, orginColor.b, a);
        }

        public static void SetImageColor(Image imageCom, float r, float g, float b)
        {
            // The three-component Color constructor sets alpha to 1, so any transparency is
            // replaced; SetImageColorC4 keeps control of alpha.
            imageCom.color = new Color(r, g, b);
        }

        public static void SetImageColorC4(Image imageCom, float r, float g, float b, float a)
        {
            imageCom.color = new Color(r, g, b, a);
        }

        public static void SetRawImage(RawImage rawImageCom, Texture texture)
        {
            rawImageCom.texture = texture;
            if (rawImageCom.autoNativeSize)
            {
                rawImageCom.SetNativeSize();
            }
        }

        public static void SetRawImageAlpha(RawImage rawImageCom, float a)
        {
            Color orginColor = rawImageCom.color;
            rawImageCom.color = new Color(orginColor.r, orginColor.g, orginColor.b, a);
        }

        public static void SetRawImageColor(RawImage rawImageCom, float r, float g, float b)
        {
            rawImageCom.color = new Color(r, g, b);
        }

        public static void SetRawImageColorC4(RawImage rawImageCom, float r, float g, float b, float a)
        {
            rawImageCom.color = new Color(r, g, b, a);
        }

        public static void SetText(Text textCom, string text)
        {
            textCom.text = text;
        }

        public static void SetTextAlpha(Text textCom, float a)
        {
            Color orginColor = textCom.color;
            textCom.color = new Color(orginColor.r, orginColor.g, orginColor.b, a);
        }

        public static void SetTextColor(Text textCom, float r, float g, float b)
        {
            textCom.color = new Color(r, g, b);
        }

        public static void SetTextColorC4(Text textCom, float r, float g, float b, float a)
        {
            textCom.color = new Color(r, g, b, a);
        }
    }
}
