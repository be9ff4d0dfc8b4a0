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
                uint num2 = (uint) ((((buffer[4] | (buffer[5] << 8)) | (buffer[6] << 0x10)) | (buffer[7] << 0x18)) & 0xffffffff);
                uint num3 = (uint) ((((buffer[8] | (buffer[9] << 8)) | (buffer[10] << 0x10)) | (buffer[11] << 0x18)) & 0xffffffff);
                if (((fATR & 0x8000000) == 0) && ((num2 & 0xff) == 1))
                {
                    int num4 = (int) ((num3 >> 0x12) & 0x7f);
                    if (num4 != 0x7f)
                    {
                        currentYEAR = 0x7d0 + num4;
                        break;
                    }
                }
                else if ((fATR & 0x8000000) > 0)
                {
                    currentYEAR = year - ((((year - 0x7d8 - (((int) num3) & 15)) % 16) + 16) % 16); // год - 2008 по модулю 16: последний такой год, не позже текущего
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
            int num = ((int) F_ATR) & 0x1ffff;
            if (num > 0x15180)
            {
                return DateTime.MinValue;
            }
            int num2 = (int) ((F_ATR >> 0x11) & 15);
            if ((num2 >= 1) && (num2 <= 12))
            {
                int num3 = (int) ((F_ATR >> 0x15) & 0x1f);
                if ((num3 >= 1) && (num3 <= 0x1f))
                {
                    if ((num2 == 2) && ((num3 > 0x1d) || (!DateTime.IsLeapYear(year) && (num3 > 0x1c))))
                    {
                        return DateTime.MinValue;
                    }
                    try
                    {
                        return new DateTime(year, num2, num3, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double) num);
                    }
                    catch
                    {
                    }
                }
            }
            return new DateTime().AddSeconds((double) num);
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
                int year = int.Parse(match.Groups[1].Value);
                if (year > 21999)
                {
                    calculateYear(stm, base.RECORD_LENGTH, ref currentYEAR);
                }
                if (currentYEAR < 0)
                {
                    currentYEAR = 0x7d0 + int.Parse(match.Groups[2].Value);
                }
            }
            else
            {
                calculateYear(stm, base.RECORD_LENGTH, ref currentYEAR);
            }
            stm.Position = 0L;
            base.Items = new List<DeviceRecord>(((int) (stm.Length / ((long) base.RECORD_LENGTH))) + 1);
            int num2 = (int) (stm.Length / ((long) base.RECORD_LENGTH));
            int num3 = 1;
            base.seekOfNeed(stm, parms);
            DeviceMainRecord mainRecordPrev = null;
            DateTime t = DateTime.UtcNow.AddDays(1.0);
            DateTime fileDate = this.extractFileDate(parms.fileName);
            while ((stm.Read(buffer, 0, base.RECORD_LENGTH) == base.RECORD_LENGTH) && (!parms.RequiredCount.HasValue || (base.Items.Count < parms.RequiredCount.Value)) && !breakFlag)
            {
                uint fATR = (uint) ((((buffer[0] | (buffer[1] << 8)) | (buffer[2] << 0x10)) | (buffer[3] << 0x18)) & 0xffffffff);
                uint num5 = (uint) ((((buffer[4] | (buffer[5] << 8)) | (buffer[6] << 0x10)) | (buffer[7] << 0x18)) & 0xffffffff);
                uint num6 = (uint) ((((buffer[8] | (buffer[9] << 8)) | (buffer[10] << 0x10)) | (buffer[11] << 0x18)) & 0xffffffff);
                DateTime dT = unpackDateTime(fATR, num6, currentYEAR);
                if ((dT != DateTime.MinValue) && (dT <= t))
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
                byte num7 = (byte) (num5 & 0xff);
                byte num8 = (byte) (num6 & 0xff);
                if (((fATR & 0x8000000) != 0) || ((num7 == 0) || (num7 != num8)))
                {
                    if ((parms.OnlyTypes == RecordType.All) || (parms.OnlyTypes == RecordType.Main))
                    {
                        DeviceMainRecord record2 = new DeviceMainRecord(fATR, num5, num6);
                        if (((record2.Lattitude <= 90.0) && (record2.Lattitude >= -90.0)) && ((record2.Longitude <= 180.0) && (record2.Longitude >= -180.0)))
                        {
                            record = record2;
                        }
                        else
                        {
                            if (parms.OnlyTypes == RecordType.Main)
                            {
                                continue;
                            }
                            DeviceUnknownRecord record3 = new DeviceUnknownRecord(fATR, num5, num6) {
                                TypeId = RecordType.Unknown
                            };
                            record = record3;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    if ((parms.OnlyTypes != RecordType.All) && (((int) parms.OnlyTypes) != num7))
                    {
                        continue;
                    }
                    if (fATR == uint.MaxValue)
                    {
                        DeviceDeletedRecord record4 = new DeviceDeletedRecord(fATR, num5, num6) {
                            TypeId = RecordType.Deleted
                        };
                        record = record4;
                    }
                    else
                    {
                        switch (((RecordType) num7))
                        {
                            case RecordType.Analog:
                            {
                                record = new DeviceAnalogRecord(fATR, num5, num6);
                                int num9 = (int) ((num6 >> 0x12) & 0x7f);
                                if ((num9 >= 100) || (num9 <= 0))
                                {
                                    break;
                                }
                                currentYEAR = 0x7d0 + ((int) ((num6 >> 0x12) & 0x7f));
                                break;
                            }
                            case RecordType.Counter12:
                            case RecordType.Counter34:
                                record = new DeviceCounterRecord(fATR, num5, num6);
                                break;

                            case RecordType.Motion:
                            {
                                record = new DeviceMotionRecord(fATR, num5, num6);
                                if ((mainRecordPrev != null) && (mainRecordPrev.Index == (num3 - 1)))
                                {
                                    mainRecordPrev.Speed = ((DeviceMotionRecord) record).Speed;
                                    mainRecordPrev.Azimuth = ((DeviceMotionRecord) record).Azimuth;
                                }
                                break;
                            }
                            case RecordType.LLS1234:
                            case RecordType.LLS5678:
                                record = new DeviceLLSRecord(fATR, num5, num6);
                                break;

                            case RecordType.iButton:
                                record = new DeviceIButtonRecord(fATR, num5, num6);
                                break;

                            case RecordType.CANMotion:
                                record = new DeviceCAN1Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.CANLevels:
                                record = new DeviceCAN2Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.CANEngine:
                                record = new DeviceCAN3Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.CANTemperature:
                                record = new DeviceCAN4Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.CANDistance:
                                record = new DeviceCAN5Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.CANEvent:
                                record = new DeviceEventRecord(fATR, num5, num6);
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
                                record = new DeviceCAN6Record(fATR, num5, num6);
                                break;

                            case RecordType.CANUser1:
                            case RecordType.CANUser2:
                            case RecordType.CANUser3:
                            case RecordType.CANUser4:
                                record = new DeviceCAN7Record(fATR, num5, num6, 0);
                                break;

                            case RecordType.Wire1_Temperature1234:
                            case RecordType.Wire1_Temperature5678:
                                record = new DeviceTempSensorRecord(fATR, num5, num6);
                                break;

                            default:
                                record = new DeviceUnknownRecord(fATR, num5, num6);
                                break;
                        }
                        if (record.TypeId == RecordType.Main)
                        {
                            record.TypeId = (RecordType) num7;
                        }
                    }
                }
                record.FileDate = fileDate;
                record.DT = dT;
                record.MainRecordPrev = mainRecordPrev;
                if (record is DeviceMainRecord)
                {
                    DeviceMainRecord record5 = record as DeviceMainRecord;
                    if ((record5.Lattitude != 0.0) || (record5.Longitude != 0.0))
                    {
                        mainRecordPrev = record as DeviceMainRecord;
                    }
                }
                record.MainRecord = mainRecordPrev ?? new DeviceMainRecord(0, 0, 0, 0);
                if (!(record is DeviceMainRecord))
                    record.Inputs = record.MainRecord.Inputs;  // входы записываются только в основной записи
                record.Index = num3++;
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
