/*
 * Defines the numeric codes the parser works with: event codes and their reasons and states,
 * bit-flag sets for guard, input and wheel-pressure states, CAN, ISOBUS, heat and tachograph
 * states, and the RecordType protocol codes. Every member either has an explicit value or takes
 * the previous member's value plus one, so the numbers are the contract and reordering or
 * inserting implicit members shifts every later value. Several enums use byte or uint as their
 * underlying type, which limits the range of their values.
 */
namespace BINParser
{
    /// <summary>
    /// Отладочные события
    /// </summary>
    public enum EventType : byte
    {
        /// <summary>
        /// Backed by byte, so every code lies in 0x00–0xFF; a byte cast to EventType that matches
        /// no member here, such as 0x8E, still converts, but ToString returns the number and
        /// Enum.IsDefined returns false.
        /// </summary>
        GPSReset = 0x03,
        GSMOff = 0x07,

        GPSAntennaConnect = 0x80,
        GPSAntennaDisconnect = 0x81,
        GPSShortCircuit = 0x82,

        TempNormal = 0x83,
        TempNotNormal = 0x84,
        TempNotWork = 0x85,

        GSMJamming = 0x86,

        Kick = 0x87,
        AccelBroken = 0x88,

        CorrectInternalTime = 0x89,

        RemoteUpgradeStarted = 0x8A,
        RemoteUpgradeFinished = 0x8B,
        RemoteUpgradeError = 0x8C,

        PhotoWorking = 0x8D,
        NewPhoto = 0x8F,

        SkywaveAlarm = 0xC9,
        SkywaveVersion = 0xCB,
        SkywaveSingleAlarm = 0xCC,
        SkywaveAttention = 0xCD,
        SkywaveLowBattery = 0xCE,
        SkywaveLEDAlarm = 0xCF,
        SkywavePoll = 0xD0,
        SkywaveStatusEngine = 0xD1,
        SkywaveStatusObject = 0xD2,
        SkywavePanicButton = 0xD3,

        SMSBegin = 0xDC,
        SMSEnd = 0xDD,
        SMSSIM = 0xDE,
    }

    /// <summary>
    /// Причина выключения GSM-модема
    /// </summary>
    public enum EventGSMOffReason
    {
        /// <summary>
        /// Each later member takes the next integer, so BadPower is 1 and CommandsNoAnswered is 19;
        /// inserting or reordering a member in this run changes every code after it.
        /// </summary>
        SwitchToBottomSIM = 0x00,
        BadPower,
        LackOfConnection,
        UnknownSIMError,
        PUKErrorFirst,      // PUK-код некорректен
        PUKRequiredFirst,   // Требуется PUK-код
        SIMAbsentFirst,     // Отсутствует SIM-карта
        NoGSMRegister,
        PINError,           // Ошибка PIN-кода
        PUKRequired,
        SIMAbsent,
        GPRSManyErrors,
        ServerConnectManyErrors,
        NoGSMRegisterModemUnknown,
        NoDataTransfer,
        PowerMonError,
        LackGPRSStatus,
        NoDataTransferLong,         // Нет пакетов данных более 120 минут (установленный в настройках интервал)
        NoDataTransferCapability,
        CommandsNoAnswered,         // Нет ответа на команды

        /// <summary>
        /// Set apart at 0x80 (128) rather than continuing the sequence, so adding members to the
        /// run above leaves this value unchanged.
        /// </summary>
        SwitchToTopSIM = 0x80
    }

    /// <summary>
    /// Переключился в состояние "Прошивка обновлена НЕПОЛНОСТЬЮ"
    /// </summary>
    public enum EventFirmwareUpgradeError
    {
        Corrupted = 0,
        GettingVersion = 1,
        Downloading = 2,
        Unknown = 3
    }

    /// <summary>
    /// Переключился в состояние "Процесс обновления"
    /// </summary>
    public enum EventFirmwareUpgradeStatus
    {
        StartStable = 0,
        StartBeta = 1,
        InProgressStable = 2,
        InProgressBeta = 3,
        CompletedStable = 4,
        CompletedBeta = 5
    }

    public enum EventPhotoState
    {
        GetDirectoryList = 3,
        GetFilesList = 4,
        GetPhoto = 5
    } 

    public enum EventPhotoReason
    {
        ByTime = 0,
        ByInput = 1,
        ByRequest = 2
    }

