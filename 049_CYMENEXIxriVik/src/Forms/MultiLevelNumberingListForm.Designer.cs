using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data.Mask.Internal;
using CYMENEX.XtraLayout;
using CYMENEX.IxriVik.Design;
using CYMENEX.IxriVik.Forms.Design;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils.Localization;
namespace CYMENEX.IxriVik.Forms {
	partial class MultiLevelNumberingListForm {
		private IContainer components = null;
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(MultiLevelNumberingListForm));
			this.lBoxLevel = new CYMENEX.XtraEditors.ListBoxControl();
			this.multiLevelNumberingListFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.lblDisplayFormat = new CYMENEX.XtraEditors.LabelControl();
			this.edtIndent = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
			this.lbLevel = new CYMENEX.XtraEditors.LabelControl();
			this.edtFollowNumber = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.lblIndentAt = new CYMENEX.XtraEditors.LabelControl();
			this.lblFollowNumberWith = new CYMENEX.XtraEditors.LabelControl();
			this.lblTextPosition = new CYMENEX.XtraEditors.LabelControl();
			this.edtAligned = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
			this.lblAlignedAt = new CYMENEX.XtraEditors.LabelControl();
			this.edtNumberingAlignment = new CYMENEX.IxriVik.Design.NumberingAlignmentEdit();
			this.lblNumberPosition = new CYMENEX.XtraEditors.LabelControl();
			this.btnFont = new CYMENEX.XtraEditors.SimpleButton();
			this.edtStart = new CYMENEX.XtraEditors.SpinEdit();
			this.edtDisplayFormat = new CYMENEX.IxriVik.Forms.Design.DisplayFormatEdit();
			this.lblStartAt = new CYMENEX.XtraEditors.LabelControl();
			this.lblNumberStyle = new CYMENEX.XtraEditors.LabelControl();
			this.edtNumberFormat = new CYMENEX.IxriVik.Forms.SimpleRichEditControl();
			this.lblNumberFormat = new CYMENEX.XtraEditors.LabelControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblNumberFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lBoxLevelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtNumberFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblNumberStyleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblStartAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.edtDisplayFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtStartLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnFontLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblNumberPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtNumberingAlignmentLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblAlignedAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtAlignedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblTextPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblIndentAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtIndentLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem4 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblFollowNumberWithLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtFollowNumberLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem5 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lbLevelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblDisplayFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem6 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem8 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem7 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.lBoxLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.multiLevelNumberingListFormLayoutControl)).BeginInit();
			this.multiLevelNumberingListFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtIndent.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFollowNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAligned.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingAlignment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDisplayFormat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lBoxLevelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberStyleLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStartAtLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDisplayFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFontLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberPositionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingAlignmentLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAlignedAtLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAlignedLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblTextPositionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblIndentAtLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtIndentLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFollowNumberWithLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFollowNumberLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbLevelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDisplayFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			this.SuspendLayout();
			this.lBoxLevel.Items.AddRange(new object[] {
			((object)(resources.GetObject("lBoxLevel.Items"))),
			((object)(resources.GetObject("lBoxLevel.Items1"))),
			((object)(resources.GetObject("lBoxLevel.Items2"))),
			((object)(resources.GetObject("lBoxLevel.Items3"))),
			((object)(resources.GetObject("lBoxLevel.Items4"))),
			((object)(resources.GetObject("lBoxLevel.Items5"))),
			((object)(resources.GetObject("lBoxLevel.Items6"))),
			((object)(resources.GetObject("lBoxLevel.Items7"))),
			((object)(resources.GetObject("lBoxLevel.Items8")))});
			resources.ApplyResources(this.lBoxLevel, "lBoxLevel");
			this.lBoxLevel.Name = "lBoxLevel";
			this.lBoxLevel.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.multiLevelNumberingListFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.multiLevelNumberingListFormLayoutControl, "multiLevelNumberingListFormLayoutControl");
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.btnCancel);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.btnOk);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblDisplayFormat);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtIndent);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lbLevel);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtFollowNumber);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblIndentAt);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblFollowNumberWith);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblTextPosition);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtAligned);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblAlignedAt);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtNumberingAlignment);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblNumberPosition);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.btnFont);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtStart);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtDisplayFormat);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblStartAt);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblNumberStyle);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.edtNumberFormat);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lBoxLevel);
			this.multiLevelNumberingListFormLayoutControl.Controls.Add(this.lblNumberFormat);
			this.multiLevelNumberingListFormLayoutControl.Name = "multiLevelNumberingListFormLayoutControl";
			this.multiLevelNumberingListFormLayoutControl.Root = this.Root;
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.btnOk.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
			this.lblDisplayFormat.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblDisplayFormat, "lblDisplayFormat");
			this.lblDisplayFormat.Name = "lblDisplayFormat";
			this.lblDisplayFormat.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.edtIndent, "edtIndent");
			this.edtIndent.Name = "edtIndent";
			this.edtIndent.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.edtIndent.Properties.IsValueInPercent = false;
			this.edtIndent.Properties.MaxValue = 6599;
			this.edtIndent.Properties.MinValue = -6599;
			this.edtIndent.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.lbLevel, "lbLevel");
			this.lbLevel.Name = "lbLevel";
			this.lbLevel.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.edtFollowNumber, "edtFollowNumber");
			this.edtFollowNumber.Name = "edtFollowNumber";
			this.edtFollowNumber.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFollowNumber.Properties.Buttons")))});
			this.edtFollowNumber.Properties.Items.AddRange(new object[] {
			((object)(resources.GetObject("edtFollowNumber.Properties.Items"))),
			((object)(resources.GetObject("edtFollowNumber.Properties.Items1"))),
			((object)(resources.GetObject("edtFollowNumber.Properties.Items2")))});
			this.edtFollowNumber.Properties.ShowNullValuePrompt = CYMENEX.XtraEditors.ShowNullValuePromptOptions.EmptyValue | CYMENEX.XtraEditors.ShowNullValuePromptOptions.EditorFocused;
			this.edtFollowNumber.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.edtFollowNumber.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblIndentAt.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblIndentAt, "lblIndentAt");
			this.lblIndentAt.Name = "lblIndentAt";
			this.lblIndentAt.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.lblFollowNumberWith, "lblFollowNumberWith");
			this.lblFollowNumberWith.Name = "lblFollowNumberWith";
			this.lblFollowNumberWith.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblTextPosition.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblTextPosition, "lblTextPosition");
			this.lblTextPosition.LineOrientation = CYMENEX.XtraEditors.LabelLineOrientation.Horizontal;
			this.lblTextPosition.LineVisible = true;
			this.lblTextPosition.Name = "lblTextPosition";
			this.lblTextPosition.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.edtAligned, "edtAligned");
			this.edtAligned.Name = "edtAligned";
			this.edtAligned.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.edtAligned.Properties.IsValueInPercent = false;
			this.edtAligned.Properties.MaxValue = 6600;
			this.edtAligned.Properties.MinValue = -6600;
			this.edtAligned.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblAlignedAt.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblAlignedAt, "lblAlignedAt");
			this.lblAlignedAt.Name = "lblAlignedAt";
			this.lblAlignedAt.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.edtNumberingAlignment, "edtNumberingAlignment");
			this.edtNumberingAlignment.Name = "edtNumberingAlignment";
			this.edtNumberingAlignment.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtNumberingAlignment.Properties.Buttons")))});
			this.edtNumberingAlignment.Properties.HasArabic = false;
			this.edtNumberingAlignment.Properties.HasDistribute = false;
			this.edtNumberingAlignment.Properties.HasThaiDistribute = false;
			this.edtNumberingAlignment.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblNumberPosition.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblNumberPosition, "lblNumberPosition");
			this.lblNumberPosition.LineVisible = true;
			this.lblNumberPosition.Name = "lblNumberPosition";
			this.lblNumberPosition.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.btnFont.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.btnFont, "btnFont");
			this.btnFont.Name = "btnFont";
			this.btnFont.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.btnFont.Click += new System.EventHandler(this.OnBtnFontClick);
			resources.ApplyResources(this.edtStart, "edtStart");
			this.edtStart.Name = "edtStart";
			this.edtStart.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.edtStart.Properties.EditFormat.FormatString = "0{0}";
			this.edtStart.Properties.EditFormat.FormatType = CYMENEX.Utils.FormatType.Numeric;
			this.edtStart.Properties.IsFloatValue = false;
			this.edtStart.Properties.MaskSettings.Set("mask", "0####");
			this.edtStart.Properties.MaxValue = new decimal(new int[] {
			1500,
			0,
			0,
			0});
			this.edtStart.StyleController = this.multiLevelNumberingListFormLayoutControl;
			resources.ApplyResources(this.edtDisplayFormat, "edtDisplayFormat");
			this.edtDisplayFormat.Name = "edtDisplayFormat";
			this.edtDisplayFormat.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtDisplayFormat.Properties.Buttons")))});
			this.edtDisplayFormat.Properties.LanguageService = null;
			this.edtDisplayFormat.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblStartAt.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblStartAt, "lblStartAt");
			this.lblStartAt.Name = "lblStartAt";
			this.lblStartAt.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.lblNumberStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblNumberStyle, "lblNumberStyle");
			this.lblNumberStyle.Name = "lblNumberStyle";
			this.lblNumberStyle.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.edtNumberFormat.ActiveViewType = CYMENEX.IxriVik.RichEditViewType.Simple;
			this.edtNumberFormat.LayoutUnit = CYMENEX.IxriVik.DocumentLayoutUnit.Pixel;
			resources.ApplyResources(this.edtNumberFormat, "edtNumberFormat");
			this.edtNumberFormat.Modified = true;
			this.edtNumberFormat.Name = "edtNumberFormat";
			this.edtNumberFormat.Options.Behavior.Drag = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtNumberFormat.Options.Behavior.Drop = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtNumberFormat.Options.Behavior.ShowPopupMenu = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtNumberFormat.Options.HorizontalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
			this.edtNumberFormat.Options.HorizontalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
			this.edtNumberFormat.Options.VerticalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
			this.edtNumberFormat.Options.VerticalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
			this.lblNumberFormat.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			resources.ApplyResources(this.lblNumberFormat, "lblNumberFormat");
			this.lblNumberFormat.LineVisible = true;
			this.lblNumberFormat.Name = "lblNumberFormat";
			this.lblNumberFormat.StyleController = this.multiLevelNumberingListFormLayoutControl;
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.lblNumberFormatLayoutControlItem,
			this.lBoxLevelLayoutControlItem,
			this.edtNumberFormatLayoutControlItem,
			this.lblNumberStyleLayoutControlItem,
			this.lblStartAtLayoutControlItem,
			this.emptySpaceItem1,
			this.edtDisplayFormatLayoutControlItem,
			this.edtStartLayoutControlItem,
			this.btnFontLayoutControlItem,
			this.emptySpaceItem2,
			this.lblNumberPositionLayoutControlItem,
			this.edtNumberingAlignmentLayoutControlItem,
			this.lblAlignedAtLayoutControlItem,
			this.edtAlignedLayoutControlItem,
			this.emptySpaceItem3,
			this.lblTextPositionLayoutControlItem,
			this.lblIndentAtLayoutControlItem,
			this.edtIndentLayoutControlItem,
			this.emptySpaceItem4,
			this.lblFollowNumberWithLayoutControlItem,
			this.edtFollowNumberLayoutControlItem,
			this.emptySpaceItem5,
			this.lbLevelLayoutControlItem,
			this.lblDisplayFormatLayoutControlItem,
			this.emptySpaceItem6,
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.emptySpaceItem8,
			this.emptySpaceItem7});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(324, 339);
			this.Root.TextVisible = false;
			this.lblNumberFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNumberFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNumberFormatLayoutControlItem.Control = this.lblNumberFormat;
			this.lblNumberFormatLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblNumberFormatLayoutControlItem.Name = "lblNumberFormatLayoutControlItem";
			this.lblNumberFormatLayoutControlItem.Size = new System.Drawing.Size(304, 17);
			this.lblNumberFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberFormatLayoutControlItem.TextVisible = false;
			this.lBoxLevelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lBoxLevelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lBoxLevelLayoutControlItem.Control = this.lBoxLevel;
			this.lBoxLevelLayoutControlItem.Location = new System.Drawing.Point(0, 34);
			this.lBoxLevelLayoutControlItem.Name = "lBoxLevelLayoutControlItem";
			this.lBoxLevelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lBoxLevelLayoutControlItem.Size = new System.Drawing.Size(64, 152);
			this.lBoxLevelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lBoxLevelLayoutControlItem.TextVisible = false;
			this.edtNumberFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtNumberFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtNumberFormatLayoutControlItem.Control = this.edtNumberFormat;
			this.edtNumberFormatLayoutControlItem.Location = new System.Drawing.Point(64, 34);
			this.edtNumberFormatLayoutControlItem.Name = "edtNumberFormatLayoutControlItem";
			this.edtNumberFormatLayoutControlItem.Size = new System.Drawing.Size(240, 29);
			this.edtNumberFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtNumberFormatLayoutControlItem.TextVisible = false;
			this.lblNumberStyleLayoutControlItem.Control = this.lblNumberStyle;
			this.lblNumberStyleLayoutControlItem.Location = new System.Drawing.Point(64, 73);
			this.lblNumberStyleLayoutControlItem.Name = "lblNumberStyleLayoutControlItem";
			this.lblNumberStyleLayoutControlItem.Size = new System.Drawing.Size(134, 17);
			this.lblNumberStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberStyleLayoutControlItem.TextVisible = false;
			this.lblStartAtLayoutControlItem.Control = this.lblStartAt;
			this.lblStartAtLayoutControlItem.Location = new System.Drawing.Point(222, 73);
			this.lblStartAtLayoutControlItem.Name = "lblStartAtLayoutControlItem";
			this.lblStartAtLayoutControlItem.Size = new System.Drawing.Size(82, 17);
			this.lblStartAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblStartAtLayoutControlItem.TextVisible = false;
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(198, 73);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(24, 41);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			this.edtDisplayFormatLayoutControlItem.Control = this.edtDisplayFormat;
			this.edtDisplayFormatLayoutControlItem.Location = new System.Drawing.Point(64, 90);
			this.edtDisplayFormatLayoutControlItem.Name = "edtDisplayFormatLayoutControlItem";
			this.edtDisplayFormatLayoutControlItem.Size = new System.Drawing.Size(134, 24);
			this.edtDisplayFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtDisplayFormatLayoutControlItem.TextVisible = false;
			this.edtStartLayoutControlItem.Control = this.edtStart;
			this.edtStartLayoutControlItem.Location = new System.Drawing.Point(222, 90);
			this.edtStartLayoutControlItem.Name = "edtStartLayoutControlItem";
			this.edtStartLayoutControlItem.Size = new System.Drawing.Size(82, 24);
			this.edtStartLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtStartLayoutControlItem.TextVisible = false;
			this.btnFontLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnFontLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnFontLayoutControlItem.Control = this.btnFont;
			this.btnFontLayoutControlItem.Location = new System.Drawing.Point(222, 159);
			this.btnFontLayoutControlItem.Name = "btnFontLayoutControlItem";
			this.btnFontLayoutControlItem.Size = new System.Drawing.Size(82, 27);
			this.btnFontLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnFontLayoutControlItem.TextVisible = false;
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(64, 159);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(158, 27);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNumberPositionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNumberPositionLayoutControlItem.Control = this.lblNumberPosition;
			this.lblNumberPositionLayoutControlItem.Location = new System.Drawing.Point(0, 186);
			this.lblNumberPositionLayoutControlItem.Name = "lblNumberPositionLayoutControlItem";
			this.lblNumberPositionLayoutControlItem.Size = new System.Drawing.Size(304, 17);
			this.lblNumberPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberPositionLayoutControlItem.TextVisible = false;
			this.edtNumberingAlignmentLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtNumberingAlignmentLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtNumberingAlignmentLayoutControlItem.Control = this.edtNumberingAlignment;
			this.edtNumberingAlignmentLayoutControlItem.Location = new System.Drawing.Point(0, 203);
			this.edtNumberingAlignmentLayoutControlItem.Name = "edtNumberingAlignmentLayoutControlItem";
			this.edtNumberingAlignmentLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.edtNumberingAlignmentLayoutControlItem.Size = new System.Drawing.Size(98, 24);
			this.edtNumberingAlignmentLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtNumberingAlignmentLayoutControlItem.TextVisible = false;
			this.lblAlignedAtLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblAlignedAtLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblAlignedAtLayoutControlItem.Control = this.lblAlignedAt;
			this.lblAlignedAtLayoutControlItem.Location = new System.Drawing.Point(166, 203);
			this.lblAlignedAtLayoutControlItem.Name = "lblAlignedAtLayoutControlItem";
			this.lblAlignedAtLayoutControlItem.Size = new System.Drawing.Size(56, 24);
			this.lblAlignedAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblAlignedAtLayoutControlItem.TextVisible = false;
			this.edtAlignedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtAlignedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtAlignedLayoutControlItem.Control = this.edtAligned;
			this.edtAlignedLayoutControlItem.Location = new System.Drawing.Point(222, 203);
			this.edtAlignedLayoutControlItem.Name = "edtAlignedLayoutControlItem";
			this.edtAlignedLayoutControlItem.Size = new System.Drawing.Size(82, 24);
			this.edtAlignedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtAlignedLayoutControlItem.TextVisible = false;
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(98, 203);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(68, 24);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			this.lblTextPositionLayoutControlItem.Control = this.lblTextPosition;
			this.lblTextPositionLayoutControlItem.Location = new System.Drawing.Point(0, 227);
			this.lblTextPositionLayoutControlItem.Name = "lblTextPositionLayoutControlItem";
			this.lblTextPositionLayoutControlItem.Size = new System.Drawing.Size(304, 17);
			this.lblTextPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblTextPositionLayoutControlItem.TextVisible = false;
			this.lblIndentAtLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblIndentAtLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblIndentAtLayoutControlItem.Control = this.lblIndentAt;
			this.lblIndentAtLayoutControlItem.Location = new System.Drawing.Point(169, 244);
			this.lblIndentAtLayoutControlItem.Name = "lblIndentAtLayoutControlItem";
			this.lblIndentAtLayoutControlItem.Size = new System.Drawing.Size(53, 24);
			this.lblIndentAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblIndentAtLayoutControlItem.TextVisible = false;
			this.edtIndentLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtIndentLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtIndentLayoutControlItem.Control = this.edtIndent;
			this.edtIndentLayoutControlItem.Location = new System.Drawing.Point(222, 244);
			this.edtIndentLayoutControlItem.Name = "edtIndentLayoutControlItem";
			this.edtIndentLayoutControlItem.Size = new System.Drawing.Size(82, 24);
			this.edtIndentLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtIndentLayoutControlItem.TextVisible = false;
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(0, 244);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(169, 24);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			this.lblFollowNumberWithLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblFollowNumberWithLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblFollowNumberWithLayoutControlItem.Control = this.lblFollowNumberWith;
			this.lblFollowNumberWithLayoutControlItem.Location = new System.Drawing.Point(69, 268);
			this.lblFollowNumberWithLayoutControlItem.Name = "lblFollowNumberWithLayoutControlItem";
			this.lblFollowNumberWithLayoutControlItem.Size = new System.Drawing.Size(103, 24);
			this.lblFollowNumberWithLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblFollowNumberWithLayoutControlItem.TextVisible = false;
			this.edtFollowNumberLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtFollowNumberLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtFollowNumberLayoutControlItem.Control = this.edtFollowNumber;
			this.edtFollowNumberLayoutControlItem.Location = new System.Drawing.Point(172, 268);
			this.edtFollowNumberLayoutControlItem.Name = "edtFollowNumberLayoutControlItem";
			this.edtFollowNumberLayoutControlItem.Size = new System.Drawing.Size(132, 24);
			this.edtFollowNumberLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtFollowNumberLayoutControlItem.TextVisible = false;
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(0, 268);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(69, 24);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			this.lbLevelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lbLevelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lbLevelLayoutControlItem.Control = this.lbLevel;
			this.lbLevelLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lbLevelLayoutControlItem.Name = "lbLevelLayoutControlItem";
			this.lbLevelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lbLevelLayoutControlItem.Size = new System.Drawing.Size(59, 17);
			this.lbLevelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lbLevelLayoutControlItem.TextVisible = false;
			this.lblDisplayFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblDisplayFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblDisplayFormatLayoutControlItem.Control = this.lblDisplayFormat;
			this.lblDisplayFormatLayoutControlItem.Location = new System.Drawing.Point(59, 17);
			this.lblDisplayFormatLayoutControlItem.Name = "lblDisplayFormatLayoutControlItem";
			this.lblDisplayFormatLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(8, 2, 2, 2);
			this.lblDisplayFormatLayoutControlItem.Size = new System.Drawing.Size(245, 17);
			this.lblDisplayFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblDisplayFormatLayoutControlItem.TextVisible = false;
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(64, 63);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(240, 10);
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(140, 292);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(82, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(222, 292);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(82, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			this.emptySpaceItem8.AllowHotTrack = false;
			this.emptySpaceItem8.Location = new System.Drawing.Point(0, 292);
			this.emptySpaceItem8.Name = "emptySpaceItem8";
			this.emptySpaceItem8.Size = new System.Drawing.Size(140, 27);
			this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(64, 114);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(240, 45);
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.multiLevelNumberingListFormLayoutControl);
			this.Name = "MultiLevelNumberingListForm";
			((System.ComponentModel.ISupportInitialize)(this.lBoxLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.multiLevelNumberingListFormLayoutControl)).EndInit();
			this.multiLevelNumberingListFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtIndent.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFollowNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAligned.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingAlignment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDisplayFormat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lBoxLevelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberStyleLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStartAtLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDisplayFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFontLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberPositionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingAlignmentLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAlignedAtLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAlignedLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblTextPositionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblIndentAtLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtIndentLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFollowNumberWithLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFollowNumberLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbLevelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDisplayFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		protected XtraEditors.ListBoxControl lBoxLevel;
		protected XtraEditors.LabelControl lbLevel;
		protected XtraEditors.LabelControl lblFollowNumberWith;
		protected XtraEditors.ComboBoxEdit edtFollowNumber;
		protected XtraEditors.LabelControl lblDisplayFormat;
		protected XtraEditors.LabelControl lblNumberFormat;
		LayoutControl multiLevelNumberingListFormLayoutControl;
		protected XtraEditors.SimpleButton btnCancel;
		protected XtraEditors.SimpleButton btnOk;
		protected XtraEditors.SimpleButton btnFont;
		protected XtraEditors.SpinEdit edtStart;
		protected IxriVik.Forms.Design.DisplayFormatEdit edtDisplayFormat;
		protected RichTextIndentEdit edtIndent;
		protected XtraEditors.LabelControl lblStartAt;
		protected XtraEditors.LabelControl lblIndentAt;
		protected XtraEditors.LabelControl lblNumberStyle;
		protected XtraEditors.LabelControl lblTextPosition;
		protected RichTextIndentEdit edtAligned;
		protected XtraEditors.LabelControl lblAlignedAt;
		protected NumberingAlignmentEdit edtNumberingAlignment;
		protected XtraEditors.LabelControl lblNumberPosition;
		protected internal SimpleRichEditControl edtNumberFormat;
		LayoutControlGroup Root;
		LayoutControlItem lblNumberFormatLayoutControlItem;
		LayoutControlItem lBoxLevelLayoutControlItem;
		LayoutControlItem edtNumberFormatLayoutControlItem;
		LayoutControlItem lblNumberStyleLayoutControlItem;
		LayoutControlItem lblStartAtLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem1;
		LayoutControlItem edtDisplayFormatLayoutControlItem;
		LayoutControlItem edtStartLayoutControlItem;
		LayoutControlItem btnFontLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem2;
		LayoutControlItem lblNumberPositionLayoutControlItem;
		LayoutControlItem edtNumberingAlignmentLayoutControlItem;
		LayoutControlItem lblAlignedAtLayoutControlItem;
		LayoutControlItem edtAlignedLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem3;
		LayoutControlItem lblTextPositionLayoutControlItem;
		LayoutControlItem lblIndentAtLayoutControlItem;
		LayoutControlItem edtIndentLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem4;
		LayoutControlItem lblFollowNumberWithLayoutControlItem;
		LayoutControlItem edtFollowNumberLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem5;
		LayoutControlItem lbLevelLayoutControlItem;
		LayoutControlItem lblDisplayFormatLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem6;
		LayoutControlItem btnOkLayoutControlItem;
		LayoutControlItem btnCancelLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem8;
		XtraLayout.EmptySpaceItem emptySpaceItem7;
	}
}
