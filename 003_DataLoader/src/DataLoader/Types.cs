/*
 * Defines the client-side contract for a data server and the codes it shares. The contract covers
 * connection settings, device data and position queries, file listing, transfer and deletion, last
 * counter values, user and attribute management and photo requests. Many calls come as a blocking
 * method paired with a Task-returning twin. Batch forms take arrays or sequences and return
 * sequences, or dictionaries keyed by int ids or string names. Progress callbacks return bool, and
 * the enums give the numeric codes for errors, response flags, protocol versions and user rights.
 */
using System;
using System.Collections.Generic;

namespace DataLoader
{
    public interface IDataLoader
    {
        ServerVersion CurrentVersion { get; set; }

        Socks.IProxyClient ProxyClient { get; set; }

        string Host { get; }

        int Port { get; }

        string UserLogin { get; }

        string UserPassword { get; }

        bool AuthenticationSupported { get; }

        int ConnectionTimeout { get; set; }

        bool UseCompression { get; set; }

        /// <summary>
        /// A UserRights bit set in which several rights can be present at once, so test one right
        /// with a mask or HasFlag rather than with equality.
        /// </summary>
        UserRights Capabilities { get; }

        /// <summary>
        /// The handler type returns bool, so with several subscribers only the last handler's
        /// return value reaches the code that raises the event.
        /// </summary>
        event OnDataArrived OnDataArrived;

        void CancelAsync();

        /// <summary>
        /// lastFileName defaults to empty and lastFileLength to zero; Tag has the same object type
        /// as the tag argument a FileProgressDelegate receives.
        /// </summary>
        RequestData CreateRequest(int serial, string pass, string lastFileName = "", int lastFileLength=0, object Tag = null);

        ServerInfo GetServerInfo();

        System.Threading.Tasks.Task<ResponseDataHeader> GetDataHeaderAsync(RequestData data);
        ResponseDataHeader GetDataHeader(RequestData data);
        
        System.Threading.Tasks.Task<IEnumerable<ResponseDataHeader>> GetDataHeaderAsync(IEnumerable<RequestData> devices);
        IEnumerable<ResponseDataHeader> GetDataHeader(IEnumerable<RequestData> devices);

        System.Threading.Tasks.Task<ResponseData> GetDataAsync(RequestData request, FileProgressDelegate progress = null);
        /// <summary>
        /// Takes the same serial, pass and last-file arguments as CreateRequest in place of a
        /// prepared RequestData.
        /// </summary>
        System.Threading.Tasks.Task<ResponseData> GetDataAsync(int serial, string pass, string lastFileName = "", int lastFileLength = 0, FileProgressDelegate progress = null);

        /// <summary>
        /// initResponse receives a Dictionary&lt;int, int&gt; through FileTotalInfoDelegate;
        /// progress receives the file name, serial, received and total counts and a tag, and
        /// returns bool.
        /// </summary>
        System.Threading.Tasks.Task<IEnumerable<ResponseData>> GetDataAsync(IEnumerable<RequestData> devices,
            FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null);

        IEnumerable<ResponseData> GetData(IEnumerable<RequestData> devices, FileTotalInfoDelegate initResponse = null, FileProgressDelegate progress = null);

        System.Threading.Tasks.Task<ResponseLastPosition> GetLastPositionAsync(RequestLastPosition data);

        System.Threading.Tasks.Task<IEnumerable<ResponseLastPosition>> GetLastPositionAsync(IEnumerable<RequestLastPosition> devices);

        IEnumerable<ResponseLastPosition> GetLastPosition(IEnumerable<RequestLastPosition> devices);

        System.Threading.Tasks.Task<GetDeviceListResult> GetDeviceListAsync(string userName = null);

        GetDeviceListResult GetDeviceList(string userName = null);

        GetFileListResult GetFileList(string userName=null);

        /// <summary>
        /// PhotoListFrom and PhotoListTo are nullable, and leaving them out passes null for both.
        /// </summary>
        GetFileListResult GetFileList(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null);

        /// <summary>
        /// A call with only ids and a source binds to this overload rather than to the one with
        /// optional dates, because C# prefers the candidate that needs no default arguments.
        /// </summary>
        Dictionary<int, GetFileListResult> GetFileList(int[] deviceIds, FileSource source);

