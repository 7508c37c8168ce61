    /// <summary>
    /// Mutable parameter bundle that AttachedFX.Create reads to spawn and attach one effect: the
    /// effect name, stick mode, effect type, play timings, weight, Lua success callback, creation
    /// flags, hide strategy, layer type and load priority. The constructor allocates the stick mode
    /// once, and Reset clears it in place rather than replacing it. This lets one instance, such as
    /// AttachedFX.mStaticBuildInfo, be refilled for each request. Reset restores the defaults: an
    /// empty name, type None, zero timings, DestroyOnLoad weight, HideMiddleLevel strategy, the
    /// default layer and common download priority.
    /// </summary>
    public class AttachFxBuildInfo
    {
        public string PSName;
        public FxStickMode StickMode;
        public AttachedFX.TAttachedFxType FxType;
        public float PlayDelay;
        public float PlayForwardTime;
        public float BreakTime;
        public FxWeight FxWeight;
        public LuaInterface.LuaFunction SucCallBack;

        public bool ForceCreate;
        public bool IgnoreCount;

        public FxHideStrategy HideFxStrategy;

        public int RepeatTimes;

        //表示是否是主角或者试玩炸弹人的特效
        public bool IsMainRole;

        //设置特效摄像机渲染层级类型  用于区分  摄像机类排序问题
        public int LayerType;

        public AssetPRI pri;
        public AttachFxBuildInfo()
        {
            StickMode = new FxStickMode();
        }

        public void Reset()
        {
            PSName = string.Empty;
            StickMode.Reset();
            FxType = AttachedFX.TAttachedFxType.None;
            PlayDelay = 0f;
            PlayForwardTime = 0f;
            BreakTime = 0f;
            FxWeight = global::FxWeight.DestroyOnLoad;
            SucCallBack = null;

            ForceCreate = false;
            IgnoreCount = false;

            IsMainRole = false;

            RepeatTimes = 0;
            HideFxStrategy = FxHideStrategy.HideMiddleLevel;

            LayerType = CommonConst.DefaultLayer;
            pri = AssetPRI.DownloadPRI_Common;
        }
    }
