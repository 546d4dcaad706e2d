/*
 * Drop-down editor for TimeSpan properties that hosts a touch-style time popup form inside the
 * property grid's drop-down. EditValue obtains the Windows Forms editor service, shows the form
 * and returns the new time only when the form's result is OK. The service is kept in a field while
 * the drop-down is open, and this editor is passed to the form, so CloseDropDown can close it in
 * that window.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors.Design {
    public class TimeSpanUITypeEditor : UITypeEditor {
        internal IWindowsFormsEditorService edSvc;

        public override bool IsDropDownResizable { get { return false; } }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.DropDown;
        }
        public void CloseDropDown() {
            if(edSvc != null)
                edSvc.CloseDropDown();
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Without a provider, context or instance, the value comes back unedited.
            if(provider != null && context != null && context.Instance != null) {
                    edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                    if(edSvc != null) {
                        using(TimeEdit timeEdit = new TimeEdit()) {
                            using(TouchTimeEditorPopupForm form = new TouchTimeEditorPopupForm(this, timeEdit)) {
                                // A Form must have TopLevel off to be hosted as a child control of
                                // the drop-down.
                                form.TopLevel = false;
                                form.Size = form.CalcFormSize();
                                // A null or non-TimeSpan value starts the editor at zero.
                                var time = value is TimeSpan ? (TimeSpan)value : TimeSpan.Zero;
                                form.SetTime(time);
                                // DropDownControl blocks until the drop-down closes. The service
                                // field is then cleared, so a later CloseDropDown does nothing.
                                edSvc.DropDownControl(form);
                                edSvc = null;
                                // Any other result, such as the user dismissing the drop-down,
                                // keeps the original value.
                                if(form.DialogResult == System.Windows.Forms.DialogResult.OK)
                                    value = form.ResultValue;
                            }
                        }
                    }
            }
            return value;
        }
    }    
}
