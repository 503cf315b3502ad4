// Stand-in for UnityEngine.SystemInfo (Unity can't be had here): the device's unique identifier,
// a GUID made once and kept in a file under Application.persistentDataPath.
namespace UnityEngine
{
    using System;
    using System.IO;

    public static class SystemInfo
    {
        private const string FileName = "DeviceId.txt";

        private static readonly object Gate = new object();

        /// <summary>The identifier read or made for the current folder; forgotten on Engine.Reset.</summary>
        private static string deviceId;

        static SystemInfo()
        {
            Engine.Resetting += () =>
            {
                lock (Gate)
                {
                    deviceId = null;
                }
            };
        }

        /// <summary>The same for every run that uses the same persistentDataPath.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (Gate)
                {
                    return deviceId ?? (deviceId = ReadOrCreate());
                }
            }
        }

        private static string ReadOrCreate()
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (File.Exists(path))
            {
                string stored = File.ReadAllText(path).Trim();
                if (stored.Length > 0)
                {
                    return stored;
                }
            }

            string created = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, created);
            return created;
        }
    }
}
