using System.IO;
using UnityEngine;

/// <summary>
/// Windows version of the device facade. Most calls forward to Unity3DHelper or return fixed
/// values.
/// </summary>
public class XDevice : Singleton<XDevice>
{
	private static int touchFunCnt;

	public static Platform getTargetPlatform ()
	{
		return Platform.WINDOWS;
	}

	/// <summary>
	/// Hides the base accessor with the same singleton so the call resolves on XDevice.
	/// </summary>
	public new static XDevice GetInstance ()
	{
		return Singleton<XDevice>.GetInstance ();
	}

	public bool IsAndroid64 ()
	{
		return false;
	}

	// 是否为64系统	
	public bool Is64BitSystem ()
	{
		// Reports the bitness of the running process: a 32-bit process on a 64-bit OS gets false.
		return System.IntPtr.Size == 8;
	}

	/// <summary>
	/// Returns the unique device id.
	/// </summary>
	public string getDeviceId ()
	{
		return Unity3DHelper.getDeviceId ();
	}

	/// <summary>
	/// Returns the channel Id
	/// </summary>
	[LuaInterface.DoNotToLua]
	public string getChannelId ()
	{
		// Kept out of the Lua bindings. The channel id comes from the platform SDK, not from this
		// class.
		return PlatformSDK.GetInstance ().CallPlatformFunc ("getChannelId", string.Empty, "");
	}

	/// <summary>
	/// Returns the used memory
	/// </summary>
	public int GetUsedMemory ()
	{
		return 0;
	}

	/// <summary>
	/// Returns the Native Heap allocate size(MB)
	/// </summary>
	public float getNativeHeapAllocateSize ()
	{
		return Unity3DHelper.getNativeHeapAllocateSize ();
	}

	/// <summary>
	/// Returns the Native Heap size(MB)
	/// </summary>
	public float getNativeHeapSize ()
	{
		return Unity3DHelper.getNativeHeapSize ();
	}

	/// <summary>
	/// Returns the Native Heap free size(MB)
	/// </summary>
	public float getNativeHeapFreeSize ()
	{
		return Unity3DHelper.getNativeHeapFreeSize ();
	}

	/// <summary>
	/// Returns callStatic isWifiConnected.
	/// </summary>
	public bool isWifiConnected ()
	{
		return Unity3DHelper.isWifiConnected ();
	}

	/// <summary>
	/// Returns callStatic is2GConnected.
	/// </summary>
	public bool is2GConnected ()
	{
		return Unity3DHelper.is2GConnected ();
	}

	/// <summary>
	/// Returns callStatic is3GConnected.
	/// </summary>
	public bool is3GConnected ()
	{
		return Unity3DHelper.is3GConnected ();
	}

	/// <summary>
	/// Returns callStatic is4GConnected.
	/// </summary>
	public bool is4GConnected ()
	{
		return Unity3DHelper.is4GConnected ();
	}

	/// <summary>
	/// 浏览器跳转
	/// </summary>
	public void jumpToLink (string url)
	{
		Unity3DHelper.jumpToLink (url);
	}

	/// <summary>
	/// Returns the device mac address.
	/// </summary>
	public string getMacAddress ()
	{
		return Unity3DHelper.getMacAddress ();
	}

	/// <summary>
	/// Returns the SDK version.
	/// </summary>
	public string getSdkVersion ()
	{
		return Unity3DHelper.getSdkVersion ();
	}

	/// <summary>
	/// Returns the system information.
	/// </summary>
	public string getDeviceSystemInfo ()
	{
		return Unity3DHelper.getDeviceSystemInfo ();
	}

	/// <summary>
	/// Returns the device model.
	/// </summary>
	public string getDeviceModel ()
	{
		// Unlike the other getters, this reads Unity's SystemInfo instead of Unity3DHelper's fixed
		// string.
		return SystemInfo.deviceModel;
	}

	/// <summary>
	/// Returns the device screen size.
	/// </summary>
	public Vector2 getScreenSize ()
	{
		return Unity3DHelper.getScreenSize ();
	}

