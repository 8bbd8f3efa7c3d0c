/*
 * Checks three data-side pieces: how WebCamSettings is saved, loaded and validated, the file paths
 * FileNamesUtility builds, and how LockInfo and LockInfoList read and render who holds a lock. The
 * settings and file-name tests work on the real per-machine and per-user data folders. Each wraps
 * its work in a CartelleDati, which records what existed at construction and through Track and
 * Togli, and puts it back in Dispose. The lock tests read rows from a StandIn database or fill
 * LockInfo objects by hand. The assembly attribute in StandIn turns off parallel runs, which these
 * tests need because they change shared folders and the process-wide current directory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using DRAROTEC.Touch.Data;
using DRAROTEC.Touch.Data.Utility;
using Res = DRAROTEC.Touch.Resources.Properties.Resources;
using Xunit;

namespace DRAROTEC.Touch.Tests
{
	/// <summary>
	/// Parte 002: impostazioni della fotocamera su file (J37), nomi dei file (J38), chi tiene un blocco (J39).
	/// </summary>
	public class SettingsAndLockTests
	{
		#region J37 WebCamSettings
		[Fact]
		public void WebCamSettings_SavedToItsProgramDataFileAndLoadedBack()
		{
			// Construction snapshots the shared and user data folders; Togli below deletes any
			// settings file already present so loading starts from defaults, and Dispose writes
			// the saved bytes back.
			using (CartelleDati dati = new CartelleDati())
			{
				StringBuilder sb = new StringBuilder();
				// As the file-name tests show, this yields WebCamSettings.Dat in the shared data
				// folder and creates that folder; any error would be appended to sb, which is
				// checked empty after the round trip.
				string sFile = FileNamesUtility.GetWebCamSettingsDataFileName(sb);
				dati.Togli(sFile);

				// With the file just removed, loading falls back to defaults (filter *.jpg) and
				// remembers sFile as the place SaveState will write to.
				WebCamSettings ws = WebCamSettings.LoadState(sFile, sb);
				Assert.Equal("*.jpg", ws.FileWatcherFilter);
				ws.FileWatcherFilter = "*.png";
				ws.FileWatcherFilterSelectedIndex = 2;
				ws.CameraDeviceSelectedIndex = 1;
				ws.CameraResolutionSelectedIndex = 3;
				ws.EffettiSonoriON = true;
				ws.IsEnabledImportFromWebcamApp = true;
				// Both path values must exist, because the setters reject missing paths unless
				// OnInitializing is set; the data folder and this assembly's own file exist at
				// this point.
				ws.WebcamAppFolder = CartelleDati.ProgramData;
				ws.WebcamAppLaunchCommand = typeof(WebCamSettings).Assembly.Location;
				ws.WebcamAppLaunchCommandArgs = "--foto";
				// No file name is passed: SaveState writes to the ObjectFileName that LoadState
				// stored.
				Assert.True(ws.SaveState(sb));

				WebCamSettings letto = WebCamSettings.LoadState(sFile, sb);
				Assert.Equal("", sb.ToString());
				Assert.Equal(sFile, letto.ObjectFileName);
				// A freshly loaded object reports StateSaved as false, even though its content
				// came from a saved file.
				Assert.False(letto.StateSaved);
				// Tuple equality checks the six scalar settings in one assertion; the three path
				// settings follow on the next line.
				Assert.Equal(("*.png", 2, 1, 3, true, true), (letto.FileWatcherFilter, letto.FileWatcherFilterSelectedIndex, letto.CameraDeviceSelectedIndex, letto.CameraResolutionSelectedIndex, letto.EffettiSonoriON, letto.IsEnabledImportFromWebcamApp));
				Assert.Equal((CartelleDati.ProgramData, typeof(WebCamSettings).Assembly.Location, "--foto"), (letto.WebcamAppFolder, letto.WebcamAppLaunchCommand, letto.WebcamAppLaunchCommandArgs));
			}
		}

		[Fact]
		public void WebCamSettings_LoadState_DefaultsSilentlyForMissingFileUnreadableContentOrAnotherType()
		{
			// A unique empty folder keeps the missing, corrupt and foreign files below from
			// colliding with anything else; the finally block removes it recursively.
			string sDir = Path.Combine(Path.GetTempPath(), "drarotec-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			try
			{
				StringBuilder sb = new StringBuilder();
				string sManca = Path.Combine(sDir, "manca.Dat");
				// A file that does not exist gives defaults and leaves no message in sb.
				WebCamSettings ws = WebCamSettings.LoadState(sManca, sb);
				Assert.Equal("*.jpg", ws.FileWatcherFilter);
				// ObjectFileName resta impostato: il salvataggio scrive dove si era letto.
				Assert.True(ws.SaveState(sb));
				Assert.True(File.Exists(sManca));

				string sRotto = Path.Combine(sDir, "rotto.Dat");
				// Eight arbitrary bytes are not a valid serialized stream, yet loading still
				// yields defaults without a message.
				File.WriteAllBytes(sRotto, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
				Assert.Equal("*.jpg", WebCamSettings.LoadState(sRotto, sb).FileWatcherFilter);

				// Senza il binder l'oggetto letto sarebbe un AltroTipo e il cast fallirebbe.
				string sAltro = Path.Combine(sDir, "altro.Dat");
				// A different serializable type with a field of the same name holding *.gif; the
				// result below stays *.jpg, so none of its data is taken over.
				using (Stream s = File.Create(sAltro))
					new BinaryFormatter().Serialize(s, new AltroTipo());
				Assert.Equal("*.jpg", WebCamSettings.LoadState(sAltro, sb).FileWatcherFilter);
				// All three silent cases together: after the missing, unreadable and foreign-type
				// loads sb is still empty.
				Assert.Equal("", sb.ToString());

				// Ogni altro errore lascia il suo messaggio.
				WebCamSettings senzaCartella = WebCamSettings.LoadState(Path.Combine(sDir, "no", "x.Dat"), sb);
				Assert.Equal("*.jpg", senzaCartella.FileWatcherFilter);
				Assert.NotEqual("", sb.ToString());

				// Un salvataggio non riuscito dopo uno riuscito dà false.
				ws.ObjectFileName = Path.Combine(sDir, "no", "x.Dat");
				Assert.False(ws.SaveState(sb));
			}
			finally
			{
				Directory.Delete(sDir, true);
			}
		}

		[Fact]
		public void WebCamSettings_StalePathsLoad_AMissingKeyOrWrongTypeResetsEverySetting()
		{
			// GetTempFileName creates an empty file; File.Create in ScriviImpostazioni truncates
			// it on each write, so every load sees only the latest stream.
			string sFile = Path.GetTempFileName();
			try
			{
				StringBuilder sb = new StringBuilder();
				// This folder is never created, which shows that loading does not validate paths.
				string sCartellaSparita = Path.Combine(Path.GetTempPath(), "sparita-" + Guid.NewGuid().ToString("N"));

				// With all nine keys present, values are taken as stored: the folder and the .exe
				// command that do not exist, the *.bmp filter and device index 4. The path setters
				// would reject the first two outside loading.
				ScriviImpostazioni(sFile, new Impostazioni(sCartellaSparita));
				WebCamSettings ws = WebCamSettings.LoadState(sFile, sb);
				Assert.Equal((sCartellaSparita, sCartellaSparita + ".exe", "*.bmp", 4), (ws.WebcamAppFolder, ws.WebcamAppLaunchCommand, ws.FileWatcherFilter, ws.CameraDeviceSelectedIndex));
				// OnInitializing is cleared once loading ends, so later assignments are checked
				// again.
				Assert.False(ws.OnInitializing);

				// Leaving out a single key, here the sound flag, resets every setting and not just
				// that one: folder and command empty, filter *.jpg, indices 0.
				ScriviImpostazioni(sFile, new Impostazioni(sCartellaSparita) { Manca = "EffettiSonoriON" });
				ws = WebCamSettings.LoadState(sFile, sb);
				Assert.Equal(("", "", "*.jpg", 0, 0), (ws.WebcamAppFolder, ws.WebcamAppLaunchCommand, ws.FileWatcherFilter, ws.CameraDeviceSelectedIndex, ws.FileWatcherFilterSelectedIndex));

				// A DateTime stored under an integer key has the same effect as a missing key.
				ScriviImpostazioni(sFile, new Impostazioni(sCartellaSparita) { Sbagliata = "CameraResolutionSelectedIndex" });
				ws = WebCamSettings.LoadState(sFile, sb);
				Assert.Equal(("", "*.jpg", 0), (ws.WebcamAppFolder, ws.FileWatcherFilter, ws.CameraDeviceSelectedIndex));
				// Neither the missing key nor the wrong type leaves a message.
				Assert.Equal("", sb.ToString());
			}
			finally
			{
				File.Delete(sFile);
			}
		}

		[Fact]
		public void WebCamSettings_PathSetters_CheckUnlessInitializing()
		{
			WebCamSettings ws = new WebCamSettings();
			// A unique name under the temp folder that nothing creates, used both as a missing
			// folder and as a missing command.
			string sManca = Path.Combine(Path.GetTempPath(), "manca-" + Guid.NewGuid().ToString("N"));

			// Si tiene il percorso completo normalizzato, non quello dato.
			ws.WebcamAppFolder = Path.GetTempPath();
			// GetTempPath ends with a separator, and the stored value drops it.
			Assert.Equal(Path.TrimEndingDirectorySeparator(Path.GetFullPath(Path.GetTempPath())), ws.WebcamAppFolder);
			// An empty string is accepted without a check and clears the setting.
			ws.WebcamAppFolder = "";
			Assert.Equal("", ws.WebcamAppFolder);

			// Outside initialization, a missing folder throws ApplicationException carrying the
			// invalid-path resource text.
			ApplicationException exc = Assert.Throws<ApplicationException>(() => ws.WebcamAppFolder = sManca);
			Assert.Equal(Res.APPSTR_TIP_INVALID_PATH, exc.Message);
			exc = Assert.Throws<ApplicationException>(() => ws.WebcamAppLaunchCommand = sManca);
			Assert.Equal(Res.APPSTR_TIP_SET_WEBCAM_APP_CMD, exc.Message);
			// Even though the command setter threw, the property afterwards returns the rejected
			// value.
			Assert.Equal(sManca, ws.WebcamAppLaunchCommand);

			// With OnInitializing set, both setters store values unchecked, so a missing folder
			// and a command that is not a file path are kept as given.
			ws.OnInitializing = true;
			ws.WebcamAppFolder = sManca;
			ws.WebcamAppLaunchCommand = "microsoft.windows.camera:";
			Assert.Equal((sManca, "microsoft.windows.camera:"), (ws.WebcamAppFolder, ws.WebcamAppLaunchCommand));
		}

		[Fact]
		public void WebCamSettings_IndexSetters_NegativeReadsAsZero_NotifyAsDocumented()
		{
			WebCamSettings ws = new WebCamSettings();
			List<string> notifiche = new List<string>();
			// Records each PropertyChanged name so the exact sequence of notifications can be
			// compared.
			ws.PropertyChanged += (s, e) => notifiche.Add(e.PropertyName);

			ws.CameraDeviceSelectedIndex = -3;
			ws.CameraResolutionSelectedIndex = -1;
			// Negative indices are accepted without an exception and read back as 0.
			Assert.Equal((0, 0), (ws.CameraDeviceSelectedIndex, ws.CameraResolutionSelectedIndex));

			// Clearing drops the notifications from the negative assignments. The expected list
			// after it holds one name per property, so only one of the two filter-index
			// assignments raises the event.
			notifiche.Clear();
			ws.CameraDeviceSelectedIndex = 0;
			ws.FileWatcherFilterSelectedIndex = 0;
			ws.FileWatcherFilterSelectedIndex = 1;
			Assert.Equal(new[] { "CameraDeviceSelectedIndex", "FileWatcherFilterSelectedIndex" }, notifiche);
		}

		/// <summary>
		/// A serializable type unrelated to WebCamSettings that shares its FileWatcherFilter member
		/// name, used to write a file that LoadState must not accept as settings.
		/// </summary>
		[Serializable]
		private class AltroTipo
		{
			public string FileWatcherFilter = "*.gif";
		}

		/// <summary>
		/// Scrive con BinaryFormatter un WebCamSettings con le 9 chiavi, tranne quella in Manca e con
		/// un DateTime al posto di quella in Sbagliata.
		/// </summary>
		[Serializable]
		private class Impostazioni : ISerializable
		{
			/// <summary>
			/// Manca names the key to leave out and Sbagliata the key whose value becomes a
			/// DateTime; leaving either null affects no key.
			/// </summary>
			public string Manca, Sbagliata;
			private readonly string m_sCartella;

			public Impostazioni(string sCartella) { m_sCartella = sCartella; }

			public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
			{
				// SetType records WebCamSettings as the serialized object's type, so deserializing
				// yields a WebCamSettings built from these keys instead of an Impostazioni.
				info.SetType(typeof(WebCamSettings));
				Aggiungi(info, "IsEnabledImportFromWebcamApp", true);
				Aggiungi(info, "WebcamAppFolder", m_sCartella);
				Aggiungi(info, "WebcamAppLaunchCommand", m_sCartella + ".exe");
				Aggiungi(info, "WebcamAppLaunchCommandArgs", "");
				Aggiungi(info, "FileWatcherFilterSelectedIndex", 2);
				Aggiungi(info, "FileWatcherFilter", "*.bmp");
				Aggiungi(info, "CameraDeviceSelectedIndex", 4);
				Aggiungi(info, "CameraResolutionSelectedIndex", 1);
				Aggiungi(info, "EffettiSonoriON", true);
			}

			/// <summary>
			/// Skips the omitted key and swaps in DateTime.Now for the mistyped one; every other
			/// key gets its normal value.
			/// </summary>
			private void Aggiungi(SerializationInfo info, string sKey, object value)
			{
				if (sKey != Manca)
					info.AddValue(sKey, sKey == Sbagliata ? DateTime.Now : value);
			}
		}

		/// <summary>
		/// Replaces the file's contents with imp serialized; GetObjectData above decides which keys
		/// are written.
		/// </summary>
		private static void ScriviImpostazioni(string sFile, Impostazioni imp)
		{
			using (Stream s = File.Create(sFile))
				new BinaryFormatter().Serialize(s, imp);
		}
		#endregion

		#region J38 FileNamesUtility
		[Fact]
		public void FileNames_LogosAndBehaviorsInTheCurrentDirectory_DatFilesInProgramData()
		{
			// The current directory is process-wide, so it is saved here and restored in finally
			// for later tests.
			string sCwd = Directory.GetCurrentDirectory();
			string sDir = Path.GetTempPath();
			StringBuilder sb = new StringBuilder();
			try
			{
				Directory.SetCurrentDirectory(sDir);
				// Read back after setting it, because GetCurrentDirectory can report the path in a
				// different form from the string given, for example without the trailing separator
				// that GetTempPath returns.
				sDir = Directory.GetCurrentDirectory();
				// Logo and behaviors files resolve against the current directory, not the data
				// folder.
				Assert.Equal(Path.Combine(sDir, "Logo.jpg"), FileNamesUtility.GetLogoJpgFileName());
				Assert.Equal(Path.Combine(sDir, "Logo.png"), FileNamesUtility.GetLogoPngFileName());
				Assert.Equal(Path.Combine(sDir, Res.APPSTR_BEHAVIORS_FILENAME), FileNamesUtility.GetXmlBehaviorsFileName(sb));
			}
			finally
			{
				Directory.SetCurrentDirectory(sCwd);
			}

			// The .Dat getters may create the shared data folder; CartelleDati removes it on
			// Dispose if it did not exist before.
			using (new CartelleDati())
			{
				Assert.Equal(Path.Combine(CartelleDati.ProgramData, "FiltriLavorazioni.Dat"), FileNamesUtility.GetFiltriLavorazioniDataFileName(sb));
				Assert.Equal(Path.Combine(CartelleDati.ProgramData, "FiltriTimbrature.Dat"), FileNamesUtility.GetFiltriTimbratureDataFileName(sb));
				Assert.Equal(Path.Combine(CartelleDati.ProgramData, "CloudSettings.Dat"), FileNamesUtility.GetCloudSettingsDataFileName(sb));
				Assert.Equal(Path.Combine(CartelleDati.ProgramData, "ImportFotoSettings.Dat"), FileNamesUtility.GetImportFotoSettingsDataFileName(sb));
				Assert.Equal(Path.Combine(CartelleDati.ProgramData, "WebCamSettings.Dat"), FileNamesUtility.GetWebCamSettingsDataFileName(sb));
				// Calling the getters leaves the shared data folder in place.
				Assert.True(Directory.Exists(CartelleDati.ProgramData));
				Assert.Equal("", sb.ToString());
			}
		}

		[Fact]
		public void FileNames_IniLookedUpInExeFolderThenProgramDataThenUserFolder()
		{
			Guid guid = Guid.NewGuid();
			// The INI name is the entry assembly's file name with .ini in place of its extension,
			// and the same name is looked for in three folders.
			string sNome = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + ".ini";
			string sExeIni = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), sNome);
			string sDatiIni = Path.Combine(CartelleDati.ProgramData, sNome);
			// The user-level candidate lives under the user data folder, in a subfolder named by
			// the GUID in braces format ("B").
			string sUtenteIni = Path.Combine(CartelleDati.Utente, guid.ToString("B"), sNome);
			StringBuilder sb = new StringBuilder();

			using (CartelleDati dati = new CartelleDati())
			{
				// Tracking the GUID folder before any getter runs lets Dispose delete it if a
				// getter created it.
				dati.Track(Path.Combine(CartelleDati.Utente, guid.ToString("B")));
				// Any INI already next to the executable or in the shared folder is removed for
				// the test and restored on Dispose.
				dati.Togli(sExeIni);
				dati.Togli(sDatiIni);

				// Nessun file: si restituisce l'ultimo percorso costruito, quello dell'utente.
				Assert.Equal(sUtenteIni, FileNamesUtility.GetTouchFlowINIFileName(guid, sb));
				Assert.Equal(sUtenteIni, FileNamesUtility.GetTouchFlowManagerINIFileName(guid, sb));

				// Once the shared folder holds the file, both getters return it ahead of the user
				// path.
				File.WriteAllText(sDatiIni, "");
				Assert.Equal(sDatiIni, FileNamesUtility.GetTouchFlowINIFileName(guid, sb));
				Assert.Equal(sDatiIni, FileNamesUtility.GetTouchFlowManagerINIFileName(guid, sb));

				// Il file accanto all'eseguibile vale solo per TouchFlow.
				File.WriteAllText(sExeIni, "");
				Assert.Equal(sExeIni, FileNamesUtility.GetTouchFlowINIFileName(guid, sb));
				Assert.Equal(sDatiIni, FileNamesUtility.GetTouchFlowManagerINIFileName(guid, sb));
				Assert.Equal("", sb.ToString());
			}
		}

		[Fact]
		public void FileNames_EmptyWhenTheProgramDataFolderCannotBeBuilt()
		{
			Guid guid = Guid.NewGuid();
			// A sibling name to move the real shared folder to, so that a file can take its name.
			string sDaParte = CartelleDati.ProgramData + "-" + Guid.NewGuid().ToString("N");
			using (CartelleDati dati = new CartelleDati())
			{
				dati.Track(Path.Combine(CartelleDati.Utente, guid.ToString("B")));
				// The folder is moved only if it exists, and only then moved back in finally.
				bool bSpostata = Directory.Exists(CartelleDati.ProgramData);
				if (bSpostata)
					Directory.Move(CartelleDati.ProgramData, sDaParte);
				try
				{
					// Un file al posto della cartella: non si può creare.
					File.WriteAllText(CartelleDati.ProgramData, "");
					StringBuilder sb = new StringBuilder();
					// Each .Dat getter returns an empty string when its folder cannot be created,
					// and appends a message to sb.
					Assert.Equal("", FileNamesUtility.GetFiltriLavorazioniDataFileName(sb));
					Assert.Equal("", FileNamesUtility.GetFiltriTimbratureDataFileName(sb));
					Assert.Equal("", FileNamesUtility.GetCloudSettingsDataFileName(sb));
					Assert.Equal("", FileNamesUtility.GetImportFotoSettingsDataFileName(sb));
					Assert.Equal("", FileNamesUtility.GetWebCamSettingsDataFileName(sb));
					Assert.NotEqual("", sb.ToString());

					string sUtenteIni = Path.Combine(CartelleDati.Utente, guid.ToString("B"), Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + ".ini");
					// The manager INI getter still returns the user-level path while the shared
					// folder is blocked.
					Assert.Equal(sUtenteIni, FileNamesUtility.GetTouchFlowManagerINIFileName(guid, sb));
				}
				finally
				{
					// The blocking file is deleted first, because Directory.Move throws when its
					// destination name is already taken.
					File.Delete(CartelleDati.ProgramData);
					if (bSpostata)
						Directory.Move(sDaParte, CartelleDati.ProgramData);
				}
			}
		}

		/// <summary>
		/// Le cartelle dati DRAROTEC reali (di tutti e dell'utente): alla fine toglie ciò che il test
		/// ha creato e rimette com'erano i file che c'erano già.
		/// </summary>
		private sealed class CartelleDati : IDisposable
		{
			/// <summary>
			/// DoNotVerify returns the path without requiring or creating the folder, so the path
			/// is available even where the folder is absent.
			/// </summary>
			public static readonly string ProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DRAROTEC");
			public static readonly string Utente = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DRAROTEC");

			/// <summary>
			/// One entry per tracked path: whether a file or folder existed when tracked, and the
			/// file's bytes if it was a file; folders and missing paths keep null bytes.
			/// </summary>
			private readonly List<(string Path, bool Esisteva, byte[] Dati)> m_Tracce = new List<(string, bool, byte[])>();

			public CartelleDati()
			{
				Track(ProgramData);
				Track(Utente);
			}

			public void Track(string sPath)
			{
				// A path counts as existing whether it is a file or a folder, but only a file has
				// its contents read.
				m_Tracce.Add((sPath, File.Exists(sPath) || Directory.Exists(sPath), File.Exists(sPath) ? File.ReadAllBytes(sPath) : null));
			}

			/// <summary>
			/// Toglie il file per la durata del test.
			/// </summary>
			public void Togli(string sFile)
			{
				// Tracking first captures the bytes before deletion, so that Dispose can write the
				// file back.
				Track(sFile);
				if (File.Exists(sFile))
					File.Delete(sFile);
			}

			public void Dispose()
			{
				// Walks the entries newest first, so files tracked after a folder are handled
				// before that folder. A folder that did not exist at construction is then deleted
				// along with everything created in it. Example: a settings file removed with Togli
				// is written back, while a shared folder created during the test is removed.
				for (int i = m_Tracce.Count - 1; i >= 0; i--)
				{
					var t = m_Tracce[i];
					// Saved bytes mean the path was a file, which is rewritten; paths that already
					// existed as folders are left as they are.
					if (t.Dati != null)
						File.WriteAllBytes(t.Path, t.Dati);
					else if (!t.Esisteva && Directory.Exists(t.Path))
						Directory.Delete(t.Path, true);
					else if (!t.Esisteva && File.Exists(t.Path))
						File.Delete(t.Path);
				}
			}
		}
		#endregion

		#region J39 LockInfo
		[Fact]
		public void LockInfo_ReadFromAReader_DescribedInHtmlAndText()
		{
			// A fixed moment; sData renders it with the current culture's short date and time, the
			// form both renderings are expected to use.
			DateTime dt = new DateTime(2024, 5, 6, 10, 30, 0);
			string sData = dt.ToShortDateString() + " " + dt.ToShortTimeString();
			// StandIn(false) creates the databases without connecting the data layer, since only a
			// raw connection is needed.
			using (StandIn db = new StandIn(false))
			using (SqlConnection conn = db.Open("Oltre"))
			{
				LockInfo info = new LockInfo();
				// A literal SELECT supplies the column names GetData reads; the creation time goes
				// in as a parameter so that it arrives as a DateTime.
				SqlCommand cmd = new SqlCommand("SELECT 'PC-01' AS host_name, 'TouchFlow' AS program_name, @p0 AS creation_time, 'Oltre' AS database_name, 'cur_pratica_1' AS cursor_name", conn);
				cmd.Parameters.AddWithValue("@p0", dt);
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					Assert.True(dr.Read());
					info.GetData(dr, new StringBuilder());
				}
				Assert.Equal(("PC-01", "TouchFlow", dt, "Oltre", "cur_pratica_1"), (info.HostName, info.ProgramName, info.CreationTime.Value, info.DatabaseName, info.CursorName));
				// A cursor name containing cur_pratica_ is described as the pratica entity.
				Assert.Equal(Res.USRMSGTXT_PRATICA, info.GetEntityLockedDescr());

				// Line endings are normalized so the expected strings can use \n whatever the
				// platform's newline is.
				string sHtml = info.GetLockInfoHtmlText("Blue").Replace("\r\n", "\n");
				// The HTML puts each caption in the given color and each value in Black, aligning
				// the colons with &emsp;.
				Assert.Contains("\n\t\t\t\t\t<br/>Informazioni utili ad identificare chi ora ha in uso i dati:\n\t\t\t\t\t<br/><font color=\"Blue\">Computer</font>&emsp;: <font color=\"Black\">PC-01</font>\n", sHtml);
				Assert.Contains("<br/><font color=\"Blue\">Programma</font>: <font color=\"Black\">TouchFlow</font>\n", sHtml);
				Assert.EndsWith("<br/><font color=\"Blue\">In uso dal</font>&emsp;: <font color=\"Black\">" + sData + "</font>", sHtml);
				// The plain text starts with a line break and pads Computer and In uso dal with
				// spaces before their colons.
				Assert.Equal("\nInformazioni utili ad identificare chi ora ha in uso i dati:\nComputer  : PC-01\nProgramma: TouchFlow\nIn uso dal  : " + sData, info.GetLockInfoText().Replace("\r\n", "\n"));

				// Le colonne assenti danno null, anche per i testi che partono vuoti.
				cmd = new SqlCommand("SELECT 'PC-02' AS host_name", conn);
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					Assert.True(dr.Read());
					// The same LockInfo is reused: GetData overwrites every property, so no value
					// from the first row survives.
					info.GetData(dr, new StringBuilder());
				}
				Assert.Equal(("PC-02", null, null, null), (info.HostName, info.ProgramName, info.CreationTime, info.CursorName));
				// Missing values render as empty text after their labels.
				Assert.EndsWith("Programma: \nIn uso dal  : ", info.GetLockInfoText().Replace("\r\n", "\n"));
				Assert.Throws<NullReferenceException>(() => info.IsLockedPratica);
			}
		}

		[Fact]
		public void LockInfo_EntityFromCursorName_CaseSensitive_LastMatchWins()
		{
			// Local helper that builds a LockInfo with only CursorName set and returns its entity
			// description.
			string Entita(string sCursore) => new LockInfo { CursorName = sCursore }.GetEntityLockedDescr();

			// Il nome del cursore come lo costruisce BLL.Lock.
			Assert.Equal(Res.USRMSGTXT_PRATICA, Entita(Res.APPSTR_PRATICA_CURSOR_PREFIX + Guid.NewGuid().ToString().Replace("-", "_")));
			Assert.Equal(Res.USRMSGTXT_VEICOLO, Entita("cur_veicolo_7"));
			Assert.Equal(Res.USRMSGTXT_CLIENTE, Entita("cur_cliente_7"));
			// A name containing all three markers gives the cliente description, and one with
			// pratica and veicolo gives veicolo. Later checks therefore override earlier ones,
			// with cliente checked last.
			Assert.Equal(Res.USRMSGTXT_CLIENTE, Entita("cur_cliente_pratica_veicolo"));
			Assert.Equal(Res.USRMSGTXT_VEICOLO, Entita("cur_pratica_veicolo"));
			// Matching is case-sensitive: a capital P matches nothing, so the description is
			// empty.
			Assert.Equal("", Entita("cur_Pratica_7"));
		}

		[Fact]
		public void LockInfoList_HostsProgramsTimesDeduplicated_EntitiesNot_TextOfTheFirstOnly()
		{
			DateTime dt = new DateTime(2024, 5, 6, 10, 30, 0);
			LockInfoList list = new LockInfoList();
			// An empty list renders as an empty string.
			Assert.Equal("", list.GetLockInfoText());

			list.Add(new LockInfo { HostName = "PC-B", ProgramName = "TouchFlow", CreationTime = dt, CursorName = "cur_pratica_1" });
			list.Add(new LockInfo { HostName = "PC-A", ProgramName = "TouchFlow", CreationTime = dt.AddSeconds(20), CursorName = "cur_pratica_2" });
			list.Add(new LockInfo { HostName = "PC-B", ProgramName = "Oltre", CreationTime = dt.AddHours(1), CursorName = "cur_veicolo_3" });

			// Entities are listed once per lock, duplicates included. Every list starts with a
			// space and separates items with a comma and a space.
			Assert.Equal(" <font color=\"Red\">Pratica</font>, <font color=\"Red\">Pratica</font>, <font color=\"Red\">Veicolo</font>", list.GetEntitiesOnLockHtmlText("Red"));
			// Host names appear once each, in order of first appearance: PC-B, then PC-A, although
			// PC-B holds two locks.
			Assert.Equal(" <font color=\"Red\">PC-B</font>, <font color=\"Red\">PC-A</font>", list.GetHostNamesLockingHtmlText("Red"));
			Assert.Equal(" TouchFlow, Oltre", list.GetProgramNamesLockingHtmlText());
			string sData = dt.ToShortDateString() + " " + dt.ToShortTimeString();
			string sData2 = dt.AddHours(1).ToShortDateString() + " " + dt.AddHours(1).ToShortTimeString();
			// The first two times are 20 seconds apart and render to the same minute, so they show
			// as one entry; the third, an hour later, is separate.
			Assert.Equal(" " + sData + ", " + sData2, list.GetCreationTimesLockingHtmlText());

			string sHtml = list.GetLockInfoHtmlText().Replace("\r\n", "\n");
			// Without a color argument the HTML uses Black.
			Assert.StartsWith(" <font color=\"Black\">Pratica</font>, ", sHtml);
			// The double space after the colon comes from the host list's own leading space.
			Assert.Contains("<br/><font color=\"Black\">Computer</font>&emsp;:  <font color=\"Black\">PC-B</font>, <font color=\"Black\">PC-A</font>\n", sHtml);
			// The plain text describes only the first lock in the list.
			Assert.Equal(list[0].GetLockInfoText(), list.GetLockInfoText());
		}
		#endregion
	}
}
