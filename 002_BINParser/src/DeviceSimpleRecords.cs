namespace BINParser
{
    #region Device Records (.bin), поля которых не разбираются

    public sealed class DeviceAnalogRecord : DeviceRecord
    {
        internal DeviceAnalogRecord(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCounterRecord : DeviceRecord
    {
        internal DeviceCounterRecord(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceLLSRecord : DeviceRecord
    {
        internal DeviceLLSRecord(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceIButtonRecord : DeviceRecord
    {
        internal DeviceIButtonRecord(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceUnknownRecord : DeviceRecord
    {
        internal DeviceUnknownRecord(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
        internal DeviceUnknownRecord(uint TIME, uint P1, uint P2, uint FLAGS) : base(TIME, P1, P2, FLAGS) { }
    }

    public sealed class DeviceCAN1Record : DeviceRecord
    {
        internal DeviceCAN1Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN2Record : DeviceRecord
    {
        internal DeviceCAN2Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN3Record : DeviceRecord
    {
        internal DeviceCAN3Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN4Record : DeviceRecord
    {
        internal DeviceCAN4Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN5Record : DeviceRecord
    {
        internal DeviceCAN5Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN6Record : DeviceRecord
    {
        internal DeviceCAN6Record(uint F_ATR, uint W1, uint W2) : base(F_ATR, W1, W2) { }
    }

    public sealed class DeviceCAN7Record : DeviceRecord
    {
        internal DeviceCAN7Record(uint F_ATR, uint W1, uint W2, uint FLAGS) : base(F_ATR, W1, W2) { }
    }

    #endregion
}
