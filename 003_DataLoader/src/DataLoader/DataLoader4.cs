using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Net.Sockets;

using DataLoader.Version4;

namespace DataLoader
{
	sealed class DataLoader4 : DataLoaderBase
	{
		const string ERR_SERVER = "Server error {0} [0x{1:X}]";
		const int PHOTO_REQUEST_SIZE = 26;

		private readonly string userLogin;
		private readonly string userPass;
		private readonly byte[] passHash;

		public override bool AuthenticationSupported
		{
			get { return true; }
		}


		internal DataLoader4(string host, int port, string userName, string userPass, bool isUserPassHashString)
			: this(host, port, userName, isUserPassHashString ? userPass.hashGetBytes() : userPass.hashPass())
		{
			this.userPass = userPass;
		}

		internal DataLoader4(string host, int port, string userName, byte[] passHash)
			: base(host, port)
		{
			CurrentVersion = ServerVersion.V4;
			this.userLogin = userName ?? "";
			this.passHash = passHash;
		}


		public override string ToString()
		{
			return String.Format("{0}:{1}/V4 [{2}]", ServerHost, ServerPort, userLogin);
		}

		protected override Tuple<string, string> getLoginPass()
		{ return Tuple.Create(userLogin, userPass); }

		protected override ServerInfo getServerInfo()
		{ return new ServerInfo { Host = ServerHost, Port = ServerPort, Login = userLogin, PassHash = passHash }; }


		static byte[] unicode(string s)
		{
			return Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(s ?? ""));
		}

		/// <summary>
		/// [длина][тип][логин][SHA1 пароля][количество][записи]
		/// </summary>
		byte[] makeRequest(ServerRequestType rType, int count, byte[] rData)
		{
			byte[] login = unicode(userLogin);
			return Extenders.Combine(
				BitConverter.GetBytes(4 + 2 + 2 + login.Length + 20 + 4 + rData.Length),
				BitConverter.GetBytes((ushort)rType),
				BitConverter.GetBytes((short)login.Length),
				login,
				passHash,
				BitConverter.GetBytes(count),
				rData);
		}

		/// <summary>
		/// Отправляет запрос и читает заголовок ответа [длина][тип][права][количество]; ошибку сервера отдает как DataLoaderException
		/// </summary>
		int exchange(Socket sck, ServerRequestType rType, int count, byte[] rData)
		{
			sck.Send(makeRequest(rType, count, rData));

			int length = sck.ReadInt32();
			var type = (ServerRequestType)(ushort)sck.ReadInt16();
			var rights = (UserRights)sck.ReadInt32();
			int answers = sck.ReadInt32();

			if (type == ServerRequestType.ERROR || (length == 14 && answers != 0))
				throw new DataLoaderException(String.Format(ERR_SERVER, (ServerErrorCode)(answers & 0xFFFF), (int)rType))
				{
					ErrorCode = (ServerErrorCode)(answers & 0xFFFF),
					UserRights = rights
				};

			if (rType == ServerRequestType.UserOperation)
				Capabilities = rights;
			return answers;
		}

		#region Data download

		public override IEnumerable<T> GetData<T>(IEnumerable<RequestData> devices, bool onlyHeaders, FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null)
		{
			var byID = devices.ToDictionary(p => p.ID);
			var answers = new List<T>();

			if (byID.Any())
				using (var sck = getSocket())
				{
					int count = exchange(sck, onlyHeaders ? ServerRequestType.HeaderRequest : ServerRequestType.DataRequest,
						byID.Count, byID.Values.Select(p => p.Data).Combine());

					while (answers.Count < count)
					{
						sck.ReadInt32(); // RESPONSE_HEADER_DATA_SIZE
						var rh = new T();
						rh.FromSocket(sck);
						rh.Flags = (ServerFlags)(ushort)sck.ReadInt16();
						RequestData request = byID[rh.ID];
						rh.Pass = request.Pass;
						rh.FromRequest = request;
						rh.Tag = request.Tag;
						answers.Add(rh);
					}

					if (initResponse != null)
						initResponse(answers.ToDictionary(p => p.ID, p => onlyHeaders ? p.ServerFileLength - p.ClientFileLength : p.ServerFileLength));

					if (!onlyHeaders)
						foreach (var rh in answers)
						{
							// сервер отдает в ServerFileLength длину переданного куска
							(rh as ResponseData).Data = sck.ReadBytes(rh.ServerFileLength, rh.FileName, progress, rh.ID, rh.Tag);
							rh.ServerFileLength += rh.ClientFileLength;
							InvokeDataArrived(rh as ResponseData);
						}
				}

			foreach (var p in answers)
				yield return p;

			foreach (var failed in byID.Where(p => answers.All(a => a.ID != p.Key)).Select(p => p.Value.Failed<T>()))
				yield return failed;
		}

		#endregion
		#region Files

