/*
 * Builds the last-value request for a device and models its reply. A request packs the constant 8
 * and the device ID as two 4-byte values. A reply keeps the request it answers, so Continue can
 * issue a fresh request for the same ID and Repeat can return the original object.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace DataLoader
{
    public class RequestBase : IDPassPair
    {
        internal ServerVersion requestVersion;
    }
    public class ResponseBase : IDPassPair
    {
        public bool IsSuccess;
    }
    public sealed class RequestLastValue : RequestBase
    {
        internal static int DATA_SIZE = 8;

        public byte[] Data;
        public RequestLastValue(int serial)
        {
            this.ID = serial;
            this.Data = Extenders.Combine(new byte[][] { BitConverter.GetBytes(DATA_SIZE), BitConverter.GetBytes(ID) });
        }
        /// <summary>
        /// A failed reply carries an empty Items array rather than null, so callers can iterate it
        /// without a check.
        /// </summary>
        internal ResponseLastValue Failed()
        {
            return new ResponseLastValue() { ID = ID, IsSuccess = false, Items = new ResponseLastValueItem[] { } };
        }
    }

    public class ResponseLastValue : ResponseBase
    {
        internal RequestLastValue FromRequest;
        public ResponseLastValueItem[] Items;

        internal ResponseLastValue()
        {
            ;
        }
        /// <summary>
        /// Continue dereferences FromRequest, so FromRequest must be set before this is called.
        /// </summary>
        public RequestLastValue Continue()
        {
            return new RequestLastValue(FromRequest.ID);
        }
        public RequestLastValue Repeat()
        {
            return FromRequest;
        }

        public override string ToString()
        {
            return String.Format("{0}: IsSuccess={1}", this.ID, this.IsSuccess);
        }
    }

    public class ResponseLastValueItem
    {
        public DateTime? DT;
        public int Value;
        public byte Mode;
        internal ResponseLastValueItem(DateTime? dt, int value, byte mode)
        {
            this.DT = dt;
            this.Value = value;
            this.Mode = mode;
        }

        public override string ToString()
        {
            return String.Format("DT={0}, Value={1}, Mode={2}", (DT.HasValue ? DT.Value.ToString("dd.MM.yyyy HH:mm:ss") + " UTC" : "N/A"), Value, Mode);
        }
    }

}
