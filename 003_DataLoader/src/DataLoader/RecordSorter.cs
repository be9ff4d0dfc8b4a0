/*
 * Rebuilds a device's binary record files from the files collected in an unsorted subfolder. The
 * Fix methods map a file or folder to that subfolder and create it if needed. Both Resort methods
 * load each matching file through AbstractLoader and keep records dated after
 * INVALID_DT_THRESHOLD, sorted by DT then Index. They group those records by source file name and
 * write each group into deviceDirectory. ResortBinariesAll reads every file and takes the format
 * from a given file name; ResortBinaries reads only names sorting at or after startFrom and takes
 * the format from the first record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BINParser;
using NLog;

namespace DataLoader
{
    public class RecordSorter
    {
        private const string SBIN_EXT = ".sbin";
        private const string BIN_EXT = ".bin";
        private const string FILE_MASK = "*-*.*bin";

        private readonly Logger logger;
        private static readonly DateTime INVALID_DT_THRESHOLD = new DateTime(2005, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Days to add to reach the Monday of the same week; Sunday is treated as the week's last
        /// day, so it goes back six days.
        /// </summary>
        private static readonly Dictionary<DayOfWeek, int> WeekStartOffset = new Dictionary<DayOfWeek, int> { { DayOfWeek.Monday, 0 }, { DayOfWeek.Tuesday, -1 }, { DayOfWeek.Wednesday, -2 }, { DayOfWeek.Thursday, -3 }, { DayOfWeek.Friday, -4 }, { DayOfWeek.Saturday, -5 }, { DayOfWeek.Sunday, -6 } };

        public string unsortedSubdir { get; private set; }

        public RecordSorter(Logger logger, string unsortedSubdir)
        {
            this.logger = logger;
            this.unsortedSubdir = unsortedSubdir;
        }

        /// <summary>
        /// Returns the same file name inside unsortedSubdir under the file's own folder; the file
        /// itself is not moved.
        /// </summary>
        public string FixFilePath(string fullPath)
        {
            string folder = Path.GetDirectoryName(fullPath);
            string fileName = Path.GetFileName(fullPath);

            string unsortedFolder = Path.Combine(folder, unsortedSubdir);

            if (!Directory.Exists(unsortedFolder))
                Directory.CreateDirectory(unsortedFolder);

            return Path.Combine(unsortedFolder, fileName);
        }

        public string FixDirectoryPath(string directoryName)
        {
            string unsortedFolder = Path.Combine(directoryName, unsortedSubdir);

            if (!Directory.Exists(unsortedFolder))
                Directory.CreateDirectory(unsortedFolder);
            return unsortedFolder;
        }

        /// <summary>
        /// Names by the Monday of dt's week as yyMMdd: a Wednesday shifts back two days, a Monday
        /// stays.
        /// </summary>
        private static string fileNameByDateTime(DateTime dt)
        {
            return dt.AddDays(WeekStartOffset[dt.DayOfWeek]).ToString("yyMMdd");
        }

        public void ResortBinariesAll(int serial, string deviceDirectory, string unsortedDirectory, string lastFileFullName)
        {
            // Deferred query: each of the two ToArray calls below enumerates the directory and
            // loads the files again.
            var filesKeys = Directory.EnumerateFiles(unsortedDirectory, FILE_MASK).Select(p => p).SelectMany(p => AbstractLoader.LoaderByFileName(p).Items);
            
            var invalidsDates = filesKeys.Where(p => p.DT <= INVALID_DT_THRESHOLD).OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray();
            var validsDates = filesKeys.Where(p => p.DT > INVALID_DT_THRESHOLD).OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray();

            // With no record past the cut-off, nothing is written, not even empty files.
            if (!validsDates.Any())
                return;

            // A .sbin name means 16-byte records, anything else 12-byte; the same flag sets every
            // output file's extension.
            bool isStatus = Path.GetExtension(lastFileFullName).ToLower() == SBIN_EXT;
            int recordLength = isStatus ? 16 : 12;

            // GroupBy keeps the sorted order inside each group, so each output file holds its
            // records in DT then Index order.
            foreach (var fileGroup in validsDates.GroupBy(p =>  Path.GetFileNameWithoutExtension( p.FileName)))
            {
                // The size is only a starting capacity; the stream grows if the records write more
                // bytes.
                MemoryStream memory = new MemoryStream(fileGroup.Count() * recordLength);
                foreach (DeviceRecord f in fileGroup)
                    f.WriteEntireRecord(memory);

                // Serial 42 with key K gives 0000042-K.bin (or .sbin); an existing file of that
                // name is overwritten.
                string binFileName = Path.Combine(deviceDirectory, string.Format(@"{0}-{1}{2}", serial.ToString("D7"), fileGroup.Key, isStatus ? SBIN_EXT : BIN_EXT));

                try
                {
                    File.WriteAllBytes(binFileName, memory.ToArray());
                    Trace.WriteLine("Write file [" + binFileName + "]: " + memory.Length, "OnlineDeviceProvider");
                    logger.Debug("Write file [{0}]: {1} records, {2} bytes", binFileName, fileGroup.Count(), memory.Length);
                }
                catch(Exception ex)
                {
                    logger.Error("Write file [{0}] error: {1}", binFileName, ex.Message, ex);
                    // Rethrowing ends the loop: files already written stay on disk, and later
                    // groups are not written.
                    throw;
                }
            }
        }

        public void ResortBinaries(int serial, string deviceDirectory, string unsortedDirectory, string startFrom)
        {
            // string.Compare here is culture-sensitive, and a file named exactly startFrom is
            // included because the test is >= 0.
            var filesKeys = Directory.EnumerateFiles(unsortedDirectory, FILE_MASK).Where(p => string.Compare(Path.GetFileNameWithoutExtension(p), startFrom) >= 0).SelectMany(p => AbstractLoader.LoaderByFileName(p).Items);

            var invalidsDates = filesKeys.Where(p => p.DT <= INVALID_DT_THRESHOLD).OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray();
            var validsDates = filesKeys.Where(p => p.DT > INVALID_DT_THRESHOLD).OrderBy(p => p.DT).ThenBy(p => p.Index).ToArray();

            if (!validsDates.Any())
                return;

            // The first sorted record's source file decides the extension for all output files,
            // even when the inputs mix .bin and .sbin.
            bool isStatus = Path.GetExtension(validsDates.First().FileName).ToLower() == SBIN_EXT;
            int recordLength = isStatus ? 16 : 12;

            foreach (var fileGroup in validsDates.GroupBy(p => Path.GetFileNameWithoutExtension(p.FileName)))
            {
                MemoryStream memory = new MemoryStream(fileGroup.Count() * recordLength);

                foreach (DeviceRecord f in fileGroup)
                    f.WriteEntireRecord(memory);

                string binFileName = Path.Combine(deviceDirectory, string.Format(@"{0}-{1}{2}", serial.ToString("D7"), fileGroup.Key, isStatus ? SBIN_EXT : BIN_EXT));

                try
                {
                    File.WriteAllBytes(binFileName, memory.ToArray());
                    Trace.WriteLine("Write file [" + binFileName + "]: " + memory.Length, "OnlineDeviceProvider");
                    logger.Debug("Write file [{0}]: {1} records, {2} bytes", binFileName, fileGroup.Count(), memory.Length);
                }
                catch (Exception ex)
                {
                    logger.Error("Write file [{0}] error: {1}", binFileName, ex.Message, ex);
                    throw;
                }
            }
        }
    }
}
