/*
 * The two Doc hyphen kinds: non-breaking and optional.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    #region HyphenType
    public enum HyphenType {
        NonBreaking,
        Optional
    }
    #endregion
}
