/*
 * Fills the value-filter submenu used by pivot-table auto-filters. It adds a clear-value-filter
 * check item, then equality, comparison, range and top-10 value filters. Each item's command comes
 * from the inner control's command factory, and BeginGroup is set on the first item of each group.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Menu {
	public class SpreadsheetPivotTableAutoFilterValueFiltersSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetPivotTableAutoFilterValueFiltersSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.PivotTableValueFiltersCommandGroup; } }
		/// <summary>
		/// The ten check items fall into five groups: clear; equals and does-not-equal; the four
		/// greater and less comparisons; between and not-between; top 10.
		/// </summary>
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableClearFieldValueFilter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterEquals)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterDoesNotEqual));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterGreaterThan)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterGreaterThanOrEqual));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterLessThan));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterLessThanOrEqual));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterBetween)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterNotBetween));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableValueFilterTop10)).BeginGroup = true;
		}
	}
}
