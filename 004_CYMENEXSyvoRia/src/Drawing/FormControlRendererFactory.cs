/*
 * Maps a form control model to the renderer for its kind by switching on FormControlType and
 * casting the control to the model class that renderer expects.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Drawing {
    public class FormControlRendererFactory {
        /// <summary>
        /// Returns null for any type not listed, so callers must check the result. A control whose
        /// FormControlType does not match its runtime class makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public FormControlRenderer Create(FormControlBase formControl) {
            switch (formControl.FormControlType) {
                case FormControlType.Button:
                    return new ButtonFormControlRenderer((ButtonFormControl)formControl);
                case FormControlType.CheckBox:
                    return new CheckBoxFormControlRenderer((CheckBoxFormControl)formControl);
                case FormControlType.ComboBox:
                    return new ComboBoxFormControlRenderer((ComboBoxFormControl)formControl);
                case FormControlType.GroupBox:
                    return new GroupBoxFormControlRenderer((GroupBoxFormControl)formControl);
                case FormControlType.Label:
                    return new LabelFormControlRenderer((LabelFormControl)formControl);
                case FormControlType.ListBox:
                    return new ListBoxFormControlRenderer((ListBoxFormControl)formControl);
                // The OptionButton model type is drawn by the radio button renderer.
                case FormControlType.OptionButton:
                    return new RadioButtonControlRenderer((OptionButtonFormControl)formControl);
                case FormControlType.ScrollBar:
                    return new ScrollbarFormControlRenderer((ScrollBarFormControl)formControl);
                case FormControlType.SpinButton:
                    return new SpinnerFormControlRenderer((SpinButtonFormControl)formControl);
                default:
                    return null;
            }
        }
    }
}
