/*
 * Decodes a display-status record whose value spans the upper three bytes of P1 and all of P2.
 */
using System;

namespace BINParser
{
    public sealed class DeviceDisplayStatusRecord : DeviceRecord
    {
        public readonly Int64 Value;

        internal DeviceDisplayStatusRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.DisplayStatus;
            // Bits 8–31 of P1 become the low 24 bits and P2 the next 32, giving a 56-bit value;
            // e.g. P1=0x12345600, P2=1 gives 0x1123456.
            Value = ((P1 >> 8) & 0xFFFFFF) | ((Int64)P2 << 24);
        }

        public override String ToString()
        {
            return String.Format("Статус: {0}", Value.ToString("X"));
        }
    }
}
