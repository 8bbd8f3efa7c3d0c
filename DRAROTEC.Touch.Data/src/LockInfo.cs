/*
 * Holds the details of one database lock row (host, program, start time, database and cursor
 * name), which GetData fills from a data reader, and turns them into user-facing messages. The
 * IsLocked properties classify the lock by looking for cliente, veicolo or pratica in the cursor
 * name. GetEntityLockedDescr uses those properties to pick the matching resource text.
 * GetLockInfoHtmlText and GetLockInfoText render host, program and start time either as HTML with
 * colored labels or as plain text.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using DRAROTEC.Common.Sys;
using DRAROTEC.Touch.Managers;
using DRAROTEC.Windows;
using DRAROTEC.Data;
using DRAROTEC.Touch.Data;

namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    public class LockInfo
	{
        #region Properties
        private string m_sHostName;
        public string HostName
        {
            get { return m_sHostName; }
            set { m_sHostName = value; }
        }

        private string m_sProgramName;
        public string ProgramName
        {
            get { return m_sProgramName; }
            set { m_sProgramName = value; }
        }

        private System.Nullable<DateTime> m_dtCreationTime;
        public System.Nullable<DateTime> CreationTime
        {
            get { return m_dtCreationTime; }
            set { m_dtCreationTime = value; }
        }

        private string m_sDbName;
        public string DatabaseName
        {
            get { return m_sDbName; }
            set { m_sDbName = value; }
        }

        private string m_sCursorName;
        public string CursorName
        {
            get { return m_sCursorName; }
            set { m_sCursorName = value; }
        }

        /// <summary>
        /// CursorName is not set by the constructor, so it must be filled, normally by GetData,
        /// before these properties are read, because a null name makes Contains throw. The match is
        /// case-sensitive, so "Cliente" does not count.
        /// </summary>
        public bool IsLockedCliente
        {
            get
            {
                return this.CursorName.Contains("cliente");
            }
        }

        public bool IsLockedVeicolo
        {
            get
            {
                return this.CursorName.Contains("veicolo");
            }
        }

        public bool IsLockedPratica
        {
            get
            {
                return this.CursorName.Contains("pratica");
            }
        }
        #endregion

        public LockInfo()
        {
            m_sHostName = String.Empty;
            m_sProgramName = String.Empty;
            m_dtCreationTime = null;
        }

        /// <summary>
        /// Reads each column by name from the reader's current row, so the reader must already be
        /// positioned on a row carrying these five columns; null is passed as the typed fallback
        /// for each.
        /// </summary>
        public void GetData(DbDataReader DATAREADER, StringBuilder sbRes)
		{
            
			//LOCK DETAILS
			this.HostName		= DATAREADER.GetColumnValue("host_name", (string) null);
			this.ProgramName	= DATAREADER.GetColumnValue("program_name", (string) null);
			this.CreationTime	= DATAREADER.GetColumnValue("creation_time", (System.Nullable<DateTime>) null);
			this.DatabaseName	= DATAREADER.GetColumnValue("database_name", (string) null);
			this.CursorName		= DATAREADER.GetColumnValue("cursor_name", (string) null);

		}

        public string GetLockInfoHtmlText(string sInfoLabelColor = "", string sInfoTextColor = "")
		{
            // Empty color arguments, including the parameter defaults, fall back to the default
            // text color resource.
            if (sInfoLabelColor.IsEmpty())
            {
                sInfoLabelColor = Resources.APPSTR_DEFAULT_TEXT_COLOR;
            }
            if (sInfoTextColor.IsEmpty())
            {
                sInfoTextColor = Resources.APPSTR_DEFAULT_TEXT_COLOR;
            }

            //Spiegazione INFORMATIVA
            return String.Format(@"
					<br/>Informazioni utili ad identificare chi ora ha in uso i dati:
					<br/>{0}&emsp;: {1}
					<br/>{2}: {3}
					<br/>{4}&emsp;: {5}"
                , "Computer".ToHTMLColoredLabel(sInfoLabelColor)
                , this.HostName.ToHTMLColoredLabel(sInfoTextColor)
                , "Programma".ToHTMLColoredLabel(sInfoLabelColor)
                , this.ProgramName.ToHTMLColoredLabel(sInfoTextColor)
                , "In uso dal".ToHTMLColoredLabel(sInfoLabelColor)
                , this.CreationTime.ToShortDateAndShortTimeString(true).ToHTMLColoredLabel(sInfoTextColor)
            );
		}

        /// <summary>
        /// Plain-text counterpart of the HTML version without colors; the padding after the labels
        /// roughly lines up the colons.
        /// </summary>
        public string GetLockInfoText()
		{

            //Spiegazione INFORMATIVA
            return String.Format(@"
Informazioni utili ad identificare chi ora ha in uso i dati:
Computer  : {0}
Programma: {1}
In uso dal  : {2}"
                , this.HostName
                , this.ProgramName
                , this.CreationTime.ToShortDateAndShortTimeString(true)
            );
		}

        public string GetEntityLockedDescr()
		{

			// The checks run in sequence and later matches overwrite earlier ones, so cliente
			// outranks veicolo, which outranks pratica. A cursor name containing both "veicolo"
			// and "cliente" yields the cliente text. If no word matches, the result stays an empty
			// string.
			string sRes = string.Empty;

			if( this.IsLockedPratica )
			{
				sRes = Resources.USRMSGTXT_PRATICA;
			}

			if( this.IsLockedVeicolo )
			{
				sRes = Resources.USRMSGTXT_VEICOLO;
			}

			if( this.IsLockedCliente )
			{
				sRes = Resources.USRMSGTXT_CLIENTE;
			}

			return sRes;

		}
    }
}
