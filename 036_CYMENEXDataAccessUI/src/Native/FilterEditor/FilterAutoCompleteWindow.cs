/*
 * Hosts either the base autocomplete list or one inline value editor built from a repository item.
 * While an editor is present, the list controls are removed, and sizing, focus, search and tooltip
 * behaviour all defer to that editor. Assigning the Editor property wires its key, value-change
 * and popup-close handlers, and editing keeps selectedValue current. Enter, Tab or a normal popup
 * close keep that value, while Escape or any other close mode clears it. Closing raises
 * EditorClosed first and then HideWindow detaches and disposes the editor.
 */
namespace CYMENEX.DataAccess.UI.Native.FilterEditor {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using CYMENEX.XtraEditors.Filtering;
    using CYMENEX.Xpo;
    using CYMENEX.Data.Filtering;
    using System.Collections.Generic;
    using CYMENEX.XtraPrinting.Native;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Extensions;
    using CYMENEX.Xpo.Metadata;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Data.Controls.ExpressionEditor;
    using CYMENEX.Data.ExpressionEditor;
    using CYMENEX.LookAndFeel;
    using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
    using CYMENEX.Data.Filtering.Helpers;
    using CYMENEX.Data.DataProcessing;

    class FilterAutoCompleteWindow : AutoCompleteWindow, CYMENEX.DataAccess.Native.ExpressionEditor.IFilterAutoCompleteWindow, CYMENEX.DataAccess.Native.ExpressionEditor.IAutoCompleteWindow {
        static readonly object editorClosed = new object();
        XtraEditors.BaseEdit editor;
        object selectedValue;
        public FilterAutoCompleteWindow(UserLookAndFeel lookAndFeel) : base(lookAndFeel) { }
        protected override void Dispose(bool disposing) {
            // An editor still in Controls is disposed by the base control along with its other
            // children, so only a detached editor is disposed here.
            if (disposing && !Controls.Contains(editor) && editor != null)
                editor.Dispose();
            base.Dispose(disposing);
        }
        string CYMENEX.DataAccess.Native.ExpressionEditor.IAutoCompleteWindow.SelectedItem {
            get {
                // Filter items yield their Format and function items their Value; any other or
                // missing selection yields null.
                if(ListBoxItems.SelectedItem == null) return null;
                var item = ListBoxItems.SelectedItem as FilterAutoCompleteItem;
                if(item != null) return item.Format;
                var funcItem = ListBoxItems.SelectedItem as CYMENEX.Data.Controls.ExpressionEditor.AutoCompleteItem;
                if(funcItem != null) return funcItem.Value;
                return null;
            }
        }
        XtraEditors.BaseEdit Editor {
            get { return editor; }
            set {
                if(editor == value)
                    return;
                // Handlers come off the old editor before it is replaced, so a discarded editor
                // can no longer store values or close the window; the popup check mirrors the one
                // used when subscribing.
                if(editor != null) {
                    editor.KeyDown -= EditorKeyDown;
                    editor.EditValueChanged -= EditorEditValueChanged;
                    var popupEditor = editor as PopupBaseEdit;
                    if(editor.Properties.IsFilterLookUp && popupEditor != null)
                        popupEditor.Closed -= FilterEditorIntelliSenseWindow_Closed;
                }
                editor = value;
                if(editor == null)
                    return;
                editor.Parent = this;
                editor.Dock = DockStyle.Top;
                var combo = editor as ComboBoxEdit;
                if(combo != null) {
                    combo.Properties.UseCtrlScroll = false;
                }
                editor.KeyDown += EditorKeyDown;
                editor.EditValueChanged += EditorEditValueChanged;
                // Seeds the result with the editor's starting value, so committing without edits
                // still reports it.
                selectedValue = editor.EditValue;
                var popupControl = editor as PopupBaseEdit;
                if(editor.Properties.IsFilterLookUp && popupControl != null)
                    popupControl.Closed += FilterEditorIntelliSenseWindow_Closed;
            }
        }
        event EventHandler CYMENEX.DataAccess.Native.ExpressionEditor.IFilterAutoCompleteWindow.EditorClosed {
            // The handler lives in the component's Events list under the static editorClosed key.
            add { Events.AddHandler(editorClosed, value); }
            remove { Events.RemoveHandler(editorClosed, value); }
        }
        object CYMENEX.DataAccess.Native.ExpressionEditor.IFilterAutoCompleteWindow.SelectedValue { get { return selectedValue; } }
        public bool IsEditorMode { get { return Editor != null; } }
        public bool IsEditorPopupOpen { get { var popupEditor = Editor as PopupBaseEdit; return popupEditor != null && popupEditor.IsPopupOpen; } }
        void CYMENEX.DataAccess.Native.ExpressionEditor.IFilterAutoCompleteWindow.Show(object repository, object value, Point screenPosition) {
            Show(repository as RepositoryItem, value, screenPosition);
        }
        void Show(RepositoryItem repository, object value, Point screenPosition) {
            if(repository != null) {
                var newEditor = repository.CreateEditor();
                newEditor.Properties.Assign(repository);
                newEditor.Properties.ReadOnly = false;
                // A null value skips assignment; a value the editor rejects by throwing falls back
                // to null rather than aborting the show.
                if(value != null) {
                    try {
                        newEditor.EditValue = value;
                    } catch {
                        newEditor.EditValue = null;
                    }
                }
                Editor = newEditor;
            }
            // Calls the base directly so the value seeded by the Editor setter is not cleared by
            // the override below, which only resets it for list-mode shows.
            base.Show(screenPosition);
        }
        protected override void Show(Point screenPosition) {
            selectedValue = null;
            base.Show(screenPosition);
        }
        protected override bool GetIsFocused() {
            // The window still counts as focused when focus has moved into the hosted editor.
            return base.GetIsFocused() || (editor != null && editor.Focused);
        }
        protected override void ApplySearchString(string search) {
            // In editor mode the typed search text is ignored; the window keeps the editor-only
            // layout and opens its popup.
            if(Editor != null) {
                ChooseAppropriateControl();
                ShowPopup();
                return;
            }
            base.ApplySearchString(search);
        }
        protected override void ChooseAppropriateControl() {
            if(Editor != null) {
                SuspendLayout();
                // Removes the list box and its empty placeholder so the docked editor is the only
                // content, then resizes inside one layout suspension.
                if(Controls.Contains(ListBoxItems))
                    Controls.Remove(ListBoxItems);
                if(Controls.Contains(ListBoxEmpty))
                    Controls.Remove(ListBoxEmpty);
                AdjustWindowSize();
                ResumeLayout();
                return;
            }
            base.ChooseAppropriateControl();
        }
        protected override void HideWindow() {
            if(Editor != null) {
                // Clearing the property first unhooks the handlers before the editor is removed
                // and disposed.
                var res = Editor;
                Editor = null;
                Controls.Remove(res);
                res.Dispose();
            }
            base.HideWindow();
        }
        protected override void ShowTooltip() {
            if(Editor == null) {
                base.ShowTooltip();
                return;
            }
            ShowPopup();
        }
        void ShowPopup() {
            if(Editor == null) return;
            Editor.Focus();
            var popupEditor = Editor as PopupBaseEdit;
            if(popupEditor != null) {
                popupEditor.ShowPopup();
            }
        }
        protected override int CalcContentBestHeight() {
            // In editor mode the content height is exactly the editor's height.
            if(Editor != null) return editor.Height;
            return base.CalcContentBestHeight();
        }
        void FilterEditorIntelliSenseWindow_Closed(object sender, XtraEditors.Controls.ClosedEventArgs e) {
            // Only a normal popup close commits; cancelled closes discard the value.
            if(e.CloseMode == XtraEditors.PopupCloseMode.Normal)
                StoreValue();
            else
                ResetValue();
            HideEditorWindow();
        }
        void EditorKeyDown(object sender, KeyEventArgs e) {
            if(Editor == null) return;
            if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab) {
                // While the editor's own popup is open, Enter and Tab are left to it and neither
                // commit nor close here.
                if(!IsEditorPopupOpen) {
                    Editor.DoValidate();
                    StoreValue();
                    HideEditorWindow();
                }
            }
            // Escape always discards and closes, regardless of popup state.
            if(e.KeyCode == Keys.Escape) {
                ResetValue();
                HideEditorWindow();
            }
        }
        void HideEditorWindow() {
            var handler = (EventHandler)Events[editorClosed];
            // Subscribers are notified before the editor is disposed, and they can still read
            // SelectedValue, which HideWindow does not clear.
            if(handler != null) handler(this, EventArgs.Empty);
            HideWindow();
        }
        void EditorEditValueChanged(object sender, EventArgs e) {
            // Storing on every change means the value is current even if the window closes through
            // a path that does not store.
            StoreValue();
        }
        void StoreValue() {
            if(Editor != null)
                selectedValue = Editor.EditValue;
        }
        void ResetValue() {
            selectedValue = null;
        }
    }
}
