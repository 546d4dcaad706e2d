/*
 * Swaps a pivot field's item list with a stored list, so one method serves both undo and redo. The
 * constructor snapshots the field's items, and each ExecuteCore saves the current items and puts
 * the stored ones back, toggling between the two states. Register, WriteObjects and Write all walk
 * the stored list, which is the state the field does not currently hold.
 */
using System.Collections.Generic;

using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotTableResetFieldItemsHistoryItem : SpreadsheetHistoryItem
    {
        readonly PivotField field;
        List<PivotItem> items;

        public PivotTableResetFieldItemsHistoryItem(PivotField field)
            : base(field.PivotTable.Worksheet)
        {
            this.field = field;
            // The list is copied, so later edits to field.Items do not change this snapshot.
            this.items = new List<PivotItem>(field.Items);
        }

        public PivotField Field { get { return field; } }

        public List<PivotItem> Items { get { return items; } }

        protected override void UndoCore()
        {
            ExecuteCore();
        }

        protected override void RedoCore()
        {
            ExecuteCore();
        }
        protected override void ExecuteCore()
        {
            // For example, built with [A, B], if the field then holds [C], undo leaves the field
            // with [A, B] and stores [C], and redo swaps them back.
            List<PivotItem> oldItems = this.items;
            this.items = new List<PivotItem>(field.Items);

            field.Items.ClearCore();
            field.Items.AddRangeCore(oldItems);
        }
        public override object GetTargetObject()
        {
            return field;
        }

        public override void Register(IHistoryWriter writer, bool undone)
        {
            base.Register(writer, undone);
            foreach (PivotItem item in items)
                writer.RegisterObject(item);
        }

        public override void WriteObjects(IHistoryWriter writer, bool undone)
        {
            base.WriteObjects(writer, undone);
            // This writes the items that were registered in Register.
            foreach (PivotItem item in items)
                writer.WriteObject(item);
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            foreach (PivotItem item in items)
                writer.Write(writer.GetObjectId(item));
        }
    }
}
