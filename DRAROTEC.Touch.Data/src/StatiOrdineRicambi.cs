namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Values run 0 to 2 in declared order, so Aperto is the default for an unset field.
    /// </summary>
    public enum StatiOrdineRicambi
    {/// <summary>
     /// Aperto
     /// </summary>
        Aperto,
        /// <summary>
        /// Inviato
        /// </summary>
        Inviato,
        /// <summary>
        /// Chiuso
        /// </summary>
        Chiuso
    }
}
