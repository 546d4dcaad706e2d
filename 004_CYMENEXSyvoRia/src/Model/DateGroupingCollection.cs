/*
 * Stores date groupings in an undoable collection. When the collection belongs to a worksheet, it
 * calls that sheet's ResetFilteredRanges before each add, range add, clear or remove-at, and only
 * then makes the base change. Lookup by info scans the list, and history replay resolves each item
 * from a stored integer id.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model
{
    public class DateGroupingCollection : UndoableCollection<DateGrouping>
    {
        readonly Worksheet sheet;

        /// <summary>
        /// Only this constructor sets sheet. A collection built from a workbook alone keeps sheet
        /// null, so the ?. calls skip the reset.
        /// </summary>
        public DateGroupingCollection(Worksheet worksheet)
            : this(worksheet.Workbook)
        {
            this.sheet = worksheet;
        }
        public DateGroupingCollection(DocumentModel workbook)
            : base(workbook)
        {
        }

        public bool ContainsInfo(DateGroupingInfo groupingInfo)
        {
            int count = InnerList.Count;
            if (count == 0) return false;
            for(int i = 0; i < count; i++)
            {
                DateGrouping item = InnerList[i];
                // Equals is called on groupingInfo, so it must be non-null whenever the list has
                // items; the scan returns true at the first match.
                if(groupingInfo.Equals(item.Info))
                    return true;
            }
            return false;
        }
        public override DateGrouping DeserializeItem(IHistoryReader reader)
        {
            // Reads an Int32 id and resolves it through the reader; `as` gives null when the
            // stored object is not a DateGrouping.
            return reader.GetObject(reader.ReadInt32()) as DateGrouping;
        }
        public override int AddCore(DateGrouping item)
        {
            sheet?.ResetFilteredRanges();
            return base.AddCore(item);
        }
        public override void AddRangeCore(IEnumerable<DateGrouping> collection)
        {
            sheet?.ResetFilteredRanges();
            base.AddRangeCore(collection);
        }
        public override void ClearCore()
        {
            sheet?.ResetFilteredRanges();
            base.ClearCore();
        }
        public override void RemoveAtCore(int index)
        {
            sheet?.ResetFilteredRanges();
            base.RemoveAtCore(index);
        }
    }
}