		/// <summary>
		/// Запрос файлов пользователей (GetFileForUser); пустое имя пользователя - текущий пользователь
		/// </summary>
		GetFileItem[] getFiles(RequestDeleteFile[] files, FileProgressDelegate progressDelegate)
		{
			var result = new List<GetFileItem>();
			if (files.Length == 0)
				return result.ToArray();

			using (var sck = getSocket())
			{
				int count = exchange(sck, ServerRequestType.GetFileForUser, files.Length, files.Select(p => p.ToRequest()).Combine());

				while (result.Count < count)
				{
					sck.ReadInt32();
					var item = new GetFileItem();
					item.User = sck.ReadUnicodeString(sck.ReadInt16() / 2);
					item.FileName = sck.ReadUnicodeString(128);
					sck.ReadInt32(); // offset
					item.Length = sck.ReadInt32();
					sck.ReadInt16(); // flags
					var request = files.FirstOrDefault(p => string.Compare(p.FileName, item.FileName, true) == 0);
					if (request != null)
					{
						item.DeviceID = request.DeviceID;
						item.Source = request.Source;
					}
					result.Add(item);
				}

				foreach (var item in result)
					item.Data = sck.ReadBytes(item.Length, item.FileName, progressDelegate, item.DeviceID);
			}
			return result.ToArray();
		}

		byte[] getText(RequestDeleteFile request)
		{
			var item = getFiles(new[] { request }, null).FirstOrDefault();
			return item != null ? item.Data : new byte[0];
		}

		public override GetDeviceListResult GetDeviceList(string userName)
		{
			var text = Encoding.Default.GetString(getText(new RequestDeleteFile(userName ?? "", "devlist")));
			return new GetDeviceListResult()
			{
				Items = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(),
				UserRights = Capabilities
			};
		}

