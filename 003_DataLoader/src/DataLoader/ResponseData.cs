/*
 * Holds the header and data of a file chunk reply, decides success from the error flags and builds
 * follow-up requests from the request it answers.
 */
using System;
using System.Net.Sockets;


namespace DataLoader
{
    public class ResponseDataHeader :IDPassPair
    {
        /// <summary>
        /// Any one of these bits marks the reply as failed; IsSuccess is true only when none of
        /// them is set.
        /// </summary>
        const ServerFlags ERR_FLAG = ServerFlags.IncompletedRequest | ServerFlags.DeviceNotInService | ServerFlags.DeviceDisabledByBilling | ServerFlags.NotAllowed | ServerFlags.PositionUnknown | ServerFlags.UserNotFound | ServerFlags.UnableProcessRequest | ServerFlags.ErrorWritingATG;

        public string FileName;
        public ServerFlags Flags;
        public int ClientFileLength;
        public int ServerFileLength;
        internal RequestData FromRequest = null;
        public object Tag = null;

        public bool IsSuccess { get { return (Flags & ERR_FLAG) == 0; } }
        
        /// <summary>
        /// Builds a new request with the original version, ID and password, this reply's file name
        /// and the server's file length; it throws if FromRequest is not set.
        /// </summary>
        public RequestData Continue()
        {
            return new RequestData(FromRequest.requestVersion, FromRequest.ID, FromRequest.Pass, this.FileName, this.ServerFileLength) { requestVersion=FromRequest.requestVersion };
        }
        public RequestData Repeat()
        {
            return FromRequest;
        }

        /// <summary>
        /// Fields are read in wire order: ID, file name, client length, server length. Flags and
        /// Data are not read here.
        /// </summary>
        internal void FromSocket(Socket sck)
        {
            ID = SocketHelpers.ReadInt32(sck);
            FileName = SocketHelpers.ReadString(sck, 6);
            ClientFileLength = SocketHelpers.ReadInt32(sck);
            ServerFileLength = SocketHelpers.ReadInt32(sck);
        }

        public override string ToString()
        {
            return string.Format("{0}, FileName={1}, Client={2}, Server={3}", ID, FileName, ClientFileLength, ServerFileLength);
        }

    }


    public sealed class ResponseData : ResponseDataHeader
    {
        public byte[] Data;
        /// <summary>
        /// Forwards to the original request, so FromRequest must be set here too.
        /// </summary>
        public int RequestSize { get { return this.FromRequest.RequestSize; } } 

        public override string ToString()
        {
            return string.Format("{0}, FileName={1}, Client={2}, Server={3}, Data={4}, Flags={5}", ID, FileName, ClientFileLength, ServerFileLength,
                Data == null ? 0 : Data.Length,
                Flags
                );
        }

    }
    

}
