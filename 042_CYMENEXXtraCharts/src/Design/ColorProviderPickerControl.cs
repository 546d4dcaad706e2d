/*
 * Picker control for choosing a heatmap color provider type; it adds nothing to the generic base.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Heatmap;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class ColorProviderPickerControl : GenericTypePickerControl<HeatmapColorProviderBase>
	{
		public ColorProviderPickerControl(GenericTypePickerEditor<HeatmapColorProviderBase> editor, object editValue)
			: base(editor, editValue)
		{
		}
	}
}
