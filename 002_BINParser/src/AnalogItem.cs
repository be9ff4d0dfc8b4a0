/*
 * Holds one analog reading: a fixed identifier, raw integer and optional converted value, plus an
 * active flag that stays writable.
 */
namespace BINParser
{
	public struct AnalogItem
	{
		public readonly byte ID;
		public readonly int Raw;
		public readonly double? Value;
		public bool Active;

		#region Constructors (1)
		internal AnalogItem(byte id, int raw, double? value, bool active)
		{
			this.ID = id;
			this.Raw = raw;
			this.Value = value;
			this.Active = active;
		}
		#endregion Constructors
	}
}
