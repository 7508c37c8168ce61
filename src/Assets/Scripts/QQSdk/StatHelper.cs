/*
 * Debug and profiling hub kept alive across scene loads as one lazily created GameObject. Update
 * counts frames and, every half second while the GUI is enabled, turns them into an FPS value and
 * refreshes mPSCnt. At most every five seconds it also refreshes the used-memory figure. OnGUI
 * reads those fields to draw stat labels. AlertWindow feeds error texts into a small queue that
 * OnGUI shows one at a time in a window, and can pass them to upLoadError, which posts each
 * distinct error once. BeginTimer and EndTimer share two dictionaries whose millisecond results
 * OnGUITimer lists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Security.Cryptography;

public class StatHelper : MonoBehaviour
{
    /// <summary>
    /// Backing field for the singleton; set only by CreateInstance.
    /// </summary>
    private static StatHelper mInst = null;

    public bool m_enable_gui = false;
    public bool m_enable_gui_detail = false; // 统计详细信息用
    public bool m_display_stats_performance = false;
    public bool enableFpsPanel = false; //每帧显示fps
    public bool mLuaMgrUpdate = true;
    public bool mXClientUpdate = true;

    private bool m_display_stats_fps_only = true;
    private bool m_display_stats_mem_only = true;
    private bool m_print_stats_spf = true;
    private float m_last_time;
    private float m_current_time;

    private bool m_open_log_debug = false;
    private bool m_open_log_effect_debug = false;
    private bool m_open_log_model_debug = false;

    /// <summary>
    /// Reference resolution that the alert window's layout numbers are written for; Awake divides
    /// the real screen size by it.
    /// </summary>
    private float m_fScreenWidth = 480.0f;
    private float m_fScreenHeight = 854.0f;
    private float m_fScaleWidth;
    private float m_fScaleHeight;

    private bool m_hide_all_effect = false;
    private bool m_hide_mainrole_effect = false;
    private bool m_hide_otherrole_effect = false;
    private bool m_hide_scene_effect = false;

    bool mShowNormlDebugUI = false;
    bool mShowDetailDebugUI = false;

    GUIStyle mInfoStyle;
    GUIStyle mSeparatorStyle;

    /// <summary>
    /// Update logs and zeroes LuaScriptMgr.getLuaObjectCount once count_Fps equals count_frame
    /// while start_count is true, then sets count_Fps back to 0.
    /// </summary>
    public float count_Fps = 0;
    public float count_frame = 1;
    public bool start_count = false;

    private float f_Fps = 0;
    /// <summary>
    /// Length in seconds of each FPS sampling window; f_LastInterval marks where the current window
    /// began and i_Frames counts frames inside it.
    /// </summary>
    private float f_UpdateInterval = 0.5f;
    private float f_LastInterval;
    private int i_Frames;

    /// <summary>
    /// Used-memory reading from XDevice, refreshed by Update no more than once every five seconds
    /// and shown by OnGUI.
    /// </summary>
    private int m_used_memory;
    //add error alert
    private List<string> mErrorList = new List<string>();
	/// <summary>
	/// Keys are MD5 hex strings of the start of an uploaded error; a key present here stops
	/// upLoadError from sending the same error again while this instance lives.
	/// </summary>
	private Dictionary<string, int> g_error_md5_record = new Dictionary<string, int> ();
    //是否实时统计Alert信息
    public static bool mErrorPrint = false;
    /// <summary>
    /// Refreshed from StatPSCnt in Update and drawn as the PS label.
    /// </summary>
    public static int mPSCnt = 0;
    //是否上传错误信息
    public static bool m_upload_lua_error = false;

    /// <summary>
    /// Start times in seconds from BeginTimer, keyed by timer name.
    /// </summary>
    private Dictionary<string, float> m_item_list = new Dictionary<string, float>();
    /// <summary>
    /// Last measured duration in milliseconds per timer name, written by EndTimer and listed by
    /// OnGUITimer.
    /// </summary>
    private Dictionary<string, float> m_show_item_list = new Dictionary<string, float>();

    private void Awake()
    {
        // Scale factors stretch reference coordinates to the device, e.g. a 1080x1920 screen gives
        // 1080/480 = 2.25 and 1920/854 ≈ 2.25.
        m_fScaleWidth = Screen.width * 1.0f / m_fScreenWidth;
        m_fScaleHeight = Screen.height * 1.0f / m_fScreenHeight;
    }

	public void setLuaMgrUpdate(bool isUpdate)
	{
		this.mLuaMgrUpdate = isUpdate;
	}

	public void setXClientUpdate(bool isUpdate)
	{
		this.mXClientUpdate = isUpdate;
	}

	/// <summary>
	/// Builds the singleton on first call: a new GameObject marked DontDestroyOnLoad, so it and its
	/// Update/OnGUI loop survive scene changes; later calls return the stored component.
	/// </summary>
	public static StatHelper CreateInstance()
    {
        if (mInst == null)
        {
            GameObject pGo = new GameObject("StatHelper");
            DontDestroyOnLoad(pGo);
            mInst = pGo.AddComponent<StatHelper>();
        }
        return mInst;
    }

    /// <summary>
    /// Same as CreateInstance, so merely reading the instance creates it.
    /// </summary>
    public static StatHelper Instance()
    {
        return CreateInstance();
    }

    public float GetNowFPS()
    {
        return f_Fps;
    }

    public bool GetEnableGUI()
    {
        return m_enable_gui;
    }

    public bool GetEnableGUIDetail()
    {
        return m_enable_gui_detail;
    }

    public void SetEnableGUI(bool enable)
    {
        m_enable_gui = enable;
    }

    public void SetEnableGUIDetail(bool enable)
    {
        m_enable_gui_detail = enable;
    }

    public void SetEnableDisplayPerformance(bool enable)
    {
        m_display_stats_performance = enable;
    }

    public void SetEnableDisplayFpsOnly(bool enable)
    {
        m_display_stats_fps_only = enable;
    }

    public void SetEnableDisplayMemOnly(bool enable)
    {
        m_display_stats_mem_only = enable;
    }

    public void SetEnablePrintStatSpf(bool enable)
    {
        m_print_stats_spf = enable;
    }

    public void SetHideAllEffect(bool hide) { m_hide_all_effect = hide; }
    public bool GetHideAllEffect() { return m_hide_all_effect; }
    public void SetHideMainRoleEffect(bool hide) { m_hide_mainrole_effect = hide; }
    public bool GetHideMainRoleEffect() { return m_hide_mainrole_effect; }
    public void SetHideOtherRoleEffect(bool hide) { m_hide_otherrole_effect = hide; }
    public bool GetHideOtherRoleEffect() { return m_hide_otherrole_effect; }
    public void SetHideSceneEffect(bool hide) { m_hide_scene_effect = hide; }
    public bool GetHideSceneEffect() { return m_hide_scene_effect; }

    public void SetOpenLogDebug(bool enable)
    {
        QLog.Log("set log debug : {0}", enable);
        m_open_log_debug = enable;
    }

    public bool GetOpenLogDebug()
    {
        return m_open_log_debug;
    }

    public void SetOpenLogModelDebug(bool enable)
    {
        QLog.Log("set model log debug : {0}", enable);
        m_open_log_model_debug = enable;
    }

    public bool GetOpenLogModelDebug()
    {
        return m_open_log_model_debug;
    }

    public void SetOpenLogEffectDebug(bool enable)
    {
        QLog.Log("set effect log debug : {0}", enable);
        m_open_log_effect_debug = enable;
    }

    public bool GetOpenLogEffectDebug()
    {
        return m_open_log_effect_debug;
    }

    public bool getEnableFpsPanel()
    {
        return enableFpsPanel;
    }

    /// <summary>
    /// Adds or removes the StaticPanel graph; StaticPanel.OnPostRender also checks enableFpsPanel
    /// before drawing.
    /// </summary>
    public void setEnableFpsPanel(bool enable)
    {
        enableFpsPanel = enable;
        if (enable)
        {
            StaticPanel.CreateInstance();
        }
        else
        {
            StaticPanel.Destroy();
        }
    }

    // Use this for initialization
    void Start()
    {
        // The first FPS window starts here, so its frames are measured from Start rather than from
        // time zero.
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;

        mInfoStyle = new GUIStyle();
        mInfoStyle.normal.textColor = Color.white;
        mInfoStyle.fontSize = 15;

        mSeparatorStyle = new GUIStyle();
        mSeparatorStyle.normal.textColor = Color.red;
        mSeparatorStyle.fontSize = 15;
    }

	//log 弹窗
    void OnGUI()
    {
        // The alert window shows while any queued error remains, and DoAlertWindow removes entries
        // one by one. Its rectangle is given in reference units and scaled, e.g. width 300 * 2.25
        // = 675 pixels on a 1080-wide screen.
        if (mErrorList.Count > 0)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 100 * m_fScaleWidth, Screen.height / 2 - 75 * m_fScaleHeight, 300 * m_fScaleWidth, 528 * m_fScaleHeight), DoAlertWindow, "请截图和把client.log,last_client.log发到群里");
        }
        if (GetEnableGUI())
        {
            // start_x serves as the y coordinate: label rows are 15 pixels apart, with the four
            // rows shown whenever the GUI is enabled sitting above it and the performance rows
            // running from it downward.
            int start_x = 270;
            GUI.Label(new Rect(0, start_x - 45, 400, 200), "Mem|Reserved:" + m_used_memory.ToString("d") + "|" + StatManager.PerformanceModule.Instance.GetTotalReservedMemory().ToString("d"), mInfoStyle);
            // Integer division truncates, e.g. 5000 / 1024 = 4.
            int lua_mem = StatManager.PerformanceModule.Instance.GetLuaCount() / 1024;
            GUI.Label(new Rect(0, start_x - 30, 400, 200), "Unity|Lua:" + StatManager.PerformanceModule.Instance.GetTotalAllocatedMemory().ToString("d") + "|" + lua_mem.ToString("d"), mInfoStyle);
            GUI.Label(new Rect(0, start_x - 15, 400, 200), "lua_obj_cnt|lua_null_obj_cnt:" + LuaScriptMgr._translator.GetObjCnt().ToString() + "|" + LuaScriptMgr._translator.GetNullObjCnt().ToString(), mInfoStyle);
            GUI.Label(new Rect(0, start_x - 60, 400, 200), "PS:" + mPSCnt.ToString("d"), mInfoStyle);
            if (m_display_stats_performance)
            {
                GUI.Label(new Rect(0, start_x, 200, 200), "FPS:" + f_Fps.ToString("f2"), mInfoStyle);
                // Labels drawn without mInfoStyle fall back to the default GUI skin.
                GUI.Label(new Rect(0, start_x + 15, 200, 200), "Mem:" + m_used_memory.ToString("d"));
                GUI.Label(new Rect(0, start_x + 30, 200, 200), "gameObject " + StatManager.PerformanceModule.Instance.StatSceneGameObjects(), mInfoStyle);
                GUI.Label(new Rect(0, start_x + 45, 200, 200), "Texture mem: " + StatManager.PerformanceModule.Instance.StatTextureMem().ToString("f2"));
                GUI.Label(new Rect(0, start_x + 60, 200, 200), "Mesh mem: " + StatManager.PerformanceModule.Instance.StatMeshMem().ToString("f2"));
                GUI.Label(new Rect(0, start_x + 75, 200, 200), "Animation mem: " + StatManager.PerformanceModule.Instance.StatAnimationClipsMem().ToString("f2"), mInfoStyle);
                GUI.Label(new Rect(0, start_x + 90, 200, 200), "meshTriangles: " + StatManager.PerformanceModule.Instance.m_meshTriangles, mInfoStyle);
                GUI.Label(new Rect(0, start_x + 105, 200, 200), "skinnedMeshTriangles: " + StatManager.PerformanceModule.Instance.m_skinnedMeshTriangles, mInfoStyle);
                GUI.Label(new Rect(0, start_x + 120, 200, 200), "vertices: " + StatManager.PerformanceModule.Instance.m_vertices, mInfoStyle);
                GUI.Label(new Rect(0, start_x + 135, 200, 200), "meshCount: " + StatManager.PerformanceModule.Instance.StatMeshCnt(), mInfoStyle);
            }

            if (m_enable_gui_detail)
            {
                OnGUITimer();
            }
        }
    }

    //计算fps，mem
    void Update()
    {
        m_current_time = Time.realtimeSinceStartup;

        i_Frames++;

        //统计每帧c# lua交互次数
        if (count_Fps == count_frame && start_count == true)
        {
            // Reports how many interactions were counted, then resets both counters so the next
            // span starts from zero.
            QLog.Log("每" + count_frame + "帧c# lua交互次数：" + LuaScriptMgr.getLuaObjectCount);
            count_Fps = 0;
            LuaScriptMgr.getLuaObjectCount = 0;
        }

        // Between windows only the frame count grows; the rest of Update waits until half a second
        // has passed.
        if (Time.realtimeSinceStartup < f_LastInterval + f_UpdateInterval)
            return;

        // While the GUI is off, i_Frames and f_LastInterval are not reset, so the first FPS value
        // after enabling averages over the whole span since the last reset.
        if (GetEnableGUI())
        {
            // Frames divided by elapsed seconds, e.g. 31 frames in 0.52 s gives about 59.6 FPS.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            mPSCnt = StatManager.PerformanceModule.Instance.StatPSCnt();

            if(m_print_stats_spf)
            {
                // Milliseconds per frame: 25 FPS gives 40 ms, which is over the 30 ms limit and
                // gets logged, while 40 FPS gives 25 ms and does not.
                float spf = 1000.0f / f_Fps;
                if(spf > 30)
                {
                    QLog.Log("Now SPF bigger than 30ms ,  the time is " + spf + " ms");
                }
            }

            m_current_time = Time.realtimeSinceStartup;
            // m_last_time starts at 0, so the first memory read happens in the first window after
            // five seconds of run time.
            if(m_current_time - m_last_time > 5)
            {
                m_last_time = Time.realtimeSinceStartup;
                m_used_memory = XDevice.GetInstance().GetUsedMemory();
            }
			
            // Starts the next sampling window.
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;

            if(m_display_stats_performance)
            {
                // Triangle and vertex totals are only gathered when the performance rows that show
                // them are on.
                StatManager.PerformanceModule.Instance.StatVerticesAndTriangles();
            }
        }
    }

    public void ShowTextureList()
    {
        StatManager.PerformanceModule.Instance.ListTexture();
    }

    public void PrintMemPerformanceLog()
    {
        StatManager.PerformanceModule.Instance.PrintLog(true);
        Singleton<InputEventManager>.Instance.PrintObjectLog();
    }

    /// <summary>
    /// Queues the text for the on-screen window only when mErrorPrint is set and fewer than six are
    /// waiting; extra texts are dropped. Upload needs both the static m_upload_lua_error switch and
    /// isUpload.
    /// </summary>
    public void AlertWindow(string type, string content, bool isUpload = true)
    {
        if (mErrorPrint && mErrorList.Count < 6)
        {
            mErrorList.Add(content);
        }
        if (m_upload_lua_error & isUpload)
        {
            upLoadError(type, content);
        }
    }

	/// <summary>
	/// Hashes the UTF-8 bytes with MD5 and writes each of the 16 bytes as two hex digits, giving a
	/// 32-character lowercase string; the x2 format already yields lowercase.
	/// </summary>
	public string StrToMD5(string str)
	{
		byte[] data = Encoding.GetEncoding("UTF-8").GetBytes(str);    
		byte[] md5Data = new MD5CryptoServiceProvider().ComputeHash(data);
		string result = "";
		for (int i=0; i<md5Data.Length; i++)
		{
			result += md5Data[i].ToString("x2");
		}
		return result.ToLower();
	}

	/// <summary>
	/// The hash record is added before the URL check, so an error that could not be sent because
	/// error_url was null is not retried on later calls.
	/// </summary>
	public void upLoadError(string type, string content)
	{
		int error_cnt = 0;
		string show_content = content;
		// Only a prefix is hashed, e.g. a 500-character message is hashed over its first 199
		// characters, so messages sharing that prefix count as the same error. The full content is
		// still sent as msg.
		if(content.Length>200){
			show_content = content.Substring(0,199);
		}
		string md5_str = StrToMD5(show_content);
		if(!g_error_md5_record.ContainsKey( md5_str ))
		{
			// error_cnt is local and starts at 0, so every new record stores 1.
			error_cnt++;
			g_error_md5_record.Add( md5_str, error_cnt);
			QLog.Log("start upload {0} error",type);
			//收集信息: 设备型号:sys_type(机型+ 硬件，如果可以加上硬件就加上)，客户端加上 version号(resver)，调用的顺序%7C分割(code_type)，
			//时间(cur_time) 代码版本号(code_ver)，使用游戏：plat_name  msg:
			WWWForm form = new WWWForm();
			form.AddField("sys_type", XDevice.GetInstance().getDeviceModel());
			// Joins a constant with the local resource version and level, separated by '|'.
			form.AddField("res_ver", 54097 + "|" + ClientInfo.localResVersion + "|" + ClientInfo.ResLocalLevel);
			form.AddField("code_type", type);
			form.AddField("error_id", md5_str);
			// The current message type is only logged, not added to the form.
			if(Protocal.g_read_msg_type != 0)
			{
				QLog.Log("upload error NetId = " + Protocal.g_read_msg_type);
			}
			form.AddField("msg", content);
			// Invariant culture keeps the timestamp format the same under every device locale.
			form.AddField("cur_time", DateTime.Now.ToString(CultureInfo.InvariantCulture));
			form.AddField("code_ver", "0000");
			form.AddField("plat_name", ClientInfo.PlatName);
			if(ClientInfo.error_url != null)
			{
				// AsyncHttpResponse receives the outcome of this request.
				HttpAccessor.GetInstance().StartRequestGetEx(ClientInfo.error_url, AsyncHttpResponse, 15000, 3, form);
			}
			else
			{
				QLog.Log("Have not get the ClientInfo.error_url, can't send wwwform");
			}
		}
	}

	/// <summary>
	/// Only logs the result; a failed upload is not re-sent because its hash is already recorded.
	/// </summary>
	private void AsyncHttpResponse( HttpRequestResult result )
	{
		QLog.Log("Http Status Code :" + result.Status);
		if( result.Status == System.Net.HttpStatusCode.OK )
		{
			QLog.Log("upload success");
		}
		else
		{
			QLog.Log("upload error fail :" + result.Error);
		}
	}

	//弹出窗口
    void DoAlertWindow(int windowID)
    {
        
        // Shows the oldest queued error. Pressing close removes it, so the next one appears on the
        // following GUI pass, and OnGUI stops opening the window once the list is empty.
        GUI.Label(new Rect(0f * m_fScaleWidth, 20f * m_fScaleHeight, 300 * m_fScaleWidth , 528 * m_fScaleHeight), mErrorList[0]);
        if (GUI.Button(new Rect(226 * m_fScaleWidth, 420 * m_fScaleHeight, 38 * m_fScaleWidth, 35 * m_fScaleHeight), "close"))
        {
            mErrorList.RemoveAt(0);
        }

    }

    public void OKCancleWindow()
    {

    }

    void DoOKCancleWindow(int windowid)
    {
        GUI.Label(new Rect(10, 30, 200, 150), "逻辑DLL已更新，确认退出？");
        GUI.backgroundColor = Color.white;
        if (GUI.Button(new Rect(210, 170, 80, 20), "OK"))
        {
            Application.Quit();
        }
    }

    public void GetFXCreateCount()
    {
        QLog.Log("log fx create count info");

        FxManager.GetInstance().PrintInfo();
    }

    public void GetModelRootNodeAllInfo()
    {
        QLog.Log("log model root info");

        ModelHierarchyManager.GetInstance().GetModelRootNodeAllInfo();
    }

    public void GetModelTemplatePoolNodeAllInfo()
    {
        QLog.Log("log model template info");

        ModelHierarchyManager.GetInstance().GetModelTemplatePoolNodeAllInfo();
    }

    /// <summary>
    /// Calling it again with the same name replaces the earlier start time.
    /// </summary>
    public void BeginTimer(string name)
    {
        m_item_list[name] = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Returns elapsed seconds but stores milliseconds for display, e.g. start 1.20 s and end 1.35
    /// s returns 0.15 and records 150. A name never begun yields 0 and is still recorded. The start
    /// entry is kept, so a second EndTimer measures from the same start.
    /// </summary>
    public float EndTimer(string name)
    {
        float escape_time = 0;

        if (m_item_list.ContainsKey(name))
        {
            escape_time = Time.realtimeSinceStartup - m_item_list[name];
        }
        m_show_item_list[name] = escape_time * 1000;

        string log = name + ":" + m_show_item_list[name].ToString("f2") + "ms";
        QLog.Log("[key_stat] " + log);

        return escape_time;
    }

    public void BeginSample(string name)
    {
    }

    public void EndSample()
    {
    }

    /// <summary>
    /// Rows start at y = 115 and step down 15 pixels, in dictionary enumeration order.
    /// </summary>
    void OnGUITimer()
    {
        int i = 1;
        foreach (string key in m_show_item_list.Keys)
        {
            string string1 = key + ":" + m_show_item_list[key].ToString("f2") + "ms";
            GUI.Label(new Rect(0, 100 + 15 * i, 500, 200), string1);

            ++i;
        }
    }

    /// <summary>
    /// 打标记（以分钟/秒的形式）
    /// </summary>
    /// <param name="str">用户内容</param>
    public void LogTime(string str)
    {
        // The format string already contains brackets and string.Format adds another pair, so the
        // stamp appears as [[...]]. hh is a 12-hour clock with no AM/PM marker.
        UnityEngine.Debug.Log(string.Format("[{0}]: {1}", DateTime.Now.ToString("[yyyy/MM/dd/ hh:mm:ss]"), str));
    }

    /// <summary>
    /// 打标记（以毫秒的形式）
    /// </summary>
    /// <param name="str">用户内容</param>
    public void LogTimeMS(string str)
    {
        // Same as LogTime, plus ffff, the ten-thousandths of a second, after a colon.
        UnityEngine.Debug.Log(string.Format("[{0}]: {1}", DateTime.Now.ToString("[yyyy/MM/dd/ hh:mm:ss:ffff]"), str));
    }
}
