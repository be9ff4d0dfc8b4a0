/*
 * Holds one counter reading whose identifier, IsntFirst flag, counter kind and value are fixed
 * once constructed.
 */
namespace BINParser
{
	/// <summary>
	/// Represents a counter data.
	/// </summary>
	public sealed class CounterItem
	{
		public readonly byte ID;
		public readonly bool IsntFirst;
		public readonly CounterType CounterType;
		public readonly int Value;

		#region Constructors (1)
		internal CounterItem(byte id, bool isntFirst, byte counterType, int value)
		{
			this.ID = id;
			this.IsntFirst = isntFirst;
			// The byte is cast without range checking, so values with no named CounterType member
			// pass through unchanged.
			this.CounterType = (CounterType) counterType;
			this.Value = value;
		}
		#endregion Constructors
	}
}
