/*
 * Holds one body-shop row from the carrozzerie table. GetLoadQuery supplies the SELECT, and
 * GetData is then called for each row of the resulting reader. GetData fills the code, name, tax
 * code and VAT number, then clears IsModified.
 */
using System;
using System.Data.Common;
using DRAROTEC.Data;

using DRAROTEC.Windows;

namespace DRAROTEC.Touch.Data
{
	#region TABELLA carrozzerie
	//-----------------------------------------------------------------------------
	public class Carrozzeria : TouchItemBase
	{
		#region Private vars
		// 
		private Int32 car_cod;
		private string car_nome;
		private string car_pi;
		private string car_cod_fisc;
		#endregion PRIVATE VARS

		#region Constructor
		public Carrozzeria() 
		{
			// Starts the three string fields as empty rather than null; the numeric code keeps its
			// default of 0.
			Init();
		}
		#endregion COSTRUCTOR

		#region ACCESSOR

		public Int32 CarCod
		{
			get
			{
				return car_cod;
			}
			set
			{
				if (car_cod != value)
				{
					car_cod = value;
				}
			}
		}
		public string Nome
		{
			get
			{
				return car_nome;
			}
			set
			{
				if (car_nome != value)
				{
					car_nome = value;
				}
			}
		}
		public string CodiceFiscale
		{
			get
			{
				return car_cod_fisc;
			}
			set
			{
				if (car_cod_fisc != value)
				{
					// Only this setter and the PartitaIva setter flag the item as modified;
					// changes to CarCod or Nome leave IsModified as it was.
					IsModified = true;
					car_cod_fisc = value;
				}
			}
		}
		public string PartitaIva
		{
			get
			{
				return car_pi;
			}
			set
			{
				if (car_pi != value)
				{
					IsModified = true;
					car_pi = value;
				}
			}
		}
		#endregion ACCESSOR

		#region Private methods
		/// <summary>
		/// Inits this object.
		/// </summary>
		private void Init()
		{
			car_nome = string.Empty;
			car_cod_fisc = string.Empty;
			car_pi = string.Empty;
		}
		#endregion Private methods

		#region Private QUERY METHODS
		/// <summary>
		/// Gets the load query.
		/// </summary>
		/// <returns>load SQL query</returns>
		public static string GetLoadQuery()
		{
			// Returns every column, and GetData picks out the four it needs by name; the WHERE
			// clause limits rows to car_azienda = 1.
			return @"
				SELECT * 
					FROM carrozzerie
					WHERE car_azienda = 1
				";
		}
		#endregion QUERY METHODS

		#region Public METHODS
		/// <summary>
		/// Reads the values from the data reader.
		/// </summary>
		/// <param name="DATAREADER"></param>
		public void GetData(DbDataReader DATAREADER)
		{
			//
			CarCod = DATAREADER.GetColumnValue<Int32>("car_cod");
			Nome = DATAREADER.GetColumnValue<string>("car_nome");
			CodiceFiscale = DATAREADER.GetColumnValue<string>("car_cod_fisc");
            PartitaIva = DATAREADER.GetColumnValue<string>("car_pi");

			// Must run last, because the CodiceFiscale and PartitaIva setters above set IsModified
			// when the loaded value differs, so a freshly loaded row would otherwise look edited.
			IsModified = false;
		}
		#endregion Public METHODS

	}
	#endregion TABELLA carrozzerie
}