        System.Threading.Tasks.Task<GetFileListResult> GetFileListAsync(string userName = null);

        System.Threading.Tasks.Task<GetFileListResult> GetFileListAsync(int deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null);

        /// <summary>
        /// The same overload rule applies here: two arguments select this method over the one with
        /// optional date bounds.
        /// </summary>
        System.Threading.Tasks.Task<Dictionary<int, GetFileListResult>> GetFileListAsync(int[] deviceIds, FileSource source);

        System.Threading.Tasks.Task<Dictionary<int, GetFileListResult>> GetFileListAsync(int[] deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null);

        /// <summary>
        /// params lets callers list names directly, e.g. GetFileListAsync("a", "b"); the result is
        /// keyed by string.
        /// </summary>
        System.Threading.Tasks.Task<Dictionary<string, GetFileListResult>> GetFileListAsync(params string[] users);

        Dictionary<int, GetFileListResult> GetFileList(int[] deviceId, FileSource source, DateTime? PhotoListFrom = null, DateTime? PhotoListTo = null);

        Dictionary<string, GetFileListResult> GetFileList(params string[] users);

        /// <summary>
        /// The length parameters in the sync GetFile forms default to zero.
        /// </summary>
        byte[] GetFile(ResponseFileItem item, FileProgressDelegate progressDelegate = null);

        byte[] GetFile(string userName, string fileName, int length=0, FileProgressDelegate progressDelegate = null);

        byte[] GetFile(int deviceId, string fileName, FileSource source, int length=0, FileProgressDelegate progressDelegate = null);

        /// <summary>
        /// The array form yields GetFileItem entries rather than bare byte arrays.
        /// </summary>
        IEnumerable<GetFileItem> GetFile(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null);

        System.Threading.Tasks.Task<byte[]> GetFileAsync(ResponseFileItem item, FileProgressDelegate progressDelegate = null);

        /// <summary>
        /// Unlike the synchronous form, length has no default here, so callers must pass it.
        /// </summary>
        System.Threading.Tasks.Task<byte[]> GetFileAsync(string userName, string fileName, int length, FileProgressDelegate progressDelegate = null);

        System.Threading.Tasks.Task<IEnumerable<GetFileItem>> GetFileAsync(ResponseFileItem[] items, FileProgressDelegate progressDelegate = null);

        System.Threading.Tasks.Task<byte[]> GetFileAsync(int deviceId, string fileName, FileSource source, int length, FileProgressDelegate progressDelegate = null);

        /// <summary>
        /// The callback receives both the request and the response for the file in flight, along
        /// with received and total counts.
        /// </summary>
        IEnumerable<ResponsePutFile> PutFile(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null);

        System.Threading.Tasks.Task<IEnumerable<ResponsePutFile>> PutFileAsync(RequestPutFile[] files, FileGetPutDelegate progressDelegate = null);

        /// <summary>
        /// These overloads name the files in three ways: as prepared requests, as a user's file
        /// names, or as a device id with a FileSource.
        /// </summary>
        IEnumerable<ResponseDeleteFile> DeleteFile(RequestDeleteFile[] files);

        IEnumerable<ResponseDeleteFile> DeleteFile(string userName, string[] files);

        IEnumerable<ResponseDeleteFile> DeleteFile(int deviceId, FileSource source, string[] files);

        System.Threading.Tasks.Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(RequestDeleteFile[] files);

        System.Threading.Tasks.Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(string userName, string[] files);

        System.Threading.Tasks.Task<IEnumerable<ResponseDeleteFile>> DeleteFileAsync(int deviceId, FileSource source, string[] files);

        /// <summary>
        /// Counters, temperatures and levels share RequestLastValue input and ResponseLastValue
        /// output; calling with no arguments passes an empty params array.
        /// </summary>
        IEnumerable<ResponseLastValue> GetLastCounters(params RequestLastValue[] devices);
        System.Threading.Tasks.Task<IEnumerable<ResponseLastValue>> GetLastCountersAsync(params RequestLastValue[] devices);
        IEnumerable<ResponseLastValue> GetLastTemp(params RequestLastValue[] devices);
        System.Threading.Tasks.Task<IEnumerable<ResponseLastValue>> GetLastTempAsync(params RequestLastValue[] devices);
        IEnumerable<ResponseLastValue> GetLastLevels(params RequestLastValue[] devices);
        System.Threading.Tasks.Task<IEnumerable<ResponseLastValue>> GetLastLevelsAsync(params RequestLastValue[] devices);


