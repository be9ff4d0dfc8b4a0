/*
 * Groups a record's timestamp, validity flags, inputs, type and HDOP as writable fields.
 */
using System;
namespace BINParser
{
	public class DeviceRecordLite
	{
		public DateTime DT;
		public bool TimeValid;
		public bool CRCValid;
		public InputFlags Inputs;
		public RecordType TypeId;
		public int HDOP;
	}
}
