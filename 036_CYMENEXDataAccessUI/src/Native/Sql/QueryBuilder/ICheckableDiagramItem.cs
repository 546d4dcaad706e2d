/*
 * Diagram item exposing a check-zone rectangle, a three-state Checked value, and the selection
 * node it belongs to.
 */
using System.Windows;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Diagram.Core;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	internal interface ICheckableDiagramItem : IDiagramItem {
		Rect CheckZonePosition { get; }
		bool? Checked { get; }
		SelectionItemDataBase Node { get; }
	}
}
