using System.Net.Sockets;

namespace Socks
{
    public interface IProxyClient
    {
        TcpClient CreateConnection(string destinationHost, int destinationPort);
    }
}
