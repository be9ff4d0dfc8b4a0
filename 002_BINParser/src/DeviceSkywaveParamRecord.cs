/*
 * Decodes a Skywave parameter record into an ID byte (bits 8–15 of P1), a type byte (bits 16–23)
 * and a 32-bit value from P2, then picks a text layout by type.
 */
using System;

namespace BINParser
{
    public sealed class DeviceSkywaveParamRecord : DeviceRecord
    {
        public readonly Int32 ParamID;
        public readonly SkywaveParamType ParamType;
        public readonly Int32 ParamValue;

        internal DeviceSkywaveParamRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.SkyWaveParam;
            ParamType = (SkywaveParamType)((P1 >> 16) & 0xFF);
            ParamID = ((Int32)(P1 >> 8)) & 0xFF;
            // P2 is reinterpreted as signed, so values with the top bit set become negative;
            // ToString("X") still shows the raw bits.
            ParamValue = (Int32)P2;
        }

        public override string ToString()
        {
            switch (ParamType)
            {
                case SkywaveParamType.ScratchPad:
                    return String.Format("ID: {0}h, тип: {1}, знач: {2}h", ParamID, ParamType, ParamValue.ToString("X"));
                case SkywaveParamType.LineStates:
                    String lineMode = "unknown";
                    // For line states the low byte of the value is the line mode; code 2 and any
                    // code above 3 stay "unknown".
                    switch (ParamValue & 0xFF)
                    {
                        case 0:   lineMode = "DIN"; break;
                        case 1:   lineMode = "VIN"; break;
                        case 3:   lineMode = "OutTest"; break;
                    }
                    // A nonzero byte 1 reads as closed, and the upper 16 bits give millivolts;
                    // e.g. value 0x0BB80100 yields DIN, closed, 3000 mV.
                    return String.Format("ID: {0}h, тип: {1}, линия:  режим={2}, состояние={3}, напряжение={4} мВ",
                        ParamID, ParamType, lineMode, ((ParamValue >> 8) & 0xFF) > 0 ? "closed" : "open", (ParamValue >> 16) & 0xFFFF);
                case SkywaveParamType.ScriptLow:
                case SkywaveParamType.ScriptHigh:
                    // The script types print the ID in decimal, without the h suffix the other
                    // layouts use.
                    return String.Format("ID: {0}, тип: {1}, значение: {2}h", ParamID, ParamType, ParamValue.ToString("X"));
            }

            // Types not listed above get the same layout as ScratchPad.
            return String.Format("ID: {0}h, тип: {1}, знач: {2}h", ParamID, ParamType, ParamValue.ToString("X"));
        }
    }


}
