using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using BrariNo;
using DataLoader;
using DataServer;
using IISListing;
using Xunit;

namespace Tests.DataLoader
{
    public class DataLoaderJobsTests : Servers
    {
        static readonly byte[] RECORDS = Enumerable.Range(1, 24).Select(p => (byte)p).ToArray();

        /// <summary>Sends one packet on a new connection; returns the answer line, or null when the server closed it</summary>
        internal static string Device(int port, byte[] packet)
        {
            using (var c = new TcpClient("127.0.0.1", port))
            {
                c.ReceiveTimeout = 10000;
                c.GetStream().Write(packet, 0, packet.Length);
                var buf = new byte[256];
                int n = c.GetStream().Read(buf, 0, buf.Length);
                return n == 0 ? null : Encoding.ASCII.GetString(buf, 0, n);
            }
        }

        internal static byte[] BinPacket(string pass, byte[] data)
        {
            return Encoding.ASCII.GetBytes("##" + SERIAL + "@" + pass + "L" + BitConverter.ToString(BitConverter.GetBytes(data.Length)).Replace("-", "")
                + ":" + BitConverter.ToString(data).Replace("-", "") + "\r\n");
        }

        internal static byte[] SbinPacket(string pass, byte ack, byte[] data)
        {
            var p = new List<byte> { 0x24 };
            p.AddRange(BitConverter.GetBytes(20 + data.Length));
            p.AddRange(BitConverter.GetBytes(SERIAL));
            p.Add(0);
            p.Add(ack);
            p.AddRange(Encoding.ASCII.GetBytes(pass.PadRight(8, '\0')));
            p.AddRange(data);
            p.Add(0);
            return p.ToArray();
        }

        internal static string WeekFile(string dataDir, string ext)
        {
            var now = DateTime.UtcNow.Date;
            var monday = now.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            return Path.Combine(dataDir, SERIAL.ToString("D7"), SERIAL.ToString("D7") + "-" + monday.ToString("yyMMdd") + ext);
        }

        [Fact]
        public void Job1_DevicePacketsStoredInWeekFiles_WrongPasswordRefused()
        {
            int port = FreePort();
            var auth = new DataCollectorAuthenticatorATG(DBF, Log);
            ((IStartStop)auth).Start();
            var gsm = new DataCollectorGSM(IPAddress.Loopback, port, new IDeviceValidator[] { auth }, new IDataCollectorStore[] { new DataCollectorStoreDisk(Data, Log, false) }, Log);
            gsm.Start();
            try
            {
                Assert.Equal("DATA ACCEPT\r\n", Device(port, BinPacket(DEVICE_PASS, RECORDS.Take(12).ToArray())));
                Assert.Equal("DATA ACCEPT=7\r\n", Device(port, SbinPacket(DEVICE_PASS, 7, RECORDS.Take(16).ToArray())));
                Assert.Null(Device(port, BinPacket("wrong123", RECORDS.Take(12).ToArray())));
                Assert.Null(Device(port, SbinPacket("wrong123", 8, RECORDS.Take(16).ToArray())));

                Assert.Equal(RECORDS.Take(12), File.ReadAllBytes(WeekFile(Data, ".bin")));
                Assert.Equal(RECORDS.Take(16), File.ReadAllBytes(WeekFile(Data, ".sbin")));
            }
            finally { gsm.Stop(); ((IStartStop)auth).Stop(); }
        }

        [Fact]
        public async Task Job2_V3_DataToDisk_NextCallContinues()
        {
            int port = FreePort();
            string serverFile = AppendData("261207", RECORDS);
            var d3 = new Dispatcher3(port, DBF, Data, Log);
            d3.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.V3, "127.0.0.1", port, "", "");
                var request = loader.CreateRequest(SERIAL, DEVICE_PASS);
                var header = loader.GetDataHeader(request);
                Assert.Equal("071226", header.FileName);
                Assert.Equal(24, header.ServerFileLength);

