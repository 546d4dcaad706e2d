/*
 * Picker control for choosing a heatmap data adapter type; it adds nothing to the generic base.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Heatmap;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class HeatmapDataAdapterPickerControl : GenericTypePickerControl<HeatmapDataAdapterBase>
	{
		public HeatmapDataAdapterPickerControl(GenericTypePickerEditor<HeatmapDataAdapterBase> editor, object editValue)
			: base(editor, editValue)
		{
		}
	}
}
