using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BXMobileClientFrameworkWM6.Utilities
{
    /// <summary>
    /// The id stamped in a Windows Mobile device; other machines have none.
    /// </summary>
    public static class WM6DeviceIDUtility
    {
        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID(byte[] appData, int cbAppData, int dwDeviceIDVersion, byte[] deviceIDOutput, ref int pcbDeviceIDOutput);

        /// <summary>
        /// Null when the device gives no id; callers then take the id from the settings.
        /// </summary>
        public static string GetDeviceID()
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                byte[] appData = Encoding.ASCII.GetBytes("BXMobileWH9");
                byte[] deviceID = new byte[20];
                int size = deviceID.Length;
                if (GetDeviceUniqueID(appData, appData.Length, 1, deviceID, ref size) != 0)
                    return null;
                return BitConverter.ToString(deviceID, 0, size).Replace("-", string.Empty);
            }

            return null;
        }
    }
}