                IDataWriter writer = new DataDiskWriter(Path.Combine(Dir, "out"), false, Log);
                var next = writer.Write(loader.GetData(new[] { request }).Single(), "");
                Assert.Equal("071226", next.lastFileName);
                Assert.Equal(24, next.lastFileLength);

                File.AppendAllText(serverFile, "0123456789AB");
                var data = loader.GetData(new[] { next }).Single();
                Assert.Equal(24, data.ClientFileLength);
                Assert.Equal(12, data.Data.Length);
                writer.Write(data, "");
                Assert.Equal(File.ReadAllBytes(serverFile), File.ReadAllBytes(Path.Combine(Dir, "out", "1234567", "1234567-261207.bin")));

                // a cancel stops the one request it meets; the async list is read before the task ends
                loader.CancelAsync();
                Assert.Throws<InvalidOperationException>(() => loader.GetDataHeader(request));
                var headers = await loader.GetDataHeaderAsync(new[] { request });
                d3.Stop();
                Assert.Equal(36, headers.Single().ServerFileLength);
            }
            finally { d3.Stop(); }
        }

        [Fact]
        public void Job3_V4_DevicesDataFilesUsers_ErrorsAsServerCodes()
        {
            int port = FreePort();
            AppendData("261207", RECORDS);
            AddUser("demo", "secret", "DisabledUser=0\r\nEnableUpload=1\r\n", SERIAL + ":" + DEVICE_PASS + "\r\n");
            Write(Path.Combine(Users, "demo", "Download", "readme.txt"), "hello");
            var d4 = new Dispatcher4(port, DBF, Users, Data, new DataInterceptorHonest(), "admin", "adminpass".hashPass(), Log);
            d4.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "demo", "secret");
                Assert.Equal(new[] { SERIAL }, loader.GetDeviceList().Items);
                var data = loader.GetData(new[] { loader.CreateRequest(SERIAL, "") }).Single();
                Assert.Equal(RECORDS, data.Data);
                Assert.Equal("071226", data.FileName);

                var item = loader.GetFileList().Items.Single();
                Assert.Equal("readme.txt", item.FileName);
                Assert.Equal("demo", item.User);
                Assert.Equal(5, item.Length);
                Assert.Equal("hello", Encoding.ASCII.GetString(loader.GetFile(item)));

                Assert.True(loader.PutFile(new[] { new RequestPutFile("up.txt", Encoding.ASCII.GetBytes("put")) }).Single().IsOK);
                Assert.Equal("put", File.ReadAllText(Path.Combine(Users, "demo", "Download", "up.txt")));

                var admin = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "admin", "adminpass");
                Assert.Equal(new[] { "demo" }, admin.GetUsers());
                Assert.Equal(new[] { SERIAL }, admin.GetUser("demo").Single().Serials);

                var wrong = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "demo", "bad");
                Assert.Equal(ServerErrorCode.AuthError, Assert.Throws<DataLoaderException>(() => wrong.GetDeviceList()).ErrorCode);
                Assert.Equal(ServerErrorCode.RequestCorrupted, Assert.Throws<DataLoaderException>(() => loader.PhotoMake(SERIAL, 1)).ErrorCode);
            }
            finally { d4.Stop(); }
        }

        [Fact]
        public void Job4_HTTP_DeviceListAndData_FromListing_NextCallFetchesOnlyNewBytes()
        {
            int port = FreePort();
            string serverFile = AppendData("261207", RECORDS);
            var web = new ListingServer(port, Data);
            web.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.HTTP_Anonymous, "127.0.0.1", port, "", "");
                Assert.Equal(new[] { SERIAL }, loader.GetDeviceList().Items);
                var data = loader.GetData(new[] { loader.CreateRequest(SERIAL, "") }).Single();
                Assert.Equal(RECORDS, data.Data);
                Assert.Equal("071226", data.FileName);

                IDataWriter writer = new DataDiskWriter(Path.Combine(Dir, "out"), false, Log);
                var next = writer.Write(data, "");
                File.AppendAllText(serverFile, "0123456789AB");
                data = loader.GetData(new[] { next }).Single();
                Assert.Equal(12, data.Data.Length);
                writer.Write(data, "");
                Assert.Equal(File.ReadAllBytes(serverFile), File.ReadAllBytes(Path.Combine(Dir, "out", "1234567", "1234567-261207.bin")));
            }
            finally { web.Stop(); }
        }

        [Fact]
        public void Job5_HttpDispatcher_FileListAsXml_FileDownloadOfListedFile()
        {
            int port = FreePort();
            AppendData("261207", RECORDS);
            AppendData("261214", RECORDS, ".sbin");
            var http = new HttpDispatcher(port, DBF, Data, Log);
            http.Start();
            try
            {
                string xml;
                using (var wc = new WebClient())
                    xml = wc.UploadString("http://127.0.0.1:" + port + "/FileList", "devices=" + SERIAL + ":" + DEVICE_PASS + "&from=261207");
                var device = XDocument.Parse(xml).Root.Element("device");
                Assert.Equal("1234567", device.Attribute("id").Value);
                Assert.Equal(new[] { "261214" }, device.Elements("file").Select(p => p.Attribute("date").Value));

                using (var wc = new WebClient())
                {
                    var bad = Assert.Throws<WebException>(() => wc.UploadData("http://127.0.0.1:" + port + "/FileDownload", Encoding.ASCII.GetBytes("date=261214")));
                    Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)bad.Response).StatusCode);
                    Assert.Equal(RECORDS, wc.UploadData("http://127.0.0.1:" + port + "/FileDownload", Encoding.ASCII.GetBytes("device=" + SERIAL + "&date=261214")));
                    Assert.Equal(RECORDS.Skip(20), wc.UploadData("http://127.0.0.1:" + port + "/FileDownload", Encoding.ASCII.GetBytes("device=" + SERIAL + "&date=261214&offset=20")));
                    var missing = Assert.Throws<WebException>(() => wc.UploadData("http://127.0.0.1:" + port + "/FileDownload", Encoding.ASCII.GetBytes("device=" + SERIAL + "&date=261221")));
                    Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
                }
            }
            finally { http.Stop(); }
        }

        [Fact]
        public void Job6_RecordSorter_PiecesIntoWeekFiles()
        {
            var sorter = new RecordSorter(Log, "unsorted");
            string deviceDir = Path.Combine(Data, SERIAL.ToString("D7"));
            string unsorted = sorter.FixDirectoryPath(deviceDir);
            var t1 = new DateTime(2024, 1, 2, 10, 0, 0, DateTimeKind.Utc);
            var t2 = new DateTime(2024, 1, 9, 10, 0, 0, DateTimeKind.Utc);
            var t3 = new DateTime(2024, 1, 3, 10, 0, 0, DateTimeKind.Utc);
            File.WriteAllBytes(Path.Combine(unsorted, "1234567-240101.sbin"), Sbin(t3).Concat(Sbin(t2)).ToArray());
            File.WriteAllBytes(Path.Combine(unsorted, "1234567-240108.sbin"), Sbin(t1));

            sorter.ResortBinariesAll(SERIAL, deviceDir, unsorted, Path.Combine(unsorted, "1234567-240108.sbin"));

            Assert.Equal(Sbin(t1).Concat(Sbin(t3)), File.ReadAllBytes(Path.Combine(deviceDir, "1234567-240101.sbin")));
            Assert.Equal(Sbin(t2), File.ReadAllBytes(Path.Combine(deviceDir, "1234567-240108.sbin")));
        }

        internal static byte[] Sbin(DateTime dt)
        {
            return BitConverter.GetBytes((uint)(dt - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds)
                .Concat(BitConverter.GetBytes(0x00000187u)).Concat(BitConverter.GetBytes(5u)).Concat(BitConverter.GetBytes(0u)).ToArray();
        }
    }
}
