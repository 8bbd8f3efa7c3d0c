using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Text;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Risorsa Industria 4.0 (per esempio un forno di verniciatura) con i suoi sensori e il token
	/// della registrazione in corso (risorse_industria_40, database UsSys).
	/// </summary>
	public class RisorsaI40 : TouchItemBase
	{
		#region Costruttori
		/// <summary>
		/// Nuova risorsa, non ancora memorizzata.
		/// </summary>
		public RisorsaI40(bool bLoadImage)
		{
			Ris40Id = string.Empty;
			Descrizione = string.Empty;
			Stato = StatiRisorsaI40.Libera;
			SensoriPerRisorsaI40 = new ObservableCollection<SensoreI40>();
			IsNew = true;

			if (bLoadImage)
				LoadImage();
		}

		/// <summary>
		/// Copia dei dati della risorsa, con una lista di sensori vuota.
		/// </summary>
		public RisorsaI40(RisorsaI40 RISORSA_I40)
		{
			Ris40Cod = RISORSA_I40.Ris40Cod;
			Ris40Id = RISORSA_I40.Ris40Id;
			Descrizione = RISORSA_I40.Descrizione;
			Stato = RISORSA_I40.Stato;
			TokenCorrente = RISORSA_I40.TokenCorrente;
			SensoriPerRisorsaI40 = new ObservableCollection<SensoreI40>();
			IsNew = RISORSA_I40.IsNew;
		}
		#endregion

		#region Proprietà
		public short Ris40Cod { get; set; }

		public string Ris40Id { get; set; }

		public string Descrizione { get; set; }

		public StatiRisorsaI40 Stato { get; set; }

		/// <summary>
		/// Token della registrazione iniziata o in corso, null se non ce n'è.
		/// </summary>
		public string TokenCorrente { get; set; }

		public ObservableCollection<SensoreI40> SensoriPerRisorsaI40 { get; set; }
		#endregion

		#region Dati del token corrente
		public DateTime? InizioTokenCorrente { get; set; }

		public int DocNumeroTokenCorrente { get; set; }

		public string TargaTokenCorrente { get; set; }
		#endregion

		#region Metodi statici
		/// <summary>
		/// Tutte le risorse, ciascuna con il token dell'ultima registrazione iniziata o in corso.
		/// </summary>
		public static string GetLoadAllQuery()
		{
			return string.Format(@"
				SELECT risorse_industria_40.*,
					(SELECT log40_token FROM log_industria_40
						WHERE log40_cod = (SELECT MAX(L40.log40_cod) FROM log_industria_40 L40
											WHERE L40.ris40_cod = risorse_industria_40.ris40_cod
												AND L40.log40_stato_registrazione IN ({0}, {1}))) AS ris40_token_corrente
					FROM risorse_industria_40
					ORDER BY ris40_descr",
				(int)LogIndustria40.StatiRegistrazioneI40.Iniziale,
				(int)LogIndustria40.StatiRegistrazioneI40.InCorso);
		}

		/// <summary>
		/// Chiude le registrazioni iniziate o in corso con il token dato.
		/// </summary>
		public static string GetInvalidaTokenSqlCmd(string sToken)
		{
			return string.Format(@"
				UPDATE log_industria_40 SET log40_stato_registrazione = {0}
					WHERE log40_token = {1}
						AND log40_stato_registrazione IN ({2}, {3})",
				(int)LogIndustria40.StatiRegistrazioneI40.FineRegistrazione,
				sToken.ToSqlString(true),
				(int)LogIndustria40.StatiRegistrazioneI40.Iniziale,
				(int)LogIndustria40.StatiRegistrazioneI40.InCorso);
		}
		#endregion

		#region Metodi
		public override bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
		{
			Ris40Cod = DATAREADER.GetColumnValue<short>("ris40_cod");
			Ris40Id = DATAREADER.GetColumnValue<string>("ris40_id", string.Empty);
			Descrizione = DATAREADER.GetColumnValue<string>("ris40_descr", string.Empty);
			ItemDescr = Descrizione;
			Stato = (StatiRisorsaI40)DATAREADER.GetColumnValue<short>("ris40_stato");
			TokenCorrente = DATAREADER.GetColumnValue<string>("ris40_token_corrente", null);
			IsNew = IsModified = false;
			return true;
		}

		/// <summary>
		/// Query da eseguire sul database Oltre: legge dal database UsSys (sUsSysDbName) la
		/// registrazione del token corrente, con la commessa e il veicolo a cui si riferisce.
		/// </summary>
		public string GetInfoQuery(string sUsSysDbName)
		{
			return string.Format(@"
				SELECT L40.log40_timestamp, L40.log40_id_commessa, documenti.doc_numero, veicoli.vei_targa
					FROM {0}.dbo.log_industria_40 L40
					LEFT JOIN documenti ON L40.log40_id_commessa = documenti.doc_cod
					LEFT JOIN pratiche ON documenti.pra_cod = pratiche.pra_cod
					LEFT JOIN veicoli ON pratiche.vei_cod = veicoli.vei_cod
					WHERE L40.log40_token = {1}
					ORDER BY L40.log40_cod",
				sUsSysDbName, TokenCorrente.ToSqlString(true));
		}

		/// <summary>
		/// Legge la riga di GetInfoQuery.
		/// </summary>
		public bool GetInfoData(DbDataReader DATAREADER, StringBuilder sbRes)
		{
			InizioTokenCorrente = DATAREADER.GetColumnValue<DateTime?>("log40_timestamp", null);
			DocNumeroTokenCorrente = DATAREADER.GetColumnValue<int>("doc_numero");
			TargaTokenCorrente = DATAREADER.GetColumnValue<string>("vei_targa", string.Empty);
			return true;
		}

		/// <summary>
		/// INSERT per una risorsa nuova (l'identificativo lo genera il server), altrimenti UPDATE.
		/// </summary>
		public string GetWriteRowSqlCmd()
		{
			if (IsNew)
				return string.Format("INSERT INTO risorse_industria_40 (ris40_id, ris40_descr, ris40_stato) VALUES (NEWID(), {0}, {1})",
					Descrizione.ToSqlString(true), (short)Stato);

			return string.Format("UPDATE risorse_industria_40 SET ris40_descr = {0}, ris40_stato = {1} WHERE ris40_cod = {2}",
				Descrizione.ToSqlString(true), (short)Stato, Ris40Cod);
		}

		public string GetDeleteSQLCmd()
		{
			return string.Format("DELETE risorse_industria_40 WHERE ris40_cod = {0}", Ris40Cod);
		}

		private void LoadImage()
		{
			ItemImageSource = ImageManager.CreateBitmapSource(Resources.APPSTR_URIPACK_INDUSTRIA_40);
		}
		#endregion
	}
}
