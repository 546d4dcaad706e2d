/*
 * Sorts a pivot field by item name: it sets the field's sort type and clears the sort area's
 * references.
 */
using CYMENEX.Data.Enums;
using CYMENEX.Data.Errors;
using CYMENEX.Office.Interfaces;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
    public class PivotAddSortingByItemNameCommand : PivotSortingCommandBase {
        
        public PivotAddSortingByItemNameCommand(PivotTable pivotTable, int fieldIndex, PivotTableSortTypeField sortType, IErrorHandler errorHandler)
            : base(pivotTable, fieldIndex, sortType, errorHandler) {
        }
        /// <summary>
        /// A true value maps to Descending and false to Ascending, then the first constructor is
        /// called.
        /// </summary>
        public PivotAddSortingByItemNameCommand(PivotTable pivotTable, int fieldIndex, bool descending, IErrorHandler errorHandler)
            : this(pivotTable, fieldIndex, descending ? PivotTableSortTypeField.Descending : PivotTableSortTypeField.Ascending, errorHandler) {
        }
        protected internal override void ExecuteCore() {
            PivotField field = PivotTable.Fields[FieldIndex];
            field.SortType = SortType;
            // Clearing the references leaves only the sort type set on the field, with no
            // referenced area.
            field.SortArea.References.Clear();
        }
    }
}