    [System.Flags]
    public enum GuardFlags
    {
        /// <summary>
        /// Each member is one bit, so states combine with |: DriverDoorOpen | EngineOn = 1 + 64 =
        /// 65, and (value &amp; GuardFlags.EngineOn) != 0 tests that single state whatever the
        /// other bits are.
        /// </summary>
        DriverDoorOpen = 1 << 0,
        PassengerDoorsOpen = 1 << 1,
        LuggageOpen = 1 << 2,
        HoodOpen = 1 << 3,
        Handbrake = 1 << 4,
        Footbrake = 1 << 5,
        EngineOn = 1 << 6,
        Reserved = 1 << 7,
        IgnitionOn = 1 << 8,
        ImmobilizerOn = 1 << 9,
        ClosedFromTrinket = 1 << 10,
        KeyInIgnition = 1 << 11,
        DynamicIgnition = 1 << 12
    }

    public enum LongRecordDataType
    {
        SkywaveData = 0x02220000
    }

    /// <summary>
    /// Флаги входов
    /// </summary>
    [System.Flags]
    public enum InputFlags : uint
    {
        /// <summary>
        /// Backed by uint so that all 32 bit positions fit; for example I1 | PMain = 1 + 1024 =
        /// 1025.
        /// </summary>
        I1 = 1 << 0,
        I2 = 1 << 1,
        I3 = 1 << 2,
        I4 = 1 << 3,
        I5 = 1 << 4,
        I6 = 1 << 5,
        I7 = 1 << 6,
        I8 = 1 << 7,
        DataSent1 = 1 << 8,
        DataSent2 = 1 << 9,
        PMain = 1 << 10,
        PReserv = 1 << 11,
        A1 = 1 << 12,
        A2 = 1 << 13,
        USBOFF = 1 << 14,
        AlarmButton = 1 << 15,
        CANEngine = 1 << 16,
        GSMHome = 1 << 17,
        Cargo = 1 << 18,
        GSMPresent = 1 << 19,
        Motion = 1 << 20,
        F21 = 1 << 21,
        F22 = 1 << 22,
        F23 = 1 << 23,
        F24 = 1 << 24,
        F25 = 1 << 25,
        F26 = 1 << 26,
        F27 = 1 << 27,
        F28 = 1 << 28,
        F29 = 1 << 29,
        F30 = 1 << 30,
        /// <summary>
        /// Written as 1u because 1 &lt;&lt; 31 is the int value -2147483648, which the compiler
        /// rejects as a constant for a uint-backed enum; 1u &lt;&lt; 31 is 2147483648.
        /// </summary>
        F31 = 1u << 31
    }

    public enum CounterType : byte
    {
        /// <summary>
        /// The members after Default count up by one: Counter is 1, Period 2 and Freq 3.
        /// </summary>
        Default = 0,
        Counter,
        Period,
        Freq
    }

    public enum CoordSource : byte
    {
        Default = 0,
        GPS = 0x01,
        GLONASS = 0x02,
        /// <summary>
        /// Both equals GPS | GLONASS (0x01 | 0x02 = 0x03), so a value built by OR-ing the two
        /// sources compares equal to Both even though this enum has no Flags attribute.
        /// </summary>
        Both = 0x03
    }

    /// <summary>
    /// Типы ISOBUS-данных
    /// </summary>
    public enum ISOBUSDataType : byte
    {
        LongInt = 0,
        Float,
        LongUInt,
        Error
    }

    /// <summary>
    /// Режимы PTO
    /// </summary>
    public enum CANPTOStatus : byte
    {
        /// <summary>
        /// The codes are sparse: 0x02, 0x04, 0x09 and anything above 0x0D have no member, so
        /// casting such a byte gives an unnamed value and a switch over these members needs a
        /// default branch.
        /// </summary>
        DisableOff = 0x0,
        Hold = 0x01,
        Standby = 0x03,
        Set = 0x05,
        Decelerate = 0x06,
        Resume = 0x07,
        Accelerate = 0x08,
        Speed_1 = 0x0A,
        Speed_2 = 0x0B,
        Speed_3 = 0x0C,
        Speed_4 = 0x0D
    }

