/*
 * Represents a vehicle's customer as a touch item, optionally setting the customer avatar as its
 * image when constructed.
 */
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Cliente di un veicolo.
	/// </summary>
	public class Cliente2 : TouchItemBase
	{
		public Cliente2(bool bLoadImage)
		{
			// The avatar bitmap is created only when bLoadImage is true.
			if (bLoadImage)
				LoadImage();
		}

		private void LoadImage()
		{
			ItemImageSource = ImageManager.CreateBitmapSource(DRAROTEC.Touch.Resources.Properties.Resources.APPSTR_URIPACK_AVATAR_CLI);
		}
	}
}
