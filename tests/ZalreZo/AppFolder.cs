using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    /// <summary>
    /// One temp folder per test run as the program's folder: the .db3 files and Settings/ go there.
    /// </summary>
    static class AppFolder
    {
        public static readonly string Path = Create();

        static string Create()
        {
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ZalreZoTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var settings = (ApplicationSettingsBase)typeof(CS).Assembly.GetType("ZalreZo.Properties.Settings")
                .GetProperty("Default", BindingFlags.Static | BindingFlags.Public).GetValue(null, null);
            settings["CarListTableConnectionString"] = "data source=" + System.IO.Path.Combine(dir, "CarListTable.db3");
            settings["NotifiesConnectionString"] = "data source=" + System.IO.Path.Combine(dir, "Notifies.db3");
            CS.ExePath = dir;
            return dir;
        }
    }

    [CollectionDefinition("ZalreZo")]
    public class ZalreZoCollection { }
}
