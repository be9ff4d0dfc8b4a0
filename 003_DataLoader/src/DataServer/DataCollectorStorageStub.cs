/*
 * Pairs an id, raw bytes and a packet format in BlockItem, and supplies a store whose data,
 * message and config-log writes and whose start and stop calls all return at once.
 */
using BrariNo;

namespace DataServer
{
    public sealed class BlockItem
    {
        internal int ID;
        internal byte[] Data;
        internal PacketFormat PacketFormat;

        /// <summary>
        /// Keeps the caller's array reference, so changes the caller makes to it later show through
        /// Data.
        /// </summary>
        internal BlockItem(int _ID, byte[] _Data, PacketFormat _PacketFormat) { ID = _ID; Data = _Data; PacketFormat = _PacketFormat; }
    }

    public sealed class DataCollectorStoreStub : IDataCollectorStore, IStartStop
    {
        void IDataCollectorStore.WriteData(BlockItem block) { }

        void IDataCollectorStore.WriteMessage(int serial, string data) { }

        void IDataCollectorStore.WriteConfigLog(int serial, string data) { }

        void IStartStop.Stop() { }

        void IStartStop.Start() { }
    }
}
