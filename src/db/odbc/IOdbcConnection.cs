/*
 * Declares database kind and query mode enums and a connection contract exposing host, id and
 * connection string, with connect, disconnect and a query returning object.
 */
using System.Data.Common;
using System.Data.Odbc;
using CatChecker.Library.Log;

namespace CatChecker.Library.db.odbc
{
	public enum connectionType
	{
		db2,
        oracle,
        mssql,
        access,
        mysql,
        postresql
	}

	public enum queryMode
	{
		execNonQuery,
		execQuery,
		execScalar
	}

	public interface IOdbcConnection
	{
		string host { get; }
		string id { get; }
		string connectionString { get; }
		void connect();
		void disconnect();
		object query(string sqlString, queryMode qMode, bool bSingleRow = false);
	}
}
