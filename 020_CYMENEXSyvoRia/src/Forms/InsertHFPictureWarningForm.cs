/*
 * Builds a fixed, localized warning dialog with an icon, text lines and two buttons arranged by a
 * layout control. After ShowDialog, the Replace button (also Enter) yields OK and the Keep button
 * (also Escape) yields Cancel. The bool constructor picks which of two first-line labels appears.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.SyvoRia.Forms {
    public class InsertHFPictureWarningForm : XtraForm {
        private IContainer components;
        private SimpleButton btnKeep;
        private SimpleButton btnReplace;
        private PictureEdit iconWarning;
        private LabelControl lblText1Header;
        private LabelControl lblText2;
        private LabelControl lblText3;
        private LabelControl lblText1Footer;
        private LayoutControl insertHFPictureWarningFormLayoutControl;
        private LayoutControlGroup Root;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem iconWarningLayoutControlItem;
        private LayoutControlItem lblText2LayoutControlItem;
        private LayoutControlItem lblText3LayoutControlItem;
        private LayoutControlItem btnKeepLayoutControlItem;
        private LayoutControlGroup hfTextLayoutControlGroup;
        private LayoutControlItem lblText1FooterLayoutControlItem;
        private LayoutControlItem lblText1HeaderLayoutControlItem;
        private LayoutControlGroup buttonsLayoutControlGroup;
        private LayoutControlItem btnReplaceLayoutControlItem;
        private EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// Does not call InitializeComponent, so every control field stays null; only the bool
        /// overload builds the form.
        /// </summary>
        public InsertHFPictureWarningForm() { }
        public InsertHFPictureWarningForm(bool isHeader) {
            InitializeComponent();
            this.Text = Application.ProductName;
            // Exactly one of the two first-line labels shows: true shows the header label, false
            // the footer label.
            this.lblText1HeaderLayoutControlItem.Visibility = isHeader ? LayoutVisibility.Always : LayoutVisibility.Never;
            this.lblText1FooterLayoutControlItem.Visibility = !isHeader ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two buttons share a one-row table group whose two columns are both 100 percent, so
        /// each gets half the width.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(InsertHFPictureWarningForm));
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            this.btnKeep = new SimpleButton();
            this.btnReplace = new SimpleButton();
            this.iconWarning = new PictureEdit();
            this.lblText1Header = new LabelControl();
            this.lblText2 = new LabelControl();
            this.lblText3 = new LabelControl();
            this.lblText1Footer = new LabelControl();
            this.insertHFPictureWarningFormLayoutControl = new LayoutControl();
            this.Root = new LayoutControlGroup();
            this.lblText1FooterLayoutControlItem = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.iconWarningLayoutControlItem = new LayoutControlItem();
            this.lblText2LayoutControlItem = new LayoutControlItem();
            this.lblText3LayoutControlItem = new LayoutControlItem();
            this.btnKeepLayoutControlItem = new LayoutControlItem();
            this.hfTextLayoutControlGroup = new LayoutControlGroup();
            this.lblText1HeaderLayoutControlItem = new LayoutControlItem();
            this.btnReplaceLayoutControlItem = new LayoutControlItem();
            this.buttonsLayoutControlGroup = new LayoutControlGroup();
            this.emptySpaceItem2 = new EmptySpaceItem();
            ((ISupportInitialize)(this.iconWarning.Properties)).BeginInit();
            ((ISupportInitialize)(this.insertHFPictureWarningFormLayoutControl)).BeginInit();
            this.insertHFPictureWarningFormLayoutControl.SuspendLayout();
            ((ISupportInitialize)(this.Root)).BeginInit();
            ((ISupportInitialize)(this.lblText1FooterLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.iconWarningLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.lblText2LayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.lblText3LayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.btnKeepLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.hfTextLayoutControlGroup)).BeginInit();
            ((ISupportInitialize)(this.lblText1HeaderLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.btnReplaceLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.buttonsLayoutControlGroup)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnKeep
            // 
            resources.ApplyResources(this.btnKeep, "btnKeep");
            this.btnKeep.AutoWidthInLayoutControl = true;
            this.btnKeep.DialogResult = DialogResult.Cancel;
            this.btnKeep.Name = "btnKeep";
            this.btnKeep.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // btnReplace
            // 
            resources.ApplyResources(this.btnReplace, "btnReplace");
            this.btnReplace.AutoWidthInLayoutControl = true;
            this.btnReplace.DialogResult = DialogResult.OK;
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // iconWarning
            // 
            resources.ApplyResources(this.iconWarning, "iconWarning");
            this.iconWarning.Name = "iconWarning";
            this.iconWarning.Properties.AccessibleRole = AccessibleRole.None;
            this.iconWarning.Properties.AllowFocused = false;
            this.iconWarning.Properties.AllowScrollOnMouseWheel = DefaultBoolean.False;
            this.iconWarning.Properties.Appearance.BackColor = Color.Transparent;
            this.iconWarning.Properties.Appearance.Options.UseBackColor = true;
            this.iconWarning.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.iconWarning.Properties.ReadOnly = true;
            this.iconWarning.Properties.ShowMenu = false;
            this.iconWarning.ShowToolTips = false;
            this.iconWarning.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // lblText1Header
            // 
            resources.ApplyResources(this.lblText1Header, "lblText1Header");
            this.lblText1Header.AccessibleRole = AccessibleRole.StaticText;
            this.lblText1Header.Name = "lblText1Header";
            this.lblText1Header.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // lblText2
            // 
            resources.ApplyResources(this.lblText2, "lblText2");
            this.lblText2.AccessibleRole = AccessibleRole.StaticText;
            this.lblText2.Name = "lblText2";
            this.lblText2.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // lblText3
            // 
            resources.ApplyResources(this.lblText3, "lblText3");
            this.lblText3.AccessibleRole = AccessibleRole.StaticText;
            this.lblText3.Name = "lblText3";
            this.lblText3.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // lblText1Footer
            // 
            resources.ApplyResources(this.lblText1Footer, "lblText1Footer");
            this.lblText1Footer.AccessibleRole = AccessibleRole.StaticText;
            this.lblText1Footer.Name = "lblText1Footer";
            this.lblText1Footer.StyleController = this.insertHFPictureWarningFormLayoutControl;
            // 
            // insertHFPictureWarningFormLayoutControl
            // 
            this.insertHFPictureWarningFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.insertHFPictureWarningFormLayoutControl, "insertHFPictureWarningFormLayoutControl");
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.lblText1Header);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.btnKeep);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.btnReplace);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.lblText3);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.lblText1Footer);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.lblText2);
            this.insertHFPictureWarningFormLayoutControl.Controls.Add(this.iconWarning);
            this.insertHFPictureWarningFormLayoutControl.Name = "insertHFPictureWarningFormLayoutControl";
            this.insertHFPictureWarningFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(597, 300, 650, 400);
            this.insertHFPictureWarningFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.iconWarningLayoutControlItem,
            this.lblText2LayoutControlItem,
            this.lblText3LayoutControlItem,
            this.hfTextLayoutControlGroup,
            this.emptySpaceItem1,
            this.buttonsLayoutControlGroup,
            this.emptySpaceItem2});
            this.Root.Name = "Root";
            this.Root.Size = new Size(708, 121);
            this.Root.TextVisible = false;
            // 
            // lblText1FooterLayoutControlItem
            // 
            this.lblText1FooterLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblText1FooterLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblText1FooterLayoutControlItem.Control = this.lblText1Footer;
            this.lblText1FooterLayoutControlItem.Location = new Point(0, 0);
            this.lblText1FooterLayoutControlItem.Name = "lblText1FooterLayoutControlItem";
            this.lblText1FooterLayoutControlItem.Size = new Size(303, 17);
            this.lblText1FooterLayoutControlItem.TextSize = new Size(0, 0);
            this.lblText1FooterLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(74, 17);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(614, 12);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // iconWarningLayoutControlItem
            // 
            this.iconWarningLayoutControlItem.ContentHorzAlignment = HorzAlignment.Center;
            this.iconWarningLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.iconWarningLayoutControlItem.Control = this.iconWarning;
            this.iconWarningLayoutControlItem.Location = new Point(0, 0);
            this.iconWarningLayoutControlItem.MaxSize = new Size(74, 74);
            this.iconWarningLayoutControlItem.MinSize = new Size(74, 74);
            this.iconWarningLayoutControlItem.Name = "iconWarningLayoutControlItem";
            this.iconWarningLayoutControlItem.Size = new Size(74, 74);
            this.iconWarningLayoutControlItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.iconWarningLayoutControlItem.TextSize = new Size(0, 0);
            this.iconWarningLayoutControlItem.TextVisible = false;
            // 
            // lblText2LayoutControlItem
            // 
            this.lblText2LayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblText2LayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblText2LayoutControlItem.Control = this.lblText2;
            this.lblText2LayoutControlItem.Location = new Point(74, 29);
            this.lblText2LayoutControlItem.Name = "lblText2LayoutControlItem";
            this.lblText2LayoutControlItem.Size = new Size(614, 17);
            this.lblText2LayoutControlItem.TextSize = new Size(0, 0);
            this.lblText2LayoutControlItem.TextVisible = false;
            // 
            // lblText3LayoutControlItem
            // 
            this.lblText3LayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblText3LayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblText3LayoutControlItem.Control = this.lblText3;
            this.lblText3LayoutControlItem.Location = new Point(74, 46);
            this.lblText3LayoutControlItem.Name = "lblText3LayoutControlItem";
            this.lblText3LayoutControlItem.Size = new Size(614, 17);
            this.lblText3LayoutControlItem.TextSize = new Size(0, 0);
            this.lblText3LayoutControlItem.TextVisible = false;
            // 
            // btnKeepLayoutControlItem
            // 
            this.btnKeepLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.btnKeepLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.btnKeepLayoutControlItem.Control = this.btnKeep;
            this.btnKeepLayoutControlItem.Location = new Point(344, 0);
            this.btnKeepLayoutControlItem.Name = "btnKeepLayoutControlItem";
            this.btnKeepLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.btnKeepLayoutControlItem.Size = new Size(344, 27);
            this.btnKeepLayoutControlItem.TextSize = new Size(0, 0);
            this.btnKeepLayoutControlItem.TextVisible = false;
            // 
            // hfTextLayoutControlGroup
            // 
            this.hfTextLayoutControlGroup.GroupBordersVisible = false;
            this.hfTextLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            this.lblText1FooterLayoutControlItem,
            this.lblText1HeaderLayoutControlItem});
            this.hfTextLayoutControlGroup.Location = new Point(74, 0);
            this.hfTextLayoutControlGroup.Name = "hfTextLayoutControlGroup";
            this.hfTextLayoutControlGroup.Size = new Size(614, 17);
            // 
            // lblText1HeaderLayoutControlItem
            // 
            this.lblText1HeaderLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblText1HeaderLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblText1HeaderLayoutControlItem.Control = this.lblText1Header;
            this.lblText1HeaderLayoutControlItem.Location = new Point(303, 0);
            this.lblText1HeaderLayoutControlItem.Name = "lblText1HeaderLayoutControlItem";
            this.lblText1HeaderLayoutControlItem.Size = new Size(311, 17);
            this.lblText1HeaderLayoutControlItem.TextSize = new Size(0, 0);
            this.lblText1HeaderLayoutControlItem.TextVisible = false;
            // 
            // btnReplaceLayoutControlItem
            // 
            this.btnReplaceLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
            this.btnReplaceLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.btnReplaceLayoutControlItem.Control = this.btnReplace;
            this.btnReplaceLayoutControlItem.Location = new Point(0, 0);
            this.btnReplaceLayoutControlItem.MaxSize = new Size(331, 27);
            this.btnReplaceLayoutControlItem.MinSize = new Size(79, 27);
            this.btnReplaceLayoutControlItem.Name = "btnReplaceLayoutControlItem";
            this.btnReplaceLayoutControlItem.Size = new Size(344, 27);
            this.btnReplaceLayoutControlItem.SizeConstraintsType = SizeConstraintsType.Custom;
            this.btnReplaceLayoutControlItem.TextSize = new Size(0, 0);
            this.btnReplaceLayoutControlItem.TextVisible = false;
            // 
            // buttonsLayoutControlGroup
            // 
            this.buttonsLayoutControlGroup.GroupBordersVisible = false;
            this.buttonsLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            this.btnReplaceLayoutControlItem,
            this.btnKeepLayoutControlItem});
            this.buttonsLayoutControlGroup.LayoutMode = LayoutMode.Table;
            this.buttonsLayoutControlGroup.Location = new Point(0, 74);
            this.buttonsLayoutControlGroup.Name = "buttonsLayoutControlGroup";
            columnDefinition1.SizeType = SizeType.Percent;
            columnDefinition1.Width = 100D;
            columnDefinition2.SizeType = SizeType.Percent;
            columnDefinition2.Width = 100D;
            this.buttonsLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = SizeType.Percent;
            this.buttonsLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
            rowDefinition1});
            this.buttonsLayoutControlGroup.Size = new Size(688, 27);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(74, 63);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(614, 11);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // InsertHFPictureWarningForm
            // 
            this.AcceptButton = this.btnReplace;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnKeep;
            this.Controls.Add(this.insertHFPictureWarningFormLayoutControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertHFPictureWarningForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)(this.iconWarning.Properties)).EndInit();
            ((ISupportInitialize)(this.insertHFPictureWarningFormLayoutControl)).EndInit();
            this.insertHFPictureWarningFormLayoutControl.ResumeLayout(false);
            this.insertHFPictureWarningFormLayoutControl.PerformLayout();
            ((ISupportInitialize)(this.Root)).EndInit();
            ((ISupportInitialize)(this.lblText1FooterLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.iconWarningLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.lblText2LayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.lblText3LayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.btnKeepLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.hfTextLayoutControlGroup)).EndInit();
            ((ISupportInitialize)(this.lblText1HeaderLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.btnReplaceLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.buttonsLayoutControlGroup)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
