/*
 * Maps a cell position through the visitor of an insert/remove range notification context by
 * wrapping it in a ParsedThingRef. An invalid formula result, or a first token that is not a
 * ParsedThingRef, gives CellPosition.InvalidValue.
 */
using CYMENEX.Office;
using CYMENEX.Office.DataBinding;
using CYMENEX.Spreadsheet;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	#region NotificationContextReferenceParser
	public static class NotificationContextReferenceParser {
		public static CellPosition CalculateNewPosition(InsertRemoveRangeNotificationContextBase context, CellPosition position) {
			RemovedDefaultRPNVisitor visitor = context.Visitor;
			ParsedThingRef parsedThingRef = new ParsedThingRef(position);
			ReplaceThingsVisitorResult visitorResult = visitor.ProcessRefCalledOutside(parsedThingRef);
			if (!visitorResult.IsValidFormula)
				return CellPosition.InvalidValue;
			return (visitorResult.Expression[0] as ParsedThingRef)?.Position ?? CellPosition.InvalidValue;
		}
	}
	#endregion
}
