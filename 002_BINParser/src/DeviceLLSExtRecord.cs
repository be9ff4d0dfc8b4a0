/*
 * Decodes one record into two sensor readings, each with an ID, a 16-bit value, a signed
 * temperature and a validity flag, and joins them into a display string.
 */
namespace BINParser
{
	using System.Linq;

	#region Structs



	#endregion

	#region Device Records

	public class LLSExtItem
	{
		public readonly int SensorID, Value, Temp;
		public readonly bool Valid;

		internal LLSExtItem(int _SensorID, int _Value, int _Temp, bool _IsValid)
		{
			this.SensorID = _SensorID;
			this.Valid = _IsValid;
			this.Value = _Value;
			this.Temp = _Temp;
		}
	}

	/// <summary>
	/// 0x68 -- (CAN ЛЛСухой elv 1 и elv 2)
	/// </summary>
	public sealed class DeviceLLSExtRecord : DeviceRecord
	{
		/// <summary>
		/// ЛЛС ТПС (1 и 2)
		/// </summary>
		public readonly LLSExtItem[] Values;

		internal DeviceLLSExtRecord(uint TIME, uint P1, uint P2, uint FLAGS)
			: base(TIME, P1, P2, FLAGS)
		{
			// P2 bits 2–3 hold a field k that selects the sensor pair 2k+1 and 2k+2, so k = 1
			// yields IDs 3 and 4.
			var sensor_base = (((int)(P2 >> 2) & 3) + 1) * 2 - 1;
			// Temperatures are the top bytes of P1 and P2 cast to sbyte, so 0xFF reads as -1. P2
			// bits 0 and 1 mark the first and second values valid.
			this.Values = new[] {
				new LLSExtItem(sensor_base, (int)((P1 >> 8) & 0xFFFF), (sbyte)(P1 >> 24), ((P2 & 1) != 0)),
				new LLSExtItem(sensor_base + 1, (int)((P2 >> 8) & 0xFFFF), (sbyte)(P2 >> 24), ((P2 & 2) != 0)),
			};
		}
		public override string ToString()
		{
			return "LLS: " + (this.Values != null && this.Values.Any()
				? this.Values.Select(t => string.Format("{0} = {1} (темп. {2}), ", t.SensorID, 
					t.Valid ? t.Value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) : "?"
					, t.Temp.ToString("F1", System.Globalization.CultureInfo.InvariantCulture))
				).Aggregate((acc, sel) => acc + ", " + sel)
				: "?"
			);
		}
	}

	#endregion
}
