// The program's own UI.UIView: a Lua view's C# side: loads its prefab through UIResManager, sets the assets its prefab names,
// sits on its UILayer with its sorting order, shows/hides/closes, and calls the Lua table's callbacks
// (OnPrefabReady, OnAssetsReady, OnShow, OnHide, OnClose, each with the table as first argument).
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Holds one view's state through its whole life. LoadUIViewPrefab starts the load, and
    /// OnGetUIRes receives each asset. When the prefab arrives, its init assets are counted and
    /// requested, and OnInitAssetsReady marks the view ready. CloseUI ends the view and returns
    /// every asset reference it took.
    /// </summary>
    public class UIView
    {
        /// <summary>
        /// One pending LoadSubUIInitAssets batch, kept in subUiLoadMap under its request index
        /// until all its assets have been counted.
        /// </summary>
        public class SubUiLoadInfo
        {
            public GameObject go;
            public int assetsCount;
            public int assetsCompleteCount;
            public LuaFunction callback;
        }

        public bool isRootUI;
        public string assetPath;
        public LuaTable luaData;
        public LuaTable autoBindFields;
        public bool isStaticUI;
        public bool isNeedCache;
        public int uiLayer = UILayerDef.Normal;
        public GameObject gameObject;
        public UILib.UIViewer uiViewer;
        public Canvas uiCanvas;
        public int extraSortingOrderNum;
        public GraphicRaycaster graphicRaycaster;
        public bool isLoading;
        public bool isUIViewPrefabReady;
        public bool isInitAssetsReady;
        public int initAssetsCount;
        public int initAssetsCompleteCount;
        /// <summary>
        /// Maps a request index to its pending sub-UI batch; an entry leaves when its batch
        /// completes or when the view closes.
        /// </summary>
        public Dictionary<int, SubUiLoadInfo> subUiLoadMap = new Dictionary<int, SubUiLoadInfo>();
        public bool showUIThenLoadPrefabRes;
        /// <summary>
        /// Left at its old value outside RequestInitAssets. With the default of zero, assets set
        /// through the SetSprite, SetTexture and font methods count toward no batch, because
        /// CountLoadedAsset ignores indexes of zero or less.
        /// </summary>
        public int curResReqIndex;

        /// <summary>
        /// Pre-incremented for every batch, so batch indexes start at 1 and never meet the zero
        /// that marks no batch.
        /// </summary>
        private int m_resReqCounter;
        /// <summary>
        /// Index of the prefab's own init-asset batch while that batch is pending, -1 otherwise.
        /// </summary>
        private int m_initResReqIndex = -1;
        private bool m_closed;
        /// <summary>
        /// Starts true; OnVisible and OnInvisible record the wanted state even before the prefab
        /// exists, and the prefab load reads it later.
        /// </summary>
        private bool m_visible = true;
        /// <summary>
        /// Keys of every asset this view has received, handed back to UIResManager together on
        /// close.
        /// </summary>
        private readonly List<string> m_refAssetKeys = new List<string>();

        public UIView(LuaTable luaData)
        {
            this.luaData = luaData;
        }

        // Index that UIResManager stamps on each request, so a result finds the batch it belongs to.
        public int GetResReqIndex()
        {
            return curResReqIndex;
        }

        // Takes the instantiated view object and binds the UIViewer's objects to Lua fields.
        public void InitLuaView(GameObject go)
        {
            gameObject = go;
            uiViewer = go.GetComponent<UILib.UIViewer>();
            LuaTable fields = GetAutoBindFieldsLuaTable();
            if (uiViewer == null || fields == null)
            {
                return;
            }

            // Names and objects are paired by position; extra entries in the longer array are
            // ignored, as are empty names.
            int count = Mathf.Min(uiViewer.fieldNames.Length, uiViewer.fieldObjects.Length);
            for (int i = 0; i < count; i++)
            {
                if (!string.IsNullOrEmpty(uiViewer.fieldNames[i]))
                {
                    fields[uiViewer.fieldNames[i]] = uiViewer.fieldObjects[i];
                }
            }
        }

        // Puts the view on a layer of the UIManager, with its canvas sorted above the views already there.
        public void InitRootUI(int layer, Canvas canvas, GraphicRaycaster raycaster, int extraSortingOrder)
        {
            isRootUI = true;
            uiLayer = layer;
            uiCanvas = canvas;
            graphicRaycaster = raycaster;
            extraSortingOrderNum = extraSortingOrder;
            UIManager.Instance.AddView(this);
        }

        public void OnVisible()
        {
            m_visible = true;
            if (gameObject == null)
            {
                return;
            }
            gameObject.SetActive(true);
            // Root views register with UIManager again on each show, as InitRootUI does.
            if (isRootUI)
            {
                UIManager.Instance.AddView(this);
            }
            CallLua("OnShow");
        }

        public void OnInvisible()
        {
            m_visible = false;
            if (gameObject == null)
            {
                return;
            }
            gameObject.SetActive(false);
            CallLua("OnHide");
        }

        public void CloseUI()
        {
            if (m_closed)
            {
                return;
            }
            // OnClose runs before the flag is set and before anything is torn down, so the Lua
            // side still sees a live view; a second CloseUI returns at the guard.
            CallLua("OnClose");
            m_closed = true;

            UIManager.Instance.RemoveView(this);
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }

            // Pending sub-UI callbacks are disposed without being called.
            foreach (SubUiLoadInfo info in subUiLoadMap.Values)
            {
                if (info.callback != null)
                {
                    info.callback.Dispose();
                }
            }
            subUiLoadMap.Clear();

            // Returns every reference taken in OnGetUIRes; assets that arrive after this are
            // released there at once, because m_closed is now set.
            UIResManager.Instance.UnloadUIViewAsset(m_refAssetKeys);
            m_refAssetKeys.Clear();

            // Reset so that a later LoadUIViewPrefab, which clears m_closed, can load the prefab
            // again.
            gameObject = null;
            uiViewer = null;
            uiCanvas = null;
            graphicRaycaster = null;
            isLoading = false;
            isUIViewPrefabReady = false;
            isInitAssetsReady = false;
        }

        // The table the view's objects are bound into: the one Lua set, else the view's own table.
        public LuaTable GetAutoBindFieldsLuaTable()
        {
            return autoBindFields != null ? autoBindFields : luaData;
        }

        public int GetSortingOder()
        {
            return uiCanvas != null ? uiCanvas.sortingOrder : 0;
        }

        public void LoadUIViewPrefab()
        {
            // Does nothing when a load is already running or done, or when there is no path.
            if (isLoading || isUIViewPrefabReady || string.IsNullOrEmpty(assetPath))
            {
                return;
            }
            m_closed = false;
            isLoading = true;
            UIResManager.Instance.LoadUIViewPrefab(this, assetPath);
        }

        // Loads another UI prefab for this view; the callback gets the new instance.
        public void LoadUIPrefabCB(string uiPrefab, LuaFunction onCallback)
        {
            // No batch index is tied to this load; the callback receives the instance once
            // OnGetUIRes has instantiated it.
            UIResManager.Instance.LoadUIPrefab(this, uiPrefab, onCallback);
        }

        public void SetSprite(UILib.Image image, string atlas, string sprite)
        {
            UIResManager.Instance.SetImageSprite(this, image, atlas, sprite, null);
        }

        public void SetSprite(UILib.Image image, string atlas, string sprite, GameObject go)
        {
            UIResManager.Instance.SetImageSprite(this, image, atlas, sprite, null, go);
        }

        public void SetSpriteCB(UILib.Image image, string atlas, string sprite, LuaFunction onCallback)
        {
            UIResManager.Instance.SetImageSprite(this, image, atlas, sprite, onCallback);
        }

        public void SetTexture(UILib.RawImage rawImage, string dir, string texture)
        {
            UIResManager.Instance.SetRawImageTexture(this, rawImage, dir, texture, null);
        }

        public void SetTexture(UILib.RawImage rawImage, string dir, string texture, GameObject go)
        {
            UIResManager.Instance.SetRawImageTexture(this, rawImage, dir, texture, null, go);
        }

        public void SetTextureCB(UILib.RawImage rawImage, string dir, string texture, LuaFunction onCallback)
        {
            UIResManager.Instance.SetRawImageTexture(this, rawImage, dir, texture, onCallback);
        }

        public void SetStaticFont(UILib.Text text, string font)
        {
            UIResManager.Instance.SetTextStaticFont(this, text, font, null);
        }

        public void SetStaticFont(UILib.Text text, string font, GameObject go)
        {
            UIResManager.Instance.SetTextStaticFont(this, text, font, null, go);
        }

        public void SetStaticFontCB(UILib.Text text, string font, LuaFunction onCallback)
        {
            UIResManager.Instance.SetTextStaticFont(this, text, font, onCallback);
        }

        public void SetDynamicsFont(UILib.Text text, string font)
        {
            UIResManager.Instance.SetTextDynamicsFont(text, font, null);
        }

        public void SetDynamicsFontCB(UILib.Text text, string font, LuaFunction onCallback)
        {
            UIResManager.Instance.SetTextDynamicsFont(text, font, onCallback);
        }

        public void LoadSubUIInitAssets(GameObject go)
        {
            LoadSubUIInitAssets(go, null);
        }

        // Sets every sprite, texture and font that a sub-UI's references name; the callback gets the object when all are set.
        public void LoadSubUIInitAssets(GameObject go, LuaFunction onCallback)
        {
            SubUiLoadInfo info = new SubUiLoadInfo();
            info.go = go;
            info.callback = onCallback;
            info.assetsCount = CountInitAssets(go);
            // Pre-increment, so the first batch is 1.
            int index = ++m_resReqCounter;
            subUiLoadMap[index] = info;

            // With no references the callback runs at once, before this method returns.
            if (info.assetsCount == 0)
            {
                OnSubUiAssetsReady(index, info);
                return;
            }
            RequestInitAssets(go, index);
        }

        // A requested asset has arrived: keep a reference to it, set it, and count it in its batch.
        public void OnGetUIRes(UIViewLoadInfo info)
        {
            // A closed view keeps nothing that arrives late: the reference is released, the Lua
            // callback is disposed without being called, and no batch is counted.
            if (m_closed)
            {
                UIResManager.Instance.RemoveAssetReference(info.assetKey);
                if (info.action != null)
                {
                    info.action.Dispose();
                    info.action = null;
                }
                return;
            }
            // Recorded before the type is handled, so even the view's own prefab is released on
            // close.
            m_refAssetKeys.Add(info.assetKey);

            switch (info.resType)
            {
                // The view's own prefab and extra UI prefabs go to their handlers and count toward
                // no batch.
                case UIViewResType.UIViewPrefab:
                    OnUIViewPrefabLoaded(info);
                    return;
                case UIViewResType.UIPrefab:
                    {
                        GameObject prefab = info.asset as GameObject;
                        // An asset that is not a GameObject still calls back, with null.
                        GameObject instance = prefab != null ? Object.Instantiate(prefab) : null;
                        if (instance != null)
                        {
                            instance.name = prefab.name;
                        }
                        info.CallAction(instance);
                    }
                    return;
            }

            // True when no target object was given, or when it is still alive. False only when a
            // reference is held but Unity's overloaded comparison reports the object destroyed.
            if (info.go != null || (object)info.go == null)
            {
                info.ApplyRes();
            }
            else
            {
                // the object the asset was meant for is gone
                info.CallAction(null);
            }
            // Counted whether the asset was applied or not, so a batch still completes when its
            // target object is gone.
            CountLoadedAsset(info.resReqIndex);
        }

        private void OnUIViewPrefabLoaded(UIViewLoadInfo info)
        {
            // Cleared even when the asset is not a GameObject, so LoadUIViewPrefab can be tried
            // again; isUIViewPrefabReady stays false in that case.
            isLoading = false;
            GameObject prefab = info.asset as GameObject;
            if (prefab == null)
            {
                QLog.LogError("[UIView] prefab {0} is not a GameObject", assetPath);
                return;
            }

            GameObject go = Object.Instantiate(prefab);
            go.name = prefab.name;
            InitLuaView(go);
            isUIViewPrefabReady = true;

            // The instance stays hidden until its assets are ready unless the view asked to be
            // shown first, and it stays hidden while the view is invisible.
            if (!showUIThenLoadPrefabRes || !m_visible)
            {
                go.SetActive(false);
            }

            CallLua("OnPrefabReady");
            // OnPrefabReady may close the view, and nothing further is set up for a closed view.
            if (m_closed)
            {
                return;
            }

            // A root view without a canvas takes the prefab's own Canvas and GraphicRaycaster,
            // adding each where it is missing.
            if (isRootUI && uiCanvas == null)
            {
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas == null)
                {
                    canvas = go.AddComponent<Canvas>();
                }
                GraphicRaycaster raycaster = go.GetComponent<GraphicRaycaster>();
                if (raycaster == null)
                {
                    raycaster = go.AddComponent<GraphicRaycaster>();
                }
                InitRootUI(uiLayer, canvas, raycaster, extraSortingOrderNum);
            }

            if (showUIThenLoadPrefabRes && m_visible)
            {
                OnVisible();
            }

            // For example, two SpriteReferences, one TextureReference and one DynamicFontReference
            // give a count of 4, and OnInitAssetsReady fires when the fourth is counted.
            initAssetsCount = CountInitAssets(go);
            initAssetsCompleteCount = 0;
            m_initResReqIndex = ++m_resReqCounter;
            if (initAssetsCount == 0)
            {
                OnInitAssetsReady();
                return;
            }
            RequestInitAssets(go, m_initResReqIndex);
        }

        private void OnInitAssetsReady()
        {
            isInitAssetsReady = true;
            // Set to -1 so late arrivals carrying the old index no longer count toward this batch.
            m_initResReqIndex = -1;
            CallLua("OnAssetsReady");
            // Views shown only after their assets reach OnVisible here; views shown first already
            // did so in OnUIViewPrefabLoaded.
            if (!showUIThenLoadPrefabRes && m_visible && !m_closed)
            {
                OnVisible();
            }
        }

        private void OnSubUiAssetsReady(int index, SubUiLoadInfo info)
        {
            // The entry is removed and the callback cleared before the call, so a CloseUI made
            // from inside the callback does not dispose it a second time.
            subUiLoadMap.Remove(index);
            if (info.callback != null)
            {
                LuaFunction func = info.callback;
                info.callback = null;
                func.Call(info.go);
                func.Dispose();
            }
        }

        private void CountLoadedAsset(int index)
        {
            // An index of zero or less means the asset was requested outside any batch.
            if (index <= 0)
            {
                return;
            }

            // The prefab's own batch is checked first; other indexes are looked up among the
            // sub-UI batches, and unknown ones are dropped.
            if (index == m_initResReqIndex)
            {
                initAssetsCompleteCount++;
                if (initAssetsCompleteCount >= initAssetsCount)
                {
                    OnInitAssetsReady();
                }
                return;
            }

            SubUiLoadInfo info;
            if (subUiLoadMap.TryGetValue(index, out info))
            {
                info.assetsCompleteCount++;
                if (info.assetsCompleteCount >= info.assetsCount)
                {
                    OnSubUiAssetsReady(index, info);
                }
            }
        }

        private static int CountInitAssets(GameObject go)
        {
            // Must count exactly the components RequestInitAssets requests, inactive children
            // included, or a batch never reaches its total.
            return go.GetComponentsInChildren<UILib.SpriteReference>(true).Length
                + go.GetComponentsInChildren<UILib.TextureReference>(true).Length
                + go.GetComponentsInChildren<UILib.StaticFontReference>(true).Length
                + go.GetComponentsInChildren<UILib.DynamicFontReference>(true).Length;
        }

        // Requests every referenced asset under the given index; a cached asset answers at once, so counts are set before.
        private void RequestInitAssets(GameObject go, int index)
        {
            UILib.SpriteReference[] sprites = go.GetComponentsInChildren<UILib.SpriteReference>(true);
            UILib.TextureReference[] textures = go.GetComponentsInChildren<UILib.TextureReference>(true);
            UILib.StaticFontReference[] staticFonts = go.GetComponentsInChildren<UILib.StaticFontReference>(true);
            UILib.DynamicFontReference[] dynamicFonts = go.GetComponentsInChildren<UILib.DynamicFontReference>(true);

            // The index is set only around the three kinds of requests made through UIResManager,
            // then restored.
            int oldIndex = curResReqIndex;
            curResReqIndex = index;
            foreach (UILib.SpriteReference r in sprites)
            {
                UIResManager.Instance.SetImageSprite(this, r.image, r.atlasName, r.spriteName, null, go);
            }
            foreach (UILib.TextureReference r in textures)
            {
                UIResManager.Instance.SetRawImageTexture(this, r.rawImage, r.dirName, r.textureName, null, go);
            }
            foreach (UILib.StaticFontReference r in staticFonts)
            {
                UIResManager.Instance.SetTextStaticFont(this, r.text, r.fontName, null, go);
            }
            curResReqIndex = oldIndex;

            // dynamic fonts are loaded at once
            foreach (UILib.DynamicFontReference r in dynamicFonts)
            {
                // This call takes neither the view nor an index, so its count is added here
                // directly.
                UIResManager.Instance.SetTextDynamicsFont(r.text, r.fontName, null);
                CountLoadedAsset(index);
            }
        }

        private void CallLua(string name)
        {
            if (luaData == null)
            {
                return;
            }
            // Looked up on every call, so functions Lua sets or replaces later are picked up; the
            // reference is disposed after the call.
            LuaFunction func = luaData[name] as LuaFunction;
            if (func != null)
            {
                func.Call(luaData);
                func.Dispose();
            }
        }
    }
}
