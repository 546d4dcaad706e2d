/*
 * A painter with one Draw overload for each of the eleven selection item kinds, so an item can
 * call the overload that matches its own type; a new item kind needs a new overload here.
 */
namespace CYMENEX.SyvoRia.Layout {
    public interface ISelectionPainter {
        void Draw(PictureSelectionLayoutItem item);
        void Draw(RangeSelectionLayoutItem item);
        void Draw(RangeMailMergeLayoutItem item);
        void Draw(RangeBorderSelectionLayoutItem item);
        void Draw(PageSelectionLayoutItem item);
        void Draw(RangeBorderDashSelectionLayoutItem item);
        void Draw(PageDashSelectionLayoutItem item);
        void Draw(PrintRangeSelectionLayoutSubItem item);
        void Draw(SparklineSelectionLayoutSubItem item);
        void Draw(CutCopyRangeDashBorderLayoutItem item);
        void Draw(PageBreaksSelectionLayoutSubItem item);
    }
}
