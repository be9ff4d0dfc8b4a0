using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BrariNo;
using Xunit;

namespace KMLTests
{
    public class BrariNoTests : TempFolder
    {
        [Fact]
        public void CacheGetsOrCreatesWithLifetimeAndRemovesByPrefix()
        {
            ICustomMemoryCache cache = new CustomMemoryCache("kmltest");
            var calls = 0;
            Func<string> factory = () => "v" + ++calls;

            Assert.Equal("v1", cache.Get("car:1", factory, TimeSpan.FromMilliseconds(500)));
            Assert.Equal("v1", cache.Get("car:1", factory, TimeSpan.FromMilliseconds(500)));
            Thread.Sleep(1000);
            Assert.Equal("v2", cache.Get("car:1", factory, TimeSpan.FromMinutes(1)));
            cache.Get("car:2", factory, TimeSpan.FromMinutes(1));
            cache.Get("user:1", factory, TimeSpan.FromMinutes(1));

            cache.RemoveLikeThis("car:");

            Assert.Null(cache["car:1"]);
            Assert.Null(cache["car:2"]);
            Assert.Equal("v4", cache["user:1"]);
            Assert.Equal(5, cache.Get("number", () => 5, TimeSpan.FromMinutes(1)));
        }

        [Fact]
        public void CacheZeroLifetimeIsNotCachedAndAddOrUpdateKeepsExisting()
        {
            ICustomMemoryCache cache = new CustomMemoryCache("kmltest2");
            var calls = 0;

            cache.Get("a", () => "v" + ++calls, TimeSpan.Zero);
            Assert.Null(cache["a"]);
            Assert.Equal("x", cache.AddOrUpdate("b", k => Tuple.Create((object)"x", new System.Runtime.Caching.CacheItemPolicy())));
            Assert.Equal("x", cache.AddOrUpdate("b", k => Tuple.Create((object)"y", new System.Runtime.Caching.CacheItemPolicy())));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void QueueAndHashSetPassItemsBetweenThreads()
        {
            var queue = new BlockingQueue<int>();
            var set = new BlockingHashSet<string>();
            var got = new List<int>();
            var consumer = new Thread(() => { for (var i = 0; i < 3; i++) got.Add(queue.Dequeue()); });
            consumer.Start();
            var producer = new Thread(() => { set.Set("A"); set.Set("A"); set.Set("B"); });

            Thread.Sleep(200);
            queue.Enqueue(1);
            queue.Enqueue(2);
            queue.Enqueue(3);
            producer.Start();
            Assert.True(producer.Join(5000));
            var fromSet = new[] { set.Get(), set.Get() };

            Assert.True(consumer.Join(5000));
            Assert.Equal(new[] { 1, 2, 3 }, got);
            Assert.Equal(0, queue.Count);
            Assert.Equal(new[] { "A", "B" }, fromSet.OrderBy(p => p));
            Assert.False(set.Any());
        }

        [Fact]
        public void StopReleasesWaitingReaders()
        {
            var queue = new BlockingQueue<string>();
            var set = new BlockingHashSet<string>();
            string fromQueue = "x", fromSet = "x";
            var readers = new[] { new Thread(() => fromQueue = queue.Dequeue()), new Thread(() => fromSet = set.Get()) };
            foreach (var t in readers) t.Start();
            Thread.Sleep(200);

            queue.Stop();
            set.Stop();

            Assert.True(readers.All(t => t.Join(5000)));
            Assert.Null(fromQueue);
            Assert.Null(fromSet);
            Assert.False(queue.Enqueue("y"));
            Assert.False(set.Set("y"));
        }

        [Fact]
        public void DeviceBySerialGivesFamily()
        {
            Assert.Equal(DeviceType.GSM, DeviceBySerial.Get(123456));
            Assert.Equal(DeviceType.Info_TFTGSM, DeviceBySerial.Get(4150000));
            Assert.Equal(DeviceType.Mobile, DeviceBySerial.Get(5300000));
            Assert.Equal(DeviceType.External_Reserved, DeviceBySerial.Get(8030000));
            Assert.Equal(DeviceType.Unknown, DeviceBySerial.Get(0));
            Assert.Equal("AutoGRAPH Navigator (CE+GSM)", DeviceBySerial.DeviceTypes[DeviceBySerial.Get(5950000)]);
        }

        static string MakeUser(string usersDir, string name, string settings, string dbf, string billing)
        {
            var dir = Path.Combine(usersDir, name);
            foreach (var sub in new[] { "Users", "DBF", "Billing" })
                Directory.CreateDirectory(Path.Combine(dir, sub));
            File.WriteAllText(Path.Combine(dir, "UserSettings.ini"), "[Settings]\r\n" + settings);
            File.WriteAllText(Path.Combine(dir, "DBF", "cars.atg"), dbf);
            File.WriteAllText(Path.Combine(dir, "Billing", "cars.atg"), billing);
            return Path.Combine(dir, "Users");
        }

        static string PassHash(string pass)
        {
            var hash = SHA1.Create().ComputeHash(Encoding.Unicode.GetBytes(pass));
            return string.Concat(Enumerable.Range(0, 5).Select(i => BitConverter.ToInt32(hash, i * 4).ToString("X8")));
        }

        [Fact]
        public void ServerUserReadsSettingsAndChecksPassword()
        {
            var users = Path.Combine(Dir, "Users");
            MakeUser(users, "main", "DisabledUser=0\r\nIsAdmin=1\r\nValidTo=86400\r\nPassHash=" + PassHash("secret") + "\r\n\r\n[Client]\r\nDisabledUser=0",
                "100001:Car 1\r\n100002:Car 2\r\n100001:again\r\nnot a device\r\n", "100001:Car 1\r\n");

            var user = new AGServerUser(users, "main");

            Assert.True(user.Enabled);
            Assert.True(user.IsAdmin);
            Assert.False(user.EnableUpload);
            Assert.Null(user.ValidFromUTC);
            Assert.Equal(new DateTime(2000, 1, 2, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(), user.ValidToUTC);
            Assert.Equal(new[] { 100001, 100002 }, user.Devices);
            Assert.True(user.IsPassValid("secret"));
            Assert.False(user.IsPassValid("Secret"));
        }

        [Fact]
        public void NestedUserWithAllDevicesGetsParentBilling()
        {
            var users = Path.Combine(Dir, "Users");
            var subUsers = MakeUser(users, "main", "DisabledUser=0", "100001:a\r\n100002:b\r\n", "100002:b\r\n");
            MakeUser(subUsers, "sub", "DisabledUser=1\r\nEnableAllDevices=1", "", "");

            var user = new AGServerUserLoader(users, "sub@main", Path.Combine(Dir, "DBF")).ServerUser;

            Assert.Equal("sub", user.UserName);
            Assert.False(user.Enabled);
            Assert.Equal(new[] { 100002 }, user.Devices);
        }
    }
}
