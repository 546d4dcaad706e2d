/*
 * Builds the template bar items: PopulateItems appends an item for saving the chart as a template,
 * then one for loading a template, and ignores the creation context.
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
	public class ChartTemplatesItemBuilder : CommandBasedBarItemBuilder {
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			items.Add(new SaveAsTemplateChartItem());
			items.Add(new LoadTemplateChartItem());
		}
	}
}
