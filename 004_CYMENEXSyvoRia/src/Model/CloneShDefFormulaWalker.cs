/*
 * Copies sheet definitions from a source workbook context into a target one, and returns the index
 * each copy gets in the target.
 */
namespace CYMENEX.SyvoRia.Model {
	#region CloneShDefFormulaWalker
	public class CloneShDefFormulaWalker : SheetDefinitionWalkerBase {
		readonly WorkbookDataContext target;
		public CloneShDefFormulaWalker(WorkbookDataContext source, WorkbookDataContext target) : base(source) {
			this.target = target;
		}
		/// <summary>
		/// Reads the definition from the base's source context and registers its clone in the
		/// target, so the returned index refers to the target context.
		/// </summary>
		protected override int ProcessSheetDefinition(int sheetDefinitionIndex) {
			SheetDefinition sheetDefinition = this.DataContext.GetSheetDefinition(sheetDefinitionIndex);
			SheetDefinition copy = sheetDefinition.Clone();
			int targetSheetDefinitionIndex = target.RegisterSheetDefinition(copy);
			return targetSheetDefinitionIndex;
		}
	}
	#endregion
}
