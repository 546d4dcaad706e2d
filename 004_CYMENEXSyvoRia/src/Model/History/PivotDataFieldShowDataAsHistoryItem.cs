/*
 * Records a change of a pivot data field's show-data-as setting. Undo and redo apply the old or
 * new value through SetShowDataAsCore, and Write stores both values as one byte each, old first.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotDataFieldShowDataAsHistoryItem : SpreadsheetSimpleTypeHistoryItem<PivotShowDataAs>
    {
        readonly PivotDataField field;

        public PivotDataFieldShowDataAsHistoryItem(PivotDataField field, PivotShowDataAs oldValue, PivotShowDataAs newValue)
            : base(field.DocumentModel, oldValue, newValue)
        {
            this.field = field;
        }

        public PivotDataField Field { get { return field; } }

        protected override void UndoCore()
        {
            Field.SetShowDataAsCore(OldValue);
        }

        protected override void RedoCore()
        {
            Field.SetShowDataAsCore(NewValue);
        }

        public override object GetTargetObject()
        {
            return Field;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            // Each value goes out as one byte, so only enum values up to 255 fit the stored form.
            writer.Write((byte)OldValue);
            writer.Write((byte)NewValue);
        }
    }
}
