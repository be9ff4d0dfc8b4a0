using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DataLoader;
using IISListing;
using Xunit;

namespace Tests.DataLoader
{
    public class DataLoaderClientTests : Servers
    {
        [Fact]
        public async Task Http_MoreFilesFlag_AsyncHeadersReadBeforeReturn()
        {
            int port = FreePort();
            AppendData("261207", new byte[12]);
            AppendData("261214", new byte[12]);
            var web = new ListingServer(port, Data);
            web.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.HTTP_Anonymous, "127.0.0.1", port, "", "");
                var headers = await loader.GetDataHeaderAsync(new[] { loader.CreateRequest(SERIAL, "") });
                web.Stop();
                var header = headers.Single();
                Assert.Equal("071226", header.FileName);
                Assert.Equal(ServerFlags.MultipleFiles, header.Flags);
            }
            finally { web.Stop(); }
        }

        [Fact]
        public void Http_NoServer_LoaderException()
        {
            var loader = DataLoaderFactory.Create(ServerVersion.HTTP_Anonymous, "127.0.0.1", FreePort(), "", "");
            Assert.Throws<DataLoaderException>(() => loader.GetDeviceList());
            Assert.Throws<DataLoaderException>(() => loader.GetData(new[] { loader.CreateRequest(SERIAL, "") }).ToArray());
        }

        [Fact]
        public void HttpToDisk_FileGrowsWhileFetched_CompletionCallbackFails_NoByteTwice()
        {
            int port = FreePort();
            string serverFile = AppendData("261207", new byte[12]);
            var web = new ListingServer(port, Data);
            web.Start();
            try
            {
                var loader = DataLoaderFactory.Create(ServerVersion.HTTP_Anonymous, "127.0.0.1", port, "", "");
                IDataWriter writer = new DataDiskWriter(Path.Combine(Dir, "out"), false, Log);
                writer.WriteCompleted = (serial, dir, file, buff) => { throw new IOException("callback failed"); };
                // the device sends 12 bytes more after each listing
                FileProgressDelegate grow = (file, serial, received, total, tag) =>
                {
                    if (received == 0) File.AppendAllText(serverFile, "0123456789AB");
                    return true;
                };
                var request = loader.CreateRequest(SERIAL, "");
                for (int i = 0; i < 2; i++)
                    request = writer.Write(loader.GetData(new[] { request }, null, grow).Single(), "");
                Assert.Equal(File.ReadAllBytes(serverFile).Take(24), File.ReadAllBytes(Path.Combine(Dir, "out", "1234567", "1234567-261207.bin")));
            }
            finally { web.Stop(); }
        }
    }
}
