/*
 * Runs the full-screen loading view shown while the client updates, as a lazily created singleton.
 * OpenView must come first: it runs loading.lua so the LoadingModule Lua table can supply display
 * strings, loads the view and texture bundles, binds children by name, and parents the view under
 * the loading layer, still inactive until Init. Callers report progress through SetProcess, and
 * Update eases the slider toward that target and rotates background images until the bar reaches
 * 100%. The confirm dialogs share one panel and one pair of buttons, each replacing handlers and
 * texts. Destroy releases the view, textures and bundles.
 */
using System;
using UILib;
using UnityEngine;
using System.Collections.Generic;
using UI;
using UnityEngine.EventSystems;
using OPS.Obfuscator.Attribute;
using LuaInterface;

public class UILoadPanel : MonoBehaviour
{
    /// <summary>
    /// When false, Update stops writing the percentage into jinduTxt; ShowUpdateTips clears it and
    /// nothing sets it back.
    /// </summary>
    private bool jinduTxtStr = true;

    private static UILoadPanel instance;
    private GameObject uiObj;
    [HideInInspector] private RawImage circleImg;
    [HideInInspector] private RawImage titleImg;
    [HideInInspector] private RawImage bgRImg;
    [HideInInspector] private Slider jinduSlid;
    [HideInInspector] private Text totalTxt;
    [HideInInspector] private Text jinduTxt;
    [HideInInspector] private Text tipTxt;
    [HideInInspector] private GameObject simpleTipsPanel;
    [HideInInspector] private Text simpleTipsTxt;
    [HideInInspector] private GameObject confirmPanel;
    [HideInInspector] private Text confirmTxt;
    [HideInInspector] private Button confirmBtn;
    [HideInInspector] private Button cancelBtn;
    [HideInInspector] public Text confirmBtnTxt;
    [HideInInspector] public Text cancelBtnTxt;
    [HideInInspector] public Text clearCacheTxt;

    /// <summary>
    /// Target progress from 0 to 1 set by SetProcess; the slider eases toward it in Update.
    /// </summary>
    private float percentage;
    /// <summary>
    /// Time since the slider last stepped; a step needs more than 0.05 s.
    /// </summary>
    private float processTime;

