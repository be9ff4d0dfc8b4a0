using System.Collections.Generic;

namespace BINParser
{
    internal sealed class DeviceRecordEqualityComparer : IEqualityComparer<DeviceRecord>
    {
        bool IEqualityComparer<DeviceRecord>.Equals(DeviceRecord x, DeviceRecord y)
        {
            return (x.ATTR == y.ATTR) && (x.FLAGS == y.FLAGS) && (x.DATA_1 == y.DATA_1) && (x.DATA_2 == y.DATA_2);
        }

        int IEqualityComparer<DeviceRecord>.GetHashCode(DeviceRecord obj)
        {
            return (int) ((obj.ATTR ^ (obj.FLAGS & obj.DATA_1)) ^ obj.DATA_2);
        }
    }
}
