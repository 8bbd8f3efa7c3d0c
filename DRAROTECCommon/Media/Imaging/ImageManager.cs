using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace DRAROTEC.Media.Imaging
{
	/// <summary>
	/// Decodifica, miniature e salvataggio su file delle immagini.
	/// Gli errori di decodifica (formato non supportato o non valido, argomenti non validi, errori
	/// di lettura) arrivano al chiamante come ImageManagerException, con un testo per l'utente che
	/// contiene il segnaposto del primo parametro.
	/// </summary>
	public static class ImageManager
	{
		#region Costanti
		/// <summary>
		/// Segnaposto del primo parametro nei testi per l'utente: è il valore di
		/// APPSTR_PLACEHOLDER_PARAM1 nelle risorse di DRAROTEC.Touch.Resources, che i chiamanti
		/// sostituiscono (ad esempio con "Operatore", o con "").
		/// </summary>
		private const string PLACEHOLDER_PARAM1 = "#PARAM1#";

		private const string USRMSG_DECODE_FAILED = "Immagine " + PLACEHOLDER_PARAM1 + " non leggibile: formato non valido o non supportato.";
		private const string USRMSG_UNKNOWN_FORMAT = "Immagine " + PLACEHOLDER_PARAM1 + " non salvata: formato non riconosciuto.";
		private const string USRMSG_ENCODE_FAILED = "Immagine " + PLACEHOLDER_PARAM1 + " non salvata: conversione in JPEG non riuscita.";

		/// <summary>
		/// Byte letti dall'inizio di un'immagine codificata per riconoscerne il formato.
		/// </summary>
		private const int HEADER_SIZE = 8;
		#endregion

		#region Creazione delle bitmap
		/// <summary>
		/// Carica la bitmap da un URI (pack://application:,,,/... di una risorsa, o un percorso di
		/// file) a grandezza piena, senza congelarla e usando la cache delle immagini di WPF.
		/// Un URI pack richiede che lo schema pack sia registrato, come avviene in un'applicazione WPF.
		/// </summary>
		public static BitmapSource CreateBitmapSource(string sUriPackString)
		{
			return CreateBitmapSource(sUriPackString, 0, false, false);
		}

		/// <summary>
		/// Carica la bitmap da un URI (pack://application:,,,/... di una risorsa, o un percorso di
		/// file). Il file viene letto subito per intero e non resta aperto.
		/// </summary>
		/// <param name="sUriPackString">URI dell'immagine.</param>
		/// <param name="iDecodePixelWidth">Larghezza in pixel a cui decodificare, con l'altezza in
		/// proporzione; 0 per la grandezza originale.</param>
		/// <param name="bFreeze">Congela la bitmap, che diventa immutabile e usabile da ogni thread.</param>
		/// <param name="bIgnoreImageCache">Rilegge l'immagine invece di riprenderla dalla cache di WPF.</param>
		public static BitmapSource CreateBitmapSource(string sUriPackString, int iDecodePixelWidth, bool bFreeze, bool bIgnoreImageCache)
		{
			const string sMethodName = "ImageManager.CreateBitmapSource";
			try
			{
				BitmapImage bmp = new BitmapImage();
				bmp.BeginInit();
				bmp.UriSource = new Uri(sUriPackString, UriKind.RelativeOrAbsolute);
				bmp.CacheOption = BitmapCacheOption.OnLoad;
				if (iDecodePixelWidth > 0)
					bmp.DecodePixelWidth = iDecodePixelWidth;
				if (bIgnoreImageCache)
					bmp.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
				bmp.EndInit();

				if (bFreeze)
					bmp.Freeze();

				return bmp;
			}
			catch (UriFormatException exc)
			{
				throw DecodeFailed(sMethodName, sUriPackString, exc);
			}
			catch (Exception exc) when (IsDecodeError(exc))
			{
				throw DecodeFailed(sMethodName, sUriPackString, exc);
			}
		}

		/// <summary>
		/// Decodifica un'immagine codificata (i byte di un file JPEG, PNG, BMP, GIF o TIFF, come
		/// salvati in database) a grandezza piena. La bitmap è congelata, quindi usabile da ogni thread.
		/// </summary>
		public static BitmapSource CreateBitmapSource(byte[] imageBytes)
		{
			const string sMethodName = "ImageManager.CreateBitmapSource";
			if (imageBytes == null || imageBytes.Length == 0)
				throw new ImageManagerException(USRMSG_DECODE_FAILED, sMethodName, "Nessun dato immagine.", string.Empty, null);

			try
			{
				using (MemoryStream ms = new MemoryStream(imageBytes, false))
				{
					return DecodeStream(ms, 0, 0);
				}
			}
			catch (Exception exc) when (IsDecodeError(exc))
			{
				throw DecodeFailed(sMethodName, string.Empty, exc);
			}
		}
		#endregion

		#region Miniature
		/// <summary>
		/// Miniatura di un'immagine codificata: il lato maggiore viene ridotto a iSize pixel, l'altro
		/// in proporzione; un'immagine già più piccola resta com'è. La bitmap è congelata.
		/// </summary>
		public static BitmapSource GetThumbnail(byte[] imageBytes, int iSize)
		{
			const string sMethodName = "ImageManager.GetThumbnail";
			if (imageBytes == null || imageBytes.Length == 0)
				throw new ImageManagerException(USRMSG_DECODE_FAILED, sMethodName, "Nessun dato immagine.", string.Empty, null);

			try
			{
				using (MemoryStream ms = new MemoryStream(imageBytes, false))
				{
					return DecodeThumbnail(ms, iSize);
				}
			}
			catch (Exception exc) when (IsDecodeError(exc))
			{
				throw DecodeFailed(sMethodName, string.Empty, exc);
			}
		}

		/// <summary>
		/// Come GetThumbnail(byte[], int), leggendo l'immagine codificata da imageStream dalla
		/// posizione corrente alla fine (ad esempio DbDataReader.GetStream di una colonna immagine).
		/// Il flusso non viene chiuso. Anche un errore di lettura del flusso diventa ImageManagerException.
		/// </summary>
		public static BitmapSource GetThumbnail(Stream imageStream, int iSize)
		{
			const string sMethodName = "ImageManager.GetThumbnail";
			try
			{
				if (imageStream == null)
					throw new ArgumentNullException("imageStream");

				using (MemoryStream ms = new MemoryStream())
				{
					imageStream.CopyTo(ms);
					if (ms.Length == 0)
						throw new ImageManagerException(USRMSG_DECODE_FAILED, sMethodName, "Nessun dato immagine.", string.Empty, null);

					ms.Position = 0;
					return DecodeThumbnail(ms, iSize);
				}
			}
			catch (Exception exc) when (IsDecodeError(exc))
			{
				throw DecodeFailed(sMethodName, string.Empty, exc);
			}
		}
		#endregion

		#region Salvataggio su file
		/// <summary>
		/// Scrive l'immagine codificata così com'è, senza ricodificarla, nel file
		/// sFullPathFileNameWithoutExtension più l'estensione del formato riconosciuto dai primi
		/// byte (.jpg, .png, .bmp, .gif, .tif). Un file con lo stesso nome viene sovrascritto.
		/// Il flusso viene prima riportato all'inizio, se lo consente, e resta alla fine.
		/// Un formato non riconosciuto dà ImageManagerException e nessun file; gli errori di
		/// scrittura (cartella inesistente, accesso negato, ...) arrivano come sono.
		/// </summary>
		public static void ToFile(Stream imageStream, string sFullPathFileNameWithoutExtension)
		{
			const string sMethodName = "ImageManager.ToFile";
			if (imageStream == null)
				throw new ArgumentNullException("imageStream");
			if (sFullPathFileNameWithoutExtension == null)
				throw new ArgumentNullException("sFullPathFileNameWithoutExtension");

			if (imageStream.CanSeek)
				imageStream.Position = 0;

			byte[] header = new byte[HEADER_SIZE];
			int iHeaderLen = 0;
			int iRead;
			while (iHeaderLen < HEADER_SIZE && (iRead = imageStream.Read(header, iHeaderLen, HEADER_SIZE - iHeaderLen)) > 0)
			{
				iHeaderLen += iRead;
			}

			string sExtension = GetImageFileExtension(header, iHeaderLen);
			if (sExtension == null)
				throw new ImageManagerException(USRMSG_UNKNOWN_FORMAT, sMethodName, "I primi byte non sono di un'immagine JPEG, PNG, BMP, GIF o TIFF.", sFullPathFileNameWithoutExtension, null);

			// I byte già letti per riconoscere il formato si scrivono per primi, così funziona anche
			// con un flusso che non si può riavvolgere.
			using (FileStream fs = new FileStream(sFullPathFileNameWithoutExtension + sExtension, FileMode.Create, FileAccess.Write))
			{
				fs.Write(header, 0, iHeaderLen);
				imageStream.CopyTo(fs);
			}
		}

		/// <summary>
		/// Codifica la bitmap in JPEG e la scrive nel file sFullPathFileNameWithoutExtension + ".jpg",
		/// sovrascrivendo un file con lo stesso nome. Un errore di codifica dà ImageManagerException
		/// e nessun file; gli errori di scrittura arrivano come sono.
		/// </summary>
		public static void ToFile(BitmapSource image, string sFullPathFileNameWithoutExtension)
		{
			const string sMethodName = "ImageManager.ToFile";
			if (sFullPathFileNameWithoutExtension == null)
				throw new ArgumentNullException("sFullPathFileNameWithoutExtension");

			byte[] jpegBytes;
			try
			{
				JpegBitmapEncoder encoder = new JpegBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(image));
				using (MemoryStream ms = new MemoryStream())
				{
					encoder.Save(ms);
					jpegBytes = ms.ToArray();
				}
			}
			catch (Exception exc) when (IsDecodeError(exc))
			{
				// Comprende la bitmap null e la lettura dei pixel di una bitmap non ancora decodificata.
				throw EncodeFailed(sMethodName, sFullPathFileNameWithoutExtension, exc);
			}

			File.WriteAllBytes(sFullPathFileNameWithoutExtension + ".jpg", jpegBytes);
		}
		#endregion

		#region Metodi privati
		/// <summary>
		/// Decodifica l'immagine da ms (che può essere chiuso subito dopo) e congela la bitmap.
		/// Con iDecodeWidth o iDecodeHeight maggiori di 0 decodifica a quella misura, l'altra in proporzione.
		/// </summary>
		private static BitmapSource DecodeStream(MemoryStream ms, int iDecodeWidth, int iDecodeHeight)
		{
			BitmapImage bmp = new BitmapImage();
			bmp.BeginInit();
			bmp.CacheOption = BitmapCacheOption.OnLoad;
			bmp.StreamSource = ms;
			if (iDecodeWidth > 0)
				bmp.DecodePixelWidth = iDecodeWidth;
			if (iDecodeHeight > 0)
				bmp.DecodePixelHeight = iDecodeHeight;
			bmp.EndInit();
			bmp.Freeze();
			return bmp;
		}

		/// <summary>
		/// Legge le dimensioni dalla prima immagine di ms, poi la decodifica col lato maggiore
		/// ridotto a iSize, se lo supera.
		/// </summary>
		private static BitmapSource DecodeThumbnail(MemoryStream ms, int iSize)
		{
			// DelayCreation legge solo l'intestazione, quanto basta per le dimensioni.
			BitmapDecoder decoder = BitmapDecoder.Create(ms, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
			BitmapFrame frame = decoder.Frames[0];
			int iWidth = frame.PixelWidth;
			int iHeight = frame.PixelHeight;

			int iDecodeWidth = 0;
			int iDecodeHeight = 0;
			if (iSize > 0 && (iWidth > iSize || iHeight > iSize))
			{
				if (iWidth >= iHeight)
					iDecodeWidth = iSize;
				else
					iDecodeHeight = iSize;
			}

			ms.Position = 0;
			return DecodeStream(ms, iDecodeWidth, iDecodeHeight);
		}

		/// <summary>
		/// Estensione del file secondo la firma iniziale dell'immagine; null se non è riconosciuta.
		/// </summary>
		private static string GetImageFileExtension(byte[] header, int iLen)
		{
			// JPEG: FF D8 FF
			if (iLen >= 3 && header[0] == 0xFF && header[1] == 0xD8 && header[2] == 0xFF)
				return ".jpg";
			// PNG: 89 'P' 'N' 'G' 0D 0A 1A 0A
			if (iLen >= 8 && header[0] == 0x89 && header[1] == 0x50 && header[2] == 0x4E && header[3] == 0x47
				&& header[4] == 0x0D && header[5] == 0x0A && header[6] == 0x1A && header[7] == 0x0A)
				return ".png";
			// GIF: "GIF87a" o "GIF89a"
			if (iLen >= 6 && header[0] == 'G' && header[1] == 'I' && header[2] == 'F' && header[3] == '8'
				&& (header[4] == '7' || header[4] == '9') && header[5] == 'a')
				return ".gif";
			// TIFF: "II" 2A 00 (little endian) o "MM" 00 2A (big endian)
			if (iLen >= 4 && ((header[0] == 'I' && header[1] == 'I' && header[2] == 0x2A && header[3] == 0x00)
				|| (header[0] == 'M' && header[1] == 'M' && header[2] == 0x00 && header[3] == 0x2A)))
				return ".tif";
			// BMP: "BM"
			if (iLen >= 2 && header[0] == 'B' && header[1] == 'M')
				return ".bmp";
			return null;
		}

		/// <summary>
		/// Errori di WPF nel decodificare o codificare un'immagine (formato, dati o flusso non validi).
		/// </summary>
		private static bool IsDecodeError(Exception exc)
		{
			return exc is FileFormatException || exc is NotSupportedException || exc is ArgumentException || exc is IOException;
		}

		private static ImageManagerException DecodeFailed(string sMethodName, string sFileName, Exception inner)
		{
			return new ImageManagerException(USRMSG_DECODE_FAILED, sMethodName, inner.Message, sFileName, inner);
		}

		private static ImageManagerException EncodeFailed(string sMethodName, string sFileName, Exception inner)
		{
			return new ImageManagerException(USRMSG_ENCODE_FAILED, sMethodName, inner.Message, sFileName, inner);
		}
		#endregion
	}
}
