/*
 * Decodes a photo list reply from a socket into a status record with per-photo entries, and builds
 * archive paths for those entries. Every field comes from a SocketHelpers read in a fixed order,
 * so the sequence of reads in the constructor follows the wire layout and must not be reordered.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;

namespace DataLoader
{
    public enum PhotoRequestStatus { Waiting = 0, OK = 1, NotFound = 2, InvalidTimeInterval = 3, Error = 255 }

    public sealed class PhotoRequestResult
    {
        public PhotoRequestStatus Status;
        public int RequestId;
        public int PercentCompleted;
        public int FileCount;
        internal int RespLength;
        internal int RespSerial;
        internal int RespFlags;

        public CameraType CameraType;
        public PhotoListEntry[] Entries;

        public DateTime SDUTC, EDUTC; // start/end date/time UTC


        /// <summary>
        /// An empty Entries array lets callers iterate a result that was never read from the wire.
        /// </summary>
        internal PhotoRequestResult()
        {
            Entries = new PhotoListEntry[] { };
        }
        internal PhotoRequestResult(Socket sck)
        {
            RespLength = SocketHelpers.ReadInt32(sck);
            RespSerial = SocketHelpers.ReadInt32(sck);

            RequestId = SocketHelpers.ReadInt32(sck);
            Status = (PhotoRequestStatus)SocketHelpers.ReadBytes(sck, 1)[0];
            PercentCompleted = SocketHelpers.ReadBytes(sck, 1)[0];

            RespFlags = SocketHelpers.ReadInt16(sck);

            // FileCount entries follow, each holding a serial, a camera byte, a packed time, a
            // 16-bit id, a size and a loaded byte where any non-zero value means true.
            FileCount = SocketHelpers.ReadInt32(sck);
            List<PhotoListEntry> entries = new List<PhotoListEntry>();
            for (int i = 0; i < FileCount; i++)
            {
                PhotoListEntry entry = new PhotoListEntry();
                entry.Serial = SocketHelpers.ReadInt32(sck);
                entry.Camera = SocketHelpers.ReadBytes(sck, 1)[0];

                int dateTime = SocketHelpers.ReadInt32(sck);
                // Unpacks the DOS-style packed date-time: bits 25-31 hold years after 1980, 21-24
                // the month, 16-20 the day, 11-15 the hour, 5-10 the minute and 0-4 the seconds
                // halved, so a stored 10 becomes 20 seconds.
                entry.DT = new DateTime(1980 + (dateTime >> 25), (dateTime >> 21) & 15, (dateTime >> 16) & 31, (dateTime >> 11) & 31, (dateTime >> 5) & 63, (dateTime & 31) << 1, DateTimeKind.Utc);

                entry.Id = SocketHelpers.ReadInt16(sck);
                entry.Size = SocketHelpers.ReadInt32(sck);
                entry.Loaded = SocketHelpers.ReadBytes(sck, 1)[0] > 0;

                entries.Add(entry);
            }
            Entries = entries.ToArray();
        }

        public override string ToString()
        {
            return Status + ": " + RequestId + ", files: " + FileCount + ", completed: " + PercentCompleted;
        }
    }

    public sealed class PhotoListEntry
    {
        public int Serial;
        public byte Camera;
        public DateTime DT;
        public int Id;
        public int Size;
        public bool Loaded;

        /// <summary>
        /// Example: deviceSerial 100, DT 7 May 2021, Serial 5, Camera 3 and Id 9 give
        /// 100\Year_2021\Mon_05\Date_07\AGDS_5_03_210507_&lt;time&gt;_9.jpg; the camera is
        /// zero-padded to two digits.
        /// </summary>
        public string AggregateFullFileName(int deviceSerial)
        {
            return string.Format("{0}\\Year_{1:yyyy}\\Mon_{1:MM}\\Date_{1:dd}\\AGDS_{2}_{3:D2}_{1:yyMMdd}_{1:hhmmss}_{4}.jpg", deviceSerial, DT, Serial, Camera, Id);
        }
        public override string ToString()
        {
            return string.Format("Serial:{0}, Camera:{1}, DT:{2}, Id:{3}, Size:{4}, Loaded:{5},", Serial, Camera, DT, Id, Size, Loaded);
        }
    }
}
