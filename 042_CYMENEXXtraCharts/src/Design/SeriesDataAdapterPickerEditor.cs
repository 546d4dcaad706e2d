/*
 * Type picker editors and controls for series and series template data adapters. Each picker
 * editor creates its matching control. SeriesDataAdapterEditor and SeriesTemplateDataAdapterEditor
 * are plain UITypeEditors that hand EditValue and GetEditStyle to a private picker editor
 * instance.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace CYMENEX.XtraCharts.Design
{
	[ToolboxItem(false)]
	public class SeriesDataAdapterPickerEditor : GenericTypePickerEditor<ISeriesAdapter>
	{
		protected override GenericTypePickerControl<ISeriesAdapter> CreateObjectPickerControl(ITypeDescriptorContext context, object value)
		{
			return new SeriesDataAdapterPickerControl(this, value);
		}
	}

	/// <summary>
	/// Delegates to the picker editor, so the property behaves exactly like
	/// SeriesDataAdapterPickerEditor.
	/// </summary>
	public class SeriesDataAdapterEditor : UITypeEditor
	{
		/// <summary>
		/// One picker editor per editor instance, created at construction and reused for every
		/// edit.
		/// </summary>
		readonly SeriesDataAdapterPickerEditor pickerEditor = new SeriesDataAdapterPickerEditor();

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			return pickerEditor.EditValue(context, provider, value);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return pickerEditor.GetEditStyle(context);
		}
	}

    [ToolboxItem(false)]
    public class SeriesTemplateDataAdapterPickerControl : GenericTypePickerControl<ISeriesTemplateAdapter>
    {
        public SeriesTemplateDataAdapterPickerControl(GenericTypePickerEditor<ISeriesTemplateAdapter> editor, object editValue)
            : base(editor, editValue)
        {
        }
    }

    [ToolboxItem(false)]
    public class SeriesTemplateDataAdapterPickerEditor : GenericTypePickerEditor<ISeriesTemplateAdapter>
    {
        protected override GenericTypePickerControl<ISeriesTemplateAdapter> CreateObjectPickerControl(ITypeDescriptorContext context, object value)
        {
            return new SeriesTemplateDataAdapterPickerControl(this, value);
        }
    }

    /// <summary>
    /// Template counterpart of SeriesDataAdapterEditor, forwarding both calls to its own picker
    /// editor.
    /// </summary>
    public class SeriesTemplateDataAdapterEditor : System.Drawing.Design.UITypeEditor
    {
        readonly SeriesTemplateDataAdapterPickerEditor pickerEditor = new SeriesTemplateDataAdapterPickerEditor();

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            return pickerEditor.EditValue(context, provider, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return pickerEditor.GetEditStyle(context);
        }
    }
}
