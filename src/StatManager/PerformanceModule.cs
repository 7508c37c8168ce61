/*
 * Collects runtime performance figures for the game: memory per asset type, found through
 * Resources.FindObjectsOfTypeAll and Profiler.GetRuntimeMemorySize, along with object, mesh and
 * particle counts and per-section CPU timings keyed by an integer flag. One lazily created
 * instance holds most of the state, but the timing entries and queue statistics sit in static
 * dictionaries. Callers bracket code with StartMarkTime and EndMarkTime (or the ForRecord and Lua
 * variants), which append microsecond intervals to an entry. UpdateFrameMonitor folds those
 * intervals into one FrameRecord per call. PrintLog, throttled by time_interval unless forced,
 * averages the records into StatInterval history and writes the frame and memory reports through
 * QLog, with static flags choosing which sections run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using UnityEngine;
using UnityEngine.Profiling;
using Object = UnityEngine.Object;
namespace StatManager
{


    /// <summary>
    /// Most Stat methods store their result in a field and also return it, so Update can call them
    /// in sequence and then read the refreshed fields to build its table.
    /// </summary>
    public class PerformanceModule
    {
        /// <summary>
        /// Set by Instance on first access and cleared by the finalizer.
        /// </summary>
        static private PerformanceModule _instance = null;
        /// <summary>
        /// Baseline that Update subtracts from the current unused reserved size before adding the
        /// difference to the running total. Nothing in this class assigns it, so it stays 0 until
        /// code outside sets it.
        /// </summary>
        [DoNotToLua]
        static public uint m_start_managedheapreservedunused_mem = 0;
        /// <summary>
        /// Baseline that Update subtracts from the current used heap size, in the same way as the
        /// reserved baseline above.
        /// </summary>
        [DoNotToLua]
        static public uint m_start_managedheapused_mem = 0;

        /// <summary>
        /// Label-to-value table rebuilt on each memory pass of Update and printed by PrintLog,
        /// which truncates each value to int and divides it by 1000 for its KB column.
        /// </summary>
        private Dictionary<string, float> m_stat_queue = new Dictionary<string, float>();
        /// <summary>
        /// StatTextureMem stores bytes divided by 1000×1024 here, while ListTexture resets the
        /// field and reuses it as a KB sum, so its scale depends on which ran last.
        /// </summary>
        float m_texture_mem;

        int m_texture_cnt;

        /// <summary>
        /// XDevice used memory times 1000; PrintLog divides every table entry and the total by it
        /// for the percentage columns.
        /// </summary>
        float m_current_mem;

        /// <summary>
        /// Rebuilt by Update as a sum in units of 1000 bytes; StatTotalMem also overwrites it with
        /// a shifted device figure.
        /// </summary>
        float m_total_stat_mem;

        /// <summary>
        /// Baseline in the units XDevice reports; Update scales it by 1000×1000 for the table and
        /// by 1000 for the running total.
        /// </summary>
        [DoNotToLua]
        public int m_start_mem;

        float m_mono_mem;

        int m_mesh_cnt;

        float m_mesh_mem;

        int m_materail_cnt;
        /// <summary>
        /// Cap on each entry's StatInterval history; PrintLog trims the list against it before
        /// every append.
        /// </summary>
        const int DEFAULT_RECORD_LENGTH = 60;
        const int PERFRAME_RECORD_LENGTH = 600;
        /// <summary>
        /// One second in microseconds, the unit getMicroseconds returns.
        /// </summary>
        const int TIME_ONE_SECOND = 1 * 1000 * 1000;
        const int MIN_FRAME_SECOND = 33334;
        /// <summary>
        /// 16667 microseconds is about one sixtieth of a second; PrintLog prints it as the header
        /// line of the frame report.
        /// </summary>
        const int TIME_PER_FRAME = 16667;

        float m_material_mem;

        int m_scene_game_objects;

        int m_scene_object;

        int m_total_object;

        float m_front_present;

        float m_front_unpresent;

        float m_font_mem;

        float m_ps_mem;

        int m_ps_cnt;

        float m_lua_script_pack_mem;

        float m_lua_mem;

        float m_shader_mem;

        float m_managedheap_reservedunsed_mem;

        float m_managedheap_used_mem;

        float m_start_bind_lua_mem;

        float m_end_bind_lua_mem;

        float m_start_require_lua;

        float m_end_require_lua;

        float m_animationclips_mem;

        /// <summary>
        /// Filled by StatVerticesAndTriangles through HandleVerticesInfo, which first resets them
        /// and m_meshCount to zero.
        /// </summary>
        [DoNotToLua]
        public int m_vertices;

        [DoNotToLua]
        public int m_meshTriangles;

        [DoNotToLua]
        public int m_skinnedMeshTriangles;

        /// <summary>
        /// Counts every MeshFilter and SkinnedMeshRenderer visited, including those whose mesh is
        /// missing or unreadable, so it can exceed the number of meshes whose vertices were summed.
        /// </summary>
        int m_meshCount;

        /// <summary>
        /// Filled by init with seven types; StatSceneObjects adds up the FindObjectsOfTypeAll count
        /// of each.
        /// </summary>
        private List<Type> m_type_array = new List<Type>();

        /// <summary>
        /// Set by init; Instance checks it on the new object, where it is always still false, so
        /// init runs once for each created instance.
        /// </summary>
        private bool m_is_init = false;

        /// <summary>
        /// Static map from timing flag to its TimeMarkInfo, shared by all instances. StartMarkTime
        /// adds entries and nothing in this class removes them, so a flag keeps its entry once it
        /// has been created.
        /// </summary>
        static private Dictionary<int, TimeMarkInfo> m_frame_time = new Dictionary<int, TimeMarkInfo>();
        /// <summary>
        /// Length of the FPS history and the averaging window of CaculateSmoothLevel in seconds. It
        /// also sizes m_fps_list when an instance is constructed, so changing it afterwards leaves
        /// the array at its old length.
        /// </summary>
        static int STAT_SECOND = 10;

        /// <summary>
        /// Lazily creates the single instance and runs init on it before returning it; later calls
        /// return the same object.
        /// </summary>
        public static PerformanceModule Instance
        {
            get { 
                if(_instance == null)
                {
                    _instance = new PerformanceModule();
                    if(_instance.m_is_init == false)
                    {
                        _instance.init();
                    }
                }
                return _instance; 
            }
        }

 
    

        /// <summary>
        /// Switch checked by UpdateFrameMonitor, RecordQueue and PushMarkTime; it starts true and
        /// nothing in this class clears it.
        /// </summary>
        private bool m_is_work = true;

        //=====================================

        private struct QueueInfo
        {
            /// <summary>
            /// Per-queue length statistics kept by RecordQueue: the largest and smallest lengths
            /// seen, a running average and the latest length.
            /// </summary>
            public int max_record;
            public int min_record;
            public int avg_record;
            public int now_record;
        }

        /// <summary>
        /// Keyed by queue name. QueueInfo is a struct, so RecordQueue must write each modified copy
        /// back into the map.
        /// </summary>
        private static Dictionary<string, QueueInfo> QueueInfoMonitorMap = new Dictionary<string, QueueInfo>();

        //========================================
        private int[] m_fps_list = new int[STAT_SECOND];
        /// <summary>
        /// Frames counted since the last one-second boundary in CaculateSmoothLevel.
        /// </summary>
        private int fps_counter = 0;
        /// <summary>
        /// The last completed one-second frame count, which is also pushed into m_fps_list.
        /// </summary>
        private int runtime_fps = 0;
        private float last_show_time = 0;
        /// <summary>
        /// Microsecond timestamps from getMicroseconds: the current call and the last one-second
        /// boundary.
        /// </summary>
        private float s_now_time = 0f;
        private float s_last_time = 0f;

        /// <summary>
        /// Three quality tiers ordered from high to low; m_client_smooth_level holds their int
        /// values 0, 1 and 2.
        /// </summary>
        public enum SmoothLevel
        {
            SHigh,
            SMedium,
            SLow
        }

        private int m_client_smooth_level = (int)SmoothLevel.SHigh;
        /// <summary>
        /// Microsecond time of the last level change or refresh; CaculateSmoothLevel waits ten
        /// seconds after it before averaging again.
        /// </summary>
        private float m_last_change_level_time = 0f;
        private float m_ignore_level_time = 0f;
        private bool m_is_in_background = false;
        private bool m_is_stop_level = false;

        /// <summary>
        /// FPS thresholds set by SetSmoothFpsConfig. Both start at zero, so until it is called any
        /// average above 0 gives SHigh and an average of exactly 0 gives SLow.
        /// </summary>
        private float s_fps_high_medium_divide = 0;
        private float s_fps_medium_low_divide = 0;

        /// <summary>
        /// Snapshots taken by BeginObjectLeakChecks and compared against a fresh listing by
        /// EndObjectLeakChecks.
        /// </summary>
        private List<GameObject> m_gameobject_record = new List<GameObject>();

        private List<UnityEngine.Object> m_object_record = new List<UnityEngine.Object>();

        /// <summary>
        /// Set by UpdateFrameMonitor while frame stats are on; PrintLog subtracts it to report
        /// stat_cost, the time spent folding and printing.
        /// </summary>
        private float stat_frame_start_time = 0f;

        //========================================
        private float m_last_print_log_time = 0f;

        private float m_current_time = 0f;

        //========================================



        #region initsystem

        bool m_checking_leaks = false;

        /// <summary>
        /// Starts a leak check by snapshotting every loaded GameObject and Object. It does nothing
        /// if a check is already open; m_checking_leaks pairs it with EndObjectLeakChecks.
        /// </summary>
        public void BeginObjectLeakChecks()
        {
            if (!m_checking_leaks)
            {
                m_checking_leaks = true;
                m_gameobject_record.Clear();
                m_object_record.Clear();

                // Assets are unloaded and a collection is forced before the snapshot, so objects
                // that are no longer referenced are not taken into the baseline.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                m_gameobject_record = new List<GameObject>(UnityEngine.Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]);
                m_object_record = new List<UnityEngine.Object>(Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)));
            }
        }

        /// <summary>
        /// Takes a second listing and logs the GameObjects and Objects present now that were not in
        /// the baseline, each section with before and after counts. It runs only while a check is
        /// open and clears the flag first, so a second call does nothing. Afterwards only the
        /// Object snapshot is emptied; the GameObject snapshot stays until the next Begin replaces
        /// it.
        /// </summary>
        public void EndObjectLeakChecks()
        {
            if (m_checking_leaks)
            {
                m_checking_leaks = false;

                List<GameObject> gameobject = new List<GameObject>(UnityEngine.Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]);
                List<UnityEngine.Object> object_list = new List<Object>(Resources.FindObjectsOfTypeAll(typeof(Object)));

                // Except is deferred and uses default equality: the differences are computed only
                // when the loops below enumerate them, after the counts have been logged, and
                // duplicate entries collapse to one.
                IEnumerable<GameObject> delta_Gameobject_list = gameobject.Except(m_gameobject_record);
                IEnumerable<Object> delta_Object_List = object_list.Except(m_object_record);

                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("-----------------------------delta GameObject ------------------------------------");
                QLog.PerformanceLog("-----------------------------before count : " + m_gameobject_record.Count.ToString());
                QLog.PerformanceLog("-----------------------------after count : " + gameobject.Count.ToString());
                foreach (GameObject go in delta_Gameobject_list)
                {
                    QLog.PerformanceLog("name:"+go.name);
                }
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("-----------------------------delta Object ------------------------------------");
                QLog.PerformanceLog("-----------------------------before count : " + m_object_record.Count.ToString());
                QLog.PerformanceLog("-----------------------------after count : " + object_list.Count.ToString());
                
                foreach (Object obj in delta_Object_List)
                {
                    // GetType gives the concrete runtime type, so each new asset is logged as
                    // Texture2D, Mesh and so on rather than as Object.
                    QLog.PerformanceLog("name:" + obj.name +"  type:" + obj.GetType().ToString());
                }
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                QLog.PerformanceLog("--------------------------------------------- ------------------------------------");
                m_object_record.Clear();
            }
        }


        /// <summary>
        /// A finalizer runs only once the object is unreachable, and the static _instance keeps it
        /// reachable, so through normal use this does not reset the singleton.
        /// </summary>
        ~PerformanceModule()
        {
            m_type_array.Clear();
            _instance = null;
        }

        /// <summary>
        /// Marks the instance initialised and fills m_type_array; the Clear first keeps the list at
        /// seven entries if init runs again.
        /// </summary>
        void init()
        {
            m_is_init = true;
            m_type_array.Clear();
            m_type_array.Add(typeof(GameObject));
            m_type_array.Add(typeof(Mesh));
            m_type_array.Add(typeof(Material));
            m_type_array.Add(typeof(Texture));
            m_type_array.Add(typeof(Animation));
            m_type_array.Add(typeof(AudioClip));
            m_type_array.Add(typeof(AnimationClip));
        }

        #endregion
        #region  mem
        /// <summary>
        /// Lets unforced PrintLog calls through, and turns on the per-call slow-section log in
        /// EndMarkTime.
        /// </summary>
        [DoNotToLua]
        public static bool print_performance_log = false;

        /// <summary>
        /// Turns on timing collection: StartMarkTime, EndMarkTime, the folding in
        /// UpdateFrameMonitor and the frame section of PrintLog all check it.
        /// </summary>
        [DoNotToLua]
        public static bool fame_static_flag = false;


        /// <summary>
        /// When set, Update gathers memory figures instead of folding frames, PrintLog prints the
        /// memory table, and ProccessMemMark logs.
        /// </summary>
        [DoNotToLua]
        public static bool mem_static_flag = false;
        /// <summary>
        /// Minimum number of seconds between unforced PrintLog reports, measured with
        /// Time.realtimeSinceStartup.
        /// </summary>
        [DoNotToLua]
        public static int time_interval = 25;

        /// <summary>
        /// With mem_static_flag set, rebuilds m_stat_queue and m_total_stat_mem from fresh
        /// measurements; otherwise it only folds frame timings. Each Stat call must come before its
        /// field is read. Table entries end up on a byte scale, while the total is kept in units of
        /// 1000 bytes. For example, textures totalling 2,048,000 bytes give m_texture_mem 2.0; the
        /// table stores 2,048,000, PrintLog shows 2048 KB, and the total grows by 2048.
        /// </summary>
        private void Update()
        {
            if (mem_static_flag)
            {
                // Refreshes m_lua_script_pack_mem before it is read further down.
                StatLuaScriptMem(0f);
                // Dictionary.Add throws on an existing key, so without this Clear the second pass
                // would fail at start_memory.
                m_stat_queue.Clear();
                // With floats, a zero here makes PrintLog's percentage columns Infinity or NaN
                // rather than throwing.
                m_current_mem = XDevice.GetInstance().GetUsedMemory() * 1000;
                m_total_stat_mem = 0f;
                // A baseline of 50 is stored as 50,000,000 in the table, printed as 50000 KB, and
                // adds 50,000 to the total.
                m_stat_queue.Add("start_memory", m_start_mem * 1000 * 1000);
                m_total_stat_mem += m_start_mem * 1000;

                // The baseline heap figures go into the table unscaled.
                m_stat_queue.Add("start_HeapReserved_mem", m_start_managedheapreservedunused_mem);
                m_stat_queue.Add("start_Heapused_mem", m_start_managedheapused_mem);

                StatFontMem();
                m_stat_queue.Add("font", m_font_mem * 1000f * 1024f);

                StatTextureMem();
                m_stat_queue.Add("total_texture", m_texture_mem * 1000f * 1024f);
                m_total_stat_mem += m_texture_mem * 1024f;

                m_stat_queue.Add("bind_lua_mem ", GetLuaBindMem() * 1024f);
                m_total_stat_mem += GetLuaBindMem() * 1024f;
                m_stat_queue.Add("require_lua", GetRequireLuaMem() * 1024f * 1000f);
                m_total_stat_mem += GetRequireLuaMem() * 1024f;

                // The Lua pack figure enters the table unscaled and the total divided by 1000.
                m_stat_queue.Add("lua_script_pack", m_lua_script_pack_mem);
                m_total_stat_mem += m_lua_script_pack_mem / 1000f;
                // StatLuaMem stores the Lua collector's KB count times 1000: 3500 KB is stored as
                // 3,500,000, shown as 3500 KB, and adds 3500 to the total.
                StatLuaMem();
                m_stat_queue.Add("lua", m_lua_mem);
                m_total_stat_mem += m_lua_mem / 1000f;

                StatMeshMem();
                m_stat_queue.Add("mesh", m_mesh_mem * 1000f * 1024f);
                m_total_stat_mem += m_mesh_mem * 1024f;

                StatMonoMem();
                m_stat_queue.Add("mono", m_mono_mem * 1000f * 1024f);
                m_total_stat_mem += m_mono_mem * 1024f;

                StatMaterialMem();
                m_stat_queue.Add("material", m_material_mem * 1000f * 1024f);
                m_total_stat_mem += m_material_mem * 1024f;
             

                StatPSMem();
                m_stat_queue.Add("ParticleSystem", m_ps_mem * 1000f * 1024f);
                m_total_stat_mem += m_ps_mem * 1024f;


                StatShaderMem();
                m_stat_queue.Add("shader", m_shader_mem * 1000f * 1024f);
                m_total_stat_mem += m_shader_mem * 1024f;


                StatAnimationClipsMem();
                m_stat_queue.Add("AnimationClip", m_animationclips_mem * 1000f * 1024f);
                m_total_stat_mem += m_animationclips_mem * 1024f;

                // The heap figures enter the total only as growth over their start baselines; a
                // value below its baseline lowers the total.
                StatManagedHeapReservedUnusedSize();
                m_stat_queue.Add("HeapReseverdMem", m_managedheap_reservedunsed_mem);
                m_total_stat_mem += (m_managedheap_reservedunsed_mem - m_start_managedheapreservedunused_mem) / 1000f;


                StatManagedHeapUsedSize();
                m_stat_queue.Add("HeapUsedMem", m_managedheap_used_mem);
                m_total_stat_mem += (m_managedheap_used_mem - m_start_managedheapused_mem) / 1000f;
                
                // GetSoundMem returns bytes divided by 1024, so multiplying by 1024 restores
                // bytes. Sound goes into the table only and is left out of m_total_stat_mem.
                float  size = GetSoundMem();
                
                m_stat_queue.Add("SoundMem", size * 1024f);


                ObjectTranslator.Get(Singleton<LuaScriptMgr>.Instance.lua.L);
            }
            else
            {
                // With memory stats off, each call folds the pending frame timings instead.
                UpdateFrameMonitor();
            }
        }

        /// <summary>
        /// Counts calls and, once more than one second has passed since s_last_time, pushes the
        /// count into m_fps_list as that second's FPS. Once ten seconds have passed since the last
        /// level change, every completed second averages the history and maps the result onto
        /// SHigh, SMedium or SLow through the two thresholds. The counts mean frames per second
        /// only if it is called once per frame.
        /// </summary>
        private void CaculateSmoothLevel()
        {
            ++fps_counter;
            s_now_time = getMicroseconds();
            if (s_now_time - s_last_time > TIME_ONE_SECOND)
            {
                runtime_fps = fps_counter;
                fps_counter = 0;
                // Shifts the history one slot toward the end and drops the oldest, so index 0
                // always holds the newest second.
                for (int i = STAT_SECOND - 1; i > 0; --i)
                {
                    m_fps_list[i] = m_fps_list[i - 1];
                }
                m_fps_list[0] = runtime_fps;

                // TIME_ONE_SECOND × STAT_SECOND is 10,000,000 µs, so a level holds for at least
                // ten seconds before the average can move it again.
                if (s_now_time - m_last_change_level_time > TIME_ONE_SECOND * STAT_SECOND)
                {
                    int sum_of_fps = 0;
                    for (int i = 0; i < STAT_SECOND; ++i)
                    {
                        sum_of_fps += m_fps_list[i];
                    }

                    // Integer average over all ten slots; slots not yet filled are zero and pull
                    // it down. A sum of 597 gives 59.
                    int avg_fps = (int)sum_of_fps / STAT_SECOND;
                    int new_smooth_level = 0;
                    // The tests are strict: with thresholds 50 and 30, an average of 45 gives
                    // SMedium, exactly 50 also gives SMedium, and exactly 30 gives SLow.
                    if (avg_fps > s_fps_high_medium_divide)
                    {
                        new_smooth_level = (int)SmoothLevel.SHigh;
                    }
                    else if (avg_fps > s_fps_medium_low_divide)
                    {
                        new_smooth_level = (int)SmoothLevel.SMedium;
                    }
                    else
                    {
                        new_smooth_level = (int)SmoothLevel.SLow;
                    }

                    if (new_smooth_level != m_client_smooth_level)
                    {
                        m_client_smooth_level = new_smooth_level;
                        m_last_change_level_time = s_now_time;
                    }
                    else if (s_now_time - m_last_change_level_time > TIME_ONE_SECOND * STAT_SECOND * 12)
                    {
                        m_client_smooth_level = new_smooth_level;
                        m_last_change_level_time = s_now_time;
                    }
                }
                // s_last_time moves only after a full second, so fps_counter spans the whole gap:
                // after a 3-second stall, the frames of all three seconds become one sample.
                s_last_time = s_now_time;
            }
        }

        /// <summary>
        /// Sets the SHigh/SMedium and SMedium/SLow thresholds used by CaculateSmoothLevel.
        /// </summary>
        private void SetSmoothFpsConfig(int h_m_divide, int m_l_divide)
        {
            s_fps_high_medium_divide = h_m_divide;
            s_fps_medium_low_divide = m_l_divide;
        }

        private int GetSmoothLevel()
        {
            return m_client_smooth_level;
        }

        /// <summary>
        /// For every timing entry, folds the intervals collected since the last call into one
        /// FrameRecord (their sum, the longest single interval and their count) and then empties
        /// interval_record. An entry with no intervals still gets a record with total 0 and count
        /// 0. It is called from Update when memory stats are off and at the start of PrintLog, so
        /// one record covers whatever time has passed between calls.
        /// </summary>
        private void UpdateFrameMonitor()
        {
            if (!m_is_work)
            {
                return;
            }

            if (fame_static_flag)
            {
                // Start time for the stat_cost line that PrintLog writes.
                stat_frame_start_time =  getMicroseconds();
                using (var it = m_frame_time.GetEnumerator())
                {
                    
                    while (it.MoveNext())
                    {
                        // TimeMarkInfo is a class (elsewhere the code writes start_count += 1
                        // through the dictionary indexer, which C# allows only for reference
                        // types), so the list changes below land in the stored entry.
                        TimeMarkInfo time_mark_info = it.Current.Value;

                        UInt64 singal_count_max = 0;
                        UInt64 singal_count_min = 999999999;
                        UInt64 total_int_count = 0;
                        for (int i = 0; i < time_mark_info.interval_record.Count; i++)
                        {
                            singal_count_max = singal_count_max > time_mark_info.interval_record[i] ? singal_count_max : time_mark_info.interval_record[i];
                            singal_count_min = singal_count_min > time_mark_info.interval_record[i] ? time_mark_info.interval_record[i] : singal_count_min;
                            total_int_count += time_mark_info.interval_record[i];
                        }

                        // FrameRecord is a struct filled field by field without a constructor,
                        // which C# accepts only after every field has been assigned.
                        FrameRecord record;
                        record.total_time = total_int_count;
                        record.max_call_use_time = singal_count_max;
                        record.call_count = time_mark_info.interval_record.Count;



                        time_mark_info.frame_record_list.Add(record);
                        time_mark_info.interval_record.Clear();
                    }
                }
            }
            
        }

        /// <summary>
        /// Counts loaded components per runtime type name, then sets fixed entries for GameObject,
        /// Material, Mesh, Texture and Shader from their own FindObjectsOfTypeAll counts. It logs
        /// the number of keys, the sum of all counts and each key with its count.
        /// </summary>
        private void PrintUnityClass()
        {
            Dictionary<string, int> objetypeCount = new Dictionary<string, int>();
            Object[] objectsArray = Resources.FindObjectsOfTypeAll(typeof(Component));
            foreach (var o in objectsArray)
            {
                string typename = o.GetType().ToString();
                if (objetypeCount.ContainsKey(typename))
                {
                    objetypeCount[typename]++;
                }
                else
                {
                    objetypeCount[typename] = 1;
                }


            }

            // Type.ToString returns namespace-qualified names such as UnityEngine.Transform, so
            // these short keys sit beside the component entries instead of replacing them.
            objetypeCount["GameObject"] = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;





            objetypeCount["Material"] = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
            objetypeCount["Mesh"] = Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length;
            objetypeCount["Texture"] = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
            objetypeCount["Shader"] = Resources.FindObjectsOfTypeAll(typeof(Shader)).Length;




            QLog.PerformanceLog("PrintUnityClassCount_begin");
            QLog.PerformanceLog("obj count :  {0}", objetypeCount.Count);
            int obj_count = 0;
            foreach (var itor in objetypeCount)
            {
                // Sums every entry, so the fixed asset counts are added on top of the component
                // counts.
                obj_count += objetypeCount[itor.Key];
            }
            QLog.PerformanceLog("all obj count sum:  {0}", obj_count);



            foreach (var itor in objetypeCount)
            {
                QLog.PerformanceLog("ObjectsTypeCount  {0} : {1}", itor.Key, itor.Value);
            }
            QLog.PerformanceLog("PrintUnityClassCount_end");
        }

        /// <summary>
        /// Writes the periodic report. It returns at once unless print_performance_log is set or
        /// force_flag is true. Otherwise it folds pending timings and goes on only if more than
        /// time_interval seconds have passed since the last report, or when forced. Forced calls
        /// add device and profiler memory and the class counts. The frame section turns each
        /// entry's FrameRecords into one StatInterval, and the memory section runs Update and
        /// prints the table.
        /// </summary>
        public void PrintLog(bool force_flag = false)
        {
            if (print_performance_log == false && force_flag == false)
            {
                return;
            }
            // Folding comes before the throttle check, so intervals are turned into records even
            // on calls that return early.
            UpdateFrameMonitor();

            m_current_time = Time.realtimeSinceStartup;
            // With time_interval 25, a call 24.9 s after the last report returns, while one at
            // 25.1 s prints and resets the clock.
            if ((m_current_time - m_last_print_log_time) > time_interval || force_flag == true)
            {
                m_last_print_log_time = m_current_time;
            }
            else
            {
                return;
            }

            if (force_flag)
            {
                QLog.PerformanceLog("Mem|Reserved:" + XDevice.GetInstance().GetUsedMemory().ToString("d") + "|" + Instance.GetTotalReservedMemory().ToString("d"));

                // lua_gc reports KB, so dividing by 1024 gives roughly MB, matching the profiler
                // figures that are already converted to MB.
                int lua_count = Instance.GetLuaCount() / 1024;

                QLog.PerformanceLog("Unity|Lua:" + Instance.GetTotalAllocatedMemory().ToString("d") + "|" + lua_count.ToString("d"));

                PrintUnityClass();
            }


            if (fame_static_flag)
            {
                QLog.PerformanceLog("**********frame_monitor**************" + Time.frameCount.ToString());

                string key_txt = string.Empty;
                 
                QLog.PerformanceLog(string.Format("{0, 42} {1, 5}KB  ", "total_time_per_frame", TIME_PER_FRAME.ToString("f0")));
                using (var it = m_frame_time.GetEnumerator())
                {
                    while (it.MoveNext())
                    {
                        UInt64 total_frame_time = 0;
                        UInt64 total_frame_max_time = 0;
                        UInt64 total_frame_call_max_time =  0;
                        int call_count = 0;

                        List<FrameRecord> cur_record_list = it.Current.Value.frame_record_list;
                        for (int i = 0; i < cur_record_list.Count; ++i)
                        {
                            // Across every record since the last report, this gathers the total
                            // time, the total calls, the slowest record's total and the slowest
                            // single call.
                            total_frame_time += cur_record_list[i].total_time;
                            call_count += cur_record_list[i].call_count;

                            if (total_frame_max_time < cur_record_list[i].total_time)
                            {
                                total_frame_max_time = cur_record_list[i].total_time;
                            }

                            if (total_frame_call_max_time < cur_record_list[i].max_call_use_time)
                            {
                                total_frame_call_max_time = cur_record_list[i].max_call_use_time;
                            }

                        }

                        StatInterval interval = new StatInterval();

                        interval.frame_ave = 0f;
                        interval.frame_call_count_ave = 0;
                        if (cur_record_list.Count > 0)
                        {
                            // Three records totalling 900 µs with 6 calls give 300 µs per record
                            // and 150 µs per call. The casts and integer division truncate, and
                            // the count checks avoid dividing by zero.
                            interval.frame_ave = (int)total_frame_time / cur_record_list.Count;
                            interval.frame_call_count_ave = call_count / cur_record_list.Count;
                        }
                        
                        interval.frame_max_time = total_frame_max_time;
                        interval.frame_call_max_time = total_frame_call_max_time;
                        interval.frame_call_ave = 0f;
                        if (call_count > 0)
                        {
                            interval.frame_call_ave = (int)total_frame_time / call_count;
                        }

                        // Keeps sil as a sliding history: a list of more than 60 drops its oldest
                        // item before the append, so it settles at 61 entries.
                        if (it.Current.Value.sil.Count > DEFAULT_RECORD_LENGTH)
                        {
                            it.Current.Value.sil.RemoveAt(0);
                        }
                        it.Current.Value.sil.Add(interval);
                        // Emptying the records means the next report averages only what is folded
                        // after this one.
                        it.Current.Value.frame_record_list.Clear();
                        
                            QLog.PerformanceLog(string.Format("[CPU] {0, 20}   call_ave{1, 8}us    frame_ave{2, 8}us     frame_max_time{3,8}us     call_max_time{4,8}us",
                            it.Current.Value.mark_name,
                            interval.frame_call_ave,
                            interval.frame_ave,interval.frame_max_time,interval.frame_call_max_time));
                       
                      

                    }
                    // Covers the time from the fold near the top of this call to here, including
                    // the forced-report work and the printing.
                    float stat_cost = (getMicroseconds() - stat_frame_start_time);
                    QLog.PerformanceLog(string.Format("{0, 8} {1, 8}", "stat_cost", stat_cost));
                    QLog.PerformanceLog("\n");
                }


                
            }


            if (mem_static_flag)
            {
                // Refreshes every memory figure and m_stat_queue before they are printed.
                Update();
                string key_txt = string.Empty;
                QLog.PerformanceLog("**********memory_monitor**************");
                QLog.PerformanceLog(string.Format("{0, 30} {1, 20}KB  ", "current_memory", m_current_mem.ToString("f0")));
                // A stat total of 150,000 against a current 200,000 prints 75.00.
                QLog.PerformanceLog(string.Format("{0, 30} {1, 20}KB  {2, 14}% ",
                    "total_stat_mem",
                    m_total_stat_mem.ToString("f0"),
                    (m_total_stat_mem * 100 / m_current_mem).ToString("f2")));

                foreach (string key in m_stat_queue.Keys)
                {
                    // The value is cast to int before the integer division, so 2,048,500 prints as
                    // 2048.
                    int mem = (int)m_stat_queue[key] / 1000;
                    QLog.PerformanceLog(string.Format("{0, 30} {1, 20}KB  {2, 14}% ",
                        key,
                        mem.ToString(),
                        (mem * 100f / m_current_mem).ToString("f2")));
                }

                // ListTexture rebuilds m_texture_mem as a KB sum, replacing the scale that
                // StatTextureMem left during Update.
                ListTexture();

                ListMonobehaviour();
            }
           

            QLog.PerformanceLog("\n");
        }

        /// <summary>
        /// Maps a texture format to bits per pixel for CalculateTextureSizeBytes. Any format not
        /// listed returns 0, which makes that texture's estimate 0.
        /// </summary>
        [DoNotToLua]
        private int GetBitsPerPixel(TextureFormat format)
        {
            switch (format)
            {
                case TextureFormat.Alpha8: //  Alpha-only texture
                    return 8;
                case TextureFormat.ARGB4444: //  A 16 bits/pixel texture format. Texture stores color with an alpha channel.
                    return 16;
                case TextureFormat.RGBA4444: //  A 16 bits/pixel texture format, RGBA byte order.
                    return 16;
                case TextureFormat.RGB24:   // A color texture format.
                    return 24;
                case TextureFormat.RGBA32:  //  Color with alpha texture format, 8 bits per channel.
                    return 32;
                case TextureFormat.ARGB32:  //  Color with alpha texture format, 8 bits per channel.
                    return 32;
                case TextureFormat.RGB565:  //  A 16 bit color texture format.
                    return 16;
                case TextureFormat.DXT1:    // Compressed color texture format.
                    return 4;
                case TextureFormat.DXT5:    // Compressed color with alpha channel texture format.
                    return 8;
                case TextureFormat.PVRTC_RGB2:// PowerVR (iOS) 2 bits/pixel compressed color texture format.
                    return 2;
                case TextureFormat.PVRTC_RGBA2: // PowerVR (iOS) 2 bits/pixel compressed with alpha channel texture format.
                    return 2;
                case TextureFormat.PVRTC_RGB4:  // PowerVR (iOS) 4 bits/pixel compressed color texture format.
                    return 4;
                case TextureFormat.PVRTC_RGBA4: // PowerVR (iOS) 4 bits/pixel compressed with alpha channel texture format.
                    return 4;
                case TextureFormat.ETC_RGB4:    // ETC (GLES2.0) 4 bits/pixel compressed RGB texture format.
                    return 4;
                case TextureFormat.ETC2_RGBA8:   //  ETC2 8 bits/pixel compressed RGBA texture format.
                    return 8;
                case TextureFormat.BGRA32: //  Color RGB + alpha A, 32 bpp in BGRA byte order        
                    return 32;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Estimates the bytes of a texture from its size and format. For a Texture2D it adds one
        /// term per mip level, halving width and height with integer division: a 256×256 RGBA32
        /// texture with 9 mips gives 262144 + 65536 + 16384 + 4096 + 1024 + 256 + 64 + 16 + 4 =
        /// 349524. A Cubemap counts six faces at the top level only, and other texture kinds return
        /// 0.
        /// </summary>
        [DoNotToLua]
        int CalculateTextureSizeBytes(Texture tTexture)
        {
            int tWidth = tTexture.width;
            int tHeight = tTexture.height;

            if (tTexture is Texture2D)
            {
                Texture2D tTex2D = tTexture as Texture2D;
                int tBitsPerPixel = GetBitsPerPixel(tTex2D.format);
                int tMipMapCount = tTex2D.mipmapCount;
                int tMipLevel = 1;
                int tSize = 0;

                while (tMipLevel <= tMipMapCount)
                {
                    tSize += tWidth * tHeight * tBitsPerPixel / 8;
                    tWidth = tWidth / 2;
                    tHeight = tHeight / 2;
                    tMipLevel++;
                }

                return tSize;
            }
            if (tTexture is Cubemap)
            {
                Cubemap tCubemap = tTexture as Cubemap;
                int tBitsPerPixel = GetBitsPerPixel(tCubemap.format);
                return tWidth * tHeight * 6 * tBitsPerPixel / 8;
            }
            return 0;
        }

        /// <summary>
        /// Stores and returns the count of every loaded Texture, including assets and inactive ones
        /// that FindObjectsOfTypeAll also returns.
        /// </summary>
        [DoNotToLua]
        public int StatTextureCnt()
        {

            var textures = Resources.FindObjectsOfTypeAll(typeof(Texture));

            m_texture_cnt = textures.Length;
            textures = null;
            return m_texture_cnt;
        }

        /// <summary>
        /// Sums Profiler.GetRuntimeMemorySize over every loaded texture and stores the result
        /// divided by 1000×1024; Update multiplies it back for its table.
        /// </summary>
        [DoNotToLua]
        public float StatTextureMem()
        {
            m_texture_mem = 0f;
            foreach (Texture texture2d in Resources.FindObjectsOfTypeAll(typeof(Texture)))
            {
                m_texture_mem += Profiler.GetRuntimeMemorySize(texture2d);
            }
            m_texture_mem = m_texture_mem/1000f / 1024f;
            return m_texture_mem;
        }

        /// <summary>
        /// Logs each recorded queue name with the running average kept by RecordQueue.
        /// </summary>
        [DoNotToLua]
        public void ListQueue()
        {
            QLog.PerformanceLog("**********queue monitorr**************");

            var queue_info = string.Empty;
            using (var it = QueueInfoMonitorMap.Keys.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    QueueInfo info = QueueInfoMonitorMap[it.Current];
                    QLog.PerformanceLog(string.Format("{0, 30} {1, 20}", it.Current, info.avg_record));
                }
            }

            QLog.PerformanceLog("");
        }


        /// <summary>
        /// Logs the 19 largest shaders by runtime size in whole KB of 1000 bytes, then the total
        /// size of every shader.
        /// </summary>
        [DoNotToLua]
        public void ListShader()
        {
            QLog.PerformanceLog("**********shader monitorr**************");
            Shader[] shaders = (Shader[])Resources.FindObjectsOfTypeAll(typeof(Shader));

            // The comparator takes its arguments in reverse order to sort from largest to
            // smallest; it measures both shaders on every comparison.
            Array.Sort(shaders, delegate (Shader s1, Shader s2) {
                return Profiler.GetRuntimeMemorySize(s2).CompareTo(Profiler.GetRuntimeMemorySize(s1));
            });

            var queue_info = string.Empty;
            float total_size = 0;
            int cnt = 0;
            foreach (Shader sh in shaders)
            {
                ++cnt;
                // cnt is incremented before the test, so entries 1 to 19 are printed.
                if (cnt < 20)
                {
                    QLog.PerformanceLog(string.Format("{0, 80} {1, 20}kb", sh.name, Profiler.GetRuntimeMemorySize(sh) / 1000));
                }
                total_size += Profiler.GetRuntimeMemorySize(sh);
            }
            QLog.PerformanceLog(string.Format("{0, 80} {1, 20}kb", "Shader Total ", (float)total_size / 1000f));
            QLog.PerformanceLog("");
        }

        /// <summary>
        /// Logs textures from largest to smallest, showing only those over 20 KB with their format
        /// or type, then the total of all textures in MB. It resets m_texture_mem and uses it as a
        /// KB sum.
        /// </summary>
        [DoNotToLua]
        public void ListTexture()
        {
            QLog.PerformanceLog("**********texture list**************");

            var queue_info = string.Empty;
            m_texture_mem = 0f;
            int size_of_one = 0;
            int index = 0;
            Texture[] textures = (Texture[])Resources.FindObjectsOfTypeAll(typeof(Texture));
            Array.Sort(textures, delegate (Texture t1, Texture t2) {
                return Profiler.GetRuntimeMemorySize(t2).CompareTo(Profiler.GetRuntimeMemorySize(t1));
            });

            foreach (Texture texture2d in textures)
            {
                ++index;
                // Shifting right by 10 divides by 1024 and truncates: 21,000 bytes gives 20 and
                // fails the test below, while 21,504 bytes gives 21 and is printed.
                size_of_one = Profiler.GetRuntimeMemorySize(texture2d) >> 10;
                m_texture_mem += size_of_one;
                if (size_of_one > 20)
                {
                    // The cast to Texture2D throws InvalidCastException for other texture kinds
                    // such as a RenderTexture or Cubemap; the catch then logs the runtime type in
                    // place of a format.
                    try
                    {
                        QLog.PerformanceLog(string.Format("{0, 30} {1, 20}KB  {2, 20} ",
                        texture2d.name,
                        size_of_one.ToString("f0"),
                        ((Texture2D)texture2d).format.ToString()));

                    }
                    catch
                    {
                        QLog.PerformanceLog(string.Format("{0, 30} {1, 20}KB  {2, 20} ",
                        texture2d.name,
                        size_of_one.ToString("f0"),
                        texture2d.GetType().ToString()));
                    }

                }
            }
            // Divides the KB sum by 1024 for MB and prints it with no decimals.
            QLog.PerformanceLog(string.Format("{0, 30} {1, 20}Mb", "total_texture", (m_texture_mem / 1024f).ToString("f0")));
            QLog.PerformanceLog("");
        }

        /// <summary>
        /// Overwrites m_total_stat_mem with XDevice's used memory shifted right by 10; Update later
        /// rebuilds the field from its own sum.
        /// </summary>
        public float StatTotalMem()
        {
            m_total_stat_mem = Singleton<XDevice>.Instance.GetUsedMemory() >> 10;
            return m_total_stat_mem;
        }

        /// <summary>
        /// The divisions are integer, so the result is in whole units of 1000×1024 bytes: a
        /// 5,000,000-byte heap gives 5000 and then 4.
        /// </summary>
        public float StatMonoMem()
        {
            m_mono_mem = Profiler.GetMonoHeapSize() / 1000 / 1024;
            return m_mono_mem;
        }

        /// <summary>
        /// Counts loaded objects of one type; a null type returns 0 without a search.
        /// </summary>
        private int GetObjectsOfTypeAll(Type type)
        {
            if (type == null)
            {
                return 0;
            }

            var obj_arry = Resources.FindObjectsOfTypeAll(type);
            return obj_arry.Length;
        }

        public int StatMeshCnt()
        {

            m_mesh_cnt = GetObjectsOfTypeAll(typeof(Mesh));
            return m_mesh_cnt;
        }

        /// <summary>
        /// Same pattern as the texture sum: the runtime bytes of all meshes divided by 1000×1024.
        /// </summary>
        public float StatMeshMem()
        {

            var meshs = Resources.FindObjectsOfTypeAll(typeof(Mesh));
            m_mesh_mem = 0f;
            foreach (Object o in meshs)
            {
                m_mesh_mem += Profiler.GetRuntimeMemorySize(o);
            }
            m_mesh_mem = m_mesh_mem / 1000f /1024f;
            return m_mesh_mem;
        }

        public int StatMaterialCnt()
        {

            m_materail_cnt = GetObjectsOfTypeAll(typeof(Material));

            return m_materail_cnt;
        }

        /// <summary>
        /// The runtime bytes of all materials, stored divided by 1000×1024.
        /// </summary>
        public float StatMaterialMem()
        {

            m_material_mem = 0f;
            foreach (Material material in Resources.FindObjectsOfTypeAll(typeof(Material)))
            {
                m_material_mem += Profiler.GetRuntimeMemorySize(material);
            }
            m_material_mem = m_material_mem / 1000f / 1024f;
            return m_material_mem;
        }

        /// <summary>
        /// Counts every loaded GameObject, including prefab assets and inactive objects.
        /// </summary>
        public int StatSceneGameObjects()
        {

            Object[] all_objects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
            m_scene_game_objects = all_objects.Length;
            return m_scene_game_objects;
        }

        /// <summary>
        /// Adds up the FindObjectsOfTypeAll counts of the seven types in m_type_array.
        /// </summary>
        public int StatSceneObjects()
        {

            m_scene_object = 0;
            foreach (Type t in m_type_array)
            {
                m_scene_object += GetObjectsOfTypeAll(t);
            }
            return m_scene_object;
        }

        public int StatTotalObjects()
        {

            m_total_object = GetObjectsOfTypeAll(typeof(Object));
            return m_total_object;
        }

        /// <summary>
        /// Builds a new map of queue name to average length, so callers can change it without
        /// touching the monitor.
        /// </summary>
        [DoNotToLua]
        public Dictionary<string, int> GetQueue()
        {
            Dictionary<string, int> ret = new Dictionary<string, int>();
            using (var it = QueueInfoMonitorMap.Keys.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    QueueInfo info = QueueInfoMonitorMap[it.Current];
                    ret.Add(it.Current, info.avg_record);
                }
            }
            return ret;
        }

        /// <summary>
        /// Records one sample of a queue's length. The first sample sets all four fields to len.
        /// Later samples update max and min, set the latest, and move the average halfway toward
        /// len with integer division: an average of 10 and a sample of 15 give 12. Older samples
        /// therefore count less and less; the result is not a mean over all samples.
        /// </summary>
        [DoNotToLua]
        public void RecordQueue(string queuname, int len)
        {
            if (!m_is_work)
            {
                return;
            }
            QueueInfo info;
            if (QueueInfoMonitorMap.ContainsKey(queuname))
            {
                info = QueueInfoMonitorMap[queuname];
                if (len > info.max_record)
                    info.max_record = len;
                if (len < info.min_record)
                    info.min_record = len;
                info.avg_record = (info.avg_record + len) / 2;
                info.now_record = len;
                // Writes the changed struct copy back; removing and then adding has the same
                // effect as assigning through the indexer.
                QueueInfoMonitorMap.Remove(queuname);
                QueueInfoMonitorMap.Add(queuname, info);
            }
            else
            {
                QueueInfo info_new;
                info_new.max_record = info_new.min_record = info_new.avg_record = info_new.now_record = len;
                QueueInfoMonitorMap.Add(queuname, info_new);
            }
        }



        private void FontPresent(uint size)
        {
            m_front_present += size;
        }

        private void FontUnPresent(uint size)
        {
            m_front_unpresent += size;
        }

        /// <summary>
        /// Sums the runtime bytes of all loaded fonts and divides by 1000×1000. Update then
        /// multiplies by 1000×1024, so a 1,000,000-byte total is stored as 1.0 and entered in the
        /// table as 1,024,000.
        /// </summary>
        public float StatFontMem()
        {
            Object[] all_objects;
            all_objects = Resources.FindObjectsOfTypeAll(typeof(Font));

            m_font_mem = 0f;
            if (all_objects != null)
            {
                foreach (Object o in all_objects)
                {
                    m_font_mem += Profiler.GetRuntimeMemorySize(o);
                }
            }
            m_font_mem = m_font_mem/1000f/1000f;
            return m_font_mem;
        }

        /// <summary>
        /// Sums the runtime bytes of all particle systems, divided by 1000×1000 like the font
        /// figure.
        /// </summary>
        public float StatPSMem()
        {
            Object[] all_objects;
            all_objects = Resources.FindObjectsOfTypeAll(typeof(ParticleSystem));

            m_ps_mem = 0f;
            if (all_objects != null)
            {
                foreach (Object o in all_objects)
                {
                    m_ps_mem += Profiler.GetRuntimeMemorySize(o);
                }
            }

            m_ps_mem = m_ps_mem/1000f/1000f;
            return m_ps_mem;
        }

        /// <summary>
        /// stat ps count
        /// </summary>
        /// <returns>The ps cnt.</returns>
        public int StatPSCnt()
        {

            // Gives the total number of live particles across all loaded systems, not the number
            // of systems. HandleParticleCount also zeroes its ref target itself.
            m_ps_cnt = 0;
            Object[] all_objects = Resources.FindObjectsOfTypeAll(typeof(ParticleSystem));
            HandleParticleCount(all_objects, ref m_ps_cnt);

            return m_ps_cnt;
        }

        /// <summary>
        /// Byte totals filled by CaculateAEffecMem and reset at the start of StatUsedEffect.
        /// </summary>
        private float total_effect__mem = 0f;
        private float total_effect_texture_mem = 0f;
        /// <summary>
        /// Logs the memory of each active effect: first every scene effect from FxManager, then the
        /// current-animation, static and play-once lists of every model from ModelObjectManager,
        /// and finally the two totals divided by 1000. An effect that appears in several lists is
        /// measured and added each time.
        /// </summary>
        public void StatUsedEffect()
        {
            total_effect__mem = 0f;
            total_effect_texture_mem = 0f;

            List<SceneFx> list = FxManager.GetInstance().GetSceneFxList();

            QLog.PerformanceLog("****************************  effect monitor****************");
            QLog.PerformanceLog(string.Format("{0, 68} {1, 10} {2, 10}", "Total_Mem", "Texture_Mem", "Texture/Total"));
            foreach (SceneFx sfx in list)
            {
                // CaculateAEffecMem logs texture names as it runs, so those lines appear before
                // the effect's own line.
                QLog.PerformanceLog(string.Format("{0, 50} {1, 40}", sfx.FX.PSName, CaculateAEffecMem(sfx.FX)));
            }


            var model_map = ModelObjectManager.GetInstance().GetModelMap();

            foreach (KeyValuePair<int, ModelObject> kv in model_map)
            {
                var model_obj = kv.Value;
                var eff_list = model_obj.GetCurrentAnimList();
                PrintEffectLog(eff_list);

                eff_list = model_obj.GetStaticFxList();
                PrintEffectLog(eff_list);

                eff_list = model_obj.GetPlayOnceFxList();
                PrintEffectLog(eff_list);
            }


            
            QLog.PerformanceLog(string.Format("{0, 50} {1, 20}", "total_effect", total_effect__mem / 1000f));
            QLog.PerformanceLog(string.Format("{0, 50} {1, 20}", "total_effect_texture ", total_effect_texture_mem / 1000f));
        }

        /// <summary>
        /// Adds up the runtime bytes of an effect's animator, audio source, line renderers and live
        /// particle systems (with their mesh filter, materials, textures and Animation), and of its
        /// active trail renderers with their material textures. Both sums are added to the
        /// StatUsedEffect totals, and the result is a string of total bytes/1000, texture
        /// bytes/1000 and the texture percentage.
        /// </summary>
        private string CaculateAEffecMem(ParticleInstance fx)
        {
            float fx_mem = 0f;

            if (fx.PSName.Contains("nanfashi_attack_attack1_01"))
            {
                Debugger.Log("nanfashi_attack_attack1_01");
            }

            var animator = fx.GetAnimator();
            if (animator != null)
                 fx_mem += Profiler.GetRuntimeMemorySize(animator);

            var audio = fx.GetAudioSource(true);
            if (audio != null)
                fx_mem += Profiler.GetRuntimeMemorySize(audio);

            var line_rendererList = fx.GetLineRendererList();
            foreach (LineRenderer rendler in line_rendererList)
            {
                fx_mem += Profiler.GetRuntimeMemorySize(rendler);
            }

            var ps_list = fx.GetParticleSystemList();
            float texture_size = 0f;

            foreach (ParticleSystem ps in ps_list)
            {
                
                // Only particle systems that exist and are still alive are measured.
                if (ps != null && ps.IsAlive())
                {
                    var mesh = ps.gameObject.GetComponent<MeshFilter>();
                    if (mesh != null)
                        fx_mem += Profiler.GetRuntimeMemorySize(mesh);
                    // Renderer.materials returns per-renderer instance copies and creates them
                    // when they do not exist yet, so measuring here can add material instances.
                    var mats = ps.gameObject.GetComponent<Renderer>().materials;
                    foreach (Material mat in mats)
                    {
                        if (mat != null)
                        {
                            fx_mem += Profiler.GetRuntimeMemorySize(mat);

                            if (mat.mainTexture != null)
                            {
                                texture_size += Profiler.GetRuntimeMemorySize(mat.mainTexture);
                                fx_mem += Profiler.GetRuntimeMemorySize(mat.mainTexture);
                                QLog.PerformanceLog(string.Format("{0, 80}", mat.mainTexture.name));
                            }
                            if (mat.HasProperty("Particle Texture"))
                            {
                                Texture tex = mat.GetTexture("Particle Texture");
                                if (tex != null)
                                {
                                    QLog.PerformanceLog(string.Format("{0, 80}", tex.name));
                                    fx_mem += Profiler.GetRuntimeMemorySize(tex);
                                }
                            }
                        }

                        var anim = ps.gameObject.GetComponent<Animation>();
                        if (anim != null)
                        {
                            fx_mem += Profiler.GetRuntimeMemorySize(anim);
                        }
                    }

                    fx_mem += Profiler.GetRuntimeMemorySize(ps);
                }
            }

            var trail = fx.GetTrailRendererList();
            foreach (var tra in trail)
            {
                // Trails are counted only when their GameObject is active in the hierarchy.
                if (tra.gameObject.activeInHierarchy)
                {
                    
                    fx_mem += Profiler.GetRuntimeMemorySize(tra);

                    // Renderer.material also returns an instance copy of the trail's material.
                    var mat = tra.gameObject.GetComponent<Renderer>().material;

                    if (mat.mainTexture != null)
                    {
                        texture_size += Profiler.GetRuntimeMemorySize(mat.mainTexture);

                        fx_mem += Profiler.GetRuntimeMemorySize(mat.mainTexture);
                        QLog.PerformanceLog(string.Format("{0, 80}", mat.mainTexture.name));
                    }
                    if (mat.HasProperty("Particle Texture"))
                    {
                        Texture tex = mat.GetTexture("Particle Texture");
                        if (tex != null)
                        {
                            QLog.PerformanceLog(string.Format("{0, 80}", tex.name));
                            texture_size += Profiler.GetRuntimeMemorySize(tex);
                            fx_mem += Profiler.GetRuntimeMemorySize(tex);
                        }
                    }
                }
            }
            total_effect__mem += fx_mem;
            total_effect_texture_mem += texture_size;
            // If nothing was measured, 0 × 100 / 0 is NaN with floats, so the percentage prints as
            // NaN instead of throwing.
            return string.Format("{0, 10} {1, 10} {2, 10}%", fx_mem/ 1000f, texture_size/ 1000f, (texture_size * 100f /fx_mem).ToString("f2"));
        }


        /// <summary>
        /// Logs one line per attached effect through CaculateAEffecMem, which also grows the
        /// StatUsedEffect totals.
        /// </summary>
        private void PrintEffectLog(List<AttachedFX> list)
        {
            string key_txt = string.Empty;
            foreach (var afx in list)
            {
                QLog.PerformanceLog(string.Format("{0, 50} {1, 40} ", afx.FX.PSName, CaculateAEffecMem(afx.FX)));
            }
        }

        /// <summary>
        /// Runs the same effect report as StatUsedEffect.
        /// </summary>
        public void ListPS()
        {
            
                StatUsedEffect();
        }

        /// <summary>
        /// For each model with an instance object, logs the runtime size of its animations,
        /// colliders, renderer textures and shaders, and meshes, then the model's total.
        /// resource_has_list_map is shared by all models and keyed by GetHashCode, so a resource
        /// already counted for an earlier model is logged again but not added again. Each shared
        /// resource therefore counts once in the grand total.
        /// </summary>
        public void ListModel()
        {
            QLog.PerformanceLog("********************* model monitor**********");
            Dictionary<int, ModelObject> map = ModelObjectManager.GetInstance().GetModelMap();
            Dictionary<int, bool> resource_has_list_map = new Dictionary<int, bool>();
            var key_txt = string.Empty;
            string key_str = string.Empty;
            float one_model_size = 0f;
            UnityEngine.GameObject gobj = null;
            float total_mem = 0f;

            foreach (ModelObject model in map.Values)
            {
                one_model_size = 0f;
                gobj = model.GetInstanceObj();
                // Models with no instance object are skipped.
                if (gobj == null || gobj.name == null)
                {
                    continue;
                }

                key_str = gobj.name;


                var sub_animations = gobj.GetComponentsInChildren(typeof(Animation));
                foreach (Animation anim in sub_animations)
                {
                    float mem = Profiler.GetRuntimeMemorySize(anim);
                    if (resource_has_list_map.Keys.Contains(anim.GetHashCode()) == false)
                    {
                        resource_has_list_map[anim.GetHashCode()] = true;
                        one_model_size += mem;
                    }
                    QLog.PerformanceLog(string.Format("**Animation {0,  20} {1, 10}Kb", anim.name, mem / 1000f));
                }

                var colliders = gobj.GetComponentsInChildren(typeof(Collider));
                foreach (Collider collider in colliders)
                {
                    float mem = Profiler.GetRuntimeMemorySize(collider);
                    if (resource_has_list_map.Keys.Contains(collider.GetHashCode()) == false)
                    {
                        one_model_size += mem;
                        resource_has_list_map[collider.GetHashCode()] = true;
                    }
                    QLog.PerformanceLog(string.Format("**Collider {0, 20} {1, 10}Kb", collider.name, mem / 1000f));
                }

                var mesh_rendlers = gobj.GetComponentsInChildren(typeof(MeshRenderer));
                foreach (MeshRenderer ren in mesh_rendlers)
                {
                    float mem = 0;
                    // Renderer.material returns a per-renderer copy and creates one if needed; the
                    // shader comes from sharedMaterial instead.
                    Texture t = ren.material.mainTexture;
                    Shader shader = ren.sharedMaterial.shader;
                    if (t != null)
                    {
                        mem = Profiler.GetRuntimeMemorySize(t);
                        if (resource_has_list_map.ContainsKey(t.GetHashCode()) == false)
                        {
                            resource_has_list_map[t.GetHashCode()] = true;
                            one_model_size += mem;
                        }
                        QLog.PerformanceLog(string.Format("**Texture {0, 20} {1, 10}kb", t.name, mem / 1000f));
                    }
                    if (shader != null)
                    {
                        mem = Profiler.GetRuntimeMemorySize(shader);
                        QLog.PerformanceLog(string.Format("**Shader {0, 20} {1, 10}Kb", shader.name, mem / 1000f));
                        if (resource_has_list_map.ContainsKey(shader.GetHashCode()) == false)
                        {
                            resource_has_list_map[shader.GetHashCode()] = true;
                            one_model_size += mem;
                        }
                    }

                    // The renderer itself is added once to the size but not logged.
                    if (resource_has_list_map.ContainsKey(ren.GetHashCode()) == false)
                    {
                        resource_has_list_map[ren.GetHashCode()] = true;
                        one_model_size += Profiler.GetRuntimeMemorySize(ren);
                    }
                }

                var mesh_filters = gobj.GetComponentsInChildren(typeof(MeshFilter));
                foreach (MeshFilter mesh in mesh_filters)
                {
                    // MeshFilter.mesh returns a per-filter copy of a shared mesh, so the size
                    // measured is that of the copy.
                    Mesh msh = mesh.mesh;
                    if (msh != null)
                    {
                        float mem = Profiler.GetRuntimeMemorySize(msh);
                        if (resource_has_list_map.ContainsKey(msh.GetHashCode()) == false)
                        {

                            resource_has_list_map[msh.GetHashCode()] = true;
                            one_model_size += mem;
                        }
                        QLog.PerformanceLog(string.Format("**Mesh{0, 20} {1, 10}Kb", msh.name, mem / 1000f));
                    }
                }

                // Renderer also matches the MeshRenderers above, so their textures are visited
                // again; the hash map stops a second addition, though the texture is logged twice.
                var renderer_list = gobj.GetComponentsInChildren(typeof(Renderer));
                foreach (Renderer ren in renderer_list)
                {
                    float mem = 0;
                    var t = ren.material.mainTexture;
                    if (t != null)
                    {
                        mem = Profiler.GetRuntimeMemorySize(t);
                        if (resource_has_list_map.ContainsKey(t.GetHashCode()) == false)
                        {
                            resource_has_list_map[t.GetHashCode()] = true;
                            one_model_size += mem;
                        }
                        QLog.PerformanceLog(string.Format("**Texture{0, 20} {1, 10}Kb", t.name, mem / 1000f));
                    }
                }

                // Prints the model's total in units of 1000 bytes, under the instance object's
                // name.
                QLog.PerformanceLog(string.Format("{0, 20} {1, 10}Kb", key_str, one_model_size / 1000));
                QLog.PerformanceLog("\n");
                total_mem += one_model_size;
            }
            QLog.PerformanceLog(string.Format("{0, 20} {1, 10}Kb", " model total mem ", total_mem / 1000));
        }

        /// <summary>
        /// Stores the Lua memory in KB times 1000 for the table in Update.
        /// </summary>
        public void StatLuaMem()
        {
            m_lua_mem = GetLuaCount() * 1000;
        }

        /// <summary>
        /// LUA_GCCOUNT returns the Lua state's memory in whole KB, dropping the leftover bytes.
        /// </summary>
        public int GetLuaCount()
        {
            return LuaDLL.lua_gc(Singleton<LuaScriptMgr>.Instance.lua.L, LuaGCOptions.LUA_GCCOUNT, 0);
        }

        /// <summary>
        /// Converts profiler bytes to whole MB by integer division: 5,500,000 bytes gives 5371 and
        /// then 5.
        /// </summary>
        [DoNotToLua]
        public uint GetTotalAllocatedMemory()
        {
            return Profiler.GetTotalAllocatedMemory() / 1024 / 1024;
        }

        [DoNotToLua]
        public uint GetTotalReservedMemory()
        {
            return Profiler.GetTotalReservedMemory() / 1024 / 1024;
        }

        /// <summary>
        /// Reads the pack figure from LuaLoader into m_lua_script_pack_mem.
        /// </summary>
        public void StatLuaScriptMem(float sz)
        {
            m_lua_script_pack_mem = Singleton<LuaLoader>.Instance.GetLuaPakCount();
        }

        /// <summary>
        /// The runtime bytes of all shaders, stored divided by 1024×1000.
        /// </summary>
        public float StatShaderMem()
        {
            m_shader_mem = 0f;

            foreach (Shader shader in Resources.FindObjectsOfTypeAll(typeof(Shader)))
            {
                m_shader_mem += Profiler.GetRuntimeMemorySize(shader);
            }

            m_shader_mem = m_shader_mem / 1024f / 1000f;
            return m_shader_mem;
        }

        /// <summary>
        /// The runtime bytes of all animation clips, stored divided by 1024×1000.
        /// </summary>
        public float StatAnimationClipsMem()
        {
            m_animationclips_mem = 0f;

            foreach (AnimationClip clip in Resources.FindObjectsOfTypeAll(typeof(AnimationClip)))
            {
                m_animationclips_mem += Profiler.GetRuntimeMemorySize(clip);
            }

            m_animationclips_mem = m_animationclips_mem / 1024f / 1000f;
            return m_animationclips_mem;
        }

        /// <summary>
        /// Stores the profiler's reserved-but-unused bytes without scaling; Update subtracts the
        /// start baseline from it.
        /// </summary>
        [DoNotToLua]
        public float StatManagedHeapReservedUnusedSize()
        {
            m_managedheap_reservedunsed_mem = Profiler.GetTotalUnusedReservedMemory();
            return m_managedheap_reservedunsed_mem;
        }

        /// <summary>
        /// Stores Profiler.usedHeapSize without scaling; Update subtracts the start baseline from
        /// it.
        /// </summary>
        [DoNotToLua]
        public float StatManagedHeapUsedSize()
        {
            m_managedheap_used_mem = Profiler.usedHeapSize;
            return m_managedheap_used_mem;
        }

        public int GetCurrentMem()
        {
            return Singleton<XDevice>.Instance.GetUsedMemory();
        }

        /// <summary>
        /// When memory stats are on, logs a named mark with XDevice's used memory, labelled M.
        /// </summary>
        public void ProccessMemMark(string mark_name)
        {
            if (!mem_static_flag)
            {
                return;
            }
            var mem = Singleton<XDevice>.Instance.GetUsedMemory();
            QLog.PerformanceLog("[sMemMark] " + mark_name + "  " + mem + " M");
        }

        /// <summary>
        /// Returns the end field minus the start field; both are 0 unless assigned.
        /// </summary>
        public float GetLuaBindMem()
        {
            return m_end_bind_lua_mem - m_start_bind_lua_mem;
        }

        public float GetRequireLuaMem()
        {
            return m_end_require_lua - m_start_require_lua;
        }

        /// <summary>
        /// Sums the runtime bytes of every AudioSource and AudioClip and returns the total divided
        /// by 1024.
        /// </summary>
        public float GetSoundMem()
        {
            float total_size = 0;
            foreach (var obj in Resources.FindObjectsOfTypeAll(typeof(AudioSource)))
            {
                var a = obj as AudioSource;
                total_size += Profiler.GetRuntimeMemorySize(a);
            }

            foreach (var obj in Resources.FindObjectsOfTypeAll(typeof(AudioClip)))
            {
                var a = obj as AudioClip;
                total_size += Profiler.GetRuntimeMemorySize(a);
            }

            return total_size / 1024f;
        }

        /// <summary>
        /// Refreshes the public vertex, triangle and mesh-count fields from every loaded
        /// GameObject.
        /// </summary>
        public void StatVerticesAndTriangles()
        {
            var all_objects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
            HandleVerticesInfo(all_objects, ref m_vertices, ref m_meshTriangles, ref m_skinnedMeshTriangles, ref m_meshCount);
        }

        /// <summary>
        /// foreach casts each element to ParticleSystem, and an element of another type throws
        /// InvalidCastException, so only a ParticleSystem search result may be passed in.
        /// </summary>
        private void HandleParticleCount(Object[] objs, ref int particleCount)
        {
            particleCount = 0;
            foreach (ParticleSystem particle in objs)
            {
                particleCount += particle.particleCount;
            }
        }

        /// <summary>
        /// Rebuilds the dictionary in order of descending value by clearing it and adding the
        /// sorted pairs back, so ListMonobehaviour's loop meets the largest counts first.
        /// </summary>
        private void DictionarySort(ref Dictionary<string, int> dic)
        {
            if (dic.Count > 0)
            {
                List<KeyValuePair<string, int>> infolist = new List<KeyValuePair<string, int>>(dic);
                infolist.Sort(delegate (KeyValuePair<string, int> s1, KeyValuePair<string, int> s2) {
                    return s2.Value.CompareTo(s1.Value);
                });
                dic.Clear();
                foreach (KeyValuePair<string, int> item in infolist)
                {
                    dic.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Builds a count per name over all loaded objects: each object's type name, the component
        /// type names of each GameObject, and one count per Behaviour under its name. After
        /// sorting, the first 49 entries are logged, then the sum of all counts as the total.
        /// </summary>
        private void ListMonobehaviour()
        {
            var all_objects = Resources.FindObjectsOfTypeAll(typeof(Object));
            var monobehaviours = Resources.FindObjectsOfTypeAll(typeof(Behaviour));
            Dictionary<string, int> objTypeInfo = new Dictionary<string, int>();

            foreach (Object obj in all_objects)
            {
                if ((obj != null) && (!obj.Equals(null)))
                {
                    var go = obj as GameObject;
                    if ((go != null) && (!go.Equals(null)))
                    {
                        var components = go.GetComponents(typeof(Component));
                        if ((components != null) && (!components.Equals(null)))
                        {
                            foreach (var component in components)
                            {
                                if ((component != null) && (!component.Equals(null)))
                                {
                                    var componentName = component.GetType().ToString();
                                    if (!string.IsNullOrEmpty(componentName))
                                    {
                                        if (objTypeInfo.ContainsKey(componentName))
                                        {
                                            objTypeInfo[componentName]++;
                                        }
                                        else
                                        {
                                            objTypeInfo.Add(componentName, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    var objName = obj.GetType().ToString();
                    if (!string.IsNullOrEmpty(objName) && objTypeInfo.ContainsKey(objName))
                    {
                        objTypeInfo[objName]++;
                    }
                    else if (!string.IsNullOrEmpty(objName))
                    {
                        objTypeInfo.Add(objName, 1);
                    }
                }
            }

            foreach (Behaviour behaviour in monobehaviours)
            {
                if ((behaviour != null) && (!behaviour.Equals(null)))
                {
                    if (objTypeInfo.ContainsKey(behaviour.name))
                    {
                        objTypeInfo[behaviour.name]++;
                    }
                    else
                    {
                        objTypeInfo.Add(behaviour.name, 1);
                    }
                }
            }

            QLog.PerformanceLog("**********Object monitorr**************");
            DictionarySort(ref objTypeInfo);
            var key_str = string.Empty;
            float count = 0;
            int index = 0;
            foreach (var key in objTypeInfo.Keys)
            {
                ++index;
                // index is incremented before the test, so entries 1 to 49 are printed.
                if (index < 50)
                {
                    QLog.PerformanceLog(string.Format("{0, 80} {1, 20}", key, objTypeInfo[key]));
                }
                count += objTypeInfo[key];
            }
            objTypeInfo.Clear();
            QLog.PerformanceLog(string.Format("{0, 80} {1, 20}", "Object Count Total ", count));
            QLog.PerformanceLog("");
        }

        /// <summary>
        /// Resets the four totals and adds the mesh filter and skinned mesh data of every
        /// GameObject. meshCount counts the components visited, while vertices and triangles come
        /// only from readable meshes, because reading a mesh's triangles needs it to be readable.
        /// </summary>
        private void HandleVerticesInfo(Object[] objs, ref int vertices, ref int meshTriangles, ref int skinnedMeshTriangles, ref int meshCount)
        {
            vertices = 0;
            skinnedMeshTriangles = 0;
            meshTriangles = 0;
            meshCount = 0;

            foreach (GameObject gameObj in objs)
            {
                HandleMeshFilterInfo(gameObj, ref vertices, ref meshTriangles, ref meshCount);
                HandleSkinnedMeshRendererInfo(gameObj, ref vertices, ref skinnedMeshTriangles, ref meshCount);
            }
        }

        private void HandleMeshFilterInfo(GameObject go, ref int vertices, ref int meshTriangles, ref int meshCount)
        {
            var components = go.GetComponents(typeof(MeshFilter));
            foreach (var component in components)
            {
                var tmpMeshFilter = (MeshFilter)component;
                if ((tmpMeshFilter != null) && (tmpMeshFilter.sharedMesh != null) && tmpMeshFilter.sharedMesh.isReadable)
                {
                    vertices += tmpMeshFilter.sharedMesh.vertexCount;
                    // The triangles array holds three indices per triangle, so 36 indices make 12
                    // triangles.
                    meshTriangles += tmpMeshFilter.sharedMesh.triangles.Length / 3;
                }

                ++meshCount;
            }
        }

        /// <summary>
        /// Skinned vertices go into the shared vertex total, and their triangles into the separate
        /// skinned total.
        /// </summary>
        private void HandleSkinnedMeshRendererInfo(GameObject go, ref int vertices, ref int skinnedMeshTriangles, ref int meshCount)
        {
            var renders = go.GetComponents(typeof(SkinnedMeshRenderer));
            foreach (SkinnedMeshRenderer tmpSkinnedMeshRenderer in renders)
            {
                if ((tmpSkinnedMeshRenderer != null) && (tmpSkinnedMeshRenderer.sharedMesh != null) && tmpSkinnedMeshRenderer.sharedMesh.isReadable)
                {
                    vertices += tmpSkinnedMeshRenderer.sharedMesh.vertexCount;
                    skinnedMeshTriangles += tmpSkinnedMeshRenderer.sharedMesh.triangles.Length / 3;
                }
                ++meshCount;
            }
        }

        #endregion


        #region Profiler


        /// <summary>
        /// Opens the flag's bracket through StartMarkTime. If the entry exists, it sets
        /// in_for_record and zeroes cur_for_record_time, so EndMarkTime adds the elapsed time to
        /// that sum instead of to interval_record. Because start_count nests, inner Start and End
        /// calls on the same flag do not close the bracket and add nothing.
        /// </summary>
        public void BeginForRecord(int time_flag, string mark_name, int data_level)
        {
            StartMarkTime(time_flag, mark_name, data_level);

            if (m_frame_time.ContainsKey(time_flag))
            {
                m_frame_time[time_flag].in_for_record = true;
                m_frame_time[time_flag].cur_for_record_time = 0;

            }
        }

        /// <summary>
        /// Closes the bracket, pushes cur_for_record_time as one interval and clears in_for_record.
        /// It pushes the value whenever the entry exists, even when frame stats are off and
        /// EndMarkTime returned early.
        /// </summary>
        public void EndForRecord(int time_flag, string mark_name, int data_level)
        {
            if (m_frame_time.ContainsKey(time_flag))
            {
                EndMarkTime(time_flag);
                m_frame_time[time_flag].interval_record.Add(m_frame_time[time_flag].cur_for_record_time);
                m_frame_time[time_flag].in_for_record = false;
            }
        }

        /// <summary>
        /// Opens a timing bracket for time_flag. The first call for a flag creates its TimeMarkInfo
        /// with start_count 1 and a start time. Later calls raise start_count and take a new start
        /// time only when it goes from 0 to 1, so nested brackets measure from the outermost Start.
        /// mark_name is stored only when the entry is created.
        /// </summary>
        public void StartMarkTime(int time_flag, string mark_name, int data_level = 0)
        {
            if (fame_static_flag == false)
            {
                return;
            }

            if (!m_frame_time.ContainsKey(time_flag))
            {
                List<int> time_switch = new List<int>();
                time_switch.Add(11000000);

                // is_visit is true only when time_flag equals the single value in time_switch.
                bool isVisit = false;
                for (int i = 0; i < time_switch.Count; ++i)
                {
                    if (time_switch[i] == time_flag)
                    {
                        isVisit = true;
                        break;
                    }
                }
                TimeMarkInfo one;
                one = new TimeMarkInfo();
                one.is_visit = isVisit;
                one.mark_name = mark_name;
                one.start_time = getMicroseconds();
                one.start_count = 1;
                one.interval_record = new List<UInt64>();
                one.in_for_record = false;
                one.cur_for_record_time = 0;
                
                one.frame_record_list = new List<FrameRecord>();
                one.sil = new List<StatInterval>();
                m_frame_time.Add(time_flag, one);
            }
            else
            {
                m_frame_time[time_flag].start_count += 1;
                // A count of 1 after the increment means the flag had been fully closed before, so
                // the new bracket needs a fresh start time.
                if (m_frame_time[time_flag].start_count == 1)
                {
                    m_frame_time[time_flag].start_time = getMicroseconds();
                }
            }
        }

        /// <summary>
        /// Closes one level of a bracket. When start_count returns to 0, it measures the elapsed
        /// microseconds, logs them if print_performance_log is set and they exceed 1000, and adds
        /// them either to the for-record sum or to interval_record as a new interval.
        /// </summary>
        public void EndMarkTime(int time_flag)
        {
            if (fame_static_flag == false)
            {
                return;
            }

            if (m_frame_time.ContainsKey(time_flag))
            {
                m_frame_time[time_flag].start_count -= 1;
                if (m_frame_time[time_flag].start_count == 0)
                {
                    UInt64 time_dalta = getMicroseconds() - m_frame_time[time_flag].start_time;
                    // 1000 µs is one millisecond, so a 2,500 µs section is logged with the current
                    // frame number.
                    if (print_performance_log && time_dalta > 1000)
                    {
                        QLog.PerformanceLog(string.Format("[CPU_frame]{0,20} {1, 20} {2,10}us", Time.frameCount, m_frame_time[time_flag].mark_name, time_dalta));
                    }
                    if(m_frame_time[time_flag].in_for_record)
                    {
                        m_frame_time[time_flag].cur_for_record_time += time_dalta;
                    }
                    else
                    {
                        m_frame_time[time_flag].interval_record.Add(time_dalta);    
                    }
                }
            }
        }

        /// <summary>
        /// Adds 90000000 to the flag, so Lua flags occupy their own key range in m_frame_time; Lua
        /// flag 5 and a C# flag of 90000005 share one entry.
        /// </summary>
        public void StartLuaMarkTime(int time_flag, string mark_name)
        {
            StartMarkTime(90000000 + time_flag, mark_name);
        }

        public void EndLuaMarkTime(int time_flag)
        {
            EndMarkTime(90000000 + time_flag);
        }

        /// <summary>
        /// Adds an interval measured elsewhere to an existing entry and drops unknown flags. Unlike
        /// StartMarkTime, it checks m_is_work rather than fame_static_flag.
        /// </summary>
        public void PushMarkTime(int time_flag, UInt64 time)
        {
            if (!m_is_work)
            {
                return;
            }
            if (m_frame_time.ContainsKey(time_flag))
            {
                m_frame_time[time_flag].interval_record.Add(time);
            }
        }

        /// <summary>
        /// Returns the live static dictionary, not a copy, so changes made by the caller alter the
        /// collected data.
        /// </summary>
        [DoNotToLua]
        public Dictionary<int, TimeMarkInfo> GetTimeMarkInfo()
        {
            return m_frame_time;
        }

        /// <summary>
        /// Converts Time.realtimeSinceStartup, a float in seconds, to whole microseconds. The float
        /// limits resolution: near 1000 s, values step by about 61 µs.
        /// </summary>
        private UInt64 getMicroseconds()
        {
            return (UInt64)(Time.realtimeSinceStartup * 1000000);
        }
        #endregion


    }
}
