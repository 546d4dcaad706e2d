/*
 * Value kinds numbered from None 0 to CellRange 8.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VariantValueType
	public enum VariantValueType { None, Error, Boolean, InlineText, SharedString, Numeric, Missing, Array, CellRange }
	#endregion
}
