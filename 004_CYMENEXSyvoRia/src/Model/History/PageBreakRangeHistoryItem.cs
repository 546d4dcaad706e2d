/*
 * Base for page break steps that act on an inclusive band of positions from start to end.
 * WriteOptions stores start and then end ahead of the saved positions.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public abstract class PageBreakRangeHistoryItem : PageBreakCollectionHistoryItem
    {
        /// <summary>
        /// The band is inclusive, so start 3 and end 5 cover three positions.
        /// </summary>
        readonly int start;
        readonly int end;

        protected PageBreakRangeHistoryItem(PageBreakCollection collection, int start, int end)
            : base(collection)
        {
            this.start = start;
            this.end = end;
        }
        protected int Start { get { return start; } }
        protected int End { get { return end; } }

        protected override void WriteOptions(IHistoryWriter writer)
        {
            writer.Write(start);
            writer.Write(end);
        }
    }
}
