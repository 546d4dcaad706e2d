/*
 * Walks parsed formula tokens that carry a sheet definition index: 3D references and areas, their
 * relative and error forms, external names and unknown external functions. Each of the eight Visit
 * overrides asks the subclass for a replacement index. It writes the new index back only when it
 * differs and then marks the formula as changed. Each override then continues the normal walk
 * through base.Visit.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public abstract class SheetDefinitionWalkerBase : WorkbookFormulaWalkerDataModelCase {
		/// <summary>
		/// Receives the token's current index and returns the index it should carry; returning the
		/// input unchanged leaves the token untouched.
		/// </summary>
		protected abstract int ProcessSheetDefinition(int sheetDefinitionIndex);
		protected SheetDefinitionWalkerBase(WorkbookDataContext context)
			: base(context) {
		}
		public override void Visit(ParsedThingArea3d expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			// Comparing before assigning keeps FormulaChanged false when nothing moved, so an
			// unchanged formula does not look modified.
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			// Called after the rewrite, so the base walker sees the updated index.
			base.Visit(expression);
		}
		public override void Visit(ParsedThingArea3dRel expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		public override void Visit(ParsedThingAreaErr3d expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		public override void Visit(ParsedThingRef3d expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		public override void Visit(ParsedThingRef3dRel expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		public override void Visit(ParsedThingErr3d expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		/// <summary>
		/// External names use the same index rewrite as references.
		/// </summary>
		public override void Visit(ParsedThingNameX expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
		/// <summary>
		/// Unknown external functions also carry a sheet definition index and are rewritten the
		/// same way.
		/// </summary>
		public override void Visit(ParsedThingUnknownFuncExt expression) {
			int newSheetDefinitionIndex = ProcessSheetDefinition(expression.SheetDefinitionIndex);
			if (expression.SheetDefinitionIndex != newSheetDefinitionIndex) {
				expression.SheetDefinitionIndex = newSheetDefinitionIndex;
				FormulaChanged = true;
			}
			base.Visit(expression);
		}
	}
}
