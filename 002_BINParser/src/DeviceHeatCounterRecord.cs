/*
 * Reads a heat-counter record: the data kind comes from bits 8–15 of P1, an error marker from bits
 * 16–23 and an unsigned reading from P2.
 */
using System;

namespace BINParser
{
    public sealed class DeviceHeatCounterRecord : DeviceRecord
    {
        public readonly HeatDataType DataType;
        public readonly Boolean IsError;
        public readonly Double Value;

        internal DeviceHeatCounterRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            DataType = (HeatDataType)((P1 >> 8) & 0xFF);
            // Any nonzero value in bits 16–23 counts as an error.
            IsError = ((P1 >> 16) & 0xFF) > 0;
            // P2 is widened to Double unscaled, so the reading keeps its integer value.
            Value = P2;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}{2}", DataType, Value, IsError ? " (ошибка)" : "");
        }
    }
}
