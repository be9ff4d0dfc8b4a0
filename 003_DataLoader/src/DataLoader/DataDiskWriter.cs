/*
 * Appends received data blocks to per-device files under a root directory and reports each
 * successful append. getFileName maps a ResponseData to a path, and Write and Rename both use it,
 * so they address the same file. Write creates the directory, appends with retries, optionally
 * logs an MD5 of the whole file, fires WriteCompleted and returns the follow-up request. Rename
 * changes the extension of a file that has already been written.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using NLog;

namespace DataLoader
{
    public sealed class DataDiskWriter :IDataWriter 
    {
        private readonly string DataDirectory;
        private readonly bool IsRehashFiles;
        readonly System.Security.Cryptography.HashAlgorithm hasher = System.Security.Cryptography.MD5.Create();
        private readonly NLog.Logger logger = null;
        public OnWriteCompleted WriteCompleted { get; set; }

        public DataDiskWriter(string DataDirectory, bool rehashFiles, NLog.Logger logger)
        {
            this.DataDirectory = DataDirectory;
            this.IsRehashFiles = rehashFiles;
            this.logger = logger;

            // If the root cannot be created, the error is only logged; Write creates the full
            // per-file directory again before each append.
            if (!Directory.Exists(DataDirectory))
            {
                try
                {
                    Directory.CreateDirectory(DataDirectory);
                }
                catch (Exception e)
                {
                    logger.Warn("Can't create directory {0}: {1}", DataDirectory, e.Message);
                }
            }
        }

        static System.Text.RegularExpressions.Regex rxFILENAME = new Regex(@"(\d{2})(\d{2})(\d{2})");
        /// <summary>
        /// Example: ID 42 and a FileName containing "240315" give the groups 24, 03 and 15, joined
        /// in reverse as "150324", so the path is
        /// DataDirectory\0000042\[subdir\]0000042-150324.bin, or .sbin when IsSBIN is set. An empty
        /// subdir adds no segment, and with no six-digit match the date part is empty.
        /// </summary>
        private string getFileName(ResponseData data,string subdir="")
        {
            string idString = data.ID.ToString("D7");
            string dataDir=Path.Combine(DataDirectory, idString);
            Match reDate = rxFILENAME.Match(data.FileName);

            return Path.Combine(dataDir, String.IsNullOrEmpty(subdir)?"":subdir, String.Format("{0}-{1}.{2}", idString, reDate.Groups[3].Value + reDate.Groups[2].Value + reDate.Groups[1].Value, data.Flags.HasFlag(ServerFlags.IsSBIN) ? "sbin" : "bin"));
        }

        /// <summary>
        /// A missing file returns true, so it is not treated as an error; false is returned only
        /// when the delete or the move throws.
        /// </summary>
        bool IDataWriter.Rename(ResponseData data, string subdir, string newExtension)
        {
            string fileName = getFileName(data, subdir);
            if (File.Exists(fileName))
            {
                string newFileName=Path.ChangeExtension(fileName,newExtension);
                try
                {
                    // Any existing target is removed first, because File.Move without overwrite
                    // fails when the destination exists.
                    if (File.Exists(newFileName)) File.Delete(newFileName);
                    File.Move(fileName, newFileName);
                    return true;
                }
                catch (Exception e)
                {
                    logger.Warn("Can't rename file {0} to {1}: {2}", fileName, newFileName, e.Message);
                    return false;
                }
            }
            else return true;
        }

        RequestData IDataWriter.Write(ResponseData data,string subdir)
        {
            string fileName = getFileName(data,subdir);

            string fullDir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(fullDir)) 
            {
                try
                {
                    Directory.CreateDirectory(fullDir);
                }
                catch (Exception e)
                {
                    logger.Warn("Can't create directory {0}: {1}", fullDir, e.Message);
                    return null;
                }
            }

            // The follow-up request is built before the write but returned only if the append
            // succeeds; otherwise the caller gets null.
            RequestData next = data.Continue();
            int writeAttempts = 3;
            bool writeResult = false;
            // Three attempts, with a 100 ms pause after each failure; Append mode adds the block
            // to the end of any existing file.
            while (writeAttempts-- > 0)
            {
                try
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        int dataLen = data.Data.Length;
                        fs.Write(data.Data, 0, dataLen);
                        fs.Flush(true);
                        fs.Close();
                        writeResult = true;
                        if (IsRehashFiles)
                        {
                            string hash = hasher.ComputeHash(System.IO.File.ReadAllBytes(fileName)).Select(p => p.ToString("x2")).Aggregate((acc, sel) => acc + sel);
                            logger.Trace("{0}\t{1}\t+{2}\t{3}", data.ID, Path.GetFileName(fileName), dataLen, hash);
                        }
                        else logger.Trace("{0}\t{1}\t+{2}", data.ID, Path.GetFileName(fileName), dataLen);
                        // The callback receives the ID directory without subdir, the full file
                        // path and the block just written.
                        if (WriteCompleted != null) WriteCompleted(data.ID, Path.GetDirectoryName(getFileName(data,"")), fileName, data.Data);
                        break;
                    }
                }
                catch (Exception e)
                {
                    // Once the bytes are on disk, a later exception from hashing, logging or the
                    // callback must not start a retry, which would append the same block twice.
                    if (writeResult)
                    {
                        logger.Warn("{0}\tWritten to {1}, then failed: {2}", data.ID, fileName, e.Message);
                        break;
                    }
                    logger.Warn("{0}\tCan't write to {1} ({2}), trying again after 100 ms", data.ID, fileName, e.Message);
                    Thread.Sleep(100);
                    continue;
                }
            }

            if (writeResult)
            {
                return next;
            }
            logger.Warn("{0}\tCan't write data to {1}", data.ID, fileName);
            return null;
        }

        public override string ToString()
        {
            return DataDirectory ;
        }
    }
}
