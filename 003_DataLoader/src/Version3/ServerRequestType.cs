/*
 * Request codes for the Version3 protocol, held as 16-bit unsigned values.
 */
using System.Net.Sockets;

namespace Version3
{
    public enum ServerRequestType : ushort
    {
        HeaderRequest = 0x0001,
        DataRequest = 0x0002,
        LastPosition = 0x00C0,
    }
}
