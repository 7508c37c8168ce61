// The program's own UI.UIMiscTextureLoadInfo: one request for a loose texture file and its callback.
using UnityEngine;

namespace UI
{
    public class UIMiscTextureLoadInfo
    {
        public string MiscTexturePath;
        public System.Action<UIMiscTextureLoadInfo> AssetLoadedCallBack;
        public Texture2D Texture2D;

        public void OnMiscTextureLoaded(Texture2D texture)
        {
            Texture2D = texture;
            if (AssetLoadedCallBack != null)
            {
                AssetLoadedCallBack(this);
            }
        }
    }
}
