using System;
using System.IO;
using System.Linq;
using DataLoader;
using NLog;

namespace DataLoaderExample
{
    /// <summary>
    /// Lists the user's devices on a data server and downloads their new data into week files of a folder.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 6)
            {
                Console.WriteLine("Usage: DataLoaderExample.exe <V4|HTTP_Anonymous> <host> <port> <user> <password> <output folder>");
                return 1;
            }

            var version = (ServerVersion)Enum.Parse(typeof(ServerVersion), args[0]);
            IDataLoader loader = DataLoaderFactory.Create(version, args[1], int.Parse(args[2]), args[3], args[4], false);
            IDataWriter writer = new DataDiskWriter(args[5], false, LogManager.CreateNullLogger());

            var devices = loader.GetDeviceList();
            Console.WriteLine("Devices: " + string.Join(", ", devices.Items));
            foreach (int serial in devices.Items)
            {
                // start from the newest local week file and its length, so that only what is new is fetched
                var folder = new DirectoryInfo(Path.Combine(args[5], serial.ToString("D7")));
                var last = folder.Exists ? folder.GetFiles(serial.ToString("D7") + "-*.*bin").OrderBy(p => p.Name).LastOrDefault() : null;
                string yyMMdd = last == null ? null : Path.GetFileNameWithoutExtension(last.Name).Substring(8);
                var request = last == null ? loader.CreateRequest(serial, "") :
                    loader.CreateRequest(serial, "", yyMMdd.Substring(4, 2) + yyMMdd.Substring(2, 2) + yyMMdd.Substring(0, 2), (int)last.Length);
                while (request != null)
                {
                    var data = loader.GetData(new[] { request }).Single();
                    if (!data.IsSuccess)
                        break;
                    Console.WriteLine("{0}: file {1}, +{2} bytes ({3} on server)", serial, data.FileName, data.Data.Length, data.ServerFileLength);
                    request = writer.Write(data, "");
                }
            }
            return 0;
        }
    }
}
