/*
 * Reparto is one department row with change tracking: its descriptive setters flag IsModified only
 * on a real change. GetData fills it from a DbDataReader by column name, and the Get…Cmd methods
 * turn it back into SQL text. GetWriteRowSqlCmd picks INSERT or UPDATE from the stored code.
 * RepartoPerTipologiaLav links a department to a work type with an order position and an optional
 * next department. It wraps a Reparto, shares that Reparto's image and forwards HaCorrispondenze
 * to it. RepartiPerTipologiaLav is the observable collection of such links.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using DRAROTEC.Common.Sys;
using DRAROTEC.Media.Imaging;
using DRAROTEC.Data;
using DRAROTEC.Touch.Resources;

namespace DRAROTEC.Touch.Data
{
    #region class Reparto
    public class Reparto : TouchItemBase
    {
        /// <summary>
        /// These mirror the reparti columns; rep_cod 0 means the row has not been stored yet, which
        /// is how GetWriteRowSqlCmd chooses between INSERT and UPDATE.
        /// </summary>
        int     rep_cod                     { get; set; }
        string  rep_descr                   { get; set; }
        bool    rep_is_default              { get; set; }
        //
        bool                m_bHaCorrispondenze             { get; set; }
        CCorrIdList         m_TerminaliPerReparto           { get; set; }
        /// <summary>
        /// Position of this department in a work-type sequence, filled from rep_order_number when
        /// the query returns that column.
        /// </summary>
        byte                m_byRepOrderNumber              { get; set; }
        //
        #region Constructor
        public Reparto() { }

        /// <summary>
        /// With bLoadImage false no bitmap is created and ItemImageSource is left unset. The
        /// parameterless constructor skips all of these defaults, so m_TerminaliPerReparto stays
        /// null there.
        /// </summary>
        public Reparto(bool bLoadImage)
        {
            IsItemDeletable = true;
            m_bHaCorrispondenze = false;
            m_TerminaliPerReparto = new CCorrIdList();
            //
            rep_cod = 0;
            rep_descr = "";
            rep_is_default = false;
            if (bLoadImage)
            {
                ItemImageSource = ImageManager.CreateBitmapSource(Resources.Properties.Resources.APPSTR_URIPACK_REPARTI, 0, false, false);
            }
            m_byRepOrderNumber = 0;
        }
        #endregion

        #region Properties
        //
        public bool HaCorrispondenze
        {
            get { return m_bHaCorrispondenze; }
            set
            {
                // Setting the same value again neither flags IsModified nor raises a notification.
                if (m_bHaCorrispondenze != value)
                {
                    IsModified = true;
                    m_bHaCorrispondenze = value;
                    OnPropertyChanged("HaCorrispondenze");
                }
            }
        }
        //
        #region Codice
        public Int32 RepCod
        {
            get { return rep_cod; }
            set
            {
                // Changing the code alone does not flag IsModified or notify listeners.
                if (rep_cod != value)
                {
                    rep_cod = value;
                }
            }
        }
        // Con Prefisso
        public string RepCodVerbose
        {
            get 
            { 
                string sCod =   Resources.Properties.Resources.USRMSGTXT_CODICE + ": ";
                // A code of 0 or less shows only the prefix. For example, rep_cod 12 gives the
                // prefix followed by ": 12", while rep_cod 0 gives the prefix followed by ": ".
                if (rep_cod > 0)
                {
                    sCod +=  rep_cod.ToString();
                }
                return sCod;
            }
        }
        #endregion
        //

        #region Descrizione
        public string Descrizione
        {
            get 
            {
                string sDescr = rep_descr;
                // The null check comes first, so IsEmpty is never reached with null. The
                // placeholder text is only for display; the setter and the SQL commands use the
                // raw rep_descr.
                if (rep_descr == null || rep_descr.IsEmpty())
                {
                    sDescr = Resources.Properties.Resources.APPSTR_DESCR_NESSUN_REPARTO;
                }
                return sDescr;
            }
            set
            {
                if (rep_descr != value)
                {
                    IsModified = true;
                    // ItemDescr is kept equal to rep_descr, the same as in GetData.
                    ItemDescr = value;
                    rep_descr = value;
                    OnPropertyChanged("Descrizione");
                }
            }
        }
        // Con Prefisso
        public string DescrizioneVerbose
        {
            // Uses the raw field, so an empty description gives "REPARTO " with no placeholder.
            get { return "REPARTO " + rep_descr; }
        }
        #endregion
        //
        public bool IsDefault
        {
            get { return rep_is_default; }
            set
            {
                // Flags IsModified but raises no property notification.
                if (rep_is_default != value)
                {
                    IsModified = true;
                    rep_is_default = value;
                }
            }
        }
        public byte RepOrderNumber4GivenTipologiaLav
        {
            get { return m_byRepOrderNumber; }
            set
            {
                if (m_byRepOrderNumber != value)
                {
                    m_byRepOrderNumber = value;
                }
            }
        }
        public CCorrIdList  TerminaliPerReparto { get { return m_TerminaliPerReparto; } set { m_TerminaliPerReparto = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// An existing row (code above 0) is updated by key; otherwise a new row is inserted
        /// without rep_cod. For example, rep_cod 7 gives "UPDATE reparti SET ... WHERE rep_cod =
        /// 7".
        /// </summary>
        public string GetWriteRowSqlCmd()
        {
            if (rep_cod > 0)
            {
                return GetUpdateRowCmd();
            }
            return GetInsertRowCmd();
        }
        //
        public string GetInsertRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            // When this department is the default, a reset of the flag on every row comes first,
            // so after the batch runs only this row has it. The reset must come before the write,
            // or it would clear the new flag as well.
            if (IsDefault)
            {   // Resetta il flag delle default precedenti
                sbQuery.AppendLine().Append("UPDATE reparti set rep_is_default = 0; ");
            }
            // Convert.ToByte turns the flag into 1 or 0. With IsDefault true the result is a
            // newline, then "UPDATE reparti set rep_is_default = 0; INSERT INTO reparti
            // (rep_descr, rep_is_default) VALUES (<descr>, 1)".
            sbQuery.Append("INSERT INTO reparti (rep_descr, rep_is_default) ")
                   .Append("VALUES (")
                   .Append(rep_descr.ToSqlString(true))         .Append(", ")
                   .Append(Convert.ToByte(rep_is_default))      .Append(")");
            return sbQuery.ToString();
        }
        //
        public string GetUpdateRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            if (IsDefault)
            {   // Resetta il flag delle default precedenti
                sbQuery.AppendLine().Append("UPDATE reparti set rep_is_default = 0; ");
            }
            // Same layout as the insert, with the description and default flag written through
            // ToSqlString and Convert.ToByte and the row picked by rep_cod.
            sbQuery.Append("UPDATE reparti SET ")
                   .Append("rep_descr = ")          .Append(rep_descr.ToSqlString(true))         .Append(", ")
                   .Append("rep_is_default = ")     .Append(Convert.ToByte(rep_is_default))      .Append(" ")
                   .Append("WHERE rep_cod = ")      .Append(rep_cod);
            return sbQuery.ToString();
        }
        //
        public string GetDeleteRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("DELETE reparti ")
                   .Append("WHERE rep_cod = ")      .Append(rep_cod);
            return sbQuery.ToString();
        }
        //
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            // Each column is read only when IsValidColumn reports it valid and gives its ordinal.
            // Columns missing from the query leave the field's current value, so the same method
            // serves queries with different column sets.
            int iOrdinalPos = 0;

            bool bRes = false;
            try
            {
                // CodRep 
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_cod", out iOrdinalPos, true))
                {
                    rep_cod = DATAREADER.GetInt32(iOrdinalPos);
                }
                // Descrizione del Reparto
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_descr", out iOrdinalPos, true))
                {
                    rep_descr = DATAREADER.GetString(iOrdinalPos);
                    ItemDescr = rep_descr;
                }
                // Indica se è il REPARTO di default
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_is_default", out iOrdinalPos, true))
                {
                    rep_is_default = DATAREADER.GetBoolean(iOrdinalPos);
                }
                //  
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_order_number", out iOrdinalPos, true))
                {
                    // Goes through the property, which only stores a changed value and never flags
                    // IsModified.
                    RepOrderNumber4GivenTipologiaLav = DATAREADER.GetByte(iOrdinalPos);
                }
                //
                DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_row_ver", out iOrdinalPos, true);

                // True only when every read finished. An InvalidCastException appends the
                // load-failure message and the exception text to sbRes and returns false, and any
                // fields read before the failure keep their new values. Other exceptions are not
                // caught here.
                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_REPARTI).AppendLine().Append(exc.Message);
            }
            return bRes;
        }
        #endregion
    }
    #endregion

    #region class RepartoPerTipologiaLav
    public class RepartiPerTipologiaLav : System.Collections.ObjectModel.ObservableCollection<RepartoPerTipologiaLav>
    {
        #region Constructor
        public RepartiPerTipologiaLav() { }
        #endregion
    }
    //
    public class RepartoPerTipologiaLav : TouchItemBase
    {
        int     tla_cod             { get; set; }
        int     rep_cod             { get; set; }
        byte    rep_order_number    { get; set; }   // Set 0 based Order
        /// <summary>
        /// 0 means there is no next department; GetInsertRowCmd writes it as SQL null.
        /// </summary>
        int     rep_cod_next        { get; set; }

        Reparto m_REPARTO           { get; set; }

        #region Constructor
        public RepartoPerTipologiaLav()
        {
            tla_cod                 = 0;
            rep_cod                 = 0;
            rep_order_number        = 0;
            rep_cod_next            = 0;
            // The wrapped Reparto is built with its image loaded, and that image is copied here
            // once. Assigning a different Reparto later does not refresh ItemImageSource.
            m_REPARTO               = new Reparto(true);
            ItemImageSource         = m_REPARTO.ItemImageSource;
        }
        #endregion

        #region Properties
        public Int32 TipoLavCod
        {
            get { return tla_cod; }
            set
            {
                if (tla_cod != value)
                {
                    tla_cod = value;
                }
            }
        }
        public Int32 RepCod
        {
            get { return rep_cod; }
            set
            {
                if (rep_cod != value)
                {
                    rep_cod = value;
                }
            }
        }
        public Int32 RepCodNext
        {
            get { return rep_cod_next; }
            set
            {
                if (rep_cod_next != value)
                {
                    // Of the link's key fields, only the next-department code flags IsModified.
                    IsModified = true;
                    rep_cod_next = value;
                }
            }
        }
        public byte RepOrderNumber
        {
            get { return rep_order_number; }
            set
            {
                if (rep_order_number != value)
                {
                    rep_order_number = value;
                }
            }
        }
        /// <summary>
        /// The first department in the sequence is the one with order position 0.
        /// </summary>
        public bool IsFirst { get { return rep_order_number == 0; } }
        public Reparto Reparto { get { return m_REPARTO; } set { m_REPARTO = value; } }

        public bool HaCorrispondenze
        {
            // The value is held in the wrapped Reparto. Setting it flags IsModified and raises
            // HaCorrispondenze on both this link and the Reparto.
            get { return Reparto.HaCorrispondenze; }
            set
            {
                if (Reparto.HaCorrispondenze != value)
                {
                    IsModified = true;
                    Reparto.HaCorrispondenze = value;
                    OnPropertyChanged("HaCorrispondenze");
                }
            }
        }
        #endregion

        #region Methods
        public string GetInsertRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("INSERT INTO reparti_x_tipolav (tla_cod, rep_cod, rep_order_number, rep_cod_next) ")
                   .Append("VALUES (")
                   .Append(tla_cod)         .Append(", ")
                   .Append(rep_cod)         .Append(", ")
                   .Append(rep_order_number).Append(", ");
            // For example, tla_cod 3, rep_cod 5, order 0 and no next department give "INSERT INTO
            // reparti_x_tipolav (...) VALUES (3, 5, 0, null)".
            if (rep_cod_next == 0)
            {
                sbQuery.Append("null");
            }
            else
            {
                sbQuery.Append(rep_cod_next);
            }
            sbQuery.Append(")");
            return sbQuery.ToString();
        }
        //
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            // Fills only the link's own columns, with the same skip-if-missing rule as
            // Reparto.GetData. The wrapped Reparto's code and description are not touched here.
            int iOrdinalPos = 0;

            bool   bRes = false;
            try
            {
                // TipoLav Cod 
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "tla_cod", out iOrdinalPos, true))
                {
                    tla_cod = DATAREADER.GetInt32(iOrdinalPos);
                }
                // CodRep 
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_cod", out iOrdinalPos, true))
                {
                    rep_cod = DATAREADER.GetInt32(iOrdinalPos);
                }
                //
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_order_number", out iOrdinalPos, true))
                {
                    rep_order_number = DATAREADER.GetByte(iOrdinalPos);
                }
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "rep_cod_next", out iOrdinalPos, true))
                {
                    rep_cod_next = DATAREADER.GetInt32(iOrdinalPos);
                }
                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_REPARTI).AppendLine().Append(exc.Message);
            }
            return bRes;
        }
        #endregion
    }
    #endregion
}
