namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Iniziale is -1 and Libera 0, so an unset field reads as Libera; the states from StandBy on
    /// count up from 1 in declared order.
    /// </summary>
    public enum StatiRisorsaI40
    {
        /// <summary>
        /// Stato non servibile
        /// </summary>
        Iniziale = -1,
        /// <summary>
        /// Stato Libera
        /// </summary>
        Libera = 0,
        /// <summary>
        /// Stato StandBy
        /// </summary>
        StandBy,
        /// <summary>
        /// Stato Passivazione
        /// </summary>
        Passivazione,
        /// <summary>
        /// Stato Verniciatura
        /// </summary>
        Verniciatura,
        /// <summary>
        /// Stato Cottura
        /// </summary>
        Cottura,
        /// <summary>
        /// Stato Cottura1
        /// </summary>
        Cottura1,
        /// <summary>
        /// Stato Appassimento
        /// </summary>
        Appassimento,
        /// <summary>
        /// Stato Appassimento1
        /// </summary>
        Appassimento1,
        /// <summary>
        /// Stato Cottura2
        /// </summary>
        Cottura2,
        /// <summary>
        /// Stato Cottura3
        /// </summary>
        Cottura3,
        /// <summary>
        /// Stato Cottura4
        /// </summary>
        Cottura4,
        /// <summary>
        /// Stato Raffreddamento
        /// </summary>
        Raffreddamento,
        /// <summary>
        /// Stato Prelavaggio
        /// </summary>
        Prelavaggio,
        /// <summary>
        /// Stato Preriscaldamento
        /// </summary>
        Preriscaldamento,
        /// <summary>
        /// Stato Spegnimento forno
        /// </summary>
        SpegnimentoForno,
        /// <summary>
        /// Stato FineLavoro
        /// E' stato deciso di utilizzare 1000 in modo da lasciare spazio ad eventuali altri stati per il forno
        /// </summary>
        FineLavoro = 1000
    }
}
