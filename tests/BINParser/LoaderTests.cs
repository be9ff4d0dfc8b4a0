using System;
using System.IO;
using System.Linq;
using BINParser;
using Xunit;
using static Tests.BINParser.BinFiles;

namespace Tests.BINParser
{
    public class LoaderTests
    {
        static DateTime T(int day, int hour, int minute = 0)
        {
            return new DateTime(2024, 1, day, hour, minute, 0, DateTimeKind.Utc);
        }

        [Fact]
        public void ReadFilesReturnsRecordsOfRangeInTimeOrder()
        {
            string root = TempDir();
            string dir = Path.Combine(root, "0012345");
            Write(dir, "0012345-240101.bin", Main(T(2, 10), 55.75, 37.61), Main(T(3, 8), 55.76, 37.62), Main(T(7, 23), 55.77, 37.63));
            Write(dir, "0012345-240108.bin", Main(T(8, 1), 55.78, 37.64), Main(T(10, 5), 55.79, 37.65));
            Write(dir, "0012345-240101.sbin", SBIN(T(5, 12), RecordType.Guard, 1, 0));
            Write(Path.Combine(root, "0099999"), "0099999-240101.bin", Main(T(4, 1), 1, 1));

            var list = AbstractLoader.ReadFiles<DeviceRecord>(new[] { root }, 12345, null, T(3, 0), T(9, 0)).ToList();

            Assert.Equal(new[] { T(3, 8), T(5, 12), T(7, 23), T(8, 1) }, list.Select(p => p.DT));
            Assert.IsType<DeviceGuardRecord>(list[1]);
            Assert.Equal(55.78, ((DeviceMainRecord)list[3]).Lattitude, 5);
        }

        [Fact]
        public void LoaderByFileNameParsesFileBufferAndLastRecords()
        {
            string dir = TempDir();
            string bin = Write(dir, "0012345-240101.bin", Main(T(2, 10), 55.751234, -37.61, InputFlags.PMain | InputFlags.I2, 3), Motion(T(2, 10), 62.5, 270),
                Main(T(2, 11), 55.76, 37.62));
            string sbin = Write(dir, "0012345-240101.sbin",
                SBIN(T(2, 10), RecordType.Guard, 2 | ((uint)GuardFlags.HoodOpen << 8), 7, InputFlags.PMain),
                SBIN(T(2, 11), RecordType.WheelPressure, 3 | (5 << 4) | (85 << 8) | ((uint)WheelPressureAlert.LowPressure << 16), BitConverter.ToUInt32(BitConverter.GetBytes(7.5f), 0)));

            var items = AbstractLoader.LoaderByFileName(bin).Items;
            var main = Assert.IsType<DeviceMainRecord>(items[0]);
            Assert.Equal(55.751234, main.Lattitude, 4);
            Assert.Equal(-37.61, main.Longitude, 4);
            Assert.Equal(InputFlags.PMain | InputFlags.I2, main.Inputs);
            Assert.Equal(3, main.HDOP);
            Assert.True(main.TimeValid);
            Assert.Equal(62.5, main.Speed);
            Assert.Equal(270, main.Azimuth);
            Assert.Equal(T(2, 10), main.DT);
            Assert.Same(main, items[1].MainRecord);
            Assert.Equal(main.Inputs, items[1].Inputs);

            var fromBuffer = AbstractLoader.LoaderByFileName(sbin, new MemoryStream(File.ReadAllBytes(sbin))).Items;
            var guard = Assert.IsType<DeviceGuardRecord>(fromBuffer[0]);
            Assert.Equal(GuardState.OpenedFromTrinket, guard.State);
            Assert.Equal(GuardFlags.HoodOpen, guard.Flags);
            Assert.Equal(7u, guard.Errors);
            Assert.Equal(InputFlags.PMain, guard.Inputs);
            var wheel = Assert.IsType<DeviceWheelPressureRecord>(fromBuffer[1]);
            Assert.Equal(3, wheel.Wheel);
            Assert.Equal(5, wheel.Axle);
            Assert.Equal(30, wheel.Temperature);
            Assert.Equal(WheelPressureAlert.LowPressure, wheel.Alerts);
            Assert.Equal(7.5, wheel.Pressure);
            Assert.Equal(T(2, 11), wheel.DT);

            var last = AbstractLoader.LoaderByFileName(bin, 2).Items;
            Assert.Equal(2, last.Count);
            Assert.IsType<DeviceMotionRecord>(last[0]);
            Assert.Equal(T(2, 11), last[1].DT);
        }

        [Fact]
        public void ToSBINAndWriteEntireRecordRoundTrip()
        {
            string dir = TempDir();
            byte[] bin = Main(T(2, 10), 55.75, 37.61).Concat(Motion(T(2, 10), 10, 90)).ToArray();
            byte[] sbin = SBIN(T(2, 10), RecordType.NumericParam, (uint)NumericParamType.SignalLevel, 77, InputFlags.I1)
                .Concat(SBIN(T(2, 11), RecordType.Guard, 1, 0)).ToArray();
            foreach (var pair in new[] { Tuple.Create("0012345-240101.bin", bin), Tuple.Create("0012345-240101.sbin", sbin) })
            {
                var ms = new MemoryStream();
                foreach (var r in AbstractLoader.LoaderByFileName(pair.Item1, new MemoryStream(pair.Item2)).Items)
                    r.WriteEntireRecord(ms);
                Assert.Equal(pair.Item2, ms.ToArray());
            }
            var numeric = AbstractLoader.LoaderByFileName("0012345-240101.sbin", new MemoryStream(sbin)).Items[0];
            Assert.Equal(sbin.Take(16), numeric.ToSBIN());

            var header = DeviceLongRecordHeader.FromData(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, LongRecordDataType.SkywaveData, T(3, 4)).ToList();
            var written = header.SelectMany(p => p.ToSBIN()).ToArray();
            var back = AbstractLoader.LoaderByFileName("x-240101.sbin", new MemoryStream(written)).Items;
            var h = Assert.IsType<DeviceLongRecordHeader>(back[0]);
            Assert.Equal(2, h.RecordCount);
            Assert.Equal(12, h.TotalLength);
            Assert.Equal(new byte[] { 7, 0, 0, 0, 0, 0 }, Assert.IsType<DeviceLongRecordBody>(back[2]).Data);
            Assert.All(back, p => Assert.Equal(T(3, 4), p.DT));
        }

