/*
 * Keeps an in-memory table of device IDs and passwords built from every *.atg file found under a
 * directory, and answers credential checks against it. Start loads the files once and watches the
 * directory. A burst of file events is collapsed by a one-shot timer into a single reload. Each
 * reload builds a fresh dictionary and swaps the reference, so Validate never sees a half-built
 * table.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Import;
using NLog;
using BrariNo;

namespace DataServer
{
    public class DataCollectorAuthenticatorATG: IDeviceValidator, IStartStop
    {
        const string ME = "AUTH";

        readonly string Path;
        FileSystemWatcher watcher;
        Timer watcherTimer;
        readonly object watcherTimerLock = new object();
        /// <summary>
        /// Replaced as a whole by ReadFiles and never modified in place. Readers copy the reference
        /// before use.
        /// </summary>
        Dictionary<int, string> devices = new Dictionary<int, string>();
        readonly Logger logger;

        public DataCollectorAuthenticatorATG(string path, Logger logger)
        {
            this.Path = path;
            this.logger = logger;
        }

        void IStartStop.Start()
        {
            watcher = new FileSystemWatcher(Path, "*.atg");
            watcher.Changed += watcher_Changed;
            watcher.Deleted += watcher_Changed;
            watcher.Created += watcher_Changed;
            watcher.EnableRaisingEvents = true;
            ReadFiles();
        }

        void IStartStop.Stop()
        {
            watcher.EnableRaisingEvents = false;
            watcher.Changed -= watcher_Changed;
            watcher.Deleted -= watcher_Changed;
            watcher.Created -= watcher_Changed;
        }

        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // file watcher monitors the directory so there are can be many events on the time of whole recopy !!!
            lock (watcherTimerLock)
                if (watcherTimer != null)
                    watcherTimer.Change(3000, -1);
                else
                    watcherTimer = new Timer(WatcherTimerCallback, e, 3000, -1);
        }

        /// <summary>
        /// The state argument is the event that created the timer, so the log line shows the first
        /// change of a burst, not the last.
        /// </summary>
        void WatcherTimerCallback(object e)
        {
            lock (watcherTimerLock)
            {
                // Clearing the timer under the lock means the next event starts a new debounce
                // cycle instead of rescheduling a disposed timer.
                try { watcherTimer.Dispose(); }
                catch { }
                watcherTimer = null;
            }

            var args = e as FileSystemEventArgs;
            logger.Info("{0}\tFile changed: {1}\t{2}", ME, args.ChangeType, args.FullPath);

            ReadFiles();
        }

        void ReadFiles()
        {
            var atgs = Directory
                .EnumerateFiles(Path, "*.atg", SearchOption.AllDirectories)
                .Select(p =>
                {
                    try
                    {
                        logger.Debug("{0}\tFile '{1}'", ME, p);
                        var atg = new ATG(p, null);
                        logger.Debug("{0}\tFile '{1}': items={2}, ignored={3}", ME, p, atg.Cars.Count, atg.Ignored);
                        return atg;
                    }
                    catch (System.Exception ex)
                    {
                        // A file that fails to parse is logged and skipped, and its devices are
                        // left out of the new table.
                        logger.Warn("{0}\tFile '{1}' can't be parsed: {2}", ME, p, ex.Message);
                        return null;
                    }
                })
                .ToArray();

            // The first file to list an ID wins. Later duplicates are only logged, and which file
            // counts as first follows the directory enumeration order.
            var tempDevices = new Dictionary<int, string>();
            foreach (var atg in atgs.Where(a => a != null))
                foreach (var item in atg.Cars)
                    if (tempDevices.ContainsKey(item.ID))
                        logger.Warn("{0}\tDuplicate found, ignored: {1} ({2})", ME, item.ID, atg.FileName);
                    else
                        tempDevices.Add(item.ID, item.Password);

            // A single reference assignment publishes the new table to Validate in one step.
            devices = tempDevices;
        }

        ValidateResult IDeviceValidator.Validate(int id, string password)
        {
            // Both lookups use the same table even if a reload swaps devices in between. An
            // unknown ID gives DeviceNotFound before the password is compared.
            var temp = devices; // snapshot
            return temp.ContainsKey(id)
                ? (temp[id] == password ? ValidateResult.Success : ValidateResult.InvalidPassword)
                : ValidateResult.DeviceNotFound;
        }
    }
}
