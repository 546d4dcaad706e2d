/*
 * Builds the bar items for adding chart annotations: PopulateItems appends a text-annotation item,
 * then an image-annotation item, to the list it is given.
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
	public class ChartAnnotationsItemBuilder : CommandBasedBarItemBuilder {
		public override void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext) {
			items.Add(new AddTextAnnotationBarItem());
			items.Add(new AddImageAnnotationBarItem());
		}
	}
}
