/*
 * Holds the program's settings as static fields and properties, loads them from
 * Settings/Settings.xml under the executable's folder, saves them back to it, and adds an
 * extension method that fits a window rectangle onto a screen. Some property setters act on other
 * parts of the program as soon as they are assigned: DataFolder refills a list on Program.core,
 * AlertsShowTime and the column bitmask update Program.MainMessengerForm, and UseModem opens or
 * closes the COM port. LoadSettings builds the default sound list first, then reads each setting
 * by element name, so those side effects happen in the order the elements are read. SaveSettings
 * builds a new document from the current values on every call and overwrites the file.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.IO.Ports;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using agsXMPP;
using System.Runtime.CompilerServices;

namespace ZalreZo
{
    /// <summary>
    /// Every member is static, so one set of values is shared by all callers for the life of the
    /// process; being a static top-level class also lets it declare the getCorrectedBounds
    /// extension methods.
    /// </summary>
    public static class CS
    {
        /// <summary>
        /// Текущий путь к программе
        /// </summary>
        public static string ExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// СК WGS-84 
        /// </summary>
        public const int SRID = 4326;

        /// <summary>
        /// Количество типов уведомлений
        /// </summary>
        public const int NTCOUNT = 28;

        /// <summary>
        /// null температура (-273)
        /// </summary>
        public const int NULLTEMP = -273;

        #region DataFolder
        /// <summary>
        /// Backing field for DataFolder; it is null until the first non-empty value is assigned and
        /// changes only through the setter.
        /// </summary>
        private static string _DataFolder;

        /// <summary>
        /// Папка с данными
        /// </summary>
        public static string DataFolder
        {
            // NoInlining keeps the JIT from inlining this accessor, so it always runs as its own
            // method; the same attribute is applied to the other accessors and methods of this
            // class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DataFolder; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null or empty values are ignored, so the folder cannot be cleared once set, and
                // assigning the value it already holds does not trigger a refill.
                if (!string.IsNullOrEmpty(value) && (_DataFolder != value))
                {
                    _DataFolder = value;
                    // During startup loading Program.core may not exist yet; in that case only the
                    // field is stored and no refill happens.
                    if (Program.core != null)
                    {
                        Program.core.FSWListRefill();
                    }
                }
            }
        }
        #endregion

        #region Alert
        /// <summary>
        /// Stored in the XML by member name and read back with Enum.Parse, so renaming a member
        /// makes existing settings files fail to load from that element on.
        /// </summary>
        public enum AlertPosition { AP_BottomRight, AP_BottomLeft, AP_TopRight, AP_TopLeft, AP_CenterScreen }

        public enum MessageType { MT_NotifyMessage, MT_JBMessage, MT_OutMessage, MT_Delimeter }

        /// <summary>
        /// Defaults that stay in effect when no settings file exists or loading stops before these
        /// elements are reached.
        /// </summary>
        public static string FontName = "Tahoma";
        public static int FontSize = 10;

        public static bool ShowAlerts = true;
        /// <summary>
        /// Backing field for AlertsShowTime, starting at 3 until the settings file supplies another
        /// value.
        /// </summary>
        private static int _AlertsShowTime = 3;

        public static int AlertsWidth = 200;
        public static int AlertsHeight = 100;
        /// <summary>
        /// Saved as a ToArgb integer and restored with Color.FromArgb, so after a save and load
        /// this comes back as a plain ARGB color rather than the named system color Control.
        /// </summary>
        public static Color AlertsBackColor = Color.FromKnownColor(KnownColor.Control);
        public static Color AlertsForeColor = Color.Black;
        public static float AlertsFontSize = 8f;
        public static AlertPosition AlertsPosition = AlertPosition.AP_BottomRight;
        #endregion

        #region Notifies
        /// <summary>
        /// The numeric values are used as bit positions in the column-visibility mask, and the
        /// member names form the XML element names of the sound settings, for example
        /// "Sound_NT_Speed"; changing a number or a name changes both.
        /// </summary>
        public enum NotifiesEnum
        {
            NT_DrvMsg = -2,
            NT_OpMsg = -1,
            NT_Priem = 0,
            NT_Place = 1,
            NT_Move = 2,
            NT_KT = 3,
            NT_Zone = 4,
            NT_Speed = 5,
            NT_Sens1 = 6,
            NT_Sens2 = 7,
            NT_Sens3 = 8,
            NT_Sens4 = 9,
            NT_Sens5 = 10,
            NT_Sens6 = 11,
            NT_Sens7 = 12,
            NT_Sens8 = 13,
            NT_T1 = 14,
            NT_T2 = 15,
            NT_T3 = 16,
            NT_T4 = 17,
            NT_T5 = 18,
            NT_T6 = 19,
            NT_T7 = 20,
            NT_T8 = 21,
            NT_Extra1 = 22,
            NT_Extra2 = 23,
            NT_Extra3 = 24,
            NT_Power = 25,
            NT_Pressure = 26,
            NT_DeviceNum = 27,
            NT_TelNum = 28,
            NT_Ring = 29,
            NT_OnTrip = 30,
            NT_Photo = 31
        }

        /// <summary>
        /// The setter always stores the value and forwards it to the main messenger form when that
        /// form exists; it does not check whether the value changed.
        /// </summary>
        public static int AlertsShowTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _AlertsShowTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _AlertsShowTime = value;
                if (Program.MainMessengerForm != null)
                {
                    Program.MainMessengerForm.ChangeAlertShowTime(value);
                }
            }
        }
        /// <summary>
        /// Bitmask where bit i means the column of notification type i is shown. Assigning it
        /// replaces the whole mask and pushes all 32 bits to the form; for example, 5 (binary 101)
        /// shows NT_Priem and NT_Move and hides every other column.
        /// </summary>
        private static int ColumnVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ColumnVisibility; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ColumnVisibility = value;
                // The loop covers the 32 bits of an int, which are the values 0 to 31 of
                // NotifiesEnum; the null check inside it means nothing is pushed when the form
                // does not exist yet.
                for (int i = 0; i < 32; ++i)
                {
                    if (Program.MainMessengerForm != null)
                        Program.MainMessengerForm.SetColumnVisibility((NotifiesEnum)i, getColumnVisibility(i));
                }
            }
        }
        /// <summary>
        /// Reads the bit through the ColumnVisibility getter. C# masks an int shift count to its
        /// low five bits, so type 32 tests bit 0 and type -1 tests bit 31.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool getColumnVisibility(int type) { return (ColumnVisibility & (1 << type)) != 0; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setColumnVisibility(int type, bool value)
        {
            // For type 3, true ORs in 8 (bit 3) and false ANDs with ~8, leaving every other bit as
            // it was.
            if (value)
                _ColumnVisibility |= 1 << type;
            else
                _ColumnVisibility &= ~(1 << type);

            // Requires Program.MainMessengerForm to be set; unlike the property setter there is no
            // null check here.
            Program.MainMessengerForm.SetColumnVisibility((NotifiesEnum)type, value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setColumnVisibilityFromMainForm(int type, bool value)
        {
            if (value)
                _ColumnVisibility |= 1 << type;
            else
                _ColumnVisibility &= ~(1 << type);

            if (Program.MainMessengerForm.mainSettingsForm != null)
                Program.MainMessengerForm.mainSettingsForm.LoadCheckEditsColumnsVisibility();
        }

        public static bool GenerateNANotify = false;
        public static int PreloadTime;

        /// <summary>
        /// Kept in the XML as a whole number of hours; loading "2" produces a TimeSpan of 2:00:00.
        /// </summary>
        public static TimeSpan IgnoreTime;
        public static bool UseJabber;
        public static string JServ;
        public static int JPort;
        public static string JID;
        public static string JPass;
        public static string JNickName = "Я";
        #region Redirect
        public static bool JabberRedirect;
        public static string JIDRedirect;
        public static bool JabberNotify;
        public static bool JabberDriver;
        public static bool JabberOperator;

        /// <summary>
        /// Starts at 0, so every getColumnVisibility call returns false until the mask is loaded or
        /// set.
        /// </summary>
        private static int _ColumnVisibility;
        #endregion

        #region Mail
        public static bool MailRedirect;
        public static string SMTPServer;
        /// <summary>
        /// Defaults to 25, the standard SMTP port, until the settings file supplies another value.
        /// </summary>
        public static int MailPort = 25;
        public static int ConnectionType;
        public static string MailAddress;
        public static string MailPassword;
        public static string MailRedirectAddress;
        public static bool MailNotify;
        public static bool MailDriver;
        public static bool MailOperator;
        #endregion
        #region Звуки
        public static bool SoundsEnabled;
        public static bool SoundsLoop;

        /// <summary>
        /// Список настроек звуков
        /// </summary>
        public static List<SoundClass> Sounds;
        #endregion
        #endregion

        public static bool CarListGrouped = true;

        #region Modem
        /// <summary>
        /// Serial defaults of 115200 baud, 8 data bits, no parity and one stop bit, used until the
        /// settings file overrides them.
        /// </summary>
        public static string COMPortName = "COM4";
        public static int PinCode = -1;
        public static int BaudRate = 115200;
        public static Parity Parity = System.IO.Ports.Parity.None;
        public static int dataBits = 8;
        public static StopBits StopBits = System.IO.Ports.StopBits.One;
        public static int WriteTimeout = 500;
        public static int ReadTimeout = 500;
        /// <summary>
        /// Saved as one command per line joined with CRLF and split on CR and LF when loaded,
        /// dropping empty entries, so blank lines disappear and a single command cannot contain a
        /// line break.
        /// </summary>
        public static string[] InitializeStrings = new string[] { "AT#GPIO=7,1,2", "AT#SRP=3", "AT#SHFSD=0", "AT#SHSSD=0" };
        public static int MicrophoneLvl = 3;
        public static int VolumeLvl = 7;
        public static int SMSTimeout = 15;
        public static bool EnableSmsLog = false;

        public static bool _UseModem;
        /// <summary>
        /// The setter opens or closes the port on every assignment, even when the value has not
        /// changed. In LoadSettings the port name, speed, framing and timeouts are read before this
        /// element, while MicrophoneLvl, VolumeLvl and SMSTimeout are read after it.
        /// </summary>
        public static bool UseModem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _UseModem; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _UseModem = value;
                if (UseModem)
                    COMPort.OpenPort();
                else
                    COMPort.ClosePort();
            }
        }


        public static bool SMSRedirect;
        public static string SMSNumbers;
        public static bool SMSNotify;
        public static bool SMSDriver;
        public static bool SMSOperator;
        #endregion

        #region Photo control
        public static string ServerAddress = "";
        public static int ServerPort = 2230;
        public static string ServerUser = "";
        public static string ServerPassword = "";

        public static bool _PhotoControl;
        /// <summary>
        /// The setter only stores the value; unlike UseModem it starts or stops nothing.
        /// </summary>
        public static bool PhotoControl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PhotoControl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PhotoControl = value;
            }
        }

        public static string _PhotoFolder;
        /// <summary>
        /// Reading this property can create a folder: an unset or empty value falls back to a Photo
        /// folder next to the executable, and the folder is created whenever it is missing. Because
        /// SaveSettings reads this getter, the resolved default path is written to the file
        /// explicitly.
        /// </summary>
        public static string PhotoFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var v = string.IsNullOrEmpty(_PhotoFolder) ? Path.Combine(ExePath, "Photo") : _PhotoFolder;
                if (!Directory.Exists(v))
                    Directory.CreateDirectory(v);
                return v;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _PhotoFolder = value; }
        }

        public static bool PhotoNotify;
        #endregion

        #region LoadSettings
        /// <summary>
        /// Загружает настройки программы из xml-файла
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadSettings()
        {
            // A missing element makes SelectSingleNode return null, and InnerText then throws; a
            // value that cannot be parsed also throws. Either way the empty catch ends loading,
            // the settings read so far stay applied, and the rest keep their previous values.
            try
            {
                // Runs before the file-exists check, so the default sound list is in place even
                // when there is no settings file.
                PreFillSounds();

                string fileName = Path.Combine(ExePath, "Settings", "Settings.xml");
                XmlDocument xDoc = new XmlDocument();
                // Without a file the method returns with the built-in defaults; Jabber.Login is
                // not called and the UseModem setter does not run.
                if (!File.Exists(fileName)) return;
                xDoc.Load(fileName);
                XmlElement root = xDoc.DocumentElement;
                // FillSounds has its own try/catch, so a bad sound entry stops only the remaining
                // sound entries, not the general settings below.
                FillSounds(root);

                // Goes through the DataFolder setter, which may refill the list on Program.core;
                // an empty element leaves the previous folder in place.
                DataFolder = root.SelectSingleNode("DataFolder").InnerText;
                ShowAlerts = bool.Parse(root.SelectSingleNode("ShowAlerts").InnerText);
                AlertsShowTime = int.Parse(root.SelectSingleNode("AlertsShowTime").InnerText);
                // Assigning the property pushes all 32 column states to the main form when it
                // exists.
                ColumnVisibility = int.Parse(root.SelectSingleNode("ColumnVisibility").InnerText);
                GenerateNANotify = bool.Parse(root.SelectSingleNode("GenerateNANotify").InnerText);
                FontName = root.SelectSingleNode("FontName").InnerText;
                FontSize = int.Parse(root.SelectSingleNode("FontSize").InnerText);
                UseJabber = bool.Parse(root.SelectSingleNode("UseJabber").InnerText);
                JServ = root.SelectSingleNode("JServ").InnerText;
                JPort = int.Parse(root.SelectSingleNode("JPort").InnerText);
                JID = root.SelectSingleNode("JID").InnerText;
                JPass = root.SelectSingleNode("JPass").InnerText;
                JNickName = root.SelectSingleNode("JNickName").InnerText;
                JabberRedirect = bool.Parse(root.SelectSingleNode("JabberRedirect").InnerText);
                JIDRedirect = root.SelectSingleNode("JIDRedirect").InnerText;
                JabberNotify = bool.Parse(root.SelectSingleNode("JabberNotify").InnerText);
                JabberDriver = bool.Parse(root.SelectSingleNode("JabberDriver").InnerText);
                JabberOperator = bool.Parse(root.SelectSingleNode("JabberOperator").InnerText);
                // Login runs once every Jabber field has been read, partway through loading; if a
                // later element fails, the login has already happened.
                Jabber.Login();

                MailRedirect = bool.Parse(root.SelectSingleNode("MailRedirect").InnerText);
                SMTPServer = root.SelectSingleNode("SMTPServer").InnerText;
                ConnectionType = int.Parse(root.SelectSingleNode("ConnectionType").InnerText);
                MailPort = int.Parse(root.SelectSingleNode("MailPort").InnerText);
                MailAddress = root.SelectSingleNode("MailAddress").InnerText;
                MailPassword = root.SelectSingleNode("MailPassword").InnerText;
                MailRedirectAddress = root.SelectSingleNode("MailRedirectAddress").InnerText;
                MailNotify = bool.Parse(root.SelectSingleNode("MailNotify").InnerText);
                MailDriver = bool.Parse(root.SelectSingleNode("MailDriver").InnerText);
                MailOperator = bool.Parse(root.SelectSingleNode("MailOperator").InnerText);

                COMPortName = root.SelectSingleNode("COMPortName").InnerText;
                PinCode = int.Parse(root.SelectSingleNode("PinCode").InnerText);
                BaudRate = int.Parse(root.SelectSingleNode("baudRate").InnerText);
                // Parity and StopBits are parsed by member name, the same text their ToString
                // produces in SaveSettings.
                Parity = (Parity)Enum.Parse(typeof(Parity), root.SelectSingleNode("parity").InnerText);
                dataBits = int.Parse(root.SelectSingleNode("dataBits").InnerText);
                StopBits = (StopBits)Enum.Parse(typeof(StopBits), root.SelectSingleNode("stopBits").InnerText);
                WriteTimeout = int.Parse(root.SelectSingleNode("WriteTimeout").InnerText);
                ReadTimeout = int.Parse(root.SelectSingleNode("ReadTimeout").InnerText);
                InitializeStrings = root.SelectSingleNode("InitializeStrings").InnerText.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                UseModem = bool.Parse(root.SelectSingleNode("UseModem").InnerText);
                MicrophoneLvl = int.Parse(root.SelectSingleNode("MicrophoneLvl").InnerText);
                VolumeLvl = int.Parse(root.SelectSingleNode("VolumeLvl").InnerText);
                // Only a whole number of hours parses here, for example "3" gives 3:00:00.
                IgnoreTime = new TimeSpan(int.Parse(root.SelectSingleNode("IgnoreTime").InnerText), 0, 0);
                SMSRedirect = bool.Parse(root.SelectSingleNode("SMSRedirect").InnerText);
                SMSNumbers = root.SelectSingleNode("SMSNumbers").InnerText;
                SMSNotify = bool.Parse(root.SelectSingleNode("SMSNotify").InnerText);
                SMSDriver = bool.Parse(root.SelectSingleNode("SMSDriver").InnerText);
                SMSOperator = bool.Parse(root.SelectSingleNode("SMSOperator").InnerText);
                EnableSmsLog = bool.Parse(root.SelectSingleNode("EnableSmsLog").InnerText);
                CarListGrouped = bool.Parse(root.SelectSingleNode("CarListGrouped").InnerText);
                PhotoControl = bool.Parse(root.SelectSingleNode("PhotoControl").InnerText);
                ServerAddress = root.SelectSingleNode("ServerAddress").InnerText;
                ServerPort = int.Parse(root.SelectSingleNode("ServerPort").InnerText);
                ServerUser = root.SelectSingleNode("ServerUser").InnerText;
                ServerPassword = root.SelectSingleNode("ServerPassword").InnerText;
                PhotoFolder = root.SelectSingleNode("PhotoFolder").InnerText;
                PhotoNotify = bool.Parse(root.SelectSingleNode("PhotoNotify").InnerText);
                SMSTimeout = int.Parse(root.SelectSingleNode("SMSTimeout").InnerText);
                PreloadTime = int.Parse(root.SelectSingleNode("PreloadTime").InnerText);

                AlertsWidth = int.Parse(root.SelectSingleNode("AlertsWidth").InnerText);
                AlertsHeight = int.Parse(root.SelectSingleNode("AlertsHeight").InnerText);
                // Reverses ToArgb from SaveSettings; for example Color.Black is stored as
                // -16777216 (0xFF000000 as a signed int).
                AlertsBackColor = Color.FromArgb(int.Parse(root.SelectSingleNode("AlertsBackColor").InnerText));
                AlertsForeColor = Color.FromArgb(int.Parse(root.SelectSingleNode("AlertsForeColor").InnerText));
                AlertsFontSize = int.Parse(root.SelectSingleNode("AlertsFontSize").InnerText);
                AlertsPosition = (AlertPosition)Enum.Parse(typeof(AlertPosition), root.SelectSingleNode("AlertsPosition").InnerText);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PreFillSounds()
        {
            // Builds a new list on every call, replacing any earlier SoundClass objects. The first
            // argument is a running counter from 0 to 29 over the 30 entries, independent of the
            // enum value; the last entry uses the counter without incrementing it because nothing
            // follows.
            Sounds = new List<SoundClass>();
            int index = 0;
            // The entries cover NT_Priem through NT_Pressure plus NT_DrvMsg, NT_OpMsg and
            // NT_Photo; NT_DeviceNum, NT_TelNum, NT_Ring and NT_OnTrip have no entry, so
            // FillSounds and SaveSettings skip those types.
            Sounds.Add(new SoundClass(index++, "\"Прием\"", "", NotifiesEnum.NT_Priem));
            Sounds.Add(new SoundClass(index++, "\"Местоположение\"", "", NotifiesEnum.NT_Place));
            Sounds.Add(new SoundClass(index++, "\"Движение/Остановка\"", "", NotifiesEnum.NT_Move));
            Sounds.Add(new SoundClass(index++, "\"Контрольные точки\"", "", NotifiesEnum.NT_KT));
            Sounds.Add(new SoundClass(index++, "\"Геозоны\"", "", NotifiesEnum.NT_Zone));
            Sounds.Add(new SoundClass(index++, "\"Скорость\"", "", NotifiesEnum.NT_Speed));
            Sounds.Add(new SoundClass(index++, "\"Датчик 1\"", "", NotifiesEnum.NT_Sens1));
            Sounds.Add(new SoundClass(index++, "\"Датчик 2\"", "", NotifiesEnum.NT_Sens2));
            Sounds.Add(new SoundClass(index++, "\"Датчик 3\"", "", NotifiesEnum.NT_Sens3));
            Sounds.Add(new SoundClass(index++, "\"Датчик 4\"", "", NotifiesEnum.NT_Sens4));
            Sounds.Add(new SoundClass(index++, "\"Датчик 5\"", "", NotifiesEnum.NT_Sens5));
            Sounds.Add(new SoundClass(index++, "\"Датчик 6\"", "", NotifiesEnum.NT_Sens6));
            Sounds.Add(new SoundClass(index++, "\"Датчик 7\"", "", NotifiesEnum.NT_Sens7));
            Sounds.Add(new SoundClass(index++, "\"Датчик 8\"", "", NotifiesEnum.NT_Sens8));
            Sounds.Add(new SoundClass(index++, "\"Температура 1\"", "", NotifiesEnum.NT_T1));
            Sounds.Add(new SoundClass(index++, "\"Температура 2\"", "", NotifiesEnum.NT_T2));
            Sounds.Add(new SoundClass(index++, "\"Температура 3\"", "", NotifiesEnum.NT_T3));
            Sounds.Add(new SoundClass(index++, "\"Температура 4\"", "", NotifiesEnum.NT_T4));
            Sounds.Add(new SoundClass(index++, "\"Температура 5\"", "", NotifiesEnum.NT_T5));
            Sounds.Add(new SoundClass(index++, "\"Температура 6\"", "", NotifiesEnum.NT_T6));
            Sounds.Add(new SoundClass(index++, "\"Температура 7\"", "", NotifiesEnum.NT_T7));
            Sounds.Add(new SoundClass(index++, "\"Температура 8\"", "", NotifiesEnum.NT_T8));
            Sounds.Add(new SoundClass(index++, "\"Составное 1\"", "", NotifiesEnum.NT_Extra1));
            Sounds.Add(new SoundClass(index++, "\"Составное 2\"", "", NotifiesEnum.NT_Extra2));
            Sounds.Add(new SoundClass(index++, "\"Составное 3\"", "", NotifiesEnum.NT_Extra3));
            Sounds.Add(new SoundClass(index++, "\"Питание\"", "", NotifiesEnum.NT_Power));
            Sounds.Add(new SoundClass(index++, "\"Давление в шинах\"", "", NotifiesEnum.NT_Pressure));
            Sounds.Add(new SoundClass(index++, "Входящее сообщение", "", NotifiesEnum.NT_DrvMsg));
            Sounds.Add(new SoundClass(index++, "Исходящее сообщение", "", NotifiesEnum.NT_OpMsg));
            Sounds.Add(new SoundClass(index, "Фотоснимки", "", NotifiesEnum.NT_Photo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FillSounds(XmlElement root)
        {
            try
            {
                SoundsEnabled = bool.Parse(root.SelectSingleNode("SoundsEnabled").InnerText);
                SoundsLoop = bool.Parse(root.SelectSingleNode("SoundsLoop").InnerText);
                // Runs from -2 up to 59. Values that have an enum member produce names such as
                // "Sound_NT_Priem"; values from 32 upward have no member, so the name uses the
                // bare number and no list entry matches it.
                for (int i = (int)NotifiesEnum.NT_DrvMsg; i < 60; ++i)
                {
                    var xmlNode = root.SelectSingleNode("Sound_" + ((NotifiesEnum)i));
                    if (xmlNode != null)
                    {
                        // Only the first list entry with this type is updated; PreFillSounds
                        // creates at most one entry for each type.
                        var soundClass = Sounds.FirstOrDefault(p => (int)p.type == i);
                        if (soundClass != null)
                        {
                            // A missing Priority or SoundFileName attribute makes Attributes
                            // return null and throw here. The catch then ends the loop, keeping
                            // the sound entries already updated.
                            soundClass.priority = int.Parse(xmlNode.Attributes["Priority"].Value);
                            soundClass.SoundFileName = xmlNode.Attributes["SoundFileName"].Value;
                            // The file name is stored relative to the Sounds folder next to the
                            // executable; a name whose file is missing is cleared, so the next
                            // save writes it as empty.
                            if (!File.Exists(Path.Combine(ExePath, "Sounds", soundClass.SoundFileName)))
                                soundClass.SoundFileName = "";
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region SaveSettings
        /// <summary>
        /// Сохраняет настройки программы в xml-файл
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveSettings()
        {
            // Any exception here is shown to the user with its message; if it occurs before
            // xDoc.Save, the existing file is left unchanged.
            try
            {
                // Creates the Settings folder on the first save, since LoadSettings only reads
                // from it.
                if (!Directory.Exists(Path.Combine(ExePath, "Settings")))
                    Directory.CreateDirectory(Path.Combine(ExePath, "Settings"));

                string fileName = Path.Combine(ExePath, "Settings", "Settings.xml");
                XmlDocument xDoc = new XmlDocument();
                // The document starts empty on each save, so any element not written below is gone
                // from the file after saving. Every element LoadSettings reads is written here;
                // the order differs, which does not matter because loading looks elements up by
                // name.
                xDoc.LoadXml("<?xml version=\"1.0\"?><Settings></Settings>");
                XmlElement root = xDoc.DocumentElement;
                XmlElement element;
                // Путь к архиву и общие настройки
                element = xDoc.CreateElement("DataFolder");
                element.InnerText = DataFolder;
                root.AppendChild(element);

                element = xDoc.CreateElement("ShowAlerts");
                element.InnerText = ShowAlerts.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsShowTime");
                element.InnerText = AlertsShowTime.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("ColumnVisibility");
                // The whole mask is written as a decimal int; it is negative when bit 31 is set,
                // and int.Parse reads that back unchanged.
                element.InnerText = ColumnVisibility.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("UseJabber");
                element.InnerText = UseJabber.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("JServ");
                element.InnerText = JServ;
                root.AppendChild(element);

                element = xDoc.CreateElement("JPort");
                element.InnerText = JPort.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("JID");
                element.InnerText = JID;
                root.AppendChild(element);

                element = xDoc.CreateElement("JPass");
                element.InnerText = JPass;
                root.AppendChild(element);

                element = xDoc.CreateElement("JNickName");
                element.InnerText = JNickName;
                root.AppendChild(element);

                // Перенаправление в Jabber
                element = xDoc.CreateElement("JabberRedirect");
                element.InnerText = JabberRedirect.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("JIDRedirect");
                element.InnerText = JIDRedirect;
                root.AppendChild(element);

                element = xDoc.CreateElement("JabberNotify");
                element.InnerText = JabberNotify.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("JabberDriver");
                element.InnerText = JabberDriver.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("JabberOperator");
                element.InnerText = JabberOperator.ToString();
                root.AppendChild(element);

                // Перенаправления в почту
                element = xDoc.CreateElement("MailRedirect");
                element.InnerText = MailRedirect.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SMTPServer");
                element.InnerText = SMTPServer;
                root.AppendChild(element);

                element = xDoc.CreateElement("MailRedirect");
                element.InnerText = MailRedirect.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("ConnectionType");
                element.InnerText = ConnectionType.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("MailPort");
                element.InnerText = MailPort.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("MailAddress");
                element.InnerText = MailAddress;
                root.AppendChild(element);

                element = xDoc.CreateElement("MailPassword");
                element.InnerText = MailPassword;
                root.AppendChild(element);

                element = xDoc.CreateElement("MailRedirectAddress");
                element.InnerText = MailRedirectAddress;
                root.AppendChild(element);

                element = xDoc.CreateElement("MailNotify");
                element.InnerText = MailNotify.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("MailDriver");
                element.InnerText = MailDriver.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("MailOperator");
                element.InnerText = MailOperator.ToString();
                root.AppendChild(element);

                // Сохраняем настройки звуков
                #region SoundsSettings
                element = xDoc.CreateElement("SoundsEnabled");
                element.InnerText = SoundsEnabled.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SoundsLoop");
                element.InnerText = SoundsLoop.ToString();
                root.AppendChild(element);

                if (Sounds != null)
                {
                    // Walks the types in numeric order, so the sound elements appear in the file
                    // as NT_DrvMsg, NT_OpMsg, then NT_Priem upward.
                    for (int i = (int)NotifiesEnum.NT_DrvMsg; i < 60; ++i)
                    {
                        var soundClass = Sounds.FirstOrDefault(p => (int)p.type == i);
                        if (soundClass != null)
                        {
                            // The element name is built from the enum member name, the same form
                            // FillSounds looks up, for example "Sound_NT_Zone".
                            element = xDoc.CreateElement("Sound_" + soundClass.type);
                            element.SetAttribute("Priority", soundClass.priority.ToString());
                            element.SetAttribute("SoundFileName", soundClass.SoundFileName);
                            root.AppendChild(element);
                        }
                    }
                }
                #endregion

                element = xDoc.CreateElement("GenerateNANotify");
                element.InnerText = GenerateNANotify.ToString();
                root.AppendChild(element);

                // Шрифт
                element = xDoc.CreateElement("FontName");
                element.InnerText = FontName;
                root.AppendChild(element);

                element = xDoc.CreateElement("FontSize");
                element.InnerText = FontSize.ToString();
                root.AppendChild(element);

                // Настройки Modem
                #region Modem Settings
                element = xDoc.CreateElement("UseModem");
                // Reads the getter only, so saving does not open or close the port.
                element.InnerText = UseModem.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("COMPortName");
                element.InnerText = COMPortName;
                root.AppendChild(element);

                element = xDoc.CreateElement("PinCode");
                element.InnerText = PinCode.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("baudRate");
                element.InnerText = BaudRate.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("parity");
                element.InnerText = Parity.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("baudRate");
                element.InnerText = BaudRate.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("dataBits");
                element.InnerText = dataBits.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("stopBits");
                element.InnerText = StopBits.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("WriteTimeout");
                element.InnerText = WriteTimeout.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("ReadTimeout");
                element.InnerText = ReadTimeout.ToString();
                root.AppendChild(element);

                // For {"A", "B"} this builds "A\r\nB\r\n"; the trailing empty piece is dropped
                // again by the split in LoadSettings.
                string initStr = "";
                foreach (string s in InitializeStrings)
                    initStr += s + "\r\n";
                element = xDoc.CreateElement("InitializeStrings");
                element.InnerText = initStr;
                root.AppendChild(element);

                element = xDoc.CreateElement("MicrophoneLvl");
                element.InnerText = MicrophoneLvl.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("VolumeLvl");
                element.InnerText = VolumeLvl.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("IgnoreTime");
                element.InnerText = IgnoreTime.TotalHours.ToString();
                root.AppendChild(element);
                IgnoreTime = new TimeSpan(int.Parse(root.SelectSingleNode("IgnoreTime").InnerText), 0, 0);

                element = xDoc.CreateElement("SMSRedirect");
                element.InnerText = SMSRedirect.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SMSNumbers");
                element.InnerText = SMSNumbers;
                root.AppendChild(element);

                element = xDoc.CreateElement("SMSNotify");
                element.InnerText = SMSNotify.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SMSDriver");
                element.InnerText = SMSDriver.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SMSOperator");
                element.InnerText = SMSOperator.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("EnableSmsLog");
                element.InnerText = EnableSmsLog.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("CarListGrouped");
                element.InnerText = CarListGrouped.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("PhotoControl");
                element.InnerText = PhotoControl.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("ServerAddress");
                element.InnerText = ServerAddress;
                root.AppendChild(element);

                element = xDoc.CreateElement("ServerPort");
                element.InnerText = ServerPort.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("ServerUser");
                element.InnerText = ServerUser;
                root.AppendChild(element);

                element = xDoc.CreateElement("ServerPassword");
                element.InnerText = ServerPassword;
                root.AppendChild(element);

                element = xDoc.CreateElement("PhotoFolder");
                // Goes through the PhotoFolder getter, which resolves the default path and creates
                // the folder if it does not exist.
                element.InnerText = PhotoFolder;
                root.AppendChild(element);

                element = xDoc.CreateElement("PhotoNotify");
                element.InnerText = PhotoNotify.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("SMSTimeout");
                element.InnerText = SMSTimeout.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("PreloadTime");
                element.InnerText = PreloadTime.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsWidth");
                element.InnerText = AlertsWidth.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsHeight");
                element.InnerText = AlertsHeight.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsBackColor");
                // Stored as a signed ARGB integer, the form Color.FromArgb expects when loading.
                element.InnerText = AlertsBackColor.ToArgb().ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsForeColor");
                element.InnerText = AlertsForeColor.ToArgb().ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsFontSize");
                element.InnerText = AlertsFontSize.ToString();
                root.AppendChild(element);

                element = xDoc.CreateElement("AlertsPosition");
                element.InnerText = AlertsPosition.ToString();
                root.AppendChild(element);
                #endregion

                // Overwrites Settings.xml with the document built above.
                xDoc.Save(fileName);
            }
            catch (Exception ex)
            {
                // The only feedback on a failed save; no exception leaves this method.
                MessageBox.Show("Ошибка при сохранении настроек\r\n" + ex.Message, "Ошибка");
            }
        }
        #endregion

        /// <summary>
        /// Расширенный GetCorrectedBounds. Закругляет размеры окна в соответствии с размерами экрана. Принимает такой же набор параметров, что и обычный GetCorrectedBounds (https://msdn.microsoft.com/en-us/library/system.windows.forms.form.getcorrectedbounds(v=vs.110).aspx)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle getCorrectedBounds(this Rectangle rect, BoundsSpecified specified)
        {
            // Uses the rectangle itself to choose the screen whose working area it is fitted into.
            return getCorrectedBounds(rect, specified, rect);
        }
        /// <summary>
        /// Расширенный GetCorrectedBounds. Закругляет размеры окна в соответствии с размерами экрана. Принимает такой же набор параметров, что и обычный GetCorrectedBounds (https://msdn.microsoft.com/en-us/library/system.windows.forms.form.getcorrectedbounds(v=vs.110).aspx)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle getCorrectedBounds(this Rectangle rect, BoundsSpecified specified, Rectangle ownerRect)
        {
            // Screen.GetWorkingArea returns the working area (the desktop minus taskbars and
            // docked bars) of the screen holding the largest part of ownerRect; only the flags set
            // in specified are corrected.
            var screenArea = Screen.GetWorkingArea(ownerRect);
            // Size is clamped before position, so the position steps below use the clamped width
            // and height. For a 1920-wide area, a width of 2500 becomes 1920 and a negative width
            // becomes 0.
            if ((specified & BoundsSpecified.Width) != 0)
            {
                if (rect.Width < 0)
                {
                    rect.Width = 0;
                }
                else if (rect.Width > screenArea.Width)
                {
                    rect.Width = screenArea.Width;
                }
            }
            if ((specified & BoundsSpecified.Height) != 0)
            {
                if (rect.Height < 0)
                {
                    rect.Height = 0;
                }
                else if (rect.Height > screenArea.Height)
                {
                    rect.Height = screenArea.Height;
                }
            }
            if ((specified & BoundsSpecified.X) != 0)
            {
                // The left edge is checked first. For an area from 0 to 1920, X = 1800 with width
                // 300 has Right = 2100, so X becomes 1620. When Width is not in specified, a
                // rectangle wider than the area keeps its width, and only one of its edges can be
                // brought inside.
                if (rect.Left < screenArea.Left)
                {
                    rect.X = screenArea.Left;
                }
                else if (rect.Right > screenArea.Right)
                {
                    rect.X = screenArea.Right - rect.Width;
                }
            }
            if ((specified & BoundsSpecified.Y) != 0)
            {
                // Same rule vertically: the top edge is checked first, otherwise the bottom edge
                // is pulled back; for an area from 0 to 1040, Y = 900 with height 200 becomes Y =
                // 840.
                if (rect.Top < screenArea.Top)
                {
                    rect.Y = screenArea.Top;
                }
                else if (rect.Bottom > screenArea.Bottom)
                {
                    rect.Y = screenArea.Bottom - rect.Height;
                }
            }
            // Rectangle is a struct, so the corrected copy is returned and the caller's original
            // value is left unchanged.
            return rect;
        }
    }
}
