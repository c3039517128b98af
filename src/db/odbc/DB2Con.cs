/*
 * Builds a DSN-based ODBC connection string and connects right in the constructor. connect,
 * disconnect and query pass straight to the base class's _connect, _disconnect and _query.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CatChecker.Library.db.odbc
{
    public class DB2Con : AbstractODBCCon, IOdbcConnection
    {
        private string _id = "DB2Con";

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
        public DB2Con(String id, String host, String user, String pass)
            : base()
        {
            // A null id falls back to "DB2Con".
            _id = id ?? _id;

            // host is used as the DSN: host "DB", user "u" and pass "p" give
            // "DSN=DB;UID=u;Pwd=p;".
            _connectionString = String.Format("DSN={0};UID={1};Pwd={2};", host, user, pass);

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
