using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BrariNo;
using DataLoader;
using DataServer;
using IISListing;
using Xunit;
using static Tests.DataLoader.DataLoaderJobsTests;

namespace Tests.DataLoader
{
    public class DataLoaderRulesTests : Servers
    {
        internal static string Exchange(NetworkStream s, byte[] packet)
        {
            s.Write(packet, 0, packet.Length);
            var buf = new byte[256];
            return Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length));
        }

        [Fact]
        public void Gsm_DuplicateAckedNotStored_QueuedCommandReplacesAck_ConfigLogged()
        {
            int port = FreePort();
            var auth = new DataCollectorAuthenticatorATG(DBF, Log);
            ((IStartStop)auth).Start();
            var gsm = new DataCollectorGSM(IPAddress.Loopback, port, new IDeviceValidator[] { auth }, new IDataCollectorStore[] { new DataCollectorStoreDisk(Data, Log, false) }, Log);
            gsm.Start();
            try
            {
                using (var c = new TcpClient("127.0.0.1", port))
                {
                    c.ReceiveTimeout = 10000;
                    var s = c.GetStream();
                    var first = SbinPacket(DEVICE_PASS, 1, Enumerable.Repeat((byte)1, 16).ToArray());
                    Assert.Equal("DATA ACCEPT=1\r\n", Exchange(s, first));
                    Assert.Equal("DATA ACCEPT=1\r\n", Exchange(s, first));
                    gsm.CommandSend(SERIAL, "SETUP");
                    Assert.StartsWith("SETUP;\r\n", Exchange(s, SbinPacket(DEVICE_PASS, 2, Enumerable.Repeat((byte)2, 16).ToArray())));
                    Assert.Equal("CONF ACCEPT\r\n", Exchange(s, Encoding.ASCII.GetBytes("@@1234567@pass1234L5:hello\r\n")));
                }
                Assert.Equal(Enumerable.Repeat((byte)1, 16).Concat(Enumerable.Repeat((byte)2, 16)), File.ReadAllBytes(WeekFile(Data, ".sbin")));
                // the server answers CONF ACCEPT before it writes the config log
                for (int i = 0; i < 50 && !File.Exists(WeekFile(Data, ".txt")); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains("@@1234567@pass1234L5:hello", File.ReadAllText(WeekFile(Data, ".txt")));
            }
            finally { gsm.Stop(); ((IStartStop)auth).Stop(); }
        }

        [Fact]
        public void V3_EveryWeekFileInOrder_WrongDevicePasswordNoData()
        {
            int port = FreePort();
            AppendData("261207", new byte[24]);
            AppendData("261214", new byte[12]);
            AppendData("261130", new byte[12]);
            AppendData("261123", new byte[12]);
            var d3 = new Dispatcher3(port, DBF, Data, Log);
            d3.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.V3, "127.0.0.1", port, "", "");
                var names = new List<string>();
                var request = loader.CreateRequest(SERIAL, DEVICE_PASS);
                ResponseData data;
                while ((data = loader.GetData(new[] { request }).Single()).IsSuccess)
                {
                    Assert.Equal(0, data.ClientFileLength);
                    names.Add(data.FileName);
                    request = loader.CreateRequest(SERIAL, DEVICE_PASS, data.FileName, data.ServerFileLength);
                }
                Assert.Equal(new[] { "231126", "301126", "071226", "141226" }, names);

                var refused = loader.GetData(new[] { loader.CreateRequest(SERIAL, "wrong123") }).Single();
                Assert.False(refused.IsSuccess);
                Assert.Empty(refused.Data);
            }
            finally { d3.Stop(); }
        }

        [Fact]
        public void V4_BillingBlocksDevice_DisabledUserDenied_UserListOnlyForAdmin()
        {
            int port = FreePort();
            AppendData("261207", new byte[24]);
            AppendData("261214", new byte[12]);
            Directory.CreateDirectory(Path.Combine(Data, "7654321"));
            File.WriteAllBytes(Path.Combine(Data, "7654321", "7654321-261207.bin"), new byte[12]);
            AddUser("demo", "secret", "DisabledUser=0\r\n", "1234567:pass1234\r\n7654321:pass4321\r\n");
            Write(Path.Combine(Users, "demo", "Billing", "off.atg"), "7654321:pass4321\r\n");
            AddUser("off", "secret", "", "1234567:pass1234\r\n");
            var d4 = new Dispatcher4(port, DBF, Users, Data, new DataInterceptorHonest(), "admin", "adminpass".hashPass(), Log);
            d4.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "demo", "secret");
                Assert.Equal(new[] { SERIAL }, loader.GetDeviceList().Items);
                var headers = loader.GetDataHeader(new[] { loader.CreateRequest(SERIAL, ""), loader.CreateRequest(7654321, "") }).ToArray();
                Assert.True(headers[0].Flags.HasFlag(ServerFlags.MoreFilesExists));
                Assert.Equal("071226", headers[0].FileName);
                Assert.Equal(7654321, headers[1].ID);
                Assert.False(headers[1].IsSuccess);

                Assert.Equal(ServerErrorCode.AccessDenied, Assert.Throws<DataLoaderException>(() => loader.GetUsers()).ErrorCode);
                var off = DataLoaderFactory.Create(ServerVersion.V4, "127.0.0.1", port, "off", "secret");
                Assert.Equal(ServerErrorCode.AccessDenied, Assert.Throws<DataLoaderException>(() => off.GetDeviceList()).ErrorCode);
            }
            finally { d4.Stop(); }
        }

        [Fact]
        public void Http_DeviceWithoutFolder_NotAllowed()
        {
            int port = FreePort();
            var web = new ListingServer(port, Data);
            web.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.HTTP_Anonymous, "127.0.0.1", port, "", "");
                var data = loader.GetData(new[] { loader.CreateRequest(SERIAL, "") }).Single();
                Assert.Equal(ServerFlags.NotAllowed, data.Flags);
            }
            finally { web.Stop(); }
        }
    }
}
