/*
 * Declares two server-side sinks for per-device traffic. The first is a startable store that takes
 * data blocks, messages and configuration logs by serial. The second is a monitor that gets
 * connection, packet, configuration, message and start/stop callbacks, each naming the originating
 * DataCollectorBase.
 */
using System.Net.Sockets;
using BrariNo;
using DataLoader;

namespace DataServer
{
    public interface IDataCollectorStore : IStartStop
    {
        void WriteData(BlockItem block);
        void WriteMessage(int serial, string data);
        void WriteConfigLog(int serial, string data);
    }

    public interface IDataCollectorMonitor
    {
        void OnConnected(DataCollectorBase source, int serial);
        void OnDisconnected(DataCollectorBase source, int serial);
        void OnPacket(DataCollectorBase source, BlockItem block);
        void OnConfigChanged(DataCollectorBase source, int serial, string data);
        void OnMessage(DataCollectorBase source, int serial, string data);
        void OnStart(DataCollectorBase source);
        void OnStop(DataCollectorBase source);
        
    }

}
