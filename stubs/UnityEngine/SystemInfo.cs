// Stand-in for the Unity engine's SystemInfo: this machine's processor, memory and name, and the
// graphics device the engine reports when it runs without graphics (the null device).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : ""); }
        }

        public static string processorType
        {
            get
            {
                try
                {
                    // This only works where /proc/cpuinfo exists, so elsewhere the result is the
                    // process architecture name, not the processor model that Unity reports.
                    foreach (string line in File.ReadLines("/proc/cpuinfo"))
                        if (line.StartsWith("model name"))
                            return line.Substring(line.IndexOf(':') + 1).Trim();
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        /// <summary>Installed memory in megabytes.</summary>
        public static int systemMemorySize
        {
            // This is the memory the .NET GC may use, and a GC or container limit can make it
            // smaller than the installed memory Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " PC"; } }

        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "Unity Technologies"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsShaderLevel { get { return 0; } }
        /// <summary>-1: the fill rate is unknown.</summary>
        public static int graphicsPixelFillrate { get { return -1; } }
    }
}
