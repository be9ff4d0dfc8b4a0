using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace ZalreZo
{
    /// <summary>
    /// Набор таблиц: список ТС и групп, настройки уведомлений, журнал уведомлений
    /// </summary>
    public class NotifyDBDataSet : DataSet
    {
        public dtCarListDataTable dtCarList = new dtCarListDataTable();
        public CarSettingsDataTable CarSettings = new CarSettingsDataTable();
        public NotifiesDBDataTable NotifiesDB = new NotifiesDBDataTable();

        public NotifyDBDataSet()
        {
            DataSetName = "NotifyDBDataSet";
            Tables.Add(dtCarList);
            Tables.Add(CarSettings);
            Tables.Add(NotifiesDB);
        }

        public class dtCarListDataTable : DataTable
        {
            public dtCarListDataTable() : base("dtCarList")
            {
                Columns.Add("ID", typeof(long));
                Columns.Add("ParentID", typeof(long));
                Columns.Add("Name", typeof(string));
                Columns.Add("CarDevice", typeof(int));
                Columns.Add("IsGroup", typeof(bool));
                Columns.Add("TelNum", typeof(string));
                Columns.Add("mainmask", typeof(int));
                Columns.Add("sensmask", typeof(int));
                Columns.Add("tempmask", typeof(int));
                Columns.Add("IconFN", typeof(string));
            }
        }

        public class CarSettingsDataTable : DataTable
        {
            public CarSettingsDataTable() : base("CarSettings")
            {
                Columns.Add("ID", typeof(long));
                Columns.Add("CarID", typeof(long));
                Columns.Add("Type", typeof(string));
                Columns.Add("CondID", typeof(int));
                Columns.Add("Period", typeof(int));
                Columns.Add("Radius", typeof(int));
                Columns.Add("T1", typeof(int));
                Columns.Add("T2", typeof(int));
                Columns.Add("T3", typeof(int));
                Columns.Add("KTFileName", typeof(string));
                Columns.Add("Redirect", typeof(int));
                Columns.Add("Params", typeof(string));
                Columns.Add("SettingsName", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }
        }

        public class NotifiesDBDataTable : DataTable
        {
            public NotifiesDBDataTable() : base("NotifiesDB")
            {
                Columns.Add("ID", typeof(long));
                Columns.Add("Sernum", typeof(int));
                Columns.Add("CarName", typeof(string));
                Columns.Add("MessageType", typeof(string));
                Columns.Add("NotifyType", typeof(string));
                Columns.Add("DT", typeof(DateTime));
                Columns.Add("Message", typeof(string));
                Columns.Add("Commited", typeof(bool));
            }

            public int Count
            {
                get { return Rows.Count; }
            }
        }
    }

    /// <summary>
    /// Настройки уведомлений ТС и групп (таблица CarSettings базы списка ТС)
    /// </summary>
    public static class NotifySettings
    {
        private static readonly NotifyDBDataSetTableAdapters.CarSettingsTableAdapter adapter = new NotifyDBDataSetTableAdapters.CarSettingsTableAdapter();

        static NotifySettings()
        {
            adapter.Connection.Open();
            adapter.CreateTable();
        }

        /// <summary>
        /// Строка настроек по ТС и типу; если у ТС её нет - настройки его группы
        /// </summary>
        public static void GetRowByIDAndType(Dictionary<long, CarGRParams> all, CarGRParams cgp, string type, out NotifyDBDataSet.CarSettingsDataTable cst)
        {
            cst = new NotifyDBDataSet.CarSettingsDataTable();
            lock (adapter)
            {
                adapter.FillByIDAndType(cst, cgp.ID, type);
            }
            if (cst.Count == 0 && all.ContainsKey(cgp.ParentID))
            {
                GetRowByIDAndType(all, all[cgp.ParentID], type, out cst);
            }
        }

        public static void InsertOrUpdateSettings(long id, string type, CS.NotifiesEnum extraType, int condId, int period, int radius,
                                                  int t1, int t2, int t3, string fileName, int redirect, string prms)
        {
            string complexType = extraType != CS.NotifiesEnum.NT_Priem ? extraType + "&" + type : type;
            lock (adapter)
            {
                adapter.InsertOrUpdate(id, complexType, condId, period, radius, t1, t2, t3, fileName ?? "", redirect, prms ?? "");
            }
        }

        public static void DeleteByIDAndType(long id, string complexType)
        {
            lock (adapter)
            {
                adapter.DeleteByIDAndType(id, complexType);
            }
        }

        public static void InsertOrUpdateSettingName(long id, string type, string name)
        {
            lock (adapter)
            {
                adapter.InsertOrUpdateSettingName(id, type, name ?? "");
            }
        }
    }
}

namespace ZalreZo.NotifyDBDataSetTableAdapters
{
    /// <summary>
    /// Общая часть адаптеров: соединение, транзакция, выполнение команд
    /// </summary>
    public abstract class SQLiteTableAdapter
    {
        public SQLiteConnection Connection { get; set; }
        public SQLiteTransaction Transaction { get; set; }

        protected SQLiteTableAdapter(string settingName)
        {
            Connection = new SQLiteConnection(Properties.Settings.Default[settingName].ToString());
        }

        private SQLiteCommand Command(string sql, object[] values)
        {
            var cmd = new SQLiteCommand(sql, Connection, Transaction);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        protected object Execute(bool scalar, string sql, params object[] values)
        {
            bool wasClosed = Connection.State != ConnectionState.Open;
            if (wasClosed) Connection.Open();
            try
            {
                using (var cmd = Command(sql, values))
                {
                    return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (wasClosed) Connection.Close();
            }
        }

        protected int Fill(DataTable table, string sql, params object[] values)
        {
            table.Clear();
            using (var da = new SQLiteDataAdapter(Command(sql, values)))
            {
                return da.Fill(table);
            }
        }
    }

    public class dtCarListTableAdapter : SQLiteTableAdapter
    {
        private const string Columns = "ID, ParentID, Name, CarDevice, IsGroup, TelNum, mainmask, sensmask, tempmask, IconFN";

        public dtCarListTableAdapter() : base("CarListTableConnectionString") { }

        public int Fill(NotifyDBDataSet.dtCarListDataTable table)
        {
            return Fill(table, "SELECT " + Columns + " FROM CarList ORDER BY ID");
        }

        public int ByName(NotifyDBDataSet.dtCarListDataTable table, string name)
        {
            return Fill(table, "SELECT " + Columns + " FROM CarList WHERE IsGroup = 1 AND Name = @p0", name);
        }

        public int InsertRec(long parentId, string name, int carDevice, bool isGroup, string telNum, int mainmask, int sensmask, int tempmask, string iconFN)
        {
            return (int)Execute(false, "INSERT INTO CarList (ParentID, Name, CarDevice, IsGroup, TelNum, mainmask, sensmask, tempmask, IconFN) " +
                                       "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                parentId, name ?? "", carDevice, isGroup, telNum ?? "", mainmask, sensmask, tempmask, iconFN ?? "");
        }

        public object GetMaxID()
        {
            return Execute(true, "SELECT MAX(ID) FROM CarList");
        }

        public int DeleteRecByID(long id)
        {
            return (int)Execute(false, "DELETE FROM CarList WHERE ID = @p0", id);
        }

        public int UpdateParentIDByID(long parentId, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET ParentID = @p0 WHERE ID = @p1", parentId, id);
        }

        public int UpdateNameByID(string name, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET Name = @p0 WHERE ID = @p1", name ?? "", id);
        }

        public int UpdateCarDeviceById(int carDevice, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET CarDevice = @p0 WHERE ID = @p1", carDevice, id);
        }

        public int UpdateTelNumByID(string telNum, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET TelNum = @p0 WHERE ID = @p1", telNum ?? "", id);
        }

        public int UpdateMasksByID(int mainmask, int sensmask, int tempmask, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET mainmask = @p0, sensmask = @p1, tempmask = @p2 WHERE ID = @p3", mainmask, sensmask, tempmask, id);
        }

        public int UpdateIconByID(string iconFN, long id)
        {
            return (int)Execute(false, "UPDATE CarList SET IconFN = @p0 WHERE ID = @p1", iconFN ?? "", id);
        }

        public int ClearTable()
        {
            return (int)Execute(false, "DELETE FROM CarList");
        }

        public object CheckIfTableExist()
        {
            return Execute(true, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'CarList'");
        }

        public int CreateTable()
        {
            return (int)Execute(false, "CREATE TABLE CarList (ID INTEGER PRIMARY KEY AUTOINCREMENT, ParentID INTEGER NOT NULL DEFAULT -1, " +
                                       "Name TEXT NOT NULL DEFAULT '', CarDevice INTEGER NOT NULL DEFAULT -1, IsGroup BOOLEAN NOT NULL DEFAULT 0, " +
                                       "TelNum TEXT NOT NULL DEFAULT '', mainmask INTEGER NOT NULL DEFAULT 0, sensmask INTEGER NOT NULL DEFAULT 0, " +
                                       "tempmask INTEGER NOT NULL DEFAULT 0, IconFN TEXT NOT NULL DEFAULT '')");
        }
    }

    public class CarSettingsTableAdapter : SQLiteTableAdapter
    {
        public CarSettingsTableAdapter() : base("CarListTableConnectionString") { }

        public int FillByIDAndType(NotifyDBDataSet.CarSettingsDataTable table, long carId, string type)
        {
            return Fill(table, "SELECT * FROM CarSettings WHERE CarID = @p0 AND Type = @p1", carId, type);
        }

        public int InsertOrUpdate(long carId, string type, int condId, int period, int radius, int t1, int t2, int t3,
                                  string fileName, int redirect, string prms)
        {
            Execute(false, "INSERT OR IGNORE INTO CarSettings (CarID, Type) VALUES (@p0, @p1)", carId, type);
            return (int)Execute(false, "UPDATE CarSettings SET CondID = @p2, Period = @p3, Radius = @p4, T1 = @p5, T2 = @p6, T3 = @p7, " +
                                       "KTFileName = @p8, Redirect = @p9, Params = @p10 WHERE CarID = @p0 AND Type = @p1",
                                carId, type, condId, period, radius, t1, t2, t3, fileName, redirect, prms);
        }

        public int InsertOrUpdateSettingName(long carId, string type, string name)
        {
            Execute(false, "INSERT OR IGNORE INTO CarSettings (CarID, Type) VALUES (@p0, @p1)", carId, type);
            return (int)Execute(false, "UPDATE CarSettings SET SettingsName = @p2 WHERE CarID = @p0 AND Type = @p1", carId, type, name);
        }

        public int DeleteByIDAndType(long carId, string type)
        {
            return (int)Execute(false, "DELETE FROM CarSettings WHERE CarID = @p0 AND Type = @p1", carId, type);
        }

        public int CreateTable()
        {
            return (int)Execute(false, "CREATE TABLE IF NOT EXISTS CarSettings (ID INTEGER PRIMARY KEY AUTOINCREMENT, CarID INTEGER NOT NULL, " +
                                       "Type TEXT NOT NULL, CondID INTEGER NOT NULL DEFAULT 0, Period INTEGER NOT NULL DEFAULT 0, " +
                                       "Radius INTEGER NOT NULL DEFAULT 0, T1 INTEGER NOT NULL DEFAULT 0, T2 INTEGER NOT NULL DEFAULT 0, " +
                                       "T3 INTEGER NOT NULL DEFAULT 0, KTFileName TEXT NOT NULL DEFAULT '', Redirect INTEGER NOT NULL DEFAULT 0, " +
                                       "Params TEXT NOT NULL DEFAULT '', SettingsName TEXT NOT NULL DEFAULT '', UNIQUE (CarID, Type))");
        }
    }

    public class NotifiesDBTableAdapter : SQLiteTableAdapter
    {
        public NotifiesDBTableAdapter() : base("NotifiesConnectionString") { }

        public int Insert(int sernum, string carName, string messageType, string notifyType, DateTime dt, string message, bool commited)
        {
            return (int)Execute(false, "INSERT INTO NotifiesDB (Sernum, CarName, MessageType, NotifyType, DT, Message, Commited) " +
                                       "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                                sernum, carName, messageType, notifyType, dt, message, commited);
        }

        public NotifyDBDataSet.NotifiesDBDataTable GetDataBySernum(int sernum)
        {
            var table = new NotifyDBDataSet.NotifiesDBDataTable();
            Fill(table, "SELECT * FROM NotifiesDB WHERE Sernum = @p0 ORDER BY DT", sernum);
            return table;
        }

        public NotifyDBDataSet.NotifiesDBDataTable GetNewDataBySernum(int sernum)
        {
            var table = new NotifyDBDataSet.NotifiesDBDataTable();
            Fill(table, "SELECT * FROM NotifiesDB WHERE Sernum = @p0 AND Commited = 0 ORDER BY DT", sernum);
            return table;
        }

        public int CommitAll()
        {
            return (int)Execute(false, "UPDATE NotifiesDB SET Commited = 1 WHERE Commited = 0");
        }

        public int CommitBySernum(int sernum)
        {
            return (int)Execute(false, "UPDATE NotifiesDB SET Commited = 1 WHERE Sernum = @p0 AND Commited = 0", sernum);
        }

        public object CheckIfTableExist()
        {
            return Execute(true, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'NotifiesDB'");
        }

        public int CreateTable()
        {
            return (int)Execute(false, "CREATE TABLE NotifiesDB (ID INTEGER PRIMARY KEY AUTOINCREMENT, Sernum INTEGER NOT NULL, " +
                                       "CarName TEXT NOT NULL DEFAULT '', MessageType TEXT NOT NULL DEFAULT '', NotifyType TEXT NOT NULL DEFAULT '', " +
                                       "DT DATETIME NOT NULL, Message TEXT NOT NULL DEFAULT '', Commited BOOLEAN NOT NULL DEFAULT 0)");
        }
    }
}
