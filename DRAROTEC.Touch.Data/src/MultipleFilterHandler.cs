using System.Windows.Controls;
using System.Windows.Data;

namespace DRAROTEC.Touch.Data
{
    /// <summary>
	/// Gestisce più di un filtro su un collection view proxy per, eventualmente, applicare diverse logiche
	/// di interpretazione ma senza eliminare i filtri precedenti.
	/// Va instanziato con una CollectionViewSource (ad esempio definita in XAML). 
	/// </summary>
	public class MultipleFilterHandler
    {
        private readonly CollectionViewSource m_TheCollectionViewProxy = default;


        public MultipleFilterLogic OperationLogic { get; set; }

        public MultipleFilterHandler(CollectionViewSource TheCollectionViewProxy, MultipleFilterLogic TheOperationLogic)
        {
            m_TheCollectionViewProxy = TheCollectionViewProxy;
            OperationLogic = TheOperationLogic;
        }
        public MultipleFilterHandler(CollectionViewSource TheCollectionViewProxy) : this(TheCollectionViewProxy, MultipleFilterLogic.And)
        {
        }

        /// <summary>
        /// Holds the subscribed filters; the view itself only ever sees
        /// ManageCollectionViewFilters.
        /// </summary>
        private event FilterEventHandler m_filter;

        public event FilterEventHandler Filter
        {
            // Removing before adding keeps ManageCollectionViewFilters attached exactly once,
            // however many filters subscribe.
            add
            {
                m_filter += value;
                m_TheCollectionViewProxy.Filter -= ManageCollectionViewFilters;
                m_TheCollectionViewProxy.Filter += ManageCollectionViewFilters;
            }
            // The proxy handler stays attached even when the last filter is removed; it then
            // returns at once, leaving every item accepted.
            remove
            {
                m_filter -= value;
                m_TheCollectionViewProxy.Filter -= ManageCollectionViewFilters;
                m_TheCollectionViewProxy.Filter += ManageCollectionViewFilters;
            }
        }

        /// <summary>
        /// Runs the filters in subscription order on the same FilterEventArgs. With And it stops at
        /// the first rejection; with Or it stops at the first acceptance. Each filter must set
        /// Accepted itself, because the value a filter leaves is passed on to the next one.
        /// </summary>
        private void ManageCollectionViewFilters(object sender, FilterEventArgs e)
        {
            if (m_filter == null)
            {
                return;
            }
            var theInvocationList = m_filter.GetInvocationList();

            foreach (FilterEventHandler filterItem in theInvocationList)
            {
                filterItem(sender, e);

                // nel caso di un operatore and, qualora  una verifica fallisca,
                // il ciclo viene interrotto, altrimenti continua fino alla fine.
                // nel caso di un or, basta che anche solo una verifica sia positiva per interrompere il 
                // ciclo

                if (OperationLogic == MultipleFilterLogic.And && !e.Accepted)
                {
                    return;
                }

                // la proprietà "accepted" viene portata a false in caso di fallimento della verifica
                // quindi quando OP == 'AND', il ciclo viene continuato solo fino a quando il risultato e' true.

                else if (OperationLogic == MultipleFilterLogic.Or && e.Accepted)
                {
                    // nel caso di un operatore "or" avviene il contrario.
                    // l'operazione viene interrotta se il risultato e' positivo 
                    // viceversa continuo l'iterazione fino a quando non ho fallito tutti i controlli 
                    return;
                }
            }
        }
    }
}
