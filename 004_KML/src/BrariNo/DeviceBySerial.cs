/*
 * Maps an integer serial number to a DeviceType by testing numeric ranges, and supplies a
 * dictionary of display names keyed by DeviceType. Get checks ranges from low to high and returns
 * at the first match. Within a family band such as 4000000–4999999, it tests the narrower
 * sub-ranges first and falls back to the family's generic or reserved type. The two members share
 * no state, but a result from Get can be used directly as a key into DeviceTypes.
 */
using System.Collections.Generic;

namespace BrariNo
{
    public static class DeviceBySerial
    {
        /// <summary>
        /// Serials are grouped in bands of one million, except TKLS, which spans ten million. A
        /// serial that matches no band falls through to Unknown at the end.
        /// </summary>
        public static DeviceType Get(int serial)
        {
            #region Trackers
            // The strict lower bound sends a serial of zero, and any negative serial, past every
            // check to Unknown.
            if (serial > 0 && serial < 1000000) return DeviceType.GSM; //GSMBASE serial 0 - AG GSM
            if (serial >= 1000000 && serial < 2000000) return DeviceType.GSMPlus; //GSMPLUS serial 1 - AG GSM+
            if (serial >= 2000000 && serial < 3000000) return DeviceType.SL; //NANO serial 2 - AutoGRAPH SL
            if (serial >= 3000000 && serial < 4000000) return DeviceType.GSM_WiFi; //AutoGRAPH WiFi serial 3 - AutoGRAPH GSM/WiFi
            #endregion

            #region Infos
            // Sub-ranges here are 100000 wide; for example, 4150000 gives Info_TFTGSM, while
            // 4300000 matches no sub-range and gives the generic Info.
            if (serial >= 4000000 && serial < 5000000)
            {
                if (serial >= 4000000 && serial < 4100000) return DeviceType.Info_TFT; //INFO serial 4 - AutoGRAPH Info

                if (serial >= 4100000 && serial < 4200000) return DeviceType.Info_TFTGSM; //INFO serial 41 - AutoGRAPH Info GSM

                return DeviceType.Info; //Other serials
            }
            #endregion

            #region Mobiles
            // Serials from 5300000 to 5499999 match no sub-range below, so 5400000, for example,
            // returns the generic Mobile.
            if (serial >= 5000000 && serial < 6000000)
            {
                if (serial >= 5000000 && serial < 5100000) return DeviceType.Mobile_ST; //Mobile serial 50 - AutoGRAPH ST

                if (serial >= 5100000 && serial < 5200000) return DeviceType.Mobile_WithoutVoice; //MOBILE serial 5 - AutoGRAPH mobile (w/out voice)

                if (serial >= 5200000 && serial < 5300000) return DeviceType.Mobile_WithoutVoiceButton; //MOBILE serial 52 - AutoGRAPH mobile + button (w/out voice)

                // This sub-range is four times wider than its neighbours, covering 5500000 through
                // 5899999.
                if (serial >= 5500000 && serial < 5900000) return DeviceType.Mobile_Voiced; //MOBILE serial 5x - AutoGRAPH mobile voice

                if (serial >= 5900000 && serial < 6000000) return DeviceType.Mobile_Navigator_CEGSM; //MOBILE serial 59 - AutoGRAPH навигатор (CE+GSM)

                return DeviceType.Mobile; //Other serials
            }
            #endregion

            // The whole 6000000–6999999 band maps to one value with no sub-ranges.
            if (serial >= 6000000 && serial < 7000000) return DeviceType.Reserved; //Ничего нет

            #region Telemetry
            // Anything from 7800000 to 7999999 falls through to Telemetry_Reserved.
            if (serial >= 7000000 && serial < 8000000)
            {
                if (serial >= 7000000 && serial < 7700000) return DeviceType.Telemetry_Elrelio; //Аппаратура телеметрии 70000 - 76000 - Elrelio - АТ-2.Ф-100

                if (serial >= 7700000 && serial < 7800000) return DeviceType.Telemetry_HeatCounter; //Аппаратура телеметрии 7700 - 7800 - Счетчик температуры - АТ-2.Ф-156

                return DeviceType.Telemetry_Reserved;
            }
            #endregion

            #region Externals
            // Sub-ranges are 10000 wide and not contiguous; for example, 8015000 or 8040000 falls
            // into a gap and returns External_Reserved.
            if (serial >= 8000000 && serial < 9000000)
            {
                if (serial >= 8000000 && serial < 8010000) return DeviceType.External_OBD2LOG; //Выносные устройства(MOBILE  serial 800xxxx) - OBD2LOG

                if (serial >= 8020000 && serial < 8030000) return DeviceType.External_CardReader; //Выносные устройства(MOBILE  serial 802xxxx) - картридер и навигатор

                if (serial >= 8050000 && serial < 8060000) return DeviceType.External_232_485; //Выносные устройства(MOBILE  serial 805xxxx) - RS232/RS485

                return DeviceType.External_Reserved;
            }
            #endregion

            #region Foreigns & TKLS
            if (serial >= 9000000 && serial < 10000000) return DeviceType.Foreign; //Foreign device

            // This band is ten times wider than the others, covering 10000000 through 19999999.
            if (serial >= 10000000 && serial < 20000000) return DeviceType.TKLS; //TKLS
            #endregion

            // Reached for serials of zero or below and for serials of 20000000 or above.
            return DeviceType.Unknown;
        }

