/*
 * Checks the data model without a database. It covers the SchedaLavori price lookup by voce and
 * smalto type, and the voce list built from predefined entries. It covers the SQL filter text and
 * description built by FiltriLavorazioni, with its save and reload through a temp file. It also
 * covers the Behaviors load query and lookups, and the NotificheIO extensions with the simple item
 * lists. Each test builds objects in memory and compares the strings or values they return; only
 * the save test touches disk, and it deletes its file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DRAROTEC.Touch.Data;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Parte 002 senza database: scheda lavori, filtri delle lavorazioni, comportamenti, notifiche.
	/// </summary>
	public class ModelTests
	{
		[Fact]
		public void SchedaLavori_PrezzoOrarioPerMateriale()
		{
			// Each of the seven prices gets a distinct value, so every assertion below shows which
			// price field the lookup picked.
			SchedaLavori SCHEDA = new SchedaLavori
			{
				PrezzoSmaMs = 1, PrezzoSmaDs = 2, PrezzoSmaMe = 3, PrezzoSmaMi = 4, PrezzoSmaPe = 5, PrezzoFondo = 6, PrezzoTrasparente = 7
			};

			// For Vernice the smalto type selects the price: DoppioStrato gives PrezzoSmaDs (2)
			// and Perlato gives PrezzoSmaPe (5), while Riservato1 yields 1, the value given to
			// PrezzoSmaMs.
			Assert.Equal(2, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Vernice, SmaltoTypes.DoppioStrato));
			Assert.Equal(5, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Vernice, SmaltoTypes.Perlato));
			Assert.Equal(1, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Vernice, SmaltoTypes.Riservato1));
			// Trasparente and Fondo return their own price whatever the smalto type; Ricambio with
			// Perlato returns 1, the PrezzoSmaMs value.
			Assert.Equal(7, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Trasparente, SmaltoTypes.Perlato));
			Assert.Equal(6, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Fondo, SmaltoTypes.Nessuno));
			Assert.Equal(1, SCHEDA.GetPrezzoVoceMateriali(VoceTypes.Ricambio, SmaltoTypes.Perlato));
		}

		[Fact]
		public void VociSchedaLavori_NuoveVociDaPredefiniteSiAnnullanoEDocCodPerTutte()
		{
			VocePredefinita LUCIDATURA = new VocePredefinita { Descrizione = "Lucidatura" };
			// The null entry produces no voce: three predefined entries go in and the Count check
			// expects two voci.
			VociSchedaLavori VOCI = new VociSchedaLavori(new List<VocePredefinita> { LUCIDATURA, null, new VocePredefinita { Descrizione = "Lavaggio" } });
			// Marking the second voce as saved and deletable sets it apart from the first, which
			// stays new, for the steps below.
			VOCI[1].IsNew = false;
			VOCI[1].IsItemDeletable = true;

			Assert.Equal(2, VOCI.Count);
			Assert.True(VOCI.Exist(LUCIDATURA));
			Assert.True(VOCI.HasVociNewOrModified());

			// SetDocCod stamps every voce. DeletedAll(true) then leaves the new voce undeleted
			// while HasVociDeleted turns true, so the flag lands only on the saved, deletable
			// voce.
			VOCI.SetDocCod("D1");
			VOCI.DeletedAll(true);
			Assert.All(VOCI, V => Assert.Equal("D1", V.DocCod));
			Assert.False(VOCI[0].IsDeleted);
			Assert.True(VOCI.HasVociDeleted());

			// Undoing removes the voce still marked new, Lucidatura, and leaves only Lavaggio.
			VOCI.UnDoAddNowByOperaio();
			Assert.Equal("Lavaggio", Assert.Single(VOCI).Descrizione);
		}

		[Fact]
		public void FiltriLavorazioni_PredefinitiEFiltriUnitiConAnd()
		{
			FiltriLavorazioni FILTRI = new FiltriLavorazioni();
			// With the default selections and true, the text opens with WHERE and holds only the
			// default pratica and lavorazione states.
			Assert.Equal("WHERE pra_stato = 'Aperta' " + Environment.NewLine + "AND pra_stato_lavorazione = 'Lavorazioni in corso' ", FILTRI.GetSqlFilterCmd(true));

			// The apostrophe is doubled inside the LIKE pattern, so the SQL literal is not cut
			// short.
			FILTRI.TargaVeicolo = "AB'1";
			FILTRI.RepartiSelectedIndex = 3;
			FILTRI.RepartiSelectedCod = 7;
			// Indexes of -1 with a text of "x" are not used as filters: the object restores
			// indexes 1 and 2 and emits the default states instead of "x".
			FILTRI.StatiPraticaSelectedIndex = -1;
			FILTRI.StatiPraticaSelectedString = "x";
			FILTRI.StatiLavorazioneSelectedIndex = -1;
			FILTRI.StatiLavorazioneSelectedString = "x";
			// With false even the first condition starts with a new line and AND rather than
			// WHERE, so the text can follow another condition.
			string sFiltro = FILTRI.GetSqlFilterCmd(false);

			Assert.Equal(Environment.NewLine + "AND vei_targa LIKE '%AB''1%' " + Environment.NewLine + "AND reparti_x_tipolav.rep_cod = 7 "
				+ Environment.NewLine + "AND pra_stato = 'Aperta' " + Environment.NewLine + "AND pra_stato_lavorazione = 'Lavorazioni in corso' ", sFiltro);
			Assert.Equal((1, 2), (FILTRI.StatiPraticaSelectedIndex, FILTRI.StatiLavorazioneSelectedIndex));
		}

		[Fact]
		public void FiltriLavorazioni_PeriodiDelleDate()
		{
			DateTime dtOggi = DateTime.Now;
			// Index 0 on both state lists drops the state conditions, leaving the date range as
			// the only clause.
			FiltriLavorazioni FILTRI = new FiltriLavorazioni { StatiPraticaSelectedIndex = 0, StatiLavorazioneSelectedIndex = 0 };
			FILTRI.IsEnabledDataEntrataFilter = true;
			FILTRI.PeriodoDataEntrata = PeriodoDataEntrataTypes.DalMeseScorso;
			// DalMeseScorso starts on the first day of the previous month and ends today at
			// 23:59:59; on day 15 of a month it covers the whole previous month plus 15 days.
			DateTime dtMeseScorso = new DateTime(dtOggi.Year, dtOggi.Month, 1).AddMonths(-1);
			Assert.Equal("WHERE pra_data_entr BETWEEN '" + dtMeseScorso.ToString("yyyyMMdd") + " 00:00:00' AND '" + dtOggi.ToString("yyyyMMdd") + " 23:59:59' ",
				FILTRI.GetSqlFilterCmd(true));

			FILTRI.PeriodoDataEntrata = PeriodoDataEntrataTypes.InQuestaSettimana;
			// The week starts on Monday: Sunday counts as six days after Monday, any other day as
			// its DayOfWeek minus one, so a Wednesday (3) goes back two days.
			int iGiorniDaLunedi = dtOggi.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)dtOggi.DayOfWeek - 1;
			Assert.Contains("BETWEEN '" + dtOggi.AddDays(-iGiorniDaLunedi).ToString("yyyyMMdd") + " 00:00:00'", FILTRI.GetSqlFilterCmd(true));

			FILTRI.PeriodoDataEntrata = PeriodoDataEntrataTypes.SceltaUtente;
			// SceltaUtente with no ADataEntrata leaves no entry-date clause here, so only the
			// delivery clause remains.
			FILTRI.ADataEntrata = null;
			FILTRI.IsEnabledDataPrevistaConsegnaFilter = true;
			FILTRI.PeriodoDataPrevistaConsegna = PeriodoDataConsegnaTypes.EntroLaProssimaSettimana;
			// EntroLaProssimaSettimana ends on next week's Saturday: from a Wednesday (3) that is
			// 13 - 3 = 10 days ahead, from a Sunday 6 days.
			int iGiorniASabato = dtOggi.DayOfWeek == DayOfWeek.Sunday ? 6 : 13 - (int)dtOggi.DayOfWeek;
			Assert.Equal("WHERE pra_data_prevista_cons BETWEEN '" + dtOggi.ToString("yyyyMMdd") + " 00:00:00' AND '" + dtOggi.AddDays(iGiorniASabato).ToString("yyyyMMdd") + " 23:59:59' ",
				FILTRI.GetSqlFilterCmd(true));
		}

		[Fact]
		public void FiltriLavorazioni_Descrizione()
		{
			// All three state indexes at 0 leave no active filter, and the description is then the
			// fixed text.
			FiltriLavorazioni FILTRI = new FiltriLavorazioni { StatiPraticaSelectedIndex = 0, StatiLavorazioneSelectedIndex = 0, StatiLavorazioneVeicSelectedIndex = 0 };
			Assert.Equal("Nessun filtro applicato", FILTRI.Descrizione);

			FILTRI.DescrizioneVeicolo = "Panda";
			FILTRI.NominativoCliente = "D'Angelo";
			FILTRI.IsEnabledDataEntrataFilter = true;
			FILTRI.PeriodoDataEntrata = PeriodoDataEntrataTypes.SceltaUtente;
			FILTRI.DaDataEntrata = new DateTime(2026, 3, 1);
			FILTRI.ADataEntrata = null;
			Assert.Contains("Veicolo Panda; Cliente D'Angelo; ", FILTRI.Descrizione);
			// An open end date is shown as --/--/---- after the start date, which uses the current
			// culture's short date format.
			Assert.Contains("Data Entrata Dal " + new DateTime(2026, 3, 1).ToShortDateString() + " Al --/--/----", FILTRI.Descrizione);
		}

		[Fact]
		public void FiltriLavorazioni_SalvatiEPoiRiletti()
		{
			// A new random name guarantees the first LoadState finds no file; a default object and
			// an empty message buffer are expected.
			string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".Dat");
			try
			{
				StringBuilder sbResMsg = new StringBuilder();
				FiltriLavorazioni FILTRI = FiltriLavorazioni.LoadState(sFile, sbResMsg);
				Assert.Equal(0, sbResMsg.Length);
				FILTRI.TargaVeicolo = "XY123";
				FILTRI.PeriodoDataPrevistaConsegna = PeriodoDataConsegnaTypes.Entro2Giorni;
				FILTRI.ADataEntrata = null;
				// SaveState writes to the name that LoadState remembered, exposed as
				// ObjectFileName.
				Assert.True(FILTRI.SaveState(sbResMsg));

				FiltriLavorazioni LETTI = FiltriLavorazioni.LoadState(sFile, sbResMsg);
				Assert.Equal("XY123", LETTI.TargaVeicolo);
				Assert.Equal(PeriodoDataConsegnaTypes.Entro2Giorni, LETTI.PeriodoDataPrevistaConsegna);
				Assert.Null(LETTI.ADataEntrata);
				Assert.Equal(sFile, LETTI.ObjectFileName);

				// Unreadable content also yields a default object with an empty plate and adds
				// nothing to the message buffer.
				File.WriteAllText(sFile, "non xml");
				Assert.Equal(string.Empty, FiltriLavorazioni.LoadState(sFile, sbResMsg).TargaVeicolo);
				Assert.Equal(0, sbResMsg.Length);
			}
			finally
			{
				// Runs even when an assertion fails, so no file is left in the temp folder.
				File.Delete(sFile);
			}
		}

		[Fact]
		public void Behaviors_QueryDiCaricamentoERicerche()
		{
			// One enabled behavior with a timer, text and UI value and one disabled behavior give
			// the lookups both a hit and a miss.
			Behaviors BEHAVIORS = new Behaviors
			{
				new Behavior { ID = BehaviorIDs.Turni24Ore, Abilitato = true, TestoDelMessaggio = "t", UIControlValue = "v", TimerToExec = 5 },
				new Behavior { ID = BehaviorIDs.StartJobStandBy, Abilitato = false }
			};

			// Types are joined in one OR group and ids in another, true adds the enabled flag, and
			// 3 restricts by terminal code. With no types and false no AND appears at all; the
			// single-type overload uses t_cod IS NULL.
			string sQuery = BEHAVIORS.GetLoadQuery(new List<BehaviorTypes> { BehaviorTypes.UIControlsState, BehaviorTypes.AvvisiAutomatismi }, true,
				new List<BehaviorIDs> { BehaviorIDs.StartJobStandBy }, 3).ToString();
			Assert.Contains("WHERE t_cod = 3", sQuery);
			Assert.EndsWith(" AND ( beh_tipo = 1 OR beh_tipo = 2 )  AND ( beh_id = 2 )  AND beh_abilitato = 1", sQuery);
			Assert.DoesNotContain("AND", BEHAVIORS.GetLoadQuery(new List<BehaviorTypes>(), false).ToString());
			Assert.Contains("t_cod IS NULL", BEHAVIORS.GetLoadQuery(BehaviorTypes.UIControlsState).ToString());

			Assert.True(BEHAVIORS.IsEnabled(BehaviorIDs.Turni24Ore));
			Assert.False(BEHAVIORS.IsEnabled(BehaviorIDs.StartJobStandBy));
			Assert.Equal(5, BEHAVIORS.GetTimerToExec(BehaviorIDs.Turni24Ore));
			Assert.Equal("v", BEHAVIORS.GetUIControlValue(BehaviorIDs.Turni24Ore));
			// Once the enabled entry is gone, the lookups fall back to an empty string and a timer
			// of 0.
			BEHAVIORS.RemoveAt(0);
			Assert.Equal(string.Empty, BEHAVIORS.GetTesto(BehaviorIDs.Turni24Ore));
			Assert.Equal(0, BEHAVIORS.GetTimerToExec(BehaviorIDs.Turni24Ore));
		}

		[Fact]
		public void NotificheIO_CodiciSqlEListeSemplici()
		{
			// TimeOut, DeadLock and the cast value 547 count as SQL native error codes, NoOp does
			// not. NotificaIOType returns the attribute type of each named member and null for
			// 547.
			Assert.True(NotificheIO.TimeOut.IsSqlNativeErrorCode());
			Assert.True(NotificheIO.DeadLock.IsSqlNativeErrorCode());
			Assert.True(((NotificheIO)547).IsSqlNativeErrorCode());
			Assert.False(NotificheIO.NoOp.IsSqlNativeErrorCode());
			Assert.Equal(typeof(NotificaIOAttr), NotificheIO.Success.NotificaIOType());
			Assert.Equal(typeof(SqlNativeErrorCode), NotificheIO.DeadLock.NotificaIOType());
			Assert.Null(((NotificheIO)547).NotificaIOType());

			// The DatabaseList holds one item with the given name. The ItemBaseList built with
			// Nessuno lists these five smalto types in this order, without Nessuno.
			Assert.Equal("Oltre", Assert.Single(new DatabaseList("Oltre")).Nome);
			ItemBaseList SMALTI = new ItemBaseList(SmaltoTypes.Nessuno);
			Assert.Equal(new object[] { SmaltoTypes.Monostrato, SmaltoTypes.DoppioStrato, SmaltoTypes.Metallescente, SmaltoTypes.Micalizzato, SmaltoTypes.Perlato },
				new List<TouchItemBase>(SMALTI).ConvertAll(I => I.Tag));
		}
	}
}
