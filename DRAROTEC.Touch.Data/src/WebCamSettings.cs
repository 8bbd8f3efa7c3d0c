/*
 * Holds the webcam and camera-app settings and keeps them in a file through BinaryFormatter. Every
 * property setter raises PropertyChanged. The folder and launch-command setters also check their
 * paths and throw ApplicationException unless OnInitializing is true. LoadState reads the file
 * through a binder limited to this type, falls back to Init defaults on the failures it catches,
 * and records the file name so SaveState writes back to it. GetObjectData and the
 * SerializationInfo constructor carry the same nine named values.
 */
using System;
using System.Text;
using DRAROTEC.Common.Sys;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
	[Serializable]
	public class WebCamSettings : ISerializable, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string strPropName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(strPropName));
		}

#region Consts

		private const string WEBCAM_COMMAND_ON_WIN8 = "explorer";

		private const string WEBCAM_COMMAND_ARGS_ON_WIN8 = "shell:AppsFolder\\Microsoft.MoCamera_cw5n1h2txyewy!Microsoft.Camera";

		private const string WEBCAM_COMMAND_ON_WIN10 = "microsoft.windows.camera:";
#endregion

#region Properties

		/// <summary>
		/// While true, the WebcamAppFolder and WebcamAppLaunchCommand setters skip their throw.
		/// Init and the deserializing constructor set it around their assignments.
		/// </summary>
		public bool OnInitializing { get; set; } = false;

		/// <summary>
		/// Becomes true only after a successful SaveState write. Init and the deserializing
		/// constructor clear it.
		/// </summary>
		public bool StateSaved { get; set; }

		/// <summary>
		/// -1 marks the index as unset. The getter stores and returns 0 for any negative value, but
		/// GetObjectData writes the field directly.
		/// </summary>
		private int m_iCameraDeviceSelectedIndex = -1;
		public int CameraDeviceSelectedIndex
		{
			get
			{
				if (m_iCameraDeviceSelectedIndex < 0)
				{
					m_iCameraDeviceSelectedIndex = 0;
				}
				return m_iCameraDeviceSelectedIndex;
			}
			set
			{
				if (m_iCameraDeviceSelectedIndex != value)
				{
					m_iCameraDeviceSelectedIndex = value;
				}
				// Raised on every set, even when the value is unchanged.
				OnPropertyChanged("CameraDeviceSelectedIndex");
			}
		}

		private int m_iCameraResolutionSelectedIndex = -1;
		public int CameraResolutionSelectedIndex
		{
			get
			{
				if (m_iCameraResolutionSelectedIndex < 0)
				{
					m_iCameraResolutionSelectedIndex = 0;
				}
				return m_iCameraResolutionSelectedIndex;
			}
			set
			{
				if (m_iCameraResolutionSelectedIndex != value)
				{
					m_iCameraResolutionSelectedIndex = value;
				}
				OnPropertyChanged("CameraResolutionSelectedIndex");
			}
		}

		private bool m_bEffettiSonoriON = false;
		public bool EffettiSonoriON
		{
			get
			{
				return m_bEffettiSonoriON;
			}
			set
			{
				if (m_bEffettiSonoriON != value)
				{
					m_bEffettiSonoriON = value;
				}
				OnPropertyChanged("EffettiSonoriON");
			}
		}

		private bool m_bIsEnabledImportFromWebcamApp = true;
		public bool IsEnabledImportFromWebcamApp
		{
			get
			{
				return m_bIsEnabledImportFromWebcamApp;
			}
			set
			{
				if (m_bIsEnabledImportFromWebcamApp != value)
				{
					m_bIsEnabledImportFromWebcamApp = value;
				}
				OnPropertyChanged("IsEnabledImportFromWebcamApp");
			}
		}

		private string m_sWebcamAppFolder = String.Empty;
		public string WebcamAppFolder
		{
			get
			{
				return m_sWebcamAppFolder;
			}
			set
			{
				// The field is cleared first, so an empty value leaves the folder empty. For a
				// non-empty value, the stored path is whatever DirectoryExist writes to its out
				// parameter.
				m_sWebcamAppFolder = String.Empty;
				if (value.Length > 0)
				{
					if (!FileSystemUtility.DirectoryExist(value, out m_sWebcamAppFolder) && !OnInitializing)
						throw new ApplicationException(DRAROTEC.Touch.Resources.Properties.Resources.APPSTR_TIP_INVALID_PATH);
				}
				OnPropertyChanged("WebcamAppFolder");
			}
		}

		private string m_sWebcamAppLaunchCommand = String.Empty;
		public string WebcamAppLaunchCommand
		{
			get
			{
				return m_sWebcamAppLaunchCommand;
			}
			set
			{
				// The value is stored before the check, so after an ApplicationException the
				// rejected command stays in the field.
				m_sWebcamAppLaunchCommand = value;
				if (value.Length > 0)
				{
					// A non-empty value must name an existing file. The Windows 8 and 10 defaults
					// from Init are a bare command name and a URI scheme, which pass there because
					// OnInitializing is set.
					if (System.IO.File.Exists(m_sWebcamAppLaunchCommand) != true && !OnInitializing)
						throw new ApplicationException(DRAROTEC.Touch.Resources.Properties.Resources.APPSTR_TIP_SET_WEBCAM_APP_CMD);
				}
				OnPropertyChanged("WebcamAppLaunchCommand");
			}
		}

		private string m_sWebcamAppLaunchCommandArgs = String.Empty;
		public string WebcamAppLaunchCommandArgs
		{
			get
			{
				return m_sWebcamAppLaunchCommandArgs;
			}
			set
			{
				m_sWebcamAppLaunchCommandArgs = value;
				OnPropertyChanged("WebcamAppLaunchCommandArgs");
			}
		}

		private int m_iFileWatcherFilterSelectedIndex;
		public int FileWatcherFilterSelectedIndex
		{
			get
			{
				return m_iFileWatcherFilterSelectedIndex;
			}
			set
			{
				// Unlike the other setters, this one notifies only when the value changes.
				if (m_iFileWatcherFilterSelectedIndex != value)
				{
					m_iFileWatcherFilterSelectedIndex = value;
					OnPropertyChanged("FileWatcherFilterSelectedIndex");
				}
			}
		}

		private string m_sFileWatcherFilter;
		public string FileWatcherFilter
		{
			get
			{
				return m_sFileWatcherFilter;
			}
			set
			{
				m_sFileWatcherFilter = value;
				OnPropertyChanged("FileWatcherFilter");
			}
		}

		private string m_strObjectFileName;
		public string ObjectFileName
		{
			get { return m_strObjectFileName; }
			// Not serialized. LoadState sets it to the path it read from, and SaveState opens this
			// path.
			set { m_strObjectFileName = value; }
		}

