/*
 * Builds a designer options panel with four label-and-editor rows for a pie view's height-to-width
 * ratio, minimum allowed size percentage, rotation and sweep direction. InitializeComponent places
 * the rows in a layout control. It then registers one PropertyLink per row in the inherited
 * PropertyLinks collection, pairing each editor and label with a property name and type.
 */
namespace CYMENEX.XtraCharts.Designer.Native{
	using System;
	using CYMENEX.XtraEditors;
	using System.Drawing;
	using CYMENEX.Utils;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using CYMENEX.XtraLayout;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Repository;



	[ModelBinding(typeof(PieSeriesViewModel))]
	[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ToolboxItem(false)]
	public class PieSeriesViewOptionsControl : ElementsOptionsControlBase {
		private IContainer components;
		private UIOptionsBuilder uiOptionsBuilder1;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlGroup GeneralGroup;
		private TitleElement titleElement1;
		private LayoutControlItem layoutControlItem1;
		private SimpleSeparator simpleSeparator1;
		private LabelControl labelControl1;
		private SpinEdit spinEdit1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private SpinEdit spinEdit2;
		private LabelControl labelControl2;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private SpinEdit spinEdit3;
		private LabelControl labelControl3;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private ComboBoxEdit comboBoxEdit1;
		private LabelControl labelControl4;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem9;
		private EmptySpaceItem emptySpaceItem1;

