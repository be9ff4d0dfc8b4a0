/*
 * Decodes a numeric-parameter record, taking the parameter type from P1 above its low byte and the
 * value from P2. The record can be encoded back through ToSBIN. ToString always shows the value in
 * hex, and it adds a readable form for the connection time, signal level and SMS profile types.
 */
using System;
using System.Text;

namespace BINParser
{
    public sealed class DeviceNumericParamRecord : DeviceRecord
    {
        public NumericParamType ParamType;
        public UInt32 ParamValue;

        public DeviceNumericParamRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.NumericParam;
            // The low byte of P1 is dropped here and is not kept, so ToSBIN writes it back as
            // zero.
            ParamType = (NumericParamType)(P1 >> 8);
            ParamValue = P2;
        }

        /// <summary>
        /// This is the fixed UTC epoch from which NextConnection values count seconds.
        /// </summary>
        private static readonly DateTime DT_FROM = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public override String ToString()
        {
            String paramValueToString = "";
            switch (ParamType)
            {
                case NumericParamType.NextConnection:
                    DateTime nextConnDT = DT_FROM;
                    // For example, a value of 3600 gives one hour after the epoch. That time is
                    // then converted to the machine's local time zone.
                    nextConnDT = nextConnDT.AddSeconds(ParamValue);
                    nextConnDT = nextConnDT.ToLocalTime();
                    paramValueToString = nextConnDT.ToString("dd.MM.yyyy HH:mm");
                    break;
                case NumericParamType.SignalLevel:
                    // The value holds only the magnitude, so 75 is shown as "-75 dBm".
                    paramValueToString = "-" + ParamValue + " dBm";
                    break;
                case NumericParamType.SMSProfile:
                    // The value's four bytes are taken in machine byte order and decoded with the
                    // system default encoding. Surrounding whitespace is then trimmed.
                    paramValueToString = "профиль: " + Encoding.Default.GetString(BitConverter.GetBytes(ParamValue)).Trim();
                    break;
            }

            // The readable form is appended after a comma only when one of the cases above
            // produced one.
            return String.Format("Тип: {0}, знач: {1}h", ParamType, ParamValue.ToString("X") + (String.IsNullOrEmpty(paramValueToString) ? "" : ", " + paramValueToString));
        }
        public override Byte[] ToSBIN()
        {
            // ParamType is shifted back into bits 8 and up, leaving the low byte zero.
            return this.BinaryFinalize(RecordType.NumericParam, (UInt32)((Int32)ParamType << 8), ParamValue); 
        }
    }
}
