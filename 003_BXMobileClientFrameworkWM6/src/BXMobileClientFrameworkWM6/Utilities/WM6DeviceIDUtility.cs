using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace BXMobileClientFrameworkWM6.Utilities
{
    /// <summary>
    /// Device id of this machine: on Windows Mobile the device's unique id, elsewhere the machine
    /// name and the address of its first network card.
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

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.GetPhysicalAddress().GetAddressBytes().Length > 0)
                    return Environment.MachineName + "-" + nic.GetPhysicalAddress();
            }
            return Environment.MachineName;
        }
    }
}