	/// <summary>
	/// Returns the device screen size in mm.
	/// </summary>
	public Vector2 getScreenPhysicsSize ()
	{
		return Unity3DHelper.getScreenPhysicsSize ();
	}

	/// <summary>
	/// Returns the device screen inch.
	/// </summary>
	public double getScreenInches ()
	{
		return Unity3DHelper.getScreenInches ();
	}

	/// <summary>
	/// Returns the device screen Dpi.
	/// </summary>
	public int getDPI ()
	{
		return Unity3DHelper.getDPI ();
	}

	public string getCachePath ()
	{
		// The trailing slash lets callers append a file name directly.
		return Application.temporaryCachePath + "/";
	}

	public string getWritablePath (string url)
	{
		return Util.GetWritablePath (url);
	}

	public bool IsFileExist (string fileName)
	{
		return Unity3DHelper.IsFileExist (fileName);
	}

	public string GetPlatForm ()
	{
		return "windows";
	}

	public string GetPackageName ()
	{
		return Unity3DHelper.getPackageName ();
	}

	public int GetLocalResVersion ()
	{
		return ClientInfo.localResVersion;
	}

	public int GetResLevel ()
	{
		return ClientInfo.ResLocalLevel;
	}

	public string GetManufacturer ()
	{
		return Unity3DHelper.getManufacturer ();
	}

	public void CopyToClipBoard (string text)
	{
		Unity3DHelper.copyToClipBoard (text);
	}

	public string GetTextFormClipBoard ()
	{
		return Unity3DHelper.getTextFormClipBoard ();
	}

	public int GetBatteryLevel ()
	{
		return Unity3DHelper.getBatteryLevel ();
	}

	public void PostUploadLog (string platUserName)
	{
		PlatformMsgHandler.GetInstance ().StartPostUpload (platUserName);
	}

	public void OpenBowser (string url)
	{
		QLog.Log ("OpenBowser begin");
		Unity3DHelper.OpenBowser (url);
	}

	public void UpdateLibrary (string fileName)
	{
		QLog.Log ("UpdatePhoto begin");
		Unity3DHelper.UpdateLibrary (fileName);
	}

	public void Vibrate ()
	{
	}

    /// <summary>
    ///是否为内存不超过512M的iOS设备
    /// </summary>
    public bool IsIos512M()
    {
        // touchFunCnt caches the answer: 0 means not yet checked, 1 means true, any other value
        // means false. GetPlatForm returns "windows", so here it always settles on false.
        if (touchFunCnt != 0)
        {
            if (touchFunCnt == 1)
            {
                return true;
            }
            return false;
        }
        if (GetPlatForm().Equals("ios", System.StringComparison.Ordinal) && HardWareQuality.systemMemorySize <= 512)
        {
            QLog.Log(string.Format("Device is iOS 512M ,platform = {0}, systemMemorySize = {1}", GetPlatForm(), HardWareQuality.systemMemorySize));
            touchFunCnt = 1;
            return true;
        }
        touchFunCnt = 3;
        return false;
    }

	///创建文件夹
	public bool CreateDictionary (string file)
	{
		// Creates the parent directory of the file, not a directory named after it. Example:
		// "a/b/c.txt" creates "a/b" under the writable path. An existing directory still returns
		// true. Exceptions are logged and give false.
		var abFile = Util.GetWritablePath(file);
        try
        {
            FileInfo f = new FileInfo(abFile);
            var dc = f.Directory;
            if (!dc.Exists)
                dc.Create();
            return true;
        }
        catch (System.Exception e)
        {
            QLog.Log("CreateDirectory error   file[{0}]    error[{1}]", abFile, e.Message);
            return false;
        }
    }

    public void ClearCache()
    {
        Unity3DHelper.ClearCache();
    }

    public void RestartApp()
    {
        Unity3DHelper.RestartApp();
    }

	public bool IsMicroend ()
	{
		return true;
	}
}
