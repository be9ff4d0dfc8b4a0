using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BINParser;
using Tests.BINParser;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    /// <summary>Rules the notification jobs rest on: trip flag from .route, enable masks and alert masks, .chp reload.</summary>
    [Collection("ZalreZo")]
    public class NotifyRulesTests
    {
        static void Set(CarGRParams car, CS.NotifiesEnum type, int condId, string file = "")
        {
            ProgramRun.UI(() => { car.SetParams(type.ToString(), CS.NotifiesEnum.NT_Priem, condId, 0, 0, -273, -273, -273, file, 0, "0", true); return 0; });
        }

        static void Sensor(CarGRParams car, DateTime t, InputFlags inputs)
        {
            ProgramRun.Append(car, ".bin", BinFiles.Main(t, 0, 0, inputs, 0));
        }

        [Fact]
        public void OffTripChangesAreNeitherStoredNorAlerted()
        {
            var car = ProgramRun.NewCar();
            Set(car, CS.NotifiesEnum.NT_Sens1, 2);
            ProgramRun.UI(() => car.sens1 = true);
            string route = Path.Combine(ProgramRun.Data, car.CarDevice.ToString("D7"), car.CarDevice.ToString("D7") + ".route");
            var t = ProgramRun.Now().AddMinutes(-1);
            Sensor(car, t, InputFlags.PMain);
            File.WriteAllBytes(route, new byte[16]);
            Assert.True(ProgramRun.Wait(() => !car.OnTrip));
            Sensor(car, t.AddSeconds(1), InputFlags.PMain | InputFlags.I1);
            Thread.Sleep(3000);
            Assert.Empty(ProgramRun.Rows(car));
            Assert.Empty(ProgramRun.Alerts(car));

            File.WriteAllBytes(route, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0 });
            Assert.True(ProgramRun.Wait(() => car.OnTrip));
            Sensor(car, t.AddSeconds(2), InputFlags.PMain);
            Assert.Equal("Отключение датчика 1", ProgramRun.WaitRows(car, 1).Single()["Message"]);
        }

        [Fact]
        public void DisabledTypeAndAlertsOutsideTheMaskRaiseNothing()
        {
            var car = ProgramRun.NewCar();
            Set(car, CS.NotifiesEnum.NT_Sens1, 2);
            Set(car, CS.NotifiesEnum.NT_Pressure, (int)(WheelPressureAlert.LowPressure | WheelPressureAlert.HighAirLeak));
            ProgramRun.UI(() => car.pressure = true);
            var t = ProgramRun.Now().AddMinutes(-1);
            Func<int, uint, byte[]> wheel = (s, alerts) => BinFiles.SBIN(t.AddSeconds(s), RecordType.WheelPressure, 0x01 | 90 << 8 | alerts << 16, 0, InputFlags.PMain | (InputFlags)(s % 2));
            ProgramRun.Append(car, ".sbin", wheel(0, 0), wheel(1, (uint)WheelPressureAlert.HighTemperature), wheel(2, 0));
            Thread.Sleep(3000);
            Assert.Empty(ProgramRun.Rows(car));

            ProgramRun.Append(car, ".sbin", wheel(3, (uint)(WheelPressureAlert.HighAirLeak | WheelPressureAlert.HighTemperature)));
            Assert.Equal("Ось: 1, Колесо: 2, Предупр.: высокая темп., сильная утечка, P: " + 0.0.ToString("F1") + "бар, T: 35C°", ProgramRun.WaitRows(car, 1).Single()["Message"]);
        }

        [Fact]
        public void ChangedZoneFileIsReloaded()
        {
            var car = ProgramRun.NewCar();
            string chp = Path.Combine(AppFolder.Path, car.CarDevice + ".chp");
            var cp1251 = Encoding.GetEncoding(1251);
            File.WriteAllText(chp, "Name=Склад\r\nPExt=(55.76 37.60,55.76 37.62,55.77 37.62,55.77 37.60)\r\n", cp1251);
            Set(car, CS.NotifiesEnum.NT_Zone, 0, chp);
            ProgramRun.UI(() => car.zone = true);
            File.WriteAllText(chp, "Name=База\r\nPExt=(55.80 37.60,55.80 37.62,55.81 37.62,55.81 37.60)\r\n", cp1251);
            Thread.Sleep(1000);
            var t = ProgramRun.Now().AddMinutes(-5);
            ProgramRun.Append(car, ".bin", BinFiles.Main(t, 55.765, 37.61), BinFiles.Main(t.AddSeconds(60), 55.805, 37.61));
            Assert.Equal("Вход в зону: База", ProgramRun.WaitRows(car, 1).Single()["Message"]);
        }
    }
}
