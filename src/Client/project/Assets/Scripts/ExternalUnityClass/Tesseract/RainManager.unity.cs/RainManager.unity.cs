/*
 * Drives a singleton rain weather effect made of falling rain meshes, ground splashes, wind gusts,
 * lightning flashes and a wet-floor shader on registered tile-map materials. OpenRain queues an
 * asynchronous bundle load. Its callback builds template objects and a dedicated rain camera. From
 * then on Update steps a state machine: Load does the one-time construction, Update does the
 * per-frame animation, and after CloseRain, Release fades the effect out until
 * DestroyRainImmediately returns it to None. Lua callbacks supply thunder and wind sounds, and the
 * Set...Arg methods tune the shared settings objects that every phase reads. ForceCloseRain and
 * ChangeSceneToClear skip the fade and destroy everything at once.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class RainManager : MonoBehaviour
{
    /// <summary>
    /// Phase read by Update each frame. None is idle, and it is also the state during the
    /// asynchronous load, because InitInfo switches to Load only once the assets have arrived.
    /// </summary>
    private enum eRainRunState
    {
        None = 0,
        Load = 2,
        Update = 3,
        Release = 4,
    }
    private eRainRunState m_state = eRainRunState.None;
    /// <summary>
    /// Host object shared by GetInstance and ForceCloseRain. It is marked DontDestroyOnLoad, so the
    /// manager survives scene changes.
    /// </summary>
    private static GameObject GlobaRainManagerObject = null;
    /// <summary>
    /// Main camera transform cached by InitInfo. The rain camera copies its horizontal movement
    /// each frame.
    /// </summary>
    private Transform m_mainCam = null;
    /// <summary>
    /// Separate camera placed far from the scene at RAIN_CAMERA_POS. It renders only the Water
    /// layer and clears only depth at camera depth 1.
    /// </summary>
    private Transform m_rainCam = null;
    private LuaFunction m_playLightSound = null;
    private LuaFunction m_playWindSound = null;
    /// <summary>
    /// Set by CloseRain so that a load finishing afterwards builds nothing. OpenRain clears it.
    /// </summary>
    private bool m_loadCancelled = false;
    
    /// <summary>
    /// Rain settings and state. There are groupCount parent groups, each holding groupChildCount
    /// mesh instances. The groups fall at speed units per second from startHeight and wrap once
    /// they drop below hideHeight. curAngle is the wind tilt in degrees.
    /// </summary>
    private class RainInfo
    {
        public int                  groupCount = 3;
        public int                  groupChildCount = 2;
        public float                speed = 40.0f;
        public float                curAngle = 0;
        public float                startHeight = 30;
        public float                hideHeight = -15;
        public List<Transform>      groupList = new List<Transform>();
        public Mesh[]               rainMeshs = null;
        public int                  meshCount = 10;
        public GameObject           rainObject = null;
    }

    /// <summary>
    /// Splash pool that is dropped around the main camera on staggered timers. The active field
    /// also marks that the first rain group has wrapped, and ForUpdate relies on that even when
    /// splashes are off.
    /// </summary>
    private class SplashInfo
    {
        public bool                 open = true;
        public GameObject           splash_root = null;
        public bool	                active = false;
        public int                  splashCount = 4;
        public Mesh[]               meshes = null;
        public int                  meshCount = 10;
        public List<Transform>      list = new List<Transform>();
        public float[]              times = null;
        public GameObject           splashObject = null;

        /// <summary>
        /// Clears only per-run state. The instance list is emptied by DestroyAllObject.
        /// </summary>
        public void reset()
        {
            splash_root = null;
            active = false;
            times = null;
        }
    }

    /// <summary>
    /// Lightning timing: every intervalTime seconds TryLightScreen fires a flash lasting
    /// existTotalTime. lightSpriteFrame is the number of frames in the light texture's horizontal
    /// strip.
    /// </summary>
    private class LightInfo
    {
        public bool         open = false;
        public float        passTime = 0;
        public float    	intervalTime =  20;
		public float        existTotalTime = 1;
        public float        intensity = 2;
        public int          lightSpriteFrame = 4;
        public Transform    lightTsf = null;

        public void reset()
        {
            passTime = 0;
        }
    }

    /// <summary>
    /// Wet-floor state. matDic holds registered tile materials by texture name, and shaderRecordDic
    /// holds their original shaders while they are swapped to a water-flow shader. mapChange
    /// requests that swap on the next frame.
    /// </summary>
    private class TileMapInfo
    {
        public bool open = true;
        public bool mapChange = false;
        public float maxWaterStrength = 0.15f;
        public float curWaterStrength = 0;
        public float colorIntensity = 0.9f;
        public Texture2D normal = null;
        public Dictionary<string, Material> matDic = new Dictionary<string, Material>();
        public Dictionary<string, Shader> shaderRecordDic = new Dictionary<string, Shader>();

        public void reset()
        {
            curWaterStrength = 0;
        }
    }

    /// <summary>
    /// Gust cycle: Calm waits intervalTime, Add ramps up to maxSpeed, Max holds for totalExistTime,
    /// and Weaken decays back to beginSpeed.
    /// </summary>
    private class WindInfo
    {
        public enum SpeedState
        {
            Calm,
            Add,
            Max,
            Weaken,
        }
        
        public bool open = true;
        public float maxSpeed = 6;
        public float beginSpeed = 0;
        public float curSpeed = 0;
        public float passTime = 0;
        public float intervalTime = 15;
        public float totalExistTime = 5;
        public float curExistTime = 0;
        public SpeedState state = SpeedState.Calm;

        /// <summary>
        /// Restarts from a calm wind at speed 0 rather than beginSpeed. The first Weaken phase then
        /// settles the speed on beginSpeed.
        /// </summary>
        public void reset()
        {
            curSpeed = 0;
            passTime = 0;
            curExistTime = 0;
            state = SpeedState.Calm;
        }
    }

    private RainInfo m_rain = new RainInfo();
    private SplashInfo m_splash = new SplashInfo();
    private LightInfo m_light = new LightInfo();
    private TileMapInfo m_tileMap = new TileMapInfo();
    private WindInfo m_wind = new WindInfo();

    /// <summary>
    /// Lazily creates the host object and its component on the first call. Later calls return the
    /// component already found on it.
    /// </summary>
    public static RainManager GetInstance()
    {
        RainManager instance = null;

        if(GlobaRainManagerObject == null)
        {
            GlobaRainManagerObject = new GameObject("GlobaRainManagerObject");
            DontDestroyOnLoad(GlobaRainManagerObject);

            instance = GlobaRainManagerObject.AddComponent(typeof(RainManager)) as RainManager;
        }
        else
        {
            instance = GlobaRainManagerObject.GetComponent(typeof(RainManager)) as RainManager;
        }
        return instance;
    }
    
    //open Rain
    public void OpenRain()
    {
        QLog.Log("OpenRain");

        // Only starts when idle. Settings from the Set...Arg methods are kept, while per-run
        // timers and flags are reset before the bundle load is queued.
        if(m_state == eRainRunState.None)
        {
            m_light.reset();
            m_tileMap.reset();
            m_wind.reset();
            m_splash.reset();
            m_loadCancelled = false;

            LoadRainResource("map/weather/weather_rain");
        }
    }

    //destroy Rain
    private void DestroyRainImmediately()
    {
        // Teardown without a fade, used on failures, at the end of Release and by ForceCloseRain.
        // It destroys the objects, restores the tile shaders and returns to idle so OpenRain can
        // run again.
        DestroyAllObject();
        RecoverShader();
        SetState(eRainRunState.None);
    }

    private void DestroyAllObject()
    {
        // Destroying each group also destroys its rain children, including the template rain
        // object that Load parents under group 0. The Lua sound callbacks are disposed here as
        // well.
        int len = m_rain.groupList.Count;
        for(int i = 0 ; i < len ; i++)
        {
            Destroy(m_rain.groupList[i].gameObject);
        }
        m_rain.groupList.Clear();

        len = m_splash.list.Count;
        for(int i = 0 ; i < len ; i++)
        {
            Destroy(m_splash.list[i].gameObject);
        }
        m_splash.list.Clear();
        if(m_splash.splash_root)
        {
            Destroy(m_splash.splash_root);
        }
        if(m_light.lightTsf != null)
        {
            Destroy(m_light.lightTsf.gameObject);
        }
        if(m_rainCam != null)
        {
            Destroy(m_rainCam.gameObject);
        }
        if(m_playLightSound != null)
        {
            m_playLightSound.Dispose();
        }
        if(m_playWindSound != null)
        {
            m_playWindSound.Dispose();
        }
    }

    private void RecoverShader()
    {
        Shader shader;
        // Puts each swapped tile material back on its recorded original shader. It then sets
        // mapChange so TryChangeTileMap swaps them again on the next frame if the floor effect is
        // still open.
        foreach(KeyValuePair<string, Material> item in m_tileMap.matDic)
        {
            string texName = item.Key;
            Material mat = item.Value;
            if(mat != null && m_tileMap.shaderRecordDic.TryGetValue(texName, out shader))
            {
                mat.shader = shader;
            }
        }
        m_tileMap.shaderRecordDic.Clear();
        m_tileMap.mapChange = true;
    }

    public void CloseRain()
    {
        QLog.Log("ColseRain");

        // Starts the fade: Release lets existing rain fall out of view before teardown. The cancel
        // flag stops a still-pending load from building anything.
        m_loadCancelled = true;
        SetState(eRainRunState.Release);
    }

    public static void ForceCloseRain()
    {
        // Static so it can be called without creating the manager. It does nothing if no instance
        // exists.
        if(GlobaRainManagerObject != null)
        {
            RainManager controller = GlobaRainManagerObject.GetComponent(typeof(RainManager)) as RainManager;
            if(controller != null)
            {
                controller.DestroyRainImmediately();
            }
        }
    }

    public void SetRainArg(int groupChildCount, float speed)
    {
        // groupChildCount is read only when the Load phase builds the groups, so it affects the
        // next build. speed is read every frame.
        m_rain.groupChildCount = groupChildCount;
        m_rain.speed = speed;
    }

    public void SetLightScreenArg(bool open, float intervalTime, float intensity, float existTotalTime)
    {
        // All four values are read each frame by TryLightScreen.
        m_light.open = open;
        m_light.intervalTime = intervalTime;
        m_light.intensity = intensity;
        m_light.existTotalTime = existTotalTime;
    }

    public void SetSplashArg(bool open, int splash_count)
    {
        // splashCount sizes the splash pool when Load runs. open is also checked every frame.
        m_splash.open = open;
        m_splash.splashCount = splash_count;
    }

    public void SetWindArg(bool open, float begin_speed, float max_speed, float intervalTime, float totalExistTime)
    {
        // All values are read each frame by TryChangeWindSpeed and the rain tilt.
        m_wind.open = open;
        m_wind.beginSpeed = begin_speed;
        m_wind.maxSpeed = max_speed;
        m_wind.intervalTime = intervalTime;
        m_wind.totalExistTime = totalExistTime;
    }

    public void SetFloorWaterStrengthArg(bool open, float maxWaterStrength, float colorIntensity)
    {
        m_tileMap.open = open;
        m_tileMap.maxWaterStrength = maxWaterStrength;
        m_tileMap.colorIntensity = colorIntensity;
        // Turning the floor effect off restores the original shaders at once. Turning it back on
        // re-swaps them, because RecoverShader leaves mapChange set.
        if(!open)
        {
            RecoverShader();
        }
    }
    
    public void RegisterLightSoundFunc( LuaFunction lightfunc)
    {
        // Called on each lightning flash.
        m_playLightSound = lightfunc;
    }

    public void RegisterWindSoundFunc( LuaFunction windfunc)
    {
        // Called each time a gust begins.
        m_playWindSound = windfunc;
    }

    public void CreateRainCamera(float fieldOfView, float nearClipPlane, float farClipPlane, float height, float rotationX, float rotationY, float rotationZ)
    {
        // Creates a camera only when none exists. Calling this before the load completes therefore
        // replaces the defaults InitInfo would use. For example, height 10 places the camera at
        // (-3000, 10, 0).
        if(m_rainCam == null)
        {
            GameObject obj = new GameObject("RainCamera");
            Camera tempCam = obj.AddComponent<Camera>();
            tempCam.clearFlags = CameraClearFlags.Depth;
            tempCam.fieldOfView = fieldOfView;
            tempCam.depth = 1;
            tempCam.nearClipPlane = nearClipPlane;
            tempCam.farClipPlane = farClipPlane;
            // Renders only the Water layer, which is where InitInfo puts the rain and splash
            // objects.
            tempCam.cullingMask = 1 << LayerMask.NameToLayer("Water");
            tempCam.useOcclusionCulling = false;
            tempCam.allowHDR = false;
            tempCam.allowMSAA = false;
            m_rainCam = obj.transform;
            m_rainCam.position = RAIN_CAMERA_POS + Vector3.up * height;
            m_rainCam.eulerAngles = new Vector3(rotationX, rotationY, rotationZ);
        }
    }

    #region load async
    private void LoadRainResource(string path)
    {
        string bundlePath = Util.GetAssetPath(path);
        // Queues a batch holding a single bundle. LoadRainCompleted runs when the batch finishes.
        WWWLoaderBatch batch = BatchManager.instance.CreateBatchLoader(LoadRainCompleted, null, null, null, false);
        batch.SetBatchName("rainObject");
        BatchManager.instance.AddDependentLoaderToBatch(batch, bundlePath, null, null, AssetPRI.DownloadPRI_Common, false);
        batch.CmpInsertElementToBatch();
    }
    
    private void LoadRainCompleted(WWWLoaderBatch batch)
    {
        // Invalid batches are dropped without touching any state.
        if(!WWWLoaderBatch.CheckBatchValid(batch))
        {
            return;
        }
        // The batch holds the one dependent loader that LoadRainResource added.
        DependentWWWAssetLoader loader = batch.dependentLoaderQueue[0];
        if(loader != null && !m_loadCancelled)
        {
            InitInfo(loader.MainLoader);
        }
        // Releases this callback's hold on the batch whether or not the effect was built.
        --batch.BatchRefCount;
    }

    /// <summary>
    /// Far from scene content, so the rain camera's view stays separate. ForUpdate shifts it
    /// horizontally along with the main camera.
    /// </summary>
    private static Vector3 RAIN_CAMERA_POS = new Vector3(-3000, 0 , 0);

    private void InitInfo(WWWLoader loader)
    {
        // Without a main camera there is nothing to follow, so the effect is torn down.
        if(Camera.main == null)
        {
            DestroyRainImmediately();
            return;
        }
        //雨水
        m_rain.rainMeshs = new Mesh[m_rain.meshCount];
        // Meshes are named with a numeric suffix, rain_LQ0 through rain_LQ9 when meshCount is 10.
        for(int i = 0 ; i < m_rain.meshCount ; i++)
        {
            m_rain.rainMeshs[i] = loader.Load("rain_LQ" + i) as Mesh;
        }
        //splash
        m_splash.meshes = new Mesh[m_splash.meshCount];
        for(int i = 0 ; i < m_splash.meshCount ; i++)
        {
            m_splash.meshes[i] = loader.Load("splash_LQ" + i) as Mesh;
        }

        // Template rain object. Load reuses it as the first child and clones it for the rest.
        GameObject obj = new GameObject("rain");
        obj.layer = LayerMask.NameToLayer("Water");
        MeshRenderer renderer = (MeshRenderer)obj.AddComponent<MeshRenderer>();
        Material mat1 = new Material(ShaderManager.GetInstance().FindShader("T1/Scene/Rain", true));
        mat1.mainTexture = loader.Load("rain") as Texture2D;
        renderer.sharedMaterial = mat1;
        obj.AddComponent<MeshFilter>().mesh = m_rain.rainMeshs[0];
        m_rain.rainObject = obj;

        GameObject splash = new GameObject("splash");
        splash.layer = LayerMask.NameToLayer("Water");
        renderer = (MeshRenderer)splash.AddComponent<MeshRenderer>();
        Material mat = new Material(ShaderManager.GetInstance().FindShader("T1/Scene/SceneRainSplash", true));
        mat.mainTexture = loader.Load("splash") as Texture2D;
        renderer.sharedMaterial = mat;
        splash.AddComponent<MeshFilter>().mesh = m_splash.meshes[0];
        m_splash.splashObject = splash;

        Material lightMat = new Material(ShaderManager.GetInstance().FindShader("T1/Particles/Additive", true));
        lightMat.mainTexture = loader.Load("light") as Texture2D;
        // With lightSpriteFrame 4, a scale of 1/4 and an offset of 1/4 select the second of the
        // four horizontal frames.
        lightMat.SetTextureScale("_MainTex", new Vector2(1.0f/m_light.lightSpriteFrame, 1f));
        lightMat.SetTextureOffset("_MainTex", new Vector2(1.0f/m_light.lightSpriteFrame, 0f));
        GameObject lightObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
        lightObj.name = "light";
        renderer = lightObj.GetComponent<MeshRenderer>();
        renderer.material = lightMat;
        Transform tempTsf = lightObj.transform;
        // Parented to the main camera so the flash stays fixed in view.
        tempTsf.parent = Camera.main.transform;
        tempTsf.localPosition = new Vector3(5.02f + 0,   4.97f, 1.28f);
        tempTsf.localEulerAngles = new Vector3(0f , 0f, -29.6f);
        tempTsf.localScale = new Vector3(6.25f, 13.2f, 11.2f);
        // Starts hidden. TryLightScreen only repositions it.
        renderer.enabled = false;
        m_light.lightTsf = tempTsf;
        //地图上的水（水滴）
        m_tileMap.normal = loader.Load("water_normal") as Texture2D;

        // Default rain camera, used when CreateRainCamera was not called first.
        if(m_rainCam == null)
        {
            GameObject temp = new GameObject("RainCamera");
            Camera tempCam = temp.AddComponent<Camera>();
            tempCam.clearFlags = CameraClearFlags.Depth;
            tempCam.fieldOfView = 30;
            tempCam.depth = 1;
            tempCam.nearClipPlane = 5;
            tempCam.farClipPlane = 50;
            tempCam.cullingMask = 1 << LayerMask.NameToLayer("Water");
            m_rainCam = temp.transform;
            m_rainCam.position = RAIN_CAMERA_POS;
            m_rainCam.eulerAngles = new Vector3(30,0,0);
        }

        m_mainCam = Camera.main.transform;
        // Seeding the last position makes the first ForUpdate delta zero.
        m_lastMainCamPos = m_mainCam.position;
        SetState(eRainRunState.Load);
    }

    #endregion load async

    #region logic
    private 
    void Update()
    {
        if(m_state != eRainRunState.None)
        {
            // One phase runs per frame. Load and Release advance the state themselves.
            switch(m_state)
            {
                case eRainRunState.Load:
                    Load();
                    break;
                case eRainRunState.Update:
                    ForUpdate();
                    break;
                case eRainRunState.Release:
                    ReleaseRain();
                    break;
                default:
                    break;
            }
        }
    }

    UnityEngine.Vector3 m_lastMainCamPos = Vector3.zero;

    private 
    void Load()
    {
        // Either camera may have been destroyed between InitInfo and this frame.
        if(m_mainCam == null || m_rainCam == null)
        {
            DestroyRainImmediately();
            return;
        }
        GameObject go = m_rain.rainObject;
        for(int i = 0 ; i < m_rain.groupCount ; i++)
        {
            Transform tempTsf = new GameObject("RainGroup").transform;
            tempTsf.parent =  this.transform;
            // Groups stack RAIN_MESH_HEIGHT apart above the rain camera, offset RAIN_OFFSET along
            // z. With 3 groups the y offsets are 0, 15 and 30.
            tempTsf.localPosition = m_rainCam.position + new Vector3(0, i * RAIN_MESH_HEIGHT, RAIN_OFFSET);
            m_rain.groupList.Add(tempTsf);
        }

        // Children are dealt round-robin. With 3 groups of 2, child i goes to group i % 3, so the
        // groups get children 0 and 3, 1 and 4, and 2 and 5. Each child uses mesh i % meshCount.
        for(int i = 0 ; i < m_rain.groupCount * m_rain.groupChildCount ; i++)
        {
            Transform tempTsf;
            if(i == 0)
            {
                tempTsf = go.transform;
            }
            else
            {
                tempTsf = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
            }
            tempTsf.GetComponent<MeshFilter>().mesh = m_rain.rainMeshs[i % m_rain.meshCount];
            tempTsf.parent = m_rain.groupList[i % m_rain.groupCount];
            tempTsf.localPosition = Vector3.zero;
            tempTsf.localRotation = Quaternion.identity;
        }

        //splash
        if(m_splash.open)
        {
            go = m_splash.splashObject;
            Transform splash_root = new GameObject("splash_root").transform;
            splash_root.position = Vector3.zero;
            splash_root.parent = this.transform;
            // Timers start staggered at i * 0.7 seconds, which gives 0, 0.7, 1.4 and 2.1 for 4
            // splashes, so the splashes do not all move on the same frame.
            m_splash.times = new float[m_splash.splashCount];
            for(int i = 0; i < m_splash.splashCount ; i++)
            {
                Transform tempTsf;
                if(i == 0)
                {
                    tempTsf = go.transform;
                }
                else
                {
                    tempTsf = (UnityEngine.Object.Instantiate(go) as GameObject).transform;
                }

                tempTsf.GetComponent<MeshFilter>().mesh = m_splash.meshes[i % m_splash.meshCount];
                tempTsf.parent = splash_root;
                tempTsf.localPosition = new Vector3(m_mainCam.position.x , 1 ,m_mainCam.position.z);
                m_splash.list.Add(tempTsf);
                m_splash.times[i] = i * 0.7f;
            }
            // Hidden until the first rain group wraps in ForUpdate.
            splash_root.gameObject.SetActive(false);
            m_splash.splash_root = splash_root.gameObject;
            m_splash.active = false;
        }
        SetState(eRainRunState.Update);
    }

    private 
    void ForUpdate()
    {
        // Either camera may have been destroyed since Load, so the effect tears down.
        if(m_rainCam == null || m_mainCam == null)
        {
            DestroyRainImmediately();
            return;
        }
        //make rain follow main camera
        Vector3 delta = m_mainCam.position - m_lastMainCamPos;
        // Only horizontal movement is copied, so the rain camera keeps its own height.
        delta.y = 0;
        m_rainCam.position += delta;
        m_lastMainCamPos = m_mainCam.position;
        for(int i = 0 ; i < m_rain.groupList.Count ; i++)
        {
            Transform tsf = m_rain.groupList[i];
            // Until the first wrap, groups are pinned horizontally to the rain camera each frame.
            // After it they drift with the wind and are recentred only when they wrap.
            if(!m_splash.active)
            {
                tsf.position = new Vector3(m_rainCam.position.x , tsf.position.y ,m_rainCam.position.z + RAIN_OFFSET);
            }
            // Falls along the group's tilted up axis and drifts along its right axis at the
            // current wind speed.
            tsf.position -= tsf.up * m_rain.speed * Time.deltaTime;
            tsf.position += tsf.right * m_wind.curSpeed * Time.deltaTime;
            tsf.eulerAngles = new Vector3(0, 0, m_rain.curAngle);

            if(tsf.position.y < m_rain.hideHeight)
            {
                Vector3 pos =m_rainCam.position + new Vector3(0, 0, RAIN_OFFSET);
                // The overshoot below hideHeight carries over. With defaults, y = -15.6 wraps to
                // 30 - 0.6 = 29.4, which keeps the groups evenly spaced.
                pos.y = m_rain.startHeight - (m_rain.hideHeight - tsf.position.y);
                tsf.position = pos;
                for(int j = 0 ; j < tsf.childCount ; j++)
                {
                    // Each wrap gives every child of the group a new random mesh.
                    tsf.GetChild(j).GetComponent<MeshFilter>().mesh = m_rain.rainMeshs[Random.Range(0, m_rain.meshCount - 1)];
                }
                //show splash
                if(!m_splash.active)
                {
                    if(m_splash.splash_root != null)
                    {
                        m_splash.splash_root.SetActive(true);
                    }
                    m_splash.active = true;
                }
            }
        }
        if(m_splash.open && m_splash.times != null)
        {
            float[] times = m_splash.times;
            for(int i = 0 ; i < times.Length ; i++)
            {
                times[i] -= Time.deltaTime;
                if(times[i] < 0)
                {
                    // An expired splash jumps to the main camera's ground position with a random
                    // mesh and restarts a one-second timer.
                    m_splash.list[i].position = new Vector3(m_mainCam.position.x , 0 ,m_mainCam.position.z);
                    m_splash.list[i].GetComponent<MeshFilter>().mesh = m_splash.meshes[Random.Range(0 , m_splash.meshCount)];
                    times[i] = 1f;
                }
            }
        }
        // These run after the rain movement, so the tilt computed here is applied on the next
        // frame.
        TryChangeTileMap();
        TryChangeWindSpeed();
        
        TryLightScreen();
    }

    private 
    void TryChangeTileMap()
    {
        if(m_tileMap.open)
        {
            // Only materials on the two known sprite shaders are swapped. Their originals are
            // recorded by texture name for RecoverShader and RemoveTileMapMat.
            if(m_tileMap.mapChange)
            {
                foreach(KeyValuePair<string, Material> item in m_tileMap.matDic)
                {
                    Material mat = item.Value;
                    if(mat != null)
                    {
                        if(mat.shader == ShaderManager.GetInstance().FindShader("T1/Scene/SpriteOrder5", true))
                        {
                            m_tileMap.shaderRecordDic.Add(item.Key, mat.shader);
                            mat.shader = ShaderManager.GetInstance().FindShader("T1/Scene/ScenefloorWaterFlow", true);
                            mat.SetTexture(ShaderManager.NormalMapId, m_tileMap.normal);
                            mat.SetFloat(ShaderManager.UVStrengthId, m_tileMap.curWaterStrength);
                            mat.SetFloat(ShaderManager.ColorIntensityId, m_tileMap.colorIntensity);
                        }
                        else if(mat.shader == ShaderManager.GetInstance().FindShader("T1/Scene/SpriteAlphaOrder5", true))
                        {
                            m_tileMap.shaderRecordDic.Add(item.Key, mat.shader);
                            mat.shader = ShaderManager.GetInstance().FindShader("T1/Scene/ScenefloorWaterFlowAlpha", true);
                            mat.SetTexture(ShaderManager.NormalMapId, m_tileMap.normal);
                            mat.SetFloat(ShaderManager.UVStrengthId, m_tileMap.curWaterStrength);
                            mat.SetFloat(ShaderManager.ColorIntensityId, m_tileMap.colorIntensity);
                        }
                    }
                }
                m_tileMap.mapChange = false;
            }
            if(m_tileMap.curWaterStrength < m_tileMap.maxWaterStrength)
            {
                // Grows by 0.2% of the maximum per frame, not per second. With a maximum of 0.15
                // that is 0.0003 per frame, about 500 frames to full strength.
                m_tileMap.curWaterStrength += m_tileMap.maxWaterStrength * 0.002f;
                //map
                foreach(KeyValuePair<string, Material> item in m_tileMap.matDic)
                {
                    Material mat = item.Value;
                    if(mat != null)
                    {
                        mat.SetFloat(ShaderManager.UVStrengthId, m_tileMap.curWaterStrength);
                    }
                }
            }
        }
    }

    private 
    void TryChangeWindSpeed()
    {
        if(m_wind.open)
        {
            // With defaults and beginSpeed 0: the wind sound plays after 15 s of calm, the speed
            // ramps to 6 in 1 s, holds for 5 s, then decays at 1.2 per second for 5 s.
            switch(m_wind.state)
            {
                case WindInfo.SpeedState.Calm:
                    m_wind.passTime += Time.deltaTime;

                    if(m_wind.passTime > m_wind.intervalTime)
                    {
                        if(m_playWindSound != null)
                        {
                            m_playWindSound.Call();
                        }
                        m_wind.passTime = 0;
                        m_wind.state = WindInfo.SpeedState.Add;
                    }
                    break;
                case WindInfo.SpeedState.Add:
                    m_wind.curSpeed += m_wind.maxSpeed * Time.deltaTime;
                    if(m_wind.curSpeed >= m_wind.maxSpeed)
                    {
                        m_wind.curSpeed = m_wind.maxSpeed;
                        m_wind.state = WindInfo.SpeedState.Max;
                    }
                    break;
                case WindInfo.SpeedState.Max:
                    m_wind.curExistTime += Time.deltaTime;
                    if(m_wind.curExistTime > m_wind.totalExistTime)
                    {
                        m_wind.curExistTime = 0;
                        m_wind.state = WindInfo.SpeedState.Weaken;
                    }
                    break;
                case WindInfo.SpeedState.Weaken:
                    m_wind.curSpeed -= m_wind.maxSpeed * Time.deltaTime * 0.2f;
                    if(m_wind.curSpeed < m_wind.beginSpeed)
                    {
                        m_wind.curSpeed = m_wind.beginSpeed;
                        m_wind.state = WindInfo.SpeedState.Calm;
                    }
                    break;
            }
            // Tilt in degrees from the ratio of wind speed to fall speed. For example, 6 / 40
            // gives atan(0.15), about 8.5 degrees.
            m_rain.curAngle = Mathf.Atan(m_wind.curSpeed /  m_rain.speed) * Mathf.Rad2Deg;
        }
    }

    private 
    void TryLightScreen()
    {
        if(m_light.open && Camera.main != null)
        {
            m_light.passTime += Time.deltaTime;

            // Fires once per interval, then the timer restarts from zero.
            if(m_light.passTime >= m_light.intervalTime)
            {
                m_light.passTime = 0;
                Transform tempTsf = m_light.lightTsf;
                // Each flash picks a new random placement for the light object in front of the
                // main camera.
                tempTsf.localPosition = new Vector3(Random.Range(-10f ,10f), 6.5f, 1.28f);
                tempTsf.localEulerAngles = new Vector3(0 , Random.Range(0,1) * 180, Random.Range(-20f, -30f));
                tempTsf.localScale =   new Vector3(Random.Range(5f ,6f), Random.Range(9f ,13f), Random.Range(8f ,11f));
                
                if(m_playLightSound != null)
                {
                    m_playLightSound.Call();
                }

                // The screen flash itself is handed to ImageEffectManager along with its duration,
                // intensity and frame count.
                ImageEffectManager.RainLightEffect(m_light.existTotalTime, m_light.intensity, m_light.lightSpriteFrame);
            }
        }
    }

    private 
    void ReleaseRain()
    {
        // Fade-out phase. It runs every frame until no groups remain, and then the next frame
        // tears everything down.
        int rainGroupCount = m_rain.groupList.Count;
        if(rainGroupCount == 0)
        {   
            DestroyRainImmediately();
            return;
        }
        // Iterates backwards so RemoveAt does not skip the following group. Once a group is below
        // hideHeight it is destroyed instead of wrapped.
        for(int i = rainGroupCount - 1; i >= 0 ; i--)
        {
            Transform tsf = m_rain.groupList[i];
            tsf.position -= tsf.up * m_rain.speed * Time.deltaTime;
            tsf.position += tsf.right * m_wind.curSpeed * Time.deltaTime;
            // Computes the tilt here directly, because TryChangeWindSpeed no longer runs during
            // Release.
            tsf.eulerAngles = new Vector3(0 , 0 , Mathf.Atan(m_wind.curSpeed / m_rain.speed) * Mathf.Rad2Deg);

            if(tsf.position.y < m_rain.hideHeight)
            {
                Destroy(tsf.gameObject);
                m_rain.groupList.RemoveAt(i);
            }
        }
        
        if(m_splash.open && m_splash.times != null)
        {
            float[] times = m_splash.times;
            for(int i = times.Length - 1; i >= 0 ; i--)
            {
                times[i] -= Time.deltaTime;
                if(times[i] < 0)
                {
                    m_splash.list[i].gameObject.SetActive(false);
                    // A large value keeps a hidden splash from expiring again during the fade.
                    times[i] = 100;
                }
            }
        }

        //逐渐消退
        if(m_tileMap.open)
        {
            // Drops by 20% of the maximum per frame, so full strength reaches 0 in five frames.
            m_tileMap.curWaterStrength -= m_tileMap.maxWaterStrength * 0.2f;
            if(m_tileMap.curWaterStrength < 0)
            {
                m_tileMap.curWaterStrength = 0;
            }
            foreach(KeyValuePair<string, Material> item in m_tileMap.matDic)
            {
                item.Value.SetFloat(ShaderManager.UVStrengthId, m_tileMap.curWaterStrength);
            }
        }
    }
    #endregion logic

    private void SetState(eRainRunState state)
    {
        m_state = state;
    }

    [DoNotToLua]
    public void AddTileMapMat(string texName, Material mat)
    {
        // A duplicate texture name is ignored. A new material sets mapChange so it is swapped on
        // the next ForUpdate.
        if(!m_tileMap.matDic.ContainsKey(texName))
        {
            m_tileMap.matDic.Add(texName, mat);
            m_tileMap.mapChange = true;
        }
    }

    [DoNotToLua]
    public void RemoveTileMapMat(string texName)
    {
        Material material;
        // When the material had been swapped, its original shader is put back before the entry is
        // dropped.
        if(m_tileMap.matDic.TryGetValue(texName, out material))
        {
            Shader shader;
            if(m_tileMap.shaderRecordDic.TryGetValue(texName, out shader))
            {
                material.shader = shader;
                m_tileMap.shaderRecordDic.Remove(texName);
            }
            m_tileMap.matDic.Remove(texName);
        }
    }

    [DoNotToLua]
    public void ChangeSceneToClear()
    {
        // Tears down without a fade, which restores swapped shaders, and then forgets every
        // registered material.
        ForceCloseRain();
        m_tileMap.matDic.Clear();
    }

    /// <summary>
    /// Vertical spacing between stacked rain groups.
    /// </summary>
    private const float RAIN_MESH_HEIGHT = 15f;
    /// <summary>
    /// Distance of the rain groups from the rain camera along z.
    /// </summary>
    private const float RAIN_OFFSET = 24f;
}
