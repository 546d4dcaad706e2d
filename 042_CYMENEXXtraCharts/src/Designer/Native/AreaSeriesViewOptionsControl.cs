/*
 * Builds a designer panel that edits an area series view model. Label and editor pairs are laid
 * out in four titled sections: general, layout, appearance and marker options. InitializeComponent
 * registers ten property links, and each link ties one editor and its label to a model property,
 * either by name or by a path such as MarkerOptions/Size. The constructor then makes the three
 * marker sub-options depend on the MarkerVisibility value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.Utils;
using System.Linq.Expressions;
using System.Dynamic;
using CYMENEX.Utils.UI;

namespace CYMENEX.XtraCharts.Designer.Native {
	/// <summary>
	/// ModelBinding names AreaSeriesViewBaseModel as the model type that this panel edits.
	/// </summary>
	[
	ToolboxItem(false),
	DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral"),
	ModelBinding(typeof(AreaSeriesViewBaseModel))
	]
	public class AreaSeriesViewOptionsControl : ElementsOptionsControlBase {
		public AreaSeriesViewOptionsControl() {
			InitializeComponent();
			// The predicate returns true only for DefaultBoolean.True, so both Default and False
			// return false. The dotted name "MarkerOptions.Color" matches the link path
			// {"MarkerOptions","Color"}.
			AddDependence<DefaultBoolean>("MarkerVisibility", "MarkerOptions.Color", visibility => visibility == DefaultBoolean.True);
			AddDependence<DefaultBoolean>("MarkerVisibility", "MarkerOptions.Kind", visibility => visibility == DefaultBoolean.True);
			AddDependence<DefaultBoolean>("MarkerVisibility", "MarkerOptions.Size", visibility => visibility == DefaultBoolean.True);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// When disposing is false, such as on the finalizer path, only the base class cleanup
			// runs.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
			EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation5 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation6 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation7 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation8 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation9 = new EnumElementPresentation();
			EnumElementPresentation enumElementPresentation10 = new EnumElementPresentation();
			PropertyLink propertyLink1 = new PropertyLink();
			PropertyLink propertyLink2 = new PropertyLink();
			PropertyLink propertyLink3 = new PropertyLink();
			PropertyLink propertyLink4 = new PropertyLink();
			PropertyLink propertyLink5 = new PropertyLink();
			PropertyLink propertyLink6 = new PropertyLink();
			PropertyLink propertyLink7 = new PropertyLink();
			PropertyLink propertyLink8 = new PropertyLink();
			PropertyLink propertyLink9 = new PropertyLink();
			PropertyLink propertyLink10 = new PropertyLink();
			this.uiOptionsBuilder1 = new UIOptionsBuilder();
			this.layoutControl1 = new LayoutControl();
			this.comboBoxEdit1 = new ComboBoxEdit();
			this.labelControl10 = new LabelControl();
			this.spinEdit2 = new SpinEdit();
			this.labelControl9 = new LabelControl();
			this.colorPickEdit2 = new ColorPickEdit();
			this.labelControl8 = new LabelControl();
			this.checkEdit2 = new CheckEdit();
			this.labelControl7 = new LabelControl();
			this.titleElement4 = new TitleElement();
			this.spinEdit1 = new SpinEdit();
			this.labelControl6 = new LabelControl();
			this.colorPickEdit1 = new ColorPickEdit();
			this.labelControl5 = new LabelControl();
			this.titleElement3 = new TitleElement();
			this.axisControl2 = new AxisControl();
			this.labelControl4 = new LabelControl();
			this.axisControl1 = new AxisControl();
			this.labelControl3 = new LabelControl();
			this.paneControl1 = new PaneControl();
			this.labelControl2 = new LabelControl();
			this.titleElement2 = new TitleElement();
			this.checkEdit1 = new CheckEdit();
			this.labelControl1 = new LabelControl();
			this.titleElement1 = new TitleElement();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.GeneralGroup = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.simpleSeparator1 = new SimpleSeparator();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem3 = new LayoutControlItem();
			this.LayoutGroup = new LayoutControlGroup();
			this.layoutControlItem4 = new LayoutControlItem();
			this.simpleSeparator2 = new SimpleSeparator();
			this.layoutControlItem5 = new LayoutControlItem();
			this.layoutControlItem6 = new LayoutControlItem();
			this.layoutControlItem7 = new LayoutControlItem();
			this.layoutControlItem8 = new LayoutControlItem();
			this.layoutControlItem9 = new LayoutControlItem();
			this.layoutControlItem10 = new LayoutControlItem();
			this.AppearanceGroup = new LayoutControlGroup();
			this.layoutControlItem11 = new LayoutControlItem();
			this.simpleSeparator3 = new SimpleSeparator();
			this.layoutControlItem12 = new LayoutControlItem();
			this.layoutControlItem13 = new LayoutControlItem();
			this.layoutControlItem14 = new LayoutControlItem();
			this.layoutControlItem15 = new LayoutControlItem();
			this.layoutControlGroup2 = new LayoutControlGroup();
			this.layoutControlItem16 = new LayoutControlItem();
			this.simpleSeparator4 = new SimpleSeparator();
			this.layoutControlItem17 = new LayoutControlItem();
			this.layoutControlItem18 = new LayoutControlItem();
			this.layoutControlItem19 = new LayoutControlItem();
			this.layoutControlItem20 = new LayoutControlItem();
			this.layoutControlItem21 = new LayoutControlItem();
			this.layoutControlItem22 = new LayoutControlItem();
			this.layoutControlItem23 = new LayoutControlItem();
			this.layoutControlItem24 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.titleElement1);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.checkEdit1);
			this.layoutControl1.Controls.Add(this.titleElement2);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Controls.Add(this.paneControl1);
			this.layoutControl1.Controls.Add(this.labelControl3);
			this.layoutControl1.Controls.Add(this.axisControl1);
			this.layoutControl1.Controls.Add(this.labelControl4);
			this.layoutControl1.Controls.Add(this.axisControl2);
			this.layoutControl1.Controls.Add(this.titleElement3);
			this.layoutControl1.Controls.Add(this.labelControl5);
			this.layoutControl1.Controls.Add(this.colorPickEdit1);
			this.layoutControl1.Controls.Add(this.labelControl6);
			this.layoutControl1.Controls.Add(this.spinEdit1);
			this.layoutControl1.Controls.Add(this.titleElement4);
			this.layoutControl1.Controls.Add(this.labelControl7);
			this.layoutControl1.Controls.Add(this.checkEdit2);
			this.layoutControl1.Controls.Add(this.labelControl8);
			this.layoutControl1.Controls.Add(this.colorPickEdit2);
			this.layoutControl1.Controls.Add(this.labelControl9);
			this.layoutControl1.Controls.Add(this.spinEdit2);
			this.layoutControl1.Controls.Add(this.labelControl10);
			this.layoutControl1.Controls.Add(this.comboBoxEdit1);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(300, 500);
			this.layoutControl1.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.GeneralGroup,
            this.LayoutGroup,
            this.AppearanceGroup,
            this.layoutControlGroup2,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(300, 500);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// GeneralGroup
			// 
			this.GeneralGroup.GroupBordersVisible = false;
			this.GeneralGroup.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3});
			this.GeneralGroup.Location = new Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new Size(300, 76);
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
			this.layoutControlItem1.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem1.Size = new Size(300, 39);
			this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new Point(0, 39);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new Size(300, 11);
			this.simpleSeparator1.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new Point(152, 53);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "";
			this.checkEdit1.Size = new Size(136, 19);
			this.checkEdit1.StyleController = this.layoutControl1;
			this.checkEdit1.TabIndex = 6;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl1.Location = new Point(12, 53);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Color Each:";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl1;
			this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem2.FillControlToClientArea = false;
			this.layoutControlItem2.Location = new Point(0, 50);
			this.layoutControlItem2.MaxSize = new Size(150, 0);
			this.layoutControlItem2.MinSize = new Size(150, 1);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem2.Size = new Size(150, 26);
			this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.checkEdit1;
			this.layoutControlItem3.Location = new Point(150, 50);
			this.layoutControlItem3.MaxSize = new Size(0, 26);
			this.layoutControlItem3.MinSize = new Size(75, 26);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem3.Size = new Size(150, 26);
			this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// LayoutGroup
			// 
			this.LayoutGroup.GroupBordersVisible = false;
			this.LayoutGroup.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem4,
            this.simpleSeparator2,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10});
			this.LayoutGroup.Location = new Point(0, 76);
			this.LayoutGroup.Name = "LayoutGroup";
			this.LayoutGroup.Size = new Size(300, 128);
			// 
			// titleElement2
			// 
			this.titleElement2.AllowHtmlString = true;
			this.titleElement2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titleElement2.Appearance.Options.UseFont = true;
			this.titleElement2.Location = new Point(12, 100);
			this.titleElement2.Margin = new Padding(0);
			this.titleElement2.Name = "titleElement2";
			this.titleElement2.Prefix = "VIEW: ";
			this.titleElement2.Size = new Size(286, 13);
			this.titleElement2.StyleController = this.layoutControl1;
			this.titleElement2.TabIndex = 7;
			this.titleElement2.Text = "VIEW: LAYOUT";
			this.titleElement2.Title = "LAYOUT";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.titleElement2;
			this.layoutControlItem4.Location = new Point(0, 0);
			this.layoutControlItem4.MaxSize = new Size(0, 39);
			this.layoutControlItem4.MinSize = new Size(40, 39);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem4.Size = new Size(300, 39);
			this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// simpleSeparator2
			// 
			this.simpleSeparator2.AllowHotTrack = false;
			this.simpleSeparator2.Location = new Point(0, 39);
			this.simpleSeparator2.Name = "simpleSeparator2";
			this.simpleSeparator2.Size = new Size(300, 11);
			this.simpleSeparator2.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// paneControl1
			// 
			this.paneControl1.DiagramModel = null;
			this.paneControl1.Location = new Point(152, 129);
			this.paneControl1.Name = "paneControl1";
			this.paneControl1.Pane = null;
			this.paneControl1.Size = new Size(136, 20);
			this.paneControl1.TabIndex = 9;
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl2.Location = new Point(12, 129);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 8;
			this.labelControl2.Text = "Pane:";
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.labelControl2;
			this.layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem5.FillControlToClientArea = false;
			this.layoutControlItem5.Location = new Point(0, 50);
			this.layoutControlItem5.MaxSize = new Size(150, 0);
			this.layoutControlItem5.MinSize = new Size(150, 1);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem5.Size = new Size(150, 26);
			this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.paneControl1;
			this.layoutControlItem6.Location = new Point(150, 50);
			this.layoutControlItem6.MaxSize = new Size(0, 26);
			this.layoutControlItem6.MinSize = new Size(75, 26);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem6.Size = new Size(150, 26);
			this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// axisControl1
			// 
			this.axisControl1.Axis = null;
			this.axisControl1.DiagramModel = null;
			this.axisControl1.IsArgumentAxis = true;
			this.axisControl1.Location = new Point(152, 155);
			this.axisControl1.Name = "axisControl1";
			this.axisControl1.Size = new Size(136, 20);
			this.axisControl1.TabIndex = 11;
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl3.Location = new Point(12, 155);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 10;
			this.labelControl3.Text = "Axis X:";
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.labelControl3;
			this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem7.FillControlToClientArea = false;
			this.layoutControlItem7.Location = new Point(0, 76);
			this.layoutControlItem7.MaxSize = new Size(150, 0);
			this.layoutControlItem7.MinSize = new Size(150, 1);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem7.Size = new Size(150, 26);
			this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.axisControl1;
			this.layoutControlItem8.Location = new Point(150, 76);
			this.layoutControlItem8.MaxSize = new Size(0, 26);
			this.layoutControlItem8.MinSize = new Size(75, 26);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem8.Size = new Size(150, 26);
			this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem8.TextSize = new Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// axisControl2
			// 
			this.axisControl2.Axis = null;
			this.axisControl2.DiagramModel = null;
			this.axisControl2.IsArgumentAxis = false;
			this.axisControl2.Location = new Point(152, 181);
			this.axisControl2.Name = "axisControl2";
			this.axisControl2.Size = new Size(136, 20);
			this.axisControl2.TabIndex = 13;
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl4.Location = new Point(12, 181);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 12;
			this.labelControl4.Text = "Axis Y:";
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.labelControl4;
			this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem9.FillControlToClientArea = false;
			this.layoutControlItem9.Location = new Point(0, 102);
			this.layoutControlItem9.MaxSize = new Size(150, 0);
			this.layoutControlItem9.MinSize = new Size(150, 1);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem9.Size = new Size(150, 26);
			this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem9.TextSize = new Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.axisControl2;
			this.layoutControlItem10.Location = new Point(150, 102);
			this.layoutControlItem10.MaxSize = new Size(0, 26);
			this.layoutControlItem10.MinSize = new Size(75, 26);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem10.Size = new Size(150, 26);
			this.layoutControlItem10.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem10.TextSize = new Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// titleElement3
			// 
			this.titleElement3.AllowHtmlString = true;
			this.titleElement3.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titleElement3.Appearance.Options.UseFont = true;
			this.titleElement3.Location = new Point(12, 228);
			this.titleElement3.Margin = new Padding(0);
			this.titleElement3.Name = "titleElement3";
			this.titleElement3.Prefix = "VIEW: ";
			this.titleElement3.Size = new Size(286, 13);
			this.titleElement3.StyleController = this.layoutControl1;
			this.titleElement3.TabIndex = 14;
			this.titleElement3.Text = "VIEW: APPEARANCE";
			this.titleElement3.Title = "APPEARANCE";
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.titleElement3;
			this.layoutControlItem11.Location = new Point(0, 0);
			this.layoutControlItem11.MaxSize = new Size(0, 39);
			this.layoutControlItem11.MinSize = new Size(40, 39);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem11.Size = new Size(300, 39);
			this.layoutControlItem11.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem11.TextSize = new Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// simpleSeparator3
			// 
			this.simpleSeparator3.AllowHotTrack = false;
			this.simpleSeparator3.Location = new Point(0, 39);
			this.simpleSeparator3.Name = "simpleSeparator3";
			this.simpleSeparator3.Size = new Size(300, 11);
			this.simpleSeparator3.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// colorPickEdit1
			// 
			this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit1.Location = new Point(152, 257);
			this.colorPickEdit1.Name = "colorPickEdit1";
			this.colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit1.Size = new Size(136, 20);
			this.colorPickEdit1.StyleController = this.layoutControl1;
			this.colorPickEdit1.TabIndex = 16;
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl5.AutoEllipsis = true;
			this.labelControl5.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl5.Location = new Point(12, 257);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new Size(136, 20);
			this.labelControl5.StyleController = this.layoutControl1;
			this.labelControl5.TabIndex = 15;
			this.labelControl5.Text = "Color:";
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.labelControl5;
			this.layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem12.FillControlToClientArea = false;
			this.layoutControlItem12.Location = new Point(0, 50);
			this.layoutControlItem12.MaxSize = new Size(150, 0);
			this.layoutControlItem12.MinSize = new Size(150, 1);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem12.Size = new Size(150, 26);
			this.layoutControlItem12.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem12.TextSize = new Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.colorPickEdit1;
			this.layoutControlItem13.Location = new Point(150, 50);
			this.layoutControlItem13.MaxSize = new Size(0, 26);
			this.layoutControlItem13.MinSize = new Size(75, 26);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem13.Size = new Size(150, 26);
			this.layoutControlItem13.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem13.TextSize = new Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit1.Location = new Point(152, 283);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, false)});
			this.spinEdit1.Properties.IsFloatValue = false;
			this.spinEdit1.Properties.Mask.EditMask = "N00";
			this.spinEdit1.Properties.MaxValue = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.spinEdit1.Size = new Size(136, 20);
			this.spinEdit1.StyleController = this.layoutControl1;
			this.spinEdit1.TabIndex = 18;
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl6.AutoEllipsis = true;
			this.labelControl6.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl6.Location = new Point(12, 283);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new Size(136, 20);
			this.labelControl6.StyleController = this.layoutControl1;
			this.labelControl6.TabIndex = 17;
			this.labelControl6.Text = "Transparency:";
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.labelControl6;
			this.layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem14.FillControlToClientArea = false;
			this.layoutControlItem14.Location = new Point(0, 76);
			this.layoutControlItem14.MaxSize = new Size(150, 0);
			this.layoutControlItem14.MinSize = new Size(150, 1);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem14.Size = new Size(150, 26);
			this.layoutControlItem14.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem14.TextSize = new Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.spinEdit1;
			this.layoutControlItem15.Location = new Point(150, 76);
			this.layoutControlItem15.MaxSize = new Size(0, 26);
			this.layoutControlItem15.MinSize = new Size(75, 26);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem15.Size = new Size(150, 26);
			this.layoutControlItem15.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem15.TextSize = new Size(0, 0);
			this.layoutControlItem15.TextVisible = false;
			// 
			// AppearanceGroup
			// 
			this.AppearanceGroup.GroupBordersVisible = false;
			this.AppearanceGroup.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem11,
            this.simpleSeparator3,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15});
			this.AppearanceGroup.Location = new Point(0, 204);
			this.AppearanceGroup.Name = "AppearanceGroup";
			this.AppearanceGroup.Size = new Size(300, 102);
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem16,
            this.simpleSeparator4,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24});
			this.layoutControlGroup2.Location = new Point(0, 306);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new Size(300, 154);
			// 
			// titleElement4
			// 
			this.titleElement4.AllowHtmlString = true;
			this.titleElement4.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titleElement4.Appearance.Options.UseFont = true;
			this.titleElement4.Location = new Point(12, 330);
			this.titleElement4.Margin = new Padding(0);
			this.titleElement4.Name = "titleElement4";
			this.titleElement4.Prefix = "VIEW: ";
			this.titleElement4.Size = new Size(286, 13);
			this.titleElement4.StyleController = this.layoutControl1;
			this.titleElement4.TabIndex = 19;
			this.titleElement4.Text = "VIEW: MARKER OPTIONS";
			this.titleElement4.Title = "MARKER OPTIONS";
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.titleElement4;
			this.layoutControlItem16.Location = new Point(0, 0);
			this.layoutControlItem16.MaxSize = new Size(0, 39);
			this.layoutControlItem16.MinSize = new Size(40, 39);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem16.Size = new Size(300, 39);
			this.layoutControlItem16.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem16.TextSize = new Size(0, 0);
			this.layoutControlItem16.TextVisible = false;
			// 
			// simpleSeparator4
			// 
			this.simpleSeparator4.AllowHotTrack = false;
			this.simpleSeparator4.Location = new Point(0, 39);
			this.simpleSeparator4.Name = "simpleSeparator4";
			this.simpleSeparator4.Size = new Size(300, 11);
			this.simpleSeparator4.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new Point(152, 359);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.AllowGrayed = true;
			this.checkEdit2.Properties.Caption = "";
			this.checkEdit2.Size = new Size(136, 19);
			this.checkEdit2.StyleController = this.layoutControl1;
			this.checkEdit2.TabIndex = 21;
			// 
			// labelControl7
			// 
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl7.AutoEllipsis = true;
			this.labelControl7.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl7.Location = new Point(12, 359);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new Size(136, 20);
			this.labelControl7.StyleController = this.layoutControl1;
			this.labelControl7.TabIndex = 20;
			this.labelControl7.Text = "Marker Visibility:";
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.labelControl7;
			this.layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem17.FillControlToClientArea = false;
			this.layoutControlItem17.Location = new Point(0, 50);
			this.layoutControlItem17.MaxSize = new Size(150, 0);
			this.layoutControlItem17.MinSize = new Size(150, 1);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem17.Size = new Size(150, 26);
			this.layoutControlItem17.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem17.TextSize = new Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.checkEdit2;
			this.layoutControlItem18.Location = new Point(150, 50);
			this.layoutControlItem18.MaxSize = new Size(0, 26);
			this.layoutControlItem18.MinSize = new Size(75, 26);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem18.Size = new Size(150, 26);
			this.layoutControlItem18.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem18.TextSize = new Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			// 
			// colorPickEdit2
			// 
			this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit2.Location = new Point(152, 385);
			this.colorPickEdit2.Name = "colorPickEdit2";
			this.colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit2.Size = new Size(136, 20);
			this.colorPickEdit2.StyleController = this.layoutControl1;
			this.colorPickEdit2.TabIndex = 23;
			// 
			// labelControl8
			// 
			this.labelControl8.Appearance.Options.UseTextOptions = true;
			this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl8.AutoEllipsis = true;
			this.labelControl8.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl8.Location = new Point(12, 385);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new Size(136, 20);
			this.labelControl8.StyleController = this.layoutControl1;
			this.labelControl8.TabIndex = 22;
			this.labelControl8.Text = "Color:";
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.labelControl8;
			this.layoutControlItem19.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem19.FillControlToClientArea = false;
			this.layoutControlItem19.Location = new Point(0, 76);
			this.layoutControlItem19.MaxSize = new Size(150, 0);
			this.layoutControlItem19.MinSize = new Size(150, 1);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem19.Size = new Size(150, 26);
			this.layoutControlItem19.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem19.TextSize = new Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.colorPickEdit2;
			this.layoutControlItem20.Location = new Point(150, 76);
			this.layoutControlItem20.MaxSize = new Size(0, 26);
			this.layoutControlItem20.MinSize = new Size(75, 26);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem20.Size = new Size(150, 26);
			this.layoutControlItem20.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem20.TextSize = new Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit2.Location = new Point(152, 411);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), serializableAppearanceObject2, "", null, null, false)});
			this.spinEdit2.Properties.IsFloatValue = false;
			this.spinEdit2.Properties.Mask.EditMask = "N00";
			this.spinEdit2.Size = new Size(136, 20);
			this.spinEdit2.StyleController = this.layoutControl1;
			this.spinEdit2.TabIndex = 25;
			// 
			// labelControl9
			// 
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl9.AutoEllipsis = true;
			this.labelControl9.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl9.Location = new Point(12, 411);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new Size(136, 20);
			this.labelControl9.StyleController = this.layoutControl1;
			this.labelControl9.TabIndex = 24;
			this.labelControl9.Text = "Size:";
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.labelControl9;
			this.layoutControlItem21.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem21.FillControlToClientArea = false;
			this.layoutControlItem21.Location = new Point(0, 102);
			this.layoutControlItem21.MaxSize = new Size(150, 0);
			this.layoutControlItem21.MinSize = new Size(150, 1);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem21.Size = new Size(150, 26);
			this.layoutControlItem21.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem21.TextSize = new Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Control = this.spinEdit2;
			this.layoutControlItem22.Location = new Point(150, 102);
			this.layoutControlItem22.MaxSize = new Size(0, 26);
			this.layoutControlItem22.MinSize = new Size(75, 26);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem22.Size = new Size(150, 26);
			this.layoutControlItem22.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem22.TextSize = new Size(0, 0);
			this.layoutControlItem22.TextVisible = false;
			// 
			// comboBoxEdit1
			// 
			enumElementPresentation1.EnumType = typeof(MarkerKind);
			enumElementPresentation1.Name = "Square";
			enumElementPresentation1.Value = MarkerKind.Square;
			this.comboBoxEdit1.EditValue = enumElementPresentation1;
			this.comboBoxEdit1.Location = new Point(152, 437);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			enumElementPresentation2.EnumType = typeof(MarkerKind);
			enumElementPresentation2.Name = "Diamond";
			enumElementPresentation2.Value = MarkerKind.Diamond;
			enumElementPresentation3.EnumType = typeof(MarkerKind);
			enumElementPresentation3.Name = "Triangle";
			enumElementPresentation3.Value = MarkerKind.Triangle;
			enumElementPresentation4.EnumType = typeof(MarkerKind);
			enumElementPresentation4.Name = "InvertedTriangle";
			enumElementPresentation4.Value = MarkerKind.InvertedTriangle;
			enumElementPresentation5.EnumType = typeof(MarkerKind);
			enumElementPresentation5.Name = "Circle";
			enumElementPresentation5.Value = MarkerKind.Circle;
			enumElementPresentation6.EnumType = typeof(MarkerKind);
			enumElementPresentation6.Name = "Plus";
			enumElementPresentation6.Value = MarkerKind.Plus;
			enumElementPresentation7.EnumType = typeof(MarkerKind);
			enumElementPresentation7.Name = "Cross";
			enumElementPresentation7.Value = MarkerKind.Cross;
			enumElementPresentation8.EnumType = typeof(MarkerKind);
			enumElementPresentation8.Name = "Star";
			enumElementPresentation8.Value = MarkerKind.Star;
			enumElementPresentation9.EnumType = typeof(MarkerKind);
			enumElementPresentation9.Name = "Pentagon";
			enumElementPresentation9.Value = MarkerKind.Pentagon;
			enumElementPresentation10.EnumType = typeof(MarkerKind);
			enumElementPresentation10.Name = "Hexagon";
			enumElementPresentation10.Value = MarkerKind.Hexagon;
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4,
            enumElementPresentation5,
            enumElementPresentation6,
            enumElementPresentation7,
            enumElementPresentation8,
            enumElementPresentation9,
            enumElementPresentation10});
			this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.comboBoxEdit1.Size = new Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 27;
			this.comboBoxEdit1.Tag = "Kind";
			// 
			// labelControl10
			// 
			this.labelControl10.Appearance.Options.UseTextOptions = true;
			this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl10.AutoEllipsis = true;
			this.labelControl10.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.labelControl10.Location = new Point(12, 437);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new Size(136, 20);
			this.labelControl10.StyleController = this.layoutControl1;
			this.labelControl10.TabIndex = 26;
			this.labelControl10.Text = "Kind:";
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.labelControl10;
			this.layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem23.FillControlToClientArea = false;
			this.layoutControlItem23.Location = new Point(0, 128);
			this.layoutControlItem23.MaxSize = new Size(150, 0);
			this.layoutControlItem23.MinSize = new Size(150, 1);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem23.Size = new Size(150, 26);
			this.layoutControlItem23.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem23.TextSize = new Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.comboBoxEdit1;
			this.layoutControlItem24.Location = new Point(150, 128);
			this.layoutControlItem24.MaxSize = new Size(0, 26);
			this.layoutControlItem24.MinSize = new Size(75, 26);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem24.Size = new Size(150, 26);
			this.layoutControlItem24.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem24.TextSize = new Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 460);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(300, 40);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// AreaSeriesViewOptionsControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.Controls.Add(this.layoutControl1);
			this.Name = "AreaSeriesViewOptionsControl";
			propertyLink1.Editor = this.spinEdit1;
			propertyLink1.PropertyName = "Transparency";
			propertyLink1.PropertyType = typeof(byte);
			propertyLink1.TitleControl = this.labelControl6;
			propertyLink2.Editor = this.checkEdit2;
			propertyLink2.PropertyName = "MarkerVisibility";
			propertyLink2.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
			propertyLink2.TitleControl = this.labelControl7;
			propertyLink3.Editor = this.colorPickEdit2;
			propertyLink3.PropertyFullName = new string[] {
                "MarkerOptions",
                "Color"};
			propertyLink3.PropertyType = typeof(System.Drawing.Color);
			propertyLink3.TitleControl = this.labelControl8;
			propertyLink4.Editor = this.spinEdit2;
			propertyLink4.PropertyFullName = new string[] {
                "MarkerOptions",
                "Size"};
			propertyLink4.PropertyType = typeof(int);
			propertyLink4.TitleControl = this.labelControl9;
			propertyLink5.Editor = this.comboBoxEdit1;
			propertyLink5.PropertyFullName = new string[] {
                "MarkerOptions",
                "Kind"};
			propertyLink5.PropertyType = typeof(CYMENEX.XtraCharts.MarkerKind);
			propertyLink5.TitleControl = this.labelControl10;
			propertyLink6.Editor = this.colorPickEdit1;
			propertyLink6.PropertyName = "Color";
			propertyLink6.PropertyType = typeof(System.Drawing.Color);
			propertyLink6.TitleControl = this.labelControl5;
			propertyLink7.Editor = this.checkEdit1;
			propertyLink7.PropertyName = "ColorEach";
			propertyLink7.PropertyType = typeof(bool);
			propertyLink7.TitleControl = this.labelControl1;
			propertyLink8.Editor = this.paneControl1;
			propertyLink8.PropertyName = "Pane";
			propertyLink8.PropertyType = typeof(XYDiagramPaneBaseModel);
			propertyLink8.TitleControl = this.labelControl2;
			propertyLink9.Editor = this.axisControl1;
			propertyLink9.PropertyName = "AxisX";
			propertyLink9.PropertyType = typeof(AxisXBaseModel);
			propertyLink9.TitleControl = this.labelControl3;
			propertyLink10.Editor = this.axisControl2;
			propertyLink10.PropertyName = "AxisY";
			propertyLink10.PropertyType = typeof(AxisYBaseModel);
			propertyLink10.TitleControl = this.labelControl4;
			this.PropertyLinks.Add(propertyLink1);
			this.PropertyLinks.Add(propertyLink2);
			this.PropertyLinks.Add(propertyLink3);
			this.PropertyLinks.Add(propertyLink4);
			this.PropertyLinks.Add(propertyLink5);
			this.PropertyLinks.Add(propertyLink6);
			this.PropertyLinks.Add(propertyLink7);
			this.PropertyLinks.Add(propertyLink8);
			this.PropertyLinks.Add(propertyLink9);
			this.PropertyLinks.Add(propertyLink10);
			this.Titles.Add(this.titleElement1);
			this.Titles.Add(this.titleElement2);
			this.Titles.Add(this.titleElement3);
			this.Titles.Add(this.titleElement4);
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private UIOptionsBuilder uiOptionsBuilder1;
		private LayoutControl layoutControl1;
		private TitleElement titleElement1;
		private LabelControl labelControl1;
		private CheckEdit checkEdit1;
		private TitleElement titleElement2;
		private LabelControl labelControl2;
		private PaneControl paneControl1;
		private LabelControl labelControl3;
		/// <summary>
		/// This editor has IsArgumentAxis set to true and is linked to AxisX.
		/// </summary>
		private AxisControl axisControl1;
		private LabelControl labelControl4;
		/// <summary>
		/// This editor has IsArgumentAxis set to false and is linked to AxisY.
		/// </summary>
		private AxisControl axisControl2;
		private TitleElement titleElement3;
		private LabelControl labelControl5;
		private ColorPickEdit colorPickEdit1;
		private LabelControl labelControl6;
		/// <summary>
		/// Edits Transparency, a byte value, as whole numbers from 0 to 255, which matches the byte
		/// range.
		/// </summary>
		private SpinEdit spinEdit1;
		private TitleElement titleElement4;
		private LabelControl labelControl7;
		/// <summary>
		/// AllowGrayed gives this check box a third state, so it can show all three DefaultBoolean
		/// values for MarkerVisibility.
		/// </summary>
		private CheckEdit checkEdit2;
		private LabelControl labelControl8;
		private ColorPickEdit colorPickEdit2;
		private LabelControl labelControl9;
		/// <summary>
		/// Edits the int MarkerOptions.Size with an integer mask, and no MaxValue is set.
		/// </summary>
		private SpinEdit spinEdit2;
		private LabelControl labelControl10;
		/// <summary>
		/// Lists ten MarkerKind values and starts on Square. Its text box is hidden, so a value can
		/// only be picked from the list.
		/// </summary>
		private ComboBoxEdit comboBoxEdit1;
		/// <summary>
		/// The root group stacks the four sections at y = 0, 76, 204 and 306. A 40-pixel empty item
		/// at 460 fills the rest of the 500-pixel height.
		/// </summary>
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlGroup GeneralGroup;
		private LayoutControlItem layoutControlItem1;
		private SimpleSeparator simpleSeparator1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlGroup LayoutGroup;
		private LayoutControlItem layoutControlItem4;
		private SimpleSeparator simpleSeparator2;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem9;
		private LayoutControlItem layoutControlItem10;
		private LayoutControlGroup AppearanceGroup;
		private LayoutControlItem layoutControlItem11;
		private SimpleSeparator simpleSeparator3;
		private LayoutControlItem layoutControlItem12;
		private LayoutControlItem layoutControlItem13;
		private LayoutControlItem layoutControlItem14;
		private LayoutControlItem layoutControlItem15;
		private LayoutControlGroup layoutControlGroup2;
		private LayoutControlItem layoutControlItem16;
		private SimpleSeparator simpleSeparator4;
		private LayoutControlItem layoutControlItem17;
		private LayoutControlItem layoutControlItem18;
		private LayoutControlItem layoutControlItem19;
		private LayoutControlItem layoutControlItem20;
		private LayoutControlItem layoutControlItem21;
		private LayoutControlItem layoutControlItem22;
		private LayoutControlItem layoutControlItem23;
		private LayoutControlItem layoutControlItem24;
		private EmptySpaceItem emptySpaceItem1;
	}
}
