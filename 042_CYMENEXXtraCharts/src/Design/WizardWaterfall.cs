/*
 * Type picker editor and matching control for choosing waterfall value options. The editor creates
 * a WaterfallValueOptionsPickerControl bound to itself and to the current value.
 */
using CYMENEX.XtraCharts.Native;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Design
{
    [ToolboxItem(false)]
    public class WaterfallValueOptionsPickerEditor : GenericTypePickerEditor<WaterfallValueOptionsBase>
    {
        protected override GenericTypePickerControl<WaterfallValueOptionsBase> CreateObjectPickerControl(ITypeDescriptorContext context, object value)
        {
            return new WaterfallValueOptionsPickerControl(this, value);
        }
    }

    [ToolboxItem(false)]
    public class WaterfallValueOptionsPickerControl : GenericTypePickerControl<WaterfallValueOptionsBase>
    {
        public WaterfallValueOptionsPickerControl(GenericTypePickerEditor<WaterfallValueOptionsBase> editor, object editValue)
            : base(editor, editValue)
        {
        }
    }
}
