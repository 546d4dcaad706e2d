/*
 * Border control exposing six read-only BorderInfo values: the top, bottom, left and right
 * borders, plus inside horizontal and inside vertical borders.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Forms {
    #region IBorderShadingUserControl
    public interface IBorderShadingUserControl {
        BorderInfo TopBorder { get; }
        BorderInfo BottomBorder { get; }
        BorderInfo InsideHBorder { get; }        
        BorderInfo LeftBorder { get; }
        BorderInfo RightBorder { get; }
        BorderInfo InsideVBorder { get; }
    }
    #endregion
}
