/*
 * Base for calculators that compare a cell with another cell reached by editing its key along the
 * data field's base field. Calculate picks a column or row key modifier from that field's axis,
 * and returns #N/A if the field is on neither axis. It returns Empty when the key is too short to
 * reach the base field's position, and otherwise calls CalculateCore.
 */
namespace CYMENEX.SyvoRia.Model {
	public abstract class ShowValuesAsCalculatorModifierKeyBase : ShowValuesAsCalculatorBase {
		const int dataFieldsFieldIndex = -2;
		PivotField field;
		PivotCellKeyModifier keyModifier;
		protected PivotField Field { get { return field; } }
		protected PivotCellKeyModifier KeyModifier { get { return keyModifier; } }
		protected virtual bool ShouldCheckIsItemHided { get { return false; } }
		protected VariantValue CalculateCellValueKeyModifierBased() {
			// Reads the value at the modifier's current, possibly changed key instead of the
			// original cell key.
			return GetCalculatedValue(KeyModifier.Key, Function, PivotTable, DataFieldIndex);
		}
		protected override VariantValue Calculate() {
			this.field = PivotTable.Fields[DataField.BaseField];
			PivotTableAxis axis = this.field.Axis;
			if (axis == PivotTableAxis.Column)
				this.keyModifier = new PivotCellKeyColumnModifier(Key, PivotTable, DataField.BaseField, ColumnType, RowType);
			else if (axis == PivotTableAxis.Row)
				this.keyModifier = new PivotCellKeyRowModifier(Key, PivotTable, DataField.BaseField, ColumnType, RowType);
			else return VariantValue.ErrorValueNotAvailable;
			if (keyModifier.CurrentKeyCount <= keyModifier.Position) {
				// Only subclasses that opt in get #N/A for a short key whose last item has
				// HideDetails set. Index -2 is skipped because it has no entry in Fields.
				if (ShouldCheckIsItemHided && (keyModifier.CurrentKeyCount > 0)) {
					int lastItemIndex = keyModifier.CurrentKeyCount - 1;
					int lastFieldIndex = (int)keyModifier.GetFields(PivotTable)[lastItemIndex];
					if (lastFieldIndex != dataFieldsFieldIndex) {
						PivotField curField = PivotTable.Fields[lastFieldIndex];
						int itemIndex = keyModifier.GetItemIndex(lastItemIndex);
						PivotItem item = curField.Items[itemIndex];
						if (item.HideDetails)
							return VariantValue.ErrorValueNotAvailable;
					}
				}
				return VariantValue.Empty;
			}
			return CalculateCore();
		}
		protected abstract VariantValue CalculateCore();
	}
}
