/*
 * Splits a guard record into a state byte, a 16-bit flag set and a 32-bit error word, and formats
 * them for display.
 */
using System;

namespace BINParser
{
    public sealed class DeviceGuardRecord : DeviceRecord
    {
        public readonly GuardState State;
        public readonly GuardFlags Flags;
        public readonly UInt32 Errors;

        internal DeviceGuardRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            State = (GuardState)((P1 >> 8) & 0xFF);
            // Bits 16–31 of P1 hold the flags, so the whole upper half-word is cast to GuardFlags.
            Flags = (GuardFlags)((P1 >> 16) & 0xFFFF);
            Errors = P2;
        }

        public override string ToString()
        {
            // State values above 3 print as raw hex with an h suffix instead of an enum name.
            return string.Format("Состояние: {0}, флаги: {1}, ошибки: {2}h", (byte)State <= 3 ? State.ToString() : ((byte)State).ToString("x") + "h", Flags, Errors.ToString("x"));
        }
    }
}
