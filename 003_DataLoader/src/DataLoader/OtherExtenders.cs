/*
 * Adds two helpers: a SHA-1 file hash cached in an NTFS alternate data stream named "hash", and a
 * reader for a length-prefixed UTF-16 user name.
 */
using System;
using System.IO;
using System.Linq;

using Trinet.Core.IO.Ntfs;
using System.Security.Cryptography;

namespace DataLoader
{
  internal static class OtherExtenders
  {
    internal static string getFileHash(this FileInfo file)
    {
      DateTime hashDate = DateTime.MinValue;
      string hashValue = "";

      bool useAds = file.AlternateDataStreamExists("hash");
      if(useAds)
      {
        using(var sr = file.GetAlternateDataStream("hash").OpenText())
        {
          try
          {
            hashDate = new DateTime(long.Parse(sr.ReadLine()), DateTimeKind.Utc);
            hashValue = sr.ReadLine();
            sr.Close();
          }
          catch {}
        }
      }

      // The stream holds UTC ticks on one line and the hash on the next. A missing or unreadable
      // stream leaves hashDate at MinValue, forcing a recompute, and so does any write to the file
      // after the stored moment.
      if(file.LastWriteTimeUtc > hashDate || string.IsNullOrEmpty(hashValue))
      {
        if(useAds)
          file.DeleteAlternateDataStream("hash");

        DateTime dtHashCalc = DateTime.UtcNow;
        string hash = "";

        using(var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
          hash = SHA1.Create().ComputeHash(fs).Select(p => p.ToString("X2")).Aggregate((acc, sel) => acc + sel);
          fs.Close();
        }

        using(var fs = file.GetAlternateDataStream("hash").Open(FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
        {
          StreamWriter sw = new StreamWriter(fs);
          sw.WriteLine(dtHashCalc.Ticks);
          sw.WriteLine(hash);
          sw.Close();
        }

        // Setting the write time to the stored moment makes the next comparison equal, so the
        // cached hash is reused until the file changes.
        File.SetLastWriteTimeUtc(file.FullName, dtHashCalc);
        return hash;
      }
      else
        return hashValue;
    }
  
    internal static string ReadUserName(this BinaryReader br)
    {
      // The prefix counts bytes, not characters, so 6 reads three characters; zero or negative
      // gives an empty string.
      short len = br.ReadInt16();
      return len <= 0 ? 
        "" :
        System.Text.Encoding.Unicode.GetString(br.ReadBytes(len)).Trim('\0');
    }
  }
}
