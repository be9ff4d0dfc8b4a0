/*
 * Decodes one ISOBUS record from the raw TIME/P1/P2/FLAGS words passed to the DeviceRecord base.
 * P1 holds the value's data type and the parameter type, and P2 holds the raw 32-bit value.
 * ToString reads that value according to the data type.
 */
using System;
using System.Globalization;

namespace BINParser
{
    public sealed class DeviceISOBUSRecord : DeviceRecord
    {
        public readonly ISOBUSDataType DataType;
        public readonly Int32 ParmType;
        public readonly UInt32 Value;

        internal DeviceISOBUSRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.ISOBUS;
            // Only bits 13–14 of P1 are kept, so DataType can take just four raw values (0–3).
            DataType = (ISOBUSDataType)((P1 >> 13) & 0x03);
            // The upper 16 bits of P1 form the parameter type, so ParmType is always between 0 and
            // 0xFFFF.
            ParmType = (Int32)(P1 >> 16);
            Value = P2;
        }

        public override string ToString()
        {
            String valueAsStr = "";

            switch (DataType)
            {
                case ISOBUSDataType.Error:
                    valueAsStr = "?";
                    break;
                case ISOBUSDataType.Float:
                    // The bits of Value are read as an IEEE single, not converted numerically, and
                    // shown with four decimals in invariant culture.
                    valueAsStr = BitConverter.ToSingle(BitConverter.GetBytes(Value), 0).ToString("F4", CultureInfo.InvariantCulture);
                    break;
                case ISOBUSDataType.LongInt:
                    // The cast reads the same bits as signed, so 0xFFFFFFFF prints as -1.
                    valueAsStr = ((Int32)Value).ToString();
                    break;
                case ISOBUSDataType.LongUInt:
                    valueAsStr = Value.ToString();
                    break;
            }

            return String.Format("Тип: {0}h, знач: {1} ({2})", ParmType.ToString("X"), valueAsStr, DataType);
        }
    }
}
