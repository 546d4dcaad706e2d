/*
 * Manages the popup menu that lets a user change the auto-filter condition of the focused column
 * from a filter-row editor. UpdateFilterEditorProperties prepares an editor and, unless onlyVisual
 * is set, hooks mouse handlers, so that a mouse-down on the editor's context image calls
 * ShowFocusedColumnFilterMenu. That method builds a menu through CreateMenu, wires its CloseUp and
 * ItemClick handlers, stores it in ActiveFilterRowMenu and shows it below the editor. At most one
 * menu is held at a time, because assigning ActiveFilterRowMenu unhooks, hides and disposes the
 * previous one. Choosing a condition stores it through the column indexer, reapplies the editing
 * value if the stored condition changed, and refreshes the editor's image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Filtering.Internal
{
    /// <summary>
    /// Derived classes supply the focused column and editor, per-column condition storage, menu
    /// creation and display, and a way to queue work for later.
    /// </summary>
    public abstract class AutoFilterConditionMenuActivator<TColumn> : IAutoFilterConditionMenuActivator<TColumn> where TColumn : class
    {
        /// <summary>
        /// Read directly by ShowFocusedColumnFilterMenu to tell whether a menu is already open.
        /// </summary>
        private DXPopupMenu? activeFilterRowMenu;

        public DXPopupMenu? ActiveFilterRowMenu
        {
            get { return activeFilterRowMenu; }
            set
            {
                // Assigning the menu already held returns early, so it is not disposed while it
                // stays stored.
                if (ReferenceEquals(activeFilterRowMenu, value))
                    return;
                if (activeFilterRowMenu is not null)
                {
                    // Handlers are removed before hiding and disposing, so this class's handlers
                    // no longer run for the old menu.
                    activeFilterRowMenu.CloseUp -= OnAutoFilterMenuCloseUp;
                    activeFilterRowMenu.ItemClick -= OnAutoFilterMenuClick;
                    if (activeFilterRowMenu.Visible)
                        activeFilterRowMenu.HidePopup();
                    activeFilterRowMenu.Dispose();
                }
                activeFilterRowMenu = value;
            }
        }

        /// <summary>
        /// With onlyVisual true only the properties and the condition image are refreshed; with
        /// false the mouse handlers are also attached, an empty combo item is ensured and the edit
        /// mask may be relaxed.
        /// </summary>
        public void UpdateFilterEditorProperties(BaseEdit editor, bool onlyVisual)
        {
            // EndUpdate sits in finally, so it also runs on the early return when onlyVisual is
            // true.
            editor.Properties.BeginUpdate();
            try
            {
                if (UseBufferedChanges())
                    editor.Properties.EditValueChangedFiringMode = Controls.EditValueChangedFiringMode.Buffered;

                editor.Properties.NullText = string.Empty;
                editor.Properties.ReadOnly = false;
                // AllowGrayed with a null ValueGrayed lets the check editor show a null value as
                // its indeterminate state.
                if (editor is CheckEdit chedtEdit)
                {
                    chedtEdit.Properties.AllowGrayed = true;
                    chedtEdit.Properties.ValueGrayed = null;
                }
                else
                {
                    TColumn? col = GetFocusedColumn();
                    // The condition image is shown only when the implementation allows changing
                    // the condition for this repository item and the column's value type.
                    if (IsAllowAutoFilterConditionChange(editor.Properties, GetType(col)))
                    {
                        if (editor is TextEdit txtOrMskEdit)
                        {
                            Image? image = GetImage(col);
                            txtOrMskEdit.Properties.ContextImageOptions.UpdateAutoFilterImage(image, ContextImageAlignment.Near);
                            if(!onlyVisual)
                            {
                                txtOrMskEdit.MouseDown += OnAutoFilterEditorMouseDown;
                                txtOrMskEdit.MouseUp += OnAutoFilterEditorMouseUp;
                            }
                        }
                    }
                }
                if (onlyVisual)
                    return;
                if (editor is ImageComboBoxEdit cboEdit)
                {
                    // An item with a null value is inserted at the top only when none exists yet,
                    // so repeated calls do not add duplicates.
                    if (cboEdit.Properties.Items.GetItem(null) is null)
                        cboEdit.Properties.Items.Insert(0, new Controls.ImageComboBoxItem(string.Empty, null));
                }

                // The mask is relaxed only for text editors that have mask settings and that
                // ShouldResetEditMask does not exclude.
                if (editor is TextEdit textEdit2
                 && ShouldResetEditMask(editor)
                 && textEdit2.Properties.HasMaskSettings)
                {
                    textEdit2.Properties.MaskSettings.EnableNonMaskedInput();
                }
            }
            finally
            {
                editor.Properties.EndUpdate();
            }
        }

        /// <summary>
        /// Returns false for date, date-time-offset, time-span and time editors, and for masks
        /// whose manager derives from one of the three date or time managers; otherwise true,
        /// including for non-text editors and unmasked text editors.
        /// </summary>
        protected virtual bool ShouldResetEditMask(BaseEdit editor)
        {
            if (editor is DateEdit)
                return false;

            if (editor is DateTimeOffsetEdit)
                return false;

            if (editor is TimeSpanEdit)
                return false;

            if (editor is TimeEdit)
                return false;

            TextEdit? textEdit = editor as TextEdit;
            return textEdit is null
                || !textEdit.Properties.HasMaskSettings
                || ShouldResetEditMask(textEdit.Properties.MaskSettings);
        }

        protected virtual bool ShouldResetEditMask(MaskSettings maskSettings)
        {
            Type maskManagerType = maskSettings.GetMaskManagerType();
            if (typeof(Data.Mask.DateTimeOffsetMaskManager).IsAssignableFrom(maskManagerType))
                return false;

            if (typeof(Data.Mask.DateOnlyMaskManager).IsAssignableFrom(maskManagerType))
                return false;

            if (typeof(Data.Mask.TimeOnlyMaskManager).IsAssignableFrom(maskManagerType))
                return false;

            return true;
        }

        /// <summary>
        /// A press inside ContextImageBounds is marked handled and toggles the menu: it opens one,
        /// or closes the menu already held.
        /// </summary>
        private void OnAutoFilterEditorMouseDown(object sender, MouseEventArgs e)
        {
            BaseEdit editor = (BaseEdit)sender;
            TextEditViewInfo? viewInfo = (TextEditViewInfo?)editor.GetViewInfo();
            if (viewInfo != null)
            {
                if (viewInfo.ContextImageBounds.Contains(e.Location))
                {
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    ShowFocusedColumnFilterMenu(editor);
                }
            }
        }

        /// <summary>
        /// The release of the same click on the image is also marked handled, matching the
        /// mouse-down.
        /// </summary>
        private void OnAutoFilterEditorMouseUp(object sender, MouseEventArgs e)
        {
            TextEditViewInfo? viewInfo = (TextEditViewInfo?)((BaseEdit)sender).GetViewInfo();
            if (viewInfo != null)
            {
                if (viewInfo.ContextImageBounds.Contains(e.Location))
                {
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        protected abstract bool UseBufferedChanges();
        protected abstract TColumn? GetFocusedColumn();

        /// <summary>
        /// Gets or sets the condition stored for a column.
        /// </summary>
        protected abstract ColumnAutoFilterCondition this[TColumn column] { get; set; }

        /// <summary>
        /// When no editor is passed, ActiveEditor is used; with neither, nothing happens.
        /// </summary>
        public void ShowFocusedColumnFilterMenu(BaseEdit? editor = null)
        {
            editor = editor ?? ActiveEditor;
            if (editor is null)
                return;

            // Acts as a toggle: if a menu is held, clearing it closes and disposes it, and no new
            // menu is opened.
            if (activeFilterRowMenu is not null)
            {
                ActiveFilterRowMenu = null;
                return;
            }
           
            // CreateMenu may return null, in which case nothing is shown.
            DXPopupMenu? bar = CreateMenu(editor!.Properties, GetFocusedColumn());
            if (bar is not null)
            {
                bar.CloseUp += OnAutoFilterMenuCloseUp;
                bar.ItemClick += OnAutoFilterMenuClick;
                ActiveFilterRowMenu = bar;

                bool rightToLeft = editor!.ViewInfo.RightToLeft;
                // Anchors the menu at the editor's bottom-left corner, or bottom-right when
                // right-to-left; for a 120×20 right-to-left editor the client point (120, 20) is
                // converted to screen coordinates.
                Point point = editor.PointToScreen(new Point(rightToLeft ? editor.Width : 0, editor.Height));
                // If ShowMenu reports failure, the menu is released at once, so none is left held.
                if(!ShowMenu(bar, point))
                    ActiveFilterRowMenu = null;
            }
        }

        protected abstract BaseEdit? ActiveEditor { get; }
        protected abstract object EditingValue { get; }
        protected abstract Image? GetImage(TColumn? column);
        protected abstract Type GetType(TColumn? column);
        protected abstract Enum GetClearFilterTag();

        protected abstract bool IsAllowAutoFilterConditionChange(RepositoryItem item, Type valueType);
        protected abstract DXPopupMenu? CreateMenu(RepositoryItem item, TColumn? column);
        protected abstract bool ShowMenu(DXPopupMenu menu, Point editorScreenPoint);

        /// <summary>
        /// Clearing is queued through BeginInvoke so the menu is not disposed from inside its own
        /// CloseUp event.
        /// </summary>
        private void OnAutoFilterMenuCloseUp(object? sender, EventArgs e)
        {
            BeginInvoke(delegate
            {
                ActiveFilterRowMenu = null;
            });
        }

        /// <summary>
        /// Ignores clicks when no column is focused. The clear item sets the filter value to null.
        /// A condition item is stored, and the current EditingValue is reapplied only if the stored
        /// value differs from the previous one. Items with other tags are ignored.
        /// </summary>
        protected virtual void OnAutoFilterMenuClick(object sender, DXMenuItemEventArgs args)
        {
            TColumn? column = GetFocusedColumn();
            if (column is null)
                return;

            object? tag = args.Item.Tag;
            if (Equals(tag, GetClearFilterTag()))
            {
                SetFilterRowValue(column, null);
                return;
            }

            if (tag is ColumnAutoFilterCondition condition)
            {
                ColumnAutoFilterCondition prev = this[column];
                this[column] = condition;
                // Compares against the value read back from the indexer rather than the clicked
                // condition, so the stored result decides whether the filter is reapplied.
                if (prev != this[column])
                    SetFilterRowValue(column, EditingValue);

                // The refresh uses onlyVisual, so the mouse handlers are not attached a second
                // time.
                if (ActiveEditor != null)
                    UpdateFilterEditorProperties(ActiveEditor, true);
            }
        }

        protected abstract void SetFilterRowValue(TColumn column, object? value);
        protected abstract void BeginInvoke(MethodInvoker queuedAction);
    }
}
