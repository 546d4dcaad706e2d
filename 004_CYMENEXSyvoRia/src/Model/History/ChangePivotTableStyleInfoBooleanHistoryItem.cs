/*
 * Undo record for one boolean flag of a pivot table style info, chosen by a byte mask. Undo and
 * redo pass the mask with the old or new value to SetBooleanValueCore, and Write adds the mask
 * after the base data.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class ChangePivotTableStyleInfoBooleanHistoryItem : SpreadsheetBooleanHistoryItem
    {
        readonly PivotTableStyleInfo info;
        readonly byte mask;

        /// <summary>
        /// The table's worksheet is cast to InternalSheetBase for the base, and a sheet of any
        /// other type makes this explicit cast throw.
        /// </summary>
        public ChangePivotTableStyleInfoBooleanHistoryItem(PivotTableStyleInfo info, bool oldValue, bool newValue, byte mask)
            : base((InternalSheetBase)info.Table.Worksheet, oldValue, newValue)
        {
            this.info = info;
            this.mask = mask;
        }

        public PivotTableStyleInfo Info { get { return info; } }

        protected override void UndoCore()
        {
            info.SetBooleanValueCore(mask, OldValue);
        }

        protected override void RedoCore()
        {
            info.SetBooleanValueCore(mask, NewValue);
        }

        public override object GetTargetObject()
        {
            return info;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.Write(mask);
        }
    }
}
