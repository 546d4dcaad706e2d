/*
 * Drop-down panel that lets a user pick one value from a collection through a docked list box. The
 * owning editor's edSvc closes the drop-down, and EditValue is read afterwards. Selection changes
 * and clicks copy the chosen item into fEditValue, unwrapping ListBoxItem values. Enter keeps the
 * current choice, Escape restores the value passed in, and any mouse release closes the panel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors
{
    public class SkinnablePickerFromValuesControl : XtraPanel
    {
        protected BaseListBoxControl listBox;
        protected object fEditValue;
        protected object originalValue;
        protected SkinnablePickerFromValuesEditor mainEditor;
        protected ICollection values;

        public SkinnablePickerFromValuesControl(SkinnablePickerFromValuesEditor editor, object editValue, ICollection values)
        {
            mainEditor = editor;
            // fEditValue follows the live selection, while originalValue is kept so that Escape
            // can restore it.
            originalValue = fEditValue = editValue;
            this.values = values;
            this.BorderStyle = BorderStyle.None;
            // This must run before the settings below, because it is what creates listBox. An
            // override has to assign listBox as well as fill it.
            InitializeListBox();
            listBox.ItemAutoHeight = true;
            listBox.SelectedItem = originalValue;
            listBox.Dock = DockStyle.Fill;
            listBox.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            // The handlers are attached after the initial SelectedItem is set, so that first
            // selection does not pass through SetEditValue.
            listBox.MouseUp += new MouseEventHandler(lbMouseUp);
            listBox.SelectedIndexChanged += new EventHandler(lbSelectedIndexChanged);
            this.Controls.Add(listBox);
            // Sizing comes last because it reads the item height from the finished list box's view
            // info.
            InitSize();
        }
        public SkinnablePickerFromValuesControl(SkinnablePickerFromValuesEditor editor, object editValue, ICollection values, SortOrder sortOrder)
            : this(editor, editValue, values)
        {
            listBox.SortOrder = sortOrder;
        }

        public object EditValue
        {
            get { return fEditValue; }
        }

        virtual protected int DefaultVisibleItemsCount
        {
            get { return 7; }
        }
        virtual protected int DefaultVisibleWidth
        {
            get { return 0; }
        }

        void InitSize()
        {
            BaseListBoxViewInfo info = (BaseListBoxViewInfo)listBox.GetViewInfo();
            // The height equals the item height times the visible count. For example, 16-pixel
            // items with the default of 7 give a 112-pixel panel.
            this.Size = new Size(DefaultVisibleWidth, info.ItemHeight * DefaultVisibleItemsCount);
        }

        protected virtual void InitializeListBox()
        {
            listBox = new ListBoxControl();
            foreach (object val in values)
                ((ListBoxControl)listBox).Items.Add(val);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is passed on so that arrow keys and the dialog keys reach the list.
            listBox.Focus();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                // Enter leaves fEditValue as it is, so the last selection becomes the result.
                mainEditor.edSvc.CloseDropDown();
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                this.fEditValue = originalValue;
                mainEditor.edSvc.CloseDropDown();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        void lbSelectedIndexChanged(object sender, EventArgs e)
        {
            SetEditValue();
        }
        void lbMouseUp(object sender, MouseEventArgs e)
        {
            int index = listBox.IndexFromPoint(e.Location);
            // IndexFromPoint returns -1 when the click misses every item, and in that case the
            // previous value stays. The drop-down closes either way.
            if (index != -1)
            {
                listBox.SelectedItem = listBox.GetItem(index);
                SetEditValue();
            }
            mainEditor.edSvc.CloseDropDown();
        }

        void SetEditValue()
        {
            // ListBoxItem entries yield their Value. Any other item is used as it is.
            if (listBox.SelectedItem is CYMENEX.XtraEditors.Controls.ListBoxItem)
                fEditValue = ((CYMENEX.XtraEditors.Controls.ListBoxItem)listBox.SelectedItem).Value;
            else
                fEditValue = listBox.SelectedItem;
        }
    }
}
