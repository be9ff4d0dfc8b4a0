/*
 * Marks a device record as deleted. Both constructors pass the raw words through to the base class
 * and only set the type tag, and ToString returns a fixed label with no payload.
 */
using System;

namespace BINParser
{
    public sealed class DeviceDeletedRecord : DeviceRecord
    {
        internal DeviceDeletedRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.Deleted;
        }
        internal DeviceDeletedRecord(UInt32 TIME, UInt32 P1, UInt32 P2)
            : base(TIME, P1, P2)
        {
            TypeId = RecordType.Deleted;
        }

        public override String ToString()
        {
            return String.Format("Удаленная запись");
        }
    }
}
