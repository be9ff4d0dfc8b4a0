/*
 * Watches one folder per car device for growing binary record files, decodes only the newly
 * appended records and passes them to per-car notification checks. It also turns the resulting
 * notifications into a database row, a UI event, a sound and optional mail, Jabber and SMS
 * messages. The constructor logs in to Jabber, loads the car list and starts a 2-second timer.
 * FSWListFill or FSWListRefill then attach a FileSystemWatcher per device. FSW_Changed works out
 * how many bytes a file grew, reads that many records and hands them to CheckEvents, while each
 * timer tick runs time-based checks on a separate thread. Static state (CarsList, IDByCarNumDict,
 * IsPreloading and the sound fields) is shared by watcher callbacks, timer threads and
 * PreloadData, which replays recent history with IsPreloading set so that InsertNewNotify returns
 * at once.
 */
using ZalreZo.NotifyDBDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using BINParser;

namespace ZalreZo
{
    public class Core
    {
        /// <summary>
        /// One table adapter is shared by every thread that calls InsertNewNotify, so each Insert
        /// is done under a lock on it.
        /// </summary>
        private static readonly NotifiesDBTableAdapter adapter = new NotifiesDBTableAdapter();
        /// <summary>
        /// A Windows Forms timer raises Tick through the message loop, so Core must be built on a
        /// thread that runs one, such as the UI thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer MainTimer;
        /// <summary>
        /// Raised from InsertNewNotify only for cars on a trip, when the notification is not older
        /// than CS.IgnoreTime and GenerateAlert is true.
        /// </summary>
        public static event OnNotifyEvent OnNotify;

        /// <summary>
        /// Cars keyed by a long id; IDByCarNumDict maps a device number to that id. FSW_Changed
        /// indexes both without checks, so every watched device number needs an entry in each, or
        /// the indexer throws inside the watcher callback.
        /// </summary>
        public static Dictionary<long, CarGRParams> CarsList = new Dictionary<long, CarGRParams>();
        public static Dictionary<int, long> IDByCarNumDict = new Dictionary<int, long>();
        /// <summary>
        /// Each watcher maps to the DirInfo of its device folder. FSWListAdd keeps at most one
        /// watcher per device number, and FSW_Changed ignores events from a watcher that is no
        /// longer a key here.
        /// </summary>
        public Dictionary<FileSystemWatcher, DirInfo> FSWList = new Dictionary<FileSystemWatcher, DirInfo>();
        /// <summary>
        /// While true, both InsertNewNotify overloads return at once, so replayed history updates
        /// car state without storing or sending anything.
        /// </summary>
        static bool IsPreloading = false;

        /// <summary>
        /// Sound state is shared by SetMusic and PlayMusic: an empty CurrentFileName means nothing
        /// is playing, and PlayMusic puts CurrentPriority back to 666 when it finishes.
        /// </summary>
        static SoundPlayer sp;
        static string CurrentFileName = "";
        static int CurrentPriority = 666;

        public Core()
        {
            // Jabber is logged in before the cars are loaded and the timer starts, so
            // InsertNewNotify can check Jabber.IsConnected from the first tick.
            Jabber.Login();
            lock (CarsList)
            {
                CarsList = CarGRParams.Load();
            }

            MainTimer = new System.Windows.Forms.Timer();
            // Every 2000 ms MainTimer_Tick starts one background pass over all cars.
            MainTimer.Interval = 2000;
            MainTimer.Tick += new EventHandler(MainTimer_Tick);
            MainTimer.Start();
        }

