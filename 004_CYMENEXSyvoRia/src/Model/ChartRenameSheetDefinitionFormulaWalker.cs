/*
 * Renames sheet references in chart formulas through the base walker, but skips unknown external
 * function tokens.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ChartRenameSheetDefinitionFormulaWalker
	public class ChartRenameSheetDefinitionFormulaWalker : RenameSheetDefinitionFormulaWalkerBase {
		public ChartRenameSheetDefinitionFormulaWalker(string oldName, string newName, WorkbookDataContext source, WorkbookDataContext target)
			: base(oldName, newName, source, target) { 
		}
		/// <summary>
		/// Left empty so that unknown external function tokens are not processed.
		/// </summary>
		public override void Visit(ParsedThingUnknownFuncExt expression) {
			//do nothing
		}
	}
	#endregion
}
