/*
 * Runs each ODBC connection type from ODBCConFactory against the same test database. It creates a
 * session table, inserts rows, and reads them back in every query mode. It then disconnects and
 * reconnects. A separate fact checks that a bad password throws and that an unhandled type gives
 * null.
 */
using System;
using System.Data;
using System.Data.Odbc;
using CatChecker.Library.db.odbc;
using Xunit;

namespace CatChecker.Library.Tests
{
    /// <summary>
    /// PostgreSQL stands in for DB2, Oracle and SQL Server (stubs/odbc, found through ODBCSYSINI).
    /// </summary>
    public class ODBCConTests
    {
        [Theory]
        [InlineData(connectionType.db2, "catchecker")]
        [InlineData(connectionType.mssql, "catchecker")]
        [InlineData(connectionType.oracle, "catchecker")]
        [InlineData(connectionType.oracle, "127.0.0.1")]
        public void connectionRunsQueriesAndReconnects(connectionType type, string hostOrDsn)
        {
            // Arguments are type, id, host or DSN, user and password; the connection comes back
            // already open, since queries run without connect(). The Oracle case with an address
            // shows that a host is accepted as well as a DSN.
            IOdbcConnection connection = ODBCConFactory.createConnection(type, "test", hostOrDsn, "catchecker", "catchecker");

            // A TEMP table lives only for this session, so each theory case starts empty.
            connection.query("CREATE TEMP TABLE hosts (id int, name varchar(20))", queryMode.execNonQuery);
            Assert.Equal(2, connection.query("INSERT INTO hosts VALUES (1, 'srv01'), (2, 'srv02')", queryMode.execNonQuery));
            // The count's boxed type depends on the driver, so it is converted before comparing.
            Assert.Equal(2L, Convert.ToInt64(connection.query("SELECT count(*) FROM hosts", queryMode.execScalar)));
            DataTable table = (DataTable)connection.query("SELECT id, name FROM hosts ORDER BY id", queryMode.execQuery);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("srv02", table.Rows[1]["name"]);
            DataRow first = (DataRow)connection.query("SELECT id, name FROM hosts ORDER BY id", queryMode.execQuery, true);
            Assert.Equal("srv01", first["name"]);
            // With bSingleRow and no matching row, the result is null rather than an empty table.
            Assert.Null(connection.query("SELECT id FROM hosts WHERE id > 2", queryMode.execQuery, true));

            connection.disconnect();
            connection.connect();
            Assert.Equal(1, Convert.ToInt32(connection.query("SELECT 1", queryMode.execScalar)));
            connection.disconnect();
        }

        [Fact]
        public void wrongPasswordThrowsAndAnUnhandledTypeGivesNull()
        {
            // createConnection connects at once, so the bad password throws OdbcException from the
            // factory itself.
            Assert.Throws<OdbcException>(() => ODBCConFactory.createConnection(connectionType.db2, "test", "catchecker", "catchecker", "falsch"));
            // mysql has no branch in the factory and yields null.
            Assert.Null(ODBCConFactory.createConnection(connectionType.mysql, "test", "catchecker", "catchecker", "catchecker"));
        }
    }
}
