/*
 * Queues requested photos and, on a five-second timer, downloads the matching files from a remote
 * data loader into the photo folder. AddPhotoInfo adds entries under lockObj. Each tick groups
 * idle entries by device, lists the server files near their times, matches file names to camera
 * and timestamp, marks each match InWork and starts an async download. FileComplete writes the
 * bytes, may raise a notification, and removes the entry under the same lock. SendPhotoRequest
 * asks a device to take a photo and reports the outcome through OnPhotoRequestComplete, with an
 * empty string on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataLoader;

namespace ZalreZo
{
    public class PhotoLoader
    {
        public event OnPhotoRequestCompleteDelegate OnPhotoRequestComplete;

        private IDataLoader _DataLoader;
        /// <summary>
        /// Created lazily, only when photo control is on and address, user and password are all
        /// non-empty; otherwise it returns null and tries again on the next read.
        /// </summary>
        private IDataLoader DataLoader
        {
            get
            {
                if (_DataLoader == null)
                {
                    if (CS.PhotoControl &&
                        !string.IsNullOrEmpty(CS.ServerAddress) &&
                        !string.IsNullOrEmpty(CS.ServerUser) &&
                        !string.IsNullOrEmpty(CS.ServerPassword))
                    {

                        _DataLoader = DataLoaderFactory.Create(ServerVersion.V4, CS.ServerAddress, CS.ServerPort, CS.ServerUser, CS.ServerPassword,false);
                        if (_DataLoader != null)
                            return _DataLoader;
                    }

                    return null;
                }

                return _DataLoader;
            }
        }


        /// <summary>
        /// A Windows Forms timer, so TimerOnTick runs on the thread that owns its message loop, not
        /// on a pool thread.
        /// </summary>
        public Timer timer = new Timer();
        public List<PhotoInfo> PhotoList = new List<PhotoInfo>();
        private readonly object lockObj = new object();

        public PhotoLoader()
        {
            timer.Interval = 5000;
            timer.Tick += TimerOnTick;
            timer.Start();
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            lock (lockObj)
            {
                try
                {
                    // InWork entries are skipped so that a file already downloading is not
                    // requested a second time.
                    var groups = PhotoList.Where(p => !p.InWork).GroupBy(p => p.cgp.CarDevice);

                    foreach (var group in groups)
                    {
                        List<PhotoInfo> l = group.ToList();

                        if (DataLoader != null)
                        {
                            // The window runs from the group's earliest to its latest photo time,
                            // widened by five minutes on each side; photos at 10:02 and 10:07
                            // query 09:57 to 10:12.
                            var res = DataLoader.GetFileList(group.Key, FileSource.SavedToISS, l.Min(p => p.PhotoDT).AddMinutes(-5), l.Max(p => p.PhotoDT).AddMinutes(5));

                            foreach (ResponseFileItem r in res.Items)
                            {
                                // Fields 5, 6 and 7 must equal the two-digit camera number, the
                                // yyMMdd date and the hhmmss time. A name with fewer than eight
                                // fields throws, and the empty catch then ends this tick.
                                string[] st = r.FileName.Split('_');

                                foreach (PhotoInfo photoInfo in l)
                                {
                                    if (st[5] == photoInfo.CameraNum.ToString("00") && st[6] == photoInfo.PhotoDT.Date.ToString("yyMMdd")
                                                                                    && st[7] == photoInfo.PhotoDT.TimeOfDay.ToString("hhmmss"))
                                    {

                                        photoInfo.FileName = r.FileName;
                                        photoInfo.InWork = true;

                                        PhotoInfo info = photoInfo;
                                        // The continuation gets this entry so that FileComplete
                                        // can save its file and remove it from the list.
                                        DataLoader.GetFileAsync(r, null).ContinueWith(rr => FileComplete(rr, info));
                                    }
                                }
                            }
                        }
                    }

                    // Entries whose CreateDT is more than 30 minutes old are dropped, whether or
                    // not a download started.
                    PhotoList.RemoveAll(p => p.CreateDT < DateTime.UtcNow.AddMinutes(-30)); // удаляем зависшие
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Runs as a task continuation, so it takes lockObj itself before removing the entry. If
        /// the download faulted, arg.Result throws, the entry stays InWork, and only the 30-minute
        /// purge removes it.
        /// </summary>
        private void FileComplete(System.Threading.Tasks.Task<byte[]> arg, PhotoInfo photoInfo)
        {
            string fn = Path.Combine(CS.PhotoFolder, photoInfo.FileName);

            // A file name that resolves outside the photo folder, for example through "..\", is
            // not written, but its entry is still removed below.
            if (IsInsideFolder(CS.PhotoFolder, fn))
            {
                string p = Path.GetDirectoryName(fn);

                if (p != null && !Directory.Exists(p))
                    Directory.CreateDirectory(p);

                File.WriteAllBytes(fn, arg.Result);

                if (CS.PhotoNotify)
                {
                    Core.InsertNewNotify(photoInfo.cgp, CS.NotifiesEnum.NT_Photo, DateTime.UtcNow, fn, CS.MessageType.MT_NotifyMessage, 0);
                }
            }

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(lockObj, ref lockTaken);
                PhotoList.Remove(photoInfo);
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(lockObj);
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // The trailing separator stops "C:\Photos" from matching "C:\Photos2\a.jpg". An empty
            // folder means the current directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        public string GetExceptionMessage(Exception ex)
        {
            string msg;

            if (ex is DataLoaderException)
            {
                msg = "Ошибка подключения к серверу:\r\n";
                // Error codes not listed here leave only the header line.
                switch ((ex as DataLoaderException).ErrorCode)
                {
                    case ServerErrorCode.InternalServerError: msg += "Внутренняя ошибка сервера"; break;
                    case ServerErrorCode.RequestCorrupted: msg += "Запрос поврежден"; break;
                    case ServerErrorCode.AuthError: msg += "Ошибка аутентификации"; break;
                    case ServerErrorCode.AccessDenied: msg += "Доступ запрещен"; break;
                    case ServerErrorCode.RequestInOldFormat: msg += "Запрос в старом формате"; break;
                    case ServerErrorCode.RequestTooSlow: msg += "Слишком медленный запрос (больше 15 секунд)"; break;
                    case ServerErrorCode.MalformedPacket: msg += "Ошибка в запросе/пакете данных"; break;
                }
            }
            else
            {
                msg = "Ошибка подключения к серверу:\r\n" + ex.Message;
            }

            return msg;
        }

        public void AddPhotoInfo(DateTime _PhotoDT, int _CameraNum, CarGRParams _cgp)
        {
            lock (lockObj)
            {
                PhotoList.Add(new PhotoInfo(_PhotoDT, _CameraNum, _cgp));
            }
        }

        public void SendPhotoRequest(int sernum, int CameraNum, CameraType camType)
        {
            // With no loader configured, nothing is sent and the event is never raised.
            if (DataLoader != null)
            {
                var t = DataLoader.PhotoMakeAsync(sernum, CameraNum, camType);
                t.ContinueWith(PhotoMakeComplete);
            }
        }

        private void PhotoMakeComplete(System.Threading.Tasks.Task<PhotoRequestResult> res)
        {
            if (OnPhotoRequestComplete != null)
            {
                // A faulted task carries an AggregateException, so its inner exception is used
                // when one exists.
                OnPhotoRequestComplete(res.Exception != null ? GetExceptionMessage(res.Exception.InnerException ?? res.Exception) : string.Empty);
            }
        }

    }
}