    /// <summary>
    /// Состояние круиз-контроля
    /// </summary>
    public enum CANCruiseState : byte
    {
        DisableOff = 0x0,
        Hold,
        Accelerate,
        Decelerate,
        Resume,
        Set,
        CCOverride,
        /// <summary>
        /// Counting up from DisableOff = 0 puts NA at 7.
        /// </summary>
        NA
    }

    /// <summary>
    /// Mode Idle
    /// </summary>
    public enum CANModeIdle : byte
    {
        NotIdling = 0,
        Idling = 1,
        Error = 2,
        NA = 3
    }

    /// <summary>
    /// Mode Kickdown
    /// </summary>
    public enum CANModeKickdown : byte
    {
        KickdownPassive = 0,
        KickdownActive = 1,
        Error = 2,
        NA = 3
    }

    /// <summary>
    /// Mode Torque
    /// </summary>
    public enum CANModeTorque : byte
    {
        /// <summary>
        /// Every value from 0 to 15 has a member, so any number in that range casts to a named
        /// mode.
        /// </summary>
        LowIdleGovernor = 0,
        Accelerator = 1,
        CruiseControlWithPositiveTorque = 2,
        PTOwithMSS = 3,
        RoadSpeedLimiter = 4,
        ASRControl = 5,
        TransmissionControl = 6,
        ABSControlOff = 7,
        TorqueLimitation = 8,
        HighSpeedGovernor = 9,
        EngineRetarderPositiveTorque = 10,
        RemoteAccelOff = 11,
        FuelLimitation = 12,
        VCUPTOTorqueControl = 13,
        VCUPTOSpeedControl = 14,
        NA = 15
    }

    public enum WaitChangesResult
    {
        /// <summary>
        /// No explicit values, so AllRecords is 0, which is also default(WaitChangesResult),
        /// NewRecords is 1 and NoRecords is 2.
        /// </summary>
        AllRecords,
        NewRecords,
        NoRecords
    }
    
    /// <summary>
    /// Коды протоколов
    /// </summary>
    public enum RecordType
    {
        /// <summary>
        /// The negative members sit below Main = 0, apart from the protocol codes; All at -100 is
        /// far from the rest, and every member from -100 up to 0x3D fits in a short.
        /// </summary>
        All = -100,
        Deleted = -2,
        Unknown = -1,
        Main = 0,
        /// <summary>
        /// From here up to WheelPressure = 0x3D, every code from 0x01 upward has a member, with no
        /// gaps.
        /// </summary>
        Analog = 0x01,

        Counter12 = 0x02,
        Counter34 = 0x03,
        Motion = 0x04,
        Counter56 = 0x05,
        iButton = 0x06,
        Counter78 = 0x07,

        LLS1234 = 0x08,
        LLS5678 = 0x09,
        CANMotion = 0x0A,
        CANLevels = 0x0B,
        CANEngine = 0x0C,
        CANTemperature = 0x0D,
        CANDistance = 0x0E,
        CANEvent = 0x0F,
        /// <summary>
        /// The sixteen axis codes are consecutive, so axis n has the code 0x0F + n; for example
        /// CANAxis05 = 0x0F + 5 = 0x14.
        /// </summary>
        CANAxis01 = 0x10,
        CANAxis02 = 0x11,
        CANAxis03 = 0x12,
        CANAxis04 = 0x13,
        CANAxis05 = 0x14,
        CANAxis06 = 0x15,
        CANAxis07 = 0x16,
        CANAxis08 = 0x17,
        CANAxis09 = 0x18,
        CANAxis10 = 0x19,
        CANAxis11 = 0x1A,
        CANAxis12 = 0x1B,
        CANAxis13 = 0x1C,
        CANAxis14 = 0x1D,
        CANAxis15 = 0x1E,
        CANAxis16 = 0x1F,
        CANUser1 = 0x20,
        CANUser2 = 0x21,
        CANUser3 = 0x22,
        CANUser4 = 0x23,

	    Wire1_Temperature1234 = 0x24,	// 3 bytes * 4 values
	    Wire1_Temperature5678 = 0x25,
        RS485Extender = 0x26,
        RS485RefillAmount = 0x27,
        RS485Fueloff = 0x28,
        RS485RefillDuration = 0x29,
        RS485Peoples = 0x2A,
        RS485Weight = 0x2B,

        CANErrors = 0x2C,
        CANFuelOff = 0x2D,
        CANMode = 0x2E,
        CANAdditional = 0x2F,

