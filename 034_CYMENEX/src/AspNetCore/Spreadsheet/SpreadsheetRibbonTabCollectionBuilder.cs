/*
 * Wraps a collection of RibbonTabInfo and offers one Add and one Insert method per predefined
 * spreadsheet tab. Each method fetches that tab's info from RibbonItemsData and passes it to the
 * inherited AddByInfo or InsertByInfo. The result is a SpreadsheetRibbonTabInfoBuilder, so a
 * caller can go on configuring the tab just added or inserted. The three generic arguments fix the
 * builder types the base class works with, and CreateRibbonTabInfoBuilder supplies the concrete
 * tab builder for a given info.
 */
namespace CYMENEX.AspNetCore.Spreadsheet {
	using System.Collections.ObjectModel;
	using CYMENEX.AspNetCore.Office;
	using CYMENEX.AspNetCore.Spreadsheet.Internal;
	using CYMENEX.AspNetCore.Office.Internal;
	public class SpreadsheetRibbonTabCollectionBuilder : RibbonTabCollectionBuilder<SpreadsheetRibbonTabCollectionBuilder, SpreadsheetRibbonTabInfoBuilder, SpreadsheetRibbonItemCollectionBuilder> {
		/// <summary>
		/// The collection goes straight to the base class. Because the constructor is protected
		/// internal, only a derived type or code in the same assembly can create this builder.
		/// </summary>
		protected internal SpreadsheetRibbonTabCollectionBuilder(Collection<RibbonTabInfo> collection) : base(collection) { }
        /// <summary>
        /// Wraps the given info in a spreadsheet tab builder, matching the tab builder type named
        /// in the base class's generic arguments.
        /// </summary>
        protected override SpreadsheetRibbonTabInfoBuilder CreateRibbonTabInfoBuilder(RibbonTabInfo info) {
			return new SpreadsheetRibbonTabInfoBuilder(info);
        }
		/// <summary>
		/// The Add methods differ only in which RibbonItemsData getter supplies the tab info; where
		/// the tab lands in the collection is decided by AddByInfo.
		/// </summary>
		public SpreadsheetRibbonTabInfoBuilder AddHomeTab() {
			return AddByInfo(RibbonItemsData.GetHomeTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddInsertTab() {
			return AddByInfo(RibbonItemsData.GetInsertTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddFormulasTab() {
			return AddByInfo(RibbonItemsData.GetFormulasTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddDataTab() {
			return AddByInfo(RibbonItemsData.GetDataTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddReviewTab() {
			return AddByInfo(RibbonItemsData.GetReviewTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddViewTab() {
			return AddByInfo(RibbonItemsData.GetViewTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddChartDesignContextTab() {
			return AddByInfo(RibbonItemsData.GetChartDesignTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddChartLayoutContextTab() {
			return AddByInfo(RibbonItemsData.GetChartLayoutTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddChartFormatContextTab() {
			return AddByInfo(RibbonItemsData.GetChartFormatTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddTableDesignContextTab() {
			return AddByInfo(RibbonItemsData.GetTableDesignTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder AddPictureFormatContextTab() {
			return AddByInfo(RibbonItemsData.GetPictureFormatTabInfo());
		}
		/// <summary>
		/// The Insert methods mirror the Add methods and pass index unchanged to InsertByInfo, so
		/// any range checking of index is left to that method.
		/// </summary>
		public SpreadsheetRibbonTabInfoBuilder InsertHomeTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetHomeTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertInsertTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetInsertTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertFormulasTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetFormulasTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertDataTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetDataTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertReviewTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetReviewTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertViewTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetViewTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertChartDesignContextTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetChartDesignTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertChartLayoutContextTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetChartLayoutTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertChartFormatContextTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetChartFormatTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertTableDesignContextTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetTableDesignTabInfo());
		}
		public SpreadsheetRibbonTabInfoBuilder InsertPictureFormatContextTab(int index) {
			return InsertByInfo(index, RibbonItemsData.GetPictureFormatTabInfo());
		}
	}
}
