/*
 * Models one tracked device or device group from the SQLite car list table, together with its live
 * tracking state and its configured notifications. Each instance holds on/off bit masks for
 * notification types, per-type state codes, current speed and temperatures, the last checkpoint
 * and zone, and a short newest-first coordinate history. Setters for name, telephone, device
 * number, masks and icon write straight to the table through one shared static adapter, while
 * setters for live state raise the static OnCarListChanged event. The static methods load every
 * row into a dictionary keyed by ID and rebuild each item's notify objects from stored settings.
 * They also insert, delete and clear rows, keeping Core.CarsList and Core.IDByCarNumDict in step
 * with the table. CheckIsMove and GetSpeed read the coordinate history that AddCoordsToList
 * builds, all three under a lock on that list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using ZalreZo.NotifyDBDataSetTableAdapters;
using Microsoft.SqlServer.Types;

namespace ZalreZo
{
    /// <summary>
    /// One instance per row of dtCarList. IsGroup separates group nodes from devices, and ParentID
    /// links items into a tree that GetChildList walks.
    /// </summary>
    public class CarGRParams
    {
        /// <summary>
        /// Raised by the HasNewNotifies setter with the new flag value, before the main form list
        /// is refreshed.
        /// </summary>
        public event OnHasNewNotifiesChangedDelegate OnHasNewNotifiesChanged;
        /// <summary>
        /// Static, so it is shared by all instances; every raise in this class passes no arguments,
        /// so a subscriber cannot tell from the call which item changed.
        /// </summary>
        public static event OnCarListChangeEvent OnCarListChanged;
        /// <summary>
        /// Shared by all instances; Load and the group-name check in InsertRecord both fill its
        /// dtCarList, so its rows depend on which of them ran last.
        /// </summary>
        private static readonly NotifyDBDataSet ds = new NotifyDBDataSet();
        /// <summary>
        /// Single static adapter whose connection is built from the CarListTableConnectionString
        /// setting. The static methods and the mask and icon writers serialize their calls by
        /// locking this object.
        /// </summary>
        private static readonly dtCarListTableAdapter adapter = new dtCarListTableAdapter { Connection = new System.Data.SQLite.SQLiteConnection(Properties.Settings.Default["CarListTableConnectionString"].ToString()) };

        /// <summary>
        /// _Name, _TelNum and _CarDevice are assigned directly in CarGRParamsFill so that loading a
        /// row does not write it back to the table.
        /// </summary>
        private  string _Name, _TelNum, _IconFN;
        private  long _ID, _ParentID;
        private  bool _HasNewNotifies, _IsGroup;
        /// <summary>
        /// Bit masks stored in the table. mainmask uses bits 0 to 10 (priem 0, place 1, move 2, KT
        /// 3, zone 4, speed 5, extra1 to extra3 6 to 8, power 9, pressure 10), sensmask uses bits 0
        /// to 7 for sens1 to sens8, and tempmask uses bits 1 to 8 for T1 to T8.
        /// </summary>
        private  int mainmask;
        private  int sensmask;
        private  int tempmask;
        /// <summary>
        /// Tree view state kept only in memory; none of these flags is written to the table here.
        /// </summary>
        public bool NodeExpanded, NodeSelected;
        public bool NodeVisibile = true;
       
        public double PrevPointLat = -666;
        public double PrevPointLong = -666;
        /// <summary>
        /// GetSpeed compares each new point's time with this value, and when the two are equal it
        /// does not recompute the speed for that history point.
        /// </summary>
        public DateTime PrevPointTime = DateTime.MinValue;
        private Checkpoint _PrevKT, _PrevZone;
        /// <summary>
        /// Both arrays are indexed by (int)CS.NotifiesEnum and have CS.NTCOUNT slots, created in
        /// CarGRParamsFill.
        /// </summary>
        private DateTime[] StartTimes;
        private int[] states;
        /// <summary>
        /// The value -1 means there is no accepted speed. stateSpeed turns it into null, and
        /// GetSpeed stores -1 whenever none of the history points passes its checks.
        /// </summary>
        private double _CurrVisibleSpeed = -1;
        /// <summary>
        /// Last accepted speed in km/h, rounded to one decimal. It is kept even when
        /// CurrVisibleSpeed drops to -1, and it is the baseline for the acceleration check in
        /// GetSpeed.
        /// </summary>
        public double CurrSpeed;
        private bool _OnTrip = true;
        /// <summary>
        /// Eight probe readings, where index 0 is T1. Every slot starts at CS.NULLTEMP, which the
        /// currT getters report as null.
        /// </summary>
        private double[] _CurrTemps;
        /// <summary>
        /// Newest-first history trimmed to four hours behind the latest added point. The list
        /// object itself is also the lock shared by AddCoordsToList, CheckIsMove and GetSpeed.
        /// </summary>
        private List<CoordsInfo> CoordsList;
        /// <summary>
        /// Display name of the setting for each notify type, indexed by the enum value; Load fills
        /// it and SetSettingsName changes it.
        /// </summary>
        public string[] SettingsName;
        /// <summary>
        /// Time of the last accepted speed. It starts at DateTime.MinValue, so on the first call
        /// the acceleration in GetSpeed is divided by a huge interval and comes out close to zero.
        /// </summary>
        private DateTime CurrSpeedTime;
        /// <summary>
        /// True only while CarGRParamsFill runs, so that the IconFN setter loads the image without
        /// writing the icon path back to the table.
        /// </summary>
        private bool IsLoading = false;
        public string Name
        {
            get { return _Name; }

            // Writes the new name to the row with this ID at once. CarGRParamsFill bypasses this
            // by assigning _Name directly.
            set
            {
                _Name = value;
                adapter.UpdateNameByID(value, ID);
            }
        }
        public long ID
        {
            get { return _ID; }
            set 
            { 
                _ID = value; 
            }
        }
        public long ParentID 
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        /// <summary>
        /// Raw backing value with no side effects. CarGRParamsFill and the CarDevice getter use it,
        /// and only the CarDevice setter updates the watcher, the table and the lookup.
        /// </summary>
        public int _CarDevice { get; set; }
        
        public int CarDevice
        {
            get { return _CarDevice; }

            // Order matters here: the file watcher and the IDByCarNumDict entry are both keyed by
            // the old device number, so they are removed before the value changes. Then the row is
            // updated and the new number is mapped to this ID. Dictionary.Add throws if the new
            // number is already mapped, and by then the table row has already been changed.
            set
            {
                Program.core.FSWListDelete(this);
                if (Core.IDByCarNumDict.ContainsKey(_CarDevice))
                {
                    Core.IDByCarNumDict.Remove(_CarDevice);
                }
                _CarDevice = value;
                adapter.UpdateCarDeviceById(value, ID);
                Core.IDByCarNumDict.Add(_CarDevice, ID);
                // The watcher is added back only when a data folder is configured; with an empty
                // CS.DataFolder the device keeps no watcher.
                if (!string.IsNullOrEmpty(CS.DataFolder))
                {
                    Program.core.FSWListAdd(this);
                }
            }
        }
        
        public bool IsGroup 
        { 
            get
                { return _IsGroup; }
            set
            { _IsGroup = value; }
        }
       
        public string TelNum
        {
            get { return _TelNum; }
            set
            {
                _TelNum = value;
                adapter.UpdateTelNumByID(value, ID);
            }
        }

        public bool CanRing
        {
            // True only when modem use is on globally and this item has a non-empty telephone
            // number.
            get { return CS.UseModem && !String.IsNullOrEmpty(TelNum); }
        }

        public Image Icon16x16 { get; set; }
        public Image Icon { get; set; }

        public string IconFN
        {
            get { return _IconFN; }
            // An existing file is loaded as a Bitmap with a 16x16 thumbnail. A missing path, or a
            // null or empty one (File.Exists returns false for those), falls back to the bus
            // resource for both sizes.
            set
            {
                _IconFN = value;
                if (File.Exists(_IconFN))
                {
                    Icon = new Bitmap(_IconFN);
                    Icon16x16 = Icon.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                }
                else
                {
                    Icon = Icon16x16 = Properties.Resources.bus;
                }
                // Skipped while loading, so building an item from a row does not rewrite that
                // row's icon.
                if(!IsLoading)UpdateIconByID();
            }

        }

        public bool HasNewNotifies
        {
            get { return _HasNewNotifies; }

            set
            {
                // The event is raised and the main form's car list is refreshed on every
                // assignment, even when the value does not change.
                _HasNewNotifies = value;
                if (OnHasNewNotifiesChanged != null)
                    OnHasNewNotifiesChanged(this, value);
                if (Program.MainMessengerForm != null)
                    Program.MainMessengerForm.tlCarListRefreshDataSource();
            }
        }
/// Приём
        public bool priem
        {
            // Reads bit 0 of mainmask. The setter, like every mask setter below, writes all three
            // masks to the table through Update.
            get { return getMainParam(0); }
            set {setMainParam(0, value); } 
        }
/// Местоположение
        public bool place
        {
            get { return getMainParam(1); }
            set { setMainParam(1, value); }
        }
/// Перемещение
        public bool move
        {
            get { return getMainParam(2); }
            set { setMainParam(2, value); }
        }
/// КТ
        public bool KT
        {
            get { return getMainParam(3); }
            set { setMainParam(3, value); } 
        }
/// Зона
        public bool zone
        {
            get { return getMainParam(4); }
            set { setMainParam(4, value); }
        }
/// Скорость
        public bool speed
        {
            get { return getMainParam(5 ); }
            set { setMainParam(5, value); }
        }

        public bool power
        {
            // Bit 9 of mainmask; bits 6 to 8 belong to extra1 to extra3 further down.
            get { return getMainParam(9); }
            set { setMainParam(9, value); }
        }
        public bool sens1
        {
            // sens1 to sens8 map to bits 0 to 7 of sensmask, so sens1 is bit 0.
            get { return getSensParam(0); }
            set { setSensParam(0, value); }
        }
        public bool sens2
        {
            get { return getSensParam(1); }
            set { setSensParam(1, value); }
        }
        public bool sens3
        {
            get { return getSensParam(2); }
            set { setSensParam(2, value); }
        }
        public bool sens4
        {
            get { return getSensParam(3); }
            set { setSensParam(3, value); }
        }
        public bool sens5
        {
            get { return getSensParam(4); }
            set { setSensParam(4, value); }
        }
        public bool sens6
        {
            get { return getSensParam(5); }
            set { setSensParam(5, value); }
        }
        public bool sens7
        {
            get { return getSensParam(6); }
            set { setSensParam(6, value); }
        }
        public bool sens8
        {
            get { return getSensParam(7); }
            set { setSensParam(7, value); }
        }
        public bool T1
        {
            // T1 to T8 read bits 1 to 8 of tempmask, and bit 0 is not used by them. There are no
            // setters here; changes go through the public setTempParam with the same 1-based
            // number.
            get { return getTempParam(1); }            
        }
        public bool T2
        {
            get { return getTempParam(2); }            
        }
        public bool T3
        {
            get { return getTempParam(3); }            
        }
        public bool T4
        {
            get { return getTempParam(4); }            
        }
        public bool T5
        {
            get { return getTempParam(5); }            
        }
        public bool T6
        {
            get { return getTempParam(6); }            
        }
        public bool T7
        {
            get { return getTempParam(7); }            
        }
        public bool T8
        {
            get { return getTempParam(8); }            
        }
        public bool Temp1Wire
        {
            // True when any of tempmask bits 1 to 8 is set, for example when tempmask is 4, which
            // is T2.
            get { return T1 || T2 || T3 || T4 || T5 || T6 || T7 || T8;}
            
        }
        
        public bool pressure
        {
            // Bit 10 of mainmask, the highest bit any property here uses.
            get { return getMainParam(10); }
            set { setMainParam(10, value); }
        }


        public bool extra1
        {
            // extra1 to extra3 occupy bits 6, 7 and 8 of mainmask.
            get { return getMainParam(6); }
            set { setMainParam(6, value); }
        }
        public bool extra2
        {
            get { return getMainParam(7); }
            set { setMainParam(7, value); }
        }
        public bool extra3
        {
            get { return getMainParam(8); }
            set { setMainParam(8, value); }
        }
        /// <summary>
        /// Признак выдачи хоть какого-то уведомления 
        /// </summary>
        public bool IsEnabled
        {
            // True as soon as any mask has any bit set; the non-short-circuit | evaluates all
            // three comparisons.
            get { return mainmask > 0 | sensmask > 0 | tempmask > 0; }
        }

        public int statePriem
        {
            // Returns the raw code stored by SetStates for this type; this class does not give the
            // codes a meaning.
            get { return GetStates(CS.NotifiesEnum.NT_Priem); }
        }
        public int statePlace
        {
            get { return GetStates(CS.NotifiesEnum.NT_Place); }
        }
        public double? currT1
        {
            // Returns the reading only when it lies strictly between CS.NULLTEMP and 200,
            // otherwise null. For example, 201 or the initial CS.NULLTEMP fill both give null.
            // currT2 to currT8 follow the same rule for slots 1 to 7.
            get { return _CurrTemps[0] > CS.NULLTEMP && _CurrTemps[0] < 200 ? _CurrTemps[0] : (double?)null; }
        }
        public double? currT2
        {
            get { return _CurrTemps[1] > CS.NULLTEMP && _CurrTemps[1] < 200 ? _CurrTemps[1] : (double?)null; }
        }
        public double? currT3
        {
            get { return _CurrTemps[2] > CS.NULLTEMP && _CurrTemps[2] < 200 ? _CurrTemps[2] : (double?)null; }
        }
        public double? currT4
        {
            get { return _CurrTemps[3] > CS.NULLTEMP && _CurrTemps[3] < 200 ? _CurrTemps[3] : (double?)null; }
        }
        public double? currT5
        {
            get { return _CurrTemps[4] > CS.NULLTEMP && _CurrTemps[4] < 200 ? _CurrTemps[4] : (double?)null; }
        }
        public double? currT6
        {
            get { return _CurrTemps[5] > CS.NULLTEMP && _CurrTemps[5] < 200 ? _CurrTemps[5] : (double?)null; }
        }
        public double? currT7
        {
            get { return _CurrTemps[6] > CS.NULLTEMP && _CurrTemps[6] < 200 ? _CurrTemps[6] : (double?)null; }
        }
        public double? currT8
        {
            get { return _CurrTemps[7] > CS.NULLTEMP && _CurrTemps[7] < 200 ? _CurrTemps[7] : (double?)null; }
        }   
        public int statePower
        {
            get { return GetStates(CS.NotifiesEnum.NT_Power); }
        }
        public string stateKT
        {
            // An empty string, not null, when no checkpoint has been set.
            get { return PrevKT != null ? PrevKT.Name : ""; }

        }
        public string stateZone
        {
            get { return PrevZone != null ? PrevZone.Name : ""; }

        }
        public int stateMove
        {
            get { return GetStates(CS.NotifiesEnum.NT_Move); }
        }
        public bool stateSpeedOverflow
        {
            get 
            { 
                // True only when a top-level speed notify item exists and the visible speed is
                // strictly above that item's Period, which serves as the limit here. For example,
                // Period 90 and speed 95.3 give true. While no speed is accepted the value -1
                // cannot exceed a non-negative Period.
                return GetNotifyItemByType(CS.NotifiesEnum.NT_Speed) != null && CurrVisibleSpeed > GetNotifyItemByType(CS.NotifiesEnum.NT_Speed).Period;
            }
        }
        public double? stateSpeed 
        {
            // Maps the -1 marker to null; a speed of exactly 0 is returned as 0.
            get { return CurrVisibleSpeed > -1 ? CurrVisibleSpeed : (double?)null; }
        }
        public int stateSens1
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens1); }
        }
        public int stateSens2
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens2); }
        }
        public int stateSens3
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens3); }
        }
        public int stateSens4
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens4); }
        }
        public int stateSens5
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens5); }
        }
        public int stateSens6
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens6); }
        }
        public int stateSens7
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens7); }
        }
        public int stateSens8
        {
            get { return GetStates(CS.NotifiesEnum.NT_Sens8); }
        }
        public int stateT1
        {
            get { return GetStates(CS.NotifiesEnum.NT_T1); }
        }
        public int stateT2
        {
            get { return GetStates(CS.NotifiesEnum.NT_T2); }
        }
        public int stateT3
        {
            get { return GetStates(CS.NotifiesEnum.NT_T3); }
        }
        public int stateT4
        {
            get { return GetStates(CS.NotifiesEnum.NT_T4); }
        }
        public int stateT5
        {
            get { return GetStates(CS.NotifiesEnum.NT_T5); }
        }
        public int stateT6
        {
            get { return GetStates(CS.NotifiesEnum.NT_T6); }
        }
        public int stateT7
        {
            get { return GetStates(CS.NotifiesEnum.NT_T7); }
        }
        public int stateT8
        {
            get { return GetStates(CS.NotifiesEnum.NT_T8); }
        }
        
        public Checkpoint PrevKT
        {
            get { return _PrevKT; }
            // The setter raises OnCarListChanged on every assignment, including when the same
            // checkpoint is assigned again; PrevZone, CurrVisibleSpeed and OnTrip behave the same
            // way.
            set
            {
                _PrevKT = value;
                if (OnCarListChanged != null)
                    OnCarListChanged();
            }
        }

        public Checkpoint PrevZone
        {
            get { return _PrevZone; }
            set
            {
                _PrevZone = value;
                if (OnCarListChanged != null)
                    OnCarListChanged();
            }
        }

        public double CurrVisibleSpeed
        {
            get { return _CurrVisibleSpeed; }
            set
            {
                _CurrVisibleSpeed = value;
                if (OnCarListChanged != null)
                    OnCarListChanged();
            }
        }

        public bool OnTrip
        {
            get { return _OnTrip; }
            set
            {
                _OnTrip = value;
                if (OnCarListChanged != null)
                    OnCarListChanged();
            }
        }

        /// <summary>
        /// Top-level notify items. An ExtraNotifyItem holds its own NotifiesList of nested items,
        /// and only GetNotifyItemByType with an extratype reaches those.
        /// </summary>
        public List<BasicNotifyItem> NotifiesItems = new List<BasicNotifyItem>();

        public BasicNotifyItem GetNotifyItemByType(CS.NotifiesEnum type, CS.NotifiesEnum extratype = CS.NotifiesEnum.NT_Priem)
        {
            // NT_Priem as extratype is the marker for a top-level lookup, so a nested search can
            // never use NT_Priem as its parent.
            if (extratype == CS.NotifiesEnum.NT_Priem)
            {
                return NotifiesItems.FirstOrDefault(p => p.NotifyType == type);
            }
            // The as cast gives null when the parent is missing or is not an ExtraNotifyItem, and
            // the method then returns null instead of throwing.
            ExtraNotifyItem tmp = NotifiesItems.FirstOrDefault(p => p.NotifyType == extratype) as ExtraNotifyItem;
            return tmp != null ? tmp.NotifiesList.FirstOrDefault(p => p.NotifyType == type) : null;
        }

        public bool CanPhoto
        {
            get { return CS.PhotoControl; }
        }
        /// <summary>
        /// Shared by both constructors. Name, CarDevice and TelNum go into their backing fields, so
        /// no table writes, watcher changes or lookup changes happen. IconFN goes through its
        /// setter so that the image is loaded, with IsLoading stopping the write-back.
        /// </summary>
        private void CarGRParamsFill(long _ID, long _ParentID, string _Name, int _CarDevice, bool _IsGroup,
                                    string _TelNum, int _mainmask, int _sensmark, int _tempmask, string _iconFN)
        {
            IsLoading = true;
            ID = _ID;
            ParentID = _ParentID;
            this._Name = _Name;
            this._CarDevice = _CarDevice;
            IsGroup = _IsGroup;
            this._TelNum = _TelNum;
            mainmask = _mainmask;
            sensmask = _sensmark;
            tempmask = _tempmask;
            IconFN = _iconFN;
            // The per-type arrays get CS.NTCOUNT slots, and any enum value cast to int must stay
            // below that count to be used with them.
            states = new int[CS.NTCOUNT];
            SettingsName = new string[CS.NTCOUNT];
            _CurrTemps = new double[8];
            for (int i = 0; i < _CurrTemps.Length; i++)
            {
                _CurrTemps[i] = CS.NULLTEMP;
            }
            StartTimes = new DateTime[CS.NTCOUNT];
            CoordsList = new List<CoordsInfo>();
            IsLoading = false;
        }

        public CarGRParams(long _ID, long _ParentID, string _Name, int _CarDevice, bool _IsGroup, string _TelNum)
        {
            // Used for rows just inserted by InsertRecord: every mask is zero and the empty icon
            // path yields the bus resource.
            CarGRParamsFill(_ID, _ParentID, _Name, _CarDevice, _IsGroup, _TelNum, 0, 0, 0, "");
        }

        public CarGRParams(DataRow rowFrom)
        {
            // The direct casts throw InvalidCastException if a column holds DBNull, for example a
            // row with a null TelNum or IconFN.
            CarGRParamsFill((long)rowFrom["ID"], (long)rowFrom["ParentID"], (string)rowFrom["Name"], (int)rowFrom["CarDevice"],
                            (bool)rowFrom["IsGroup"], (string)rowFrom["TelNum"], (int)rowFrom["mainmask"], (int)rowFrom["sensmask"],
                            (int)rowFrom["tempmask"], (string)rowFrom["IconFN"]);
        }
        

        /// <summary>
        /// Добавить новые координаты в список координат прибора
        /// </summary>
        /// <param name="coordsInfo">Время и координаты</param>
        public void AddCoordsToList(CoordsInfo coordsInfo)
        {
            lock (CoordsList)
            {
                // Trimming uses the new point's time as the reference: a point added at 12:00
                // removes every stored point at or before 08:00. The insert at index 0 keeps the
                // list in arrival order with the newest point first.
                DeleteCoordsByTime(coordsInfo.DT);
                CoordsList.Insert(0, coordsInfo);
            }
        }

        /// <summary>
        /// Удалить все координаты старше четырёх часов от заданного времени
        /// </summary>
        /// <param name="DT">Время последней заданной точки</param>
        private void DeleteCoordsByTime(DateTime DT)
        {
            // The removal includes points exactly four hours old, because RemoveAll uses <=.
            DateTime dtBORDER = DT.AddHours(-4);
            CoordsList.RemoveAll(p => p.DT <= dtBORDER);
        }

        /// <summary>
        /// Averages the new point with the history points no older than period seconds, and returns
        /// true when any of those history points lies more than radius away from that average. The
        /// new point counts in the average but is never tested itself. With an empty history the
        /// average is the new point and the result is false.
        /// </summary>
        public bool CheckIsMove(CoordsInfo coordsInfo, int period, int radius)
        {
            int i;
            lock (CoordsList)
            {
                int count = CoordsList.Count;
                DateTime periodDT = coordsInfo.DT.AddSeconds(-period);
                double LatBorder = coordsInfo.Lat;
                double LngBorder = coordsInfo.Lng;
                for (i = 0; i < count; i++)
                {
                    // The list is newest-first, so the first point older than the window ends the
                    // scan. With period 60 and points at t-10, t-30 and t-90, the loop stops at
                    // index 2 and the divisor i+1 is 3.
                    if (CoordsList[i].DT < periodDT)
                    {
                        break;
                    }
                    LatBorder += CoordsList[i].Lat;
                    LngBorder += CoordsList[i].Lng;

                }
                LatBorder /= (i+1);
                LngBorder /= (i+1);

                // This loop uses strict > while the first one breaks only on <, so a point exactly
                // at periodDT is averaged but not checked against the radius.
                for (i = 0; i < count && CoordsList[i].DT > periodDT; i++)
                {
                    if (GetDistance(CoordsList[i].Lat, CoordsList[i].Lng, LatBorder, LngBorder) > radius)
                    {
                        return true;
                    }
                } 
            }
            return false;
        }

        /// <summary>
        /// Расчитать растояние между двумя точками в метрах
        /// </summary>
        /// <param name="Lat1"></param>
        /// <param name="Lng1"></param>
        /// <param name="Lat2"></param>
        /// <param name="Lng2"></param>
        /// <returns></returns>
        private double GetDistance(double Lat1, double Lng1, double Lat2, double Lng2)
        {
            // Points closer than 0.000001 degrees on both axes count as the same place and give 0
            // without building any geography.
            if (Math.Abs(Lat1 - Lat2) < 0.000001 && Math.Abs(Lng1 - Lng2) < 0.000001)
            {
                return 0;
            }
            // Out-of-range latitudes or longitudes give 0 instead of an error, so callers cannot
            // tell them apart from zero distance.
            if (Lat1 < -90 || Lat1 > 90 || Lat2 < -90 || Lat2 > 90)
            {
                return 0;
            }
            if (Lng1 < -180 || Lng1 > 180 || Lng2 < -180 || Lng2 > 180)
            {
                return 0;
            }
            try
            {
                // Builds a two-point LineString in CS.SRID. BeginFigure and AddLine take latitude
                // first, and STLength gives the length in that reference system's linear unit.
                SqlGeographyBuilder sgb = new SqlGeographyBuilder();
                sgb.SetSrid(CS.SRID);
                sgb.BeginGeography(OpenGisGeographyType.LineString);
                sgb.BeginFigure(Lat1, Lng1);
                sgb.AddLine(Lat2, Lng2);
                sgb.EndFigure();
                sgb.EndGeography();
                SqlGeography sg = sgb.ConstructedGeography;
                return sg.STLength().IsNull ? 0 : sg.STLength().Value;
            }
            catch
            {
                // Any error from building the geography also gives 0.
                return 0;
            }
        }

        /// <summary>
        /// No bounds check: type must be a valid enum index below CS.NTCOUNT.
        /// </summary>
        public DateTime GetStartTimes(int type)
        {
            return StartTimes[type];
        }

        public void SetStartTimes(int type, DateTime value)
        {
            StartTimes[type] = value;
        }

        public void SetStates(CS.NotifiesEnum type, int value)
        {
            states[(int) type] = value;
            // States for NT_Priem and NT_Place are stored without raising OnCarListChanged; every
            // other type triggers a list refresh.
            if (OnCarListChanged != null && type != CS.NotifiesEnum.NT_Priem && type != CS.NotifiesEnum.NT_Place)
            {
                OnCarListChanged();
            }
        }

        public int GetStates(CS.NotifiesEnum type)
        {
            return states[(int) type];
        }
        /// <summary>
        /// num is 1-based, so 1 writes slot 0 (currT1). A value of 0 or 9 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetCurrTemps(int num, double value)
        {
            _CurrTemps[num - 1] = value;
            if (OnCarListChanged != null)
            {
                OnCarListChanged();
            }
        }


        /// <summary>
        /// type is an enum name such as NT_Sens1, and Enum.Parse throws ArgumentException on an
        /// unknown name. A non-Priem extraType makes a nested setting with the compound key
        /// extraType&amp;type, for example NT_Extra1&amp;NT_Sens1.
        /// </summary>
        public void SetParams(string type, CS.NotifiesEnum extraType, int CondID, int Period, int Radius, int _T1, int _T2, int _T3,
                              string FileName, int _Redirect, string _Params, bool SaveToDB)
        {
            CS.NotifiesEnum enumType = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), type);
            string complexType = extraType != CS.NotifiesEnum.NT_Priem ? extraType + "&" + type : type;
            NotifyParams np = new NotifyParams
                {
                    ComplexType = complexType,
                    CondID = CondID,
                    Period = Period,
                    Radius = Radius,
                    T1 = _T1,
                    T2 = _T2,
                    T3 = _T3,
                    KTFileName = FileName,
                    Redirect = _Redirect,
                    Params = _Params
                };
            BasicNotifyItem bni = GetNotifyItemByType(enumType, extraType);
            // An existing item is updated in place; a new item is built by the enum type only when
            // none is found.
            if (bni != null)
            {
                bni.UpdateParams(np);
            }
            else
            {
                switch (enumType)
                {
                    case CS.NotifiesEnum.NT_KT:
                    case CS.NotifiesEnum.NT_Zone:
                        bni = new KTNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_T1:
                    case CS.NotifiesEnum.NT_T2:
                    case CS.NotifiesEnum.NT_T3:
                    case CS.NotifiesEnum.NT_T4:
                    case CS.NotifiesEnum.NT_T5:
                    case CS.NotifiesEnum.NT_T6:
                    case CS.NotifiesEnum.NT_T7:
                    case CS.NotifiesEnum.NT_T8:
                        bni = new WIREDetailNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Extra1:
                    case CS.NotifiesEnum.NT_Extra2:
                    case CS.NotifiesEnum.NT_Extra3:
                        bni = new ExtraNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Priem:
                    case CS.NotifiesEnum.NT_Place:
                        bni = new PriemPlaceNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Move:
                        bni = new MoveNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Speed:
                        bni = new SpeedNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Sens1:
                    case CS.NotifiesEnum.NT_Sens2:
                    case CS.NotifiesEnum.NT_Sens3:
                    case CS.NotifiesEnum.NT_Sens4:
                    case CS.NotifiesEnum.NT_Sens5:
                    case CS.NotifiesEnum.NT_Sens6:
                    case CS.NotifiesEnum.NT_Sens7:
                    case CS.NotifiesEnum.NT_Sens8:
                        bni = new SensorNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Power:
                        bni = new PowerNotifyItem(this, np);
                        break;
                    case CS.NotifiesEnum.NT_Pressure:
                        bni = new PressureNotifyItem(this, np);
                        break;
                }
                // A new nested item is attached only when its parent extra item exists. If the
                // parent is missing, the item is dropped and the list is not changed.
                if (bni.IsExtra)
                {
                    ExtraNotifyItem extrani = GetNotifyItemByType(extraType) as ExtraNotifyItem;
                    if (extrani != null)
                    {
                        extrani.NotifiesList.Add(bni);
                    }
                }
                else
                {
                    NotifiesItems.Add(bni);
                }
            }
            // With SaveToDB set, the stored row is inserted or updated. Otherwise the in-memory
            // item is kept and any stored row under the same compound key is deleted.
            if (SaveToDB)
            {
                NotifySettings.InsertOrUpdateSettings(ID, type, extraType, CondID, Period, Radius, 
                                                  _T1, _T2, _T3, FileName, _Redirect, _Params);
            }
            else
            {
                NotifySettings.DeleteByIDAndType(ID, complexType);
            }
        }

        /// <summary>
        /// type is either a plain name or an Extra&amp;Type compound key. A plain name never
        /// matches a nested item, because every nested key contains &amp;, and a compound key never
        /// matches a top-level NotifyType name. So each call removes from only one level.
        /// </summary>
        public void DeleteNotifyByIDAndType(string type)
        {
            NotifySettings.DeleteByIDAndType(ID, type);
            NotifiesItems.RemoveAll(p => p.NotifyType.ToString() == type);
            // ToList gives a List so that ForEach can be used. Every extra parent is searched,
            // because the parent's own type is part of the key.
            NotifiesItems.OfType<ExtraNotifyItem>().ToList().ForEach(e => e.NotifiesList.RemoveAll(p => p.ExtraType + "&" + p.NotifyType == type));
            // Enum.Parse in SetSettingsName would throw on a compound key, so setting names are
            // cleared only for plain types.
            if (!type.Contains("&")) SetSettingsName(type, "", false);
        }

        public void SetSettingsName(string type, string SettingName, bool SaveToBase)
        {
            // Throws ArgumentException for any string that is not a single enum name.
            int i = (int)Enum.Parse(typeof (CS.NotifiesEnum), type);
            SettingsName[i] = SettingName;
            if (SaveToBase)
            {
                NotifySettings.InsertOrUpdateSettingName(ID, type, SettingName);
            }
        }

        /// <summary>
        /// Returns speed in km/h from the up to five newest history points. It accepts the first
        /// point, from newest to oldest, whose implied speed is below MaxSpeed and whose change
        /// from CurrSpeed per second since CurrSpeedTime is below MaxAccelerate. Out-of-range
        /// coordinates return 0 without touching CurrVisibleSpeed.
        /// </summary>
        public double GetSpeed(double Lat, double Lng, DateTime DT, double MaxSpeed, double MaxAccelerate)
        {
            if (Lat < -90 || Lat > 90)
            {
                return 0;
            }
            if (Lng < -180 || Lng > 180)
            {
                return 0;
            }
            double calcSpeed = 0;
            bool Fl = false;
            try
            {
                lock (CoordsList)
                {
                    // The five newest points are copied into an array; the lock is still held for
                    // the whole scan.
                    int count = CoordsList.Count > 5 ? 5 : CoordsList.Count;
                    CoordsInfo[] coordsArray = CoordsList.GetRange(0, count).ToArray();
                    for (int i = 0; i < coordsArray.Length; i++)
                    {
                        CoordsInfo coords = coordsArray[i];
                        double Lat2 = coords.Lat;
                        double Lng2 = coords.Lng;
                        DateTime CoordsDT = coords.DT;
                        if (Lat2 < -90 || Lat2 > 90)
                        {
                            // One out-of-range stored point ends the whole calculation with 0 and
                            // leaves CurrVisibleSpeed unchanged.
                            return 0;
                        }
                        if (Lng2 < -180 || Lng2 > 180)
                        {
                            return 0;
                        }
                        double distanse = 0;
                        if (Lat2 != Lat || Lng2 != Lng)
                        {
                            SqlGeographyBuilder sgb = new SqlGeographyBuilder();
                            sgb.SetSrid(CS.SRID);
                            sgb.BeginGeography(OpenGisGeographyType.LineString);
                            sgb.BeginFigure(Lat, Lng);
                            sgb.AddLine(Lat2, Lng2);
                            sgb.EndFigure();
                            sgb.EndGeography();
                            SqlGeography sg = sgb.ConstructedGeography;
                            distanse = sg.STLength().IsNull ? 0 : sg.STLength().Value;
                        }
                        if (DT != PrevPointTime)
                        {
                            // Distance over elapsed seconds. For example, 500 over 60 s is 8.33
                            // per second, which times 3.6 gives 30 km/h when the distance is in
                            // metres.
                            calcSpeed = distanse
                                        / ((DT - CoordsDT).TotalSeconds);
                        }
                        if (3.6*calcSpeed < MaxSpeed)
                        {
                            // CurrSpeed is converted back to per-second units before the
                            // difference is taken. Going from 18 km/h (5) to 8.33 over 60 s gives
                            // 0.056, which passes when MaxAccelerate is larger than that.
                            if ((calcSpeed - CurrSpeed / 3.6) / (DT - CurrSpeedTime).TotalSeconds < MaxAccelerate)
                            {
                                CurrSpeed = Math.Round(3.6*calcSpeed, 1); // Перевод в км/ч
                                CurrSpeedTime = DT;
                                Fl = true;
                                // Only the first point that passes is used; older points are not
                                // looked at.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is shown in a message box, and the method then goes on to set
                // CurrVisibleSpeed from Fl, which is -1 unless a point was already accepted.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            // Setting the property raises OnCarListChanged. CurrSpeed keeps its old value when
            // nothing was accepted.
            CurrVisibleSpeed = Fl ? CurrSpeed : -1;
            return CurrVisibleSpeed;
        }


        public string GetSettingName(CS.NotifiesEnum type)
        {
            return SettingsName[(int)type];
        }

        /// <summary>
        /// Maps each notify type to its mask property; a type not listed here gives false.
        /// </summary>
        public bool IsNotifyEnabledByType(CS.NotifiesEnum notType)
        {
            switch (notType)
            {
                case CS.NotifiesEnum.NT_Priem:
                    return priem;
                case CS.NotifiesEnum.NT_Place:
                    return place;
                case CS.NotifiesEnum.NT_Move:
                    return move;
                case CS.NotifiesEnum.NT_KT:
                    return KT;
                case CS.NotifiesEnum.NT_Zone:
                    return zone;
                
                case CS.NotifiesEnum.NT_Speed:
                    return speed;
                case CS.NotifiesEnum.NT_Sens1:
                    return sens1;
                case CS.NotifiesEnum.NT_Sens2:
                    return sens2;
                case CS.NotifiesEnum.NT_Sens3:
                    return sens3;
                case CS.NotifiesEnum.NT_Sens4:
                    return sens4;
                case CS.NotifiesEnum.NT_Sens5:
                    return sens5;
                case CS.NotifiesEnum.NT_Sens6:
                    return sens6;
                case CS.NotifiesEnum.NT_Sens7:
                    return sens7;
                case CS.NotifiesEnum.NT_Sens8:
                    return sens8;
                case CS.NotifiesEnum.NT_T1:
                    return T1;
                case CS.NotifiesEnum.NT_T2:
                    return T2;
                case CS.NotifiesEnum.NT_T3:
                    return T3;
                case CS.NotifiesEnum.NT_T4:
                    return T4;
                case CS.NotifiesEnum.NT_T5:
                    return T5;
                case CS.NotifiesEnum.NT_T6:
                    return T6;
                case CS.NotifiesEnum.NT_T7:
                    return T7;
                case CS.NotifiesEnum.NT_T8:
                    return T8;
                case CS.NotifiesEnum.NT_Extra1:
                    return extra1;
                case CS.NotifiesEnum.NT_Extra2:
                    return extra2;
                case CS.NotifiesEnum.NT_Extra3:
                    return extra3;
                case CS.NotifiesEnum.NT_Power:
                    return power;
                case CS.NotifiesEnum.NT_Pressure:
                    return pressure;
                default:
                    return false;
            }
        }

        #region Масочные операции

        private bool getMainParam(int type)
        {
            // Tests bit type. For example, with mainmask 5 (binary 101), type 2 gives true and
            // type 1 gives false.
            return (mainmask & (1 << type)) > 0;
        }

        private void setMainParam(int type, bool value)
        {
            if (value)
            {
                // Setting bit 3 on 5 gives 13 (binary 1101); clearing it on 13 gives 5 again. Each
                // change writes all three masks at once through Update.
                mainmask |= (1 << type);
            }
            else
            {
                mainmask &= (~(1 << type));
            }
            Update();
        }

        private bool getSensParam(int type)
        {
            return (sensmask & (1 << type)) > 0;
        }

        private void setSensParam(int type, bool value)
        {
            if (value)
            {
                sensmask |= (1 << type);
            }
            else
            {
                sensmask &= (~(1 << type));
            }
            Update();
        }

        /// <summary>
        /// Public, with 1-based type for T1 to T8. Nothing here checks the range, so 0 or values
        /// above 8 reach bits no property reads.
        /// </summary>
        public bool getTempParam(int type)
        {
            return (tempmask & (1 << type)) > 0;
        }

        public void setTempParam(int type, bool value)
        {
            if (value)
            {
                tempmask |= (1 << type);
            }
            else
            {
                tempmask &= (~(1 << type));
            }
            Update();
        }

        private void Update()
        {
            lock (adapter)
            {
                // One statement stores all three masks, so a single-bit change rewrites the whole
                // row's mask columns.
                adapter.UpdateMasksByID(mainmask, sensmask, tempmask, ID);
            }
        }
        private void UpdateIconByID()
        {
            lock (adapter)
            {
                adapter.UpdateIconByID(IconFN, ID);
            }
        }
        #endregion

        #region Методы для обработки объекта

        /// <summary>
        /// удаление всей таблицы
        /// </summary>
        public static void ClearTable()
        {
            // Under the adapter lock, each item loses its file watcher and its message tab. Then
            // both lookup dictionaries are cleared, each under its own lock, and finally the table
            // is emptied.
            lock (adapter)
            {
                foreach (var carGrp in Core.CarsList.Values)
                {
                    Program.core.FSWListDelete(carGrp);
                    if (Program.MainMessengerForm.messageViewerForm != null)
                        Program.MainMessengerForm.messageViewerForm.RemoveTabPage(carGrp); 
                }
                lock (Core.CarsList)
                {
                    Core.CarsList.Clear();
                }
                lock(Core.IDByCarNumDict)
                {
                    Core.IDByCarNumDict.Clear();
                }
                adapter.ClearTable();
            }
        }

        /// <summary>
        /// Заполнение списка приборов и групп
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, CarGRParams> Load()
        {
            try
            {
                // The lookup is rebuilt from scratch. A duplicate device number in the table makes
                // Add throw, which the catch turns into a message box and a null result.
                Core.IDByCarNumDict.Clear();
                adapter.Fill(ds.dtCarList);
                Dictionary<long, CarGRParams> ret = new Dictionary<long, CarGRParams>();
                for (int Row = 0; Row < ds.dtCarList.Rows.Count; Row++)
                {
                    CarGRParams cgp = new CarGRParams(ds.dtCarList.Rows[Row]);
                    ret.Add((long) ds.dtCarList.Rows[Row]["ID"], cgp);
                    // Only device rows are registered by device number; groups never enter
                    // IDByCarNumDict.
                    if(!((bool)ds.dtCarList.Rows[Row]["IsGroup"]))
                    {
                        Core.IDByCarNumDict.Add((int)ds.dtCarList.Rows[Row]["CarDevice"], (long)ds.dtCarList.Rows[Row]["ID"]);
                    }
                }
                foreach (CarGRParams cgp in ret.Values)
                {
                    // First pass: top-level items for every enum index from 0 to NTCOUNT-1, each
                    // built from the first matching settings row.
                    for (int i = 0; i < CS.NTCOUNT; i++)
                    {
                        NotifyDBDataSet.CarSettingsDataTable cst;
                        NotifySettings.GetRowByIDAndType(ret, cgp, ((CS.NotifiesEnum)i).ToString(), out cst);
                        if (cst.Count > 0)
                        {
                            BasicNotifyItem bni = null;
                            switch ((CS.NotifiesEnum)i)
                            {
                                case CS.NotifiesEnum.NT_KT:
                                case CS.NotifiesEnum.NT_Zone:
                                    bni = new KTNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_T1:
                                case CS.NotifiesEnum.NT_T2:
                                case CS.NotifiesEnum.NT_T3:
                                case CS.NotifiesEnum.NT_T4:
                                case CS.NotifiesEnum.NT_T5:
                                case CS.NotifiesEnum.NT_T6:
                                case CS.NotifiesEnum.NT_T7:
                                case CS.NotifiesEnum.NT_T8:
                                    bni = new WIREDetailNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Extra1:
                                case CS.NotifiesEnum.NT_Extra2:
                                case CS.NotifiesEnum.NT_Extra3:
                                    bni = new ExtraNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Priem:
                                case CS.NotifiesEnum.NT_Place:
                                    bni = new PriemPlaceNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Move:
                                    bni = new MoveNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Speed:
                                    bni = new SpeedNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Sens1:
                                case CS.NotifiesEnum.NT_Sens2:
                                case CS.NotifiesEnum.NT_Sens3:
                                case CS.NotifiesEnum.NT_Sens4:
                                case CS.NotifiesEnum.NT_Sens5:
                                case CS.NotifiesEnum.NT_Sens6:
                                case CS.NotifiesEnum.NT_Sens7:
                                case CS.NotifiesEnum.NT_Sens8:
                                    bni = new SensorNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Power:
                                    bni = new PowerNotifyItem(cgp, cst.Rows[0]);
                                    break;
                                case CS.NotifiesEnum.NT_Pressure:
                                    bni = new PressureNotifyItem(cgp, cst.Rows[0]);
                                    break;
                            }
                            // Types missing from the switch are skipped, so neither an item nor a
                            // setting name is loaded for them.
                            if (bni == null) continue;
                            cgp.NotifiesItems.Add(bni);
                            if (cst.Rows[0]["SettingsName"] != DBNull.Value)
                            {
                                cgp.SettingsName[i] = (string) cst.Rows[0]["SettingsName"];
                            }
                            else
                            {
                                cgp.SettingsName[i] = "";
                            }
                        }
                    }
                    // Second pass for nested settings keyed as NT_ExtraN&type with N from 1 to 3.
                    // It has to run after the first pass, because nested rows attach only to extra
                    // parents the first pass created; rows without a parent are ignored.
                    for (int i = 0; i < CS.NTCOUNT; i++)
                    {
                        for (int ExtraID = 1; ExtraID < 4; ExtraID++)
                        {
                            NotifyDBDataSet.CarSettingsDataTable cst;
                            NotifySettings.GetRowByIDAndType(ret, cgp,
                                                             "NT_Extra" + ExtraID + "&" + ((CS.NotifiesEnum) i),
                                                             out cst);
                            if (cst.Count <= 0) continue;
                            ExtraNotifyItem ebni = cgp.NotifiesItems.FirstOrDefault(p => p.NotifyType == (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), "NT_Extra" + ExtraID)) as ExtraNotifyItem;
                            if (ebni != null)
                            {
                                ebni.AddSimpleNotify(cgp, cst.Rows[0]);
                            }
                        }
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Any failure shows the exception and its inner exception, then returns null
                // instead of a dictionary, so callers must handle null.
                System.Windows.Forms.MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace + "\r\n" + (ex.InnerException != null ? ex.InnerException.Message + "\r\n" + ex.InnerException.StackTrace : ""));
                return null;
            }
            
        }

        /// <summary>
        /// Создание таблицы при первом старте
        /// </summary>
        public static void CreateTable()
        {
            // The table is created only when the existence check returns null or an empty string.
            if (String.IsNullOrEmpty((string)adapter.CheckIfTableExist()))
            {
                adapter.CreateTable();
            }
        }

        /// <summary>
        /// Добавление нового прибора
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="Name"></param>
        /// <param name="CarDevice"></param>
        /// <param name="IsGroup"></param>
        /// <param name="TelNum"></param>
        public static bool AddNewCar(long ParentID, string Name, int CarDevice, bool IsGroup, string TelNum)
        {
            return AddNewCar(ParentID, Name, CarDevice, null, IsGroup, TelNum);
        }

        /// <summary>
        /// Добавление нового прибора с указанием файла иконки
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="Name"></param>
        /// <param name="CarDevice"></param>
        /// <param name="KTFileName"></param>
        /// <param name="IsGroup"></param>
        /// <param name="TelNum"></param>
        public static bool AddNewCar(long ParentID, string Name, int CarDevice, string KTFileName, bool IsGroup, string TelNum)
        {
            string tmpMes;
            // The rejection message from InsertRecord is discarded here; callers get only the
            // bool.
            return InsertRecord(ParentID, Name, CarDevice, IsGroup, TelNum, out tmpMes);
        }

        /// <summary>
        /// Добавление нового прибора
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="Name"></param>
        /// <param name="CarDevice"></param>
        /// <param name="IsGroup"></param>
        /// <param name="TelNum"></param>
        /// <param name="Message"></param>
        public static bool AddNewCar(long ParentID, string Name, int CarDevice, bool IsGroup, string TelNum, out string Message)
        {
            return InsertRecord(ParentID, Name, CarDevice, IsGroup, TelNum, out Message);
        }

        /// <summary>
        /// выполнение вставки
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="Name"></param>
        /// <param name="CarDevice"></param>
        /// <param name="IsGroup"></param>
        private static bool InsertRecord(long ParentID, string Name, int CarDevice, bool IsGroup, string TelNum, out string Message)
        {
            // Message is assigned in both branches whatever the outcome, so it carries text even
            // on success and only means something when false is returned.
            lock (adapter)
            {
                bool Fail = false;
                if (!IsGroup)
                {
                    // A device is rejected when its number is already mapped in IDByCarNumDict;
                    // the table itself is not queried for this.
                    if (Core.IDByCarNumDict.ContainsKey(CarDevice))
                    {
                        Fail = true;
                    }
                   Message = "Прибор с таким номером уже внесен в список";
                }
                else
                {
                    // A group is rejected when a row with the same name is found. This query
                    // writes into the shared ds.dtCarList.
                    adapter.ByName(ds.dtCarList, Name);
                    if (ds.dtCarList.Rows.Count > 0)
                    {
                        Fail = true;
                    }
                    Message = "Группа с таким названием уже внесена в список";
                }
                if (!Fail)
                {
                    adapter.InsertRec(ParentID, Name, CarDevice, IsGroup, TelNum, 0, 0, 0, "");
                    // The new ID is read back as the table's largest ID, which matches the
                    // inserted row only if that row got the highest ID; GetMaxID gives -1 when the
                    // query does not return a long.
                    long newID = GetMaxID();
                    // The new in-memory item has zero masks and the default icon. Add throws if
                    // the ID is already in CarsList.
                    Core.CarsList.Add(newID, new CarGRParams(newID, ParentID, Name, CarDevice, IsGroup, TelNum));
                    if (!IsGroup)
                    {
                        // Groups are not mapped by device number and get no file watcher.
                        Core.IDByCarNumDict.Add(CarDevice, newID);
                        if (!string.IsNullOrEmpty(CS.DataFolder))
                        {
                            Program.core.FSWListAdd(Core.CarsList[newID]);
                        }
                    }
                    return true;
                }
                return false;
            }

        }
        


        public static void StartTransaction()
        {
            lock (adapter)
            {
                if (adapter.Connection != null)
                {
                    if (adapter.Connection.State != System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Open();
                    }
                    // The new transaction is stored on the adapter, where CommitTransaction later
                    // commits it and clears it.
                    adapter.Transaction = adapter.Connection.BeginTransaction();
                }
            }
        }
        /// <summary>
        /// Погтвержрение и завершгние транзакции
        /// </summary>
        public static void CommitTransaction()
        {
            lock (adapter)
            {
                // Commits when a transaction is present; either way the adapter's transaction is
                // cleared afterwards.
                if (adapter.Transaction != null)
                {
                    adapter.Transaction.Commit();
                }
                adapter.Transaction = null;
            }
        }

        /// <summary>
        /// Получение максимального идентификатора прибора
        /// </summary>
        /// <returns></returns>
        public static long GetMaxID() 
        {
            lock (adapter)
            {
                // The query runs twice, once for the type test and once for the value. A result
                // that is not a long, for example null on an empty table, gives -1.
                if (adapter.GetMaxID() is long)
                {
                    return (long)adapter.GetMaxID();
                }
                return -1;
            }
        }

        /// <summary>
        /// Удаление записите по указанному списку идентификаторов
        /// </summary>
        /// <param name="cgpIDlist"></param>
        public static void DeleteRecByList(List<long> cgpIDlist)
        {
            lock (adapter)
            {
                // IDs not found in CarsList are skipped. Only the listed IDs are deleted, so a
                // group's descendants stay unless they are in the list too.
                foreach (var cgp in cgpIDlist.Select(GetItemByID).Where(cgp => cgp != null))
                {
                    if (!cgp.IsGroup)
                    {
                        if(Program.MainMessengerForm.messageViewerForm != null)
                            Program.MainMessengerForm.messageViewerForm.RemoveTabPage(cgp);

                    }
                    adapter.DeleteRecByID(cgp.ID);
                    Program.core.FSWListDelete(cgp);
                    // Dictionary.Remove returns false without throwing when the number is not
                    // mapped.
                    Core.IDByCarNumDict.Remove(cgp.CarDevice);
                    Core.CarsList.Remove(cgp.ID);
                    
                }
            }
        }

        /// <summary>
        /// Получение прибора или группы по его иднтификатору
        /// </summary>
        /// <param name="cgpID"></param>
        /// <returns></returns>
        public static CarGRParams GetItemByID(long cgpID)
        {
            CarGRParams ret = null;
            try
            {
                // The KeyNotFoundException for a missing ID is swallowed, so an unknown ID gives
                // null.
                ret = Core.CarsList[cgpID];
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Depth-first: a nested group's descendants are added before the group itself, and the
        /// argument is never included. A device argument gives an empty list. ParentID links must
        /// form a tree, because a cycle would recurse endlessly.
        /// </summary>
        public static List<CarGRParams> GetChildList(CarGRParams cgp) 
        {
            // Рекурсионный метод, который по родителю будет искать всех его приборов по всем уровням
            List<CarGRParams> ret = new List<CarGRParams>();
            if (cgp.IsGroup)
            {
                foreach (var cp in Core.CarsList.Values.Where(p => p.ParentID == cgp.ID))
                {
                    if (cp.IsGroup)
                    {
                        ret.AddRange(GetChildList(cp));
                    }
                    ret.Add(cp);
                }
            }
            return ret;
        }

        /// <summary>
        /// Обновление родительского идентификатора
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="ID"></param>
        public static void UpdateParentIDByID(long ParentID, long ID)
        {
            // Only the table row is updated; the in-memory item's ParentID is left as it is.
            lock (adapter)
            {
                adapter.UpdateParentIDByID(ParentID, ID);
            }
        }
        #endregion
    }
}
