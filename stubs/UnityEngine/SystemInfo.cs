// Stand-in for UnityEngine.SystemInfo, RuntimePlatform and SystemLanguage.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        OSXPlayer,
        LinuxPlayer,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Portuguese,
        ChineseTraditional
    }

    public static class SystemInfo
    {
        private static string deviceId;

        // A stable id of this machine: a hash of its machine id (or of its name where it has none).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string source = Environment.MachineName;
                    if (File.Exists("/etc/machine-id"))
                        source = File.ReadAllText("/etc/machine-id").Trim();
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(source));
                    deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return deviceId;
            }
        }
    }
}
