/*
 * Writes device data to append-only files under DataPath, with one folder per 7-digit serial and
 * one file per UTC week starting on Monday. Data goes either straight to disk or, when queued,
 * through one background thread that drains a queue. The buffered subclass instead collects blocks
 * per device in memory and writes each device's batch as one append on a fixed interval.
 * Configuration logs go to a .txt file named for the same week, and messages are not stored.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using NLog;

using BrariNo;

namespace DataServer
{
    public class DataCollectorStoreDisk : IDataCollectorStore, IStartStop
    {
        /// <summary>
        /// Days to add to reach that week's Monday; for example, Thursday maps to -3.
        /// </summary>
        readonly Dictionary<DayOfWeek, int> WeekStartOffset = new Dictionary<DayOfWeek, int>()
        {
            {DayOfWeek.Monday,0},
            {DayOfWeek.Tuesday,-1},
            {DayOfWeek.Wednesday,-2},
            {DayOfWeek.Thursday,-3},
            {DayOfWeek.Friday,-4},
            {DayOfWeek.Saturday,-5},
            {DayOfWeek.Sunday,-6}
        };

        protected readonly string DataPath;
        protected readonly Logger logger;
        protected readonly ManualResetEvent evStop = new ManualResetEvent(false);
        protected Thread threadHandler;


        /// <summary>
        /// Stays null unless the store is created as queued; WriteData and Stop branch on it.
        /// </summary>
        readonly BlockingQueue<BlockItem> queue = null;

        protected DataCollectorStoreDisk() { }

        public DataCollectorStoreDisk(string DataPath, Logger logger, bool isQueued)
        {
            this.DataPath = DataPath;
            this.logger = logger;
            evStop.Reset();
            // Queued mode starts its writer thread right away in the constructor.
            if (isQueued)
            {
                queue = new BlockingQueue<BlockItem>();
                threadHandler = new Thread(ThreadQueueHandler);
                threadHandler.Start();
            }
        }

        void IDataCollectorStore.WriteData(BlockItem block)
        {
            if (queue != null)
                queue.Enqueue(block);
            else
                WriteBlock(block);
        }

        /// <summary>
        /// Writes blocks one at a time until Dequeue yields null.
        /// </summary>
        protected virtual void ThreadQueueHandler()
        {
            while (true)
            {
                BlockItem block = queue.Dequeue();
                if (block == null) break;
                WriteBlock(block);
            }
        }

        protected virtual void WriteBlock(BlockItem bi)
        {
            // For example, serial 42 gives the folder "0000042".
            string sn = bi.ID.ToString("D7");
            string pathSerial = Path.Combine(DataPath, sn);
            if (!Directory.Exists(pathSerial)) Directory.CreateDirectory(pathSerial);

            DateTime tm = DateTime.UtcNow;
            tm = tm.AddDays(WeekStartOffset[tm.DayOfWeek]);

            // File name is the serial, a dash, the week's Monday as yyMMdd, and .sbin or .bin
            // according to the packet format.
            string fnDataUniq = Path.Combine(pathSerial, sn + "-" + tm.ToString("yyMMdd")) + (bi.PacketFormat == PacketFormat.SBIN ? ".sbin" : ".bin");

            // Up to three attempts, with a one-second pause after each failure.
            int nTry = 3;
            while (nTry > 0)
            {
                FileStream fData = null;
                try
                {
                    fData = new FileStream(fnDataUniq, FileMode.Append, FileAccess.Write, FileShare.Read);
                    fData.Write(bi.Data, 0, bi.Data.Length);
                    logger.Debug("{0}\t{1}\t+{2} bytes", bi.ID, fnDataUniq, bi.Data.Length);
                    break;
                }
                catch (Exception ex)
                {
                    logger.Error("{0}\tCan't write: {1}, {2}", bi.ID, fnDataUniq, ex.Message);
                    if (nTry-- > 0)
                        Thread.Sleep(1000);
                    else break;
                }
                finally { if (fData != null) fData.Close(); }
            }
        }

        /// <summary>
        /// Messages are accepted but not written by this store.
        /// </summary>
        void IDataCollectorStore.WriteMessage(int serial, string data)
        {
        }

        void IDataCollectorStore.WriteConfigLog(int serial, string data)
        {
            string sn = serial.ToString("D7");
            string pathSerial = Path.Combine(DataPath, sn);
            if (!Directory.Exists(pathSerial)) Directory.CreateDirectory(pathSerial);

            DateTime tm = DateTime.UtcNow;
            tm = tm.AddDays(WeekStartOffset[tm.DayOfWeek]);

            // Uses the same week-based name as the data, with a .txt extension.
            string fnDataUniq = Path.Combine(pathSerial, sn + "-" + tm.ToString("yyMMdd")) + ".txt";

            using (FileStream fData = new FileStream(fnDataUniq, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                try
                {
                    // Each entry is written as one line in code page 1251.
                    byte[] tmp = Encoding.Convert(Encoding.Default, Encoding.GetEncoding(1251), Encoding.Default.GetBytes(data + Environment.NewLine));
                    fData.Write(tmp, 0, tmp.Length);
                    logger.Debug("{0}\t{1}\t{2} bytes", serial, fnDataUniq, data.Length);
                }
                catch (Exception ex)
                {
                    logger.Error("{0}\tCan't write: {1}, {2}", serial, fnDataUniq, ex.Message);
                }
                finally { fData.Close(); }
            }

        }


        void IStartStop.Start() { }

        /// <summary>
        /// Queued mode stops the queue and waits for its thread. The buffered subclass sets evStop,
        /// which makes its thread do a final flush, and waits for it.
        /// </summary>
        void IStartStop.Stop()
        {
            if (queue != null)
            {
                queue.Stop();
                threadHandler.Join();
            }
            else
            {
                if (threadHandler != null)
                {
                    evStop.Set();
                    threadHandler.Join();
                }
            }
        }
    }

    /// <summary>
    /// Adds a write-behind buffer: WriteData reaches the overridden WriteBlock, which only queues
    /// the block per device, and a timer-like thread writes them out.
    /// </summary>
    public class DataCollectorStoreDiskBuffered : DataCollectorStoreDisk
    {
        readonly ConcurrentDictionary<int, ConcurrentQueue<BlockItem>> buffer = new ConcurrentDictionary<int, ConcurrentQueue<BlockItem>>();
        readonly TimeSpan bufferDuration;

        public DataCollectorStoreDiskBuffered(string DataPath, Logger logger, TimeSpan bufferDuration)
            : base(DataPath, logger, false)
        {
            evStop.Reset();
            this.bufferDuration = bufferDuration;
            threadHandler = new Thread(ThreadQueueHandler);
            threadHandler.Start();
        }

        protected override void WriteBlock(BlockItem bi)
        {
            buffer.AddOrUpdate(bi.ID,
                id => new ConcurrentQueue<BlockItem>(new[] { bi }),
                (id, item) => { item.Enqueue(bi); return item; }
            );
        }

        protected override void ThreadQueueHandler()
        {
            // Flushes once per bufferDuration until evStop is set.
            while (!evStop.WaitOne(bufferDuration))
                flushBuffer();
            // A last flush after stop, so buffered blocks are still written.
            flushBuffer();
        }

        private void flushBuffer()
        {
            int[] ids = buffer.Keys.ToArray();
            MemoryStream ms = new MemoryStream();

            if (ids.Length > 0)
            {
                logger.Info("Flush: {0}, start", ids.Length);
                for (int i = 0; i < ids.Length; i++)
                {
                    ConcurrentQueue<BlockItem> blocksQueue;

                    // Removing the queue first means blocks that arrive afterwards start a new
                    // queue for the next flush.
                    if (!buffer.TryRemove(ids[i], out blocksQueue) || blocksQueue.Count() == 0)
                        continue;

                    BlockItem[] blocks = blocksQueue.ToArray();

                    ms.SetLength(0);
                    for (int j = 0; j < blocks.Length; j++)
                        ms.Write(blocks[j].Data, 0, blocks[j].Data.Length);

                    // The whole batch is appended in one write, using the first block's ID and
                    // packet format.
                    base.WriteBlock(new BlockItem(blocks[0].ID, ms.ToArray(), blocks[0].PacketFormat));
                }
                ms.SetLength(0);
                logger.Info("Flush: {0}, stop", ids.Length);
            }
        }
    }
}
