using System;
using System.IO;
using System.Text;

namespace BINParser
{
    /// <summary>
    /// Запись устройства: 12 байт (.bin: ATTR, DATA_1, DATA_2) или 16 байт (.sbin: TIME, P1, P2, FLAGS).
    /// В .sbin TIME - секунды от 01.01.2000 UTC, младший байт P1 - тип записи, FLAGS - InputFlags.
    /// </summary>
    public abstract class DeviceRecord : DeviceRecordLite
    {
        internal static readonly DateTime DT_FROM = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public uint ATTR;
        public uint FLAGS;
        public uint DATA_1;
        public uint DATA_2;
        public int Index;
        public DateTime FileDate;
        public DeviceMainRecord MainRecord;
        public DeviceMainRecord MainRecordPrev;
        internal int RecordLength;

        /// <summary>
        /// Имя недельного файла записи (yyMMdd понедельника по UTC и расширение)
        /// </summary>
        public string FileName
        {
            get { return DataSortHandler.fileNameByDateTime(DT) + (RecordLength == 16 ? ".sbin" : ".bin"); }
        }

        protected DeviceRecord(uint TIME, uint P1, uint P2, uint FLAGS)
        {
            ATTR = TIME;
            DATA_1 = P1;
            DATA_2 = P2;
            this.FLAGS = FLAGS;
            RecordLength = 16;
            TypeId = (RecordType)(P1 & 0xFF);
            Inputs = (InputFlags)FLAGS;
            DT = DT_FROM.AddSeconds(TIME);
            TimeValid = true;
            CRCValid = true;
        }

        protected DeviceRecord(uint F_ATR, uint W1, uint W2)
        {
            ATTR = F_ATR;
            DATA_1 = W1;
            DATA_2 = W2;
            RecordLength = 12;
            CRCValid = true;
        }

        public virtual byte[] ToSBIN()
        {
            return BinaryFinalize(TypeId, DATA_1 & 0xFFFFFF00, DATA_2);
        }

        protected byte[] BinaryFinalize(RecordType type, uint p1, uint p2)
        {
            byte[] result = new byte[16];
            BitConverter.GetBytes((uint)(DT - DT_FROM).TotalSeconds).CopyTo(result, 0);
            BitConverter.GetBytes(p1 | ((uint)type & 0xFF)).CopyTo(result, 4);
            BitConverter.GetBytes(p2).CopyTo(result, 8);
            BitConverter.GetBytes((uint)Inputs).CopyTo(result, 12);
            return result;
        }

        protected static string ToBitsHL(long value, int bits, string sep)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = bits - 1; i >= 0; i--)
            {
                sb.Append(((value >> i) & 1) == 1 ? '1' : '0');
                if (i > 0 && i % 8 == 0)
                    sb.Append(sep);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Пишет запись в ее собственном виде: 12 байт (.bin) или 16 байт (.sbin)
        /// </summary>
        public void WriteEntireRecord(Stream stm)
        {
            byte[] data = RecordLength == 16 ? ToSBIN() : new byte[12];
            if (RecordLength != 16)
            {
                BitConverter.GetBytes(ATTR).CopyTo(data, 0);
                BitConverter.GetBytes(DATA_1).CopyTo(data, 4);
                BitConverter.GetBytes(DATA_2).CopyTo(data, 8);
            }
            stm.Write(data, 0, data.Length);
        }
    }
}
