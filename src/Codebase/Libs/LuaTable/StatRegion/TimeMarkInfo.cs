// The program's own StatManager.TimeMarkInfo: the running state and records of one CPU time mark of PerformanceModule.
using System;
using System.Collections.Generic;

namespace StatManager
{
    public class TimeMarkInfo
    {
        public bool is_visit;
        public string mark_name;
        public UInt64 start_time;
        public int start_count;
        public List<UInt64> interval_record = new List<UInt64>();
        public bool in_for_record;
        public UInt64 cur_for_record_time;
        public List<FrameRecord> frame_record_list = new List<FrameRecord>();
        public List<StatInterval> sil = new List<StatInterval>();
    }
}
