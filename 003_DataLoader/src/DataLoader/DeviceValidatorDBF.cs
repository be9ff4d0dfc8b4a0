/*
 * Keeps an in-memory table of device serial numbers and passwords, built from every *.atg file
 * under a folder, and checks logins against it. Start loads the table and turns on the folder
 * watcher. Any create, delete or change event rearms a one-shot timer, and the timer's callback
 * rebuilds the table and swaps it in whole. Start must run before Validate, because the table
 * stays null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using BrariNo;

using NLog;

using Import;

namespace DataLoader
{
    sealed class DeviceValidatorDBF : DataServer.IDeviceValidator, IStartStop
    {
        const string ATG_FILES = "*.atg";
        readonly FileSystemWatcher watcher;
        readonly Timer delayTimer;
        readonly Logger logger;

        readonly string DBFPath;
        /// <summary>
        /// Replaced as a whole on each reload rather than edited in place.
        /// </summary>
        Dictionary<int, string> devices;

        internal DeviceValidatorDBF(string DBFPath, Logger logger)
        {
            this.logger = logger;
            this.DBFPath = DBFPath;

            watcher = new FileSystemWatcher(DBFPath);
            watcher.Created += watcher_Changed;
            watcher.Deleted += watcher_Changed;
            watcher.Changed += watcher_Changed;

            // No due time is given, so the timer fires only after watcher_Changed arms it.
            delayTimer = new Timer(ReadATGFiles);
        }

        void IStartStop.Start()
        {
            // The first read is not wrapped in a try, so an enumeration failure propagates out of
            // Start.
            devices = readDevices(false);
            watcher.EnableRaisingEvents = true;
        }

        void IStartStop.Stop()
        {
            watcher.EnableRaisingEvents = false;
        }

        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Each event moves the reload one second ahead with no repeat. A burst of file events
            // therefore causes a single reread, about a second after the last event.
            delayTimer.Change(1000, -1);
        }

        private void ReadATGFiles(object obj)
        {
            try
            {
                devices = readDevices(true);
            }
            catch (Exception ex)
            {
                // On failure the previous table stays in use.
                logger.Error("{0}\t{1}\t{2}", "ATG", DBFPath, ex.Message);
            }
        }

        Dictionary<int, string> readDevices(bool changed=false)
        {
            logger.Info("{0}\tReading: {1}", "ATG", changed ? "Change" : "Init");
            Dictionary<int, string> res = new Dictionary<int, string>();

            // A file whose ATG constructor throws is logged and skipped; the remaining files are
            // still read.
            foreach (var i in Directory.EnumerateFiles(DBFPath, ATG_FILES, SearchOption.AllDirectories)
                .Select(p =>
                {
                    ATG atg = null;
                    try
                    {
                        atg = new ATG(p);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("{0}\t{1}\t{2}", "ATG", p, ex.Message);
                    }
                    return new { name = p, item = atg };
                })
                .Where(p => p.item != null))
            {
                logger.Debug("{0}\t{1}\t{2} devices", "ATG", Path.GetFileName(i.name), i.item.Cars.Count);
                // Within a file, IDs are taken in ascending order. An ID already seen, in this
                // file or an earlier one, keeps its first password.
                foreach (ATGItem j in i.item.Cars.OrderBy(p => p.ID))
                {
                    logger.Trace("{0}\t{1}\t{2}: {3}", "ATG", j.ID, j.Password, res.ContainsKey(j.ID) ? "DUPLICATE" : "OK");
                    if(!res.ContainsKey(j.ID))
                        res.Add(j.ID, j.Password);
                }
            }
            return res;
        }

        DataServer.ValidateResult DataServer.IDeviceValidator.Validate(int serial, string pass)
        {
            // Takes one reference, so both lookups below use the same table even if a reload swaps
            // it in the meantime.
            var tabl = devices;
            if (!tabl.ContainsKey(serial))
                return DataServer.ValidateResult.Absent;
            // Case-sensitive comparison; any difference gives InvalidPass.
            if (String.Compare(tabl[serial], pass, false) != 0)
                return DataServer.ValidateResult.InvalidPass;
            return DataServer.ValidateResult.OK;
        }
    }
}
