/*
 * Result of a remote file delete, where IsOK is true only for ServerFlags.OK.
 */
using System;
using System.Net.Sockets;

namespace DataLoader
{
    public class ResponseDeleteFile
    {
        public int DeviceID;
        public FileSource Source;
        public string FileName;
        public string User;
        public ServerFlags Result;

        public bool IsOK
        {
            get { return Result == ServerFlags.OK; }
        }

        /// <summary>
        /// Gives a case-insensitive key: User "Bob", DeviceID 7, Source as 2 and FileName "A.TXT"
        /// give "bob-7-2-a.txt", and a null User becomes empty.
        /// </summary>
        public string UniqID { get { return (this.User ?? "").ToLower() + "-" + this.DeviceID + "-" + (int)this.Source + "-" + this.FileName.ToLower(); } }

        public override string ToString()
        {
            return this.FileName + ": " + Result;
        }
    }


}
