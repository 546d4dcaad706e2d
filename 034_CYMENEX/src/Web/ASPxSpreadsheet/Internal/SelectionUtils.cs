/*
 * Wraps a sheet selection and decides, from the active range alone, whether it spans whole rows or
 * whole columns. The index getters return the spanned bounds, or -1 when the range is not a full
 * span.
 */
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class SelectionUtils {
        protected SheetViewSelection Selection { get { return selection; } }
        SheetViewSelection selection;
        public SelectionUtils(SheetViewSelection selection) {
            this.selection = selection;
        }
        /// <summary>
        /// A whole row starts at column 0 and reaches the last column. For example, with
        /// MaxColumnCount 100, columns 0 to 99 qualify, but columns 1 to 99 do not.
        /// </summary>
        public bool HasEntireRowSelected { get { return Selection.ActiveRange.TopLeft.Column == 0 && Selection.ActiveRange.BottomRight.Column >= Selection.Sheet.MaxColumnCount - 1; } }
        public bool HasEntireColumnSelected { get { return Selection.ActiveRange.TopLeft.Row == 0 && Selection.ActiveRange.BottomRight.Row >= Selection.Sheet.MaxRowCount - 1; } }
        public int LeftEntireColSelected { get { return HasEntireColumnSelected ? Selection.ActiveRange.TopLeft.Column : -1; } }
        public int RightEntireColSelected { get { return HasEntireColumnSelected ? Selection.ActiveRange.BottomRight.Column : -1; } }
        public int TopEntireRowSelected { get { return HasEntireRowSelected ? Selection.ActiveRange.TopLeft.Row : -1; } }
        public int BottomEntireRowSelected { get { return HasEntireRowSelected ? Selection.ActiveRange.BottomRight.Row : -1; } }
    }
}
