/*
 * Extension helpers for a binary wire protocol and for string parsing. SocketHelpers read
 * exact-length strings, integers and byte blocks from a Socket or BinaryReader, looping until the
 * requested count arrives and treating a zero-length read as a dropped connection. ReadBytes and
 * ReadBytesEx report progress about every 128 KiB and let the callback stop the read.
 * StringHelpers parse "name=value;" lists and date strings, swap character pairs, convert hex
 * text, compute SHA-1 password hashes and check that a file name stays relative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using DataLoader;

internal static class SocketHelpers
{
    internal static readonly Encoding enc1251 = Encoding.GetEncoding(1251);
    /// <summary>
    /// Largest single receive, 128 KiB, and also the minimum byte count between progress callbacks.
    /// </summary>
    internal static readonly int BLOCK_SIZE = 131072;

    /// <summary>
    /// Receive can return fewer bytes than asked, so the loop repeats until the buffer is full; a
    /// return of 0 means the peer closed and throws code 10054 (connection reset). The text is
    /// decoded as Windows-1251, and NUL and space padding is trimmed from both ends.
    /// </summary>
    [DebuggerStepThrough]
    internal static string ReadString(this Socket sck, int length)
    {
        if (length == 0) return "";
        if (length < 0) throw new InvalidDataException("Invalid string length: " + length);
        byte[] b = new byte[length];
        int offset = 0, ret;
        do
        {
            ret = sck.Receive(b, offset, b.Length - offset, SocketFlags.None); if (ret == 0) throw new SocketException(10054);
            offset += ret;
        }
        while (offset < b.Length);
        return enc1251.GetString(b).Trim(new char[] { '\0', ' ' });
    }

    /// <summary>
    /// Takes a character count and reads twice as many bytes as UTF-16; the upper bound keeps
    /// charLength * 2 from overflowing.
    /// </summary>
    [DebuggerStepThrough]
    internal static string ReadUnicodeString(this Socket sck, int charLength)
    {
        if (charLength == 0) return "";
        if (charLength < 0 || charLength > int.MaxValue / 2) throw new InvalidDataException("Invalid string length: " + charLength);
        byte[] b = new byte[charLength * 2];
        int offset = 0, ret = 0;
        do
        {
            ret = sck.Receive(b, offset, b.Length - offset, SocketFlags.None); if (ret == 0) throw new SocketException(10054);
            offset += ret;
        }
        while (offset < b.Length && ret > 0);
        return Encoding.Unicode.GetString(b).Trim(new char[] { '\0', ' ' });
    }



    /// <summary>
    /// BitConverter uses the machine's byte order, so on a little-endian host the four wire bytes
    /// are read as little-endian.
    /// </summary>
    [DebuggerStepThrough]
    internal static int ReadInt32(this Socket sck)
    {
        byte[] b = new byte[4];
        int offset = 0, ret = 0;
        do
        {
            ret = sck.Receive(b, offset, b.Length - offset, SocketFlags.None); if (ret == 0) throw new SocketException(10054);
            offset += ret;
        }
        while (offset < b.Length);
        return BitConverter.ToInt32(b, 0);
    }
    
    [DebuggerStepThrough]
    internal static short ReadInt16(this Socket sck)
    {
        byte[] b = new byte[2];
        int offset = 0, ret = 0;
        do
        {
            ret = sck.Receive(b, offset, b.Length - offset, SocketFlags.None); if (ret == 0) throw new SocketException(10054);
            offset += ret;
        }
        while (offset < b.Length);
        return BitConverter.ToInt16(b, 0);
    }

    /// <summary>
    /// Each receive asks for at most BLOCK_SIZE bytes, so a 300,000-byte read takes at least three
    /// calls and can report progress between them.
    /// </summary>
    internal static byte[] ReadBytes(this Socket sck, int length, string fileName = null, FileProgressDelegate progressDelegate = null, int serial = 0, object tag = null)
    {
        if (length == 0)
            return new byte[0];
        if (length < 0)
            throw new InvalidDataException("Invalid data length: " + length);

        byte[] b = new byte[length];
        int offset = 0;
        int ret = 0;
        int progressCounter = 0;
        do
        {
            int lenToLoad = b.Length - offset;
            ret = sck.Receive(b, offset, lenToLoad > BLOCK_SIZE ? BLOCK_SIZE : lenToLoad, SocketFlags.None);
            if (ret == 0) throw new SocketException(10054);
            offset += ret;
            progressCounter += ret;
            // Progress fires once at least BLOCK_SIZE new bytes have arrived, not on every
            // receive; a false return stops reading, and the full-length array comes back with
            // bytes past offset still zero.
            if (progressCounter >= BLOCK_SIZE && progressDelegate != null)
            {
                if (progressDelegate(fileName, serial, offset, length, tag) == false)
                {
                    break;
                }
                progressCounter = 0;
            }
        }
        while (offset < b.Length);

        return b;
    }

    /// <summary>
    /// Works like ReadBytes over a BinaryReader; BinaryReader.ReadBytes returns an empty array at
    /// end of stream, which is reported as a SocketException, the same as a closed socket.
    /// </summary>
    [DebuggerStepThrough]
    internal static byte[] ReadBytesEx(this BinaryReader sck, int length, string fileName = null, FileProgressDelegate progressDelegate = null, int serial = 0, object tag = null)
    {
        if (length == 0)
            return new byte[0];
        if (length < 0)
            throw new InvalidDataException("Invalid data length: " + length);

        byte[] b = new byte[length];
        int offset = 0;
        int progressCounter = 0;
        do
        {
            int lenToLoad = b.Length - offset;
            var bret = sck.ReadBytes(lenToLoad > BLOCK_SIZE ? BLOCK_SIZE : lenToLoad);
            if (bret.Length == 0)
                throw new SocketException(10054);
            Array.Copy(bret, 0, b, offset, bret.Length);
            offset += bret.Length;
            progressCounter += bret.Length;
            if (progressCounter >= BLOCK_SIZE && progressDelegate != null)
            {
                if (progressDelegate(fileName, serial, offset, length, tag) == false)
                {
                    break;
                }
                progressCounter = 0;
            }
        }
        while (offset < b.Length);

        return b;
    }

}

public static class StringHelpers
{
    static readonly Regex rxPAIRS_MASK = new Regex(@"(\S+?)=(.*?);", RegexOptions.None);
    /// <summary>
    /// The '.' separators match any character, so "31/12/2020 10:05:00" matches as well as the
    /// dotted form.
    /// </summary>
    static readonly Regex rxDATE_TIME = new Regex(@"(\d+).(\d+).(\d+)\s(\d+):(\d+):(\d+)", RegexOptions.None);
    static readonly SHA1 sha = SHA1.Create();

    /// <summary>
    /// Each "name=value;" piece becomes one entry with both parts trimmed, e.g. "a=1;b= 2;" gives
    /// a=1 and b=2; a last piece without ';' is dropped, and a repeated name makes ToDictionary
    /// throw.
    /// </summary>
    internal static Dictionary<string, string> SplitToPairs(string parms)
    {
        return rxPAIRS_MASK.Matches(parms).Cast<Match>().Where(p => p.Success).Select(p => new { Name = p.Groups[1].Value.Trim(), Value = p.Groups[2].Value.Trim() }).ToDictionary(p => p.Name, p => p.Value);
    }

    /// <summary>
    /// Reads day.month.year hour:minute:second as UTC; parts that make the DateTime constructor or
    /// Int32.Parse throw, such as month 13, return null just like a non-match.
    /// </summary>
    internal static DateTime? StringToDateTime(string value)
    {
        Match m = rxDATE_TIME.Match(value);

        if (m.Success)
        {
            try
            {
                return new DateTime(
                    Int32.Parse(m.Groups[3].Value), //Year
                    Int32.Parse(m.Groups[2].Value), //Month
                    Int32.Parse(m.Groups[1].Value), //Day
                    Int32.Parse(m.Groups[4].Value), //Hour
                    Int32.Parse(m.Groups[5].Value), //Minute
                    Int32.Parse(m.Groups[6].Value), //Second
                    0, //Milisecond
                    DateTimeKind.Utc //Kind
                    );
            }
            catch
            {
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// Swaps the first and third character pairs of the first six characters: "201231" gives
    /// "311220"; shorter input gives "", and characters after the sixth are dropped.
    /// </summary>
    internal static string swapYD(this string sixChars)
    {
        if (String.IsNullOrEmpty(sixChars) || sixChars.Length < 6) return "";
        return sixChars.Substring(4, 2) + sixChars.Substring(2, 2) + sixChars.Substring(0, 2);
    }

    /// <summary>
    /// Parses two hex digits per byte, e.g. "0aFF" gives {0x0A, 0xFF}; an odd last digit is
    /// ignored, and non-hex text throws FormatException.
    /// </summary>
    public static byte[] hashGetBytes(this string s1)
    {
        if (String.IsNullOrEmpty(s1)) return new byte[0];
        byte[] ret = new byte[s1.Length / 2];
        for (int i = 0; i < ret.Length; i++)
            ret[i] = byte.Parse(s1.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
        return ret;
    }

    /// <summary>
    /// Reverses the byte order inside each of five 4-byte words, the same reordering MakeHash
    /// applies before packing ints; output is always 20 bytes, extra input is ignored, and input
    /// shorter than 20 bytes makes BitConverter throw.
    /// </summary>
    public static byte[] hashSwapBytes(this byte[] from)
    {
        if (from == null || from.Length == 0) return new byte[0];
        byte[] ret = new byte[20];
        for (int i = 0; i < 5; i++)
        {
            uint vl = BitConverter.ToUInt32(from, i * 4);
            ret[i * 4 + 3] = (byte)(vl & 0xFF);
            ret[i * 4 + 2] = (byte)((vl >> 8) & 0xFF);
            ret[i * 4 + 1] = (byte)((vl >> 16) & 0xFF);
            ret[i * 4] = (byte)((vl >> 24) & 0xFF);
        }

        return ret;
    }

    /// <summary>
    /// Uses the same encoding and SHA-1 steps as ResponseUser.MakeHash but returns the raw 20
    /// bytes; null or empty input gives an empty array.
    /// </summary>
    public static byte[] hashPass(this string plainPassword)
    {
        if (String.IsNullOrEmpty(plainPassword))
            return new byte[0];

        return sha.ComputeHash(System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, System.Text.Encoding.Default.GetBytes(plainPassword)));
    }

    /// <summary>
    /// Rejects empty names, a leading '\', '.' or '//', rooted paths and any '..' segment split on
    /// either slash: "a/b.txt" passes, while "a/../b" and ".cfg" fail.
    /// </summary>
    internal static bool IsValidRelativePath(this string fileName)
    {
        return !string.IsNullOrEmpty(fileName)
            && !fileName.StartsWith(@"\") && !fileName.StartsWith(".") && !fileName.StartsWith(@"//")
            && !Path.IsPathRooted(fileName) && !fileName.Split('\\', '/').Contains("..");
    }
}
