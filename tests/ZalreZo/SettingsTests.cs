using System.IO;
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
    }
}
