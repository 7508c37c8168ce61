/*
 * Answers device and system queries on Windows; most methods return fixed values or do nothing, so
 * callers written for mobile get harmless defaults. Screen size, physical size and inches come
 * from a simulated test device type. That type is picked at random once and kept in a static field
 * unless setTestDeviceType sets it. DPI, CPU and memory figures come from Win32 calls made through
 * P/Invoke. get_cpu_usage keeps the previous sample in static fields, so it takes two calls before
 * it yields a percentage.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Profiling;
using LitJson;
using Random = System.Random;
using System.IO;
using System.Diagnostics;

public class Unity3DHelper
{
	// 枚举设备类型
	private enum TestDeviceType
	{
		/// <summary>
		/// Values run from 0 to 7, and setTestDeviceType relies on that range. The random pick
		/// covers only 1 to 5, so kiPad4 and kgalaxys4 appear only when set explicitly.
		/// </summary>
		kUnknown	 = 0,
		kiPhone4 	 = 1,
		kiPhone5 	 = 2,
		kiPad2 		 = 3,
		kiPadmini	 = 4,
		kgalaxys2	 = 5,
		kiPad4		 = 6,
		kgalaxys4	 = 7,
	}

	/// <summary>
	/// These Win32 imports are used by getDPI to read screen measurements from the desktop device
	/// context.
	/// </summary>
	[DllImport("user32")]
	private static extern IntPtr GetDC(IntPtr hwnd);
	[DllImport("user32")]
	private static extern IntPtr ReleaseDC(IntPtr hc,IntPtr hDest);
	[DllImport("user32")]
	private static extern IntPtr GetWindowDC(IntPtr hwnd);
	[DllImport("user32")]
	private static extern IntPtr GetForegroundWindow();
	[DllImport("gdi32")]
	private static extern int GetDeviceCaps(IntPtr hdc,int index);

	private static string macAddress = "";
	private static string deviceid = "";
	private static string deviceModel = "";
	/// <summary>
	/// kUnknown here means no type has been chosen yet; getDeviceType replaces it on first use.
	/// </summary>
	private static TestDeviceType s_test_device_type = TestDeviceType.kUnknown;

	/// <summary>
	/// -1 marks the processor count as not yet read; get_cpu_usage_impl fills it once and reuses
	/// it.
	/// </summary>
	private static int processor_count_ = -1;
	/// <summary>
	/// These hold the previous CPU sample in FILETIME units. Zero means no sample yet, so the first
	/// call only seeds them.
	/// </summary>
	private static long last_time_ = 0;
	private static long last_system_time_ = 0;

	// ----------------------------------------------------------------
	// 获取设备的deviceid
	public static string getDeviceId ()
	{
		return "windows";
	}
	// ----------------------------------------------------------------
	// 检查设备是否有sd卡
	public static string getSdcardRootPath ()
	{
		return null;
	}
	// ----------------------------------------------------------------
	// 获取Unity版本
	public static string GetBundleID ()
	{
		return "infox";
	}

	// ----------------------------------------------------------------
	// 获取Web资源路径
	public static string getFilePath (string name)
	{
		return null;
	}

	// -------------------------------------------------------
	// 获取cpu核心数
	public static int getNumberOfCPUCores ()
	{
		// The count comes from Unity's SystemInfo, unlike get_processor_number, which asks Win32
		// directly.
		return SystemInfo.processorCount;
	}

	// -------------------------------------------------------
	// 获取cpu最大频率
	public static int getCPUMaxFreqKHz ()
	{
		return 1;
	}
	
	// -------------------------------------------------------
	// 获取系统Native堆已分配的内存,单位：MB
	public static float getNativeHeapAllocateSize()
	{
		return 0;
	}
	
	// -------------------------------------------------------
	// 获取系统Native堆剩余可用内存,单位：MB
	public static float getNativeHeapFreeSize()
	{
		return 0;
	}

	// -------------------------------------------------------
	// 获取系统Native堆大小,单位：MB
	public static float getNativeHeapSize()
	{
		return 0;
	}

	// -------------------------------------------------------
	// 读取assets中的文件内容，并返回字符串格式
	public static byte[] readBytesFromAssets (string path)
	{
		return null;
	}

	// -------------------------------------------------------
	// 获取SDCard可用大小
	public static Int64 getSDCardAvailaleSize ()
	{
		// Int64.MaxValue lets any free-space comparison pass.
		return Int64.MaxValue;
	}

	// -------------------------------------------------------
	// 检查SDCard是否可用
	public static bool checkSDCardUsable ()
	{
		return true;
	}
	
	// -------------------------------------------------------
	// 判断是否使用Wifi连接
	public static bool isWifiConnected ()
	{
		// Wi-Fi is reported as always up, and every mobile network check below reports down.
		return true;
	}

	// -------------------------------------------------------
	// 判断是否使用2G连接
	public static bool is2GConnected ()
	{
		return false;
	}

	// -------------------------------------------------------
	// 判断是否使用3G连接
	public static bool is3GConnected ()
	{
		return false;
	}

	// -------------------------------------------------------
	// 判断是否使用4G连接
	public static bool is4GConnected ()
	{
		return false;
	}

	// -------------------------------------------------------
	// 判断是否使用5G连接
	public static bool is5GConnected ()
	{
		return false;
	}

	// -------------------------------------------------------
	// 跳转到浏览器对应连接
	public static void jumpToLink (string url)
	{
		// The url is handed to Process.Start, which opens it with whatever the system associates
		// with it.
		Process.Start (url);
	}

	// -------------------------------------------------------
	// 获取设备Mac地址
	public static string getMacAddress ()
	{
		return "windows";
	}

	// -------------------------------------------------------
	// 获取设备SDK版本
	public static string getSdkVersion()
	{
		return "windows";
	}

	// -------------------------------------------------------
	// 获取设备系统版本
	public static string getDeviceSystemInfo()
	{
		return "windows";
	}

	// -------------------------------------------------------
	// 获取设备模型
	public static string getDeviceModel()
	{
		return "windows";
	}


	// -------------------------------------------------------
	// 获取设备类型
	private static TestDeviceType getDeviceType ()
	{
		if (s_test_device_type == TestDeviceType.kUnknown) {
			// ran.Next() is never negative, so % 5 + 1 lands in 1 to 5. For example, Next()
			// returning 12 gives 3, which is kiPad2.
			System.Random ran = new System.Random ();
			// 随机选取 kiPhone4, kiPhone5, kiPad2, kiPadmini, kgalaxys2 之一
			s_test_device_type = (TestDeviceType)(ran.Next () % 5 + 1);
			QLog.Log ("test device type is {0}", s_test_device_type == TestDeviceType.kiPhone4 ? "kiPhone4" : s_test_device_type == TestDeviceType.kiPhone5 ? "kiPhone5"
				: s_test_device_type == TestDeviceType.kiPad2 ? "kiPad2" : s_test_device_type == TestDeviceType.kiPad4 ? "kiPad4"
				: s_test_device_type == TestDeviceType.kiPadmini ? "kiPadmini" : s_test_device_type == TestDeviceType.kgalaxys2 ? "kgalaxys2" 
				: s_test_device_type == TestDeviceType.kgalaxys4 ? "kgalaxys4" : "unknown type");
		}
		return s_test_device_type;
	}

	public static void setTestDeviceType (int type)
	{
		// Out-of-range values fall back to 0 (kUnknown), which makes the next getDeviceType roll a
		// new random type.
		if (type > 7 || type < 0)
			type = 0;
		s_test_device_type = (TestDeviceType)type;
	}
	public static int getTestDeviceType ()
	{
		return (int)getDeviceType ();
	}
	
	// -------------------------------------------------------
	// 获取设备像素大小
	public static Vector2 getScreenSize()
	{
		Vector2 screenSize = Vector2.zero;

		// Returns the resolution in pixels, width first, for the simulated device type.
		switch ((TestDeviceType)getTestDeviceType ()) {
		case TestDeviceType.kiPhone4:
			screenSize.x = 960;
			screenSize.y = 640;
			break;
		case TestDeviceType.kiPhone5:
			screenSize.x = 1136;
			screenSize.y = 640;
			break;
		case TestDeviceType.kiPad2:
			screenSize.x = 1024;
			screenSize.y = 768;
			break;
		case TestDeviceType.kiPad4:
			screenSize.x = 2048;
			screenSize.y = 1536;
			break;
		case TestDeviceType.kiPadmini:
			screenSize.x = 1024;
			screenSize.y = 768;
			break;
		case TestDeviceType.kgalaxys2:
			screenSize.x = 800;
			screenSize.y = 480;
			break;
		case TestDeviceType.kgalaxys4:
			screenSize.x = 1920;
			screenSize.y = 1080;
			break;
		default:
			screenSize.x = 960;
			screenSize.y = 640;
			break;
		}
		return screenSize;
	}

	// -------------------------------------------------------
	// 获取设备物理大小，单位mm
	public static Vector2 getScreenPhysicsSize()
	{
		Vector2 screenPSize = Vector2.zero;
		switch ((TestDeviceType)getTestDeviceType ()) {
		case TestDeviceType.kiPhone4:
			screenPSize.x = 74;
			screenPSize.y = 50;
			break;
		case TestDeviceType.kiPhone5:
			screenPSize.x = 88;
			screenPSize.y = 50;
			break;
		case TestDeviceType.kiPad2:
			screenPSize.x = 197;
			screenPSize.y = 148;
			break;
		case TestDeviceType.kiPad4:
			screenPSize.x = 197;
			screenPSize.y = 148;
			break;
		case TestDeviceType.kiPadmini:
			screenPSize.x = 160;
			screenPSize.y = 120;
			break;
		case TestDeviceType.kgalaxys2:
			screenPSize.x = 94;
			screenPSize.y = 56;
			break;
		case TestDeviceType.kgalaxys4:
			screenPSize.x = 111;
			screenPSize.y = 62;
			break;
		default:
			screenPSize.x = 74;
			screenPSize.y = 50;
			break;
		}
		return screenPSize;
	}

	// -------------------------------------------------------
	// 获取设备屏幕尺寸 单位 寸
	public static double getScreenInches()
	{
		Vector2 screenInch = getScreenPhysicsSize();

		// The diagonal in mm is divided by 25.4 mm per inch. For kiPhone4, 74 by 50 gives
		// sqrt(7976), about 89.3 mm, or about 3.52 inches.
		double inch = (Math.Sqrt((screenInch.x * screenInch.x + screenInch.y * screenInch.y))) / 25.4f;
		return inch;
	}

	// -------------------------------------------------------
	// 获取设备分辨率
	public static int getDPI()
	{
		// dpi starts at -1, so the measurement block runs on every call.
		int dpi = -1;

		if (dpi == -1) {
			// A zero window handle gives the whole screen's device context, which is released once
			// both widths are read.
			IntPtr hdc = GetDC (IntPtr.Zero);
			int width_px = GetDeviceCaps (hdc, 8);
			int width_mm = GetDeviceCaps (hdc, 4);
			// Pixels per inch is 254 × width_px / width_mm / 10, i.e. 25.4 mm per inch. For
			// example, 1920 px across 508 mm gives 96.
			ReleaseDC (IntPtr.Zero, hdc);
			
			// 25.4 布大 ÕÛËãÎªÃ×³ß´ç¼ÆËã
			dpi = (int)(254f * width_px / width_mm / 10F);
		}
		return dpi;
	}

	/// <summary>
	/// Win32 FILETIME is a 64-bit count of 100-nanosecond intervals, split into two 32-bit halves.
	/// </summary>
	public struct FILETIME
	{
		public Int32 dwLowDateTime;
		public Int32 dwHighDateTime;
	}
	/// <summary>
	/// QuadPart overlaps LowPart and HighPart, so the two halves join into one 64-bit value without
	/// shifting. LowPart sits at offset 0, the low half on little-endian machines.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	private struct LARGE_INTEGER
	{
		[FieldOffset(0)]
		public Int64 QuadPart;
		[FieldOffset(0)]
		public Int32 LowPart;
		[FieldOffset(4)]
		public Int32 HighPart;
	};
	/// <summary>
	/// Sequential layout keeps the field order matching the native struct GetProcessMemoryInfo
	/// fills, and the UIntPtr fields follow pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	private struct PROCESS_MEMORY_COUNTERS
	{
		public uint cb;
		public uint PageFaultCount;
		public UIntPtr PeakWorkingSetSize;
		public UIntPtr WorkingSetSize;
		public UIntPtr QuotaPeakPagedPoolUsage;
		public UIntPtr QuotaPagedPoolUsage;
		public UIntPtr QuotaPeakNonPagedPoolUsage;
		public UIntPtr QuotaNonPagedPoolUsage;
		public UIntPtr PagefileUsage;
		public UIntPtr PeakPagefileUsage;
	}
	/// <summary>
	/// GetSystemInfo fills this struct; only dwNumberOfProcessors is read here.
	/// </summary>
	public struct SYSTEM_INFO
	{
		public uint dwOemId; // This is a union of a DWORD and a struct containing 2 WORDs. 
		public uint dwPageSize;
		public IntPtr lpMinimumApplicationAddress;
		public IntPtr lpMaximumApplicationAddress;
		public UIntPtr dwActiveProcessorMask;
		public uint dwNumberOfProcessors;
		public uint dwProcessorType;
		public uint dwAllocationGranularity;
		public uint dwProcessorLevel;
		public uint dwProcessorRevision;
	}

	[DllImport("kernel32")]

	private static extern IntPtr GetCurrentProcess ();


	[DllImport("psapi.dll", SetLastError = true)]

	private static extern bool GetProcessMemoryInfo (
	IntPtr hProcess,
	ref PROCESS_MEMORY_COUNTERS lpCreationTime,
	 Int32 cb);

	[DllImport("kernel32")]
	private static extern void GetSystemInfo(ref SYSTEM_INFO sysInfo);

	[DllImport("kernel32")]
	private static extern void GetSystemTimeAsFileTime (ref FILETIME fileTime);


	[DllImport("kernel32")]
	private static extern bool GetProcessTimes (
	IntPtr hProcess,
	ref FILETIME lpCreationTime,
	ref FILETIME lpExitTime, ref FILETIME lpKernelTime,
	ref FILETIME lpUserTime);

	/// <summary>
	/// Both halves are written over the union and the joined 64-bit value is read back; for
	/// example, high 1 and low 0 give 4294967296. A negative low half keeps its bit pattern.
	/// </summary>
	public static long file_time_2_utc (ref FILETIME ftime)
	{
		LARGE_INTEGER li;
		li.QuadPart = 0;
		li.LowPart = ftime.dwLowDateTime;
		li.HighPart = ftime.dwHighDateTime;
		return li.QuadPart;
	}

	public static int get_processor_number ()
	{
		SYSTEM_INFO info;
		info = new SYSTEM_INFO ();
		GetSystemInfo(ref info);
		return (int)info.dwNumberOfProcessors;
	}

	/// <summary>
	/// On success, mem gets the working set and vmem the pagefile usage, both in bytes, and the
	/// method returns 0. On failure it returns -1 and leaves both unchanged. Marshal.SizeOf
	/// supplies the struct size the call expects.
	/// </summary>
	public static int get_memory_usage_impl (ref ulong mem, ref ulong vmem)
	{
		PROCESS_MEMORY_COUNTERS pmc;
		pmc = new PROCESS_MEMORY_COUNTERS ();
		if (GetProcessMemoryInfo(GetCurrentProcess(), ref pmc,
		                         Marshal.SizeOf( pmc)))
		{
			mem = pmc.WorkingSetSize.ToUInt64 ();
			vmem = pmc.PagefileUsage.ToUInt64 ();
			return 0;
		}
		return -1;
	}

	///<summary>
	/// CPU Usage <0 error, 0-100 normal
	/// </summary>
	public static int get_cpu_usage ()
	{
		return get_cpu_usage_impl ();
	}

	///<summary>
	/// Memory Usage <0 error
	/// </summary>
	public static long get_memory_usage ()
	{
		// Returns the working set in bytes as a long, or -1 when the query fails.
		ulong mem = 0;
		ulong vmem = 0;
		if ((get_memory_usage_impl (ref mem, ref vmem) < 0) || mem < 0) {
			return -1;
		}
		return (long)mem;
	}

	public static int get_cpu_usage_impl ()
	{
		FILETIME now;
		now = new FILETIME ();
		FILETIME creation_time;
		creation_time = new FILETIME ();
		FILETIME exit_time;
		exit_time = new FILETIME ();
		FILETIME kernel_time;
		kernel_time = new FILETIME ();
		FILETIME user_time;
		user_time = new FILETIME ();

		// The processor count is read once, and later calls reuse the cached value.
		if (processor_count_ == -1) {
			processor_count_ = get_processor_number ();
		}
		// Wall clock time and process CPU times are read back to back, so both deltas cover the
		// same interval.
		GetSystemTimeAsFileTime(ref now);
		if (!GetProcessTimes(GetCurrentProcess(), ref creation_time, ref exit_time, ref kernel_time, ref user_time)) {
			// We should know error it self, and not spam user with it.
			// When a process is just finished, it would be disable to get the time and lead the trouble.
			return -1;
		}
		// Time related to per-cpu. cuz all the 'process time' are CPU-related... 
		Int64 system_time = (file_time_2_utc (ref kernel_time) + file_time_2_utc (ref user_time)) / (processor_count_);
		
		// time is UTC.
		Int64 time = file_time_2_utc (ref now);

		// first call..? @_@
		if (last_system_time_ == 0 || last_time_ == 0) {
			// On the first sample the baseline is stored and -1 returned; a percentage needs a
			// second call.
			last_system_time_ = system_time;
			last_time_ = time;
			return -1;
		}

		// @_@ div to zero
		Int64 system_time_delta = system_time - last_system_time_;
		// Both deltas are in 100 ns units. For example, 5,000,000 units of per-processor CPU time
		// over 10,000,000 units of wall time gives (500,000,000 + 5,000,000) / 10,000,000 = 50.
		// Adding half of time_delta rounds to the nearest percent.
		Int64 time_delta = time - last_time_;

		// A zero interval, such as two calls within the clock's resolution, returns -1 and keeps
		// the old baseline.
		if (time_delta == 0)
			return -1;
		// <cpu usage> = <system and user time delta> / <physical time delta> , percentage.
		int cpu = (int)((system_time_delta * 100 + time_delta / 2) / time_delta);

		// prepare next one.
		last_system_time_ = system_time;
		// The baseline moves forward only after a percentage has been computed.
		last_time_ = time;

		return cpu;
	}


	// -------------------------------------------------------
	// 获取当前可用内存地址
	public static float get_memory_vail ()
	{
		return 0;
	}

	public static bool IsFileExist (string fileName)
	{
		// File.Exists returns false for null, empty or inaccessible paths rather than throwing.
		if (File.Exists (fileName))
			return true;
		return false;
	}

	// ----------------------------------------------------
	// 获取包名
	public static string getPackageName ()
	{
		return "windows";
	}

	// ----------------------------------------------------
	// 显示等待提示框

	public static void showProgress (string msg)
	{
	}

	// ----------------------------------------------------
	// 关闭等待提示框
	public static void closeProgress ()
	{

	}

	// ----------------------------------------------------
	// 获取厂商信息
	public static string getManufacturer ()
	{
		return "MicroSoft";
	}

	// ----------------------------------------------------
	// 复制文本到粘贴板
	public static void copyToClipBoard (string text)
	{
		// GUIUtility.systemCopyBuffer sets the system clipboard text.
		GUIUtility.systemCopyBuffer = text;
	}

	// ----------------------------------------------------
	// 从粘贴板获取内容
	public static string getTextFormClipBoard ()
	{
		return "";
	}

	// ----------------------------------------------------
	// 获取电池剩余量
	public static int getBatteryLevel ()
	{
		return 0;
	}

	/// <summary>
	/// 更新提示.
	/// </summary>
	public static void popUpdateAlertView (string title, string message, string okString, string cancelString, string url)
	{
	}

	// ----------------------------------------------------
	// 打开浏览器
	public static void OpenBowser (string url)
	{
	}

	// ----------------------------------------------------
	// 拷贝图片到相册
	public static void UpdateLibrary (string fileName)
	{
	}

	// ----------------------------------------------------
	// 重启应用
	public static void RestartApp ()
	{
	}

	// ----------------------------------------------------
	// 清除缓存
	public static void ClearCache ()
	{
	}
}
