/*
 * Builds the binary request packet for a device file fetch in the V3 or V4 layout and keeps the
 * serial, password and last-file position it came from. Failed<T> turns the same request into a
 * response header flagged UnableProcessRequest.
 */
using System;
using System.IO;
using System.Text;

namespace DataLoader
{
    public sealed class RequestData : IDPassPair
    {
        const string ERR_INVALID_FILEDATE = "Invalid lastFileName format (must be DDMMYY): {0}";

        internal ServerVersion requestVersion;
        public object Tag = null;

        internal readonly byte[] Data;
        public readonly string lastFileName = "";
        public readonly long lastFileLength = 0;
        public int RequestSize;

        internal RequestData(ServerVersion version, int serial, string pass, string lastFileName = "", int lastFileLength = 0)
        {
            // The six-byte date block is the DDMMYY name encoded as bytes, or six zero bytes when
            // no name is given, and any other non-empty length throws InvalidDataException.
            byte[] fileToGetDate = null;
            if (!String.IsNullOrEmpty(lastFileName))
            {
                if (lastFileName.Length != 6) throw new InvalidDataException(String.Format(ERR_INVALID_FILEDATE, lastFileName));
                fileToGetDate = Encoding.Default.GetBytes(lastFileName);
            }
            else fileToGetDate = new byte[6];
            this.lastFileLength = lastFileLength;
            this.lastFileName = lastFileName;

            ID = serial;
            Pass = pass;
            this.requestVersion = version;

            switch (version)
            {
                case ServerVersion.V3:
                    byte[] password = Encoding.Default.GetBytes(pass);
                    // Array.Resize pads a short password with zero bytes or cuts a long one, so
                    // this field is always 8 bytes.
                    if (password.Length != 8) Array.Resize<byte>(ref password, 8);
                    // The V3 order is size constant, serial, password, date, last length, which
                    // with 4-byte ints and a 6-byte date gives 4+4+8+6+4 = 26 bytes.
                    this.Data = Extenders.Combine(new byte[][] 
					{
						BitConverter.GetBytes(Version3.Consts.REQUEST_SIZE), 
						BitConverter.GetBytes(serial), 
						password, 
						fileToGetDate, 
						BitConverter.GetBytes(lastFileLength) 
					});
                    RequestSize = Data.Length;
                    break;

                case ServerVersion.V4:
                    // V4 drops the password, giving 4+4+6+4 = 18 bytes, and any other version
                    // leaves Data null and RequestSize 0.
                    this.Data = Extenders.Combine(new byte[][] 
					{ 
						BitConverter.GetBytes(Version4.Consts.REQUEST_DATA_SIZE), 
						BitConverter.GetBytes(serial), 
						fileToGetDate, 
						BitConverter.GetBytes(lastFileLength) 
					});
                    RequestSize = Data.Length;
                    break;
            }

        }

        internal T Failed<T>() where T : ResponseDataHeader, new ()
        {
            // Copies ID, Pass and Tag and links back to this request so the failure can be
            // matched, and a ResponseData also gets an empty Data array instead of null.
            T respDataHeader = new T() { ID = this.ID, FileName = "", Flags = ServerFlags.UnableProcessRequest, Pass = this.Pass, FromRequest = this, Tag = this.Tag};
            if (respDataHeader is ResponseData) (respDataHeader as ResponseData).Data = new byte[] { };
            return respDataHeader;
        }

        public override string ToString()
        {
            return base.ToString() + " (" + (lastFileName ?? "-") + ")";
        }
    }


}
