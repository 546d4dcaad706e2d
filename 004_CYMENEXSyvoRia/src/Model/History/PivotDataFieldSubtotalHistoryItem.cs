/*
 * Records a change of the consolidate function of a pivot data field. Undo and redo apply the old
 * or new function through SetSubtotalCore, and Write stores both as single bytes, old first.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotDataFieldSubtotalHistoryItem : SpreadsheetSimpleTypeHistoryItem<PivotDataConsolidateFunction>
    {
        readonly PivotDataField field;

        public PivotDataFieldSubtotalHistoryItem(PivotDataField field, PivotDataConsolidateFunction oldValue, PivotDataConsolidateFunction newValue)
            : base(field.DocumentModel, oldValue, newValue)
        {
            this.field = field;
        }

        public PivotDataField Field { get { return field; } }

        protected override void UndoCore()
        {
            Field.SetSubtotalCore(OldValue);
        }

        protected override void RedoCore()
        {
            Field.SetSubtotalCore(NewValue);
        }

        public override object GetTargetObject()
        {
            return Field;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            // Each value takes one byte, so enum values above 255 do not fit the stored form.
            writer.Write((byte)OldValue);
            writer.Write((byte)NewValue);
        }
    }
}
