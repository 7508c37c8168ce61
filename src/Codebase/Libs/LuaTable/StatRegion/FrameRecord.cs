/*
 * Defines timing mark identifiers and plain data structs for frame profiling: FrameRecord
 * accumulates total time, call count and the slowest single call, and StatInterval holds averages
 * and maxima over an interval.
 */
namespace StatManager
{
    public enum TimeMarkType
    {
        TMT_TOTAL_FRAME_TIME = 10000000,
        TMT_MAINLOOP = 11000000,
        TMT_SCRIPT = 12000000,
        TMT_GAMENET = 13000000,
        TMT_SCENEMODEL_LOAD = 800000000,
        TMT_LUA_MODULE_UPDATE = 90000000,
    }

    public struct FrameRecord
    {
        public ulong total_time;
        public int call_count;
        public ulong max_call_use_time;
    }

    public struct StatInterval
    {
        public float frame_ave;
        public float frame_max_time;
        public int frame_call_count_ave;
        public float frame_call_ave;
        public float frame_call_max_time;
    }
}
