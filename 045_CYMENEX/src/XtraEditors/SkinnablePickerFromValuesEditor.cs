/*
 * Drop-down property editor that lets a subclass supply a skinnable picker control and returns
 * whatever value that control holds once the drop-down closes. EditValue first calls CanEditValue,
 * which stores the Windows Forms editor service in edSvc, and only then shows the picker through
 * that service, so the order of these two calls matters. The picker inherits the designer's look
 * and feel when a look-and-feel service is available.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Design;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors
{
    public abstract class SkinnablePickerFromValuesEditor : UITypeEditor
    {
        internal IWindowsFormsEditorService edSvc;
        protected abstract SkinnablePickerFromValuesControl CreatePickerControl(ITypeDescriptorContext context, object value);
        
        protected static bool IsContextInvalid(ITypeDescriptorContext context)
        {
            // A context without an Instance counts as invalid, the same test GetEditStyle uses to
            // fall back to the base style.
            return context == null || context.Instance == null;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returning the incoming value unchanged leaves the property as it was when no editor
            // service is available.
            if (!CanEditValue(context, provider)) return value;

            // The control is disposed when the block ends, so its EditValue must be read inside
            // it.
            using (SkinnablePickerFromValuesControl pickerControl = CreatePickerControl(context, value))
            {
                var lookAndFeelService = provider.GetService(typeof(ILookAndFeelService)) as ILookAndFeelService;
                if(lookAndFeelService!=null)
                    pickerControl.LookAndFeel.ParentLookAndFeel = lookAndFeelService.LookAndFeel;

                // DropDownControl blocks until the drop-down closes, so the next line sees the
                // user's choice.
                edSvc.DropDownControl(pickerControl);
                value = pickerControl.EditValue;
            }
            return value;
        }
        protected virtual bool CanEditValue(ITypeDescriptorContext context, IServiceProvider provider)
        {
            if (IsContextInvalid(context) || provider == null) return false;

            // The service is kept in the field for EditValue, which uses it right after this check
            // succeeds.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null) return false;

            return true;
        }
    }
}
