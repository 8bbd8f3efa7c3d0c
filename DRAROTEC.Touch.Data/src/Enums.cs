using DRAROTEC.Touch.Resources.Properties;
using DRAROTEC.Touch.Managers;
using DRAROTEC.Data;
using System.Windows;

namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Parent application.
    /// </summary>
    public enum ParentApp
    {
        TouchFlow = 0,
        TouchFlowManager = 1       
    }


    /// <summary>
    /// Logica di concatenazione dei filtri impostabili.
    /// </summary>
    public enum MultipleFilterLogic
    {
        /// <summary>
        /// Alle and.
        /// </summary>
        And = 0,

        Or = 1
    }

    /// <summary>
    /// Positive means usable; zero is undefined; negative values are the different mismatch states.
    /// </summary>
    public enum StatiDb
    {
        VersioneCorretta = 1,
        NonDefinito = 0,
        VersioneSconosciuta = -1,
        VersioneVuota = -2,
        Errato = -3,
        VersioneSuccessiva = -4,
        VersioneSuccessivaCompatibile = -5,
        VersioneSuccessivaNonCompatibile = -6,
        VersionePrecedente = -7,
        VersionePrecedenteNonCompatibile = -8,
        NonUtilizzabile = -9
    }

    public enum SmaltoTypes
    {
        Nessuno = 0,
        Monostrato = 1,
        Riservato1 = 2,
        DoppioStrato = 3,
        Riservato2 = 4,
        Metallescente = 5,
        Micalizzato = 6,
        Perlato = 7
    }

    /// <summary>
    /// Gestire le notifiche con un enum, causa aggiornamenti, consente la compatibilità.
    /// </summary>
    public enum NotificheIO
    {
        [NotificaIOAttr]
        Success = 0,  //Il risultato scritto deve essere NECESSARIAMENTE ZERO, per problemi di compatibilità con la stored procedure originale!

        [NotificaIOAttr]
        Init = -1000,   //Notifica di uscita siginificativo di un'inizializzazione all'interno della prima procedura chiamata, in genere a garanzia della consistenza dei dati fra le due tabelle

        [NotificaIOAttr]
        NoOp = -9,  //Conferma che la lavorazione era già in uso a TF

        [NotificaIOAttr]
        Locked_By_Another_User = -8,    //Lavorazione già in uso da parte di un altro utente

        /// <summary>
        /// Members marked SqlNativeErrorCode hold SQL Server native error numbers. The others are
        /// notification codes returned by the procedures, so these values must not be renumbered.
        /// </summary>
        [SqlNativeErrorCode]
        TimeOut = -2,   //TimeOut

        [NotificaIOAttr]
        Lock_Failed = -1,   //Lavorazione appena verificata che ha cambiato stato di lavorazione (non più in corso, o passata ad un altro utente nel frattempo)

        [SqlNativeErrorCode]
        DeadLock = 1205,    //DeadLock

        [SqlNativeErrorCode]
        LockRequestTimeOut = 1222,    //Lock Request TimeOut

        [SqlNativeErrorCode]
        CursorAlreadyExists = 16915
    }

    /// <summary>
    /// Tipo di periodo di entrata indicato, modificabile.
    /// </summary>
    public enum PeriodoDataEntrataTypes
    {
        /// <summary>
        /// Composizione di un periodo da specificare come DaA.
        /// </summary>
        SceltaUtente = 0,

        /// <summary>
        /// Oggi.
        /// </summary>
        Oggi = 1,

        /// <summary>
        /// In questa settimana -2 Giorni.
        /// </summary>
        NegliUltimi2Giorni = 2,

        /// <summary>
        /// In questa settimana.
        /// </summary>
        InQuestaSettimana = 3,

        /// <summary>
        /// Nel mese corrente.
        /// </summary>
        NelMeseCorrente = 4,

        /// <summary>
        /// Nel mese scorso -30 giorni.
        /// </summary>
        DalMeseScorso = 5       
    }

    /// <summary>
    /// Tipo di periodo di data consegna indicato, modificabile.
    /// </summary>
    public enum PeriodoDataConsegnaTypes
    {
        /// <summary>
        /// Composizione di un periodo da specificare come DaA.
        /// </summary>
        SceltaUtente = 0,

        /// <summary>
        /// Entro Oggi.
        /// </summary>
        EntroOggi = 1,

        /// <summary>
        /// Entro 2 Giorni.
        /// </summary>
        Entro2Giorni = 2,

        /// <summary>
        /// Entro questa settimana.
        /// </summary>
        EntroQuestaSettimana = 3,

        /// <summary>
        /// Entro la prossima settimana.
        /// </summary>
        EntroLaProssimaSettimana = 4
    }

    /// <summary>
    /// Enumerativo per identificare in db i prodotti che usufruiscono degli aggiornamenti software.
    /// </summary>
    public enum ProductsIdAggiornamentiSoftware
    {
        /// <summary>
        /// These ids identify products in the database and must keep their numbers.
        /// </summary>
        Oltre3D = 1,

        TouchFlow = 2,

        TouchFlowManager = 3,

        UsSS_ProtezioneSoftware = 4,

        Aggiornamento_Online_Banca_Dati_Veicoli = 5,

        Servizio_Aggiornamento_Software_Drarotec = 6,

        Servizio_Installazione_Aggiornamenti_Software_Drarotec = 7,

        CarGest_Cruscotto = 8
    }

    /// <summary>
    /// Tipo di esecuzione di DbHandler.ExecSqlCmnd.
    /// </summary>
    public enum ExecSqlCmndTypes
    {
        /// <summary>
        /// Restituisce il numero di righe interessate.
        /// </summary>
        ExecuteNonQuery = 0,

        /// <summary>
        /// Restituisce il valore scalare come intero.
        /// </summary>
        ExecuteScalar = 1
    }

    /// <summary>
    /// Tipo di documento (documenti.doc_tipo).
    /// </summary>
    public enum DocTypes : byte
    {
        Consuntivo = 1
    }

    /// <summary>
    /// Codici di mansione predefiniti (ore_badge.att_ope_badge_att_cod).
    /// </summary>
    public enum CodiciMansionePredefiniti : byte
    {
        /// <summary>
        /// Ore lavorate per l'azienda, non legate a un documento.
        /// </summary>
        Azienda = 1
    }

    /// <summary>
    /// Tipo di riga di corr_id (corr_type).
    /// </summary>
    public enum CorrTypes : byte
    {
        Associazione = 1
    }

    /// <summary>
    /// Tipo di ciascun identificativo di corr_id (corr_type_id0/1/2). Zero vale "nessun filtro".
    /// </summary>
    public enum CorrIdTypes : byte
    {
        NessunaCorrispondenza = 0,
        Terminale = 1,
        Reparto = 2,
        Operaio = 3,
        Mansione = 4,
        Lavorazione = 5,
        Applicazione = 6,
        MinimaAppVerCompatibileConOltreDb = 7
    }

    /// <summary>
    /// Comando SQL costruito da DataUtility.GetCorrIdSqlCmd.
    /// </summary>
    public enum CorrIdSqlCmdTypes
    {
        Select = 0,
        Delete = 1
    }

    /// <summary>
    /// Tipi di associazione registrati in corr_id.
    /// </summary>
    public enum CorrAssociazioneTypes
    {
        TerminaliPerReparto = 0,
        OperaiPerReparto = 1,
        MansioniPerOperaioPerReparto = 2,
        MansioniPerOperaio = 3,
        LavoriPerOperaio = 4,
        OperaiPerLavoro = 5,
        OperaiPerTerminale = 6,
        OperaiPerLavoroPerTerminale = 7,
        MansioniPerOperaioPerTerminale = 8,
        LavoriPerOperaioPerTerminale = 9,
        TerminaliPerOperaioPerLavoro = 10,
        AppVerAppNome = 11
    }

    /// <summary>
    /// Causale di una timbratura (ore_badge.bad_causale). I valori sono i codici a due cifre
    /// del tracciato Selesta: FineLavoro è 21.
    /// </summary>
    public enum CausaleTimbratura : byte
    {
        Entrata = 1,
        InizioLavoro = 20,
        FineLavoro = 21,
        PausaLavoro = 22,
        RipresaLavoro = 23,
        LavorazioniTerminate = 24
    }

    /// <summary>
    /// Causale delle ore di presenza.
    /// </summary>
    public enum CausaliOrePresenza
    {
        Lavoro = 0
    }

    /// <summary>
    /// Tipo di calcolo di un documento (documenti.doc_tipo_calcolo).
    /// </summary>
    public enum CalcoloTypes : byte
    {
        DRAROTEC = 1
    }
}
