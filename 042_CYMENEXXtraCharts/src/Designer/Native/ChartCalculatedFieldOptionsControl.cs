/*
 * Builds a designer options panel for editing a calculated field's display name, field type, data
 * member and expression. InitializeComponent lays out four label-and-editor rows under a "GENERAL"
 * title. It then registers four property links, each pairing an editor and its label with a named
 * property of the bound model; only the expression link also names an adapter type. The field type
 * combo offers twelve enum entries, starting at None, and typed text is disabled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.XtraCharts.Designer.Native
{
	[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ModelBinding(typeof(ChartCalculatedFieldModel))]
	[ToolboxItem(false)]
	public class ChartCalculatedFieldOptionsControl : ElementsOptionsControlBase
	{
		private IContainer components;
		private UIOptionsBuilder uiOptionsBuilder1;
		private LayoutControl layoutControl1;
		private TitleElement titleElement1;
		private LabelControl labelControl1;
		private TextEdit textEdit1;
		private LabelControl labelControl2;
		private ComboBoxEdit comboBoxEdit1;
		private LabelControl labelControl3;
		private TextEdit textEdit2;
		private LabelControl labelControl4;
		private ChartCalculatedFieldExpressionEditorControl chartCalculatedFieldExpressionEditorControl1;
		private LayoutControlGroup layoutControlGroup1;
		/// <summary>
		/// Holds the title, separator and the four rows; the root group places it above a trailing
		/// empty space item.
		/// </summary>
		private LayoutControlGroup GeneralGroup;
		private LayoutControlItem layoutControlItem1;
		private SimpleSeparator simpleSeparator1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem9;
		private EmptySpaceItem emptySpaceItem1;

		public ChartCalculatedFieldOptionsControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Setup is bracketed by BeginInit/EndInit and suspend/resume layout, so the settings are
		/// applied together once initialization ends.
		/// </summary>
		private void InitializeComponent()
		{
			EnumElementPresentation noneTypePresentation = new EnumElementPresentation();
			EnumElementPresentation stringTypePresentation = new EnumElementPresentation();
			EnumElementPresentation dateTimeTypePresentation = new EnumElementPresentation();
			EnumElementPresentation timeSpanTypePresentation = new EnumElementPresentation();
			EnumElementPresentation byteTypePresentation = new EnumElementPresentation();
			EnumElementPresentation int16TypePresentation = new EnumElementPresentation();
			EnumElementPresentation int32TypePresentation = new EnumElementPresentation();
			EnumElementPresentation floatTypePresentation = new EnumElementPresentation();
			EnumElementPresentation doubleTypePresentation = new EnumElementPresentation();
			EnumElementPresentation decimalTypePresentation = new EnumElementPresentation();
			EnumElementPresentation booleanTypePresentation = new EnumElementPresentation();
			EnumElementPresentation guidTypePresentation = new EnumElementPresentation();
			PropertyLink displayNameLink = new PropertyLink();
			PropertyLink fieldTypeLink = new PropertyLink();
			PropertyLink dataMemberLink = new PropertyLink();
			PropertyLink expressionLink = new PropertyLink();
			this.uiOptionsBuilder1 = new UIOptionsBuilder();
			this.layoutControl1 = new LayoutControl();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.GeneralGroup = new LayoutControlGroup();
			this.titleElement1 = new TitleElement();
			this.layoutControlItem1 = new LayoutControlItem();
			this.simpleSeparator1 = new SimpleSeparator();
			this.textEdit1 = new TextEdit();
			this.labelControl1 = new LabelControl();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem3 = new LayoutControlItem();
			this.comboBoxEdit1 = new ComboBoxEdit();
			this.labelControl2 = new LabelControl();
			this.layoutControlItem4 = new LayoutControlItem();
			this.layoutControlItem5 = new LayoutControlItem();
			this.textEdit2 = new TextEdit();
			this.labelControl3 = new LabelControl();
			this.layoutControlItem6 = new LayoutControlItem();
			this.layoutControlItem7 = new LayoutControlItem();
			this.chartCalculatedFieldExpressionEditorControl1 = new ChartCalculatedFieldExpressionEditorControl();
			this.labelControl4 = new LabelControl();
			this.layoutControlItem8 = new LayoutControlItem();
			this.layoutControlItem9 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			((ISupportInitialize)this.uiOptionsBuilder1).BeginInit();
			((ISupportInitialize)this.layoutControl1).BeginInit();
			this.layoutControl1.SuspendLayout();
			((ISupportInitialize)this.layoutControlGroup1).BeginInit();
			((ISupportInitialize)this.GeneralGroup).BeginInit();
			((ISupportInitialize)this.layoutControlItem1).BeginInit();
			((ISupportInitialize)this.simpleSeparator1).BeginInit();
			((ISupportInitialize)this.textEdit1.Properties).BeginInit();
			((ISupportInitialize)this.layoutControlItem2).BeginInit();
			((ISupportInitialize)this.layoutControlItem3).BeginInit();
			((ISupportInitialize)this.comboBoxEdit1.Properties).BeginInit();
			((ISupportInitialize)this.layoutControlItem4).BeginInit();
			((ISupportInitialize)this.layoutControlItem5).BeginInit();
			((ISupportInitialize)this.textEdit2.Properties).BeginInit();
			((ISupportInitialize)this.layoutControlItem6).BeginInit();
			((ISupportInitialize)this.layoutControlItem7).BeginInit();
			((ISupportInitialize)this.chartCalculatedFieldExpressionEditorControl1.Properties).BeginInit();
			((ISupportInitialize)this.layoutControlItem8).BeginInit();
			((ISupportInitialize)this.layoutControlItem9).BeginInit();
			((ISupportInitialize)this.emptySpaceItem1).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.titleElement1);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.textEdit1);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Controls.Add(this.comboBoxEdit1);
			this.layoutControl1.Controls.Add(this.labelControl3);
			this.layoutControl1.Controls.Add(this.textEdit2);
			this.layoutControl1.Controls.Add(this.labelControl4);
			this.layoutControl1.Controls.Add(this.chartCalculatedFieldExpressionEditorControl1);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(300, 164);
			this.layoutControl1.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.GeneralGroup, this.emptySpaceItem1 });
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(300, 164);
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
				this.layoutControlItem9 });
			this.GeneralGroup.Location = new Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new Size(300, 141);
			// 
			// titleElement1
			// 
			this.titleElement1.AllowHtmlString = true;
			this.titleElement1.Appearance.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.titleElement1.Appearance.Options.UseFont = true;
			this.titleElement1.Location = new Point(12, 12);
			this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement1.Name = "titleElement1";
			this.titleElement1.Size = new Size(286, 13);
			this.titleElement1.StyleController = this.layoutControl1;
			this.titleElement1.TabIndex = 4;
			this.titleElement1.Text = "GENERAL";
			this.titleElement1.Title = "GENERAL";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.titleElement1;
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.MaxSize = new Size(0, 27);
			this.layoutControlItem1.MinSize = new Size(40, 27);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
			this.layoutControlItem1.Size = new Size(300, 27);
			this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new Point(0, 27);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new Size(300, 10);
			this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// textEdit1
			// 
			this.textEdit1.Location = new Point(152, 40);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new Size(136, 20);
			this.textEdit1.StyleController = this.layoutControl1;
			this.textEdit1.TabIndex = 6;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = LabelAutoSizeMode.None;
			this.labelControl1.Location = new Point(12, 40);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Display Name:";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl1;
			this.layoutControlItem2.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem2.FillControlToClientArea = false;
			this.layoutControlItem2.Location = new Point(0, 37);
			this.layoutControlItem2.MaxSize = new Size(150, 0);
			this.layoutControlItem2.MinSize = new Size(150, 1);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem2.Size = new Size(150, 26);
			this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.textEdit1;
			this.layoutControlItem3.Location = new Point(150, 37);
			this.layoutControlItem3.MaxSize = new Size(0, 26);
			this.layoutControlItem3.MinSize = new Size(75, 26);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem3.Size = new Size(150, 26);
			this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// comboBoxEdit1
			// 
			noneTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			noneTypePresentation.Name = "None";
			noneTypePresentation.Value = ChartCalculatedFieldType.None;
			this.comboBoxEdit1.EditValue = noneTypePresentation;
			this.comboBoxEdit1.Location = new Point(152, 66);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			stringTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			stringTypePresentation.Name = "String";
			stringTypePresentation.Value = ChartCalculatedFieldType.String;
			dateTimeTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			dateTimeTypePresentation.Name = "DateTime";
			dateTimeTypePresentation.Value = ChartCalculatedFieldType.DateTime;
			timeSpanTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			timeSpanTypePresentation.Name = "TimeSpan";
			timeSpanTypePresentation.Value = ChartCalculatedFieldType.TimeSpan;
			byteTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			byteTypePresentation.Name = "Byte";
			byteTypePresentation.Value = ChartCalculatedFieldType.Byte;
			int16TypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			int16TypePresentation.Name = "Int16";
			int16TypePresentation.Value = ChartCalculatedFieldType.Int16;
			int32TypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			int32TypePresentation.Name = "Int32";
			int32TypePresentation.Value = ChartCalculatedFieldType.Int32;
			floatTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			floatTypePresentation.Name = "Float";
			floatTypePresentation.Value = ChartCalculatedFieldType.Float;
			doubleTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			doubleTypePresentation.Name = "Double";
			doubleTypePresentation.Value = ChartCalculatedFieldType.Double;
			decimalTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			decimalTypePresentation.Name = "Decimal";
			decimalTypePresentation.Value = ChartCalculatedFieldType.Decimal;
			booleanTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			booleanTypePresentation.Name = "Boolean";
			booleanTypePresentation.Value = ChartCalculatedFieldType.Boolean;
			guidTypePresentation.EnumType = typeof(ChartCalculatedFieldType);
			guidTypePresentation.Name = "Guid";
			guidTypePresentation.Value = ChartCalculatedFieldType.Guid;
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
				noneTypePresentation,
				stringTypePresentation,
				dateTimeTypePresentation,
				timeSpanTypePresentation,
				byteTypePresentation,
				int16TypePresentation,
				int32TypePresentation,
				floatTypePresentation,
				doubleTypePresentation,
				decimalTypePresentation,
				booleanTypePresentation,
				guidTypePresentation });
			this.comboBoxEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 8;
			this.comboBoxEdit1.Tag = "FieldType";
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = LabelAutoSizeMode.None;
			this.labelControl2.Location = new Point(12, 66);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Field Type:";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.labelControl2;
			this.layoutControlItem4.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem4.FillControlToClientArea = false;
			this.layoutControlItem4.Location = new Point(0, 63);
			this.layoutControlItem4.MaxSize = new Size(150, 0);
			this.layoutControlItem4.MinSize = new Size(150, 1);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem4.Size = new Size(150, 26);
			this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.comboBoxEdit1;
			this.layoutControlItem5.Location = new Point(150, 63);
			this.layoutControlItem5.MaxSize = new Size(0, 26);
			this.layoutControlItem5.MinSize = new Size(75, 26);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem5.Size = new Size(150, 26);
			this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// textEdit2
			// 
			this.textEdit2.Location = new Point(152, 92);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Size = new Size(136, 20);
			this.textEdit2.StyleController = this.layoutControl1;
			this.textEdit2.TabIndex = 10;
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = LabelAutoSizeMode.None;
			this.labelControl3.Location = new Point(12, 92);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 9;
			this.labelControl3.Text = "Data Member:";
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.labelControl3;
			this.layoutControlItem6.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem6.FillControlToClientArea = false;
			this.layoutControlItem6.Location = new Point(0, 89);
			this.layoutControlItem6.MaxSize = new Size(150, 0);
			this.layoutControlItem6.MinSize = new Size(150, 1);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem6.Size = new Size(150, 26);
			this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.textEdit2;
			this.layoutControlItem7.Location = new Point(150, 89);
			this.layoutControlItem7.MaxSize = new Size(0, 26);
			this.layoutControlItem7.MinSize = new Size(75, 26);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem7.Size = new Size(150, 26);
			this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// chartCalculatedFieldExpressionEditorControl1
			// 
			this.chartCalculatedFieldExpressionEditorControl1.EditValue = "";
			this.chartCalculatedFieldExpressionEditorControl1.Location = new Point(152, 118);
			this.chartCalculatedFieldExpressionEditorControl1.Margin = new System.Windows.Forms.Padding(0);
			this.chartCalculatedFieldExpressionEditorControl1.Name = "chartCalculatedFieldExpressionEditorControl1";
			this.chartCalculatedFieldExpressionEditorControl1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
			this.chartCalculatedFieldExpressionEditorControl1.Size = new Size(136, 20);
			this.chartCalculatedFieldExpressionEditorControl1.StyleController = this.layoutControl1;
			this.chartCalculatedFieldExpressionEditorControl1.TabIndex = 12;
			this.chartCalculatedFieldExpressionEditorControl1.Value = "";
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = LabelAutoSizeMode.None;
			this.labelControl4.Location = new Point(12, 118);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 11;
			this.labelControl4.Text = "Expression:";
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.labelControl4;
			this.layoutControlItem8.ControlAlignment = ContentAlignment.MiddleRight;
			this.layoutControlItem8.FillControlToClientArea = false;
			this.layoutControlItem8.Location = new Point(0, 115);
			this.layoutControlItem8.MaxSize = new Size(150, 0);
			this.layoutControlItem8.MinSize = new Size(150, 1);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem8.Size = new Size(150, 26);
			this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem8.TextSize = new Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.chartCalculatedFieldExpressionEditorControl1;
			this.layoutControlItem9.Location = new Point(150, 115);
			this.layoutControlItem9.MaxSize = new Size(0, 26);
			this.layoutControlItem9.MinSize = new Size(75, 26);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem9.Size = new Size(150, 26);
			this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem9.TextSize = new Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 141);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(300, 23);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// ChartCalculatedFieldOptionsControl
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "ChartCalculatedFieldOptionsControl";
			displayNameLink.Editor = this.textEdit1;
			displayNameLink.PropertyName = "DisplayName";
			displayNameLink.PropertyType = typeof(string);
			displayNameLink.TitleControl = this.labelControl1;
			fieldTypeLink.Editor = this.comboBoxEdit1;
			fieldTypeLink.PropertyName = "FieldType";
			fieldTypeLink.PropertyType = typeof(ChartCalculatedFieldType);
			fieldTypeLink.TitleControl = this.labelControl2;
			dataMemberLink.Editor = this.textEdit2;
			dataMemberLink.PropertyName = "DataMember";
			dataMemberLink.PropertyType = typeof(string);
			dataMemberLink.TitleControl = this.labelControl3;
			expressionLink.AdapterType = typeof(ChartCalculatedFieldExpressionEditorControlAdapter);
			expressionLink.Editor = this.chartCalculatedFieldExpressionEditorControl1;
			expressionLink.PropertyName = "Expression";
			expressionLink.PropertyType = typeof(string);
			expressionLink.TitleControl = this.labelControl4;
			this.PropertyLinks.Add(displayNameLink);
			this.PropertyLinks.Add(fieldTypeLink);
			this.PropertyLinks.Add(dataMemberLink);
			this.PropertyLinks.Add(expressionLink);
			this.Size = new Size(300, 164);
			this.Titles.Add(this.titleElement1);
			((ISupportInitialize)this.uiOptionsBuilder1).EndInit();
			((ISupportInitialize)this.layoutControl1).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((ISupportInitialize)this.layoutControlGroup1).EndInit();
			((ISupportInitialize)this.GeneralGroup).EndInit();
			((ISupportInitialize)this.layoutControlItem1).EndInit();
			((ISupportInitialize)this.simpleSeparator1).EndInit();
			((ISupportInitialize)this.textEdit1.Properties).EndInit();
			((ISupportInitialize)this.layoutControlItem2).EndInit();
			((ISupportInitialize)this.layoutControlItem3).EndInit();
			((ISupportInitialize)this.comboBoxEdit1.Properties).EndInit();
			((ISupportInitialize)this.layoutControlItem4).EndInit();
			((ISupportInitialize)this.layoutControlItem5).EndInit();
			((ISupportInitialize)this.textEdit2.Properties).EndInit();
			((ISupportInitialize)this.layoutControlItem6).EndInit();
			((ISupportInitialize)this.layoutControlItem7).EndInit();
			((ISupportInitialize)this.chartCalculatedFieldExpressionEditorControl1.Properties).EndInit();
			((ISupportInitialize)this.layoutControlItem8).EndInit();
			((ISupportInitialize)this.layoutControlItem9).EndInit();
			((ISupportInitialize)this.emptySpaceItem1).EndInit();
			this.ResumeLayout(false);
		}
	}
}
