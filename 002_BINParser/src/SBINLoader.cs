using System;
using System.Collections.Generic;
using System.IO;

namespace BINParser
{
    /// <summary>
    /// Загрузчик .sbin: записи по 16 байт (TIME, P1, P2, FLAGS), младший байт P1 - тип записи
    /// </summary>
    public sealed class SBINLoader : AbstractLoader
    {
        public SBINLoader(Stream stm, LoaderParams parms)
        {
            RECORD_LENGTH = 16;
            FileName = parms.fileName;
            byte[] buffer = new byte[RECORD_LENGTH];
            DateTime fileDate = extractFileDate(parms.fileName);
            Items = new List<DeviceRecord>((int)(stm.Length / RECORD_LENGTH) + 1);
            stm.Position = 0L;
            seekOfNeed(stm, parms);
            int index = 1;
            while (stm.Read(buffer, 0, RECORD_LENGTH) == RECORD_LENGTH && (!parms.RequiredCount.HasValue || Items.Count < parms.RequiredCount.Value))
            {
                uint time = BitConverter.ToUInt32(buffer, 0);
                uint p1 = BitConverter.ToUInt32(buffer, 4);
                uint p2 = BitConverter.ToUInt32(buffer, 8);
                uint flags = BitConverter.ToUInt32(buffer, 12);
                DeviceRecord record = time == uint.MaxValue ? new DeviceDeletedRecord(time, p1, p2, flags) : create(time, p1, p2, flags);
                if (record.TypeId != RecordType.Deleted)
                {
                    if (parms.SD.HasValue && record.DT < parms.SD.Value)
                        continue;
                    if (parms.ED.HasValue && record.DT > parms.ED.Value)
                        break;
                }
                if (parms.OnlyTypes != RecordType.All && parms.OnlyTypes != record.TypeId)
                    continue;
                record.FileDate = fileDate;
                record.Index = index++;
                DateTime key = record.DT.Date;
                int count;
                ItemsByDate.TryGetValue(key, out count);
                ItemsByDate[key] = count + 1;
                Items.Add(record);
            }
        }

        private static DeviceRecord create(uint time, uint p1, uint p2, uint flags)
        {
            switch ((RecordType)(p1 & 0xFF))
            {
                case RecordType.RS485Weight: return new RS485_WeightCountRecord(time, p1, p2, flags);
                case RecordType.CANErrors: return new DeviceCANErrorRecord(time, p1, p2, flags);
                case RecordType.CANFuelOff: return new DeviceCANFuelRecord(time, p1, p2, flags);
                case RecordType.CANMode: return new DeviceCANModeRecord(time, p1, p2, flags);
                case RecordType.CANAdditional: return new DeviceCANAdditionalRecord(time, p1, p2, flags);
                case RecordType.LongRecHeader: return new DeviceLongRecordHeader(time, p1, p2, flags);
                case RecordType.LongRecBody: return new DeviceLongRecordBody(time, p1, p2, flags);
                case RecordType.PalesseParam: return new DeviceCANParameterRecord(time, p1, p2, flags);
                case RecordType.PalesseFlags: return new DeviceCANFlagsRecord(time, p1, p2, flags);
                case RecordType.PalesseCAN: return new DeviceCANStatRecord(time, p1, p2, flags);
                case RecordType.LLSExt: return new DeviceLLSExtRecord(time, p1, p2, flags);
                case RecordType.ISOBUS: return new DeviceISOBUSRecord(time, p1, p2, flags);
                case RecordType.Guard: return new DeviceGuardRecord(time, p1, p2, flags);
                case RecordType.HeatCounter: return new DeviceHeatCounterRecord(time, p1, p2, flags);
                case RecordType.NumericParam: return new DeviceNumericParamRecord(time, p1, p2, flags);
                case RecordType.SkyWaveParam: return new DeviceSkywaveParamRecord(time, p1, p2, flags);
                case RecordType.DisplayStatus: return new DeviceDisplayStatusRecord(time, p1, p2, flags);
                case RecordType.TachographRecord: return new DeviceTachographRecord(time, p1, p2, flags);
                case RecordType.WheelPressure: return new DeviceWheelPressureRecord(time, p1, p2, flags);
                default: return new DeviceUnknownRecord(time, p1, p2, flags);
            }
        }
    }
}