        /// <summary>
        /// Each DeviceType that Get can return has an entry here, so indexing with Get's result
        /// never throws KeyNotFoundException.
        /// </summary>
        static public readonly Dictionary<DeviceType, string> DeviceTypes = new Dictionary<DeviceType, string>() {
            { DeviceType.Unknown, "Unknown" },
            { DeviceType.GSM, "AutoGRAPH.GSM" },
            { DeviceType.GSMPlus, "AutoGRAPH.GSM+" },
            { DeviceType.SL, "AutoGRAPH SL" },
            { DeviceType.GSM_WiFi, "AutoGRAPH GSM/WiFi" },
            { DeviceType.Info, "AutoGRAPH Info" },
            { DeviceType.Info_TFT, "AutoGRAPH Info (TFT)" },
            { DeviceType.Info_TFTGSM, "AutoGRAPH Info GSM (TFT)" },
            { DeviceType.Mobile, "AutoGRAPH Mobile" },
            { DeviceType.Mobile_ST, "AutoGRAPH ST" },
            { DeviceType.Mobile_WithoutVoice, "AutoGRAPH Mobile (w/out voice)" },
            { DeviceType.Mobile_WithoutVoiceButton, "AutoGRAPH Mobile + button (w/out voice)" },
            { DeviceType.Mobile_Voiced, "AutoGRAPH Mobile Voice" },
            { DeviceType.Mobile_Navigator_CEGSM, "AutoGRAPH Navigator (CE+GSM)" },
            { DeviceType.Reserved, "Reserved" },
            { DeviceType.Telemetry, "Telemetry" },
            { DeviceType.Telemetry_Elrelio, "Telemetry (Elrelio)" },
            { DeviceType.Telemetry_HeatCounter, "Telemetry (heat counter)" },
            { DeviceType.Telemetry_Reserved, "Telemetry (reserved)" },
            { DeviceType.External, "External" },
            { DeviceType.External_OBD2LOG, "External OBD2LOG" },
            { DeviceType.External_CardReader, "External CardReader" },
            { DeviceType.External_232_485, "RS232/485 converter" },
            { DeviceType.External_Reserved, "External (reserved)" },
            { DeviceType.Foreign, "Foreign device" },
            { DeviceType.Integration, "Integration device" },
            { DeviceType.TKLS, "TKLS" },
            { DeviceType.CANLOG, "CANLOG" }
            };


    }
}
