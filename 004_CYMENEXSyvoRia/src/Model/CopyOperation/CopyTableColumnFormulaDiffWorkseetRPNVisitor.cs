/*
 * Rewrites table references in formulas copied to another worksheet, using the table ids
 * registered for copied tables.
 */
using CYMENEX.SyvoRia.Model.Services;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region CopyTableColumnFormulaDiffWorkseetRPNVisitor
	public class CopyTableColumnFormulaDiffWorkseetRPNVisitor : ReplaceThingsPRNVisitor {
		readonly ICopiedTableIdProvider actualTableIdPairs;
		public CopyTableColumnFormulaDiffWorkseetRPNVisitor(ICopiedTableIdProvider provider, WorkbookDataContext dataContext)
			: base(dataContext) {
			actualTableIdPairs = provider;
		}
		public override void Visit(ParsedThingTable thing) {
			// The base visit runs first, so later steps see the old id.
			base.Visit(thing);
			int originalTableId = thing.TableId;
			int newTableId;
			// Unregistered tables keep their id, and FormulaChanged is set only when the id
			// actually differs; 3 mapped to 3 leaves it unset.
			if(!actualTableIdPairs.TryGetNewTableId(originalTableId, out newTableId))
				return;
			thing.TableId = newTableId;
			if(originalTableId != newTableId)
				FormulaChanged = true;
		}
	}
	#endregion
}
