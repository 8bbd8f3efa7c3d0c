/*
 * Extends ItemBase with an image that raises PropertyChanged when replaced, color strings in WPF
 * sc# notation, and two overridable hooks for loading from a database. SqlLoadQuery supplies the
 * query text and GetData reads one reader row; here they return an empty query and false.
 */
using System.Text;
using System.Windows.Media.Imaging;
using DRAROTEC.Common.Sys;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	public class TouchItemBase : ItemBase
	{
		public const string ASSENTE_SCRGB_COLOR_STRING = "sc#1, 0.35, 0.35, 0.35";
		public const string OCCUPATO_SCRGB_COLOR_STRING = "sc#1, 1, 0, 0";
		public const string OREAZI_SCRGB_COLOR_STRING = "sc#1, 1, 0.27, 0";
		public const string LIBERO_SCRGB_COLOR_STRING = "sc#1, 0.00946, 0.5062, 0";

		/// <summary>
		/// Write-only. This property builds the image from a URI string, or clears it on null, by
		/// writing the field directly, so no PropertyChanged is raised.
		/// </summary>
		public string CreateImageSourceFromUriPackString
		{
			set
			{
				if (value == null)
				{
					m_imgSource = null;
					return;
				}

				this.m_imgSource = ImageManager.CreateBitmapSource(value);
			}
		}

		private BitmapSource m_imgSource;
		public BitmapSource ItemImageSource
		{
			get
			{
				return m_imgSource;
			}
			set
			{
				// Only a different reference raises the notification.
				if (this.m_imgSource != value)
				{
					m_imgSource = value;
					OnPropertyChanged("ItemImageSource");
				}
			}
		}

		public virtual string SqlLoadQuery
		{
			get { return string.Empty; }
		}

		public virtual bool GetData(System.Data.Common.DbDataReader DATAREADER, StringBuilder sbRes)
		{
			return false;
		}
	}
}
