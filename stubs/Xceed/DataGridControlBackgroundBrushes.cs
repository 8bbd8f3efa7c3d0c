// Sostituto (stand-in) dei pennelli di sfondo di Xceed DataGrid for WPF
// (Xceed.Wpf.DataGrid.Views.DataGridControlBackgroundBrushes): il DataGrid di Xceed è un pacchetto
// commerciale che qui non è disponibile. Contiene solo i nove pennelli usati da
// DRAROTEC.Touch.Resources.Objects.CardflowView3DPreset, come semplici sfumature lineari
// verticali congelate, con colori che seguono i nomi; non riproduce quelli originali.
using System.Windows;
using System.Windows.Media;

namespace Xceed.Wpf.DataGrid.Views
{
	/// <summary>
	/// Pennelli di sfondo predefiniti per la griglia. Ogni pennello è creato una volta e
	/// congelato, quindi è condiviso e usabile da ogni thread.
	/// </summary>
	public static class DataGridControlBackgroundBrushes
	{
		#region Variabili di classe
		private static readonly Brush m_SunBlack = CreateBrush(Color.FromRgb(0x3A, 0x2A, 0x1A), Color.FromRgb(0x00, 0x00, 0x00));
		private static readonly Brush m_ElementalSilver = CreateBrush(Color.FromRgb(0xF2, 0xF2, 0xF2), Color.FromRgb(0x9E, 0xA3, 0xA8));
		private static readonly Brush m_SunOrange = CreateBrush(Color.FromRgb(0xFF, 0xC8, 0x6B), Color.FromRgb(0xE8, 0x6A, 0x00));
		private static readonly Brush m_HorizonBlue = CreateBrush(Color.FromRgb(0xCF, 0xE8, 0xFF), Color.FromRgb(0x1E, 0x5A, 0xA8));
		private static readonly Brush m_Sunrise = CreateBrush(Color.FromRgb(0xFF, 0xE8, 0x7A), Color.FromRgb(0xFF, 0x8C, 0x3A), Color.FromRgb(0xC8, 0x3E, 0x6E));
		private static readonly Brush m_SunBlue = CreateBrush(Color.FromRgb(0xFF, 0xF4, 0xC2), Color.FromRgb(0x3C, 0x8D, 0xE0));
		private static readonly Brush m_AuroraBlue = CreateBrush(Color.FromRgb(0x5F, 0xE0, 0xC8), Color.FromRgb(0x1A, 0x4F, 0x9C), Color.FromRgb(0x0B, 0x1A, 0x4A));
		private static readonly Brush m_ElementalBlue = CreateBrush(Color.FromRgb(0xB8, 0xCC, 0xE0), Color.FromRgb(0x46, 0x6E, 0x96));
		private static readonly Brush m_HorizonOrange = CreateBrush(Color.FromRgb(0xFF, 0xE9, 0xCC), Color.FromRgb(0xF0, 0x8A, 0x24));
		#endregion

		#region Proprietà
		/// <summary>Dal bruno scuro al nero.</summary>
		public static Brush SunBlack { get { return m_SunBlack; } }

		/// <summary>Argento, dal chiaro al grigio.</summary>
		public static Brush ElementalSilver { get { return m_ElementalSilver; } }

		/// <summary>Dall'arancio chiaro all'arancio intenso.</summary>
		public static Brush SunOrange { get { return m_SunOrange; } }

		/// <summary>Dall'azzurro cielo al blu.</summary>
		public static Brush HorizonBlue { get { return m_HorizonBlue; } }

		/// <summary>Alba: giallo, arancio, rosa.</summary>
		public static Brush Sunrise { get { return m_Sunrise; } }

		/// <summary>Dal giallo pallido al blu.</summary>
		public static Brush SunBlue { get { return m_SunBlue; } }

		/// <summary>Aurora: verde acqua, blu, blu notte.</summary>
		public static Brush AuroraBlue { get { return m_AuroraBlue; } }

		/// <summary>Dal grigio azzurro al blu acciaio.</summary>
		public static Brush ElementalBlue { get { return m_ElementalBlue; } }

		/// <summary>Dal pesca chiaro all'arancio.</summary>
		public static Brush HorizonOrange { get { return m_HorizonOrange; } }
		#endregion

		#region Metodi privati
		/// <summary>
		/// Sfumatura verticale congelata, dall'alto in basso, con i colori distribuiti a intervalli uguali.
		/// </summary>
		private static Brush CreateBrush(params Color[] colors)
		{
			GradientStopCollection stops = new GradientStopCollection();
			for (int i = 0; i < colors.Length; i++)
			{
				stops.Add(new GradientStop(colors[i], (double)i / (colors.Length - 1)));
			}

			LinearGradientBrush brush = new LinearGradientBrush(stops, new Point(0, 0), new Point(0, 1));
			brush.Freeze();
			return brush;
		}
		#endregion
	}
}
