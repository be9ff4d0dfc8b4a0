using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;
using BINParser;
using Tests.BINParser;
using DataLoader;
using DataServer;
using Tests.DataLoader;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class NotifyTests
    {
        /// <summary>Sensor inputs 1-3 go from off to on: a notification for each enabled sensor of the vehicle.</summary>
        static void SensorsOn(CarGRParams car, DateTime t)
        {
            ProgramRun.Append(car, ".bin", BinFiles.Main(t, 0, 0, InputFlags.PMain, 0), BinFiles.Main(t.AddSeconds(1), 0, 0, InputFlags.PMain | InputFlags.I1 | InputFlags.I2 | InputFlags.I3, 0));
        }

        static CarGRParams CarWithSensor(CS.NotifiesEnum sensor = CS.NotifiesEnum.NT_Sens1, int redirect = 0)
        {
            var car = ProgramRun.NewCar();
            Set(car, sensor, 2, 0, redirect: redirect);
            ProgramRun.UI(() => { car.sens1 = sensor == CS.NotifiesEnum.NT_Sens1; car.sens2 = sensor == CS.NotifiesEnum.NT_Sens2; car.sens3 = sensor == CS.NotifiesEnum.NT_Sens3; return 0; });
            return car;
        }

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
            var t = ProgramRun.Now().AddMinutes(-5);

            ProgramRun.Append(car, ".bin", BinFiles.Typed(t, RecordType.Wire1_Temperature1234, 20 | 0x808000, 0x80),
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
            Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 7, 30));
            Assert.True(car.HasNewNotifies);
            Assert.True(ProgramRun.Blinks());
        }
    
        [Fact]
        public void PhotoEventDownloadsThePhotoFromTheServerAndNotifies()
        {
            var car = ProgramRun.NewCar();
            var t = ProgramRun.Now().AddMinutes(-1);
            Func<int, string> name = serial => Path.Combine(serial.ToString(), t.ToString("'Year_'yyyy"), t.ToString("'Mon_'MM"), t.ToString("'Date_'dd"),
                "AGDS_" + serial + "_02_" + t.ToString("yyMMdd") + "_" + t.ToString("HHmmss") + "_1.jpg");
            using (var servers = new Servers())
            {
                int port = Servers.FreePort();
                servers.AddUser("disp", "secret", "DisabledUser=0\r\n", car.CarDevice + ":pass\r\n");
                Servers.Write(Path.Combine(servers.Users, "disp", "Download", name(car.CarDevice)), "JPEG");
                Servers.Write(Path.Combine(servers.Users, "disp", "Download", name(7654321)), "other device");
                var d4 = new Dispatcher4(port, servers.DBF, servers.Users, servers.Data, new DataInterceptorHonest(), "admin", "adminpass".hashPass(), Servers.Log);
                d4.Start();
                CS.PhotoControl = CS.PhotoNotify = true;
                CS.ServerAddress = "127.0.0.1";
                CS.ServerPort = port;
                CS.ServerUser = "disp";
                CS.ServerPassword = "secret";
                CS.PhotoFolder = Path.Combine(AppFolder.Path, "photo");
                string wav = Path.Combine(Directory.CreateDirectory(Path.Combine(AppFolder.Path, "Sounds")).FullName, "photo.wav");
                File.WriteAllBytes(wav, Wav(9));
                CS.Sounds.Single(p => p.type == CS.NotifiesEnum.NT_Photo).SoundFileName = "photo.wav";
                CS.SoundsEnabled = CS.SoundsLoop = true;
                try
                {
                    ProgramRun.Append(car, ".bin", BinFiles.Typed(t, RecordType.CANEvent, (uint)EventType.NewPhoto | 2 << 8 | (uint)EventPhotoReason.ByRequest << 16, 0));
                    var row = ProgramRun.WaitRows(car, 1, 30).Single();
                    Assert.Equal("NT_Photo", row["NotifyType"]);
                    Assert.Equal(Path.Combine(CS.PhotoFolder, name(car.CarDevice)), row["Message"]);
                    Assert.Equal("JPEG", File.ReadAllText(Path.Combine(CS.PhotoFolder, name(car.CarDevice))));
                    Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 1));
                    Assert.False(File.Exists(Path.Combine(CS.PhotoFolder, name(7654321))));
                    Assert.True(ProgramRun.Wait(() => (string)typeof(Core).GetField("CurrentFileName", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) == wav));
                }
                finally
                {
                    CS.PhotoControl = CS.SoundsEnabled = CS.SoundsLoop = car.HasNewNotifies = false;
                    d4.Stop();
                }
            }
        }

        [Fact]
        public void TimerRaisesNoDataNoPositionAndTheComposite()
        {
            var car = ProgramRun.NewCar();
            Set(car, CS.NotifiesEnum.NT_Priem, 2, 1);
            Set(car, CS.NotifiesEnum.NT_Place, 2, 1);
            Set(car, CS.NotifiesEnum.NT_Extra1, 0, 0, file: "Нет связи без питания");
            Set(car, CS.NotifiesEnum.NT_Priem, 0, 1, extra: CS.NotifiesEnum.NT_Extra1);
            Set(car, CS.NotifiesEnum.NT_Power, (int)Notify_OnCondEnabled.POWER_NO_PMAIN, 0, extra: CS.NotifiesEnum.NT_Extra1);
            // composite parts are joined to the composite when the list is loaded, as at start-up (Core())
            car = ProgramRun.UI(() => { car.priem = car.place = car.extra1 = true; Core.CarsList = CarGRParams.Load(); return Core.CarsList[car.ID]; });
            var loaded = car;
            Assert.True(ProgramRun.Wait(() => loaded.GetStates(CS.NotifiesEnum.NT_Priem) == 1));
            ProgramRun.Append(car, ".bin", BinFiles.Main(ProgramRun.Now(), 55.75, 37.61, 0));

            Assert.Equal(2, ProgramRun.WaitRows(car, 2).Length);
            var rows = ProgramRun.WaitRows(car, 5, 90).Select(r => r["NotifyType"] + ": " + r["Message"]).OrderBy(r => r);
            Assert.Equal(new[] { "NT_Extra1: Нет связи без питания", "NT_Place: Координаты определены", "NT_Place: Отсутствуют координаты более 1 мин.",
                "NT_Priem: Начался прием данных", "NT_Priem: Отсутствует прием данных более 1 мин." }, rows);
            Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 5));
        }

        [Fact]
        public void CompositeWithTyrePressureNamesTheAlertsInItsText()
        {
            var car = ProgramRun.NewCar();
            Set(car, CS.NotifiesEnum.NT_Extra1, 0, 1);
            Set(car, CS.NotifiesEnum.NT_Pressure, (int)WheelPressureAlert.LowPressure, 0, extra: CS.NotifiesEnum.NT_Extra1);
            // as at start-up: the composite and its parts from the list's tables
            car = ProgramRun.UI(() => { car.extra1 = true; Core.CarsList = CarGRParams.Load(); return Core.CarsList[car.ID]; });
            var t = ProgramRun.Now().AddMinutes(-1);
            ProgramRun.Append(car, ".sbin", BinFiles.SBIN(t, RecordType.WheelPressure, 0x10 | 80 << 8, 0, InputFlags.PMain),
                BinFiles.SBIN(t.AddSeconds(10), RecordType.WheelPressure, 0x10 | 80 << 8 | 1 << 16, 0, InputFlags.PMain));
            Assert.Equal("Сработка составного события 1 (Давление в шинах: низкое давл.)", ProgramRun.WaitRows(car, 1).Single()["Message"]);
        }

        [Fact]
        public void PreloadRaisesNothingAndOldRecordIsStoredNotAlerted()
        {
            int serial = ProgramRun.NextSerial();
            var t = ProgramRun.Now().AddMinutes(-20);
            ProgramRun.Append(serial, ".bin", BinFiles.Main(t, 55.75, 37.61), BinFiles.Main(t.AddSeconds(10), 55.75009, 37.61, InputFlags.PMain | InputFlags.I1),
                BinFiles.Main(t.AddSeconds(20), 55.753, 37.61, InputFlags.PMain | InputFlags.I1));
            var car = ProgramRun.NewCar(serial);
            Set(car, CS.NotifiesEnum.NT_Speed, 0, 60, 300, 100);
            Set(car, CS.NotifiesEnum.NT_Sens1, 2, 0);
            ProgramRun.UI(() => { car.speed = car.sens1 = true; Program.core.PreloadData(); return 0; });
            Assert.Empty(ProgramRun.Rows(car));
            Assert.Equal(1, car.GetStates(CS.NotifiesEnum.NT_Speed));
            Assert.Equal(2, car.GetStates(CS.NotifiesEnum.NT_Sens1));

            CS.IgnoreTime = TimeSpan.FromHours(1);
            try
            {
                ProgramRun.Append(car, ".bin", BinFiles.Main(ProgramRun.Now().AddHours(-2), 0, 0, InputFlags.PMain, 0));
                Assert.Equal("Отключение датчика 1", ProgramRun.WaitRows(car, 1).Single()["Message"]);
                SensorsOn(car, ProgramRun.Now());
                Assert.Equal(2, ProgramRun.WaitRows(car, 2).Length);
                Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length > 0));
                Thread.Sleep(2500);
                Assert.Single(ProgramRun.Alerts(car));
            }
            finally
            {
                CS.IgnoreTime = TimeSpan.Zero;
            }
        }

        static byte[] Wav(byte level)
        {
            var data = Enumerable.Repeat(level, 800).ToArray();
            return BinFiles.Words(0x46464952, (uint)(36 + data.Length), 0x45564157, 0x20746d66, 16, 1 | 1 << 16, 8000, 8000, 1 | 8 << 16, 0x61746164, (uint)data.Length)
                .Concat(data).ToArray();
        }

        [Fact]
        public void SoundIsChosenByTypeAndPriority()
        {
            var current = typeof(Core).GetField("CurrentFileName", BindingFlags.Static | BindingFlags.NonPublic);
            string dir = Directory.CreateDirectory(Path.Combine(AppFolder.Path, "Sounds")).FullName;
            var sensors = new[] { CS.NotifiesEnum.NT_Sens2, CS.NotifiesEnum.NT_Sens1, CS.NotifiesEnum.NT_Sens3 };
            var cars = sensors.Select(s => CarWithSensor(s)).ToArray();
            for (int i = 0; i < 3; i++)
            {
                File.WriteAllBytes(Path.Combine(dir, sensors[i] + ".wav"), Wav((byte)(i + 1)));
                CS.Sounds[(int)sensors[i]].SoundFileName = sensors[i] + ".wav";
            }
            CS.Sounds[(int)CS.NotifiesEnum.NT_Sens1].priority = 1;
            CS.Sounds[(int)CS.NotifiesEnum.NT_Sens2].priority = 2;
            CS.Sounds[(int)CS.NotifiesEnum.NT_Sens3].priority = 3;
            CS.SoundsEnabled = CS.SoundsLoop = true;
            try
            {
                // the looping sound does not hold up the records after the one that started it
                var t = ProgramRun.Now();
                ProgramRun.Append(cars[0], ".bin", BinFiles.Main(t, 0, 0, InputFlags.PMain, 0), BinFiles.Main(t.AddSeconds(1), 0, 0, InputFlags.PMain | InputFlags.I2, 0),
                    BinFiles.Main(t.AddSeconds(2), 0, 0, InputFlags.PMain, 0));
                Assert.True(ProgramRun.Wait(() => (string)current.GetValue(null) == Path.Combine(dir, "NT_Sens2.wav")));
                Assert.Equal("Отключение датчика 2", ProgramRun.WaitRows(cars[0], 2).Last()["Message"]);
                SensorsOn(cars[1], ProgramRun.Now());
                Assert.True(ProgramRun.Wait(() => (string)current.GetValue(null) == Path.Combine(dir, "NT_Sens1.wav")));
                SensorsOn(cars[2], ProgramRun.Now());
                Assert.True(ProgramRun.Wait(() => ProgramRun.Rows(cars[2]).Length == 1 && cars[2].HasNewNotifies));
                Thread.Sleep(1000);
                Assert.Equal(Path.Combine(dir, "NT_Sens1.wav"), current.GetValue(null));
            }
            finally
            {
                CS.SoundsEnabled = CS.SoundsLoop = false;
                foreach (var car in Core.CarsList.Values)
                    car.HasNewNotifies = false;
            }
            Assert.True(ProgramRun.Wait(() => (string)current.GetValue(null) == ""));
        }

        [Fact]
        public void MailGoesToEachRedirectAddress()
        {
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            var got = new List<string>();
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                        using (var client = smtp.AcceptTcpClient())
                        using (var stream = client.GetStream())
                        {
                            var reader = new StreamReader(stream);
                            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                            writer.WriteLine("220 localhost");
                            string line, rcpt = "";
                            while ((line = reader.ReadLine()) != null)
                            {
                                string cmd = line.Split(' ', ':')[0].ToUpperInvariant();
                                if (cmd == "RCPT") rcpt += line.Substring(8).Trim();
                                if (cmd == "DATA")
                                {
                                    writer.WriteLine("354 go");
                                    var text = new StringBuilder();
                                    while ((line = reader.ReadLine()) != ".") text.AppendLine(line);
                                    lock (got) got.Add(rcpt + "\n" + text);
                                }
                                writer.WriteLine(cmd == "QUIT" ? "221 bye" : "250 ok");
                                if (cmd == "QUIT") break;
                            }
                        }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true };
            server.Start();
            var car = CarWithSensor(redirect: 1);
            CS.MailRedirect = CS.MailNotify = true;
            CS.SMTPServer = "127.0.0.1";
            CS.MailPort = ((IPEndPoint)smtp.LocalEndpoint).Port;
            CS.MailAddress = "disp@localhost";
            CS.MailPassword = "secret";
            CS.MailRedirectAddress = "boss@localhost;guard@localhost";
            try
            {
                SensorsOn(car, ProgramRun.Now());
                Assert.True(ProgramRun.Wait(() => { lock (got) return got.Count == 2; }, 30));
            }
            finally
            {
                CS.MailRedirect = false;
                smtp.Stop();
            }
            Assert.Equal(new[] { "<boss@localhost>", "<guard@localhost>" }, got.Select(m => m.Split('\n')[0]).OrderBy(m => m));
            Assert.All(got, m => Assert.Contains("From: disp@localhost", m));
        }

        [Fact]
        public void JabberRedirectArrivesAtJIDRedirect()
        {
            string dir = Path.Combine(AppFolder.Path, "prosody");
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var prosody = Process.Start(new ProcessStartInfo("bash", Path.Combine(SourceDir(), "prosody.sh") + " " + dir + " " + port + " disp:secret boss:secret") { UseShellExecute = false });
            try
            {
                CS.UseJabber = CS.JabberRedirect = CS.JabberNotify = true;
                CS.JServ = "localhost";
                CS.JPort = port;
                CS.JID = "disp";
                CS.JPass = "secret";
                CS.JIDRedirect = "boss@localhost";
                Assert.True(ProgramRun.Wait(() => { Jabber.Login(); return ProgramRun.Wait(() => Jabber.IsConnected, 2); }, 30));
                var car = CarWithSensor(redirect: 2);
                SensorsOn(car, ProgramRun.Now());
                string offline = Path.Combine(dir, "data", "localhost", "offline", "boss.list");
                Assert.True(ProgramRun.Wait(() => File.Exists(offline) && File.ReadAllText(offline).Contains(Lua("Включение датчика 1")), 30));
                Assert.Contains(Lua("Новое событие по ТС: " + car.Name), File.ReadAllText(offline));
            }
            finally
            {
                CS.UseJabber = CS.JabberRedirect = false;
                Jabber.Login();
                Process.Start("kill", prosody.Id.ToString()).WaitForExit();
            }
        }

        [Fact]
        public void ClickOnAlertOpensTheVehiclesMessagesAndClosesItsAlerts()
        {
            var car = CarWithSensor();
            SensorsOn(car, ProgramRun.Now().AddSeconds(-10));
            ProgramRun.WaitRows(car, 1);
            ProgramRun.Append(car, ".bin", BinFiles.Main(ProgramRun.Now().AddSeconds(-5), 0, 0, InputFlags.PMain, 0));
            Assert.True(ProgramRun.Wait(() => ProgramRun.Alerts(car).Length == 2));
            var viewer = Program.MainMessengerForm.messageViewerForm;
            ProgramRun.UI(() =>
            {
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ProgramRun.Alerts(car)[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                return 0;
            });
            Assert.Empty(ProgramRun.Alerts(car));
            Assert.False(car.HasNewNotifies);
            Assert.True(ProgramRun.UI(() => viewer.Visible && Tabs(viewer).SelectedTab.Tag == car));
            Assert.Equal(0, NotifyDB.GetNewDataBySernum(car.CarDevice).Count);
        }

        /// <summary>Text as prosody's storage writes it: UTF-8 bytes over 127 as \ddd</summary>
        static string Lua(string text)
        {
            return string.Concat(Encoding.UTF8.GetBytes(text).Select(b => b < 128 ? ((char)b).ToString() : "\\" + b));
        }

        static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "")
        {
            return Path.GetDirectoryName(file);
        }

        static TabControl Tabs(Control c)
        {
            return c as TabControl ?? c.Controls.Cast<Control>().Select(Tabs).FirstOrDefault(t => t != null);
        }
    }
}
