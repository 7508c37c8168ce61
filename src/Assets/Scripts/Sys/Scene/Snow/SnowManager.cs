/*
 * Shows a snow effect from a persistent singleton component through a small state machine run in
 * Update. OpenSnow resets wind and ground state and loads the weather asset bundle asynchronously.
 * The load callback builds prototype snow objects, records the main camera and enters Load. Load
 * builds falling snow groups and ground snow in front of a separate snow camera, which
 * CreateSnowCamera must have made by then. Update then moves the groups each frame, following the
 * main camera horizontally, recycling them and driving a wind cycle. CloseSnow lets the groups
 * fall away before everything is destroyed and the state returns to None.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class SnowManager : MonoBehaviour 
{
    /// <summary>
    /// Wind runs the cycle Calm, Add, Max, Weaken and back to Calm, advanced by TryChangeWindSpeed;
    /// reset puts it back in Calm with zero speed and timers.
    /// </summary>
    class WindInfo
    {
        public enum SpeedState
        {
            Calm,
            Add,
            Max,
            Weaken,
        }

        public void reset()
        {
            curSpeed = 0;
            passTime = 0;
            curExistTime = 0;
            state = WindInfo.SpeedState.Calm;
        }

        public bool open = true;
        public float maxSpeed = 6;
        public float curSpeed;
		public float beginSpeed;
        public float intervalTime = 15;
        public float passTime;
        public float totalExistTime = 5;
        public float curExistTime;
        public SpeedState state = SpeedState.Calm;
    }
	
    /// <summary>
    /// Holds groupCount parent groups, each with groupChildCount mesh objects; meshCount
    /// falling-snow meshes are loaded by numbered name.
    /// </summary>
    class SnowInfo
    {
        public Mesh[] snowMeshs;
        public GameObject snowObject;

        public int groupCount = 3;
        public int groupChildCount = 2;

        public float speed = 10;

        public float startHeight = 15;
        public float hideHeight = -20;
        public int meshCount = 10;

        public List<Transform> groupList = new List<Transform>();     
    }

    /// <summary>
    /// times[i] is the countdown for list[i], after which that ground patch is moved and given a
    /// new mesh; active turns true on the first group recycle.
    /// </summary>
    class GroundSnowInfo
    {
        public void reset()
        {
            ground_root = null;
            active = false;
            times = null;
        }
        public bool open = true;
        public int groundSnowCount = 4;
        public GameObject ground_root;
        public bool active = false;
        public int meshCount = 10;
        public Mesh[] meshes;
        public List<Transform> list = new List<Transform>();
        public float[] times;
        public float intervalChangeMesh = 10;
        public GameObject groundSnowObject;
    }

    /// <summary>
    /// SNOW_MESH_HEIGHT stacks groups vertically when they are built; SNOW_OFFSET places groups
    /// this far along z in front of the snow camera.
    /// </summary>
    private const float SNOW_MESH_HEIGHT = 15;
    private const float SNOW_OFFSET = 35;
    private eSnowRunState m_state = eSnowRunState.None;
    /// <summary>
    /// Used to find how far the main camera moved horizontally since the last frame.
    /// </summary>
    private Vector3 m_lastMainCamPos = Vector3.zero;
    SnowInfo m_snow = new SnowInfo();
    GroundSnowInfo m_groundSnow = new GroundSnowInfo();
    WindInfo m_wind = new WindInfo();

	public static SnowManager GetInstance()
	{
        // The first call creates the persistent object and component; later calls fetch the same
        // component.
        if (GlobaSnowManagerObject == null)
        {
            GlobaSnowManagerObject = new GameObject("GlobaSnowManagerObject");
            GameObject.DontDestroyOnLoad(GlobaSnowManagerObject);
            return GlobaSnowManagerObject.AddComponent(typeof(SnowManager)) as SnowManager;
        }
        else
        {
            return GlobaSnowManagerObject.GetComponent(typeof(SnowManager)) as SnowManager;
        }
	}
  
    public void OpenSnow()
    {
        QLog.Log("OpenSnow");
        // Only a stopped effect restarts; calls while loading, running or releasing are ignored.
        if (m_state == eSnowRunState.None)
        {
            m_wind.reset();
            m_groundSnow.reset();
            LoadSnowResource("map/weather/weather_snow");
        }
    }

    private void DestroySnowImmediately()
    {
        DestroyAllObject();
        SetState(eSnowRunState.None);
    }

    private void DestroyAllObject()
    {
        int count = m_snow.groupList.Count;

        for (int i = 0; i < count; ++i)
        {
            GameObject.Destroy(m_snow.groupList[i].gameObject);
        }

        m_snow.groupList.Clear();

        count = m_groundSnow.list.Count;

        for (int i = 0; i < count; ++i)
        {
            GameObject.Destroy(m_groundSnow.list[i].gameObject);
        }

        m_groundSnow.list.Clear();

        if (m_groundSnow.ground_root != null)
        {
            GameObject.Destroy(m_groundSnow.ground_root);
        }

        if (m_snowCam != null)
        {
            GameObject.Destroy(m_snowCam.gameObject);
        }

        if (m_playWindSound != null)
        {
            m_playWindSound.Dispose();
        }
    }

    public void CloseSnow()
    {
        QLog.Log("ColseSnow");
        // Groups are not removed here; ReleaseSnow lets them fall below hideHeight first.
        SetState(eSnowRunState.Release);
    }

    public static void ForceCloseSnow()
    {
        // Static teardown that skips the release phase and never creates the manager.
        if (GlobaSnowManagerObject != null)
        {
            SnowManager snowM = GlobaSnowManagerObject.GetComponent(typeof(SnowManager)) as SnowManager;
            if (snowM != null)
            {
                snowM.DestroySnowImmediately();
            }
        }
    }

    public void SetSnowArg(int groupChildCount , float speed)
    {
        // groupChildCount is read only when groups are built in Load, while speed is read every
        // frame and takes effect at once.
        m_snow.groupChildCount = groupChildCount;
        m_snow.speed = speed;
    }

    public void SetGroundSnowArg(bool open , int groundSnow_count)
    {
        m_groundSnow.open = open;
        // The count only matters at the next Load; open is also checked every frame.
        m_groundSnow.groundSnowCount = groundSnow_count;
    }

    public void SetWindArg( bool open , float max_speed , float intervalTime, float totalExistTime)
    {
        m_wind.open = open;
		// beginSpeed is the floor that the Weaken phase returns wind to.
		m_wind.beginSpeed = 0;
        m_wind.maxSpeed = max_speed;
        m_wind.intervalTime = intervalTime;
        m_wind.totalExistTime = totalExistTime;
    }

    public void RegisterWindSoundFunc(LuaFunction windfunc)
    {
        m_playWindSound = windfunc;
    }

    public void CreateSnowCamera( float fieldOfView, float nearClipPlane, float farClipPlane, float height , float rotationX, float rotationY, float rotationZ )
    {
        // An existing snow camera is kept as is. The new one clears only depth and, at depth 1,
        // draws over cameras with lower depth, rendering just the Water layer that the snow
        // objects use.
        if( m_snowCam == null )
        {
            GameObject go = new GameObject("SnowCamera");
            Camera camera = go.AddComponent<Camera>();
            camera.clearFlags = CameraClearFlags.Depth;
            camera.fieldOfView = fieldOfView;
            camera.depth = 1f;
            camera.nearClipPlane = nearClipPlane;
            camera.farClipPlane = farClipPlane;
            camera.cullingMask = 1 << LayerMask.NameToLayer("Water");
            camera.useOcclusionCulling = false;
            m_snowCam = go.transform;
            // Placed at the fixed base position, raised by height.
            m_snowCam.position = SNOW_CAMERA_POS + Vector3.up * height;
            m_snowCam.eulerAngles = new Vector3( rotationX , rotationY , rotationZ );
        }
    }

    #region Loader
    void LoadSnowResource(string path)
    {
        string fullPath = Util.GetAssetPath(path);
        // LoadSnowCompleted runs when the batch finishes.
        WWWLoaderBatch batch = BatchManager.instance.CreateBatchLoader(LoadSnowCompleted);
		batch.SetBatchName ("snowObject");
		BatchManager.instance.AddDependentLoaderToBatch(batch, fullPath, null, null, AssetPRI.DownloadPRI_Common, false);
        batch.CmpInsertElementToBatch();
    }

    void LoadSnowCompleted(WWWLoaderBatch batch)
    {
        // An invalid batch is dropped and the state stays None, so OpenSnow can try again.
        if(!WWWLoaderBatch.CheckBatchValid(batch))
        {
            return;
        }

        DependentWWWAssetLoader depagetloader = batch.dependentLoaderQueue[0];
        if ( depagetloader != null )
        {
            InitInfo( depagetloader.MainLoader );
        }

        // Gives back the batch reference now that the loader's assets have been taken.
        --batch.BatchRefCount;
    }
    #endregion 

    #region Function

    void InitInfo(WWWLoader loader)
    {
        // Without a main camera nothing can follow the view, so the effect is torn down at once.
        if (Camera.main == null)
        {
            DestroySnowImmediately();
            return;
        }

        m_snow.snowMeshs = new Mesh[m_snow.meshCount];

        for (int i = 0 ; i < m_snow.meshCount ; ++i )
        {
            m_snow.snowMeshs[i] = loader.Load("snow_LQ" + i) as Mesh;
        }

        m_groundSnow.meshes = new Mesh[m_groundSnow.meshCount];

        for (int i = 0; i < m_groundSnow.meshCount; ++i)
        {
            m_groundSnow.meshes[i] = loader.Load("snowlie_LQ" + i) as Mesh;
        }
        
        // These two objects serve as prototypes: Load reuses each as the first instance and clones
        // it for the rest.
        GameObject snowObj = new GameObject("snow");
        snowObj.layer = LayerMask.NameToLayer("Water");
        MeshRenderer render_snow = snowObj.AddComponent<MeshRenderer>() as MeshRenderer;
        render_snow.sharedMaterial = new Material(ShaderManager.GetInstance().FindShader("T1/Scene/Rain", true)) { mainTexture = loader.Load("snow") as Texture2D };
        MeshFilter filter_snow = snowObj.AddComponent<MeshFilter>() as MeshFilter;
        filter_snow.mesh = m_snow.snowMeshs[0];
        m_snow.snowObject = snowObj;

        GameObject ground_snowObj = new GameObject("groundSnow");
        ground_snowObj.layer = LayerMask.NameToLayer("Water");
        MeshRenderer render_ground = ground_snowObj.AddComponent<MeshRenderer>() as MeshRenderer;
        render_ground.sharedMaterial = new Material(ShaderManager.GetInstance().FindShader("T1/Scene/SnowLie", true)) { mainTexture = loader.Load("snowlie") as Texture2D };
        MeshFilter filter_ground = ground_snowObj.AddComponent<MeshFilter>() as MeshFilter;
        filter_ground.mesh = m_groundSnow.meshes[0];
        m_groundSnow.groundSnowObject = ground_snowObj;

        m_mainCam = Camera.main.transform;
        m_lastMainCamPos = m_mainCam.position;
        // Building is deferred to the next Update in the Load state.
        SetState(eSnowRunState.Load);
    }

    void Update()
    {
        switch (m_state)
        {
            case eSnowRunState.None:
                {

                }break;
            case eSnowRunState.Load:
                {
                    Load();
                }break;
            case eSnowRunState.Update:
                {
                    ForUpdate();
                }break;
            case eSnowRunState.Release:
                {
                    ReleaseSnow();
                }break;
            default: break;
        }
    }

    void Load()
    {
        // Both cameras must exist; a missing snow camera, such as when CreateSnowCamera was not
        // called, ends the effect.
        if (m_mainCam == null || m_snowCam == null)
        {
            DestroySnowImmediately();
            return;
        }
        GameObject snowObject = m_snow.snowObject;

        for ( int i = 0 ; i < m_snow.groupCount ; ++i )
        {
            Transform group = new GameObject("SnowGroup").transform;
            group.parent = transform;
            // Groups start 0, 15, 30 and so on above the snow camera and SNOW_OFFSET ahead, so
            // they reach the hide height at staggered times.
            group.localPosition = m_snowCam.position + new Vector3(0, i * SNOW_MESH_HEIGHT, SNOW_OFFSET);
            m_snow.groupList.Add(group);
        }

        // Children go round-robin across groups: with 3 groups and 2 children, j = 0..5 puts j 0
        // and 3 in group 0, 1 and 4 in group 1, and 2 and 5 in group 2.
        for ( int j = 0 ; j < m_snow.groupCount * m_snow.groupChildCount ; ++j )
        {
            Transform obj;
            if (j == 0)
            {
                obj = snowObject.transform;
            }
            else
            {
                obj = (GameObject.Instantiate(snowObject) as GameObject).transform;
            }
            obj.GetComponent<MeshFilter>().mesh = m_snow.snowMeshs[j % m_snow.meshCount];
            obj.parent = m_snow.groupList[j % m_snow.groupCount];
            obj.localPosition = Vector3.zero;
            obj.localRotation = Quaternion.identity;
        }

        if (m_groundSnow.open)
        {
            GameObject ground_snowObj = m_groundSnow.groundSnowObject;

            Transform group = new GameObject("groundSnow_root").transform;
            group.position = Vector3.zero;
            group.parent = transform;

            // Countdowns start at 0, 1, 2 and so on seconds, so patches first move one second
            // apart rather than all together.
            m_groundSnow.times = new float[m_groundSnow.groundSnowCount];

            for (int i = 0; i < m_groundSnow.groundSnowCount; ++i)
            {
                Transform obj;
                if (i == 0)
                {
                    obj = ground_snowObj.transform;
                }
                else
                {
                    obj = (GameObject.Instantiate(ground_snowObj) as GameObject).transform;
                }
                obj.GetComponent<MeshFilter>().mesh = m_groundSnow.meshes[i % m_groundSnow.meshCount];
                obj.parent = group;
                obj.localPosition = new Vector3(m_mainCam.position.x, 1, m_mainCam.position.z);
                m_groundSnow.list.Add(obj);
                m_groundSnow.times[i] = i;
            }
            // The ground root stays hidden until the first snow group is recycled.
            group.gameObject.SetActive(false);
            m_groundSnow.ground_root = group.gameObject;
            m_groundSnow.active = false;
        }
        SetState(eSnowRunState.Update);
    }

    void ForUpdate()
    {
        if (m_snowCam == null || m_mainCam == null)
        {
            DestroySnowImmediately();
            return;
        }

        // Only horizontal motion is copied, so the snow camera follows the main camera in x and z
        // while keeping its own height.
        Vector3 offset = m_mainCam.position - m_lastMainCamPos;
        offset.y = 0;
        m_snowCam.position += offset;
        m_lastMainCamPos = m_mainCam.position;

        //Update Snow
        int count = m_snow.groupList.Count;

        for (int i = 0; i < count; ++i)
        {
            Transform snowGroup = m_snow.groupList[i];

            // Until ground snow is active, groups are pinned to the snow camera in x and z; after
            // that they move only by falling and wind, and are re-centred when recycled.
            if (!m_groundSnow.active)
            {
                snowGroup.position = new Vector3(m_snowCam.position.x, snowGroup.position.y, m_snowCam.position.z + SNOW_OFFSET);
            }

            snowGroup.position -= snowGroup.up * m_snow.speed * Time.deltaTime;
            snowGroup.position += snowGroup.right * m_wind.curSpeed * Time.deltaTime;
            // The tilt is atan(wind / fall speed) converted to degrees: wind 6 and speed 10 give
            // about 31 degrees, matching the drift direction.
            snowGroup.eulerAngles = new Vector3(0, 0, Mathf.Atan(m_wind.curSpeed / m_snow.speed) * 57.29578f);

            if (snowGroup.position.y < m_snow.hideHeight)
            {
                Vector3 new_pos = m_snowCam.position + new Vector3(0, 0, SNOW_OFFSET);
                // The overshoot is kept so spacing survives recycling: hideHeight -20, startHeight
                // 15 and y -22 give a new y of 13.
                new_pos.y = m_snow.startHeight - (m_snow.hideHeight - snowGroup.position.y);
                snowGroup.position = new_pos;

                int ii = snowGroup.childCount;
                for( int j = 0 ; j < ii ; ++j )
                {
                   snowGroup.GetChild(j).GetComponent<MeshFilter>().mesh = m_snow.snowMeshs[UnityEngine.Random.Range(0, m_snow.meshCount - 1)];
                }

                // The first recycle of any group switches on ground snow and releases the
                // horizontal pinning above.
                if( !m_groundSnow.active )
                {
                    if( m_groundSnow.ground_root != null )
                    {
                        m_groundSnow.ground_root.SetActive(true);
                    }
                    m_groundSnow.active = true;
                }
            }
        }

        if (m_groundSnow.open && m_groundSnow.times != null)
        {
            float[] timelist = m_groundSnow.times;
            int jj = timelist.Length;
            for (int i = 0; i < jj; ++i)
            {
                timelist[i] -= Time.deltaTime;
                if (timelist[i] < 0)
                {
                    // An expired patch jumps under the main camera with a random mesh, then waits
                    // intervalChangeMesh seconds again.
                    m_groundSnow.list[i].position = new Vector3(m_mainCam.position.x, 0, m_mainCam.position.z);
                    m_groundSnow.list[i].GetComponent<MeshFilter>().mesh = m_groundSnow.meshes[UnityEngine.Random.Range(0, m_groundSnow.meshCount)];
                    timelist[i] = m_groundSnow.intervalChangeMesh;
                }
            }
        }

        TryChangeWindSpeed();
    }

    void TryChangeWindSpeed()
    {
        // Example with maxSpeed 6: Add ramps 6 per second and reaches the maximum in about one
        // second; Weaken drops 0.6 per second and takes about ten seconds to return to beginSpeed
        // 0.
        if (m_wind.open)
        {
            switch (m_wind.state)            
            {            
                case WindInfo.SpeedState.Calm:
                {
                    m_wind.passTime += Time.deltaTime;

                    if (m_wind.passTime > m_wind.intervalTime)
                    {
                        if (m_playWindSound != null)
                        {
                            // The registered Lua callback plays at the start of each gust.
                            m_playWindSound.Call();
                        }
                        m_wind.passTime = 0;
                        m_wind.state = WindInfo.SpeedState.Add;
                    }
                }                
                break;            
                case WindInfo.SpeedState.Add:
                {
                    m_wind.curSpeed += m_wind.maxSpeed * Time.deltaTime;
                    if (m_wind.curSpeed >= m_wind.maxSpeed)
                    {
                        m_wind.curSpeed = m_wind.maxSpeed;
                        m_wind.state = WindInfo.SpeedState.Max;
                    }
                }            
                break;           
                case WindInfo.SpeedState.Max:
                {
                    m_wind.curExistTime += Time.deltaTime;
                    if (m_wind.curExistTime > m_wind.totalExistTime)
                    {
                        m_wind.curExistTime = 0;
                        m_wind.state = WindInfo.SpeedState.Weaken;
                    }
                }                
                break;           
                case WindInfo.SpeedState.Weaken:
                {
                    m_wind.curSpeed -= m_wind.maxSpeed * Time.deltaTime * 0.1f;
				    if (m_wind.curSpeed < m_wind.beginSpeed)
                    {
					    m_wind.curSpeed = m_wind.beginSpeed;
                        m_wind.state = WindInfo.SpeedState.Calm;
                    }
                }
                break;
            }
        }
    }

    void ReleaseSnow()
    {
        int count = m_snow.groupList.Count;
        // Once every group is gone, full teardown happens and the state becomes None.
        if (count == 0)
        {
            DestroySnowImmediately();
            return;
        }

        // Iterating backwards lets RemoveAt run without skipping the next group. Groups fall and
        // are destroyed instead of being recycled.
        for (int i = count - 1 ; i >= 0; --i )
        {
            Transform snowGroup = m_snow.groupList[i];
            snowGroup.position -= snowGroup.up * m_snow.speed * Time.deltaTime;
            snowGroup.position += snowGroup.right * m_wind.curSpeed * Time.deltaTime;
            snowGroup.eulerAngles = new Vector3(0, 0, Mathf.Atan(m_wind.curSpeed / m_snow.speed) * 57.29578f);

            if (snowGroup.position.y < m_snow.hideHeight)
            {
                GameObject.Destroy(snowGroup.gameObject);
                m_snow.groupList.RemoveAt(i);
                continue;
            }
        }

        if (m_groundSnow.open && m_groundSnow.times != null)
        {
            float[] timelist = m_groundSnow.times;

            int jj = timelist.Length;
            for (int i = jj - 1; i >= 0; --i)
            {
                timelist[i] -= Time.deltaTime;
                if (timelist[i] < 0)
                {
                    m_groundSnow.list[i].gameObject.SetActive(false);
                    // A large countdown keeps a hidden patch from being handled again for a long
                    // time.
                    timelist[i] = 100;
                }
            }
        }
    }

    void SetState(eSnowRunState state)
    {
        m_state = state;
    }

    #endregion

    /// <summary>
    /// The normal sequence is None, Load, Update, Release and back to None.
    /// </summary>
    enum eSnowRunState
    {
        None = 0,
        Load = 2,
        Update = 3,
        Release = 4,
    }

    /// <summary>
    /// Base position of the snow camera, to which CreateSnowCamera adds the requested height.
    /// </summary>
    static private Vector3 SNOW_CAMERA_POS = new Vector3(-4000, 0, 0);

    /// <summary>
    /// Static so that GetInstance and ForceCloseSnow find the same object.
    /// </summary>
    static GameObject GlobaSnowManagerObject = null;
    private Transform m_mainCam = null;
    private Transform m_snowCam = null;
    private LuaFunction m_playWindSound = null;
}
