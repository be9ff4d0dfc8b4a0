/*
 * Holds a photo's capture time, camera number and CarGRParams, along with a file name and an
 * in-work flag.
 */
using System;

namespace ZalreZo
{
    public class PhotoInfo
    {
        public DateTime PhotoDT;
        public int CameraNum;
        public CarGRParams cgp;
        public string FileName;
        public bool InWork;
        public DateTime CreateDT;

        public PhotoInfo(DateTime _PhotoDT, int _CameraNum, CarGRParams _cgp)
        {
            PhotoDT = _PhotoDT;
            CameraNum = _CameraNum;
            cgp = _cgp;
            // Creation time is stored in UTC, so any age check against CreateDT must also use UTC.
            CreateDT = DateTime.UtcNow;
        }
    }
}
