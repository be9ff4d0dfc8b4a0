/*
 * Builds the last-position request in a version-specific layout and decodes the position reply
 * from a socket. The reply constructor reads a fixed sequence of fields whose order follows the
 * wire layout. Continue rebuilds an equivalent request from the stored FromRequest, with the same
 * version, ID and password.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace DataLoader
{
    public sealed class RequestLastPosition : RequestBase
    {
        internal static int DATA_SIZE_3 = 16;
        internal static int DATA_SIZE_4 = 8;

        public byte[] Data;
        public RequestLastPosition(ServerVersion version,int serial, string pass)
        {
            this.ID = serial;
            this.Pass = pass;
            this.requestVersion = version;

            // V3 sends 16 bytes: the value 16, the ID and an 8-byte password. V4 sends 8 bytes:
            // the value 8 and the ID. Any other version leaves Data null.
            switch (version)
            {
                case ServerVersion.V3:
                    // V3 rejects an empty password; Array.Resize truncates a longer one and
                    // zero-pads a shorter one to exactly 8 bytes.
                    if (String.IsNullOrEmpty(Pass)) throw new InvalidDataException(string.Format(ERR_INVALID_PASS, ID));
                    byte[] passBytes = Encoding.Default.GetBytes(Pass);
                    if (passBytes.Length != 8) Array.Resize<byte>(ref passBytes, 8);

                    this.Data = Extenders.Combine(new byte[][] { BitConverter.GetBytes(DATA_SIZE_3), BitConverter.GetBytes(this.ID), passBytes });
                    break;

                case ServerVersion.V4:
                    this.Data = Extenders.Combine(new byte[][] { BitConverter.GetBytes(DATA_SIZE_4), BitConverter.GetBytes(this.ID) });
                    break;
            }
        }
        internal ResponseLastPosition Failed()
        {
            return new ResponseLastPosition() { ID = ID, Pass = Pass, IsSuccess = false };
        }
    }

    public sealed class ResponseLastPosition : ResponseBase
    {
        internal static int DATA_SIZE_3 = 20;
        internal static int DATA_SIZE_4 = 34;

        internal RequestLastPosition FromRequest;
        public DateTime DT;
        public double Lat, Lng; // degrees * 10^-6, negative is degrees West (online format), decimal point is implied; i.e. for degrees -ddd, minutes .mmmmmm -> -(ddd.mmmmmm) * 10^6 was sent to server protocol (simply multiplied for 10^6) for example: 56°(deg) 49'(minutes) -> 56,8166666666 * 10^6
        public readonly byte? LHDOP;
        public readonly double? Speed;
        public readonly int? Azimuth;
        public readonly int? Altitute;
        public readonly byte? Inputs;
        public readonly int? Flags;
        public readonly bool Success;

        internal ResponseLastPosition()
        {
            ;
        }
        internal ResponseLastPosition(Socket sck, DateTime DT_FROM)
        {
            this.ID = SocketHelpers.ReadInt32(sck);

            short status = SocketHelpers.ReadInt16(sck);

            int seconds = SocketHelpers.ReadInt32(sck);
            // The timestamp is an offset in seconds from the DT_FROM supplied by the caller.
            this.DT = DT_FROM.AddSeconds(seconds);
            // Coordinates arrive as integer millionths of a degree, so 56816666 becomes 56.816666.
            this.Lat = SocketHelpers.ReadInt32(sck) / 1000000.0;
            this.Lng = SocketHelpers.ReadInt32(sck) / 1000000.0;
            byte[] lhdop = SocketHelpers.ReadBytes(sck, 1);
            // Speed arrives in tenths, so 523 becomes 52.3.
            this.Speed = SocketHelpers.ReadInt16(sck) / 10.0;
            this.Azimuth = SocketHelpers.ReadInt16(sck);
            this.Altitute = SocketHelpers.ReadInt32(sck);
            this.Inputs = SocketHelpers.ReadBytes(sck, 1)[0];
            this.Flags = SocketHelpers.ReadInt16(sck);
            // Success is true only for a positive seconds offset; zero or a negative value leaves
            // it false.
            this.Success = seconds > 0;
        }

        public RequestLastPosition Continue()
        {
            return new RequestLastPosition(FromRequest.requestVersion,FromRequest.ID, FromRequest.Pass);
        }
        public RequestLastPosition Repeat()
        {
            return FromRequest;
        }

        public override string ToString()
        {
            return String.Format("{0}: {1} UTC => {2} / {3}", this.ID, this.DT.ToString("dd.MM.yyyy HH:mm:ss"), this.Lat, this.Lng);
        }
    }



}
