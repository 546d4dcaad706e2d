/*
 * Lets the user pick an IconsAllRules value from a popup of check buttons, shown under a split
 * drop-down button. The constructor builds the controls, places the icon item inside the popup
 * container, sets the initial caption from the NonIcons button, then wires events. Clicking a
 * check button sets SelectedIcon from that button's Tag and hides the popup. A real change updates
 * the caption or image and writes the value through the "SelectedIcon" data binding. Opening the
 * popup checks the button that matches the current selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [DXToolboxItemAttribute(false)]
    public class ConditionalFormattingIconSetsDropDownButton : UserControl
    {
        ConditionalFormattingIconSetsDropDownItem dropDownItem;
        IconsAllRules selectedIcon;
        private IContainer components;
        private DropDownButton dropDownBtn;
        private PopupControlContainer container;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        public ConditionalFormattingIconSetsDropDownButton()
        {
            // The order matters: the popup container must exist before the item is added to it,
            // and the item's buttons must exist before their Click events can be wired.
            InitializeComponent();
            PopulateDropDownItem();
            SubscribeEvents();
        }
        public IconsAllRules SelectedIcon {
            get { return selectedIcon; }
            set
            {
                // Assigning the current value does nothing, so the caption refresh and the binding
                // write happen only on an actual change.
                if (selectedIcon != value)
                {
                    selectedIcon = value;
                    OnSelectedIconChanged();
                }
            }
        }

        private void PopulateDropDownItem()
        {
            this.dropDownItem = new ConditionalFormattingIconSetsDropDownItem();
            container.Controls.Add(dropDownItem);
            this.dropDownBtn.Text = GetButton(IconsAllRules.NonIcons).Text;
        }
        private void SubscribeEvents()
        {
            this.container.Popup += OnPopup;
            // The foreach casts every child of the item to CheckButton, so any other control type
            // there throws InvalidCastException.
            foreach (CheckButton button in this.dropDownItem.Controls)
                button.Click += OnClick;
        }
        private void OnPopup(object sender, EventArgs e)
        {
            // Checks the button for the current selection each time the popup opens, so the popup
            // reflects values set in code or through binding.
            GetButton(selectedIcon).Checked = true;
        }
        private void OnClick(object sender, EventArgs e)
        {
            // Each button's Tag must hold a boxed IconsAllRules, because it is unboxed straight
            // into SelectedIcon.
            SelectedIcon = (IconsAllRules)((sender as CheckButton).Tag);
            dropDownBtn.DropDownControl.Hide();
        }
        private void OnSelectedIconChanged()
        {
            CheckButton selectedBtn = GetButton(selectedIcon);
            if (selectedIcon == IconsAllRules.NonIcons)
            {
                this.dropDownBtn.Text = selectedBtn.Text;
                this.dropDownBtn.Image = null;
            }
            else
            {
                this.dropDownBtn.Text = null;
                // Cloning gives the drop-down button its own copy of the image, separate from the
                // one held by the popup button.
                this.dropDownBtn.Image = (System.Drawing.Image)selectedBtn.Image.Clone();
            }
            // Pushes the new value to the data source bound to SelectedIcon, so a binding on that
            // property must exist before the value changes.
            DataBindings["SelectedIcon"].WriteValue();
        }
        private CheckButton GetButton(IconsAllRules iconType)
        {
            return dropDownItem.GetButton(iconType);
        }
        private void ConditionalFormattingIconSetsDropDownButton_Load(object sender, EventArgs e)
        {
            // Stretches the inner button to fill the whole user control once it loads.
            this.dropDownBtn.Height = this.Height;
            this.dropDownBtn.Width = this.Width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dropDownBtn = new DropDownButton();
            this.container = new PopupControlContainer(this.components);
            this.barManager1 = new BarManager(this.components);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            ((ISupportInitialize)(this.container)).BeginInit();
            ((ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // dropDownBtn
            // 
            this.dropDownBtn.Appearance.Options.UseTextOptions = true;
            this.dropDownBtn.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.dropDownBtn.DropDownArrowStyle = DropDownArrowStyle.SplitButton;
            this.dropDownBtn.DropDownControl = this.container;
            this.dropDownBtn.ImageOptions.ImageToTextAlignment = ImageAlignToText.RightCenter;
            this.dropDownBtn.Location = new Point(0, 0);
            this.dropDownBtn.Name = "dropDownBtn";
            this.dropDownBtn.ShowFocusRectangle = DefaultBoolean.False;
            this.dropDownBtn.Size = new Size(110, 22);
            this.dropDownBtn.TabIndex = 0;
            // 
            // container
            // 
            this.container.BorderStyle = BorderStyles.NoBorder;
            this.container.Location = new Point(0, 24);
            this.container.Manager = this.barManager1;
            this.container.Name = "container";
            this.container.Size = new Size(256, 222);
            this.container.TabIndex = 1;
            this.container.Visible = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new Size(110, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 22);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new Size(110, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new Size(0, 22);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(110, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new Size(0, 22);
            // 
            // ConditionalFormattingIconSetsDropDownButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.container);
            this.Controls.Add(this.dropDownBtn);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ConditionalFormattingIconSetsDropDownButton";
            this.Size = new Size(110, 22);
            this.Load += new EventHandler(this.ConditionalFormattingIconSetsDropDownButton_Load);
            ((ISupportInitialize)(this.container)).EndInit();
            ((ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
