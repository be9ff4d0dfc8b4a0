using System;

namespace DataLoader
{
    public class GetFileItem
    {
        public int DeviceID;
        public FileSource Source;
        public string User;
        public string FileName;
        public int Length;
        public DateTime Modified;
        public byte[] Data;
    }
}
