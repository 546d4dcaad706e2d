/*
 * Shows a cell relative to its parent along the base field.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ShowValuesAsPercentOfParentCalculator : ShowValuesAsCalculatorModifierKeyBase {
		const int grandTotalItemIndex = 1048832;
		const int subTotalTypeMask = 8188;
		const int dataFieldsFieldIndex = -2;
		protected override VariantValue CalculateCore() {
			// Grand-total and subtotal positions give Empty instead of a ratio.
			if (KeyModifier.GetItemIndex(0) == grandTotalItemIndex)
				return VariantValue.Empty;
			bool isSubTotal = ((int)KeyModifier.CurrentType & subTotalTypeMask) > 0;
			if (isSubTotal)
				return VariantValue.Empty;
			VariantValue value = CalculateCellValue();
			int i = KeyModifier.Position + 1;
			// The cell's own value is taken first. Then the key is cut after the base field's
			// position, leaving the modifier at the parent.
			KeyModifier.RemoveRange(i, KeyModifier.CurrentKeyCount - i, PivotTable);
			PivotTableColumnRowFieldIndices fieldIndices = KeyModifier.GetFields(PivotTable);
			// If the next field left is the data-fields entry, the result is 1.0 without a parent
			// lookup.
			if (fieldIndices.Count > i && fieldIndices[i].FieldIndex == dataFieldsFieldIndex)
				return 1.0;
			VariantValue parentValue = CalculateCellValueKeyModifierBased();
			return CalculatePercentOfParentCore(value, parentValue);
		}
	}
}