        IEnumerable<string> GetUsers();
        System.Threading.Tasks.Task<IEnumerable<string>> GetUsersAsync();
        IEnumerable<ResponseUser> GetUser(params string[] users);
        System.Threading.Tasks.Task<IEnumerable<ResponseUser>> GetUserAsync(params string[] users);
        /// <summary>
        /// Each of these three returns one bool per string key, and none has an async counterpart
        /// in this interface.
        /// </summary>
        Dictionary<string, bool> UpdateUser(params ResponseUser[] users);
        Dictionary<string, bool> AddUser(params ResponseUser[] users);
        Dictionary<string, bool> DeleteUser(params string[] users);

        Version GetServerVersion();
        System.Threading.Tasks.Task<Version> GetServerVersionAsync();

        PhotoRequestResult PhotoRequestCreate(int deviceId, DateTime UTCFrom, DateTime UTCTo, CameraType cameraType = CameraType.Local);
        /// <summary>
        /// Takes a PhotoRequestResult returned earlier and a PhotoRequestType to apply as its new
        /// status.
        /// </summary>
        PhotoRequestResult PhotoRequestChange(PhotoRequestResult r, PhotoRequestType status);
        System.Threading.Tasks.Task<PhotoRequestResult> PhotoRequestChangeAsync(PhotoRequestResult r, PhotoRequestType status);
        PhotoRequestResult PhotoMake(int deviceId, int cameraId, CameraType cameraType = CameraType.Local);
        System.Threading.Tasks.Task<PhotoRequestResult> PhotoMakeAsync(int deviceId, int cameraId, CameraType cameraType = CameraType.Local);

        /// <summary>
        /// userName defaults to empty here, whereas GetAttrListAsync has no default, so async
        /// callers must supply it.
        /// </summary>
        Dictionary<string, UserAttributeValue> GetAttrList(string userName = "");
        Dictionary<string, UserAttributeValue> GetAttrValues(string userName, params string[] attrNames);
        string[] SetAttrValues(string userName, Dictionary<string, string> attrValues);
        string[] DeleteAttrs(string userName, params string[] attrNames);

        System.Threading.Tasks.Task<Dictionary<string, UserAttributeValue>> GetAttrListAsync(string userName);
        System.Threading.Tasks.Task<Dictionary<string, UserAttributeValue>> GetAttrValuesAsync(string userName, params string[] attrNames);
        System.Threading.Tasks.Task<string[]> SetAttrValuesAsync(string userName, Dictionary<string, string> attrValues);
        System.Threading.Tasks.Task<string[]> DeleteAttrsAsync(string userName, params string[] attrNames);
    }

    /// <summary>
    /// Write takes received data and a subdirectory and returns a RequestData; Rename takes the
    /// same pair plus a new extension and reports success as bool.
    /// </summary>
    public interface IDataWriter
    {
        RequestData Write(ResponseData data, string subdir);
        bool Rename(ResponseData data, string subdir, string newExtension);
        /// <summary>
        /// This is a settable delegate property, not an event, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        OnWriteCompleted WriteCompleted { get; set; }
    }

    /// <summary>
    /// Returns bool, so a handler can report a result back to whoever raises OnDataArrived.
    /// </summary>
    public delegate bool OnDataArrived(ResponseData data);
    public delegate bool OnLastPosition(ResponseLastPosition data);
    public delegate void OnWriteCompleted(int serial, string deviceDirectory, string fileName, byte[] buff);

    public enum AttributeRequestType : int
    {
        GetAttrList = 0,
        GetAttrValue,
        SetAttrValue,
        DeleteAttr,
    }

    /// <summary>
    /// Local is 1 and Remote is 0, so default(CameraType) is Remote even though the photo methods
    /// default to Local.
    /// </summary>
    public enum CameraType : int
    {
        Local = 1,
        Remote = 0,
    }

    /// <summary>
    /// The values run 0 to 5 in declaration order.
    /// </summary>
    public enum PhotoRequestType : int
    {
        Create = 0,
        Approve,
        Change,
        Terminate,
        GetStatus,
        MakePhoto,
    }

