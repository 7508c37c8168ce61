/*
 * Loads, caches and releases UI resources (prefabs, sprite atlases, textures, static and dynamic
 * fonts, and loose image files), either synchronously from asset bundles or asynchronously through
 * download batches. An asynchronous request first checks the asset cache and then the bundle
 * cache. Failing both, it waits behind a single batch per bundle path, whose callback runs every
 * waiting request's completion handler. Assets, bundles and loose textures are reference counted:
 * releasing the last reference schedules removal, and LateUpdate sweeps the pending lists about
 * once per second after a grace period. Assets loaded with no owning view, or for static or
 * caching views, are pinned and ignored by RemoveAssetReference. A predownload path loads prefabs,
 * finds their sprite, texture and font references, and calls a Lua function once every listed
 * prefab and its dependencies are in.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using UI;

namespace UI
{
    /// <summary>
    /// A single instance lives on its own persistent GameObject. Its dictionaries and lists are
    /// changed both by the public request methods and by download completion callbacks, and
    /// LateUpdate sweeps them.
    /// </summary>
    public class UIResManager : MonoBehaviour
    {
        private Dictionary<string, Shader> shaderCache = new Dictionary<string, Shader>();
        /// <summary>
        /// Dynamic fonts by name, loaded synchronously on first use by GetDynamicsFont; no code
        /// here removes an entry, so a loaded font stays for the life of the manager.
        /// </summary>
        private Dictionary<string, Font> dynamicFontCache = new Dictionary<string, Font>();

        /// <summary>
        /// Loaded assets by asset key: the prefab path for prefabs, the "uiatlas/&lt;atlas&gt;"
        /// bundle path for atlases (so every sprite of one atlas shares one entry), "dir/texture"
        /// for textures and the font name for static fonts.
        /// </summary>
        private Dictionary<string, AssetCacheInfo> assetCache = new Dictionary<string, AssetCacheInfo>();
        /// <summary>
        /// Bundles that have finished downloading, keyed by bundle path; each entry keeps its
        /// WWWLoader and a reference count mirrored onto the loader's own count.
        /// </summary>
        private Dictionary<string, ABCacheInfo> abCache = new Dictionary<string, ABCacheInfo>();

        /// <summary>
        /// Requests waiting for a bundle download, keyed by bundle path; while a key is present a
        /// batch for that bundle is in flight, so later requests only append to its list.
        /// </summary>
        private Dictionary<string, List<UIViewLoadInfo>> resLoadingMap = new Dictionary<string, List<UIViewLoadInfo>>();

        /// <summary>
        /// Decoded loose image files keyed by file path, each with its own reference count.
        /// </summary>
        private Dictionary<string, MiscTextureCache> miscTextureCacheDictionary = new Dictionary<string, MiscTextureCache>();
        /// <summary>
        /// Requests waiting for a loose image file, following the same
        /// first-request-starts-the-work pattern as resLoadingMap.
        /// </summary>
        private Dictionary<string, List<UIMiscTextureLoadInfo>> miscTextureLoadingDictionary = new Dictionary<string, List<UIMiscTextureLoadInfo>>();
        /// <summary>
        /// Loose textures whose count reached zero, waiting in LateUpdate for their grace period to
        /// run out.
        /// </summary>
        private List<MiscTextureCache> miscTextureCacheToBeDeleteList = new List<MiscTextureCache>();

        
        private bool WebpSyncDecode = true;
        private Dictionary<string, List<UIViewLoadInfo>> webpDecodingMap = new Dictionary<string, List<UIViewLoadInfo>>();

        /// <summary>
        /// Asset keys pinned by UIViewAddStaticCacheAsset; RemoveAssetReference returns early for
        /// these keys, so their assets are never scheduled for unload.
        /// </summary>
        private List<string> staticCacheList = new List<string>();

        /// <summary>
        /// Assets whose count dropped to zero; each is unloaded by LateUpdate once its delTime has
        /// passed, unless it is re-acquired first.
        /// </summary>
        private List<AssetCacheInfo> delAssetList = new List<AssetCacheInfo>();
        /// <summary>
        /// Scratch list of bundle keys to drop, filled while abCache is being enumerated and
        /// applied after the loop.
        /// </summary>
        private List<string> delAbList = new List<string>();
        /// <summary>
        /// Grace period in seconds between the last release and the actual unload; a cache hit
        /// within this window cancels the unload.
        /// </summary>
        private float delWaitTime = 10.0f;
        /// <summary>
        /// Minimum real time in seconds between two sweeps in LateUpdate.
        /// </summary>
        private float updateInterval = 1.0f;
        /// <summary>
        /// Real time of the last sweep, compared against updateInterval.
        /// </summary>
        private float lasetUpdateInterval = 0;

        private static UIResManager m_instance;
        /// <summary>
        /// Set once in OnDestroy and never cleared, so the getter stops creating managers for the
        /// rest of the run.
        /// </summary>
        private static bool instanceDestroyed = false;
        public static UIResManager Instance
        {
            get
            {
                // After OnDestroy the destroyed component compares equal to null, but
                // instanceDestroyed blocks a replacement, so callers get null instead of a fresh,
                // empty manager.
                if (m_instance == null && instanceDestroyed == false)
                {
                    GameObject go = new GameObject("UIResManager");
                    // Kept across scene loads so the caches and counts are not lost on a scene
                    // change.
                    DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<UIResManager>();
                }
                return m_instance;
            }
        }

        public void Init()
        {
        }

        void OnDestroy()
        {
            instanceDestroyed = true;
        }

        /// <summary>
        /// Warms the dynamic font cache by synchronously loading the bundle for the font named
        /// "mainfont".
        /// </summary>
        public void PreLoad()
        {
            GetDynamicsFont("mainfont");
        }

        /// <summary>
        /// Uses realtimeSinceStartup, so the sweeps do not depend on time scale. They run at most
        /// once per updateInterval, in this order: expired assets, expired loose textures, then
        /// bundle cache entries.
        /// </summary>
        void LateUpdate()
        {
            float time = Time.realtimeSinceStartup;
            if (time > lasetUpdateInterval + updateInterval)
            {
                lasetUpdateInterval = time;

                //delete
                for (int i = delAssetList.Count - 1; i > -1; i--)
                {
                    // Both delete lists are walked from the end, so RemoveAt at i does not shift
                    // entries that have not been visited yet.
                    AssetCacheInfo cacheInfo = delAssetList[i];
                    // A count above zero means the asset was handed out again by GetCacheAsset
                    // during its grace period, so the pending unload is cancelled and the entry
                    // leaves the list.
                    if (cacheInfo.refCount > 0)
                    {
                        cacheInfo.delTime = 0;
                        delAssetList.RemoveAt(i);
                        continue;
                    }

                    // Example: a release at t=100 gives delTime 110; the first sweep with time
                    // above 110 unloads the asset, and earlier sweeps leave it in the list.
                    if (time > cacheInfo.delTime)
                    {
                        UnloadAsset(cacheInfo);
                        delAssetList.RemoveAt(i);
                    }
                }

                // Same delayed-release rule as for assets, applied to loose textures scheduled by
                // DecreaseMiscTextureReference.
                for (int i = miscTextureCacheToBeDeleteList.Count - 1; i >= 0; i--)
                {
                    MiscTextureCache cacheInfo = miscTextureCacheToBeDeleteList[i];
                    // Re-acquired through GetCacheMiscTexture during the grace period, so
                    // destruction is cancelled.
                    if (cacheInfo.refCount > 0)
                    {
                        cacheInfo.delTime = 0;
                        miscTextureCacheToBeDeleteList.RemoveAt(i);
                        continue;
                    }

                    if (time > cacheInfo.delTime)
                    {
                        // The transparent texture returned on every failed decode is shared by all
                        // failed paths, so it is left alive and only the cache entry goes.
                        if (cacheInfo.texture2D != UILib.RawImage.DefaultTransparentTexture)
                            Destroy(cacheInfo.texture2D);
                        // Once the entry is gone, the next request for this path reads and decodes
                        // the file again.
                        miscTextureCacheDictionary.Remove(miscTextureCacheToBeDeleteList[i].miscTexturePath);
                        miscTextureCacheToBeDeleteList.RemoveAt(i);
                    }
                }

                // A Dictionary cannot have entries removed while it is being enumerated, so doomed
                // keys are collected in delAbList and removed after the loop.
                var iter = abCache.GetEnumerator();
                while (iter.MoveNext())
                {
                    var cacheInfo = iter.Current;
                    ABCacheInfo abInfo = cacheInfo.Value;
                    // An entry with no references left is dropped from the cache here.
                    if (abInfo.refCount <= 0)
                    {
                        delAbList.Add(cacheInfo.Key);
                    }
                    else if (time - abInfo.lastLoadTime > CommonConst.MaxUIAssetBundleCacheTime)
                    {
                        // A bundle that is still referenced but has not been requested for longer
                        // than MaxUIAssetBundleCacheTime is dropped anyway. Its outstanding
                        // references are first subtracted from the loader's count so that count
                        // matches what this cache held. Later requests for the path then start a
                        // new batch, and UnloadAsset finds no bundle entry to release.
                        abInfo.loader.WWWLoaderRefCount -= abInfo.refCount;
                        delAbList.Add(cacheInfo.Key);
                    }
                }
                iter.Dispose();

                for (int i = 0; i < delAbList.Count; i++)
                {
                    abCache.Remove(delAbList[i]);
                }
                delAbList.Clear();
            }
        }

        /// <summary>
        /// Requests a view's main prefab. The path must contain a '/': for "a/b" the bundle is
        /// "uiprefab/a/b" and the asset name is "b". It differs from LoadUIPrefab only in the
        /// resource type it records and in having no callbacks.
        /// </summary>
        public void LoadUIViewPrefab(UIView uiView, string uiViewPrefab)
        {
            string[] strs = uiViewPrefab.Split('/');
            string assetName = strs[1];

            UIViewLoadInfo info = new UIViewLoadInfo();
            info.uiView = uiView;
            info.resType = UIViewResType.UIViewPrefab;
            info.abPath = "uiprefab/" + uiViewPrefab;
            info.abName = assetName;
            info.assetName = assetName;
            info.action = null;
            info.assetKey = uiViewPrefab;

            // A hit adds one reference and delivers the cached prefab at once; a miss continues
            // through the bundle cache or a download batch.
            if (!GetCacheAsset(info))
            {
                LoadUIPrefab(info);
            }
        }

        public void LoadUIPrefab(UIView uiView, string uiPrefab)
        {
            LoadUIPrefab(uiView, uiPrefab, null, null);
        }

        public void LoadUIPrefab(UIView uiView, string uiPrefab, LuaFunction onCallback)
        {
            LoadUIPrefab(uiView, uiPrefab, onCallback, null);
        }
        
        /// <summary>
        /// Full form used by the shorter overloads and by predownload. onCallback is a Lua function
        /// and loadCallback a C# delegate; both are stored on the load info for delivery when the
        /// prefab is available.
        /// </summary>
        public void LoadUIPrefab(UIView uiView, string uiPrefab, LuaFunction onCallback, System.Action<UIViewLoadInfo> loadCallback)
        {
            // Only the second segment is used as the asset name, so "a/b/c" still loads asset "b"
            // from bundle "uiprefab/a/b/c"; a path without '/' throws on strs[1].
            string[] strs = uiPrefab.Split('/');
            string assetName = strs[1];

            UIViewLoadInfo info = new UIViewLoadInfo();
            info.uiView = uiView;
            info.resType = UIViewResType.UIPrefab;
            info.abPath = "uiprefab/" + uiPrefab;
            info.abName = assetName;
            info.assetName = assetName;
            info.action = onCallback;
            info.loadCallBack = loadCallback;
            info.assetKey = uiPrefab;

            if (!GetCacheAsset(info))
            {
                LoadUIPrefab(info);
            }
        }

        /// <summary>
        /// Requests one sprite of an atlas. The cache key is the atlas bundle path, so two sprites
        /// of atlas "common" share the entry "uiatlas/common" and each call adds one reference to
        /// it. With no view, resReqIndex is 0.
        /// </summary>
        public void SetImageSprite(UIView uiView, UILib.Image image, string atlas, string sprite, LuaFunction onCallback, GameObject go = null, System.Action<UIViewLoadInfo> loadCallBack = null)
        {
            UIViewLoadInfo info = new UIViewLoadInfo();
            info.uiView = uiView;
            info.resType = UIViewResType.UIAtlas;
            info.abPath = "uiatlas/" + atlas;
            info.abName = atlas;
            info.assetName = sprite;
            info.action = onCallback;
            info.image = image;
            info.assetKey = info.abPath;
            info.go = go;
            info.loadCallBack = loadCallBack;
            if (uiView == null)
            {
                info.resReqIndex = 0;
            }
            else
            {
                info.resReqIndex = uiView.GetResReqIndex();
            }

            if (!GetCacheAsset(info))
            {
                LoadUIAtlas(info);
            }
        }

        /// <summary>
        /// Textures are downloaded per directory but cached per file. For dir "bg" and texture "t1"
        /// the bundle is "uitexture/bg" and the key is "bg/t1", so two textures in one directory
        /// share one download but get separate cache entries and counts.
        /// </summary>
        public void SetRawImageTexture(UIView uiView, UILib.RawImage rawImage, string dir, string texture, LuaFunction onCallback, GameObject go = null, System.Action<UIViewLoadInfo> loadCallback = null)
        {
            UIViewLoadInfo info = new UIViewLoadInfo();
            info.uiView = uiView;
            info.resType = UIViewResType.Texture;
            info.abPath = "uitexture/" + dir;
            info.abName = dir;
            info.assetName = texture;
            info.action = onCallback;
            info.rawImage = rawImage;
            info.assetKey = dir + "/" + texture;
            info.go = go;
            info.loadCallBack = loadCallback;
            if (uiView == null)
            {
                info.resReqIndex = 0;
            }
            else
            {
                info.resReqIndex = uiView.GetResReqIndex();
            }

            if (!GetCacheAsset(info))
            {
                LoadUITexture(info);
            }
        }

        /// <summary>
        /// Loads a loose image file rather than a bundle asset. Without loadCallback the texture is
        /// simply assigned to rawImage; a supplied callback replaces that assignment entirely. Each
        /// delivery counts one reference that DecreaseMiscTextureReference must release.
        /// </summary>
        public void SetRawImageMiscTexture(UILib.RawImage rawImage, string miscTexturePath, System.Action<UIMiscTextureLoadInfo> loadCallback = null)
        {
            UIMiscTextureLoadInfo info = new UIMiscTextureLoadInfo();
            info.MiscTexturePath = miscTexturePath;
            info.AssetLoadedCallBack = loadCallback ?? (loaded => rawImage.texture = loaded.Texture2D);
            if (!GetCacheMiscTexture(info))
            {
                LoadMiscTexture(info);
            }
        }

        /// <summary>
        /// The font name serves as bundle name, asset name and cache key, under bundle
        /// "staticfont/&lt;font&gt;"; downloads use common priority rather than the layout priority
        /// used for prefabs, atlases and textures.
        /// </summary>
        public void SetTextStaticFont(UIView uiView, UILib.Text text, string font, LuaFunction onCallback, GameObject go = null, System.Action<UIViewLoadInfo> loadCallback = null)
        {
            UIViewLoadInfo info = new UIViewLoadInfo();
            info.uiView = uiView;
            info.resType = UIViewResType.StaticFont;
            info.abPath = "staticfont/" + font;
            info.abName = font;
            info.assetName = font;
            info.action = onCallback;
            info.text = text;
            info.assetKey = font;
            info.go = go;
            info.loadCallBack = loadCallback;
            if (uiView == null)
            {
                info.resReqIndex = 0;
            }
            else
            {
                info.resReqIndex = uiView.GetResReqIndex();
            }

            if (!GetCacheAsset(info))
            {
                LoadStaticFont(info);
            }

        }

        /// <summary>
        /// Resolves the font synchronously, so it never waits on a download. A missing font is
        /// logged and stops before the callback, while a null text still loads and caches the font
        /// (which PreloadDynamicFont relies on). The Lua callback is called once with the text and
        /// then disposed.
        /// </summary>
        public void SetTextDynamicsFont(UILib.Text text, string font, LuaFunction onCallback)
        {
            Font dynamicFont = GetDynamicsFont(font);
            if (dynamicFont == null)
            {
                QLog.LogError("[UIResManager](Error) Dynamics Font: {0} is not exist!", font);
                return;
            }

            if (text == null)
                return;

            text.font = dynamicFont;

            if (onCallback == null)
                return;

            onCallback.Call(text);

            onCallback.Dispose();
            onCallback = null;
        }

        /// <summary>
        /// Cache probe shared by every bundle-backed request: a hit counts one more reference
        /// before delivering, so each successful request must be balanced by one
        /// RemoveAssetReference for its key.
        /// </summary>
        private bool GetCacheAsset(UIViewLoadInfo info)
        {
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(info.assetKey, out cacheInfo))
            {
                cacheInfo.refCount++;
                info.OnGetUIRes(cacheInfo.asset);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loose-texture counterpart of GetCacheAsset; each hit counts one reference.
        /// </summary>
        private bool GetCacheMiscTexture(UIMiscTextureLoadInfo info)
        {
            MiscTextureCache cacheInfo;
            if (miscTextureCacheDictionary.TryGetValue(info.MiscTexturePath, out cacheInfo))
            {
                cacheInfo.refCount++;
                info.OnMiscTextureLoaded(cacheInfo.texture2D);
                return true;
            }
            return false;
        }

        /// <summary>
        /// If an entry for the path already exists, it stays and the new one is not stored.
        /// </summary>
        private void AddMiscTextureCache(string miscTexturePath, MiscTextureCache cache)
        {
            if (!miscTextureCacheDictionary.ContainsKey(miscTexturePath))
            {
                miscTextureCacheDictionary.Add(miscTexturePath, cache);
            }
        }

        /// <summary>
        /// Releases one reference to a loose texture; unknown paths are ignored. When the count
        /// reaches zero or below, destruction is scheduled delWaitTime seconds later. A repeated
        /// release re-arms the timer without adding a second list entry.
        /// </summary>
        public void DecreaseMiscTextureReference(string miscTexturePath)
        {
            MiscTextureCache cacheInfo = null;

            if (!miscTextureCacheDictionary.TryGetValue(miscTexturePath, out cacheInfo)) return;

            cacheInfo.refCount--;
            if (cacheInfo.refCount > 0) return;

            cacheInfo.delTime = Time.realtimeSinceStartup + delWaitTime;

            if (miscTextureCacheToBeDeleteList.Contains(cacheInfo)) return;

            miscTextureCacheToBeDeleteList.Add(cacheInfo);
        }

        #region load asset from ab
        private void LoadAllUIShader()
        {
            AssetBundle ab = SyncLoadAB("UIShader/uishader");
            Shader[] shaders = ab.LoadAllAssets<Shader>();
            foreach (Shader shader in shaders)
            {
                shaderCache.Add(shader.name, shader);
            }
            Util.AsyncUnloadAssetBundle(ab);
        }

        /// <summary>
        /// Loads each named font synchronously from bundle "dynamicfont/&lt;name&gt;" and queues
        /// the bundle for asynchronous unload right after. A name that is already cached makes
        /// Dictionary.Add throw, which is why GetDynamicsFont checks the cache first.
        /// </summary>
        public void LoadAllDynamicsFonts(params string[] dynamicsFonts)
        {
            foreach (string font in dynamicsFonts)
            {
                AssetBundle ab = SyncLoadAB("dynamicfont/" + font);
                Font dynamicsFont = ab.LoadAsset<Font>(font);
                dynamicFontCache.Add(font, dynamicsFont);
                Util.AsyncUnloadAssetBundle(ab);
            }
        }

        /// <summary>
        /// Miss path shared by prefab, atlas, texture and font loads, in three steps. If the bundle
        /// is already cached, the asset is extracted now. If a batch for the bundle is in flight,
        /// the request joins its list. Otherwise this request starts a batch at layout priority and
        /// is served from LoadCallBack.
        /// </summary>
        private void LoadUIPrefab(UIViewLoadInfo info)
        {
            if (TryLoadFromABCache(info.abPath, info, LoadedUIPrefabEnd)) return;

            if (AddViewLoadInfo(info)) return;

            AddWWWLoaderQueueToBatch(info.abPath, (batch) =>
            {
                LoadCallBack(batch, LoadedUIPrefabEnd);
            }, AssetPRI.DownloadPRI_Layout);
        }

        /// <summary>
        /// Same three steps as LoadUIPrefab(info), completing through LoadedUIAtlasEnd.
        /// </summary>
        private void LoadUIAtlas(UIViewLoadInfo info)
        {
            if (TryLoadFromABCache(info.abPath, info, LoadedUIAtlasEnd)) return;

            if (AddViewLoadInfo(info)) return;

            AddWWWLoaderQueueToBatch(info.abPath, (batch) =>
            {
                LoadCallBack(batch, LoadedUIAtlasEnd);
            }, AssetPRI.DownloadPRI_Layout);
        }

        /// <summary>
        /// Same three steps, completing through LoadedUITextureEnd; the batch is keyed by the
        /// directory bundle, so textures from one directory wait on one download.
        /// </summary>
        private void LoadUITexture(UIViewLoadInfo info)
        {
            if (TryLoadFromABCache(info.abPath, info, LoadedUITextureEnd)) return;

            if (AddViewLoadInfo(info)) return;

            AddWWWLoaderQueueToBatch(info.abPath, (batch) =>
            {
                LoadCallBack(batch, LoadedUITextureEnd);
            }, AssetPRI.DownloadPRI_Layout); ;
        }

        /// <summary>
        /// Only the first request for a path starts work; later ones wait in
        /// miscTextureLoadingDictionary. When resource downloading is enabled and the file needs an
        /// update, it is downloaded first at high priority. A failed download is only logged and
        /// the file is still read, so the waiting requests get whatever decodes or the transparent
        /// fallback.
        /// </summary>
        private void LoadMiscTexture(UIMiscTextureLoadInfo info)
        {
            if (AddMiscTextureLoadInfo(info)) return;

            if (ClientInfo.bPlayResDownload && Singleton<ResService>.Instance.CheckIsNeedUpdate(info.MiscTexturePath))
            {
                Singleton<ResService>.Instance.CreateNewLoadQuest(info.MiscTexturePath, AssetPRI.DownloadPRI_High, (downloadResourceInfo) =>
                {
                    if (downloadResourceInfo.Result != DownloadResult.SUCCESS)
                    {
                        QLog.Log(string.Format("Fail to LoadMiscTexture result: {0}", downloadResourceInfo.Result));
                    }

                    OnMiscTextureDownloadComplete(info.MiscTexturePath);
                });
            }
            else
            {
                OnMiscTextureDownloadComplete(info.MiscTexturePath);
            }
        }

        /// <summary>
        /// Same three steps as the other bundle loads, completing through LoadedStaticFontEnd, at
        /// common priority.
        /// </summary>
        private void LoadStaticFont(UIViewLoadInfo info)
        {
            if (TryLoadFromABCache(info.abPath, info, LoadedStaticFontEnd)) return;

            if (AddViewLoadInfo(info)) return;

            AddWWWLoaderQueueToBatch(info.abPath, (batch) =>
            {
                LoadCallBack(batch, LoadedStaticFontEnd);
            }, AssetPRI.DownloadPRI_Common); ;
        }

        private string GetABUrl(string abPath)
        {
            string assetPath = Util.GetAssetPath(string.Format("ugui/{0}", abPath));
            return Singleton<ResService>.Instance.GetFilePathWithVersion(assetPath);
        }

        /// <summary>
        /// Blocking bundle load; every path is rooted under "ugui/", so "uiatlas/common" becomes
        /// "ugui/uiatlas/common".
        /// </summary>
        public AssetBundle SyncLoadAB(string abFullUrl)
        {
            return SyncResLoader.LoadBundle("ugui/" + abFullUrl);
        }
        #endregion
         

        #region load asset sync from ab
        /// <summary>
        /// Blocking counterpart of LoadUIPrefab: it loads from a temporary bundle, caches the
        /// prefab under its path with one reference, then queues the bundle for asynchronous
        /// unload. It does not look in the cache first, and the cache insert uses Dictionary.Add,
        /// so the path must not already be cached.
        /// </summary>
        public GameObject LoadPrefab(string prefab)
        {
            string[] strs = prefab.Split('/');
            string assetName = strs[1];

            string abPath = "uiprefab/" + prefab;
            AssetBundle ab = SyncLoadAB(abPath);
            GameObject go = LoadPrefab(prefab, ab, abPath, assetName);

            Util.AsyncUnloadAssetBundle(ab);
            return go;
        }

        /// <summary>
        /// The key "uiatlas/&lt;atlas&gt;" is the same one the asynchronous path uses, so later
        /// SetImageSprite calls for this atlas hit the entry created here.
        /// </summary>
        public UILib.UIAtlasHolder LoadUIAtlasHolder(string atlas)
        {
            string abPath = "uiatlas/" + atlas;
            AssetBundle ab = SyncLoadAB(abPath);
            UILib.UIAtlasHolder uiAtlasHolder = LoadUIAtlasHolder(abPath, ab, abPath, atlas);

            Util.AsyncUnloadAssetBundle(ab);
            return uiAtlasHolder;
        }

        /// <summary>
        /// Returns the cached texture with one more reference, or loads it synchronously on a miss,
        /// which also leaves one reference. Either way the caller releases "dir/texture" through
        /// RemoveAssetReference.
        /// </summary>
        public Texture GetOrLoadTexture(string dir, string texture)
        {
            string assetKey = dir + "/" + texture;
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(assetKey, out cacheInfo))
            {
                cacheInfo.refCount++;
                return cacheInfo.asset as Texture;
            }

            return LoadTexture(dir, texture);
        }
        /// <summary>
        /// 注意释放
        /// </summary>
        public Texture LoadTexture(string dir, string texture)
        {
            // The asset key "dir/texture" matches SetRawImageTexture's key, so the entry created
            // here also serves asynchronous requests.
            string abPath = "uitexture/" + dir;
            AssetBundle ab = SyncLoadAB(abPath);
            Texture uiTexture = LoadTexture(dir + "/" + texture, ab, abPath, texture);

            Util.AsyncUnloadAssetBundle(ab);
            return uiTexture;
        }

        /// <summary>
        /// Blocking static font load, cached under the font name with one reference; the name must
        /// not already be cached.
        /// </summary>
        public Font LoadStaticFont(string staticFont)
        {
            string abPath = "staticfont/" + staticFont;
            AssetBundle ab = SyncLoadAB(abPath);
            Font font = LoadStaticFont(staticFont, ab, abPath, staticFont);

            Util.AsyncUnloadAssetBundle(ab);
            return font;
        }

        /// <summary>
        /// 加载prefab资源并缓存，注意prefab下的spriteReference等引用的资源不会加载，需分别在Prefab实例化之后再加载。
        /// </summary>
        private GameObject LoadPrefab(string assetKey, string abPath, string assetName)
        {
            // Used when a download completes: the bundle comes from abCache rather than from a
            // fresh blocking load.
            AssetBundle ab = GetAssetBundle(abPath);
            return LoadPrefab(assetKey, ab, abPath, assetName);
        }

        /// <summary>
        /// Caches the prefab with one reference. A missing asset is logged and returns null without
        /// caching, so the next request for it tries the bundle again.
        /// </summary>
        private GameObject LoadPrefab(string assetKey, AssetBundle ab, string abPath, string assetName)
        {
            GameObject go = ab.LoadAsset<GameObject>(assetName);
            if (!go)
            {
                QLog.LogError("[UIResManager](Error) UIPrefab: {0} {1} is not exist!", ab.name, assetName);
                return null;
            }
            assetCache.Add(assetKey, new AssetCacheInfo(assetKey, abPath, go));

            return go;
        }

        private UILib.UIAtlasHolder LoadUIAtlasHolder(string assetKey, string abPath, string assetName)
        {
            AssetBundle ab = GetAssetBundle(abPath);
            return LoadUIAtlasHolder(assetKey, ab, abPath, assetName);
        }

        /// <summary>
        /// Init runs on each freshly loaded holder before it enters the cache; cache hits return
        /// the same holder without calling Init again.
        /// </summary>
        private UILib.UIAtlasHolder LoadUIAtlasHolder(string assetKey, AssetBundle ab, string abPath, string assetName)
        {
            UILib.UIAtlasHolder uiAtlasHolder = ab.LoadAsset<UILib.UIAtlasHolder>(assetName);
            if (!uiAtlasHolder)
            {
                QLog.LogError("[UIResManager](Error) uiatlas: {0} is not exist!", assetName);
                return null;
            }
            uiAtlasHolder.Init();
            assetCache.Add(assetKey, new AssetCacheInfo(assetKey, abPath, uiAtlasHolder));
            return uiAtlasHolder;
        }

        private Texture LoadTexture(string assetKey, string abPath, string assetName)
        {
            AssetBundle ab = GetAssetBundle(abPath);
            return LoadTexture(assetKey, ab, abPath, assetName);
        }

        /// <summary>
        /// Same as the prefab loader: a missing texture is logged, returns null and is not cached.
        /// </summary>
        private Texture LoadTexture(string assetKey, AssetBundle ab, string abPath, string assetName)
        {
            Texture texture = ab.LoadAsset<Texture>(assetName);
            if (!texture)
            {
                QLog.LogError("[UIResManager](Error) UITexture: {0} {1} is not exist!", ab.name, assetName);
                return null;
            }
            assetCache.Add(assetKey, new AssetCacheInfo(assetKey, abPath, texture));
            return texture;
        }

        private Font LoadStaticFont(string assetKey, string abPath, string assetName)
        {
            AssetBundle ab = GetAssetBundle(abPath);
            return LoadStaticFont(assetKey, ab, abPath, assetName);
        }

        /// <summary>
        /// Same as the prefab loader: a missing font is logged, returns null and is not cached.
        /// </summary>
        private Font LoadStaticFont(string assetKey, AssetBundle ab, string abPath, string assetName)
        {
            Font font = ab.LoadAsset<Font>(assetName);
            if (!font)
            {
                QLog.LogError("[UIResManager](Error) Static Font: {0} {1} is not exist!", ab.name, assetName);
                return null;
            }
            assetCache.Add(assetKey, new AssetCacheInfo(assetKey, abPath, font));
            return font;
        }

        /// <summary>
        /// Reads the versioned file and decodes it; LoadImage replaces the 1x1 starting size with
        /// the image's own size. Any exception while reading or decoding yields the shared
        /// transparent texture, which LateUpdate never destroys.
        /// </summary>
        private Texture2D LoadMiscTextureSyncFromFile(string miscTexturePath)
        {
            try
            {
                byte[] bytes = Singleton<ResService>.Instance.ReadFileWithVersion(miscTexturePath);
                Texture2D t = new Texture2D(1, 1);
                t.LoadImage(bytes);

                return t;
            }
            catch (System.Exception e)
            {
                QLog.Log(string.Format("LoadMiscTextureSyncFromFile failed: {0} {1}", miscTexturePath, e.Message));
                return UILib.RawImage.DefaultTransparentTexture;
            }
        }

        /// <summary>
        /// Per-request completion handler, called once the bundle for abPath is registered in
        /// abCache.
        /// </summary>
        private delegate void LoadResEnd(UIViewLoadInfo info, string abPath);

        private void LoadedUIPrefabEnd(UIViewLoadInfo info, string abPath)
        {
            // A request handled earlier in the same batch may already have cached this asset (for
            // example, a second sprite of the same atlas). In that case the cache hit counts the
            // reference and delivers the asset, and no second load happens.
            if (!GetCacheAsset(info))
            {
                GameObject go = LoadPrefab(info.assetKey, abPath, info.assetName);
                if (go)
                {
                    // Pinning happens only when the asset is first loaded; requests that later hit
                    // the cache never pin it.
                    UIViewAddStaticCacheAsset(info);
                    info.OnGetUIRes(go);
                }
            }
        }

        private void LoadedUIAtlasEnd(UIViewLoadInfo info, string abPath)
        {
            if (!GetCacheAsset(info))
            {
                // The holder's asset name is the atlas name (abName), not the requested sprite
                // name.
                UILib.UIAtlasHolder uiAtlasHolder = LoadUIAtlasHolder(info.assetKey, abPath, info.abName);
                if (uiAtlasHolder)
                {
                    UIViewAddStaticCacheAsset(info);
                    info.OnGetUIRes(uiAtlasHolder);
                }
            }
        }

        private void LoadedUITextureEnd(UIViewLoadInfo info, string abPath)
        {
            if (!GetCacheAsset(info))
            {
                AssetBundle ab = GetAssetBundle(abPath);
                Texture texture = LoadTexture(info.assetKey, abPath, info.assetName);

                if (texture)
                {
                    UIViewAddStaticCacheAsset(info);
                    info.OnGetUIRes(texture);
                }
            }
        }

        private void LoadedStaticFontEnd(UIViewLoadInfo info, string abPath)
        {
            if (!GetCacheAsset(info))
            {
                Font font = LoadStaticFont(info.assetKey, abPath, info.assetName);
                if (font)
                {
                    UIViewAddStaticCacheAsset(info);
                    info.OnGetUIRes(font);
                }
            }
        }
        #endregion

        #region unload asset 

        /// <summary>
        /// Releases one reference per key, so a view that acquired the same key twice must list it
        /// twice.
        /// </summary>
        public void UnloadUIViewAsset(List<string> refAssetKeys)
        {
            foreach (string assetKey in refAssetKeys)
            {
                RemoveAssetReference(assetKey);
            }
        }

        /// <summary>
        /// Pinned keys and unknown keys are ignored. Only the step to exactly zero schedules an
        /// unload delWaitTime seconds out, and an asset already in delAssetList is not added twice.
        /// </summary>
        public void RemoveAssetReference(string assetKey)
        {
            if (staticCacheList.Contains(assetKey))
            {
                return;
            }
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(assetKey, out cacheInfo))
            {
                cacheInfo.refCount--;
                if (cacheInfo.refCount == 0)
                {
                    cacheInfo.delTime = Time.realtimeSinceStartup + delWaitTime;
                    if (!delAssetList.Contains(cacheInfo))
                        delAssetList.Add(cacheInfo);
                }
            }
        }

        /// <summary>
        /// Removes the asset from assetCache, unloads its Unity objects according to its type, then
        /// returns one reference to the bundle it came from, dropping the bundle entry when none
        /// remain.
        /// </summary>
        private void UnloadAsset(AssetCacheInfo cacheInfo)
        {
            assetCache.Remove(cacheInfo.assetKey);

            // Prefabs are only dropped from the cache; no Unity object is unloaded for them here.
            if (cacheInfo.asset is GameObject)
            {
            }
            else if (cacheInfo.asset is UILib.UIAtlasHolder)
            {
                // The holder's sprites and atlas are unloaded together with the holder itself.
                UILib.UIAtlasHolder atlasHolder = cacheInfo.asset as UILib.UIAtlasHolder;
                foreach (Sprite sprite in atlasHolder.spriteArray)
                {
                    Resources.UnloadAsset(sprite);
                }

                Resources.UnloadAsset(atlasHolder.uiAtlas);
                Resources.UnloadAsset(cacheInfo.asset);
            }
            else if (cacheInfo.asset is Texture2D)
            {
                Resources.UnloadAsset(cacheInfo.asset);
            }
            else
            {
                // Any other asset reaching this point is treated as a Font, as stored by the
                // static font loaders, and its material's main texture and material are unloaded
                // with it.
                Font font = cacheInfo.asset as Font;
                Resources.UnloadAsset(font.material.mainTexture);
                Resources.UnloadAsset(font.material);
                Resources.UnloadAsset(font);
            }

            ABCacheInfo cache;
            // The bundle entry may already be gone if LateUpdate expired it by age; then no bundle
            // reference is returned.
            if (abCache.TryGetValue(cacheInfo.abPath, out cache))
            {
                if (cache != null && cache.SubRef() <= 0)
                {
                    abCache.Remove(cacheInfo.abPath);
                }
            }
        }
        #endregion

        #region get asset
        /// <summary>
        /// Loads and caches on first use. If the bundle has no font of that name, null is cached
        /// and returned, and later calls return that null without reloading.
        /// </summary>
        public Font GetDynamicsFont(string font)
        {
            if (!dynamicFontCache.ContainsKey(font))
            {
                LoadAllDynamicsFonts(new string[] { font });
            }
            return dynamicFontCache[font];
        }

        /// <summary>
        /// Lookup only: returns null when the atlas is not loaded, and takes no reference.
        /// </summary>
        public Sprite GetSprite(string atlas, string sprite)
        {
            string abPath = "uiatlas/" + atlas;
            if (assetCache.ContainsKey(abPath))
            {
                return (assetCache[abPath].asset as UILib.UIAtlasHolder).GetSprite(sprite);
            }

            return null;
        }

        /// <summary>
        /// On a hit, counts one reference and reports the key for a later RemoveAssetReference. On
        /// a miss, loads the atlas synchronously and reports a null key.
        /// </summary>
        public Sprite GetOrLoadSprite(string atlas, string sprite, out string assetkey)
        {
            string abPath = "uiatlas/" + atlas;
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(abPath, out cacheInfo))
            {
                cacheInfo.refCount++;
                UILib.UIAtlasHolder atlasHolder = assetCache[abPath].asset as UILib.UIAtlasHolder;
                assetkey = abPath;
                return atlasHolder.GetSprite(sprite);
            }

            UILib.UIAtlasHolder newAtlasHolder = LoadUIAtlasHolder(atlas);
            assetkey = null;
            return newAtlasHolder.GetSprite(sprite);
        }

        /// <summary>
        /// Non-blocking variant. A miss starts an asynchronous atlas load with no view or image and
        /// returns null. OnAtlasLoad is stored as that load's callback, and the load counts its own
        /// reference under "uiatlas/&lt;atlas&gt;".
        /// </summary>
        public Sprite GetOrLoadSpriteAsync(string atlas, string sprite, System.Action<UIViewLoadInfo> OnAtlasLoad, out string assetkey)
        {
            string abPath = "uiatlas/" + atlas;
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(abPath, out cacheInfo))
            {
                cacheInfo.refCount++;
                UILib.UIAtlasHolder atlasHolder = assetCache[abPath].asset as UILib.UIAtlasHolder;
                assetkey = abPath;
                return atlasHolder.GetSprite(sprite);
            }
            else
            {
                assetkey = null;
                //atlas异步加载
                SetImageSprite(null, null, atlas, sprite, null, null, OnAtlasLoad);
                return null;
            }
        }

        /// <summary>
        /// Returns the bundle held by a cached loader; logs and returns null when the path is not
        /// cached or its loader has no bundle.
        /// </summary>
        private AssetBundle GetAssetBundle(string abPath)
        {
            ABCacheInfo cacheInfo;
            if (abCache.TryGetValue(abPath, out cacheInfo) && cacheInfo != null && cacheInfo.loader != null && cacheInfo.loader.assetBundle != null)
            {
                return cacheInfo.loader.assetBundle;
            }
            QLog.LogError("[UIResManager](Error) GetAssetBundle: {0} is not exist!", abPath);

            return null;
        }

        /// <summary>
        /// Pins the asset when there is no owning view (preloads and predownloads) or when the view
        /// is static or needs caching.
        /// </summary>
        public void UIViewAddStaticCacheAsset(UIViewLoadInfo info)
        {
            if (info.uiView == null || info.uiView.isStaticUI || info.uiView.isNeedCache)
            {
                AddStaticCacheAsset(info.assetKey);
            }
        }

        /// <summary>
        /// The Contains check keeps each key in the list at most once.
        /// </summary>
        public void AddStaticCacheAsset(string assetPath)
        {
            if (!staticCacheList.Contains(assetPath))
                staticCacheList.Add(assetPath);
        }
        #endregion

        #region preload ui asset
        /// <summary>
        /// Registers the downloaded bundle in abCache, or adds a reference to it, without
        /// extracting any asset. The bundle path comes from the first assetParams entry, which
        /// AddWWWLoaderQueueToBatch stored.
        /// </summary>
        private void PreloadUIAssetBundleCallback(WWWLoaderBatch batch)
        {
            WWWLoader loader = batch.dependentLoaderQueue[0].MainLoader;
            if (loader == null || loader.assetParams.Count < 1)
            {
                batch.BatchRefCount--;
                return;
            }

            string abPath = loader.assetParams[0].ToString();
            ABCacheInfo cacheInfo;
            if (abCache.TryGetValue(abPath, out cacheInfo) && cacheInfo != null)
            {
                cacheInfo.AddRef();
            }
            else
            {
                cacheInfo = new ABCacheInfo(loader);
                abCache.Add(abPath, cacheInfo);
            }
        }

        /// <summary>
        /// If an asset is already cached under this exact key, it gets one more reference and
        /// nothing is downloaded. Atlas keys equal their bundle path, so "uiatlas/&lt;atlas&gt;"
        /// matches a loaded atlas. Otherwise the bundle is fetched at very low priority and only
        /// registered in abCache.
        /// </summary>
        public void PreloadUIAssetBundle(string abPath)
        {
            AssetCacheInfo cacheInfo;
            if (assetCache.TryGetValue(abPath, out cacheInfo))
            {
                cacheInfo.refCount++;
                return;
            }

            AddWWWLoaderQueueToBatch(abPath, PreloadUIAssetBundleCallback, AssetPRI.DownloadPRI_VeryLow);
        }

        /// <summary>
        /// Preloads run the normal request path with no view and no target, so whatever they load
        /// is pinned by UIViewAddStaticCacheAsset.
        /// </summary>
        public void PreloadUIPrefab(string uiPrefab)
        {
            LoadUIPrefab(null, uiPrefab, null);
        }

        public void PreloadUIAtlas(string uiAtlas)
        {
            // The atlas is cached by bundle path, so the missing sprite name plays no part in what
            // is cached.
            SetImageSprite(null, null, uiAtlas, null, null);
        }

        public void PreloadUITexture(string dir, string uiTexture)
        {
            SetRawImageTexture(null, null, dir, uiTexture, null);
        }

        public void PreloadStaticFont(string staticFont)
        {
            SetTextStaticFont(null, null, staticFont, null);
        }

        /// <summary>
        /// Synchronous; with a null text, SetTextDynamicsFont only loads and caches the font.
        /// </summary>
        public void PreloadDynamicFont(string dynamicfont)
        {
            SetTextDynamicsFont(null, dynamicfont, null);
        }

        /// <summary>
        /// Returns true when the request joined an existing wait list, meaning a batch is already
        /// running. Returns false when it created the list, meaning the caller must start the
        /// batch. Either way the request is now in the list that LoadCallBack drains.
        /// </summary>
        private bool AddViewLoadInfo(UIViewLoadInfo info)
        {
            List<UIViewLoadInfo> infos;
            if (resLoadingMap.TryGetValue(info.abPath, out infos))
            {
                infos.Add(info);
                return true;
            }
            else
            {
                infos = new List<UIViewLoadInfo>();
                infos.Add(info);
                resLoadingMap.Add(info.abPath, infos);
                return false;
            }
        }

        /// <summary>
        /// Same contract as AddViewLoadInfo, for loose textures keyed by file path.
        /// </summary>
        private bool AddMiscTextureLoadInfo(UIMiscTextureLoadInfo info)
        {
            List<UIMiscTextureLoadInfo> infos;
            if (miscTextureLoadingDictionary.TryGetValue(info.MiscTexturePath, out infos))
            {
                infos.Add(info);
                return true;
            }
            else
            {
                infos = new List<UIMiscTextureLoadInfo>();
                infos.Add(info);
                miscTextureLoadingDictionary.Add(info.MiscTexturePath, infos);
                return false;
            }
        }

        /// <summary>
        /// Batch completion for asset requests. The bundle gets one reference for the whole batch,
        /// however many requests waited on it. Example: three sprites of one atlas queued together
        /// give one bundle reference and three handler calls; the first loads and caches the atlas
        /// with count 1, and the next two hit the cache, ending at count 3. The batch count is
        /// lowered on both exits.
        /// </summary>
        private void LoadCallBack(WWWLoaderBatch batch, LoadResEnd func)
        {
            WWWLoader loader = batch.dependentLoaderQueue[0].MainLoader;
            if (loader == null || loader.assetParams.Count < 1)
            {
                batch.BatchRefCount--;
                return;
            }
            string abPath = loader.assetParams[0].ToString();
            ABCacheInfo cacheInfo;
            if (abCache.TryGetValue(abPath, out cacheInfo) && cacheInfo != null)
            {
                cacheInfo.AddRef();
            }
            else
            {
                cacheInfo = new ABCacheInfo(loader);
                abCache.Add(abPath, cacheInfo);
            }

            List<UIViewLoadInfo> infos;
            if (resLoadingMap.TryGetValue(abPath, out infos))
            {
                for (int i = 0; i < infos.Count; i++)
                {
                    func(infos[i], abPath);
                }
                // Removing the key lets a later miss for this bundle start a new batch; with an
                // empty list left behind, AddViewLoadInfo would keep appending and no batch would
                // start.
                infos.Clear();
                resLoadingMap.Remove(abPath);
            }

            batch.BatchRefCount--;
        }

        private delegate void LoadMiscTextureEndDelegate(UIMiscTextureLoadInfo info, string miscTexturePath);

        /// <summary>
        /// Decodes once and hands the same texture to every waiting request, counting one reference
        /// per waiter, so three waiters leave refCount at 3. With no waiters for the path it does
        /// nothing.
        /// </summary>
        private void OnMiscTextureDownloadComplete(string miscTexturePath)
        {
            List<UIMiscTextureLoadInfo> infos;
            if (miscTextureLoadingDictionary.TryGetValue(miscTexturePath, out infos))
            {
                Texture2D texture = LoadMiscTextureSyncFromFile(miscTexturePath);
                MiscTextureCache cacheInfo = new MiscTextureCache(miscTexturePath, texture);

                for (int i = 0; i < infos.Count; i++)
                {
                    cacheInfo.refCount++;
                    infos[i].OnMiscTextureLoaded(texture);
                }

                AddMiscTextureCache(miscTexturePath, cacheInfo);

                infos.Clear();
                miscTextureLoadingDictionary.Remove(miscTexturePath);
            }
        }

        /// <summary>
        /// When the bundle is cached, takes one bundle reference for this request and runs the
        /// completion handler right away, so callbacks can fire before the public request method
        /// returns.
        /// </summary>
        private bool TryLoadFromABCache(string abPath, UIViewLoadInfo viewInfo, LoadResEnd func)
        {
            ABCacheInfo cacheInfo;
            if (abCache.TryGetValue(abPath, out cacheInfo) && cacheInfo != null)
            {
                cacheInfo.AddRef();
                func(viewInfo, abPath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a one-bundle download batch named after the path. The loader URL
        /// "assetbundle/&lt;os&gt;/ugui/&lt;path&gt;" is built in a shared StringBuilder that is
        /// emptied first so earlier contents do not leak in. The bare path goes into the main
        /// loader's assetParams so the completion callback can map the download back to
        /// resLoadingMap and abCache.
        /// </summary>
        private WWWLoaderBatch AddWWWLoaderQueueToBatch(string AssetUrl, WWWLoaderBatch.BatchComplete fun, AssetPRI assetPRIType = AssetPRI.DownloadPRI_Common)
        {
            var batchLoader = BatchManager.instance.CreateBatchLoader(fun);
            batchLoader.SetBatchName(AssetUrl);

            CommonConst.StringBuffer.Length = 0;
            CommonConst.StringBuffer.AppendFormat("assetbundle/{0}/ugui/{1}", ClientInfo.GetOsType(), AssetUrl);
            var dependLoaderQueue = BatchManager.instance.AddDependentLoaderToBatch(batchLoader, CommonConst.StringBuffer.ToString(), null, null, assetPRIType, false);
            dependLoaderQueue.MainLoader.assetParams.Add(AssetUrl);
            batchLoader.CmpInsertElementToBatch();
            return batchLoader;
        }

        private bool AddWebpDecodeInfo(UIViewLoadInfo info)
        {
            List<UIViewLoadInfo> infos;
            if (webpDecodingMap.TryGetValue(info.assetKey, out infos))
            {
                infos.Add(info);
                return true;
            }
            else
            {
                infos = new List<UIViewLoadInfo>();
                infos.Add(info);
                webpDecodingMap.Add(info.assetKey, infos);
                return false;
            }
        }

        private bool IsTextureNeedDecodeInThread(int width, int height)
        {
            return (width > CommonConst.TextureDecodeInThreadSizeThreshold || height > CommonConst.TextureDecodeInThreadSizeThreshold);
        }
        #endregion

        #region predownload ui prefab depended resources
        //预下载uiprefab依赖的uiatlas, uitexture, statictext资源
        private List<string> predownloadStatusCacheList = new List<string>();

        /// <summary>
        /// Ids returned by PredownloadUIPrefabResource; incremented before use, so the first
        /// request gets 1.
        /// </summary>
        private int PredownloadUIPrefabRequestGlobalIndex = 0;
        /// <summary>
        /// Predownload requests still waiting on at least one prefab; an entry is removed when its
        /// Lua callback fires.
        /// </summary>
        private List<PredownloadUIPrefabsInfo> PredownloadingUIPrefabList = new List<PredownloadUIPrefabsInfo>();
        #region
        /// <summary>
        /// Cached bundle whose count starts at 1 and moves in step with the loader's
        /// WWWLoaderRefCount. lastLoadTime is set on creation and on each AddRef, and drives the
        /// age-based expiry in LateUpdate.
        /// </summary>
        [DoNotToLua]
        public class ABCacheInfo
        {
            public WWWLoader loader;
            public int refCount;
            public float lastLoadTime;

            public ABCacheInfo(WWWLoader loader)
            {
                this.loader = loader;
                this.refCount = 1;
                loader.WWWLoaderRefCount++;
                this.lastLoadTime = Time.realtimeSinceStartup;
            }

            public void AddRef()
            {
                refCount++;
                loader.WWWLoaderRefCount++;
                lastLoadTime = Time.realtimeSinceStartup;
            }

            /// <summary>
            /// Returns the count after decrementing, so 0 means the last reference has just been
            /// released.
            /// </summary>
            public int SubRef()
            {
                loader.WWWLoaderRefCount--;
                return --refCount;
            }
        }

        /// <summary>
        /// Cached asset whose count starts at 1 for the request that loaded it. abPath names the
        /// bundle to release on unload, and delTime is the real time after which a zero-count entry
        /// is unloaded.
        /// </summary>
        [DoNotToLua]
        public class AssetCacheInfo
        {
            public string assetKey;
            public string abPath;
            public int refCount;
            public UnityEngine.Object asset;
            public float delTime;

            public AssetCacheInfo(string assetKey, string abPath, UnityEngine.Object asset)
            {
                this.assetKey = assetKey;
                this.abPath = abPath;
                this.asset = asset;
                this.refCount = 1;
            }
        }

        /// <summary>
        /// Starts with no references because OnMiscTextureDownloadComplete adds one for each
        /// waiting request after creating it.
        /// </summary>
        [DoNotToLua]
        public class MiscTextureCache
        {
            public string miscTexturePath;
            public int refCount;
            public Texture2D texture2D;
            public float delTime;

            public MiscTextureCache(string assetKey, Texture2D texture2D)
            {
                this.miscTexturePath = assetKey;
                this.texture2D = texture2D;
                this.refCount = 0;
            }
        }
        #endregion

        /// <summary>
        /// Tracks one prefab's dependencies per bundle rather than per asset. Atlas names, texture
        /// directories and font names are deduplicated, so ten sprites from two atlases give two
        /// entries. A mark for a name that was never registered is ignored.
        /// </summary>
        private class PredownloadUIPrefabDependedResources
        {
            private Dictionary<string, bool> AtlasPredownloadStatus = new Dictionary<string, bool>();
            private Dictionary<string, bool> TexturePredownloadStatus = new Dictionary<string, bool>();
            private Dictionary<string, bool> StaticFontPredownloadStatus = new Dictionary<string, bool>();

            public PredownloadUIPrefabDependedResources(UILib.SpriteReference[] spriteReferences, UILib.TextureReference[] textureReferences, UILib.StaticFontReference[] staticFontReferences)
            {
                foreach (UILib.SpriteReference spriteReference in spriteReferences)
                {
                    if (!AtlasPredownloadStatus.ContainsKey(spriteReference.atlasName))
                    {
                        AtlasPredownloadStatus.Add(spriteReference.atlasName, false);
                    }
                }
                foreach (UILib.TextureReference textureReference in textureReferences)
                {
                    if (!TexturePredownloadStatus.ContainsKey(textureReference.dirName))
                    {
                        TexturePredownloadStatus.Add(textureReference.dirName, false);
                    }
                }
                foreach (UILib.StaticFontReference staticFontReference in staticFontReferences)
                {
                    if (!StaticFontPredownloadStatus.ContainsKey(staticFontReference.fontName))
                    {
                        StaticFontPredownloadStatus.Add(staticFontReference.fontName, false);
                    }
                }
            }

            public void OnAtlasDownloaded(string atlasName)
            {
                if (AtlasPredownloadStatus.ContainsKey(atlasName))
                {
                    AtlasPredownloadStatus[atlasName] = true;
                }
            }

            public void OnTextureDownloaded(string dirName)
            {
                if (TexturePredownloadStatus.ContainsKey(dirName))
                {
                    TexturePredownloadStatus[dirName] = true;
                }
            }

            public void OnStaticFontDownloaded(string staticFontName)
            {
                if (StaticFontPredownloadStatus.ContainsKey(staticFontName))
                {
                    StaticFontPredownloadStatus[staticFontName] = true;
                }
            }

            /// <summary>
            /// True when every tracked atlas, directory and font is marked, and also when nothing
            /// is tracked.
            /// </summary>
            public bool IsAllDownloaded
            {
                get
                {
                    foreach (bool atlasStatus in AtlasPredownloadStatus.Values)
                    {
                        if (atlasStatus == false)
                        {
                            return false;
                        }
                    }
                    foreach (bool textureStatus in TexturePredownloadStatus.Values)
                    {
                        if (textureStatus == false)
                        {
                            return false;
                        }
                    }
                    foreach (bool staticFontStatus in StaticFontPredownloadStatus.Values)
                    {
                        if (staticFontStatus == false)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// One predownload request: a done flag per listed prefab, dependency trackers keyed by
        /// prefab, and the Lua callback to fire once. IsAllDownloaded looks only at the prefab
        /// flags, which are set after each prefab's dependencies have completed.
        /// </summary>
        private class PredownloadUIPrefabsInfo
        {
            public int RequestIndex;
            public Dictionary<string, bool> PredownloadUIPrefabStatus;
            public Dictionary<string, PredownloadUIPrefabDependedResources> PrefabDependedResourceDownloadStatus;
            public LuaFunction PredownloadCompleteLuaCallback;

            public PredownloadUIPrefabsInfo(int index, string[] uiPrefabs, LuaFunction completeCallback)
            {
                RequestIndex = index;
                PredownloadUIPrefabStatus = new Dictionary<string, bool>();
                PrefabDependedResourceDownloadStatus = new Dictionary<string, PredownloadUIPrefabDependedResources>();
                foreach (string uiPrefab in uiPrefabs)
                {
                    // Duplicate names in uiPrefabs make Dictionary.Add throw, so the array must
                    // not repeat a prefab.
                    PredownloadUIPrefabStatus.Add(uiPrefab, false);
                }
                PredownloadCompleteLuaCallback = completeCallback;
            }

            public void AddPrefabDependedResources(string uiPrefab, UILib.SpriteReference[] spriteReferences, UILib.TextureReference[] textureReferences, UILib.StaticFontReference[] staticFontReferences)
            {
                // The first registration for a prefab is kept; later ones are ignored.
                if (!PrefabDependedResourceDownloadStatus.ContainsKey(uiPrefab))
                {
                    PrefabDependedResourceDownloadStatus.Add(uiPrefab, new PredownloadUIPrefabDependedResources(spriteReferences, textureReferences, staticFontReferences));
                }
            }

            /// <summary>
            /// True once every listed prefab is flagged; with an empty prefab list it is true from
            /// the start.
            /// </summary>
            public bool IsAllDownloaded
            {
                get
                {
                    foreach (bool uiPrefabStatus in PredownloadUIPrefabStatus.Values)
                    {
                        if (uiPrefabStatus == false)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }
        //预下载uiprefab依赖的uiatlas, uitexture, statictext资源
        public int PredownloadUIPrefabResource(string[] uiPrefabs, LuaFunction completeCallback)
        {
            // Starts a predownload and returns its id. Prefabs already fully predownloaded
            // complete at once, which can fire completeCallback and remove the request before this
            // method returns; the id passed to the callback equals the returned one. The others
            // load through LoadUIPrefab with OnUIPrefabPredownloaded as their load callback. With
            // an empty array no prefab is ever flagged, so the callback is not called.
            PredownloadUIPrefabRequestGlobalIndex++;
            PredownloadUIPrefabsInfo info = new PredownloadUIPrefabsInfo(PredownloadUIPrefabRequestGlobalIndex, uiPrefabs, completeCallback);
            PredownloadingUIPrefabList.Add(info);
            foreach (string uiPrefab in uiPrefabs)
            {
                if (predownloadStatusCacheList.Contains(uiPrefab))
                {
                    OnUIPrefabAllDependedResourcesPredownloaded(uiPrefab);
                    continue;
                }
                else
                {
                    LoadUIPrefab(null, uiPrefab, null, OnUIPrefabPredownloaded);
                }
            }

            return PredownloadUIPrefabRequestGlobalIndex;
        }

        //uiprefab download callback之后parse, 之后遍历查找该prefab依赖的资源下载状态，并下载
        private void OnUIPrefabPredownloaded(UIViewLoadInfo uiViewLoadInfo)
        {
            // Searches the prefab asset, inactive children included, for the three reference
            // component types. A prefab with none is complete at once. Otherwise each dependency
            // is requested with no view, so it is pinned once loaded, and reports back through
            // OnUIPrefabDependedResourcePredownloaded.
            GameObject uiPrefab = uiViewLoadInfo.asset as GameObject;
            UILib.SpriteReference[] spriteReferences = uiPrefab.GetComponentsInChildren<UILib.SpriteReference>(true);
            UILib.TextureReference[] textureReferences = uiPrefab.GetComponentsInChildren<UILib.TextureReference>(true);
            UILib.StaticFontReference[] staticFontReferences = uiPrefab.GetComponentsInChildren<UILib.StaticFontReference>(true);
            if (spriteReferences.Length + textureReferences.Length + staticFontReferences.Length <= 0)
            {
                OnUIPrefabAllDependedResourcesPredownloaded(uiViewLoadInfo.assetKey);
                return;
            }

            // Registering first means a dependency that completes during its own request call
            // still finds its tracker.
            AddPredownloadUIPrefabDependedResources(uiViewLoadInfo.assetKey, spriteReferences, textureReferences, staticFontReferences);
            foreach (UILib.SpriteReference spriteReference in spriteReferences)
            {
                SetImageSprite(null, spriteReference.image, spriteReference.atlasName, spriteReference.spriteName, null, null, OnUIPrefabDependedResourcePredownloaded);
            }
            foreach (UILib.TextureReference textureReference in textureReferences)
            {
                SetRawImageTexture(null, textureReference.rawImage, textureReference.dirName, textureReference.textureName, null, null, OnUIPrefabDependedResourcePredownloaded);
            }
            foreach (UILib.StaticFontReference staticFontReference in staticFontReferences)
            {
                SetTextStaticFont(null, staticFontReference.text, staticFontReference.fontName, null, null, OnUIPrefabDependedResourcePredownloaded);
            }
        }

        //for multi predownloading uiPrefabs, load depended resources except ui prefabs(already predownloaded in OnUIPrefabPredownloaded)
        //in one time
        private void AddPredownloadUIPrefabDependedResources(string uiPrefab, UILib.SpriteReference[] spriteReferences, UILib.TextureReference[] textureReferences, UILib.StaticFontReference[] staticFontReferences)
        {
            // Adds the tracker to every in-progress request, not only those that list the prefab;
            // only requests that list it act when it completes.
            foreach (PredownloadUIPrefabsInfo info in PredownloadingUIPrefabList)
            {
                info.AddPrefabDependedResources(uiPrefab, spriteReferences, textureReferences, staticFontReferences);
            }
        }

        /// <summary>
        /// Marks the delivered bundle in every prefab tracker of every in-progress request,
        /// according to resource type and bundle name, and reports each prefab whose trackers are
        /// all marked. A prefab already reported may be reported again;
        /// OnUIPrefabAllDependedResourcesPredownloaded skips finished requests and re-flags
        /// harmlessly.
        /// </summary>
        private void OnUIPrefabDependedResourcePredownloaded(UIViewLoadInfo uIViewLoadInfo)
        {
            if (PredownloadingUIPrefabList.Count <= 0) return;

            for (int i = PredownloadingUIPrefabList.Count - 1; i >= 0; i--)
            {
                // Reporting a prefab can remove one or more requests from the list during this
                // loop, so the index is checked again before use.
                if (i > PredownloadingUIPrefabList.Count - 1 || i < 0)
                    continue;

                var predonwloadUIPrefabsInfo = PredownloadingUIPrefabList[i];
                foreach (KeyValuePair<string, PredownloadUIPrefabDependedResources> prefabDependedResources in predonwloadUIPrefabsInfo.PrefabDependedResourceDownloadStatus)
                {
                    string prefab = prefabDependedResources.Key;
                    if (uIViewLoadInfo.resType == UIViewResType.UIAtlas)
                    {
                        // abName holds the atlas name, texture directory or font name set by the
                        // Set methods, matching the tracker keys.
                        prefabDependedResources.Value.OnAtlasDownloaded((uIViewLoadInfo.abName));
                    }
                    else if (uIViewLoadInfo.resType == UIViewResType.Texture)
                    {
                        prefabDependedResources.Value.OnTextureDownloaded(uIViewLoadInfo.abName);
                    }
                    else if (uIViewLoadInfo.resType == UIViewResType.StaticFont)
                    {
                        prefabDependedResources.Value.OnStaticFontDownloaded(uIViewLoadInfo.abName);
                    }

                    if (predonwloadUIPrefabsInfo.PrefabDependedResourceDownloadStatus[prefab].IsAllDownloaded)
                    {
                        OnUIPrefabAllDependedResourcesPredownloaded(prefab);
                    }
                }
            }
        }

        /// <summary>
        /// Records the prefab as fully predownloaded so later requests skip it, then flags it in
        /// each unfinished request that lists it. A request with every flag set calls its Lua
        /// function once with its id, disposes it and leaves the list. Walking backwards keeps
        /// RemoveAt from skipping entries.
        /// </summary>
        private void OnUIPrefabAllDependedResourcesPredownloaded(string uiPrefab)
        {
            if (!predownloadStatusCacheList.Contains(uiPrefab))
            {
                predownloadStatusCacheList.Add(uiPrefab);
            }

            for (int i = PredownloadingUIPrefabList.Count - 1; i >= 0; i--)
            {
                PredownloadUIPrefabsInfo info = PredownloadingUIPrefabList[i];
                if (info.IsAllDownloaded)
                {
                    continue;
                }
                if (info.PredownloadUIPrefabStatus.ContainsKey(uiPrefab))
                {
                    info.PredownloadUIPrefabStatus[uiPrefab] = true;
                    if (info.IsAllDownloaded)
                    {
                        if (info.PredownloadCompleteLuaCallback != null)
                        {
                            info.PredownloadCompleteLuaCallback.Call(info.RequestIndex);
                            info.PredownloadCompleteLuaCallback.Dispose();
                            info.PredownloadCompleteLuaCallback = null;
                        }
                        PredownloadingUIPrefabList.RemoveAt(i);
                    }
                }
            }
        }

        //预下载当前所有将要使用到的资源，减少后面等待时间
        public void BatchEnsureFileList(string[] fileList, AssetPRI priority, LuaFunction onDownloadStart, LuaFunction onDownloadError, LuaFunction onDownloadComplete)
        {
            // Forwards to ResService unchanged; nothing is cached or counted here.
            Singleton<ResService>.Instance.BatchEnsureFileList(fileList, priority, onDownloadStart, onDownloadError, onDownloadComplete);
        }
        #endregion
    }
}
