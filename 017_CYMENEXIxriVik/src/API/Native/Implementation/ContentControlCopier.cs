/*
 * Exposes a content-control checkbox, and the glyph and font for each of its two states, through
 * the API interfaces. Reads come straight from the model objects. Every change is sent through the
 * owning piece table, and only when the new value differs from the current one. Each checkbox
 * builds its two state-style wrappers once, in its constructor, from the model's CheckedStyle and
 * UncheckedStyle.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
    /// <summary>
    /// Pairs one model state style with the checkbox that owns it, because the piece-table setters
    /// need both objects.
    /// </summary>
    public class NativeCheckBoxStateStyle : CheckBoxStateStyle {
        readonly CYMENEX.IxriVik.Model.CheckBoxStateStyle style;
        readonly CYMENEX.IxriVik.Model.ContentControlCheckbox modelCheckBox;
        public char Character {
            get {
                return style.Character;
            }
            set {
                // The setter compares first, so assigning the current symbol makes no piece-table
                // call.
                if (Character != value)
                    modelCheckBox.PieceTable.SetCheckboxStyleSymbol(modelCheckBox, style, value);
            }
        }
        public string FontName {
            get {
                return style.FontName;
            }
            set {
                if (FontName != value)
                    modelCheckBox.PieceTable.SetCheckboxStyleFont(modelCheckBox, style, value);
            }
        }
        internal NativeCheckBoxStateStyle(CYMENEX.IxriVik.Model.ContentControlCheckbox modelCheckBox, CYMENEX.IxriVik.Model.CheckBoxStateStyle style) {
            this.modelCheckBox = modelCheckBox;
            this.style = style;
        }
        public override bool Equals(object obj) {
            NativeCheckBoxStateStyle other = obj as NativeCheckBoxStateStyle;
            if (other == null)
                return false;
            if (object.ReferenceEquals(obj, this))
                return true;
            // Two wrappers are equal when their character and font name match, even if they wrap
            // different model styles. For example, a checked style and an unchecked style that
            // both use the same glyph in the same font compare equal.
            return Character == other.Character && FontName == other.FontName;
        }
        public override int GetHashCode() {
            // The hash is built from the same two values that Equals compares, so equal wrappers
            // get equal hashes.
            return HashCodeHelper.Calculate(Character.GetHashCode(), FontName.GetHashCode());
        }
    }
    public class NativeContentControlCheckbox : NativeContentControlBase, ContentControlCheckbox {
        readonly NativeCheckBoxStateStyle checkedSymbolStyle;
        readonly NativeCheckBoxStateStyle uncheckedSymbolStyle;
        public bool Checked {
            get {
                return ModelCheckbox.Checked;
            }
            set {
                // SetCheckboxControlState receives only the checkbox and no target value. This
                // comparison is what keeps the call from running when the state already matches
                // the requested value.
                if (Checked != value)
                    this.PieceTable.SetCheckboxControlState(ModelCheckbox);
            }
        }
        public CheckBoxStateStyle CheckedSymbolStyle { get { return checkedSymbolStyle; } }
        public CheckBoxStateStyle UncheckedSymbolStyle { get { return uncheckedSymbolStyle; } }
        internal NativeContentControlCheckbox(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlCheckbox modelControl)
            : base(document, modelControl) {
            // These two wrappers are created once per control, so CheckedSymbolStyle and
            // UncheckedSymbolStyle return the same instances on every read.
            checkedSymbolStyle = new NativeCheckBoxStateStyle(ModelCheckbox, ModelCheckbox.CheckedStyle);
            uncheckedSymbolStyle = new NativeCheckBoxStateStyle(ModelCheckbox, ModelCheckbox.UncheckedStyle);
        }
        /// <summary>
        /// The cast holds because the only constructor accepts a model ContentControlCheckbox and
        /// passes it to the base class.
        /// </summary>
        CYMENEX.IxriVik.Model.ContentControlCheckbox ModelCheckbox { get { return (CYMENEX.IxriVik.Model.ContentControlCheckbox)ModelControlBase; } }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.Checkbox;
            }
        }
    }
}
