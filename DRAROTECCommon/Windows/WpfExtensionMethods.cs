using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace DRAROTEC.Windows
{
	/// <summary>
	/// Metodi di estensione per i testi HTML delle etichette e per i controlli WPF.
	/// ToHTMLColoredLabel non nomina tipi WPF e si usa anche senza WPF.
	/// </summary>
	public static class WpfExtensionMethods
	{
		#region Testi HTML
		/// <summary>
		/// Racchiude il testo in un tag di colore HTML: &lt;font color="sColorName"&gt;testo&lt;/font&gt;.
		/// Il testo non viene codificato, così può contenere altri tag. Un testo null dà "", un colore
		/// vuoto (o null) lascia il testo com'è.
		/// </summary>
		public static string ToHTMLColoredLabel(this string sText, string sColorName)
		{
			if (sText == null)
				return string.Empty;

			if (string.IsNullOrEmpty(sColorName))
				return sText;

			return "<font color=\"" + sColorName + "\">" + sText + "</font>";
		}
		#endregion

		#region ListBox
		/// <summary>
		/// Dato l'elemento da cui parte un evento dentro un elemento della ListBox
		/// (RoutedEventArgs.OriginalSource, ad esempio un pulsante del modello dell'elemento),
		/// risale l'albero visuale fino al contenitore ListBoxItem di questa ListBox e restituisce
		/// l'oggetto dati che vi è legato. null se originalSource non è dentro un elemento della ListBox.
		/// I ListBoxItem di una ListBox annidata nel modello vengono saltati.
		/// </summary>
		public static object GetListBoxItem(this ListBox listBox, object originalSource)
		{
			DependencyObject depObj = originalSource as DependencyObject;

			while (depObj != null && depObj != listBox)
			{
				if (depObj is ListBoxItem)
				{
					object item = listBox.ItemContainerGenerator.ItemFromContainer(depObj);
					if (item != DependencyProperty.UnsetValue)
						return item;
				}

				depObj = GetParent(depObj);
			}

			return null;
		}

		/// <summary>
		/// Padre nell'albero visuale; per gli elementi che non sono Visual (ad esempio un Run dentro
		/// un TextBlock) padre nell'albero logico.
		/// </summary>
		private static DependencyObject GetParent(DependencyObject depObj)
		{
			if (depObj is Visual || depObj is Visual3D)
				return VisualTreeHelper.GetParent(depObj);

			return LogicalTreeHelper.GetParent(depObj);
		}
		#endregion
	}
}
