/*
 * Checks the job data layer against a StandIn database. It covers spare-part order lines loaded
 * for a practice and saved with order row-version checks, the practice header and history, moving
 * a job to the next department and ending its work, a work sheet read from a documents row, and a
 * vehicle read, formatted and saved. Each test seeds the "Oltre" tables with db.Exec, then calls
 * methods on db.Data or goes straight to DAL.Oltre. The two order-line tests share the helpers
 * Ordini, Carica, Voce and Righe. Carica and Righe only see rows once Ordini has inserted them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DRAROTEC.Touch.Data;
using Xunit;
using R = DRAROTEC.Touch.Resources.Properties.Resources;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Commesse: voci degli ordini ricambi, storico, cambio di reparto e fine lavori, scheda lavori
	/// letta da documenti, veicolo.
	/// </summary>
	public class CommesseTests
	{
		/// <summary>
		/// PRATICA owns the document with the Paraurti and Faro lines. ALTRA owns the document with
		/// the Fanale line. VUOTA owns a document that no order line matches.
		/// </summary>
		private static readonly string PRATICA = "0b2c4e6f-1a3d-4c5e-8f70-91a2b3c4d5e6";
		private static readonly string ALTRA = "1c2d3e4f-5a6b-4c7d-8e9f-a0b1c2d3e4f5";
		private static readonly string VUOTA = "2d3e4f5a-6b7c-4d8e-9fa0-b1c2d3e4f5a6";

		#region Voci ordini ricambi
		[Fact]
		public void VociOrdiniRicambi_SoloDeiDocumentiDellaPraticaNelGiornoDelDocumento()
		{
			// The StandIn is disposed when the block ends, so each test seeds its own rows.
			using (StandIn db = new StandIn())
			{
				Ordini(db);
				StringBuilder sbResMsg = new StringBuilder();

				// La pratica VUOTA ha solo voci che differiscono dal suo documento (2, 11, 5 marzo) nel
				// tipo, nel giorno o nel numero: il metodo non ne trova e svuota la lista.
				Commessa COMMESSA = new Commessa(false) { PraCod = VUOTA };
				// A leftover entry is added first, so the empty assertion below proves the method
				// clears the list rather than leaving it as it was.
				COMMESSA.VociOrdiniRicambi.Add(Voce());
				// No matching rows is still a success: the result is true and no message is
				// written.
				Assert.True(db.Data.LoadVociOrdiniRicambi(COMMESSA, sbResMsg));
				Assert.Empty(COMMESSA.VociOrdiniRicambi);
				Assert.Equal(0, sbResMsg.Length);

				// Con delle voci il metodo creerebbe VoceOrdineRicambi (WPF): la stessa query, letta
				// come la legge il metodo.
				List<VoceOrdineRicambi> VOCI = Carica(PRATICA);
				// Carica sorts by description, so the indexes below do not depend on the order the
				// server returns rows.
				Assert.Equal(new[] { "Faro", "Paraurti" }, VOCI.Select(V => V.Descrizione));
				VoceOrdineRicambi FARO = VOCI[0], PARAURTI = VOCI[1];

				// The supplier name comes from the LEFT JOIN on fornitori; order 100 is the only
				// order with a supplier.
				Assert.Equal("Ricambi Srl", PARAURTI.FornitoreOrdineRicambi);
				Assert.Equal(100, PARAURTI.NumeroOrdineRicambi);
				Assert.Equal(StatiOrdineRicambi.Inviato, PARAURTI.StatoOrdineRicambi);
				// OrdRowVer keeps the order's rowversion exactly as read. The save methods compare
				// it against the database to spot orders changed since loading.
				Assert.Equal((byte[])db.Scalar("Oltre", "SELECT ord_row_ver FROM ordini WHERE ord_numero = 100"), PARAURTI.OrdRowVer);
				Assert.Equal(8, PARAURTI.OrdRowVer.Length);
				// The seeded price 12.5, quantity 2 and discount 7.5 come back with a comma
				// separator and two decimals. NULL discounted price and NULL actual delivery come
				// back as empty strings, and the planned delivery shows as day/month/year.
				Assert.Equal(new[] { "12,50", "2,00", "7,50", "", "09/03/2026", "" },
					new[] { PARAURTI.PrezzoAsString, PARAURTI.QuantitaAsString, PARAURTI.ScontoPercAsString, PARAURTI.PrezzoScontatoAsString, PARAURTI.DataPrevistaConsegnaRicambioString, PARAURTI.DataEffettivaConsegnaRicambioString });
				// Stato 0 is neither received nor cancelled.
				Assert.False(PARAURTI.IsRicevuto);
				Assert.Equal("", PARAURTI.IsAnnullatoToString);

				// Faro's stato 3 reads as both received and cancelled. Its quantity keeps the
				// minus sign, and a zero price shows as an empty string.
				Assert.True(FARO.IsRicevuto);
				Assert.Equal("Annullato", FARO.IsAnnullatoToString);
				Assert.Equal("08/03/2026", FARO.DataEffettivaConsegnaRicambioString);
				Assert.Equal("-1,00", FARO.QuantitaAsString);
				Assert.Equal("", FARO.PrezzoAsString);

				// Lettura non riuscita: il metodo lo dice e restituisce false.
				DAL.Oltre.SqlConn.Close();
				Assert.False(db.Data.LoadVociOrdiniRicambi(COMMESSA, sbResMsg));
				// The method adds its own text at the end, after a line break.
				Assert.EndsWith(Environment.NewLine + R.USRMSGTXT_NO_LOAD_VOCEORDRIC, sbResMsg.ToString());
			}
		}

		[Fact]
		public void VociOrdiniRicambi_SalvateFinoAlPrimoOrdineCambiatoNelFrattempo()
		{
			using (StandIn db = new StandIn())
			{
				Ordini(db);
				// The sorted PRATICA lines come first (Faro, Paraurti), then ALTRA's Fanale; the
				// three indexes rely on this order.
				List<VoceOrdineRicambi> VOCI = Carica(PRATICA).Concat(Carica(ALTRA)).ToList();
				VoceOrdineRicambi FARO = VOCI[0], PARAURTI = VOCI[1], FANALE = VOCI[2];
				// The buffer starts non-empty, so the length check after the save shows that a
				// successful save clears it.
				StringBuilder sbResMsg = new StringBuilder("vecchio");

				// Ricevuto: data di consegna di oggi; tolto: data nulla e resta annullato.
				PARAURTI.IsRicevuto = true;
				// Setting IsRicevuto stamps today's date as the actual delivery.
				Assert.Equal(DateTime.Today, PARAURTI.DataEffettivaConsegnaRicambio.Value.Date);
				// Clearing IsRicevuto nulls the date but leaves the cancelled flag alone.
				FARO.IsRicevuto = false;
				Assert.Null(FARO.DataEffettivaConsegnaRicambio);
				Assert.True(FARO.IsAnnullato);
				FANALE.IsAnnullato = true;
				// Fanale has a change but is marked unmodified, so the save must skip it and leave
				// it unsaved.
				FANALE.IsModified = false;

				Assert.True(db.Data.UpdateVociOrdiniRicambi(new VociOrdiniRicambi { PARAURTI, FARO, FANALE }, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);
				// Each triple is description, stato and actual delivery date. Paraurti goes from 0
				// to 1 (received), Faro from 3 to 2 (only cancelled), and the skipped Fanale stays
				// at 0.
				Assert.Equal(new object[] { "Paraurti", 1L, DateTime.Today, "Faro", 2L, null, "Fanale", 0L, null }, Righe(db));
				Assert.True(PARAURTI.IsSaved && FARO.IsSaved && !PARAURTI.IsModified);
				Assert.False(FANALE.IsSaved);

				// L'aggiornamento fittizio cambia la versione dell'ordine 100: riesce una volta sola.
				Assert.True(db.Data.UpdateFittizioOrdini(PARAURTI, sbResMsg));
				Assert.NotEqual((byte[])db.Scalar("Oltre", "SELECT ord_row_ver FROM ordini WHERE ord_numero = 100"), PARAURTI.OrdRowVer);
				Assert.False(db.Data.UpdateFittizioOrdini(PARAURTI, sbResMsg));
				Assert.Equal(Environment.NewLine + string.Format(R.USRMSGTXT_UPD_FATTO_DA_ALTRO_UT, "ordini"), sbResMsg.ToString());

				// Il Faro (ordine 101) si salva, il Paraurti (ordine 100 cambiato) no e il Fanale,
				// dopo, non viene scritto.
				FARO.IsRicevuto = true;
				PARAURTI.IsAnnullato = true;
				FANALE.IsRicevuto = true;
				// The lines are saved in list order until one fails. Faro (order 101) is written,
				// Paraurti hits the changed order 100, and Fanale after it is never tried.
				Assert.False(db.Data.UpdateVociOrdiniRicambi(new VociOrdiniRicambi { FARO, PARAURTI, FANALE }, sbResMsg));
				// The failure message replaces the earlier buffer content instead of being
				// appended to it.
				Assert.Equal(R.USRMSGTXT_MEM_VOCI_FAILED + Environment.NewLine + R.USRMSGTXT_UPD_FAIL_DETT + Environment.NewLine
					+ string.Format(R.USRMSGTXT_UPD_FATTO_DA_ALTRO_UT, R.APPSTR_BO_DESCR_VOCI_ORDINI), sbResMsg.ToString());
				// Faro now has stato 3 and today's date, while Paraurti and Fanale keep their
				// earlier values.
				Assert.Equal(new object[] { "Paraurti", 1L, DateTime.Today, "Faro", 3L, DateTime.Today, "Fanale", 0L, null }, Righe(db));
				Assert.False(FARO.IsModified);
				// Lines that were not written keep IsModified, so they can be saved again later.
				Assert.True(PARAURTI.IsModified && FANALE.IsModified);
				Assert.False(FANALE.IsSaved);
			}
		}

		/// <summary>
		/// Ordine 100 (Ricambi Srl) e 101; la PRATICA ha il documento (1, 10, 5 marzo) con Paraurti
		/// e Faro, ALTRA il documento (1, 20) con il Fanale, VUOTA il documento (2, 11) senza voci.
		/// </summary>
		private static void Ordini(StandIn db)
		{
			// Documents get the document day plus 9 hours and lines get other times of day, so the
			// join's whole-day comparison is tested. Paraurti at +17.5 hours still matches, while
			// 'Giorno' at one minute before midnight falls on the previous day.
			DateTime dt5 = new DateTime(2026, 3, 5);
			db.Exec("Oltre", "INSERT INTO fornitori VALUES (1, 'Ricambi Srl')");
			// Order 100 has stato 1, which Paraurti reads as Inviato. Order 101 has no supplier.
			db.Exec("Oltre", "INSERT INTO ordini (ord_numero, ord_data, ord_stato, forn_cod) VALUES (100, @p0, 1, 1), (101, @p0, 2, NULL)", dt5);
			db.Exec("Oltre", "INSERT INTO pratiche (pra_cod) VALUES (@p0), (@p1), (@p2)", PRATICA, ALTRA, VUOTA);
			db.Exec("Oltre", "INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('D1', @p0, 1, 10, 2026, @p3), ('D2', @p1, 1, 20, 2026, @p3), ('D3', @p2, 2, 11, 2026, @p3)",
				PRATICA, ALTRA, VUOTA, dt5.AddHours(9));
			// The last three lines each differ from VUOTA's document (type 2, number 11) in one
			// key. 'Tipo' has type 1, 'Giorno' is a day earlier, and 'Numero' has number 12.
			db.Exec("Oltre", "INSERT INTO voci_ordini (vocord_descr, vocord_stato, vocord_qta, vocord_prezzo, vocord_sconto_perc, vocord_data_prevista_cons, vocord_data_effettiva_cons, vocord_doc_tipo, vocord_doc_numero, vocord_doc_data, ord_cod) VALUES "
				+ "('Paraurti', 0, 2, 12.5, 7.5, @p1, NULL, 1, 10, @p2, 1), ('Faro', 3, -1, 0, 0, NULL, @p3, 1, 10, @p0, 2), ('Fanale', 0, 1, 0, 0, NULL, NULL, 1, 20, @p0, 2), "
				+ "('Tipo', 0, 1, 0, 0, NULL, NULL, 1, 11, @p0, 1), ('Giorno', 0, 1, 0, 0, NULL, NULL, 2, 11, @p4, 1), ('Numero', 0, 1, 0, 0, NULL, NULL, 2, 12, @p0, 1)",
				dt5, new DateTime(2026, 3, 9), dt5.AddHours(17.5), new DateTime(2026, 3, 8), dt5.AddMinutes(-1));
		}

		/// <summary>
		/// La query di HandleData.LoadVociOrdiniRicambi, letta con VoceOrdineRicambi.GetData su voci
		/// create senza costruttore (il costruttore nomina un Brush WPF), in ordine di descrizione.
		/// </summary>
		private static List<VoceOrdineRicambi> Carica(string sPraCod)
		{
			// The derived table PRADOCS holds only the practice's documents. Lines match them on
			// type, number and calendar day, with the time cut off through DATEADD/DATEDIFF from
			// day 0. The INNER JOIN on ordini drops lines without an order, and the LEFT JOIN
			// keeps orders without a supplier.
			string sSql = "SELECT vocord_cod, vocord_stato, vocord_descr, vocord_cod_costr, vocord_qta, vocord_prezzo, vocord_sconto_perc, vocord_prezzo_scontato, vocord_data_prevista_cons, vocord_data_effettiva_cons"
				+ " , ordini.ord_cod, ordini.ord_row_ver, DATALENGTH(ordini.ord_row_ver) AS ord_row_ver_size, ordini.ord_numero, ordini.ord_data, ord_stato, fornitori.forn_rag_soc"
				+ " FROM voci_ordini INNER JOIN ( SELECT documenti.doc_tipo, documenti.doc_numero, documenti.doc_data FROM documenti INNER JOIN pratiche"
				+ " ON ( documenti.pra_cod = pratiche.pra_cod AND pratiche.pra_cod = '" + sPraCod + "') ) AS PRADOCS"
				+ " ON ( vocord_doc_tipo = PRADOCS.doc_tipo AND vocord_doc_numero = PRADOCS.doc_numero"
				+ " AND DATEADD(DAY, DATEDIFF(DAY, 0, vocord_doc_data), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, PRADOCS.doc_data), 0))"
				+ " INNER JOIN ordini ON voci_ordini.ord_cod = ordini.ord_cod LEFT JOIN fornitori ON ordini.forn_cod = fornitori.forn_cod";
			StringBuilder sbResMsg = new StringBuilder();
			List<VoceOrdineRicambi> VOCI = new List<VoceOrdineRicambi>();
			using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(sSql, sbResMsg, R.APPSTR_BO_DESCR_VOCI_ORDINI, CommandBehavior.SingleResult))
				while (sdr.Read())
				{
					VoceOrdineRicambi VOCE = Voce();
					// Every row must read cleanly; a false here fails the test at once.
					Assert.True(VOCE.GetData(sdr, sbResMsg));
					VOCI.Add(VOCE);
				}
			Assert.Equal(0, sbResMsg.Length);
			return VOCI.OrderBy(V => V.Descrizione).ToList();
		}

		private static VoceOrdineRicambi Voce()
		{
			// GetUninitializedObject runs no constructor and no field initializer, so every field
			// starts at its default value and only GetData fills it.
			return (VoceOrdineRicambi)RuntimeHelpers.GetUninitializedObject(typeof(VoceOrdineRicambi));
		}

		private static object[] Righe(StandIn db)
		{
			List<object> righe = new List<object>();
			// A separate connection reads the stored values without going through DAL.Oltre. Codes
			// 1 to 3 are the first three lines Ordini inserts: Paraurti, Faro and Fanale.
			using (SqlConnection conn = db.Open("Oltre"))
			using (SqlDataReader sdr = new SqlCommand("SELECT vocord_descr, vocord_stato, vocord_data_effettiva_cons FROM voci_ordini WHERE vocord_cod <= 3 ORDER BY vocord_cod", conn).ExecuteReader())
				while (sdr.Read())
					righe.AddRange(new[] { sdr.GetValue(0), Convert.ToInt64(sdr.GetValue(1)), sdr.IsDBNull(2) ? null : sdr.GetValue(2) });
			return righe.ToArray();
		}
		#endregion

		#region Storico
		[Fact]
		public void Storico_TestataEStoricoDallaProcedura()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO clienti (cli_cod, cli_nome) VALUES ('C1', 'Mario Rossi')");
				db.Exec("Oltre", "INSERT INTO veicoli (vei_cod, cli_cod, vei_targa, vei_data_imma) VALUES ('V1', 'C1', 'AB123CD', @p0)", new DateTime(2020, 1, 1));
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod, vei_cod, pra_stato, pra_stato_lavorazione, pra_data_entr) VALUES (@p0, 'V1', 'Aperta', 'Lavorazioni in corso', @p2), (@p1, NULL, NULL, NULL, NULL), (@p3, NULL, NULL, NULL, NULL)",
					PRATICA, ALTRA, new DateTime(2026, 3, 1), VUOTA);
				db.Exec("Oltre", "INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('D1', @p0, 1, 10, 2026, @p2), ('D2', @p1, 1, 20, 2026, @p2)", PRATICA, ALTRA, new DateTime(2026, 3, 1));
				db.Exec("Oltre", "INSERT INTO operai (ope_nome) VALUES ('Bianchi')");
				db.Exec("Oltre", "INSERT INTO attivita_operai (att_ope_key, att_ope_descr) VALUES (5, 'Lattoniere')");
				// Two badge rows belong to D1 (PRATICA) and one belongs to D2 (ALTRA). The 8:00 D1
				// row uses activity 0, which has no attivita_operai row, so its description comes
				// back as DBNull.
				db.Exec("Oltre", "INSERT INTO ore_badge (bad_inizio, bad_fine, bad_causale, ope_cod, att_ope_badge_att_cod, doc_cod) VALUES (@p0, @p1, 21, 1, 5, 'D1'), (@p2, @p0, 20, 1, 0, 'D1'), (@p2, NULL, 20, 1, 5, 'D2')",
					new DateTime(2026, 3, 2, 10, 0, 0), new DateTime(2026, 3, 2, 12, 0, 0), new DateTime(2026, 3, 2, 8, 0, 0));
				StringBuilder sbResMsg = new StringBuilder();

				Commessa COMMESSA = new Commessa(false) { PraCod = PRATICA };
				// The header values come from the practice, its vehicle and the vehicle's
				// customer. No planned delivery is seeded, so that field stays null.
				Assert.True(db.Data.LoadHeaderHistoryData(COMMESSA, sbResMsg));
				Assert.Equal(new DateTime(2026, 3, 1), COMMESSA.DataEntrata);
				Assert.Null(COMMESSA.DataPrevistaConsegna);
				Assert.Equal(new[] { "Aperta", "Lavorazioni in corso", "AB123CD", "Mario Rossi" },
					new[] { COMMESSA.StatoPratica, COMMESSA.StatoLavorazione, COMMESSA.Targa, COMMESSA.NomeCliente });

				// Le due procedure una dopo l'altra: la connessione di Oltre resta aperta.
				Assert.True(db.Data.LoadPraticaHistory(COMMESSA, sbResMsg), sbResMsg.ToString());
				DataTable dt = COMMESSA.PraticaHistoryQueryResult;
				Assert.Equal(new[] { "doc_numero", "bad_inizio", "bad_fine", "bad_causale", "ope_nome", "att_ope_descr" }, dt.Columns.Cast<DataColumn>().Select(C => C.ColumnName));
				Assert.Equal(typeof(DateTime), dt.Columns["bad_inizio"].DataType);
				// Only D1's two rows belong to PRATICA; the 8:00 to 10:00 row comes first here.
				Assert.Equal(2, dt.Rows.Count);
				Assert.Equal(new object[] { 10, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 10, 0, 0), (byte)20, "Bianchi", DBNull.Value }, dt.Rows[0].ItemArray);
				Assert.Equal("Lattoniere", dt.Rows[1]["att_ope_descr"]);
				// Running both loads one after the other leaves the shared Oltre connection open.
				Assert.Equal(ConnectionState.Open, DAL.Oltre.SqlConn.State);

				// Pratica senza storico: tabella vuota, senza colonne.
				Commessa SENZA = new Commessa(false) { PraCod = VUOTA };
				Assert.True(db.Data.LoadPraticaHistory(SENZA, sbResMsg));
				// With no history, the result table has no columns at all, not only no rows.
				Assert.Empty(SENZA.PraticaHistoryQueryResult.Columns);
				Assert.Equal(0, sbResMsg.Length);

				SqlConnection OLTRE = DAL.Oltre.SqlConn;
				// The connection is pointed at a database named "Manca" so the header load fails.
				// The original connection is put back afterwards.
				DAL.Oltre.SqlConn = new SqlConnection(db.ConnString("Manca"));
				Assert.False(db.Data.LoadHeaderHistoryData(COMMESSA, sbResMsg));
				Assert.StartsWith(R.USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED + Environment.NewLine, sbResMsg.ToString());
				DAL.Oltre.SqlConn = OLTRE;
			}
		}
		#endregion

		#region Reparto e fine lavori
		[Fact]
		public void Reparto_SuccessivoSalvatoNellaPraticaELavorazioniTerminate()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO tipologie_lav (tla_descr) VALUES ('Carrozzeria')");
				db.Exec("Oltre", "INSERT INTO reparti (rep_descr) VALUES ('Lattoneria'), ('Verniciatura')");
				// Work type 1 runs Lattoneria at position 0, whose next department is 2, then
				// Verniciatura at position 1 with no next department.
				db.Exec("Oltre", "INSERT INTO reparti_x_tipolav (tla_cod, rep_cod, rep_order_number, rep_cod_next) VALUES (1, 1, 0, 2), (1, 2, 1, NULL)");
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod, tla_cod, rep_order_number, pra_stato_lavorazione) VALUES (@p0, 1, 0, 'Lavorazioni in corso')", PRATICA);
				StringBuilder sbResMsg = new StringBuilder();

				// Come SpostaInNextReparto: numero d'ordine avanti, reparto dal successivo, poi il
				// salvataggio di SpostaInReparto.
				Commessa COMMESSA = new Commessa(false) { PraCod = PRATICA, RepOrderNumber = 0, RepCodCurrent = 1, RepCodNext = 2 };
				COMMESSA.RepOrderNumber++;
				COMMESSA.RepCodCurrent = COMMESSA.RepCodNext;
				// Update returns a tuple whose Item1 is the outcome. The query then resolves the
				// stored order number through reparti_x_tipolav and must find department 2.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(COMMESSA.GetUpdateRepartoSqlCmd(), "pratiche", sbResMsg, false).Item1);
				Assert.Equal(COMMESSA.RepCodCurrent, (int)db.Scalar("Oltre", "SELECT reparti_x_tipolav.rep_cod FROM pratiche INNER JOIN reparti_x_tipolav"
					+ " ON pratiche.tla_cod = reparti_x_tipolav.tla_cod AND pratiche.rep_order_number = reparti_x_tipolav.rep_order_number"));

				// Pratica che non c'è più: nessuna riga, la commessa resterebbe nella lista.
				Commessa SPARITA = new Commessa(false) { PraCod = ALTRA, RepOrderNumber = 1 };
				// ALTRA is not seeded in this test, so the update touches no row and reports NoOp
				// instead of an error.
				Assert.Equal(NotificheIO.NoOp, DAL.Oltre.Update(SPARITA.GetUpdateRepartoSqlCmd(), "pratiche", sbResMsg, false).Item1);
				Assert.False(db.Data.SaveTerminaLavorazioni(SPARITA, sbResMsg));

				Assert.True(db.Data.SaveTerminaLavorazioni(COMMESSA, sbResMsg));
				// Ending the work writes the resource text for finished work into
				// pra_stato_lavorazione.
				Assert.Equal(R.APPSTR_LAV_TERMINATE, db.Scalar("Oltre", "SELECT pra_stato_lavorazione FROM pratiche"));
			}
		}
		#endregion

		#region Scheda lavori e veicolo
		[Fact]
		public void SchedaLavori_LettaDaDocumentiConIPrezziPerMateriale()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO documenti (doc_cod, doc_tipo, doc_numero, doc_anno, doc_data, doc_sco_perc_ric, doc_note, doc_prezzo_sma_ms, doc_prezzo_sma_me, doc_prezzo_fondo, doc_tipo_calcolo, doc_stato_accessori)"
					+ " VALUES ('D1', 1, 10, 2026, @p0, 12.5, 'Nota', 30, 35.5, 25, 1, 1)", new DateTime(2026, 3, 5));

				SchedaLavori SCHEDA = new SchedaLavori();
				// SingleRow is enough for the one seeded document. GetData reads the current row,
				// so Read must succeed first.
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM documenti WHERE doc_cod = 'D1'", new StringBuilder(), "documenti", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					SCHEDA.GetData(sdr);
				}

				Assert.Equal("D1", SCHEDA.DocCod);
				// The document number is shown with a fixed label in front.
				Assert.Equal("Cons.Nº: 10", SCHEDA.DocNumeroVerbose);
				Assert.Equal((short)2026, SCHEDA.DocAnno);
				Assert.Equal(12.5, SCHEDA.ScontoPercentualeRicambi);
				Assert.Equal("Nota", SCHEDA.Note);
				// doc_tipo_calcolo 1 sets IsCalcoloDRAROTEC. doc_stato_accessori 1 leaves
				// IsPartiAccVisibili false.
				Assert.True(SCHEDA.IsCalcoloDRAROTEC);
				Assert.False(SCHEDA.IsPartiAccVisibili);
				// A sheet freshly filled by GetData counts as unchanged.
				Assert.False(SCHEDA.IsModified);
				// The price depends on the item and the paint type. Paint with Metallescente gives
				// 35.5 (doc_prezzo_sma_me), and paint with Perlato gives 0. Primer gives 25
				// whatever the paint type, and Ricambio with Metallescente gives 30
				// (doc_prezzo_sma_ms).
				Assert.Equal(35.5m, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Vernice, SmaltoTypes.Metallescente));
				Assert.Equal(0m, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Vernice, SmaltoTypes.Perlato));
				Assert.Equal(25m, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Fondo, SmaltoTypes.Perlato));
				Assert.Equal(30m, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Ricambio, SmaltoTypes.Metallescente));

				SCHEDA.Note = "Altra nota";
				Assert.True(SCHEDA.IsModified);
				// A new sheet with a note set counts as modified.
				Assert.True(new SchedaLavori { Note = "Prima nota" }.IsModified);
			}
		}

		[Fact]
		public void Veicolo_LettoMostratoEAggiornato()
		{
			using (StandIn db = new StandIn())
			{
				// vei_num_sma 5 is read as Metallescente. Saving Perlato later writes 7.
				db.Exec("Oltre", "INSERT INTO veicoli (vei_cod, vei_descr, vei_targa, vei_telaio, vei_vernice, vei_codice_colore, vei_num_sma, vei_data_imma) VALUES ('V1', 'Fiat Panda', 'AB123CD', 'ZFA123', 'Rosso', '168', 5, @p0)",
					new DateTime(2020, 6, 15));
				StringBuilder sbResMsg = new StringBuilder();

				Veicolo2 VEICOLO = new Veicolo2();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM veicoli WHERE vei_cod = 'V1'", sbResMsg, "veicoli", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					VEICOLO.GetData(sdr);
				}

				Assert.False(VEICOLO.IsModified);
				Assert.Equal(SmaltoTypes.Metallescente, VEICOLO.TipoSmalto);
				// ItemDescr joins plate and description with a bare dash, and ExtendedDescr uses
				// spaces around the dash. The other strings add fixed labels, and the registration
				// date shows as day/month/year.
				Assert.Equal(new[] { "AB123CD-Fiat Panda", "AB123CD - Fiat Panda", "Veicolo: Fiat Panda", "Targa: AB123CD", "Telaio: ZFA123", "Colore: Rosso", "Cod.Colore: 168", "1ma Immatr.: 15/06/2020" },
					new[] { VEICOLO.ItemDescr, VEICOLO.ExtendedDescr, VEICOLO.DescrizioneVerbose, VEICOLO.TargaVerbose, VEICOLO.TelaioVerbose, VEICOLO.ColoreVerbose, VEICOLO.CodiceColoreVerbose, VEICOLO.Data1maImmatrVerbose });
				// The two arguments become the font colours of the label and of the value.
				Assert.Equal("<font color=\"Gray\">Targa: </font><font color=\"Black\">AB123CD</font>", VEICOLO.GetTargaHtmlText("Gray", "Black"));

				VEICOLO.Targa = "EF456GH";
				VEICOLO.Descrizione = "Fiat Panda 4x4 dell'officina, grigia metallizzata";
				VEICOLO.TipoSmalto = SmaltoTypes.Perlato;
				Assert.True(VEICOLO.IsModified);
				// ItemDescr is capped at 40 characters. The 8 characters of "EF456GH-" leave 32
				// for the description, which is cut after "gr".
				Assert.Equal("EF456GH-Fiat Panda 4x4 dell'officina, gr", VEICOLO.ItemDescr);

				// The update writes plate, description and paint type (now 7). It leaves the
				// chassis number as it was and stamps vei_ultima_modifica with today's date.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(VEICOLO.GetUpdateRowCmd(), "veicoli", sbResMsg, false).Item1);
				using (SqlConnection conn = db.Open("Oltre"))
				using (SqlDataReader sdr = new SqlCommand("SELECT vei_targa, vei_descr, vei_num_sma, vei_telaio, vei_ultima_modifica FROM veicoli", conn).ExecuteReader())
				{
					Assert.True(sdr.Read());
					Assert.Equal(new object[] { "EF456GH", "Fiat Panda 4x4 dell'officina, grigia metallizzata", (short)7, "ZFA123" }, new[] { sdr[0], sdr[1], sdr[2], sdr[3] });
					Assert.Equal(DateTime.Today, sdr.GetDateTime(4).Date);
				}
				Assert.Equal(0, sbResMsg.Length);

				// Anche il solo telaio, o lo smalto che prima era nessuno, sono modifiche da salvare.
				Assert.True(new Veicolo2 { Telaio = "ZFA999" }.IsModified);
				Assert.True(new Veicolo2 { TipoSmalto = SmaltoTypes.Perlato }.IsModified);
			}
		}
		#endregion
	}
}
