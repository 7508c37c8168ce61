// Stand-in for the Unity engine: SystemInfo (facts read from the machine; no graphics device, the stand-in renderer supports every feature).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3
    }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        static string s_DeviceModel;
        static string s_ProcessorType;
        static string s_UniqueId;
        static string s_OperatingSystem;
        static int s_ProcessorFrequency = -1;
        static int s_MemorySize = -1;

        static string ReadFirstLine(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    string s = File.ReadAllText(path).Trim();
                    int nl = s.IndexOf('\n');
                    return nl >= 0 ? s.Substring(0, nl).Trim() : s;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        static string CpuInfo(string key)
        {
            try
            {
                if (File.Exists("/proc/cpuinfo"))
                {
                    foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0 && line.Substring(0, colon).Trim() == key)
                            return line.Substring(colon + 1).Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get
            {
                if (s_ProcessorType == null)
                {
                    string arm = CpuInfo("CPU implementer") != null ? "ARMv" + CpuInfo("CPU architecture") + " implementer " + CpuInfo("CPU implementer") + " part " + CpuInfo("CPU part") : null;
                    s_ProcessorType = CpuInfo("model name") ?? CpuInfo("Processor") ?? arm ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? unsupportedIdentifier;
                }
                return s_ProcessorType;
            }
        }

        public static int processorFrequency
        {
            get
            {
                if (s_ProcessorFrequency < 0)
                {
                    double mhz;
                    string max = ReadFirstLine("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq");
                    if (max != null && double.TryParse(max, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz))
                        s_ProcessorFrequency = (int)(mhz / 1000.0);
                    else if (double.TryParse(CpuInfo("cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz))
                        s_ProcessorFrequency = (int)mhz;
                    else
                        s_ProcessorFrequency = 0;
                }
                return s_ProcessorFrequency;
            }
        }

        /// <summary>
        /// Reads MemTotal from /proc/meminfo. On a system without that file, such as Windows, this
        /// stub gives 0, whereas Unity reports the installed memory in megabytes there too.
        /// </summary>
        public static int systemMemorySize
        {
            get
            {
                if (s_MemorySize < 0)
                {
                    s_MemorySize = 0;
                    try
                    {
                        if (File.Exists("/proc/meminfo"))
                        {
                            foreach (string line in File.ReadAllLines("/proc/meminfo"))
                            {
                                if (!line.StartsWith("MemTotal:", StringComparison.Ordinal))
                                    continue;
                                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                long kb;
                                if (parts.Length >= 2 && long.TryParse(parts[1], out kb))
                                    s_MemorySize = (int)(kb / 1024);
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return s_MemorySize;
            }
        }

        public static string deviceModel
        {
            get
            {
                if (s_DeviceModel == null)
                {
                    string product = ReadFirstLine("/sys/devices/virtual/dmi/id/product_name");
                    string vendor = ReadFirstLine("/sys/devices/virtual/dmi/id/sys_vendor");
                    if (!string.IsNullOrEmpty(product))
                        s_DeviceModel = string.IsNullOrEmpty(vendor) ? product : product + " (" + vendor + ")";
                    else
                        s_DeviceModel = ReadFirstLine("/proc/device-tree/model") ?? "PC";
                    s_DeviceModel = s_DeviceModel.TrimEnd('\0');
                }
                return s_DeviceModel;
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// Always Desktop in this stub, whereas Unity reports Handheld or Console when running on
        /// such devices.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_UniqueId == null)
                {
                    string seed = ReadFirstLine("/etc/machine-id") ?? ReadFirstLine("/var/lib/dbus/machine-id") ?? Environment.MachineName;
                    using (SHA1 sha = SHA1.Create())
                    {
                        byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
                        StringBuilder sb = new StringBuilder();
                        foreach (byte b in hash)
                            sb.Append(b.ToString("x2"));
                        s_UniqueId = sb.ToString();
                    }
                }
                return s_UniqueId;
            }
        }

        public static string operatingSystem
        {
            get
            {
                if (s_OperatingSystem == null)
                {
                    string pretty = null;
                    try
                    {
                        if (File.Exists("/etc/os-release"))
                        {
                            foreach (string line in File.ReadAllLines("/etc/os-release"))
                            {
                                if (line.StartsWith("PRETTY_NAME=", StringComparison.Ordinal))
                                    pretty = line.Substring(12).Trim('"');
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    s_OperatingSystem = Environment.OSVersion.VersionString + (pretty != null ? " " + pretty : string.Empty) + (Environment.Is64BitOperatingSystem ? " 64bit" : string.Empty);
                }
                return s_OperatingSystem;
            }
        }

        /// <summary>
        /// Any platform other than Win32NT maps to Linux in this stub, so a Mac reports Linux,
        /// whereas Unity returns MacOSX.
        /// </summary>
        public static OperatingSystemFamily operatingSystemFamily
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? OperatingSystemFamily.Windows : OperatingSystemFamily.Linux; }
        }

        /// <summary>
        /// These graphics values are fixed in this stub whatever hardware is present, whereas Unity
        /// reads them from the active graphics device.
        /// </summary>
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "Unity"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static bool graphicsMultiThreaded { get { return false; } }
        public static int maxTextureSize { get { return 16384; } }
        public static int maxCubemapSize { get { return 16384; } }
        public static int supportedRenderTargetCount { get { return 8; } }
        public static int supportsStencil { get { return 1; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsRenderToCubemap { get { return true; } }
        public static bool supportsInstancing { get { return true; } }
        public static bool supportsComputeShaders { get { return true; } }
        public static bool supportsShadows { get { return true; } }
        public static bool supports3DTextures { get { return true; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsAudio { get { return true; } }
        public static int batteryLevel { get { return -1; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }

        /// <summary>
        /// Gives true for every format in this stub, whereas Unity returns false for formats the
        /// graphics device cannot render to.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return true;
        }

        /// <summary>
        /// Gives true for every format in this stub, whereas Unity returns false for texture
        /// formats the device cannot sample.
        /// </summary>
        public static bool SupportsTextureFormat(TextureFormat format)
        {
            return true;
        }
    }

    public enum NPOTSupport
    {
        None = 0,
        Restricted = 1,
        Full = 2
    }
}
