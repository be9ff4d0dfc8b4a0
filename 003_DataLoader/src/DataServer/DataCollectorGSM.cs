/*
 * Receives device connections and handles each buffered packet according to its first byte. '#' is
 * a text BIN record, '$' is a binary SBIN frame and '@' is a configuration-change log; anything
 * else closes the connection. The first BIN or SBIN packet authenticates the peer through the
 * validators in turn. Once authenticated, the peer is kept in remotePeers and its data is passed
 * to every store. A failing store is logged and does not stop the others. Replies acknowledge each
 * packet, and for SBIN data a queued command for the device can be sent instead of the
 * acknowledgement.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using DataLoader;

using NLog;

namespace DataServer
{
    public class DataCollectorGSM : DataCollectorBase
    {
        private const string RESPONSE_DATA_ACCEPT = "DATA ACCEPT";
        private const string MSG_DATA_INCORRECT = "{0}\t{1}\tInvalid data [field {2} = {3}], close connection";
        private const string RESPONSE_CONF_ACCEPT = "CONF ACCEPT";

        readonly IDeviceValidator[] dataAuthenticators;
        readonly IDataCollectorStore[] dataStores;
        readonly IDataCollectorMonitor monitor;

        /// <summary>
        /// Groups: 1 is the decimal serial, 2 is the 8-character password, 3 is 8 characters of hex
        /// length, and 4 is the hex payload.
        /// </summary>
        readonly Regex rxBIN_MASK = new Regex(@"##(\d+)@(.{8})L(.{8}):(\S+)", RegexOptions.None);
        readonly Regex rxCONF_CHANGED_MASK = new Regex(@"@@(\d+)@(\S+)L(\d+):(\S+)", RegexOptions.None);

        public DataCollectorGSM(IPAddress localAddress, int port, IEnumerable<IDeviceValidator> dataAuthenticators, IEnumerable<IDataCollectorStore> dataStores, Logger logger, IDataCollectorMonitor monitor = null)
            : base(localAddress, port, logger)
        {
            this.dataAuthenticators = dataAuthenticators.ToArray();
            this.dataStores = dataStores.ToArray();
            // Without a monitor, a no-op stub is used, so monitor calls never need a null check.
            this.monitor = monitor ?? new DataCollectorMonitorStub();
        }

        /// <summary>
        /// Asks the validators in order and stops at the first OK. A validator that throws is
        /// logged and the next one is tried. Otherwise the result is that of the last validator
        /// that answered, for example InvalidPass then Absent gives Absent, and Absent is returned
        /// if there are none.
        /// </summary>
        ValidateResult peerAuthenticate(PeerStateCollector peer, string password)
        {
            ValidateResult res = ValidateResult.Absent;
            for (int i = 0; i < dataAuthenticators.Length; i++)
            {
                try
                {
                    res = dataAuthenticators[i].Validate(peer.ID, password);
                    if (res == ValidateResult.OK) break;
                }
                catch (Exception ex)
                {
                    logger.Error("{0}\tValidator error: {1}", peer.ID, ex.Message);
                }
            }
            if(res==ValidateResult.OK)
                remotePeers.AddOrUpdate(peer.ID, _serial => peer, (_serial, item) => peer);
            return res;
        }

        DataRecvAction processPacketBIN(PeerStateCollector peer)
        {
            int index = 0;
            string dataChunk = peer.Buffer.ReadString(ref index, peer.BufferOffset);
            Match ms = rxBIN_MASK.Match(dataChunk);
            if (!ms.Success)
            {
                logger.Error("{0}\t{1}\tInvalid data, close connection", peer, "?");
                return DataRecvAction.Disconnect;
            }
            int serial;
            if (!int.TryParse(ms.Groups[1].Value, out serial))
            {
                logger.Error(MSG_DATA_INCORRECT, peer, "?", "serial", ms.Groups[1].Value);
                return DataRecvAction.Disconnect;
            }
            // Only the first packet of a connection is authenticated; later packets skip this
            // block.
            if (!peer.IsValidated)
            {
                peer.ID = serial;
                // The password field is a fixed 8 characters, so padding spaces are trimmed before
                // comparison.
                ValidateResult v = peerAuthenticate(peer, ms.Groups[2].Value.Trim(new char[] { ' ' }));
                if (v != ValidateResult.OK)
                {
                    logger.Error("{0}\t{1}\tConnection close, {2}", peer, serial, v);
                    return DataRecvAction.Disconnect;
                }
                peer.IsValidated = true;
                monitor.OnConnected(this, serial);
            }

            // Eight hex characters must decode to exactly 4 bytes. For example, bytes 0A 00 00 00
            // give a length of 10 on a little-endian machine, so group 4 must be 20 hex
            // characters.
            byte[] dataLength = ms.Groups[3].Value.arrayFromHex();
            if (dataLength == null || dataLength.Length != 4)
            {
                logger.Error(MSG_DATA_INCORRECT, peer, peer.ID, "data length[1]", ms.Groups[3].Value);
                monitor.OnDisconnected(this, serial);
                return DataRecvAction.Disconnect;
            }

            int length = BitConverter.ToInt32(dataLength, 0);
            // The declared byte count must be nonzero and equal to half the number of payload hex
            // characters.
            if (length == 0 || length != ms.Groups[4].Length / 2)
            {
                logger.Error(MSG_DATA_INCORRECT, peer, peer.ID, "data length[2]", ms.Groups[3].Value);
                monitor.OnDisconnected(this, serial);
                return DataRecvAction.Disconnect;
            }

            byte[] record = ms.Groups[4].Value.arrayFromHex();
            if (record == null || record.Length != length)
            {
                logger.Error(MSG_DATA_INCORRECT, peer, peer.ID, "data", ms.Groups[4].Value);
                monitor.OnDisconnected(this, serial);
                return DataRecvAction.Disconnect;
            }
            // A repeated record is not stored again but is still acknowledged below.
            if (!peer.IsDuplicatePacket(record))
            {
                BlockItem block = new BlockItem(serial, record, PacketFormat.BIN);
                monitor.OnPacket(this, block);

                for (int i = 0; i < dataStores.Length; i++)
                {
                    try
                    {
                        dataStores[i].WriteData(block);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("{0}\tCan't write [data]: {1}", serial, ex.Message);
                    }
                }
            }
            else logger.Warn("{0}\t{1}\tPacket duplicate, ignored", peer, peer.ID);
            if(record!=null)
                logger.Trace("{0}\t{1}\tData {2} bytes", peer, peer.ID, record.Length);
            // The acknowledgement goes out even for duplicates.
            Write(peer, RESPONSE_DATA_ACCEPT + "\r\n");
            return DataRecvAction.NoAction;
        }

        /// <summary>
        /// SBIN frame: byte 0 is the '$' marker, bytes 1-4 are the total frame length, bytes 5-8
        /// are the serial, byte 9 is the message type, byte 10 is the acknowledgement number, and
        /// the 8-byte password follows.
        /// </summary>
        DataRecvAction processPacketSBIN(PeerStateCollector peer)
        {
            int index = 1;
            int len = BitConverter.ToInt32(peer.Buffer, index); index += 4;
            // Asks for more data until at least the declared frame length is buffered.
            if (peer.BufferOffset < len)
                return DataRecvAction.ContinueAccumulate;

            int serial = BitConverter.ToInt32(peer.Buffer, index); index += 4;

            byte msgType = peer.Buffer[index]; index++;
            byte aknum = peer.Buffer[index]; index++;

            string password = peer.Buffer.ReadString(ref index, 8);

            
            if (!peer.IsValidated)
            {
                peer.ID = serial;

                ValidateResult v = peerAuthenticate(peer, password);
                if (v != ValidateResult.OK)
                {
                    logger.Warn("{0}\t{1}\t{2}", peer, peer.ID, v == ValidateResult.Absent ? "Not served" : "Invalid password");
                    return DataRecvAction.Disconnect;
                }
                peer.IsValidated = true;

                monitor.OnConnected(this, serial);
            }
            // The record is the frame length minus 20 bytes, taken from where the password read
            // leaves index; for example, len 120 gives a 100-byte record.
            byte[] record = new byte[len - 20];
            Array.Copy(peer.Buffer, index, record, 0, record.Length);
            // Duplicates get the same "DATA ACCEPT=n" reply, carrying their acknowledgement
            // number, and are not stored.
            if (peer.IsDuplicatePacket(record))
            {
                logger.Warn("{0}\t{1}\tDuplicate packet ({2} bytes), ignored", peer, peer.ID, record.Length);
                Write(peer, "DATA ACCEPT=" + aknum + "\r\n");
                return DataRecvAction.NoAction;
            }

            try
            {
                switch (msgType)
                {
                    case 0:    // DATA
                        logger.Trace("{0}\t{1}\tData {2} bytes [{3}]", peer, peer.ID, record.Length, aknum);
                        // Logs traffic totals only when the acknowledgement number is a nonzero
                        // multiple of 100, that is 100 or 200, since it is a byte.
                        if (aknum % 100 == 0 && aknum > 0)
                            logger.Info("{0}{1}\tRecv/Sent: {2}/{3} bytes", peer, peer.ID == 0 ? "" : "\t" + peer.ID, peer.Recv, peer.Sent);

                        BlockItem block = new BlockItem(peer.ID, record, PacketFormat.SBIN);
                        monitor.OnPacket(this, block);

                        for (int i = 0; i < dataStores.Length; i++)
                        {
                            try
                            {
                                dataStores[i].WriteData(block);
                            }
                            catch (Exception ex)
                            {
                                logger.Error("{0}\tCan't write [data]: {1}", serial, ex.Message);
                            }
                        }

                        string command = "";
                        ConcurrentQueue<string> commandQueue;
                        // At most one queued command is sent per data packet, and it replaces the
                        // DATA ACCEPT reply for that packet.
                        if (peerCommands.TryGetValue(peer.ID, out commandQueue)
                            && commandQueue.TryDequeue(out command))
                        {
                            // The command text plus ";\r\n" is converted to code page 1251 bytes.
                            byte[] commandArray = Encoding.Convert(Encoding.Default, Encoding.GetEncoding(1251), Encoding.Default.GetBytes(command + ";\r\n"));
                            MemoryStream mm = new MemoryStream();
                            mm.Write(commandArray, 0, commandArray.Length);
                            // A single byte, computed by CRC() over the command bytes, is appended
                            // after them.
                            mm.WriteByte(mm.ToArray().CRC());
                            Write(peer, mm.ToArray());
                        }
                        else Write(peer, "DATA ACCEPT=" + aknum + "\r\n");
                        return DataRecvAction.NoAction;
                    case 1:
                        // Type 1 carries text in code page 1251 and goes to the stores'
                        // WriteMessage instead of WriteData.
                        string message = Encoding.GetEncoding(1251).GetString(record);
                        logger.Debug("{0}\t{1}\tMessage {2} bytes ({3})", peer, peer.ID, record.Length, message);
                        for (int i = 0; i < dataStores.Length; i++)
                        {
                            try
                            {
                                dataStores[i].WriteMessage(peer.ID, message);
                            }
                            catch (Exception ex)
                            {
                                logger.Error("{0}\tCan't write [message]: {1}", serial, ex.Message);
                            }
                        }
                        Write(peer, "DATA ACCEPT=" + aknum + "\r\n");
                        return DataRecvAction.NoAction;

                    case 2:
                        // Type 2 must be exactly 28 bytes. Its content is not stored, only
                        // acknowledged.
                        if (record.Length != 28)
                        {
                            monitor.OnDisconnected(this, serial);
                            return DataRecvAction.Disconnect;
                        }
                        
                        Write(peer, "DATA ACCEPT=" + aknum + "\r\n");
                        return DataRecvAction.NoAction;

                    // Any other type ends the connection.
                    default:
                        logger.Error(MSG_DATA_INCORRECT, peer, peer.ID, "packet type", msgType);
                        monitor.OnDisconnected(this, serial);
                        return DataRecvAction.Disconnect;

                }
            }
            catch (Exception ex)
            {
                logger.Error("{0}\t{1}\t{2}", peer, peer.ID, ex.Message);
            }
            // Reached only when the switch throws; the error is logged and the peer is
            // disconnected.
            monitor.OnDisconnected(this, serial);
            return DataRecvAction.Disconnect;
        }

        DataRecvAction processPacketConfigChange(PeerStateCollector peer)
        {  
            // Converts the whole buffer from code page 1251, keeps the first BufferOffset
            // characters and drops CR and LF, so a multi-line log becomes one line.
            string dataChunk = Encoding.Default.GetString(Encoding.Convert(Encoding.GetEncoding(1251), Encoding.Default, peer.Buffer), 0, peer.BufferOffset).Replace("\r", "").Replace("\n", "");

            Match ms = rxCONF_CHANGED_MASK.Match(dataChunk);
            // No authentication is done here; the log is filed under whatever peer.ID already
            // holds.
            if (ms.Success)
            {
                logger.Info("{0}\t{1}\tConfig changed log: {2}", peer, peer.ID, dataChunk);
                Write(peer, RESPONSE_CONF_ACCEPT + "\r\n");
                monitor.OnConfigChanged(this, peer.ID, dataChunk);
                for (int i = 0; i < dataStores.Length; i++)
                {
                    try { dataStores[i].WriteConfigLog(peer.ID, dataChunk); }
                    catch (Exception ex)
                    {
                        logger.Error("{0}\tCan't write [config log]: {1}", peer.ID, ex.Message);
                    }
                }
            }
            else
            {
                // Text that does not match the config format ends the connection.
                monitor.OnDisconnected(this, peer.ID);
                return DataRecvAction.Disconnect;
            }

            return DataRecvAction.NoAction;
        }

        DataRecvAction processPacketOther(PeerStateCollector peer)
        {
            monitor.OnDisconnected(this, peer.ID);
            return DataRecvAction.Disconnect;
        }

        protected override DataRecvAction OnDataArrived(PeerStateCollector peer)
        {
            // Nothing buffered yet, so keep waiting.
            if (peer.BufferOffset == 0) return DataRecvAction.ContinueAccumulate;

            switch (peer.Buffer[0])
            {
                case 0x23:  // BIN
                    return processPacketBIN(peer);
                case 0x24:  // SBIN
                    return processPacketSBIN(peer);
                case 0x40:  // '@'
                    return processPacketConfigChange(peer);
                default:
                    return processPacketOther(peer);
            }
        }

        protected override void InternalStart()
        {
            // Stores are started before the monitor is told about the start.
            for (int i = 0; i < dataStores.Length; i++) dataStores[i].Start();
            monitor.OnStart(this);
        }

        protected override void InternalStop()
        {
            for (int i = 0; i < dataStores.Length; i++) dataStores[i].Stop();
            monitor.OnStop(this);
        }
    }

    /// <summary>
    /// Monitor whose every callback does nothing, used when none is supplied.
    /// </summary>
    public sealed class DataCollectorMonitorStub : IDataCollectorMonitor
    {
        void IDataCollectorMonitor.OnConnected(DataCollectorBase source, int serial) { }
        void IDataCollectorMonitor.OnDisconnected(DataCollectorBase source, int serial) { }
        void IDataCollectorMonitor.OnStart(DataCollectorBase source) { }
        void IDataCollectorMonitor.OnStop(DataCollectorBase source) { }

        void IDataCollectorMonitor.OnPacket(DataCollectorBase source, BlockItem block) { }
        void IDataCollectorMonitor.OnConfigChanged(DataCollectorBase source, int serial, string data) { }
        void IDataCollectorMonitor.OnMessage(DataCollectorBase source, int serial, string data) { }
    }
}
