using System;
using System.Collections.Generic;
using System.IO;
using BINParser;

namespace Tests.BINParser
{
    /// <summary>
    /// Builds .bin and .sbin record bytes in the layouts the loaders read.
    /// </summary>
    public static class BinFiles
    {
        public static uint Attr(DateTime dt)
        {
            return (uint)dt.TimeOfDay.TotalSeconds | ((uint)dt.Month << 17) | ((uint)dt.Day << 21);
        }

        public static byte[] Words(params uint[] words)
        {
            var result = new List<byte>();
            foreach (var w in words)
                result.AddRange(BitConverter.GetBytes(w));
            return result.ToArray();
        }

        public static byte[] Main(DateTime dt, double lat, double lng, InputFlags inputs = InputFlags.PMain, int hdop = 1)
        {
            uint w1 = ((uint)(int)Math.Round(lat * DeviceMainRecord.COORD_SCALE) & 0xFFFFFF) | (((uint)inputs & 0xFF) << 24);
            uint w2 = (uint)((dt.Year - 2008) & 15) | (((uint)(int)Math.Round(lng * DeviceMainRecord.COORD_SCALE) & 0x1FFFFFF) << 4) | ((((uint)inputs >> 8) & 7) << 29);
            return Words(Attr(dt) | 0x4000000 | 0x8000000 | ((uint)hdop << 28), w1, w2);
        }

        public static byte[] Typed(DateTime dt, RecordType type, uint w1High, uint w2High)
        {
            return Words(Attr(dt), (uint)type | (w1High << 8), (uint)type | (w2High << 8));
        }

        public static byte[] Motion(DateTime dt, double speed, int azimuth)
        {
            return Typed(dt, RecordType.Motion, (uint)(speed * 10), (uint)azimuth);
        }

        public static byte[] SBIN(DateTime dt, RecordType type, uint p1High, uint p2, InputFlags flags = 0)
        {
            return Words((uint)(dt - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds, (uint)type | (p1High << 8), p2, (uint)flags);
        }

        public static string Write(string dir, string name, params byte[][] records)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            using (var fs = new FileStream(path, FileMode.Append))
                foreach (var r in records)
                    fs.Write(r, 0, r.Length);
            return path;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
