/*
 * Deletes a pivot field from the table: takes it off its row, column or page axis and removes the
 * data fields built on it with their filters and sorts. It then drops the values pseudo-field if
 * fewer than two data fields remain, removes the field and invalidates calculation state.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public class PivotRemoveFieldCommand : PivotKeyFieldCommandBase
    {
        readonly int fieldIndex;

        public PivotRemoveFieldCommand(PivotTable pivotTable, int fieldIndex, IErrorHandler errorHandler) : base(pivotTable, errorHandler)
        {
            this.fieldIndex = fieldIndex;
        }

        protected internal override void ExecuteCore()
        {
            PivotField field = this.PivotTable.Fields[fieldIndex];
            switch (field.Axis)
            {
                case PivotTableAxis.Column:
                    this.PivotTable.ColumnFields.RemoveByFieldIndex(fieldIndex);
                    break;
                case PivotTableAxis.Row:
                    this.PivotTable.RowFields.RemoveByFieldIndex(fieldIndex);
                    break;
                case PivotTableAxis.Page:
                    this.PivotTable.PageFields.RemoveByFieldIndex(fieldIndex);
                    break;
                case PivotTableAxis.Value:
                    // A field whose Axis reads Value is treated as an internal error.
                    Exceptions.ThrowInternalException();
                    break;
                case PivotTableAxis.Row | PivotTableAxis.Column:
                    break;
            }
            for (int i = this.PivotTable.DataFields.Count - 1; i >= 0; i--)
                if (this.PivotTable.DataFields[i].FieldIndex == fieldIndex)
                    RemoveDataField(i);
            RemoveValuesFakeFieldIfNotEnoughDataFields();
            // The field object was read before this removal, so its Axis and IsDataField still
            // choose between invalidating the calculated cache and only the layout.
            this.PivotTable.Fields.RemoveAt(fieldIndex);
            if (field.Axis != PivotTableAxis.None)
                this.PivotTable.CalculationInfo.InvalidateCalculatedCache();
            else if (field.IsDataField)
                this.PivotTable.CalculationInfo.InvalidateLayout();
        }
    }
}
