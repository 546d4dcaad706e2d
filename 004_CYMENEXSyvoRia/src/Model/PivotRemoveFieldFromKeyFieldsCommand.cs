/*
 * Takes a field off the pivot's key axes but keeps it in the field list, then resets its axis and
 * data-field flag. A fieldIndex of -2 stands for the values pseudo-field instead.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public class PivotRemoveFieldFromKeyFieldsCommand : PivotKeyFieldCommandBase
    {
        readonly int fieldIndex;

        public PivotRemoveFieldFromKeyFieldsCommand(PivotTable pivotTable, int fieldIndex, IErrorHandler errorHandler) : base(pivotTable, errorHandler)
        {
            this.fieldIndex = fieldIndex;
        }

        protected internal override void ExecuteCore()
        {
            if (fieldIndex == -2)
            {
                // The values pseudo-field is removed through RemoveValuesFakeField, which also
                // clears all data fields; with one or no data field nothing is done.
                if (this.PivotTable.DataFields.Count > 1)
                    RemoveValuesFakeField();
            }
            else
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
                        Exceptions.ThrowInternalException();
                        break;
                    case PivotTableAxis.Row | PivotTableAxis.Column:
                        break;
                }
                for (int i = this.PivotTable.DataFields.Count - 1; i >= 0; i--)
                    if (this.PivotTable.DataFields[i].FieldIndex == fieldIndex)
                        RemoveDataField(i);
                // Other fields whose sort area names this field beyond the data-field reference
                // lose their sorting too.
                RemoveSortingByDataFieldWhenFieldRemovedFromKeyFields(fieldIndex);
                RemoveValuesFakeFieldIfNotEnoughDataFields();
                // Invalidation reads Axis and IsDataField before they are reset below: a field on
                // an axis invalidates the calculated cache, while a data field on no axis
                // invalidates only the layout.
                if (field.Axis != PivotTableAxis.None)
                    this.PivotTable.CalculationInfo.InvalidateCalculatedCache();
                else if (field.IsDataField)
                    this.PivotTable.CalculationInfo.InvalidateLayout();
                field.IsDataField = false;
                field.Axis = PivotTableAxis.None;
            }
        }
    }
}
