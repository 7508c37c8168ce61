// The program's own UILib.TextLink: draws an underline under a Text, as a hyperlink.
using UnityEngine;

namespace UILib
{
    public class TextLink : MonoBehaviour
    {
        public float verticalOffset = 0f;

        private Image m_line;

        // Puts (or refits) a one-pixel line of the text's colour and width under the text.
        public void CreateLink(Text text)
        {
            if (text == null)
            {
                return;
            }

            if (m_line == null)
            {
                GameObject go = new GameObject("Link");
                go.layer = text.gameObject.layer;
                go.transform.SetParent(text.transform, false);
                m_line = go.AddComponent<Image>();
                m_line.sprite = Image.DefaultWhiteSprite;
                m_line.raycastTarget = false;
            }

            m_line.color = text.color;
            RectTransform rt = m_line.rectTransform;
            rt.anchorMin = new Vector2(0.5f, 0f);
            rt.anchorMax = new Vector2(0.5f, 0f);
            rt.pivot = new Vector2(0.5f, 1f);
            rt.sizeDelta = new Vector2(text.preferredWidth, 1f);
            rt.anchoredPosition = new Vector2(0f, verticalOffset);
        }
    }
}
