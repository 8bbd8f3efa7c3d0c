/*
 * Extension methods that move a Commessa to another department or close its work, save the change,
 * and then drop it from the bound grid, plus LINQ filters over Commesse and Operai.
 * SpostaInNextReparto advances the order number and current department code, then passes the
 * commessa to SpostaInReparto. SpostaInReparto writes through DAL.Oltre.Update and removes the
 * item from an ItemsControl backed by Commesse only when the update reports Success.
 * TerminaLavorazioni follows the same save-then-remove order through HandleData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using System.Windows.Controls;


namespace DRAROTEC.Touch.Data
{
    public static class DataExtensionMethods
    {
        #region COMMESSA/ordine_preso_in_carico
        public static bool SpostaInNextReparto(this Commessa ITEM, ItemsControl items_control, HandleData DataHandler, StringBuilder sbResMsg)
        {
            // Both fields change in memory before the update is attempted, and they are not
            // restored if it fails.
            ITEM.RepOrderNumber++;
            ITEM.RepCodCurrent = ITEM.RepCodNext;
            return SpostaInReparto(ITEM, items_control, ITEM.RepOrderNumber, sbResMsg);
        }

        public static bool SpostaInReparto(this Commessa COMMESSA, ItemsControl items_control, byte? iNewOrderNumber, StringBuilder sbResMsg)
        {
            COMMESSA.RepOrderNumber = iNewOrderNumber;

            // The commessa is changed before its SQL command is requested. Only the first tuple
            // item, the outcome code, is used; message text collects in sbResMsg.
            NotificheIO newResQuery = DAL.Oltre.Update(COMMESSA.GetUpdateRepartoSqlCmd(), "pratiche", sbResMsg, false).Item1;

            //se aggiorna db allora toglie item da griglia
            if (newResQuery == NotificheIO.Success)
            {
                // A null control, or a source of another type, leaves the UI unchanged, while the
                // return value still gives the database outcome.
                if (items_control != null && items_control.ItemsSource is Commesse)
                    (items_control.ItemsSource as Commesse).Remove(COMMESSA);
            }

            return newResQuery == NotificheIO.Success;
        }

        #endregion COMMESSA/ordine_preso_in_carico

        #region COMMESSA/ordine_con_lavorazioni_eseguite

        public static bool TerminaLavorazioni(this Commessa ITEM, ItemsControl items_control, HandleData DataHandler, bool bDoSave, StringBuilder sbResMsg) 
        {
            bool bRes = true;

            // With bDoSave false nothing is saved and bRes stays true, so the item is only removed
            // from the grid.
            if (bDoSave)
                bRes = DataHandler.SaveTerminaLavorazioni(ITEM, sbResMsg);

            // Unlike SpostaInReparto, there is no null check, so items_control must not be null
            // when the save succeeds or is skipped.
            if (bRes)
            {
                //Update app UI
                if (items_control.ItemsSource is Commesse)
                    (items_control.ItemsSource as Commesse).Remove(ITEM);
            }

            return bRes;
        }

        #endregion COMMESSA/ordine_con_lavorazioni_eseguite

        #region COLLECTIONS/executive_methods
        /// <summary>
        /// A null left gives an empty list, a null right returns left as is, and the same instance
        /// on both sides gives an empty list. Otherwise the filter is lazy, walks right again for
        /// each left element, and keeps x when no right key equals its key.
        /// </summary>
        public static IEnumerable<TLeft> Except<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> getLeftKey, Func<TRight, TKey> getRightKey)
        {
            if (left == null)
                return (new List<TLeft>());
            else if (right == null)
                return left;
            else if ((object)left == (object)right)
                return (new List<TLeft>());

            return left.Where(x => !right.Any(y => getRightKey(y).Equals(getLeftKey(x)) ));
        }

        public static IEnumerable<Operaio2> GetOnlyHaCorrispondenzeItems(this Operai OPERAI)
        {
            return OPERAI.Where(OPERAIO => OPERAIO.HaCorrispondenze);
        }

        public static IEnumerable<Commessa> GetCommesseDaLavPerReparto(this Commesse COMMESSE, Reparto REPARTO)
        {
            return COMMESSE.Where(COMMESSA => COMMESSA.RepCodCurrent.Equals(REPARTO.RepCod) );
        }

        public static IEnumerable<Commessa> GetCommesseDaLavPerQualsiasiReparto(this Commesse COMMESSE)
        {
            // A null RepCodCurrent compares as false, so GetCommesseDaLavSenzaReparto picks it up
            // instead; negative codes match neither filter.
            return COMMESSE.Where(COMMESSA => COMMESSA.RepCodCurrent > 0);
        }

        public static IEnumerable<Commessa> GetCommesseDaLavSenzaReparto(this Commesse COMMESSE)
        {
            return COMMESSE.Where(COMMESSA => (!COMMESSA.RepCodCurrent.HasValue) || (COMMESSA.RepCodCurrent == 0));
        }

        public static Operaio2 GetOperaio(this Operai OPERAI, int iOpeCod)
        {
            // First throws InvalidOperationException when no worker has the code.
            return OPERAI.Where(OPERAIO => OPERAIO.OpeCod == iOpeCod).First();
        }
        #endregion COLLECTIONS/executive_methods
    }
}
