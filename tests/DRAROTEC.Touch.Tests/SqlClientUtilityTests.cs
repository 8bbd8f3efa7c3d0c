/*
 * Runs SqlClientUtility against fresh StandIn databases: scripts split into batches, checks of
 * connections and database existence, and row locks taken through named cursors on two connections
 * to the same database.
 */
using System.Data.SqlClient;
using DRAROTEC.Data.SqlClient;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Parte 001: script divisi da GO, verifica di connessione e database, blocco delle righe.
	/// </summary>
	public class SqlClientUtilityTests
	{
		[Fact]
		public void ExecuteSql_SplitsOnEveryGoLineAndStopsAtTheFirstFailingBatch()
		{
			using (StandIn db = new StandIn(false))
			using (SqlConnection conn = db.Open("Oltre"))
			{
				// GO separates batches when it stands alone on a line, in any case and with
				// surrounding spaces; the go inside the string literal and after the -- comment
				// does not split.
				string sScript = "CREATE TABLE prova (n int, t varchar(20))\r\nGO\r\nINSERT INTO prova VALUES (1, 'go on') -- go\r\n  go  \r\nINSERT INTO manca VALUES (1)\r\nGo\r\nINSERT INTO prova VALUES (2, '')";

				Assert.Throws<SqlException>(() => SqlClientUtility.ExecuteSql(conn, sScript));
				// The first failing batch throws. Earlier batches stay applied and later ones
				// never run, so the table holds only the 'go on' row.
				Assert.Equal("go on", db.Scalar("Oltre", "SELECT t FROM prova"));
			}
		}

		[Fact]
		public void CheckSqlConnection_TrueOnlyForAReachableDatabase()
		{
			using (StandIn db = new StandIn(false))
			{
				Assert.True(SqlClientUtility.CheckSqlConnection(db.Folder, "Oltre", StandIn.User, StandIn.Password));
				Assert.False(SqlClientUtility.CheckSqlConnection(db.Folder, "Altro", StandIn.User, StandIn.Password));
				Assert.False(SqlClientUtility.CheckSqlConnection(db.Folder + "-manca", "Oltre", StandIn.User, StandIn.Password));
			}
		}

		[Fact]
		public void TryCheckExistsDatabase_TrueFalseOrNullWhenItCannotCheck()
		{
			using (StandIn db = new StandIn(false))
			{
				Assert.True(SqlClientUtility.TryCheckExistsDatabase(db.Folder, "Touch", StandIn.User, StandIn.Password));
				Assert.False(SqlClientUtility.TryCheckExistsDatabase(db.Folder, "Altro", StandIn.User, StandIn.Password));
				Assert.False(SqlClientUtility.TryCheckExistsDatabase(db.ConnString("master"), null));
				// A wrong password, like an unreachable folder below, yields null: the check could
				// not be made. A database that does not exist gives false instead.
				Assert.Null(SqlClientUtility.TryCheckExistsDatabase(db.Folder, "Touch", StandIn.User, ""));
				Assert.Null(SqlClientUtility.TryCheckExistsDatabase(db.Folder + "-manca", "Touch", StandIn.User, StandIn.Password));

				SqlConnectionStringBuilder sbConn = new SqlConnectionStringBuilder(db.ConnString("UsSys"));
				Assert.True(SqlClientUtility.TryCheckExistsDatabase(sbConn));
				// The builder overload leaves the builder's InitialCatalog as it was.
				Assert.Equal("UsSys", sbConn.InitialCatalog);
			}
		}

		[Fact]
		public void LockPratica_HeldByOneConnectionUntilItUnlocks()
		{
			using (StandIn db = new StandIn(false))
			using (SqlConnection connA = db.Open("Oltre"))
			using (SqlConnection connB = db.Open("Oltre"))
			{
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod) VALUES (@p0)", "0f8fad5b-d9cb-469f-a165-70867728950e");
				string sQuery = "SELECT * FROM pratiche WHERE pra_cod = '0f8fad5b-d9cb-469f-a165-70867728950e'";

				Assert.True(SqlClientUtility.LockPratica(connA, sQuery, "cur_a"));
				// While connA holds the lock, connB sees the row as locked and cannot take it, and
				// a probe from connA itself reports no lock.
				Assert.True(SqlClientUtility.IsPraticaLocked(connB, sQuery, "cur_b"));
				Assert.False(SqlClientUtility.LockPratica(connB, sQuery, "cur_b"));
				Assert.False(SqlClientUtility.IsRowLocked(connA, sQuery, "cur_probe"));

				Assert.True(SqlClientUtility.UnlockPratica(connA, "cur_a"));
				// After UnlockPratica, connB can lock the same row; UnlockRow releases a cursor
				// given a command on the connection that holds it.
				Assert.True(SqlClientUtility.LockPratica(connB, sQuery, "cur_b"));
				Assert.True(SqlClientUtility.UnlockRow(new SqlCommand { Connection = connB }, "cur_b"));
			}
		}
	}
}
