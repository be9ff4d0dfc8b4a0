using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsComeBackAfterRestart()
        {
            var data = Path.Combine(AppFolder.Path, "data");
            Directory.CreateDirectory(data);
            CS.LoadSettings();
            CS.DataFolder = data;
            CS.PhotoFolder = Path.Combine(AppFolder.Path, "photo");
            CS.MailPort = 587;
            CS.JServ = "127.0.0.1";
            CS.AlertsPosition = CS.AlertPosition.AP_TopLeft;
            CS.Sounds[5].SoundFileName = "speed.wav";
            CS.Sounds[5].priority = 0;
            File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(AppFolder.Path, "Sounds")).FullName, "speed.wav"), new byte[44]);

            CS.SaveSettings();
            Assert.True(File.Exists(Path.Combine(AppFolder.Path, "Settings", "Settings.xml")));
            CS.MailPort = 25;
            CS.JServ = "";
            CS.AlertsPosition = CS.AlertPosition.AP_BottomRight;
            CS.LoadSettings();

            Assert.Equal(data, CS.DataFolder);
            Assert.Equal(Path.Combine(AppFolder.Path, "photo"), CS.PhotoFolder);
            Assert.Equal(587, CS.MailPort);
            Assert.Equal("127.0.0.1", CS.JServ);
            Assert.Equal(CS.AlertPosition.AP_TopLeft, CS.AlertsPosition);
            Assert.Equal("speed.wav", CS.Sounds[5].SoundFileName);
            Assert.Equal(0, CS.Sounds[5].priority);
        }

        static readonly Type Modem = typeof(CS).Assembly.GetType("ZalreZo.COMPort");

        /// <summary>Runs a step, closing the message boxes it shows; returns their titles</summary>
        static List<string> Boxes(Action step)
        {
            var titles = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired).ToArray())
                    {
                        titles.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                step();
            }
            return titles;
        }

        [Fact]
        public void SaveFailureIsShownToTheUser()
        {
            string exePath = CS.ExePath;
            CS.ExePath = Directory.CreateDirectory(Path.Combine(AppFolder.Path, "blocked")).FullName;
            File.WriteAllText(Path.Combine(CS.ExePath, "Settings"), ""); // a file where the Settings folder goes
            try
            {
                Assert.Equal(new[] { "Ошибка" }, Boxes(CS.SaveSettings));
            }
            finally
            {
                CS.ExePath = exePath;
            }
        }

        [Fact]
        public void ModemPortThatFailsToOpenWritesNothingAndAnOpenPortStaysOpen()
        {
            string portName = CS.COMPortName;
            CS.COMPortName = Path.Combine(AppFolder.Path, "ttyNone");
            try
            {
                Assert.Equal(new[] { "Ошибка" }, Boxes(() => CS.UseModem = true));
                // the ring form asks for the volume: each command tries the port again and sends nothing
                Assert.Equal(new[] { "Ошибка", "Ошибка" }, Boxes(() => Modem.GetMethod("GetVolumeParam").Invoke(null, null)));

                // "Применить" with the modem on while its port is open
                Modem.GetField("PortWasOpen").SetValue(null, true);
                CS.UseModem = true;
                Assert.True((bool)Modem.GetField("PortWasOpen").GetValue(null));
            }
            finally
            {
                Modem.GetField("PortWasOpen").SetValue(null, false);
                CS.UseModem = false;
                CS.COMPortName = portName;
            }
        }
    }
}
