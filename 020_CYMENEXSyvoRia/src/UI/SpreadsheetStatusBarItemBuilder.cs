/*
 * Fills a status bar with one item for each flag set in the stored SpreadsheetStatusBarItems
 * value.
 */
using System.Collections.Generic;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.UI {
	public class SpreadsheetStatusBarItemBuilder : CommandBasedBarItemBuilder {
		readonly SpreadsheetControl control;
		readonly bool forceUpdateEdit;
		readonly SpreadsheetStatusBarItems statusBarItems;
		public SpreadsheetStatusBarItemBuilder() : this(false) { }
		public SpreadsheetStatusBarItemBuilder(bool forceUpdateEdit) {
			this.forceUpdateEdit = forceUpdateEdit;
		}
		public SpreadsheetStatusBarItemBuilder(bool forceUpdateEdit, SpreadsheetStatusBarItems statusBarItems, SpreadsheetControl control) : this(forceUpdateEdit) {
			this.statusBarItems = statusBarItems;
			this.control = control;
		}
		/// <summary>
		/// Each flag is tested on its own with HasFlag and adds one new item. Items always come in
		/// this fixed order, whatever order the flags were combined in. For example, Sum | Progress
		/// yields the progress bar first and the sum item second.
		/// </summary>
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Progress))
				items.Add(new ProgressBarItem { Control = control });
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.EndMode))
				items.Add(new EndModeInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Average))
				items.Add(new AverageInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Count))
				items.Add(new CountInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.NumCount))
				items.Add(new NumericalCountInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Min))
				items.Add(new MinInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Max))
				items.Add(new MaxInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.Sum))
				items.Add(new SumInfoStaticItem());
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.ZoomSlider))
				items.Add(new ZoomEditItem(forceUpdateEdit));
			if(statusBarItems.HasFlag(SpreadsheetStatusBarItems.ZoomPercentage))
				items.Add(new ShowZoomButtonItem());
		}
	}
}
