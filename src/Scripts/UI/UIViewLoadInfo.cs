// The program's own UI.UIViewLoadInfo: one UI asset request to UIResManager and where its result goes.
using LuaInterface;
using UnityEngine;

namespace UI
{
    public class UIViewLoadInfo
    {
        public UIView uiView;
        public UIViewResType resType;
        public string abPath;
        public string abName;
        public string assetName;
        public string assetKey;
        public int resReqIndex;

        /// <summary>
        /// Lua function run at most once: CallAction clears it before calling and disposes it
        /// after.
        /// </summary>
        public LuaFunction action;
        public System.Action<UIViewLoadInfo> loadCallBack;

        public GameObject go;
        public UILib.Image image;
        public UILib.RawImage rawImage;
        public UILib.Text text;

        public Object asset;

        // The asset is ready: a C# callback takes it, else the view, else it is set on the target here.
        public void OnGetUIRes(Object res)
        {
            // Only one of three paths runs, in this order: a C# callback, then the view, then
            // ApplyRes here; with a callback or a view, neither ApplyRes nor the Lua function is
            // run by this method.
            asset = res;

            if (loadCallBack != null)
            {
                loadCallBack(this);
                return;
            }

            if (uiView != null)
            {
                uiView.OnGetUIRes(this);
                return;
            }

            ApplyRes();
        }

        // Sets the loaded asset on its image, raw image or text, then calls the Lua callback once.
        public object ApplyRes()
        {
            object target = null;
            switch (resType)
            {
                case UIViewResType.UIAtlas:
                    {
                        // The sprite is set only when the image, an atlas holder and a sprite name
                        // are all present; otherwise the image is left as it was but still goes to
                        // Lua.
                        UILib.UIAtlasHolder holder = asset as UILib.UIAtlasHolder;
                        if (image != null && holder != null && !string.IsNullOrEmpty(assetName))
                        {
                            image.sprite = holder.GetSprite(assetName);
                            if (image.autoNativeSize)
                            {
                                image.SetNativeSize();
                            }
                        }
                        target = image;
                    }
                    break;
                case UIViewResType.Texture:
                    if (rawImage != null)
                    {
                        // An asset that is not a texture sets the texture to null.
                        rawImage.texture = asset as Texture;
                        if (rawImage.autoNativeSize)
                        {
                            rawImage.SetNativeSize();
                        }
                    }
                    target = rawImage;
                    break;
                case UIViewResType.StaticFont:
                    if (text != null)
                    {
                        text.font = asset as Font;
                    }
                    target = text;
                    break;
                default:
                    // Other kinds hand the raw asset to Lua.
                    target = asset;
                    break;
            }

            CallAction(target);
            return target;
        }

        public void CallAction(object arg)
        {
            if (action == null)
            {
                return;
            }

            // Clearing action before the call keeps a second or nested CallAction from running or
            // disposing it again.
            LuaFunction func = action;
            action = null;
            func.Call(arg);
            func.Dispose();
        }
    }
}