        /// <summary>
        /// Replays the last CS.PreloadTime minutes of records for each car with a device number
        /// above zero. It returns early when a data folder is set but missing, or when PreloadTime
        /// is below 1.
        /// </summary>
        public void PreloadData()
        {
            if (!string.IsNullOrEmpty(CS.DataFolder) && !Directory.Exists(CS.DataFolder))
                return;
            if (CS.PreloadTime < 1) return;
            IsPreloading = true;
            try
            {
                // ReadFiles takes UTC bounds, matching the UTC DT values that CheckEvents sorts
                // by.
                foreach (var CarGRParams in CarsList.Where(p => p.Value.CarDevice > 0).Select(p => p.Value))
                {
                    var list = BINParser.AbstractLoader.ReadFiles<BINParser.DeviceRecord>(
                        new[] { CS.DataFolder },
                        CarGRParams.CarDevice,
                        null,
                        DateTime.UtcNow.AddMinutes(-CS.PreloadTime),
                        DateTime.UtcNow).ToList();
                    // Only the newest 100 records go through the notify checks; older ones just
                    // update start times and coordinates. For example, with 250 records the first
                    // 150 are passed with skipEventsCheck and the last 100 without it. The split
                    // follows the order ReadFiles returns, while CheckEvents sorts each part by
                    // DT.
                    if (list.Count < 100)
                        CheckEvents(CarGRParams, list);
                    else
                    {
                        var tlist = list.Take(list.Count() - 100).ToList();
                        CheckEvents(CarGRParams, tlist, true);
                        tlist = list.Skip(list.Count() - 100).ToList();
                        CheckEvents(CarGRParams, tlist);
                    }

                }
            }
            finally
            {
                // Runs even if reading or checking throws, so that later notifications are not
                // suppressed for good.
                IsPreloading = false;
            }

        }

