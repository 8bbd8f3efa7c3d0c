namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Members take implicit values 0 to 7 in declared order, so inserting or reordering members
    /// changes stored numbers; Nessuno is 0 and so is the default.
    /// </summary>
    public enum StatiPraticaTypes
    {
        /// <summary>
        /// Nessuno stato definito
        /// </summary>
        Nessuno,
        /// <summary>
        /// Pratica aperta
        /// </summary>
        Aperta,
        /// <summary>
        /// Ci sono lavorazioni ancora da 
        /// iniziare
        /// </summary>
        LavorazioniDaIniziare,
        /// <summary>
        /// Ci sono lavorazioni in corso
        /// </summary>
        LavorazioniInCorso,
        /// <summary>
        /// Tutte le lavorazioni hanno 
        /// uno stato superiore a 
        /// terminata compreso in stato successivo
        /// </summary>
        LavorazioniTerminate,
        /// <summary>
        /// Pratica chiusa
        /// </summary>
        Chiusa,
        /// <summary>
        /// La pratica è pagata
        /// </summary>
        Pagata,
        /// <summary>
        /// La pratica sta aprendo un utente diverso rispetto a quello che l'ha creata
        /// </summary>
        AltriUtente
    }
}
