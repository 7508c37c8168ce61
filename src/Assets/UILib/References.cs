// The program's own UILib reference components: a prefab names the atlas sprite, texture or font each graphic takes.
using UnityEngine;

namespace UILib
{
    public class SpriteReference : MonoBehaviour
    {
        public Image image;
        public string atlasName;
        public string spriteName;
    }

    public class TextureReference : MonoBehaviour
    {
        public RawImage rawImage;
        public string dirName;
        public string textureName;
    }

    public class StaticFontReference : MonoBehaviour
    {
        public Text text;
        public string fontName;
    }

    public class DynamicFontReference : MonoBehaviour
    {
        public Text text;
        public string fontName;
    }
}
