/*
 * Declares callback signatures that report file totals and per-file transfer progress, plus
 * FileSource, the kinds of file storage a file request can name.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using DataLoader;

namespace DataLoader
{
    public delegate void FileTotalInfoDelegate(Dictionary<int, int> expected);
    public delegate bool FileProgressDelegate(string fileName, int serial, int received, int total, object tag);
    public delegate bool FileGetPutDelegate(RequestPutFile request, ResponsePutFile response, int received, int total);

    /// <summary>
    /// Values after None are distinct powers of two, so they can be OR-ed without overlap, e.g.
    /// Conf | Messages = 12.
    /// </summary>
    public enum FileSource
    {
        None = 0,
        Photo,
        DevFiles,
        Conf = 4,
        Messages = 8,
        FromDevFiles = 0x10,
        SavedToISS = 0x20,
    }
}
