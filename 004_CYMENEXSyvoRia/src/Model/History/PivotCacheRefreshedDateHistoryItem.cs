/*
 * Records a change of a pivot cache's refreshed date. Undo and redo set the old or new date
 * through SetRefreshedDateCore, and Write stores both dates as tick counts, old first.
 */
using System;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotCacheRefreshedDateHistoryItem : SpreadsheetSimpleTypeHistoryItem<DateTime>
    {
        readonly PivotCache pivotCache;

        public PivotCacheRefreshedDateHistoryItem(PivotCache pivotCache, DateTime oldValue, DateTime newValue)
            : base(pivotCache.DocumentModel, oldValue, newValue)
        {
            this.pivotCache = pivotCache;
        }

        public PivotCache PivotCache { get { return pivotCache; } }

        protected override void UndoCore()
        {
            PivotCache.SetRefreshedDateCore(OldValue);
        }

        protected override void RedoCore()
        {
            PivotCache.SetRefreshedDateCore(NewValue);
        }

        public override object GetTargetObject()
        {
            return PivotCache;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            // Only Ticks are written, so the DateTime Kind of each value is not part of the stored
            // data.
            writer.Write(OldValue.Ticks);
            writer.Write(NewValue.Ticks);
        }
    }
}
