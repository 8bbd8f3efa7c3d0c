namespace DRAROTEC.Touch.Resources.Objects
{
    /// <summary>
    /// Preset di visualizzazione 3D della fotogalleria. Il nome di ogni membro è anche il nome del
    /// suo dizionario, DICTIONARIES/FOTOGALLERY_PRESETS/&lt;nome&gt;.xaml, che CardflowView3DPreset
    /// carica: rinominare un membro vuol dire rinominare il file.
    /// </summary>
    public enum CardflowView3DPresets
    {
        #region Preset scelti in base al numero delle foto (Fotografie.GetCardflowView3DPreset)

        /// <summary>
        /// Da 0 a 3 foto.
        /// </summary>
        Default,
        /// <summary>
        /// 4 o 5 foto.
        /// </summary>
        Plane,
        /// <summary>
        /// 6 foto.
        /// </summary>
        Sphere,
        /// <summary>
        /// 8 foto.
        /// </summary>
        Cylinder,
        /// <summary>
        /// 7 foto, o da 9 a 11.
        /// </summary>
        Radar,
        /// <summary>
        /// Da 12 a 15 foto.
        /// </summary>
        DoubleCorridor,
        /// <summary>
        /// 16 foto o più.
        /// </summary>
        Corridor,

        #endregion

        #region Preset con uno sfondo proprio (CardflowView3DPreset.Init)

        BucoNero,
        Scatola,
        Cubo,
        Elevato,
        Eroico,
        Prospettiva,
        /// <summary>
        /// Senza sfondo proprio.
        /// </summary>
        Mischia,
        Striscia,
        Ali,
        Angolo,
        Normale,

        #endregion
    }
}
