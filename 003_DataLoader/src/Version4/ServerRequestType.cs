/*
 * Internal request codes for the version-4 protocol, held as 16-bit unsigned values.
 */
using System.Net.Sockets;

namespace DataLoader.Version4
{
    enum ServerRequestType : ushort
    {
        HeaderRequest = 0x0007,
        DataRequest = 0x0008,

        UserOperation = 0x0083,
        GetVersion = 0x0010,


        GetFile = 0x000D,
        GetFileForUser = 0x000F,
        PutFile = 0x0084,
        UserAttrOperation = 0x0085,

        PhotoRequest = 0x000E,

        /// <summary>
        /// This value is 0x00C1, distinct from the Version3 LastPosition code 0x00C0.
        /// </summary>
        LastPosition = 0x00c1,
        LastCounters = 0x00C3,
        LastFuelLevels = 0x00C4,
        LastAnalog = 0x00C2,
        LastTemp = 0x00C5,

        /// <summary>
        /// Each compressed code is its plain code plus 0x100, e.g. HeaderRequest 0x0007 becomes
        /// 0x0107 and PutFile 0x0084 becomes 0x0184.
        /// </summary>
        HeaderRequestCompressed = 0x0107,
        DataRequestCompressed = 0x0108,
        GetFileCompressed = 0x010D,
        GetFileForUserCompressed = 0x010F,
        PutFileCompressed = 0x0184,
        UserAttrOperationCompressed = 0x0185,

        /// <summary>
        /// ERROR takes 0xFFFF, the largest ushort value.
        /// </summary>
        ERROR = 0xFFFF,

    }

}
