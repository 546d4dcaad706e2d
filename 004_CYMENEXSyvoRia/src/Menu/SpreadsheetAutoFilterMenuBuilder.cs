/*
 * Builds the auto-filter drop-down menu for a spreadsheet column and the nested submenus it opens.
 * The top-level PopulatePopupMenu first stores a fresh AutoFilterStaticInfo for the active cell on
 * the active sheet. It then adds sort, clear and simple-filter items plus date, text and number
 * submenus. Each submenu is its own SpreadsheetSubmenuBuilder that reports a CommandGroupId and
 * fills its menu with check items whose commands come from the inner control's CreateCommand. The
 * date submenu nests one more level, the all-dates-in-period builder, through the same
 * AddSubmenuCore path. Items marked BeginGroup start a new group, so the order of calls fixes both
 * the item order and the grouping.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Menu {
	/// <summary>
	/// Top-level builder. The Control and UiFactory it passes to the base are handed on unchanged
	/// to every submenu builder it creates, so all menu levels share one control and one UI
	/// factory.
	/// </summary>
	public class SpreadsheetAutoFilterMenuBuilder : SpreadsheetMenuBuilder {
		public SpreadsheetAutoFilterMenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 /// <summary>
		 /// The result has three groups: sort ascending and sort descending; column clear followed
		 /// by the date, text and number submenus, which join that group because they are added
		 /// without BeginGroup; then simple filter on its own.
		 /// </summary>
		 public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			 InnerSpreadsheetControl owner = Control.InnerControl;
			// This must run before the items are created. It replaces the sheet's
			// AutoFilterStaticInfo with one built for the current active cell, so populating the
			// menu for another cell overwrites what an earlier call stored.
			CreateAutoFilterInfo();
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterSortAscending));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterSortDescending));
			// AddMenuItem adds a plain item, unlike the check items around it; setting BeginGroup
			// on the returned item starts the second group.
			AddMenuItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterColumnClear)).BeginGroup = true;
			// Each submenu helper returns the new submenu, but the results are ignored here. The
			// three submenus therefore get no BeginGroup and stay in the clear item's group.
			AddDateFiltersSubmenu(menu);
			AddTextFiltersSubmenu(menu);
			AddNumberFiltersSubmenu(menu);
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterSimple)).BeginGroup = true;
		}
		/// <summary>
		/// Creates a sort-by-color builder that shares this builder's control and UI factory, and
		/// lets AddSubmenuCore attach it to menu. The submenu is returned so that a caller can set
		/// properties such as BeginGroup on it.
		/// </summary>
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddSortByColorSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterSortByColorSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterSortByColorSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
		/// <summary>
		/// Same pattern as AddSortByColorSubmenu, using the filter-by-color builder.
		/// </summary>
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddFilterByColorSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterByColorSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterByColorSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
		/// <summary>
		/// Same pattern for date filters; the text and number helpers below differ only in the
		/// builder type.
		/// </summary>
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddDateFiltersSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterDateFiltersSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterDateFiltersSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddTextFiltersSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterTextFiltersSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterTextFiltersSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddNumberFiltersSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterNumberFiltersSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterNumberFiltersSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
		/// <summary>
		/// Reads the document model through the inner control and ties the new info to both the
		/// model and the active cell of the active sheet's selection. Nothing here clears it
		/// afterwards, so the info stays on the sheet until the next call replaces it.
		/// </summary>
		void CreateAutoFilterInfo() {
			DocumentModel model = Control.InnerControl.DocumentModel;
			model.ActiveSheet.AutoFilterStaticInfo = new AutoFilterStaticInfo(model, model.ActiveSheet.Selection.ActiveCell);
		}
	}

	/// <summary>
	/// Submenu for sorting by color. CommandGroupId gives the group command this submenu stands
	/// for, and the submenu holds two check items: cell color, then font color.
	/// </summary>
	public class SpreadsheetAutoFilterSortByColorSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterSortByColorSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataSortByColorCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataSortByCellColor));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataSortByFontColor));
		}
	}

	/// <summary>
	/// Submenu for filtering by color, built like the sort-by-color one: a fixed group id and two
	/// check items, cell color then font color.
	/// </summary>
	public class SpreadsheetAutoFilterByColorSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterByColorSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataFilterByColorCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterByCellColor));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterByFontColor));
		}
	}

	/// <summary>
	/// Date filter submenu. BeginGroup is set nine times, and each one marks the first item of a
	/// new group, so together with the first group the items fall into ten groups.
	/// </summary>
	public class SpreadsheetAutoFilterDateFiltersSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterDateFiltersSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataFilterDateFiltersCommandGroup; } }
		/// <summary>
		/// The groups, in order: equals; before, after and between; tomorrow, today and yesterday;
		/// next, this and last week; the same three for month, for quarter and for year; year to
		/// date; the all-dates-in-period submenu; custom.
		/// </summary>
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDateEquals));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDateBefore)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDateAfter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDateBetween));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterTomorrow)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterToday));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterYesterday));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterNextWeek)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterThisWeek));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLastWeek));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterNextMonth)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterThisMonth));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLastMonth));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterNextQuarter)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterThisQuarter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLastQuarter));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterNextYear)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterThisYear));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLastYear));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterYearToDate)).BeginGroup = true;
			// AddAllDatesInPeriodSubmenu returns the nested submenu, which is why BeginGroup can
			// be set on it directly.
			AddAllDatesInPeriodSubmenu(menu).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDateCustom)).BeginGroup = true;
		}
		/// <summary>
		/// Builds the third menu level the same way the top-level builder builds this one: a new
		/// builder with the shared control and UI factory, attached through AddSubmenuCore.
		/// </summary>
		protected internal IDXPopupMenu<SpreadsheetCommandId> AddAllDatesInPeriodSubmenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			SpreadsheetAutoFilterAllDatesInPeriodFiltersSubmenuBuilder submenuBuilder = new SpreadsheetAutoFilterAllDatesInPeriodFiltersSubmenuBuilder(Control, UiFactory);
			return AddSubmenuCore(menu, submenuBuilder);
		}
	}

	/// <summary>
	/// Innermost date level: four quarter items, then the twelve months with January starting a
	/// second group, sixteen check items in all.
	/// </summary>
	public class SpreadsheetAutoFilterAllDatesInPeriodFiltersSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterAllDatesInPeriodFiltersSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataFilterAllDatesInPeriodCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterQuarter1));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterQuarter2));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterQuarter3));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterQuarter4));
			// BeginGroup on January separates the month items from the quarter items.
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthJanuary)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthFebruary));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthMarch));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthApril));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthMay));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthJune));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthJuly));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthAugust));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthSeptember));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthOctober));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthNovember));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterMonthDecember));
		}
	}

	/// <summary>
	/// Text filter submenu with seven check items in four groups: equals and does-not-equal; begins
	/// with and ends with; contains and does-not-contain; custom.
	/// </summary>
	public class SpreadsheetAutoFilterTextFiltersSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterTextFiltersSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataFilterTextFiltersCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterTextEquals));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterTextDoesNotEqual));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterBeginsWith)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterEndsWith));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterContains)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDoesNotContain));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterTextCustom)).BeginGroup = true;
		}
	}

	/// <summary>
	/// Number filter submenu with eleven check items in four groups: equals and does-not-equal;
	/// five comparisons from greater than through between; top 10, above average and below average;
	/// custom.
	/// </summary>
	public class SpreadsheetAutoFilterNumberFiltersSubmenuBuilder : SpreadsheetSubmenuBuilder {
		public SpreadsheetAutoFilterNumberFiltersSubmenuBuilder(ISpreadsheetControl control, IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		 protected internal override SpreadsheetCommandId CommandGroupId { get { return SpreadsheetCommandId.DataFilterNumberFiltersCommandGroup; } }
		public override void PopulatePopupMenu(IDXPopupMenu<SpreadsheetCommandId> menu) {
			InnerSpreadsheetControl owner = Control.InnerControl;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterEquals));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterDoesNotEqual));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterGreaterThan)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterGreaterThanOrEqualTo));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLessThan));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterLessThanOrEqualTo));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterBetween));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterTop10)).BeginGroup = true;
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterAboveAverage));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterBelowAverage));
			AddMenuCheckItem(menu, owner.CreateCommand(SpreadsheetCommandId.DataFilterCustom)).BeginGroup = true;
		}
	}
}