		/// <summary>
		/// Строки списка: имя:ddMMyyHHmmss:длина:sha1:логин
		/// </summary>
		GetFileListResult fileList(RequestDeleteFile request)
		{
			var text = Encoding.Unicode.GetString(getText(request));
			return new GetFileListResult()
			{
				Items = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':')).Select(p => new ResponseFileItem(p[4], p[0])
				{
					Modified = DateTime.ParseExact(p[1], "ddMMyyHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal),
					Length = int.Parse(p[2]),
					Hash = p[3],
					DeviceID = request.DeviceID,
					Source = request.Source
				}).ToArray(),
				UserRights = Capabilities
			};
		}

		public override GetFileListResult GetFileList(string userName)
		{ return fileList(new RequestDeleteFile(userName ?? "", "filelist")); }

		/// <summary>
		/// Файлы из папки устройства: &lt;serial&gt;\Year_yyyy\Mon_MM\Date_dd\AGDS_&lt;serial&gt;_&lt;cam&gt;_&lt;yyMMdd&gt;_&lt;HHmmss&gt;_&lt;id&gt;.jpg, с временем в имени в пределах from/to
		/// </summary>
		public override GetFileListResult GetFileList(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
		{
			var result = fileList(new RequestDeleteFile(deviceId, "filelist", source));
			result.Items = result.Items.Where(p => p.FileName.Split('/', '\\')[0].TrimStart('0') == deviceId.ToString() && inPeriod(p.FileName, PhotoListFrom, PhotoListTo)).ToArray();
			return result;
		}

		static bool inPeriod(string fileName, DateTime? from, DateTime? to)
		{
			if (!from.HasValue && !to.HasValue)
				return true;
			var st = fileName.Split('/', '\\').Last().Split('_');
			DateTime dt;
			return st.Length > 4 && DateTime.TryParseExact(st[3] + st[4], "yyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
				&& (!from.HasValue || dt >= from.Value) && (!to.HasValue || dt <= to.Value);
		}

		public override byte[] GetFile(ResponseFileItem item, FileProgressDelegate progressDelegate = null)
		{ return getFiles(new[] { new RequestDeleteFile(item) }, progressDelegate).Select(p => p.Data).FirstOrDefault(); }

		public override byte[] GetFile(string userName, string fileName, int length, FileProgressDelegate progressDelegate = null)
		{ return getFiles(new[] { new RequestDeleteFile(userName, fileName) }, progressDelegate).Select(p => p.Data).FirstOrDefault(); }

		public override byte[] GetFile(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate = null)
		{ return getFiles(new[] { new RequestDeleteFile(deviceId, fileName, source) }, progressDelegate).Select(p => p.Data).FirstOrDefault(); }

		public override IEnumerable<GetFileItem> GetFile(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null)
		{ return getFiles(items.Select(p => new RequestDeleteFile(p)).ToArray(), progressDelegate); }

		public override IEnumerable<ResponsePutFile> PutFile(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null)
		{
			var result = new List<ResponsePutFile>();
			if (files.Length == 0)
				return result;

			using (var sck = getSocket())
			{
				int count = exchange(sck, ServerRequestType.PutFile, files.Length,
					Extenders.Combine(files.Select(p => p.ToRequest()).Combine(), files.Select(p => p.Length < 0 ? p.Data : p.Data.Skip(p.Offset).Take(p.Length).ToArray()).Combine()));

				while (result.Count < count)
				{
					sck.ReadInt32();
					var r = new ResponsePutFile();
					r.User = sck.ReadUnicodeString(sck.ReadInt16() / 2);
					r.FileName = sck.ReadUnicodeString(128);
					r.Offset = sck.ReadInt32();
					r.Length = sck.ReadInt32();
					sck.ReadInt16(); // flags
					var request = files.FirstOrDefault(p => string.Compare(p.FileName, r.FileName, true) == 0);
					if (request != null)
					{
						r.DeviceID = request.DeviceID;
						r.Source = request.Source;
						if (progressDelegate != null)
							progressDelegate(request, r, r.Length, r.Length);
					}
					result.Add(r);
				}
			}

			foreach (var f in files.Where(p => result.All(r => string.Compare(p.FileName, r.FileName, true) != 0)))
			{
				var r = f.ToResponse();
				r.Result = ServerFlags.ErrorCreateFile;
				result.Add(r);
			}
			return result;
		}

		#endregion
		#region Users

		/// <summary>
		/// [длина][операция][логин][SHA1][с][по][расписание][права][длина данных]
		/// </summary>
		/// <returns>пользователи; data - данные ответов подряд</returns>
		List<ResponseUser> userOperation(UserOperationType op, string[] users, out byte[] data)
		{
			var records = users.Select(p =>
			{
				byte[] login = unicode(p);
				return Extenders.Combine(BitConverter.GetBytes(211 + login.Length), new byte[] { (byte)op },
					BitConverter.GetBytes((short)login.Length), login, new byte[20], BitConverter.GetBytes(0), BitConverter.GetBytes(0),
					new byte[168], BitConverter.GetBytes(0), BitConverter.GetBytes(0));
			}).ToArray();

			var result = new List<ResponseUser>();
			using (var sck = getSocket())
			{
				int count = exchange(sck, ServerRequestType.UserOperation, records.Length, records.Combine());
				while (result.Count < count)
					result.Add(new ResponseUser(sck));
				using (var ns = new NetworkStream(sck))
				using (var ms = new System.IO.MemoryStream())
				{
					ns.CopyTo(ms);
					data = ms.ToArray();
				}
			}
			return result;
		}

		public override IEnumerable<string> GetUsers()
		{
			byte[] data;
			userOperation(UserOperationType.GetList, new[] { "" }, out data);
			return Encoding.Unicode.GetString(data).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		}

		public override IEnumerable<ResponseUser> GetUser(params string[] users)
		{
			byte[] data;
			var result = userOperation(UserOperationType.GetSettings, users, out data);
			int offs = 0;
			foreach (var u in result)
			{
				u.Serials = Enumerable.Range(0, u.Serials.Length).Select(i => BitConverter.ToInt32(data, offs + i * 4)).ToArray();
				offs += u.Serials.Length * 4;
			}
			return result;
		}

		#endregion
		#region Photos

		/// <summary>
		/// Запрос фото: [размер][прибор][номер запроса][операция][тип камеры][камера][с][по]
		/// </summary>
		PhotoRequestResult photoRequest(int deviceId, int requestId, PhotoRequestType type, CameraType cameraType, int cameraId, DateTime from, DateTime to)
		{
			using (var sck = getSocket())
			{
				int count = exchange(sck, ServerRequestType.PhotoRequest, 1, Extenders.Combine(
					BitConverter.GetBytes(PHOTO_REQUEST_SIZE), BitConverter.GetBytes(deviceId), BitConverter.GetBytes(requestId),
					new byte[] { (byte)type, (byte)cameraType, (byte)cameraId, 0 },
					BitConverter.GetBytes((int)from.Subtract(DT_FROM).TotalSeconds), BitConverter.GetBytes((int)to.Subtract(DT_FROM).TotalSeconds),
					new byte[2]));
				return count > 0 ? new PhotoRequestResult(sck) { CameraType = cameraType } : new PhotoRequestResult();
			}
		}

		public override PhotoRequestResult PhotoRequestCreate(int deviceId, DateTime From, DateTime To, CameraType cameraType)
		{ return photoRequest(deviceId, 0, PhotoRequestType.Create, cameraType, 0, From, To); }

		public override PhotoRequestResult PhotoRequestChange(PhotoRequestResult r, PhotoRequestType status)
		{ return photoRequest(r.RespSerial, r.RequestId, status, r.CameraType, 0, r.SDUTC, r.EDUTC); }

		public override PhotoRequestResult PhotoMake(int deviceId, int cameraId, CameraType cameraType)
		{ return photoRequest(deviceId, 0, PhotoRequestType.MakePhoto, cameraType, cameraId, DT_FROM, DT_FROM); }

		#endregion
	}
}
