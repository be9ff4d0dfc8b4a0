/*
 * Carries one chunk of a long record: an index byte plus six payload bytes unpacked from P1 and
 * P2. ToSBIN packs the index and bytes back into the same bit positions.
 */
using System;
using System.Linq;

namespace BINParser
{
    public sealed class DeviceLongRecordBody : DeviceRecord
    {
        public const Int32 MAX_BLOCK_LENGTH = 6;
        public Int32 RecordIndex;
        public Byte[] Data;

        internal DeviceLongRecordBody(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.LongRecBody;
            RecordIndex = ((Int32)(P1 >> 8)) & 0xFF;
            // Bytes 0–1 come from bits 16–31 of P1, and bytes 2–5 come from P2, least significant
            // byte first.
            Data = new Byte[MAX_BLOCK_LENGTH];
            Data[0] = (Byte)((P1 >> 16) & 0xFF);
            Data[1] = (Byte)((P1 >> 24) & 0xFF);
            Data[2] = (Byte)(P2 & 0xFF);
            Data[3] = (Byte)((P2 >> 8) & 0xFF);
            Data[4] = (Byte)((P2 >> 16) & 0xFF);
            Data[5] = (Byte)((P2 >> 24) & 0xFF);
        }

        public override string ToString()
        {
            // Joins the bytes as colon-separated hex, e.g. 01:02:0A:FF:00:10; Aggregate needs a
            // non-empty sequence, which the constructor's six-byte array supplies.
            return string.Format("#{0}, данные: {1}h", RecordIndex, Data.Select(p => p.ToString("X2")).Aggregate((acc, sel) => acc + ":" + sel));
        }

        public override Byte[] ToSBIN()
        {
            // Reverses the constructor's unpacking; Data must still hold at least six entries or
            // the indexing throws.
            return this.BinaryFinalize(RecordType.LongRecBody, (UInt32)((RecordIndex & 0xFF) << 8 | (Data[0] << 16) | (Data[1] << 24)), (UInt32)(Data[2] | Data[3] << 8 | Data[4] << 16 | Data[5] << 24));
        }
    }
}