		public PieSeriesViewOptionsControl() {
			InitializeComponent();
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every component enters BeginInit and layout is suspended before any property is set,
		/// then all are ended and resumed at the close. The two decimal spin edits step by
		/// decimal(1,0,0,65536), which has scale 1, so each click moves the value by 0.1. The
		/// rotation editor accepts only integers.
		/// </summary>
		private void InitializeComponent() {
			var serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
			var serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
			var serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
			var enumElementPresentation1 = new EnumElementPresentation();
			var enumElementPresentation2 = new EnumElementPresentation();
			var propertyLink1 = new PropertyLink();
			var propertyLink2 = new PropertyLink();
			var propertyLink3 = new PropertyLink();
			var propertyLink4 = new PropertyLink();
			this.uiOptionsBuilder1 = new UIOptionsBuilder();
			this.layoutControl1 = new LayoutControl();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.GeneralGroup = new LayoutControlGroup();
			this.titleElement1 = new TitleElement();
			this.layoutControlItem1 = new LayoutControlItem();
			this.simpleSeparator1 = new SimpleSeparator();
			this.spinEdit1 = new SpinEdit();
			this.labelControl1 = new LabelControl();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem3 = new LayoutControlItem();
			this.spinEdit2 = new SpinEdit();
			this.labelControl2 = new LabelControl();
			this.layoutControlItem4 = new LayoutControlItem();
			this.layoutControlItem5 = new LayoutControlItem();
			this.spinEdit3 = new SpinEdit();
			this.labelControl3 = new LabelControl();
			this.layoutControlItem6 = new LayoutControlItem();
			this.layoutControlItem7 = new LayoutControlItem();
			this.comboBoxEdit1 = new ComboBoxEdit();
			this.labelControl4 = new LabelControl();
			this.layoutControlItem8 = new LayoutControlItem();
			this.layoutControlItem9 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.titleElement1);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.spinEdit1);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Controls.Add(this.spinEdit2);
			this.layoutControl1.Controls.Add(this.labelControl3);
			this.layoutControl1.Controls.Add(this.spinEdit3);
			this.layoutControl1.Controls.Add(this.labelControl4);
			this.layoutControl1.Controls.Add(this.comboBoxEdit1);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(300, 173);
			this.layoutControl1.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.GeneralGroup,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(300, 173);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// GeneralGroup
			// 
			this.GeneralGroup.GroupBordersVisible = false;
			this.GeneralGroup.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9});
			this.GeneralGroup.Location = new Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new Size(300, 154);
			// 
			// titleElement1
			// 
			this.titleElement1.AllowHtmlString = true;
			this.titleElement1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titleElement1.Appearance.Options.UseFont = true;
			this.titleElement1.Location = new Point(12, 24);
			this.titleElement1.Margin = new Padding(0);
			this.titleElement1.Name = "titleElement1";
			this.titleElement1.Prefix = "VIEW: ";
			this.titleElement1.Size = new Size(286, 13);
			this.titleElement1.StyleController = this.layoutControl1;
			this.titleElement1.TabIndex = 4;
			this.titleElement1.Text = "VIEW: GENERAL";
			this.titleElement1.Title = "GENERAL";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.titleElement1;
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.MaxSize = new Size(0, 39);
			this.layoutControlItem1.MinSize = new Size(40, 39);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem1.Size = new Size(300, 39);
			this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new Point(0, 39);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new Size(300, 11);
			this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit1.Location = new Point(152, 53);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEdit1.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.spinEdit1.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "0", -1, true, true, false, ImageLocation.MiddleCenter, ((Image)(null)), new KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, false)});
			this.spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.spinEdit1.Size = new Size(136, 20);
			this.spinEdit1.StyleController = this.layoutControl1;
			this.spinEdit1.TabIndex = 6;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl1.Location = new Point(12, 53);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Height To Width Ratio:";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl1;
			this.layoutControlItem2.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem2.FillControlToClientArea = false;
			this.layoutControlItem2.Location = new Point(0, 50);
			this.layoutControlItem2.MaxSize = new Size(150, 0);
			this.layoutControlItem2.MinSize = new Size(150, 1);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem2.Size = new Size(150, 26);
			this.layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.spinEdit1;
			this.layoutControlItem3.Location = new Point(150, 50);
			this.layoutControlItem3.MaxSize = new Size(0, 26);
			this.layoutControlItem3.MinSize = new Size(75, 26);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem3.Size = new Size(150, 26);
			this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit2.Location = new Point(152, 79);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEdit2.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.spinEdit2.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "0", -1, true, true, false, ImageLocation.MiddleCenter, ((Image)(null)), new KeyShortcut(Keys.None), serializableAppearanceObject2, "", null, null, false)});
			this.spinEdit2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.spinEdit2.Size = new Size(136, 20);
			this.spinEdit2.StyleController = this.layoutControl1;
			this.spinEdit2.TabIndex = 8;
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl2.Location = new Point(12, 79);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Min Allowed Size Percentage:";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.labelControl2;
			this.layoutControlItem4.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem4.FillControlToClientArea = false;
			this.layoutControlItem4.Location = new Point(0, 76);
			this.layoutControlItem4.MaxSize = new Size(150, 0);
			this.layoutControlItem4.MinSize = new Size(150, 1);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem4.Size = new Size(150, 26);
			this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.spinEdit2;
			this.layoutControlItem5.Location = new Point(150, 76);
			this.layoutControlItem5.MaxSize = new Size(0, 26);
			this.layoutControlItem5.MinSize = new Size(75, 26);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem5.Size = new Size(150, 26);
			this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// spinEdit3
			// 
			this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit3.Location = new Point(152, 105);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "0", -1, true, true, false, ImageLocation.MiddleCenter, ((Image)(null)), new KeyShortcut(Keys.None), serializableAppearanceObject3, "", null, null, false)});
			this.spinEdit3.Properties.IsFloatValue = false;
			this.spinEdit3.Properties.Mask.EditMask = "N00";
			this.spinEdit3.Size = new Size(136, 20);
			this.spinEdit3.StyleController = this.layoutControl1;
			this.spinEdit3.TabIndex = 10;
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl3.Location = new Point(12, 105);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 9;
			this.labelControl3.Text = "Rotation:";
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.labelControl3;
			this.layoutControlItem6.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem6.FillControlToClientArea = false;
			this.layoutControlItem6.Location = new Point(0, 102);
			this.layoutControlItem6.MaxSize = new Size(150, 0);
			this.layoutControlItem6.MinSize = new Size(150, 1);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem6.Size = new Size(150, 26);
			this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.spinEdit3;
			this.layoutControlItem7.Location = new Point(150, 102);
			this.layoutControlItem7.MaxSize = new Size(0, 26);
			this.layoutControlItem7.MinSize = new Size(75, 26);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem7.Size = new Size(150, 26);
			this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// comboBoxEdit1
			// 
			enumElementPresentation1.EnumType = typeof(PieSweepDirection);
			enumElementPresentation1.Name = "Counterclockwise";
			enumElementPresentation1.Value = PieSweepDirection.Counterclockwise;
			this.comboBoxEdit1.EditValue = enumElementPresentation1;
			this.comboBoxEdit1.Location = new Point(152, 131);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.DropDown)});
			enumElementPresentation2.EnumType = typeof(PieSweepDirection);
			enumElementPresentation2.Name = "Clockwise";
			enumElementPresentation2.Value = PieSweepDirection.Clockwise;
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2});
			this.comboBoxEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 12;
			this.comboBoxEdit1.Tag = "SweepDirection";
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl4.Location = new Point(12, 131);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 11;
			this.labelControl4.Text = "Sweep Direction:";
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.labelControl4;
			this.layoutControlItem8.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem8.FillControlToClientArea = false;
			this.layoutControlItem8.Location = new Point(0, 128);
			this.layoutControlItem8.MaxSize = new Size(150, 0);
			this.layoutControlItem8.MinSize = new Size(150, 1);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem8.Size = new Size(150, 26);
			this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem8.TextSize = new Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.comboBoxEdit1;
			this.layoutControlItem9.Location = new Point(150, 128);
			this.layoutControlItem9.MaxSize = new Size(0, 26);
			this.layoutControlItem9.MinSize = new Size(75, 26);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem9.Size = new Size(150, 26);
			this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem9.TextSize = new Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 154);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(300, 19);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// PieSeriesViewOptionsControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "PieSeriesViewOptionsControl";
			propertyLink1.Editor = this.spinEdit1;
			propertyLink1.PropertyName = "HeightToWidthRatio";
			propertyLink1.PropertyType = typeof(double);
			propertyLink1.TitleControl = this.labelControl1;
			propertyLink2.Editor = this.spinEdit2;
			propertyLink2.PropertyName = "MinAllowedSizePercentage";
			propertyLink2.PropertyType = typeof(double);
			propertyLink2.TitleControl = this.labelControl2;
			propertyLink3.Editor = this.spinEdit3;
			propertyLink3.PropertyName = "Rotation";
			propertyLink3.PropertyType = typeof(int);
			propertyLink3.TitleControl = this.labelControl3;
			propertyLink4.Editor = this.comboBoxEdit1;
			propertyLink4.PropertyName = "SweepDirection";
			propertyLink4.PropertyType = typeof(PieSweepDirection);
			propertyLink4.TitleControl = this.labelControl4;
			this.PropertyLinks.Add(propertyLink1);
			this.PropertyLinks.Add(propertyLink2);
			this.PropertyLinks.Add(propertyLink3);
			this.PropertyLinks.Add(propertyLink4);
			this.Size = new Size(300, 173);
			this.Titles.Add(this.titleElement1);
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
