using System;
namespace CatChecker.Library.db.odbc
{
    public class ODBCConFactory
    {
        /// <summary>
        /// Erstellt eine neue ODBC-Verbindung (oracle, db2, mssql).
        /// </summary>
        /// <param name="conType">Type-Object aus connectionType</param>
        /// <param name="id">Freiwählbarer Identifikator der Verbindung (optional)</param>        
        /// <param name="hostOrDsn">Name des Hosts bzw. Datenbank (DSN-Name oder Hostname)</param>
        /// <param name="user">Benutzername</param>
        /// <param name="pass">Passwort</param>
        /// <returns></returns>
        public static IOdbcConnection createConnection(connectionType conType, String id, String hostOrDsn, String user, String pass)
        {
            IOdbcConnection odbcLink;

            if (conType == connectionType.db2)
            {
                odbcLink = new DB2Con(id, hostOrDsn, user, pass);
            }
            else if (conType == connectionType.oracle)
            {
                odbcLink = new ORCLCon(id, hostOrDsn, user, pass);
            }
            else if (conType == connectionType.mssql)
            {
                odbcLink = new MSSQLCon(id, hostOrDsn, user, pass);
            }
            else
            {
                // Callers get null rather than an exception for an unhandled type.
                odbcLink = null;
            }

            return odbcLink;
        }
    }
}
