/*
 * Drop-down editor that picks a heatmap color provider type, supplying ColorProviderPickerControl
 * as its picker control.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Heatmap;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class ColorProviderPickerEditor : GenericTypePickerEditor<HeatmapColorProviderBase>
	{
		protected override GenericTypePickerControl<HeatmapColorProviderBase> CreateObjectPickerControl(ITypeDescriptorContext context, object value)
		{
			return new ColorProviderPickerControl(this, value);
		}
	}
}
