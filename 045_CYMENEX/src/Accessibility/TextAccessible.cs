/*
 * Accessibility nodes for the text area of text-based editors and for spin buttons. TextAccessible
 * forwards role, name and value to the editor's own DXAccessible, takes bounds from the view
 * info's MaskBoxRect and converts them to screen coordinates through the editor.
 * ButtonEditTextAccessible adjusts focus and role for button editors. BaseSpinEditAccessible
 * replaces the spin button with a group node holding up and down nodes, which look up their button
 * info through the group each time they are queried. The time span and date-time-offset nodes
 * report the popup's pending value while it is open and the editor's value otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Accessibility {
    public class TextAccessible : BaseAccessible {
        CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit item;
        public TextAccessible(CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit item) {
            this.item = item;
        }
        protected CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit Item {
            get { return item; }
        }

        protected CYMENEX.XtraEditors.TextEdit Edit {
            get { return Item == null ? null : Item.OwnerEdit; }
        }
        protected virtual bool Focused { get { return Edit == null ? false : Edit.ContainsFocus; } }
        public override Control GetOwnerControl() {
            // Prefers the inner mask box as the owner control and falls back to the editor when
            // the mask box is null.
            return Edit == null ? null : Edit.MaskBoxInternal as Control ?? Edit;
        }
        /// <summary>
        /// Bounds are in editor client coordinates, such as MaskBoxRect, so they are converted
        /// through the editor. With no editor they are returned unchanged.
        /// </summary>
        protected override Rectangle RectangleToScreen(Rectangle bounds) {
            if(Edit == null) return bounds;
            return Edit.RectangleToScreen(bounds);
        }
        /// <summary>
        /// Empty when there is no editor or the editor is hidden.
        /// </summary>
        public override Rectangle ClientBounds {
            get {
                if(Edit != null && Edit.Visible) {
                    return Edit.ViewInfo.MaskBoxRect;
                }
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            if(Edit == null) return AccessibleRole.Text;
            return Edit.DXAccessible.AccessibleRole;
        }
        /// <summary>
        /// The state is built in order: base state, Focusable, Protected for password boxes, the
        /// read-only rule, and Focused when the editor contains focus.
        /// </summary>
        protected override AccessibleStates GetState() {
            AccessibleStates state = base.GetState();
            state |= AccessibleStates.Focusable;
            if(Item != null && Item.IsPasswordBox)
                state |= AccessibleStates.Protected;
            state = UpdateReadonlyState(state);
            if(Focused) state |= AccessibleStates.Focused;
            return state;
        }
        /// <summary>
        /// There are two paths. With an EditController, only Edit.ReadOnly decides. Without one,
        /// ReadOnly is added when the editor or mask box is missing, or the mask box is read-only
        /// or hidden. Example: a hidden mask box with no controller reports ReadOnly even when
        /// Edit.ReadOnly is false.
        /// </summary>
        protected virtual AccessibleStates UpdateReadonlyState(AccessibleStates state) {
            if(Edit != null && Edit.EditController != null) {
                if(Edit.ReadOnly) state |= AccessibleStates.ReadOnly;
                return state;
            }
            if(Edit == null || Edit.MaskBoxInternal == null || Edit.MaskBoxInternal.ReadOnly || !Edit.MaskBoxInternal.Visible)
                return state | AccessibleStates.ReadOnly;
            return state;
        }
        public override string Value {
            get { return Edit != null && Edit.DXAccessible != null ? Edit.DXAccessible.Value : null; }
            set { if(Edit != null && Edit.DXAccessible != null) Edit.DXAccessible.Value = value; }
        }

        protected override string GetName() {
            return Edit != null && Edit.DXAccessible != null ? Edit.DXAccessible.AccessibleName : null;
        }
        /// <summary>
        /// Help queries go to the repository item, which is dereferenced directly, so Item has to
        /// be set.
        /// </summary>
        public override bool RaiseQueryAccessibilityHelp(QueryAccessibilityHelpEventArgs e) {
            return Item.RaiseQueryAccessibilityHelp(e);
        }
    }
     public class ButtonEditTextAccessible : TextAccessible {
         public ButtonEditTextAccessible(CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit item)
             : base(item) {
         }
        new public CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit Item {
            get { return (CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit)base.Item; }
        }
        /// <summary>
        /// Focus counts only while the buttons navigator is not activated, so focus held by the
        /// buttons is not reported on the text. An editor that is not a ButtonEdit never reports
        /// focus.
        /// </summary>
        protected override bool Focused {
            get { 
                var b = Edit as CYMENEX.XtraEditors.ButtonEdit;
                if(b == null) return false;
                return !b.ButtonsNavigator.IsActivated && base.Focused;
            }
        }
        /// <summary>
        /// A null item gives None. A disabled text editor, or a mask box that is read-only or
        /// hidden, gives StaticText. Otherwise the editor's own role is used.
        /// </summary>
        protected override AccessibleRole GetRole() {
            if(Item == null) return AccessibleRole.None;
            if(Item.TextEditStyle == CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor ||
                (Edit.MaskBoxInternal != null && (Edit.MaskBoxInternal.ReadOnly || !Edit.MaskBoxInternal.Visible)))
                return AccessibleRole.StaticText;
            return base.GetRole();
        }
    }
    public class BaseSpinEditAccessible : ButtonEditAccessible {
        public BaseSpinEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit Item {
            get { return base.Item as CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit; }
        }
        /// <summary>
        /// The button whose Index equals SpinButtonIndex becomes a spin group node. All other
        /// buttons go through the base handling.
        /// </summary>
        protected override void AddButton(CYMENEX.XtraEditors.Controls.EditorButton button) {
            if(button.Index == Item.SpinButtonIndex) {
                AddChild(new SpinBoxAccessible(Item, button));
                return;
            }
            base.AddButton(button);
        }
        /// <summary>
        /// Group node for a spin button pair. It has no default action and exposes up and down
        /// child nodes.
        /// </summary>
        protected class SpinBoxAccessible : ButtonEditAccessible.ButtonAccessible {
            public SpinBoxAccessible(CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit item, CYMENEX.XtraEditors.Controls.EditorButton button)
                : base(item, button) {
            }
            new public CYMENEX.XtraEditors.BaseSpinEdit Edit { get { return base.Edit as CYMENEX.XtraEditors.BaseSpinEdit; } }
            new public CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit Item { get { return base.Item as CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit; } }
            protected override AccessibleRole GetRole() {
                return AccessibleRole.SpinButton;
            }

            protected override void DoDefaultAction() {
            }
            protected override string GetDefaultAction() {
                return null;
            }
            /// <summary>
            /// Reports two spin children, matching the two nodes that OnChildrenCountChanged adds.
            /// </summary>
            protected override CYMENEX.Accessibility.BaseAccessible.ChildrenInfo GetChildrenInfo() {
                return new ChildrenInfo("spin", 2);
            }
            /// <summary>
            /// Adds the up node before the down node without calling the base, so these two are the
            /// only children added here.
            /// </summary>
            protected override void OnChildrenCountChanged() {
                AddChild(new SpinButtonAccessible(this, Item, Button, true));
                AddChild(new SpinButtonAccessible(this, Item, Button, false));
            }
            public override Rectangle ClientBounds {
                get {
                    return base.ClientBounds;
                }
            }
            protected override string GetName() {
                return "Spin Buttons";
            }
        }
        /// <summary>
        /// One half of a spin pair. It resolves its button and drawing info through the parent
        /// group each time, based on the up flag.
        /// </summary>
        protected class SpinButtonAccessible : ButtonEditAccessible.ButtonAccessible {
            SpinBoxAccessible spinBox;
            bool upButton;
            public SpinButtonAccessible(SpinBoxAccessible spinBox, CYMENEX.XtraEditors.Repository.RepositoryItemBaseSpinEdit item, CYMENEX.XtraEditors.Controls.EditorButton button, bool upButton)
                : base(item, button) {
                this.spinBox = spinBox;
                this.upButton = upButton;
            }

            /// <summary>
            /// Uses the group's spin info for the up or down button. It falls back to the
            /// constructor button when that info is missing or is not SpinButtonObjectInfoArgs.
            /// </summary>
            public override CYMENEX.XtraEditors.Controls.EditorButton Button {
                get {
                    if(GetSpinInfo() != null) 
                        return upButton ? GetSpinInfo().UpButton : GetSpinInfo().DownButton;
                    return base.Button;
                }
            }
            public override CYMENEX.XtraEditors.Drawing.EditorButtonObjectInfoArgs GetInfo() {
                if(GetSpinInfo() != null) 
                    return upButton ? GetSpinInfo().UpButtonInfo : GetSpinInfo().DownButtonInfo;
                return null;
            }
            protected CYMENEX.XtraEditors.Drawing.SpinButtonObjectInfoArgs GetSpinInfo() {
                return spinBox == null ? null : spinBox.GetInfo() as CYMENEX.XtraEditors.Drawing.SpinButtonObjectInfoArgs;
            }
            /// <summary>
            /// The name comes from the predefined button kind. Kinds other than the four plus and
            /// minus kinds, or missing info, give null.
            /// </summary>
            protected override string GetName() {
                if(GetInfo() == null) return null;
                switch(GetInfo().Button.Kind) {
                    case XtraEditors.Controls.ButtonPredefines.MinusFull: return GetString(AccStringId.MinusFull);
                    case XtraEditors.Controls.ButtonPredefines.MinusHalf: return GetString(AccStringId.MinusHalf);
                    case XtraEditors.Controls.ButtonPredefines.PlusFull: return GetString(AccStringId.PlusFull);
                    case XtraEditors.Controls.ButtonPredefines.PlusHalf: return GetString(AccStringId.PlusHalf);
                } return null;
            }
            /// <summary>
            /// Spins up or down through the group's editor. It does nothing when that editor is not
            /// a BaseSpinEdit.
            /// </summary>
            protected override void DoDefaultAction() {
                if(spinBox.Edit == null) return;
                if(upButton) spinBox.Edit.DoSpin(true);
                else spinBox.Edit.DoSpin(false);
            }
        }
    }
    public class SpinEditAccessible : BaseSpinEditAccessible {
        public SpinEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.SpinButton;
        }
    }
    public class TimeSpanEditAccessible : BaseSpinEditAccessible {
        public TimeSpanEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ComboBox;
        }
        /// <summary>
        /// While a TimeSpanEditDropDownForm popup is open, the value is its query result as a
        /// string, or null. Otherwise it is the editor's TimeSpan as a string, and null for a
        /// different editor type. The setter defers to the base.
        /// </summary>
        public override string Value {
            get {
                CYMENEX.XtraEditors.TimeSpanEdit edit = Edit as CYMENEX.XtraEditors.TimeSpanEdit;
                if(edit == null) return null;
                if(edit.IsPopupOpen) {
                    CYMENEX.XtraEditors.Popup.TimeSpanEditDropDownForm popup = edit.PopupForm as CYMENEX.XtraEditors.Popup.TimeSpanEditDropDownForm;
                    if(popup != null) return popup.QueryResultValue()?.ToString();
                }
                return edit.TimeSpan.ToString();
            }
            set {
                base.Value = value;
            }
        }
    }
    public class DateTimeOffsetEditAccessible : BaseSpinEditAccessible {
        public DateTimeOffsetEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ComboBox;
        }
        /// <summary>
        /// While a touch popup form is open, the value is its current value as a string, or null.
        /// Otherwise it is the editor's display text, and null for a different editor type.
        /// </summary>
        public override string Value {
            get {
                CYMENEX.XtraEditors.DateTimeOffsetEdit edit = Edit as CYMENEX.XtraEditors.DateTimeOffsetEdit;
                if(edit == null) return null;
                if(edit.IsPopupOpen) {
                    CYMENEX.XtraEditors.Popup.TouchPopupDateTimeOffsetEditForm popup = edit.PopupForm as CYMENEX.XtraEditors.Popup.TouchPopupDateTimeOffsetEditForm;
                    if(popup != null) return popup.GetCurrentValue()?.ToString();
                }
                return edit.Text;
            }
            set {
                base.Value = value;
            }
        }
    }
}
