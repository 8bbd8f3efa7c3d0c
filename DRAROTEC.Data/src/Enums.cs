/*
 * Declares three enumerations with fixed numeric values, two of which state their underlying type
 * explicitly as int and byte.
 */
using System.Data.Odbc;


namespace DRAROTEC.Data
{
	public enum DataSourceTypes : int
	{
		NonSpecificato = 0,
		SqlSmalldatetime = 1,
		SqlDatetime = 2,
		SqlNullableSmalldatetime = 3,
		SqlNullableDatetime = 4,
		DotNetDateTime = 5,
		DotNetUInt32 = 6,
		DotNetInt32 = 7
	}

	public enum ItemOnOffTypes : byte
	{
		OFF = 0,
		ON = 1
	}

	public enum Smalto
	{
		Nessuno = 0,
		Monostrato = 1,
		/// <summary>
		/// The values from here on are implicit and count up from Monostrato, so Riservato1 is 2
		/// and Perlato is 7.
		/// </summary>
		Riservato1,
		DoppioStrato,
		Riservato2,
		Metallescente,
		Micalizzato,
		Perlato
	}

}
