/*
 * Checks the data entry point and the smaller lookups. HandleData.Connetti opens the databases and
 * loads terminals, behaviours and options; other tests cover existence checks for terminals,
 * worker keys and activity keys, delete guards for work types and departments, and the reading of
 * work states, body-shop data and the server version. The last test needs no database: it sorts
 * and filters job lists in memory through HandleData(null), Commesse and DataUtility. The database
 * tests seed rows with db.Exec and read the result back through db.Data or DAL.Oltre.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DRAROTEC.Touch.Data;
using DRAROTEC.Touch.Data.Utility;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Collegamento della libreria, controlli di esistenza, liste caricate e liste in memoria.
	/// </summary>
	public class DataAccessTests
	{
		[Fact]
		public void Connetti_CaricaTerminaliEComportamentiDelTerminale()
		{
			// In this test the HandleData comes from Connetti below, with terminal 1 passed in.
			using (StandIn db = new StandIn(false))
			{
				db.Exec("Touch", "INSERT INTO terminali (t_id, t_descr, t_modalita_esterna) VALUES (4, 'Box', 1)");
				// The opzioni row is what makes the direct-hours option flag checked at the end
				// come out true.
				db.Exec("Oltre", "INSERT INTO opzioni VALUES (1, 1)");
				// The only row with timer 15 is terminal 1's row of type 2, id 2, so that row is
				// the one GetTimerToExec(StartJobStandBy) returns.
				db.Exec("Touch", "INSERT INTO behaviors (t_cod, beh_tipo, beh_id, beh_abilitato, beh_timer) VALUES (1, 1, 1, 1, 0), (1, 2, 2, 1, 15), (1, 2, 1, 0, 0), (NULL, 1, 2, 1, 0)");

				StringBuilder sbResMsg = new StringBuilder();
				HandleData DATI = HandleData.Connetti(db.Folder, StandIn.User, StandIn.Password, "Oltre", "Touch", "UsSys", null, 1, sbResMsg);

				Assert.Equal(0, sbResMsg.Length);
				Assert.True(DATI.ExistTerminali());
				Assert.True(DATI.AlmenoUnTerminaleInModalitaEsterna());
				Assert.True(DATI.UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore));
				Assert.False(DATI.UIControlsState.IsEnabled(BehaviorIDs.StartJobStandBy));
				Assert.True(DATI.AvvisiAutomatismi.IsEnabled(BehaviorIDs.StartJobStandBy));
				Assert.Equal(15, DATI.AvvisiAutomatismi.GetTimerToExec(BehaviorIDs.StartJobStandBy));
				Assert.False(DATI.AvvisiAutomatismi.IsEnabled(BehaviorIDs.Turni24Ore));
				Assert.True(DRAROTEC.Touch.Managers.BLL.Instance.OpzInsDirettoOreLavDaTouch.IsStatoInsDirettoOreOpeDaTouchFlowEnabled);

				// A Touch database that does not exist gives null instead of a HandleData, and the
				// message starts with a line break.
				Assert.Null(HandleData.Connetti(db.Folder, StandIn.User, StandIn.Password, "Oltre", "Manca", "UsSys", null, 1, sbResMsg));
				Assert.StartsWith(Environment.NewLine + "Impossibile aprire la connessione al database Touch.", sbResMsg.ToString());
			}
		}

		[Fact]
		public void Terminali_IdEAssociazioniSullaConnessioneDelChiamante()
		{
			using (StandIn db = new StandIn())
			using (SqlConnection TOUCHDBCONN = db.Open("Touch"))
			{
				StringBuilder sbResMsg = new StringBuilder();
				Assert.False(db.Data.ExistTerminali());
				Assert.False(db.Data.ExistAlmenoUnTerminaleCheUsaDiffAnalitiche(sbResMsg));

				// Enabling t_abilita_associazioni_term_ope_lav on one terminal is enough for the
				// analytics check to return true.
				db.Exec("Touch", "INSERT INTO terminali (t_id, t_abilita_associazioni_term_ope_lav) VALUES (7, 1)");
				Assert.True(db.Data.ExistIdTerminale(TOUCHDBCONN, 7, sbResMsg));
				Assert.False(db.Data.ExistIdTerminale(TOUCHDBCONN, 8, sbResMsg));
				Assert.True(db.Data.ExistAlmenoUnTerminaleCheUsaDiffAnalitiche(sbResMsg));
				Assert.Equal(0, sbResMsg.Length);

				TOUCHDBCONN.Close();
				// On a closed caller connection the check returns false and writes nothing, so
				// false alone does not tell "not found" from "could not ask".
				Assert.False(db.Data.ExistIdTerminale(TOUCHDBCONN, 7, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);

				db.Data.DbHandler.GetTouchDbConn().Close();
				// Closing the handler's own Touch connection gives false together with a fixed
				// message.
				Assert.False(db.Data.ExistAlmenoUnTerminaleCheUsaDiffAnalitiche(sbResMsg));
				Assert.Equal("Nessuna connessione al database.", sbResMsg.ToString());
			}
		}

		[Fact]
		public void ChiaviOperaiEMansioni_EsistenzaEErroreDiLettura()
		{
			using (StandIn db = new StandIn())
			{
				StringBuilder sbResMsg = new StringBuilder();
				db.Exec("Oltre", "INSERT INTO operai (ope_nome, ope_key) VALUES ('Rossi', 12)");
				db.Exec("Oltre", "INSERT INTO attivita_operai (att_ope_key, att_ope_descr) VALUES (5, 'Lattoniere')");

				Assert.True(db.Data.ExistOpeKey(12, sbResMsg));
				Assert.False(db.Data.ExistOpeKey(13, sbResMsg));
				Assert.True(db.Data.ExistAttKey(5, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);

				// Dropping the table makes the next lookup fail. It returns false, and the message
				// starts with the read-failure text.
				db.Exec("Oltre", "DROP TABLE attivita_operai");
				Assert.False(db.Data.ExistAttKey(5, sbResMsg));
				Assert.StartsWith("Lettura dal database non riuscita." + Environment.NewLine, sbResMsg.ToString());
			}
		}

		[Fact]
		public void CancellazioneTipologiaEReparto_BloccataDaiDatiCollegati()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO tipologie_lav (tla_descr) VALUES ('Carrozzeria'), ('Meccanica')");
				db.Exec("Oltre", "INSERT INTO reparti (rep_descr) VALUES ('Lattoneria'), ('Verniciatura')");
				db.Exec("Oltre", "INSERT INTO reparti_x_tipolav (tla_cod, rep_cod, rep_order_number) VALUES (1, 1, 0), (2, 1, 0)");
				// Only work type 1 (Carrozzeria) has a practice still in progress; department 1 is
				// linked to both work types.
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod, tla_cod, pra_stato_lavorazione) VALUES (@p0, 1, 'Lavorazioni in corso')", Guid.NewGuid());

				// Il costruttore di TipologiaLav carica un'immagine WPF: la tipologia si crea senza costruttore.
				TipologiaLav CARROZZERIA = (TipologiaLav)RuntimeHelpers.GetUninitializedObject(typeof(TipologiaLav));
				CARROZZERIA.TipoLavCod = 1;
				TipologiaLav MECCANICA = (TipologiaLav)RuntimeHelpers.GetUninitializedObject(typeof(TipologiaLav));
				MECCANICA.TipoLavCod = 2;
				StringBuilder sbResMsg = new StringBuilder();

				Assert.True(db.Data.CanDeleteTipologiaLav(MECCANICA, sbResMsg));
				Assert.False(db.Data.CanDeleteTipologiaLav(CARROZZERIA, sbResMsg));
				Assert.Equal("Impossibile eliminare la tipologia di lavorazione: ci sono pratiche con lavorazioni in corso.", sbResMsg.ToString());

				sbResMsg.Clear();
				Assert.True(db.Data.CanDeleteReparto(new Reparto { RepCod = 2 }, sbResMsg));
				Assert.False(db.Data.CanDeleteReparto(new Reparto { RepCod = 1 }, sbResMsg));
				// A department still linked to work types cannot be deleted. The message lists
				// each linked work type on its own line, with "- " in front.
				Assert.EndsWith(Environment.NewLine + "- Carrozzeria" + Environment.NewLine + "- Meccanica" + Environment.NewLine, sbResMsg.ToString());
			}
		}

		[Fact]
		public void StatiLavorazioneECarrozzeria_LettiDaOltre()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO stati_lavorazione VALUES ('Lavorazioni terminate', 0), ('Lavorazioni in corso', 1), ('Altro', 0)");
				db.Exec("Oltre", "INSERT INTO carrozzerie VALUES (1, 'Officina Bianchi', 'BNCMRA', '0123', 1), (2, 'Altra', '', '', 0)");
				StringBuilder sbResMsg = new StringBuilder();

				List<CStatoLavorazione> STATI = new List<CStatoLavorazione>();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(CStatoLavorazione.GetLoadSqlCmd(), sbResMsg, "stati", CommandBehavior.SingleResult))
					while (sdr.Read())
					{
						CStatoLavorazione STATO = new CStatoLavorazione();
						Assert.True(STATO.GetData(sdr, sbResMsg));
						STATI.Add(STATO);
					}
				// 'Lavorazioni in corso' and 'Lavorazioni terminate' map to their types, while
				// 'Altro' reads as Nessuno.
				Assert.Equal(new[] { StatiLavorazioneTypes.LavorazioniInCorso, StatiLavorazioneTypes.Nessuno, StatiLavorazioneTypes.LavorazioniTerminate },
					STATI.Select(S => S.StatoLavorazione));

				Carrozzeria CARROZZERIA = new Carrozzeria();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(Carrozzeria.GetLoadQuery(), sbResMsg, "carrozzerie", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					CARROZZERIA.GetData(sdr);
					// The load query gives exactly one row here, the first body shop.
					Assert.False(sdr.Read());
				}
				Assert.Equal("Officina Bianchi", CARROZZERIA.Nome);
				Assert.Equal("0123", CARROZZERIA.PartitaIva);
			}
		}

		[Fact]
		public void SqlServerInformations_VersioneDelServer()
		{
			using (StandIn db = new StandIn())
			{
				SqlServerInformations INFO = new SqlServerInformations();
				using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(INFO.GetVersionInfoQuery(), new StringBuilder(), "server", CommandBehavior.SingleRow))
				{
					sdr.Read();
					INFO.GetData(sdr);
				}
				Assert.NotEqual(0, INFO.EngineEdition);
				// The full version string must begin with the major version and a dot.
				Assert.StartsWith(INFO.MajorVersion + ".", INFO.Version);
			}
		}

		[Fact]
		public void ListeInMemoria_OrdinateEFiltrate()
		{
			// Each job has a document code, a department (none, 0, 4 or 7), a correspondence flag
			// and a magnetic-cube text.
			Commessa SENZA = Nuova("D1", null, false, "C");
			Commessa ZERO = Nuova("D2", 0, true, "A");
			Commessa VERNICIATURA = Nuova("D3", 4, false, "B");
			Commessa LATTONERIA = Nuova("D4", 7, true, null);
			Commesse DA_LAV = new Commesse("pra_data_entr", new List<Commessa> { SENZA, ZERO, VERNICIATURA, LATTONERIA });

			// Jobs with correspondences come first, and the original order is kept inside each
			// group.
			Assert.Equal(new[] { ZERO, LATTONERIA, SENZA, VERNICIATURA }, new HandleData(null).GetCommesseDaLavOrderedByCorrStatus(DA_LAV));
			Commesse PER_CUBO = new HandleData(null).GetCommesseDaLavOrderedByCuboM(DA_LAV);
			// A null cube sorts first (LATTONERIA), then "A", "B" and "C". The result keeps the
			// default SQL ordering text of the source.
			Assert.Equal(new[] { LATTONERIA, ZERO, VERNICIATURA, SENZA }, PER_CUBO);
			Assert.Equal("pra_data_entr", PER_CUBO.GetSqlDefaultOrd());

			Assert.Equal(new[] { VERNICIATURA }, DA_LAV.GetCommesseDaLavPerReparto(new Reparto { RepCod = 4 }));
			Assert.Equal(new[] { VERNICIATURA, LATTONERIA }, DA_LAV.GetCommesseDaLavPerQualsiasiReparto());
			// Department 0 counts as no department, just like null.
			Assert.Equal(new[] { SENZA, ZERO }, DA_LAV.GetCommesseDaLavSenzaReparto());

			Commesse IN_LAV = new Commesse("", new List<Commessa> { Nuova("D3", null, false, null) });
			// The IN_LAV entry is another object that shares only document code D3, yet
			// VERNICIATURA is still removed, so the match does not go by reference.
			Assert.Equal(new[] { SENZA, ZERO, LATTONERIA }, DataUtility.GetCommesseDaLavExceptEqualsInLav(DA_LAV, IN_LAV));

			Assert.Empty(DA_LAV.Except(DA_LAV, C => C, C => C));
			Assert.Empty(((Commesse)null).Except(DA_LAV, C => C, C => C));
			// The self-difference is empty, a null source gives an empty result, and a null list
			// to subtract returns the very same instance.
			Assert.Same(DA_LAV, DA_LAV.Except((List<Commessa>)null, C => C, C => C));

			VociSchedaLavori VOCI = new VociSchedaLavori(new List<VocePredefinita> { new VocePredefinita { Descrizione = "Lavaggio" } });
			VocePredefinita LUCIDATURA = new VocePredefinita { Descrizione = "Lucidatura" };
			// The default item is dropped because a different object with the same description is
			// already on the sheet.
			Assert.Equal(new[] { LUCIDATURA }, DataUtility.GetVociPredefiniteExceptEqualsVociSchedaLav(new List<VocePredefinita> { new VocePredefinita { Descrizione = "Lavaggio" }, LUCIDATURA }, VOCI));

			AttivitaOperai SENZA_CORR = new AttivitaOperai { AttOpeKey = 1 };
			AttivitaOperai CON_CORR = new AttivitaOperai { AttOpeKey = 2, HaCorrispondenze = true };
			HandleData DATI = new HandleData(null) { AttivitaOperaiList = new CAttivitaOperaiList(new List<AttivitaOperai> { SENZA_CORR, CON_CORR }) };
			// Tasks with correspondences come before those without.
			Assert.Equal(new[] { CON_CORR, SENZA_CORR }, DATI.GetMansioniOrderedByCorrStatus());
		}

		private static Commessa Nuova(string sDocCod, int? iRepCod, bool bHaCorrispondenze, string sCuboMagnetico)
		{
			Commessa COMMESSA = new Commessa(false) { RepCodCurrent = iRepCod, HaCorrispondenze = bHaCorrispondenze, CuboMagnetico = sCuboMagnetico };
			// The document code goes on the work sheet that Commessa(false) creates.
			COMMESSA.SchedaLavori.DocCod = sDocCod;
			return COMMESSA;
		}
	}
}
