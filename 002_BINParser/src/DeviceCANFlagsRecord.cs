namespace BINParser
{
	#region Structs


	#endregion

	#region Device Records

	/// <summary>
	/// 0x77 (CAN дискретные (общие) параметры)
	/// </summary>
	public class DeviceCANFlagsRecord : DeviceRecord
	{
		/// <summary>
		/// Current fields state
		/// </summary>
		public readonly long Value;

		internal DeviceCANFlagsRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// P1 bits 8-31 become bits 0-23 and P2 becomes bits 24-55, which are the 56 bits
			// printed below.
			this.Value = (long)P1 >> 8 | (long)P2 << 24;
		}

		public override string ToString()
		{
			return string.Format("Данные: {0}", ToBitsHL(this.Value, 56, " "));
		}
	}

	#endregion
}
