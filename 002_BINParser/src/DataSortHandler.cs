using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace BINParser
{
    /// <summary>
    /// Using to process device files: load data, merge, sort, write.
    /// </summary>
    public class DataSortHandler : IDataSortHandler
    {
        private static readonly Dictionary<DayOfWeek, int> WeekStartOffset = new Dictionary<DayOfWeek, int>
        {
            { DayOfWeek.Monday,     0 },
            { DayOfWeek.Tuesday,    -1 },
            { DayOfWeek.Wednesday,  -2 },
            { DayOfWeek.Thursday,   -3 },
            { DayOfWeek.Friday,     -4 },
            { DayOfWeek.Saturday,   -5 },
            { DayOfWeek.Sunday,     -6 }
        };

        private static readonly DateTime INVALID_DT_THRESHOLD = new DateTime(2005, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private DSHDeleteFileDelegate onDeleteFileDelegate;
        public event DSHDeleteFileDelegate OnDeleteFileDelegate
        {
            add { onDeleteFileDelegate = (DSHDeleteFileDelegate)Delegate.Combine(onDeleteFileDelegate, value); }
            remove { onDeleteFileDelegate = (DSHDeleteFileDelegate)Delegate.Remove(onDeleteFileDelegate, value); }
        }

        private DSHReadWriteFileDelegate onReadWriteFileDelegate;
        public event DSHReadWriteFileDelegate OnReadWriteFileDelegate
        {
            add { onReadWriteFileDelegate = (DSHReadWriteFileDelegate)Delegate.Combine(onReadWriteFileDelegate, value); }
            remove { onReadWriteFileDelegate = (DSHReadWriteFileDelegate)Delegate.Remove(onReadWriteFileDelegate, value); }
        }

        private readonly string unsortedSubdir;
        private readonly DeviceRecordEqualityComparer eqComparer = new DeviceRecordEqualityComparer();

        public DataSortHandler(string unsortedSubdir)
        {
            this.unsortedSubdir = unsortedSubdir;
        }

        string IDataSortHandler.FixFilePath(string fullPath)
        {
            string directory = Path.Combine(Path.GetDirectoryName(fullPath), unsortedSubdir);
            string fileName = Path.GetFileName(fullPath);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            return Path.Combine(directory, fileName);
        }

        string IDataSortHandler.FixDirectoryPath(string directoryName)
        {
            string newDir = Path.Combine(directoryName, unsortedSubdir);
            if (!Directory.Exists(newDir))
                Directory.CreateDirectory(newDir);

            return newDir;
        }

        internal static string fileNameByDateTime(DateTime dt)
        {
            return dt.AddDays(WeekStartOffset[dt.DayOfWeek]).ToString("yyMMdd");
        }

        void IDataSortHandler.ResortBinaries(int serial, string deviceDirectory, string lastFileName, byte[] data)
        {
            if (data == null)
                return;

            List<DeviceRecord> binaryRecords = AbstractLoader.LoaderByFileName(lastFileName, new MemoryStream(data)).Items;
            if (!binaryRecords.Any())
                return;
            if (onReadWriteFileDelegate != null)
                onReadWriteFileDelegate(serial, DSHFileOperation.Read, lastFileName, binaryRecords.Count, data.Length);

            bool isGsmRecords = Path.GetExtension(lastFileName).ToLower() == ".sbin";
            int recordSize = isGsmRecords ? 16 : 12;

            // boundary records may be included and may arrive out of order. We combine and sort them again
            foreach (var group in binaryRecords.GroupBy(p => fileNameByDateTime(p.DT.ToLocalTime())))
            {
                string fileName = Path.Combine(deviceDirectory, serial.ToString("D7") + "-" + group.Key + (isGsmRecords ? ".sbin" : ".bin"));
                DeviceRecord[] records = File.Exists(fileName) ?
                    AbstractLoader.LoaderByFileName(fileName).Items.Concat(group)
                    .OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray() :
                    group.OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray();

                int length = writeRecords(fileName, records, recordSize);
                if (onReadWriteFileDelegate != null)
                    onReadWriteFileDelegate(serial, DSHFileOperation.Write, fileName, length / recordSize, length);
            }
        }

        private int writeRecords(string fileName, DeviceRecord[] records, int recordSize)
        {
            using (MemoryStream ms = new MemoryStream(records.Length * recordSize))
            {
                if (records.Length > 0)
                {
                    records = records
                        .Distinct(eqComparer)
                        .OrderBy(p => p.DT)
                        .ThenBy(p => p.Index)
                        .ToArray();

                    foreach (DeviceRecord sdr in records)
                        sdr.WriteEntireRecord(ms);
                }

                Trace.WriteLine("Write file [" + fileName + "]: " + ms.Length, "OnlineDeviceProvider");
                File.WriteAllBytes(fileName, ms.ToArray());

                return (int)ms.Length;
            }
        }

        void IDataSortHandler.ResortBinariesAll(int serial, string deviceDirectory, string unsortedDirectory, string lastFileFullName)
        {
            IEnumerable<DeviceRecord> records = Directory.EnumerateFiles(unsortedDirectory, "*.*bin")
                .SelectMany(p =>
                {
                    List<DeviceRecord> items = AbstractLoader.LoaderByFileName(p).Items;
                    if (onReadWriteFileDelegate != null)
                        onReadWriteFileDelegate(serial, DSHFileOperation.Read, p, items.Count, 0);
                    return items;
                });


            DeviceRecord[] sortedRecords = records
                .Where(p => p.DT > INVALID_DT_THRESHOLD)
                .OrderBy(p => p.DT)
                .ThenBy(p => p.Index)
                .ToArray();

            if (!sortedRecords.Any())
                return;

            bool isGsmRecords = Path.GetExtension(lastFileFullName).ToLower() == ".sbin";
            int recordSize = isGsmRecords ? 16 : 12;

            // handle not only last file
            foreach (var group in sortedRecords.GroupBy(p => fileNameByDateTime(p.DT.ToLocalTime())))
            {
                string fileName = Path.Combine(deviceDirectory, serial.ToString("D7") + "-" + group.Key + (isGsmRecords ? ".sbin" : ".bin"));
                int length = writeRecords(fileName, group.ToArray(), recordSize);
                if (onReadWriteFileDelegate != null)
                    onReadWriteFileDelegate(serial, DSHFileOperation.Write, fileName, group.Count(), length);
            }
        }
    }
}
