/*
 * Declares abstract bases for format modifiers: one reads a T-typed property from a
 * batch-updateable cell or a CellFormatBase and writes it through Modify, and the other changes a
 * cell's format.
 */
#region using
using CYMENEX.Export.Xl;
#endregion
namespace CYMENEX.SyvoRia.Model {
	#region FormatBasePropertyModifier
	public abstract class FormatBasePropertyModifier<T> : IFormatModifier<T> {
		public abstract T GetFormatPropertyValue(IFormatBaseBatchUpdateable cell);
		public abstract T GetFormatPropertyValue(CellFormatBase format);
		public abstract void Modify(IFormatBaseBatchUpdateable accessor, T value);
	}
	#endregion
	#region CellFormatPropertyModifierBase
	public abstract class CellFormatPropertyModifierBase {
		public abstract void ModifyFormat(ICell cell);
	}
	#endregion
}
