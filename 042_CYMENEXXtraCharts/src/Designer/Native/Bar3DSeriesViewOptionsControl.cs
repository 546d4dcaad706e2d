/*
 * Builds an options panel for a 3D bar series view, with a GENERAL group and an APPEARANCE group
 * of label-and-editor rows. InitializeComponent creates and lays out the editors, then registers
 * one PropertyLink per editor naming the model property path, its type and its title label. The
 * constructor then adds dependencies that switch some editors on or off from other property
 * values. The dependency paths reuse the link paths joined with dots, so "FillStyle.FillMode"
 * matches the link path {"FillStyle", "FillMode"}.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using System;
	using System.ComponentModel;
	using HatchStyle = System.Drawing.Drawing2D.HatchStyle;
	using CYMENEX.XtraCharts;

	[System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ModelBinding(typeof(Bar3DSeriesViewModel))]
	[ToolboxItem(false)]
	public class Bar3DSeriesViewOptionsControl : ElementsOptionsControlBase {
		IContainer components;
		UIOptionsBuilder uiOptionsBuilder1;
		CYMENEX.XtraLayout.LayoutControl layoutControl1;
		TitleElement titleElement1;
		CYMENEX.XtraEditors.LabelControl labelControl1;
		CYMENEX.XtraEditors.SpinEdit spinEdit1;
		CYMENEX.XtraEditors.LabelControl labelControl2;
		CYMENEX.XtraEditors.CheckEdit checkEdit1;
		CYMENEX.XtraEditors.LabelControl labelControl3;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
		CYMENEX.XtraEditors.LabelControl labelControl4;
		CYMENEX.XtraEditors.CheckEdit checkEdit2;
		TitleElement titleElement2;
		CYMENEX.XtraEditors.LabelControl labelControl5;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
		CYMENEX.XtraEditors.LabelControl labelControl6;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
		CYMENEX.XtraEditors.LabelControl labelControl7;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
		CYMENEX.XtraEditors.LabelControl labelControl8;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
		CYMENEX.XtraEditors.LabelControl labelControl9;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
		CYMENEX.XtraEditors.LabelControl labelControl10;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
		CYMENEX.XtraEditors.LabelControl labelControl11;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit5;
		CYMENEX.XtraEditors.LabelControl labelControl12;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
		CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
		/// <summary>
		/// Holds four rows, one each for bar width, show facet, model and color each. Each row is
		/// 26 px tall, starting at y 50, so the last row ends at 128 + 26 = 154, the group height.
		/// </summary>
		CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
		/// <summary>
		/// Placed at y 154, below GeneralGroup, with eight rows from y 50 to 232. Its height is 232
		/// + 26 = 258.
		/// </summary>
		CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
		/// <summary>
		/// Takes the leftover height below both groups: 154 + 258 = 412 is its top, and 455 - 412 =
		/// 43 is its height.
		/// </summary>
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

		/// <summary>
		/// InitializeComponent runs first, so the editors and property links exist before the
		/// dependencies that refer to them are added.
		/// </summary>
		public Bar3DSeriesViewOptionsControl() {
			InitializeComponent();
			// The predicate negates the flag. When ColorEach is true, the condition for the Color
			// editor is false.
			AddDependence<bool>("ColorEach", "Color", x => !x);
			// The condition holds only for Box and Cylinder. Cone and Pyramid, the other two
			// entries in the model dropdown, give false.
			AddDependence<Bar3DModel>("Model", "ShowFacet", x => (x == Bar3DModel.Box) || (x == Bar3DModel.Cylinder));
			// The 3D fill modes offer no Hatch, so the hatch style and hatch Color2 editors stay
			// hidden, not just disabled.
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, x => false);
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, x => false);
			// Only Gradient passes this check. Empty and Solid, the other FillMode3D entries in
			// the fill mode dropdown, hide the rectangle gradient editors.
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, x => x == FillMode3D.Gradient);
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, x => x == FillMode3D.Gradient);
			// The predicate returns false for every fill mode, so the polygon gradient editors are
			// never made visible by this rule.
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, x => false);
			AddDependence<FillMode3D>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, x => false);
		}

		#region Component Designer generated code

		/// <summary>
		/// The components container is disposed only on an explicit dispose and only if it is not
		/// null. The base class is always called.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every initializable part gets BeginInit and layout is suspended before any property is
		/// set. The matching EndInit and ResumeLayout calls come at the end. The spin edit's
		/// Increment decimal uses scale 1, which makes it 0.1.
		/// </summary>
		private void InitializeComponent() {
			this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
			this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
			this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
			this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
			this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
			this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
			this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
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
			this.layoutControl1.Controls.Add(this.checkEdit1);
			this.layoutControl1.Controls.Add(this.labelControl3);
			this.layoutControl1.Controls.Add(this.comboBoxEdit1);
			this.layoutControl1.Controls.Add(this.labelControl4);
			this.layoutControl1.Controls.Add(this.checkEdit2);
			this.layoutControl1.Controls.Add(this.titleElement2);
			this.layoutControl1.Controls.Add(this.labelControl5);
			this.layoutControl1.Controls.Add(this.colorPickEdit1);
			this.layoutControl1.Controls.Add(this.labelControl6);
			this.layoutControl1.Controls.Add(this.comboBoxEdit2);
			this.layoutControl1.Controls.Add(this.labelControl7);
			this.layoutControl1.Controls.Add(this.comboBoxEdit3);
			this.layoutControl1.Controls.Add(this.labelControl8);
			this.layoutControl1.Controls.Add(this.colorPickEdit2);
			this.layoutControl1.Controls.Add(this.labelControl9);
			this.layoutControl1.Controls.Add(this.comboBoxEdit4);
			this.layoutControl1.Controls.Add(this.labelControl10);
			this.layoutControl1.Controls.Add(this.colorPickEdit3);
			this.layoutControl1.Controls.Add(this.labelControl11);
			this.layoutControl1.Controls.Add(this.comboBoxEdit5);
			this.layoutControl1.Controls.Add(this.labelControl12);
			this.layoutControl1.Controls.Add(this.colorPickEdit4);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(300, 455);
			this.layoutControl1.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
																						 this.GeneralGroup,
																						 this.AppearanceGroup,
																						 this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(300, 455);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// GeneralGroup
			// 
			this.GeneralGroup.GroupBordersVisible = false;
			this.GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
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
			this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new System.Drawing.Size(300, 154);
			// 
			// titleElement1
			// 
			this.titleElement1.AllowHtmlString = true;
			this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleElement1.Appearance.Options.UseFont = true;
			this.titleElement1.Location = new System.Drawing.Point(12, 24);
			this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement1.Name = "titleElement1";
			this.titleElement1.Prefix = "VIEW: ";
			this.titleElement1.Size = new System.Drawing.Size(286, 13);
			this.titleElement1.StyleController = this.layoutControl1;
			this.titleElement1.TabIndex = 4;
			this.titleElement1.Text = "VIEW: GENERAL";
			this.titleElement1.Title = "GENERAL";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.titleElement1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem1.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.spinEdit1.Location = new System.Drawing.Point(152, 53);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEdit1.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																									   new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
			this.spinEdit1.Properties.Increment = new decimal(new int[] {
																			1,
																			0,
																			0,
																			65536});
			this.spinEdit1.Size = new System.Drawing.Size(136, 20);
			this.spinEdit1.StyleController = this.layoutControl1;
			this.spinEdit1.TabIndex = 6;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl1.Location = new System.Drawing.Point(12, 53);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Bar Width:";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl1;
			this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem2.FillControlToClientArea = false;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem2.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.spinEdit1;
			this.layoutControlItem3.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem3.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(152, 79);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "";
			this.checkEdit1.Size = new System.Drawing.Size(136, 19);
			this.checkEdit1.StyleController = this.layoutControl1;
			this.checkEdit1.TabIndex = 8;
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl2.Location = new System.Drawing.Point(12, 79);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Show Facet:";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.labelControl2;
			this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem4.FillControlToClientArea = false;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem4.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.checkEdit1;
			this.layoutControlItem5.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// comboBoxEdit1
			// 
			EnumElementPresentation modelBox = new EnumElementPresentation { EnumType = typeof(Bar3DModel), Name = "Box", Value = Bar3DModel.Box };
			this.comboBoxEdit1.EditValue = modelBox;
			this.comboBoxEdit1.Location = new System.Drawing.Point(152, 105);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																										   new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
																		  modelBox,
																		  new EnumElementPresentation { EnumType = typeof(Bar3DModel), Name = "Cylinder", Value = Bar3DModel.Cylinder },
																		  new EnumElementPresentation { EnumType = typeof(Bar3DModel), Name = "Cone", Value = Bar3DModel.Cone },
																		  new EnumElementPresentation { EnumType = typeof(Bar3DModel), Name = "Pyramid", Value = Bar3DModel.Pyramid }});
			this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 10;
			this.comboBoxEdit1.Tag = "Model";
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl3.Location = new System.Drawing.Point(12, 105);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 9;
			this.labelControl3.Text = "Model:";
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.labelControl3;
			this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem6.FillControlToClientArea = false;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem6.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem6.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem6.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.comboBoxEdit1;
			this.layoutControlItem7.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem7.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(152, 131);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = "";
			this.checkEdit2.Size = new System.Drawing.Size(136, 19);
			this.checkEdit2.StyleController = this.layoutControl1;
			this.checkEdit2.TabIndex = 12;
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl4.Location = new System.Drawing.Point(12, 131);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 11;
			this.labelControl4.Text = "Color Each:";
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.labelControl4;
			this.layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem8.FillControlToClientArea = false;
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 128);
			this.layoutControlItem8.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem8.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem8.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.checkEdit2;
			this.layoutControlItem9.Location = new System.Drawing.Point(150, 128);
			this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem9.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// AppearanceGroup
			// 
			this.AppearanceGroup.GroupBordersVisible = false;
			this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
																						this.layoutControlItem10,
																						this.simpleSeparator2,
																						this.layoutControlItem11,
																						this.layoutControlItem12,
																						this.layoutControlItem13,
																						this.layoutControlItem14,
																						this.layoutControlItem15,
																						this.layoutControlItem16,
																						this.layoutControlItem17,
																						this.layoutControlItem18,
																						this.layoutControlItem19,
																						this.layoutControlItem20,
																						this.layoutControlItem21,
																						this.layoutControlItem22,
																						this.layoutControlItem23,
																						this.layoutControlItem24,
																						this.layoutControlItem25,
																						this.layoutControlItem26});
			this.AppearanceGroup.Location = new System.Drawing.Point(0, 154);
			this.AppearanceGroup.Name = "AppearanceGroup";
			this.AppearanceGroup.Size = new System.Drawing.Size(300, 258);
			// 
			// titleElement2
			// 
			this.titleElement2.AllowHtmlString = true;
			this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleElement2.Appearance.Options.UseFont = true;
			this.titleElement2.Location = new System.Drawing.Point(12, 178);
			this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement2.Name = "titleElement2";
			this.titleElement2.Prefix = "VIEW: ";
			this.titleElement2.Size = new System.Drawing.Size(286, 13);
			this.titleElement2.StyleController = this.layoutControl1;
			this.titleElement2.TabIndex = 13;
			this.titleElement2.Text = "VIEW: APPEARANCE";
			this.titleElement2.Title = "APPEARANCE";
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.titleElement2;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem10.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem10.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// simpleSeparator2
			// 
			this.simpleSeparator2.AllowHotTrack = false;
			this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator2.Name = "simpleSeparator2";
			this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// colorPickEdit1
			// 
			this.colorPickEdit1.EditValue = global::System.Drawing.Color.Empty;
			this.colorPickEdit1.Location = new System.Drawing.Point(152, 207);
			this.colorPickEdit1.Name = "colorPickEdit1";
			this.colorPickEdit1.Properties.AutomaticColor = global::System.Drawing.Color.Empty;
			this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit1.StyleController = this.layoutControl1;
			this.colorPickEdit1.TabIndex = 15;
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl5.AutoEllipsis = true;
			this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl5.Location = new System.Drawing.Point(12, 207);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(136, 20);
			this.labelControl5.StyleController = this.layoutControl1;
			this.labelControl5.TabIndex = 14;
			this.labelControl5.Text = "Color:";
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.labelControl5;
			this.layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem11.FillControlToClientArea = false;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem11.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem11.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem11.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.colorPickEdit1;
			this.layoutControlItem12.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// comboBoxEdit2
			// 
			EnumElementPresentation fillModeEmpty = new EnumElementPresentation { EnumType = typeof(FillMode3D), Name = "Empty", Value = FillMode3D.Empty };
			this.comboBoxEdit2.EditValue = fillModeEmpty;
			this.comboBoxEdit2.Location = new System.Drawing.Point(152, 233);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																											new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
																		  fillModeEmpty,
																		  new EnumElementPresentation { EnumType = typeof(FillMode3D), Name = "Solid", Value = FillMode3D.Solid },
																		  new EnumElementPresentation { EnumType = typeof(FillMode3D), Name = "Gradient", Value = FillMode3D.Gradient }});
			this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit2.StyleController = this.layoutControl1;
			this.comboBoxEdit2.TabIndex = 17;
			this.comboBoxEdit2.Tag = "FillMode";
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl6.AutoEllipsis = true;
			this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl6.Location = new System.Drawing.Point(12, 233);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(136, 20);
			this.labelControl6.StyleController = this.layoutControl1;
			this.labelControl6.TabIndex = 16;
			this.labelControl6.Text = "Fill Mode:";
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.labelControl6;
			this.layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem13.FillControlToClientArea = false;
			this.layoutControlItem13.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem13.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem13.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem13.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.comboBoxEdit2;
			this.layoutControlItem14.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem14.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem14.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			// 
			// comboBoxEdit3
			// 
			EnumElementPresentation hatchStyleHorizontal = new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Horizontal", Value = HatchStyle.Horizontal };
			this.comboBoxEdit3.EditValue = hatchStyleHorizontal;
			this.comboBoxEdit3.Location = new System.Drawing.Point(152, 259);
			this.comboBoxEdit3.Name = "comboBoxEdit3";
			this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																											new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
																		  hatchStyleHorizontal,
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Horizontal", Value = HatchStyle.Horizontal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Vertical", Value = HatchStyle.Vertical },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "ForwardDiagonal", Value = HatchStyle.ForwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "BackwardDiagonal", Value = HatchStyle.BackwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LargeGrid", Value = HatchStyle.LargeGrid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LargeGrid", Value = HatchStyle.LargeGrid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LargeGrid", Value = HatchStyle.LargeGrid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DiagonalCross", Value = HatchStyle.DiagonalCross },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent05", Value = HatchStyle.Percent05 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent10", Value = HatchStyle.Percent10 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent20", Value = HatchStyle.Percent20 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent25", Value = HatchStyle.Percent25 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent30", Value = HatchStyle.Percent30 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent40", Value = HatchStyle.Percent40 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent50", Value = HatchStyle.Percent50 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent60", Value = HatchStyle.Percent60 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent70", Value = HatchStyle.Percent70 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent75", Value = HatchStyle.Percent75 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent80", Value = HatchStyle.Percent80 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Percent90", Value = HatchStyle.Percent90 },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LightDownwardDiagonal", Value = HatchStyle.LightDownwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LightUpwardDiagonal", Value = HatchStyle.LightUpwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DarkDownwardDiagonal", Value = HatchStyle.DarkDownwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DarkUpwardDiagonal", Value = HatchStyle.DarkUpwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "WideDownwardDiagonal", Value = HatchStyle.WideDownwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "WideUpwardDiagonal", Value = HatchStyle.WideUpwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LightVertical", Value = HatchStyle.LightVertical },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LightHorizontal", Value = HatchStyle.LightHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "NarrowVertical", Value = HatchStyle.NarrowVertical },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "NarrowHorizontal", Value = HatchStyle.NarrowHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DarkVertical", Value = HatchStyle.DarkVertical },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DarkHorizontal", Value = HatchStyle.DarkHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DashedDownwardDiagonal", Value = HatchStyle.DashedDownwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DashedUpwardDiagonal", Value = HatchStyle.DashedUpwardDiagonal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DashedHorizontal", Value = HatchStyle.DashedHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DashedVertical", Value = HatchStyle.DashedVertical },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "SmallConfetti", Value = HatchStyle.SmallConfetti },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LargeConfetti", Value = HatchStyle.LargeConfetti },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "ZigZag", Value = HatchStyle.ZigZag },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Wave", Value = HatchStyle.Wave },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DiagonalBrick", Value = HatchStyle.DiagonalBrick },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "HorizontalBrick", Value = HatchStyle.HorizontalBrick },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Weave", Value = HatchStyle.Weave },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Plaid", Value = HatchStyle.Plaid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Divot", Value = HatchStyle.Divot },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DottedGrid", Value = HatchStyle.DottedGrid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "DottedDiamond", Value = HatchStyle.DottedDiamond },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Shingle", Value = HatchStyle.Shingle },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Trellis", Value = HatchStyle.Trellis },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "Sphere", Value = HatchStyle.Sphere },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "SmallGrid", Value = HatchStyle.SmallGrid },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "SmallCheckerBoard", Value = HatchStyle.SmallCheckerBoard },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "LargeCheckerBoard", Value = HatchStyle.LargeCheckerBoard },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "OutlinedDiamond", Value = HatchStyle.OutlinedDiamond },
																		  new EnumElementPresentation { EnumType = typeof(HatchStyle), Name = "SolidDiamond", Value = HatchStyle.SolidDiamond }});
			this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit3.StyleController = this.layoutControl1;
			this.comboBoxEdit3.TabIndex = 19;
			this.comboBoxEdit3.Tag = "HatchStyle";
			// 
			// labelControl7
			// 
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl7.AutoEllipsis = true;
			this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl7.Location = new System.Drawing.Point(12, 259);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(136, 20);
			this.labelControl7.StyleController = this.layoutControl1;
			this.labelControl7.TabIndex = 18;
			this.labelControl7.Text = "Hatch Style:";
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.labelControl7;
			this.layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem15.FillControlToClientArea = false;
			this.layoutControlItem15.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem15.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem15.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem15.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem15.TextVisible = false;
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.comboBoxEdit3;
			this.layoutControlItem16.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem16.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem16.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem16.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem16.TextVisible = false;
			// 
			// colorPickEdit2
			// 
			this.colorPickEdit2.EditValue = global::System.Drawing.Color.Empty;
			this.colorPickEdit2.Location = new System.Drawing.Point(152, 285);
			this.colorPickEdit2.Name = "colorPickEdit2";
			this.colorPickEdit2.Properties.AutomaticColor = global::System.Drawing.Color.Empty;
			this.colorPickEdit2.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit2.StyleController = this.layoutControl1;
			this.colorPickEdit2.TabIndex = 21;
			// 
			// labelControl8
			// 
			this.labelControl8.Appearance.Options.UseTextOptions = true;
			this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl8.AutoEllipsis = true;
			this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl8.Location = new System.Drawing.Point(12, 285);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(136, 20);
			this.labelControl8.StyleController = this.layoutControl1;
			this.labelControl8.TabIndex = 20;
			this.labelControl8.Text = "Color 2:";
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.labelControl8;
			this.layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem17.FillControlToClientArea = false;
			this.layoutControlItem17.Location = new System.Drawing.Point(0, 128);
			this.layoutControlItem17.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem17.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem17.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.colorPickEdit2;
			this.layoutControlItem18.Location = new System.Drawing.Point(150, 128);
			this.layoutControlItem18.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem18.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem18.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			// 
			// comboBoxEdit4
			// 
			EnumElementPresentation rectangleGradientTopToBottom = new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "TopToBottom", Value = RectangleGradientMode.TopToBottom };
			this.comboBoxEdit4.EditValue = rectangleGradientTopToBottom;
			this.comboBoxEdit4.Location = new System.Drawing.Point(152, 311);
			this.comboBoxEdit4.Name = "comboBoxEdit4";
			this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																											new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
																		  rectangleGradientTopToBottom,
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "BottomToTop", Value = RectangleGradientMode.BottomToTop },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "LeftToRight", Value = RectangleGradientMode.LeftToRight },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "RightToLeft", Value = RectangleGradientMode.RightToLeft },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "TopLeftToBottomRight", Value = RectangleGradientMode.TopLeftToBottomRight },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "BottomRightToTopLeft", Value = RectangleGradientMode.BottomRightToTopLeft },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "TopRightToBottomLeft", Value = RectangleGradientMode.TopRightToBottomLeft },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "BottomLeftToTopRight", Value = RectangleGradientMode.BottomLeftToTopRight },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "FromCenterHorizontal", Value = RectangleGradientMode.FromCenterHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "ToCenterHorizontal", Value = RectangleGradientMode.ToCenterHorizontal },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "FromCenterVertical", Value = RectangleGradientMode.FromCenterVertical },
																		  new EnumElementPresentation { EnumType = typeof(RectangleGradientMode), Name = "ToCenterVertical", Value = RectangleGradientMode.ToCenterVertical }});
			this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit4.StyleController = this.layoutControl1;
			this.comboBoxEdit4.TabIndex = 23;
			this.comboBoxEdit4.Tag = "GradientMode";
			// 
			// labelControl9
			// 
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl9.AutoEllipsis = true;
			this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl9.Location = new System.Drawing.Point(12, 311);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(136, 20);
			this.labelControl9.StyleController = this.layoutControl1;
			this.labelControl9.TabIndex = 22;
			this.labelControl9.Text = "Gradient Mode:";
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.labelControl9;
			this.layoutControlItem19.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem19.FillControlToClientArea = false;
			this.layoutControlItem19.Location = new System.Drawing.Point(0, 154);
			this.layoutControlItem19.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem19.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem19.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.comboBoxEdit4;
			this.layoutControlItem20.Location = new System.Drawing.Point(150, 154);
			this.layoutControlItem20.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem20.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem20.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			// 
			// colorPickEdit3
			// 
			this.colorPickEdit3.EditValue = global::System.Drawing.Color.Empty;
			this.colorPickEdit3.Location = new System.Drawing.Point(152, 337);
			this.colorPickEdit3.Name = "colorPickEdit3";
			this.colorPickEdit3.Properties.AutomaticColor = global::System.Drawing.Color.Empty;
			this.colorPickEdit3.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit3.StyleController = this.layoutControl1;
			this.colorPickEdit3.TabIndex = 25;
			// 
			// labelControl10
			// 
			this.labelControl10.Appearance.Options.UseTextOptions = true;
			this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl10.AutoEllipsis = true;
			this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl10.Location = new System.Drawing.Point(12, 337);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(136, 20);
			this.labelControl10.StyleController = this.layoutControl1;
			this.labelControl10.TabIndex = 24;
			this.labelControl10.Text = "Color 2:";
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.labelControl10;
			this.layoutControlItem21.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem21.FillControlToClientArea = false;
			this.layoutControlItem21.Location = new System.Drawing.Point(0, 180);
			this.layoutControlItem21.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem21.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem21.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Control = this.colorPickEdit3;
			this.layoutControlItem22.Location = new System.Drawing.Point(150, 180);
			this.layoutControlItem22.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem22.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem22.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem22.TextVisible = false;
			// 
			// comboBoxEdit5
			// 
			EnumElementPresentation polygonGradientTopToBottom = new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "TopToBottom", Value = PolygonGradientMode.TopToBottom };
			this.comboBoxEdit5.EditValue = polygonGradientTopToBottom;
			this.comboBoxEdit5.Location = new System.Drawing.Point(152, 363);
			this.comboBoxEdit5.Name = "comboBoxEdit5";
			this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
																											new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
																		  polygonGradientTopToBottom,
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "BottomToTop", Value = PolygonGradientMode.BottomToTop },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "LeftToRight", Value = PolygonGradientMode.LeftToRight },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "RightToLeft", Value = PolygonGradientMode.RightToLeft },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "TopLeftToBottomRight", Value = PolygonGradientMode.TopLeftToBottomRight },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "BottomRightToTopLeft", Value = PolygonGradientMode.BottomRightToTopLeft },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "TopRightToBottomLeft", Value = PolygonGradientMode.TopRightToBottomLeft },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "BottomLeftToTopRight", Value = PolygonGradientMode.BottomLeftToTopRight },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "ToCenter", Value = PolygonGradientMode.ToCenter },
																		  new EnumElementPresentation { EnumType = typeof(PolygonGradientMode), Name = "FromCenter", Value = PolygonGradientMode.FromCenter }});
			this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit5.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit5.StyleController = this.layoutControl1;
			this.comboBoxEdit5.TabIndex = 27;
			this.comboBoxEdit5.Tag = "GradientMode";
			// 
			// labelControl11
			// 
			this.labelControl11.Appearance.Options.UseTextOptions = true;
			this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl11.AutoEllipsis = true;
			this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl11.Location = new System.Drawing.Point(12, 363);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(136, 20);
			this.labelControl11.StyleController = this.layoutControl1;
			this.labelControl11.TabIndex = 26;
			this.labelControl11.Text = "Gradient Mode:";
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.labelControl11;
			this.layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem23.FillControlToClientArea = false;
			this.layoutControlItem23.Location = new System.Drawing.Point(0, 206);
			this.layoutControlItem23.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem23.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem23.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.comboBoxEdit5;
			this.layoutControlItem24.Location = new System.Drawing.Point(150, 206);
			this.layoutControlItem24.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem24.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem24.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			// 
			// colorPickEdit4
			// 
			this.colorPickEdit4.EditValue = global::System.Drawing.Color.Empty;
			this.colorPickEdit4.Location = new System.Drawing.Point(152, 389);
			this.colorPickEdit4.Name = "colorPickEdit4";
			this.colorPickEdit4.Properties.AutomaticColor = global::System.Drawing.Color.Empty;
			this.colorPickEdit4.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit4.StyleController = this.layoutControl1;
			this.colorPickEdit4.TabIndex = 29;
			// 
			// labelControl12
			// 
			this.labelControl12.Appearance.Options.UseTextOptions = true;
			this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl12.AutoEllipsis = true;
			this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.labelControl12.Location = new System.Drawing.Point(12, 389);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(136, 20);
			this.labelControl12.StyleController = this.layoutControl1;
			this.labelControl12.TabIndex = 28;
			this.labelControl12.Text = "Color 2:";
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.labelControl12;
			this.layoutControlItem25.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem25.FillControlToClientArea = false;
			this.layoutControlItem25.Location = new System.Drawing.Point(0, 232);
			this.layoutControlItem25.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem25.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem25.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem25.TextVisible = false;
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.colorPickEdit4;
			this.layoutControlItem26.Location = new System.Drawing.Point(150, 232);
			this.layoutControlItem26.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem26.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem26.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem26.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 412);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(300, 43);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// Bar3DSeriesViewOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "Bar3DSeriesViewOptionsControl";
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.spinEdit1, PropertyName = "BarWidth", PropertyType = typeof(double), TitleControl = this.labelControl1 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.checkEdit1, PropertyName = "ShowFacet", PropertyType = typeof(bool), TitleControl = this.labelControl2 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit2, PropertyFullName = new string[] {
																																		"FillStyle",
																																		"FillMode"}, PropertyType = typeof(CYMENEX.XtraCharts.FillMode3D), TitleControl = this.labelControl6 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit3, PropertyFullName = new string[] {
																																		"FillStyle",
																																		"HatchFillOptionsModel",
																																		"HatchStyle"}, PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle), TitleControl = this.labelControl7 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit2, PropertyFullName = new string[] {
																																	"FillStyle",
																																	"HatchFillOptionsModel",
																																	"Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl8 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit4, PropertyFullName = new string[] {
																																		"FillStyle",
																																		"RectangleGradientFillOptionsModel",
																																		"GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), TitleControl = this.labelControl9 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit3, PropertyFullName = new string[] {
																																	   "FillStyle",
																																	   "RectangleGradientFillOptionsModel",
																																	   "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl10 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit5, PropertyFullName = new string[] {
																																		"FillStyle",
																																		"PolygonGradientFillOptionsModel",
																																		"GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), TitleControl = this.labelControl11 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit4, PropertyFullName = new string[] {
																																	   "FillStyle",
																																	   "PolygonGradientFillOptionsModel",
																																	   "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl12 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit1, PropertyName = "Model", PropertyType = typeof(CYMENEX.XtraCharts.Bar3DModel), TitleControl = this.labelControl3 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.checkEdit2, PropertyName = "ColorEach", PropertyType = typeof(bool), TitleControl = this.labelControl4 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit1, PropertyName = "Color", PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl5 });
			this.Size = new System.Drawing.Size(300, 455);
			this.Titles.Add(this.titleElement1);
			this.Titles.Add(this.titleElement2);
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
