/*
 * Builds observable lists of TouchItemBase entries for binding. The SmaltoTypes constructor adds
 * five fixed entries in a set order, each with the enum name as description and the enum value as
 * Tag. The array constructors add one entry per array element, with the element as description and
 * an image on each.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using DRAROTEC.Common.Sys;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	public class ItemBaseList : ObservableCollection<TouchItemBase>
	{
		public ItemBaseList()
			: base()
		{ }

		public ItemBaseList(SmaltoTypes TipiSmalto)
			: base()
		{
			TouchItemBase item_1 = new TouchItemBase();
			item_1.ItemDescr = SmaltoTypes.Monostrato.ToString();
			item_1.Tag = SmaltoTypes.Monostrato;
			this.Add(item_1);

			TouchItemBase item_2 = new TouchItemBase();
			item_2.ItemDescr = SmaltoTypes.DoppioStrato.ToString();
			item_2.Tag = SmaltoTypes.DoppioStrato;
			this.Add(item_2);

			TouchItemBase item_3 = new TouchItemBase();
			item_3.ItemDescr = SmaltoTypes.Metallescente.ToString();
			item_3.Tag = SmaltoTypes.Metallescente;
			this.Add(item_3);

			TouchItemBase item_4 = new TouchItemBase();
			item_4.ItemDescr = SmaltoTypes.Micalizzato.ToString();
			item_4.Tag = SmaltoTypes.Micalizzato;
			this.Add(item_4);

			TouchItemBase item_5 = new TouchItemBase();
			item_5.ItemDescr = SmaltoTypes.Perlato.ToString();
			item_5.Tag = SmaltoTypes.Perlato;
			this.Add(item_5);
		}

		public ItemBaseList(System.Array STRINGHE, BitmapSource bmpsrcItem)
			: base()
		{
			// foreach casts each element to string, so an array holding a non-string element
			// throws InvalidCastException partway through the filling.
			foreach (string str in STRINGHE)
			{
				TouchItemBase item = new TouchItemBase();
				item.ItemDescr = str;
				// Every item gets the same BitmapSource instance.
				item.ItemImageSource = bmpsrcItem;
				this.Add(item);
			}
		}

		public ItemBaseList(System.Array STRINGHE, string strItemImageUriString)
			: base()
		{
			foreach (string str in STRINGHE)
			{
				TouchItemBase item = new TouchItemBase();
				item.ItemDescr = str;
				// Unlike the overload above, a new bitmap is created from the same URI for each
				// item.
				item.ItemImageSource = ImageManager.CreateBitmapSource(strItemImageUriString);
				this.Add(item);
			}
		}
	}
}
