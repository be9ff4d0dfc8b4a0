/*
 * Wraps one shared SQLite table adapter for notification records. The static constructor opens its
 * connection and makes sure the table exists on first use of NotifyDB. Reads and commits by serial
 * number go through that adapter while holding a lock on it, so calls from several threads run one
 * at a time. Also defines a time-stamped latitude and longitude record.
 */
namespace ZalreZo
{
    using System;
    using System.Windows;
    using System.Data;
    using System.Data.SQLite;


    #region Private

    class CHPInfo
    {

        public string Name = "";
        public string PExt = "";
        public string PInt = "";
        public string Prms = "";
    }

    #endregion Private

    #region Public

    public class CoordsInfo
    {
        public DateTime DT;
        public double Lat;
        public double Lng;

        public CoordsInfo(DateTime _DT, double _Lat, double _Lng)
        {
            DT = _DT;
            Lat = _Lat;
            Lng = _Lng;
        }
    }

    public static class NotifyDB
    {
#pragma warning disable 0169, 0649

        /// <summary>
        /// Shared by every method and also used as the lock object, so replacing it would let calls
        /// run unsynchronized.
        /// </summary>
        public static NotifyDBDataSetTableAdapters.NotifiesDBTableAdapter adapter = new NotifyDBDataSetTableAdapters.NotifiesDBTableAdapter();

        static NotifyDB()
        {
            // The connection string is read from the NotifiesConnectionString application setting
            // and must be opened before CreateTable queries the database.
            adapter.Connection = new SQLiteConnection(Properties.Settings.Default["NotifiesConnectionString"].ToString());
            if (adapter.Connection.State != System.Data.ConnectionState.Open)
                adapter.Connection.Open();

            CreateTable();
        }

        public static void CreateTable()
        {
            // A null or empty result from the existence check means the table is missing, so only
            // then is it created.
            if (String.IsNullOrEmpty((String)adapter.CheckIfTableExist()))
                adapter.CreateTable();
        }

        public static NotifyDBDataSet.NotifiesDBDataTable GetDataBySernum(int Sernum)
        {
            lock (adapter)
            {
                return adapter.GetDataBySernum(Sernum);
            }
        }

        public static NotifyDBDataSet.NotifiesDBDataTable GetNewDataBySernum(int Sernum)
        {
            lock (adapter)
            {
                return adapter.GetNewDataBySernum(Sernum);
            }
        }

        public static void CommitAll()
        {
            if (adapter != null)
            {
                lock (adapter)
                {
                    adapter.CommitAll();
                }
            }
        }

        public static void CommitBySernum(int Sernum)
        {
            if (adapter != null)
            {
                lock (adapter)
                {
                    adapter.CommitBySernum(Sernum);
                }
            }
        }
    }

    #endregion Public
}
