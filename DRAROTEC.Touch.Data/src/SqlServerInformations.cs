/*
 * Reads edition and version details of the connected SQL Server instance. GetVersionInfoQuery
 * supplies a one-row SELECT of SERVERPROPERTY values, and GetData copies that row from a reader
 * into the properties. The column aliases in the query are the names GetData looks up, so renaming
 * one side alone breaks the mapping.
 */
using System;
using System.Data.SqlClient;
using DRAROTEC.Data;
using DRAROTEC.Touch.Managers;

namespace DRAROTEC.Touch.Data
{
    public class SqlServerInformations
	{
		#region Properties
		private long m_editionId;
			/// <summary>
			/// INT = DBMS EDITION CODE
			/// </summary>
			public long EditionId
			{
				get { return m_editionId; }
				set { m_editionId = value; }
		}

		private int m_engineEdition;
			/// <summary>
			/// INT = SQLSERVER ENGINE EDITION
			/// </summary>
			public int EngineEdition
			{
				get { return m_engineEdition; }
				set { m_engineEdition = value; }
		}

		private string m_majorVersion;
		/// <summary>
		/// STR = MAJOR VERSION OF DB INSTANCE RUNNING
		/// </summary>
		public string MajorVersion
		{
			get { return m_majorVersion; }
			set { m_majorVersion = value; }
		}

		private string m_minorVersion;
		/// <summary>
		/// STR = MINOR VERSION OF DB INSTANCE RUNNING
		/// </summary>
		public string MinorVersion
		{
			get { return m_minorVersion; }
			set { m_minorVersion = value; }
		}

		private string m_version;
		/// <summary>
		/// STR = FULL VERSION OF DB INSTANCE RUNNING
		/// </summary>
		public string Version
		{
			get { return m_version; }
			set { m_version = value; }
		}
		#endregion

		public SqlServerInformations()
		{
			// Only the numeric properties are preset to 0; the version strings stay null until
			// GetData runs.
			this.m_editionId	= 0;
			this.m_engineEdition= 0;
		}

		public string GetVersionInfoQuery()
		{

			return @"
				SELECT 
					  SERVERPROPERTY('EditionId') AS EditionId
					, SERVERPROPERTY('EngineEdition') AS EngineEdition
					, SERVERPROPERTY('ProductMajorVersion') AS ProductMajorVersion
					, SERVERPROPERTY('ProductMinorVersion') AS ProductMinorVersion
					, SERVERPROPERTY('ProductVersion') AS ProductVersion
				";

		}

		public void GetData(SqlDataReader DATAREADER)
		{
			// EditionId is read as a 64-bit value and EngineEdition as an int, matching the
			// fallback values passed. The reader must already be on the query's single row.
			this.EditionId		= DATAREADER.GetColumnValue("EditionId", (long) 0);
			this.EngineEdition	= DATAREADER.GetColumnValue("EngineEdition", 0);
			this.MajorVersion	= DATAREADER.GetColumnValue("ProductMajorVersion", (string) null);
			this.MinorVersion	= DATAREADER.GetColumnValue("ProductMinorVersion", (string) null);
			this.Version		= DATAREADER.GetColumnValue("ProductVersion", (string) null);
		}

	}
}
