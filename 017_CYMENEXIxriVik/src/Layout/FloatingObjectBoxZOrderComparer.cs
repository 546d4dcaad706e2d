/*
 * Orders drawing object boxes by z-order. It compares first by the kind of piece table each box
 * belongs to, then, within one piece table, by ZOrder, wrap behaviour and run index.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Layout {
    #region FloatingObjectBoxZOrderComparer
    public class FloatingObjectBoxZOrderComparer : IComparer<DrawingObjectBox> {
        public int Compare(DrawingObjectBox first, DrawingObjectBox second) {
            Model.PieceTable pieceTable1 = first.PieceTable;
            Model.PieceTable pieceTable2 = second.PieceTable;
            // Boxes from different piece tables of the same kind compare equal. A main-text box
            // sorts after a header or footer box, and a footer box sorts after a header box. Every
            // other pair of different tables gives -1.
            if (pieceTable1 != pieceTable2) {
                if (pieceTable1.IsHeader && pieceTable2.IsHeader)
                    return 0;
                if (pieceTable1.IsFooter && pieceTable2.IsFooter)
                    return 0;
                if (pieceTable1.IsMain && pieceTable2.IsMain)
                    return 0;
                if ((pieceTable1.IsMain && pieceTable2.IsHeaderFooter) || (pieceTable1.IsFooter && pieceTable2.IsHeader) )
                    return 1;
                return -1;
            }
            Model.DrawingObjectContainerRun run1 = first.GetDrawingObjectRun();
            Model.DrawingObjectContainerRun run2 = second.GetDrawingObjectRun();
            int result = Comparer<int>.Default.Compare(run1.ContainerProperties.ZOrder, run2.ContainerProperties.ZOrder);
            // On equal ZOrder, a box with no text wrap that is not behind text sorts after one
            // that is. If both or neither are, the earlier run comes first.
            if (result == 0) {
                bool firstTextIgnoringFloatingObjects = run1.TextWrap.Type == Model.DrawingObjectTextWrapType.None && !run1.ContainerProperties.DisplayBehindDocumentText;
                bool secondTextIgnoringFloatingObjects = run2.TextWrap.Type == Model.DrawingObjectTextWrapType.None && !run2.ContainerProperties.DisplayBehindDocumentText;
                if (firstTextIgnoringFloatingObjects && !secondTextIgnoringFloatingObjects)
                    return 1;
                if (!firstTextIgnoringFloatingObjects && secondTextIgnoringFloatingObjects)
                    return -1;
                result = run1.GetRunIndex().CompareTo(run2.GetRunIndex());
            }
            return result;
        }
    }
    #endregion
}
