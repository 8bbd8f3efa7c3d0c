using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRAROTEC.Touch.Data
{
    #region CAttivitaBaseList
    /// <summary>
    /// Classe per la gestione di una raccolta di attività di base
    /// </summary>
    public class CAttivitaBaseList : ObservableCollection<CAttivitaBase>
    {
        #region Costruttori
        /// <summary>
        /// CAttivitaBaseList vuota
        /// </summary>
        public CAttivitaBaseList()
            :base()
        {
        }
        #endregion
    }
    #endregion

    #region CAttivitaOperaiList
    /// <summary>
    /// Classe per la gestione di una raccolta di attività degli operai
    /// </summary>
    public class CAttivitaOperaiList : ObservableCollection<AttivitaOperai>
    {
        #region Costruttori
        /// <summary>
        /// CAttivitaOperaiList a partire da lista generica
        /// </summary>
        public CAttivitaOperaiList(List<AttivitaOperai> FromList)
            : base(FromList)
        {
        }

        /// <summary>
        /// CAttivitaOperaiList vuota
        /// </summary>
        public CAttivitaOperaiList()
            : base()
        {
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Imposta false in HaCorrispondenze se this non ha corrispondenze per Operaio2
        /// </summary>
        /// <param name="OPERAIO">Operaio da confrontare</param>
        public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO)
        {
            // Each activity decides its own flag; the list only forwards the worker, so the
            // outcome depends entirely on AttivitaOperai. An empty list does nothing.
            foreach(AttivitaOperai attivitaOperai in this)
            {
                attivitaOperai.SetHaCorrispondenzeStatus(OPERAIO);
            }
        }

        /// <summary>
        /// Imposta false in HaCorrispondenze se this non ha corrispondenze per Operaio2 e/o Terminale
        /// </summary>
        /// <param name="OPERAIO">Operaio da confrontare</param>
        /// <param name="TERMINALE">Terminale da confrontare</param>
        public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO, Terminale TERMINALE)
        {
            // Same forwarding as the worker-only overload, with the terminal passed along to each
            // activity.
            foreach (AttivitaOperai attivitaOperai in this)
            {
                attivitaOperai.SetHaCorrispondenzeStatus(OPERAIO, TERMINALE);
            }
        }

        /// <summary>
        /// Imposta false in HaCorrispondenze se this non ha corrispondenze per Operaio2 e/o Reparto
        /// </summary>
        /// <param name="OPERAIO">Operaio da confrontare</param>
        /// <param name="REPARTO">Reparto da confrontare</param>
        public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO, Reparto REPARTO)
        {
            // Same forwarding, with the department passed along; the overload is picked at compile
            // time by the static type of the second argument.
            foreach (AttivitaOperai attivitaOperai in this)
            {
                attivitaOperai.SetHaCorrispondenzeStatus(OPERAIO, REPARTO);
            }
        }
        #endregion
    }
    #endregion

    #region CCorrIdList
    /// <summary>
    /// Raccolta di corrispondenze di identificativi
    /// </summary>
    public class CCorrIdList : ObservableCollection<CCorrispondenzaId>
    {
        #region Costruttori
        /// <summary>
        /// Costruisce una CCorrIdList vuota
        /// </summary>
        public CCorrIdList()
            : base()
        {
        }

        /// <summary>
        /// Costruisce una CCorrIdList vuota; i parametri non vengono utilizzati
        /// </summary>
        /// <param name="strTheIdToCorr">Id dell'entità la cui presenza/assenza nelle liste di entità viene verificata</param>
        /// <param name="lstDataEntity">Lista generica di entità</param>
        /// <param name="TipoAssociazione">Tipo di associazione delle entità alla corrispondenza</param>
        public CCorrIdList(string strTheIdToCorr, System.Collections.IList lstDataEntity, CorrAssociazioneTypes TipoAssociazione)
            : base()
        { }
        #endregion
    }
    #endregion
}
