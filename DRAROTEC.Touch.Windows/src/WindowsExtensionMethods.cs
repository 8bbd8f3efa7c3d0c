using System.Text;
using System.Windows.Controls;

namespace DRAROTEC.Touch.Windows
{
    using Data;
    using System.Windows;
    using DRAROTEC.Windows;
    using Resources.Properties;

    public static class WindowsExtensionMethods
    {
        /// <summary>
        /// Retrieve <see cref="Commessa">Commessa</see> by <see cref="ListBoxItem">ListBoxItem</see> click event
        /// based on <see cref="ListBoxItemClickSources">ListBoxItemClickSources</see> source that generates it.
        /// </summary>
        /// <param name="LISTBOX"><see cref="ListBox">ListBox</see> instance</param>
        /// <param name="CLICK_SOURCE"><see cref="ListBoxItemClickSources">ListBoxItemClickSources</see> originator selected</param>
        /// <param name="e"><see cref="RoutedEventArgs">RoutedEventArgs</see> to extract Data object from</param>
        /// <param name="sbResMsg"><see cref="StringBuilder">StringBuilder</see> instance in which to append any errors found</param>
        /// <returns><see cref="Commessa">Commessa</see> instance, <see langword="null"/> if any errors occured</returns>
        public static Commessa GetCommessaSel(this ListBox LISTBOX, ListBoxItemClickSources CLICK_SOURCE, RoutedEventArgs e, StringBuilder sbResMsg)
        {
            Commessa commSel = null;
            try
            {
                switch (CLICK_SOURCE)
                {
                    // A non-Commessa item throws InvalidCastException, which is caught below.
                    case ListBoxItemClickSources.ButtonInsideItemContainerClick:
                        // click event of Ok button
                        // access to object of wrapping ListBoxItem container
                        // of Ok button using GetListBoxItem extension method
                        commSel = (Commessa)LISTBOX.GetListBoxItem(e.OriginalSource);
                        break;
                    // No selection gives null without an exception and still produces the error
                    // message.
                    case ListBoxItemClickSources.ItemContainerClick:
                        // click event of ListBoxItem wrapping container
                        // or of a element contained in ListBoxItem.ContentTemplate
                        // the bound data object will be the SelectedItem of the ListBox
                        commSel = (Commessa)LISTBOX.SelectedItem;
                        break;
                    // Nessuna and any unknown source leave the result null, so the selection error
                    // is reported.
                    default:
                        break;
                }
            }
            catch (System.InvalidCastException icex)
            {
                // Only InvalidCastException is caught; any other exception reaches the caller.
                sbResMsg.Append(icex.Message);
            }

            if (commSel == null)
            {
                // Inserted at index 0 so the standard error heading comes before any cast message
                // already appended. sbResMsg must be non-null whenever the result is null.
                sbResMsg.Insert(0, Resources.USRMSGTXT_CMD_STDERROR + System.Environment.NewLine);
                // Replace works on the whole builder, so the placeholder is also filled in text
                // the caller appended before this call.
                sbResMsg.Replace(Resources.APPSTR_PLACEHOLDER_PARAM1, "di selezione");
            }

            return commSel;
        }
    }
}
