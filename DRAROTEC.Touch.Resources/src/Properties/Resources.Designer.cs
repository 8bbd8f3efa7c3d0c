namespace DRAROTEC.Touch.Resources.Properties {
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // mediante uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRAROTEC.Touch.Resources.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture nel thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string APPLBL_ATTIVITA {
            get {
                return ResourceManager.GetString("APPLBL_ATTIVITA", resourceCulture);
            }
        }
        
        public static string APPLBL_CLIENTE {
            get {
                return ResourceManager.GetString("APPLBL_CLIENTE", resourceCulture);
            }
        }
        
        public static string APPLBL_CUBOMAGN {
            get {
                return ResourceManager.GetString("APPLBL_CUBOMAGN", resourceCulture);
            }
        }
        
        public static string APPLBL_INILAV {
            get {
                return ResourceManager.GetString("APPLBL_INILAV", resourceCulture);
            }
        }
        
        public static string APPLBL_MANDANTE {
            get {
                return ResourceManager.GetString("APPLBL_MANDANTE", resourceCulture);
            }
        }
        
        public static string APPLBL_NOTE_PREDEFINITE {
            get {
                return ResourceManager.GetString("APPLBL_NOTE_PREDEFINITE", resourceCulture);
            }
        }
        
        public static string APPLBL_OPERAIO {
            get {
                return ResourceManager.GetString("APPLBL_OPERAIO", resourceCulture);
            }
        }
        
        public static string APPLBL_PAUSALAV {
            get {
                return ResourceManager.GetString("APPLBL_PAUSALAV", resourceCulture);
            }
        }
        
        public static string APPLBL_RAMOSINISTRO {
            get {
                return ResourceManager.GetString("APPLBL_RAMOSINISTRO", resourceCulture);
            }
        }
        
        public static string APPLBL_RISORSA_I40 {
            get {
                return ResourceManager.GetString("APPLBL_RISORSA_I40", resourceCulture);
            }
        }
        
        public static string APPLBL_TARGA {
            get {
                return ResourceManager.GetString("APPLBL_TARGA", resourceCulture);
            }
        }
        
        public static string APPLBL_TERMINALE {
            get {
                return ResourceManager.GetString("APPLBL_TERMINALE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIPOLAV {
            get {
                return ResourceManager.GetString("APPLBL_TIPOLAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_ELEN_LAV {
            get {
                return ResourceManager.GetString("APPLBL_TIT_ELEN_LAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_ELEN_MANS {
            get {
                return ResourceManager.GetString("APPLBL_TIT_ELEN_MANS", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_ELEN_OPE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_ELEN_OPE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LAV {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LAVXOPE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LAVXOPE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_MODALOP {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_MODALOP", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_RISORSE_I40 {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_RISORSE_I40", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_SKINS {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_SKINS", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_TF {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_TF", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_TIPOLAV {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_TIPOLAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_LB_UNITA_DI_MISURE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_LB_UNITA_DI_MISURE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_MANSXOPE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_MANSXOPE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_OPEXLAV {
            get {
                return ResourceManager.GetString("APPLBL_TIT_OPEXLAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_OPEXTERM {
            get {
                return ResourceManager.GetString("APPLBL_TIT_OPEXTERM", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_ENUM_TF {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_ENUM_TF", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_MODALOP {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_MODALOP", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_OPE_X_TF {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_OPE_X_TF", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_OPTIONS {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_OPTIONS", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_REPARTI {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_REPARTI", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_RISORSE_I40 {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_RISORSE_I40", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_SKINS {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_SKINS", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAG_TIPOLAV {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAG_TIPOLAV", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_PAGE_UNITA_DI_MISURE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_PAGE_UNITA_DI_MISURE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_TERM {
            get {
                return ResourceManager.GetString("APPLBL_TIT_TERM", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_TERMS {
            get {
                return ResourceManager.GetString("APPLBL_TIT_TERMS", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT_TERMXOPE {
            get {
                return ResourceManager.GetString("APPLBL_TIT_TERMXOPE", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT2_PAG_OPE_X_TF {
            get {
                return ResourceManager.GetString("APPLBL_TIT2_PAG_OPE_X_TF", resourceCulture);
            }
        }
        
        public static string APPLBL_TIT2_PAG_REPARTI {
            get {
                return ResourceManager.GetString("APPLBL_TIT2_PAG_REPARTI", resourceCulture);
            }
        }
        
        public static string APPLBL_VEICOLO {
            get {
                return ResourceManager.GetString("APPLBL_VEICOLO", resourceCulture);
            }
        }
        
        public static string APPLBL_WATERMARK_UNIMIS {
            get {
                return ResourceManager.GetString("APPLBL_WATERMARK_UNIMIS", resourceCulture);
            }
        }
        
        public static string APPSTR_APERTA {
            get {
                return ResourceManager.GetString("APPSTR_APERTA", resourceCulture);
            }
        }
        
        public static string APPSTR_ARCHIVIO_IN_USO {
            get {
                return ResourceManager.GetString("APPSTR_ARCHIVIO_IN_USO", resourceCulture);
            }
        }
        
        public static string APPSTR_AVOID_LOOP_ARG {
            get {
                return ResourceManager.GetString("APPSTR_AVOID_LOOP_ARG", resourceCulture);
            }
        }
        
        public static string APPSTR_BEHAVIORS_FILENAME {
            get {
                return ResourceManager.GetString("APPSTR_BEHAVIORS_FILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_FOTOGRAFIE {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_FOTOGRAFIE", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_LOG40 {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_LOG40", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_OPERAI {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_OPERAI", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_PRATICHE {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_PRATICHE", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_RIS40 {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_RIS40", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_STATI_LAVORAZIONE {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_STATI_LAVORAZIONE", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_TERMINALI {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_TERMINALI", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_UNIMIS {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_UNIMIS", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_VEICOLI {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_VEICOLI", resourceCulture);
            }
        }
        
        public static string APPSTR_BO_DESCR_VOCI_ORDINI {
            get {
                return ResourceManager.GetString("APPSTR_BO_DESCR_VOCI_ORDINI", resourceCulture);
            }
        }
        
        public static string APPSTR_CLIENTE_CURSOR_PREFIX {
            get {
                return ResourceManager.GetString("APPSTR_CLIENTE_CURSOR_PREFIX", resourceCulture);
            }
        }
        
        public static string APPSTR_CLIENTI_COLUMNS {
            get {
                return ResourceManager.GetString("APPSTR_CLIENTI_COLUMNS", resourceCulture);
            }
        }
        
        public static string APPSTR_CONN_TO_WIADEVICE {
            get {
                return ResourceManager.GetString("APPSTR_CONN_TO_WIADEVICE", resourceCulture);
            }
        }
        
        public static string APPSTR_CONNSTR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_CONNSTR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_CREACLRFUNC_TFMANAGERDB_SCRIPTFILENAME {
            get {
                return ResourceManager.GetString("APPSTR_CREACLRFUNC_TFMANAGERDB_SCRIPTFILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_CREASP_TFMANAGERDB_SCRIPTFILENAME {
            get {
                return ResourceManager.GetString("APPSTR_CREASP_TFMANAGERDB_SCRIPTFILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_CREATAB_TFMANAGERDB_SCRIPTFILENAME {
            get {
                return ResourceManager.GetString("APPSTR_CREATAB_TFMANAGERDB_SCRIPTFILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_DATA_ASSUNZ {
            get {
                return ResourceManager.GetString("APPSTR_DATA_ASSUNZ", resourceCulture);
            }
        }
        
        public static string APPSTR_DATA_ENTR {
            get {
                return ResourceManager.GetString("APPSTR_DATA_ENTR", resourceCulture);
            }
        }
        
        public static string APPSTR_DATA_NASC {
            get {
                return ResourceManager.GetString("APPSTR_DATA_NASC", resourceCulture);
            }
        }
        
        public static string APPSTR_DATA_PREV_CONSEGNA {
            get {
                return ResourceManager.GetString("APPSTR_DATA_PREV_CONSEGNA", resourceCulture);
            }
        }
        
        public static string APPSTR_DATE_WATERMARK {
            get {
                return ResourceManager.GetString("APPSTR_DATE_WATERMARK", resourceCulture);
            }
        }
        
        public static string APPSTR_DBG_INPUTPARAM_INCOERENTI {
            get {
                return ResourceManager.GetString("APPSTR_DBG_INPUTPARAM_INCOERENTI", resourceCulture);
            }
        }
        
        public static string APPSTR_DEF_COLUMN_ORDER_COMMESSE {
            get {
                return ResourceManager.GetString("APPSTR_DEF_COLUMN_ORDER_COMMESSE", resourceCulture);
            }
        }
        
        public static string APPSTR_DEFAULT_FOTO_FILE_EXT {
            get {
                return ResourceManager.GetString("APPSTR_DEFAULT_FOTO_FILE_EXT", resourceCulture);
            }
        }
        
        public static string APPSTR_DEFAULT_STATE_WIADEVICE {
            get {
                return ResourceManager.GetString("APPSTR_DEFAULT_STATE_WIADEVICE", resourceCulture);
            }
        }
        
        public static string APPSTR_DEFAULT_TEXT_COLOR {
            get {
                return ResourceManager.GetString("APPSTR_DEFAULT_TEXT_COLOR", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_ENABLE_COMPLETED {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_ENABLE_COMPLETED", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_ENABLE_PREZZO_VOCIPREDEF {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_ENABLE_PREZZO_VOCIPREDEF", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_ANY_REP {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_ANY_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_LAV_NONE {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_LAV_NONE", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_SENZA_REP {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_SENZA_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_VEIC_LAV_IN_CORSO {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_VEIC_LAV_IN_CORSO", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_VEIC_LAV_NONE {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_VEIC_LAV_NONE", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_FILTRO_VEIC_LAV_STAND_BY {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_FILTRO_VEIC_LAV_STAND_BY", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_INDUSTRIA_40_OPT {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_INDUSTRIA_40_OPT", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_INTERV_RIP {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_INTERV_RIP", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_INTERV_SFU {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_INTERV_SFU", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_INTERV_SOS {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_INTERV_SOS", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_NESSUN_FILTRO_REP {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_NESSUN_FILTRO_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_NESSUN_REPARTO {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_NESSUN_REPARTO", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_NUOVA_VOCE_MAT_PART1 {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_NUOVA_VOCE_MAT_PART1", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_RISORSA_I40_FAKE {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_RISORSA_I40_FAKE", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_TURNI_24_ORE {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_TURNI_24_ORE", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCR_VIS_STATO_ATTOPE_OPT {
            get {
                return ResourceManager.GetString("APPSTR_DESCR_VIS_STATO_ATTOPE_OPT", resourceCulture);
            }
        }
        
        public static string APPSTR_DESCRTERM_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_DESCRTERM_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_DOCUMENTI_COLUMNS {
            get {
                return ResourceManager.GetString("APPSTR_DOCUMENTI_COLUMNS", resourceCulture);
            }
        }
        
        public static string APPSTR_DRAWTEXT_CMD_TIP {
            get {
                return ResourceManager.GetString("APPSTR_DRAWTEXT_CMD_TIP", resourceCulture);
            }
        }
        
        public static string APPSTR_DRAWTEXT_TIP {
            get {
                return ResourceManager.GetString("APPSTR_DRAWTEXT_TIP", resourceCulture);
            }
        }
        
        public static string APPSTR_DRAWWATERMARK_CMD_TIP {
            get {
                return ResourceManager.GetString("APPSTR_DRAWWATERMARK_CMD_TIP", resourceCulture);
            }
        }
        
        public static string APPSTR_ENTRYVALUE_4FALSE {
            get {
                return ResourceManager.GetString("APPSTR_ENTRYVALUE_4FALSE", resourceCulture);
            }
        }
        
        public static string APPSTR_ENTRYVALUE_4TRUE {
            get {
                return ResourceManager.GetString("APPSTR_ENTRYVALUE_4TRUE", resourceCulture);
            }
        }
        
        public static string APPSTR_ENTUSC_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_ENTUSC_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_EXPORT_FOTO {
            get {
                return ResourceManager.GetString("APPSTR_EXPORT_FOTO", resourceCulture);
            }
        }
        
        public static string APPSTR_FATTO_DA_IL_FORMAT {
            get {
                return ResourceManager.GetString("APPSTR_FATTO_DA_IL_FORMAT", resourceCulture);
            }
        }
        
        public static string APPSTR_FILEEXPORT_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_FILEEXPORT_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_FILEIMPORT_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_FILEIMPORT_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_FILEMDB_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_FILEMDB_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_FOTOGALLERYREFL_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_FOTOGALLERYREFL_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_FOTOGALLERYSTYLE_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_FOTOGALLERYSTYLE_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_HINT_NEXT_REP {
            get {
                return ResourceManager.GetString("APPSTR_HINT_NEXT_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_HINT_TEXT_CBOX_ALTRI_TERM {
            get {
                return ResourceManager.GetString("APPSTR_HINT_TEXT_CBOX_ALTRI_TERM", resourceCulture);
            }
        }
        
        public static string APPSTR_HLP_ADDVOCI_SCHEDALAV {
            get {
                return ResourceManager.GetString("APPSTR_HLP_ADDVOCI_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string APPSTR_HLP_DIFF {
            get {
                return ResourceManager.GetString("APPSTR_HLP_DIFF", resourceCulture);
            }
        }
        
        public static string APPSTR_HLP_VIS_FOTO {
            get {
                return ResourceManager.GetString("APPSTR_HLP_VIS_FOTO", resourceCulture);
            }
        }
        
        public static string APPSTR_IDTERM_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_IDTERM_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_IMAGE_EXPORT_SUBFOLDER_PREFIX {
            get {
                return ResourceManager.GetString("APPSTR_IMAGE_EXPORT_SUBFOLDER_PREFIX", resourceCulture);
            }
        }
        
        public static string APPSTR_IMPOSTAZIONI_SECTNAME {
            get {
                return ResourceManager.GetString("APPSTR_IMPOSTAZIONI_SECTNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_INITRICTAB_TFMANAGERDB_SCRIPTFILENAME {
            get {
                return ResourceManager.GetString("APPSTR_INITRICTAB_TFMANAGERDB_SCRIPTFILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_INITTAB_TFMANAGERDB_SCRIPTFILENAME {
            get {
                return ResourceManager.GetString("APPSTR_INITTAB_TFMANAGERDB_SCRIPTFILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_INITTABDBSCRIPT_FILENAME {
            get {
                return ResourceManager.GetString("APPSTR_INITTABDBSCRIPT_FILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_INSERITO_DA_IL_FORMAT {
            get {
                return ResourceManager.GetString("APPSTR_INSERITO_DA_IL_FORMAT", resourceCulture);
            }
        }
        
        public static string APPSTR_INVALID_DATE {
            get {
                return ResourceManager.GetString("APPSTR_INVALID_DATE", resourceCulture);
            }
        }
        
        public static string APPSTR_KEYLOG_LINE_SEPARATOR {
            get {
                return ResourceManager.GetString("APPSTR_KEYLOG_LINE_SEPARATOR", resourceCulture);
            }
        }
        
        public static string APPSTR_LAV_IN_CORSO {
            get {
                return ResourceManager.GetString("APPSTR_LAV_IN_CORSO", resourceCulture);
            }
        }
        
        public static string APPSTR_LAV_IN_CORSO_SHORT {
            get {
                return ResourceManager.GetString("APPSTR_LAV_IN_CORSO_SHORT", resourceCulture);
            }
        }
        
        public static string APPSTR_LAV_TERMINATE {
            get {
                return ResourceManager.GetString("APPSTR_LAV_TERMINATE", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVCOD_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVCOD_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVCOLOR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVCOLOR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVCUBOM_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVCUBOM_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVDESCR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVDESCR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVORAZ_SECTNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVORAZ_SECTNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_LAVTGTEL_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_LAVTGTEL_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MANSCOD_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_MANSCOD_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MANSDESCR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_MANSDESCR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MANSIONI_SECTNAME {
            get {
                return ResourceManager.GetString("APPSTR_MANSIONI_SECTNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MAXROWRESULTSET_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_MAXROWRESULTSET_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MAXTIMEROP_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_MAXTIMEROP_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MODALITA_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_MODALITA_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_MODALOP_5STELLE {
            get {
                return ResourceManager.GetString("APPSTR_MODALOP_5STELLE", resourceCulture);
            }
        }
        
        public static string APPSTR_MODALOP_ESTERNA {
            get {
                return ResourceManager.GetString("APPSTR_MODALOP_ESTERNA", resourceCulture);
            }
        }
        
        public static string APPSTR_MODALOP_TIME_MACHINE {
            get {
                return ResourceManager.GetString("APPSTR_MODALOP_TIME_MACHINE", resourceCulture);
            }
        }
        
        public static string APPSTR_NO_ENTRYNAME_INI_MSG_FORMAT {
            get {
                return ResourceManager.GetString("APPSTR_NO_ENTRYNAME_INI_MSG_FORMAT", resourceCulture);
            }
        }
        
        public static string APPSTR_NONE_WIADEVICE {
            get {
                return ResourceManager.GetString("APPSTR_NONE_WIADEVICE", resourceCulture);
            }
        }
        
        public static string APPSTR_OLTRE_DIR {
            get {
                return ResourceManager.GetString("APPSTR_OLTRE_DIR", resourceCulture);
            }
        }
        
        public static string APPSTR_OLTRE_EXE {
            get {
                return ResourceManager.GetString("APPSTR_OLTRE_EXE", resourceCulture);
            }
        }
        
        public static string APPSTR_OPECOD_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_OPECOD_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_OPENOME_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_OPENOME_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_OPERAI_SECTNAME {
            get {
                return ResourceManager.GetString("APPSTR_OPERAI_SECTNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_ORE_AZI {
            get {
                return ResourceManager.GetString("APPSTR_ORE_AZI", resourceCulture);
            }
        }
        
        public static string APPSTR_PLACEHOLDER_PARAM1 {
            get {
                return ResourceManager.GetString("APPSTR_PLACEHOLDER_PARAM1", resourceCulture);
            }
        }
        
        public static string APPSTR_PLACEHOLDER_PARAM2 {
            get {
                return ResourceManager.GetString("APPSTR_PLACEHOLDER_PARAM2", resourceCulture);
            }
        }
        
        public static string APPSTR_PRATICA_APERTA {
            get {
                return ResourceManager.GetString("APPSTR_PRATICA_APERTA", resourceCulture);
            }
        }
        
        public static string APPSTR_PRATICA_CURSOR_PREFIX {
            get {
                return ResourceManager.GetString("APPSTR_PRATICA_CURSOR_PREFIX", resourceCulture);
            }
        }
        
        public static string APPSTR_PRATICHE_COLUMNS {
            get {
                return ResourceManager.GetString("APPSTR_PRATICHE_COLUMNS", resourceCulture);
            }
        }
        
        public static string APPSTR_PREFIX_DEFAULT_FOTO_DESCR {
            get {
                return ResourceManager.GetString("APPSTR_PREFIX_DEFAULT_FOTO_DESCR", resourceCulture);
            }
        }
        
        public static string APPSTR_REPARTI_COLUMNS {
            get {
                return ResourceManager.GetString("APPSTR_REPARTI_COLUMNS", resourceCulture);
            }
        }
        
        public static string APPSTR_REPARTOGEST_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_REPARTOGEST_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_RISERVATO_SECTNAME {
            get {
                return ResourceManager.GetString("APPSTR_RISERVATO_SECTNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_SCALING_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_SCALING_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_SCALINGFACTOR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_SCALINGFACTOR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_SCRIPT_EXPORT_SELESTA {
            get {
                return ResourceManager.GetString("APPSTR_SCRIPT_EXPORT_SELESTA", resourceCulture);
            }
        }
        
        public static string APPSTR_SEARCH_FOR_DESCR_VEIC {
            get {
                return ResourceManager.GetString("APPSTR_SEARCH_FOR_DESCR_VEIC", resourceCulture);
            }
        }
        
        public static string APPSTR_SEARCH_FOR_TARGA {
            get {
                return ResourceManager.GetString("APPSTR_SEARCH_FOR_TARGA", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_CLIENTE_HINT {
            get {
                return ResourceManager.GetString("APPSTR_SEL_CLIENTE_HINT", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_CUBOM_HINT {
            get {
                return ResourceManager.GetString("APPSTR_SEL_CUBOM_HINT", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_FOLDER {
            get {
                return ResourceManager.GetString("APPSTR_SEL_FOLDER", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_FOTO {
            get {
                return ResourceManager.GetString("APPSTR_SEL_FOTO", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_LOGO {
            get {
                return ResourceManager.GetString("APPSTR_SEL_LOGO", resourceCulture);
            }
        }
        
        public static string APPSTR_SEL_TARGA_HINT {
            get {
                return ResourceManager.GetString("APPSTR_SEL_TARGA_HINT", resourceCulture);
            }
        }
        
        public static string APPSTR_SELECTED_OLTREDBNAME_ESTERNO {
            get {
                return ResourceManager.GetString("APPSTR_SELECTED_OLTREDBNAME_ESTERNO", resourceCulture);
            }
        }
        
        public static string APPSTR_SELESTA_DEF_FILENAME {
            get {
                return ResourceManager.GetString("APPSTR_SELESTA_DEF_FILENAME", resourceCulture);
            }
        }
        
        public static string APPSTR_SELEZ {
            get {
                return ResourceManager.GetString("APPSTR_SELEZ", resourceCulture);
            }
        }
        
        public static string APPSTR_SKIN_BASIC {
            get {
                return ResourceManager.GetString("APPSTR_SKIN_BASIC", resourceCulture);
            }
        }
        
        public static string APPSTR_SKIN_DEFENTRYVALUE {
            get {
                return ResourceManager.GetString("APPSTR_SKIN_DEFENTRYVALUE", resourceCulture);
            }
        }
        
        public static string APPSTR_SKIN_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_SKIN_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_SKIN_TOYOTA {
            get {
                return ResourceManager.GetString("APPSTR_SKIN_TOYOTA", resourceCulture);
            }
        }
        
        public static string APPSTR_SPSERVER_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_SPSERVER_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_STANDALONE_SAFENET_KEY_DESCR {
            get {
                return ResourceManager.GetString("APPSTR_STANDALONE_SAFENET_KEY_DESCR", resourceCulture);
            }
        }
        
        public static string APPSTR_STATOPRA_QUALSIASI {
            get {
                return ResourceManager.GetString("APPSTR_STATOPRA_QUALSIASI", resourceCulture);
            }
        }
        
        public static string APPSTR_TAG_NESSUN_REP {
            get {
                return ResourceManager.GetString("APPSTR_TAG_NESSUN_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_TAG_QUALSIASI_REP {
            get {
                return ResourceManager.GetString("APPSTR_TAG_QUALSIASI_REP", resourceCulture);
            }
        }
        
        public static string APPSTR_TAG_QUALSIASI_STATOPRA {
            get {
                return ResourceManager.GetString("APPSTR_TAG_QUALSIASI_STATOPRA", resourceCulture);
            }
        }
        
        public static string APPSTR_TAG_TUTTO {
            get {
                return ResourceManager.GetString("APPSTR_TAG_TUTTO", resourceCulture);
            }
        }
        
        public static string APPSTR_TEMASOLOCONFOTO_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_TEMASOLOCONFOTO_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_TF_SETTINGS {
            get {
                return ResourceManager.GetString("APPSTR_TF_SETTINGS", resourceCulture);
            }
        }
        
        public static string APPSTR_TIMBRATURA_LAVORAZIONI {
            get {
                return ResourceManager.GetString("APPSTR_TIMBRATURA_LAVORAZIONI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIMBRATURA_OREAZIENDA {
            get {
                return ResourceManager.GetString("APPSTR_TIMBRATURA_OREAZIENDA", resourceCulture);
            }
        }
        
        public static string APPSTR_TIMBRATURA_PRESENZE {
            get {
                return ResourceManager.GetString("APPSTR_TIMBRATURA_PRESENZE", resourceCulture);
            }
        }
        
        public static string APPSTR_TIMEROP_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_TIMEROP_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_CB_VEICOLI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_CB_VEICOLI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_CMD_DEL {
            get {
                return ResourceManager.GetString("APPSTR_TIP_CMD_DEL", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_CMD_EDIT {
            get {
                return ResourceManager.GetString("APPSTR_TIP_CMD_EDIT", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DATE_END_INI_INCOERENTI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DATE_END_INI_INCOERENTI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DATE_INI_END_INCOERENTI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DATE_INI_END_INCOERENTI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DATE_INI_END_STESSO_GIORNO {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DATE_INI_END_STESSO_GIORNO", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DATE_RANGE {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DATE_RANGE", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DIFFERENZIA_LAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DIFFERENZIA_LAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DIFFERENZIA_MAN {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DIFFERENZIA_MAN", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DRAGNDROP_REPARTI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DRAGNDROP_REPARTI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DRAGNDROP_SEQREPARTI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DRAGNDROP_SEQREPARTI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_DURATA_TIMEROP {
            get {
                return ResourceManager.GetString("APPSTR_TIP_DURATA_TIMEROP", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_ENABLE_DURATA_LAVORO {
            get {
                return ResourceManager.GetString("APPSTR_TIP_ENABLE_DURATA_LAVORO", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_ENABLE_VIS_PREZZI {
            get {
                return ResourceManager.GetString("APPSTR_TIP_ENABLE_VIS_PREZZI", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_ENT_USC {
            get {
                return ResourceManager.GetString("APPSTR_TIP_ENT_USC", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_INFO_RIS40 {
            get {
                return ResourceManager.GetString("APPSTR_TIP_INFO_RIS40", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_INS_VOCE_SCHEDALAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_INS_VOCE_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_INVALID_DATETIME {
            get {
                return ResourceManager.GetString("APPSTR_TIP_INVALID_DATETIME", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_INVALID_PATH {
            get {
                return ResourceManager.GetString("APPSTR_TIP_INVALID_PATH", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_INVALID_SMALLDATETIME {
            get {
                return ResourceManager.GetString("APPSTR_TIP_INVALID_SMALLDATETIME", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_MAIN_WIN_STATE {
            get {
                return ResourceManager.GetString("APPSTR_TIP_MAIN_WIN_STATE", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_MAIN_WIN_STYLE {
            get {
                return ResourceManager.GetString("APPSTR_TIP_MAIN_WIN_STYLE", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_MODIFY_NOT_ENABLED_ON_LOCK {
            get {
                return ResourceManager.GetString("APPSTR_TIP_MODIFY_NOT_ENABLED_ON_LOCK", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_NO_DEL_EDIT_VOCE_SCHEDALAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_NO_DEL_EDIT_VOCE_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_NO_EDIT_VOCE_SCHEDALAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_NO_EDIT_VOCE_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_SET_WEBCAM_APP_CMD {
            get {
                return ResourceManager.GetString("APPSTR_TIP_SET_WEBCAM_APP_CMD", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_SPOSTA_LAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_SPOSTA_LAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_TERMINA_LAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_TERMINA_LAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TIP_UPD_VOCE_SCHEDALAV {
            get {
                return ResourceManager.GetString("APPSTR_TIP_UPD_VOCE_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string APPSTR_TOUCH_CURSOR_PREFIX {
            get {
                return ResourceManager.GetString("APPSTR_TOUCH_CURSOR_PREFIX", resourceCulture);
            }
        }
        
        public static string APPSTR_TOUCHCONNSTR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_TOUCHCONNSTR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_TUSHY_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_TUSHY_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_ADD_VOCI_I40 {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_ADD_VOCI_I40", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_AVATAR_CLI {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_AVATAR_CLI", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_CAR {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_CAR", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_CMDLNK_GENERICO {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_CMDLNK_GENERICO", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_CUBOMAGN {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_CUBOMAGN", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_DATABASE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_DATABASE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_DIFF_ANALITICA {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_DIFF_ANALITICA", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_DIFF_OFF {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_DIFF_OFF", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_DIFF_PER_REPARTO {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_DIFF_PER_REPARTO", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_DIFFERENZIAZIONI {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_DIFFERENZIAZIONI", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_ENTUSC_OFF {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_ENTUSC_OFF", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_ENTUSC_ON {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_ENTUSC_ON", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_FOTOCAMERA {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_FOTOCAMERA", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_INDUSTRIA_40 {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_INDUSTRIA_40", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_LATTONIERE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_LATTONIERE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_LAVORAZIONI {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_LAVORAZIONI", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_MANSIONI {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_MANSIONI", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_MECCANICO {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_MECCANICO", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_MODAL_OP {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_MODAL_OP", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_MONTATORE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_MONTATORE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_NOTE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_NOTE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_OPE_GENERICO {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_OPE_GENERICO", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_ORDINAMENTO {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_ORDINAMENTO", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_REPARTI {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_REPARTI", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_RIPARAZIONE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_RIPARAZIONE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_SFUMATURA {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_SFUMATURA", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_SKIN {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_SKIN", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_SOSTITUZIONE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_SOSTITUZIONE", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_TF {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_TF", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_TIMER_OFF {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_TIMER_OFF", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_TIMER_ON {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_TIMER_ON", resourceCulture);
            }
        }
        
        public static string APPSTR_URIPACK_VERNICIATORE {
            get {
                return ResourceManager.GetString("APPSTR_URIPACK_VERNICIATORE", resourceCulture);
            }
        }
        
        public static string APPSTR_USERINPUT_ALERT_SETDATA {
            get {
                return ResourceManager.GetString("APPSTR_USERINPUT_ALERT_SETDATA", resourceCulture);
            }
        }
        
        public static string APPSTR_USSYSTEMCONNSTR_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_USSYSTEMCONNSTR_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_VEICOLI_COLUMNS {
            get {
                return ResourceManager.GetString("APPSTR_VEICOLI_COLUMNS", resourceCulture);
            }
        }
        
        public static string APPSTR_VEICOLO_CURSOR_PREFIX {
            get {
                return ResourceManager.GetString("APPSTR_VEICOLO_CURSOR_PREFIX", resourceCulture);
            }
        }
        
        public static string APPSTR_VKONWIN8_ENTRYNAME {
            get {
                return ResourceManager.GetString("APPSTR_VKONWIN8_ENTRYNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_WRONG_WIADEVICE {
            get {
                return ResourceManager.GetString("APPSTR_WRONG_WIADEVICE", resourceCulture);
            }
        }
        
        public static string APPSTR_XCDG_DATAINIZIO_FIELDNAME {
            get {
                return ResourceManager.GetString("APPSTR_XCDG_DATAINIZIO_FIELDNAME", resourceCulture);
            }
        }
        
        public static string APPSTR_XCDG_OPERATORE_FIELDNAME {
            get {
                return ResourceManager.GetString("APPSTR_XCDG_OPERATORE_FIELDNAME", resourceCulture);
            }
        }
        
        public static System.IO.UnmanagedMemoryStream CAMERA_FOCUS {
            get {
                return ResourceManager.GetStream("CAMERA_FOCUS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CAN_DIFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CAN_DIFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CHNG_ANAG_CLI {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CHNG_ANAG_CLI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CHNG_ANAG_VEI {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CHNG_ANAG_VEI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CHNG_PROP_VEICOLO {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CHNG_PROP_VEICOLO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CHNG_STATOPRA_DA_ALTRO_UTENTE {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CHNG_STATOPRA_DA_ALTRO_UTENTE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CONFIGURA_DA_TFMANAGER {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CONFIGURA_DA_TFMANAGER", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CONV_OLTREDB {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CONV_OLTREDB", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_CORREGGERE_TIMBR {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_CORREGGERE_TIMBR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_EXPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_EXPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_PENDING_MODIFIED {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_PENDING_MODIFIED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_RISORSA_I40 {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_RISORSA_I40", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ALERT_SPOSTA_IN {
            get {
                return ResourceManager.GetString("USRMSGTXT_ALERT_SPOSTA_IN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ANNULLATA_SELEZ_DB {
            get {
                return ResourceManager.GetString("USRMSGTXT_ANNULLATA_SELEZ_DB", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_APP_ALREADY_RUNNING {
            get {
                return ResourceManager.GetString("USRMSGTXT_APP_ALREADY_RUNNING", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_APP_CANT_RUN {
            get {
                return ResourceManager.GetString("USRMSGTXT_APP_CANT_RUN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ARGUMENT_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_ARGUMENT_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ARGUMENT_NULL_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_ARGUMENT_NULL_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ASK_SAVE_MODIFIED_FOTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_ASK_SAVE_MODIFIED_FOTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_AVV_DATE_INCOERENTI {
            get {
                return ResourceManager.GetString("USRMSGTXT_AVV_DATE_INCOERENTI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_AVV_FINELAV_AUTOM {
            get {
                return ResourceManager.GetString("USRMSGTXT_AVV_FINELAV_AUTOM", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_AVV_MSGTXT_CHANGED {
            get {
                return ResourceManager.GetString("USRMSGTXT_AVV_MSGTXT_CHANGED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_AVVISO {
            get {
                return ResourceManager.GetString("USRMSGTXT_AVVISO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANC_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANC_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANC_FAILED_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANC_FAILED_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANC_VOCI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANC_VOCI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOT_DEL_REPARTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOT_DEL_REPARTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOT_DEL_RISORSA_I40 {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOT_DEL_RISORSA_I40", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOT_DEL_TIPOLAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOT_DEL_TIPOLAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOT_DEL_UNITA_DI_MISURA {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOT_DEL_UNITA_DI_MISURA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOT_INS_NEW_MANS {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOT_INS_NEW_MANS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CANNOTMODIFY_SEQ_REPARTI {
            get {
                return ResourceManager.GetString("USRMSGTXT_CANNOTMODIFY_SEQ_REPARTI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CATEGORIA_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_CATEGORIA_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CHECK_USSYSTEM_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_CHECK_USSYSTEM_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CHIUDERE_INILAV_USCITA {
            get {
                return ResourceManager.GetString("USRMSGTXT_CHIUDERE_INILAV_USCITA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CLIENTE {
            get {
                return ResourceManager.GetString("USRMSGTXT_CLIENTE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CLIENTE_LOCKED {
            get {
                return ResourceManager.GetString("USRMSGTXT_CLIENTE_LOCKED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CLOSE_APP_BEFORE_CONV {
            get {
                return ResourceManager.GetString("USRMSGTXT_CLOSE_APP_BEFORE_CONV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CMD_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_CMD_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CMD_STDERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_CMD_STDERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CODICE {
            get {
                return ResourceManager.GetString("USRMSGTXT_CODICE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_COMMAND_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_COMMAND_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_COMPANY_FISCAL_ID_NOT_MATCH_LICENSE_FISCAL_ID {
            get {
                return ResourceManager.GetString("USRMSGTXT_COMPANY_FISCAL_ID_NOT_MATCH_LICENSE_FISCAL_ID", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_COMPANY_FISCAL_ID_NOT_SET {
            get {
                return ResourceManager.GetString("USRMSGTXT_COMPANY_FISCAL_ID_NOT_SET", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_ADDVOCI_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_ADDVOCI_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_ADDVOCI_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_ADDVOCI_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_ASK_EXPORT_FOTO_CREATE_FOLDER {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_ASK_EXPORT_FOTO_CREATE_FOLDER", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_CHANGE_ATT_LAV_INCORSO {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_CHANGE_ATT_LAV_INCORSO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_COMPLETED_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_COMPLETED_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_COMPLETED_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_COMPLETED_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_CONV_OLTREDB {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_CONV_OLTREDB", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_DB_SEL {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_DB_SEL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_DEL {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_DEL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_DEL_VOCI {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_DEL_VOCI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_DURATA_TIMER {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_DURATA_TIMER", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_ENDLAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_ENDLAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_ENTUSC_ONOFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_ENTUSC_ONOFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_EXPORT_FOTO_CREATE_FOLDER {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_EXPORT_FOTO_CREATE_FOLDER", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_FINE_I40_SESSION {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_FINE_I40_SESSION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_INDUSTRIA40_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_INDUSTRIA40_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_INDUSTRIA40_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_INDUSTRIA40_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_INSERT_SCHEDALAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_INSERT_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_MODE_OP {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_MODE_OP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_NOME_SENTPSRVR {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_NOME_SENTPSRVR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_PREZZO_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_PREZZO_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_PREZZO_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_PREZZO_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_RESTORE {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_RESTORE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_SAVE_IMAGE_THAN_EXPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_SAVE_IMAGE_THAN_EXPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_SKIN {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_SKIN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_SPOSTA_IN_NEXT_REP {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_SPOSTA_IN_NEXT_REP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_SPOSTA_LAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_SPOSTA_LAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_TIMER_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_TIMER_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_TIMER_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_TIMER_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_TURNI_24_ORE_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_TURNI_24_ORE_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_TURNI_24_ORE_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_TURNI_24_ORE_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_VIS_FOTO_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_VIS_FOTO_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_VIS_FOTO_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_VIS_FOTO_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_VIS_STATO_ATTOPE_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_VIS_STATO_ATTOPE_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONF_VIS_STATO_ATTOPE_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONF_VIS_STATO_ATTOPE_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONFERMI {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONFERMI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONN_STR_EMPTY {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONN_STR_EMPTY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONN_STR_ERR {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONN_STR_ERR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONTACT_SUPPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONTACT_SUPPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONTROLLARE_DATASYS {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONTROLLARE_DATASYS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONV_PLEASE_WAIT {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONV_PLEASE_WAIT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_CONVDB_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_CONVDB_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DAL_INIT_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_DAL_INIT_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DATA_WILL_NOT_SAVED {
            get {
                return ResourceManager.GetString("USRMSGTXT_DATA_WILL_NOT_SAVED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DB_CONV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_DB_CONV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DB_IN_USO {
            get {
                return ResourceManager.GetString("USRMSGTXT_DB_IN_USO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DB_NAME_EMPTY {
            get {
                return ResourceManager.GetString("USRMSGTXT_DB_NAME_EMPTY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DB_VER_NON_LEGGIBILE {
            get {
                return ResourceManager.GetString("USRMSGTXT_DB_VER_NON_LEGGIBILE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DB_VER_PIU_RECENTE {
            get {
                return ResourceManager.GetString("USRMSGTXT_DB_VER_PIU_RECENTE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DEF_DB_UNUSABLE {
            get {
                return ResourceManager.GetString("USRMSGTXT_DEF_DB_UNUSABLE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DELMODIFIED_DA_ALTRO_UT {
            get {
                return ResourceManager.GetString("USRMSGTXT_DELMODIFIED_DA_ALTRO_UT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_DIR_NOT_FOUND_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_DIR_NOT_FOUND_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EMPTYDB_NOINI_HINT {
            get {
                return ResourceManager.GetString("USRMSGTXT_EMPTYDB_NOINI_HINT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ENTRATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_ENTRATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ENTRATA_GIAEXIST {
            get {
                return ResourceManager.GetString("USRMSGTXT_ENTRATA_GIAEXIST", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ENTRATA_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_ENTRATA_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ERR_ATT_NON_SCELTA {
            get {
                return ResourceManager.GetString("USRMSGTXT_ERR_ATT_NON_SCELTA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_ERR_FORMATO_DATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_ERR_FORMATO_DATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EXCEPTION_NUM_DESCR {
            get {
                return ResourceManager.GetString("USRMSGTXT_EXCEPTION_NUM_DESCR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EXIST_CONS {
            get {
                return ResourceManager.GetString("USRMSGTXT_EXIST_CONS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EXIST_LAVINCORSO_NO_TERMLAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_EXIST_LAVINCORSO_NO_TERMLAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EXPORT_DATA_POSERR {
            get {
                return ResourceManager.GetString("USRMSGTXT_EXPORT_DATA_POSERR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_EXPORT_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_EXPORT_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FILE_NOT_FOUND_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_FILE_NOT_FOUND_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FILEWATCHER_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_FILEWATCHER_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FILTRI_FILE_BMPJPBPNGGIF {
            get {
                return ResourceManager.GetString("USRMSGTXT_FILTRI_FILE_BMPJPBPNGGIF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FINELAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_FINELAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FINELAV_AUTOM {
            get {
                return ResourceManager.GetString("USRMSGTXT_FINELAV_AUTOM", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_FINELAV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_FINELAV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_IMAGE_EXPORT_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_IMAGE_EXPORT_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INFO_CANNOT_RUN_OLTRE {
            get {
                return ResourceManager.GetString("USRMSGTXT_INFO_CANNOT_RUN_OLTRE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INFO_DIFF_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_INFO_DIFF_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INFO_REPARTI_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_INFO_REPARTI_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INILAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_INILAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INILAV_GIAEXIST {
            get {
                return ResourceManager.GetString("USRMSGTXT_INILAV_GIAEXIST", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INILAV_MULTIPLA_X_I40 {
            get {
                return ResourceManager.GetString("USRMSGTXT_INILAV_MULTIPLA_X_I40", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INILAV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_INILAV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INIT_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_INIT_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INS_DESCR {
            get {
                return ResourceManager.GetString("USRMSGTXT_INS_DESCR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INSUFFICIENTMEMORY_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_INSUFFICIENTMEMORY_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INTERNAL_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_INTERNAL_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_INVALID_DATA_4EXPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_INVALID_DATA_4EXPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_IO_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_IO_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LICENSE_EXCEED_MAX_DURATION_DAYS_LIMIT {
            get {
                return ResourceManager.GetString("USRMSGTXT_LICENSE_EXCEED_MAX_DURATION_DAYS_LIMIT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LICENSE_FISCAL_ID_NOT_SET {
            get {
                return ResourceManager.GetString("USRMSGTXT_LICENSE_FISCAL_ID_NOT_SET", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LICENSE_NEED_UPDATE {
            get {
                return ResourceManager.GetString("USRMSGTXT_LICENSE_NEED_UPDATE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LICENZA_SCADUTA {
            get {
                return ResourceManager.GetString("USRMSGTXT_LICENZA_SCADUTA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_DEFAULT_SKIN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_DEFAULT_SKIN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_FAILED_DATICANC {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_FAILED_DATICANC", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_IMAGE_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_IMAGE_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_IMAGE_FAILED_DETT_IO {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_IMAGE_FAILED_DETT_IO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_IMAGE_FAILED_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_IMAGE_FAILED_NOTSUPPORTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_OPZIONI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_OPZIONI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_OPZIONI_PROGRAMMA_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_OPZIONI_PROGRAMMA_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_SKIN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_SKIN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_SQLCMD_FAIL {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_SQLCMD_FAIL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOAD_XML_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOAD_XML_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_LOCK_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_LOCK_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MANSIONE {
            get {
                return ResourceManager.GetString("USRMSGTXT_MANSIONE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MANSIONE_BASE {
            get {
                return ResourceManager.GetString("USRMSGTXT_MANSIONE_BASE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_CORR_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_CORR_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_DATI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_DATI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_FAILED_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_FAILED_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_LAV_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_LAV_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_SET_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_SET_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_SET_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_SET_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MEM_VOCI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_MEM_VOCI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MODULO_NON_ATTIVO {
            get {
                return ResourceManager.GetString("USRMSGTXT_MODULO_NON_ATTIVO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_MSGBOX_TIMEOUT {
            get {
                return ResourceManager.GetString("USRMSGTXT_MSGBOX_TIMEOUT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NEWIDTERM_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_NEWIDTERM_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NEWLAV_DISABLED {
            get {
                return ResourceManager.GetString("USRMSGTXT_NEWLAV_DISABLED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_CONN {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_CONN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_DATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_DATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_DATASOURCE_INI {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_DATASOURCE_INI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_DEL_ATTPREDEF {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_DEL_ATTPREDEF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_DETAILS {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_DETAILS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_EFFECT_ON_TF_MOD_ESTERNA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_EFFECT_ON_TF_MOD_ESTERNA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_ENT_FOR_INILAV_NOW {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_ENT_FOR_INILAV_NOW", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_IMPORT_FOTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_IMPORT_FOTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_ALIQIVA_ORD {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_ALIQIVA_ORD", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_ASSOC {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_ASSOC", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_ATTBASEDATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_ATTBASEDATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_ATTOPEDATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_ATTOPEDATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_CATEGORIE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_CATEGORIE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_CLIENTE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_CLIENTE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_CUBILIBRE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_CUBILIBRE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_DOCIMG {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_DOCIMG", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_FOTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_FOTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_I40XOREBADGE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_I40XOREBADGE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_OPEDATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_OPEDATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_OREAZI {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_OREAZI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_OREBADGE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_OREBADGE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_OREPRE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_OREPRE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_REPARTI {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_REPARTI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_RISORSE_I40 {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_RISORSE_I40", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_SCHEDALAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_SCHEDALAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_SENSORI_I40 {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_SENSORI_I40", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_SINGLE_FOTO_IMAGE_DATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_SINGLE_FOTO_IMAGE_DATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_STATI_LAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_STATI_LAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_STATI_PRA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_STATI_PRA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_TIPOLAV {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_TIPOLAV", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_UNIMIS {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_UNIMIS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_VEICDALAVDATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_VEICDALAVDATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_VEICINLAVDATA {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_VEICINLAVDATA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_VOCEORDRIC {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_VOCEORDRIC", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_VOCI5STELLE {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_VOCI5STELLE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_LOAD_VOCICOMPL {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_LOAD_VOCICOMPL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_PASSWORD_INI {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_PASSWORD_INI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_TERM {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_TERM", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_TERM_NO_DB {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_TERM_NO_DB", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_TIMB_ENT {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_TIMB_ENT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_UPD_ATTPREDEF {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_UPD_ATTPREDEF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NO_USERID_INI {
            get {
                return ResourceManager.GetString("USRMSGTXT_NO_USERID_INI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NOLIC_TO_TUN_APP {
            get {
                return ResourceManager.GetString("USRMSGTXT_NOLIC_TO_TUN_APP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NONE_FOTO_EXPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_NONE_FOTO_EXPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NOT_MODIFIED {
            get {
                return ResourceManager.GetString("USRMSGTXT_NOT_MODIFIED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NOTA_LAV_CONTEMP {
            get {
                return ResourceManager.GetString("USRMSGTXT_NOTA_LAV_CONTEMP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_NOTERM_UPDATED {
            get {
                return ResourceManager.GetString("USRMSGTXT_NOTERM_UPDATED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OBJECT_DISPOSED_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_OBJECT_DISPOSED_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OK_FOTO_EXPORT {
            get {
                return ResourceManager.GetString("USRMSGTXT_OK_FOTO_EXPORT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OK_FOTO_EXPORT_PARZIALE {
            get {
                return ResourceManager.GetString("USRMSGTXT_OK_FOTO_EXPORT_PARZIALE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OLTRE3D_RUN_CONDITIONS {
            get {
                return ResourceManager.GetString("USRMSGTXT_OLTRE3D_RUN_CONDITIONS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OLTRE3D_RUN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_OLTRE3D_RUN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OLTREDB_NON_CONVERTIBILE {
            get {
                return ResourceManager.GetString("USRMSGTXT_OLTREDB_NON_CONVERTIBILE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OPENOLTREDBCONN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_OPENOLTREDBCONN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OPENSYSDBCONN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_OPENSYSDBCONN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OPENTOUCHDBCONN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_OPENTOUCHDBCONN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OPENUSSYSTEMDBCONN_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_OPENUSSYSTEMDBCONN_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_OUTOFMEMORY_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_OUTOFMEMORY_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PART_OPERATORI {
            get {
                return ResourceManager.GetString("USRMSGTXT_PART_OPERATORI", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PATH_TOO_LONG_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_PATH_TOO_LONG_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PAUSALAV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_PAUSALAV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PIN_ERRATO {
            get {
                return ResourceManager.GetString("USRMSGTXT_PIN_ERRATO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PLEASE_WAIT {
            get {
                return ResourceManager.GetString("USRMSGTXT_PLEASE_WAIT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PRATICA {
            get {
                return ResourceManager.GetString("USRMSGTXT_PRATICA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PROMEM_COMPILA_DATI_VEIC {
            get {
                return ResourceManager.GetString("USRMSGTXT_PROMEM_COMPILA_DATI_VEIC", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PROMEM_CORR_OFF {
            get {
                return ResourceManager.GetString("USRMSGTXT_PROMEM_CORR_OFF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PROMEM_CORR_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_PROMEM_CORR_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_PROMEM_DO_CORR_ON {
            get {
                return ResourceManager.GetString("USRMSGTXT_PROMEM_DO_CORR_ON", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_QUERYCHECK_ENTUSC_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_QUERYCHECK_ENTUSC_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_QUERYCHECK_INILAV_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_QUERYCHECK_INILAV_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_QUERYCHECK_INILAV_OREAZI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_QUERYCHECK_INILAV_OREAZI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_QUERYCHECK_LAVTERM {
            get {
                return ResourceManager.GetString("USRMSGTXT_QUERYCHECK_LAVTERM", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_QUERYCOLNAME_NOTFOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_QUERYCOLNAME_NOTFOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_CLOSE_ORDINI_RICAMBI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_CLOSE_ORDINI_RICAMBI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_DB_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_DB_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_EXTDATA_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_EXTDATA_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_ROW_COUNT_FALLITA {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_ROW_COUNT_FALLITA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_SQLSRVR_VER_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_SQLSRVR_VER_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_STATO_ORDINE_RICAMBI_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_STATO_ORDINE_RICAMBI_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_VER_OLTREDB_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_VER_OLTREDB_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_READ_WIADEVICE_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_READ_WIADEVICE_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_REDO_UPD_DBSEL {
            get {
                return ResourceManager.GetString("USRMSGTXT_REDO_UPD_DBSEL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_RESTART_TF {
            get {
                return ResourceManager.GetString("USRMSGTXT_RESTART_TF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_RIPRESALAV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_RIPRESALAV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SAVE_CURRENT_MODIFIED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SAVE_CURRENT_MODIFIED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SAVE_IMAGE_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SAVE_IMAGE_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SCEGLI_FOTO_OPE {
            get {
                return ResourceManager.GetString("USRMSGTXT_SCEGLI_FOTO_OPE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SECURITY_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_SECURITY_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SET_DB_ONLINE_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SET_DB_ONLINE_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_DISABLED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_DISABLED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_EXPIRED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_EXPIRED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_MANY {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_MANY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_MOVED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_MOVED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_LIC_UNEXPECTED_ERR {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_LIC_UNEXPECTED_ERR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_MAX_COUNT_USER_REACHED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_MAX_COUNT_USER_REACHED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_MESSAGE_FRMT {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_MESSAGE_FRMT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_PRODOTTO_UNEXPECTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_PRODOTTO_UNEXPECTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_USSS_OLD {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_USSS_OLD", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SOFTKEY_WRONG_SYSTEM_DATE {
            get {
                return ResourceManager.GetString("USRMSGTXT_SOFTKEY_WRONG_SYSTEM_DATE", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SP_COMPANY_FISCAL_ID_NOT_MATCH {
            get {
                return ResourceManager.GetString("USRMSGTXT_SP_COMPANY_FISCAL_ID_NOT_MATCH", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SP_ECCEZIONE_N {
            get {
                return ResourceManager.GetString("USRMSGTXT_SP_ECCEZIONE_N", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SP_ERROR_GENERICO {
            get {
                return ResourceManager.GetString("USRMSGTXT_SP_ERROR_GENERICO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SP_NETWORK_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_SP_NETWORK_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SP_UNIT_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_SP_UNIT_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_STOP {
            get {
                return ResourceManager.GetString("USRMSGTXT_STOP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_STOP_APP {
            get {
                return ResourceManager.GetString("USRMSGTXT_STOP_APP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_STOP_DATI_LOCKED {
            get {
                return ResourceManager.GetString("USRMSGTXT_STOP_DATI_LOCKED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SUPERPRO_API_LIB_DLL_FAIL {
            get {
                return ResourceManager.GetString("USRMSGTXT_SUPERPRO_API_LIB_DLL_FAIL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SUPERPRO_API_LIB_DLL_WRONG {
            get {
                return ResourceManager.GetString("USRMSGTXT_SUPERPRO_API_LIB_DLL_WRONG", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_SWITCHTO_ESTERNA {
            get {
                return ResourceManager.GetString("USRMSGTXT_SWITCHTO_ESTERNA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_TOO_MUCH_RUNNING_APP {
            get {
                return ResourceManager.GetString("USRMSGTXT_TOO_MUCH_RUNNING_APP", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UNAUTHORIZED_ACCESS_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_UNAUTHORIZED_ACCESS_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPD_ATTOPE_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPD_ATTOPE_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPD_DBTOUCH_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPD_DBTOUCH_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPD_FAIL_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPD_FAIL_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPD_FATTO_DA_ALTRO_UT {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPD_FATTO_DA_ALTRO_UT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPD_OPERAIO_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPD_OPERAIO_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPDATE_FINELAV_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPDATE_FINELAV_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_UPDATE_PAUSALAV_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_UPDATE_PAUSALAV_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_URI_FORMAT_EXCEPTION {
            get {
                return ResourceManager.GetString("USRMSGTXT_URI_FORMAT_EXCEPTION", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USCITA {
            get {
                return ResourceManager.GetString("USRMSGTXT_USCITA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USCITA_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_USCITA_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USCITA_TOUCHFLOW {
            get {
                return ResourceManager.GetString("USRMSGTXT_USCITA_TOUCHFLOW", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USE_ONLY_CFG_TF {
            get {
                return ResourceManager.GetString("USRMSGTXT_USE_ONLY_CFG_TF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USER_CANCEL {
            get {
                return ResourceManager.GetString("USRMSGTXT_USER_CANCEL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_USSOFTSERVICE_NOT_FOUND {
            get {
                return ResourceManager.GetString("USRMSGTXT_USSOFTSERVICE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_VEICOLO {
            get {
                return ResourceManager.GetString("USRMSGTXT_VEICOLO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_APP_CLOSING_WHILE_TASKS_RUN {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_APP_CLOSING_WHILE_TASKS_RUN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_END_TEXT_MODIFY_ON_SAVE_FOTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_END_TEXT_MODIFY_ON_SAVE_FOTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_EXPORT_BY_TARGA {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_EXPORT_BY_TARGA", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_IMAGE_EXPORT_ARGS {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_IMAGE_EXPORT_ARGS", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_IMAGE_FUNCTION_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_IMAGE_FUNCTION_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_IMAGE_NULL {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_IMAGE_NULL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_LOAD_FOTO_WHILE_TASKS_RUN {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_LOAD_FOTO_WHILE_TASKS_RUN", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_SAVE_RISORSE_I40_ON_DUPLICATE_KEY {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_SAVE_RISORSE_I40_ON_DUPLICATE_KEY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_SAVE_SENSORI_I40_ON_DUPLICATE_KEY {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_SAVE_SENSORI_I40_ON_DUPLICATE_KEY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_SAVED_MODIFY {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_SAVED_MODIFY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARN_UPDATE_IMAGE_FAIL {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARN_UPDATE_IMAGE_FAIL", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARNING_DEL_IMPORTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARNING_DEL_IMPORTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WARNING_LOADFOTO_MEMORY {
            get {
                return ResourceManager.GetString("USRMSGTXT_WARNING_LOADFOTO_MEMORY", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WEBCAM_APP_FILEWATCHER_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_WEBCAM_APP_FILEWATCHER_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_COM_E_FAIL_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_COM_E_FAIL_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_COM_GENERIC_DETT {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_COM_GENERIC_DETT", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_CONNECTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_CONNECTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_DISCONNECTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_DISCONNECTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_DISCONNECTED1 {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_DISCONNECTED1", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_DRIVER_ERROR {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_DRIVER_ERROR", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_NOTCONNECTED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_NOTCONNECTED", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_OP_RILEVAMENTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_OP_RILEVAMENTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_OP_RILEVAMENTO_RESULTNEG {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_OP_RILEVAMENTO_RESULTNEG", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_OP_SEL_FOTO {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_OP_SEL_FOTO", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_OP_TRASF {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_OP_TRASF", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WIADEVICE_OP_USER_BREAK {
            get {
                return ResourceManager.GetString("USRMSGTXT_WIADEVICE_OP_USER_BREAK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WRITE_COPPIA_INIFINELAV_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_WRITE_COPPIA_INIFINELAV_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WRITE_FINELAV_GIA_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_WRITE_FINELAV_GIA_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WRITE_FINELAVORI_OK {
            get {
                return ResourceManager.GetString("USRMSGTXT_WRITE_FINELAVORI_OK", resourceCulture);
            }
        }
        
        public static string USRMSGTXT_WRITE_TIMBR_FAILED {
            get {
                return ResourceManager.GetString("USRMSGTXT_WRITE_TIMBR_FAILED", resourceCulture);
            }
        }
        
        public static string USRMSGXT_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("USRMSGXT_ACCESS_DENIED", resourceCulture);
            }
        }
        
        public static string USRTIPTXT_REFRESH {
            get {
                return ResourceManager.GetString("USRTIPTXT_REFRESH", resourceCulture);
            }
        }
    }
}
