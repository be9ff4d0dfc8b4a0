namespace BINParser
{
	#region Structs

	/// <summary>
	/// По id колеса: ИД: 0: left1 (лев 1 перед),1: right1,2: left2,3: right2,4: left3,5: right3,6: left4,7: right4,
	/// 8: лев.подн.правод,9: пр.подн.левод,10: правый правод,11: правый левод,12: правый пмест,13: правый омест
	/// </summary>
	public struct WheelPressureItem
	{
		public readonly byte ID;
		public readonly double? Value;
		internal WheelPressureItem(byte _ID, int ValueRaw, double coef)
		{
			this.ID = _ID;
			this.Value = ValueRaw == 255 ? null : (double?)(ValueRaw * coef);
		}
	}
	#endregion
}