    //实例属性
    public static UILoadPanel Instance
    {
        // Creates a GameObject named UpdateLoadUI on first use; after Destroy removes it, Unity's
        // null comparison makes the next access build a new one.
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("UpdateLoadUI");
                instance = obj.AddComponent<UILoadPanel>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Set once the slider reaches 1; it halts Update and background rotation until ResetProcessbar
    /// clears it.
    /// </summary>
    public bool IsProcessEnd { get; set; }

    public bool IsShowComplete { get; set; }

    private Action<bool> confirmUpdateCallback;
    private Action<bool> confirmRestartCallback;
    private Action<bool> confirmClearCacheCallback;
    private Action<bool> confirmExportCallback;

    private AssetBundle uiAB;
    private AssetBundle textureAB;
    private List<Texture> textures;

    /// <summary>
    /// Initialized when the component is created, so the first switch comes 7 seconds after that,
    /// not after loading starts.
    /// </summary>
    private DateTime lastSwitchBackgroundTime = DateTime.Now;
    private string[] backgroundImages;
    private int lastCheckSwitchBackgroundIndex = 0;

    /// <summary>
    /// Set at the end of LoadView; Update and CheckSwitchBackground do nothing before then.
    /// </summary>
    private bool startLoading = false;

    private void Update()
    {
        if (this.uiObj == null || IsProcessEnd || !this.startLoading)
        {
            return;
        }

        this.processTime += Time.deltaTime;
        // Steps at most once per 0.05 s: by 0.05 while the gap exceeds 0.05, then by 0.01, then it
        // snaps to the target. From 0.20 toward 0.33 it goes 0.25, 0.30, 0.31, 0.32, then 0.33. A
        // target above 1 is ignored, so the bar does not move toward it.
        if (this.jinduSlid.value<this.percentage && this.percentage<=1 && this.processTime > 0.05f)
        {
            if (this.jinduSlid.value + 0.05f < this.percentage)
            {
                this.jinduSlid.value += 0.05f;
                this.processTime = 0f;
            }
            else if (this.jinduSlid.value + 0.01f < this.percentage)
            {
                this.jinduSlid.value += 0.01f;
                this.processTime = 0f;
            }
            else
            {
                this.jinduSlid.value = (float)this.percentage;
                this.processTime = 0f;
            }

            if(jinduTxtStr == true)
            {
                this.jinduTxt.text = string.Format("{0:P0}", this.jinduSlid.value);
            }
        }

        // Runs every frame, not only when the slider steps.
        CheckSwitchBackground();

        // Reaching 1, whether by easing or through SetProcessValue, ends the loading process.
        if (this.jinduSlid.value >= 1)
        {
            QLog.Log("[KeyPath] Loading Process 100% Finish!");
            IsProcessEnd = true;
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
    }

    /// <summary>
    /// Order matters: BindUIField needs the object LoadView instantiates, and SetView parents it.
    /// IsShowComplete is set only if all three return without throwing.
    /// </summary>
    public void OpenView()
    {
        PlatformSDK.GetInstance().CallPlatformFunc("pre_loading", string.Empty);
        this.LoadView();
        this.BindUIField();
        this.SetView();
        IsShowComplete = true;
    }

    private void LoadView()
    {
        string content;
        // Any failure reading or running the decrypted file falls back to the copy in
        // StreamingAssets; the fallback is not wrapped in a try, so an error there propagates out
        // of OpenView.
        try
        {
            content = AssetBundleConfig.DecryptByFile("/misc/loading.lua");
            LuaScriptMgr.GetInstance().DoString(content);
        }
        catch (Exception)
        {
            QLog.Log("[KeyPath] Read loading.lua error, reloading from streamingassets");
            content = FileHelperEx.Instance.ReadAllTextInStreamingAsset("misc/loading.lua");
            LuaScriptMgr.GetInstance().DoString(content);
        }
        // Both bundles stay loaded while the view lives; Destroy unloads them together with every
        // object loaded from them.
        uiAB = UIResManager.Instance.SyncLoadAB("uiprefab/first_loading_view/first_loading_view_f2");
        textureAB = UIResManager.Instance.SyncLoadAB("uitexture/first_loading_tex_f2");
        var fullScreenPrefab = uiAB.LoadAsset<GameObject>("first_loading_view_f2");
        var backgroundTexture = Util.GetPlatformTexture("/platform/" + ClientInfo.GetOsType() + "/loading_bg.png");
        uiObj = GameObject.Instantiate(fullScreenPrefab);
        textures = new List<Texture>();
        var list = uiObj.GetComponentsInChildren<TextureReference>(true);
        // titleImg and bgRImg are skipped here, and bgRImg gets the platform background below.
        // Every texture loaded is recorded so Destroy can free it.
        foreach (var item in list)
        {
            if (item.rawImage.name == ("titleImg"))
                continue;

            if (item.rawImage.name == ("bgRImg"))
                continue;
            Texture tex = textureAB.LoadAsset<Texture>(item.textureName);
            item.rawImage.texture = tex;
            textures.Add(tex);
        }

        // 设置背景图片
        uiObj.transform.Find("bgRImg").GetComponent<RawImage>().texture = backgroundTexture;
        textures.Add(backgroundTexture);
        
        var fontRefs = uiObj.GetComponentsInChildren<DynamicFontReference>(true);
        foreach (var fontRef in fontRefs)
        {
            Font font = UIResManager.Instance.GetDynamicsFont(fontRef.fontName);
            fontRef.text.font = font;
        }
        startLoading = true;
    }

    private void BindUIField()
    {
        // Children are found by fixed names; if the prefab lacks one, Find returns null and the
        // GetComponent call throws.
        circleImg = uiObj.transform.Find("circleImg").GetComponent<RawImage>();
        titleImg = uiObj.transform.Find("titleImg").GetComponent<RawImage>();
        bgRImg = uiObj.transform.Find("bgRImg").GetComponent<RawImage>();
        jinduSlid = uiObj.transform.Find("jinduSlid").GetComponent<Slider>();
        totalTxt = uiObj.transform.Find("totalTxt").GetComponent<Text>();
        jinduTxt = uiObj.transform.Find("jinduTxt").GetComponent<Text>();
        tipTxt = uiObj.transform.Find("tipTxt").GetComponent<Text>();
        clearCacheTxt = uiObj.transform.Find("clearCacheTxt").GetComponent<Text>();

        simpleTipsPanel = uiObj.transform.Find("simpleTipsPanel").gameObject;
        simpleTipsTxt = simpleTipsPanel.transform.Find("simpleTipsTxt").GetComponent<Text>();
        confirmPanel = uiObj.transform.Find("confirmPanel").gameObject;
        confirmTxt = confirmPanel.transform.Find("confirmTxt").GetComponent<Text>();
        confirmBtn = confirmPanel.transform.Find("confirmBtn").GetComponent<Button>();
        cancelBtn = confirmPanel.transform.Find("cancelBtn").GetComponent<Button>();
        confirmBtnTxt = confirmBtn.transform.Find("Text").GetComponent<Text>();
        cancelBtnTxt = cancelBtn.transform.Find("Text").GetComponent<Text>();

        // Everything is shown first, and the client checks below may then hide parts.
        ShowLoadingInfo();

        if (ClientInfo.IsF2BTW())
        {
            HideLoadingInfo();
        }
        else if (ClientInfo.IsF2BTWNew())
        {
            HideLoadingInfo(true);
        }
    }

    public void HideLoadingInfo(bool is_android = false)
    {
    }

    public void ShowLoadingInfo()
    {
        jinduTxt.gameObject.SetActive(true);
        tipTxt.gameObject.SetActive(true);
        totalTxt.gameObject.SetActive(true);
        jinduSlid.gameObject.SetActive(true);
    }

    public void SetjinduSlidVisible(bool is_show)
    {
        jinduSlid.gameObject.SetActive(is_show);
    }

    public void SetjinduTxtVisible(bool is_show)
    {
        jinduTxt.gameObject.SetActive(is_show);
    }

    public void SettotalTxtVisible(bool is_show)
    {
        totalTxt.gameObject.SetActive(is_show);
    }

    public void SettipTxtVisible(bool is_show)
    {
        tipTxt.gameObject.SetActive(is_show);
    }

    public void SetclearCacheTxtVisible(bool is_show)
    {
        clearCacheTxt.gameObject.SetActive(false);
    }

    private void SetView()
    {
        var uiLayerRoot = UIManager.Instance.GetUILayerParentNode((int)XUILayer.LoadingLayer);
        UIManager.Instance.GetUICanvasScaler().referenceResolution = UIDefine.StandardResolution;

        // worldPositionStays false keeps the local layout under the layer root. Adding a
        // RectTransform replaces the plain Transform so full-screen anchors can be applied.
        this.gameObject.transform.SetParent(uiLayerRoot.transform, false);
        UI.UIRtfUtil.SetFullScreenAnchors(this.gameObject.AddComponent<RectTransform>());

        uiObj.transform.SetParent(this.gameObject.transform, false);
        uiObj.SetActive(false);
    }

    private void InitOneKeyClearCache()
    {
        this.SetclearCacheTxtVisible(false);
        string content = "一键清理";
        ReadLoadingModuleString("one_key_clear_cache", ref content);
        clearCacheTxt.text = content;
        // The client proxy is paused while the dialog is open and resumed on either answer; only a
        // confirmed answer clears the cache and restarts.
        ClickListener.Get(clearCacheTxt).onClick = (data) =>
        {
            QLog.Log("[KeyPath]UpdateFinish request for comfirm clear cache");
            xClientProxy.Pause();
            ShowConfirmClearCacheButton(true, (isClearCache) =>
            {
                xClientProxy.Resume();
                QLog.Log("[KeyPath]UILoadPanel confirm clear cache result {0}", isClearCache);
                if (isClearCache)
                {
                    OneKeyClearCache();
                }
            });
        };
    }

    public void Init()
    {
        uiObj.SetActive(true);
        // Background music is skipped during the audit pre-check and for the IsF2BTWNew client.
        if (!AuditManager.Instance.PreCheckAppleAuduit() && !ClientInfo.IsF2BTWNew())
        {
            soundManager.GetInstance().PlayBGMusic("scene/loading_music", true);
        }
        ShowLoadCircle(true);

        bool is_debug_mode = false;
        ClientInfo.ReadConfigBool("EngineModule.update_debug_mode", ref is_debug_mode);
        // Each label starts from a built-in literal that ReadLoadingModuleString replaces when
        // LoadingModule has the key.
        var tips = "更新中...";
        ReadLoadingModuleString("loading_tips_defalut", ref tips);
        tipTxt.text = string.Format("{0}", tips);

        var total = "总进度";
        ReadLoadingModuleString("loading_CURRENT_LOAING_PROCCESS", ref total);
        totalTxt.text = string.Format("{0}", total);
    }

    public void ShowLoadCircle(bool isShow)
    {
        this.circleImg.enabled = isShow;
    }

    /// <summary>
    /// The platform is notified before teardown. Destroying this GameObject also takes uiObj, which
    /// SetView parented under it. Textures are destroyed as assets, and the bundles are unloaded
    /// only when both are set.
    /// </summary>
    public void Destroy()
    {
        PlatformSDK.GetInstance().CallPlatformFunc("complete_loading", string.Empty);
        if (this.gameObject)
        {
            DestroyImmediate(this.gameObject);
        }

        if (textures != null)
        {
            foreach (var item in textures)
            {
                DestroyImmediate(item, true);
            }
            textures = null;
        }
        if (uiAB && textureAB)
        {
            uiAB.Unload(true);
            textureAB.Unload(true);
        }
        uiAB = null;
        textureAB = null;
    }

    /// <summary>
    /// Static, so it can run without a view.
    /// </summary>
    public static void OneKeyClearCache()
    {
        Unity3DHelper.ClearCache();
        Unity3DHelper.RestartApp();
    }

    private void ForceUpdate()
    {
        Application.OpenURL(ClientInfo.forceUpdateUrl);
    }

    /// <summary>
    /// Each of these forwards to the callback stored by its dialog, so that dialog must have been
    /// shown first.
    /// </summary>
    private void ContinueUpdate(bool isUpdate)
    {
        this.confirmUpdateCallback(isUpdate);
    }

    private void ContinueRestart(bool isUpdate)
    {
        this.confirmRestartCallback(isUpdate);
    }

    private void ContinueClearCache(bool isUpdate)
    {
        this.confirmClearCacheCallback(isUpdate);
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="tips">提示包含信息</param>
    public void ShowTips(string tips)
    {
        if (tipTxt != null)
        {
            tipTxt.text = string.Format("{0}", tips);
        }
    }

    /// <summary>
    /// Replaces the percentage with free text and stops Update from rewriting it for good;
    /// SetProcessValue still writes the percentage.
    /// </summary>
    public void ShowUpdateTips(string tips)
    {
        if (jinduTxt != null)
        {
            jinduTxtStr = false;
            jinduTxt.text = string.Format("{0}", tips);
        }
    }

    /// <summary>
    /// 重置进度条
    /// </summary>
    public void ResetProcessbar()
    {
        // Restarts the slider at 0.01 with target 0 and clears IsProcessEnd, so Update resumes
        // easing and background rotation.
        if (jinduSlid != null)
        {
            jinduSlid.value = 0.01f;
            this.percentage = 0f;
            QLog.Log("[KeyPath]ResetProcessbar reset process bar to 0%");
            IsProcessEnd = false;
        }
        if (totalTxt != null)
        {
            var total = "总进度";
            ReadLoadingModuleString("loading_CURRENT_LOAING_PROCCESS", ref total);
            totalTxt.text = string.Format("{0:P0}", total);
        }
    }

    /// <summary>
    /// 设置进度条进度
    /// </summary>
    /// <param name="value">取值范围，浮点数0到1</param>
    public void SetProcessValue(float value)
    {
        // Sets the slider directly, bypassing the easing. percentage is untouched, so if it is
        // higher, Update keeps easing from this value.
        if (jinduSlid != null)
        {
            jinduSlid.value = value;
            jinduTxt.text = string.Format("{0:P0}", jinduSlid.value);
        }
    }
    /// <summary>
    /// 设置进度条进度
    /// </summary>
    /// <param name="percent">取值范围，浮点数0到1</param>
    public void SetProcess(float percent)
    {
        // Has no effect until BindUIField has bound the slider.
        if (jinduSlid != null)
        {
            this.percentage = percent;
        }
    }

    public void ReadLoadingModuleString(string key, ref string str)
    {
        // Any exception during the lookup is logged and leaves str as passed, so the caller's
        // literal stays as the fallback.
        try
        {
            var str_obj = LuaScriptMgr.Instance.GetLuaTable("LoadingModule")[key];
            str = str_obj.ToString();
        }
        catch (Exception ex)
        {
            QLog.Log("Read Config Error {0}", ex);
        }
    }

    /// <summary>
    /// 显示简单tips
    /// </summary>
    /// <param name="text">提示包含信息</param>
    public void ShowSimpleTipsPanel(string text)
    {
        // Sets the text only; the panel's active state is not changed here.
        this.simpleTipsTxt.text = text;
    }

    /// <summary>
    /// 关闭简单tips
    /// </summary>
    public void CloseSimpletipsPanel()
    {
        this.simpleTipsPanel.SetActive(false);
    }

    /// <summary>
    /// 弹出windows更新提示界面
    /// </summary>
    /// <param name="isForce">是否强制更新</param>
    public void popUpdateAlertView(bool isForce)
    {
        // The panel opens with both of its buttons hidden.
        PlatformSDK.GetInstance().CallPlatformFunc("game_popup_update_win", string.Empty);
        //打开强制更新提示框
        ShowForceUpdateButton(true, isForce);
    }

    private void ShowForceUpdateButton(bool isShow, bool isForce)
    {
        confirmPanel.SetActive(isShow);
        confirmBtn.gameObject.SetActive(false);
        cancelBtn.gameObject.SetActive(false);
        string str = "Editor用户请更新StreamingAssets";
        confirmTxt.text = str;
    }

    public void ShowConfirmUpdateButton(bool isShow, int size, Action<bool> callback)
    {
        confirmPanel.SetActive(isShow);
        this.confirmUpdateCallback = callback;
        // Each handler hides the panel before invoking the callback. Buttons hidden or moved by an
        // earlier dialog stay that way, because only handlers and texts are set here.
        ButtonListener.Get(confirmBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            ContinueUpdate(true);
        };
        ButtonListener.Get(cancelBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            ContinueUpdate(false);
        };

        var confirm_text = "确 定";
        ReadLoadingModuleString("confirm_update", ref confirm_text);
        confirmBtnTxt.text = confirm_text;
        var cancel_text = "取 消";
        ReadLoadingModuleString("cancel_update", ref cancel_text);
        cancelBtnTxt.text = cancel_text;
        var tips = "你当前未使用Wifi，是否使用手机流量下载资源? (约";
        ReadLoadingModuleString("tips_update_content1", ref tips);
        var tips2 = "MB)";
        ReadLoadingModuleString("tips_update_content2", ref tips2);
        // size is in bytes and is shown in MB with two decimals, so 52428800 gives 50.00.
        confirmTxt.text = string.Format("{0}{1:N2}{2}", tips, size / 1024f / 1024f, tips2);
    }

    public void ShowConfirmExportTips(string tips, Action<bool> callback)
    {
        // Opens the panel regardless of any flag and shows tips as given, without a Lua lookup.
        confirmPanel.SetActive(true);
        this.confirmExportCallback = callback;
        ButtonListener.Get(confirmBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            confirmExportCallback(true);
        };
        ButtonListener.Get(cancelBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            confirmExportCallback(false);
        };

        var confirm_text = "确 定";
        ReadLoadingModuleString("confirm_update", ref confirm_text);
        confirmBtnTxt.text = confirm_text;
        var cancel_text = "取 消";
        ReadLoadingModuleString("cancel_update", ref cancel_text);
        cancelBtnTxt.text = cancel_text;
        confirmTxt.text = tips;
    }

    public void ShowConfirmRestartButton(bool isShow, Action<bool> callback)
    {
        // Single-button layout: cancel is hidden and confirm is moved to (0, -80, 0). Only the
        // confirm handler is replaced.
        confirmPanel.SetActive(isShow);
        cancelBtn.gameObject.SetActive(false);
        this.confirmRestartCallback = callback;
        confirmBtn.transform.localPosition = new Vector3(0, -80, 0);
        ButtonListener.Get(confirmBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            ContinueRestart(true);
        };
        var confirm_text = "确 定";
        ReadLoadingModuleString("confirm_update", ref confirm_text);
        confirmBtnTxt.text = confirm_text;
        var str = "游戏已更新，请重启游戏体验最新功能";
        ReadLoadingModuleString("tips_restart", ref str);
        confirmTxt.text = str;
    }

    public void ShowConfirmClearCacheButton(bool isShow, Action<bool> callback)
    {
        confirmPanel.SetActive(isShow);
        this.confirmClearCacheCallback = callback;
        ButtonListener.Get(confirmBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            ContinueClearCache(true);
        };
        ButtonListener.Get(cancelBtn).onClick = (data) =>
        {
            confirmPanel.gameObject.SetActive(false);
            ContinueClearCache(false);
        };

        var confirm_text = "确 定";
        ReadLoadingModuleString("confirm_update", ref confirm_text);
        confirmBtnTxt.text = confirm_text;
        var cancel_text = "取 消";
        ReadLoadingModuleString("cancel_update", ref cancel_text);
        cancelBtnTxt.text = cancel_text;
        var str = "在游戏启动至登录过程中出现异常时，可一键恢复客户端（请谨慎使用）。大侠是否确认一键恢复？";
        ReadLoadingModuleString("tips_clear_cache", ref str);
        confirmTxt.text = str;
    }

    private void CheckSwitchBackground()
    {
        if (this.uiObj == null || IsProcessEnd || !this.startLoading)
        {
            return;
        }
        // The list is split once; fewer than two entries means no rotation.
        if (backgroundImages == null)
        {
            QLog.Log(string.Format("[KeyPath] loading_background_images: {0} ", ClientInfo.loadingBackgroundImages));
            backgroundImages = ClientInfo.loadingBackgroundImages.Split(',');
        }
        if (backgroundImages.Length <= 1)
        {
            return;
        }

        // Every 7 seconds the index advances, wrapping to 0. With a,b,c the index starts at 0
        // while LoadView's loading_bg.png shows, so the switches show b, then c, then a.
        if (DateTime.Now - lastSwitchBackgroundTime >= TimeSpan.FromSeconds(7))
        {
            lastCheckSwitchBackgroundIndex++;
            lastSwitchBackgroundTime = DateTime.Now;
            if (lastCheckSwitchBackgroundIndex >= backgroundImages.Length || lastCheckSwitchBackgroundIndex < 0)
            {
                lastCheckSwitchBackgroundIndex = 0;
            }
            QLog.Log(string.Format("[KeyPath] loading_background_images index: {0} name:{1} ", lastCheckSwitchBackgroundIndex, backgroundImages[lastCheckSwitchBackgroundIndex]));
            var backgroundTexture = Util.GetPlatformTexture(string.Format("/platform/{0}/{1}", ClientInfo.GetOsType(), backgroundImages[lastCheckSwitchBackgroundIndex]));
            // 设置背景图片
            uiObj.transform.Find("bgRImg").GetComponent<RawImage>().texture = backgroundTexture;
        }
    }
}
