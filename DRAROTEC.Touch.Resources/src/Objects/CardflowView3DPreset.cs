/*
 * Builds a display preset for a 3D cardflow view from an enum value, choosing a background brush
 * for the data grid and pointing a ResourceDictionary at a XAML file in this assembly named after
 * the same value. The constructor only delegates to Init, and Init can be called again later to
 * switch presets. Each call overwrites the description and the dictionary.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Xceed.Wpf.DataGrid.Views;

namespace DRAROTEC.Touch.Resources.Objects
{
    public class CardflowView3DPreset
    {
        #region Variabili di classe

        private ResourceDictionary m_RESOURCE_DIZ;
        private string m_strDescrizione;

        #endregion


        #region Costruttori

        /// <summary>
        /// Construction and a later Init call behave the same, so a preset is fully populated as
        /// soon as it exists.
        /// </summary>
        public CardflowView3DPreset(CardflowView3DPresets TIPO_PRESET)
        {
            Init(TIPO_PRESET);
        }

        #endregion


        #region Metodi Pubblici

        /// <summary>
        /// Metodo di inizializzazione del preset di visualizzazione.
        /// </summary>
        /// <param name="TIPO_PRESET">Tipo del preset da caricare.</param>
        public void Init(CardflowView3DPresets TIPO_PRESET)
        {
            // The enum name serves both as the description and as the XAML file name below, so
            // renaming an enum member also requires renaming its dictionary file.
            this.Descrizione = TIPO_PRESET.ToString();

            #region Scelta dello SFONDO predefinito

            // There is no default branch, so a value matched by no case leaves
            // DataGridBackgroundBrush unchanged: null on the first call, or the previous preset's
            // brush after a later Init.
            switch (TIPO_PRESET)
            {
                case CardflowView3DPresets.BucoNero:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.SunBlack;
                    } break;
                case CardflowView3DPresets.Scatola:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.ElementalSilver;
                    } break;
                case CardflowView3DPresets.Cubo:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.SunOrange;
                    } break;
                case CardflowView3DPresets.Elevato:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.HorizonBlue;
                    } break;
                case CardflowView3DPresets.Eroico:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.Sunrise;
                    } break;
                case CardflowView3DPresets.Prospettiva:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.SunBlue;
                    } break;
                case CardflowView3DPresets.Mischia:
                    {
                        // Mischia is the only case that sets no brush, leaving the property null.
                        this.DataGridBackgroundBrush = null;
                    } break;
                case CardflowView3DPresets.Striscia:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.AuroraBlue;
                    } break;
                case CardflowView3DPresets.Ali:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.ElementalBlue;
                    } break;
                case CardflowView3DPresets.Angolo:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.AuroraBlue;
                    } break;
                case CardflowView3DPresets.Normale:
                    {
                        this.DataGridBackgroundBrush = DataGridControlBackgroundBrushes.HorizonOrange;
                    } break;
            }

            #endregion

            #region Costruzione del path del DICTIONARY

            StringBuilder DIZ_PATH = new StringBuilder();
            // For Cubo this yields
            // "/DRAROTEC.Touch.Resources;Component/DICTIONARIES/FOTOGALLERY_PRESETS/Cubo.xaml", a
            // component path resolved relative to the application.
            DIZ_PATH.Append("/DRAROTEC.Touch.Resources;Component/DICTIONARIES/FOTOGALLERY_PRESETS/").Append(TIPO_PRESET.ToString()).Append(".xaml");

            #endregion

            // WPF loads the dictionary as soon as Source is assigned, so a preset with no matching
            // XAML file fails here rather than when the dictionary is merged.
            this.ResourceDictionary = new ResourceDictionary() { Source = new Uri(DIZ_PATH.ToString(), UriKind.Relative) };
        }

        #endregion


        #region Proprieta

        public string Descrizione
        {
            get
            {
                return m_strDescrizione;
            }

            set
            {
                m_strDescrizione = value;
            }
        }

        public ResourceDictionary ResourceDictionary
        {
            get
            {
                return m_RESOURCE_DIZ;
            }
            set
            {
                m_RESOURCE_DIZ = value;
            }
        }

        /// <summary>
        /// A null value means the preset supplies no background of its own.
        /// </summary>
        public Brush DataGridBackgroundBrush { get; set; }

        #endregion
    }
}
