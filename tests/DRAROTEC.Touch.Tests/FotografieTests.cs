/*
 * Checks practice photos (table fotografie) and document images (table immagini) against a StandIn
 * database. It covers the insert and update stored procedures and their parameter lists, the load
 * and resize queries on both the data column and the FILESTREAM column, and the raw copy of image
 * bytes into a stream. Without a database, it also covers the rules of the Fotografie collection:
 * modified state, selection, gallery preset and next default description. NuovoStandIn seeds two
 * practices. EseguiSP, Inserisci, Righe, LeggiDataESize and LeggiImmagine run commands on the
 * shared Oltre connection, so rows are written and read the way the data layer does it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DRAROTEC.Touch.Data;
using DRAROTEC.Touch.Resources.Objects;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Fotografie delle pratiche (tabella fotografie) e immagini dei documenti (tabella immagini):
	/// stored procedure, query, byte e flussi, regole della collezione. La decodifica (GetImageBytes,
	/// Immagine.GetData), il costruttore da ImageData ed ExportToFolder usano WPF e qui non girano.
	/// </summary>
	public class FotografieTests
	{
		/// <summary>
		/// PRA_B holds rows that must not appear when PRA_A's photos are loaded.
		/// </summary>
		private const string PRA_A = "0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0";
		private const string PRA_B = "11111111-2222-3333-4444-555555555555";

		private static StandIn NuovoStandIn()
		{
			StandIn db = new StandIn();
			// The practices are seeded as Guid values, while Fotografia.PraCod keeps the text
			// form.
			db.Exec("Oltre", "INSERT INTO pratiche (pra_cod) VALUES (@p0)", new Guid(PRA_A));
			db.Exec("Oltre", "INSERT INTO pratiche (pra_cod) VALUES (@p0)", new Guid(PRA_B));
			return db;
		}

		/// <summary>
		/// Esegue la stored procedure sulla connessione Oltre, come il programma.
		/// </summary>
		private static SqlCommand EseguiSP(string sNomeSP, List<SqlParameter> lstParametri)
		{
			// The command is returned so that callers can read output parameters such as
			// @foto_cod.
			SqlCommand cmd = new SqlCommand(sNomeSP, DAL.Oltre.SqlConn) { CommandType = CommandType.StoredProcedure };
			cmd.Parameters.AddRange(lstParametri.ToArray());
			cmd.ExecuteNonQuery();
			return cmd;
		}

		private static Fotografia Inserisci(string sPraCod, string sDescr, byte[] foto, DateTime? dtScatto = null)
		{
			Fotografia fotografia = new Fotografia { Descrizione = sDescr, NomeOriginale = sDescr, Foto = foto, DateTimeTaken = dtScatto, PraCod = sPraCod };
			// The new code comes back through the @foto_cod output parameter and is stored on the
			// photo, so later queries can target its row.
			fotografia.FotoCod = (int)EseguiSP("p_insert_fotografie", fotografia.Get_p_insert_fotografie_parameters()).Parameters["@foto_cod"].Value;
			return fotografia;
		}

		private static List<object[]> Righe(string sSql)
		{
			StringBuilder sbRes = new StringBuilder();
			List<object[]> righe = new List<object[]>();
			using (SqlDataReader reader = DAL.Oltre.ExecuteReader(sSql, sbRes, "fotografie", CommandBehavior.Default))
			{
				// The reader can be null when the query fails; the message then serves as the
				// assertion text.
				Assert.True(reader != null, sbRes.ToString());
				while (reader.Read())
				{
					object[] riga = new object[reader.FieldCount];
					reader.GetValues(riga);
					righe.Add(riga);
				}
			}
			return righe;
		}

		#region Fotografia: salvataggio ed eliminazione
		[Fact]
		public void Foto_InsertedThroughTheProcedureUpdatedAndDeleted()
		{
			using (StandIn db = NuovoStandIn())
			{
				DateTime dtScatto = new DateTime(2024, 3, 5, 10, 20, 30);
				Fotografie fotografie = new Fotografie
				{
					new Fotografia { Descrizione = "Fronte", NomeOriginale = "IMG_0001", Foto = new byte[] { 1, 2, 3 }, DateTimeTaken = dtScatto, FotoInfocarRepairID = 7 },
					new Fotografia { Descrizione = "Retro", NomeOriginale = "IMG_0002", Foto = new byte[] { 4, 5 } },
				};
				// Every photo gets the practice before its parameters are built.
				fotografie.SetPraCod(PRA_A);
				foreach (Fotografia f in fotografie)
					f.FotoCod = (int)EseguiSP("p_insert_fotografie", f.Get_p_insert_fotografie_parameters()).Parameters["@foto_cod"].Value;

				Fotografia foto = fotografie[0];
				Assert.True(foto.FotoCod > 0);
				Assert.NotEqual(foto.FotoCod, fotografie[1].FotoCod);
				object[] riga = Righe("SELECT foto_tipo, foto_descr, foto_nome, foto_formato, pra_cod, foto_date, foto_data, foto_infocar_repair_id, "
					+ "f3d_codice, f3d_firma, textrasp, zoomx, def, fovy, orthoy, drawmode, perspective FROM fotografie WHERE foto_cod = " + foto.FotoCod).Single();
				// The stored name gets ".jpg" added to it, the format is 10 and pra_cod is stored
				// as a Guid. The remaining viewer columns (textrasp to perspective) come out with
				// fixed values.
				Assert.Equal(new object[] { "", "Fronte", "IMG_0001.jpg", 10, new Guid(PRA_A), dtScatto, new byte[] { 1, 2, 3 }, 7,
					"", "", 0.5f, 0f, false, 40d, -1d, 8, true }, riga);

				// Aggiornamento della sola riga della foto: una data assente diventa NULL.
				foto.Descrizione = "Fronte sinistro";
				foto.Foto = new byte[] { 9, 8, 7, 6 };
				foto.DateTimeTaken = null;
				// The update touches only this photo's row. A missing date is stored as NULL, and
				// the name stays as it was.
				EseguiSP("p_update_fotografie", foto.Get_p_update_fotografie_parameters());
				Assert.Equal(new object[] { "Fronte sinistro", "IMG_0001.jpg", DBNull.Value, new byte[] { 9, 8, 7, 6 } },
					Righe("SELECT foto_descr, foto_nome, foto_date, foto_data FROM fotografie WHERE foto_cod = " + foto.FotoCod).Single());
				Assert.Equal("Retro", db.Scalar("Oltre", "SELECT foto_descr FROM fotografie WHERE foto_cod = " + fotografie[1].FotoCod));

				StringBuilder sbRes = new StringBuilder();
				// The delete command goes through Update and returns Success, after which only the
				// second photo is left.
				Assert.Equal(NotificheIO.Success, DAL.Oltre.Update(foto.GetFotoDeleteCmd(), "foto", sbRes, true).Item1);
				Assert.Equal(new[] { fotografie[1].FotoCod }, Righe("SELECT foto_cod FROM fotografie").Select(r => (int)r[0]));
			}
		}

		[Fact]
		public void Foto_ParametersNeedAValidPraCodAndTheBytes()
		{
			Fotografia foto = new Fotografia { Foto = new byte[] { 1 } };

			// PraCod vuoto: Guid.Empty; un testo che non è un GUID: FormatException; senza byte:
			// NullReferenceException.
			Assert.Equal(Guid.Empty, foto.Get_p_insert_fotografie_parameters().Single(p => p.ParameterName == "@pra_cod").Value);
			Assert.Equal(Guid.Empty, foto.Get_p_update_fotografie_parameters().Single(p => p.ParameterName == "@pra_cod").Value);

			foto.PraCod = "non-un-guid";
			// Text that is not a GUID throws while the parameters are built, before any database
			// call.
			Assert.Throws<FormatException>(() => foto.Get_p_insert_fotografie_parameters());
			Assert.Throws<FormatException>(() => foto.Get_p_update_fotografie_parameters());

			foto.PraCod = PRA_A;
			foto.Foto = null;
			// A photo without bytes throws NullReferenceException, so Foto must be set before the
			// parameters are built.
			Assert.Throws<NullReferenceException>(() => foto.Get_p_insert_fotografie_parameters());
			Assert.Throws<NullReferenceException>(() => foto.Get_p_update_fotografie_parameters());
		}
		#endregion

		#region Fotografia: caricamento
		[Fact]
		public void Foto_LoadedForAJobWithoutTheLargeColumns()
		{
			using (StandIn db = NuovoStandIn())
			{
				DateTime dtScatto = new DateTime(2024, 3, 5, 10, 20, 30);
				int iFronte = Inserisci(PRA_A, "Fronte", new byte[] { 1, 2, 3 }, dtScatto).FotoCod;
				Inserisci(PRA_A, "Retro", new byte[] { 4 });
				Inserisci(PRA_B, "Altra pratica", new byte[] { 5 });

				Fotografie fotografie = new Fotografie();
				StringBuilder sbRes = new StringBuilder();
				// With false, the load query leaves out the foto_data column, and the check below
				// makes sure it is absent.
				using (SqlDataReader reader = DAL.Oltre.ExecuteReader(Fotografia.GetFotoPerCommessaLoadCmd(PRA_A, false), sbRes, "fotografie", CommandBehavior.Default))
				{
					Assert.DoesNotContain("foto_data", Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
					while (reader.Read())
					{
						Fotografia f = new Fotografia();
						// GetData with false reads the row without the image, so Foto stays null.
						Assert.True(f.GetData(reader, sbRes, false));
						fotografie.Add(f);
					}
				}

				Assert.Equal("", sbRes.ToString());
				Assert.Equal(new[] { "Fronte", "Retro" }, fotografie.Select(f => f.Descrizione).OrderBy(s => s));
				Fotografia foto = fotografie.Single(f => f.FotoCod == iFronte);
				// The name reads back with the ".jpg" added on insert.
				Assert.Equal("Fronte.jpg", foto.NomeOriginale);
				Assert.Equal(10, foto.Formato);
				Assert.Equal(PRA_A, foto.PraCod);
				// foto_date fills both DataAcquisizione and DateTimeTaken.
				Assert.Equal(dtScatto, foto.DataAcquisizione);
				Assert.Equal(dtScatto, foto.DateTimeTaken);
				Assert.Null(foto.Foto);
				// Info adds the short date and time in brackets only when a date exists, so
				// "Retro" shows its bare description.
				Assert.Equal("Fronte (" + dtScatto.ToShortDateString() + " " + dtScatto.ToShortTimeString() + ")", foto.Info);
				Assert.Equal("Retro", fotografie.Single(f => f.FotoCod != iFronte).Info);
			}
		}

		[Fact]
		public void Foto_ImageQueriesReadTheDataColumnOrTheFileStreamColumn()
		{
			using (StandIn db = NuovoStandIn())
			{
				Fotografia fotoData = Inserisci(PRA_A, "Dati", new byte[] { 1, 2, 3 });
				// Immagine solo nella colonna FILESTREAM.
				db.Exec("Oltre", "INSERT INTO fotografie (foto_descr, pra_cod, foto_file_content) VALUES ('File', @p0, @p1)", new Guid(PRA_A), new byte[] { 7, 7, 7, 7, 7 });
				Fotografia fotoFile = new Fotografia { FotoCod = Convert.ToInt32(db.Scalar("Oltre", "SELECT MAX(foto_cod) FROM fotografie")) };

				// Per pratica, con le colonne grandi: il codice e l'immagine.
				foreach (bool bFILESTREAM in new[] { false, true })
				{
					// Rows are sorted by code. With the flag off, the FILESTREAM-only row gives
					// DBNull; with it on, the row gives its file bytes.
					List<object[]> righe = Righe(Fotografia.GetFotoPerCommessaLoadCmd(PRA_A, true, bFILESTREAM)).OrderBy(r => r[0]).ToList();
					Assert.Equal(new object[] { fotoData.FotoCod, new byte[] { 1, 2, 3 } }, righe[0]);
					Assert.Equal(new object[] { fotoFile.FotoCod, bFILESTREAM ? (object)new byte[] { 7, 7, 7, 7, 7 } : DBNull.Value }, righe[1]);
				}

				// L'immagine con la sua lunghezza, come la legge GetImageBytes.
				Assert.Equal(new object[] { new byte[] { 1, 2, 3 }, 3, fotoData.FotoCod }, LeggiDataESize(fotoData.GetFotoDataLoadCmd()));
				Assert.Equal(new object[] { new byte[] { 1, 2, 3 }, 3, fotoData.FotoCod }, LeggiDataESize(fotoData.GetFotoDataLoadCmd(true)));
				Assert.Equal(new object[] { new byte[] { 7, 7, 7, 7, 7 }, 5, fotoFile.FotoCod }, LeggiDataESize(fotoFile.GetFotoDataLoadCmd(true)));
				Assert.Equal(new object[] { DBNull.Value, DBNull.Value, fotoFile.FotoCod }, Righe(fotoFile.GetFotoDataLoadCmd()).Single());
			}
		}

		/// <summary>
		/// Legge foto_data_size con GetInt32 e i byte con una GetBytes, come GetImageBytes.
		/// </summary>
		private static object[] LeggiDataESize(string sSql)
		{
			using (SqlDataReader reader = DAL.Oltre.ExecuteReader(sSql, new StringBuilder(), "fotografie", CommandBehavior.Default))
			{
				Assert.True(reader.Read());
				// The size is read first, so one GetBytes call can fill a buffer of exactly that
				// length.
				int iSize = reader.GetInt32(reader.GetOrdinal("foto_data_size"));
				byte[] buffer = new byte[iSize];
				Assert.Equal(iSize, reader.GetBytes(reader.GetOrdinal("foto_data"), 0, buffer, 0, iSize));
				return new object[] { buffer, iSize, reader.GetInt32(reader.GetOrdinal("foto_cod")) };
			}
		}

		[Fact]
		public async Task Foto_RawStreamCopiedWithoutDecoding()
		{
			using (StandIn db = NuovoStandIn())
			{
				// The i values pass 255, so the byte cast wraps and the pattern repeats 0 to 255.
				byte[] bytes = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
				Fotografia foto = Inserisci(PRA_A, "Grande", bytes);
				StringBuilder sbRes = new StringBuilder();
				foreach (bool bFILESTREAM in new[] { false, true })
				{
					using (SqlDataReader reader = DAL.Oltre.ExecuteReader(foto.GetFotoImageDataLoadCmd(bFILESTREAM), sbRes, "fotografie", CommandBehavior.Default))
					{
						Assert.True(reader.Read());
						// Column 0 of the query holds the image bytes.
						Assert.True(await foto.GetImageDataAsync(reader, 0, sbRes));
					}
					// After the copy the stream is left at its end, so a reader must rewind it
					// first.
					Assert.Equal(bytes.Length, foto.ImageStream.Position);
					Assert.Equal(bytes, foto.ImageStream.ToArray());
				}
				Assert.Equal("", sbRes.ToString());

				// Una colonna che non è un'immagine: false, il messaggio, e un flusso nuovo vuoto.
				using (SqlDataReader reader = DAL.Oltre.ExecuteReader(foto.GetFotoImageDataLoadCmd(), sbRes, "fotografie", CommandBehavior.Default))
				{
					Assert.True(reader.Read());
					// Column 1 is not image data, so the call returns false, writes the message
					// and replaces ImageStream with a new empty stream.
					Assert.False(await foto.GetImageDataAsync(reader, 1, sbRes));
				}
				Assert.StartsWith(DRAROTEC.Touch.Resources.Properties.Resources.USRMSGTXT_NO_LOAD_FOTO + Environment.NewLine, sbRes.ToString());
				Assert.Equal(0, foto.ImageStream.Length);
			}
		}

		[Fact]
		public void Foto_ToResizeOnlyStrictlyAboveTheLimit()
		{
			using (StandIn db = NuovoStandIn())
			{
				Inserisci(PRA_A, "Al limite", new byte[4]);
				// With a limit of 4, the 4-byte photo is not listed and the 5-byte one is.
				int iSopra = Inserisci(PRA_A, "Sopra", new byte[5]).FotoCod;
				db.Exec("Oltre", "INSERT INTO fotografie (foto_descr, pra_cod, foto_data, foto_file_content) VALUES ('File sopra', @p0, @p1, @p2)", new Guid(PRA_A), new byte[4], new byte[5]);
				db.Exec("Oltre", "INSERT INTO fotografie (foto_descr, pra_cod, foto_file_content) VALUES ('File al limite', @p0, @p1)", new Guid(PRA_A), new byte[4]);
				// The next identity value is assumed to go to "File sopra". That row has 4 bytes
				// in foto_data and 5 in the file column.
				int iFileSopra = iSopra + 1;

				Assert.Equal(new[] { iSopra }, Righe(Fotografia.GetFotoCodsToResizeCmd(4)).Select(r => Convert.ToInt32(r[0])));
				// With the FILESTREAM flag, the file column's length counts, so "File sopra" is
				// listed while "File al limite" (4 bytes) is not.
				Assert.Equal(new[] { iSopra, iFileSopra }, Righe(Fotografia.GetFotoCodsToResizeCmd(4, true)).Select(r => Convert.ToInt32(r[0])).OrderBy(n => n));
				Assert.Empty(Righe(Fotografia.GetFotoCodsToResizeCmd(5, true)));
			}
		}
		#endregion

		#region Fotografie: collezione
		[Fact]
		public void Fotografie_IsModifiedSelectAllAndGalleryPreset()
		{
			Fotografia nuova = new Fotografia { IsNew = true };
			Fotografia nuovaEliminata = new Fotografia { IsNew = true, IsDeleted = true };
			Fotografia eliminata = new Fotografia { IsDeleted = true };
			Fotografia modificata = new Fotografia { IsModified = true };
			Fotografia salvata = new Fotografia();

			// A photo that is both new and deleted does not count. A photo that is only new, only
			// deleted or only modified makes the collection modified.
			Assert.False(new Fotografie { nuovaEliminata, salvata }.IsModified);
			foreach (Fotografia f in new[] { nuova, eliminata, modificata })
				Assert.True(new Fotografie { nuovaEliminata, salvata, f }.IsModified);

			// Il setter notifica soltanto, anche a chi ascolta come INotifyPropertyChanged (i binding).
			Fotografie fotografie = new Fotografie { salvata, modificata };
			List<string> lstNotifiche = new List<string>();
			((INotifyPropertyChanged)fotografie).PropertyChanged += (s, e) => lstNotifiche.Add(e.PropertyName);
			// The setter does not change the value, which is worked out from the items, but it
			// still raises PropertyChanged.
			fotografie.IsModified = false;
			Assert.True(fotografie.IsModified);
			Assert.Contains("IsModified", lstNotifiche);

			// Un elemento null viene saltato.
			fotografie.Insert(1, null);
			fotografie.SelectAll(true);
			Assert.True(salvata.IsItemSelezionato && modificata.IsItemSelezionato);
			fotografie.SelectAll(false);
			Assert.False(salvata.IsItemSelezionato || modificata.IsItemSelezionato);

			// Each entry is the preset for that many photos. From 0 to 3 photos it is Default, 4
			// and 5 give Plane, 6 gives Sphere, 7 gives Radar, and 8 gives Cylinder. From 9 to 11
			// it is Radar, 12 to 15 give DoubleCorridor, and 16 and 17 give Corridor.
			CardflowView3DPresets[] attesi =
			{
				CardflowView3DPresets.Default, CardflowView3DPresets.Default, CardflowView3DPresets.Default, CardflowView3DPresets.Default,
				CardflowView3DPresets.Plane, CardflowView3DPresets.Plane, CardflowView3DPresets.Sphere, CardflowView3DPresets.Radar,
				CardflowView3DPresets.Cylinder, CardflowView3DPresets.Radar, CardflowView3DPresets.Radar, CardflowView3DPresets.Radar,
				CardflowView3DPresets.DoubleCorridor, CardflowView3DPresets.DoubleCorridor, CardflowView3DPresets.DoubleCorridor,
				CardflowView3DPresets.DoubleCorridor, CardflowView3DPresets.Corridor, CardflowView3DPresets.Corridor,
			};
			Fotografie galleria = new Fotografie();
			for (int n = 0; n < attesi.Length; n++)
			{
				Assert.Equal(attesi[n], galleria.GetCardflowView3DPreset());
				galleria.Add(new Fotografia());
			}
		}

		[Fact]
		public void Fotografie_NextDefaultDescriptionSkipsTheUsedNumbers()
		{
			// An empty collection gives an empty string instead of a numbered description.
			Assert.Equal("", new Fotografie().GetNextDefaultFotoDescr());

			Fotografie fotografie = new Fotografie
			{
				new Fotografia { Descrizione = "Fronte" },
				new Fotografia { Descrizione = "Foto 003" },
				new Fotografia { Descrizione = "Dettaglio (Foto 004)" },
			};
			// "Foto 003" and "Foto 004" are found, even the one inside brackets, and the result is
			// "Foto 005" with three zero-padded digits; "Fronte" is ignored.
			Assert.Equal("Foto 005", fotografie.GetNextDefaultFotoDescr());

			// Arrivato a 1000 resta il solo prefisso.
			Fotografie mille = new Fotografie();
			for (int n = 0; n < 999; n++)
				mille.Add(new Fotografia { Descrizione = "Foto 999" });
			// With 999 photos named "Foto 999", the next number would need four digits, so only
			// "Foto" is returned.
			Assert.Equal("Foto", mille.GetNextDefaultFotoDescr());
		}
		#endregion

		#region Immagine: immagini dei documenti
		[Fact]
		public void Immagine_LoadQueryAndBytesUpdatedThroughImage()
		{
			using (StandIn db = NuovoStandIn())
			{
				db.Exec("Oltre", "INSERT INTO immagini (img_descr, pra_cod, img_data) VALUES ('Libretto', @p0, @p1)", new Guid(PRA_A), new byte[] { 1, 2, 3 });
				db.Exec("Oltre", "INSERT INTO immagini (img_descr, pra_cod, img_data) VALUES ('Patente', @p0, @p1)", new Guid(PRA_A), new byte[] { 4, 5 });
				Immagine immagine = new Immagine { ImgCod = 1 };

				// Le colonne che GetData legge: img_cod, img_data e la sua lunghezza per GetInt32.
				Assert.Equal(new object[] { 1, new byte[] { 1, 2, 3 }, 3 }, LeggiImmagine(immagine));

				immagine.DocImmagine = new byte[] { 9, 9, 9, 9, 9, 9 };
				SqlCommand cmd = new SqlCommand(immagine.GetDocImmagineDataUpdateCmd(), DAL.Oltre.SqlConn);
				// The update text uses an @IMAGE parameter that the caller adds, typed as Image
				// and sized to the array.
				cmd.Parameters.Add("@IMAGE", SqlDbType.Image, immagine.DocImmagine.Length).Value = immagine.DocImmagine;
				Assert.Equal(1, cmd.ExecuteNonQuery());

				Assert.Equal(new object[] { 1, new byte[] { 9, 9, 9, 9, 9, 9 }, 6 }, LeggiImmagine(immagine));
				// Image 2 keeps its bytes, so the update changed only the row of image 1.
				Assert.Equal(new object[] { 2, new byte[] { 4, 5 }, 2 }, LeggiImmagine(new Immagine { ImgCod = 2 }));

				// Da ridurre: solo oltre il limite.
				Assert.Equal(new[] { 1 }, Righe(Immagine.GetDocImgCodsToResizeCmd(2)).Select(r => Convert.ToInt32(r[0])));
				Assert.Empty(Righe(Immagine.GetDocImgCodsToResizeCmd(6)));
			}
		}

		private static object[] LeggiImmagine(Immagine immagine)
		{
			using (SqlDataReader reader = DAL.Oltre.ExecuteReader(immagine.GetDocImgDataLoadCmd(), new StringBuilder(), "immagini", CommandBehavior.Default))
			{
				Assert.True(reader.Read());
				int iSize = reader.GetInt32(reader.GetOrdinal("img_data_size"));
				byte[] buffer = new byte[iSize];
				// The buffer is sized from img_data_size, so one GetBytes call reads the whole
				// image.
				reader.GetBytes(reader.GetOrdinal("img_data"), 0, buffer, 0, iSize);
				object[] res = { reader.GetInt32(reader.GetOrdinal("img_cod")), buffer, iSize };
				// The load query must return exactly one row for the image's code.
				Assert.False(reader.Read());
				return res;
			}
		}
		#endregion
	}
}
