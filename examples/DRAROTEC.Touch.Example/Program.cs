using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using DRAROTEC.Data.SqlClient;
using DRAROTEC.Touch.Data;

namespace DRAROTEC.Touch.Example
{
	/// <summary>
	/// Esempio: crea i database dagli script distribuiti in una cartella del sostituto di SQL
	/// Server, collega la libreria, registra un operaio al lavoro su una commessa e ne chiude la
	/// timbratura.
	/// </summary>
	public static class Program
	{
		private const string USER = "sa";
		private const string PASSWORD = "esempio";

		public static int Main(string[] args)
		{
			string sFolder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "drarotec-esempio");
			if (Directory.Exists(sFolder))
				Directory.Delete(sFolder, true);
			Directory.CreateDirectory(sFolder);

			// 1. I database Oltre, Touch e UsSys, creati dagli script accanto all'assembly.
			foreach (string sDbName in new[] { "Oltre", "Touch", "UsSys" })
			{
				using (SqlConnection master = new SqlConnection(new SqlConnectionStringBuilder { DataSource = sFolder, InitialCatalog = "master" }.ConnectionString))
				{
					master.Open();
					SqlClientUtility.ExecuteSql(master, "CREATE DATABASE " + sDbName);
				}
				SqlClientUtility.ExecuteSqlBatchFile(sFolder, sDbName, USER, PASSWORD, Path.Combine(AppContext.BaseDirectory, sDbName + ".sql"));
			}

			// 2. La libreria collegata ai tre database.
			StringBuilder sbResMsg = new StringBuilder();
			HandleData DATI = HandleData.Connetti(sFolder, USER, PASSWORD, "Oltre", "Touch", "UsSys", null, null, sbResMsg);
			if (DATI == null)
			{
				Console.WriteLine(sbResMsg);
				return 1;
			}

			// 3. Un operaio, una commessa con il suo consuntivo e un inizio lavoro di due ore fa.
			Guid praCod = Guid.NewGuid();
			DateTime dtInizio = DateTime.Now.AddHours(-2);
			Exec("INSERT INTO operai (ope_nome, ope_key) VALUES ('Rossi Mario', 10)");
			Exec("INSERT INTO pratiche (pra_cod, pra_stato, pra_stato_lavorazione, pra_data_entr) VALUES (@p0, 'Aperta', 'Lavorazioni in corso', @p1)", praCod, dtInizio.Date);
			Exec("INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('CONS-123', @p0, @p1, 123, @p2, @p3)", praCod, (byte)DocTypes.Consuntivo, (short)dtInizio.Year, dtInizio);
			Exec("INSERT INTO ore_badge (bad_inizio, bad_causale, bad_terminale, ope_cod, doc_numero, doc_anno, doc_cod) VALUES (@p0, @p1, 1, 1, 123, @p2, 'CONS-123')",
				dtInizio, (byte)CausaleTimbratura.InizioLavoro, (short)dtInizio.Year);

			StringBuilder sbReport = new StringBuilder();
			bool bAperta = DATI.ExistsTimbratura(CausaleTimbratura.InizioLavoro, true, true, false, true, false, 1, (short)dtInizio.Year, 123, sbReport);
			Console.WriteLine("Lavori aperti: " + bAperta + sbReport);

			// 4. Fine lavoro sulla commessa: timbratura chiusa e record Selesta accodato.
			Commessa COMMESSA = new Commessa(false) { PraCod = praCod.ToString(), IsVeicolo = true, TimbraturaInizioLav = dtInizio, OreBadgeCod = 1 };
			COMMESSA.SchedaLavori.DocCod = "CONS-123";
			COMMESSA.SchedaLavori.DocNumero = 123;
			string sSelesta = Path.Combine(sFolder, "export", "timbrature.txt");
			bool bFine = DATI.RegistraFineLavoro(DateTime.Now, false, sSelesta, 1, 1, COMMESSA, sbResMsg);
			Console.WriteLine("Fine lavoro registrata: " + bFine + " " + sbResMsg);
			Console.WriteLine("Record Selesta: " + File.ReadAllText(sSelesta).Trim());

			sbReport.Clear();
			Console.WriteLine("Lavori ancora aperti: " + DATI.ExistsTimbratura(CausaleTimbratura.InizioLavoro, true, true, false, true, false, 1, (short)dtInizio.Year, 123, sbReport));

			// 5. Le voci degli ordini ricambi della commessa.
			Console.WriteLine("Voci ordini ricambi caricate: " + DATI.LoadVociOrdiniRicambi(COMMESSA, sbResMsg) + ", " + COMMESSA.VociOrdiniRicambi.Count + " voci");
			return 0;

			void Exec(string sSql, params object[] values)
			{
				SqlCommand cmd = new SqlCommand(sSql, DAL.Oltre.SqlConn);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
