/*
 * Supplies the sunburst-specific parts of the hierarchical base class: a Sunburst model chart, a
 * SunburstDataSource over the arguments, values and colors, and a formatter for visible labels.
 */
using CYMENEX.Charts.Model;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public class SunburstChartCreator : HierarchicalChartBase<Sunburst> {
		public SunburstChartCreator(ChartEx spreadsheetChart)
			: base(spreadsheetChart) {
		}
		protected override Sunburst CreateModelChart() {
			return new Sunburst();
		}
		protected override IChartDataSource CreateDataSource(IDataReference arguments, IDataReference values, IDataReference colors) {
			return new SunburstDataSource(arguments, values, colors);
		}
		protected override void SetupDataMembers(Sunburst chart) {
			HierarchicalChartHierarchicalDataAdapter adapter = new HierarchicalChartHierarchicalDataAdapter();
			chart.DataAdapter = adapter;
			HierarchicalChartDataMapping mapping = new HierarchicalChartDataMapping();
			// A single mapping of type SunburstDataItem covers every level, reading labels,
			// values, colors and nested children by property name; nameof keeps those names in
			// step with that class.
			mapping.LabelDataMember = nameof(SunburstDataItem.Argument);
			mapping.ValueDataMember = nameof(SunburstDataItem.Value);
			mapping.ColorDataMember = nameof(SunburstDataItem.Color);
			mapping.ChildrenDataMember = nameof(SunburstDataItem.Children);
			mapping.Type = typeof(SunburstDataItem);
			adapter.Mappings =new List<HierarchicalChartDataMapping>() { mapping };
		}
		protected override IDataLabelFormatter CreateNotEmptyDataLabelFormatter(SeriesEx serie, ChartDataReference values) {
			return new SunburstDataLabelFormatter(serie, values);
		}
	}
}
