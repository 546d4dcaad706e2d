/*
 * Helpers for pivot commands that add, move or remove key fields. They keep the data fields,
 * measure filters, data-field sorts and the values pseudo-field (reference -2) consistent with
 * each other. A sort by a data field keeps that data field's position in SharedItemsIndex[0] of
 * its first sort-area reference. A measure filter keeps it in MeasureFieldIndex. So removing or
 * moving a data field means clearing or renumbering both. ValidateCore reports limit and placement
 * problems through the error handler.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public abstract class PivotKeyFieldCommandBase : PivotTableTransactedCommand
    {
        protected PivotKeyFieldCommandBase(PivotTable pivotTable, IErrorHandler errorHandler) : base(pivotTable, errorHandler)
        {
        }

        /// <summary>
        /// Takes the values pseudo-field off both axes and then drops every data field, so the
        /// table ends up with no data fields.
        /// </summary>
        protected void RemoveValuesFakeField()
        {
            this.PivotTable.ColumnFields.RemoveValuesField();
            this.PivotTable.RowFields.RemoveValuesField();
            ClearDataFields();
        }

        protected void RemoveValuesFakeFieldIfNotEnoughDataFields()
        {
            // The values pseudo-field is removed from both axes only while fewer than two data
            // fields remain; with two or more it stays where it is.
            if (this.PivotTable.DataFields.Count < 2)
            {
                this.PivotTable.RowFields.RemoveValuesField();
                this.PivotTable.ColumnFields.RemoveValuesField();
            }
        }

        protected void ClearDataFields()
        {
            // The IsDataField flags are reset from the key indices before the collection is
            // cleared, since the indices are gone afterwards. All measure filters and data-field
            // sorts go too, as no data field remains for them to point at.
            foreach (int dataFieldIndex in this.PivotTable.DataFields.GetKeyIndicesEnumerable())
                this.PivotTable.Fields[dataFieldIndex].IsDataField = false;
            RemoveMeasureFilters();
            RemoveSortingByDataFields();
            this.PivotTable.DataFields.Clear();
        }

        protected void RemoveDataField(int dataFieldIndex)
        {
            // After the removal, filters and sorts are renumbered. With data fields 0, 1, 2,
            // removing 1 deletes the filters and sorts that pointed at 1 and turns references to 2
            // into 1.
            this.PivotTable.DataFields.RemoveAt(dataFieldIndex);
            RemoveMeasureFilters(dataFieldIndex);
            RemoveSortingByDataField(dataFieldIndex);
        }

        void RemoveSortingByDataField(int dataFieldIndex)
        {
            foreach (PivotField field in this.PivotTable.Fields)
            {
                if (field.HasSortingByDataField)
                {
                    // Only the first shared-item index of the first reference is read as the
                    // data-field position; positions above the removed one shift down by one.
                    long sharedItemIndex = field.SortArea.References[0].SharedItemsIndex[0];
                    if (sharedItemIndex == dataFieldIndex)
                        RemoveSortingByDataField(field);
                    else if (sharedItemIndex > dataFieldIndex)
                        field.SortArea.References[0].SharedItemsIndex[0] = sharedItemIndex - 1;
                }
            }
        }

        protected void RemoveSortingByDataFieldWhenFieldRemovedFromKeyFields(int fieldIndex)
        {
            foreach (PivotField field in this.PivotTable.Fields)
            {
                if (!field.HasSortingByDataField)
                    continue;

                PivotAreaReferenceCollection references = field.SortArea.References;
                // Reference 0 holds the data-field position, so the search starts at 1; one match
                // is enough to drop the whole sort.
                for (int i = 1; i < references.Count; i++)
                {
                    if (references[i].Field == fieldIndex)
                    {
                        RemoveSortingByDataField(field);
                        break;
                    }
                }
            }
        }

        protected void RemoveMeasureFilters()
        {
            PivotFilterCollection filters = this.PivotTable.Filters;
            // Walks backwards so that removing a filter does not skip the one after it.
            for (int i = filters.Count - 1; i >= 0; i--)
            {
                PivotFilter filter = filters[i];
                if (filter.IsMeasureFilter)
                {
                    this.PivotTable.Fields[filter.FieldIndex].MeasureFilter = false;
                    filters.Remove(filter);
                }
            }
        }

        protected void RemoveSortingByDataFields()
        {
            foreach (PivotField field in this.PivotTable.Fields)
                if (field.HasSortingByDataField)
                    RemoveSortingByDataField(field);
        }

        protected void RemoveSortingByDataField(PivotField field)
        {
            // Reverts the field to manual order and empties its whole sort area, including any
            // references beyond the data-field one.
            field.SortType = PivotTableSortTypeField.Manual;
            field.SortArea.References.Clear();
        }

        protected void AddValuesField(PivotTableColumnRowFieldIndices collection, int index)
        {
            // Any existing values pseudo-field is first taken off both axes, so only the new
            // position holds it.
            this.PivotTable.RowFields.RemoveValuesField();
            this.PivotTable.ColumnFields.RemoveValuesField();
            collection.Insert(index, (PivotFieldReference)(-2));
            // Inserting at 2 into two fields gives count 3 and 2 == 3 - 1, so DataPosition is -1;
            // inserting at 0 stores 0.
            this.PivotTable.DataPosition = index == collection.Count - 1 ? -1 : index;
            this.PivotTable.DataOnRows = this.PivotTable.RowFields == collection;
        }

        protected void RemoveMeasureFilters(int dataFieldIndex)
        {
            for (int i = this.PivotTable.Filters.Count - 1; i >= 0; i--)
            {
                PivotFilter filter = this.PivotTable.Filters[i];
                if (!filter.IsMeasureFilter)
                    continue;
                // Filters on the removed data field are deleted and their field's MeasureFilter
                // flag reset; filters on later data fields move down one position.
                int measureFieldIndex = (int)filter.MeasureFieldIndex;
                if (measureFieldIndex == dataFieldIndex)
                {
                    this.PivotTable.Filters.Remove(filter);
                    this.PivotTable.Fields[filter.FieldIndex].MeasureFilter = false;
                }
                else if (measureFieldIndex > dataFieldIndex)
                    filter.MeasureFieldIndex = filter.MeasureFieldIndex - 1;
            }
        }

        protected void CorrectSortingDataFieldIndices(int sourceIndex, int targetIndex)
        {
            // The moved data field's sorts take targetIndex and those in between shift to close
            // the gap. With source 1 and target 3, references 1, 2, 3 become 3, 1, 2; with source
            // 3 and target 1, references 3, 1, 2 become 1, 2, 3.
            if (sourceIndex == targetIndex)
                return;

            foreach (PivotField field in this.PivotTable.Fields)
            {
                if (!field.HasSortingByDataField)
                    continue;

                long sharedItemIndex = field.SortArea.References[0].SharedItemsIndex[0];
                if (sharedItemIndex == sourceIndex)
                    field.SortArea.References[0].SharedItemsIndex[0] = targetIndex;
                else if (targetIndex > sourceIndex && sharedItemIndex > sourceIndex && sharedItemIndex <= targetIndex)
                    field.SortArea.References[0].SharedItemsIndex[0] = sharedItemIndex - 1;
                else if (sourceIndex > targetIndex && sharedItemIndex >= targetIndex && sharedItemIndex < sourceIndex)
                    field.SortArea.References[0].SharedItemsIndex[0] = sharedItemIndex + 1;
            }
        }

        protected bool ValidateCore(int fieldIndex, PivotTableAxis axis, IErrorHandler errorHandler)
        {
            // A fieldIndex of -2 is the values pseudo-field, which is checked in the else branch.
            if (fieldIndex != -2)
            {
                // Each check reports through errorHandler and returns false only when the handler
                // answers Abort; any other answer lets validation go on to the next check.
                if (axis == PivotTableAxis.Value)
                {
                    // The count is compared for equality, so the error is reported only when
                    // exactly 256 data fields already exist.
                    if (this.PivotTable.DataFields.Count == 256)
                        if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotTableTooMuchDataFields)) == ErrorHandlingResult.Abort)
                            return false;
                }
                else
                {
                    PivotField field = this.PivotTable.Fields[fieldIndex];
                    if (this.PivotTable.Cache.CacheFields[fieldIndex].IsCalculated)
                        if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldCannotBePlacedOnThatAxis)) == ErrorHandlingResult.Abort)
                            return false;

                    if (field.Items.Count > 1048576)
                        if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldHasTooMuchItems)) == ErrorHandlingResult.Abort)
                            return false;
                    if (axis == PivotTableAxis.Column && field.Items.Count > 16384)
                        if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldHasTooMuchItems_ColumnField)) == ErrorHandlingResult.Abort)
                            return false;
                    if (axis == PivotTableAxis.Page)
                    {
                        if (this.PivotTable.PageFields.Count == 256)
                            if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotTableTooMuchPageFields)) == ErrorHandlingResult.Abort)
                                return false;
                        // Only data items are scanned, and the loop stops at the first calculated
                        // item, so this error is reported at most once.
                        for (int i = field.Items.DataItemsCount - 1; i >= 0; i--)
                            if (field.Items[i].CalculatedMember)
                            {
                                if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.CannotAddFieldWithCalculatedItemToPageFields)) == ErrorHandlingResult.Abort)
                                    return false;
                                break;
                            }
                    }
                }
            }
            else
            {
                // The values pseudo-field needs at least two data fields and is reported on the
                // Value or Page axis.
                if (this.PivotTable.DataFields.Count < 2)
                    if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotTableNotEnoughDataFields)) == ErrorHandlingResult.Abort)
                        return false;
                if (axis == PivotTableAxis.Value || axis == PivotTableAxis.Page)
                    if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldCannotBePlacedOnThatAxis)) == ErrorHandlingResult.Abort)
                        return false;
            }
            return true;
        }
    }
}
