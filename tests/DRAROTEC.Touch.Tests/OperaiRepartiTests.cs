/*
 * Tests workers, departments, work types and corr_id associations against a test database opened
 * per test. Each test writes rows with the SQL the model objects build and reads them back through
 * DAL.Oltre readers. Tests seed tables with db.Exec, run the model's command, then check results
 * with Scalar or with the Riga, LeggiReparti and Corr helpers, which turn rows into pipe-joined
 * strings. Tests that depend on number or date formatting switch CurrentCulture to it-IT and
 * restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DRAROTEC.Touch.Data;
using DRAROTEC.Touch.Data.Utility;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Operai, reparti, tipologie di lavorazione e corrispondenze (corr_id).
	/// I costruttori di Operaio2, TipologiaLav e RepartoPerTipologiaLav creano immagini WPF: qui gli
	/// oggetti si creano senza costruttore (GetUninitializedObject) e si usano solo membri che non
	/// nominano tipi WPF.
	/// </summary>
	public class OperaiRepartiTests
	{
		#region Operai
		[Fact]
		public void Operai_QueryDiCaricamentoPerTipoERigheComeLeSelezionaLoScript()
		{
			// This scope also gives access to a database named Esterno, used further down for the
			// external operating mode.
			using (StandIn db = new StandIn(true, "Esterno"))
			{
				db.Exec("Oltre", "INSERT INTO attivita_operai (att_ope_key, att_ope_descr) VALUES (5, 'Lattoniere')");
				// The photo is passed as parameter @p0, so its three bytes come back as
				// ope_foto_data_size 3.
				db.Exec("Oltre", "INSERT INTO operai (ope_nome, att_ope_key, ope_foto_data) VALUES ('Verdi', 5, @p0)", new byte[] { 1, 2, 3 });
				// Neri is flagged deleted and must not appear in the loaded rows. Bianchi has no
				// activity, so its description and photo size come back empty.
				db.Exec("Oltre", "INSERT INTO operai (ope_nome, ope_fl_cancellato) VALUES ('Neri', 1), ('Bianchi', 0)");
				StringBuilder sbResMsg = new StringBuilder();
				Operai OPERAI = new Operai();

				// Each of the four full load types must return exactly the script copied next to
				// the test assembly; Niente and TuttoPerOltre3D return an empty string.
				string sScript = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LoadOperai.sql"));
				foreach (LoadTypes TIPO in new[] { LoadTypes.Tutto, LoadTypes.Specifici, LoadTypes.SpecificiPerReparto, LoadTypes.TuttoIndicandoQuelliSpecifici })
					Assert.Equal(sScript, OPERAI.GetLoadQuery(TIPO));
				Assert.Equal("", OPERAI.GetLoadQuery(LoadTypes.Niente));
				Assert.Equal("", OPERAI.GetLoadQuery(LoadTypes.TuttoPerOltre3D));

				List<string> RIGHE = new List<string>();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(OPERAI.GetLoadQuery(LoadTypes.Tutto), sbResMsg, "operai", CommandBehavior.Default))
					while (sdr.Read())
						RIGHE.Add(sdr["ope_nome"] + "|" + sdr["att_ope_descr"] + "|" + sdr["ope_foto_data_size"]);
				// Bianchi precedes Verdi although inserted later, so the order comes from the
				// script and not from insertion.
				Assert.Equal(new[] { "Bianchi||", "Verdi|Lattoniere|3" }, RIGHE);

				// Modalità esterna: la query legge ope_foto_data_size come colonna della tabella operai del
				// database esterno (inventory/sql.md §5); nessuno script distribuito la crea, perché il
				// database esterno è sostituito da Oltre.sql. La si aggiunge qui.
				db.Exec("Esterno", "ALTER TABLE operai ADD ope_foto_data_size int NULL");
				// Viola is deleted and must be skipped; Blu has a NULL size.
				db.Exec("Esterno", "INSERT INTO operai (ope_nome, ope_foto_data_size, ope_fl_cancellato) VALUES ('Gialli', 10, 0), ('Viola', 0, 1), ('Blu', NULL, 0)");
				using (DbDataReader sdr = db.Data.DbHandler.ReadOltreDbData(OPERAI.GetLoadQuery(LoadTypes.DatiPerModalitaOperativaEsterna)))
				{
					// The external-mode query returns exactly these three columns, the ones
					// GetDataDbOltreLike reads.
					Assert.Equal(new[] { "ope_cod", "ope_nome", "ope_foto_data_size" }, Enumerable.Range(0, sdr.FieldCount).Select(sdr.GetName));
					while (sdr.Read())
					{
						Operaio2 OPERAIO = NuovoOperaio();
						Assert.True(OPERAIO.GetDataDbOltreLike(sdr, sbResMsg));
						OPERAI.Add(OPERAIO);
					}
				}
				// Viola is absent, and Blu with code 3 precedes Gialli with code 1, so the order
				// is not by ascending code.
				Assert.Equal(new[] { "Blu", "Gialli" }, OPERAI.Select(O => O.OpeNome));
				Assert.Equal(new[] { 3, 1 }, OPERAI.Select(O => O.OpeCod));
				Assert.Equal(0, sbResMsg.Length);

				// Un database "simile a Oltre" senza la colonna: errore nel messaggio, nessuna eccezione.
				using (DbDataReader sdr = db.Data.DbHandler.ReadOltreDbData("SELECT ope_cod FROM operai"))
				{
					// The reader is moved onto a row first, so the failure comes from the missing
					// columns and not from an empty reader.
					sdr.Read();
					Assert.False(NuovoOperaio().GetDataDbOltreLike(sdr, sbResMsg));
				}
				Assert.StartsWith("Colonna non trovata nel risultato della query.", sbResMsg.ToString());
			}
		}

		[Fact]
		public void Operaio_InseritoAggiornatoEFotoSulloSchemaDiOltre()
		{
			// Il terminale gira con la cultura italiana (virgola decimale).
			CultureInfo CULTURA = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("it-IT");
			try
			{
				using (StandIn db = new StandIn())
				{
					db.Exec("Oltre", "INSERT INTO attivita_operai (att_ope_key, att_ope_descr) VALUES (5, 'Lattoniere')");
					StringBuilder sbResMsg = new StringBuilder();
					Operaio2 OPERAIO = NuovoOperaio();
					OPERAIO.OpeNome = "D'Amico Mario";
					OPERAIO.CodFisc = "DMCMRA80C05H501U";
					OPERAIO.DataNascita = new DateTime(1980, 3, 5);
					OPERAIO.IsConiugato = true;
					OPERAIO.NumeroFigli = 2;
					OPERAIO.OpeKey = 12;
					OPERAIO.AttOpeKey = 5;
					OPERAIO.IdTerminale = "T1";
					// Under it-IT a decimal comma written into the SQL would alter the number; the
					// row checks expect 62.5 and later 37.25 back.
					OPERAIO.OpeOreProdPerc = 62.5;
					OPERAIO.OpeFotoData = new byte[0];

					Assert.StartsWith("INSERT INTO operai", OPERAIO.GetWriteRowSqlCmd());
					// Save hands back the new identity in nOpeCod. Copying it into OpeCod makes
					// SaveFoto and the later UPDATE target this row.
					Assert.True(DAL.Oltre.Save(OPERAIO.GetWriteRowSqlCmd(), out int? nOpeCod, sbResMsg, true), sbResMsg.ToString());
					OPERAIO.OpeCod = nOpeCod.Value;

					// Una foto vuota non si scrive; poi la foto va sulla riga appena inserita.
					Assert.True(OPERAIO.SaveFoto(DAL.Oltre.SqlConn));
					// After the empty photo the column is still NULL.
					Assert.Equal(DBNull.Value, db.Scalar("Oltre", "SELECT ope_foto_data FROM operai"));
					OPERAIO.OpeFotoData = new byte[] { 9, 8, 7, 6 };
					Assert.True(OPERAIO.SaveFoto(DAL.Oltre.SqlConn));

					// Riga reads through SqlLoadQuery: the date as yyyy-MM-dd, size 4 from the
					// four photo bytes, the activity text from the join and the deleted flag
					// False.
					Assert.Equal("D'Amico Mario|DMCMRA80C05H501U|1980-03-05|True|2|12|5|T1|62.5|4|Lattoniere|False", Riga(OPERAIO.SqlLoadQuery));

					OPERAIO.OpeNome = "D'Amico Maria";
					// A null birth date comes back as an empty field, and IsCancellato shows as
					// True in the last field.
					OPERAIO.DataNascita = null;
					OPERAIO.IsCancellato = true;
					OPERAIO.OpeOreProdPerc = 37.25;
					// With OpeCod set the command becomes an UPDATE, and the table still holds a
					// single row.
					Assert.StartsWith("UPDATE operai SET", OPERAIO.GetWriteRowSqlCmd());
					Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(OPERAIO.GetWriteRowSqlCmd(), "operaio", sbResMsg, false).Item1);
					Assert.Equal("D'Amico Maria|DMCMRA80C05H501U||True|2|12|5|T1|37.25|4|Lattoniere|True", Riga(OPERAIO.SqlLoadQuery));
					Assert.Equal(1L, db.Scalar("Oltre", "SELECT COUNT(*) FROM operai"));
					Assert.Equal(0, sbResMsg.Length);
				}
			}
			finally
			{
				CultureInfo.CurrentCulture = CULTURA;
			}
		}

		[Fact]
		public void Operaio_RuoliDallaQuotaProduttivaCodiceETestiVisualizzati()
		{
			Operaio2 OPERAIO = NuovoOperaio();
			// Values above 100 are clamped to 100 and, further down, values below 0 to 0; with
			// only the operaio role the quota can reach 100.
			OPERAIO.OpeOreProdPerc = 120;
			Assert.Equal(100, OPERAIO.OpeOreProdPerc);
			Assert.True(OPERAIO.IsOperaio);
			Assert.False(OPERAIO.IsImpiegato);

			// Each role change resets the quota: both roles give 50, impiegato alone gives 0,
			// operaio alone gives 100.
			OPERAIO.IsImpiegato = true;
			Assert.Equal(50, OPERAIO.OpeOreProdPerc);
			OPERAIO.IsOperaio = false;
			Assert.Equal(0, OPERAIO.OpeOreProdPerc);
			// Almeno un ruolo resta: togliere anche impiegato non cambia nulla.
			OPERAIO.IsImpiegato = false;
			Assert.Equal(0, OPERAIO.OpeOreProdPerc);
			Assert.True(OPERAIO.IsImpiegato);
			OPERAIO.IsOperaio = true;
			Assert.Equal(50, OPERAIO.OpeOreProdPerc);
			OPERAIO.IsImpiegato = false;
			Assert.Equal(100, OPERAIO.OpeOreProdPerc);
			OPERAIO.OpeOreProdPerc = -5;
			Assert.Equal(0, OPERAIO.OpeOreProdPerc);

			CultureInfo CULTURA = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("it-IT");
			try
			{
				OPERAIO.OpeNome = "Rossi Mario";
				OPERAIO.CodFisc = "rssmra80c05h501u";
				OPERAIO.DataNascita = new DateTime(1980, 3, 5);
				// The code is name and fiscal code upper-cased, then the birth date as dd/MM/yyyy
				// under it-IT; a null date or fiscal code is simply left out.
				Assert.Equal("ROSSI MARIORSSMRA80C05H501U05/03/1980", OPERAIO.FormaStringaToCode());
				OPERAIO.DataNascita = null;
				Assert.Equal("ROSSI MARIORSSMRA80C05H501U", OPERAIO.FormaStringaToCode());
				OPERAIO.CodFisc = null;
				Assert.Equal("ROSSI MARIO", OPERAIO.FormaStringaToCode());
			}
			finally
			{
				CultureInfo.CurrentCulture = CULTURA;
			}

			// With OpeCod still 0 the verbose code is the bare label.
			Assert.Equal("Codice: ", OPERAIO.OpeCodVerbose);
			OPERAIO.OpeCod = 7;
			Assert.Equal("Codice: 7", OPERAIO.OpeCodVerbose);
			Assert.Equal("Operaio: Rossi Mario (cod. 7)", OPERAIO.DescrLungaOperaio);
			OPERAIO.AttOpeDescr = "Lattoniere";
			Assert.Equal("Mansione: Lattoniere", OPERAIO.AttOpeDescrVerbose);

			// Il testo della timbratura si forma solo con l'entrata senza uscita già impostata; la data
			// intera solo per un'entrata del giorno prima.
			DateTime dtIeri = DateTime.Now.Date.AddDays(-1).AddHours(7.5);
			OPERAIO.TimbraturaEntrata = dtIeri;
			Assert.Equal("", OPERAIO.TimbraturaEntrataVerbose);
			OPERAIO.ExistsEntrataSenzaUscita = true;
			// Yesterday at 07:31 gives the dd/MM/yyyy HH:mm form; two days back at 07:30 gives
			// just 07:30.
			OPERAIO.TimbraturaEntrata = dtIeri.AddMinutes(1);
			Assert.Equal("Rossi Mario\r\nEntrata " + dtIeri.AddMinutes(1).ToString("dd/MM/yyyy HH:mm"), OPERAIO.TimbraturaEntrataVerbose);
			OPERAIO.TimbraturaEntrata = dtIeri.AddDays(-1);
			Assert.Equal("Rossi Mario\r\nEntrata 07:30", OPERAIO.TimbraturaEntrataVerbose);
			// The property changes above leave the object marked modified.
			Assert.True(OPERAIO.IsModified);
		}
		#endregion

		#region Reparti e tipologie di lavorazione
		[Fact]
		public void Reparti_ScrittiConUnSoloPredefinitoRilettiECancellati()
		{
			using (StandIn db = new StandIn())
			{
				StringBuilder sbResMsg = new StringBuilder();
				// Both departments ask to be default; after the inserts only the last written,
				// Verniciatura, keeps the flag, so a write with the flag clears it on the other
				// rows.
				Reparto LATTONERIA = new Reparto { Descrizione = "Lattoneria", IsDefault = true };
				Reparto VERNICIATURA = new Reparto { Descrizione = "Verniciatura", IsDefault = true };
				// A department with no description reads as "Nessun reparto" and is saved with
				// that text.
				Reparto SENZA_DESCR = new Reparto();
				Assert.Equal("Codice: ", SENZA_DESCR.RepCodVerbose);
				Assert.Equal("Nessun reparto", SENZA_DESCR.Descrizione);

				foreach (Reparto REPARTO in new[] { LATTONERIA, VERNICIATURA, SENZA_DESCR })
				{
					Assert.True(DAL.Oltre.Save(REPARTO.GetWriteRowSqlCmd(), out int? nRepCod, sbResMsg, true), sbResMsg.ToString());
					REPARTO.RepCod = nRepCod.Value;
				}
				Assert.Equal(new[] { "1|Lattoneria|False", "2|Verniciatura|True", "3|Nessun reparto|False" }, LeggiReparti());

				// Il flag dell'elemento in memoria resta: lo riporta il chiamante.
				LATTONERIA.IsDefault = false;
				// The quotes in the description survive the round trip, so the command escapes
				// them.
				LATTONERIA.Descrizione = "Lattoneria 'A'";
				// Writing with IsDefault false changes only the description; Verniciatura keeps
				// the flag.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(LATTONERIA.GetWriteRowSqlCmd(), "reparto", sbResMsg, false).Item1);
				Assert.Equal(new[] { "1|Lattoneria 'A'|False", "2|Verniciatura|True", "3|Nessun reparto|False" }, LeggiReparti());
				LATTONERIA.IsDefault = true;
				// Writing Lattoneria as default takes the flag from Verniciatura.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(LATTONERIA.GetWriteRowSqlCmd(), "reparto", sbResMsg, false).Item1);
				Assert.Equal(new[] { "1|Lattoneria 'A'|True", "2|Verniciatura|False", "3|Nessun reparto|False" }, LeggiReparti());

				// Only Verniciatura is removed; Lattoneria was already the default, so the flags
				// do not change.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(VERNICIATURA.GetDeleteRowCmd(), "reparto", sbResMsg, true).Item1);
				Assert.Equal(new[] { "1|Lattoneria 'A'|True", "3|Nessun reparto|False" }, LeggiReparti());
				Assert.Equal(0, sbResMsg.Length);

				// Reading one row back checks the verbose texts: the code label, the upper-case
				// prefix and ItemDescr.
				Reparto RILETTO = LeggiReparti<Reparto>("SELECT * FROM reparti WHERE rep_cod = 1")[0];
				Assert.Equal("Codice: 1", RILETTO.RepCodVerbose);
				Assert.Equal("REPARTO Lattoneria 'A'", RILETTO.DescrizioneVerbose);
				Assert.Equal("Lattoneria 'A'", RILETTO.ItemDescr);
			}
		}

		[Fact]
		public void TipologieLav_ScritteConLaSequenzaDeiRepartiRiscrittaPerIntero()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO reparti (rep_descr) VALUES ('Lattoneria'), ('Verniciatura'), ('Lucidatura')");
				StringBuilder sbResMsg = new StringBuilder();
				// Both types ask to be default; after the two inserts only Meccanica, written
				// last, keeps the flag.
				TipologiaLav CARROZZERIA = NuovaTipologia("Carrozzeria", true);
				TipologiaLav MECCANICA = NuovaTipologia("Meccanica", true);
				foreach (TipologiaLav TIPOLOGIA in new[] { CARROZZERIA, MECCANICA })
				{
					Assert.True(DAL.Oltre.Save(TIPOLOGIA.GetWriteRowSqlCmd(), out int? nTlaCod, sbResMsg, true), sbResMsg.ToString());
					TIPOLOGIA.TipoLavCod = nTlaCod.Value;
				}
				Assert.Equal("Meccanica", db.Scalar("Oltre", "SELECT tla_descr FROM tipologie_lav WHERE tla_is_default = 1"));
				CARROZZERIA.Descrizione = "Carrozzeria leggera";
				// Carrozzeria still has IsDefault true in memory, so this update makes it default
				// again: the read-back shows True for it and False for Meccanica.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(CARROZZERIA.GetWriteRowSqlCmd(), "tipologia", sbResMsg, false).Item1);
				TipologieLav TIPOLOGIE = new TipologieLav();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM tipologie_lav ORDER BY tla_cod", sbResMsg, "tipologie", CommandBehavior.Default))
					while (sdr.Read())
					{
						TipologiaLav TIPOLOGIA = NuovaTipologia(null, false);
						Assert.True(TIPOLOGIA.GetData(sdr, sbResMsg));
						TIPOLOGIE.Add(TIPOLOGIA);
					}
				Assert.Equal(new[] { "1|Carrozzeria leggera|True", "2|Meccanica|False" }, TIPOLOGIE.Select(T => T.TipoLavCod + "|" + T.Descrizione + "|" + T.IsDefault));

				// La sequenza: tutta cancellata e poi inserita; l'ultimo passo non ha un reparto successivo.
				ScriviSequenza(CARROZZERIA, Passo(1, 0, 2), Passo(2, 1, 3), Passo(3, 2, 0));
				ScriviSequenza(CARROZZERIA, Passo(3, 0, 1), Passo(1, 1, 0));
				ScriviSequenza(MECCANICA, Passo(2, 0, 0));
				Assert.Equal(new object[] { 1, DBNull.Value }, new[] { 0, 1 }.Select(i => db.Scalar("Oltre", "SELECT rep_cod_next FROM reparti_x_tipolav WHERE tla_cod = 1 AND rep_order_number = " + i)));

				List<RepartoPerTipologiaLav> PASSI = new List<RepartoPerTipologiaLav>();
				List<Reparto> REPARTI = new List<Reparto>();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM reparti_x_tipolav INNER JOIN reparti ON reparti_x_tipolav.rep_cod = reparti.rep_cod WHERE tla_cod = 1 ORDER BY rep_order_number", sbResMsg, "sequenza", CommandBehavior.Default))
					while (sdr.Read())
					{
						// Each joined row fills both a step and a department from the same reader.
						RepartoPerTipologiaLav PASSO = (RepartoPerTipologiaLav)RuntimeHelpers.GetUninitializedObject(typeof(RepartoPerTipologiaLav));
						Assert.True(PASSO.GetData(sdr, sbResMsg));
						PASSI.Add(PASSO);
						Reparto REPARTO = new Reparto();
						Assert.True(REPARTO.GetData(sdr, sbResMsg));
						REPARTI.Add(REPARTO);
					}
				// IsFirst is true only for order number 0, and the department takes its order
				// number within this type from the joined row.
				Assert.Equal(new[] { "1|3|0|1|True", "1|1|1|0|False" }, PASSI.Select(P => P.TipoLavCod + "|" + P.RepCod + "|" + P.RepOrderNumber + "|" + P.RepCodNext + "|" + P.IsFirst));
				Assert.Equal(new[] { "Lucidatura|0", "Lattoneria|1" }, REPARTI.Select(R => R.Descrizione + "|" + R.RepOrderNumber4GivenTipologiaLav));

				// Meccanica's single step must be removed before its type row, and the delete
				// reports one row.
				Assert.Equal(1, db.Exec("Oltre", MECCANICA.GetDeleteAllRepartiPerTipoLavSqlCmd()));
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(MECCANICA.GetDeleteRowCmd(), "tipologia", sbResMsg, true).Item1);
				Assert.Equal(1L, db.Scalar("Oltre", "SELECT COUNT(*) FROM tipologie_lav"));
				Assert.Equal(0, sbResMsg.Length);

				// Predefinita: quella segnata, altrimenti la prima; lista vuota: null.
				Assert.Same(TIPOLOGIE[0], TIPOLOGIE.DefaultItem);
				// With two flagged entries and a null at index 2, ResetDefault(2) leaves the first
				// false and the second true, without failing on the null.
				TIPOLOGIE[1].IsDefault = true;
				TIPOLOGIE.Add(null);
				TIPOLOGIE.ResetDefault(2);
				Assert.Equal(new[] { false, true }, TIPOLOGIE.Take(2).Select(T => T.IsDefault));
				TIPOLOGIE.RemoveAt(2);
				Assert.Same(TIPOLOGIE[1], TIPOLOGIE.DefaultItem);
				// After ResetDefault(0), DefaultItem is the first entry.
				TIPOLOGIE.ResetDefault(0);
				Assert.Same(TIPOLOGIE[0], TIPOLOGIE.DefaultItem);
				Assert.Null(new TipologieLav().DefaultItem);

				// Deletes every step of the type, then inserts each given step under the type's
				// code; each insert must affect exactly one row.
				void ScriviSequenza(TipologiaLav TIPOLOGIA, params RepartoPerTipologiaLav[] SEQUENZA)
				{
					db.Exec("Oltre", TIPOLOGIA.GetDeleteAllRepartiPerTipoLavSqlCmd());
					foreach (RepartoPerTipologiaLav PASSO in SEQUENZA)
					{
						PASSO.TipoLavCod = TIPOLOGIA.TipoLavCod;
						Assert.Equal(1, db.Exec("Oltre", PASSO.GetInsertRowCmd()));
					}
				}
			}
		}
		#endregion

		#region Corrispondenze
		[Fact]
		public void CorrId_SelectEDeletePerAssociazioneConLeLavorazioniInCorso()
		{
			using (StandIn db = new StandIn())
			{
				// Two pratiche, one in progress and one finished, carry documents D1 and P1 on the
				// first and D2 on the second, so lavorazione associations can be filtered by
				// pratica state.
				Guid IN_CORSO = Guid.NewGuid(), TERMINATA = Guid.NewGuid();
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod, pra_stato_lavorazione) VALUES (@p0, 'Lavorazioni in corso'), (@p1, 'Lavorazioni terminate')", IN_CORSO, TERMINATA);
				db.Exec("Oltre", "INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('D1', @p0, 1, 1, 2024, '20240102'), ('D2', @p1, 1, 2, 2024, '20240102'), ('P1', @p0, 2, 3, 2024, '20240102')", IN_CORSO, TERMINATA);
				// Rows differ from the base '7', '12', '5' of type 1 with id types 1, 3, 4 one
				// field at a time, so each query below shows which fields it filters on; O'K tests
				// quote escaping.
				db.Exec("Oltre", @"INSERT INTO corr_id (corr_type, corr_type_id0, corr_type_id1, corr_type_id2, corr_id0, corr_id1, corr_id2) VALUES
					(1, 1, 3, 4, '7', '12', '5'), (1, 1, 3, 4, '8', '12', '5'), (2, 1, 3, 4, '7', '12', '5'), (1, 2, 3, 4, '3', '12', '5'),
					(1, 1, 3, 5, '7', '12', 'D1'), (1, 1, 3, 5, '7', '12', 'D2'), (1, 1, 3, 5, '7', '12', 'P1'), (1, 1, 3, 5, 'O''K', '12', 'D1')");

				// This type matches id0 and id1 with an empty third id, excluding worker 8 and the
				// type-2 row.
				Assert.Equal(new[] { "7|12|5" }, Corr(CorrAssociazioneTypes.MansioniPerOperaioPerTerminale, "7", "12", ""));
				// The per-department type returns only department 3 and ignores the "x" passed as
				// third id.
				Assert.Equal(new[] { "3|12|5" }, Corr(CorrAssociazioneTypes.MansioniPerOperaioPerReparto, "3", "12", "x"));
				// Only D1 comes back: D2 sits on a finished pratica, and P1 is left out although
				// its pratica is in progress.
				Assert.Equal(new[] { "7|12|D1" }, Corr(CorrAssociazioneTypes.OperaiPerLavoroPerTerminale, "7", "", ""));
				// Only the third id is used: both workers on D1 come back, including O'K, and the
				// "9" ids are ignored.
				Assert.Equal(new[] { "7|12|D1", "O'K|12|D1" }, Corr(CorrAssociazioneTypes.OperaiPerLavoro, "9", "9", "D1"));
				// OperaiPerTerminale non filtra il terzo tipo: mansioni e lavorazioni, senza il join.
				Assert.Equal(new[] { "7|12|5", "7|12|D1", "7|12|D2", "7|12|P1" }, Corr(CorrAssociazioneTypes.OperaiPerTerminale, "7", "", ""));
				// The quote in O'K must be escaped for the match to find its row.
				Assert.Equal(new[] { "O'K|12|D1" }, Corr(CorrAssociazioneTypes.OperaiPerTerminale, "O'K", "", ""));

				// La cancellazione non ha il join: toglie tutte le lavorazioni del terminale.
				Assert.Equal(3, db.Exec("Oltre", DataUtility.GetCorrIdSqlCmd(CorrIdSqlCmdTypes.Delete, CorrAssociazioneTypes.OperaiPerLavoroPerTerminale, "7", "", "")));
				// Only the type-1 mansione row of worker 7 goes; the type-2 row with the same ids
				// survives, as the last count shows.
				Assert.Equal(1, db.Exec("Oltre", DataUtility.GetCorrIdSqlCmd(CorrIdSqlCmdTypes.Delete, CorrAssociazioneTypes.MansioniPerOperaioPerTerminale, "7", "12", "")));
				Assert.Equal(4L, db.Scalar("Oltre", "SELECT COUNT(*) FROM corr_id"));
				Assert.Equal(1L, db.Scalar("Oltre", "SELECT COUNT(*) FROM corr_id WHERE corr_type = 2 AND corr_id0 = '7'"));
			}
		}

		[Fact]
		public void Mansioni_FlagAzzeratiSenzaCorrispondenzeDellOperaioPerTerminaleORreparto()
		{
			// Keys 5 and 6 start flagged and key 9 does not; the calls below recompute the flags
			// from the worker's associations.
			AttivitaOperai LATTONIERE = new AttivitaOperai { AttOpeKey = 5, HaCorrispondenze = true };
			AttivitaOperai VERNICIATORE = new AttivitaOperai { AttOpeKey = 6, HaCorrispondenze = true };
			AttivitaOperai GOMMISTA = new AttivitaOperai { AttOpeKey = 9 };
			CAttivitaOperaiList MANSIONI = new CAttivitaOperaiList(new List<AttivitaOperai> { LATTONIERE, VERNICIATORE, GOMMISTA });
			Operaio2 OPERAIO = NuovoOperaio();
			OPERAIO.OpeKey = 12;
			OPERAIO.HaCorrispondenze = true;

			// Le corrispondenze dell'operaio nascono, come nel programma, dalle mansioni segnate.
			OPERAIO.SetMansCorr("7", MANSIONI, false);
			// Department 3 gets the mansione with key 5, department 4 the one with key 6.
			OPERAIO.SetMansPerOpePerRepCorr("3", new CAttivitaOperaiList(new List<AttivitaOperai> { LATTONIERE }), false);
			OPERAIO.SetMansPerOpePerRepCorr("4", new CAttivitaOperaiList(new List<AttivitaOperai> { VERNICIATORE }), false);
			Assert.Equal(new[] { "3|12|5", "4|12|6" }, OPERAIO.MansioniPerOperaioPerReparto.Select(C => C.CorrId0 + "|" + C.CorrId1 + "|" + C.CorrId2));
			Assert.Equal(new[] { "7|12|5", "7|12|6" }, OPERAIO.MansioniPerOperaioPerTerminale.Select(C => C.CorrId0 + "|" + C.CorrId1 + "|" + C.CorrId2));

			// Terminal 7 holds both of the worker's mansioni, so keys 5 and 6 stay flagged and 9
			// stays clear.
			MANSIONI.SetHaCorrispondenzeStatus(OPERAIO, new Terminale { TermCod = 7 });
			Assert.Equal(new[] { true, true, false }, MANSIONI.Select(M => M.HaCorrispondenze));
			// Department 3 has only key 5, so VERNICIATORE loses its flag.
			MANSIONI.SetHaCorrispondenzeStatus(OPERAIO, new Reparto { RepCod = 3 });
			Assert.Equal(new[] { true, false, false }, MANSIONI.Select(M => M.HaCorrispondenze));
			VERNICIATORE.HaCorrispondenze = true;
			// With only the worker given, keys 5 and 6 come out flagged after VERNICIATORE is set
			// again.
			MANSIONI.SetHaCorrispondenzeStatus(OPERAIO);
			Assert.Equal(new[] { true, true, false }, MANSIONI.Select(M => M.HaCorrispondenze));
			// Terminal 8 has no associations, so every flag is cleared.
			MANSIONI.SetHaCorrispondenzeStatus(OPERAIO, new Terminale { TermCod = 8 });
			Assert.Equal(new[] { false, false, false }, MANSIONI.Select(M => M.HaCorrispondenze));

			// Senza corrispondenze l'operaio perde tutte le liste, e le mansioni i flag.
			LATTONIERE.HaCorrispondenze = VERNICIATORE.HaCorrispondenze = true;
			new Operai(new List<Operaio2> { OPERAIO }).SetHaCorrispondenzeStatus(false);
			MANSIONI.SetHaCorrispondenzeStatus(OPERAIO);
			Assert.Equal(new[] { false, false, false }, MANSIONI.Select(M => M.HaCorrispondenze));
		}
		#endregion

		#region Aiuti
		/// <summary>
		/// Operaio2(bool) crea un'immagine WPF: l'operaio si crea senza costruttore, con le liste di
		/// corrispondenze che il costruttore gli darebbe.
		/// </summary>
		private static Operaio2 NuovoOperaio()
		{
			// No constructor runs, so every other field keeps its default value.
			Operaio2 OPERAIO = (Operaio2)RuntimeHelpers.GetUninitializedObject(typeof(Operaio2));
			OPERAIO.MansioniPerOperaioPerTerminale = new CCorrIdList();
			OPERAIO.MansioniPerOperaioPerReparto = new CCorrIdList();
			OPERAIO.LavorazioniPerOperaioPerTerminale = new CCorrIdList();
			return OPERAIO;
		}

		private static TipologiaLav NuovaTipologia(string sDescr, bool bIsDefault)
		{
			// Descrizione may be null, as for objects that GetData fills later.
			TipologiaLav TIPOLOGIA = (TipologiaLav)RuntimeHelpers.GetUninitializedObject(typeof(TipologiaLav));
			TIPOLOGIA.Descrizione = sDescr;
			TIPOLOGIA.IsDefault = bIsDefault;
			return TIPOLOGIA;
		}

		/// <summary>
		/// byOrder is the position in the sequence; iRepCodNext 0 marks the last step, which the
		/// database stores as NULL.
		/// </summary>
		private static RepartoPerTipologiaLav Passo(int iRepCod, byte byOrder, int iRepCodNext)
		{
			RepartoPerTipologiaLav PASSO = (RepartoPerTipologiaLav)RuntimeHelpers.GetUninitializedObject(typeof(RepartoPerTipologiaLav));
			PASSO.RepCod = iRepCod;
			PASSO.RepOrderNumber = byOrder;
			PASSO.RepCodNext = iRepCodNext;
			return PASSO;
		}

		private static string Riga(string sQuery)
		{
			// SingleRow reads only the first row, so the query from SqlLoadQuery must select the
			// single worker.
			using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(sQuery, new StringBuilder(), "operai", CommandBehavior.SingleRow))
			{
				Assert.True(sdr.Read());
				string[] COLONNE = { "ope_nome", "ope_cod_fisc", "ope_data_nascita", "ope_coniug", "ope_num_figli", "ope_key", "att_ope_key", "ope_machine_id", "ope_ore_prod_perc", "ope_foto_data_size", "att_ope_descr", "ope_fl_cancellato" };
				// Dates are written as yyyy-MM-dd and other values with the invariant culture, so
				// 62.5 does not become 62,5 under it-IT; DBNull gives an empty field.
				return string.Join("|", COLONNE.Select(c => sdr[c] is DateTime dt ? dt.ToString("yyyy-MM-dd") : Convert.ToString(sdr[c], CultureInfo.InvariantCulture)));
			}
		}

		private static List<string> LeggiReparti()
		{
			return LeggiReparti<Reparto>("SELECT * FROM reparti ORDER BY rep_cod").Select(R => R.RepCod + "|" + R.Descrizione + "|" + R.IsDefault).ToList();
		}

		/// <summary>
		/// T must be a Reparto with a public parameterless constructor; GetData must succeed on
		/// every row.
		/// </summary>
		private static List<T> LeggiReparti<T>(string sQuery) where T : Reparto, new()
		{
			List<T> REPARTI = new List<T>();
			StringBuilder sbResMsg = new StringBuilder();
			using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(sQuery, sbResMsg, "reparti", CommandBehavior.Default))
				while (sdr.Read())
				{
					T REPARTO = new T();
					Assert.True(REPARTO.GetData(sdr, sbResMsg));
					REPARTI.Add(REPARTO);
				}
			return REPARTI;
		}

		private static List<string> Corr(CorrAssociazioneTypes TIPO, string sId0, string sId1, string sId2)
		{
			List<string> RIGHE = new List<string>();
			using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(DataUtility.GetCorrIdSqlCmd(CorrIdSqlCmdTypes.Select, TIPO, sId0, sId1, sId2), new StringBuilder(), "corr_id", CommandBehavior.Default))
				while (sdr.Read())
					RIGHE.Add(sdr["corr_id0"] + "|" + sdr["corr_id1"] + "|" + sdr["corr_id2"]);
			// Ordinal sorting makes the assertions independent of the order the server returns
			// rows in.
			return RIGHE.OrderBy(s => s, StringComparer.Ordinal).ToList();
		}
		#endregion
	}
}
