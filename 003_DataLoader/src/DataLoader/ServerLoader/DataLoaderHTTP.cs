/*
 * Downloads device data files from an HTTP or HTTPS server that publishes plain directory
 * listings, as an IDataLoader implementation. CurrentVersion selects the URL scheme in getUrl and
 * the authentication in getRequest, and readFromServer runs one GET, optionally with a byte range,
 * and returns the whole body as a byte array. GetData reads each device's folder listing, parses
 * size and name pairs with a regex, and picks the next file after the one the client last had. It
 * then either yields a header only or downloads the missing bytes, resuming a partly fetched file
 * with a range request. Devices that yield nothing are reported at the end with the NotAllowed
 * flag, and the Async members run their synchronous counterparts through Task.Factory.StartNew.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace DataLoader.ServerLoader
{
    /// <summary>
    /// The constructor is internal, so instances are created only inside this assembly. Most
    /// members are explicit IDataLoader implementations, so callers must hold an IDataLoader
    /// reference to reach them.
    /// </summary>
    public class DataLoaderHTTP : IDataLoader
    {
        #region Members

        private readonly ManualResetEvent _EventStop = new ManualResetEvent(false);

        private readonly string _Host;
        private readonly int _Port;
        private readonly string _UserLogin;
        private readonly string _UserPass;

        /// <summary>
        /// Raised through InvokeDataArrived after each downloaded file, and for each failed result
        /// that is a ResponseData.
        /// </summary>
        public event OnDataArrived OnDataArrived;

        /// <summary>
        /// Read on every request rather than cached, so changing it switches the scheme and
        /// authentication of later calls. The one exception is the Basic credential cache, which is
        /// built once.
        /// </summary>
        private ServerVersion _CurrentVersion;
        public ServerVersion CurrentVersion
        {
            get { return _CurrentVersion; }
            set { _CurrentVersion = value; }
        }

        /// <summary>
        /// Check if authentication supported by the current mode
        /// </summary>
        public virtual bool AuthenticationSupported
        {
            get
            {
                // Only the two Basic modes count here. HTTP_NTLM also sends credentials, the
                // current Windows ones, but it is not reported as supporting authentication.
                return
                    CurrentVersion == ServerVersion.HTTPS_Basic ||
                    CurrentVersion == ServerVersion.HTTP_Basic;
            }
        }

        Socks.IProxyClient IDataLoader.ProxyClient { get; set; }
        string IDataLoader.Host { get { return _Host; } }
        int IDataLoader.Port { get { return _Port; } }
        string IDataLoader.UserLogin { get { return _UserLogin; } }
        string IDataLoader.UserPassword { get { return _UserPass; } }
        /// <summary>
        /// When positive, this value is copied to WebRequest.Timeout, which is in milliseconds.
        /// Zero or a negative value leaves the framework default in place.
        /// </summary>
        int IDataLoader.ConnectionTimeout { get; set; }
        /// <summary>
        /// Reading always gives false and any attempt to enable it throws. Responses are still
        /// decompressed transparently by readFromServer.
        /// </summary>
        bool IDataLoader.UseCompression { get { return false; } set { throw new NotSupportedException("Compression not supported"); } }

        UserRights IDataLoader.Capabilities
        {
            get
            {
                return UserRights.None;
            }
        }

        /// <summary>
        /// Built lazily by GetCredential on the first Basic request and reused for the lifetime of
        /// the instance.
        /// </summary>
        private CredentialCache credentialCache = null;

        #endregion Members

        internal DataLoaderHTTP(string host, int port, string userName = null, string userPass = null)
        {
            _Host = host;
            _Port = port;
            _UserLogin = userName;
            _UserPass = userPass;

            // ServicePointManager settings are process-wide, so constructing any instance changes
            // the allowed TLS versions for every WebRequest in the AppDomain.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Also process-wide: a server certificate is accepted only when the framework reported
            // no policy errors, so a name mismatch or an untrusted chain fails the request with a
            // WebException.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
            {
                return errors == System.Net.Security.SslPolicyErrors.None;
            };
        }

        #region Helpers

        /// <summary>
        /// Invoke DataArrived event
        /// </summary>
        protected bool InvokeDataArrived(ResponseData r)
        {
            // With no subscribers the result is true. With several subscribers the multicast
            // delegate returns only the last handler's value.
            return OnDataArrived == null || OnDataArrived(r);
        }

        #endregion

        #region Helpers

        [DebuggerStepThrough]
        private string getUrl(int? deviceId = null)
        {
            // Both HTTPS modes use the https scheme; the HTTP modes and any other value fall back
            // to http.
            var isHTTPS = CurrentVersion == ServerVersion.HTTPS_Anonymous || CurrentVersion == ServerVersion.HTTPS_Basic;
            // Parsing the host through Uri splits off any path in it, so a host such as
            // "srv/files" gives DnsSafeHost "srv" and PathAndQuery "/files".
            var u = new Uri("http" + (isHTTPS ? "s" : "") + "://" + _Host);
            return (deviceId == null) ? $"{u.Scheme}://{u.DnsSafeHost}:{_Port}{u.PathAndQuery}" :
                $"{u.Scheme}://{u.DnsSafeHost}:{_Port}{u.PathAndQuery}/{deviceId.Value:D7}";
        }


        void IDataLoader.CancelAsync()
        {
            _EventStop.Set();
            Thread.Sleep(0);
        }

        private WebRequest getRequest(string url)
        {
            var request = WebRequest.Create(url);
            // Timeout is cast through the interface because ConnectionTimeout is an explicit
            // interface property with no class-level name.
            if (((IDataLoader)this).ConnectionTimeout > 0) request.Timeout = ((IDataLoader)this).ConnectionTimeout;
            // The anonymous modes add nothing. Versions not listed here also get no credentials.
            switch (CurrentVersion)
            {
                case ServerVersion.HTTP_Anonymous:
                case ServerVersion.HTTPS_Anonymous:
                    break;
                case ServerVersion.HTTP_Basic:
                case ServerVersion.HTTPS_Basic:
                    // PreAuthenticate sends the Basic header on later requests to the same URI
                    // space without first waiting for a 401 challenge.
                    request.Credentials = GetCredential(url);
                    request.PreAuthenticate = true;
                    break;
                case ServerVersion.HTTP_NTLM:
                    // NTLM uses the credentials of the account the process runs under; _UserLogin
                    // and _UserPass are ignored in this mode.
                    request.UseDefaultCredentials = true;
                    break;
            }

            // This header asks the server for compressed bodies. readFromServer enables
            // AutomaticDecompression so the bytes it reads are already decoded.
            request.Headers.Add("Accept-Encoding", "gzip,deflate");
            return request;
        }

        private CredentialCache GetCredential(string url)
        {
            // The cache is keyed by the base URL from getUrl, not by the request URL.
            // CredentialCache matches by URI prefix, so the same entry serves the root listing and
            // every device path under it.
            if (credentialCache == null)
            {
                credentialCache = new CredentialCache();
                credentialCache.Add(new Uri(getUrl()), "Basic", new NetworkCredential(_UserLogin, _UserPass)); // предоставляются регистрационные данные
            }

            return credentialCache;
        }

        /// <summary>
        /// Blocks until the whole body is read and buffers it in memory. WebException from
        /// GetResponse propagates to the caller, which maps it or skips the device.
        /// </summary>
        [DebuggerStepThrough]
        private byte[] readFromServer(string url, bool decode = false, int startPosition = 0, int length = 0)
        {
            var request = getRequest(url);
            // The range and decompression settings apply only to HttpWebRequest. Other WebRequest
            // types from WebRequest.Create get a plain request.
            if (request is HttpWebRequest)
            {
                (request as HttpWebRequest).AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                // The range is inclusive on both ends, so startPosition 1000 and length 500
                // request bytes 1000 through 1499. With both arguments zero the whole resource is
                // fetched.
                if (startPosition > 0 || length > 0)
                    (request as HttpWebRequest).AddRange(startPosition, startPosition + length - 1);
            }

            using (var response = request.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    // Reads in 16 KB chunks until Read returns 0, which marks end of stream, and
                    // accumulates the chunks in a MemoryStream.
                    var buffer = new byte[1024 * 16];
                    MemoryStream ms = new MemoryStream();
                    int count;

                    do
                    {
                        count = stream.Read(buffer, 0, buffer.Length);
                        if (count > 0)
                            ms.Write(buffer, 0, count);
                    } while (count > 0);

                    stream.Close();
                    // With decode set, the body is treated as UTF-8 and re-encoded to the system's
                    // default ANSI code page. This is why callers decode listings with
                    // Encoding.Default.GetString.
                    return decode ? Encoding.Convert(Encoding.UTF8, Encoding.Default, ms.ToArray()) : ms.ToArray();
                }
            }
        }

        private Exception toDataLoaderException(WebException we)
        {
            // InternalServerError is the fallback when there is no HTTP response, as on a timeout
            // or connection failure, or when the status is not mapped below.
            var errorCode = ServerErrorCode.InternalServerError;
            var response = we.Response as HttpWebResponse;
            switch (response?.StatusCode)
            {
                case HttpStatusCode.Forbidden:
                    errorCode = ServerErrorCode.AccessDenied;
                    break;
                case HttpStatusCode.MethodNotAllowed:
                    errorCode = ServerErrorCode.MalformedPacket;
                    break;
                case HttpStatusCode.NotFound:
                    errorCode = ServerErrorCode.RequestCorrupted;
                    break;
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.ProxyAuthenticationRequired:
                    errorCode = ServerErrorCode.AuthError;
                    break;

            }
            // The message carries both the WebException status and the HTTP status code; the
            // latter is empty when no response arrived.
            return new DataLoaderException(string.Format("Server error: {0} [{1}]", we.Status, response?.StatusCode))
            {
                ErrorCode = errorCode,
                UserRights = UserRights.None
            };
        }

        #endregion

        #region IDataLoader implementation

        #region Тестовые функции

        /// <summary>
        /// The request is built with the current server mode, and the caller's Tag is attached so
        /// it travels through to the response header.
        /// </summary>
        RequestData IDataLoader.CreateRequest(int serial, string pass, string lastFileName, int lastFileLength, object Tag) => new RequestData(((IDataLoader)this).CurrentVersion, serial, pass, lastFileName, lastFileLength) { Tag = Tag };

        #endregion

        #region Установка, получение параметров соединения

        ServerInfo IDataLoader.GetServerInfo()
        {
            // No password material is exposed: PassHash is always an empty array here.
            return new ServerInfo { Host = ((IDataLoader)this).Host, Port = ((IDataLoader)this).Port, Login = ((IDataLoader)this).UserLogin, PassHash = new byte[0] };
        }

        private string fixName(string fullName)
        {
            // Drops the extension and the first eight characters, which are the seven-digit device
            // ID plus the dash. "0000042-ABC.bin" becomes "ABC".
            return Path.GetFileNameWithoutExtension(fullName).Substring(8);
        }


        #endregion

        #region Загрузка данных с сервера



        /// <summary>
        /// This is a lazy iterator: no request runs until the caller starts enumerating. Each
        /// device costs one listing request, plus one download request when onlyHeaders is false.
        /// The initResponse argument is not read here.
        /// </summary>
        protected virtual IEnumerable<T> GetData<T>(IEnumerable<RequestData> devices, bool onlyHeaders, FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null) where T : ResponseDataHeader, new()
        {
            // Matches listing lines of the form 'size <a href="x">name</a>'. Group 1 is the byte
            // size, group 3 the link text used as the file name, and the href in group 2 is not
            // used.
            Regex re = new Regex(@"(\d+)\s+<a href=""(\S+)"">(\S+)</a>", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            // The ToDictionary calls here and after the loop throw ArgumentException if two
            // requests, or two saved headers, share an ID. The first one runs as soon as
            // enumeration starts, before any request.
            List<T> savedRecords = new List<T>();

            // Преобразование в словарь
            var dicRequest = devices.ToDictionary(p => p.ID, v => v);

            foreach (RequestData requestFile in devices)
            {
                GetDataItem[] serverList = null;
                try
                {
                    // int.Parse sees only digits from the regex, but a size above int.MaxValue
                    // throws OverflowException, which is not caught here.
                    serverList =
                        (from Match m in re.Matches(Encoding.Default.GetString(readFromServer(getUrl(requestFile.ID), true)))
                         where m.Success
                         select new GetDataItem() { Name = m.Groups[3].Value, Length = int.Parse(m.Groups[1].Value) }).
                         ToArray();
                }
                catch (WebException we)
                {
                    var response = we.Response as HttpWebResponse;
                    switch (response?.StatusCode)
                    {
                        // A missing folder or a refused login skips the device silently. It is
                        // then reported as NotAllowed in the final loop.
                        case HttpStatusCode.NotFound:
                        case HttpStatusCode.Unauthorized:
                            continue;
                        default:
                            // Any other HTTP failure, and any failure without a response, aborts
                            // the whole enumeration with a DataLoaderException.
                            throw toDataLoaderException(we);
                    }
                }
                // startFrom has the same shape as a server file name without extension,
                // "0000042-<name>". An empty lastFileName becomes "000000", so the search begins
                // from the device's earliest file.
                var startFrom = requestFile.ID.ToString("D7") + "-" + (string.IsNullOrEmpty(requestFile.lastFileName) ? "000000" : requestFile.lastFileName.swapYD());

                // Takes the first listed file whose name without extension is greater than or
                // equal to startFrom, compared case-insensitively. It is the lowest such name only
                // if the server lists files in ascending order.
                GetDataItem serverFile = serverList.FirstOrDefault(p => string.Compare(Path.GetFileNameWithoutExtension(p.Name), startFrom, true) >= 0);

                // Nothing at or after the client's last file means there is no new data, and the
                // device falls through to the NotAllowed report.
                if (serverFile == null) continue;

                var reqFileName = fixName(startFrom);
                var srvFileName = fixName(serverFile.Name);

                // If the match is the client's own last file and the lengths are equal, that file
                // is complete, so the search moves to the first strictly greater name. A length
                // mismatch keeps the file so the rest can be resumed.
                if (srvFileName == reqFileName && requestFile.lastFileLength == serverFile.Length) serverFile = serverList.FirstOrDefault(p => string.Compare(Path.GetFileNameWithoutExtension(p.Name), startFrom, true) > 0);

                // The complete file was the newest one, so there is nothing to send for this
                // device.
                if (serverFile == null)
                    continue;

                srvFileName = fixName(serverFile.Name);

                // ClientFileLength records the offset already held when the same file is being
                // continued, otherwise 0. MultipleFiles is set when any listed name sorts after
                // the chosen one. SBIN is set for a ".sbin" extension in any letter case.
                var header = new T()
                {
                    ID = requestFile.ID,
                    ServerFileLength = serverFile.Length,
                    FileName = srvFileName.swapYD(),
                    ClientFileLength = srvFileName == reqFileName ? (int)requestFile.lastFileLength : 0,
                    Flags = (serverList.Any(p => string.Compare(Path.GetFileNameWithoutExtension(p.Name), Path.GetFileNameWithoutExtension(serverFile.Name), true) > 0) ? ServerFlags.MultipleFiles : 0) |
                    (Path.GetExtension(serverFile.Name).ToLower() == ".sbin" ? ServerFlags.SBIN : 0),
                    FromRequest = requestFile,
                    Tag = requestFile.Tag
                };

                // Every header, full or partial, is recorded so the final loop can tell which
                // requested IDs produced a result.
                savedRecords.Add(header);

                // Только инфорамация об устройстве
                if (onlyHeaders)
                {
                    // In header-only mode no file bytes are downloaded, progress is not reported
                    // and OnDataArrived is not raised.
                    yield return header;
                    continue;
                }

                // delta is the number of bytes to fetch. Continuing a file with last length 1000
                // when the server has 1500 gives 500; a new file gives its full length.
                int delta = (int)(srvFileName == reqFileName ? (serverFile.Length - requestFile.lastFileLength) : serverFile.Length);
                // Progress is reported once with 0 of delta before the download and once with
                // delta of delta after it, with nothing in between.
                if (progress != null) progress(srvFileName, header.ID, 0, delta, header.Tag);
                (header as ResponseData).Data = srvFileName != reqFileName ?
                    readFromServer(getUrl(requestFile.ID) + "/" + serverFile.Name, false, 0, delta) :
                    readFromServer(getUrl(requestFile.ID) + "/" + serverFile.Name, false, /* RequestData начать с позиции */ srvFileName != reqFileName ? 0 : (int)requestFile.lastFileLength, delta);
                if (progress != null) progress(srvFileName, header.ID, delta, delta, header.Tag);

                // The cast to ResponseData above assumes T is ResponseData whenever onlyHeaders is
                // false, which the callers in this class keep. The next two statements run only
                // when the consumer asks for the next element, so single-device callers that stop
                // after FirstOrDefault never reach them.
                yield return header;

                Trace.WriteLine(header.FileName);

                // The handler's return value is ignored here.
                InvokeDataArrived(header as ResponseData);
            }
            // This runs only after every device has been processed, so failed entries always come
            // after all successful ones in the sequence.
            var savedRecordsDict = savedRecords.ToDictionary(p => p.ID, v => v);
            // The unsaved requests are turned into results of type T through the Failed<T>
            // extension, and each is yielded in the order of the request dictionary.
            foreach (var reqFileNotSaved in dicRequest.Where(p => !savedRecordsDict.ContainsKey(p.Key)).Select(p => p.Value.Failed<T>()))
            {
                // NotAllowed replaces whatever Flags Failed<T> set. It is used for every reason a
                // device produced nothing: no new file, missing folder or refused login.
                reqFileNotSaved.Flags = ServerFlags.NotAllowed; // Вероятностная причина
                yield return reqFileNotSaved;
                // Only full-data results raise OnDataArrived, so a header-only run with T of
                // ResponseDataHeader raises no event for failures.
                if (reqFileNotSaved is ResponseData) InvokeDataArrived(reqFileNotSaved as ResponseData);
            }
        }

        Task<ResponseDataHeader> IDataLoader.GetDataHeaderAsync(RequestData data)
        {
            // FirstOrDefault stops the iterator after the first yielded element. For a single
            // request that is either its header or its failure entry.
            return Task.Factory.StartNew(() => this.GetData<ResponseDataHeader>(new[] { data }, true).FirstOrDefault());
        }

        ResponseDataHeader IDataLoader.GetDataHeader(RequestData data)
        {
            return this.GetData<ResponseDataHeader>(new[] { data }, true).FirstOrDefault();
        }

        Task<IEnumerable<ResponseDataHeader>> IDataLoader.GetDataHeaderAsync(IEnumerable<RequestData> devices)
        {
            // ToList forces the whole enumeration, and so every HTTP request, onto the task's
            // thread. The synchronous overload below returns the lazy sequence unread.
            return Task.Factory.StartNew<IEnumerable<ResponseDataHeader>>(() => this.GetData<ResponseDataHeader>(devices, true).ToList());
        }

        IEnumerable<ResponseDataHeader> IDataLoader.GetDataHeader(IEnumerable<RequestData> devices)
        {
            // Requests run only while the caller enumerates the returned sequence, and any
            // WebException surfaces at that point.
            return this.GetData<ResponseDataHeader>(devices, true);
        }

        Task<ResponseData> IDataLoader.GetDataAsync(RequestData request, FileProgressDelegate progress)
        {
            return Task.Factory.StartNew(() => this.GetData<ResponseData>(new[] { request }, false, null, progress).FirstOrDefault());
        }

        Task<ResponseData> IDataLoader.GetDataAsync(int serial, string pass, string lastFileName, int lastFileLength, FileProgressDelegate progress)
        {
            return Task.Factory.StartNew(() => this.GetData<ResponseData>(new[] { new RequestData(((IDataLoader)this).CurrentVersion, serial, pass, lastFileName, lastFileLength) }, false, null, progress).FirstOrDefault());
        }

        Task<IEnumerable<ResponseData>> IDataLoader.GetDataAsync(IEnumerable<RequestData> devices, FileTotalInfoDelegate initResponse, FileProgressDelegate progress)
        {
            // LongRunning hints that the scheduler should use a dedicated thread, since a
            // multi-device download can block for a long time.
            return Task.Factory.StartNew<IEnumerable<ResponseData>>(() => this.GetData<ResponseData>(devices, false, initResponse, progress).ToList(), TaskCreationOptions.LongRunning);
        }

        IEnumerable<ResponseData> IDataLoader.GetData(IEnumerable<RequestData> devices, FileTotalInfoDelegate initResponse, FileProgressDelegate progress)
        {
            return GetData<ResponseData>(devices, false, initResponse, progress);
        }






        #endregion

        #region Получение последних координат прибора


        Task<ResponseLastPosition> IDataLoader.GetLastPositionAsync(RequestLastPosition data)
        {
            return Task.Factory.StartNew(() => GetLastPosition(new[] { data }).FirstOrDefault());
        }
        Task<IEnumerable<ResponseLastPosition>> IDataLoader.GetLastPositionAsync(IEnumerable<RequestLastPosition> devices)
        {
            return Task.Factory.StartNew(() => GetLastPosition(devices));
        }

        public virtual IEnumerable<ResponseLastPosition> GetLastPosition(IEnumerable<RequestLastPosition> devices)
        {
            return new ResponseLastPosition[] { };
        }



        #endregion

        #region Получение списка ID устройств пользователя


        Task<GetDeviceListResult> IDataLoader.GetDeviceListAsync(string userName)
        {
            return Task.Factory.StartNew(() => GetDeviceList(userName));
        }

        public virtual GetDeviceListResult GetDeviceList(string userName)
        {
            // Matches links whose text is all digits. Each one is taken as a device ID listed in
            // the server's root folder; links with other text are ignored.
            Regex re = new Regex(@"<a href=""(\S+)"">(\d+)</a>", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            try
            {
                // Reads the root listing, the URL without a device segment, using the same ANSI
                // re-encoding as GetData.
                var data = readFromServer(getUrl(), true);
                var s = Encoding.Default.GetString(data);

                // An int.Parse failure on a very long digit string throws OverflowException, which
                // is not mapped, since only WebException is caught below.
                return new GetDeviceListResult { Items = (from Match p in re.Matches(s) where p.Success select int.Parse(p.Groups[2].Value)).ToArray() };
            }
            catch (WebException we)
            {
                // Unlike GetData, every HTTP failure here, including 404 and 401, becomes a
                // DataLoaderException.
                throw toDataLoaderException(we);
            }
        }





        #endregion

        #region Получение списка файлов на устройстве + все хэши


        public virtual GetFileListResult GetFileList(string userName)
        {
            return new GetFileListResult { Items = new ResponseFileItem[] { } };
        }
        public virtual GetFileListResult GetFileList(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
        {
            return new GetFileListResult { Items = new ResponseFileItem[] { } };
        }
        public virtual Dictionary<int, GetFileListResult> GetFileList(int[] deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
        {
            return new Dictionary<int, GetFileListResult>();
        }
        public virtual Dictionary<int, GetFileListResult> GetFileList(int[] deviceIds, FileSource source)
        {
            return null;
        }
        public virtual Dictionary<string, GetFileListResult> GetFileList(params string[] users)
        {
            return null;
        }

        public Task<GetFileListResult> GetFileListAsync(string userName)
        {
            return Task.Factory.StartNew(() => GetFileList(userName));
        }

        public Task<GetFileListResult> GetFileListAsync(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
        {
            return Task.Factory.StartNew(() => GetFileList(deviceId, source, PhotoListFrom, PhotoListTo));
        }

        public Task<Dictionary<int, GetFileListResult>> GetFileListAsync(int[] deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
        {
            return Task.Factory.StartNew(() => GetFileList(deviceId, source, PhotoListFrom, PhotoListTo));
        }

        public Task<Dictionary<int, GetFileListResult>> GetFileListAsync(int[] deviceIds, FileSource source)
        {
            return Task.Factory.StartNew(() => GetFileList(deviceIds, source));
        }

        public Task<Dictionary<string, GetFileListResult>> GetFileListAsync(params string[] users)
        {
            return Task.Factory.StartNew(() => GetFileList(users));
        }


        #endregion

        #region Загрузка файла по имени с устройства

        public virtual byte[] GetFile(ResponseFileItem item, FileProgressDelegate progressDelegate = null)
        {
            return null;
        }

        public virtual byte[] GetFile(string userName, string fileName, int length, FileProgressDelegate progressDelegate = null)
        {
            return null;
        }

        public virtual byte[] GetFile(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate = null)
        {
            return null;
        }

        public virtual IEnumerable<GetFileItem> GetFile(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null)
        {
            return new GetFileItem[] { };
        }

        public Task<byte[]> GetFileAsync(ResponseFileItem item, FileProgressDelegate progressDelegate = null)
        {
            return Task.Factory.StartNew(() => GetFile(item, progressDelegate));
        }

        public Task<byte[]> GetFileAsync(string userName, string fileName, int length, FileProgressDelegate progressDelegate = null)
        {
            return Task.Factory.StartNew(() => GetFile(userName, fileName, length, progressDelegate));
        }

        public Task<byte[]> GetFileAsync(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate = null)
        {
            return Task.Factory.StartNew(() => GetFile(deviceId, fileName, source, length, progressDelegate));
        }

        public Task<IEnumerable<GetFileItem>> GetFileAsync(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null)
        {
            return Task.Factory.StartNew(() => GetFile(items, progressDelegate));
        }


        #endregion

        #region Заливка файла на устройство

        public virtual IEnumerable<ResponsePutFile> PutFile(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null)
        {
            return new ResponsePutFile[] { };
        }

        public Task<IEnumerable<ResponsePutFile>> PutFileAsync(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null)
        {
            return Task.Factory.StartNew(() => PutFile(files, progressDelegate));
        }


        #endregion

        #region Удаление файла с устройства

        public virtual IEnumerable<ResponseDeleteFile> DeleteFile(RequestDeleteFile[] files)
        {
            return new ResponseDeleteFile[] { };
        }

        /// <summary>
        /// Builds one RequestDeleteFile per name and sends them to the virtual array overload, so a
        /// subclass override of that overload also handles this form. The overload taking a device
        /// ID below works the same way.
        /// </summary>
        public IEnumerable<ResponseDeleteFile> DeleteFile(string userName, string[] files)
        {
            return DeleteFile(files.Select(p => new RequestDeleteFile(userName, p)).ToArray());
        }

        public IEnumerable<ResponseDeleteFile> DeleteFile(int deviceId, FileSource source, string[] files)
        {
            return DeleteFile(files.Select(p => new RequestDeleteFile(deviceId, p, source)).ToArray());
        }

        public Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(RequestDeleteFile[] files)
        {
            return Task.Factory.StartNew(() => DeleteFile(files));
        }

        public Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(string userName, string[] files)
        {
            return Task.Factory.StartNew(() => DeleteFile(userName, files));
        }

        public Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(int deviceId, FileSource source, string[] files)
        {
            return Task.Factory.StartNew(() => DeleteFile(deviceId, source, files));
        }

        #endregion

        #region Получение последних значений счетчиков, температуры, уровней

        public virtual IEnumerable<ResponseLastValue> GetLastCounters(params RequestLastValue[] devices)
        {
            return new ResponseLastValue[] { };
        }
        public Task<IEnumerable<ResponseLastValue>> GetLastCountersAsync(params RequestLastValue[] devices)
        {
            return Task.Factory.StartNew(() => GetLastCounters(devices));
        }

        public virtual IEnumerable<ResponseLastValue> GetLastTemp(params RequestLastValue[] devices)
        {
            return new ResponseLastValue[] { };
        }
        public Task<IEnumerable<ResponseLastValue>> GetLastTempAsync(params RequestLastValue[] devices)
        {
            return Task.Factory.StartNew(() => GetLastTemp(devices));
        }

        public virtual IEnumerable<ResponseLastValue> GetLastLevels(params RequestLastValue[] devices)
        {
            return new ResponseLastValue[] { };
        }
        public Task<IEnumerable<ResponseLastValue>> GetLastLevelsAsync(params RequestLastValue[] devices)
        {
            return Task.Factory.StartNew(() => GetLastLevels(devices));
        }

        #endregion

        #region Работа с пользователями

        IEnumerable<string> IDataLoader.GetUsers()
        {
            return new string[] { };
        }
        Task<IEnumerable<string>> IDataLoader.GetUsersAsync()
        {
            return null;
        }

        IEnumerable<ResponseUser> IDataLoader.GetUser(params string[] users)
        {
            return new ResponseUser[] { };
        }
        Task<IEnumerable<ResponseUser>> IDataLoader.GetUserAsync(params string[] users)
        {
            return null;
        }


        Dictionary<string, bool> IDataLoader.UpdateUser(params ResponseUser[] users)
        {
            return new Dictionary<string, bool>();
        }

        Dictionary<string, bool> IDataLoader.AddUser(params ResponseUser[] users)
        {
            return new Dictionary<string, bool>();
        }

        Dictionary<string, bool> IDataLoader.DeleteUser(params string[] users)
        {
            return new Dictionary<string, bool>();
        }

        #endregion

        #region Загрузка версии сервера


        /// <summary>
        /// Получение версии сервера (для HTTP, HTTPS - 0.0.0.0)
        /// </summary>
        /// <returns>Версия приложения сервера</returns>
        public Version GetServerVersion()
        {
            return new Version(0, 0, 0, 0);
        }
        Task<Version> IDataLoader.GetServerVersionAsync()
        {
            return Task.Factory.StartNew(() => GetServerVersion(), TaskCreationOptions.LongRunning);

        }



        #endregion

        #region Работа с видеофайлами и камерами






        #region Фотографирование


        PhotoRequestResult IDataLoader.PhotoRequestCreate(int deviceId, DateTime UTCFrom, DateTime UTCTo, CameraType cameraType)
        {
            return new PhotoRequestResult();
        }

        public PhotoRequestResult PhotoRequestChange(PhotoRequestResult r, PhotoRequestType status)
        {
            return new PhotoRequestResult();
        }

        PhotoRequestResult IDataLoader.PhotoMake(int deviceId, int cameraId, CameraType cameraType)
        {
            return null;
        }

        Task<PhotoRequestResult> IDataLoader.PhotoMakeAsync(int deviceId, int cameraId, CameraType cameraType)
        {
            return null;
        }

        public Task<PhotoRequestResult> PhotoRequestChangeAsync(PhotoRequestResult r, PhotoRequestType status)
        {
            return Task.Factory.StartNew(() => PhotoRequestChange(r, status), TaskCreationOptions.LongRunning);
        }





        #endregion

        #endregion

        #region Работа с атрибутами пользователя

        /// <summary>
        /// Загрузка списка атрибутов
        /// </summary>
        public Dictionary<string, UserAttributeValue> GetAttrList(string userName)
        {
            return new Dictionary<string, UserAttributeValue>();
        }
        /// <summary>
        /// Загрузка атрибутов атрибутов
        /// </summary>
        public Dictionary<string, UserAttributeValue> GetAttrValues(string userName, params string[] attrNames)
        {
            return new Dictionary<string, UserAttributeValue>();
        }
        /// <summary>
        /// Отправка списка атрибутов
        /// </summary>
        public string[] SetAttrValues(string userName, Dictionary<string, string> attrValues)
        {
            return new string[] { };
        }

        /// <summary>
        /// Удаление атрибутов
        /// </summary>
        public string[] DeleteAttrs(string userName, params string[] attrNames)
        {
            return new string[] { };
        }

        /// <summary>
        /// Загрузка списка атрибутов
        /// </summary>
        Task<Dictionary<string, UserAttributeValue>> IDataLoader.GetAttrListAsync(string userName)
        {
            return Task.Factory.StartNew(() => GetAttrList(userName), TaskCreationOptions.LongRunning);
        }
        /// <summary>
        /// Загрузка атрибутов
        /// </summary>
        Task<Dictionary<string, UserAttributeValue>> IDataLoader.GetAttrValuesAsync(string userName, params string[] attrNames)
        {
            return Task.Factory.StartNew(() => GetAttrValues(userName, attrNames), TaskCreationOptions.LongRunning);
        }
        /// <summary>
        /// Отправка атрибутов
        /// </summary>
        Task<string[]> IDataLoader.SetAttrValuesAsync(string userName, Dictionary<string, string> attrValues)
        {
            return Task.Factory.StartNew(() => SetAttrValues(userName, attrValues), TaskCreationOptions.LongRunning);
        }
        /// <summary>
        /// Удаление атрибутов
        /// </summary>
        Task<string[]> IDataLoader.DeleteAttrsAsync(string userName, params string[] attrNames)
        {
            return Task.Factory.StartNew(() => DeleteAttrs(userName, attrNames), TaskCreationOptions.LongRunning);
        }

        #endregion

        #endregion



        #region GetData implementation


        /// <summary>
        /// Holds one parsed listing entry: the link text as Name and the leading size as Length in
        /// bytes.
        /// </summary>
        private class GetDataItem
        {
            public string Name;
            public int Length;

            public override string ToString()
            {
                // Gives entries a readable form such as "0000042-ABC.bin: 1500" when inspected.
                return Name + ": " + Length;
            }
        }


        #endregion


    }
}
