using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.SyvoRia.Forms.Design;
using System.Resources;
namespace CYMENEX.SyvoRia.Forms {
	partial class PivotTableLabelFilterForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(PivotTableLabelFilterForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.lblShowItems = new CYMENEX.XtraEditors.LabelControl();
            this.edtFilterValue = new CYMENEX.XtraEditors.TextEdit();
            this.edtFilterValue1 = new CYMENEX.XtraEditors.TextEdit();
            this.edtFilterValue2 = new CYMENEX.XtraEditors.TextEdit();
            this.lblAnd = new CYMENEX.XtraEditors.LabelControl();
            this.lblQuestion = new CYMENEX.XtraEditors.LabelControl();
            this.lblAsterisk = new CYMENEX.XtraEditors.LabelControl();
            this.pivotTableLabelFilterFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblShowItemsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.edtFilterValue1LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAndLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFilterValue2LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFilterValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblQuestionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAsteriskLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFilterOperator = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtFilterOperatorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotTableLabelFilterFormLayoutControl)).BeginInit();
            this.pivotTableLabelFilterFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblShowItemsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue1LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAndLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue2LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuestionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAsteriskLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterOperatorLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblShowItems
            // 
            resources.ApplyResources(this.lblShowItems, "lblShowItems");
            this.lblShowItems.LineVisible = true;
            this.lblShowItems.Name = "lblShowItems";
            this.lblShowItems.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // edtFilterValue
            // 
            resources.ApplyResources(this.edtFilterValue, "edtFilterValue");
            this.edtFilterValue.Name = "edtFilterValue";
            this.edtFilterValue.Properties.MaxLength = 255;
            this.edtFilterValue.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // edtFilterValue1
            // 
            resources.ApplyResources(this.edtFilterValue1, "edtFilterValue1");
            this.edtFilterValue1.Name = "edtFilterValue1";
            this.edtFilterValue1.Properties.MaxLength = 255;
            this.edtFilterValue1.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // edtFilterValue2
            // 
            resources.ApplyResources(this.edtFilterValue2, "edtFilterValue2");
            this.edtFilterValue2.Name = "edtFilterValue2";
            this.edtFilterValue2.Properties.MaxLength = 255;
            this.edtFilterValue2.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // lblAnd
            // 
            resources.ApplyResources(this.lblAnd, "lblAnd");
            this.lblAnd.Appearance.Options.UseTextOptions = true;
            this.lblAnd.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // lblQuestion
            // 
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // lblAsterisk
            // 
            resources.ApplyResources(this.lblAsterisk, "lblAsterisk");
            this.lblAsterisk.Name = "lblAsterisk";
            this.lblAsterisk.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // pivotTableLabelFilterFormLayoutControl
            // 
            this.pivotTableLabelFilterFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.pivotTableLabelFilterFormLayoutControl, "pivotTableLabelFilterFormLayoutControl");
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.btnCancel);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.btnOk);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.lblAsterisk);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.lblQuestion);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.edtFilterValue);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.edtFilterValue2);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.lblAnd);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.edtFilterOperator);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.edtFilterValue1);
            this.pivotTableLabelFilterFormLayoutControl.Controls.Add(this.lblShowItems);
            this.pivotTableLabelFilterFormLayoutControl.Name = "pivotTableLabelFilterFormLayoutControl";
            this.pivotTableLabelFilterFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2666, 157, 650, 400);
            this.pivotTableLabelFilterFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblShowItemsLayoutControlItem,
            this.edtFilterOperatorLayoutControlItem,
            this.edtFilterValue1LayoutControlItem,
            this.lblAndLayoutControlItem,
            this.edtFilterValue2LayoutControlItem,
            this.edtFilterValueLayoutControlItem,
            this.lblQuestionLayoutControlItem,
            this.lblAsteriskLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(718, 122);
            this.Root.TextVisible = false;
            // 
            // lblShowItemsLayoutControlItem
            // 
            this.lblShowItemsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblShowItemsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblShowItemsLayoutControlItem.Control = this.lblShowItems;
            this.lblShowItemsLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblShowItemsLayoutControlItem.Name = "lblShowItemsLayoutControlItem";
            this.lblShowItemsLayoutControlItem.Size = new System.Drawing.Size(698, 17);
            this.lblShowItemsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblShowItemsLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 75);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(540, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // edtFilterValue1LayoutControlItem
            // 
            this.edtFilterValue1LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFilterValue1LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFilterValue1LayoutControlItem.Control = this.edtFilterValue1;
            this.edtFilterValue1LayoutControlItem.Location = new System.Drawing.Point(174, 17);
            this.edtFilterValue1LayoutControlItem.Name = "edtFilterValue1LayoutControlItem";
            this.edtFilterValue1LayoutControlItem.Size = new System.Drawing.Size(114, 24);
            this.edtFilterValue1LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFilterValue1LayoutControlItem.TextVisible = false;
            // 
            // lblAndLayoutControlItem
            // 
            this.lblAndLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.lblAndLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAndLayoutControlItem.Control = this.lblAnd;
            this.lblAndLayoutControlItem.Location = new System.Drawing.Point(288, 17);
            this.lblAndLayoutControlItem.Name = "lblAndLayoutControlItem";
            this.lblAndLayoutControlItem.Size = new System.Drawing.Size(34, 24);
            this.lblAndLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAndLayoutControlItem.TextVisible = false;
            // 
            // edtFilterValue2LayoutControlItem
            // 
            this.edtFilterValue2LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFilterValue2LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFilterValue2LayoutControlItem.Control = this.edtFilterValue2;
            this.edtFilterValue2LayoutControlItem.Location = new System.Drawing.Point(322, 17);
            this.edtFilterValue2LayoutControlItem.Name = "edtFilterValue2LayoutControlItem";
            this.edtFilterValue2LayoutControlItem.Size = new System.Drawing.Size(114, 24);
            this.edtFilterValue2LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFilterValue2LayoutControlItem.TextVisible = false;
            // 
            // edtFilterValueLayoutControlItem
            // 
            this.edtFilterValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFilterValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFilterValueLayoutControlItem.Control = this.edtFilterValue;
            this.edtFilterValueLayoutControlItem.Location = new System.Drawing.Point(436, 17);
            this.edtFilterValueLayoutControlItem.Name = "edtFilterValueLayoutControlItem";
            this.edtFilterValueLayoutControlItem.Size = new System.Drawing.Size(262, 24);
            this.edtFilterValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFilterValueLayoutControlItem.TextVisible = false;
            // 
            // lblQuestionLayoutControlItem
            // 
            this.lblQuestionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblQuestionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblQuestionLayoutControlItem.Control = this.lblQuestion;
            this.lblQuestionLayoutControlItem.Location = new System.Drawing.Point(0, 41);
            this.lblQuestionLayoutControlItem.Name = "lblQuestionLayoutControlItem";
            this.lblQuestionLayoutControlItem.Size = new System.Drawing.Size(698, 17);
            this.lblQuestionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblQuestionLayoutControlItem.TextVisible = false;
            // 
            // lblAsteriskLayoutControlItem
            // 
            this.lblAsteriskLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAsteriskLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAsteriskLayoutControlItem.Control = this.lblAsterisk;
            this.lblAsteriskLayoutControlItem.Location = new System.Drawing.Point(0, 58);
            this.lblAsteriskLayoutControlItem.Name = "lblAsteriskLayoutControlItem";
            this.lblAsteriskLayoutControlItem.Size = new System.Drawing.Size(698, 17);
            this.lblAsteriskLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAsteriskLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(540, 75);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(619, 75);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // edtFilterOperator
            // 
            resources.ApplyResources(this.edtFilterOperator, "edtFilterOperator");
            this.edtFilterOperator.Name = "edtFilterOperator";
            this.edtFilterOperator.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFilterOperator.Properties.Buttons"))))});
            this.edtFilterOperator.Properties.DropDownRows = 6;
            this.edtFilterOperator.Properties.NullText = resources.GetString("edtFilterOperator.Properties.NullText");
            this.edtFilterOperator.Properties.ShowFooter = false;
            this.edtFilterOperator.Properties.ShowHeader = false;
            this.edtFilterOperator.StyleController = this.pivotTableLabelFilterFormLayoutControl;
            // 
            // edtFilterOperatorLayoutControlItem
            // 
            this.edtFilterOperatorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFilterOperatorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFilterOperatorLayoutControlItem.Control = this.edtFilterOperator;
            this.edtFilterOperatorLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtFilterOperatorLayoutControlItem.Name = "edtFilterOperatorLayoutControlItem";
            this.edtFilterOperatorLayoutControlItem.Size = new System.Drawing.Size(174, 24);
            this.edtFilterOperatorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFilterOperatorLayoutControlItem.TextVisible = false;
            // 
            // PivotTableLabelFilterForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pivotTableLabelFilterFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PivotTableLabelFilterForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotTableLabelFilterFormLayoutControl)).EndInit();
            this.pivotTableLabelFilterFormLayoutControl.ResumeLayout(false);
            this.pivotTableLabelFilterFormLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblShowItemsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue1LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAndLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValue2LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuestionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAsteriskLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFilterOperatorLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
        SimpleButton btnCancel;
        SimpleButton btnOk;
        LabelControl lblShowItems;
        TextEdit edtFilterValue;
        TextEdit edtFilterValue1;
        TextEdit edtFilterValue2;
        LabelControl lblAnd;
        SpreadsheetLookUpEdit edtFilterOperator;
        LabelControl lblQuestion;
        LabelControl lblAsterisk;
        LayoutControl pivotTableLabelFilterFormLayoutControl;
        LayoutControlGroup Root;
        LayoutControlItem lblShowItemsLayoutControlItem;
        EmptySpaceItem emptySpaceItem1;
        LayoutControlItem edtFilterOperatorLayoutControlItem;
        LayoutControlItem edtFilterValue1LayoutControlItem;
        LayoutControlItem lblAndLayoutControlItem;
        LayoutControlItem edtFilterValue2LayoutControlItem;
        LayoutControlItem edtFilterValueLayoutControlItem;
        LayoutControlItem lblQuestionLayoutControlItem;
        LayoutControlItem lblAsteriskLayoutControlItem;
        LayoutControlItem btnOkLayoutControlItem;
        LayoutControlItem btnCancelLayoutControlItem;
    }
}
