/*
 * Serializes delete and put file requests into one binary layout. RequestDeleteFile identifies a
 * file by device ID, user, source and name, and encodes it with bit 0 of the flag word cleared.
 * RequestPutFile adds a data buffer and sets bit 0, either for the whole buffer or, through the
 * explicit overload, for a chosen range, with bit 0 tied to whether the file is complete. UniqID
 * gives a case-insensitive key for the same file target.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace DataLoader
{
    public class RequestDeleteFile
    {
        public int DeviceID;
        public string FileName;
        public string User;
        public FileSource Source = FileSource.None;

        public RequestDeleteFile(string user, string fileName)
        {
            this.FileName = fileName;
            this.User = user;
        }
        public RequestDeleteFile(int deviceID, string fileName, FileSource source)
        {
            this.FileName = fileName;
            this.DeviceID = deviceID;
            this.Source = source;
        }
        public RequestDeleteFile(string fileName)
        {
            this.FileName = fileName;
            this.User = "";
        }

        public RequestDeleteFile(ResponseFileItem from)
        {
            this.FileName = from.FileName;
            this.DeviceID = from.DeviceID;
            this.User = from.User;
            this.Source = from.Source;
            
        }
        public RequestDeleteFile(ResponseFileItem from, string user)
        {
            this.FileName = from.FileName;
            this.DeviceID = from.DeviceID;
            this.Source = from.Source;
            this.User = user;
        }


        /// <summary>
        /// Layout: total length (4), device ID (4), flags (2), user byte count (2), the user in
        /// UTF-16, the file name in UTF-16 padded or truncated to 256 bytes, then two 4-byte zeros.
        /// The first field counts the whole message including itself: 4+4+2+2+256+4+4 = 276 plus
        /// the user bytes, so user "abc" (6 bytes) gives 282.
        /// </summary>
        public virtual byte[] ToRequest()
        {
            // A null user is sent as an empty string, which gives a zero user length.
            byte[] userUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.User ?? ""));
            byte[] fileNameUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.FileName));
            Array.Resize<byte>(ref fileNameUTF16, 256);
            return Extenders.Combine(new byte[][] 
			{	
				BitConverter.GetBytes(276 + userUTF16.Length), 
				BitConverter.GetBytes(this.DeviceID), 
				BitConverter.GetBytes((short)((short)this.Source << 1)),  //  0 - offset, 1 - Delete
				BitConverter.GetBytes((short)userUTF16.Length), 
				userUTF16, 
				fileNameUTF16,
				BitConverter.GetBytes(0),
				BitConverter.GetBytes(0)
			});
        }

        /// <summary>
        /// User and file name are lowercased and a null user counts as empty, so requests that
        /// differ only in letter case share one key.
        /// </summary>
        public string UniqID { get { return (this.User ?? "").ToLower() + "-" + this.DeviceID + "-" + (int)this.Source + "-" + this.FileName.ToLower(); } }
    }

    public sealed class RequestPutFile : RequestDeleteFile
    {
        public byte[] Data;
        public int Offset = 0;
        public int Length = -1; // =-1 => all

        public int SplitTo = 0;
        public int Sent = 0;
        internal int Rest = 0;
        internal int CurrentBlockLength = 0;

        public RequestPutFile(string toUser, string fileName, byte[] data, int offset = 0, int length = -1) : base(toUser, fileName) { this.Data = data; this.Offset = offset; this.Length = length; }
        public RequestPutFile(int DeviceID, string fileName, byte[] data, FileSource source = FileSource.None, int offset = 0, int length = -1) : base(DeviceID, fileName, source) { this.Data = data; this.Offset = offset; this.Length = length; }
        public RequestPutFile(string fileName, byte[] data, int offset = 0, int length = -1) : base(fileName) { this.User = ""; this.Data = data; this.Offset = offset; this.Length = length; }
        public RequestPutFile(string fileName, byte[] data, int splitTo) : base(fileName) { this.User = ""; this.Data = data; this.Offset = 0; this.Length = -1; this.SplitTo = splitTo; }

        /// <summary>
        /// Offset and Length fill the last two fields; a negative Length sends the full Data
        /// length, so 1000 bytes with Length -1 sends 1000.
        /// </summary>
        public override byte[] ToRequest()
        {
            byte[] userUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.User ?? ""));
            byte[] fileNameUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.FileName));
            Array.Resize<byte>(ref fileNameUTF16, 256);
            return Extenders.Combine(new byte[][] 
			{	
				BitConverter.GetBytes(276 + userUTF16.Length), 
				BitConverter.GetBytes(this.DeviceID), 
				BitConverter.GetBytes((short)(1 | ((short)this.Source << 1))),  //  0 - offset, 1 - Put, 2-7 FileSource
				BitConverter.GetBytes((short)userUTF16.Length), 
				userUTF16, 
				fileNameUTF16, 
				BitConverter.GetBytes(this.Offset), 
				BitConverter.GetBytes(this.Length < 0 ? this.Data.Length : this.Length)
			});
        }

        /// <summary>
        /// Sends an explicit range. Bit 0 is set only when isFileCompleted is true, so a partial
        /// block carries the same flag bits as a delete request for that source.
        /// </summary>
        public byte[] ToRequest(int offset, int length,bool isFileCompleted=true)
        {
            byte[] userUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.User ?? ""));
            byte[] fileNameUTF16 = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(this.FileName));
            Array.Resize<byte>(ref fileNameUTF16, 256);
            return Extenders.Combine(new byte[][] 
			{	
				BitConverter.GetBytes(276 + userUTF16.Length), 
				BitConverter.GetBytes(this.DeviceID), 
				BitConverter.GetBytes((short)( (isFileCompleted?1:0) | ((short)this.Source << 1))),  //  0 - offset, 1 - Put, 2-7 FileSource
				BitConverter.GetBytes((short)userUTF16.Length), 
				userUTF16, 
				fileNameUTF16, 
				BitConverter.GetBytes(offset), 
				BitConverter.GetBytes(length)
			});
        }

        /// <summary>
        /// Builds a ResponsePutFile that reports OK and copies the request's file name, range,
        /// user, device and source.
        /// </summary>
        internal ResponsePutFile ToResponse()
        {
            return new ResponsePutFile() { FileName = this.FileName, Offset = this.Offset, Length = this.Length, User = this.User, Result = ServerFlags.OK, DeviceID = this.DeviceID, Source = this.Source };
        }

        public override string ToString()
        {
            return FileName + ", offs=" + Offset + ", length=" + Length + ", splitTo=" + SplitTo + ", sent=" + Sent + ", rest=" + Rest;
        }
    }
}
