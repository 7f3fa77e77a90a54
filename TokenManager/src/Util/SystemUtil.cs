using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using log4net;
using Microsoft.Win32;

namespace TokenManager.Util
{
    public class SystemUtil
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(SystemUtil));

        /// <summary>
        /// The program's values (Version, first_run, AppName, PhoneNumber, Email, Website) live
        /// under this key of the current user.
        /// </summary>
        private const string APP_REG_KEY = @"Software\NORVOVAN CA\Token Manager";

        /// <summary>
        /// Null when the value is not set.
        /// </summary>
        public static string GetAppRegKey(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(APP_REG_KEY))
            {
                return key?.GetValue(name)?.ToString();
            }
        }

        public static void SetAppRegKey(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(APP_REG_KEY))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The mainboard's serial number from WMI; empty when the system can't tell.
        /// </summary>
        public static string GetMotherBoardID()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard"))
                {
                    return searcher.Get().Cast<ManagementObject>().Select(board => board["SerialNumber"]?.ToString().Trim()).FirstOrDefault() ?? "";
                }
            }
            catch (Exception e)
            {
                _log.Error("Cannot read the mainboard's serial number: " + e.Message);
                return "";
            }
        }

        public static string GetWindowsVersion()
        {
            string name = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null) as string;
            return string.Format("{0} ({1}, {2})", name ?? Environment.OSVersion.Platform.ToString(),
                Environment.OSVersion.Version, Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit");
        }

        /// <summary>
        /// The first IPv4 address of a working network interface of the given type; empty when
        /// there is none.
        /// </summary>
        public static string GetLocalIpv4(NetworkInterfaceType type)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.NetworkInterfaceType == type && nic.OperationalStatus == OperationalStatus.Up)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(address => address.Address.ToString())
                .FirstOrDefault() ?? "";
        }

        /// <summary>
        /// A byte count as text in the largest fitting unit, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string BytesToString(long byteCount)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = byteCount;
            int unit = 0;
            while (Math.Abs(value) >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return Math.Round(value, 1) + " " + units[unit];
        }
    }
}
