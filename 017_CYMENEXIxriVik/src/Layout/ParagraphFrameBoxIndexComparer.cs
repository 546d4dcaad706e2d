/*
 * Orders paragraph frame boxes by ascending ParagraphIndex with the default comparer; boxes in the
 * same paragraph compare equal.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Layout {
    #region ParagraphFrameBoxIndexComparer
    public class ParagraphFrameBoxIndexComparer : IComparer<ParagraphFrameBox> {
        public int Compare(ParagraphFrameBox first, ParagraphFrameBox second) {
            return Comparer<Model.ParagraphIndex>.Default.Compare(first.ParagraphIndex, second.ParagraphIndex);
        }
    }
    #endregion
}
