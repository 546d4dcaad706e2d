using CYMENEX.Utils.Localization;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.SyvoRia.Forms
{
	partial class NewEditConditionalFormattingRuleForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(NewEditConditionalFormattingRuleForm));
			this.lblSelectRuleType = new CYMENEX.XtraEditors.LabelControl();
			this.newEditConditionalFormattingRuleFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.pnlPreview = new CYMENEX.XtraEditors.PanelControl();
			this.pnlIconSetDelta = new CYMENEX.XtraEditors.PanelControl();
			this.conditionalFormattingPreview = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingPreview();
			this.btnFormat = new CYMENEX.XtraEditors.SimpleButton();
			this.lblPreview = new CYMENEX.XtraEditors.LabelControl();
			this.lblSeparator = new CYMENEX.XtraEditors.LabelControl();
			this.conditionalFormattingDataBar = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingDataBarControl();
			this.conditionalFormattingIconSets = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingIconSetsControl();
			this.lblEditRuleDescription = new CYMENEX.XtraEditors.LabelControl();
			this.conditionalFormattingFormulaDetermineWhichCellsFormat = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingFormulaControl();
			this.conditionalFormattingFormatValuesAboveBelowAverage = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingFormatValuesAboveBelowAverageControl();
			this.conditionalFormattingFormatUniqueDuplicateValues = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingFormatUniqueDuplicateValuesControl();
			this.lbRuleType = new CYMENEX.XtraEditors.ListBoxControl();
			this.conditionalFormattingFormatTopBottomRankedValues = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingFormatTopBottomRankedValuesControl();
			this.conditionalFormattingColorScale = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingColorScaleControl();
			this.conditionalFormattingFormatCellsThatContain = new CYMENEX.SyvoRia.Forms.Design.ConditionalFormattingFormatCellsThatContainControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblSelectRuleTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lbRuleTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblEditRuleDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingColorScaleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingDataBarLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.conditionalFormattingIconSetsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.pnlPreviewLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.newEditConditionalFormattingRuleFormLayoutControl)).BeginInit();
			this.newEditConditionalFormattingRuleFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlPreview)).BeginInit();
			this.pnlPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlIconSetDelta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbRuleType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectRuleTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbRuleTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEditRuleDescriptionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingColorScaleLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatCellsThatContainLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDataBarLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingIconSetsLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlPreviewLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblSelectRuleType
			// 
			resources.ApplyResources(this.lblSelectRuleType, "lblSelectRuleType");
			this.lblSelectRuleType.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblSelectRuleType.Name = "lblSelectRuleType";
			this.lblSelectRuleType.StyleController = this.newEditConditionalFormattingRuleFormLayoutControl;
			// 
			// newEditConditionalFormattingRuleFormLayoutControl
			// 
			this.newEditConditionalFormattingRuleFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.newEditConditionalFormattingRuleFormLayoutControl, "newEditConditionalFormattingRuleFormLayoutControl");
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.btnCancel);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.btnOk);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.pnlPreview);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingDataBar);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingIconSets);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.lblEditRuleDescription);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingFormulaDetermineWhichCellsFormat);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingFormatValuesAboveBelowAverage);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingFormatUniqueDuplicateValues);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.lbRuleType);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingFormatTopBottomRankedValues);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingColorScale);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.lblSelectRuleType);
			this.newEditConditionalFormattingRuleFormLayoutControl.Controls.Add(this.conditionalFormattingFormatCellsThatContain);
			this.newEditConditionalFormattingRuleFormLayoutControl.Name = "newEditConditionalFormattingRuleFormLayoutControl";
			this.newEditConditionalFormattingRuleFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(686, 175, 650, 400);
			this.newEditConditionalFormattingRuleFormLayoutControl.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.newEditConditionalFormattingRuleFormLayoutControl;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.newEditConditionalFormattingRuleFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlPreview
			// 
			this.pnlPreview.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlPreview.Controls.Add(this.pnlIconSetDelta);
			this.pnlPreview.Controls.Add(this.conditionalFormattingPreview);
			this.pnlPreview.Controls.Add(this.btnFormat);
			this.pnlPreview.Controls.Add(this.lblPreview);
			this.pnlPreview.Controls.Add(this.lblSeparator);
			resources.ApplyResources(this.pnlPreview, "pnlPreview");
			this.pnlPreview.Name = "pnlPreview";
			// 
			// pnlIconSetDelta
			// 
			this.pnlIconSetDelta.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.pnlIconSetDelta, "pnlIconSetDelta");
			this.pnlIconSetDelta.Name = "pnlIconSetDelta";
			// 
			// conditionalFormattingPreview
			// 
			resources.ApplyResources(this.conditionalFormattingPreview, "conditionalFormattingPreview");
			this.conditionalFormattingPreview.Name = "conditionalFormattingPreview";
			// 
			// btnFormat
			// 
			resources.ApplyResources(this.btnFormat, "btnFormat");
			this.btnFormat.Name = "btnFormat";
			this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
			// 
			// lblPreview
			// 
			resources.ApplyResources(this.lblPreview, "lblPreview");
			this.lblPreview.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblPreview.Appearance.Font")));
			this.lblPreview.Appearance.Options.UseFont = true;
			this.lblPreview.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblPreview.Name = "lblPreview";
			// 
			// lblSeparator
			// 
			resources.ApplyResources(this.lblSeparator, "lblSeparator");
			this.lblSeparator.AccessibleRole = System.Windows.Forms.AccessibleRole.Separator;
			this.lblSeparator.LineLocation = CYMENEX.XtraEditors.LineLocation.Top;
			this.lblSeparator.LineVisible = true;
			this.lblSeparator.Name = "lblSeparator";
			// 
			// conditionalFormattingDataBar
			// 
			resources.ApplyResources(this.conditionalFormattingDataBar, "conditionalFormattingDataBar");
			this.conditionalFormattingDataBar.Name = "conditionalFormattingDataBar";
			// 
			// conditionalFormattingIconSets
			// 
			resources.ApplyResources(this.conditionalFormattingIconSets, "conditionalFormattingIconSets");
			this.conditionalFormattingIconSets.Name = "conditionalFormattingIconSets";
			// 
			// lblEditRuleDescription
			// 
			resources.ApplyResources(this.lblEditRuleDescription, "lblEditRuleDescription");
			this.lblEditRuleDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblEditRuleDescription.Name = "lblEditRuleDescription";
			this.lblEditRuleDescription.StyleController = this.newEditConditionalFormattingRuleFormLayoutControl;
			// 
			// conditionalFormattingFormulaDetermineWhichCellsFormat
			// 
			resources.ApplyResources(this.conditionalFormattingFormulaDetermineWhichCellsFormat, "conditionalFormattingFormulaDetermineWhichCellsFormat");
			this.conditionalFormattingFormulaDetermineWhichCellsFormat.Formula = null;
			this.conditionalFormattingFormulaDetermineWhichCellsFormat.Name = "conditionalFormattingFormulaDetermineWhichCellsFormat";
			// 
			// conditionalFormattingFormatValuesAboveBelowAverage
			// 
			this.conditionalFormattingFormatValuesAboveBelowAverage.ConditionalFormattingAverageConditionList = null;
			this.conditionalFormattingFormatValuesAboveBelowAverage.ConditionalFormattingAverageConditionMode = null;
			resources.ApplyResources(this.conditionalFormattingFormatValuesAboveBelowAverage, "conditionalFormattingFormatValuesAboveBelowAverage");
			this.conditionalFormattingFormatValuesAboveBelowAverage.Name = "conditionalFormattingFormatValuesAboveBelowAverage";
			// 
			// conditionalFormattingFormatUniqueDuplicateValues
			// 
			this.conditionalFormattingFormatUniqueDuplicateValues.ConditionalFormattingSpecialConditionList = null;
			this.conditionalFormattingFormatUniqueDuplicateValues.ConditionalFormattingSpecialConditionMode = null;
			resources.ApplyResources(this.conditionalFormattingFormatUniqueDuplicateValues, "conditionalFormattingFormatUniqueDuplicateValues");
			this.conditionalFormattingFormatUniqueDuplicateValues.Name = "conditionalFormattingFormatUniqueDuplicateValues";
			// 
			// lbRuleType
			// 
			resources.ApplyResources(this.lbRuleType, "lbRuleType");
			this.lbRuleType.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.lbRuleType.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.Simple;
			this.lbRuleType.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbRuleType.Name = "lbRuleType";
			this.lbRuleType.StyleController = this.newEditConditionalFormattingRuleFormLayoutControl;
			// 
			// conditionalFormattingFormatTopBottomRankedValues
			// 
			resources.ApplyResources(this.conditionalFormattingFormatTopBottomRankedValues, "conditionalFormattingFormatTopBottomRankedValues");
			this.conditionalFormattingFormatTopBottomRankedValues.Name = "conditionalFormattingFormatTopBottomRankedValues";
			// 
			// conditionalFormattingColorScale
			// 
			resources.ApplyResources(this.conditionalFormattingColorScale, "conditionalFormattingColorScale");
			this.conditionalFormattingColorScale.Name = "conditionalFormattingColorScale";
			// 
			// conditionalFormattingFormatCellsThatContain
			// 
			resources.ApplyResources(this.conditionalFormattingFormatCellsThatContain, "conditionalFormattingFormatCellsThatContain");
			this.conditionalFormattingFormatCellsThatContain.Name = "conditionalFormattingFormatCellsThatContain";
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblSelectRuleTypeLayoutControlItem,
            this.lbRuleTypeLayoutControlItem,
            this.lblEditRuleDescriptionLayoutControlItem,
            this.conditionalFormattingColorScaleLayoutControlItem,
            this.conditionalFormattingFormatCellsThatContainLayoutControlItem,
            this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem,
            this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem,
            this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem,
            this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem,
            this.conditionalFormattingDataBarLayoutControlItem,
            this.conditionalFormattingIconSetsLayoutControlItem,
            this.pnlPreviewLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(1257, 1238);
			this.Root.TextVisible = false;
			// 
			// lblSelectRuleTypeLayoutControlItem
			// 
			this.lblSelectRuleTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblSelectRuleTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblSelectRuleTypeLayoutControlItem.Control = this.lblSelectRuleType;
			this.lblSelectRuleTypeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblSelectRuleTypeLayoutControlItem.Name = "lblSelectRuleTypeLayoutControlItem";
			this.lblSelectRuleTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(6, 6, 2, 2);
			this.lblSelectRuleTypeLayoutControlItem.Size = new System.Drawing.Size(1237, 17);
			this.lblSelectRuleTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblSelectRuleTypeLayoutControlItem.TextVisible = false;
			// 
			// lbRuleTypeLayoutControlItem
			// 
			this.lbRuleTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lbRuleTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lbRuleTypeLayoutControlItem.Control = this.lbRuleType;
			this.lbRuleTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lbRuleTypeLayoutControlItem.Name = "lbRuleTypeLayoutControlItem";
			this.lbRuleTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(6, 6, 2, 2);
			this.lbRuleTypeLayoutControlItem.Size = new System.Drawing.Size(1237, 124);
			this.lbRuleTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lbRuleTypeLayoutControlItem.TextVisible = false;
			// 
			// lblEditRuleDescriptionLayoutControlItem
			// 
			this.lblEditRuleDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblEditRuleDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblEditRuleDescriptionLayoutControlItem.Control = this.lblEditRuleDescription;
			this.lblEditRuleDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 141);
			this.lblEditRuleDescriptionLayoutControlItem.Name = "lblEditRuleDescriptionLayoutControlItem";
			this.lblEditRuleDescriptionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(6, 6, 2, 2);
			this.lblEditRuleDescriptionLayoutControlItem.Size = new System.Drawing.Size(1237, 17);
			this.lblEditRuleDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblEditRuleDescriptionLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingColorScaleLayoutControlItem
			// 
			this.conditionalFormattingColorScaleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingColorScaleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingColorScaleLayoutControlItem.Control = this.conditionalFormattingColorScale;
			this.conditionalFormattingColorScaleLayoutControlItem.Location = new System.Drawing.Point(0, 158);
			this.conditionalFormattingColorScaleLayoutControlItem.Name = "conditionalFormattingColorScaleLayoutControlItem";
			this.conditionalFormattingColorScaleLayoutControlItem.Size = new System.Drawing.Size(1237, 184);
			this.conditionalFormattingColorScaleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingColorScaleLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingFormatCellsThatContainLayoutControlItem
			// 
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.Control = this.conditionalFormattingFormatCellsThatContain;
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.Location = new System.Drawing.Point(0, 842);
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.Name = "conditionalFormattingFormatCellsThatContainLayoutControlItem";
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.Size = new System.Drawing.Size(1237, 54);
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingFormatCellsThatContainLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem
			// 
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.Control = this.conditionalFormattingFormatTopBottomRankedValues;
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.Location = new System.Drawing.Point(0, 896);
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.Name = "conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem";
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.Size = new System.Drawing.Size(1237, 54);
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem
			// 
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.Control = this.conditionalFormattingFormatValuesAboveBelowAverage;
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.Location = new System.Drawing.Point(0, 950);
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.Name = "conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem";
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.Size = new System.Drawing.Size(1237, 54);
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem
			// 
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.Control = this.conditionalFormattingFormatUniqueDuplicateValues;
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.Location = new System.Drawing.Point(0, 1004);
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.Name = "conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem";
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.Size = new System.Drawing.Size(1237, 54);
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem
			// 
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.Control = this.conditionalFormattingFormulaDetermineWhichCellsFormat;
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.Location = new System.Drawing.Point(0, 1058);
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.Name = "conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem";
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.Size = new System.Drawing.Size(1237, 54);
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingDataBarLayoutControlItem
			// 
			this.conditionalFormattingDataBarLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingDataBarLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingDataBarLayoutControlItem.Control = this.conditionalFormattingDataBar;
			this.conditionalFormattingDataBarLayoutControlItem.Location = new System.Drawing.Point(0, 342);
			this.conditionalFormattingDataBarLayoutControlItem.Name = "conditionalFormattingDataBarLayoutControlItem";
			this.conditionalFormattingDataBarLayoutControlItem.Size = new System.Drawing.Size(1237, 266);
			this.conditionalFormattingDataBarLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingDataBarLayoutControlItem.TextVisible = false;
			// 
			// conditionalFormattingIconSetsLayoutControlItem
			// 
			this.conditionalFormattingIconSetsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.conditionalFormattingIconSetsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.conditionalFormattingIconSetsLayoutControlItem.Control = this.conditionalFormattingIconSets;
			this.conditionalFormattingIconSetsLayoutControlItem.Location = new System.Drawing.Point(0, 608);
			this.conditionalFormattingIconSetsLayoutControlItem.Name = "conditionalFormattingIconSetsLayoutControlItem";
			this.conditionalFormattingIconSetsLayoutControlItem.Size = new System.Drawing.Size(1237, 234);
			this.conditionalFormattingIconSetsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.conditionalFormattingIconSetsLayoutControlItem.TextVisible = false;
			// 
			// pnlPreviewLayoutControlItem
			// 
			this.pnlPreviewLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.pnlPreviewLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.pnlPreviewLayoutControlItem.Control = this.pnlPreview;
			this.pnlPreviewLayoutControlItem.Location = new System.Drawing.Point(0, 1112);
			this.pnlPreviewLayoutControlItem.Name = "pnlPreviewLayoutControlItem";
			this.pnlPreviewLayoutControlItem.Size = new System.Drawing.Size(1237, 79);
			this.pnlPreviewLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.pnlPreviewLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(1079, 1191);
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
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(1158, 1191);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 1191);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(1079, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// NewEditConditionalFormattingRuleForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.newEditConditionalFormattingRuleFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.Name = "NewEditConditionalFormattingRuleForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.newEditConditionalFormattingRuleFormLayoutControl)).EndInit();
			this.newEditConditionalFormattingRuleFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlPreview)).EndInit();
			this.pnlPreview.ResumeLayout(false);
			this.pnlPreview.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlIconSetDelta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbRuleType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectRuleTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbRuleTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEditRuleDescriptionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingColorScaleLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatCellsThatContainLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDataBarLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingIconSetsLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlPreviewLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private XtraEditors.LabelControl lblSelectRuleType;
		private XtraEditors.ListBoxControl lbRuleType;
		private XtraEditors.SimpleButton btnCancel;
		private XtraEditors.SimpleButton btnOk;
		private XtraEditors.SimpleButton btnFormat;
		private SyvoRia.Forms.Design.ConditionalFormattingPreview conditionalFormattingPreview;
		private XtraEditors.LabelControl lblPreview;
		private XtraEditors.LabelControl lblSeparator;
		private SyvoRia.Forms.Design.ConditionalFormattingFormatTopBottomRankedValuesControl conditionalFormattingFormatTopBottomRankedValues;
		private SyvoRia.Forms.Design.ConditionalFormattingFormatValuesAboveBelowAverageControl conditionalFormattingFormatValuesAboveBelowAverage;
		private SyvoRia.Forms.Design.ConditionalFormattingFormatUniqueDuplicateValuesControl conditionalFormattingFormatUniqueDuplicateValues;
		private SyvoRia.Forms.Design.ConditionalFormattingFormulaControl conditionalFormattingFormulaDetermineWhichCellsFormat;
		private SyvoRia.Forms.Design.ConditionalFormattingFormatCellsThatContainControl conditionalFormattingFormatCellsThatContain;
		private SyvoRia.Forms.Design.ConditionalFormattingColorScaleControl conditionalFormattingColorScale;
		private SyvoRia.Forms.Design.ConditionalFormattingDataBarControl conditionalFormattingDataBar;
		private Design.ConditionalFormattingIconSetsControl conditionalFormattingIconSets;
		private XtraEditors.LabelControl lblEditRuleDescription;
		private XtraEditors.PanelControl pnlPreview;
		private XtraEditors.PanelControl pnlIconSetDelta;
		private LayoutControl newEditConditionalFormattingRuleFormLayoutControl;
		private LayoutControlGroup Root;
		private LayoutControlItem lblSelectRuleTypeLayoutControlItem;
		private LayoutControlItem lbRuleTypeLayoutControlItem;
		private LayoutControlItem lblEditRuleDescriptionLayoutControlItem;
		private LayoutControlItem conditionalFormattingColorScaleLayoutControlItem;
		private LayoutControlItem conditionalFormattingFormatCellsThatContainLayoutControlItem;
		private LayoutControlItem conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem;
		private LayoutControlItem conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem;
		private LayoutControlItem conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem;
		private LayoutControlItem conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem;
		private LayoutControlItem conditionalFormattingDataBarLayoutControlItem;
		private LayoutControlItem conditionalFormattingIconSetsLayoutControlItem;
		private LayoutControlItem pnlPreviewLayoutControlItem;
		private LayoutControlItem btnOkLayoutControlItem;
		private LayoutControlItem btnCancelLayoutControlItem;
		private EmptySpaceItem emptySpaceItem1;
	}
}
