/*
 * Collects per-car file listings, holds sound notification settings, and encodes images as byte
 * arrays. DirInfo reads its directory once, in the constructor, so later changes on disk are not
 * reflected. SoundClass is a plain holder of its four values, and ByteImageConverter is a
 * stateless helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZalreZo
{
    public class DirInfo
    {
        /// <summary>
        /// Номер машины.
        /// </summary>
        public int CarNum;
        /// <summary>
        /// Информация о файлах. Первое - имя файла, второе - длина файла.
        /// </summary>
        public Dictionary<string, long> FilesInfo;

        public DirInfo(int ACarNum, string DirPath)
        {
            this.CarNum = ACarNum;
            FilesInfo = new Dictionary<string, long>();
            // Only the top level of DirPath is scanned, and keys are the paths as
            // Directory.GetFiles returns them, prefixed with DirPath. The extension match is
            // case-sensitive, so "a.BIN" is skipped while "a.bin" and "a.route" are kept.
            string[] _files = Directory.GetFiles(DirPath).Where(p => (Path.GetExtension(p) == ".bin" || Path.GetExtension(p) == ".sbin" || Path.GetExtension(p) == ".route")).ToArray();
            foreach (string file in _files)
            FilesInfo.Add(file, new FileInfo(file).Length);
        }
     }

    public class SoundClass
    {
        private int _priority;
        private string _NotifyName;
        private string _SoundFileName;
        private CS.NotifiesEnum _type;

        public int priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public string NotifyName
        {
            get { return _NotifyName; }
            set { _NotifyName = value; }
        }

        public string SoundFileName
        {
            get { return _SoundFileName; }
            set { _SoundFileName = value; }
        }

        public CS.NotifiesEnum type
        {
            get { return _type; }
            set { _type = value; }
        }

        public SoundClass(int _priority, string _NotifyName, string _SoundFileName, CS.NotifiesEnum _type)
        {
            this.priority = _priority;
            this.NotifyName = _NotifyName;
            this.SoundFileName = _SoundFileName;
            this.type = _type;
        }


    }

    public enum Notify_OnCondEnabled { POWER_PMAIN = 0, POWER_NO_PMAIN = 1, POWER_BOTH_State = 2 }

    public static class ByteImageConverter
    {
        public static byte[] ToByteArray(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (var ms = new MemoryStream())
            {
                // The image is encoded into the memory stream in the requested format. ToArray
                // then copies the full buffer whatever the stream position is, so no rewind is
                // needed.
                image.Save(ms, format);
                return ms.ToArray();
            }
        }
    }
}
