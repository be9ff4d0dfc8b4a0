using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BINParser;
using Tests.BINParser;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    /// <summary>Rules the notification jobs rest on: trip flag from .route, enable masks and alert masks, .chp reading and reload, the speed filter.</summary>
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

        [Fact]
        public void ZoneFileWithHeaderAndBrokenZoneMatchesFromTheFirstFix()
        {
            var car = ProgramRun.NewCar();
            string chp = Path.Combine(AppFolder.Path, car.CarDevice + ".chp");
            File.WriteAllText(chp, "[Зоны]\r\nName=Битая\r\nPExt=(55.76 37.60,55.76 x)\r\nName=Склад\r\nPExt=(55.76 37.60,55.76 37.62,55.77 37.62,55.77 37.60)\r\nPrms=0,0,0,90.5\r\n",
                Encoding.GetEncoding(1251));
            // loaded on the UI thread under a culture with a decimal comma; the broken zone's message box is closed as the user does
            var set = Program.MainMessengerForm.BeginInvoke((Action)(() =>
            {
                var culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                try { car.SetParams("NT_Zone", CS.NotifiesEnum.NT_Priem, 0, 0, 0, -273, -273, -273, chp, 0, "0", true); }
                finally { Thread.CurrentThread.CurrentCulture = culture; }
            }));
            Assert.True(ProgramRun.Wait(() => ProgramRun.UI(() =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null) box.Close();
                return box != null;
            })));
            try
            {
                Program.MainMessengerForm.EndInvoke(set);
                ProgramRun.UI(() => car.zone = true);
                Assert.Equal(90.5, ((KTNotifyItem)car.GetNotifyItemByType(CS.NotifiesEnum.NT_Zone)).KTList.Single().MaxSpeed);
                ProgramRun.Append(car, ".bin", BinFiles.Main(ProgramRun.Now().AddMinutes(-1), 55.765, 37.61));
                Assert.Equal("Вход в зону: Склад", ProgramRun.WaitRows(car, 1).Single()["Message"]);
            }
            finally
            {
                File.Delete(chp); // else the other tests' loads of the list show its message box again
            }
        }

        [Fact]
        public void SpeedJumpBeyondTheMaximumAccelerationIsNotTaken()
        {
            var car = ProgramRun.NewCar();
            ProgramRun.UI(() => { car.SetParams("NT_Speed", CS.NotifiesEnum.NT_Priem, 0, 100, 300, 30, -273, -273, "", 0, "0", true); car.speed = true; return 0; });
            var t = ProgramRun.Now().AddMinutes(-5);
            // 20 m/s, then 60 m/s for 10 s (4 m/s² over the 3 m/s² allowed), then 40 m/s
            ProgramRun.Append(car, ".bin", BinFiles.Main(t, 55.75, 37.61), BinFiles.Main(t.AddSeconds(100), 55.768, 37.61),
                BinFiles.Main(t.AddSeconds(110), 55.7734, 37.61), BinFiles.Main(t.AddSeconds(120), 55.777, 37.61));
            Assert.Equal("Порог скорости 100 км/ч превышен, текущая скорость - " + 144.3 + "км/ч", ProgramRun.WaitRows(car, 1).Single()["Message"]);
        }
    }
}
