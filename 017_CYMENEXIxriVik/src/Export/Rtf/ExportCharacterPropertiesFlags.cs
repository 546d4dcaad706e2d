/*
 * Bit values for RTF character property export, each a distinct power of two so they can be
 * combined. The enum has no Flags attribute, so combined values print as numbers.
 */
namespace CYMENEX.IxriVik.Export.Rtf {
    #region ExportCharacterPropertiesFlags
    public enum ExportCharacterPropertiesFlags {
        None = 0,
        CheckUseFontSize = 1,
        CheckUseFontName = 2,
        CheckDefaultColor = 4,
        ExportRtl = 8,
        OmitLegacyFont = 0x10,
        KeepComplexScriptThemeFont = 0x20,
        DefaultCharacterProperties = 0x40,
        StyleCharacterProperties = 0x80,
        ListLevelCharacterProperties = 0x100
    }
    #endregion
}