        /// <summary>
        /// Adds watchers for cars not yet watched, while holding the FSWList lock. If any car
        /// exists but no data folder is set, it shows an error box and adds nothing. FSWListAdd
        /// skips devices already present, so calling this twice adds no duplicates.
        /// </summary>
        public void FSWListFill()
        {
            lock (FSWList)
            {
                if (CarsList.Count > 0 && string.IsNullOrEmpty(CS.DataFolder))
                {
                    MessageBox.Show(
                        "Не задан путь к папке с данными",
                        "Ошибка",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                foreach (var CarGRParams in CarsList.Where(p => p.Value.CarDevice > 0).Select(p => p.Value))
                {
                    FSWListAdd(CarGRParams);
                }
            }
        }

        /// <summary>
        /// Rebuilds all watchers after settings change. Unlike FSWListFill, it also rejects a
        /// configured folder that does not exist. Cleared watchers are not disabled here, but their
        /// events are dropped because FSW_Changed requires the sender to still be in FSWList.
        /// </summary>
        public void FSWListRefill()
        {
            if (CarsList.Count > 0 && string.IsNullOrEmpty(CS.DataFolder))
            {
                MessageBox.Show(
                    "Не задан путь к папке с данными",
                    "Ошибка",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
            if (!string.IsNullOrEmpty(CS.DataFolder) && !Directory.Exists(CS.DataFolder))
            {
                MessageBox.Show("Некорректный путь к папке с данными, проверьте настройки, текущий путь - \"" + CS.DataFolder + "\"");
                return;
            }

            lock (FSWList)
            {
                FSWList.Clear();

                foreach (var CarGRParams in CarsList.Where(p => p.Value.CarDevice > 0).Select(p => p.Value))
                {
                    FSWListAdd(CarGRParams);
                }
            }
        }

        /// <summary>
        /// Используется в начале работы приложения для инициализации активных файлов обхода с устройств
        /// </summary>
        /// <param name="CP"></param>
        public void FSWListAdd(CarGRParams CP)
        {
            // The match is by device number (DirInfo.CarNum against CarDevice), not by watcher, so
            // an existing device is left untouched.
            var alreadyExistsDir = FSWList.FirstOrDefault(p => p.Value.CarNum == CP.CarDevice);
            if (alreadyExistsDir.Key == null)
            {
                // Returns silently when the configured folder is missing. With an empty DataFolder
                // the device folder below becomes a path relative to the working directory.
                if (!string.IsNullOrEmpty(CS.DataFolder) && !Directory.Exists(CS.DataFolder))
                    return;
                // The folder name is the device number padded with zeros to 7 digits; for example,
                // device 1234 gives "0001234".
                var dirname = Path.Combine(CS.DataFolder, CP.CarDevice.ToString().PadLeft(7, '0'));
                if (!Directory.Exists(dirname))
                    Directory.CreateDirectory(dirname);

                var fsw = new FileSystemWatcher(dirname);

                fsw.Changed += FSW_Changed;
                // Filter "" lets every file through, and the extension check is done in
                // FSW_Changed. Only the Changed event is handled, so a created file is picked up
                // on its first write.
                fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                fsw.Filter = "";
                fsw.IncludeSubdirectories = true;
                fsw.EnableRaisingEvents = true;
                // FilesInfo maps a full file path to its last known length in bytes. FSW_Changed
                // compares new lengths with it to find how much was appended.
                var dirinfo = new DirInfo(CP.CarDevice, dirname);
                FSWList.Add(fsw, dirinfo);

                // The .route file that sorts last by path sets the initial OnTrip state, so
                // notifications can be stored before the next .route change arrives.
                var lastTripChanging = dirinfo.FilesInfo.Where(p => p.Key.Contains(".route"))
                        .OrderBy(p => p.Key)
                        .LastOrDefault();

                if (!string.IsNullOrEmpty(lastTripChanging.Key))
                {
                    // FileShare.ReadWrite lets the file be opened while the device writer still
                    // has it open for writing.
                    using (var fs = new FileStream(lastTripChanging.Key, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The trip flag is the byte 8 bytes before the end, and only the value 1
                        // means on trip. A file shorter than 8 bytes makes the seek fail with an
                        // IOException.
                        fs.Seek(fs.Length - 8, SeekOrigin.Begin);
                        var OnTrip = fs.ReadByte();
                        CP.OnTrip = OnTrip == 1;
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Stops and forgets the watcher of one car's device. Locking its DirInfo makes removal
        /// wait for any size update FSW_Changed is doing under the same lock.
        /// </summary>
        public void FSWListDelete(CarGRParams CP)
        {
            var fsw = FSWList.FirstOrDefault(p => p.Value.CarNum == CP.CarDevice).Key;
            if (fsw != null)
            {
                lock (fsw)
                {
                    lock (FSWList[fsw])
                    {
                        // Turning events off before removal stops the watcher from raising further
                        // callbacks for this device.
                        fsw.EnableRaisingEvents = false;
                        FSWList.Remove(fsw);
                    }
                }
            }
        }

        //Если требуется, то обновляем данные по она новых файлах, для еще не просмотренных, т.е. мы храним ид последнего просмотренного,
        //все что выше нового обрабатываем
        private void FSW_Changed(object sender, FileSystemEventArgs e)
        {
            // FileSystemWatcher raises this on thread-pool threads, so it can run at the same time
            // as timer passes, PreloadData and other callbacks.
            var info = new System.IO.FileInfo(e.FullPath);
            var ext = System.IO.Path.GetExtension(e.FullPath);

            // The comparison is case-sensitive, so an extension such as ".BIN" is ignored.
            if (!(ext == ".bin" || ext == ".sbin" || ext == ".route")) return;

            int DeviceInd;
            Dictionary<string, long> Files;
            DirInfo dinfo;

            var fsw = sender as FileSystemWatcher;
            if (fsw != null && FSWList.ContainsKey(fsw))
            {
                dinfo = FSWList[fsw];
                DeviceInd = dinfo.CarNum;
                Files = dinfo.FilesInfo;
            }
            else return;

            // Throws KeyNotFoundException if the device number has no id or the id has no car.
            var cgp = CarsList[IDByCarNumDict[DeviceInd]];
            var fsize = info.Length;

            int delta;
            // The delta is the file's growth since the last event, and a new file counts in full.
            // For example, a stored length of 1200 and a new length of 1236 give a delta of 36.
            // The stored length is updated before any records are read.
            lock (dinfo)
            {
                if (Files.ContainsKey(e.FullPath))
                {
                    var oldsize = Files[e.FullPath];
                    delta = (int)(fsize - oldsize);
                    dinfo.FilesInfo[e.FullPath] = fsize;
                }
                else //New file
                {
                    delta = (int)fsize;
                    dinfo.FilesInfo.Add(e.FullPath, fsize);
                }
            }
            // A .route change only refreshes the trip flag from the byte at length − 8. It yields
            // no records, and the lengths of .route files are still tracked.
            if (ext == ".route")
            {
                using (var fs = new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Seek(fsize - 8, SeekOrigin.Begin);
                    var OnTrip = fs.ReadByte();
                    cgp.OnTrip = OnTrip == 1;
                    fs.Close();
                }
                return;
            }

            // Records are 16 bytes in .sbin files and 12 bytes in .bin files.
            var recordSize = (ext == ".sbin") ? 16 : 12;

            // Integer division drops a partly written record. For example, a delta of 40 in a .bin
            // file gives 3 records.
            int ReadChars = delta / recordSize;

            // The loader is asked for ReadChars records from this file, and those items then go
            // through the same checks as the preload.
            var loader = AbstractLoader.LoaderByFileName(e.FullPath, ReadChars);
            CheckEvents(cgp, loader.Items);
        }

        /// <summary>
        /// Routes each record, oldest DT first, to the notify items that handle its record type.
        /// With skipEventsCheck true, no check runs, but start times, the previous point and the
        /// coordinate list are still updated.
        /// </summary>
        public void CheckEvents(CarGRParams cgp, List<DeviceRecord> items, bool skipEventsCheck = false)
        {
            // Start time 0 is set to now whenever a batch has any records, before any validity
            // filtering.
            if (items.Count > 0)
                cgp.SetStartTimes(0, DateTime.UtcNow);

            foreach (var rec in items.OrderBy(p => p.DT))
            {
                // The eight sensor checks run for records of every type. The type-specific checks
                // follow in the switch.
                if (!skipEventsCheck)
                {
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens1))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens1, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens2))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens2, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens3))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens3, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens4))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens4, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens5))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens5, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens6))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens6, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens7))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens7, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                    if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Sens8))
                    {
                        var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Sens8, CS.NotifiesEnum.NT_Priem);
                        if (item != null)
                            ((SensorNotifyItem)item).Check(rec);
                    }
                }
                // Record types not listed below get only the sensor checks.
                switch (rec.TypeId)
                {
                    case BINParser.RecordType.Main:
                        var childRec = rec as BINParser.DeviceMainRecord;
                        // A Main record that is not a DeviceMainRecord is skipped whole; continue
                        // moves on to the next record.
                        if (childRec == null) 
                            continue;
                        if (!skipEventsCheck)
                        {
                            // The power check runs before the position-validity filter, so it also
                            // sees records without a valid fix.
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Power))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Power, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((PowerNotifyItem)item).Check(rec);
                            }
                        }
                        // Records with zero HDOP, an invalid time or an unset DT stop here. They
                        // start no time-1 update, no position checks and no coordinate update.
                        if (!(childRec.HDOP != 0 && childRec.TimeValid && childRec.DT != DateTime.MinValue))
                            continue;

                        //понадобится при обработке координат из фоновой задачи для высчитывания разницы времен для посылки регулярки нет данных
                        cgp.SetStartTimes(1, DateTime.UtcNow);
                        if (!skipEventsCheck)
                        {
                            // Speed, movement, KT, zone and the three extra checks only see
                            // records that passed the validity filter above.
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Speed))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Speed, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((SpeedNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Move))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Move, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((MoveNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_KT))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_KT, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((KTNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Zone))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Zone, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((KTNotifyItem)item).Check(rec);
                            }
                            // Extra items are offered Main, 1-Wire temperature and wheel-pressure
                            // records, so each one must handle all three record types.
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra1))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra1, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra2))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra2, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra3))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra3, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                        }

                        //рисуем и сохраняем все координаты по порядку
                        cgp.PrevPointLat = childRec.Lattitude;
                        cgp.PrevPointLong = childRec.Longitude;
                        cgp.PrevPointTime = childRec.DT;
                        cgp.AddCoordsToList(new CoordsInfo(childRec.DT, childRec.Lattitude, childRec.Longitude));

                        break;
                    case BINParser.RecordType.CANEvent:
                        if (!skipEventsCheck)
                        {
                            var eventRec = rec as BINParser.DeviceEventRecord;
                            // A photo is queued only when photo control is on and a NewPhoto event
                            // was taken by request or by input; other reasons are ignored.
                            if (CS.PhotoControl && eventRec != null && eventRec.EventId == EventType.NewPhoto)
                            {
                                if (eventRec.PhotoReason == EventPhotoReason.ByRequest ||
                                    eventRec.PhotoReason == EventPhotoReason.ByInput)
                                    Program.photoLoader.AddPhotoInfo(eventRec.PhotoDT, eventRec.CameraNum, cgp);
                            }
                        }
                        break;

                    // Both temperature record types share one branch, and each of the eight
                    // temperature items is offered records of either type.
                    case BINParser.RecordType.Wire1_Temperature1234:
                    case BINParser.RecordType.Wire1_Temperature5678:
                        if (!skipEventsCheck)
                        {
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T1))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T1, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T2))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T2, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T3))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T3, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T4))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T4, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T5))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T5, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T6))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T6, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T7))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T7, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_T8))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_T8, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((WIREDetailNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra1))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra1, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra2))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra2, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra3))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra3, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                        }
                        break;
                    // Wheel-pressure records go to the pressure item and to the three extra items.
                    case BINParser.RecordType.WheelPressure:
                        if (!skipEventsCheck)
                        {
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Pressure))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Pressure, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((PressureNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra1))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra1, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra2))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra2, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                            if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Extra3))
                            {
                                var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Extra3, CS.NotifiesEnum.NT_Priem);
                                if (item != null)
                                    ((ExtraNotifyItem)item).Check(rec);
                            }
                        }
                        break;
                }
            }
        }

        //Вызывается раз в 2 секунды
        void MainTimer_Tick(object sender, EventArgs e)
        {
            // Each tick starts a new foreground thread and does not wait for earlier ones, so a
            // pass that takes longer than 2 seconds overlaps the next.
            var thread = new Thread(ExecuteThread);
            thread.Start();
        }

        /// <summary>
        /// Runs the time-based checks with a null record for each car with a device number above
        /// zero, then refreshes the car list on the main form if it exists.
        /// </summary>
        private static void ExecuteThread()
        {
            // Iterates over an array copy of the values, so the car list is not enumerated
            // directly while other threads use it.
            foreach (var cgp in CarsList.Values.ToArray().Where(p => p.CarDevice > 0))
            {
                //' проверка ошибки времени приема
                if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Priem))
                {
                    var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Priem, CS.NotifiesEnum.NT_Priem);
                    if (item != null)
                        item.Check(null);
                }

                // проверка ошибки местоположения
                if (cgp.IsNotifyEnabledByType(CS.NotifiesEnum.NT_Place))
                {
                    var item = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Place, CS.NotifiesEnum.NT_Priem);
                    if (item != null)
                        item.Check(null);
                }

                // The extra items under NT_Priem and NT_Place are checked whenever they exist,
                // without the IsNotifyEnabledByType test used for the two checks above.
                var extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Priem, CS.NotifiesEnum.NT_Extra1);
                if (extraItem != null)
                    extraItem.Check(null);

                extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Priem, CS.NotifiesEnum.NT_Extra2);
                if (extraItem != null)
                    extraItem.Check(null);

                extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Priem, CS.NotifiesEnum.NT_Extra3);
                if (extraItem != null)
                    extraItem.Check(null);

                extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Place, CS.NotifiesEnum.NT_Extra1);
                if (extraItem != null)
                    extraItem.Check(null);

                extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Place, CS.NotifiesEnum.NT_Extra2);
                if (extraItem != null)
                    extraItem.Check(null);

                extraItem = cgp.GetNotifyItemByType(CS.NotifiesEnum.NT_Place, CS.NotifiesEnum.NT_Extra3);
                if (extraItem != null)
                    extraItem.Check(null);
            }
            if (Program.MainMessengerForm != null)
            {
                Program.MainMessengerForm.tlCarListRefreshDataSource();
            }
        }

        /// <summary>
        /// Short form that always asks for an alert (GenerateAlert = true).
        /// </summary>
        public static void InsertNewNotify(CarGRParams cgp, CS.NotifiesEnum Type, DateTime DT, String Message, CS.MessageType MessageType, int Redirect)
        {
            if (IsPreloading) return;
            InsertNewNotify(cgp, Type, DT, Message, MessageType, true, Redirect);
        }



        /// <summary>
        /// Builds a new SmtpClient from the current settings for each message, with SSL when
        /// ConnectionType is above 0. Any argument that is not a MailMessage is ignored, and every
        /// exception is swallowed, so a failed send leaves no trace.
        /// </summary>
        private static void ExecuteMailThread(object mail)
        {
            try
            {
                var Client = new SmtpClient(CS.SMTPServer, CS.MailPort)
                {
                    UseDefaultCredentials = false,
                    // UserName и Password учетной записи почты от которой идет отправка
                    Credentials = new NetworkCredential(CS.MailAddress, CS.MailPassword),
                    EnableSsl = CS.ConnectionType > 0,
                    DeliveryMethod = SmtpDeliveryMethod.Network
                };
                if (mail is MailMessage)
                {
                    Client.Send(mail as MailMessage);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends one redirect SMS text through the COM port modem and swallows any failure.
        /// </summary>
        private static void ExecuteSMSThread(object SMS)
        {
            try
            {
                COMPort.SendRedirectSMS((string)SMS);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends one redirect text over Jabber and swallows any failure.
        /// </summary>
        private static void ExecuteJabberThread(object Message)
        {
            try
            {
                Jabber.SendRedirectMessage(Message as string);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the notification and sends it on, but only for cars on a trip. When OnTrip is
        /// false nothing is stored or sent. The redirect outputs run on their own threads, so this
        /// method does not wait for them to be delivered.
        /// </summary>
        public static void InsertNewNotify(CarGRParams cgp, CS.NotifiesEnum Type, DateTime DT, String Message, CS.MessageType MessageType, bool GenerateAlert, int Redirect)
        {
            if (IsPreloading) return;

            if (cgp.OnTrip)
            {
                lock (adapter)
                {
                    // The row is written before the age filter, so old notifications are still
                    // stored even when no alert follows.
                    adapter.Insert(cgp.CarDevice, cgp.Name, MessageType.ToString(), Type.ToString(), DT, Message, false);
                }

                // DT is compared with UtcNow, so callers pass UTC. For example, with IgnoreTime at
                // 10 minutes, a notification 15 minutes old is stored but raises no event, sound
                // or redirect.
                if (CS.IgnoreTime > new TimeSpan(0) && DT < DateTime.UtcNow - CS.IgnoreTime)
                    return;
                
                if (OnNotify != null && GenerateAlert)
                {
                    OnNotify(cgp.CarDevice, Type, DT, Message, MessageType);
                }

                if (CS.SoundsEnabled)
                    SetMusic(Type);

                if (CS.MailRedirect)
                {
                    // Mail is sent only when server, port, sender, password and redirect address
                    // are all set.
                    if (!(string.IsNullOrEmpty(CS.SMTPServer) || CS.MailPort <= 0
                        || string.IsNullOrEmpty(CS.MailAddress) || string.IsNullOrEmpty(CS.MailPassword)
                        || string.IsNullOrEmpty(CS.MailRedirectAddress)))
                    {
                        switch (MessageType)
                        {
                            case CS.MessageType.MT_NotifyMessage:
                                // Redirect is a bit mask used only for MT_NotifyMessage: bit 0
                                // enables mail, bit 1 Jabber and bit 2 SMS. For example, Redirect
                                // = 5 sends mail and SMS but not Jabber. Driver and operator
                                // messages depend only on their own settings flags.
                                if (CS.MailNotify && ((Redirect & 0x1) == 0x1))
                                {
                                    // One thread and one MailMessage per ';'-separated address;
                                    // empty entries are dropped.
                                    foreach (var tmp in CS.MailRedirectAddress.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        var thread = new Thread(ExecuteMailThread);
                                        thread.Start(new MailMessage(CS.MailAddress,
                                                            tmp,
                                                            "Новое событие по ТС: " + cgp.Name,
                                                            cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message));
                                    }
                                }
                                break;
                            case CS.MessageType.MT_JBMessage:
                                if (CS.MailDriver)
                                {
                                    foreach (var tmp in CS.MailRedirectAddress.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        var thread = new Thread(ExecuteMailThread);
                                        thread.Start(new MailMessage(CS.MailAddress,
                                                            tmp,
                                                            "Сообщение диспетчеру от водителя ТС " + cgp.Name,
                                                            "Сообщение диспетчеру от водителя ТС " + cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message));
                                    }
                                }
                                break;
                            case CS.MessageType.MT_OutMessage:
                                if (CS.MailOperator)
                                {
                                    foreach (var tmp in CS.MailRedirectAddress.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        var thread = new Thread(ExecuteMailThread);
                                        thread.Start(new MailMessage(CS.MailAddress,
                                                            tmp,
                                                            "Сообщение от диспетчера водителю ТС " + cgp.Name,
                                                            "Сообщение от диспетчера водителю ТС " + cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message));
                                    }
                                }
                                break;
                        }
                    }
                }

                if (CS.JabberRedirect)
                {
                    if (Jabber.IsConnected)
                    {
                        // A single thread object is made here, and at most one switch branch
                        // starts it with the text to send.
                        var thread = new Thread(ExecuteJabberThread);
                        switch (MessageType)
                        {
                            case CS.MessageType.MT_NotifyMessage:
                                if (CS.JabberNotify && ((Redirect >> 1 & 0x1) == 0x1))
                                    thread.Start("Новое событие по ТС: " + cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                            case CS.MessageType.MT_JBMessage:
                                if (CS.JabberDriver)
                                    thread.Start("Сообщение диспетчеру от водителя ТС " + cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                            case CS.MessageType.MT_OutMessage:
                                if (CS.JabberOperator)
                                    thread.Start("Сообщение от диспетчера водителю ТС " + cgp.Name + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                        }
                    }
                }

                if (CS.UseModem && CS.SMSRedirect)
                {
                    // The port is opened when needed. If it still is not open, the SMS is skipped
                    // without any message.
                    if (!COMPort.PortWasOpen)
                        COMPort.OpenPort();
                    if (COMPort.PortWasOpen)
                    {
                        var thread = new Thread(ExecuteSMSThread);
                        switch (MessageType)
                        {
                            case CS.MessageType.MT_NotifyMessage:
                                if (CS.SMSNotify && ((Redirect >> 2 & 0x1) == 0x1))
                                    thread.Start("Новое событие по ТС: " + cgp.Name + ": " + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                            case CS.MessageType.MT_JBMessage:
                                if (CS.SMSDriver)
                                    thread.Start("Сообщение диспетчеру от водителя ТС " + cgp.Name + ": " + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                            case CS.MessageType.MT_OutMessage:
                                if (CS.SMSOperator)
                                    thread.Start("Сообщение от диспетчера водителю ТС " + cgp.Name + ": " + "\r\n" + DT.ToLocalTime() + ": " + Message);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a sound for the notification type, if that type has a configured sound file under
        /// ExePath\Sounds that exists. An operator message (NT_OpMsg) plays once instead of
        /// looping.
        /// </summary>
        private static void SetMusic(CS.NotifiesEnum type)
        {
            var isOutMessage = type == CS.NotifiesEnum.NT_OpMsg;
            var typeInt = (int)type;
            if (typeInt < 0)
                typeInt += 30 + typeInt;

            var SC = CS.Sounds.FirstOrDefault(p => p.type == type);
            if (SC == null) return;

            var path = Path.Combine(CS.ExePath, "Sounds", SC.SoundFileName);
            if (!File.Exists(path)) return;

            // When nothing is playing, any sound starts. Otherwise only a lower priority number
            // replaces the current one. For example, with priority 5 playing, 3 switches to its
            // sound and 7 is ignored.
            if (CurrentFileName == "")
            {
                CurrentFileName = path;
                CurrentPriority = SC.priority;
                // Background threads do not keep the process alive after the UI exits.
                new Thread(() => PlayMusic(isOutMessage)) { IsBackground = true }.Start();
                return;
            }

            if (SC.priority < CurrentPriority)
            {
                CurrentFileName = path;
                CurrentPriority = SC.priority;
                new Thread(() => PlayMusic(isOutMessage)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Plays CurrentFileName on the shared SoundPlayer. The file is read fully into memory
        /// first, so it is not kept open during playback.
        /// </summary>
        private static void PlayMusic(bool OutMessage)
        {
            try
            {
                if (sp == null)
                    sp = new SoundPlayer();
                sp.Stream = new MemoryStream(File.ReadAllBytes(CurrentFileName));
                // In loop mode the sound repeats until no car has HasNewNotifies set, checked
                // every 500 ms, and this thread blocks until then.
                if (!OutMessage && CS.SoundsLoop)
                {
                    sp.PlayLooping();
                    while (CarsList.Where(p => p.Value.HasNewNotifies).FirstOrDefault().Value != null)
                    {
                        Thread.Sleep(500);
                    }
                    sp.Stop();
                }
                else
                {
                    // Play returns at once, so the reset below runs right away and the next
                    // notification can start another sound.
                    sp.Play();
                }
                // Resetting the priority and file name lets SetMusic start any sound again.
                CurrentPriority = 666;
                CurrentFileName = "";
            }
            catch
            {
            }
        }

    }
}