        [Fact]
        public void SbinCanRecordsDecodeTheirFields()
        {
            byte[] sbin = new[] {
                SBIN(T(2, 10), RecordType.CANErrors, 0x2345 | (3 << 16) | (1 << 21), 5 << 16 | 4),
                SBIN(T(2, 11), RecordType.PalesseFlags, 0xABCDEF, 0x12345678),
                SBIN(T(2, 12), RecordType.CANAdditional, 0x2620, 0xFFFFFF),
                SBIN(T(2, 13), RecordType.CANMode, 150 | (1 << 8) | (90 << 16), 135 | (560 << 8) | ((uint)CANCruiseState.Set << 29)) }
                .SelectMany(p => p).ToArray();
            var items = AbstractLoader.LoaderByFileName("0012345-240101.sbin", new MemoryStream(sbin)).Items;

            var error = Assert.IsType<DeviceCANErrorRecord>(items[0]);
            Assert.Equal(0x12345, error.SPN);
            Assert.Equal(3, error.FMI);
            Assert.Equal(5, error.OC);
            Assert.False(error.IsActive);
            Assert.Equal(0x12345678ABCDEF, Assert.IsType<DeviceCANFlagsRecord>(items[1]).Value);
            var additional = Assert.IsType<DeviceCANAdditionalRecord>(items[2]);
            Assert.Equal(32, additional.AirTemp.Value, 5);
            Assert.Null(additional.Rotation);
            Assert.Null(additional.MotorLoading);
            var mode = Assert.IsType<DeviceCANModeRecord>(items[3]);
            Assert.Equal(25, mode.TorquePercent);
            Assert.Equal(90, mode.CruiseSpeed);
            Assert.Equal(CANCruiseState.Set, mode.CruiseState);
            Assert.Equal(10, mode.FrictionPercent);
            Assert.Equal(28, mode.BatteryVoltage, 5);
        }

        [Fact]
        public void BinRecordOfThisYearForDeviceAbove21999ReadsBackWithThisYear()
        {
            var now = DateTime.UtcNow.Date.AddHours(10);
            var record = AbstractLoader.LoaderByFileName("1234567-" + now.ToString("yyMMdd") + ".bin", new MemoryStream(Main(now, 55.75, 37.61))).Items.Single();
            Assert.Equal(now, record.DT);
        }

        [Fact]
        public void BinLoaderFiltersByTimeTypeAndCoordinates()
        {
            byte[] data = new[] {
                Main(T(2, 9), 55.75, 37.61), Main(T(2, 10), 150, 37.61),
                Typed(T(2, 11), RecordType.Wire1_Temperature1234, 25 | (0x80 << 8) | (0xF6 << 16), 3),
                Typed(T(2, 12), RecordType.CANEvent, (uint)EventType.NewPhoto | (2 << 8) | ((uint)EventPhotoReason.ByRequest << 16), 0),
                Main(T(2, 13), 55.75, 37.61) }.SelectMany(p => p).ToArray();
            Func<LoaderParams, AbstractLoader> load = p => new BINLoader(new MemoryStream(data), p);

            var all = load(new LoaderParams("0012345-240101.bin")).Items;
            Assert.Equal(new[] { RecordType.Main, RecordType.Unknown, RecordType.Wire1_Temperature1234, RecordType.CANEvent, RecordType.Main },
                all.Select(p => p.TypeId).ToArray());
            var temp = (DeviceTempSensorRecord)all[2];
            Assert.Equal(new double?[] { 25, null, -10, 3 }, temp.Values.Select(p => p.Value));
            var ev = (DeviceEventRecord)all[3];
            Assert.Equal(EventType.NewPhoto, ev.EventId);
            Assert.Equal(2, ev.CameraNum);
            Assert.Equal(EventPhotoReason.ByRequest, ev.PhotoReason);
            Assert.Equal(T(2, 12), ev.PhotoDT);

            var ranged = load(new LoaderParams("0012345-240101.bin") { SD = T(2, 10), ED = T(2, 11, 30) }).Items;
            Assert.Equal(new[] { RecordType.Unknown, RecordType.Wire1_Temperature1234 }, ranged.Select(p => p.TypeId).ToArray());
            var mains = load(new LoaderParams("0012345-240101.bin") { OnlyTypes = RecordType.Main }).Items;
            Assert.Equal(2, mains.Count);
            Assert.Equal(2, load(new LoaderParams("0012345-240101.bin") { RequiredCount = 2 }).Items.Count);
            Assert.Equal(2023, load(new LoaderParams("0012345-230101.bin")).Items[0].DT.Year);
        }
    }
}