        LongRecHeader = 0x30,
	    LongRecBody = 0x31,

        PalesseParam = 0x32,
        PalesseFlags = 0x33,
        PalesseCAN = 0x34,

        LLSExt = 0x35,
        ISOBUS = 0x36,
        Guard = 0x37,

        HeatCounter = 0x38,
        
        NumericParam = 0x39,

        SkyWaveParam = 0x3A,

        DisplayStatus = 0x3B,

        TachographRecord = 0x3C,

        WheelPressure = 0x3D
    }

    public enum OffsetTypeKind
    {
        Bytes = 0,
        Records = 1
    }

    public enum NumericParamType
    {
        /// <summary>
        /// Two groups, 0–3 and 100–106; the values between them, such as 50, have no member.
        /// </summary>
        OperatorUnknown = 0,
        OperatorAvaiable = 1,
        OperatorCurrent = 2,
        OperatorForbidden = 3,
        SMSSent = 100,
        SignalLevel = 101,
        NextConnection = 102,
        CID_LAC = 103,
        CID_SL = 104,
        SMSProfile = 105,
        MNC_MCC = 106
    }

    public enum SkywaveParamType
    {
        /// <summary>
        /// Values 0–5 are consecutive and then jump to 53–61; 6 through 52 have no member.
        /// </summary>
        ScratchPad = 0,
        LineStates = 1,
        SP29 = 2,
        SP30 = 3,
        SP31 = 4,
        SP32 = 5,
        ScratchPad53 = 53,
        ScratchPad54 = 54,
        ScratchPad55 = 55,
        ScratchPad56 = 56,
        ScratchPad57 = 57,
        ScratchPad58 = 58,
        ScratchPad59 = 59,
        ScriptLow = 60,
        ScriptHigh = 61
    }

    public enum GuardState : byte
    {
        /// <summary>
        /// Starts at 1, so default(GuardState), a zero byte, has no name here and must be handled
        /// apart from the three listed states.
        /// </summary>
        ClosedFromTrinket = 1,
        OpenedFromTrinket = 2,
        LuggageOpenedFromTrinket = 3
    }

    public enum HeatDataType : byte
    {
        HotWater = 0x01,
        Heat = 0x02,
        DirectTemp = 0x03,
        BackTemp = 0x04,
        InstantCons = 0x05,
        ColdWaterCons = 0x06
    }

    #region Tachograph

    public enum TachCommonStateType
    {
        NotPresent = 0,
        Present,
        Error,
        NA
    }

    public enum TachDirectionType
    {
        Forward = 0,
        Reverse,
        Error,
        NA
    }

    public enum TachDriverWorkingStateType
    {
        /// <summary>
        /// Work is 2 and Drive is 3, then Error is set to 6, so 4 and 5 are unnamed and NA follows
        /// as 7.
        /// </summary>
        Rest = 0,
        ShortBreak,
        Work,
        Drive,
        Error = 6,
        NA
    }

    public enum TachDriverTimeRelatedStateType
    {
        /// <summary>
        /// Limit1 to Limit6 follow as 1 to 6, Other jumps to 13 so 7 to 12 are unnamed, and NA
        /// follows Error as 15.
        /// </summary>
        Normal = 0,
        Limit1,
        Limit2,
        Limit3,
        Limit4,
        Limit5,
        Limit6,
        Other = 13,
        Error = 14,
        NA
    }

    public enum TachPerfomanceType
    {
        Normal = 0,
        Analysis,
        Error,
        NA
    }
    #endregion Tachograph

    [System.Flags]
    public enum WheelPressureAlert
    {
        /// <summary>
        /// None = 0 means no alerts; HasFlag(WheelPressureAlert.None) returns true for every value,
        /// so test for no alerts with == None instead.
        /// </summary>
        None = 0,
        /// <summary>
        /// All eight alert bits fit in a byte; for example LowPressure | HighTemperature = 0x01 |
        /// 0x04 = 0x05.
        /// </summary>
        LowPressure = 0x01,
        HighPressure = 0x02,
        HighTemperature = 0x04,
        BatteryDischarged = 0x08,
        Reserved = 0x10,
        HighAirLeak = 0x20,
        LowAirLeak = 0x40,
        InvalidTyre = 0x80
    }
}
