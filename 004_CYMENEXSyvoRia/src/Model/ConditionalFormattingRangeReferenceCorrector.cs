/*
 * Rewrites 3-D cell and area references in a parsed expression. A reference is replaced with its
 * ref-error equivalent when its sheet definition is valid and resolves the reference to a range
 * that has no worksheet.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ConditionalFormattingRangeReferenceCorrector
	public class ConditionalFormattingRangeReferenceCorrector : ReplaceThingsPRNVisitor {
		public ConditionalFormattingRangeReferenceCorrector(WorkbookDataContext context)
			: base(context) {
		}
		public override void Visit(ParsedThingRef3d thing) {
			if (ShouldReplaceWithError(thing, thing.SheetDefinitionIndex, DataContext))
				ReplaceCurrentExpression(thing.GetRefErrorEquivalent());
		}
		public override void Visit(ParsedThingRef3dRel thing) {
			if (ShouldReplaceWithError(thing, thing.SheetDefinitionIndex, DataContext))
				ReplaceCurrentExpression(thing.GetRefErrorEquivalent());
		}
		public override void Visit(ParsedThingArea3d thing) {
			if (ShouldReplaceWithError(thing, thing.SheetDefinitionIndex, DataContext))
				ReplaceCurrentExpression(thing.GetRefErrorEquivalent());
		}
		public override void Visit(ParsedThingArea3dRel thing) {
			if (ShouldReplaceWithError(thing, thing.SheetDefinitionIndex, DataContext))
				ReplaceCurrentExpression(thing.GetRefErrorEquivalent());
		}
		/// <summary>
		/// Invalid sheet definitions, and references that yield no range, are left as they are.
		/// Only a resolved range whose Worksheet is null triggers the replacement.
		/// </summary>
		bool ShouldReplaceWithError(ParsedThingRefBase thing, int sheetDefinitionIndex, WorkbookDataContext context) {
			SheetDefinition sheetDefinition = context.GetSheetDefinition(sheetDefinitionIndex);
			if (!sheetDefinition.ValidReference)
				return false;
			CellRange cellRange = thing.PreEvaluateReference(context);
			CellRangeBase cellRangeBase = sheetDefinition.AssignSheetDefinition(cellRange, context).CellRangeValue;
			if (cellRangeBase == null)
				return false;
			return cellRangeBase.Worksheet == null;
		}
	}
	#endregion
}
