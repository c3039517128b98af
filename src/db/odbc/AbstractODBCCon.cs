using System.Data;
using System.Data.Odbc;

namespace CatChecker.Library.db.odbc
{
    /// <summary>
    /// Base of the ODBC connections: opens, closes and queries one OdbcConnection on the
    /// connectionString the subclass builds.
    /// </summary>
    public abstract class AbstractODBCCon
    {
        private OdbcConnection _connection = null;

        public abstract string id { get; }

        public abstract string connectionString { get; }

        public abstract string host { get; }

        public AbstractODBCCon()
        {
        }

        /// <summary>
        /// Opens the connection; a failed connect throws an OdbcException.
        /// </summary>
        protected void _connect()
        {
            if (_connection == null)
            {
                _connection = new OdbcConnection(connectionString);
            }

            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        protected void _disconnect()
        {
            if (_connection != null)
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// execNonQuery gives the affected row count, execScalar the first column of the first row,
        /// execQuery a DataTable of all rows or, with bSingleRow, its first DataRow (null if none).
        /// </summary>
        protected object _query(string sqlString, queryMode qMode, bool bSingleRow)
        {
            using (OdbcCommand command = new OdbcCommand(sqlString, _connection))
            {
                if (qMode == queryMode.execNonQuery)
                {
                    return command.ExecuteNonQuery();
                }

                if (qMode == queryMode.execScalar)
                {
                    return command.ExecuteScalar();
                }

                DataTable table = new DataTable();
                using (OdbcDataAdapter adapter = new OdbcDataAdapter(command))
                {
                    adapter.Fill(table);
                }

                if (bSingleRow)
                {
                    return (table.Rows.Count > 0 ? table.Rows[0] : null);
                }

                return table;
            }
        }
    }
}
