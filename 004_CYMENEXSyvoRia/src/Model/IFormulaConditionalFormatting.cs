/*
 * Evaluates a condition for a cell position and value.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IFormulaConditionalFormatting (interface)
	public interface IFormulaConditionalFormatting {
		bool Evaluate(CellPosition position, VariantValue cellValue);
	}
	#endregion
}
