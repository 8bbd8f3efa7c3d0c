namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Database elencato in DatabaseList.
	/// </summary>
	public class DatabaseInfo
	{
		public string Nome { get; set; }
	}
}
