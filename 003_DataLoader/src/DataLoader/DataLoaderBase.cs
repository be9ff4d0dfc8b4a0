namespace DataLoader
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Net.Sockets;
	#if !SILVERLIGHT
	using Socks;
	#endif

	/// <summary>
	/// Базовый класс для подключения к серверу.
	/// </summary>
	public class DataLoaderBase : IDataLoader
	{
		#region Properties

		protected const string ERR_CORRUPTED_SIZE = "Corrupted response size: waiting {0} bytes, arrived {1} bytes";
		protected const string ERR_CORRUPTED_DATA = "Corrupted response: {0} not found";
		private const int RECV_TIMEOUT = 20000;
		protected const string CAT_DATALOADER = "DataLoader";

		protected readonly string ServerHost;
		protected readonly int ServerPort;

		private bool useCompression;
		private UserRights capabilities;
		private int connectionTimeout;

		public ServerVersion CurrentVersion { get; set; }

		public Socks.IProxyClient ProxyClient { get; set; }

		string IDataLoader.Host
		{
			get { return this.ServerHost; }
		}

		int IDataLoader.Port
		{
			get { return this.ServerPort; }
		}

		public virtual bool AuthenticationSupported
		{
			get { return false; }
		}

		bool IDataLoader.UseCompression
		{
			get
			{ return this.useCompression; }
			set
			{ this.useCompression = value; }
		}

		public UserRights Capabilities
		{
			get { return this.capabilities; }
			protected set { this.capabilities = value; }
		}

		string IDataLoader.UserLogin
		{
			get { var lp = getLoginPass(); return lp != null ? lp.Item1 : ""; }
		}

		string IDataLoader.UserPassword
		{
			get { var lp = getLoginPass(); return lp != null ? lp.Item2 : ""; }
		}

		protected virtual Tuple<string, string> getLoginPass()
		{ return null; }

		#endregion
		#region OnDataArrived event

		public event OnLastPosition OnLastPosition;

		public event OnDataArrived OnDataArrived;

		protected virtual ServerInfo getServerInfo()
		{ return null; }

		ServerInfo IDataLoader.GetServerInfo()
		{ return getServerInfo(); }

		int IDataLoader.ConnectionTimeout
		{
			get { return this.connectionTimeout; }
			set { this.connectionTimeout = value; }
		}

		#endregion
		#region Constructor

		private readonly System.Threading.ManualResetEvent _EventStop = new System.Threading.ManualResetEvent(false);
		internal DataLoaderBase(string host, int port)
		{
			this.ServerHost = host;
			this.ServerPort = port;
		}

		#endregion
		#region Connection functions

		[System.Diagnostics.DebuggerStepThrough]
		protected Socket getSocket(int? sendRecvTimeoutMS = null)
		{
			if (ProxyClient != null)
			{
				var socket = ProxyClient.CreateConnection(ServerHost, ServerPort).Client;
				socket.Blocking = true;
				socket.ReceiveTimeout = sendRecvTimeoutMS ?? RECV_TIMEOUT;
				socket.SendTimeout = sendRecvTimeoutMS ?? RECV_TIMEOUT;
				return socket;
			}
			else
			{
				// No Silverlight!!!
				Socket s = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				s.ReceiveBufferSize = 128 * 1000;
				s.ReceiveTimeout = sendRecvTimeoutMS ?? RECV_TIMEOUT;
				s.SendTimeout = sendRecvTimeoutMS ?? RECV_TIMEOUT;
				if (_EventStop.WaitOne(0))
				{
					_EventStop.Reset();
					throw new System.InvalidOperationException("Stop requested");
				}
				int timeLeft = this.connectionTimeout;
				if (timeLeft == 0) timeLeft = 30000;
				var connectHandle = s.BeginConnect(ServerHost, ServerPort, null, null).AsyncWaitHandle;
				while (timeLeft > 0 && !connectHandle.WaitOne(100))
				{
					if (_EventStop.WaitOne(100))
					{
						_EventStop.Reset();
						s.Close();
						throw new DataLoaderException("Can't connect to " + ServerHost + ":" + ServerPort);
					}
					timeLeft -= 200;
				}

				if (s.Connected)
				{
					return s;
				}

				s.Close();
				throw new DataLoaderException("Can't connect to " + ServerHost + ":" + ServerPort);
			}
		}

		#endregion
		void IDataLoader.CancelAsync()
		{
			this._EventStop.Set();
			System.Threading.Thread.Sleep(0);
		}

		/// <summary>
		/// Создает объект запроса и инициализирует его свойство-версией <see cref="CurrentVersion"/>
		/// </summary>
		RequestData IDataLoader.CreateRequest(int serial, string pass, string lastFileName, int lastFileLength, object Tag)
		{
			return new RequestData(this.CurrentVersion, serial, pass, lastFileName, lastFileLength) { Tag = Tag };
		}

		#region Data arrived helpers

		protected bool InvokeDataArrived(ResponseData r)
		{
			return this.OnDataArrived == null || this.OnDataArrived(r);
		}
		protected bool InvokeLastPosition(ResponseLastPosition r)
		{
			return this.OnLastPosition == null || this.OnLastPosition(r);
		}
		#endregion

		#region Data download

		/// <summary>
		/// обертка для пакетной загрузки
		/// </summary>
		public virtual IEnumerable<T> GetData<T>(IEnumerable<RequestData> devices, bool onlyHeaders, FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null)
			where T : ResponseDataHeader, new()
		{
			return new List<T>();
		}

		/// <summary>
		/// обертка для асинхронной одиночной загрузки пакетной загрузки
		/// </summary>
		Task<ResponseDataHeader> IDataLoader.GetDataHeaderAsync(RequestData data)
		{ return Task.Factory.StartNew(() => this.GetData<ResponseDataHeader>(new[] { data }, true).FirstOrDefault()); }

		/// <summary>
		/// обертка для одиночной загрузки
		/// </summary>
		ResponseDataHeader IDataLoader.GetDataHeader(RequestData data)
		{ return this.GetData<ResponseDataHeader>(new[] { data }, true).FirstOrDefault(); }

		/// <summary>
		/// обертка для асинхронной пакетной закачки списка устройств
		/// </summary>
		Task<IEnumerable<ResponseDataHeader>> IDataLoader.GetDataHeaderAsync(IEnumerable<RequestData> devices)
		{ return Task.Factory.StartNew<IEnumerable<ResponseDataHeader>>(() => this.GetData<ResponseDataHeader>(devices, true).ToList()); }

		/// <summary>
		/// обертка для пакетной закачки списка устройств
		/// </summary>
		IEnumerable<ResponseDataHeader> IDataLoader.GetDataHeader(IEnumerable<RequestData> devices)
		{ return this.GetData<ResponseDataHeader>(devices, true); }

		/// <summary>
		/// обертка для одиночной загрузки
		/// </summary>
		Task<ResponseData> IDataLoader.GetDataAsync(RequestData request, FileProgressDelegate progress)
		{ return Task.Factory.StartNew(() => this.GetData<ResponseData>(new[] { request }, false, progress: progress).FirstOrDefault()); }

		/// <summary>
		/// обертка для одиночной загрузки
		/// </summary>
		Task<ResponseData> IDataLoader.GetDataAsync(int serial, string pass, string lastFileName, int lastFileLength, FileProgressDelegate progress)
		{ return Task.Factory.StartNew(() => this.GetData<ResponseData>(new[] { new RequestData(this.CurrentVersion, serial, pass, lastFileName, lastFileLength) }, false, progress: progress).FirstOrDefault()); }

		/// <summary>
		/// обертка для пакетной закачки списка устройств
		/// </summary>
		IEnumerable<ResponseData> IDataLoader.GetData(IEnumerable<RequestData> devices, FileTotalInfoDelegate initResponse, FileProgressDelegate progress)
		{ return this.GetData<ResponseData>(devices, false, initResponse, progress); }

		/// <summary>
		/// обертка для пакетной закачки списка устройств
		/// </summary>
		Task<IEnumerable<ResponseData>> IDataLoader.GetDataAsync(IEnumerable<RequestData> devices, FileTotalInfoDelegate initResponse, FileProgressDelegate progress)
		{
			return Task.Factory.StartNew<IEnumerable<ResponseData>>(() => this.GetData<ResponseData>(devices, false, initResponse: initResponse, progress: progress).ToList(), TaskCreationOptions.LongRunning);
		}
		#endregion
		#region GetDeviceList

		/// <summary>
		/// Загружает список устройств для указанного логина.
		/// </summary>
		/// <param name="userName"> Пользователь </param>
		/// <exception cref="DataLoaderException"/>
		/// <returns> Список серийных номеров устройств </returns>
		public virtual GetDeviceListResult GetDeviceList(string userName)
		{ return new GetDeviceListResult() { Items = new int[0] }; }

		Task<GetDeviceListResult> IDataLoader.GetDeviceListAsync(string userName)
		{ return Task.Factory.StartNew(() => GetDeviceList(userName)); }
		#endregion
		#region GetFileList
		public virtual GetFileListResult GetFileList(string userName)
		{ return new GetFileListResult() { Items = new ResponseFileItem[0] }; }

		public virtual GetFileListResult GetFileList(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null)
		{ return new GetFileListResult() { Items = new ResponseFileItem[0] }; }

		public virtual Dictionary<int, GetFileListResult> GetFileList(int[] deviceId, FileSource source, DateTime? PhotoListFrom, DateTime? PhotoListTo)
		{ return new Dictionary<int, GetFileListResult>(); }

		public virtual Dictionary<int, GetFileListResult> GetFileList(int[] deviceIds, FileSource source)
		{ return this.GetFileList(deviceIds, source, null, null); }

		public virtual Dictionary<string, GetFileListResult> GetFileList(params string[] users)
		{ return null; }

		/// <summary>
		/// Получает список файлов
		/// </summary>
		/// <returns>список файлов с параметрами</returns>
		/// <exception cref="DataLoaderException"/>
		Task<GetFileListResult> IDataLoader.GetFileListAsync(string userName)
		{ return Task.Factory.StartNew(() => GetFileList(userName)); }

		Task<GetFileListResult> IDataLoader.GetFileListAsync(int deviceId, FileSource source, DateTime? PhotoListFrom, DateTime? PhotoListTo)
		{ return Task.Factory.StartNew(() => GetFileList(deviceId, source, PhotoListFrom, PhotoListTo), TaskCreationOptions.LongRunning); }

		Task<Dictionary<int, GetFileListResult>> IDataLoader.GetFileListAsync(int[] deviceId, FileSource source, DateTime? PhotoListFrom, DateTime? PhotoListTo)
		{ return Task.Factory.StartNew(() => GetFileList(deviceId, source, PhotoListFrom, PhotoListTo)); }

		Task<Dictionary<int, GetFileListResult>> IDataLoader.GetFileListAsync(int[] deviceIds, FileSource source)
		{ return Task.Factory.StartNew(() => GetFileList(deviceIds, source)); }

		/// <exception cref="DataLoaderException"/>
		Task<Dictionary<string, GetFileListResult>> IDataLoader.GetFileListAsync(params string[] users)
		{ return Task.Factory.StartNew(() => GetFileList(users)); }
		#endregion
		#region GetFile

		/// <exception cref="DataLoaderException"/>
		public virtual byte[] GetFile(ResponseFileItem item, FileProgressDelegate progressDelegate = null)
		{ return null; }

		/// <exception cref="DataLoaderException"/>
		public virtual byte[] GetFile(string userName, string fileName, int length, FileProgressDelegate progressDelegate = null)
		{ return null; }

		/// <summary>
		/// Загружает файл с сервера по имени userName/fileName, где fileName - полное имя файла. временное без сверки длины
		/// </summary>
		///<exception cref="DataLoaderException"/>
		public virtual byte[] GetFile(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate = null)
		{ return null; }

		/// <param name="items">список файлов, полученный методом GetFileList</param>
		/// <param name="progressDelegate">функция, вызываемая регулярно по мере получения данных, или null</param>
		/// <returns> результаты для каждого файла, в том же порядке, что items. Если вернулась длина 0, то at - сообщение об ошибке. </returns>
		/// <exception cref="UserException"/>
		public virtual IEnumerable<GetFileItem> GetFile(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null)
		{ return new GetFileItem[0]; }

		Task<byte[]> IDataLoader.GetFileAsync(ResponseFileItem item, FileProgressDelegate progressDelegate)
		{ return Task.Factory.StartNew(() => GetFile(item, progressDelegate), TaskCreationOptions.LongRunning); }

		Task<byte[]> IDataLoader.GetFileAsync(string userName, string fileName, int length, FileProgressDelegate progressDelegate)
		{ return Task.Factory.StartNew(() => GetFile(userName, fileName, length, progressDelegate), TaskCreationOptions.LongRunning); }

		Task<byte[]> IDataLoader.GetFileAsync(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate)
		{ return Task.Factory.StartNew(() => GetFile(deviceId, fileName, source, length, progressDelegate), TaskCreationOptions.LongRunning); }

		Task<IEnumerable<GetFileItem>> IDataLoader.GetFileAsync(ResponseFileItem[] items, FileProgressDelegate progressDelegate)
		{ return Task.Factory.StartNew(() => GetFile(items, progressDelegate)); }

		#endregion
		#region PutFile

		/// <summary>
		/// Закачка файла(-ов) на сервер
		/// </summary>
		/// <param name="files">символически представление файлов, как они должны появиться на сервере</param>
		/// <param name="progressDelegate">инфо о текущем состоянии процесса загрузки</param>
		public virtual IEnumerable<ResponsePutFile> PutFile(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null)
		{ return new ResponsePutFile[0]; }

		Task<IEnumerable<ResponsePutFile>> IDataLoader.PutFileAsync(RequestPutFile[] files, FileGetPutDelegate progressDelegate)
		{ return Task.Factory.StartNew(() => PutFile(files, progressDelegate), TaskCreationOptions.LongRunning); }

		#endregion
		#region Delete file

		/// <summary>
		/// Удаление пользовательских файлов указанного устройства
		/// </summary>
		/// <param name="files">массив файлов</param>
		/// <exception cref="DataLoaderException"/>
		/// <returns>массив ответов, где по порядку соответствует запрошенному списку файлов</returns>
		public virtual IEnumerable<ResponseDeleteFile> DeleteFile(RequestDeleteFile[] files)
		{ return new ResponseDeleteFile[0]; }

		/// <summary>
		/// Удаление пользовательских файлов
		/// </summary>
		/// <param name="userName">пользователь</param>
		/// <param name="files">массив файлов</param>
		/// <exception cref="LoginException"/>
		/// <exception cref="DataLoaderException"/>
		/// <returns>массив ответов, где по порядку соответствует запрошенному списку файлов</returns>
		IEnumerable<ResponseDeleteFile> IDataLoader.DeleteFile(string userName, string[] files)
		{ return DeleteFile(files.Select(p => new RequestDeleteFile(userName, p)).ToArray()); }

		/// <summary>
		/// Удаление пользовательских файлов
		/// </summary>
		/// <param name="deviceId">Id устройства</param>
		/// <param name="source">тип файла</param>
		/// <param name="files">массив файлов</param>
		/// <exception cref="LoginException"/>
		/// <exception cref="DataLoaderException"/>
		/// <returns>массив ответов, где по порядку соответствует запрошенному списку файлов</returns>
		IEnumerable<ResponseDeleteFile> IDataLoader.DeleteFile(int deviceId, FileSource source, string[] files)
		{ return DeleteFile(files.Select(p => new RequestDeleteFile(deviceId, p, source)).ToArray()); }

		/// <summary>
		/// Асинхронное учаление пользовательских файлов указанного устройства
		/// </summary>
		/// <param name="files">массив файлов</param>
		/// <exception cref="DataLoaderException"/>
		/// <returns>массив ответов, где по порядку соответствует запрошенному списку файлов</returns>
		Task<IEnumerable<ResponseDeleteFile>> IDataLoader.DeleteFileAsync(RequestDeleteFile[] files)
		{ return Task.Factory.StartNew(() => DeleteFile(files)); }

		Task<IEnumerable<ResponseDeleteFile>> IDataLoader.DeleteFileAsync(string userName, string[] files)
		{ return Task.Factory.StartNew(() => ((IDataLoader)this).DeleteFile(userName, files)); }

		Task<IEnumerable<ResponseDeleteFile>> IDataLoader.DeleteFileAsync(int deviceId, FileSource source, string[] files)
		{ return Task.Factory.StartNew(() => ((IDataLoader)this).DeleteFile(deviceId, source, files)); }

		#endregion
		#region GetLastPosition

		Task<ResponseLastPosition> IDataLoader.GetLastPositionAsync(RequestLastPosition data)
		{
			return Task.Factory.StartNew(() => this.GetLastPosition(new[] { data }).FirstOrDefault());
		}

		Task<IEnumerable<ResponseLastPosition>> IDataLoader.GetLastPositionAsync(IEnumerable<RequestLastPosition> devices)
		{
			return Task.Factory.StartNew<IEnumerable<ResponseLastPosition>>(() => this.GetLastPosition(devices).ToList());
		}

		/// <summary>
		/// Получает срез последних значений по указанному устройству
		/// </summary>
		/// <returns>список [логин, значение], не совпадающие значения опущены</returns>
		/// <exception cref="DataLoaderException"/>
		public virtual IEnumerable<ResponseLastPosition> GetLastPosition(IEnumerable<RequestLastPosition> devices)
		{
			return new ResponseLastPosition[0];
		}

		/// <summary>
		/// Возвращает последние значения для датчиков "электросчетчик" устройств
		/// </summary>
		/// <param name="devices">элементы типа InputOutputRequest.logins - имена пользователей, InputOutputRequest.lastValues - последние
		/// загруженные позиции, с которых запрашиваются новые данные, для списка устройств, "привязанных" к логинам. Если lastValue = null, то возвращаются данные с начала, если пусто, то последние</param>
		/// <returns>список [логин, значение], не совпадающие значения опущены</returns>
		public virtual IEnumerable<ResponseLastValue> GetLastCounters(params RequestLastValue[] devices)
		{
			return new ResponseLastValue[0];
		}

		Task<IEnumerable<ResponseLastValue>> IDataLoader.GetLastCountersAsync(params RequestLastValue[] devices)
		{
			return Task.Factory.StartNew(() => this.GetLastCounters(devices));
		}

		/// <summary>
		/// Возвращает последние значения для датчиков "температура" устройств
		/// </summary>
		/// <param name="devices">элементы типа InputOutputRequest.logins - имена пользователей, InputOutputRequest.lastValues - последние
		/// загруженные позиции, с которых запрашиваются новые данные, для списка устройств, "привязанных" к логинам. Если lastValue = null, то возвращаются данные с начала, если пусто, то последние</param>
		public virtual IEnumerable<ResponseLastValue> GetLastTemp(params RequestLastValue[] devices)
		{
			return new ResponseLastValue[0];
		}

		Task<IEnumerable<ResponseLastValue>> IDataLoader.GetLastTempAsync(params RequestLastValue[] devices)
		{
			return Task.Factory.StartNew(() => this.GetLastTemp(devices));
		}

		/// <summary>
		/// Возвращает последние значения для датчиков "уровень топлива" устройств
		/// </summary>
		/// <param name="devices">элементы типа InputOutputRequest.logins - имена пользователей, InputOutputRequest.lastValues - последние
		/// загруженные позиции, с которых запрашиваются новые данные, для списка устройств, "привязанных" к логинам. Если lastValue = null, то возвращаются данные с начала, если пусто, то последние</param>
		public virtual IEnumerable<ResponseLastValue> GetLastLevels(params RequestLastValue[] devices)
		{
			return new ResponseLastValue[0];
		}

		Task<IEnumerable<ResponseLastValue>> IDataLoader.GetLastLevelsAsync(params RequestLastValue[] devices)
		{
			return Task.Factory.StartNew(() => this.GetLastLevels(devices));
		}
		#endregion
		#region User controls

		/// <summary>
		/// Получение списка пользователей (для login по умолчанию).
		/// </summary>
		public virtual IEnumerable<string> GetUsers()
		{ return new string[0]; }

		/// <summary>
		/// Получение списка пользователей (для login по умолчанию).
		/// </summary>
		Task<IEnumerable<string>> IDataLoader.GetUsersAsync()
		{ return Task.Factory.StartNew(() => GetUsers(), TaskCreationOptions.LongRunning); }

		/// <summary>
		/// Получение информации по пользователям.
		/// </summary>
		/// <param name="users">список пользователей, либо пустое значение - все пользователи</param>
		/// <returns>элеменыт - [имя пользователя, пароль]</returns>
		public virtual IEnumerable<ResponseUser> GetUser(params string[] users)
		{ return new ResponseUser[0]; }

		Task<IEnumerable<ResponseUser>> IDataLoader.GetUserAsync(params string[] users)
		{ return Task.Factory.StartNew(() => GetUser(users), TaskCreationOptions.LongRunning); }

		/// <summary>
		/// Изменяет данные существующих пользователей
		/// </summary>
		/// <returns>список результатов операций, { имя пользователя, удалось/не удалось}</returns>
		public virtual Dictionary<string, bool> UpdateUser(params ResponseUser[] users)
		{ return users.ToDictionary(p => p.Login, p => false); }

		/// <summary>
		/// Добавляет новых пользователей, если они уже существуют, то операция не выполняется для них
		/// </summary>
		/// <returns>список результатов операций, { имя пользователя, удалось/не удалось}</returns>
		public virtual Dictionary<string, bool> AddUser(params ResponseUser[] users)
		{ return users.ToDictionary(p => p.Login, p => false); }

		/// <summary>
		/// Удаляет пользователей
		/// </summary>
		/// <returns>список результатов операций, { имя пользователя, удалось/не удалось}</returns>
		public virtual Dictionary<string, bool> DeleteUser(params string[] users)
		{ return users.ToDictionary(p => p, p => false); }

		/// <summary>
		/// Возвращает версию сервера. Если расширение еще не выпущена, то ноль.
		/// </summary>
		public virtual Version GetServerVersion()
		{ return new Version(0, 0, 0, 0); }

		/// <summary>
		/// Возвращает версию сервера. Если расширение еще не выпущена, то ноль.
		/// </summary>
		Task<Version> IDataLoader.GetServerVersionAsync()
		{ return Task.Factory.StartNew(() => GetServerVersion(), TaskCreationOptions.LongRunning); }
		#endregion
		#region Photos

		internal static readonly DateTime DT_FROM = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public virtual PhotoRequestResult PhotoRequestCreate(int deviceId, DateTime From, DateTime To, CameraType cameraType)
		{
			return new PhotoRequestResult();
		}

		public virtual PhotoRequestResult PhotoRequestChange(PhotoRequestResult r, PhotoRequestType status)
		{
			return r;
		}

		Task<PhotoRequestResult> IDataLoader.PhotoRequestChangeAsync(PhotoRequestResult r, PhotoRequestType status)
		{
			return Task.Factory.StartNew(() => this.PhotoRequestChange(r, status), TaskCreationOptions.LongRunning);
		}

		public virtual PhotoRequestResult PhotoMake(int deviceId, int cameraId, CameraType cameraType)
		{
			return null;
		}

		public Task<PhotoRequestResult> PhotoMakeAsync(int deviceId, int cameraId, CameraType cameraType = CameraType.Local)
		{
			return Task.Factory.StartNew(() => this.PhotoMake(deviceId, cameraId, cameraType), TaskCreationOptions.LongRunning);
		}

		#endregion
		#region Attributes

		public virtual Dictionary<string, UserAttributeValue> GetAttrList(string userName)
		{ return new Dictionary<string, UserAttributeValue>(); }

		public virtual Dictionary<string, UserAttributeValue> GetAttrValues(string userName, params string[] attrNames)
		{ return new Dictionary<string, UserAttributeValue>(); }

		public virtual string[] SetAttrValues(string userName, Dictionary<string, string> attrValues)
		{ return new string[0]; }

		public virtual string[] DeleteAttrs(string userName, params string[] attrNames)
		{ return new string[0]; }

		Task<Dictionary<string, UserAttributeValue>> IDataLoader.GetAttrListAsync(string userName)
		{ return Task.Factory.StartNew(() => GetAttrList(userName), TaskCreationOptions.LongRunning); }

		Task<Dictionary<string, UserAttributeValue>> IDataLoader.GetAttrValuesAsync(string userName, params string[] attrNames)
		{ return Task.Factory.StartNew(() => GetAttrValues(userName, attrNames), TaskCreationOptions.LongRunning); }

		Task<string[]> IDataLoader.SetAttrValuesAsync(string userName, Dictionary<string, string> attrValues)
		{ return Task.Factory.StartNew(() => SetAttrValues(userName, attrValues), TaskCreationOptions.LongRunning); }

		Task<string[]> IDataLoader.DeleteAttrsAsync(string userName, params string[] attrNames)
		{ return Task.Factory.StartNew(() => DeleteAttrs(userName, attrNames), TaskCreationOptions.LongRunning); }

		#endregion
	}
}
