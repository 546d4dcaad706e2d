/*
 * Doc gutter placement: Side is zero, and Top sets the 0x8000 bit.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    #region GutterPosition
    public enum GutterPosition {
        Side = 0x0000,
        Top = 0x8000
    }
    #endregion
}
