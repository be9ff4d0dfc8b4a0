namespace BINParser
{
	using System;

	#region Structs



	#endregion

	#region Device Records

	/// <summary>
	/// 0x32 (CAN параметры)
	/// </summary>
	public sealed class DeviceCANParameterRecord : DeviceRecord
	{
		/// <summary>
		/// Канал'ы (1 и 2)
		/// </summary>
		public readonly byte[] Channel;

		/// <summary>
		/// Значения по каждому из каналов
		/// </summary>
		public readonly int[] Value;

		/// <summary>
		/// Тип данных первого канала (недокументировано): 1 - частотный, иначе - аналоговый
		/// </summary>
		public readonly byte DataType;

		internal DeviceCANParameterRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			this.Channel = new[] { (byte)((P1 >> 8) & 0xFF), (byte)((P2 >> 8) & 0xFF) };
			this.Value = new[] { (int)(P1 >> 16) & 0xFFFF, (int)(P2 >> 16) & 0xFFFF };
			this.DataType = (byte)(P2 & 0xFF);
		}
		public override string ToString()
		{
			return String.Format("Данные: {6}; канал {0} = {1} ({2}h), канал {3} = {4} ({5}h)",
				this.Channel[0], this.Value[0], this.Value[0].ToString("X"), this.Channel[1], this.Value[1],
				this.Value[1].ToString("X"), this.DataType == 1 ? "частоты" : "аналог");
		}
	}
	#endregion
}
