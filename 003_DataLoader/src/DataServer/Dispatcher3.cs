/*
 * Serves a length-prefixed binary protocol over TCP, where each accepted connection reads one
 * request, gets one response and is then disconnected. A request starts with a 4-byte length that
 * counts itself, followed by a 2-byte request type and its body. OnReceivedRequestLength reads the
 * prefix, OnReceivedRequestBody collects the body in a growing buffer, and the type picks
 * processGetData or processUnknownRequest. processGetData checks each requested device with the
 * validator, gathers file headers and bytes through readData in the base class, and sends one
 * packet, after which OnSendResponse starts the disconnect. Per-connection state travels in the
 * PeerStateDispatcher passed to the receive, send and disconnect callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.IO;
using BrariNo;
using NLog;

namespace DataServer
{
    public class Dispatcher3 : DispatcherBase, IStartStop
    {
        /// <summary>
        /// IPv4 TCP listener, created once in the constructor; Stop closes it, so the same instance
        /// cannot be started again after Stop.
        /// </summary>
        protected readonly Socket sck;
        protected readonly int Port;

        public Dispatcher3(int port, string DBFPath, string DataPath, Logger logger)
            : base(logger)
		{
            sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.Port = port;
            this.DataPath = DataPath;
            // The validator is built from the DBF path here but only started in Start.
            this.Validator = new DataLoader.DeviceValidatorDBF(DBFPath, logger);
		}

		public void Start()
		{
            // The validator is started before listening, so requests that arrive first can already
            // be validated.
            Validator.Start();
			// An address of 0 binds to every local IPv4 interface on Port.
			sck.Bind(new IPEndPoint(0, Port));
			sck.Listen(300);
            // The listener is passed as the async state so OnBeginAccept can call EndAccept and
            // re-arm on it.
            sck.BeginAccept(OnBeginAccept, sck);
		}

        public void Stop()
        {
            sck.Close();
            Validator.Stop();
        }

        private void OnBeginAccept(IAsyncResult ar)
        {
            Socket listener = ar.AsyncState as Socket;
            if (listener == null)
            {
                logger.Debug("{0}\tIncoming connection ignored, sck is null");
                return;
            }

            Socket peer = null;
            try
            {
                peer = listener.EndAccept(ar);
                var peerState = new PeerStateDispatcher(peer, 4);
                logger.Info("{0}\tIncoming connection", peerState);
                // The first receive asks for exactly the 4-byte length prefix.
                peer.BeginReceive(peerState.Buffer, 0, 4, SocketFlags.None, OnReceivedRequestLength, peerState);
            }
            catch (ObjectDisposedException)
            {
                // Stop closes the listener, which makes EndAccept throw here; returning without
                // calling BeginAccept again ends the accept loop.
                return; // слушатель закрыт в Stop
            }
            catch (Exception ex)
            {
                logger.Warn("{0}\tIncoming connection accept error: {1}", ex.Message);
                if (peer != null)
                    peer.Close();
            }
            // Accepting is re-armed after every connection, including one that failed to start, so
            // a single bad peer does not stop the server.
            listener.BeginAccept(OnBeginAccept, listener);
        }

        private void OnReceivedRequestLength(IAsyncResult ar)
        {
            PeerStateDispatcher peer = ar.AsyncState as PeerStateDispatcher;

            SocketError err;
            int recv = peer.RemoteSocket.EndReceive(ar, out err);
            // The prefix is only accepted when one receive fills the whole 4-byte buffer; anything
            // else, including 0 bytes from a peer that closed, leads to a disconnect.
            if (peer.Buffer.Length == recv)
            {
                peer.Recv += recv;
                // The prefix counts its own 4 bytes: a prefix of 14 gives reqLen 10, which is the
                // 2-byte type plus 8 body bytes, and any prefix of 4 or less is rejected.
                int reqLen = BitConverter.ToInt32(peer.Buffer, 0) - 4;
                if (reqLen > 0)
                {
                    // буфер растет по мере прихода данных, а не сразу на заявленную длину
                    peer.RequestLength = reqLen;
                    // With reqLen 100000 and a ReceiveBufferSize of 8192, the first body buffer
                    // holds 8192 bytes.
                    peer.Buffer = new byte[Math.Min(reqLen, peer.RemoteSocket.ReceiveBufferSize)];
                    peer.RemoteSocket.BeginReceive(peer.Buffer, 0, peer.Buffer.Length, SocketFlags.None, OnReceivedRequestBody, peer);
                }
                else
                {
                    logger.Warn("{0}\tInvalid request data: {1} bytes remains [{2}]", peer, reqLen, err);
                    logger.Warn("{0}\tForce disconnecting", peer);
                    peer.Reason = DisconnectReason.IncorrectData;
                    peer.RemoteSocket.BeginDisconnect(false, OnDisconnect, peer);
                }
            }
            else
            {
                logger.Warn("{0}\tInvalid request size: arriving {1} bytes, expected {2} bytes [{3}]", peer, recv, peer.Buffer.Length, err);
                logger.Warn("{0}\tForce disconnecting", peer);
                peer.Reason = DisconnectReason.IncorrectData;
                peer.RemoteSocket.BeginDisconnect(false, OnDisconnect, peer);
            }
        }

        private void OnReceivedRequestBody(IAsyncResult ar)
        {
            PeerStateDispatcher peer = ar.AsyncState as PeerStateDispatcher;

            SocketError err;
            int recv = peer.RemoteSocket.EndReceive(ar, out err);

            peer.Recv += recv;
            int body = peer.Recv - 4; // Recv считает и 4 байта длины запроса
            // A receive of 0 bytes means the peer closed before the body was complete.
            if (recv == 0)
            {
                logger.Warn("{0}\tInvalid request body size: arriving {1} bytes, expected {2} bytes [{3}]", peer, recv, peer.RequestLength, err);
                logger.Warn("{0}\tForce disconnecting", peer);
                peer.Reason = DisconnectReason.IncorrectData;
                peer.RemoteSocket.BeginDisconnect(false, OnDisconnect, peer);
            }
            else if (body >= peer.RequestLength)
            {
                try
                {
                    var reader = new BinaryReader(new MemoryStream(peer.Buffer));
                    // The body starts with the 2-byte request type; the rest of the reader is
                    // handed to the handler.
                    var reqType = (Version3.ServerRequestType)reader.ReadUInt16();
                    //логируем только по завершении передачи данных
                    switch (reqType)
                    {
                        case Version3.ServerRequestType.HeaderRequest:
                        case Version3.ServerRequestType.DataRequest:
                            {
                                processGetData(reqType == Version3.ServerRequestType.HeaderRequest, reader, peer);
                                break;
                            }

                        default:
                            {
                                processUnknownRequest((ushort) reqType, reader, peer);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    // Any parse failure, such as running past the end of a short body, drops the
                    // connection instead of answering.
                    logger.Warn("{0}\tInvalid request data: {1}", peer, ex.Message);
                    logger.Warn("{0}\tForce disconnecting", peer);
                    peer.Reason = DisconnectReason.IncorrectData;
                    peer.RemoteSocket.BeginDisconnect(false, OnDisconnect, peer);
                }
            }
            else
            {
                logger.Trace("{0}\tReceive block {1} ({2} from {3})", peer, recv, body, peer.RequestLength);
                // The buffer doubles each time it fills, capped at RequestLength: with 100000
                // expected and 8192 received, it grows to 16384, then 32768, and so on.
                if (body == peer.Buffer.Length)
                    Array.Resize(ref peer.Buffer, (int)Math.Min(peer.RequestLength, 2L * body));
                // The next receive writes after the bytes already held, into the remaining free
                // space.
                peer.RemoteSocket.BeginReceive(peer.Buffer, body, peer.Buffer.Length - body, SocketFlags.None, OnReceivedRequestBody, peer);
            }
        }

        protected virtual void processUnknownRequest(int rType, BinaryReader br, PeerStateDispatcher peer)
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                // Ten bytes: the 4-byte length itself, the echoed 2-byte type, and a 4-byte device
                // count of 0.
                bw.Write(10);
                bw.Write((ushort)rType);
                bw.Write(0);
                bw.Flush();

                logger.Debug("{0}\tSending response (unknown request: {2}), {1} bytes", peer, ms.Length, rType);
                Send(peer, ms.ToArray());
            }
        }

        protected virtual void processGetData(bool isOnlyHeaders, BinaryReader br, PeerStateDispatcher peer)
        {
            // Each device record is a 4-byte record size, a 4-byte serial, an 8-char password, a
            // 6-char last file name and a 4-byte size of that file.
            int deviceCnt = br.ReadInt32();
            var devices = new List<RequestDeviceHeader>();

            for (int i = 0; i < deviceCnt; i++)
            {
                int recordSize = br.ReadInt32();
                int serial = br.ReadInt32();
                // The fixed-width text fields are padded, so padding characters are trimmed before
                // the values are used.
                string devicePass = new string(br.ReadChars(8)).Trim(new char[] { '\0', ' ' });
                string lastBinFile = new string(br.ReadChars(6)).Trim(new char[] { '?', '\0', ' ' });
                int lastFileSize = br.ReadInt32();
                
                devices.Add(new RequestDeviceHeader(serial, devicePass, lastBinFile, lastFileSize));
            }

            logger.Debug("{0}\tDevices requested: {1}", peer, devices.Count);
            // Aggregate throws on an empty sequence, so the Any check covers an empty device list.
            logger.Trace("{0}\tDevice list: {1}", peer, devices.Any() ? devices.Select(p => p.serial.ToString()).Aggregate((acc, sel) => acc + "; " + sel) : "none");

            List<ReadDataResult> result = new List<ReadDataResult>();
            var validator = Validator as IDeviceValidator;
            foreach (var item in devices)
            {
                // Absent and InvalidPass devices are only logged and skipped; a null from
                // readData, meaning no folder, no file or nothing new, is skipped too.
                switch (validator.Validate(item.serial, item.pass))
                {
                    case ValidateResult.Absent: logger.Warn("{0}\tDevice {1} not found in ATG files", peer, item.serial); break;
                    case ValidateResult.InvalidPass: logger.Error("{0}\t{1}\tPassword mismatch", peer, item.serial); break;
                    default:
                        var data = readData(peer, item, !isOnlyHeaders);
                        if (data != null)
                            result.Add(data);
                        break;
                }
            }

            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            ushort cmd = (ushort)(isOnlyHeaders ? Version3.ServerRequestType.HeaderRequest : Version3.ServerRequestType.DataRequest);
            if (result.Any())
            {
                // The length counts itself (4), the command (2) and the count (4) plus every
                // header, and for data requests every body as well.
                int packetLength = (isOnlyHeaders ? result.Sum(p => p.Header.Length) + sizeof(int) + sizeof(int) + sizeof(ushort) : result.Sum(p => p.Header.Length + p.Body.Length) + sizeof(int) + sizeof(int) + sizeof(ushort));
                bw.Write(packetLength);
                bw.Write(cmd);
                bw.Write(result.Count);
                foreach (var item in result)
                {
                    bw.Write(item.Header);
                }
                // All headers come first and all bodies follow in the same order, so the client
                // matches bodies to headers by position.
                if (!isOnlyHeaders)
                {
                    foreach (var item in result)
                    {
                        bw.Write(item.Body);
                    }
                }
            }
            else
            {
                bw.Write(10);
                bw.Write(cmd);
                bw.Write(0);
            }
            bw.Flush();

            // Data keeps the expected byte count so OnSendResponse can compare it with what was
            // actually sent.
            peer.Data = (int) ms.Length;
            logger.Debug("{0}\tSending response, {1} bytes", peer, ms.Length);
            peer.RemoteSocket.BeginSend(ms.ToArray(), 0, peer.Data, SocketFlags.None, OnSendResponse, peer);
            // Sent is increased when the send is queued, not when it completes.
            peer.Sent += (int) ms.Length;
        }

        protected virtual void OnSendResponse(IAsyncResult ar)
        {
            PeerStateDispatcher peer = ar.AsyncState as PeerStateDispatcher;
            SocketError err;
            int sent = peer.RemoteSocket.EndSend(ar, out err);
            // A short send only marks the reason; the connection is closed in both cases, since
            // each connection serves a single request.
            if (sent != peer.Data)
            {
                logger.Warn("{0}\tSending incompleted, {1} bytes sent, {2} bytes delivered [{3}]", peer, peer.Data, sent, err);
                logger.Warn("{0}\tForce disconnecting", peer);
                peer.Reason = DisconnectReason.ErrorWhileSending;
            }
            peer.RemoteSocket.BeginDisconnect(false, OnDisconnect, peer);
        }

        /// <summary>
        /// Shared helper that records the expected byte count and queues the send, so
        /// OnSendResponse closes the connection afterwards.
        /// </summary>
        protected virtual void Send(PeerStateDispatcher peer, byte[] buff)
        {
            peer.Data = buff.Length;
            peer.RemoteSocket.BeginSend(buff, 0, peer.Data, SocketFlags.None, OnSendResponse, peer);
            peer.Sent += buff.Length;
        }
    }
}
