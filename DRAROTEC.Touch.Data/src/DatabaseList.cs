/*
 * A bindable collection of DatabaseInfo entries; the string constructor seeds it with one entry
 * carrying that name.
 */
using System.Collections.ObjectModel;
using DRAROTEC.Common.Sys;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	public class DatabaseList : ObservableCollection<DatabaseInfo>
	{
		public DatabaseList() { }

		public DatabaseList(string strDbName) : base()
		{
			DatabaseInfo item = new DatabaseInfo();
			item.Nome =strDbName;
			this.Add(item);
		}
	}
}
