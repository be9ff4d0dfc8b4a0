using System.Collections.Generic;
using System.IO;

namespace DataLoader
{
    internal static class Extenders
    {
        internal static byte[] Combine(params byte[][] arrays)
        {
            return ((IEnumerable<byte[]>)arrays).Combine();
        }

        internal static byte[] Combine(this IEnumerable<byte[]> arrays)
        {
            using (var ms = new MemoryStream())
            {
                foreach (var a in arrays)
                    ms.Write(a, 0, a.Length);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// CRC-8 (полином 0x07) контрольный байт команды для прибора
        /// </summary>
        internal static byte CRC(this byte[] data)
        {
            byte crc = 0;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }
    }
}
