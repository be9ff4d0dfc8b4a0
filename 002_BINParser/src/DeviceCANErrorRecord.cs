namespace BINParser
{
	using System;
	using System.Text;


	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// CAN -- Коды ошибок подсистемы ECU (J1939). 0x43
	/// </summary>
	public sealed class DeviceCANErrorRecord : DeviceRecord
	{
		/// <summary>
		/// Two-bit lamp field: 0 is off, 1 is on, 2 and 3 become null.
		/// </summary>
		private readonly Func<int, bool?> functCAN_LAMP = p => { switch (p) { case 0: return false; case 1: return true; default: return null; } };

		/// <summary>
		/// FMI
		/// </summary>
		public readonly int FMI;
		/// <summary>
		/// SPN
		/// </summary>
		public readonly int SPN;
		/// <summary>
		/// true для J1939-73 версии v4+, иначе (v2, flash 0 байт, CAN error ID: 66048 FMI=1 SPN=0 v1/2/3 Lprot: On Lamber: Off Lred: Off Lmalfun: Off OC: 0 IsActive: Yes)
		/// </summary>
		public bool IsVersion4;
		/// <summary>
		/// Flash
		/// </summary>
		public readonly int FlashLampStatus;
		/// <summary>
		/// Lprot
		/// </summary>
		public readonly bool? LampProtect;
		/// <summary>
		/// Lamber
		/// </summary>
		public readonly bool? LampAmber;
		/// <summary>
		/// LRed
		/// </summary>
		public readonly bool? LampRed;
		/// <summary>
		/// Lmalfunc
		/// </summary>
		public readonly bool? LampMalfunc;
		/// <summary>
		/// Выход SPN за норму (1+) или из нормы (0)
		/// </summary>
		public readonly bool IsActive;
		/// <summary>
		/// Occurense count
		/// </summary>
		public readonly int OC;

		internal DeviceCANErrorRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// Bit 23 of P2 clear means v4. It is the top bit of the byte OC is read from, which is
			// why OC masks with 127.
			IsVersion4 = (P2 & 0x00800000) == 0;

			FMI = (int)(P1 >> 24) & 0x1F;

			// 19-bit SPN: P1 bits 8-23 give the low 16 bits, and bits 29-31, above FMI's five,
			// give bits 16-18. P1 0xE0123400 yields 0x71234.
			SPN = ((int)(P1 >> 8) & 0xFFFF) | ((int)(P1 >> 13) & 0x70000);

			FlashLampStatus = (int)(P2 >> 8) & 255;

			OC = (int)(P2 >> 16) & 127;

			IsActive = (P2 & 0x1000000) != 0;

			LampProtect = functCAN_LAMP((int)(P2 >> 0) & 3);
			LampAmber = functCAN_LAMP((int)(P2 >> 2) & 3);
			LampRed = functCAN_LAMP((int)(P2 >> 4) & 3);
			LampMalfunc = functCAN_LAMP((int)(P2 >> 6) & 3);
		}


		/// <summary>
		/// Every result is three characters wide, hence the padded "On ".
		/// </summary>
		private string TriStateConvert(bool? val)
		{
			if (val.HasValue)
				return val.Value ? "On " : "Off";

			return "???";
		}

		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.AppendFormat("FMI: {0}h, SPN: {1}h, {2}, ",
				FMI.ToString("X").PadLeft(2, '0'),
				SPN.ToString("X").PadLeft(5, '0'),
				IsVersion4 ? "v4" : "v1/2/3");

			sb.AppendFormat("{0}: {1}, ", "Lprot", TriStateConvert(LampProtect));
			sb.AppendFormat("{0}: {1}, ", "Lamber", TriStateConvert(LampAmber));
			sb.AppendFormat("{0}: {1}, ", "Lred", TriStateConvert(LampRed));
			sb.AppendFormat("{0}: {1}, ", "Lmalfun", TriStateConvert(LampMalfunc));

			// 127, the all-ones 7-bit value, is printed as unknown.
			sb.AppendFormat("OC: {0}, ", OC == 127 ? "?" : OC.ToString());

			sb.AppendFormat("IsActive: {0}", IsActive ? "Yes" : "No");

			return sb.ToString();
		}
	}

	#endregion
}
