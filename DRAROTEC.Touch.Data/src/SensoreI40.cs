/*
 * Represents one row of sensori_industria_40 and tracks its pending change through the IsNew,
 * IsDeleted and IsModified flags it gets from TouchItemBase. GetData loads a row and then clears
 * all three flags. After that, the setters of IdEsterno, Descrizione and Stato set IsModified
 * whenever the value changes. GetSaveSQLCmd reads the flags to choose between insert, delete and
 * update text. Equality and hashing depend only on Identificativo.
 */
using System;
using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
    public class SensoreI40 : TouchItemBase
    {
        private short? sns40_cod;
        private short? sns40_tipo;
        private string sns40_id;
        private string sns40_id_esterno;
        private string sns40_descr;
        private short sns40_stato;
        private decimal? sns40_contatore;
        private short? um_cod;
        private short ris40_cod;

        /// <summary>
        /// Values stored in sns40_stato. Iniziale is what Init sets and what GetData falls back to.
        /// </summary>
        public enum StatiSensoreI40
        {
            Iniziale = -1,
            Libera = 0,
            StandBy = 1,
            Passivazione = 2,
            Verniciatura = 3,
            Cottura = 4,
            FineLavoro = 1000,
        }

        /// <summary>
        /// This constructor skips Init, so the strings stay null and Stato is 0 (Libera) rather
        /// than Iniziale.
        /// </summary>
        public SensoreI40()
        {
        }

        public SensoreI40(bool bLoadImage)
        {
            // If the image fails with ImageManagerException, the error is swallowed and the sensor
            // is built without an image. Init runs either way.
            if (bLoadImage)
            {
                try
                {
                    ItemImageSource = DRAROTEC.Media.Imaging.ImageManager.CreateBitmapSource(Resources.Properties.Resources.APPSTR_URIPACK_INDUSTRIA_40);
                }
                catch (DRAROTEC.Media.Imaging.ImageManagerException) { }
            }

            Init();
        }

        /// <summary>
        /// This setter and those of Tipo, Contatore, UmCod and Ris40Cod do not set IsModified, so
        /// changing only these yields no update.
        /// </summary>
        public short? Sns40Cod
        {
            get { return sns40_cod; }
            set { sns40_cod = value; }
        }

        public short? Tipo
        {
            get { return sns40_tipo; }
            set { sns40_tipo = value; }
        }

        public string Identificativo
        {
            get { return sns40_id; }
            set { sns40_id = value; }
        }

        public string IdEsterno
        {
            get { return sns40_id_esterno; }
            set
            {
                if (this.sns40_id_esterno != value)
                {
                    this.sns40_id_esterno = value;
                    this.IsModified = true;
                }
            }
        }

        public string Descrizione
        {
            get { return sns40_descr; }
            set
            {
                if (this.sns40_descr != value)
                {
                    this.sns40_descr = value;
                    // Also updates ItemDescr, so the base item's text follows the description.
                    this.ItemDescr = value;
                    this.IsModified = true;
                }
            }
        }

        public short Stato
        {
            get { return sns40_stato; }
            set
            {
                if (this.sns40_stato != value)
                {
                    this.sns40_stato = value;
                    this.IsModified = true;
                    // Only Stato raises a property-change notification, so only Stato changes show
                    // up at once in bound views.
                    this.OnPropertyChanged("Stato");
                }
            }
        }

        public decimal? Contatore
        {
            get { return sns40_contatore; }
            set { sns40_contatore = value; }
        }

        public short? UmCod
        {
            get { return um_cod; }
            set { um_cod = value; }
        }

        public short Ris40Cod
        {
            get { return ris40_cod; }
            set { ris40_cod = value; }
        }

        private void Init()
        {
            sns40_cod = 0;
            sns40_tipo = null;
            sns40_id = string.Empty;
            sns40_id_esterno = string.Empty;
            sns40_descr = string.Empty;
            sns40_stato = (short)StatiSensoreI40.Iniziale;
            sns40_contatore = 0;
            um_cod = 0;
            ris40_cod = 0;
        }

        public void GetData(DbDataReader DATAREADER)
        {
            // Sns40Cod, Tipo and UmCod fall back to short.MinValue, not null. Contatore falls back
            // to null.
            this.Sns40Cod = DATAREADER.GetColumnValue("sns40_cod", short.MinValue);
            this.Tipo = DATAREADER.GetColumnValue("sns40_tipo", short.MinValue);
            this.Identificativo = DATAREADER.GetColumnValue("sns40_id", string.Empty);
            this.IdEsterno = DATAREADER.GetColumnValue("sns40_id_esterno", string.Empty);
            this.Descrizione = DATAREADER.GetColumnValue("sns40_descr", string.Empty);
            this.Stato = DATAREADER.GetColumnValue("sns40_stato", (short)StatiSensoreI40.Iniziale);
            this.Contatore = DATAREADER.GetColumnValue("sns40_contatore", (decimal?)null);
            this.Ris40Cod = DATAREADER.GetColumnValue("ris40_cod", (short)0);
            this.UmCod = DATAREADER.GetColumnValue("um_cod", short.MinValue);

            // The flags are cleared last because the setters above set IsModified while loading.
            // Without this step, a freshly loaded sensor would produce an UPDATE.
            this.IsModified = this.IsDeleted = this.IsNew = false;
        }

        /// <summary>
        /// IsNew is checked first, so a new item gives an INSERT even if it is also flagged deleted
        /// or modified. An empty string means nothing needs saving.
        /// </summary>
        public string GetSaveSQLCmd()
        {
            if (this.IsNew)
                return GetInsertSQLCmd();
            if (this.IsDeleted)
                return GetDeleteSQLCmd();
            if (this.IsModified)
                return GetUpdateSQLCmd();

            return String.Empty;
        }

        /// <summary>
        /// sns40_id is generated by the server with NEWID(), so Identificativo is not sent. Error
        /// 2627 is turned into the localized duplicate-key message; any other error is raised again
        /// as it is.
        /// </summary>
        public string GetInsertSQLCmd()
        {
            // Contatore and UmCod go through ToSql, so a null value can be stored.
            return String.Format(@"
			BEGIN TRY
				INSERT INTO sensori_industria_40 
							(sns40_id, sns40_id_esterno,	sns40_descr,			sns40_stato,sns40_contatore,   ris40_cod, um_cod) 
					VALUES	(NEWID(),  {0},					{1},					{2},		{3},			   {4},		  {5})
			END TRY
			BEGIN CATCH
				IF	(ERROR_NUMBER() = 2627) -- unique constraint violation.
				BEGIN
					RAISERROR({6}, 16, 1);
				END
				ELSE
					THROW;
			END CATCH",
                this.IdEsterno.ToSqlString(),
                this.Descrizione.ToSqlString(),
                this.Stato,
                this.Contatore.ToSql(),
                this.Ris40Cod,
                this.UmCod.ToSql(),
                Resources.Properties.Resources.USRMSGTXT_WARN_SAVE_SENSORI_I40_ON_DUPLICATE_KEY.ToSqlString());
        }

        public string GetUpdateSQLCmd()
        {
            // Neither sns40_contatore nor ris40_cod is written here, so those values are set only
            // on insert. The row is found by sns40_cod.
            return String.Format(@"
			BEGIN TRY
				UPDATE sensori_industria_40 SET 
					sns40_id_esterno = {0},			sns40_descr = {1},			sns40_stato = {2},	um_cod = {3}	
				WHERE sns40_cod = {4}
			END TRY
			BEGIN CATCH
				IF	(ERROR_NUMBER() = 2627) -- unique constraint violation.
				BEGIN
					RAISERROR({5}, 16, 1);
				END
				ELSE
					THROW;
			END CATCH",
                this.sns40_id_esterno.ToSqlString(),
                this.sns40_descr.ToSqlString(),
                this.sns40_stato,
                this.um_cod.ToSql(),
                this.sns40_cod.ToSql(),
                Resources.Properties.Resources.USRMSGTXT_WARN_SAVE_SENSORI_I40_ON_DUPLICATE_KEY.ToSqlString());
        }

        public string GetDeleteSQLCmd()
        {
            // Removes the row by its numeric code. GetDeletByIdCmd instead matches the
            // server-generated sns40_id, which the object only knows after GetData has read it.
            return String.Format(@"
				DELETE sensori_industria_40 
					WHERE sns40_cod = {0}", sns40_cod);
        }

        public string GetDeletByIdCmd()
        {
            return String.Format(@"
				DELETE sensori_industria_40 
					WHERE sns40_id = {0}", sns40_id.ToSqlString());
        }

        /// <summary>
        /// Two sensors count as equal when their Identificativo strings match, whatever their
        /// sns40_cod.
        /// </summary>
        public bool Equals(SensoreI40 other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return this.Identificativo.Equals(other.Identificativo);
        }

        /// <summary>
        /// Uses the same string as Equals, so equal sensors hash alike in hash-based collections.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Identificativo.GetHashCode();
        }
    }
}
