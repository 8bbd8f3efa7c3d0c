/*
 * Represents one row of the immagini table: its code, practice code, description, original name
 * and raw image bytes, on top of the ImageData base. It builds SQL text to load one image's bytes,
 * to list codes of images larger than a size limit, and to overwrite an image's bytes. GetData
 * fills the object from a DbDataReader and reads the blob only when the reader also has an
 * img_data_size column, which the load command supplies. Under a memory check it then builds the
 * thumbnail and bitmap. Handled failures are written to the caller's StringBuilder and turn the
 * result false.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Runtime;
using System.Diagnostics.CodeAnalysis;

using DRAROTEC.Common.Logging;
using DRAROTEC.Common.Exceptions;
using DRAROTEC.Common.Text;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

using DRAROTEC.Touch.Resources;

namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Classe Immagine
    /// estende ImageData, quindi fornisce anche i metodi per gestione vai via codice
    /// </summary>
    public class Immagine : DRAROTEC.Media.Imaging.ImageData
    {
        /// <summary>
        /// Megabytes that MemoryFailPoint must find available before GetData decodes an image; if
        /// they can't be guaranteed, InsufficientMemoryException is thrown and caught in GetData.
        /// </summary>
        private const int RAM_SIZE_TO_CHECK_FOR_MANAGEIMAGE = 32;
        private string pra_cod;
        private int img_cod;
        /// <summary>
        /// Raw encoded bytes as stored in img_data; GetData assigns this field directly, so loading
        /// from the reader raises no "Image" notification.
        /// </summary>
        private byte[] img_data;
        private string img_descr;
        private string img_nome;

        /// <summary>
        /// Pratica
        /// </summary>
        public string PraCod
        {
            get { return this.pra_cod; }
            // Assigns only on change and raises no property notification, unlike Descrizione and
            // NomeOriginale.
            set
            {
                if (this.pra_cod != value)
                {
                    this.pra_cod = value;
                }
            }
        }

        /// <summary>
        /// Codice immagine
        /// </summary>
        public int ImgCod
        {
            get { return this.img_cod; }
            set
            {
                if (this.img_cod != value)
                {
                    this.img_cod = value;
                }
            }
        }

        /// <summary>
        /// immagine
        /// </summary>
        public System.Byte[] DocImmagine
        {
            get { return this.img_data; }
            set 
            {
                if (this.img_data != value)
                {
                    this.img_data = value;
                    // The notification is raised under the name "Image", so listeners for that
                    // name refresh when the bytes are replaced.
                    this.OnPropertyChanged("Image");
                }
            }
        }
        /// <summary>
        /// descrizione
        /// </summary>
        public string Descrizione
        {
            get { return this.img_descr; }
            set 
            {
                if (this.img_descr != value)
                {
                    this.img_descr = value;
                    this.OnPropertyChanged("Descrizione");
                }
            }
        }
        /// <summary>
        /// nome originale
        /// </summary>
        public string NomeOriginale
        {
            get { return this.img_nome; }
            set 
            {
                if (this.img_nome != value)
                {
                    this.img_nome = value;
                    this.OnPropertyChanged("NomeOriginale");
                }
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Immagine()
            : base()
        {
            // String fields start empty rather than null; GetData passes null as the default when
            // it reads them back.
            this.img_cod = 0;
            this.img_descr = string.Empty;
            this.img_nome = string.Empty;
            this.pra_cod = string.Empty;
        }

        /// <summary>
        /// Genera comando per ottenere imagine dall'immagine
        /// </summary>
        /// <returns>Comando SQL relativo all'immagine</returns>
        public string GetDocImgDataLoadCmd()
        {
            StringBuilder sbCmd = new StringBuilder();
            // img_data_size is selected beside the blob because GetData reads the bytes only when
            // that column is present and greater than zero.
            sbCmd.Append("SELECT img_cod, img_data, DATALENGTH(img_data) AS img_data_size FROM immagini")
                .Append(" WHERE img_cod = ").Append(this.ImgCod);
            return sbCmd.ToString();
        }

        /// <summary>
        /// Genera comando per caricare i codici di sole immagini da ridurre per dimensioni
        /// </summary>
        /// <param name="iImageMaxSizeOk">Dimensione massima immagine secondo parametri attuali</param>
        /// <returns>Comando SQL relativo alle immagini da ridurre</returns>
        public static string GetDocImgCodsToResizeCmd(int iImageMaxSizeOk)
        {
            StringBuilder sbCmd = new StringBuilder();
            // With iImageMaxSizeOk 500000 this yields "SELECT img_cod FROM immagini WHERE
            // DATALENGTH(img_data) > 500000", the codes of images whose stored bytes exceed that
            // limit.
            sbCmd.Append("SELECT img_cod FROM immagini")
                .Append(" WHERE DATALENGTH(img_data) > ").Append(iImageMaxSizeOk.ToString());
            return sbCmd.ToString();
        }

        public string GetDocImmagineDataUpdateCmd()
        {
            StringBuilder sbCmd = new StringBuilder();
            sbCmd.Append("UPDATE immagini ")
                .Append(" SET img_data = @IMAGE")
                .Append(" WHERE img_cod = ").Append(this.img_cod);
            return sbCmd.ToString();
        }

        /// <summary>
        /// Imposta i dati dell'immagine
        /// </summary>
        /// <param name="DATAREADER">Riga del dataset contenente informazioni sull'immagine</param>
        /// <returns>true se il caricamento è riuscito</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", 
            Justification = "MemoryStream disposed by Stream")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "'Ignorable Errors' policy (see Patterns & Practices for further details)")]
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes, bool bGetThumbnail = false)
        {
            bool bResult = false;
            // Scalar columns are read before the try, so they are set even when image loading
            // later fails.
            this.ImgCod = DATAREADER.GetColumnValue("img_cod", 0);
            this.Descrizione = DATAREADER.GetColumnValue<string>("img_descr", null);
            this.NomeOriginale = DATAREADER.GetColumnValue<string>("img_nome", null);
            this.PraCod = DATAREADER.GetColumnValue<string>("pra_cod", null);
            try
            {
                int iOrdinal;
                // Without an img_data_size column the blob is skipped and the method still returns
                // true.
                if (DATAREADER.IsValidColumn("img_data_size", out iOrdinal, false))
                {
                    int imageSize = DATAREADER.GetInt32(iOrdinal);
                    if (imageSize > 0 
                        && DATAREADER.IsValidColumn("img_data", out iOrdinal, true))
                    {
                        // The buffer is sized from DATALENGTH so a single GetBytes call from
                        // offset 0 reads the whole blob; a size of 2048 allocates 2048 bytes.
                        this.img_data = new byte[imageSize];
                        Int64 startIndex = 0;
                        if (DATAREADER.GetBytes(iOrdinal, startIndex, this.img_data, 0, imageSize) > 0)
                        {
                            // Reserves the 32 MB check before decoding; disposing the
                            // MemoryFailPoint at the end of the block releases it.
                            using (new MemoryFailPoint(RAM_SIZE_TO_CHECK_FOR_MANAGEIMAGE))
                            {
                                if (bGetThumbnail)
                                    this.ImageThumbnail = ImageManager.GetThumbnail(this.img_data, 128);
                                // An ImageSource that is already set is kept; one is created from
                                // the loaded bytes only when none exists.
                                if (this.ImageSource == null)
                                    this.ImageSource = ImageManager.CreateBitmapSource(this.img_data);
                            }
                        }
                    }
                }

                // Also reached when the size is zero or no bytes were read, so true means no
                // handled exception occurred, not that an image was decoded.
                bResult = true;
            }
            catch (ImageManagerException e)
            {
                // The parameter placeholder in the user message is removed rather than filled in.
                sbRes.AppendLine(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_DOCIMG)
                    .Append(e.UserMessage.Replace(Resources.Properties.Resources.APPSTR_PLACEHOLDER_PARAM1, ""));
            }
            catch (InsufficientMemoryException)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_DOCIMG)
                        .AppendLine(Resources.Properties.Resources.USRMSGTXT_INSUFFICIENTMEMORY_EXCEPTION);
            }
            catch (OutOfMemoryException)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_DOCIMG)
                        .AppendLine(Resources.Properties.Resources.USRMSGTXT_OUTOFMEMORY_EXCEPTION);
            }
            catch (InvalidCastException e)
            {
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_DOCIMG)
                    .AppendLine(e.Message);
            }

            // False only after one of the caught exceptions, whose reason has been appended to
            // sbRes.
            return bResult;
        }
    }
}
