/*
 * Per-connection server state that adds a disconnect reason, starting as OK, and the logged-in
 * user, shown after the endpoint in ToString.
 */
using System.Net.Sockets;

namespace DataServer
{
  public sealed class PeerStateDispatcher: PeerStateBase
  {
    internal int Data;
    internal int RequestLength;
    internal DisconnectReason Reason;

    internal ServerUser User;

    internal PeerStateDispatcher(Socket sck, int buffSize = 0): base(sck, buffSize)
    {
      Reason = DisconnectReason.OK;
    }

    public override string ToString()
    {
      return RemoteEndpoint + (User != null ? "/" + User.LoginFull : "");
    }
  }
}
