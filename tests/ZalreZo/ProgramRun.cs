using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BINParser;
using Tests.BINParser;
using ZalreZo;

namespace ZalreZoTests
{
    /// <summary>
    /// The program as a user starts it: settings saved to Settings.xml, then Program.Main on its own UI thread
    /// (CreateTable, LoadSettings, Core, PhotoLoader, TZalreZoForm, Application.Run), once per test run.
    /// </summary>
    static class ProgramRun
    {
        public static readonly string Data = Start();
        static int nextSerial = 1000100;

        static string Start()
        {
            string data = Path.Combine(AppFolder.Path, "data");
            Directory.CreateDirectory(data);
            CS.LoadSettings();
            CS.DataFolder = data;
            CS.AlertsShowTime = 120;
            CS.PreloadTime = 60;
            CS.SaveSettings();
            var ui = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // the runner aborts the UI thread when it unloads; the program then closes as on "Выход", without its error window
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Program.MainMessengerForm.CanClose = true;
            Wait(() => typeof(Core).GetField("OnNotify", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null, 60);
            return data;
        }

        public static T UI<T>(Func<T> f)
        {
            return (T)Program.MainMessengerForm.Invoke(f);
        }

        public static bool Wait(Func<bool> cond, int seconds = 20)
        {
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !cond(); Thread.Sleep(100))
                if (DateTime.UtcNow > end)
                    return false;
            return true;
        }

        /// <summary>A device number no other test uses.</summary>
        public static int NextSerial()
        {
            return Interlocked.Increment(ref nextSerial);
        }

        /// <summary>A new vehicle in the list (as "Добавить ТС" does), with a watched folder under Data.</summary>
        public static CarGRParams NewCar(int serial = 0)
        {
            serial = serial > 0 ? serial : NextSerial();
            return UI(() =>
            {
                CarGRParams.AddNewCar(-1, "ТС " + serial, serial, false, "");
                return Core.CarsList[CarGRParams.GetMaxID()];
            });
        }

        /// <summary>Appends records to &lt;Data&gt;\&lt;serial:D7&gt;\&lt;serial:D7&gt;-&lt;yyMMdd of the week's Monday&gt;.ext</summary>
        public static void Append(int serial, string ext, params byte[][] records)
        {
            DateTime now = DateTime.UtcNow;
            string name = serial.ToString("D7") + "-" + now.AddDays(-(((int)now.DayOfWeek + 6) % 7)).ToString("yyMMdd") + ext;
            BinFiles.Write(Path.Combine(Data, serial.ToString("D7")), name, records);
        }

        public static void Append(CarGRParams car, string ext, params byte[][] records)
        {
            Append(car.CarDevice, ext, records);
        }

        public static DataRow[] Rows(CarGRParams car)
        {
            return NotifyDB.GetDataBySernum(car.CarDevice).Rows.Cast<DataRow>().ToArray();
        }

        public static DataRow[] WaitRows(CarGRParams car, int count, int seconds = 20)
        {
            Wait(() => Rows(car).Length >= count, seconds);
            return Rows(car);
        }

        public static DevExpress.XtraBars.Alerter.AlertForm[] Alerts(CarGRParams car)
        {
            return UI(() => Application.OpenForms.OfType<DevExpress.XtraBars.Alerter.AlertForm>().Where(a => (int)a.Info.Tag == car.CarDevice).ToArray());
        }

        /// <summary>The tray icon blinks: the form's BlinkTimer switches IsBlink (notify/newnotify icon) every 500 ms</summary>
        public static bool Blinks()
        {
            var seen = new System.Collections.Generic.HashSet<bool>();
            return Wait(() => seen.Add(Program.MainMessengerForm.IsBlink) && seen.Count == 2, 5);
        }

        public static DateTime Now()
        {
            DateTime now = DateTime.UtcNow;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Utc);
        }
    }
}
