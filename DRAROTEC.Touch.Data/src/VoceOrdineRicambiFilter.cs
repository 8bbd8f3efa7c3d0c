/*
 * Filters a collection view of VoceOrdineRicambi items with two text boxes, one matched against
 * CodiceCostruttore and one against Descrizione. The constructor installs the view's predicate and
 * hooks each box's TextChanged. That handler stores the new text, refreshes the view so the
 * predicate runs again, then calls the optional callback. The two stored strings are the only
 * state the predicate and the handlers share.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace DRAROTEC.Touch.Data
{
    public class VoceOrdineRicambiFilter
    {
        public delegate void FiltroApplicatoCallBack();

        private string m_strCodCostrFilterText = string.Empty;
        private string m_strDescrFilterText = string.Empty;

        public VoceOrdineRicambiFilter(ICollectionView DataView, TextBox TBOX_CODCOSTR, TextBox TBOX_DESCR, FiltroApplicatoCallBack FiltroApplicatoCallerCallBack) : base()
        {
            DataView.Filter = delegate (object obj)
            {
                // When both boxes are empty, every object is shown, including objects that are not
                // VoceOrdineRicambi.
                if ((string.IsNullOrEmpty(m_strCodCostrFilterText) == true) && (string.IsNullOrEmpty(m_strDescrFilterText) == true))
                {
                    // nessun filtro, entrambi i campi di ricerca vuoti
                    return true;
                }
                else
                {
                    VoceOrdineRicambi theVoceOrdine = obj as VoceOrdineRicambi;
                    if (theVoceOrdine != null)
                    {
                        // While a filter is active, an item with neither a code nor a description
                        // is always hidden.
                        if ((string.IsNullOrEmpty(theVoceOrdine.CodiceCostruttore) == true && (string.IsNullOrEmpty(theVoceOrdine.Descrizione) == true)))
                        {
                            return false;
                        }

                        // Both tests must pass. An empty filter text matches at position 0, so
                        // only a non-empty box restricts the list. For example, code text "ab"
                        // with an empty description box keeps code "XAB1" whatever its
                        // description, since case is ignored.
                        return (((theVoceOrdine.CodiceCostruttore ?? string.Empty).IndexOf(m_strCodCostrFilterText, 0, StringComparison.InvariantCultureIgnoreCase) > -1) && ((theVoceOrdine.Descrizione ?? string.Empty).IndexOf(m_strDescrFilterText, 0, StringComparison.InvariantCultureIgnoreCase) > -1));
                    }
                    else
                    {
                        return false;
                    }
                }
            };

            TBOX_CODCOSTR.TextChanged += (sender, e) =>
            {
                m_strCodCostrFilterText = TBOX_CODCOSTR.Text;
                // Refresh comes before the callback, so the callback already sees the filtered
                // view.
                DataView.Refresh();
                if ((FiltroApplicatoCallerCallBack != null))
                {
                    FiltroApplicatoCallerCallBack();
                }
            };

            TBOX_DESCR.TextChanged += (sender, e) =>
            {
                m_strDescrFilterText = TBOX_DESCR.Text;
                DataView.Refresh();
                if ((FiltroApplicatoCallerCallBack != null))
                {
                    FiltroApplicatoCallerCallBack();
                }
            };
        }
    }
}
