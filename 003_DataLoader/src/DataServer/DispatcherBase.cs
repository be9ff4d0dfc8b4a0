/*
 * Holds the file lookup and response building shared by dispatchers. For a device serial it finds
 * the device folder under DataPath, chooses which .bin or .sbin file the client needs next, and
 * returns a fixed header plus optional file bytes. readData picks between the first file, the
 * unsent tail of the client's current file, or the next file by name; readEntireFile and the tail
 * branch write the same header layout. File names carry six digits whose two-character pairs are
 * reversed between server and client order, and OnDisconnect ends every connection by closing the
 * socket and logging totals.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.IO;
using NLog;
using System.Globalization;

namespace DataServer
{
    public class DispatcherBase
    {
		private const string NEWFILE_EXT = ".sbin";
		/// <summary>
		/// Typed as IStartStop for starting and stopping; processGetData casts it to
		/// IDeviceValidator to validate devices.
		/// </summary>
		internal BrariNo.IStartStop Validator;

		protected readonly Logger logger;
        protected string DataPath;
        /// <summary>
        /// Matches leading digits, a dash and three two-digit groups; the trailing dot is
        /// unescaped, so it matches any character after the sixth digit.
        /// </summary>
        private readonly Regex rxFILENAME = new Regex(@"(\d+)-(\d{2})(\d{2})(\d{2}).", RegexOptions.None);

		public DispatcherBase(Logger logger)
		{
			this.logger = logger;
		}

        /// <summary>
        /// For "0000042-123456.bin", Item1 is "123456" in server order and Item2 holds the bytes of
        /// "563412", the order the client uses.
        /// </summary>
        private Tuple<string, byte[]> clientFileName(string fileName)
        {
            var m = rxFILENAME.Match(fileName);
            string swapped = m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value;
            return Tuple.Create(swapped, Encoding.Default.GetBytes(filenameSwap(swapped))); ;
        }

        /// <summary>
        /// Reverses the order of three two-character pairs, so "123456" becomes "563412"; applying
        /// it twice gives the input back, which is why it converts in both directions. The input
        /// needs at least six characters.
        /// </summary>
        private string filenameSwap(string fileName)
        {
            var DD = fileName.Substring(0, 2);
            var MM = fileName.Substring(2, 2);
            var YY = fileName.Substring(4, 2);
            return YY + MM + DD;
        }

        private ReadDataResult readEntireFile(PeerStateDispatcher peer, int serial, string fileName, bool readData, string addtoLog)
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                // Header-only requests skip reading the file; the size then comes from FileInfo
                // instead.
                byte[] filedata = readData ? File.ReadAllBytes(fileName) : null;
                var clientFile = clientFileName(fileName);
                logger.Debug("{0}\t{1}\tServer file: {2} ({3} bytes){4}", peer, serial, clientFile.Item1, readData ? filedata.Length : 0, addtoLog);
                // Header layout: response size, serial, six-byte client file name, start offset,
                // total file size, new-file flag and file-type flag.
                bw.Write(Version3.Consts.RESPONSE_SIZE);
                bw.Write(serial);
                bw.Write(clientFile.Item2);
                // Offset 0, because the whole file is being sent.
                bw.Write(0);
                bw.Write((int)(readData ? filedata.Length : new FileInfo(fileName).Length));
                bw.Write((byte)1); //flag: new file (1 - starting from beginning of file, 0 - delta)
                bw.Write((byte)((Path.GetExtension(fileName) == NEWFILE_EXT) ? 1 : 0)); //flag: sbin (new) file type (1 - sbin, 0 - bin)
                bw.Flush();

                return new ReadDataResult(ms.ToArray(), filedata);
            }
        }

        protected class RequestDeviceHeader
        {
            internal readonly int serial;
            internal readonly string pass;
            internal readonly string lastFile;
            internal readonly int lastFileSize;

            internal RequestDeviceHeader(int serial, string pass, string lastBinFile, int lastFileSize)
            {
                this.serial = serial;
                this.pass = pass;
                this.lastFile = lastBinFile;
                this.lastFileSize = lastFileSize;
            }

            public override string ToString()
            {
                return serial + "=" + pass;
            }
        }

        protected class ReadDataResult
        {
            internal readonly byte[] Header;
            internal readonly byte[] Body;

            internal ReadDataResult(byte[] header, byte[] body)
            {
                this.Header = header;
                this.Body = body;
            }

            public override string ToString()
            {
                return "Header: " + (Header != null ? Header.Length : 0) + ", Body: " + (Body != null ? Body.Length : 0);
            }
        }

        protected ReadDataResult readData(PeerStateDispatcher peer, RequestDeviceHeader item, bool readData)
        {
            // A serial of 42 becomes "0000042", which names both the folder and the file prefix.
            string serialStr = item.serial.ToString("D7");
            // The "*.*bin" pattern matches both .bin and .sbin files.
            string searchPattern = serialStr + "-" + "*.*bin";

            string wayToFile = Path.Combine(this.DataPath, serialStr);

            if (!Directory.Exists(wayToFile))
                return null;
            if (string.IsNullOrEmpty(item.lastFile))
            {
                //новый файл, выбираем первый файл из списка
                logger.Debug("{0}\t{1}\tClient file: {2}", peer, item.serial, "none");
                // With no client file, the first file in name order is sent in full.
                string fileName = Directory.EnumerateFiles(wayToFile, searchPattern).OrderBy(p => p).FirstOrDefault();
                if (string.IsNullOrEmpty(fileName))
                {
                    logger.Warn("{0}\t{1}\tServer file: no files, exit", peer, item.serial);
                    return null;
                }
                else
                {
                    return readEntireFile(peer, item.serial, fileName, readData, "");
                }
            }
            else
            {
                // The client name arrives in client order and is turned back into server order to
                // find the file on disk.
                var lastFileYMD = filenameSwap(item.lastFile);
                try
                {
                    string currentFile = null;
                    Tuple<string,byte[]> clientFile = null;
                    logger.Debug("{0}\t{1}\tClient file: {2}", peer, item.serial, lastFileYMD);
                    //получаем файл указанный клиентом
                    string curFile = Directory.EnumerateFiles(wayToFile, serialStr + "-" + lastFileYMD + ".*bin").FirstOrDefault();
                    if (string.IsNullOrEmpty(curFile))
                    {
                        logger.Debug("{0}\tServer file: none, exit", item.serial);
                        return null;
                    }
                    else
                    {
                        clientFile = clientFileName(curFile);
                        FileInfo fi = new FileInfo(curFile);
                        // If the client holds 1000 bytes of a 1500-byte file, the header carries
                        // offset 1000 and size 1500, and the body gets the remaining 500 bytes.
                        if (item.lastFileSize < fi.Length)
                        {
                            logger.Debug("{0}\t{1}\tServer file: {2} ({3} bytes), transfer {4} bytes", peer, item.serial, clientFile.Item1, fi.Length, fi.Length - item.lastFileSize);
                            var resultHdr = new MemoryStream();
                            using (var bw = new BinaryWriter(resultHdr))
                            {
                                bw.Write(Version3.Consts.RESPONSE_SIZE);
                                bw.Write(item.serial);
                                bw.Write(clientFile.Item2);
                                bw.Write(item.lastFileSize);
                                bw.Write((int) (fi.Length));
                                bw.Write((byte) 0); //flag: new file
                                bw.Write((byte) ((Path.GetExtension(curFile) == NEWFILE_EXT) ? 1 : 0)); //flag: sbin (new) file type (1 - sbin, 0 - bin)
                                bw.Flush();
                            }

                            byte[] body = null;
                            if (readData)
                            {
                                body = new byte[(fi.Length - item.lastFileSize)];
                                // FileShare.ReadWrite lets the file be read while another process
                                // still has it open for writing.
                                using (var stream = new FileStream(curFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    stream.Seek(item.lastFileSize, SeekOrigin.Begin);
                                    stream.Read(body, 0, body.Length);
                                    stream.Close();
                                }
                            }

                            return new ReadDataResult(resultHdr.ToArray(), body);
                        }
                        else
                        {
                            //если размер текущего файла меньше или равен указанному - проверяем наличие следующего
                            var fileName = serialStr + "-" + lastFileYMD;
                            // Names are compared without extension, so the next file is the first
                            // one in name order whose name is greater than the client's, whether
                            // .bin or .sbin.
                            Func<string, bool> cmp = p => string.Compare(Path.GetFileNameWithoutExtension(p), fileName) > 0;
                            currentFile = Directory.EnumerateFiles(wayToFile, serialStr + "-" + "*.*bin").OrderBy(p => p).FirstOrDefault(cmp);
                            if (string.IsNullOrEmpty(currentFile))
                            {
                                logger.Debug("{0}\t{1}\tServer file: no more files", peer, item.serial);
                                return null;
                            }
                            else
                            {
                                return readEntireFile(peer, item.serial, currentFile, readData, ", next file");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Returning null leaves this device out of the response; it is looked up again
                    // on the client's next request.
                    logger.Warn("{0}\tCan't read file {1} (will read at next request): {2}", peer, lastFileYMD, ex.Message);
                    return null;
                }
            }
        }

        protected void OnDisconnect(IAsyncResult ar)
        {
            PeerStateDispatcher peer = ar.AsyncState as PeerStateDispatcher;
            try
            {
                peer.RemoteSocket.EndDisconnect(ar);
            }
            catch (Exception ex)
            {
                logger.Warn("{0}\tDisconnect error: {1}", peer, ex.Message);
            }
            // The socket is closed even if EndDisconnect failed.
            peer.RemoteSocket.Close();
            double seconds = DateTime.Now.Subtract(peer.Created).TotalSeconds;
            // Speed is bytes sent per second in KB: 10240 bytes over 2 seconds gives 5.0.
            logger.Info("{0}\tClosed connection, reason: {1}, {2} bytes sent, {3} bytes received, duration: {4} seconds, avg speed: {5} KB/sec", peer, peer.Reason, peer.Sent, peer.Recv, seconds.ToString("F3", CultureInfo.InvariantCulture), (peer.Sent / seconds / 1024.0).ToString("F1", CultureInfo.InvariantCulture));
        }
    }
}
