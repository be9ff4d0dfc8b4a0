namespace BINParser
{
	using System;

	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// 0x67 CAN -- Параметры с полным СПН
	/// </summary>
	public sealed class DeviceCANAdditionalRecord : DeviceRecord
	{
		/// <summary>
		/// SPN 106 Давление на впуске, кПа
		/// </summary>
		public readonly double? AirPressure;
		/// <summary>
		/// SPN 172, Температура на впуске, С
		/// </summary>
		public readonly double? AirTemp;
		/// <summary>
		/// IN SPN 190, Обороты двигателя, об/мин
		/// </summary>
		public readonly double? Rotation;
		/// <summary>
		/// SPN 92, Фактическая загрузка двигателя за вычетом внутреннего трения, %, -100..+125
		/// </summary>
		public readonly int? MotorLoading;

		internal DeviceCANAdditionalRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// Raw 0xFFFF means not available and gives null; otherwise 0.03125 °C per unit offset
			// by -273, so 9472 gives 23 °C.
			var t = (P1 >> 8) & 0xFFFF;           // 0-1 байт
			this.AirTemp = t == 0xFFFF ? (double?)null : (t * 0.03125 - 273);
			t = (P1 >> 24) & 0xFF;      // 3 байт
			// 0xFF gives null; each unit adds 0.5 kPa, so 200 gives 100 kPa.
			this.AirPressure = t == 0xFF ? (double?)null : t * 2.0 * 0.25;
			t = P2 & 0xFFFF;    // 0-1 байт
			// 0.125 rpm per unit: 16000 gives 2000 rpm; 0xFFFF gives null.
			this.Rotation= t == 0xFFFF ? (double?)null : (t * 0.125);
			t = (P2 >> 16) & 0xFF;      // 2 байт
			// The raw byte is stored unscaled, 0..254; 0xFF gives null.
			this.MotorLoading = t == 0xFF ? (int?)null : (int)(t*1);
		}

		public override string ToString()
			=> String.Format(
				"Давл. воздуха: {0} кПа, Темп. воздуха: {1} °C, Обороты двигателя: {2}, Загрузка двигателя: {3} %",
				this.AirPressure != null ? this.AirPressure.Value.ToString("F2") : "?",
				this.AirTemp != null ? this.AirTemp.Value.ToString("F2") : "?",
				this.Rotation != null ? this.Rotation.Value.ToString("F2") : "?",
				this.MotorLoading != null ? this.MotorLoading.Value.ToString() : "?"
				);
	}

	#endregion
}
