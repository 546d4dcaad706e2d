/*
 * Fills the pivot-table submenu that filters a date field by period: four quarter items, then
 * twelve month items, each a check item whose command comes from the inner control. The layout
 * matches SpreadsheetAutoFilterAllDatesInPeriodFiltersSubmenuBuilder, but this builder uses the
 * pivot-table command ids and its own group id.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Menu {
	public class SpreadsheetPivotTableFilterAllDatesInPeriodSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetPivotTableFilterAllDatesInPeriodSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 /// <summary>
		 /// This id separates the submenu from the worksheet auto-filter version, which returns
		 /// DataFilterAllDatesInPeriodCommandGroup instead.
		 /// </summary>
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.PivotTableFilterAllDatesInPeriodCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterFirstQuarter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterSecondQuarter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterThirdQuarter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterFourthQuarter));
			// BeginGroup on January splits the sixteen items into two groups, with the quarters
			// first. A new month item has to be added after this line to stay in the month group,
			// and a new quarter item before it.
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterJanuary)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterFebruary));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterMarch));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterApril));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterMay));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterJune));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterJuly));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterAugust));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterSeptember));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterOctober));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterNovember));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.PivotTableDateFilterDecember));
		}
	}
}
