using System;
using System.IO;
using System.Windows.Media.Imaging;
using DRAROTEC.Data;

namespace DRAROTEC.Media.Imaging
{
	/// <summary>
	/// Immagine con i suoi metadati: provenienza (WIA o file system), data di acquisizione,
	/// dimensioni, risoluzione, orientamento EXIF, e la bitmap con la sua miniatura.
	/// Il costruttore non nomina tipi WPF, così un oggetto derivato si crea anche senza WPF:
	/// li nominano solo le proprietà delle bitmap.
	/// </summary>
	public class ImageData : ItemBase
	{
		#region Variabili di classe
		/// <summary>
		/// Immagine ancora codificata (i byte del file), non decodificata.
		/// </summary>
		protected MemoryStream m_ImageStream;

		private BitmapSource m_ImageSource;
		private BitmapSource m_ImageThumbnail;
		#endregion

		#region Proprietà
		/// <summary>
		/// Immagine codificata, se caricata così; null altrimenti. La posizione è quella lasciata da
		/// chi l'ha scritta: chi la legge la riporta all'inizio.
		/// </summary>
		public MemoryStream ImageStream
		{
			get { return m_ImageStream; }
		}

		/// <summary>
		/// Identificativo dell'elemento WIA (scanner o fotocamera) da cui viene l'immagine.
		/// </summary>
		public string WIAItemID { get; set; }

		/// <summary>
		/// Nome completo dell'elemento di origine (il percorso del file, per un'immagine da disco).
		/// </summary>
		public string FullItemName { get; set; }

		/// <summary>
		/// Data e ora di acquisizione (EXIF), se nota.
		/// </summary>
		public DateTime? DateTimeTaken { get; set; }

		public int PixelHeight { get; set; }

		public int PixelWidth { get; set; }

		public int BitsPerPixel { get; set; }

		/// <summary>
		/// Risoluzione in punti per pollice.
		/// </summary>
		public double DPI { get; set; }

		/// <summary>
		/// Valore del tag EXIF Orientation (1 = normale, da 1 a 8); 0 se assente.
		/// </summary>
		public int EXIFOrientation { get; set; }

		/// <summary>
		/// Pagina di un TIFF a più pagine da cui viene l'immagine (0 = prima).
		/// </summary>
		public int TiffPageNumber { get; set; }

		/// <summary>
		/// Vero per un'immagine letta da un file su disco, invece che da database o da WIA.
		/// </summary>
		public bool IsLoadedFromFileSystem { get; set; }

		/// <summary>
		/// Miniatura dell'immagine. Notifica il cambio, così la vista si aggiorna quando arriva.
		/// </summary>
		public BitmapSource ImageThumbnail
		{
			get { return m_ImageThumbnail; }
			set
			{
				if (m_ImageThumbnail != value)
				{
					m_ImageThumbnail = value;
					OnPropertyChanged("ImageThumbnail");
				}
			}
		}

		/// <summary>
		/// Immagine decodificata. Notifica il cambio, così la vista si aggiorna quando arriva.
		/// </summary>
		public BitmapSource ImageSource
		{
			get { return m_ImageSource; }
			set
			{
				if (m_ImageSource != value)
				{
					m_ImageSource = value;
					OnPropertyChanged("ImageSource");
				}
			}
		}
		#endregion
	}
}
