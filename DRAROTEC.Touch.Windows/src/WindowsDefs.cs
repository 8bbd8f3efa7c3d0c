using System.ComponentModel;

namespace DRAROTEC.Touch.Windows
{
    /// <summary>
    /// Possible sources used by clicker controlling ListBox objects used
    /// in ListBoxItem containers
    /// </summary>
    public enum ListBoxItemClickSources
    {
        /// <summary>
        /// Zero default; GetCommessaSel treats it as no source and returns null with an error.
        /// </summary>
        Nessuna,
        ButtonInsideItemContainerClick,
        ItemContainerClick,
    }

    /// <summary>
    /// Different fonts to be applied to texts for graphics tools
    /// </summary>
    public enum FontFamilies
    {
        None,
        Arial,
        /// <summary>
        /// The description holds the family name with its space, which an identifier cannot
        /// contain.
        /// </summary>
        [Description("Courier New")]
        CourierNew,
        [Description("Segoe UI")]
        SegoeUI,
        Tahoma,
        Verdana,
    }

    /// <summary>
    /// Possible fonts sizes in points to be applied to texts for graphics tools
    /// </summary>
    public enum FontSizePoints
    {
        /// <summary>
        /// None is 0. Every other value is the size in points, matching its description: (int)Medio
        /// is 10.
        /// </summary>
        None,
        [Description("4  (molto piccolo)")]
        MoltoPiccolo = 4,
        [Description("6  (piccolo)")]
        Piccolo = 6,
        [Description("10 (medio)")]
        Medio = 10,
        [Description("16 (medio-grande)")]
        MedioGrande = 16,
        [Description("24 (grande)")]
        Grande = 24,
        [Description("34 (molto grande)")]
        MoltoGrande = 34,
        [Description("48 (massimo)")]
        Massimo = 48,
    }

    /// <summary>
    /// Possible thicknesses of lines in pixels of geometry objects for graphics tools
    /// </summary>
    public enum GeometyThicknesses
    {
        /// <summary>
        /// Each value is the thickness in pixels, up to 16. None is 0 and is not a thickness.
        /// </summary>
        None,
        [Description("1  (molto piccolo)")]
        MoltoPiccolo = 1,
        [Description("2  (piccolo)")]
        Piccolo = 2,
        [Description("4  (medio)")]
        Medio = 4,
        [Description("8  (medio grande)")]
        MedioGrande = 8,
        [Description("12 (grande)")]
        Grande = 12,
        [Description("16 (molto grande)")]
        MoltoGrande = 16,
    }

}
