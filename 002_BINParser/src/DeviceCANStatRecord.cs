namespace BINParser
{
	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// 0x6F (CAN статистика)
	/// </summary>
	public class DeviceCANStatRecord : DeviceRecord
	{
		/// <summary>
		/// Data ID
		/// </summary>
		public readonly int DataID;
		/// <summary>
		/// Data ID Value
		/// </summary>
		public readonly int Value;

		internal DeviceCANStatRecord(uint TIME, uint P1, uint P2, uint FLAGS)
				: base(TIME, P1, P2, FLAGS)
		{
			this.DataID = (int)(P1 >> 8);   // # данных
			this.Value = (int)P2;           // значение
		}
		public override string ToString()
		{
			return string.Format("# данных: {0},  значение: {1} ({2}h)", this.DataID,
				this.Value, this.Value.ToString("X"));
		}
	}

	#endregion
}
