/*
 * Reads fixed-width text fields from a byte buffer at a moving offset, decoding them with Windows
 * code page 1251. Also converts between byte arrays and uppercase hex strings. Bad input gives an
 * empty result rather than an exception, except for a bad hex digit, which gives null.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

/// <summary>
/// Provides extension methods
/// </summary>
internal static class BufferHelpers
{
    internal static string ReadString(this byte[] data, ref int offs, int length)
    {
        // An out-of-range request returns "" and leaves offs unchanged. For example, Length 10
        // with offs 4 and length 6 passes (6 + 4 ≤ 10), and offs becomes 10.
        if (data == null || data.Length == 0 || length <= 0 || offs < 0 || length + offs > data.Length)
            return "";

        var text = enc1251.GetString(data, offs, length);
        offs += length;
        // Strips NUL padding and spaces from both ends of the field.
        return text.Trim('\0', ' ');
    }

    internal static byte[] arrayFromHex(this string raw)
    {
        if (string.IsNullOrEmpty(raw))
            return new byte[0];

        try
        {
            // An odd-length string drops its last character, so "ABC" yields the single byte 0xAB.
            var array = new byte[raw.Length / 2];
            for (int i = 0; i < raw.Length / 2; i++)
                array[i] = Byte.Parse(raw[i * 2].ToString() + raw[i * 2 + 1], NumberStyles.HexNumber);
            return array;
        }
        catch (Exception ex)
        {
            Trace.WriteLine("arrayFromHex: " + ex.Message);
            return null;
        }
    }

    internal static string arrayToHex(this byte[] array)
    {
        if (array == null || array.Length == 0)
            return "";

        var sb = new StringBuilder();
        foreach (byte b in array)
            sb.AppendFormat(b.ToString("X2"));

        return sb.ToString();
    }

    #region .CTOR

    static readonly Encoding enc1251 = Encoding.GetEncoding(1251);

    #endregion
}
