/*
 * Decodes a tyre-pressure sensor record. P1 gives the wheel and axle nibbles, an offset
 * temperature and an alert byte, and P2 carries the pressure as float bits.
 */
using System;
using System.Globalization;

namespace BINParser
{
    public sealed class DeviceWheelPressureRecord : DeviceRecord
    {
        public readonly Int32 Wheel;      // 0..15
        public readonly Int32 Axle;
        public readonly Int32 Temperature;
        public readonly WheelPressureAlert Alerts;
        public readonly Double Pressure;

        internal DeviceWheelPressureRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.WheelPressure;
            Wheel = ((Int32)(P1 >> 8)) & 0xF;
            Axle = ((Int32)(P1 >> 12)) & 0xF;
            // The raw byte 0–255 minus 55 gives −55 to 200; e.g. 0x50 (80) gives 25.
            Temperature = (((Int32)(P1 >> 16)) & 0xFF) -  55;
            Alerts = (WheelPressureAlert)((P1 >> 24) & 0xFF);
            // The bytes of P2 are reinterpreted as an IEEE single, not converted numerically; both
            // BitConverter calls use the machine's byte order, so the two orderings cancel.
            Pressure = BitConverter.ToSingle(BitConverter.GetBytes(P2), 0);
        }

        public override String ToString()
        {
            // The invariant culture keeps a dot as the decimal separator; the alert suffix appears
            // only when Alerts differs from None.
            return String.Format("Ось: {0}, колесо: {1}, темп: {2}, давление: {3}{4}", 
                Axle, 
                Wheel,
                Temperature,
                Pressure.ToString("F4", CultureInfo.InvariantCulture),
                Alerts != WheelPressureAlert.None ? ", предупреждение: " + Alerts : "");
        }
    }
}
