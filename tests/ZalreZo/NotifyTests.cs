using System;
using System.Linq;
using BINParser;
using Tests.BINParser;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class NotifyTests
    {
        [Fact]
        public void AppendedBinRecordsRaiseSpeedNotification()
        {
            var car = ProgramRun.NewCar();
            ProgramRun.UI(() => { car.SetParams("NT_Speed", CS.NotifiesEnum.NT_Priem, 0, 60, 300, 100, 0, 0, "", 0, "", true); car.speed = true; return 0; });
            var t = ProgramRun.Now().AddMinutes(-1);
            ProgramRun.Append(car, ".bin", BinFiles.Main(t, 55.75, 37.6), BinFiles.Main(t.AddSeconds(10), 55.75009, 37.6), BinFiles.Main(t.AddSeconds(20), 55.753, 37.6));

            var row = ProgramRun.WaitRows(car, 1).Single();
            Assert.Equal("NT_Speed", row["NotifyType"]);
            Assert.StartsWith("Порог скорости 60 км/ч превышен", (string)row["Message"]);
            ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 1);
            Assert.True(car.HasNewNotifies);
        }
    }
}
