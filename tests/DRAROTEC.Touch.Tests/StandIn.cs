using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using DRAROTEC.Data.SqlClient;
using DRAROTEC.Touch.Data;
using Xunit;

// DAL e BLL sono statici: i test che li collegano non possono girare in parallelo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Una cartella nuova del sostituto di SQL Server con i database Oltre, Touch e UsSys creati
	/// dagli script distribuiti, e la libreria collegata come nell'esempio.
	/// </summary>
	public sealed class StandIn : IDisposable
	{
		public const string User = "sa";
		public const string Password = "touch";

		public string Folder { get; }
		public HandleData Data { get; }
		public StringBuilder Messages { get; } = new StringBuilder();

		public StandIn(bool bConnetti = true, string sDbEsterno = null, int? iTermCod = null)
		{
			Folder = Path.Combine(Path.GetTempPath(), "drarotec-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			CreateDatabase("Oltre", "Oltre.sql");
			CreateDatabase("Touch", "Touch.sql");
			CreateDatabase("UsSys", "UsSys.sql");
			if (sDbEsterno != null)
				CreateDatabase(sDbEsterno, "Oltre.sql");
			if (bConnetti)
				Data = HandleData.Connetti(Folder, User, Password, "Oltre", "Touch", "UsSys", sDbEsterno, iTermCod, Messages);
		}

		public void CreateDatabase(string sDbName, string sScript)
		{
			using (SqlConnection master = Open("master"))
				SqlClientUtility.ExecuteSql(master, "CREATE DATABASE " + sDbName);
			SqlClientUtility.ExecuteSqlBatchFile(Folder, sDbName, User, Password, Path.Combine(AppContext.BaseDirectory, sScript));
		}

		public SqlConnection Open(string sDbName)
		{
			SqlConnection conn = new SqlConnection(ConnString(sDbName));
			conn.Open();
			return conn;
		}

		public string ConnString(string sDbName)
		{
			return new SqlConnectionStringBuilder { DataSource = Folder, InitialCatalog = sDbName, UserID = User, Password = Password }.ConnectionString;
		}

		/// <summary>
		/// Esegue un comando con i parametri @p0, @p1, ... e restituisce le righe scritte.
		/// </summary>
		public int Exec(string sDbName, string sSql, params object[] values)
		{
			using (SqlConnection conn = Open(sDbName))
				return Command(conn, sSql, values).ExecuteNonQuery();
		}

		public object Scalar(string sDbName, string sSql, params object[] values)
		{
			using (SqlConnection conn = Open(sDbName))
				return Command(conn, sSql, values).ExecuteScalar();
		}

		private static SqlCommand Command(SqlConnection conn, string sSql, object[] values)
		{
			SqlCommand cmd = new SqlCommand(sSql, conn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		public void Dispose()
		{
			DAL.Oltre?.SqlConn?.Close();
			DAL.UsSys?.SqlConn?.Close();
			Data?.DbHandler.GetTouchDbConn().Close();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
