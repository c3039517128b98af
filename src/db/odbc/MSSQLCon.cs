/*
 * Builds an ODBC connection string for the SQL Server driver around a data source name, and
 * connects right in the constructor. connect, disconnect and query pass straight to the base
 * class.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CatChecker.Library.db.odbc
{
    public class MSSQLCon : AbstractODBCCon, IOdbcConnection
    {
        private string _id = "MSSQLCon";

        override public string id
        {
            get { return _id; }
        }

        private string _connectionString = null;

        private const string _host = null;

        #region connectionString

        override public string connectionString
        {
            get { return _connectionString; }
        }

        #endregion connectionString
        #region host

        override public string host
        {
            // Always null; the target is named only by the DSN inside connectionString.
            get { return null; }
        }

        #endregion host

        #region constructor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="host"></param>
        public MSSQLCon(String id, String host, String user, String pass)
            : base()
        {
            // A null id falls back to "MSSQLCon".
            _id = id ?? _id;

            // DSN comes first, as ODBC uses whichever of DSN and DRIVER appears first; values are
            // inserted unescaped.
            _connectionString = String.Format("DSN={0};", host) + "DRIVER={SQL Server};"+
                String.Format("UID={0};Pwd={1};", user, pass);

            // Connects before the constructor returns. For host "DB", user "u" and pass "p", the
            // string used is "DSN=DB;DRIVER={SQL Server};UID=u;Pwd=p;".
            _connect();
        }

        #endregion constructor
        #region public methods

        public void connect()
        {
            _connect();
        }

        public void disconnect()
        {
            _disconnect();
        }

        public object query(string sqlString, queryMode qMode, bool bSingleRow = false)
        {
            return _query(sqlString, qMode, bSingleRow);
        }

        #endregion public methods
    }
}
