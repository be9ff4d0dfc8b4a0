using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BrariNo;
using DataLoader;
using DataServer;
using Xunit;
using static Tests.DataLoader.DataLoaderJobsTests;
using static Tests.DataLoader.DataLoaderRulesTests;

namespace Tests.DataLoader
{
    /// <summary>The server parts on requests in pieces, short requests, clients gone before accept, locked files; other users' folders</summary>
    public class DataServerTests : Servers
    {
        sealed class Monitor : IDataCollectorMonitor
        {
            internal int Connected;
            void IDataCollectorMonitor.OnConnected(DataCollectorBase source, int serial) { Connected++; }
            void IDataCollectorMonitor.OnDisconnected(DataCollectorBase source, int serial) { }
            void IDataCollectorMonitor.OnPacket(DataCollectorBase source, BlockItem block) { }
            void IDataCollectorMonitor.OnConfigChanged(DataCollectorBase source, int serial, string data) { }
            void IDataCollectorMonitor.OnMessage(DataCollectorBase source, int serial, string data) { }
            void IDataCollectorMonitor.OnStart(DataCollectorBase source) { }
            void IDataCollectorMonitor.OnStop(DataCollectorBase source) { }
        }

        static byte[] Bytes(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>Clients that connect and reset at once, before the server has taken them</summary>
        static void ResetClients(int port)
        {
            for (int i = 0; i < 20; i++)
                using (var c = new TcpClient("127.0.0.1", port))
                    c.LingerState = new LingerOption(true, 0);
        }

        /// <summary>Sends the parts with a pause between them; returns the whole answer up to the server's close</summary>
        static byte[] Request(int port, params byte[][] parts)
        {
            using (var c = new TcpClient("127.0.0.1", port))
            {
                c.ReceiveTimeout = 10000;
                c.NoDelay = true;
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) Thread.Sleep(200);
                    c.GetStream().Write(parts[i], 0, parts[i].Length);
                }
                var ms = new MemoryStream();
                c.GetStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>V3 header request that declares count devices and carries one</summary>
        static byte[] V3Headers(int count)
        {
            var device = Bytes(BitConverter.GetBytes(0), BitConverter.GetBytes(SERIAL), Encoding.ASCII.GetBytes(DEVICE_PASS), Encoding.ASCII.GetBytes("??????"), BitConverter.GetBytes(0));
            return Bytes(BitConverter.GetBytes(10 + device.Length), BitConverter.GetBytes((ushort)1), BitConverter.GetBytes(count), device);
        }

        [Fact]
        public void Gsm_BinDeviceConnectsOnce_MessageAcked_ClientsGoneBeforeAcceptDoNotStopIt()
        {
            int port = FreePort();
            var auth = new DataCollectorAuthenticatorATG(DBF, Log);
            ((IStartStop)auth).Start();
            var monitor = new Monitor();
            var gsm = new DataCollectorGSM(IPAddress.Loopback, port, new IDeviceValidator[] { auth }, new IDataCollectorStore[] { new DataCollectorStoreDisk(Data, Log, false) }, Log, monitor);
            gsm.Start();
            try
            {
                using (var c = new TcpClient("127.0.0.1", port))
                {
                    c.ReceiveTimeout = 10000;
                    var s = c.GetStream();
                    Assert.Equal("DATA ACCEPT\r\n", Exchange(s, BinPacket(DEVICE_PASS, new byte[12])));
                    Assert.Equal("DATA ACCEPT\r\n", Exchange(s, BinPacket(DEVICE_PASS, Enumerable.Repeat((byte)1, 12).ToArray())));
                    var message = SbinPacket(DEVICE_PASS, 3, Encoding.ASCII.GetBytes("hello"));
                    message[9] = 1;
                    Assert.Equal("DATA ACCEPT=3\r\n", Exchange(s, message));
                }
                Assert.Equal(1, monitor.Connected);

                ResetClients(port);
                Assert.Equal("DATA ACCEPT\r\n", Device(port, BinPacket(DEVICE_PASS, new byte[12])));
            }
            finally { gsm.Stop(); ((IStartStop)auth).Stop(); }
        }

        [Fact]
        public void Gsm_BufferedStoreKeepsPacketOrder_QueuedStoreWritesAfterLockedFile()
        {
            int port = FreePort();
            var auth = new DataCollectorAuthenticatorATG(DBF, Log);
            ((IStartStop)auth).Start();
            var stores = new IDataCollectorStore[] { new DataCollectorStoreDiskBuffered(Data, Log, TimeSpan.FromMinutes(10)), new DataCollectorStoreDisk(Path.Combine(Dir, "queued"), Log, true) };
            var gsm = new DataCollectorGSM(IPAddress.Loopback, port, new IDeviceValidator[] { auth }, stores, Log);
            gsm.Start();
            string queuedFile = WeekFile(Path.Combine(Dir, "queued"), ".sbin");
            Func<byte, byte[]> data = b => Enumerable.Repeat(b, 16).ToArray();
            try
            {
                using (var c = new TcpClient("127.0.0.1", port))
                {
                    c.ReceiveTimeout = 10000;
                    var s = c.GetStream();
                    using (new FileStream(Servers.Write(queuedFile, ""), FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        Assert.Equal("DATA ACCEPT=1\r\n", Exchange(s, SbinPacket(DEVICE_PASS, 1, data(1))));
                        Thread.Sleep(1500);
                    }
                    Assert.Equal("DATA ACCEPT=2\r\n", Exchange(s, SbinPacket(DEVICE_PASS, 2, data(2))));
                    Assert.Equal("DATA ACCEPT=3\r\n", Exchange(s, SbinPacket(DEVICE_PASS, 3, data(3))));
                }
                for (int i = 0; i < 50 && new FileInfo(queuedFile).Length < 48; i++)
                    Thread.Sleep(100);
            }
            finally { gsm.Stop(); ((IStartStop)auth).Stop(); }
            Assert.Equal(Bytes(data(1), data(2), data(3)), File.ReadAllBytes(WeekFile(Data, ".sbin")));
            Assert.Equal(Bytes(data(1), data(2), data(3)), File.ReadAllBytes(queuedFile));
        }

        [Fact]
        public void V3_RequestInPieces_ShortRequestClosed_ClientsGoneBeforeAcceptDoNotStopIt()
        {
            int port = FreePort();
            AppendData("261207", new byte[24]);
            var d3 = new Dispatcher3(port, DBF, Data, Log);
            d3.Start();
            try
            {
                var request = V3Headers(1);
                // answer: [length][type][count][headers]
                Assert.Equal(1, BitConverter.ToInt32(Request(port, request.Take(10).ToArray(), request.Skip(10).ToArray()), 6));
                Assert.Empty(Request(port, V3Headers(2)));
                ResetClients(port);
                Assert.Equal(1, BitConverter.ToInt32(Request(port, request), 6));
            }
            finally { d3.Stop(); }
        }

        [Fact]
        public void V4_OtherUsersFoldersOnlyForAdmin_LargeUpload_PutAnswerSize_SettingsOfUnknownUser()
        {
            int port = FreePort();
            AddUser("demo", "secret", "DisabledUser=0\r\n", SERIAL + ":" + DEVICE_PASS + "\r\n");
            AddUser("other", "secret", "DisabledUser=0\r\n", "7654321:pass4321\r\n");
            Write(Path.Combine(Users, "other", "Download", "notes.txt"), "notes");
            var d4 = new Dispatcher4(port, DBF, Users, Data, new DataInterceptorHonest(), "admin", "adminpass".hashPass(), Log);
            d4.Start();
            try
            {
                var demo = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "demo", "secret");
                Assert.Empty(demo.GetDeviceList("other").Items);
                Assert.Empty(demo.GetFileList("other").Items);
                Assert.Empty(demo.GetFile("other", "notes.txt", 0));
                Assert.False(demo.PutFile(new[] { new RequestPutFile("other", "up.txt", new byte[] { 1 }) }).Single().IsOK);
                Assert.False(File.Exists(Path.Combine(Users, "other", "Download", "up.txt")));
                Assert.Equal(new[] { SERIAL }, demo.GetDeviceList("demo").Items);

                var admin = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "admin", "adminpass");
                Assert.Equal(new[] { 7654321 }, admin.GetDeviceList("other").Items);
                Assert.Equal("notes", Encoding.ASCII.GetString(admin.GetFile("other", "notes.txt", 0)));
                var large = Enumerable.Range(0, 1 << 20).Select(i => (byte)(i / 7)).ToArray();
                Assert.True(admin.PutFile(new[] { new RequestPutFile("other", "large.bin", large) }).Single().IsOK);
                Assert.Equal(large, File.ReadAllBytes(Path.Combine(Users, "other", "Download", "large.bin")));
                Assert.Empty(admin.GetUser("nobody").Single().Serials);

                // put answer entry: [size][user length:2][user][name:256][offset][length][flags]
                var login = Encoding.Unicode.GetBytes("demo");
                var body = Bytes(BitConverter.GetBytes((ushort)0x84), BitConverter.GetBytes((short)login.Length), login, "secret".hashPass(), BitConverter.GetBytes(1),
                    new RequestPutFile("demo", "up.txt", new byte[] { 1 }).ToRequest(), new byte[] { 1 });
                var answer = Request(port, Bytes(BitConverter.GetBytes(4 + body.Length), body));
                Assert.Equal(1, BitConverter.ToInt32(answer, 10));
                Assert.Equal(answer.Length - 14, BitConverter.ToInt32(answer, 14));
            }
            finally { d4.Stop(); }
        }
    }
}
