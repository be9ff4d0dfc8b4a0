/*
 * Reads a weight record from an RS-485 channel: P2 holds a float weight, and P1 packs the mode,
 * status and channel number.
 */
using System;
using System.Globalization;

namespace BINParser
{
    public class RS485_WeightCountRecord : DeviceRecord
    {
        public readonly double Weight;
        public readonly int Mode;
        public readonly int Channel;
        public readonly int Status;

        internal RS485_WeightCountRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            // As with the pressure record, the raw bits of P2 are read as a single-precision
            // float.
            Weight = BitConverter.ToSingle(BitConverter.GetBytes(P2), 0);
            Mode = ((Int32)(P1 >> 8)) & 0xff;
            // Status is 11 bits (16–26); bit 27 is skipped, and the channel is the top nibble,
            // bits 28–31.
            Status = ((Int32)(P1 >> 16)) & 0x7ff;
            Channel = ((Int32)(P1 >> 28)) & 0x0f;
        }

        public override string ToString()
        {
            // The argument order differs from the placeholder order: the channel, argument 3, is
            // printed first.
            return string.Format("Вес [канал {3}]: {0} кг; Mode={1}h, Status={2}h", Weight.ToString("F3", CultureInfo.InvariantCulture), Mode.ToString("X"), Status.ToString("X"), Channel);
        }
    }
}
