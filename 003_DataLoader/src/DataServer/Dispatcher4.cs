/*
 * Serves authenticated binary requests: it streams device data files by date and byte range, reads
 * and writes files in a per-user file store, and lists or describes users for administrators.
 * processUnknownRequest reads a user name and a 20-byte password hash, checks them with the
 * UserValidator built in the constructor, stores the result in peer.User and then dispatches on
 * the request type. Each handler reads a count and fixed-layout records from the BinaryReader and
 * collects reply descriptors and data blocks in two MemoryStreams. It then sends one message: an
 * int total length, a UInt16 type, an int field, an int count, the descriptors and then the data.
 * Data requests choose which file and byte range to send through findDataFile, which compares the
 * client's last file and length with the files on disk.
 */
namespace DataServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using DataLoader;
    using NLog;

    /// <summary>
    /// Credentials are read and checked on every call to processUnknownRequest, and peer.User is
    /// overwritten each time, so a connection's user is whatever the latest such request proved.
    /// </summary>
    public sealed class Dispatcher4 : Dispatcher3
    {
        /// <summary>
        /// Supplies the bytes of a data file range for full data requests; header-only requests
        /// never call it.
        /// </summary>
        private readonly IDataInterceptor dataInterceptor;
        /// <summary>
        /// Kept from the constructor; within this class they are only handed to the UserValidator.
        /// </summary>
        private readonly byte[] globalPassHash;
        private readonly string globalUserName;
        /// <summary>
        /// Group 2 captures the six digits after the first dash, so "0000042-123456" yields
        /// "123456"; a name that does not match yields an empty string.
        /// </summary>
        private static readonly Regex rxFILENAME = new Regex(@"(\d+)-(\d{6})", RegexOptions.None);

        public Dispatcher4(int port, string DBFPath, string UsersPath,
            string DataPath, IDataInterceptor dataInterceptor, string globalUserName, byte[] globalUserPassHash, Logger logger) :
            base(port, DBFPath, DataPath, logger)
        {
            this.globalPassHash = globalUserPassHash;
            this.globalUserName = globalUserName;
            // Validator is inherited, and every method here casts it to IUserValidator, so
            // whatever is assigned must implement that interface.
            this.Validator = new UserValidator(globalUserName, globalUserPassHash, UsersPath, DBFPath, logger);
            this.dataInterceptor = dataInterceptor;
        }

        /// <summary>
        /// Authenticates the request, then routes it to a handler; the handler reads the rest of
        /// br.
        /// </summary>
        protected override void processUnknownRequest(int rType, BinaryReader br, PeerStateDispatcher peer)
        {
            var clientUserName = OtherExtenders.ReadUserName(br);
            // The hash is a fixed 20 bytes read right after the user name; nothing else of the
            // body is read before validation.
            var userPassHash = br.ReadBytes(20);

            var validUser = ((IUserValidator)Validator).Validate(clientUserName, userPassHash);

            // Three outcomes are refused: unknown user, disabled user, or wrong password; the log
            // text names the first that applies in the order not found, bad password, disabled.
            if (validUser == null || !validUser.State || !validUser.PassValid)
            {
                logger.Warn("{0}\tAccess denied [0x{3}]: {1} => {2}", peer, clientUserName,
                    validUser == null ? "user not found" : !validUser.PassValid ? "password invalid" : !validUser.State ? "user disabled" : "",
                    rType.ToString("X"));

                // Error replies are 14 bytes in total, and the leading int counts itself: 4 length
                // + 2 type + 4 zero + 2 error code + 2 flag. An enabled user with a wrong
                // password, or an unknown user, gets AuthError; a disabled user gets AccessDenied.
                this.Send(peer, Extenders.Combine(BitConverter.GetBytes(14), BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.ERROR),
                    BitConverter.GetBytes(0), BitConverter.GetBytes((UInt16)(validUser == null || validUser.State ? ServerErrorCode.AuthError : ServerErrorCode.AccessDenied)),
                    BitConverter.GetBytes((UInt16)0))); //server flag
                return;
            }
            // Must be set before dispatch because the handlers read peer.User for rights, devices
            // and file paths.
            peer.User = validUser;
            switch ((DataLoader.Version4.ServerRequestType)(UInt16)rType)
            {
                case DataLoader.Version4.ServerRequestType.HeaderRequest				    :
				case DataLoader.Version4.ServerRequestType.DataRequest					    :
					// Both request types share one handler; the bool tells it whether to send only
					// headers.
					this.processGetData(rType == (int)DataLoader.Version4.ServerRequestType.HeaderRequest, br, peer);
					break;
				case DataLoader.Version4.ServerRequestType.GetFileForUser			        :
					this.processGetFileForUser(br, peer);
					break;				
                case DataLoader.Version4.ServerRequestType.GetFile				            :
					this.processGetFile(br, peer);
					break;
				case DataLoader.Version4.ServerRequestType.PutFile				            :
					this.processPutFile(br, peer);
					break;
                case DataLoader.Version4.ServerRequestType.UserOperation:
                    this.processUserOperation(br, peer);
                    break;
	            // Unknown types and PhotoRequest get a 14-byte RequestCorrupted reply that echoes
	            // rType, and the request body is left unread.
	            default                                                                     :
                case DataLoader.Version4.ServerRequestType.PhotoRequest                     :
                    Send(peer, Extenders.Combine(BitConverter.GetBytes(14), BitConverter.GetBytes((UInt16)rType),
                        BitConverter.GetBytes(0), BitConverter.GetBytes((UInt16)ServerErrorCode.RequestCorrupted), BitConverter.GetBytes((UInt16)0))); //server flag)
                    return;
            }
        }
        /// <summary>
        /// Stores uploaded files in each target user's FilesPath and replies with a descriptor for
        /// every file that was written.
        /// </summary>
        private void processPutFile(BinaryReader br, PeerStateDispatcher peer)
        {
            var requestCount = br.ReadInt32();
            if (requestCount <= 0) return;
            // Only the headers are read here; the file contents follow after all headers, in the
            // same order. Each loop step must therefore consume exactly Length bytes, even for
            // skipped items, or later files would be read from the wrong position.
            var requests = FileRequest.Read(br, requestCount, true);

            var putInfoMap = new MemoryStream();
            var putSuccessCount = 0;

            for (int i = 0; i < requestCount; i++)
            {
                // Names that fail IsValidRelativePath are skipped before they are joined to
                // FilesPath.
                if (!StringHelpers.IsValidRelativePath(requests[i].FileName))
                {
                    logger.Warn("{0}\tPutFile [{1}/{2}]: File {3} ({4}) have invalid name, skip", peer, i + 1, requestCount, requests[i].FileName, requests[i].UserName);
                    if (requests[i].Length > 0) br.ReadBytes(requests[i].Length);
                    continue;
                }

                // An empty user name means the caller; naming another user works only for
                // administrators.
                var user = this.findUser(requests[i].UserName, peer);

                if (user == null)
                {
                    logger.Warn("{0}\tPutFile [{1}/{2}]: File {3} ({4}) have invalid user (not found or not allowed), skip", peer, i + 1, requestCount, requests[i].FileName, requests[i].UserName);
                    if (requests[i].Length > 0) br.ReadBytes(requests[i].Length);
                    continue;
                }

                // The target folder is created on first upload.
                if (!Directory.Exists(user.FilesPath)) Directory.CreateDirectory(user.FilesPath);
                try
                {
                    string fName = Path.Combine(user.FilesPath, requests[i].FileName);
                    // The flag is true when the file already existed, and the log line then says
                    // "overwritten".
                    bool isNewFile = File.Exists(fName);
                    // The whole file is replaced with the uploaded bytes; the request's Offset is
                    // not used for the write and is only echoed back.
                    File.WriteAllBytes(fName, br.ReadBytes(requests[i].Length));
                    logger.Info("{0}\tPutFile [{1}/{2}]: File {3} ({4}) {6}written ({5} bytes)", peer, i + 1, requestCount, requests[i].FileName, requests[i].UserName, requests[i].Length, isNewFile ? "over" : "");

                    var hash = OtherExtenders.getFileHash(new FileInfo(fName));

                    // Converts the name to UTF-16 little-endian bytes, two per character.
                    var userResponse = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(requests[i].UserName));
                    var fileResponse = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(requests[i].FileName));
                    // The file name field is fixed at 256 bytes: shorter names are zero-padded and
                    // names over 128 characters are cut.
                    Array.Resize(ref fileResponse, 256);
                    // Record size is 4 + 2 + U + 256 + 4 + 4 + 2 = 272 + U, where U is the user
                    // name byte count; a two-character name gives U = 4 and 276.
                    var responseTotal = Extenders.Combine(BitConverter.GetBytes(272 + userResponse.Length), BitConverter.GetBytes((UInt16)userResponse.Length), userResponse, fileResponse, BitConverter.GetBytes(requests[i].Offset), BitConverter.GetBytes(requests[i].Length), BitConverter.GetBytes((UInt16)requests[i].Flags));

                    putInfoMap.Write(responseTotal, 0, responseTotal.Length);
                    putSuccessCount++;
                }
                catch (Exception e)
                {
                    logger.Warn("{0}\tPutFile [{1}/{2}]: File {3} ({4}) write error: {5}", peer, i + 1, requestCount, requests[i].FileName, requests[i].UserName, e.Message);
                }
            }

            // The 14 covers the header: 4 length + 2 type + 4 zero + 4 count. The count is the
            // number of files written, not the number requested, so it matches the records in
            // putInfoMap.
            this.Send(peer, Extenders.Combine(BitConverter.GetBytes(14 + (int)putInfoMap.Length),
                BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.PutFile),
                BitConverter.GetBytes(0), BitConverter.GetBytes(putSuccessCount), putInfoMap.ToArray()));
        }
        /// <summary>
        /// Runs user list and settings queries for administrators and echoes every record back,
        /// with query results appended as data blocks.
        /// </summary>
        private void processUserOperation(BinaryReader br, PeerStateDispatcher peer)
        {
            var reqCount = br.ReadInt32();
            if (reqCount <= 0)
                return;

            // Checked after the count is read, so a non-admin gets AccessDenied and the remaining
            // records stay unread.
            if (!peer.User.IsAdmin)
            {
                this.Send(peer, Extenders.Combine(BitConverter.GetBytes(14), BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.UserOperation),
                        BitConverter.GetBytes(0), BitConverter.GetBytes((UInt16)ServerErrorCode.AccessDenied), BitConverter.GetBytes((UInt16)0))); //server flag
                return;
            }

            var requests = new UserOperationRequest[reqCount];

            for (var i = 0; i < reqCount; i++)
            {
                // The record length is read only to advance the stream; the fields after it have a
                // fixed layout: 1 + name + 20 + 4 + 4 + 168 + 4 + 4 bytes.
                var reqLength = br.ReadInt32();
                var r = new UserOperationRequest();
                r.opType = (UserOperationType)br.ReadByte();
                r.UserName = OtherExtenders.ReadUserName(br);
                r.UserPassHash = br.ReadBytes(20);
                r.dtFrom = br.ReadInt32();
                r.dtTo = br.ReadInt32();
                r.WeekSchedule = br.ReadBytes(168);
                r.Rights = (UserRights)br.ReadInt32();
                r.DataLength = br.ReadInt32();
                requests[i] = r;
            }

            // All records are parsed before any is processed. Only GetList and GetSettings change
            // a request; any other operation type is sent back as it was read.
            for (var i = 0; i < reqCount; i++)
            {
                switch (requests[i].opType)
                {
                    case UserOperationType.GetList:
                        requests[i] = this.processUserOperation_List(requests[i]);
                        break;
                    case UserOperationType.GetSettings:
                        requests[i] = this.processUserOperation_GetSettings(requests[i]);
                        break;
                }
            }

            var srvDataUser = new MemoryStream();
            var srvDataData = new MemoryStream();

            foreach (var r in requests)
            {
                // A missing user name is encoded as an empty field.
                var user = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(r.UserName ?? ""));

                // Record size is 4 + 1 + 2 + 2 + U + 20 + 4 + 4 + 168 + 4 + 4 = 213 + U, where U
                // is the UTF-16 byte count of the user name.
                var responseTotal = Extenders.Combine(BitConverter.GetBytes(213 + user.Length),
                    new byte[] { (byte)r.opType },
                    BitConverter.GetBytes((UInt16)0), // srvflags
                    BitConverter.GetBytes((UInt16)user.Length),
                    user,
                    r.UserPassHash,
                    BitConverter.GetBytes(r.dtFrom),
                    BitConverter.GetBytes(r.dtTo),
                    r.WeekSchedule,
                    BitConverter.GetBytes((int)r.Rights),
                    BitConverter.GetBytes(r.DataLength)
                    );
                srvDataUser.Write(responseTotal, 0, responseTotal.Length);
                // Data blocks go after all records, in the same order, and each record's
                // DataLength tells the client where its block ends.
                if(r.Data != null)
                    srvDataData.Write(r.Data, 0, r.Data.Length);
            }

            // Unlike the other handlers, the third header field carries the caller's rights
            // instead of zero.
            this.Send(peer,
                Extenders.Combine(
                    BitConverter.GetBytes(14 + (int)srvDataUser.Length + (int)srvDataData.Length),
                    BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.UserOperation),
                    BitConverter.GetBytes((int)peer.User.Rights),
                    BitConverter.GetBytes(requests.Length),
                    //actual data
                    srvDataUser.ToArray(),
                    srvDataData.ToArray()
                ));
        }
        /// <summary>
        /// Builds a CRLF-terminated list of full logins for every user reachable from the
        /// validator's users, as UTF-16 bytes.
        /// </summary>
        private UserOperationRequest processUserOperation_List(UserOperationRequest r)
        {
			var list = new List<ServerUser>();
			IUserValidator validator = (IUserValidator)Validator;
            foreach (var user in validator.GetUsers().ToList())
                readAllUsers(user, list);

            // Every login, including the last, is followed by CRLF: users "a" and "b" give
            // "a\r\nb\r\n". An empty list gives an empty string, because Aggregate would throw on
            // an empty sequence.
            var list_str = list.Any() ? list.Select(p => p.LoginFull + "\r\n").Aggregate((acc, sel) => acc + sel) : "";
            r.Data = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(list_str));
            r.DataLength = r.Data.Length;
            return r;
		}

        /// <summary>
        /// Depth-first walk that adds a user before its children; each child is looked up again by
        /// FullName through the validator, so the list holds the validator's objects.
        /// </summary>
        private void readAllUsers(ServerUser user, List<ServerUser> target)
        {
            target.Add(user);
			var validator = (IUserValidator)Validator;
            foreach (var u in user.ChildUsers)
                readAllUsers(validator.FindUser(u.FullName), target);
        }

        /// <summary>
        /// Fills the request with the stored hash, rights, validity window and device IDs of the
        /// named user.
        /// </summary>
        private UserOperationRequest processUserOperation_GetSettings(UserOperationRequest r)
        {
            var user = ((IUserValidator)Validator).FindUser(r.UserName);
            // An unknown user leaves the request as it was read, so the client sees its own values
            // echoed.
            if (user == null)
                return r;
            r.UserPassHash = user.PassHash;
            r.Rights = user.Rights;
            // Times are whole seconds since ServerUser.DT_FROM, truncated to int; a missing bound
            // becomes 0, and a time 90.5 seconds after DT_FROM becomes 90.
            r.dtFrom = (int)(user.ValidFrom?.Subtract(ServerUser.DT_FROM).TotalSeconds ?? 0);
            r.dtTo = (int)(user.ValidTo?.Subtract(ServerUser.DT_FROM).TotalSeconds ?? 0);
            // Device keys are concatenated in the dictionary's enumeration order, each turned into
            // bytes with BitConverter.GetBytes, and DataLength is set to the total.
            r.Data = Extenders.Combine(user.Devices.Keys.Select(BitConverter.GetBytes).ToArray());
            r.DataLength = r.Data.Length;
            return r;
        }

        /// <summary>
        /// Returns files from the caller's own store; these requests carry no user name.
        /// </summary>
        private void processGetFile(BinaryReader br, PeerStateDispatcher peer)
        {
            var requestCount = br.ReadInt32();
            if (requestCount <= 0) return;
            var requests = FileRequest.Read(br, requestCount, false);
            // processGetFileRequest gives every request a non-null Data, an empty array on
            // failure, so the filter on the next line keeps all of them and failed requests are
            // returned with length 0.
            for (int i = 0; i < requestCount; i++) this.processGetFileRequest(requests[i], peer.User);
            requests = requests.Where(p => p.Data != null).ToArray();

            var srvInfoStream = new MemoryStream();
            var srvDataStream = new MemoryStream();

            for (int i = 0; i < requests.Length; i++)
            {
                var file = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(requests[i].FileName));
                Array.Resize(ref file, 256);
                // Record size is 4 + 256 + 4 + 4 + 2 = 270, written as 14 + 256; the client's
                // Offset is echoed even though Data holds the whole file.
                var responseTotal = Extenders.Combine(BitConverter.GetBytes(14 + 256),
                    file, BitConverter.GetBytes(requests[i].Offset), BitConverter.GetBytes(requests[i].Length), BitConverter.GetBytes((UInt16)0));

                srvInfoStream.Write(responseTotal, 0, responseTotal.Length);
                // Data blocks follow the records in the same order, and the client splits them by
                // each record's Length.
                srvDataStream.Write(requests[i].Data, 0, requests[i].Length);
                logger.Info("{0}\tGetFile [{1}/{2}]: File {3} ({4}), {5} bytes", peer, i + 1, requests.Length, requests[i].FileName, requests[i].UserName, requests[i].Length);
            }

            this.Send(peer, Extenders.Combine(BitConverter.GetBytes(14 + (int)srvInfoStream.Length + (int)srvDataStream.Length),
                                                     BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.GetFile),
                                                     BitConverter.GetBytes(0),
                                                     BitConverter.GetBytes(requests.Length),
                                                     srvInfoStream.ToArray(), srvDataStream.ToArray()));
        }
        /// <summary>
        /// Like processGetFile, except that each request names its user, resolved through findUser,
        /// and the reply record carries that name.
        /// </summary>
        private void processGetFileForUser(BinaryReader br, PeerStateDispatcher peer)
        {
            var requestCount = br.ReadInt32();
            if (requestCount <= 0) return;
            var requests = FileRequest.Read(br, requestCount, true);

            for (int i = 0; i < requestCount; i++)
            {
                // A user refused by findUser gets an empty result rather than an error.
                this.processGetFileRequest(requests[i], this.findUser(requests[i].UserName, peer));
            }
            requests = requests.Where(p => p.Data != null).ToArray();

            var srvInfoStream = new MemoryStream();
            var srvDataStream = new MemoryStream();

            for (int i = 0; i < requests.Length; i++)
            {
                var file = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(requests[i].FileName));
                Array.Resize(ref file, 256);
                var user = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(requests[i].UserName));
                // Record size is 4 + 2 + U + 256 + 4 + 4 + 2 = 272 + U, written as 14 + 256 + 2 +
                // U.
                var responseTotal = Extenders.Combine(BitConverter.GetBytes(14 + 256 + 2 + user.Length),
                    BitConverter.GetBytes((UInt16)user.Length), user,
                    file, BitConverter.GetBytes(requests[i].Offset), BitConverter.GetBytes(requests[i].Length), BitConverter.GetBytes((UInt16)0));

                srvInfoStream.Write(responseTotal, 0, responseTotal.Length);
                srvDataStream.Write(requests[i].Data, 0, requests[i].Length);
                logger.Info("{0}\tGetFile [{1}/{2}]: File {3} ({4}), {5} bytes", peer, i + 1, requests.Length, requests[i].FileName, requests[i].UserName, requests[i].Length);
            }

            this.Send(peer, Extenders.Combine(BitConverter.GetBytes(14 + (int)srvInfoStream.Length + (int)srvDataStream.Length),
                                                     BitConverter.GetBytes((UInt16)DataLoader.Version4.ServerRequestType.GetFileForUser),
                                                     BitConverter.GetBytes(0),
                                                     BitConverter.GetBytes(requests.Length),
                                                     srvInfoStream.ToArray(), srvDataStream.ToArray()));
        }

        /// <summary>
        /// Пользователь запроса файлов: пустое имя - текущий пользователь; папку другого пользователя - только администратору
        /// </summary>
        private ServerUser findUser(string userName, PeerStateDispatcher peer)
        {
            if (string.IsNullOrEmpty(userName))
                return peer.User;
            // The comparison ignores case, so a non-admin may name itself in any letter case; that
            // user is then looked up through the validator rather than taken from peer.User. For
            // an admin, an unknown name makes FindUser's result the answer, and callers treat null
            // as not allowed.
            if (!peer.User.IsAdmin && string.Compare(userName, peer.User.LoginFull, true) != 0)
                return null;
            return ((IUserValidator)Validator).FindUser(userName);
        }

        /// <summary>
        /// Puts the reply bytes for one request into req.Data and req.Length. Two names, "devlist"
        /// and "filelist" in any case, are generated lists; any other name is read from the user's
        /// folder.
        /// </summary>
        private bool processGetFileRequest(FileRequest req, ServerUser forUser)
        {
            if (forUser == null)
            {
                req.Data = new byte[0];
                req.Length = 0;
                return false;
            }

            if (string.Compare(req.FileName, "devlist", true) == 0)
            {
                // Device IDs are sorted and printed as seven zero-padded digits, joined by CRLF
                // with no trailing one: devices 42 and 7 give "0000007\r\n0000042".
                var dev_list = forUser.UserDevices.Any() ? forUser.UserDevices.OrderBy(p => p).Select(p => p.ToString("D7")).Aggregate((acc, sel) => acc + "\r\n" + sel) : "";
                // This list uses Encoding.Default, while filelist is converted to UTF-16.
                req.Data = Encoding.Default.GetBytes(dev_list);
                req.Offset = 0;
                req.Length = req.Data.Length;
                return true;
            }
			else if (string.Compare(req.FileName, "filelist", true) == 0)
			{
				if (string.IsNullOrEmpty(forUser.FilesPath) || !Directory.Exists(forUser.FilesPath))
				{
					req.Data = new byte[0];
					req.Length = 0;
					return false;
				}

				// The +1 also drops the separator after FilesPath: with FilesPath "D:\f" (4
				// characters), "D:\f\a\b.txt" becomes "a\b.txt".
				var filePathLength = forUser.FilesPath.Length + 1;
				var fileProps = Directory.EnumerateFiles(forUser.FilesPath, "*.*", SearchOption.AllDirectories);
				var file_list = fileProps.Any() ? fileProps.Select(p =>
				{
					var fi = new FileInfo(p);
					// One line per file, recursively: relative path, last write time in UTC as
					// ddMMyyHHmmss, size in bytes, file hash and the owner's full login, separated
					// by colons.
					return string.Format("{0}:{1}:{2}:{3}:{4}", p.Substring(filePathLength, p.Length - filePathLength),
						fi.LastWriteTimeUtc.ToString("ddMMyyHHmmss"), fi.Length, OtherExtenders.getFileHash(fi), forUser.LoginFull);
				}).Aggregate((acc, sel) => acc + "\r\n" + sel) : "";

				req.Data = Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(file_list));
				req.Length = req.Data.Length;
				return true;
			}
            else
            {
                // Reads the whole file whatever req.Offset says; Offset is passed back unchanged.
                var fullPath = Path.Combine(forUser.FilesPath, req.FileName);
                if (string.IsNullOrEmpty(forUser.FilesPath) || !Directory.Exists(forUser.FilesPath) || !StringHelpers.IsValidRelativePath(req.FileName) || !File.Exists(fullPath))
                {
                    req.Data = new byte[0];
                    req.Length = 0;
                    return false;
                }
                req.Data = File.ReadAllBytes(fullPath);
                req.Length = req.Data.Length;
            }
            return true;
        }

        /// <summary>
        /// Answers device data requests: for each device the caller may read, it picks a file and
        /// byte range, then sends headers only or headers plus data.
        /// </summary>
        protected override void processGetData(bool isOnlyHeaders, BinaryReader br, PeerStateDispatcher peer)
        {
            var reqCount = br.ReadInt32();
            if (reqCount <= 0)
                return;

            var requests = new GetDataRequest[reqCount];
            logger.Debug("{0}\tGetData: fetch headers", peer);
            for (var i = 0; i < reqCount; i++)
            {
                var r = new GetDataRequest();
                // The record length is read only to advance; each record is 4 + 4 + 6 + 4 bytes.
                var reqLength = br.ReadInt32();
                r.ID = br.ReadInt32();
                // The six-byte file name is cut at NUL padding, and any '?' characters are
                // removed.
                r.LastFileName = Encoding.Default.GetString(br.ReadBytes(6)).Trim('\0').Replace("?", "");
                r.ClientLength = br.ReadInt32();
                logger.Debug("{0}\tGetData[{1}/{2}]: {3}/{4}", peer, i + 1, reqCount, r.LastFileName, r.ClientLength);
                requests[i] = r;
            }

            logger.Debug("{0}\tGetData: process requests", peer);
            foreach (var j in requests)
            {
				var dir = Path.Combine(DataPath, j.ID.ToString("D7"));

                // Three checks skip a device: it is not in the user's Devices, it is listed in
                // DevicesBilling, or it has no folder. A skipped request keeps Data null and is
                // dropped by the filter below.
                if (!peer.User.Devices.ContainsKey(j.ID))
                {
                    logger.Warn("{0}\tGetData[{1}]: not allowed, skip request", peer, j.ID);
                    continue;
                }

                if(peer.User.DevicesBilling.ContainsKey(j.ID))
                {
                    logger.Warn("{0}\tGetData[{1}] disabled by billing, skip request", peer, j.ID);
                    continue;                    
                }

                if (!Directory.Exists(dir))
                {
                    logger.Debug("{0}\tGetData[{1}] don't have any data, skip request", peer, j.ID);
                    continue;
                }

                // Files named "<ID in 7 digits>-*.*bin" are sorted by full path. Since all share
                // the folder and prefix, this orders them by the six digits that findDataFile
                // compares.
                var dataFile = this.findDataFile(Directory.EnumerateFiles(dir, j.ID.ToString("D7") + "-*.*bin").OrderBy(p => p).Select(p => new DataFileItem(p)).ToArray(),
                                             j.ID, peer, j.LastFileName, j.ClientLength);

                if (dataFile == null)
                {
                    logger.Debug("{0}\tGetData[{1}] no files found, skip request", peer, j.ID);
                    continue;
                }
                // The request object is reused for the reply: LastFileName becomes the chosen
                // file, converted back with the same swapYD used on input, and ClientLength
                // becomes the offset where the sent bytes start.
                j.LastFileName = StringHelpers.swapYD(dataFile.YMD);
                j.ClientLength = dataFile.Offs;
                // MoreFilesExists tells the client that later files remain; IsSBIN marks a ".sbin"
                // file, matched in any case.
                j.Flags = (dataFile.MoreFileExists ? ServerFlags.MoreFilesExists : 0) | (Path.GetExtension(dataFile.FileName).ToLower() == ".sbin" ? ServerFlags.IsSBIN : 0);
                if (isOnlyHeaders)
                {
                    j.Data = new byte[0];
                    // In a header-only reply, ServerLength is the whole file size, not the size of
                    // the range that would be sent.
                    j.ServerLength = (int)new FileInfo(dataFile.FileName).Length;
                    continue;
                }
                
                // ServerLength is the range length asked of the interceptor, while the data block
                // written below is whatever bytes it returned.
                j.Data = dataInterceptor.GetData(peer.User, j.ID, dataFile.FileName, dataFile.Offs, dataFile.Length);
                j.ServerLength = dataFile.Length;
            }

            var srvInfoStream = new MemoryStream();
            var srvDataStream = new MemoryStream();
            var srvInfo = new BinaryWriter(srvInfoStream);

            requests = requests.Where(p => p.Data != null).ToArray();

            logger.Debug("{0}\tGetData: prepare response [{1}]", peer, requests.Length);
            foreach (var j in requests)
            {
                // Record layout: header size constant, ID, 6-byte name, start offset, length and a
                // UInt16 flag set.
                srvInfo.Write(DataLoader.Version4.Consts.RESPONSE_HEADER_DATA_SIZE);
                srvInfo.Write(j.ID);
                var lastFileNameBytes = Encoding.Default.GetBytes(j.LastFileName);
                // Pads with zeros or cuts to exactly six bytes.
                Array.Resize(ref lastFileNameBytes, 6);
                srvInfo.Write(lastFileNameBytes, 0, 6);
                srvInfo.Write(j.ClientLength);
                srvInfo.Write(j.ServerLength);
                srvInfo.Write((ushort)j.Flags);
                if (j.Data.Length > 0)
                    srvDataStream.Write(j.Data, 0, j.Data.Length);
            }

            var response = Extenders.Combine(BitConverter.GetBytes(14 + (int)srvInfoStream.Length + (int)srvDataStream.Length), //размер полного ответа 
                    //Тип ответа (7 - только заголовки файлов, 8 - заголовки и файлы)
                    BitConverter.GetBytes((UInt16)(isOnlyHeaders ? DataLoader.Version4.ServerRequestType.HeaderRequest : DataLoader.Version4.ServerRequestType.DataRequest)),
                    BitConverter.GetBytes(0),
                    BitConverter.GetBytes(requests.Length),
                    //Массив описаний запрошенных файлов
                    srvInfoStream.ToArray(),
                    //Данные файлов в соответсвии с полученными смещениями. 
                    srvDataStream.ToArray());

            logger.Debug("{0}\tGetData: send response [{1}]: {2} + {3} => ~{4} bytes", peer, requests.Length, srvInfoStream.Length, srvDataStream.Length, response.Length);
            Send(peer, response);
        }
        /// <summary>
        /// Picks the file and byte range to send, given the client's last file name (in the
        /// client's date order) and how many bytes of it the client already has; null means nothing
        /// to send.
        /// </summary>
        private Dispatcher4.FindDataFileResult findDataFile(Dispatcher4.DataFileItem[] dataFiles, int ID, PeerStateDispatcher peer, string remoteFileDMY, int remoteFileLength)
        {
            var remoteFileYMD = StringHelpers.swapYD(remoteFileDMY);
            // An empty or unreadable name becomes "000000", so the search below starts from the
            // earliest file.
            if (string.IsNullOrEmpty(remoteFileYMD) || remoteFileYMD.IndexOf('?') >= 0) remoteFileYMD = "000000";

            logger.Debug("{0}\tGetData[{1}]: cFile={2}, cLength={3}", peer, ID, remoteFileYMD, remoteFileLength);
            // Relies on dataFiles being in ascending YMD order: this is the client's file if it
            // exists, otherwise the next later one.
            var dataFile = dataFiles.FirstOrDefault(p => string.Compare(p.YMD, remoteFileYMD) >= 0);
            //если файл отсутствует - передача следующих невозможных
            if (dataFile == null) return null;

            //длина локально файла
            var localFileLength = new FileInfo(dataFile.FullName).Length;

            //клиент прислал файл, который соответсвует имени
            if (dataFile.YMD == remoteFileYMD)
            {
                // For example, if the client holds 100 bytes of file X and X is now 150 bytes,
                // diff is 50 and the tail from offset 100 is sent.
                var diff = (int)(localFileLength - remoteFileLength);
                //логическая ошибка - длина локально файла меньше длины переданного
                if (diff < 0)
                {
                    logger.Warn("{0}\tGetData[{1}]: cFile={2}, cLength={3} => client file length > local file length [{4}/{5}]", peer, ID, remoteFileYMD, remoteFileLength,
                        Path.GetFileName(dataFile.FullName), localFileLength);
                    return null;
                }
                if (diff > 0)
                {
                    // The offset localFileLength - diff equals remoteFileLength, so the client
                    // receives exactly the bytes it lacks.
                    var fr = new FindDataFileResult(dataFile.FullName, (int)(localFileLength - diff), diff);
                    fr.IsNewFile = false;
                    fr.MoreFileExists = dataFiles.Any(p => string.Compare(p.YMD, dataFile.YMD) > 0);
                    logger.Debug("{0}\tGetData[{1}]: cFile={2}, cLength={3} => localFile={4}, diff={5}, moreFiles={6}, isNewFile={7}", peer, ID, remoteFileYMD, remoteFileLength,
                        Path.GetFileName(fr.FileName), fr.Length, fr.MoreFileExists, fr.IsNewFile);
                    return fr;
                }
                // diff is 0, so the client has all of this file; the next later file is sent whole
                // from offset 0.
                string ymd = dataFile.YMD;
                dataFile = dataFiles.FirstOrDefault(p => string.Compare(p.YMD, ymd) > 0);
                if (dataFile != null)
                {
                    var fr = new FindDataFileResult(dataFile.FullName, 0, (int)new FileInfo(dataFile.FullName).Length);
                    fr.IsNewFile = true;
                    fr.MoreFileExists = dataFiles.Any(p => string.Compare(p.YMD, dataFile.YMD) > 0);
                    logger.Debug("{0}\tGetData[{1}]: cFile={2}, cLength={3} => localFile={4}, diff={5}, moreFiles={6}, isNewFile={7}", peer, ID, remoteFileYMD, remoteFileLength,
                        Path.GetFileName(fr.FileName), fr.Length, fr.MoreFileExists, fr.IsNewFile);
                    return fr;
                }
                //если файлов нет совсем - передача следующих возможна
                return null;
            }
            //несовпадают имена файлов - указанного файла не существует - возможно отдаем весь (если размер не превышает)? и переходим на него
            else
            {
                // The first file at or after the client's name is later than the one the client
                // has, so it is sent whole from offset 0.
                var fr = new FindDataFileResult(dataFile.FullName, 0, (int)localFileLength);
                fr.IsNewFile = true;
                fr.MoreFileExists = dataFiles.Any(p => string.Compare(p.YMD, dataFile.YMD) > 0);
                logger.Debug("{0}\tGetData[{1}]: cFile={2}, clientLength={3} => localFile={4}, diff={5}, moreFiles={6}, isNewFile={7}", peer, ID, remoteFileYMD, remoteFileLength,
                    Path.GetFileName(fr.FileName), localFileLength, fr.MoreFileExists, fr.IsNewFile);
                return fr;
            }
        }
        /// <summary>
        /// A data file path paired with the six digits taken from its name, which findDataFile
        /// compares as strings.
        /// </summary>
        private sealed class DataFileItem
        {
            internal readonly string FullName;
            internal readonly string YMD;

            internal DataFileItem(string FullName)
            {
                this.FullName = FullName;
                this.YMD = rxFILENAME.Match(Path.GetFileNameWithoutExtension(FullName)).Groups[2].Value;
            }
        }

        /// <summary>
        /// The byte range chosen by findDataFile. IsNewFile is true when sending starts at offset 0
        /// of a file other than the client's, and MoreFileExists becomes the MoreFilesExists flag.
        /// </summary>
        private sealed class FindDataFileResult
        {
            internal readonly string FileName;
            internal readonly int Offs, Length;
            internal readonly string YMD;
            internal bool IsNewFile, MoreFileExists;

            internal FindDataFileResult(string FullName, int Offs, int Length)
            {
                this.FileName = FullName;
                this.Offs = Offs;
                this.Length = Length;
                this.YMD = rxFILENAME.Match(Path.GetFileNameWithoutExtension(FullName)).Groups[2].Value;
            }
        }

        /// <summary>
        /// LastFileName and ClientLength hold the client's values after parsing and the chosen file
        /// and start offset after processing; Data stays null for skipped devices.
        /// </summary>
        private sealed class GetDataRequest
        {
            internal int ID;
            internal string LastFileName;
            internal int ClientLength;
            internal byte[] Data;
            internal int ServerLength;
            internal ServerFlags Flags;
        }

        /// <summary>
        /// One file request header; for PutFile the content bytes are not part of it and are read
        /// later by the caller.
        /// </summary>
        private sealed class FileRequest
        {
            internal int ID;
            internal Int16 Flags;
            internal string FileName;
            internal int Offset;
            internal int Length;
            internal byte[] Data;
            internal string UserName;
            internal static FileRequest[] Read(BinaryReader br, int count, bool withUserName)
            {
                var requests = new FileRequest[count];
                for (int i = 0; i < count; i++)
                {
                    var r = new FileRequest();
                    // The record size is read only to advance the stream.
                    var szReq = br.ReadInt32();
                    r.ID = br.ReadInt32();
                    r.Flags = br.ReadInt16();
                    if (withUserName) r.UserName = OtherExtenders.ReadUserName(br);
                    // The file name field is 256 bytes of UTF-16, converted to Encoding.Default
                    // and stripped of NUL padding.
                    r.FileName = Encoding.Default.GetString(Encoding.Convert(Encoding.Unicode, Encoding.Default, br.ReadBytes(256))).Trim('\0');
                    r.Offset = br.ReadInt32();
                    r.Length = br.ReadInt32();
                    requests[i] = r;
                }
                return requests;
            }
        }

        /// <summary>
        /// Holds one parsed user operation record; the same object is filled in and sent back, with
        /// Data kept outside the fixed record.
        /// </summary>
        private sealed class UserOperationRequest
        {
            internal UserOperationType opType;
            internal string UserName;
            internal byte[] UserPassHash;
            internal int dtFrom;
            internal int dtTo;
            internal byte[] WeekSchedule;
            internal UserRights Rights;
            internal int DataLength;

            internal byte[] Data;

            /// <summary>
            /// Lets a request print as its user name.
            /// </summary>
            public override string ToString()
            {
                return UserName;
            }
        }
    }
}
