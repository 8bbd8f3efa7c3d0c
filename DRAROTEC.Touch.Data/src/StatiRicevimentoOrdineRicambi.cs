namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// NessunRicambioOrdinato is pinned at -1, so NonTuttiArrivati becomes 0 and is the default
    /// value, not NessunRicambioOrdinato.
    /// </summary>
    public enum StatiRicevimentoOrdineRicambi
    {/// <summary>
     /// Nessun ricambio ordinato
     /// </summary>
        NessunRicambioOrdinato = -1,
        /// <summary>
        /// Non tutti i ricambi ordinati sono arrivati
        /// </summary>
        NonTuttiArrivati,
        /// <summary>
        /// Tutti i ricambi ordinati sono arrivati
        /// </summary>
        TuttiArrivati
    }
}
