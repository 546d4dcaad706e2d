/*
 * Changes how a pivot data field shows its values, together with its base field, base item and
 * number format, as one worksheet command. The static predicates decide which modes need a base
 * field, a base item or a percent format. Validate computes shouldHaveBaseField and rejects a
 * calculated cache field as the base. ExecuteCore relies on that cached flag, so Validate must run
 * first. All changes happen between BeginTransaction and EndTransaction on the pivot table.
 */
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Model {
    public class PivotShowDataAsCommand : ErrorHandledWorksheetCommand {
        #region Fields
        readonly PivotDataField field;
        readonly PivotShowDataAs showDataAs;
        readonly int baseField;
        readonly int baseItem;
        /// <summary>
        /// Not readonly because Validate sets it and ExecuteCore reads it afterwards.
        /// </summary>
        bool shouldHaveBaseField;
        #endregion
        /// <summary>
        /// Any mode not listed, such as Percent or PercentOfParent, falls through to true.
        /// </summary>
        public static bool ShouldHavePercentNumberFormat(PivotShowDataAs showDataAs) {
            switch (showDataAs) {
                case PivotShowDataAs.Normal:
                case PivotShowDataAs.Difference:
                case PivotShowDataAs.RunningTotal:
                case PivotShowDataAs.RankAscending:
                case PivotShowDataAs.RankDescending:
                case PivotShowDataAs.Index:
                    return false;
            }
            return true;
        }
        public static bool ShouldHaveBaseField(PivotShowDataAs value) {
            // Every mode that needs a base item also needs a base field. For example, Difference
            // qualifies through ShouldHaveBaseItem, while RunningTotal qualifies directly.
            return ShouldHaveBaseItem(value) ||
                   value == PivotShowDataAs.PercentOfParent ||
                   value == PivotShowDataAs.RunningTotal ||
                   value == PivotShowDataAs.PercentOfRunningTotal ||
                   value == PivotShowDataAs.RankAscending ||
                   value == PivotShowDataAs.RankDescending;
        }
        public static bool ShouldHaveBaseItem(PivotShowDataAs value) {
            switch (value) {
                case PivotShowDataAs.Percent:
                case PivotShowDataAs.Difference:
                case PivotShowDataAs.PercentDifference:
                    return true;
            }
            return false;
        }
        public PivotShowDataAsCommand(PivotDataField field, PivotShowDataAs showDataAs, int baseField, int baseItem, IErrorHandler errorHandler) 
            : base(field.PivotTable.Worksheet, errorHandler) {
            this.field = field;
            this.showDataAs = showDataAs;
            this.baseField = baseField;
            this.baseItem = baseItem;
        }
        protected internal override bool Validate() {
            shouldHaveBaseField = ShouldHaveBaseField(showDataAs);
            // A base field whose cache field is calculated is reported through the error handler,
            // and HandleError's result becomes Validate's result.
            if (shouldHaveBaseField && field.PivotTable.Cache.CacheFields[baseField].IsCalculated)
                return HandleError(new ModelErrorInfo(ModelErrorType.PivotCalculatedFieldCantBeABase));
            return true;
        }
        protected internal override void ExecuteCore() {
            field.PivotTable.BeginTransaction(ErrorHandler);
            field.SetShowDataAs(showDataAs);
            PivotFieldCollection fields = field.PivotTable.Fields;
            if (shouldHaveBaseField) {
                // Throws when baseField falls outside 0..Count-1 of the pivot fields; with 5
                // fields, 5 is rejected.
                ValueChecker.CheckValue(baseField, 0, fields.Count - 1, "baseField");
                field.SetBaseField(baseField);
            }
            if (ShouldHaveBaseItem(showDataAs)) {
                // The two listed values skip the range check and are stored unchanged. Any other
                // base item must lie below the base field's data item count.
                if (baseItem != 1048829 && baseItem != 1048828)
                    ValueChecker.CheckValue(baseItem, 0, fields[baseField].Items.DataItemsCount - 1, "baseItem");
                field.SetBaseItem(baseItem);
            }
            // Normal resets the format index to 0 and percent-type modes set it to 10. Other
            // modes, such as Difference or Index, keep the current format.
            if (showDataAs == PivotShowDataAs.Normal)
                field.SetNumberFormatIndex(0);
            else if (ShouldHavePercentNumberFormat(showDataAs))
                field.SetNumberFormatIndex(10);
            field.PivotTable.EndTransaction();
        }
    }
}
