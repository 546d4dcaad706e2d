/*
 * Drop-down editor that picks a heatmap data adapter type, supplying
 * HeatmapDataAdapterPickerControl as its picker control.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Heatmap;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class HeatmapDataAdapterPickerEditor : GenericTypePickerEditor<HeatmapDataAdapterBase>
	{
		protected override GenericTypePickerControl<HeatmapDataAdapterBase> CreateObjectPickerControl(ITypeDescriptorContext context, object value)
		{
			return new HeatmapDataAdapterPickerControl(this, value);
		}
	}
}
