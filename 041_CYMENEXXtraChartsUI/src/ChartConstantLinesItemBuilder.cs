/*
 * Builds the bar items for constant lines: PopulateItems appends a vertical constant-line item and
 * then a horizontal one to the list passed in, leaving its existing entries untouched.
 */
using System.Collections.Generic;
using CYMENEX.Charts.Native;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.UI;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Commands;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.UI {
	public class ChartConstantLinesItemBuilder : CommandBasedBarItemBuilder {
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			items.Add(new AddVerticalConstantLineBarItem());
			items.Add(new AddHorizontalConstantLineBarItem());
		}
	}
}
