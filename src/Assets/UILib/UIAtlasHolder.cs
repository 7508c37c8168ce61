// The program's own UILib.UIAtlasHolder: an atlas asset, its texture and the sprites cut from it.
using System.Collections.Generic;
using UnityEngine;

namespace UILib
{
    public class UIAtlasHolder : ScriptableObject
    {
        public Texture2D uiAtlas;
        public Sprite[] spriteArray = new Sprite[0];

        private Dictionary<string, Sprite> m_spriteMap;

        // Builds the name lookup; called once after the asset is loaded.
        public void Init()
        {
            m_spriteMap = new Dictionary<string, Sprite>();
            if (spriteArray == null)
            {
                return;
            }
            foreach (Sprite sprite in spriteArray)
            {
                if (sprite != null && !m_spriteMap.ContainsKey(sprite.name))
                {
                    m_spriteMap.Add(sprite.name, sprite);
                }
            }
        }

        public Sprite GetSprite(string spriteName)
        {
            if (spriteName == null)
            {
                return null;
            }
            if (m_spriteMap == null)
            {
                Init();
            }
            Sprite sprite;
            m_spriteMap.TryGetValue(spriteName, out sprite);
            return sprite;
        }
    }
}
