/*
 * Builds the wizard bar items: PopulateItems appends a single item that runs the chart designer
 * and does not use the creation context.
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
	public class ChartWizardItemBuilder : CommandBasedBarItemBuilder {
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			items.Add(new RunDesignerChartItem());
		}
	}
}
