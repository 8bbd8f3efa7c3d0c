/*
 * Lists the processing states of a job; every member except Nessuno carries a Description
 * attribute holding its display text.
 */
using System.ComponentModel;

namespace DRAROTEC.Touch.Data
{
    public enum StatiLavorazioneTypes
    {
        /// <summary>
        /// Nessuno has no Description and, being first, equals 0, the default value.
        /// </summary>
        Nessuno,
        [Description("Lavorazioni da iniziare")]
        LavorazioniDaIniziare,
        [Description("Lavorazioni in corso")]
        LavorazioniInCorso,
        [Description("Lavorazioni sospese")]
        LavorazioniSospese,
        [Description("Lavorazioni terminate")]
        LavorazioniTerminate,
    }
}
