namespace BINParser
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    public sealed class BINLoader : AbstractLoader
    {
        internal const int FLAG_MAIN_RECORD = 0x8000000;
        internal const int YEAR_START = 0x7d0;
        private const string LASTPOSITION = "lastposition.bin";

        internal BINLoader()
        {
        }

        public BINLoader(Stream stm, LoaderParams parms)
        {
            base.RECORD_LENGTH = 0xc;
            bool breakFlag = false;
            base.FileName = parms.fileName;
            this.Process(stm, parms, ref breakFlag);
        }

        private BINLoader(Stream stm, LoaderParams parms, ref bool breakFlag)
        {
            base.RECORD_LENGTH = 0xc;
            base.FileName = parms.fileName;
            this.Process(stm, parms, ref breakFlag);
        }

        internal static void calculateYear(Stream stm, int recordLength, ref int currentYEAR)
        {
            byte[] buffer = new byte[recordLength];
            int year = DateTime.Now.Year;
            long position = stm.Position;
            stm.Position = 0L;
            while ((stm.Read(buffer, 0, recordLength) == recordLength) && (currentYEAR < 0))
            {
                uint fATR = (uint) ((((buffer[0] | (buffer[1] << 8)) | (buffer[2] << 0x10)) | (buffer[3] << 0x18)) & 0xffffffff);
                uint w1 = (uint) ((((buffer[4] | (buffer[5] << 8)) | (buffer[6] << 0x10)) | (buffer[7] << 0x18)) & 0xffffffff);
                uint w2 = (uint) ((((buffer[8] | (buffer[9] << 8)) | (buffer[10] << 0x10)) | (buffer[11] << 0x18)) & 0xffffffff);
                if (((fATR & FLAG_MAIN_RECORD) == 0) && ((w1 & 0xff) == (uint)RecordType.Analog))
                {
                    int yearOffset = (int) ((w2 >> 0x12) & 0x7f);
                    if (yearOffset != 0x7f)
                    {
                        currentYEAR = YEAR_START + yearOffset;
                        break;
                    }
                }
                else if ((fATR & FLAG_MAIN_RECORD) > 0)
                {
                    currentYEAR = year - ((((year - 0x7d8 - (((int) w2) & 15)) % 16) + 16) % 16); // год - 2008 по модулю 16: последний такой год, не позже текущего
                    if (currentYEAR > year)
                    {
                        currentYEAR = year;
                    }
                }
            }
            stm.Seek(position, SeekOrigin.Begin);
        }

        internal static DateTime unpackDateTime(uint F_ATR, uint F_2, int year)
        {
            int seconds = ((int) F_ATR) & 0x1ffff;
            if (seconds > 0x15180)
            {
                return DateTime.MinValue;
            }
            int month = (int) ((F_ATR >> 0x11) & 15);
            if ((month >= 1) && (month <= 12))
            {
                int day = (int) ((F_ATR >> 0x15) & 0x1f);
                if ((day >= 1) && (day <= 0x1f))
                {
                    if ((month == 2) && ((day > 0x1d) || (!DateTime.IsLeapYear(year) && (day > 0x1c))))
                    {
                        return DateTime.MinValue;
                    }
                    try
                    {
                        return new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
                    }
                    catch
                    {
                    }
                }
            }
            return new DateTime().AddSeconds(seconds);
        }

        private void Process(Stream stm, LoaderParams parms, ref bool breakFlag)
        {
            
            if (stm == null)
            {
                throw new Exception("BINLoader: Parameter 'stm' cannot be NULL");
            }
            byte[] buffer = new byte[base.RECORD_LENGTH];
            int currentYEAR = -1;
            if (parms == null)
            {
                parms = new LoaderParams("");
            }
            if (string.IsNullOrEmpty(parms.fileName))
            {
                throw new Exception("Need parms.fileName field");
            }
            Match match = AbstractLoader.rxFILENAME.Match(Path.GetFileNameWithoutExtension(parms.fileName));
            if (match.Success)
            {
                int serial = int.Parse(match.Groups[1].Value);
                if (serial > 21999)
                {
                    calculateYear(stm, base.RECORD_LENGTH, ref currentYEAR);
                }
                if (currentYEAR < 0)
                {
                    currentYEAR = YEAR_START + int.Parse(match.Groups[2].Value);
                }
            }
            else
            {
                calculateYear(stm, base.RECORD_LENGTH, ref currentYEAR);
            }
            stm.Position = 0L;
            base.Items = new List<DeviceRecord>(((int) (stm.Length / base.RECORD_LENGTH)) + 1);
            int index = 1;
            base.seekOfNeed(stm, parms);
            DeviceMainRecord mainRecordPrev = null;
            DateTime maxDT = DateTime.UtcNow.AddDays(1.0);
            DateTime fileDate = this.extractFileDate(parms.fileName);
            while ((stm.Read(buffer, 0, base.RECORD_LENGTH) == base.RECORD_LENGTH) && (!parms.RequiredCount.HasValue || (base.Items.Count < parms.RequiredCount.Value)) && !breakFlag)
            {
                uint fATR = (uint) ((((buffer[0] | (buffer[1] << 8)) | (buffer[2] << 0x10)) | (buffer[3] << 0x18)) & 0xffffffff);
                uint w1 = (uint) ((((buffer[4] | (buffer[5] << 8)) | (buffer[6] << 0x10)) | (buffer[7] << 0x18)) & 0xffffffff);
                uint w2 = (uint) ((((buffer[8] | (buffer[9] << 8)) | (buffer[10] << 0x10)) | (buffer[11] << 0x18)) & 0xffffffff);
                DateTime dT = unpackDateTime(fATR, w2, currentYEAR);
                if ((dT != DateTime.MinValue) && (dT <= maxDT))
                {
                    if (parms.SD.HasValue && (dT < parms.SD.Value))
                    {
                        continue;
                    }
                    if (parms.ED.HasValue && (dT > parms.ED.Value))
                    {
                        break;
                    }
                }
                DeviceRecord record = null;
                byte w1Type = (byte) (w1 & 0xff);
                byte w2Type = (byte) (w2 & 0xff);
                if (((fATR & FLAG_MAIN_RECORD) != 0) || ((w1Type == 0) || (w1Type != w2Type)))
                {
                    if ((parms.OnlyTypes == RecordType.All) || (parms.OnlyTypes == RecordType.Main))
                    {
                        DeviceMainRecord mainRecord = new DeviceMainRecord(fATR, w1, w2);
                        if (((mainRecord.Lattitude <= 90.0) && (mainRecord.Lattitude >= -90.0)) && ((mainRecord.Longitude <= 180.0) && (mainRecord.Longitude >= -180.0)))
                        {
                            record = mainRecord;
                        }
                        else
                        {
                            if (parms.OnlyTypes == RecordType.Main)
                            {
                                continue;
                            }
                            record = new DeviceUnknownRecord(fATR, w1, w2) {
                                TypeId = RecordType.Unknown
                            };
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    if ((parms.OnlyTypes != RecordType.All) && (((int) parms.OnlyTypes) != w1Type))
                    {
                        continue;
                    }
                    if (fATR == uint.MaxValue)
                    {
                        record = new DeviceDeletedRecord(fATR, w1, w2) {
                            TypeId = RecordType.Deleted
                        };
                    }
                    else
                    {
                        switch (((RecordType) w1Type))
                        {
                            case RecordType.Analog:
                            {
                                record = new DeviceAnalogRecord(fATR, w1, w2);
                                int yearOffset = (int) ((w2 >> 0x12) & 0x7f);
                                if ((yearOffset >= 100) || (yearOffset <= 0))
                                {
                                    break;
                                }
                                currentYEAR = YEAR_START + yearOffset;
                                break;
                            }
                            case RecordType.Counter12:
                            case RecordType.Counter34:
                                record = new DeviceCounterRecord(fATR, w1, w2);
                                break;

                            case RecordType.Motion:
                            {
                                record = new DeviceMotionRecord(fATR, w1, w2);
                                if ((mainRecordPrev != null) && (mainRecordPrev.Index == (index - 1)))
                                {
                                    mainRecordPrev.Speed = ((DeviceMotionRecord) record).Speed;
                                    mainRecordPrev.Azimuth = ((DeviceMotionRecord) record).Azimuth;
                                }
                                break;
                            }
                            case RecordType.LLS1234:
                            case RecordType.LLS5678:
                                record = new DeviceLLSRecord(fATR, w1, w2);
                                break;

                            case RecordType.iButton:
                                record = new DeviceIButtonRecord(fATR, w1, w2);
                                break;

                            case RecordType.CANMotion:
                                record = new DeviceCAN1Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.CANLevels:
                                record = new DeviceCAN2Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.CANEngine:
                                record = new DeviceCAN3Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.CANTemperature:
                                record = new DeviceCAN4Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.CANDistance:
                                record = new DeviceCAN5Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.CANEvent:
                                record = new DeviceEventRecord(fATR, w1, w2);
                                break;

                            case RecordType.CANAxis01:
                            case RecordType.CANAxis02:
                            case RecordType.CANAxis03:
                            case RecordType.CANAxis04:
                            case RecordType.CANAxis05:
                            case RecordType.CANAxis06:
                            case RecordType.CANAxis07:
                            case RecordType.CANAxis08:
                            case RecordType.CANAxis09:
                            case RecordType.CANAxis10:
                            case RecordType.CANAxis11:
                            case RecordType.CANAxis12:
                            case RecordType.CANAxis13:
                            case RecordType.CANAxis14:
                            case RecordType.CANAxis15:
                            case RecordType.CANAxis16:
                                record = new DeviceCAN6Record(fATR, w1, w2);
                                break;

                            case RecordType.CANUser1:
                            case RecordType.CANUser2:
                            case RecordType.CANUser3:
                            case RecordType.CANUser4:
                                record = new DeviceCAN7Record(fATR, w1, w2, 0);
                                break;

                            case RecordType.Wire1_Temperature1234:
                            case RecordType.Wire1_Temperature5678:
                                record = new DeviceTempSensorRecord(fATR, w1, w2);
                                break;

                            default:
                                record = new DeviceUnknownRecord(fATR, w1, w2);
                                break;
                        }
                        if (record.TypeId == RecordType.Main)
                        {
                            record.TypeId = (RecordType) w1Type;
                        }
                    }
                }
                record.FileDate = fileDate;
                record.DT = dT;
                record.MainRecordPrev = mainRecordPrev;
                if (record is DeviceMainRecord)
                {
                    DeviceMainRecord mainRecord = record as DeviceMainRecord;
                    if ((mainRecord.Lattitude != 0.0) || (mainRecord.Longitude != 0.0))
                    {
                        mainRecordPrev = mainRecord;
                    }
                }
                record.MainRecord = mainRecordPrev ?? new DeviceMainRecord(0, 0, 0, 0);
                if (!(record is DeviceMainRecord))
                    record.Inputs = record.MainRecord.Inputs;  // входы записываются только в основной записи
                record.Index = index++;
                DateTime key = record.DT.Date;
                if (base.ItemsByDate.ContainsKey(key))
                {
                    base.ItemsByDate[key]++;
                }
                else
                {
                    base.ItemsByDate.Add(key, 1);
                }
                base.Items.Add(record);
            }
        }

        public override bool IsCRC_Valid(DeviceRecord record)
        {
            return true;
        }
    }
}
