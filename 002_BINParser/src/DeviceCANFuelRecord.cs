/*
 * Decodes a CAN fuel record from the packed words P1 and P2 into three nullable readings, each
 * null when its raw field holds the all-ones value, and formats them for display.
 */
namespace BINParser
{
	using System;
	using System.Globalization;


	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// 0x65 -- CAN -- Расход топлива
	/// </summary>
	public sealed class DeviceCANFuelRecord : DeviceRecord
	{
		/// <summary>
		/// Захлест
		/// </summary>
		public readonly double? ConsInstant;
		/// <summary>
		/// Дроссельная заслонка
		/// </summary>
		public readonly double? Choker;
		/// <summary>
		/// Общий расход
		/// </summary>
		public readonly double? ConsAccum;

		internal DeviceCANFuelRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// P1 bits 8–23 hold the instant rate and bits 24–31 the percent; P1 bits 0–7 are not
			// read here.
			var RateLoadFuelInstant = (P1 >> 8) & 0xFFFF;    // SPN = 183, 2 байта
			var TripFuel = P2;                        // SPN = 250, 4 байта
			var FuelPercent = P1 >> 24;                    // SPN = 91, 1 байта

			// A reading is scaled only when its field is not all ones: raw 200 gives 200 × 0.05 =
			// 10.0, while raw 0xFFFF gives null.
			this.ConsInstant = RateLoadFuelInstant != 0xFFFF ? (double?)(RateLoadFuelInstant * 0.05) : null;
			this.ConsAccum = TripFuel != 0xFFFFFFFF ? (double?)(TripFuel / 720000.0) : null;
			this.Choker = FuelPercent != 0xFF ? (double?)(FuelPercent * 0.4) : null;
		}

		/// <summary>
		/// A missing throttle value prints "N/A" and the other missing values print "?".
		/// </summary>
		public override string ToString()
			=> String.Format("Мгн. расх: {0} л, дрос.засл: {1}%, общее потребл: {2} л",
				this.ConsInstant != null ? this.ConsInstant.Value.ToString("F2", CultureInfo.InvariantCulture) : "?",
				this.Choker != null ? this.Choker.Value.ToString("F2", CultureInfo.InvariantCulture) : "N/A",
				this.ConsAccum != null ? this.ConsAccum.Value.ToString("F2", CultureInfo.InvariantCulture) : "?"
				);
	}

	#endregion
}
