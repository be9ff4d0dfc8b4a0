using System;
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
                var request = loader.CreateRequest(serial, "");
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
