using System;
using System.Net.Sockets;

/// <summary>
/// Represents an remote peer state, used by client communication logic through async IO API
/// Base class has been preseted for library users that want to extend type of its collection
/// </summary>
public abstract class PeerStateBase
{
    /// <summary>
    /// remote TCP client socket
    /// </summary>
    internal readonly Socket RemoteSocket;

    /// <summary>
    /// Buffer to accumulate incoming data packages (CircularBuffer is not used because of signature issue with Socket.BeginReceive(...) and two separate .Available property)
    /// </summary>
    internal byte[] Buffer;

    /// <summary>
    /// Stores remote endpoint for logging purpose on closing socket
    /// </summary>
    internal readonly string RemoteEndpoint;

    /// <summary>
    /// For statistics - when connection has been estabilished
    /// </summary>
    internal readonly DateTime Created = DateTime.Now;

    /// <summary>
    /// Stored total bytes sent
    /// </summary>
    internal int Sent = 0;

    /// <summary>
    /// Stored total bytes received (accumulated)
    /// </summary>
    internal int Recv = 0;

    internal PeerStateBase(Socket sck, int buffSize)
    {
        RemoteSocket = sck;
        RemoteEndpoint = sck.RemoteEndPoint.ToString();
        if (buffSize > 0)
            Buffer = new byte[buffSize];
    }

    public override string ToString()
    {
        return RemoteEndpoint;
    }
}
