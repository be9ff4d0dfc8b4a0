using System;
using System.IO;
using System.Linq;
using System.Text;
using BINParser;
using Tests.BINParser;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class NotifyTests
    {
        static void Set(CarGRParams car, CS.NotifiesEnum type, int condId, int period, int radius = 0, int t1 = -273, string file = "", int redirect = 0, string prms = "0", CS.NotifiesEnum extra = CS.NotifiesEnum.NT_Priem)
        {
            ProgramRun.UI(() => { car.SetParams(type.ToString(), extra, condId, period, radius, t1, -273, -273, file, redirect, prms, true); return 0; });
        }

        [Fact]
        public void AppendedRecordsRaiseTheVehiclesEnabledNotifications()
        {
            var car = ProgramRun.NewCar();
            string chp = Path.Combine(AppFolder.Path, car.CarDevice + ".chp");
            File.WriteAllText(chp, "Name=Склад\r\nPExt=(55.76 37.60,55.76 37.62,55.77 37.62,55.77 37.60)\r\n", Encoding.GetEncoding(1251));
            Set(car, CS.NotifiesEnum.NT_Speed, 0, 60, 300, 100);
            Set(car, CS.NotifiesEnum.NT_Zone, 2, 0, file: chp);
            Set(car, CS.NotifiesEnum.NT_Sens1, 1, 0);
            Set(car, CS.NotifiesEnum.NT_T1, 0, 0, t1: 30);
            Set(car, CS.NotifiesEnum.NT_Power, (int)Notify_OnCondEnabled.POWER_NO_PMAIN, 0);
            Set(car, CS.NotifiesEnum.NT_Pressure, (int)WheelPressureAlert.LowPressure, 0);
            ProgramRun.UI(() => { car.speed = car.zone = car.sens1 = car.power = car.pressure = true; car.setTempParam(1, true); return 0; });
            CS.PhotoControl = true;
            var t = ProgramRun.Now().AddMinutes(-5);

            ProgramRun.Append(car, ".bin", BinFiles.Typed(t, RecordType.Wire1_Temperature1234, 20 | 0x808000, 0x80),
                BinFiles.Typed(t.AddSeconds(1), RecordType.CANEvent, (uint)EventType.NewPhoto | 2 << 8 | (uint)EventPhotoReason.ByInput << 16, 0),
                BinFiles.Typed(t.AddSeconds(2), RecordType.Wire1_Temperature1234, 35 | 0x808000, 0x80));
            ProgramRun.WaitRows(car, 1);
            var on = InputFlags.PMain | InputFlags.I1;
            ProgramRun.Append(car, ".bin", BinFiles.Main(t.AddSeconds(10), 55.75, 37.61), BinFiles.Main(t.AddSeconds(20), 55.75009, 37.61),
                BinFiles.Main(t.AddSeconds(30), 55.753, 37.61, on), BinFiles.Main(t.AddSeconds(70), 55.765, 37.61, on),
                BinFiles.Main(t.AddSeconds(130), 55.775, 37.61, InputFlags.I1));
            ProgramRun.WaitRows(car, 6, 40);
            ProgramRun.Append(car, ".sbin", BinFiles.SBIN(t.AddSeconds(140), RecordType.WheelPressure, 0x10 | 80 << 8, 0, on),
                BinFiles.SBIN(t.AddSeconds(150), RecordType.WheelPressure, 0x10 | 80 << 8 | 1 << 16, BitConverter.ToUInt32(BitConverter.GetBytes(1.2f), 0), on));

            var rows = ProgramRun.WaitRows(car, 7, 40).Select(r => r["NotifyType"] + ": " + r["Message"]).ToArray();
            Assert.Contains("NT_T1: Температура 1 превысила критический порог 30C°, текущая температура 35C°", rows);
            Assert.Contains(rows, r => r.StartsWith("NT_Speed: Порог скорости 60 км/ч превышен"));
            Assert.Contains("NT_Sens1: Включение датчика 1", rows);
            Assert.Contains("NT_Zone: Вход в зону: Склад", rows);
            Assert.Contains("NT_Zone: Выход из зоны: Склад", rows);
            Assert.Contains("NT_Power: Отсутствие основного питания", rows);
            Assert.Contains("NT_Pressure: Ось: 2, Колесо: 1, Предупр.: низкое давл., P: " + 1.2.ToString("F1") + "бар, T: 25C°", rows);
            Assert.Equal(7, rows.Length);
            Assert.Contains(Program.photoLoader.PhotoList, p => p.cgp == car && p.CameraNum == 2 && p.PhotoDT == t.AddSeconds(1));
            Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 7, 30));
            Assert.True(car.HasNewNotifies);
        }
    }
}
