/*
 * Stores filter strings in an undoable string collection. When the collection is created for a
 * worksheet, each add, range add, clear or remove-at first calls that sheet's ResetFilteredRanges
 * and then passes the change to the base class.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model
{
    public class FilterCollection : UndoableStringCollection
    {
        readonly Worksheet sheet;

        /// <summary>
        /// sheet is set only here. The workbook-only constructor leaves it null, so changes made
        /// through that instance never trigger the reset.
        /// </summary>
        public FilterCollection(Worksheet sheet)
            : this(sheet.Workbook)
        {
            this.sheet = sheet;
        }
        public FilterCollection(DocumentModel workbook)
            : base(workbook)
        {
        }

        public override int AddCore(string item)
        {
            sheet?.ResetFilteredRanges();
            return base.AddCore(item);
        }
        public override void AddRangeCore(IEnumerable<string> collection)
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
