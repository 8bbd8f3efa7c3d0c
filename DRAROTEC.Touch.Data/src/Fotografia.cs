/*
 * Models one row of the fotografie table as an ImageData, so a stored photo can be shown through
 * data binding and read from or written to SQL Server. Setters raise change notifications for the
 * values the UI displays, while the key, the link fields and the raw bytes mostly change without
 * notifying. Writes use SqlParameter lists for an insert and an update, each carrying a fixed set
 * of constant values. Deletes and reads use SQL text built from FotoCod. Each select builder is
 * paired with a reader method: GetFotoDataLoadCmd supplies foto_data plus foto_data_size for
 * GetImageBytes, and GetFotoImageDataLoadCmd puts the image at ordinal 0 for GetImageDataAsync.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

using System.IO;
using System.Threading.Tasks;

namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    public class Fotografia : ImageData
    {
        private const int RAM_SIZE_TO_CHECK_FOR_MANAGEIMAGE = 32;

        private int foto_cod = 0;
        private byte[] foto_data = null;
        private string foto_descr = string.Empty;
        private string foto_nome = string.Empty;
        /// <summary>
        /// Starts at 10, and Formato has no setter, so only GetData replaces it from the
        /// foto_formato column; both parameter builders send it unchanged.
        /// </summary>
        private int foto_formato = 10;

        /// <summary>
        /// Text form of the pra_cod column; the parameter builders parse it as a Guid, so it must
        /// be empty or a Guid string by then.
        /// </summary>
        private string pra_cod;
        private int foto_infocar_repair_id = 0;
        /// <summary>
        /// Set along with DateTimeTaken by GetData, and alone by DataAcquisizione; the SQL
        /// parameters and the display texts read DateTimeTaken instead.
        /// </summary>
        private DateTime? foto_date;

        /// <summary>
        /// foto_data stays null, foto_date stays unset and foto_formato keeps its initializer
        /// value; pra_cod becomes empty so the PraCod.Length check in the parameter builders passes
        /// and yields Guid.Empty.
        /// </summary>
        public Fotografia()
        {
            foto_cod = 0;
            foto_infocar_repair_id = 0;
            foto_descr = string.Empty;
            foto_nome = string.Empty;
            pra_cod = string.Empty;
        }

        /// <summary>
        /// Copies acquisition and image metadata, the thumbnail and the decoded ImageSource from
        /// another ImageData. FotoCod stays 0, Foto stays null and pra_cod stays null, so the bytes
        /// and PraCod must be assigned before either parameter list is built.
        /// </summary>
        public Fotografia(ImageData ImageDataSource)
            : base()
        {
            WIAItemID = ImageDataSource.WIAItemID;
            FullItemName = ImageDataSource.FullItemName;
            DateTimeTaken = ImageDataSource.DateTimeTaken;
            PixelHeight = ImageDataSource.PixelHeight;
            PixelWidth = ImageDataSource.PixelWidth;
            BitsPerPixel = ImageDataSource.BitsPerPixel;
            DPI = ImageDataSource.DPI;
            EXIFOrientation = ImageDataSource.EXIFOrientation;
            TiffPageNumber = ImageDataSource.TiffPageNumber;
            ImageThumbnail = ImageDataSource.ImageThumbnail;
            ImageSource = ImageDataSource.ImageSource;
            // Writes the fields directly, so no change notification fires; the source's ItemDescr
            // becomes both the description and the original name.
            this.foto_nome = this.foto_descr = ImageDataSource.ItemDescr;
            // The collection's IsModified counts a new, undeleted photo as a pending insert.
            IsNew = true;
            IsItemDeletable = ImageDataSource.IsItemDeletable;
            IsLoadedFromFileSystem = ImageDataSource.IsLoadedFromFileSystem;
        }

        public int FotoInfocarRepairID
        {
            get
            {
                return foto_infocar_repair_id;
            }
            set
            {
                if (foto_infocar_repair_id != value)
                {
                    foto_infocar_repair_id = value;
                }
            }
        }

        public int FotoCod
        {
            get
            {
                return this.foto_cod;
            }
            set
            {
                if (this.foto_cod != value)
                {
                    this.foto_cod = value;
                }
            }
        }

        /// <summary>
        /// Raw encoded image bytes. Both parameter builders read Foto.Length, so this must be
        /// non-null before either is called. The inequality check compares array references, so a
        /// different array with equal contents still notifies. GetImageBytes fills the backing
        /// field directly and so raises no notification.
        /// </summary>
        public byte[] Foto
        {
            get
            {
                return this.foto_data;
            }
            set
            {
                if (this.foto_data != value)
                {
                    this.foto_data = value;
                    OnPropertyChanged("Foto");
                }
            }
        }

        /// <summary>
        /// Also raises Info, because Info is built from Descrizione and a binding on it would
        /// otherwise keep the old text.
        /// </summary>
        public string Descrizione
        {
            get
            {
                return this.foto_descr;
            }
            set
            {
                if (this.foto_descr != value)
                {
                    this.foto_descr = value;
                    OnPropertyChanged("Descrizione");
                    OnPropertyChanged("Info");
                }
            }
        }

        public string NomeOriginale
        {
            get
            {
                return this.foto_nome;
            }
            set
            {
                if (this.foto_nome != value)
                {
                    this.foto_nome = value;
                    OnPropertyChanged("NomeOriginale");
                }
            }
        }

        /// <summary>
        /// Read-only; see foto_formato.
        /// </summary>
        public int Formato
        {
            get
            {
                return this.foto_formato;
            }
        }

        /// <summary>
        /// When a parameter list is built this must be non-null and either empty, which sends
        /// Guid.Empty, or a Guid string, since new Guid throws FormatException otherwise. The
        /// setter raises no notification.
        /// </summary>
        public string PraCod
        {
            get
            {
                return this.pra_cod;
            }
            set
            {
                if (this.pra_cod != value)
                {
                    this.pra_cod = value;
                }
            }
        }

        /// <summary>
        /// The setter writes only foto_date and always raises DataAcquisizioneText, even for an
        /// equal value; that text is formatted from DateTimeTaken, which this setter leaves
        /// unchanged.
        /// </summary>
        public DateTime? DataAcquisizione
        {
            get
            {
                return this.foto_date;
            }
            set
            {
                this.foto_date = value;
                OnPropertyChanged("DataAcquisizioneText");
            }
        }

        /// <summary>
        /// Empty when DateTimeTaken has no value, otherwise the result of the
        /// ToShortDateAndShortTimeString extension.
        /// </summary>
        public string DataAcquisizioneText
        {
            get
            {
                if (DateTimeTaken.HasValue)
                {
                    return DateTimeTaken.ToShortDateAndShortTimeString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Descrizione alone when DateTimeTaken is unset, otherwise Descrizione, a space and the
        /// timestamp in parentheses.
        /// </summary>
        public string Info
        {
            get
            {
                string sFotoInfo = this.Descrizione;
                if (DateTimeTaken.HasValue)
                {
                    sFotoInfo += " (" + DateTimeTaken.ToShortDateAndShortTimeString() + ")";
                }
                return sFotoInfo;
            }
        }

        /// <summary>
        /// Raises PropertyChanged with an empty property name, which data binding treats as a
        /// change to every property, so all bindings on this photo re-read.
        /// </summary>
        public void RefreshAllBindings()
        {
            OnPropertyChanged("");
        }

        /// <summary>
        /// Puts the tracking flags in the state of a stored, unedited row: saved, editing saved,
        /// not modified, not deleted, deletable and updatable. IsNew is not changed here.
        /// </summary>
        public void SetInitialModifiedState()
        {
            IsDeleted = false;
            IsEditingSaved = true;
            IsItemDeletable = true;
            IsItemUpdatable = true;
            IsModified = false;
            IsSaved = true;
        }

        public List<SqlParameter> Get_p_insert_fotografie_parameters()
        {
            // An empty PraCod becomes Guid.Empty; any other text must parse as a Guid or the
            // constructor throws.
            Guid gPraCod = Guid.Empty;
            if (PraCod.Length > 0)
            {
                gPraCod = new Guid(PraCod);
            }

            // @foto_date takes DateTimeTaken, sending DBNull when it has none. @foto_tipo,
            // @f3d_codice and @f3d_firma are always empty and every parameter from @textrasp on
            // holds a fixed constant, so only the description, name, format, pra_cod, date, bytes
            // and repair id vary with the object.
            List<SqlParameter> arrParameters = new List<SqlParameter>
            {
                new SqlParameter
                {
                    ParameterName = "@foto_cod",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.InputOutput,
                    Value = DBNull.Value
                },
                new SqlParameter
                {
                    ParameterName = "@foto_tipo",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
                },
                new SqlParameter
                {
                    ParameterName = "@foto_descr",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
                    Value = Descrizione
                },
                new SqlParameter
                {
                    ParameterName = "@foto_nome",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
                    Value = NomeOriginale + Resources.APPSTR_DEFAULT_FOTO_FILE_EXT
                },
                new SqlParameter
                {
                    ParameterName = "@foto_formato",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = Formato
                },
                new SqlParameter
                {
                    ParameterName = "@pra_cod",
                    DbType = System.Data.DbType.Guid,
                    Size = 36,
                    Direction = ParameterDirection.Input,
                    Value = gPraCod
                },
                new SqlParameter
                {
                    ParameterName = "@foto_date",
                    DbType = System.Data.DbType.DateTime,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = DateTimeTaken ?? (object)DBNull.Value
                },
                new SqlParameter("@foto_data", SqlDbType.Image, Foto.Length) 
                {
                    Value = Foto,
                    Direction = ParameterDirection.Input
                },
                new SqlParameter
                {
                    ParameterName = "@foto_infocar_repair_id",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = FotoInfocarRepairID
                },
                new SqlParameter
                {
                    ParameterName = "@f3d_codice",
                    DbType = System.Data.DbType.String,
                    Size = 32,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
                },
                new SqlParameter
                {
                    ParameterName = "@f3d_firma",
                    DbType = System.Data.DbType.String,
                    Size = 32,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
                },
                new SqlParameter
                {
                    ParameterName = "@textrasp",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0.5
                },
                new SqlParameter
                {
                    ParameterName = "@zoomx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@zoomy",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@panx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@pany",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@alphaz",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@def",
                    DbType = System.Data.DbType.Boolean,
                    Size = 1,
                    Direction = ParameterDirection.Input,
                    Value = false
                },
                new SqlParameter
                {
                    ParameterName = "@fovy",
                    DbType = System.Data.DbType.Double,
                    Size = 8,
                    Direction = ParameterDirection.Input,
                    Value = 40d
                },
                new SqlParameter
                {
                    ParameterName = "@orthoy",
                    DbType = System.Data.DbType.Double,
                    Size = 8,
                    Direction = ParameterDirection.Input,
                    Value = -1d
                },
                new SqlParameter
                {
                    ParameterName = "@arx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@ary",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@dtx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@dty",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
                },
                new SqlParameter
                {
                    ParameterName = "@drawmode",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = 8
                },
                new SqlParameter
                {
                    ParameterName = "@perspective",
                    DbType = System.Data.DbType.Boolean,
                    Size = 1,
                    Direction = ParameterDirection.Input,
                    Value = true
                },
            };

            return arrParameters;
        }

        public List<SqlParameter> Get_p_update_fotografie_parameters()
        {
            // Same PraCod rule as the insert: empty becomes Guid.Empty and anything else must
            // parse.
            Guid gPraCod = Guid.Empty;
            if (PraCod.Length > 0)
            {
                gPraCod = new Guid(PraCod);
            }

            List<SqlParameter> arrParameters = new List<SqlParameter>
			{               
				new SqlParameter
				{
                    ParameterName = "@foto_tipo",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
				},
				new SqlParameter
				{
                    ParameterName = "@foto_descr",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
				    Value = Descrizione
				},
				new SqlParameter
				{
                    ParameterName = "@foto_nome",
                    DbType = System.Data.DbType.String,
                    Size = 255,
                    Direction = ParameterDirection.Input,
				    Value = NomeOriginale + Resources.APPSTR_DEFAULT_FOTO_FILE_EXT
				},
				new SqlParameter
				{
                    ParameterName = "@foto_formato",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = Formato
                },
				new SqlParameter
				{
                    ParameterName = "@pra_cod",
                    DbType = System.Data.DbType.Guid,
                    Size = 36,
                    Direction = ParameterDirection.Input,
                    Value = gPraCod
				},
				new SqlParameter
				{
                    ParameterName = "@foto_date",
                    DbType = System.Data.DbType.DateTime,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = DateTimeTaken ?? (object)DBNull.Value
				},
				new SqlParameter("@foto_data", SqlDbType.Image, Foto.Length) 
				{
					Value = Foto,
					Direction = ParameterDirection.Input
				},
				new SqlParameter
				{
                    ParameterName = "@foto_infocar_repair_id",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = FotoInfocarRepairID
				},
				new SqlParameter
				{
                    ParameterName = "@f3d_codice",
                    DbType = System.Data.DbType.String,
                    Size = 32,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
				},
				new SqlParameter
				{
                    ParameterName = "@f3d_firma",
                    DbType = System.Data.DbType.String,
                    Size = 32,
                    Direction = ParameterDirection.Input,
                    Value = string.Empty
				},
				new SqlParameter
				{
                    ParameterName = "@textrasp",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0.5
				},
				new SqlParameter
				{
                    ParameterName = "@zoomx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@zoomy",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@panx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@pany",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@alphaz",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@def",
                    DbType = System.Data.DbType.Boolean,
                    Size = 1,
                    Direction = ParameterDirection.Input,
                    Value = false
				},
				new SqlParameter
				{
                    ParameterName = "@fovy",
                    DbType = System.Data.DbType.Double,
                    Size = 8,
                    Direction = ParameterDirection.Input,
                    Value = 40d
				},
				new SqlParameter
				{
                    ParameterName = "@orthoy",
                    DbType = System.Data.DbType.Double,
                    Size = 8,
                    Direction = ParameterDirection.Input,
                    Value = -1d
				},
				new SqlParameter
				{
                    ParameterName = "@arx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@ary",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@dtx",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@dty",
                    DbType = System.Data.DbType.Single,
                    Size = 0,
                    Direction = ParameterDirection.Input,
                    Value = 0
				},
				new SqlParameter
				{
                    ParameterName = "@drawmode",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = 8
				},
				new SqlParameter
				{
                    ParameterName = "@perspective",
                    DbType = System.Data.DbType.Boolean,
                    Size = 1,
                    Direction = ParameterDirection.Input,
                    Value = true
				},
				new SqlParameter
				{
                    ParameterName = "@foto_cod",
                    DbType = System.Data.DbType.Int32,
                    Size = 4,
                    Direction = ParameterDirection.Input,
                    Value = this.FotoCod
				},
			};

            return arrParameters;
        }

        /// <summary>
        /// Inlines the integer key into the text: foto_cod 42 gives DELETE fotografie WHERE
        /// foto_cod = 42, and an unsaved photo gives foto_cod = 0.
        /// </summary>
        public string GetFotoDeleteCmd()
        {
            StringBuilder stb_cmdsql = new StringBuilder();
            stb_cmdsql.Append(@"DELETE fotografie WHERE foto_cod = ").Append(foto_cod);

            return stb_cmdsql.ToString();
        }

        /// <summary>
        /// Chooses the SELECT expression for the image bytes. With FILESTREAM columns the CASE
        /// prefers foto_data, falls back to foto_file_content and aliases the result foto_data, so
        /// readers find the bytes under one name either way.
        /// </summary>
        private static string GetImageDataColumn(bool bDbHasFILESTREAMColumns = false)
        {
            if (!bDbHasFILESTREAMColumns)
            {
                return @"foto_data";
            }
            else
            {
                return @"	CASE
							WHEN foto_data IS NOT NULL
							THEN foto_data
							ELSE foto_file_content
						END AS foto_data";
            }
        }

        /// <summary>
        /// Byte length of the same value GetImageDataColumn picks, aliased foto_data_size.
        /// GetImageBytes sizes its buffer from it, so the two CASE expressions must choose the same
        /// column.
        /// </summary>
        private static string GetImageDataSizeColumn(bool bDbHasFILESTREAMColumns = false)
        {
            if (!bDbHasFILESTREAMColumns)
            {
                return @"DATALENGTH(foto_data) AS foto_data_size";
            }
            else
            {
                return @"	CASE
							WHEN foto_data IS NOT NULL
							THEN DATALENGTH(foto_data) 
							ELSE DATALENGTH(foto_file_content) 
						END AS foto_data_size";
            }
        }

        /// <summary>
        /// Returns the image, its size and the key for this FotoCod, which is what GetImageBytes
        /// needs; the metadata columns that GetData reads are not selected.
        /// </summary>
        public string GetFotoDataLoadCmd(bool bDbHasFILESTREAMColumns = false)
        {
            return @"
					SELECT 
						" + GetImageDataColumn(bDbHasFILESTREAMColumns) + @"
						, " + GetImageDataSizeColumn(bDbHasFILESTREAMColumns) + @"
						, foto_cod
						FROM fotografie
						WHERE foto_cod = " + FotoCod;
        }

        /// <summary>
        /// Returns only the image and the key for GetImageDataAsync, which reads the image by
        /// ordinal rather than by name.
        /// </summary>
        public string GetFotoImageDataLoadCmd(bool bDbHasFILESTREAMColumns = false)
        {
            return @"
					SELECT 
						" + GetImageDataColumn(bDbHasFILESTREAMColumns) + @" -- Non cambiare la posizione di questa colonna (GetImageDataAsync la usa con iColumnImageDataOrdinal=0)
						, foto_cod
						FROM fotografie
						WHERE foto_cod = " + FotoCod;
        }

        /// <summary>
        /// Lists keys of rows whose stored image is larger than iImageMaxSizeOk bytes. With 500000,
        /// a 500000-byte image is left out and a 500001-byte one is returned; NULL columns never
        /// match.
        /// </summary>
        public static string GetFotoCodsToResizeCmd(int iImageMaxSizeOk, bool bDbHasFILESTREAMColumns = false)
        {
            // Without FILESTREAM columns this stays empty and only foto_data is tested; with them,
            // an OR clause also matches an oversized foto_file_content.
            string sFILESTREAM_Condition = "";
            if (bDbHasFILESTREAMColumns)
            {
                sFILESTREAM_Condition = @"
					OR	(	foto_file_content IS NOT NULL
						AND	DATALENGTH(foto_file_content) > " + iImageMaxSizeOk.ToString() + ")";
            }

            return @"
					SELECT 
						foto_cod 
						FROM fotografie
						WHERE	(	foto_data IS NOT NULL
								AND	DATALENGTH(foto_data) > " + iImageMaxSizeOk.ToString() + @")
							" + sFILESTREAM_Condition;
        }

        /// <summary>
        /// Loads the photo rows for one pra_cod. With bLargeColumnData the query returns foto_cod
        /// and the image column; without it, foto_cod and the metadata columns and no image.
        /// sPraCod goes through ToSqlString before it is placed in the WHERE clause.
        /// </summary>
        public static string GetFotoPerCommessaLoadCmd(string sPraCod, bool bLargeColumnData = true, bool bDbHasFILESTREAMColumns = false)
        {
            string sImageDataColumn = bLargeColumnData ? GetImageDataColumn(bDbHasFILESTREAMColumns) : "foto_descr, foto_nome, foto_formato, foto_date, foto_infocar_repair_id, pra_cod";
            return @"
					SELECT 
						foto_cod, 
						" + sImageDataColumn + @"
						FROM fotografie
						WHERE pra_cod = " + sPraCod.ToSqlString() + @";";
        }

        /// <summary>
        /// Copies the current row's metadata into the properties, then the image bytes when
        /// bLargeColumnData is true. The reader must already be positioned on a row.
        /// </summary>
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes, bool bLargeColumnData = true)
        {
            bool bRes = true;

            FotoCod = DATAREADER.GetColumnValue<int>("foto_cod");
            Descrizione = DATAREADER.GetColumnValue<string>("foto_descr");
            NomeOriginale = DATAREADER.GetColumnValue<string>("foto_nome");
            // Written to the field because Formato has no setter.
            this.foto_formato = DATAREADER.GetColumnValue<int>("foto_formato");
            // The same column feeds DateTimeTaken, which the texts and parameters read, and
            // foto_date behind DataAcquisizione; DataAcquisizioneText is not notified here.
            DateTimeTaken = this.foto_date = DATAREADER.GetColumnValue<DateTime?>("foto_date");
            FotoInfocarRepairID = DATAREADER.GetColumnValue<int>("foto_infocar_repair_id");
            PraCod = DATAREADER.GetColumnValue<string>("pra_cod");

            // GetData returns true whatever GetImageBytes does, so a failed image load shows up
            // only as text appended to sbRes.
            if (bLargeColumnData)
            {
                GetImageBytes(DATAREADER, sbRes);
            }

            return bRes;
        }

        /// <summary>
        /// Reads the current row's image in one call, sized by foto_data_size. It then decodes the
        /// bytes into ImageSource if none is set and copies its pixel size and bit depth. Returns
        /// true when no exception occurs, even if nothing was read because the size column is
        /// missing or the size is 0. The five caught exception types give false plus a message in
        /// sbRes; other exceptions propagate.
        /// </summary>
        public bool GetImageBytes(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            bool bRes = false;
            // Appends the localized failure text, a newline and the message; for
            // ImageManagerException the UserMessage replaces Message.
            Action<Exception> OnException = (exc) =>
                {
                    string sMsg = exc.Message;
                    if (exc is ImageManagerException)
                    {
                        sMsg = (exc as ImageManagerException).UserMessage;
                    }
                    sbRes.Append(Resources.USRMSGTXT_NO_LOAD_FOTO + Environment.NewLine + sMsg);
                };

            try
            {
                int iOrdinal = 0;
                if (DATAREADER.IsValidColumn("foto_data_size", out iOrdinal, false))
                {
                    // A size of 0 skips the read and leaves foto_data as it was.
                    int iFotoDataBytesCount = DATAREADER.GetInt32(iOrdinal);
                    if (iFotoDataBytesCount > 0)
                    {
                        if (DATAREADER.IsValidColumn("foto_data", out iOrdinal))
                        {
                            // Allocates exactly the reported size and assigns the field directly,
                            // so no Foto notification is raised.
                            foto_data = new byte[iFotoDataBytesCount];

                            long iIndex = 0;
                            // Reads the whole value from offset 0 in a single call. If it returns
                            // 0, the zero-filled buffer stays in foto_data and decoding is
                            // skipped.
                            if (DATAREADER.GetBytes(iOrdinal, iIndex, foto_data, 0, iFotoDataBytesCount) > 0)
                            {
                                // An ImageSource that is already present, such as one copied by
                                // the ImageData constructor, is kept; only its dimensions are
                                // copied.
                                if (ImageSource == null)
                                {
                                    ImageSource = ImageManager.CreateBitmapSource(foto_data);
                                }

                                if (ImageSource != null)
                                {
                                    PixelWidth = ImageSource.PixelWidth;
                                    PixelHeight = ImageSource.PixelHeight;
                                    BitsPerPixel = ImageSource.Format.BitsPerPixel;
                                }
                            }
                        }
                    }
                }
                bRes = true;
            }
            catch (ImageManagerException exc)
            {
                // Removes the placeholder token from the user message before it is reported.
                exc.UserMessage = exc.UserMessage.Replace(Resources.APPSTR_PLACEHOLDER_PARAM1, "");
                OnException(exc);
            }
            catch (InsufficientMemoryException exc)
            {
                OnException(exc);
            }
            catch (OutOfMemoryException exc)
            {
                OnException(exc);
            }
            catch (InvalidCastException exc)
            {
                OnException(exc);
            }
            catch (InvalidOperationException exc)
            {
                OnException(exc);
            }

            return bRes;
        }
        
        /// <summary>
        /// Copies the image column at iColumnImageDataOrdinal into a new m_ImageStream in 4096-byte
        /// chunks, without decoding it or touching foto_data. Errors are handled as in
        /// GetImageBytes: false is returned and the text is appended to sbRes.
        /// </summary>
        public async Task<bool> GetImageDataAsync(DbDataReader DATAREADER, int iColumnImageDataOrdinal, StringBuilder sbRes)
        {
            bool bRes = false;
            Action<Exception> OnException = (exc) =>
                {
                    string sMsg = exc.Message;
                    if (exc is ImageManagerException)
                    {
                        sMsg = (exc as ImageManagerException).UserMessage;
                    }
                    sbRes.Append(Resources.USRMSGTXT_NO_LOAD_FOTO + Environment.NewLine + sMsg);
                };

            try
            {
                // Replaces any earlier stream on every call. After the copy its position is at the
                // end, so code reading m_ImageStream has to seek back to the start first.
                m_ImageStream = new MemoryStream();
                using (Stream streamImageData = DATAREADER.GetStream(iColumnImageDataOrdinal))
                {
                    byte[] buffer = new byte[4096];
                    int bytesRead;
                    while (true)
                    {
                        // The source stream is read synchronously and only the write into memory
                        // is awaited; a read of 0 bytes marks the end of the value.
                        bytesRead = streamImageData.Read(buffer, 0, buffer.Length);
                        if (bytesRead == 0)
                        {
                            break;
                        }

                        await m_ImageStream.WriteAsync(buffer, 0, bytesRead);
                    } 
                }
                bRes = true;
            }
            catch (ImageManagerException exc)
            {
                exc.UserMessage = exc.UserMessage.Replace(Resources.APPSTR_PLACEHOLDER_PARAM1, "");
                OnException(exc);
            }
            catch (InsufficientMemoryException exc)
            {
                OnException(exc);
            }
            catch (OutOfMemoryException exc)
            {
                OnException(exc);
            }
            catch (InvalidCastException exc)
            {
                OnException(exc);
            }
            catch (InvalidOperationException exc)
            {
                OnException(exc);
            }

            return bRes;
        } 
    }
}
