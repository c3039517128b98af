/*
 * Builds an ODBC connection string for the Oracle driver named in it and connects in the
 * constructor. It uses a server name or a data source name depending on whether the host contains
 * a dot. Unlike the other connection classes, it keeps the host and returns it from host. connect,
 * disconnect and query pass to the base class.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CatChecker.Library.db.odbc
{
    public class ORCLCon : AbstractODBCCon, IOdbcConnection
    {
        private string _id = "ORCLCon";

        override public string id
        {
            get { return _id; }
        }

        private string _connectionString = null;

        #region connectionString

        override public string connectionString
        {
            get { return _connectionString; }
        }

        #endregion connectionString
        private string _host = null;

        #region host

        override public string host
        {
            get { return _host; }
        }

        #endregion host

        #region constructor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="host"></param>
        public ORCLCon(String id, String host, String user, String pass)
            : base()
        {
            // A null id falls back to "ORCLCon".
            _id = id ?? _id;
            _host = host;

            // "a.b" gives "Driver={...};Server=a.b;UID=u;Pwd=p;", while "ORA" gives
            // "DSN=ORA;Driver={...};UID=u;Pwd=p;". A null host throws here.
            if (host.Contains("."))
            {
                _connectionString = "Driver={Microsoft ODBC for Oracle};"+
                    String.Format("Server={0};UID={1};Pwd={2};", host, user, pass);
            }
            else
            {
                // DSN comes first: of DSN and Driver, ODBC uses whichever appears first.
                _connectionString = String.Format("DSN={0};", host) + "Driver={Microsoft ODBC for Oracle};"+
                    String.Format("UID={0};Pwd={1};", user, pass);
            }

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
