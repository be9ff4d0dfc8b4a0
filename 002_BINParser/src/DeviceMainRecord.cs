using System;

namespace BINParser
{
    /// <summary>
    /// Основная запись (.bin, бит 27 ATTR). Раскладка:
    /// ATTR: биты 0-25 время (см. BINLoader.unpackDateTime), бит 26 - время достоверно, бит 27 - признак основной записи, биты 28-31 - HDOP;
    /// DATA_1: биты 0-23 - широта, биты 24-31 - входы I1-I8;
    /// DATA_2: биты 0-3 - (год - 2008) по модулю 16, биты 4-28 - долгота, биты 29-31 - входы DataSent1, DataSent2, PMain.
    /// Широта и долгота - целые со знаком в тысячных долях минуты (1/60000 градуса).
    /// </summary>
    public sealed class DeviceMainRecord : DeviceRecord
    {
        public const double COORD_SCALE = 60000.0;

        public readonly double Lattitude;
        public readonly double Longitude;
        public double Speed;
        public int Azimuth;

        public DeviceMainRecord(uint F_ATR, uint W1, uint W2)
            : base(F_ATR, W1, W2)
        {
            TypeId = RecordType.Main;
            TimeValid = (F_ATR & 0x4000000) != 0;
            HDOP = (int)(F_ATR >> 28);
            Lattitude = ((int)(W1 << 8) >> 8) / COORD_SCALE;
            Longitude = ((int)(W2 << 3) >> 7) / COORD_SCALE;
            Inputs = (InputFlags)((W1 >> 24) | ((W2 >> 29) << 8));
        }

        internal DeviceMainRecord(uint TIME, uint P1, uint P2, uint FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.Main;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Шир: {0:F6}, долг: {1:F6}, скорость: {2}, азимут: {3}, HDOP: {4}", Lattitude, Longitude, Speed, Azimuth, HDOP);
        }
    }

    /// <summary>
    /// Движение (.bin, тип Motion): DATA_1 биты 8-23 - скорость, 0.1 км/ч; DATA_2 биты 8-16 - азимут, градусы
    /// </summary>
    public sealed class DeviceMotionRecord : DeviceRecord
    {
        public readonly double Speed;
        public readonly int Azimuth;

        internal DeviceMotionRecord(uint F_ATR, uint W1, uint W2)
            : base(F_ATR, W1, W2)
        {
            Speed = ((W1 >> 8) & 0xFFFF) / 10.0;
            Azimuth = (int)((W2 >> 8) & 0x1FF);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Скорость: {0}, азимут: {1}", Speed, Azimuth);
        }
    }

    /// <summary>
    /// Событие (.bin, тип CANEvent): DATA_1 биты 8-15 - код события, 16-23 - номер камеры, 24-31 - причина снимка
    /// </summary>
    public sealed class DeviceEventRecord : DeviceRecord
    {
        public readonly EventType EventId;
        public readonly EventPhotoReason PhotoReason;
        public readonly int CameraNum;

        internal DeviceEventRecord(uint F_ATR, uint W1, uint W2)
            : base(F_ATR, W1, W2)
        {
            EventId = (EventType)((W1 >> 8) & 0xFF);
            CameraNum = (int)((W1 >> 16) & 0xFF);
            PhotoReason = (EventPhotoReason)(W1 >> 24);
        }

        /// <summary>
        /// Время снимка - время события
        /// </summary>
        public DateTime PhotoDT
        {
            get { return DT; }
        }

        public override string ToString()
        {
            return string.Format("Событие: {0}", EventId);
        }
    }

    /// <summary>
    /// Температуры 1-Wire (.bin, Wire1_Temperature1234/5678): четыре значения со знаком, °C,
    /// байты 1-3 DATA_1 и байт 1 DATA_2; -128 - нет датчика
    /// </summary>
    public sealed class DeviceTempSensorRecord : DeviceRecord
    {
        public readonly AnalogItem[] Values = new AnalogItem[4];

        internal DeviceTempSensorRecord(uint F_ATR, uint W1, uint W2)
            : base(F_ATR, W1, W2)
        {
            int[] raw = { (sbyte)(W1 >> 8), (sbyte)(W1 >> 16), (sbyte)(W1 >> 24), (sbyte)(W2 >> 8) };
            for (int i = 0; i < 4; i++)
                Values[i] = new AnalogItem((byte)i, raw[i], raw[i] == -128 ? null : (double?)raw[i], raw[i] != -128);
        }

        public override string ToString()
        {
            return string.Format("Температуры: {0}, {1}, {2}, {3}", Values[0].Value, Values[1].Value, Values[2].Value, Values[3].Value);
        }
    }
}
