/*
 * Records a change of a timeline cache's filter. Undo and redo assign the old or new filter to
 * cache.Filter, and Write stores the new filter's object id and then the old one's.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class TimelineFilterHistoryItem : SpreadsheetHistoryItem
    {
        readonly TimelineCache cache;
        readonly TimelinePivotFilter newFilter;
        readonly TimelinePivotFilter oldFilter;

        public TimelineFilterHistoryItem(TimelineCache cache, TimelinePivotFilter filter) : base(cache.State.Workbook)
        {
            this.newFilter = filter;
            this.cache = cache;
            // The old filter is taken when the step is built, so it must be created before
            // cache.Filter changes; if it were built afterwards, undo would restore the new
            // filter.
            oldFilter = cache.Filter;
        }

        protected override void UndoCore()
        {
            cache.Filter = oldFilter;
        }

        protected override void RedoCore()
        {
            cache.Filter = newFilter;
        }

        public override object GetTargetObject()
        {
            return cache;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.Write(writer.GetObjectId(this.newFilter));
            writer.Write(writer.GetObjectId(this.oldFilter));
        }
    }
}
