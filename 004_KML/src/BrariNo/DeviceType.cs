namespace BrariNo
{
    /// <summary>
    /// Device family, by serial number (DeviceBySerial).
    /// </summary>
    public enum DeviceType
    {
        Unknown,
        GSM,
        GSMPlus,
        SL,
        GSM_WiFi,
        Info,
        Info_TFT,
        Info_TFTGSM,
        Mobile,
        Mobile_ST,
        Mobile_WithoutVoice,
        Mobile_WithoutVoiceButton,
        Mobile_Voiced,
        Mobile_Navigator_CEGSM,
        Reserved,
        Telemetry,
        Telemetry_Elrelio,
        Telemetry_HeatCounter,
        Telemetry_Reserved,
        External,
        External_OBD2LOG,
        External_CardReader,
        External_232_485,
        External_Reserved,
        Foreign,
        Integration,
        TKLS,
        CANLOG
    }
}
