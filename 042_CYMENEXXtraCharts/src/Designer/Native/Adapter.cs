/*
 * Adapters move a single property value between designer code and an editor control: UpdateEditor
 * writes a value into the control, GetEditorValue reads it back, and Subscribe/Unsubscribe attach
 * a change-event handler that calls Notify on the Notified target. The generic base casts the
 * untyped arguments to V and C and hands them to typed overrides, and each concrete class pairs
 * one value type with one control type. While Lock is in effect, Notify does nothing, so a caller
 * that locks around UpdateEditor keeps the control's own change event from being reported back.
 * Notified must be assigned before a subscribed event fires while unlocked.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    using System;
    using CYMENEX.XtraEditors;
    using System.Windows.Forms;
    using System.Drawing;
    using CYMENEX.XtraBars;
    using CYMENEX.Utils;
    /// <summary>
    /// Non-generic base that holds the notification target and the lock flag shared by every
    /// adapter, so callers can treat all adapters alike through Control and object arguments.
    /// </summary>
    public abstract class Adapter {
        /// <summary>
        /// Receiver of change notifications; it stays null until the Notified setter runs, and
        /// Notify dereferences it without a check.
        /// </summary>
        INotified notified;
        /// <summary>
        /// Plain flag, not a counter: two Lock calls are both undone by one Unlock.
        /// </summary>
        bool isLock;
        #region Abstarct
        public abstract void UpdateEditor(object value, Control editor);
        public abstract object GetEditorValue(Control editor);
        public abstract void SubscribeToChangedEvent(Control editor);
        public abstract void UnsubscribeToChangedEvent(Control editor);
        #endregion
        public INotified Notified {
            get { return notified; }
            set { notified = value; }
        }
        /// <summary>
        /// Suppresses Notify until Unlock is called, for example while the adapter itself is
        /// writing a value into the control.
        /// </summary>
        public void Lock() {
            isLock = true;
        }
        public void Unlock() {
            isLock = false;
        }
        /// <summary>
        /// Called by every subclass event handler; it forwards to Notified only when unlocked.
        /// </summary>
        protected void Notify() {
            if(!isLock)
                Notified.Notify();
        }
    }
    /// <summary>
    /// Typed layer: it casts the control with 'as' and the value with ConvertValue, then dispatches
    /// to the four typed abstract members below.
    /// </summary>
    public abstract class Adapter<V, C> : Adapter
        where C : Control {
        #region Abstarct
        public abstract void Update(V value, C editor);
        public abstract object GetValue(C editor);
        public abstract void Subscribe(C editor);
        public abstract void Unsubscribe(C editor);
        #endregion 
        /// <summary>
        /// A control of another type is ignored here without an error, and ConvertValue is not
        /// called for it.
        /// </summary>
        public override void UpdateEditor(object value, Control editor) {
            C cEditor = editor as C;
            if(cEditor == null)
                return;
            Update(ConvertValue(value), cEditor);
        }
        /// <summary>
        /// Direct cast: a value of the wrong type throws InvalidCastException, and null throws when
        /// V is a value type. ColorAdapter and StringAdapter override this to handle null.
        /// </summary>
        protected virtual V ConvertValue(object value) {
            return (V)value;
        }
        /// <summary>
        /// Unlike UpdateEditor, there is no early return here, so a control of another type reaches
        /// GetValue as null.
        /// </summary>
        public override object GetEditorValue(Control editor) {
            C cEditor = editor as C;
            return GetValue(cEditor);
        }
        /// <summary>
        /// The same 'as' cast applies, so a mismatched control reaches Subscribe as null.
        /// </summary>
        public override void SubscribeToChangedEvent(Control editor) {
            C cEditor = editor as C;
            Subscribe(cEditor);
        }
        public override void UnsubscribeToChangedEvent(Control editor) {
            C cEditor = editor as C;
            Unsubscribe(cEditor);
        }
    }
    /// <summary>
    /// Exposes a Size through SizeControl.Value and reports its ValueChanged event.
    /// </summary>
    public class SizeAdapter : Adapter<Size, SizeControl> {
        void editor_ValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(Size value, SizeControl editor) {
            editor.Value = value;
        }
        public override object GetValue(SizeControl editor) {
            return editor.Value;
        }
        public override void Subscribe(SizeControl editor) {
            editor.ValueChanged += new EventHandler(editor_ValueChanged);
        }
        public override void Unsubscribe(SizeControl editor) {
            // Removal works even though a new delegate is built, because delegates compare equal
            // when their target instance and method match. The same holds for every Unsubscribe in
            // this file.
            editor.ValueChanged -= new EventHandler(editor_ValueChanged);
        }
    }
    /// <summary>
    /// Passes the memo's line array straight through, with no joining or splitting.
    /// </summary>
    public class LinesAdapter : Adapter<string[], XtraEditors.MemoEdit> {
        void editor_EditValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(string[] value, XtraEditors.MemoEdit editor) {
            editor.Lines = value;
        }
        public override object GetValue(XtraEditors.MemoEdit editor) {
            return editor.Lines;
        }
        public override void Subscribe(XtraEditors.MemoEdit editor) {
            editor.EditValueChanged += new EventHandler(editor_EditValueChanged);
        }
        public override void Unsubscribe(XtraEditors.MemoEdit editor) {
            editor.EditValueChanged -= new EventHandler(editor_EditValueChanged);
        }
    }
    /// <summary>
    /// Shows one string as memo lines by splitting on Environment.NewLine and joining the lines
    /// again on read. On Windows, "a\r\nb" becomes ["a","b"] and reads back as "a\r\nb". A null
    /// value reaches Split and throws.
    /// </summary>
    public class StringToLinesAdapter : Adapter<string, XtraEditors.MemoEdit> {
        void editor_EditValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(string value, XtraEditors.MemoEdit editor) {
            // StringSplitOptions.None keeps empty lines, so "a\r\n\r\nb" gives ["a","","b"] and
            // the blank line survives the round trip. Only the exact Environment.NewLine sequence
            // splits; a lone "\n" on Windows stays inside a line.
            editor.Lines = value.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }
        /// <summary>
        /// Rebuilds the text by putting Environment.NewLine between lines, not after the last one:
        /// ["x","y","z"] gives "x" + NL + "y" + NL + "z", and no lines gives "".
        /// </summary>
        public override object GetValue(XtraEditors.MemoEdit editor) {
            string text = "";
            if(editor.Lines.Length == 0)
                return text;
             text = editor.Lines[0];
             for(int i = 1; i < editor.Lines.Length; i++)
                text += Environment.NewLine + editor.Lines[i];
             return text;
        }
        public override void Subscribe(XtraEditors.MemoEdit editor) {
            editor.EditValueChanged += new EventHandler(editor_EditValueChanged);
        }
        public override void Unsubscribe(XtraEditors.MemoEdit editor) {
            editor.EditValueChanged -= new EventHandler(editor_EditValueChanged);
        }
    }
    public class ColorAdapter : Adapter<Color, XtraEditors.ColorPickEdit> {
        void editor_ColorChanged(object sender, EventArgs e) {
            this.Notify();
        }
        /// <summary>
        /// Turns a null value into Color.Empty instead of letting the base unboxing cast fail.
        /// </summary>
        protected override Color ConvertValue(object value) {
            if(value == null)
                return Color.Empty;
            return base.ConvertValue(value);
        }
        public override void Update(Color value, XtraEditors.ColorPickEdit editor) {
            editor.Color = value;
        }
        public override object GetValue(XtraEditors.ColorPickEdit editor) {
            return editor.Color;
        }
        public override void Subscribe(XtraEditors.ColorPickEdit editor) {
            editor.ColorChanged += new EventHandler(editor_ColorChanged);
        }
        public override void Unsubscribe(XtraEditors.ColorPickEdit editor) {
            editor.ColorChanged -= new EventHandler(editor_ColorChanged);
        }
    }
    public class BooleanAdapter : Adapter<bool, XtraEditors.CheckEdit> {
        void editor_CheckedChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(bool value, XtraEditors.CheckEdit editor) {
            editor.Checked = value;
        }
        public override object GetValue(XtraEditors.CheckEdit editor) {
            return editor.Checked;
        }
        public override void Subscribe(XtraEditors.CheckEdit editor) {
            editor.CheckedChanged += new EventHandler(editor_CheckedChanged);
        }
        public override void Unsubscribe(XtraEditors.CheckEdit editor) {
            editor.CheckedChanged -= new EventHandler(editor_CheckedChanged);
        }
    }
    public class StringAdapter : Adapter<string, XtraEditors.TextEdit> {
        void editor_TextChanged(object sender, EventArgs e) {
            this.Notify();
        }
        /// <summary>
        /// Uses ToString so a value of any type can be shown as text, for example the integer 5
        /// becomes "5"; null stays null.
        /// </summary>
        protected override string ConvertValue(object value) {
            if(value == null)
                return null;
            return value.ToString();
        }
        public override void Update(string value, XtraEditors.TextEdit editor) {
            editor.Text = value;
        }
        public override object GetValue(XtraEditors.TextEdit editor) {
            return editor.Text;
        }
        public override void Subscribe(XtraEditors.TextEdit editor) {
            editor.TextChanged += new EventHandler(editor_TextChanged);
        }
        public override void Unsubscribe(XtraEditors.TextEdit editor) {
            editor.TextChanged -= new EventHandler(editor_TextChanged);
        }
    }
    public class DoubleAdapter : Adapter<double, XtraEditors.SpinEdit> {
        void editor_ValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        /// <summary>
        /// Convert.ToDecimal rounds a double to 15 significant digits and throws OverflowException
        /// for NaN, infinities or values outside the decimal range, so the value read back can
        /// differ slightly from the one written.
        /// </summary>
        public override void Update(double value, XtraEditors.SpinEdit editor) {
            editor.Value = Convert.ToDecimal(value);
        }
        public override object GetValue(XtraEditors.SpinEdit editor) {
            return (double)editor.Value;
        }
        public override void Subscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged += new EventHandler(editor_ValueChanged);
        }
        public override void Unsubscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged -= new EventHandler(editor_ValueChanged);
        }
    }
    public class IntegerAdapter : Adapter<int, XtraEditors.SpinEdit> {
        void editor_ValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        /// <summary>
        /// The int widens to decimal without loss; reading back with the (int) cast drops any
        /// fraction toward zero (2.7 becomes 2) and throws OverflowException outside the int range.
        /// </summary>
        public override void Update(int value, XtraEditors.SpinEdit editor) {
            editor.Value = value;
        }
        public override object GetValue(XtraEditors.SpinEdit editor) {
            return (int)editor.Value;
        }
        public override void Subscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged += new EventHandler(editor_ValueChanged);
        }
        public override void Unsubscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged -= new EventHandler(editor_ValueChanged);
        }
    }
    public class ByteAdapter : Adapter<byte, XtraEditors.SpinEdit> {
        void editor_ValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(byte value, XtraEditors.SpinEdit editor) {
            editor.Value = value;
        }
        /// <summary>
        /// The (byte) cast drops any fraction and throws OverflowException when the spin value lies
        /// outside 0 to 255.
        /// </summary>
        public override object GetValue(XtraEditors.SpinEdit editor) {
            return (byte)editor.Value;
        }
        public override void Subscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged += new EventHandler(editor_ValueChanged);
        }
        public override void Unsubscribe(XtraEditors.SpinEdit editor) {
            editor.ValueChanged -= new EventHandler(editor_ValueChanged);
        }
    }
    /// <summary>
    /// Maps the three-state DefaultBoolean onto the check box: True to Checked, False to Unchecked
    /// and Default to Indeterminate. It listens to CheckStateChanged rather than CheckedChanged so
    /// that moves into or out of Indeterminate are also reported.
    /// </summary>
    public class DefaultBooleanAdapter : Adapter<DefaultBoolean, XtraEditors.CheckEdit> {
        void editor_CheckStateChanged(object sender, EventArgs e) {
            this.Notify();
        }
        /// <summary>
        /// A value outside the three named members matches no case and leaves CheckState as it was.
        /// </summary>
        public override void Update(DefaultBoolean value, XtraEditors.CheckEdit editor) {
            switch(value) {
                case DefaultBoolean.True:
                    editor.CheckState = CheckState.Checked;
                    break;
                case DefaultBoolean.False:
                    editor.CheckState = CheckState.Unchecked;
                    break;
                case DefaultBoolean.Default:
                    editor.CheckState = CheckState.Indeterminate;
                    break;
            }
        }
        public override object GetValue(XtraEditors.CheckEdit editor) {
            switch(editor.CheckState) {
                case CheckState.Checked:
                    return DefaultBoolean.True;
                case CheckState.Unchecked:
                    return DefaultBoolean.False;
                case CheckState.Indeterminate:
                    return DefaultBoolean.Default;
            }
            // Reached only for a CheckState outside its three named members; it falls back to
            // Default.
            return DefaultBoolean.Default;
        }
        public override void Subscribe(XtraEditors.CheckEdit editor) {
            editor.CheckStateChanged += new EventHandler(editor_CheckStateChanged);
        }
        public override void Unsubscribe(XtraEditors.CheckEdit editor) {
            editor.CheckStateChanged -= new EventHandler(editor_CheckStateChanged);
        }
    }
    /// <summary>
    /// Selects combo items that wrap enum values; with V as object, the base cast accepts any
    /// value.
    /// </summary>
    public class EnumAdapter : Adapter<object, ComboBoxEdit> {
        void editor_SelectedIndexChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(object value, ComboBoxEdit editor) {
            // Linear search that selects the first item whose Value equals the given value. If
            // nothing matches, the current selection is left as it was. The typed foreach variable
            // casts every item and throws if an item is not an EnumElementPresentation.
            foreach(EnumElementPresentation elem in editor.Properties.Items) {
                if(elem.Value.Equals(value)) {
                    editor.SelectedItem = elem;
                    break;
                }
            }
        }
        /// <summary>
        /// Returns null both when nothing is selected and when the selected item is not an
        /// EnumElementPresentation.
        /// </summary>
        public override object GetValue(ComboBoxEdit editor) {
            EnumElementPresentation elem = editor.SelectedItem as EnumElementPresentation;
            if(elem == null)
                return null;
            return elem.Value;
        }
        public override void Subscribe(ComboBoxEdit editor) {
            editor.SelectedIndexChanged += new EventHandler(editor_SelectedIndexChanged);
        }
        public override void Unsubscribe(ComboBoxEdit editor) {
            editor.SelectedIndexChanged -= new EventHandler(editor_SelectedIndexChanged);
        }
    }
    /// <summary>
    /// Passes the expression string straight through the editor's Value property and reports its
    /// ValueChanged event.
    /// </summary>
    public class ChartCalculatedFieldExpressionEditorControlAdapter : Adapter<string, ChartCalculatedFieldExpressionEditorControl> {
        void editor_ValueChanged(object sender, EventArgs e) {
            this.Notify();
        }
        public override void Update(string value, ChartCalculatedFieldExpressionEditorControl editor) {
            editor.Value = value;
        }
        public override object GetValue(ChartCalculatedFieldExpressionEditorControl editor) {
            return editor.Value;
        }
        public override void Subscribe(ChartCalculatedFieldExpressionEditorControl editor) {
            editor.ValueChanged += new EventHandler(editor_ValueChanged);
        }
        public override void Unsubscribe(ChartCalculatedFieldExpressionEditorControl editor) {
            editor.ValueChanged -= new EventHandler(editor_ValueChanged);
        }
    }
}
