/*
 * Upload result that reuses the delete-result fields and adds Offset and Length, and ToString
 * prints OK or the failing flag.
 */
using System.Net.Sockets;

namespace DataLoader
{
    public sealed class ResponsePutFile : ResponseDeleteFile
    {
        public int Offset;
        public int Length;

        public override string ToString()
        {
            return this.FileName + " (" + this.Length + " bytes): " + (this.IsOK ? "OK" : this.Result.ToString());
        }
    }

}
