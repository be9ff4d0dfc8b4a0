using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NLog;

namespace Tests.DataLoader
{
    /// <summary>Temp folders (data, DBF, Users) and free ports for the server parts of one test.</summary>
    public class Servers : IDisposable
    {
        public const int SERIAL = 1234567;
        public const string DEVICE_PASS = "pass1234";

        public static readonly Logger Log = LogManager.CreateNullLogger();

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "dltest" + Guid.NewGuid().ToString("N"));
        public string Data { get { return Path.Combine(Dir, "data"); } }
        public string DBF { get { return Path.Combine(Dir, "DBF"); } }
        public string Users { get { return Path.Combine(Dir, "Users"); } }

        public Servers()
        {
            Directory.CreateDirectory(Data);
            Directory.CreateDirectory(Users);
            Write(Path.Combine(DBF, "all.atg"), SERIAL + ":" + DEVICE_PASS + "\r\n7654321:pass4321\r\n");
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Appends bytes to the device's week file in the data folder</summary>
        public string AppendData(string yyMMdd, byte[] data, string ext = ".bin")
        {
            string dir = Path.Combine(Data, SERIAL.ToString("D7"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, SERIAL.ToString("D7") + "-" + yyMMdd + ext);
            using (var fs = new FileStream(path, FileMode.Append))
                fs.Write(data, 0, data.Length);
            return path;
        }

        /// <summary>Users\login with UserSettings.ini (PassHash as the server keeps it), DBF\*.atg and Download</summary>
        public void AddUser(string login, string pass, string settings, string atg)
        {
            string dir = Path.Combine(Users, login);
            string hash = BitConverter.ToString(pass.hashPass().hashSwapBytes()).Replace("-", "");
            Write(Path.Combine(dir, "UserSettings.ini"), "PassHash=" + hash + "\r\n" + settings);
            Write(Path.Combine(dir, "DBF", login + ".atg"), atg);
            Directory.CreateDirectory(Path.Combine(dir, "Download"));
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); }
            catch (IOException) { }
        }
    }
}
