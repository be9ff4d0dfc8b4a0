// Stand-in for the package Trinet.Core.IO.Ntfs (NTFS alternate data streams): the served package calls kernel32
// and fails on Linux. Only the members 003_DataLoader calls. A stream "name" of a file is kept in a side file
// under the local application data folder (Trinet.Core.IO.Ntfs/<SHA1 of the file's full path>.<name>), so it
// never shows in the folder listings the server gives out.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Trinet.Core.IO.Ntfs
{
    public static class FileSystemInfoExtensions
    {
        public static bool AlternateDataStreamExists(this FileSystemInfo file, string streamName)
        {
            return File.Exists(sidePath(file, streamName));
        }

        public static AlternateDataStreamInfo GetAlternateDataStream(this FileSystemInfo file, string streamName)
        {
            return new AlternateDataStreamInfo(sidePath(file, streamName));
        }

        public static bool DeleteAlternateDataStream(this FileSystemInfo file, string streamName)
        {
            var path = sidePath(file, streamName);
            if (!File.Exists(path))
                return false;
            File.Delete(path);
            return true;
        }

        static string sidePath(FileSystemInfo file, string streamName)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Trinet.Core.IO.Ntfs");
            Directory.CreateDirectory(dir);
            using (var sha = SHA1.Create())
            {
                var key = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(file.FullName)).Select(b => b.ToString("x2")));
                return Path.Combine(dir, key + "." + streamName);
            }
        }
    }

    public sealed class AlternateDataStreamInfo
    {
        readonly string path;

        internal AlternateDataStreamInfo(string path)
        {
            this.path = path;
        }

        public FileStream Open(FileMode mode, FileAccess access, FileShare share)
        {
            return new FileStream(path, mode, access, share);
        }

        public StreamReader OpenText()
        {
            return new StreamReader(Open(FileMode.Open, FileAccess.Read, FileShare.Read));
        }
    }
}