#endregion

#region Methods


		public WebCamSettings()
			: base()
		{
			this.Init();
		}

		public WebCamSettings(SerializationInfo info, StreamingContext ctxt)
		{
			// A null info yields defaults instead of an exception.
			if (info == null)
			{
				this.Init();
				return;
			}

			StateSaved = false;
			// Restored paths may no longer exist on this machine. OnInitializing keeps their
			// setters from throwing while the values are read.
			OnInitializing = true;

			try
			{
				// A missing name raises SerializationException and a mismatched stored value
				// InvalidCastException. Either one resets every setting through Init, replacing
				// any values already restored.
				IsEnabledImportFromWebcamApp = (bool)info.GetValue("IsEnabledImportFromWebcamApp", typeof(bool));
				WebcamAppFolder = (string)info.GetValue("WebcamAppFolder", typeof(string));
				WebcamAppLaunchCommand = (string)info.GetValue("WebcamAppLaunchCommand", typeof(string));
				WebcamAppLaunchCommandArgs = (string)info.GetValue("WebcamAppLaunchCommandArgs", typeof(string));
				FileWatcherFilterSelectedIndex = (int)info.GetValue("FileWatcherFilterSelectedIndex", typeof(int));
				FileWatcherFilter = (string)info.GetValue("FileWatcherFilter", typeof(string));
				CameraDeviceSelectedIndex = (int)info.GetValue("CameraDeviceSelectedIndex", typeof(int));
				CameraResolutionSelectedIndex = (int)info.GetValue("CameraResolutionSelectedIndex", typeof(int));
				EffettiSonoriON = (bool)info.GetValue("EffettiSonoriON", typeof(bool));
			}
			catch (SerializationException)
			{
				this.Init();
			}
			catch (InvalidCastException)
			{
				this.Init();
			}

			// Init clears the flag itself; this line clears it after a successful restore.
			OnInitializing = false;
		}

		/// <summary>
		/// Resets all settings, then derives the camera-app defaults from the Windows version.
		/// OnInitializing stays true throughout, so default commands that are not file paths are
		/// accepted.
		/// </summary>
		public void Init()
		{
			OnInitializing = true;

			StateSaved = false;

			FileWatcherFilter = "*.jpg";
			CameraDeviceSelectedIndex = 0;
			CameraResolutionSelectedIndex = 0;
			FileWatcherFilterSelectedIndex = 0;
			EffettiSonoriON = false;
			WebcamAppFolder = String.Empty;
			WebcamAppLaunchCommand = String.Empty;
			WebcamAppLaunchCommandArgs = String.Empty;

			// On Windows 8 or later, import is enabled and the watched folder defaults to the
			// Pictures folder. If resolving that folder throws ExternalException, import is
			// switched off.
			IsEnabledImportFromWebcamApp = SystemProcessUtility.IsRunningOnWindows8OrGreater();

			if (IsEnabledImportFromWebcamApp)
			{
				//impostazione di default cartella osservata
				try
				{
					WebcamAppFolder = KnownFolders.GetPath(KnownFolder.Pictures);
				}
				catch (System.Runtime.InteropServices.ExternalException)
				{
					IsEnabledImportFromWebcamApp = false;
				}
			}

			//impostazione di default comando di lancio app camera.
			if (SystemProcessUtility.IsRunningOnWindows8() || SystemProcessUtility.IsRunningOnWindows8Point1())
			{
				// Windows 8 and 8.1 launch the camera app through explorer with a shell argument.
				// Windows 10 uses a URI scheme with no arguments. On other versions both values
				// stay empty.
				WebcamAppLaunchCommand = WEBCAM_COMMAND_ON_WIN8;
				WebcamAppLaunchCommandArgs = WEBCAM_COMMAND_ARGS_ON_WIN8;
			}
			if (SystemProcessUtility.IsRunningOnWindows10())
			{
				WebcamAppLaunchCommand = WEBCAM_COMMAND_ON_WIN10;
				WebcamAppLaunchCommandArgs = String.Empty;
			}

			OnInitializing = false;
		}

		/// <summary>
		/// Matches only the full name of WebCamSettings and does not check the assembly name. Any
		/// other type name makes Deserialize throw SerializationException, which LoadState catches
		/// and turns into defaults.
		/// </summary>
		private sealed class WebCamSettingsBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(WebCamSettings).FullName)
					return typeof(WebCamSettings);
				throw new SerializationException(typeName);
			}
		}

		/// <summary>
		/// Returns a default instance when reading fails with a caught exception, so callers get an
		/// object in those cases. A missing file or unreadable content falls back silently; the
		/// other caught failures append their message to sbResMsg.
		/// </summary>
		public static WebCamSettings LoadState(string strInputFileName, StringBuilder sbResMsg)
		{
			WebCamSettings OBJECT = null;
			bool bSuccess = false;
			try
			{
				using (Stream stream = File.Open(strInputFileName, FileMode.Open))
				{
					BinaryFormatter bformatter = new BinaryFormatter();
					bformatter.Binder = new WebCamSettingsBinder();
					OBJECT = (WebCamSettings)bformatter.Deserialize(stream);
				}
				bSuccess = true;
			}
			catch (ArgumentNullException ExcArgN)
			{
				// Derived exception types must be caught before their base in C#. So
				// ArgumentNullException and ArgumentOutOfRangeException come before
				// ArgumentException, and the IOException subclasses come before IOException.
				sbResMsg.Append(ExcArgN.Message);
			}
			catch (ArgumentOutOfRangeException ExcOutOfR)
			{
				sbResMsg.Append(ExcOutOfR.Message);
			}
			catch (ArgumentException ExcArg)
			{
				sbResMsg.Append(ExcArg.Message);
			}
			catch (PathTooLongException PathLongExc)
			{
				sbResMsg.Append(PathLongExc.Message);
			}
			catch (DirectoryNotFoundException DirNotFoundExc)
			{
				sbResMsg.Append(DirNotFoundExc.Message);
			}
			catch (FileNotFoundException)
			{
			}
			catch (SerializationException)
			{
			}
			catch (IOException IOExc)
			{
				sbResMsg.Append(IOExc.Message);
			}
			catch (NotSupportedException NotSupExc)
			{
				sbResMsg.Append(NotSupExc.Message);
			}
			catch (UnauthorizedAccessException UnauthAccessExc)
			{
				sbResMsg.Append(UnauthAccessExc.Message);
			}

			if (!bSuccess)
				OBJECT = new WebCamSettings();//initialize with default values

			// The file name is kept even after a failed load, so SaveState can later create the
			// file at the same path.
			if (OBJECT != null)
				OBJECT.ObjectFileName = strInputFileName;

			return OBJECT;
		}

		public bool SaveState(StringBuilder sbResMsg)
		{
			StateSaved = false;
			try
			{
				// FileMode.Create overwrites an existing file. If ObjectFileName was never set,
				// File.Open throws ArgumentNullException, which is caught below, and the method
				// returns false.
				using (Stream stream = File.Open(ObjectFileName, FileMode.Create))
				{
					BinaryFormatter bformatter = new BinaryFormatter();
					bformatter.Serialize(stream, this);
				}
				StateSaved = true;
			}
			catch (ArgumentNullException ExcArgN)
			{
				sbResMsg.Append(ExcArgN.Message);
			}
			catch (ArgumentOutOfRangeException ExcOutOfR)
			{
				sbResMsg.Append(ExcOutOfR.Message);
			}
			catch (ArgumentException ExcArg)
			{
				sbResMsg.Append(ExcArg.Message);
			}
			catch (PathTooLongException PathLongExc)
			{
				sbResMsg.Append(PathLongExc.Message);
			}
			catch (DirectoryNotFoundException DirNotFoundExc)
			{
				sbResMsg.Append(DirNotFoundExc.Message);
			}
			catch (FileNotFoundException FileNotFoundExc)
			{
				sbResMsg.Append(FileNotFoundExc.Message);
			}
			catch (SerializationException SerializeExc)
			{
				sbResMsg.Append(SerializeExc.Message);
			}
			catch (IOException IOExc)
			{
				sbResMsg.Append(IOExc.Message);
			}
			catch (NotSupportedException NotSupExc)
			{
				sbResMsg.Append(NotSupExc.Message);
			}
			catch (UnauthorizedAccessException UnauthAccessExc)
			{
				sbResMsg.Append(UnauthAccessExc.Message);
			}
			// StateSaved is cleared first and set to true only on a successful write.
			return StateSaved;
		}

		/// <summary>
		/// Writes the same nine names that the deserializing constructor reads. Renaming one on a
		/// single side makes every later load fall back to defaults. The index and flag values come
		/// from their fields, bypassing the getters.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			if (info == null)
			{
				this.Init();
				return;
			}
			try
			{
				info.AddValue("IsEnabledImportFromWebcamApp", m_bIsEnabledImportFromWebcamApp);
				info.AddValue("WebcamAppFolder", WebcamAppFolder);
				info.AddValue("WebcamAppLaunchCommand", WebcamAppLaunchCommand);
				info.AddValue("WebcamAppLaunchCommandArgs", WebcamAppLaunchCommandArgs);
				info.AddValue("FileWatcherFilterSelectedIndex", FileWatcherFilterSelectedIndex);
				info.AddValue("FileWatcherFilter", FileWatcherFilter);
				info.AddValue("CameraDeviceSelectedIndex", m_iCameraDeviceSelectedIndex);
				info.AddValue("CameraResolutionSelectedIndex", m_iCameraResolutionSelectedIndex);
				info.AddValue("EffettiSonoriON", m_bEffettiSonoriON);
			}
			catch (SerializationException)
			{
				this.Init();
			}
			catch (ArgumentNullException)
			{
				this.Init();
			}
		}

#endregion

	}
}
