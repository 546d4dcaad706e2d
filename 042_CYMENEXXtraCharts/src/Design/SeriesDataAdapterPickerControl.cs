/*
 * Picker control for choosing a series data adapter type, with no added behavior.
 */
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class SeriesDataAdapterPickerControl : GenericTypePickerControl<ISeriesAdapter>
	{
		public SeriesDataAdapterPickerControl(GenericTypePickerEditor<ISeriesAdapter> editor, object editValue)
			: base(editor, editValue)
		{
		}
	}
}
