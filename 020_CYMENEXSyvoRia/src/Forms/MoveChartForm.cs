/*
 * Shows a dialog for choosing where a chart is placed: on a new chartsheet with a typed name, or
 * in an existing worksheet picked from a list. Data bindings push each choice into the view model
 * as soon as it changes. The OK button closes the dialog only after the view model both validates
 * and applies those values.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;
using System;
using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Forms
{
    public class MoveChartForm : XtraForm
    {
        readonly MoveChartViewModel viewModel;
        System.ComponentModel.IContainer components;
        CYMENEX.XtraEditors.LabelControl lbDescription;
        CYMENEX.XtraEditors.RadioGroup grChoice;
        CYMENEX.XtraEditors.PictureEdit peNewSheet;
        CYMENEX.XtraEditors.PictureEdit peObjectIn;
        CYMENEX.XtraEditors.TextEdit teSheetName;
        CYMENEX.XtraEditors.ComboBoxEdit cbSheetNames;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraLayout.LayoutControl moveChartFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lbDescriptionLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        CYMENEX.XtraLayout.LayoutControlItem peNewSheetLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem peObjectInLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem grChoiceLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem teSheetNameLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem cbSheetNamesLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// This constructor adds no bindings and no OK handler, and it leaves viewModel null.
        /// </summary>
        public MoveChartForm()
        {
            InitializeComponent();
        }

        public MoveChartForm(MoveChartViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The controls are created here, so this must run before SetBindings uses them.
            InitializeComponent();
            SetBindings();
            btnOk.Click += new EventHandler(btnOk_OnClick);
      }

    void SetBindings()
    {
      grChoice.DataBindings.Add("SelectedIndex", viewModel, "PlaceIndex", true, DataSourceUpdateMode.OnPropertyChanged);
      teSheetName.DataBindings.Add("Text", viewModel, "NewChartsheetName", true, DataSourceUpdateMode.OnPropertyChanged);

      cbSheetNames.Properties.Items.AddRange(viewModel.WorksheetNames);
            cbSheetNames.DataBindings.Add("EditValue", viewModel, "SelectedSheetName", true,
          DataSourceUpdateMode.OnPropertyChanged);
            cbSheetNames.DataBindings.Add("Enabled", viewModel, "WorksheetNamesCount", true,
             DataSourceUpdateMode.OnPropertyChanged);
            // The second radio option is enabled only when there is at least one worksheet name.
            // This check runs once and does not follow later changes to the count.
            grChoice.Properties.Items[1].Enabled = viewModel.WorksheetNamesCount > 0;
    }

    void btnOk_OnClick(object sender, EventArgs e)
        {
            // Because && short-circuits, ApplyChanges runs only if Validate returns true. If
            // either call returns false, the dialog stays open.
            if (viewModel.Validate() && viewModel.ApplyChanges())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

  /// <summary>
  /// The table group puts the new-sheet picture and the name box in row 0 and the object-in picture
  /// and the sheet list in row 1. The radio group spans both rows. Cancel closes the dialog through
  /// its DialogResult and the form's CancelButton.
  /// </summary>
  void InitializeComponent()
  {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(MoveChartForm));
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            ColumnDefinition columnDefinition3 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            this.lbDescription = new CYMENEX.XtraEditors.LabelControl();
            this.grChoice = new CYMENEX.XtraEditors.RadioGroup();
            this.peNewSheet = new CYMENEX.XtraEditors.PictureEdit();
            this.peObjectIn = new CYMENEX.XtraEditors.PictureEdit();
            this.teSheetName = new CYMENEX.XtraEditors.TextEdit();
            this.cbSheetNames = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.moveChartFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lbDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.peNewSheetLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.peObjectInLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.grChoiceLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.teSheetNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbSheetNamesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.grChoice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peNewSheet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peObjectIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSheetName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSheetNames.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveChartFormLayoutControl)).BeginInit();
            this.moveChartFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbDescriptionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peNewSheetLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peObjectInLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grChoiceLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSheetNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSheetNamesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // lbDescription
            // 
            resources.ApplyResources(this.lbDescription, "lbDescription");
            this.lbDescription.LineVisible = true;
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.StyleController = this.moveChartFormLayoutControl;
            // 
            // grChoice
            // 
            resources.ApplyResources(this.grChoice, "grChoice");
            this.grChoice.Name = "grChoice";
            this.grChoice.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grChoice.Properties.Appearance.Options.UseBackColor = true;
            this.grChoice.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grChoice.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("grChoice.Properties.Items"))), resources.GetString("grChoice.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("grChoice.Properties.Items2"))), resources.GetString("grChoice.Properties.Items3"))});
            this.grChoice.StyleController = this.moveChartFormLayoutControl;
            // 
            // peNewSheet
            // 
            this.peNewSheet.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.peNewSheet, "peNewSheet");
            this.peNewSheet.Name = "peNewSheet";
            this.peNewSheet.Properties.AllowFocused = false;
            this.peNewSheet.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peNewSheet.Properties.Appearance.Options.UseBackColor = true;
            this.peNewSheet.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peNewSheet.Properties.ReadOnly = true;
            this.peNewSheet.Properties.ShowMenu = false;
            this.peNewSheet.Properties.ShowZoomSubMenu = CYMENEX.Utils.DefaultBoolean.False;
            this.peNewSheet.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peNewSheet.ShowToolTips = false;
            this.peNewSheet.StyleController = this.moveChartFormLayoutControl;
            // 
            // peObjectIn
            // 
            this.peObjectIn.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.peObjectIn, "peObjectIn");
            this.peObjectIn.Name = "peObjectIn";
            this.peObjectIn.Properties.AllowFocused = false;
            this.peObjectIn.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peObjectIn.Properties.Appearance.Options.UseBackColor = true;
            this.peObjectIn.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peObjectIn.Properties.ReadOnly = true;
            this.peObjectIn.Properties.ShowMenu = false;
            this.peObjectIn.Properties.ShowZoomSubMenu = CYMENEX.Utils.DefaultBoolean.False;
            this.peObjectIn.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peObjectIn.ShowToolTips = false;
            this.peObjectIn.StyleController = this.moveChartFormLayoutControl;
            // 
            // teSheetName
            // 
            resources.ApplyResources(this.teSheetName, "teSheetName");
            this.teSheetName.Name = "teSheetName";
            this.teSheetName.Properties.AccessibleName = resources.GetString("teSheetName.Properties.AccessibleName");
            this.teSheetName.StyleController = this.moveChartFormLayoutControl;
            // 
            // cbSheetNames
            // 
            resources.ApplyResources(this.cbSheetNames, "cbSheetNames");
            this.cbSheetNames.Name = "cbSheetNames";
            this.cbSheetNames.Properties.AccessibleName = resources.GetString("cbSheetNames.Properties.AccessibleName");
            this.cbSheetNames.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbSheetNames.Properties.Buttons"))))});
            this.cbSheetNames.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbSheetNames.StyleController = this.moveChartFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.moveChartFormLayoutControl;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.moveChartFormLayoutControl;
            // 
            // moveChartFormLayoutControl
            // 
            this.moveChartFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.moveChartFormLayoutControl, "moveChartFormLayoutControl");
            this.moveChartFormLayoutControl.Controls.Add(this.btnCancel);
            this.moveChartFormLayoutControl.Controls.Add(this.btnOk);
            this.moveChartFormLayoutControl.Controls.Add(this.cbSheetNames);
            this.moveChartFormLayoutControl.Controls.Add(this.teSheetName);
            this.moveChartFormLayoutControl.Controls.Add(this.lbDescription);
            this.moveChartFormLayoutControl.Controls.Add(this.grChoice);
            this.moveChartFormLayoutControl.Controls.Add(this.peObjectIn);
            this.moveChartFormLayoutControl.Controls.Add(this.peNewSheet);
            this.moveChartFormLayoutControl.Name = "moveChartFormLayoutControl";
            this.moveChartFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2198, 411, 650, 399);
            this.moveChartFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lbDescriptionLayoutControlItem,
            this.layoutControlGroup1,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1,
            this.emptySpaceItem3,
            this.emptySpaceItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(415, 146);
            this.Root.TextVisible = false;
            // 
            // lbDescriptionLayoutControlItem
            // 
            this.lbDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lbDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lbDescriptionLayoutControlItem.Control = this.lbDescription;
            this.lbDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lbDescriptionLayoutControlItem.Name = "lbDescriptionLayoutControlItem";
            this.lbDescriptionLayoutControlItem.Size = new System.Drawing.Size(395, 17);
            this.lbDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lbDescriptionLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 17);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(395, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // peNewSheetLayoutControlItem
            // 
            this.peNewSheetLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.peNewSheetLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.peNewSheetLayoutControlItem.Control = this.peNewSheet;
            this.peNewSheetLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.peNewSheetLayoutControlItem.Name = "peNewSheetLayoutControlItem";
            this.peNewSheetLayoutControlItem.Size = new System.Drawing.Size(36, 36);
            this.peNewSheetLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.peNewSheetLayoutControlItem.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.peNewSheetLayoutControlItem,
            this.peObjectInLayoutControlItem,
            this.grChoiceLayoutControlItem,
            this.teSheetNameLayoutControlItem,
            this.cbSheetNamesLayoutControlItem});
            this.layoutControlGroup1.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Location = new System.Drawing.Point(10, 27);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition1.Width = 36D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition2.Width = 94D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition3.Width = 255D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 36D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition2.Height = 36D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2});
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(9, 0, 9, 9);
            this.layoutControlGroup1.Size = new System.Drawing.Size(385, 72);
            this.layoutControlGroup1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 2, 2);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // peObjectInLayoutControlItem
            // 
            this.peObjectInLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.peObjectInLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.peObjectInLayoutControlItem.Control = this.peObjectIn;
            this.peObjectInLayoutControlItem.Location = new System.Drawing.Point(0, 36);
            this.peObjectInLayoutControlItem.Name = "peObjectInLayoutControlItem";
            this.peObjectInLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.peObjectInLayoutControlItem.Size = new System.Drawing.Size(36, 36);
            this.peObjectInLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.peObjectInLayoutControlItem.TextVisible = false;
            // 
            // grChoiceLayoutControlItem
            // 
            this.grChoiceLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.grChoiceLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.grChoiceLayoutControlItem.Control = this.grChoice;
            this.grChoiceLayoutControlItem.Location = new System.Drawing.Point(36, 0);
            this.grChoiceLayoutControlItem.Name = "grChoiceLayoutControlItem";
            this.grChoiceLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.grChoiceLayoutControlItem.OptionsTableLayoutItem.RowSpan = 2;
            this.grChoiceLayoutControlItem.Size = new System.Drawing.Size(94, 72);
            this.grChoiceLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.grChoiceLayoutControlItem.TextVisible = false;
            // 
            // teSheetNameLayoutControlItem
            // 
            this.teSheetNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.teSheetNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.teSheetNameLayoutControlItem.Control = this.teSheetName;
            this.teSheetNameLayoutControlItem.Location = new System.Drawing.Point(130, 0);
            this.teSheetNameLayoutControlItem.Name = "teSheetNameLayoutControlItem";
            this.teSheetNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.teSheetNameLayoutControlItem.Size = new System.Drawing.Size(255, 36);
            this.teSheetNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.teSheetNameLayoutControlItem.TextVisible = false;
            // 
            // cbSheetNamesLayoutControlItem
            // 
            this.cbSheetNamesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.cbSheetNamesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cbSheetNamesLayoutControlItem.Control = this.cbSheetNames;
            this.cbSheetNamesLayoutControlItem.Location = new System.Drawing.Point(130, 36);
            this.cbSheetNamesLayoutControlItem.Name = "cbSheetNamesLayoutControlItem";
            this.cbSheetNamesLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.cbSheetNamesLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.cbSheetNamesLayoutControlItem.Size = new System.Drawing.Size(255, 36);
            this.cbSheetNamesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbSheetNamesLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(237, 99);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(316, 99);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 99);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(237, 27);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 27);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 72);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // MoveChartForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.moveChartFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MoveChartForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.grChoice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peNewSheet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peObjectIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSheetName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSheetNames.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moveChartFormLayoutControl)).EndInit();
            this.moveChartFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbDescriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peNewSheetLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peObjectInLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grChoiceLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSheetNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSheetNamesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
  }
  }
}
