/*
 * Runs an asynchronous TCP server for devices. Start binds the listener and chains accept
 * callbacks. Each accepted connection gets a PeerStateCollector whose buffer receives data until
 * the subclass's OnDataArrived chooses to keep reading, disconnect, or do nothing. Replies go out
 * through Write, and OnSend then resets the buffer and resumes receiving, giving a receive–reply
 * cycle per peer. CommandSend stores per-device text commands and their callbacks in concurrent
 * maps keyed by serial. Stop disconnects every registered peer and closes the listener.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NLog;
using BrariNo;

namespace DataServer
{
    /// <summary>
    /// Encapsulates TCP listener logic for device connections
    /// </summary>
    public abstract class DataCollectorBase : IStartStop
    {
        Socket sckListener;
        readonly IPAddress localAddress;
        readonly int localPort;
        protected Logger logger;
        /// <summary>
        /// Keyed by device ID. Entries are removed in CloseSocket only when the peer's ID is above
        /// zero.
        /// </summary>
        protected ConcurrentDictionary<int, PeerStateCollector> remotePeers = new ConcurrentDictionary<int, PeerStateCollector>();
        /// <summary>
        /// Volatile because thread-pool callbacks read it to decide whether to re-arm accepts and
        /// how to word close reasons.
        /// </summary>
        internal volatile bool isTerminate = false;

        /// <summary>
        /// Outer key is the device serial and inner key is the command text, so each serial has at
        /// most one callback per distinct text.
        /// </summary>
        protected readonly ConcurrentDictionary<int, ConcurrentDictionary<string, CommandSentDelegate>> sinkSent = new ConcurrentDictionary<int, ConcurrentDictionary<string, CommandSentDelegate>>();
        protected readonly ConcurrentDictionary<int, ConcurrentDictionary<string, CommandResponseDelegate>> sinkResponse = new ConcurrentDictionary<int, ConcurrentDictionary<string, CommandResponseDelegate>>();
        protected readonly ConcurrentDictionary<int, ConcurrentQueue<string>> peerCommands = new ConcurrentDictionary<int, ConcurrentQueue<string>>();

        protected DataCollectorBase(IPAddress localAddress, int port, Logger logger)
        {
            this.localAddress = localAddress;
            this.localPort = port;
            this.logger = logger;
            sckListener = new Socket(localAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // 60 s timeouts, set on the listening socket.
            sckListener.SendTimeout = sckListener.ReceiveTimeout = 60000;
        }

        protected virtual void InternalStart()
        {
        }

        #region IStartStop

        public void Start()
        {
            isTerminate = false;

            InternalStart();
            sckListener.Bind(new IPEndPoint(localAddress, localPort));
            // Backlog of up to 300 pending connections waiting for OnAccept.
            sckListener.Listen(300);
            // The listener object travels as AsyncState so OnAccept can re-arm on the same socket.
            sckListener.BeginAccept(OnAccept, sckListener);
        }

        protected virtual void InternalStop()
        {
        }

        public void Stop()
        {
            isTerminate = true;

            // Each pass disconnects and removes one peer. If the map empties between Any and
            // FirstOrDefault, the key is 0, TryGetValue fails, and the loop simply checks again.
            while (remotePeers.Any())
            {
                int key = remotePeers.Keys.FirstOrDefault(); // the last peer may have left after Any()
                PeerStateCollector peer;
                if (remotePeers.TryGetValue(key, out peer))
                {
                    try { peer.RemoteSocket.Disconnect(false); }
                    catch (Exception ex) { logger.Error("{0}\tDisconnect error: {1}", key, ex.Message); }
                    peer.RemoteSocket.Close();
                    remotePeers.TryRemove(key, out peer);
                }
            }
            // Drops any peer added while the loop was running.
            remotePeers.Clear();

            sinkSent.Clear();
            sinkResponse.Clear();

            InternalStop();

            try
            {
                try { sckListener.Shutdown(SocketShutdown.Receive); }
                catch { }
                try { sckListener.Close(); }
                catch { }
                try { sckListener = null; }
                catch { }
            }
            catch { }
        }

        #endregion

        #region Data transportation logic

        protected sealed class PeerStateCollector : PeerStateBase
        {
            internal byte[] LastPacket;
            internal bool IsValidated = false;
            internal int ID = 0;
            internal int BufferOffset = 0;

            internal PeerStateCollector(Socket sck) : base(sck, sck.ReceiveBufferSize) { }

            /// <summary>
            /// Compares contents with the previous packet and keeps the new array reference when
            /// they differ. The sequence A, A, B, A gives false, true, false, false, and the first
            /// call is always false because LastPacket is null.
            /// </summary>
            internal bool IsDuplicatePacket(byte[] data)
            {
                var ret = LastPacket != null && data.Length == LastPacket.Length && LastPacket.SequenceEqual(data);
                if (!ret)
                    LastPacket = data;

                return ret;
            }
        }

        void OnAccept(IAsyncResult args)
        {
            var listener = (Socket)args.AsyncState;
            var endpoint = "?";
            try
            {
                var client = listener.EndAccept(args);
                endpoint = client.RemoteEndPoint.ToString();

                var peerState = new PeerStateCollector(client);
                logger.Debug("{0}\tIncoming connection", endpoint);
                
                // Reading starts at BufferOffset 0 and may fill the whole buffer, which is sized
                // from the socket's ReceiveBufferSize.
                client.BeginReceive(peerState.Buffer, peerState.BufferOffset, peerState.Buffer.Length - peerState.BufferOffset, SocketFlags.None, OnEndRecieve, peerState);

                // listen for new connections
                listener.BeginAccept(OnAccept, listener);
            }
            catch (Exception ex)
            {
                // ObjectDisposedException is expected once Stop closes the listener, so it is not
                // logged, and isTerminate prevents re-arming in that case.
                if (!(ex is ObjectDisposedException))
                    logger.Error("{0}\tConnection error: [{1}] {2}", endpoint, ex.GetType(), ex.Message);
                // one client's failure must not stop the listener
                if (!isTerminate)
                    listener.BeginAccept(OnAccept, listener);
            }
        }

        void OnEndRecieve(IAsyncResult args)
        {
            var peerState = (PeerStateCollector)args.AsyncState;
            if (peerState == null)
                return;
            
            try
            {
                SocketError error;
                int bytesRead = peerState.RemoteSocket.EndReceive(args, out error);
                // Zero bytes means the remote side closed gracefully.
                if (bytesRead == 0)
                {
                    // Close conection when no data received
                    CloseSocket(peerState);
                    return;
                }

                // Offset accumulates across reads, so partial packets join up. With an 8192-byte
                // buffer, reads of 100 and then 50 bytes put the offset at 150, and the next
                // receive asks for at most 8042 bytes.
                peerState.BufferOffset += bytesRead;
                peerState.Recv += bytesRead;

                var result = OnDataArrived(peerState);
                logger.Trace("{0}\t{1}\t{2}", peerState, peerState.ID, result);
                switch (result)
                {
                    // Keeps reading after the bytes already gathered.
                    case DataRecvAction.ContinueAccumulate:
                        peerState.RemoteSocket.BeginReceive(peerState.Buffer, peerState.BufferOffset, peerState.Buffer.Length - peerState.BufferOffset, SocketFlags.None, OnEndRecieve, peerState);
                        break;
                    case DataRecvAction.Disconnect:
                        CloseSocket(peerState);
                        break;
                    // With NoAction no receive is pending. Reading resumes only if the subclass
                    // calls Write, whose completion in OnSend starts a fresh receive.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // During Stop every failing peer is logged with the reason "Stopping", not the
                // underlying error.
                var reason = "";
                if (isTerminate)
                    reason = "Stopping";
                else if (ex is SocketException)
                    reason = ex.Message + " [" + (ex as SocketException).SocketErrorCode + "]";
                else
                    reason = ex.Message;
                CloseSocket(peerState, reason);
            }
        }

        protected void OnSend(IAsyncResult ar)
        {
            var state = ar.AsyncState as PeerStateCollector;
            try
            {
                SocketError sockErr;
                int bytesSent = state.RemoteSocket.EndSend(ar, out sockErr);
                state.Sent += bytesSent;
                // Once a reply is sent, the accumulated request bytes are discarded and the next
                // receive starts at offset 0.
                state.BufferOffset = 0;
                state.RemoteSocket.BeginReceive(state.Buffer, 0, state.Buffer.Length, SocketFlags.None, out sockErr, OnEndRecieve, state);
                if (sockErr != SocketError.Success)
                    CloseSocket(state, "closed from remote side");
            }
            catch (Exception ex)
            {
                CloseSocket(state, ex.Message);
            }
        }

        protected abstract DataRecvAction OnDataArrived(PeerStateCollector remotePeer);
        protected enum DataRecvAction
        {
            ContinueAccumulate,
            Disconnect,
            NoAction,
        }

        /// <summary>
        /// String will be encoded with CP1251 (Default)
        /// </summary>
        protected void Write(PeerStateCollector peer, string data)
        {
            // Bytes from the system default encoding are converted to SocketHelpers.enc1251 before
            // sending.
            Write(peer, Encoding.Convert(Encoding.Default, SocketHelpers.enc1251, Encoding.Default.GetBytes(data)));
        }

        protected void Write(PeerStateCollector peer, byte[] data)
        {
            SocketError err;
            // Completion always goes through OnSend, which also restarts receiving.
            peer.RemoteSocket.BeginSend(data, 0, data.Length, SocketFlags.None, out err, OnSend, peer);
            if (err != SocketError.Success)
                CloseSocket(peer, "closed from remote side");
        }

        protected void CloseSocket(PeerStateCollector peer, string reason = null)
        {
            PeerStateCollector t = null;
            // An ID of 0 means the peer was never identified, so it is not looked up in
            // remotePeers.
            if (peer.ID > 0)
                remotePeers.TryRemove(peer.ID, out t);

            // Logging and disconnecting happen only while the socket still reports Connected.
            if (peer.RemoteSocket.Connected)
            {
                try
                {
                    logger.Info("{0}{1}\tClosing socket\tRecv/Sent: {2}/{3} bytes{4}",
                            peer.RemoteEndpoint, peer.ID == 0 ? "" : "\t" + peer.ID, peer.Recv, peer.Sent,
                            string.IsNullOrEmpty(reason) ? "" : "\tReason: " + reason);

                    // The socket is disconnected with reuse allowed, and OnInternalDisconnect
                    // finishes the work by closing it.
                    peer.RemoteSocket.BeginDisconnect(true, OnInternalDisconnect, peer);
                }
                catch (Exception ex)
                {
                    logger.Error("{0}{1}\tClosing socket: {4}\tRecv/Sent: {2}/{3} bytes",
                            peer.RemoteEndpoint, peer.ID == 0 ? "" : "\t" + peer.ID, peer.Recv, peer.Sent, ex.Message);
                }
            }
        }

        void OnInternalDisconnect(IAsyncResult args)
        {
            try
            {
                (args.AsyncState as PeerStateCollector).RemoteSocket.EndDisconnect(args);
                (args.AsyncState as PeerStateCollector).RemoteSocket.Close();
            }
            catch (Exception ex)
            {
                logger.Error("Disconnect error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns the local time the connection was created for a registered device, or null if
        /// the ID is not in remotePeers.
        /// </summary>
        public DateTime? IsDeviceOnline(int id)
        {
            PeerStateCollector peer;
            return remotePeers.TryGetValue(id, out peer)
                ? new DateTime?(peer.Created)
                : null;
        }

        /// <summary>
        /// Enables storing text command until we know to what IP endpoint deliver it (known when device is trying to send its first data package)
        /// </summary>
        public void CommandSend(int serial, string text, CommandSentDelegate sentDelegate = null, CommandResponseDelegate responseDelegate = null)
        {
            // TryAdd keeps the first callback if the same text is registered again for this
            // serial.
            if (sentDelegate != null)
                sinkSent.AddOrUpdate(
                    serial,
                    id => { var cd = new ConcurrentDictionary<string, CommandSentDelegate>(); cd.TryAdd(text, sentDelegate); return cd; },
                    (id, item) => { item.TryAdd(text, sentDelegate); return item; });
            if (responseDelegate != null)
                sinkResponse.AddOrUpdate(
                    serial,
                    id => { var cd = new ConcurrentDictionary<string, CommandResponseDelegate>(); cd.TryAdd(text, responseDelegate); return cd; },
                    (id, item) => { item.TryAdd(text, responseDelegate); return item; });

            // The text is always queued, even when it repeats, and nothing is sent over the
            // network here.
            peerCommands.AddOrUpdate(
                serial, 
                id => { var cd = new ConcurrentQueue<string>(); cd.Enqueue(text); return cd; },
                (id, item) => { item.Enqueue(text); return item; });
        }
        #endregion
    }
}
