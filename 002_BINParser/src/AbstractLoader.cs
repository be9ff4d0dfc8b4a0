using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace BINParser
{
    public abstract class AbstractLoader
    {
        public static readonly Regex rxFILENAME = new Regex(@"(\d+)-(\d{2})(\d{2})(\d{2})", RegexOptions.Compiled);

        public int RECORD_LENGTH;
        public string FileName;
        public List<DeviceRecord> Items = new List<DeviceRecord>();
        public Dictionary<DateTime, int> ItemsByDate = new Dictionary<DateTime, int>();

        public virtual bool IsCRC_Valid(DeviceRecord record)
        {
            return true;
        }

        protected void seekOfNeed(Stream stm, LoaderParams parms)
        {
            if (parms.Offset > 0)
                stm.Seek(parms.OffsetType == OffsetTypeKind.Records ? parms.Offset * RECORD_LENGTH : parms.Offset, SeekOrigin.Begin);
        }

        protected DateTime extractFileDate(string fileName)
        {
            return fileDate(fileName);
        }

        private static DateTime fileDate(string fileName)
        {
            Match match = rxFILENAME.Match(Path.GetFileNameWithoutExtension(fileName) ?? "");
            DateTime result;
            if (match.Success && DateTime.TryParseExact(match.Groups[2].Value + match.Groups[3].Value + match.Groups[4].Value,
                "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result))
                return result;
            return DateTime.MinValue;
        }

        private static bool isSBIN(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), ".sbin", StringComparison.OrdinalIgnoreCase);
        }

        private static AbstractLoader create(Stream stm, LoaderParams parms)
        {
            return isSBIN(parms.fileName) ? (AbstractLoader)new SBINLoader(stm, parms) : new BINLoader(stm, parms);
        }

        private static FileStream openShared(string fileName)
        {
            return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }

        public static AbstractLoader LoaderByFileName(string fileName)
        {
            using (FileStream stm = openShared(fileName))
                return create(stm, new LoaderParams(fileName));
        }

        public static AbstractLoader LoaderByFileName(string fileName, Stream data)
        {
            return create(data, new LoaderParams(fileName));
        }

        /// <summary>
        /// Загружает только последние lastRecords записей файла
        /// </summary>
        public static AbstractLoader LoaderByFileName(string fileName, int lastRecords)
        {
            using (FileStream stm = openShared(fileName))
            {
                long count = stm.Length / (isSBIN(fileName) ? 16 : 12);
                return create(stm, new LoaderParams(fileName) { Offset = Math.Max(0, count - lastRecords) });
            }
        }

        /// <summary>
        /// Записи устройства за период из недельных файлов &lt;root&gt;\&lt;serial:D7&gt;\&lt;serial:D7&gt;-&lt;yyMMdd&gt;.bin|.sbin, по времени
        /// </summary>
        public static IEnumerable<T> ReadFiles<T>(string[] rootFolders, int serial, Func<T, bool> filter, DateTime fromUtc, DateTime toUtc) where T : DeviceRecord
        {
            List<T> result = new List<T>();
            string prefix = serial.ToString("D7") + "-";
            foreach (string root in rootFolders)
            {
                string dir = Path.Combine(root, serial.ToString("D7"));
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.EnumerateFiles(dir, prefix + "*.*bin"))
                {
                    DateTime weekStart = fileDate(file);
                    if (weekStart == DateTime.MinValue || weekStart > toUtc.AddDays(1) || weekStart.AddDays(8) < fromUtc)
                        continue;
                    using (FileStream stm = openShared(file))
                    {
                        AbstractLoader loader = create(stm, new LoaderParams(file) { SD = fromUtc, ED = toUtc });
                        result.AddRange(loader.Items.OfType<T>().Where(p => p.DT >= fromUtc && p.DT <= toUtc && (filter == null || filter(p))));
                    }
                }
            }
            return result.OrderBy(p => p.DT).ThenBy(p => p.Index);
        }
    }
}
