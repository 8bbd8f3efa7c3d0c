/*
 * Exercises the Industria 4.0 data layer against the UsSys and Oltre databases. Each test opens a
 * StandIn, seeds rows with db.Exec, and calls loaders and Save or Delete methods on db.Data or
 * DAL.UsSys. It then checks both the objects in memory and the table rows, which are read back
 * through Righe. The expected codes 1, 2, 3 assume that every StandIn starts with empty tables
 * whose identity columns begin at 1. Messages accumulate in one StringBuilder, so a test clears it
 * before any step whose exact text it compares. Registration states are checked as numbers: 0
 * started, 1 in progress, 2 concluded, 3 acquired.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DRAROTEC.Touch.Data;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Industria 4.0 sul database UsSys: unità di misura, risorse, sensori, token e registrazioni.
	/// </summary>
	public class Industria40Tests
	{
		/// <summary>
		/// Expected text of the duplicate external identifier error. Each failing Save appends it
		/// after a NewLine, so two failures produce NewLine plus this text twice.
		/// </summary>
		private const string DUPLICATO = "Esiste già un sensore con lo stesso identificativo esterno.";

		[Fact]
		public void UnitaDiMisure_SalvateConIlCodiceDellIdentitaECaricate()
		{
			using (StandIn db = new StandIn())
			{
				StringBuilder sbResMsg = new StringBuilder();

				// Per ogni riga LoadUnitaDiMisure crea UnitaDiMisura(true), che carica un'immagine WPF:
				// qui il caricamento gira sulla tabella vuota, e la lettura delle righe si prova con GetData.
				db.Data.UnitaDiMisure.Add(new UnitaDiMisura(false));
				// Loading from the empty table still succeeds and drops the item added above, so
				// the list is emptied before it is read.
				Assert.True(db.Data.LoadUnitaDiMisure(sbResMsg));
				Assert.Empty(db.Data.UnitaDiMisure);

				UnitaDiMisura KWH = new UnitaDiMisura(false) { Descrizione = "Kilowattora", Simbolo = "kWh" };
				UnitaDiMisura GRADI = new UnitaDiMisura(false) { Descrizione = "Gradi", Simbolo = "°C" };
				Assert.True(db.Data.Save(KWH, sbResMsg));
				Assert.True(db.Data.Save(GRADI, sbResMsg));
				// Codes come from the identity column in insert order: KWH gets 1 and GRADI gets
				// 2.
				Assert.Equal(new short[] { 1, 2 }, new[] { KWH.UmCod, GRADI.UmCod });
				Assert.False(KWH.IsNew);

				KWH.Descrizione = "Chilowattora";
				// KWH is no longer new, so this Save updates the existing row: the code stays 1
				// and nothing is appended to sbResMsg.
				Assert.True(db.Data.Save(KWH, sbResMsg));
				Assert.Equal(1, KWH.UmCod);
				Assert.Equal(0, sbResMsg.Length);

				List<string> LETTE = new List<string>();
				// A plain reader with UnitaDiMisura(false) covers GetData without the WPF
				// constructor. ItemDescr yields the stored description.
				using (SqlDataReader sdr = DAL.UsSys.ExecuteReader("SELECT * FROM unita_misura", sbResMsg, string.Empty, CommandBehavior.SingleResult, 0))
					while (sdr.Read())
					{
						UnitaDiMisura UNIMIS = new UnitaDiMisura(false);
						UNIMIS.GetData(sdr);
						LETTE.Add(UNIMIS.UmCod + " " + UNIMIS.ItemDescr + " " + UNIMIS.Simbolo);
					}
				Assert.Equal(new[] { "1 Chilowattora kWh", "2 Gradi °C" }, LETTE);

				db.Exec("UsSys", "DROP TABLE unita_misura");
				// With the table dropped, the load fails and its message starts with a NewLine.
				Assert.False(db.Data.LoadUnitaDiMisure(sbResMsg));
				Assert.StartsWith(Environment.NewLine + "Lettura dal database non riuscita", sbResMsg.ToString());
			}
		}

		[Fact]
		public void RisorsaI40_SalvataConISensoriNuovi_IlDuplicatoFermaISensori()
		{
			using (StandIn db = new StandIn())
			{
				StringBuilder sbResMsg = new StringBuilder();
				// Cottura is stored as 4 in ris40_stato, as the row check below shows.
				RisorsaI40 FORNO = new RisorsaI40(false) { Descrizione = "Forno", Stato = StatiRisorsaI40.Cottura };
				FORNO.SensoriPerRisorsaI40.Add(Sensore("T1", "Temperatura", 2));
				FORNO.SensoriPerRisorsaI40.Add(Sensore("E1", "Energia", 1));

				// One Save writes the resource first and then each new sensor with the resource
				// code 1, so the sensors get codes 1 and 2.
				Assert.True(db.Data.Save(FORNO, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);
				Assert.Equal(1, FORNO.Ris40Cod);
				Assert.False(FORNO.IsNew);
				Assert.Equal(new short?[] { 1, 2 }, FORNO.SensoriPerRisorsaI40.Select(S => S.Sns40Cod));
				Assert.All(FORNO.SensoriPerRisorsaI40, S => Assert.False(S.IsNew));
				Assert.Equal("Forno 4", Righe(db, "SELECT ris40_descr, ris40_stato FROM risorse_industria_40").Single());
				Assert.Equal(new[] { "1 T1 1 2", "2 E1 1 1" }, Righe(db, "SELECT sns40_cod, sns40_id_esterno, ris40_cod, um_cod FROM sensori_industria_40 ORDER BY sns40_cod"));

				// Il primo sensore duplica un identificativo esterno: la risorsa è salvata, i sensori no.
				RisorsaI40 CABINA = new RisorsaI40(false) { Descrizione = "Cabina" };
				// T1 already belongs to FORNO, so this sensor fails. U1 is valid but is left
				// unsaved too, and Save returns false even though CABINA was written as code 2.
				CABINA.SensoriPerRisorsaI40.Add(Sensore("T1", "Temperatura", 2));
				CABINA.SensoriPerRisorsaI40.Add(Sensore("U1", "Umidità", null));
				Assert.False(db.Data.Save(CABINA, sbResMsg));
				Assert.Equal(Environment.NewLine + DUPLICATO, sbResMsg.ToString());
				Assert.Equal(2, CABINA.Ris40Cod);
				Assert.True(CABINA.SensoriPerRisorsaI40.All(S => S.IsNew && S.Sns40Cod == 0));

				// Corretto il duplicato, il nuovo salvataggio aggiorna la risorsa e inserisce i sensori.
				sbResMsg.Clear();
				CABINA.Descrizione = "Cabina di verniciatura";
				// Both sensors are still new, so the second Save inserts both, as codes 3 and 4,
				// while it updates CABINA in place under code 2.
				CABINA.SensoriPerRisorsaI40[0].IdEsterno = "T2";
				Assert.True(db.Data.Save(CABINA, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);
				Assert.Equal(2, CABINA.Ris40Cod);
				Assert.Equal(new short?[] { 3, 4 }, CABINA.SensoriPerRisorsaI40.Select(S => S.Sns40Cod));
				// Ordered by description, the renamed CABINA comes before FORNO.
				Assert.Equal(new[] { "Cabina di verniciatura 2", "Forno 1" }, Righe(db, "SELECT ris40_descr, ris40_cod FROM risorse_industria_40 ORDER BY ris40_descr"));
				Assert.Equal(new[] { "T2 2", "U1 2" }, Righe(db, "SELECT sns40_id_esterno, ris40_cod FROM sensori_industria_40 WHERE sns40_cod > 2 ORDER BY sns40_cod"));

				// La lettura dei sensori di LoadSensoriPerRisorsaI40 (che li crea con SensoreI40(true), WPF):
				// i valori nulli ricadono su short.MinValue e il sensore letto non ha nulla da salvare.
				List<SensoreI40> LETTI = new List<SensoreI40>();
				// Only rows of resource 2 satisfy the join, so the reader yields CABINA's two
				// sensors, which the assertions expect as T2 then U1.
				using (SqlDataReader sdr = DAL.UsSys.ExecuteReader("SELECT * FROM sensori_industria_40 INNER JOIN risorse_industria_40 " +
					"ON (sensori_industria_40.ris40_cod = risorse_industria_40.ris40_cod AND sensori_industria_40.ris40_cod = 2)", sbResMsg, string.Empty, CommandBehavior.SingleResult, 0))
					while (sdr.Read())
					{
						SensoreI40 SENS_I40 = new SensoreI40();
						SENS_I40.GetData(sdr);
						LETTI.Add(SENS_I40);
					}
				Assert.Equal(new short?[] { 3, 4 }, LETTI.Select(S => S.Sns40Cod));
				Assert.Equal(new short?[] { 2, short.MinValue }, LETTI.Select(S => S.UmCod));
				Assert.Equal(new short?[] { short.MinValue, short.MinValue }, LETTI.Select(S => S.Tipo));
				Assert.Equal(new short[] { 2, 2 }, LETTI.Select(S => S.Ris40Cod));
				// Identificativo was empty when Sensore built the object, yet it reads back as a
				// GUID, so the stored id is produced when the row is inserted.
				Assert.All(LETTI, S => Assert.True(Guid.TryParse(S.Identificativo, out _) && !S.HasToSave));
			}
		}

		[Fact]
		public void RisorseI40_CaricateConIlTokenCorrenteEISuoiDettagliDaOltre()
		{
			using (StandIn db = new StandIn())
			{
				// PRATICA links document DOC1 to vehicle V1, which is how a plate is reached from
				// a commessa.
				Guid PRATICA = Guid.NewGuid();
				db.Exec("Oltre", "INSERT INTO veicoli (vei_cod, vei_targa, vei_data_imma) VALUES ('V1', 'AB123CD', '20200101')");
				db.Exec("Oltre", "INSERT INTO pratiche (pra_cod, vei_cod) VALUES (@p0, 'V1')", PRATICA);
				db.Exec("Oltre", "INSERT INTO documenti (doc_cod, pra_cod, doc_tipo, doc_numero, doc_anno, doc_data) VALUES ('DOC1', @p0, 1, 42, 2024, '20240301')", PRATICA);
				// Forno is inserted first, so it gets code 1 and Cabina gets 2. The log rows below
				// refer to these codes.
				db.Exec("UsSys", "INSERT INTO risorse_industria_40 (ris40_id, ris40_descr, ris40_stato) VALUES (NEWID(), 'Forno', 4), (NEWID(), 'Cabina', 0)");

				// Forno: il token corrente è quello dell'ultima registrazione iniziata o in corso (B);
				// i dettagli vengono dalla prima registrazione di quel token.
				DateTime INIZIO = new DateTime(2024, 3, 1, 8, 0, 0);
				// For resource 1, A is concluded, B has a start row at INIZIO and an in-progress
				// row an hour later, and C is acquired, so B is current and starts at INIZIO. D,
				// the only row of resource 2, is concluded, so Cabina has no current token.
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, log40_timestamp, log40_id_commessa, log40_stato_registrazione, ris40_cod) VALUES " +
					"('A', @p0, NULL, 2, 1), ('B', @p1, 'DOC1', 0, 1), ('B', @p2, 'DOC1', 1, 1), ('C', @p2, NULL, 3, 1), ('D', @p0, NULL, 2, 2)",
					INIZIO.AddDays(-1), INIZIO, INIZIO.AddHours(1));

				StringBuilder sbResMsg = new StringBuilder();
				Assert.True(db.Data.LoadRisorseI40(sbResMsg, false));
				Assert.Equal(0, sbResMsg.Length);
				// Resources come back ordered by description, so Cabina comes before Forno
				// although its code is higher.
				Assert.Equal(new[] { "Cabina", "Forno" }, db.Data.RisorseI40.Select(R => R.Descrizione));

				RisorsaI40 CABINA = db.Data.RisorseI40[0], FORNO = db.Data.RisorseI40[1];
				Assert.Equal(new short[] { 2, 1 }, new[] { CABINA.Ris40Cod, FORNO.Ris40Cod });
				Assert.Equal(StatiRisorsaI40.Cottura, FORNO.Stato);
				Assert.True(Guid.TryParse(FORNO.Ris40Id, out _));
				Assert.Equal("B", FORNO.TokenCorrente);
				Assert.Equal(INIZIO, FORNO.InizioTokenCorrente);
				// Both values come from Oltre. B's commessa DOC1 gives doc_numero 42, and the
				// vehicle of its pratica gives the plate.
				Assert.Equal(42, FORNO.DocNumeroTokenCorrente);
				Assert.Equal("AB123CD", FORNO.TargaTokenCorrente);
				Assert.Null(CABINA.TokenCorrente);
				Assert.Null(CABINA.InizioTokenCorrente);

				// I sensori: ogni riga crea SensoreI40(true), che carica un'immagine WPF; qui girano la
				// risorsa non ancora salvata e quella senza sensori.
				RisorsaI40 NUOVA = new RisorsaI40(false);
				NUOVA.SensoriPerRisorsaI40.Add(Sensore("X", "X", null));
				// A resource that was never saved ends with an empty list, so the sensor added in
				// memory is dropped.
				Assert.True(db.Data.LoadSensoriPerRisorsaI40(NUOVA, sbResMsg));
				Assert.Empty(NUOVA.SensoriPerRisorsaI40);
				// FORNO has no sensor rows, so its list ends empty and the call still succeeds.
				Assert.True(db.Data.LoadSensoriPerRisorsaI40(FORNO, sbResMsg));
				Assert.Empty(FORNO.SensoriPerRisorsaI40);

				// Una lettura non riuscita su Oltre.
				db.Exec("Oltre", "DROP TABLE documenti");
				// CABINA, which has no current token, still succeeds after documenti is dropped.
				// FORNO, whose token B points to DOC1, fails.
				Assert.True(db.Data.LoadRisorsaI40Info(CABINA, sbResMsg));
				Assert.False(db.Data.LoadRisorsaI40Info(FORNO, sbResMsg));
				Assert.StartsWith(Environment.NewLine + "Lettura dal database non riuscita." + Environment.NewLine, sbResMsg.ToString());
			}
		}

		[Fact]
		public void SensoreI40_InseritoAggiornatoEliminato_SoloIlDuplicatoDaErrore()
		{
			using (StandIn db = new StandIn())
			{
				// Resource 1 must exist for these sensors; ORFANO below shows what happens when it
				// does not.
				db.Exec("UsSys", "INSERT INTO risorse_industria_40 (ris40_id, ris40_descr) VALUES (NEWID(), 'Forno')");
				StringBuilder sbResMsg = new StringBuilder();

				SensoreI40 T1 = Sensore("T1", "Temperatura", 2);
				T1.Ris40Cod = 1;
				// The counter is written only on insert: the row keeps 5 after the update below
				// sets 9.
				T1.Contatore = 5m;
				SensoreI40 E1 = Sensore("E1", "Energia", 1);
				E1.Ris40Cod = 1;
				Assert.True(db.Data.Save(T1, sbResMsg));
				Assert.True(db.Data.Save(E1, sbResMsg));
				Assert.Equal(new short?[] { 1, 2 }, new[] { T1.Sns40Cod, E1.Sns40Cod });
				Assert.False(T1.IsNew);

				// L'aggiornamento non scrive il contatore.
				T1.IdEsterno = "T1b";
				T1.Stato = (short)SensoreI40.StatiSensoreI40.Cottura;
				T1.Contatore = 9m;
				T1.UmCod = 3;
				// The update writes the external id, the state (Cottura, stored as 4) and the unit
				// 3, but not the counter.
				Assert.True(db.Data.Save(T1, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);
				Assert.Equal((short?)1, T1.Sns40Cod);
				Assert.Equal("T1b 4 3", Righe(db, "SELECT sns40_id_esterno, sns40_stato, um_cod FROM sensori_industria_40 WHERE sns40_cod = 1").Single());
				Assert.Equal(5m, Convert.ToDecimal(db.Scalar("UsSys", "SELECT sns40_contatore FROM sensori_industria_40 WHERE sns40_cod = 1")));

				// Un identificativo esterno duplicato, inserendo e aggiornando, dà il messaggio di RAISERROR.
				SensoreI40 DOPPIO = Sensore("T1b", "Doppio", null);
				DOPPIO.Ris40Cod = 1;
				// A failed insert leaves Sns40Cod at 0, so the object can still be inserted later.
				Assert.False(db.Data.Save(DOPPIO, sbResMsg));
				Assert.Equal((short?)0, DOPPIO.Sns40Cod);
				E1.IdEsterno = "T1b";
				Assert.False(db.Data.Save(E1, sbResMsg));
				// Each failure, the insert and then the update, appends NewLine followed by the
				// duplicate text.
				Assert.Equal(Environment.NewLine + DUPLICATO + Environment.NewLine + DUPLICATO, sbResMsg.ToString());

				// Un altro errore (la risorsa non esiste, l'identificativo esterno manca) è rilanciato dal CATCH.
				sbResMsg.Clear();
				SensoreI40 ORFANO = Sensore("O1", "Orfano", null);
				ORFANO.Ris40Cod = 99;
				// Resource 99 does not exist, so the insert fails with a different error. The
				// object stays new and the duplicate text does not appear.
				Assert.False(db.Data.Save(ORFANO, sbResMsg));
				Assert.Equal((short?)0, ORFANO.Sns40Cod);
				Assert.True(ORFANO.IsNew);
				E1.IdEsterno = null;
				// A null external id also fails without the duplicate text. Row 2 still holds E1,
				// so none of the failed updates reached the table.
				Assert.False(db.Data.Save(E1, sbResMsg));
				Assert.DoesNotContain(DUPLICATO, sbResMsg.ToString());
				Assert.Equal(new[] { "1 T1b", "2 E1" }, Righe(db, "SELECT sns40_cod, sns40_id_esterno FROM sensori_industria_40 ORDER BY sns40_cod"));
				sbResMsg.Clear();

				T1.IsDeleted = true;
				// IsDeleted makes Save remove the row instead of updating it, which leaves only
				// sensor 2.
				Assert.True(db.Data.Save(T1, sbResMsg));
				Assert.Equal(0, sbResMsg.Length);
				Assert.Equal(new[] { "2 E1" }, Righe(db, "SELECT sns40_cod, sns40_id_esterno FROM sensori_industria_40"));
			}
		}

		[Fact]
		public void EliminazioneUnitaERisorse_GuardieEMessaggi()
		{
			using (StandIn db = new StandIn())
			{
				// Unit 1 is used by sensor T1 and unit 2 by nothing. Resource 1 has a sensor,
				// resource 2 a log row, and resource 3 neither.
				db.Exec("UsSys", "INSERT INTO unita_misura (um_descr) VALUES ('kWh'), ('°C')");
				db.Exec("UsSys", "INSERT INTO risorse_industria_40 (ris40_id, ris40_descr) VALUES (NEWID(), 'Forno'), (NEWID(), 'Cabina'), (NEWID(), 'Asciugatura')");
				db.Exec("UsSys", "INSERT INTO sensori_industria_40 (sns40_id, sns40_id_esterno, ris40_cod, um_cod) VALUES (NEWID(), 'T1', 1, 1)");
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, ris40_cod) VALUES ('A', 2)");
				UnitaDiMisura KWH = new UnitaDiMisura(false) { UmCod = 1 }, GRADI = new UnitaDiMisura(false) { UmCod = 2 };
				RisorsaI40 FORNO = new RisorsaI40(false) { Ris40Cod = 1 }, CABINA = new RisorsaI40(false) { Ris40Cod = 2 }, ASCIUGATURA = new RisorsaI40(false) { Ris40Cod = 3 };
				StringBuilder sbResMsg = new StringBuilder();

				Assert.False(db.Data.CanDeleteUnitaDiMisura(KWH, sbResMsg));
				Assert.Equal("Impossibile eliminare l'unità di misura: è usata da sensori Industria 4.0.", sbResMsg.ToString());
				sbResMsg.Clear();
				Assert.True(db.Data.CanDeleteUnitaDiMisura(GRADI, sbResMsg));
				// The first delete reports Modifiche salvate. Repeating it finds no row, and the
				// message ends with the concurrency text followed by the failure text.
				Assert.True(db.Data.DeleteUnitaDiMisura(GRADI, sbResMsg));
				Assert.Equal("Modifiche salvate.", sbResMsg.ToString());
				sbResMsg.Clear();
				Assert.False(db.Data.DeleteUnitaDiMisura(GRADI, sbResMsg));
				Assert.EndsWith("modificati da un altro utente.Eliminazione non riuscita.", sbResMsg.ToString());

				sbResMsg.Clear();
				// ExistsSubRisorseIndustria40 looks at sensors: true for FORNO, false for CABINA,
				// whose only link is a log row.
				Assert.True(db.Data.ExistsSubRisorseIndustria40(FORNO, sbResMsg));
				Assert.False(db.Data.ExistsSubRisorseIndustria40(CABINA, sbResMsg));
				// CanDeleteRisorsaI40 looks at log rows instead, so FORNO passes and CABINA is
				// refused with its message.
				Assert.True(db.Data.CanDeleteRisorsaI40(FORNO, sbResMsg));
				Assert.False(db.Data.CanDeleteRisorsaI40(CABINA, sbResMsg));
				Assert.Equal("Impossibile eliminare la risorsa Industria 4.0: ha registrazioni collegate.", sbResMsg.ToString());

				// I sensori tengono la risorsa: l'eliminazione non riesce.
				sbResMsg.Clear();
				// FORNO passed the check, but its sensor row still blocks the delete in the
				// database. The message starts with the in-use text and ends with the failure
				// text.
				Assert.False(db.Data.DeleteRisorsaI40(FORNO, sbResMsg));
				Assert.StartsWith(Environment.NewLine + "Impossibile eliminare risorse Industria 4.0: i dati sono usati altrove.", sbResMsg.ToString());
				Assert.EndsWith("Eliminazione non riuscita.", sbResMsg.ToString());
				sbResMsg.Clear();
				// ASCIUGATURA has neither sensors nor logs, so it is deleted and two resources
				// remain.
				Assert.True(db.Data.DeleteRisorsaI40(ASCIUGATURA, sbResMsg));
				Assert.Equal("Modifiche salvate.", sbResMsg.ToString());
				Assert.Equal(2, Convert.ToInt32(db.Scalar("UsSys", "SELECT COUNT(*) FROM risorse_industria_40")));

				// Un conteggio non riuscito vale "nessun dato collegato", con l'errore di lettura in testa.
				sbResMsg.Clear();
				db.Exec("UsSys", "DROP TABLE log_industria_40");
				Assert.True(db.Data.CanDeleteRisorsaI40(CABINA, sbResMsg));
				Assert.StartsWith("Lettura dal database non riuscita", sbResMsg.ToString());
				Assert.Contains("Conteggio delle righe non riuscito.", sbResMsg.ToString());
			}
		}

		[Fact]
		public void TimeoutTokenI40_ScadutoSoloOltreDodiciOreDallInizio()
		{
			using (StandIn db = new StandIn())
			{
				// Timestamps are set 30 seconds either side of 12 hours before now, so the outcome
				// does not depend on how long the test takes.
				DateTime ADESSO = DateTime.Now;
				// Conta solo la registrazione ancora iniziale del token, non quella in corso scritta prima.
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, log40_timestamp, log40_stato_registrazione) VALUES " +
					"('SCADUTO', @p0, 0), ('VALIDO', @p2, 1), ('VALIDO', @p1, 0), ('SENZA_ORA', NULL, 0)",
					ADESSO.AddHours(-12).AddSeconds(-30), ADESSO.AddHours(-12).AddSeconds(30), ADESSO.AddHours(-13));

				// SCADUTO started 12 hours and 30 seconds ago, which is past the limit.
				Assert.True(db.Data.TimeoutTokenI40("SCADUTO"));
				// VALIDO's start row is 11 hours 59 minutes 30 seconds old. Its in-progress row
				// from 13 hours ago is not counted.
				Assert.False(db.Data.TimeoutTokenI40("VALIDO"));
				// A start row whose timestamp is NULL is never treated as timed out.
				Assert.False(db.Data.TimeoutTokenI40("SENZA_ORA"));
			}
		}

		[Fact]
		public void InvalidaTokenI40_ChiudeLeRegistrazioniEToglieIlTokenSoloSeRiesce()
		{
			using (StandIn db = new StandIn())
			{
				// Token T has a started, an in-progress and an acquired row. U has one in-progress
				// row.
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, log40_stato_registrazione) VALUES ('T', 0), ('T', 1), ('T', 3), ('U', 1)");
				Commessa CON_T = new Commessa(false) { Log40Token = "T" }, CON_U = new Commessa(false) { Log40Token = "U" };
				Commesse IN_LAV = new Commesse("", new List<Commessa> { CON_T, CON_U });

				string sToken = "T";
				// T's started and in-progress rows become concluded (2), while the acquired row
				// and U stay as they were. The ref token and CON_T's token are cleared, but CON_U
				// keeps U.
				Assert.True(db.Data.InvalidaTokenI40(ref sToken, IN_LAV));
				Assert.Equal(string.Empty, sToken);
				Assert.Equal(string.Empty, CON_T.Log40Token);
				Assert.Equal("U", CON_U.Log40Token);
				Assert.Equal(new[] { "T 2", "T 2", "T 3", "U 1" }, Righe(db, "SELECT log40_token, log40_stato_registrazione FROM log_industria_40 ORDER BY log40_cod"));

				// Nessuna registrazione aperta con quel token: nulla cambia in memoria.
				StringBuilder sbResMsg = new StringBuilder();
				sToken = "T";
				CON_T.Log40Token = "T";
				// Every T row is now closed, so the update matches nothing. The call returns
				// false, and both the ref argument and CON_T keep T.
				Assert.False(db.Data.InvalidaTokenI40(ref sToken, IN_LAV, sbResMsg));
				Assert.Equal("T", sToken);
				Assert.Equal("T", CON_T.Log40Token);
				Assert.EndsWith("modificati da un altro utente.", sbResMsg.ToString());
			}
		}

		[Fact]
		public void TimbratureInCorsoPerRegistrazione40_ContateSuOltre()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("Oltre", "INSERT INTO operai (ope_nome) VALUES ('Rossi')");
				// Badge rows 1, 3 and 4 are open because they have no end, and row 2 is closed.
				// Rows 1 and 2 link to T, row 3 to U, and row 4 to nothing, so T counts exactly
				// one open badge.
				db.Exec("Oltre", "INSERT INTO ore_badge (bad_inizio, bad_fine, bad_causale, ope_cod) VALUES (@p0, NULL, 1, 1), (@p0, @p0, 1, 1), (@p0, NULL, 1, 1), (@p0, NULL, 1, 1)", DateTime.Today);
				db.Exec("Oltre", "INSERT INTO i40_x_ore_badge (bad_cod, log40_token) VALUES (1, 'T'), (2, 'T'), (3, 'U')");

				Assert.Equal(1, Convert.ToInt32(db.Scalar("Oltre", HandleData.GetCountTimbratureInCorsoPerRegistrazione40Query("T"))));
				// A token with no linked badges counts zero.
				Assert.Equal(0, Convert.ToInt32(db.Scalar("Oltre", HandleData.GetCountTimbratureInCorsoPerRegistrazione40Query("V"))));
			}
		}

		[Fact]
		public void LogIndustria40_AggiornaSoloLoStatoEdElimina()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, log40_stato_registrazione) VALUES ('X', 1), ('T', 0)");
				StringBuilder sbResMsg = new StringBuilder();
				LogIndustria40 LOG_I40 = new LogIndustria40();
				// The start query for T returns T's state-0 row, which has code 2, and not X's
				// row.
				using (SqlDataReader sdr = DAL.UsSys.ExecuteReader(LogIndustria40.GetInfoOnStartTokenQuery("T"), sbResMsg, "log", CommandBehavior.SingleRow))
				{
					Assert.True(sdr.Read());
					LOG_I40.GetData(sdr);
				}
				Assert.Equal(2, LOG_I40.Log40Cod);

				LOG_I40.StatoRegistrazione = (short)LogIndustria40.StatiRegistrazioneI40.Acquisita;
				LOG_I40.TokenRegistrazione = "Z";
				// The update writes only the state: the row becomes T 3, and the token Z set above
				// is not stored.
				Assert.Equal(NotificheIO.Success, DAL.UsSys.Update(LOG_I40.GetUpdateSQLCmd(), "log", sbResMsg, false).Item1);
				Assert.Equal(new[] { "X 1", "T 3" }, Righe(db, "SELECT log40_token, log40_stato_registrazione FROM log_industria_40 ORDER BY log40_cod"));

				// Un record non letto (codice 0) non tocca nessuna riga.
				Assert.Equal(NotificheIO.NoOp, DAL.UsSys.Update(new LogIndustria40().GetUpdateSQLCmd(), "log", sbResMsg, false).Item1);
				Assert.Equal(NotificheIO.NoOp, DAL.UsSys.Update(new LogIndustria40().GetDeleteSQLCmd(), "log", sbResMsg, true).Item1);
				// Deleting the record that was read removes row 2 and leaves X.
				Assert.Equal(NotificheIO.Success, DAL.UsSys.Update(LOG_I40.GetDeleteSQLCmd(), "log", sbResMsg, true).Item1);
				Assert.Equal(new[] { "X 1" }, Righe(db, "SELECT log40_token, log40_stato_registrazione FROM log_industria_40"));
			}
		}

		[Fact]
		public void ImportazioneI40_ConsumiEOrePerSensoreSommatiSulleRegistrazioniConcluseEPoiAcquisite()
		{
			using (StandIn db = new StandIn())
			{
				db.Exec("UsSys", "INSERT INTO risorse_industria_40 (ris40_id, ris40_descr) VALUES (NEWID(), 'Forno')");
				// The sensors get codes 1 (E1, Bruciatore) and 2 (E2, Aspirazione), both on
				// resource 1.
				db.Exec("UsSys", "INSERT INTO sensori_industria_40 (sns40_id, sns40_id_esterno, sns40_descr, ris40_cod) VALUES (NEWID(), 'E1', 'Bruciatore', 1), (NEWID(), 'E2', 'Aspirazione', 1)");
				// DOC-E: due registrazioni concluse (A di un'ora e mezza, B di tre quarti d'ora) e una
				// in corso (C); DOC-N ne ha solo una in corso.
				DateTime ORE8 = new DateTime(2024, 3, 1, 8, 0, 0);
				// Token A runs from 8:00 to 9:30 and token B from 14:00 to 14:45, both concluded.
				// C and D are in progress.
				db.Exec("UsSys", "INSERT INTO log_industria_40 (log40_token, log40_timestamp, log40_id_commessa, log40_stato_registrazione, log40_contatore_sensore, sns40_cod, ris40_cod) VALUES " +
					"('A', @p0, 'DOC-E', 2, 200, 1, 1), ('A', @p0, 'DOC-E', 2, 50, 2, 1), ('A', @p1, 'DOC-E', 2, 224.5, 1, 1), ('A', @p1, 'DOC-E', 2, 59, 2, 1), " +
					"('B', @p2, 'DOC-E', 2, 300, 1, 1), ('B', @p2, 'DOC-E', 2, 70, 2, 1), ('B', @p3, 'DOC-E', 2, 310, 1, 1), ('B', @p3, 'DOC-E', 2, 73, 2, 1), " +
					"('C', @p3, 'DOC-E', 1, 400, 1, 1), ('D', @p0, 'DOC-N', 1, 10, 1, 1)",
					ORE8, ORE8.AddMinutes(90), ORE8.AddHours(6), ORE8.AddHours(6.75));
				StringBuilder sbResMsg = new StringBuilder();

				// Only concluded rows count. DOC-E has A and B; DOC-N has only an in-progress row,
				// so it yields false and has nothing to import.
				Assert.True(db.Data.ExistsRegistrazioniIndustria40("DOC-E"));
				Assert.False(db.Data.ExistsRegistrazioniIndustria40("DOC-N"));
				Assert.Empty(db.Data.LoadI40DataToImport("DOC-N", sbResMsg));

				// Per sensor, each concluded token contributes its last counter minus its first,
				// and these are summed. Bruciatore gives (224.5-200)+(310-300)=34.5 and
				// Aspirazione gives (59-50)+(73-70)=12. Hours add the token durations,
				// 1.5+0.75=2.25.
				List<RegistrazioneDatiI40> RIGHE = db.Data.LoadI40DataToImport("DOC-E", sbResMsg);
				Assert.Equal(0, sbResMsg.Length);
				Assert.Equal(new[] { "Consumo energia - Bruciatore (Q.ta in kw/h) 34.5 2.25 0 1 1", "Consumo energia - Aspirazione (Q.ta in kw/h) 12 2.25 0 1 2" },
					RIGHE.Select(R => string.Join(" ", R.Descrizione, R.TotaleConsumoEnergiaPerSensore.ToString(System.Globalization.CultureInfo.InvariantCulture),
						R.OreDurataRegistrazione.ToString(System.Globalization.CultureInfo.InvariantCulture), R.PrezzoUnitario, R.Ris40Cod, R.Sns40Cod)));

				// DOC-E's concluded rows become acquired (3) while C stays at 1, so DOC-E no
				// longer has rows to import.
				Assert.True(db.Data.UpdateStatoRegistrazioneI40("DOC-E", sbResMsg));
				Assert.Equal(new[] { "A 3", "B 3", "C 1", "D 1" }, Righe(db, "SELECT DISTINCT log40_token, log40_stato_registrazione FROM log_industria_40 ORDER BY log40_token"));
				Assert.False(db.Data.ExistsRegistrazioniIndustria40("DOC-E"));
				// DOC-N has no concluded row, so the update touches nothing and returns false with
				// the concurrency text.
				Assert.False(db.Data.UpdateStatoRegistrazioneI40("DOC-N", sbResMsg));
				Assert.EndsWith("modificati da un altro utente.", sbResMsg.ToString());
			}
		}

		/// <summary>
		/// Un sensore nuovo come lo prepara SensoreI40(bool): quel costruttore nomina tipi WPF, qui si
		/// usa SensoreI40() con i valori iniziali di Init.
		/// </summary>
		private static SensoreI40 Sensore(string sIdEsterno, string sDescrizione, short? iUmCod)
		{
			// IsNew true makes Save insert the sensor. A failed insert leaves Sns40Cod at the 0
			// set here.
			return new SensoreI40
			{
				Sns40Cod = 0, Identificativo = string.Empty, IdEsterno = sIdEsterno, Descrizione = sDescrizione,
				Stato = (short)SensoreI40.StatiSensoreI40.Iniziale, Contatore = 0m, UmCod = iUmCod, IsNew = true,
			};
		}

		/// <summary>
		/// Le righe della SELECT su UsSys, con i valori separati da uno spazio.
		/// </summary>
		private static List<string> Righe(StandIn db, string sSelect)
		{
			List<string> RIGHE = new List<string>();
			// Reads only from UsSys on its own connection. Values are converted with the invariant
			// culture, so decimals print with a dot.
			using (SqlConnection conn = db.Open("UsSys"))
			using (SqlDataReader sdr = new SqlCommand(sSelect, conn).ExecuteReader())
				while (sdr.Read())
					RIGHE.Add(string.Join(" ", Enumerable.Range(0, sdr.FieldCount).Select(i => Convert.ToString(sdr.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
			return RIGHE;
		}
	}
}