    /// <summary>
    /// Value 7 is skipped: RequestTooSlow is 6 and MalformedPacket is pinned to 8, so UnknownError
    /// through UnpackError take 9 to 13.
    /// </summary>
    public enum ServerErrorCode : int
    {
        NoError = 0,
        InternalServerError = 1,
        RequestCorrupted,
        AuthError,
        AccessDenied,
        RequestInOldFormat,
        RequestTooSlow,
        MalformedPacket = 8,
        UnknownError,
        LengthError,
        RequestCountError,
        SerialNumberError,
        UnpackError,
    }

    /// <summary>
    /// V3 is 0 and V4 is 1, the HTTP variants take 2 to 4, then HTTPS_Anonymous is 20, HTTPS_Basic
    /// is 30 and SC is 1000; casting any other int still compiles but matches no name.
    /// </summary>
    public enum ServerVersion
    {
        V3 = 0,
        V4,
        HTTP_Anonymous = 2,
        HTTP_Basic,
        HTTP_NTLM,
        HTTPS_Anonymous = 20,
        HTTPS_Basic = 30,
        SC = 1000,
    }

    /// <summary>
    /// Several bits can be set together and OK is zero, so 0x0003 means IsSBIN plus
    /// MoreFilesExists, and a flag must be tested with a mask.
    /// </summary>
    [Flags]
    public enum ServerFlags : int
    {
        OK = 0,
        IsSBIN = 0x0001,
        MoreFilesExists = 0x0002,
        IncompletedRequest = 0x0004,
        DeviceNotInService = 0x0008,
        DeviceDisabledByBilling = 0x0010,
        NotAllowed = 0x0020,
        PositionUnknown = 0x0040,
        ReservedAndNotUsed = 0x0080,
        UserNotFound = 0x0100,
        UnableProcessRequest = 0x0200,
        ErrorWritingATG = 0x0400,
        ErrorCreateFile = 0x0800,
        /// <summary>
        /// These aliases share bits with earlier names, so Enum.ToString may print either name for
        /// 0x0001 or 0x0002.
        /// </summary>
        MultipleFiles = MoreFilesExists,
        SBIN = IsSBIN,

    }

    /// <summary>
    /// Stored as a byte, with values 0 to 4 in declaration order.
    /// </summary>
    internal enum UserOperationType : byte
    {
        GetList = 0,
        GetSettings,
        Add,
        Change,
        Delete,
    }

    /// <summary>
    /// The low bits hold general rights, bits 16 to 22 hold download rights and bits 24 to 30 hold
    /// upload rights.
    /// </summary>
    [Flags]
    public enum UserRights : int
    {
        None = 0,
        AllowCreateUser = 0x0001,
        AllowDownloadFiles = 0x0002,
        AllowOnlyLastPosition = 0x0004,
        AllowAllDevices = 0x0008,
        ServerAdmin = 0x0010,
        Disabled = 0x0020,
        AllowAttrChange = 0x0040,
        SupportCompression = 0x0100,
        SupportKeepAlive = 0x0200,
        /// <summary>
        /// The download bits equal the FileSource values shifted left by 17, e.g. Conf 4 &lt;&lt;
        /// 17 = 0x80000, and the upload bits use a shift of 25, e.g. Photo 1 &lt;&lt; 25 =
        /// 0x02000000.
        /// </summary>
        AllowDLFilesOwn = 0x00010000,
        AllowDLCamPhoto = 0x00020000,
        AllowDLDevFiles = 0x00040000,
        AllowDLConf = 0x00080000,
        AllowDLMessages = 0x00100000,
        AllowDLFromDevFiles = 0x00200000,
        AllowDLForeignUserFiles = 0x00400000,
        AllowULFilesOwn = 0x01000000,
        AllowULCamPhoto = 0x02000000,
        AllowULDevFiles = 0x04000000,
        AllowULConf = 0x08000000,
        AllowULMessages = 0x10000000,
        AllowULFromDevFiles = 0x20000000,
        AllowULForeignUserFiles = 0x40000000,
        /// <summary>
        /// These aliases repeat existing bits and add no new rights.
        /// </summary>
        LastPosition = AllowOnlyLastPosition,
        ListUserRight = ServerAdmin,
        AllDevices = AllowAllDevices,
        UploadFiles = AllowULFilesOwn,
    }

}
