/*
 * Holds the fixed request and response sizes used across the assembly.
 */
using System.Net.Sockets;

namespace Version3
{
    internal static class Consts
    {
        internal static int REQUEST_SIZE = 26;
        internal static int RESPONSE_SIZE = 24;
    }
}
