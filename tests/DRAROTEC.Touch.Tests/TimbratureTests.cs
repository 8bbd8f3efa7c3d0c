/*
 * Exercises the clocking-terminal data layer on fresh StandIn databases. It covers closing work
 * and pauses, direct entries into the work sheet, company hours, resuming and resetting pauses,
 * checks for open clockings, work state, the fixed-width export record and the hour row classes.
 * Each test seeds operators, the pratica and document D1 through Anagrafiche, and inserts
 * ore_badge rows with Timbratura. It builds Commessa and selection objects with Lavorazione and
 * Selezione, calls db.Data, then reads tables back through Righe as pipe-separated text. Tests
 * named for external mode pass StandIn an extra database, seed it and pass true as the mode flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DRAROTEC.Data.SqlClient;
using DRAROTEC.Touch.Data;
using DRAROTEC.Touch.Data.Utility;
using Xunit;
using CAUSALE = DRAROTEC.Touch.Data.CausaleTimbratura;
using R = DRAROTEC.Touch.Resources.Properties.Resources;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Le timbrature dell'operaio al terminale: fine lavoro, durata, pause, controlli delle
	/// timbrature aperte, stato delle lavorazioni, esportazione Selesta, ore badge/presenza/azienda.
	/// </summary>
	public class TimbratureTests
	{
		/// <summary>
		/// The ope_cod values Rossi and Bianchi receive in a fresh database, in the order
		/// Anagrafiche inserts them; their ope_key values are 12 and 13.
		/// </summary>
		private const int ROSSI = 1, BIANCHI = 2;
		/// <summary>
		/// The pra_cod of the single pratica, also used by the lock queries on pratiche.
		/// </summary>
		private static readonly Guid PRATICA = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
		/// <summary>
		/// The default end time for closings; Lavorazione's default start is 08:00 of the same day,
		/// 2 hours 45 minutes earlier.
		/// </summary>
		private static readonly DateTime FINE = new DateTime(2024, 3, 10, 10, 45, 0);
		private static readonly string NL = Environment.NewLine;
		/// <summary>
		/// Reads one row's causale and state; a result such as 21|0 means causale 21 with state 0.
		/// </summary>
		private const string STATO = "SELECT bad_causale, bad_stato FROM ore_badge WHERE bad_cod = @p0";

		[Fact]
		public void RegistraFineLavoro_Interna_ChiudeLaTimbraturaEAccodaIlRecordSelesta()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				// The selesta subfolder does not exist yet; the export creates it, as the single
				// line read back shows.
				string sFile = Path.Combine(db.Folder, "selesta", "timbrature.txt");
				StringBuilder sb = new StringBuilder();

				int iLav = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-2));
				// false selects internal mode; 3 is the terminal and ROSSI the operator written
				// into the record.
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iLav), sb));
				Assert.Equal("", sb.ToString());
				// The row gets FINE as its end, causale 21 and state 0.
				Assert.Equal("2024-03-10 10:45|21|0", Righe(db, "Oltre", "SELECT bad_fine, bad_causale, bad_stato FROM ore_badge WHERE bad_cod = @p0", iLav));
				// The export line is terminal 03, operator 00000001, twelve digits of date and
				// time, causale 0021, document 000123 and 00 in the last field.
				Assert.Matches("^0300000001[0-9]{12}002100012300$", Assert.Single(File.ReadAllLines(sFile)));

				// La stessa routine chiude le pause, con la loro causale.
				int iPausa = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iPausa), sb, CAUSALE.PausaLavoro));
				Assert.Equal("22|0", Righe(db, "Oltre", STATO, iPausa));

				// Un record Selesta rifiutato non ferma la registrazione in modalità interna.
				int iFuori = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				// 1234567 needs seven digits, one more than the document field holds, so the
				// record is refused while the row is closed all the same.
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iFuori, 1234567), sb));
				Assert.Equal(NL + R.USRMSGTXT_EXPORT_DATA_POSERR, sb.ToString());
				Assert.Equal("21|0", Righe(db, "Oltre", STATO, iFuori));
				Assert.Equal(2, File.ReadAllLines(sFile).Length);

				// Una timbratura già chiusa non si chiude di nuovo.
				sb.Clear();
				// The update matches no open row, so the call returns false and sb starts with the
				// failed-update title and a line break.
				Assert.False(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iLav), sb));
				Assert.StartsWith(R.USRMSGTXT_UPDATE_FINELAV_FAILED + NL, sb.ToString());
			}
		}

		[Fact]
		public void RegistraFineLavoro_InserimentoDirettoNellaSchedaLavoriConLaPraticaBloccata()
		{
			using (StandIn db = new StandIn())
			using (SqlConnection ALTRA = db.Open("Oltre"))
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				// Turns on the direct-insert option and selects Rossi, so closing work also writes
				// a voce into the document.
				InserimentoDiretto(db, sb);
				string sFile = Path.Combine(db.Folder, "timbrature.txt");
				string sBlocco = "SELECT pra_cod FROM pratiche WHERE pra_cod = '" + PRATICA + "'";
				const string VOCI = "SELECT doc_cod, vocdoc_tipo, vocdoc_descr, ope_key, att_ope_key, att_base_cod, vocdoc_data, vocdoc_ore, vocdoc_min FROM voci_documenti";

				int iLav = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-3));
				Commessa LAV = Lavorazione(iLav);
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, LAV, sb));
				Assert.Equal("", sb.ToString());
				// The voce takes its time from the Commessa start, 08:00, not from the row's own
				// start: 08:00 to 10:45 gives 2 and 45. ope_key 12 comes from the selected
				// operator, and 5 and 3 from the Commessa.
				Assert.Equal("D1|26|Rossi|12|5|3|2024-03-10 10:45|2|45", Righe(db, "Oltre", VOCI));
				Assert.Equal("1", Righe(db, "Oltre", "SELECT doc_stato_modified_extern FROM documenti"));
				// After a successful direct insert the row's state is 1 rather than 0.
				Assert.Equal("21|1", Righe(db, "Oltre", STATO, iLav));
				// The pratica lock taken for the insert has been released by the end of the call.
				Assert.False(LAV.IsLockedPratica);
				Assert.True(SqlClientUtility.LockPratica(ALTRA, sBlocco, "cur_altra"));

				// Pratica bloccata da un'altra postazione: nessuna voce, la timbratura resta Ricevuta.
				int iBloccata = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				Commessa BLOCCATA = Lavorazione(iBloccata);
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, BLOCCATA, sb));
				Assert.False(BLOCCATA.IsLockedPratica);
				Assert.Equal("21|0", Righe(db, "Oltre", STATO, iBloccata));
				Assert.True(SqlClientUtility.UnlockPratica(ALTRA, "cur_altra"));

				// Senza turni di 24 ore la voce che passa la mezzanotte è rifiutata, e la pratica è sbloccata.
				int iNotte = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-12.5));
				// 12.5 hours before 10:45 is 22:15 of the previous evening, also set as the
				// Commessa start, which is the start the voce would use.
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iNotte, dtInizio: FINE.AddHours(-12.5)), sb));
				Assert.Equal(NL + R.USRMSGTXT_AVV_DATE_INCOERENTI, sb.ToString());
				Assert.Equal("21|0", Righe(db, "Oltre", STATO, iNotte));
				Assert.True(SqlClientUtility.LockPratica(ALTRA, sBlocco, "cur_altra"));
				Assert.True(SqlClientUtility.UnlockPratica(ALTRA, "cur_altra"));

				// Con i turni di 24 ore la stessa voce si scrive: 22:15 - 10:45.
				db.Data.UIControlsState.Add(new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true });
				int iTurno = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-12.5));
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, Lavorazione(iTurno, dtInizio: FINE.AddHours(-12.5)), sb));
				Assert.Equal("", sb.ToString());
				// ORDER BY vocdoc_cod puts the new voce last; 12|30 is the overnight span in hours
				// and minutes.
				Assert.EndsWith(";D1|26|Rossi|12|5|3|2024-03-10 10:45|12|30", Righe(db, "Oltre", VOCI + " ORDER BY vocdoc_cod"));
				Assert.Equal("21|1", Righe(db, "Oltre", STATO, iTurno));
			}
		}

		[Fact]
		public void RegistraFineLavoro_OreAziendaLavorazioneContemporaneaEStandBy()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				// Direct insert with Rossi selected, plus 24-hour shifts so that the overnight
				// span below is accepted.
				InserimentoDiretto(db, sb);
				db.Data.UIControlsState.Add(new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true });
				string sFile = Path.Combine(db.Folder, "timbrature.txt");

				// Ore azienda dalle 22:30 all'01:15: scritte in ore_azienda alla data della fine.
				DateTime dtNotte = new DateTime(2024, 3, 11, 1, 15, 0);
				// 165 minutes before 01:15; document 0 and activity 1 mark the row as company
				// hours.
				int iAzi = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, dtNotte.AddMinutes(-165), iDocNumero: 0, wAttCod: 1);
				Commessa AZIENDA = new Commessa(false) { IsOreAziendaInLavorazione = true, OreBadgeCod = iAzi, TimbraturaInizioLav = dtNotte.AddMinutes(-165) };
				Assert.True(db.Data.RegistraFineLavoro(dtNotte, false, sFile, 3, ROSSI, AZIENDA, sb));
				// Hours 2 and minutes 45 are the span, stored with the time part at midnight;
				// ope_key 12 is the selected Rossi.
				Assert.Equal("2024-03-11 00:00|2|45|12", Righe(db, "Oltre", "SELECT oreazi_data, oreazi_ore, oreazi_min, ope_key FROM ore_azienda"));
				Assert.Equal("21|1", Righe(db, "Oltre", STATO, iAzi));

				// Una lavorazione contemporanea non scrive ore nella scheda lavori.
				int iCont = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				Commessa CONT = Lavorazione(iCont);
				// Marked as concurrent, the closing neither writes a voce nor sets state 1.
				CONT.IsContemporanea = true;
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, CONT, sb));
				Assert.Equal("21|0", Righe(db, "Oltre", STATO, iCont));
				Assert.Equal(0, Convert.ToInt32(db.Scalar("Oltre", "SELECT COUNT(*) FROM voci_documenti")));

				// Con lo stand-by la fine lavoro apre le ore azienda dopo il timer; la pausa no.
				db.Data.AvvisiAutomatismi.Add(new Behavior { ID = BehaviorIDs.StartJobStandBy, Abilitato = true, TimerToExec = 15 });
				int iPausa = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				CONT.OreBadgeCod = iPausa;
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, CONT, sb, CAUSALE.PausaLavoro));
				// The pause closing adds no row; the table still holds only the three rows
				// inserted so far.
				Assert.Equal("3", Righe(db, "Oltre", "SELECT COUNT(*) FROM ore_badge"));
				int iStandBy = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, FINE.AddHours(-1));
				CONT.OreBadgeCod = iStandBy;
				Assert.True(db.Data.RegistraFineLavoro(FINE, false, sFile, 3, ROSSI, CONT, sb));
				// The new row is open, with causale 20, terminal 3 and state 0, not concurrent,
				// for Rossi, with activity 1 and document 0.
				Assert.Equal("2024-03-10 11:00|NULL|20|3|0|False|1|1|0", Righe(db, "Oltre",
					"SELECT bad_inizio, bad_fine, bad_causale, bad_terminale, bad_stato, bad_fl_contemporanea, ope_cod, att_ope_badge_att_cod, doc_numero FROM ore_badge WHERE bad_cod > @p0", iStandBy));
			}
		}

		[Fact]
		public void RegistraFineLavoro_Esterna_PrimaIlRecordSelestaPoiOreBadge()
		{
			// StandIn creates a separate Esterno database from the same script and connects the
			// data layer to it as the external one.
			using (StandIn db = new StandIn(sDbEsterno: "Esterno"))
			{
				Anagrafiche(db, "Esterno");
				string sFile = Path.Combine(db.Folder, "timbrature.txt");
				StringBuilder sb = new StringBuilder();

				int iLav = Timbratura(db, "Esterno", ROSSI, CAUSALE.InizioLavoro, DateTime.Now.AddHours(-1));
				DateTime dtPrima = DateTime.Now.AddSeconds(-1);
				// The end written is the time of the call, not the FINE argument, as the range
				// check on bad_fine shows.
				Assert.True(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(iLav), sb));
				Assert.Equal("", sb.ToString());
				Assert.Equal("21|0", Righe(db, "Esterno", STATO, iLav));
				Assert.InRange((DateTime)db.Scalar("Esterno", "SELECT bad_fine FROM ore_badge WHERE bad_cod = @p0", iLav), dtPrima, DateTime.Now);
				Assert.Matches("^0300000001[0-9]{12}002100012300$", Assert.Single(File.ReadAllLines(sFile)));

				// La pausa si registra con la sua causale.
				int iPausa = Timbratura(db, "Esterno", ROSSI, CAUSALE.InizioLavoro, DateTime.Now.AddHours(-1));
				Assert.True(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(iPausa), sb, CAUSALE.PausaLavoro));
				Assert.Equal("22|0", Righe(db, "Esterno", STATO, iPausa));

				// Nessuna riga aggiornata: la fine era già registrata.
				Assert.True(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(999), sb));
				Assert.Equal(R.USRMSGTXT_WRITE_FINELAV_GIA_OK, sb.ToString());

				// Record Selesta rifiutato: ore_badge non si tocca.
				sb.Clear();
				int iFuori = Timbratura(db, "Esterno", ROSSI, CAUSALE.InizioLavoro, DateTime.Now.AddHours(-1));
				// Here the record is written before the update, so a refused record returns false,
				// the reverse of internal mode, and nothing reaches the internal database either.
				Assert.False(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(iFuori, 1234567), sb));
				Assert.Equal(NL + R.USRMSGTXT_EXPORT_DATA_POSERR, sb.ToString());
				Assert.Equal("NULL|20", Righe(db, "Esterno", "SELECT bad_fine, bad_causale FROM ore_badge WHERE bad_cod = @p0", iFuori));
				Assert.Empty(Righe(db, "Oltre", "SELECT bad_cod FROM ore_badge"));

				// Aggiornamento non riuscito: il titolo dice fine lavoro o pausa.
				db.Exec("Esterno", "DROP TABLE ore_badge");
				sb.Clear();
				Assert.False(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(iLav), sb));
				Assert.StartsWith(R.USRMSGTXT_UPDATE_FINELAV_FAILED + NL, sb.ToString());
				sb.Clear();
				Assert.False(db.Data.RegistraFineLavoro(FINE, true, sFile, 3, ROSSI, Lavorazione(iLav), sb, CAUSALE.PausaLavoro));
				Assert.StartsWith(R.USRMSGTXT_UPDATE_PAUSALAV_FAILED + NL, sb.ToString());
			}
		}

		[Fact]
		public void RegistraDurataLavoro_OreEMinutiScrittiNellaSchedaOInOreAzienda()
		{
			using (StandIn db = new StandIn())
			using (SqlConnection ALTRA = db.Open("Oltre"))
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				// SelectedData carries the operator and an AttOpe whose keys 7 and 4 go into the
				// voce, in place of the Commessa's 5 and 3.
				db.Data.SelectedData = Selezione("Rossi", 12);
				db.Data.SelectedData.AttOpe = new AttivitaOperai { AttOpeKey = 7, AttBaseCod = 4 };
				Commessa LAV = db.Data.SelectedData.CommessaDaLav = Lavorazione(0);
				// A manual duration of 1 hour 20 minutes, written as given with no ore_badge row
				// involved.
				LAV.OreDurataLavoro = 1;
				LAV.MinDurataLavoro = 20;

				Assert.True(db.Data.RegistraDurataLavoro(sb));
				Assert.Equal("D1|26|Rossi|12|7|4|1|20", Righe(db, "Oltre", "SELECT doc_cod, vocdoc_tipo, vocdoc_descr, ope_key, att_ope_key, att_base_cod, vocdoc_ore, vocdoc_min FROM voci_documenti"));
				Assert.Equal("1", Righe(db, "Oltre", "SELECT doc_stato_modified_extern FROM documenti"));
				Assert.Empty(Righe(db, "Oltre", "SELECT bad_cod FROM ore_badge"));

				Assert.True(SqlClientUtility.LockPratica(ALTRA, "SELECT pra_cod FROM pratiche WHERE pra_cod = '" + PRATICA + "'", "cur_altra"));
				// With the pratica locked elsewhere the call returns false, and the count of voci
				// stays at 1.
				Assert.False(db.Data.RegistraDurataLavoro(sb));
				Assert.Equal(1, Convert.ToInt32(db.Scalar("Oltre", "SELECT COUNT(*) FROM voci_documenti")));

				LAV.IsVeicolo = false;
				// A Commessa that is neither a vehicle nor company hours is not written.
				Assert.False(db.Data.RegistraDurataLavoro(sb));
				LAV.IsOreAziendaDaLavorare = true;
				// Company hours are written even while ALTRA still holds the pratica lock, dated
				// today at midnight.
				Assert.True(db.Data.RegistraDurataLavoro(sb));
				Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd 00:00") + "|1|20|12", Righe(db, "Oltre", "SELECT oreazi_data, oreazi_ore, oreazi_min, ope_key FROM ore_azienda"));
			}
		}

		[Fact]
		public void RipresaERipristinoDellePause_ModalitaInterna()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				const string RIGA = "SELECT bad_fine, bad_causale, bad_terminale, bad_stato, bad_fl_contemporanea, ope_cod, att_ope_badge_att_cod, doc_numero, doc_cod FROM ore_badge WHERE bad_cod = @p0";

				// A pause with an end on document 123, then flagged as concurrent to check that
				// the flag is copied.
				int iPausa = Timbratura(db, "Oltre", ROSSI, CAUSALE.PausaLavoro, FINE.AddHours(-1), FINE);
				db.Exec("Oltre", "UPDATE ore_badge SET bad_fl_contemporanea = 1");
				Commessa LAV = Lavorazione(iPausa);
				LAV.Ris40Id = "R1";
				LAV.Log40Token = "T1";
				DateTime dtPrima = DateTime.Now.AddSeconds(-1);
				// In internal mode, resuming adds a new open row starting now, with causale 20 and
				// the old row's terminal, operator, activity, document and concurrent flag.
				Assert.True(db.Data.ResettaCausalePausaLavoroToInizioLavoro(false, LAV, sb));
				int iRipresa = Convert.ToInt32(db.Scalar("Oltre", "SELECT MAX(bad_cod) FROM ore_badge"));
				Assert.Equal("NULL|20|3|0|True|1|5|123|D1", Righe(db, "Oltre", RIGA, iRipresa));
				Assert.InRange((DateTime)db.Scalar("Oltre", "SELECT bad_inizio FROM ore_badge WHERE bad_cod = @p0", iRipresa), dtPrima, DateTime.Now);
				// The new row gets an i40_x_ore_badge link with the Commessa's Ris40Id and token,
				// and a factor of 1.
				Assert.Equal(iRipresa + "|R1|T1|1", Righe(db, "Oltre", "SELECT bad_cod, ris40_id, log40_token, i40xbad_fattore_scalare FROM i40_x_ore_badge"));
				LAV.Log40Token = "";
				// With an empty token the resume still succeeds but adds no link, so the count
				// stays at 1.
				Assert.True(db.Data.ResettaCausalePausaLavoroToInizioLavoro(false, LAV, sb));
				Assert.Equal(1, Convert.ToInt32(db.Scalar("Oltre", "SELECT COUNT(*) FROM i40_x_ore_badge")));
				// There is no row 999 to resume from, so the call returns false.
				Assert.False(db.Data.ResettaCausalePausaLavoroToInizioLavoro(false, Lavorazione(999), sb));

				// Solo le pause dei giorni precedenti tornano inizio lavoro.
				int iIeri = Timbratura(db, "Oltre", BIANCHI, CAUSALE.PausaLavoro, DateTime.Now.AddDays(-1));
				int iOggi = Timbratura(db, "Oltre", BIANCHI, CAUSALE.PausaLavoro, DateTime.Now);
				dtPrima = DateTime.Now;
				// iPausa started on an earlier day, so it is reset to 20 too, while Bianchi's
				// pause from today stays 22.
				Assert.True(db.Data.ResettaTimbratureDimenticateInPausaLavoro(false, sb));
				Assert.InRange(db.Data.LastResetTimeTimbratureDimenticateInPausaLavoro, dtPrima, DateTime.Now);
				Assert.Equal("20;22", Righe(db, "Oltre", "SELECT bad_causale FROM ore_badge WHERE bad_cod IN (@p0, @p1) ORDER BY bad_cod", iIeri, iOggi));
				Assert.Equal("20", Righe(db, "Oltre", "SELECT bad_causale FROM ore_badge WHERE bad_cod = @p0", iPausa));
				Assert.Equal("", sb.ToString());

				// Anche quando non riesce, l'ora del ripristino è registrata.
				db.Exec("Oltre", "DROP TABLE i40_x_ore_badge");
				db.Exec("Oltre", "DROP TABLE ore_badge");
				dtPrima = DateTime.Now;
				Assert.False(db.Data.ResettaTimbratureDimenticateInPausaLavoro(false, sb));
				Assert.StartsWith(R.USRMSGTXT_UPDATE_FINELAV_FAILED + NL, sb.ToString());
				Assert.InRange(db.Data.LastResetTimeTimbratureDimenticateInPausaLavoro, dtPrima, DateTime.Now);
			}
		}

		[Fact]
		public void RipresaERipristinoDellePause_ModalitaEsterna()
		{
			using (StandIn db = new StandIn(sDbEsterno: "Esterno"))
			{
				Anagrafiche(db, "Esterno");
				StringBuilder sb = new StringBuilder();

				int iPausa = Timbratura(db, "Esterno", ROSSI, CAUSALE.PausaLavoro, DateTime.Now);
				// In external mode the same row changes to causale 21 instead of a new row being
				// added; the table keeps its single row.
				Assert.True(db.Data.ResettaCausalePausaLavoroToInizioLavoro(true, Lavorazione(iPausa), sb));
				Assert.Equal(iPausa + "|21", Righe(db, "Esterno", "SELECT bad_cod, bad_causale FROM ore_badge"));

				int iIeri = Timbratura(db, "Esterno", BIANCHI, CAUSALE.PausaLavoro, DateTime.Now.AddDays(-1));
				int iOggi = Timbratura(db, "Esterno", BIANCHI, CAUSALE.PausaLavoro, DateTime.Now);
				DateTime dtPrima = DateTime.Now;
				Assert.True(db.Data.ResettaTimbratureDimenticateInPausaLavoro(true, sb));
				Assert.InRange(db.Data.LastResetTimeTimbratureDimenticateInPausaLavoro, dtPrima, DateTime.Now);
				// Yesterday's pause becomes 21 here, where internal mode gives 20; today's stays
				// 22.
				Assert.Equal("21;22", Righe(db, "Esterno", "SELECT bad_causale FROM ore_badge WHERE bad_cod IN (@p0, @p1) ORDER BY bad_cod", iIeri, iOggi));

				db.Exec("Esterno", "DROP TABLE ore_badge");
				Assert.False(db.Data.ResettaCausalePausaLavoroToInizioLavoro(true, Lavorazione(iPausa), sb));
				Assert.StartsWith(R.USRMSGTXT_UPDATE_FINELAV_FAILED + NL, sb.ToString());
			}
		}

		[Fact]
		public void ExistsTimbratura_ConteggioEResocontoDelleTimbratureAperte()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				short wAnno = (short)DateTime.Now.Year;
				DateTime dtIeri = DateTime.Now.AddDays(-1);
				// Six rows. Rossi opens two today, on documents 123 and 77. Bianchi has an open
				// row from yesterday, plus a closed row and a state-1 row from today, and a closed
				// Entrata with no document.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, DateTime.Now);
				Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, DateTime.Now, iDocNumero: 77);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, dtIeri);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, DateTime.Now, DateTime.Now);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, DateTime.Now, wStato: 1);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.Entrata, DateTime.Now, DateTime.Now, iDocNumero: null);

				// Operaio e giorno: solo le lavorazioni aperte su un consuntivo, di oggi e ricevute.
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, false, true, false, false, ROSSI, 0, 0, sb));
				// Bianchi's rows are from yesterday, closed, or not in state 0, so none qualifies.
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, false, true, false, false, BIANCHI, 0, 0, sb));
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, true, true, false, false, ROSSI, wAnno, 123, sb));
				// The third argument brings in year and number; the previous year matches no
				// document.
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, true, true, false, false, ROSSI, (short)(wAnno - 1), 123, sb));
				// With every flag off, Bianchi's closed Entrata is found even though ROSSI is
				// passed.
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.Entrata, false, false, false, false, false, ROSSI, 0, 0, sb));
				Assert.Equal("", sb.ToString());

				// Resoconto degli altri operai; con i turni di 24 ore vale anche ieri.
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, true, false, true, false, ROSSI, wAnno, 123, sb));
				// The report lists the open row of another operator on document 123, Bianchi's
				// from yesterday; the state-1 row is not listed.
				Assert.Equal(NL + "INIZIO: " + dtIeri.ToString("dd/MM/yyyy HH:mm") + " - OPERATORE: Bianchi", sb.ToString());
				sb.Clear();
				// Without the option, the day filter drops yesterday's row, so nothing is found.
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, false, true, true, false, ROSSI, 0, 0, sb));
				db.Data.UIControlsState.Add(new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true });
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, false, true, true, false, ROSSI, 0, 0, sb));
				// The option also lets Bianchi's own row from yesterday count.
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, false, true, false, false, BIANCHI, 0, 0, sb));

				db.Exec("Oltre", "DROP TABLE ore_badge");
				sb.Clear();
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, true, false, true, false, false, ROSSI, 0, 0, sb));
				Assert.StartsWith(R.USRMSGTXT_READ_DB_FAILED + NL, sb.ToString());
				sb.Clear();
				// With the report flag set, the failure uses the start-of-work query title instead
				// of the read-failure one.
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, false, true, true, false, ROSSI, 0, 0, sb));
				Assert.StartsWith(R.USRMSGTXT_QUERYCHECK_INILAV_FAILED + NL, sb.ToString());
			}
		}

		[Fact]
		public void OreAziendaEEntrataAperte_ModalitaInterna()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				DateTime dtIeri = DateTime.Now.AddDays(-1);
				// Rossi has company hours today with no document and activity 1. Bianchi has
				// company hours today with activity 5 and yesterday with activity 1, and an open
				// Entrata from yesterday. Rossi also has an open Entrata and a later closed one
				// today.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, DateTime.Now, iDocNumero: null, wAttCod: 1);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, DateTime.Now, iDocNumero: 0, wAttCod: 5);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, dtIeri, iDocNumero: 0, wAttCod: 1);
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.Entrata, dtIeri, iDocNumero: null);
				Timbratura(db, "Oltre", ROSSI, CAUSALE.Entrata, DateTime.Now.AddMinutes(-2), iDocNumero: null);
				Timbratura(db, "Oltre", ROSSI, CAUSALE.Entrata, DateTime.Now.AddMinutes(-1), DateTime.Now, iDocNumero: null);

				Assert.True(db.Data.ExistsOreAziendaInLav(ROSSI, false, sb));
				// Bianchi's only row from today has activity 5 and does not count, and yesterday's
				// falls outside the day.
				Assert.False(db.Data.ExistsOreAziendaInLav(BIANCHI, false, sb));

				// L'ultima entrata del giorno decide: chiusa, anche se una precedente è aperta.
				Operaio2 ROSSI_OPE = Selezione("Rossi", 12).Operaio;
				ROSSI_OPE.OpeCod = ROSSI;
				// The result is true because the query succeeded; whether an Entrata is open is
				// reported in the operator's flag.
				Assert.True(db.Data.GetDataEntrataSenzaUscita(ROSSI_OPE, false, sb));
				Assert.False(ROSSI_OPE.ExistsEntrataSenzaUscita);
				Operaio2 BIANCHI_OPE = Selezione("Bianchi", 13).Operaio;
				BIANCHI_OPE.OpeCod = BIANCHI;
				Assert.True(db.Data.GetDataEntrataSenzaUscita(BIANCHI_OPE, false, sb));
				// Bianchi's open Entrata is from yesterday, so it is not found yet.
				Assert.False(BIANCHI_OPE.ExistsEntrataSenzaUscita);

				// Con i turni di 24 ore conta anche ieri.
				db.Data.UIControlsState.Add(new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true });
				Assert.True(db.Data.ExistsOreAziendaInLav(BIANCHI, false, sb));
				Assert.True(db.Data.GetDataEntrataSenzaUscita(BIANCHI_OPE, false, sb));
				Assert.True(BIANCHI_OPE.ExistsEntrataSenzaUscita);
				// The verbose text is the operator name, a CRLF, then Entrata with the start as
				// dd/MM/yyyy HH:mm.
				Assert.Equal("Bianchi\r\nEntrata " + dtIeri.ToString("dd/MM/yyyy HH:mm"), BIANCHI_OPE.TimbraturaEntrataVerbose);
				Assert.Equal("", sb.ToString());

				db.Exec("Oltre", "DROP TABLE ore_badge");
				Assert.False(db.Data.ExistsOreAziendaInLav(ROSSI, false, sb));
				Assert.StartsWith(R.USRMSGTXT_QUERYCHECK_INILAV_OREAZI_FAILED + NL, sb.ToString());
				sb.Clear();
				Assert.False(db.Data.GetDataEntrataSenzaUscita(BIANCHI_OPE, false, sb));
				Assert.StartsWith(R.USRMSGTXT_QUERYCHECK_ENTUSC_FAILED + NL, sb.ToString());
				// A failed query also clears a flag that was true before.
				Assert.False(BIANCHI_OPE.ExistsEntrataSenzaUscita);
			}
		}

		[Fact]
		public void TimbratureAperte_ModalitaEsternaSoloOggiEDocumentoPerNumero()
		{
			using (StandIn db = new StandIn(sDbEsterno: "Esterno"))
			{
				Anagrafiche(db, "Esterno");
				StringBuilder sb = new StringBuilder();
				// The 24-hour option is on, yet in external mode yesterday's rows are still
				// ignored.
				db.Data.UIControlsState.Add(new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true });
				// Rossi's row on document 123 is from 1999 and in state 1.
				Timbratura(db, "Esterno", ROSSI, CAUSALE.InizioLavoro, DateTime.Now, wStato: 1, wAnno: 1999);
				Timbratura(db, "Esterno", BIANCHI, CAUSALE.InizioLavoro, DateTime.Now.AddDays(-1), iDocNumero: 0, wAttCod: 1);
				Timbratura(db, "Esterno", ROSSI, CAUSALE.InizioLavoro, DateTime.Now, iDocNumero: 0, wAttCod: 5, wStato: 1);
				Timbratura(db, "Esterno", BIANCHI, CAUSALE.Entrata, DateTime.Now, iDocNumero: null);

				// The only row on document 123 is Rossi's row from 1999 in state 1, yet it is
				// found with year 0 and operator BIANCHI.
				Assert.True(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, true, false, false, true, BIANCHI, 0, 123, sb));
				// Both of Rossi's rows from today are in state 1, and the per-operator check finds
				// neither.
				Assert.False(db.Data.ExistsTimbratura(CAUSALE.InizioLavoro, false, false, true, false, true, ROSSI, 0, 0, sb));
				// Rossi's document-0 row counts as company hours here, although its activity is 5
				// and its state 1.
				Assert.True(db.Data.ExistsOreAziendaInLav(ROSSI, true, sb));
				// Bianchi's company-hours row is from yesterday and does not count, despite the
				// option.
				Assert.False(db.Data.ExistsOreAziendaInLav(BIANCHI, true, sb));

				Operaio2 OPE = Selezione("Bianchi", 13).Operaio;
				OPE.OpeCod = BIANCHI;
				Assert.True(db.Data.GetDataEntrataSenzaUscita(OPE, true, sb));
				Assert.True(OPE.ExistsEntrataSenzaUscita);
				Assert.Equal("", sb.ToString());
			}
		}

		[Fact]
		public void StatoDelleLavorazioniEConsuntivo()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				StringBuilder sb = new StringBuilder();
				short wAnno = (short)DateTime.Now.Year;

				// Year and number select the document; with the previous year, none is found.
				Assert.True(db.Data.IsStatoPraticaLavorazioniInCorso(true, false, wAnno, 123, sb));
				Assert.False(db.Data.IsStatoPraticaLavorazioniInCorso(true, false, (short)(wAnno - 1), 123, sb));
				Assert.False(db.Data.IsStatoPraticaLavorazioniTerminate(true, false, wAnno, 123, sb));
				db.Exec("Oltre", "UPDATE pratiche SET pra_stato_lavorazione = @p0", R.APPSTR_LAV_TERMINATE);
				Assert.False(db.Data.IsStatoPraticaLavorazioniInCorso(true, false, wAnno, 123, sb));
				Assert.True(db.Data.IsStatoPraticaLavorazioniTerminate(true, false, wAnno, 123, sb));
				Assert.True(db.Data.IsStatoPraticaLavorazioniInCorso(true, false, 0, 123, sb));

				// Modalità esterna: le timbrature del documento, per numero.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, DateTime.Now, wAnno: 1999);
				Assert.True(db.Data.IsStatoPraticaLavorazioniInCorso(false, true, wAnno, 123, sb));
				Assert.False(db.Data.IsStatoPraticaLavorazioniTerminate(false, true, wAnno, 123, sb));
				// Causale 24 on the document's row makes the work count as terminated.
				db.Exec("Oltre", "UPDATE ore_badge SET bad_causale = 24");
				Assert.False(db.Data.IsStatoPraticaLavorazioniInCorso(false, true, wAnno, 123, sb));
				Assert.True(db.Data.IsStatoPraticaLavorazioniTerminate(false, true, wAnno, 123, sb));

				Assert.True(db.Data.ExistConsuntivo("D1", sb));
				Assert.Equal("", sb.ToString());
				// A missing consuntivo returns false with a two-line message.
				Assert.False(db.Data.ExistConsuntivo("D2", sb));
				Assert.Equal(R.USRMSGTXT_WRITE_TIMBR_FAILED + NL + R.USRMSGTXT_LOAD_FAILED_DATICANC, sb.ToString());

				db.Exec("Oltre", "DROP TABLE ore_badge");
				sb.Clear();
				Assert.False(db.Data.IsStatoPraticaLavorazioniTerminate(false, true, wAnno, 123, sb));
				Assert.StartsWith(R.USRMSGTXT_QUERYCHECK_LAVTERM + NL, sb.ToString());
			}
		}

		[Fact]
		public void RegistraTimbraturaExport_TracciatoSelestaDi34Cifre()
		{
			string sDir = Path.Combine(Path.GetTempPath(), "drarotec-" + Guid.NewGuid().ToString("N"));
			string sFile = Path.Combine(sDir, "export", "timbrature.txt");
			try
			{
				StringBuilder sb = new StringBuilder();
				// Seconds are dropped: 07:30:59 is written as 0730.
				DateTime dt = new DateTime(2024, 3, 10, 7, 30, 59);
				Assert.True(DataUtility.RegistraTimbraturaExport(sFile, 3, 1, 5, 123, CAUSALE.InizioLavoro, dt, sb));
				Assert.True(DataUtility.RegistraTimbraturaExport(sFile, 3, 1, 5, 123, CAUSALE.LavorazioniTerminate, dt, sb));
				Assert.True(DataUtility.RegistraTimbraturaExport(sFile, 3, 1, 5, 123, CAUSALE.Entrata, dt, sb));
				// Each 34-digit line is terminal (2 digits), operator (8), date and time to the
				// minute (12), causale (4), document (6) and activity (2). Entrata writes 0001
				// with zeros for document and activity; LavorazioniTerminate keeps the document
				// but writes 00 for activity.
				Assert.Equal(new[] { "0300000001202403100730002000012305", "0300000001202403100730002400012300", "0300000001202403100730000100000000" },
					File.ReadAllLines(sFile));

				// Un campo che supera la sua larghezza rifiuta il record.
				Assert.False(DataUtility.RegistraTimbraturaExport(sFile, 3, 123456789, 5, 123, CAUSALE.FineLavoro, dt, sb));
				Assert.Equal(NL + R.USRMSGTXT_EXPORT_DATA_POSERR, sb.ToString());
				Assert.Equal(3, File.ReadAllLines(sFile).Length);

				// Un file che non si può scrivere: riportato dopo i tentativi.
				sb.Clear();
				// Passing the folder as the file name is what makes the write fail.
				Assert.False(DataUtility.RegistraTimbraturaExport(sDir, 3, 1, 5, 123, CAUSALE.FineLavoro, dt, sb));
				Assert.StartsWith(NL + R.USRMSGTXT_WRITE_TIMBR_FAILED + NL, sb.ToString());
			}
			finally
			{
				Directory.Delete(sDir, true);
			}
		}

		[Fact]
		public void ExportToSelesta_SqlcmdScriveLeRigheDelloScript()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				// Rossi: un lavoro finito e uno in pausa; Bianchi: l'entrata e un lavoro aperto. Le righe
				// non ricevute o senza inizio non si esportano.
				DateTime GIORNO = new DateTime(2024, 3, 10);
				// The times used are Rossi from 07:30 to 09:05 and a pause from 09:10 to 10:00,
				// and Bianchi's job from 08:15 with Entrata at 07:00.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.FineLavoro, GIORNO.AddHours(7.5), GIORNO.AddMinutes(9 * 60 + 5));
				Timbratura(db, "Oltre", ROSSI, CAUSALE.PausaLavoro, GIORNO.AddMinutes(9 * 60 + 10), GIORNO.AddHours(10));
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.InizioLavoro, GIORNO.AddMinutes(8 * 60 + 15));
				Timbratura(db, "Oltre", BIANCHI, CAUSALE.Entrata, GIORNO.AddHours(7));
				Timbratura(db, "Oltre", ROSSI, CAUSALE.FineLavoro, GIORNO.AddHours(8), GIORNO.AddHours(8.5), wStato: 1);
				Timbratura(db, "Oltre", ROSSI, CAUSALE.Entrata, null);
				string sOut = Path.Combine(db.Folder, "selesta.txt");
				string sDefault = Path.Combine(AppContext.BaseDirectory, R.APPSTR_SELESTA_DEF_FILENAME);
				StringBuilder sb = new StringBuilder();

				string sPath = Environment.GetEnvironmentVariable("PATH");
				// The folder holding the SQLCMD.exe script goes first on PATH so the export runs
				// it; PATH is restored in finally.
				Environment.SetEnvironmentVariable("PATH", Sqlcmd(db.Folder) + Path.PathSeparator + sPath);
				try
				{
					Assert.True(db.Data.ExportToSelesta(db.Folder, StandIn.User, StandIn.Password, "Oltre", sOut, sb), sb.ToString());
					Assert.Equal(NL + R.USRMSGTXT_EXPORT_DETT.Replace(R.APPSTR_PLACEHOLDER_PARAM1, sOut), sb.ToString());
					// Six lines in time order. Each row gives a start record with causale 20 and,
					// when it has an end, a second record with its own causale; the work end keeps
					// document 000123, while the pause end has zeros.
					Assert.Equal(new[] { "0300000002202403100700000100000000", "0300000001202403100730002000012305", "0300000002202403100815002000012305",
						"0300000001202403100905002100012300", "0300000001202403100910002000012305", "0300000001202403101000002200000000" },
						File.ReadAllLines(sOut));

					sb.Clear();
					// An empty output path writes to the default file name in the test's base
					// folder, which is deleted in finally.
					Assert.True(db.Data.ExportToSelesta(db.Folder, StandIn.User, StandIn.Password, "Oltre", "", sb), sb.ToString());
					Assert.Equal(6, File.ReadAllLines(sDefault).Length);

					sb.Clear();
					Assert.False(db.Data.ExportToSelesta(db.Folder, StandIn.User, StandIn.Password, "Manca", sOut, sb));
					// A missing database makes the export fail, and the error text from the
					// command is copied into sb.
					Assert.Contains("Cannot open database \"Manca\"", sb.ToString());
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", sPath);
					File.Delete(sDefault);
				}
			}
		}

		[Fact]
		public void OrePresenzaEAzienda_InseriteERilette()
		{
			using (StandIn db = new StandIn())
			{
				StringBuilder sb = new StringBuilder();
				// MinUscita is null here and comes back as 0, giving 17:0 below.
				OraPresenza PRESENZA = new OraPresenza { DataTimbrature = new DateTime(2024, 3, 10), OraEntrata = 8, MinEntrata = 30, OraUscita = 17, MinUscita = null, OpeKey = 12 };
				OraAzienda AZIENDA = new OraAzienda { DataTimbrature = new DateTime(2024, 3, 10), Ore = 2, Minuti = 45, OpeKey = 12 };
				// Each insert command affects one row.
				Assert.Equal(1, db.Data.DbHandler.ExecSqlCmnd(PRESENZA.GetSqlInsertCmd(), ExecSqlCmndTypes.ExecuteNonQuery, sb));
				Assert.Equal(1, db.Data.DbHandler.ExecSqlCmnd(AZIENDA.GetSqlInsertCmd(), ExecSqlCmndTypes.ExecuteNonQuery, sb));

				OraPresenza LETTA = new OraPresenza();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM ore_presenza", sb, "ore_presenza", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					Assert.True(LETTA.GetData(sdr, sb));
				}
				Assert.Equal("1|2024-03-10|8:30|17:0|12", string.Join("|", LETTA.Progressivo, LETTA.DataTimbrature?.ToString("yyyy-MM-dd"), LETTA.OraEntrata + ":" + LETTA.MinEntrata, LETTA.OraUscita + ":" + LETTA.MinUscita, LETTA.OpeKey));

				OraAzienda LETTA_AZI = new OraAzienda();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT * FROM ore_azienda", sb, "ore_azienda", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					Assert.True(LETTA_AZI.GetData(sdr, sb));
				}
				Assert.Equal("1|2024-03-10|2:45|12", string.Join("|", LETTA_AZI.Progressivo, LETTA_AZI.DataTimbrature?.ToString("yyyy-MM-dd"), LETTA_AZI.Ore + ":" + LETTA_AZI.Minuti, LETTA_AZI.OpeKey));
				Assert.Equal("", sb.ToString());

				// Text in the date columns makes GetData return false, each class with its own
				// load-failure title.
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT 'x' AS orepre_data, 'x' AS oreazi_data", sb, "ore", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					Assert.False(new OraPresenza().GetData(sdr, sb));
					Assert.StartsWith(R.USRMSGTXT_NO_LOAD_OREPRE + NL, sb.ToString());
					sb.Clear();
					Assert.False(new OraAzienda().GetData(sdr, sb));
					Assert.StartsWith(R.USRMSGTXT_NO_LOAD_OREAZI + NL, sb.ToString());
				}
			}
		}

		[Fact]
		public void OraBadge_LettaConLeColonneUniteEClassificata()
		{
			using (StandIn db = new StandIn())
			{
				Anagrafiche(db, "Oltre");
				db.Exec("Oltre", "INSERT INTO veicoli (vei_cod, vei_descr, vei_targa, vei_data_imma) VALUES ('V1', 'Panda', 'AB123CD', '20200101')");
				db.Exec("Oltre", "INSERT INTO attivita_operai (att_ope_key, att_ope_descr) VALUES (5, 'Lattoniere')");
				db.Exec("Oltre", "UPDATE pratiche SET vei_cod = 'V1', pra_data_entr = '20240305'");
				DateTime dtNotte = new DateTime(2024, 3, 9, 22, 30, 0);
				// From 22:30 to 01:15 the next day: 2 hours 45 across midnight.
				int iLav = Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, dtNotte, dtNotte.AddMinutes(165));
				// Document 0 makes this row company hours; it has no end.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.InizioLavoro, dtNotte, iDocNumero: 0);
				// An Entrata with no document spanning two days is presence time but is not
				// consistent.
				Timbratura(db, "Oltre", ROSSI, CAUSALE.Entrata, new DateTime(2024, 3, 8, 8, 0, 0), FINE, iDocNumero: null);
				db.Exec("Oltre", "INSERT INTO i40_x_ore_badge (bad_cod, ris40_id, log40_token, i40xbad_fattore_scalare) VALUES (@p0, 'R1', 'T1', 0.5)", iLav);

				List<OraBadge> ORE = new List<OraBadge>();
				StringBuilder sb = new StringBuilder();
				// DATALENGTH gives the size of the row version, and the joins add the operator,
				// activity, pratica, vehicle and i40 columns under the names GetData reads.
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT ore_badge.*, DATALENGTH(bad_row_ver) AS bad_row_ver_size, ope_nome, att_ope_descr, pra_data_entr, vei_targa, vei_descr, " +
					"i40xbad_cod, ris40_id, log40_token, i40xbad_fattore_scalare FROM ore_badge INNER JOIN operai ON ore_badge.ope_cod = operai.ope_cod " +
					"LEFT JOIN attivita_operai ON att_ope_badge_att_cod = attivita_operai.att_ope_key LEFT JOIN documenti ON ore_badge.doc_cod = documenti.doc_cod " +
					"LEFT JOIN pratiche ON documenti.pra_cod = pratiche.pra_cod LEFT JOIN veicoli ON pratiche.vei_cod = veicoli.vei_cod " +
					"LEFT JOIN i40_x_ore_badge ON ore_badge.bad_cod = i40_x_ore_badge.bad_cod ORDER BY ore_badge.bad_cod", sb, "ore_badge", CommandBehavior.SingleResult))
					while (sdr.Read())
					{
						OraBadge ORA = SenzaCostruttore<OraBadge>();
						// Skipping the constructor leaves I40 unset, so it is assigned before
						// GetData fills it.
						ORA.I40 = new I40xOraBadge();
						Assert.True(ORA.GetData(sdr, sb), sb.ToString());
						ORE.Add(ORA);
					}

				OraBadge LAV = ORE[0];
				// Causale and state come out as names, the row version is 8 bytes long, and the
				// entry date is text in dd/MM/yyyy.
				Assert.Equal(iLav + "|2024-03-09 22:30|2024-03-10 01:15|InizioLavoro|3|Ricevuta|8|1|5|123|" + DateTime.Now.Year + "|D1|Rossi|Lattoniere|05/03/2024|AB123CD|Panda",
					string.Join("|", LAV.BadCod, LAV.Inizio?.ToString("yyyy-MM-dd HH:mm"), LAV.Fine?.ToString("yyyy-MM-dd HH:mm"), LAV.Causale, LAV.TermCod, LAV.Stato, LAV.BadRowVer.Length,
						LAV.OpeCod, LAV.AttCod, LAV.DocNumero, LAV.DocAnno, LAV.DocCod, LAV.NomeOperatore, LAV.DescrizioneMansione, LAV.DataEntrata, LAV.TargaVeicolo, LAV.DescrizioneVeicolo));
				Assert.NotEqual(new byte[8], LAV.BadRowVer);
				Assert.Equal(iLav + "|R1|T1|0.5|True", string.Join("|", LAV.I40.BadCod, LAV.I40.Ris40Id, LAV.I40.Log40Token, LAV.I40.Fattore_scalare.ToString(CultureInfo.InvariantCulture), LAV.I40.HasToken));
				// A row without an i40 link gets zeros, empty strings and HasToken false.
				Assert.Equal("0|||0|False", string.Join("|", ORE[1].I40.i40BadCod, ORE[1].I40.Ris40Id, ORE[1].I40.Log40Token, ORE[1].I40.Fattore_scalare, ORE[1].I40.HasToken));

				// Classificazione, durata (ore e minuti trascorsi, anche dopo la mezzanotte) e coerenza.
				Assert.Equal("True|False|False", string.Join("|", LAV.IsOreLavorazioni, LAV.IsOreAzienda, LAV.IsOrePresenza));
				Assert.Equal("False|True|False", string.Join("|", ORE[1].IsOreLavorazioni, ORE[1].IsOreAzienda, ORE[1].IsOrePresenza));
				Assert.True(ORE[2].IsOrePresenza);
				Assert.Equal(new TimeSpan(2, 45, 0), LAV.Durata);
				// An open row has zero duration.
				Assert.Equal(TimeSpan.Zero, ORE[1].Durata);
				Assert.True(LAV.HasTimbratureCompilateECoerenti);
				Assert.False(ORE[2].HasTimbratureCompilateECoerenti);

				OraBadge NUOVA = SenzaCostruttore<OraBadge>();
				DateTime dtPrima = DateTime.Now;
				// CopyToNew copies the descriptive fields and the I40 reference, clears BadCod and
				// Fine, sets IsNew and gives the copy a start of now.
				LAV.CopyToNew(NUOVA);
				Assert.Equal("0|3|1|5|123|" + DateTime.Now.Year + "|D1|InizioLavoro|Rossi|Lattoniere|05/03/2024|AB123CD|Panda||True",
					string.Join("|", NUOVA.BadCod, NUOVA.TermCod, NUOVA.OpeCod, NUOVA.AttCod, NUOVA.DocNumero, NUOVA.DocAnno, NUOVA.DocCod, NUOVA.Causale,
						NUOVA.NomeOperatore, NUOVA.DescrizioneMansione, NUOVA.DataEntrata, NUOVA.TargaVeicolo, NUOVA.DescrizioneVeicolo, NUOVA.Fine, NUOVA.IsNew));
				Assert.InRange(NUOVA.Inizio.Value, dtPrima, DateTime.Now);
				Assert.Same(LAV.I40, NUOVA.I40);

				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader("SELECT 'x' AS bad_inizio", sb, "ore_badge", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					Assert.False(NUOVA.GetData(sdr, sb));
					Assert.StartsWith(R.USRMSGTXT_NO_LOAD_OREBADGE + NL, sb.ToString());
				}
			}
		}

		#region Aiuti
		/// <summary>
		/// Gli operai Rossi (1) e Bianchi (2), la pratica in corso e il suo consuntivo D1 numero 123
		/// di quest'anno.
		/// </summary>
		private static void Anagrafiche(StandIn db, string sDb)
		{
			// ope_cod values 1 and 2 follow from insert order in a fresh table, matching ROSSI and
			// BIANCHI.
			db.Exec(sDb, "INSERT INTO operai (ope_nome, ope_key) VALUES ('Rossi', 12), ('Bianchi', 13)");
			db.Exec(sDb, "INSERT INTO pratiche (pra_cod, pra_stato_lavorazione) VALUES (@p0, @p1)", PRATICA, R.APPSTR_LAV_IN_CORSO);
			db.Exec(sDb, "INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('D1', @p0, 1, 123, @p1, @p2)",
				PRATICA, (short)DateTime.Now.Year, DateTime.Now);
		}

		/// <summary>
		/// Una riga di ore_badge dal terminale 3; il documento 123 è D1. Restituisce bad_cod.
		/// </summary>
		private static int Timbratura(StandIn db, string sDb, int iOpeCod, CausaleTimbratura eCausale, DateTime? dtInizio, DateTime? dtFine = null,
			int? iDocNumero = 123, short wAttCod = 5, short wStato = 0, short? wAnno = null)
		{
			// StandIn turns null arguments into DBNull. doc_cod is D1 only for document 123, so
			// other numbers are not linked to a document.
			db.Exec(sDb, "INSERT INTO ore_badge (bad_inizio, bad_fine, bad_causale, bad_terminale, bad_stato, ope_cod, att_ope_badge_att_cod, doc_numero, doc_anno, doc_cod) " +
				"VALUES (@p0, @p1, @p2, 3, @p3, @p4, @p5, @p6, @p7, @p8)",
				dtInizio, dtFine, (byte)eCausale, wStato, iOpeCod, wAttCod, iDocNumero, wAnno ?? (short)DateTime.Now.Year, iDocNumero == 123 ? "D1" : null);
			// MAX(bad_cod) is the row just inserted, because tests do not run in parallel.
			return Convert.ToInt32(db.Scalar(sDb, "SELECT MAX(bad_cod) FROM ore_badge"));
		}

		/// <summary>
		/// La lavorazione del veicolo in corso sulla riga iOreBadgeCod, iniziata di norma alle 8:00 del 10/3/2024.
		/// </summary>
		private static Commessa Lavorazione(int iOreBadgeCod, int iDocNumero = 123, DateTime? dtInizio = null)
		{
			// AttOpeKey 5 and OreBadgeAttBaseCod 3 are the values that appear in the voci written
			// from this Commessa.
			Commessa LAV = new Commessa(false)
			{
				PraCod = PRATICA.ToString(), IsVeicolo = true, OreBadgeCod = iOreBadgeCod, TimbraturaInizioLav = dtInizio ?? FINE.Date.AddHours(8), AttOpeKey = 5, OreBadgeAttBaseCod = 3
			};
			LAV.SchedaLavori.DocCod = "D1";
			LAV.SchedaLavori.DocNumero = iDocNumero;
			return LAV;
		}

		/// <summary>
		/// La selezione del terminale con l'operaio: i costruttori di SelectedData e Operaio2 creano
		/// oggetti WPF, quindi gli oggetti si creano senza costruttore.
		/// </summary>
		private static SelectedData Selezione(string sOpeNome, int iOpeKey)
		{
			SelectedData SELEZIONE = SenzaCostruttore<SelectedData>();
			SELEZIONE.Operaio = SenzaCostruttore<Operaio2>();
			SELEZIONE.Operaio.OpeNome = sOpeNome;
			SELEZIONE.Operaio.OpeKey = iOpeKey;
			return SELEZIONE;
		}

		/// <summary>
		/// Opzione di inserimento diretto delle ore abilitata in Oltre, e Rossi selezionato.
		/// </summary>
		private static void InserimentoDiretto(StandIn db, StringBuilder sb)
		{
			db.Exec("Oltre", "INSERT INTO opzioni VALUES (1, 1)");
			Assert.True(db.Data.LoadOpzioni(sb));
			db.Data.SelectedData = Selezione("Rossi", 12);
		}

		private static T SenzaCostruttore<T>()
		{
			// Creates the object with every field at its default; neither constructors nor field
			// initializers run.
			return (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
		}

		/// <summary>
		/// Le righe della SELECT, una per ';', con le colonne separate da '|' (date yyyy-MM-dd HH:mm).
		/// </summary>
		private static string Righe(StandIn db, string sDb, string sSql, params object[] values)
		{
			using (SqlConnection conn = db.Open(sDb))
			{
				SqlCommand cmd = new SqlCommand(sSql, conn);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				List<string> RIGHE = new List<string>();
				using (SqlDataReader sdr = cmd.ExecuteReader())
					while (sdr.Read())
						RIGHE.Add(string.Join("|", Enumerable.Range(0, sdr.FieldCount).Select(i => sdr.IsDBNull(i) ? "NULL"
							: sdr.GetValue(i) is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm") : Convert.ToString(sdr.GetValue(i), CultureInfo.InvariantCulture))));
				return string.Join(";", RIGHE);
			}
		}

		/// <summary>
		/// Una cartella con SQLCMD.exe, uno script che esegue il sostituto stubs/sqlcmd, compilato
		/// con i test nella cartella di output omologa (bin/configurazione/framework).
		/// </summary>
		private static string Sqlcmd(string sFolder)
		{
			// With the base folder at bin/<configuration>/<framework> under the test project, the
			// fourth parent above the configuration folder is the one containing stubs, and the
			// stub is looked up in the same configuration and framework subfolders.
			DirectoryInfo dirFramework = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
			DirectoryInfo dirConfig = dirFramework.Parent;
			string sRoot = dirConfig.Parent.Parent.Parent.Parent.FullName;
			string sDll = Path.Combine(sRoot, "stubs", "sqlcmd", "bin", dirConfig.Name, dirFramework.Name, "sqlcmd.dll");
			Assert.True(File.Exists(sDll), sDll);

			// Runs the stub with the same dotnet host as the tests when they run under it, and
			// otherwise with whatever dotnet is on PATH.
			string sDotnet = Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet" ? Environment.ProcessPath : "dotnet";
			string sBin = Directory.CreateDirectory(Path.Combine(sFolder, "bin")).FullName;
			string sExe = Path.Combine(sBin, "SQLCMD.exe");
			// Despite the .exe name this is a shell script that forwards all its arguments to the
			// stub DLL; it is made executable for its owner.
			File.WriteAllText(sExe, "#!/bin/sh\nexec \"" + sDotnet + "\" \"" + sDll + "\" \"$@\"\n");
			File.SetUnixFileMode(sExe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
			return sBin;
		}
		#endregion
	}
}
