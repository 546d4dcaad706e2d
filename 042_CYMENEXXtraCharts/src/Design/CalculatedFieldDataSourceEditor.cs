/*
 * Builds the drop-down choices for a calculated field's data source. A "(None)" entry with a null
 * data source comes first. If the designer host supplies data source components, those are used;
 * otherwise the list falls back to the data sources set on the chart and on each of its series.
 * Each choice is a DataSourceComboBoxItem pairing the object with its display name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Data.Browsing;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Designer.Localization;
using CYMENEX.XtraCharts.Wizard;
using CYMENEX.XtraCharts.Designer;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public class CalculatedFieldDataSourceEditor : DataSourceEditorBase<ChartCalculatedFieldModel> {
		string GetDataSourceName(DataContext dataContext, object dataSource) {
			return dataContext.GetDataSourceDisplayName(dataSource, string.Empty);
		}
		/// <summary>
		/// Returns an empty set when the chart is null. Without a data context it creates a custom
		/// one, so display names can still be resolved.
		/// </summary>
		HashSet<object> GetDataSourceFromChartAndSeries(Chart chart) {
			if(chart == null)
				return new HashSet<object>();
			HashSet<object> result = new HashSet<object>();
			DataContext dataContext = chart.ChartContainer?.DataProvider?.DataContext;
			if(dataContext == null)
				dataContext = CustomDataContext.Create(null);
			object dataSource = chart.DataContainer.DataSource;
			if(dataSource != null)
				result.Add(new DataSourceComboBoxItem(dataSource, GetDataSourceName(dataContext, dataSource)));
			// Each series adds its own data source, so charts whose series are bound separately
			// still offer those sources.
			foreach(Series series in chart.Series) {
				dataSource = series.DataSource;
				if(dataSource != null)
					result.Add(new DataSourceComboBoxItem(dataSource, GetDataSourceName(dataContext, dataSource)));
			}
			return result;
		}

		protected override HashSet<object> GetDataSource(System.IServiceProvider serviceProvider, ChartCalculatedFieldModel model) {
			HashSet<object> result = new HashSet<object>();
			result.Add(new DataSourceComboBoxItem(null, string.Format("({0})", ChartDesignerLocalizer.GetString(ChartDesignerStringId.UITypeEditor_NoneItem))));
			HashSet<object> dataSourceFromSeviceProvider = GetDataSourceFromServiceProvider(serviceProvider);
			// Host components take priority. The chart scan runs only when the host yields
			// nothing, for example when there is no designer host.
			if(dataSourceFromSeviceProvider.Count > 0)
				result.UnionWith(dataSourceFromSeviceProvider);
			else
				result.UnionWith(GetDataSourceFromChartAndSeries(model.CalculatedField?.Chart));
			return result;
		}
		protected override object GetActualDataSource(ChartCalculatedFieldModel model) {
			return model.DataSource;
		}
	}
}
