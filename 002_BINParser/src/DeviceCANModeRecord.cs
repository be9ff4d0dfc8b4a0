using System;
using System.Globalization;

namespace BINParser
{
	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// режимы CAN ТПС (см. доки)
	/// </summary>
	public sealed class DeviceCANModeRecord : DeviceRecord
	{
		/// <summary>
		/// Значение крутящего момента, % (
		/// </summary>
		public readonly int TorquePercent;
		/// <summary>
		/// SPN 899, Режим крутящего момента
		/// </summary>
		public readonly CANModeTorque ModeTorque;
		/// <summary>
		/// SPN 2432, Режим холостого хода двигателя
		/// </summary>
		public readonly CANModeIdle ModeIdle;
		/// <summary>
		/// SPN 2433, Режим кик-дауна
		/// </summary>
		public readonly CANModeKickdown ModeKickdown;
		/// <summary>
		/// SPN 86, Скорость выбранная с помощью пассивного КПМ (круиза)
		/// </summary>
		public readonly int CruiseSpeed;
		/// <summary>
		/// SPN 514, Приведенное значение крутящего момента двигателя на маховике за вычетом внутренних потерь
		/// </summary>
		public readonly int FrictionPercent;
		/// <summary>
		/// SPN 168, Напряжение питания
		/// </summary>
		public readonly double BatteryVoltage;
		/// <summary>
		/// SPN 1885, Оборудование отбора мощности. Состояние
		/// </summary>
		public readonly CANPTOStatus PTOStatus;
		/// <summary>
		/// Состояние крюиза, J1939-176. (на самом деле это SPN 527, кик даун -- вот такой косяк)
		/// </summary>
		public readonly CANCruiseState CruiseState;

		internal DeviceCANModeRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// The -125 offset maps raw 0..255 to -125..130 percent, so raw 200 gives 75.
			var actTorque = ((int)(P1 >> 8) & 0xFF); // SPN 513, 513-125=RPT. 8 bits (1 окт) = 0xFE, v2-v4 -- protocol/EDC2
			this.TorquePercent = actTorque - 125;
			// P1 fields don't overlap: torque mode is bits 16-19, idle 20-21, kickdown 22-23,
			// cruise speed 24-31.
			var modeTorque = (byte)((P1 >> 16) & 0xF); // SPN 899, 899-125=EMDT. 4 bits (0,5 окт) == 0xF, v4 only -- entity
			// An enum cast never fails, so raw values with no named member are kept as plain
			// numbers.
			this.ModeTorque = (CANModeTorque)modeTorque;
			var modeIdle = (byte)((P1 >> 20) & 0x3); // SPN 2432, 2 bits(0,25 окт), v4 only -- entity / idle control
			this.ModeIdle = (CANModeIdle)modeIdle;
			var kickdown = (byte)((P1 >> 22) & 0x3); // SPN 2433, 2 bits(0,25 окт), v4 only
			this.ModeKickdown = (CANModeKickdown)kickdown;
			// Shifting a uint right by 24 leaves only the top byte, so no mask is needed; the
			// value is not scaled.
			var cruiseSpeed = (int)(P1 >> 24); // SPN 86, 8 bits (1 окт), v1-v4
			this.CruiseSpeed = cruiseSpeed;

			// 0.05 V per unit: raw 560 gives 28 V.
			this.BatteryVoltage = ((P2 >> 8) & 0xFFFF) * 0.05;  // SPN 168, 2 окт
			this.FrictionPercent = ((int)P2 & 0xFF) - 125; // SPN 514, 514 (алиас 530), 1 окт, v1-v4

			// Cruise state takes bits 29-31 and PTO takes bits 24-28, so both read the top byte
			// without overlap.
			var cruiseState = (byte)((P2 >> 29) & 0x7); // SPN 527, 3 bits(0,125 окт) v1-v4 -- "Состояние крюиза"
			this.CruiseState = (CANCruiseState)cruiseState;
			var rto = (byte)((P2 >> 24) & 0x1F); // SPN 1885, 5 bits(0,625 окт) v4 only -- PTO Driver’s Switch * Activity?
			this.PTOStatus = (CANPTOStatus)rto;
		}

		/// <summary>
		/// The invariant culture keeps a dot as the decimal separator whatever the system locale.
		/// </summary>
		public override string ToString()
			=> String.Format(
				"Крут.мом: {0}% ({1}), ХХ: {2}, kickdown: {3}, cruise: {4} ({5} км/ч), RTO: {6}, акк: {7}в, трение: {8}%",
				this.TorquePercent,
				this.ModeTorque,
				this.ModeIdle,
				this.ModeKickdown,
				this.CruiseState,
				CruiseSpeed.ToString("F2", CultureInfo.InvariantCulture),
				this.PTOStatus,
				this.BatteryVoltage.ToString("F2", CultureInfo.InvariantCulture),
				this.FrictionPercent.ToString("F2", CultureInfo.InvariantCulture)
			);
	}

	#endregion
}
