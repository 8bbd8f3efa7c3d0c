/*
 * Represents a work type as a row of the tipologie_lav table, along with its list of department
 * steps and the list that holds all work types. A TipologiaLav is filled from a data reader by
 * GetData and edited through its properties, most of which set IsModified. It is then turned into
 * SQL text by GetWriteRowSqlCmd or GetDeleteRowCmd, which the caller runs. Its department sequence
 * is saved by running GetDeleteAllRepartiPerTipoLavSqlCmd first and then inserting each
 * RepartoPerTipologiaLav step again. TipologieLav chooses the default work type and can clear the
 * default flag in memory.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using DRAROTEC.Media.Imaging;
using DRAROTEC.Data;
using DRAROTEC.Touch.Resources;

namespace DRAROTEC.Touch.Data
{
    #region class TipologieLav
    /// <summary>
    /// The work types list; more than one item may carry the default flag here until ResetDefault
    /// is called.
    /// </summary>
    public class TipologieLav : System.Collections.ObjectModel.ObservableCollection<TipologiaLav>
    {
        #region Constructor
        public TipologieLav() { }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the flag on every work type except the given code, for use once a new default has
        /// been chosen. Null entries are skipped.
        /// </summary>
        public void ResetDefault(int iEsclusoTipoLavCod)
        {
            foreach (TipologiaLav tipl in this)
            {
                // Going through the IsDefault setter means every item it actually clears also
                // becomes IsModified. For example, with codes 2 and 5 flagged, ResetDefault(5)
                // clears 2 and marks it modified, while 5 is left untouched.
                if (tipl != null && tipl.TipoLavCod != iEsclusoTipoLavCod)
                {
                    tipl.IsDefault = false;
                }
            }
        }
        #endregion

        #region Properties
        public TipologiaLav DefaultItem
        {
            get
            {
                // If no item is flagged, the first one is used, so a non-empty list always returns
                // an item; an empty list returns null.
                if (Count > 0)
                {
                    // FirstOrDefault scans in list order, so if several items are still flagged,
                    // the earliest one wins.
                    TipologiaLav Default = this.FirstOrDefault(tipl => tipl != null && tipl.IsDefault);
                    if (Default == null)
                    {
                        Default = this[0];
                    }
                    return Default;
                }
                return null;
            }
        }
        #endregion

    }
    #endregion

    #region class TipologiaLav
    /// <summary>
    /// A work type together with the departments it goes through.
    /// </summary>
    public class TipologiaLav : TouchItemBase
    {
        int     tla_cod           { get; set; }
        string  tla_descr         { get; set; }
        bool    tla_is_default    { get; set; }
        //
        bool    m_bHaCorrispondenze { get; set; }
        /// <summary>
        /// This is a plain field, and the public setter can swap the whole sequence list.
        /// </summary>
        RepartiPerTipologiaLav m_RepartiPerTipologiaLav;

        #region Constructor
        /// <summary>
        /// Code 0 marks the work type as new and unsaved, so GetWriteRowSqlCmd will produce an
        /// INSERT for it.
        /// </summary>
        public TipologiaLav(bool bLoadImage)
        {
            m_bHaCorrispondenze = false;
            m_RepartiPerTipologiaLav  = new RepartiPerTipologiaLav();
            //
            tla_cod = 0;
            tla_descr = "";
            tla_is_default = false;
            if (bLoadImage)
            {
                ItemImageSource = ImageManager.CreateBitmapSource(Resources.Properties.Resources.APPSTR_URIPACK_CMDLNK_GENERICO, 0, false, false);
            }
        }
        #endregion

        #region Properties
        public bool HaCorrispondenze
        {
            get { return m_bHaCorrispondenze; }
            set
            {
                if (m_bHaCorrispondenze != value)
                {
                    IsModified = true;
                    m_bHaCorrispondenze = value;
                    OnPropertyChanged("HaCorrispondenze");
                }
            }
        }
        /// <summary>
        /// Changing the code does not set IsModified; it is an identity value, filled by GetData or
        /// after an insert.
        /// </summary>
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
        /// <summary>
        /// Unlike Reparto.Descrizione, the raw value is returned with no placeholder, and the
        /// setter raises no property change notification.
        /// </summary>
        public string Descrizione
        {
            get { return tla_descr; }
            set
            {
                if (tla_descr != value)
                {
                    IsModified = true;
                    ItemDescr = value;
                    tla_descr = value;
                }
            }
        }
        //
        public bool IsDefault
        {
            get { return tla_is_default; }
            // No OnPropertyChanged is raised here, so bound views are not told when ResetDefault
            // clears the flag.
            set
            {
                if (tla_is_default != value)
                {
                    IsModified = true;
                    tla_is_default = value;
                }
            }
        }
        //
        public RepartiPerTipologiaLav RepartiPerTipologiaLav { get { return m_RepartiPerTipologiaLav; } set { m_RepartiPerTipologiaLav = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// Removes the whole department sequence of this work type, to be followed by inserting the
        /// new steps.
        /// </summary>
        public string GetDeleteAllRepartiPerTipoLavSqlCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            // Only tla_cod is used, so this must be built for a saved work type whose code is
            // already set.
            sbQuery.Append("DELETE reparti_x_tipolav ")
                   .Append("WHERE tla_cod = ")      .Append(tla_cod);
            return sbQuery.ToString();
        }
        public string GetWriteRowSqlCmd()
        {
            // For example, tla_cod 12 gives an UPDATE ending in WHERE tla_cod = 12, while 0 gives
            // an INSERT.
            if (tla_cod > 0)
            {
                return GetUpdateRowCmd();
            }
            return GetInsertRowCmd();
        }
        //
        public string GetInsertRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            // As for departments, the other defaults are cleared before this row is written,
            // leaving a single default.
            if (IsDefault)
            {   // Resetta il flag delle default precedenti
                // The reset and the write go into one string, separated by "; ", so they are sent
                // together as a single batch.
                sbQuery.AppendLine().Append("UPDATE tipologie_lav set tla_is_default = 0; ");
            }
            // tla_cod is left out because the database assigns it, so the new code has to be read
            // back separately before steps can refer to it.
            sbQuery.Append("INSERT INTO tipologie_lav (tla_descr, tla_is_default) ")
                   .Append("VALUES (")
                   .Append(tla_descr.ToSqlString(true))       .Append(", ")
                   .Append(Convert.ToByte(tla_is_default))    .Append(")");
            return sbQuery.ToString();
        }
        //
        public string GetUpdateRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            if (IsDefault)
            {   // Resetta il flag delle default precedenti
                sbQuery.AppendLine().Append("UPDATE tipologie_lav set tla_is_default = 0; ");
            }
            // For a default work type with code 3, the text is the reset, then UPDATE
            // tipologie_lav SET tla_descr = ..., tla_is_default = 1 WHERE tla_cod = 3.
            sbQuery.Append("UPDATE tipologie_lav SET ")
                   .Append("tla_descr = ")        .Append(tla_descr.ToSqlString(true))       .Append(", ")
                   .Append("tla_is_default = ")   .Append(Convert.ToByte(tla_is_default))    .Append(" ")
                   .Append("WHERE tla_cod = ")    .Append(tla_cod);
            return sbQuery.ToString();
        }
        //
        public string GetDeleteRowCmd()
        {
            StringBuilder sbQuery = new StringBuilder();
            // Only the tipologie_lav row is targeted; its sequence rows are removed by
            // GetDeleteAllRepartiPerTipoLavSqlCmd, a separate string.
            sbQuery.Append("DELETE tipologie_lav ")
                   .Append("WHERE tla_cod = ")      .Append(tla_cod);
            return sbQuery.ToString();
        }
        //
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            // The same ordinal variable is reused for every column lookup.
            int iOrdinalPos = 0;

            bool bRes = false;
            try
            {
                // TipoLav Cod 
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "tla_cod", out iOrdinalPos, false))
                {
                    tla_cod = DATAREADER.GetInt32(iOrdinalPos);
                }
                // Descrizione del TipoLav
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "tla_descr", out iOrdinalPos, false))
                {
                    tla_descr = DATAREADER.GetString(iOrdinalPos);
                    ItemDescr = tla_descr;
                }
                // Indica se è il TipoLav di default
                if (DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "tla_is_default", out iOrdinalPos, true))
                {
                    tla_is_default = DATAREADER.GetBoolean(iOrdinalPos);
                }
                //
                DRAROTEC.Data.DataExtensionMethods.IsValidColumn(DATAREADER, "tla_row_ver", out iOrdinalPos, false);

                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_TIPOLAV).AppendLine().Append(exc.Message);
            }
            return bRes;
        }
        #endregion
    }
    #endregion
}
