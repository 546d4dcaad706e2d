/*
 * Prepares copied formula tokens for the target, translating the ids of copied tables before the
 * base preparation runs.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class PrepareTargetParsedExpressionVisitorCopyMode : PrepareTargetParsedExpressionVisitor {
		readonly ICopiedTableIdProvider tableNameTranslation;
		public PrepareTargetParsedExpressionVisitorCopyMode(WorkbookDataContext targetContext, ICellTable target,
			ICopyEverythingArguments args, ICopiedTableIdProvider copiedTableNameProvider,
			ICopyDefinedNamePart definedNamePart)
			: base(targetContext, target, args, definedNamePart) {
			this.tableNameTranslation = copiedTableNameProvider;
		}
		public override void Visit(ParsedThingTable thing) {
			int nuTableId;
			// The swap happens before base.Visit so that the base works with the target table's
			// id; unregistered ids pass through unchanged.
			if (tableNameTranslation.TryGetNewTableId(thing.TableId, out nuTableId))
				thing.TableId = nuTableId;
			base.Visit(thing);
		}
	}
}
