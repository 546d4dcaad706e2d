/*
 * Builds the WinForms toolbar, ribbon and status bar items for a SpreadsheetControl. CreateBars
 * turns a SpreadsheetToolbarType flag set into a list of arrays, one array per selected tab or
 * tool context. Each array holds the group creators for that tab, in a fixed order. AddNewBarItems
 * and AddNewStatusBarItems feed each creator to a generation manager, which adds items to the
 * given container through the controller. Afterwards they link the drop-down galleries across all
 * of the controller's items. Control is read only when the status bar creators are built, so it
 * must be set before any status bar path runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Design;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.UI;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.SyvoRia.UI.Gallery;

namespace CYMENEX.SyvoRia.Internal {
    public class SpreadsheetBarGeneratorHelper {
		/// <summary>
		/// Set once by the constructor and passed to the font, styles, table properties and status
		/// bar creators. The parameterless constructor sets it to false.
		/// </summary>
		readonly bool forceUpdateEdit;

		public SpreadsheetBarGeneratorHelper() : this(false) { }

		public SpreadsheetBarGeneratorHelper(bool forceUpdateEdit) {
			this.forceUpdateEdit = forceUpdateEdit;
		}

		/// <summary>
		/// Read only by the two GetStatusBarCreators overloads, which pass its current value to
		/// SpreadsheetStatusBarCreator. Set it before calling them or AddNewStatusBarItems.
		/// </summary>
		public SpreadsheetControl Control { get; set; }
        /// <summary>
        /// Each flag whose bit is set in bars adds its arrays in the order of the checks below, not
        /// in order of flag value. For example, Home | File yields two arrays: File first, then
        /// Home. ChartTools adds three arrays and PivotTableTools adds two. An empty flag set gives
        /// an empty list.
        /// </summary>
        public List<ControlCommandBarCreator[]> CreateBars(SpreadsheetToolbarType bars) {
			List<ControlCommandBarCreator[]> result = new List<ControlCommandBarCreator[]>();
			if ((bars & SpreadsheetToolbarType.File) > 0)
				result.Add(GetFileBarCreators());
			if ((bars & SpreadsheetToolbarType.Home) > 0) {
				result.Add(GetHomeBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.Insert) > 0) {
				result.Add(GetInsertBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.PageLayout) > 0) {
				result.Add(GetPageLayoutBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.Formulas) > 0) {
				result.Add(GetFormulasBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.Data) > 0) {
				result.Add(GetDataBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.Review) > 0) {
				result.Add(GetReviewBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.View) > 0) {
				result.Add(GetViewBarCreators());				
			}
			if ((bars & SpreadsheetToolbarType.ChartTools) > 0) {
				result.Add(GetChartToolsDesignBarCreators());
				result.Add(GetChartToolsLayoutBarCreators());
				result.Add(GetChartToolsFormatBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.TableTools) > 0) {
				result.Add(GetTableToolsBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.PictureTools) > 0) {
				result.Add(GetPictureToolsBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.DrawingTools) > 0) {
				result.Add(GetDrawingToolsBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.PivotTableTools) > 0) {
				result.Add(GetPivotTableToolsAnalyzeBarCreators());
				result.Add(GetPivotTableToolsDesignBarCreators());
			}
			if ((bars & SpreadsheetToolbarType.MailMerge) > 0) {
				result.Add(GetMailMergeBarCreators());
			}
			return result;
		}
		/// <summary>
		/// Always returns a one-element list, so callers can handle it the same way as the output
		/// of CreateBars.
		/// </summary>
		public List<ControlCommandBarCreator[]> CreateStatusBar(SpreadsheetStatusBarItems statusBarItems) {
			List<ControlCommandBarCreator[]> result = new List<ControlCommandBarCreator[]>();
			result.Add(GetStatusBarCreators(statusBarItems));
			return result;
		}

		/// <summary>
		/// Every Get*BarCreators method builds new creator instances on each call, so repeated
		/// calls never share creators. The array order is the order in which AddNewBarItemsCore
		/// generates the groups.
		/// </summary>
		public ControlCommandBarCreator[] GetFileBarCreators() {
			SpreadsheetFileBarCreator group1 = new SpreadsheetFileBarCreator();
			SpreadsheetFileInfoBarCreator group2 = new SpreadsheetFileInfoBarCreator();
			return new ControlCommandBarCreator[] { group1, group2};
		}
		public ControlCommandBarCreator[] GetHomeBarCreators() {
			SpreadsheetClipboardBarCreator group1 = new SpreadsheetClipboardBarCreator();
			SpreadsheetFontBarCreator group2 = new SpreadsheetFontBarCreator(forceUpdateEdit);
			SpreadsheetAlignmentBarCreator group3 = new SpreadsheetAlignmentBarCreator();
			SpreadsheetNumberBarCreator group4 = new SpreadsheetNumberBarCreator();
			SpreadsheetStylesBarCreator group5 = new SpreadsheetStylesBarCreator(forceUpdateEdit);
			SpreadsheetCellsBarCreator group6 = new SpreadsheetCellsBarCreator();
			SpreadsheetEditingBarCreator group7 = new SpreadsheetEditingBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4, group5, group6, group7 };
		}
		public ControlCommandBarCreator[] GetInsertBarCreators() {
			SpreadsheetTablesBarCreator group1 = new SpreadsheetTablesBarCreator();
			SpreadsheetIllustrationsBarCreator group2 = new SpreadsheetIllustrationsBarCreator();
			SpreadsheetChartsBarCreator group3 = new SpreadsheetChartsBarCreator();
			SpreadsheetLinksBarCreator group4 = new SpreadsheetLinksBarCreator();
			SpreadsheetSymbolsBarCreator group5 = new SpreadsheetSymbolsBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4, group5 };
		}
		public ControlCommandBarCreator[] GetPageLayoutBarCreators() {
			SpreadsheetPageSetupBarCreator group1 = new SpreadsheetPageSetupBarCreator();
			SpreadsheetPageSetupShowBarCreator group2 = new SpreadsheetPageSetupShowBarCreator();
			SpreadsheetPageSetupPrintBarCreator group3 = new SpreadsheetPageSetupPrintBarCreator();
			SpreadsheetArrangeBarCreator group4 = new SpreadsheetArrangeBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4 };
		}
		public ControlCommandBarCreator[] GetReviewBarCreators() {
			SpreadsheetCommentsBarCreator group1 = new SpreadsheetCommentsBarCreator();
			SpreadsheetChangesBarCreator group2 = new SpreadsheetChangesBarCreator();
			return new ControlCommandBarCreator[] { group1, group2 };
		}
		public ControlCommandBarCreator[] GetViewBarCreators() {
			SpreadsheetShowBarCreator group1 = new SpreadsheetShowBarCreator();
			SpreadsheetZoomBarCreator group2 = new SpreadsheetZoomBarCreator();
			SpreadsheetWindowBarCreator group3 = new SpreadsheetWindowBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3 };
		}
		public ControlCommandBarCreator[] GetFormulasBarCreators() {
			SpreadsheetFunctionLibraryBarCreator group1 = new SpreadsheetFunctionLibraryBarCreator();
			SpreadsheetFormulaDefinedNamesBarCreator group2 = new SpreadsheetFormulaDefinedNamesBarCreator();
			SpreadsheetFormulaAuditingBarCreator group3 = new SpreadsheetFormulaAuditingBarCreator();
			SpreadsheetFormulaCalculationBarCreator group4 = new SpreadsheetFormulaCalculationBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4 };
		}
		public ControlCommandBarCreator[] GetDataBarCreators() {
			SpreadsheetSortAndFilterBarCreator group1 = new SpreadsheetSortAndFilterBarCreator();
			SpreadsheetDataToolsBarCreator group2 = new SpreadsheetDataToolsBarCreator();
			SpreadsheetOutlineBarCreator group3 = new SpreadsheetOutlineBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3 };
		}
		/// <summary>
		/// ChartTools uses this array together with the layout and format arrays below; CreateBars
		/// always adds all three together.
		/// </summary>
		public ControlCommandBarCreator[] GetChartToolsDesignBarCreators() {
			var group1 = new SpreadsheetChartsDesignTypeBarCreator();
			var group2 = new SpreadsheetChartsDesignDataBarCreator();
			var group3 = new SpreadsheetChartsDesignLayoutsBarCreator();
			var group4 = new SpreadsheetChartsDesignStylesBarCreator();
			var group5 = new SpreadsheetChartsDesignLocationBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4, group5 };
		}
		public ControlCommandBarCreator[] GetChartToolsLayoutBarCreators() {
			var group1 = new SpreadsheetChartsLayoutAxesBarCreator();
			var group2 = new SpreadsheetChartsLayoutLabelsBarCreator();
			var group3 = new SpreadsheetChartsLayoutAnalysisBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3 };
		}
		public ControlCommandBarCreator[] GetChartToolsFormatBarCreators() {
			var group1 = new SpreadsheetChartsFormatArrangeBarCreator();
			return new ControlCommandBarCreator[] { group1 };
		}
		public ControlCommandBarCreator[] GetTableToolsBarCreators() {
			SpreadsheetTablePropertiesBarCreator group1 = new SpreadsheetTablePropertiesBarCreator(forceUpdateEdit);
			SpreadsheetTableToolsBarCreator group2 = new SpreadsheetTableToolsBarCreator();
			SpreadsheetTableStyleOptionsBarCreator group3 = new SpreadsheetTableStyleOptionsBarCreator();
			SpreadsheetTableStylesBarCreator group4 = new SpreadsheetTableStylesBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4 };
		}
		public ControlCommandBarCreator[] GetPictureToolsBarCreators() {
			var group1 = new SpreadsheetPictureFormatArrangeBarCreator();
			return new ControlCommandBarCreator[] { group1 };
		}
		public ControlCommandBarCreator[] GetDrawingToolsBarCreators() {
			var group1 = new SpreadsheetDrawingFormatArrangeBarCreator();
			return new ControlCommandBarCreator[] { group1 };
		}
		/// <summary>
		/// PivotTableTools uses this array together with the design array below; CreateBars always
		/// adds both.
		/// </summary>
		public ControlCommandBarCreator[] GetPivotTableToolsAnalyzeBarCreators() {
			SpreadsheetPivotTableAnalyzePivotTableBarCreator group1 = new SpreadsheetPivotTableAnalyzePivotTableBarCreator();
			SpreadsheetPivotTableAnalyzeActiveFieldBarCreator group2 = new SpreadsheetPivotTableAnalyzeActiveFieldBarCreator();
			SpreadsheetPivotTableAnalyzeGroupBarCreator group3 = new SpreadsheetPivotTableAnalyzeGroupBarCreator();
			SpreadsheetPivotTableAnalyzeDataBarCreator group4 = new SpreadsheetPivotTableAnalyzeDataBarCreator();
			SpreadsheetPivotTableAnalyzeActionsBarCreator group5 = new SpreadsheetPivotTableAnalyzeActionsBarCreator();
			SpreadsheetPivotTableAnalyzeCalculationsBarCreator group6 = new SpreadsheetPivotTableAnalyzeCalculationsBarCreator();
			SpreadsheetPivotTableAnalyzeShowBarCreator group7 = new SpreadsheetPivotTableAnalyzeShowBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4, group5, group6, group7 };
		}
		public ControlCommandBarCreator[] GetPivotTableToolsDesignBarCreators() {
			SpreadsheetPivotTableDesignLayoutBarCreator group1 = new SpreadsheetPivotTableDesignLayoutBarCreator();
			SpreadsheetPivotTableDesignPivotTableStyleOptionsBarCreator group2 = new SpreadsheetPivotTableDesignPivotTableStyleOptionsBarCreator();
			SpreadsheetPivotTableDesignPivotTableStylesBarCreator group3 = new SpreadsheetPivotTableDesignPivotTableStylesBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3 };
		}
		public ControlCommandBarCreator[] GetMailMergeBarCreators() {
			MailMergeDataBarCreator group1 = new MailMergeDataBarCreator();
			MailMergeModeBarCreator group2 = new MailMergeModeBarCreator();
			MailMergeExtendedBarCreator group3 = new MailMergeExtendedBarCreator();
			MailMergeGroupingBarCreator group4 = new MailMergeGroupingBarCreator();
			MailMergeFilteringBarCreator group5 = new MailMergeFilteringBarCreator();
			MailMergeBindingBarCreator group6 = new MailMergeBindingBarCreator();
			return new ControlCommandBarCreator[] { group1, group2, group3, group4, group5, group6 };
		}
		/// <summary>
		/// Same as the overload below with SpreadsheetStatusBarItems.All.
		/// </summary>
		public ControlCommandBarCreator[] GetStatusBarCreators() {
			SpreadsheetStatusBarCreator group1 = new SpreadsheetStatusBarCreator(forceUpdateEdit, SpreadsheetStatusBarItems.All, Control);
			return new ControlCommandBarCreator[] { group1 };
		}
		public ControlCommandBarCreator[] GetStatusBarCreators(SpreadsheetStatusBarItems statusBarItems) {
			SpreadsheetStatusBarCreator group1 = new SpreadsheetStatusBarCreator(forceUpdateEdit, statusBarItems, Control);
			return new ControlCommandBarCreator[] { group1 };
		}

        /// <summary>
        /// Generates every group for the requested toolbar types with statusBarMode false. The
        /// gallery link-up runs only after all groups exist, so items created in this call are
        /// included.
        /// </summary>
        internal void AddNewBarItems(Component container, SpreadsheetToolbarType toolbarType, SpreadsheetBarController controller) {
			foreach (ControlCommandBarCreator[] groupInfos in CreateBars(toolbarType)) {
				AddNewBarItemsCore(container, groupInfos, controller, false);
			}
			InitializeDropDownGalleries(controller.BarItems);
		}
		/// <summary>
		/// Same flow as AddNewBarItems, but every group is generated with statusBarMode true.
		/// </summary>
		internal void AddNewStatusBarItems(Component container, SpreadsheetStatusBarItems statusBarItems, SpreadsheetBarController controller) {
			foreach (ControlCommandBarCreator[] groupInfos in CreateStatusBar(statusBarItems)) {
				AddNewBarItemsCore(container, groupInfos, controller, true);
			}
			InitializeDropDownGalleries(controller.BarItems);
		}
		/// <summary>
		/// Creates a new generation manager for each group creator, so each group becomes its own
		/// bar or ribbon group. With an empty creator array, nothing is generated.
		/// </summary>
		void AddNewBarItemsCore(Component container, ControlCommandBarCreator[] groupCreators, SpreadsheetBarController controller, bool statusBarMode) {
			BarGenerationManagerBase<SpreadsheetControl, SpreadsheetCommandId> barGenerationManager = null;
			// Checked once per call: a RibbonControl container gets ribbon generation managers,
			// and any other container gets plain bar generation managers.
			bool isRibbon = container is RibbonControl;
			foreach (ControlCommandBarCreator groupCreator in groupCreators) {
				if (isRibbon)
					barGenerationManager = new SpreadsheetRibbonGenerationManager(groupCreator, container, controller);
				else
					barGenerationManager = new SpreadsheetBarGenerationManager(groupCreator, container, controller);
				// Each group is built with a new RunTimeBarGenerationStrategy instance.
				barGenerationManager.CreateBar(new RunTimeBarGenerationStrategy(), statusBarMode);
			}
		}
		/// <summary>
		/// Walks all items the controller holds, including those from earlier calls. Only gallery
		/// drop-down button items are changed; any other BarItem fails the cast and is skipped.
		/// </summary>
		void InitializeDropDownGalleries(List<BarItem> barItems) {
			foreach (BarItem pair in barItems) {
				ControlCommandBarButtonGalleryDropDownItem<SpreadsheetControl, SpreadsheetCommandId> item = pair as ControlCommandBarButtonGalleryDropDownItem<SpreadsheetControl, SpreadsheetCommandId>;
				// Makes the item's own GalleryDropDown its drop-down control, so the gallery opens
				// when the button's drop-down is used.
				if (item != null)
					item.DropDownControl = item.GalleryDropDown;
			}
		}
    }
}
