/*
 * Builds a chart designer options panel with editors for four properties: spline algorithm, line
 * tension percent, line thickness and color. The constructor runs InitializeComponent, which
 * creates the editors and lays them out in a General group and an Appearance group. It then adds
 * one PropertyLink per editor, pairing the editor with its label, a property name and a type, to
 * PropertyLinks.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  
[ModelBinding(typeof(global::CYMENEX.XtraCharts.Designer.Native.Spline3DSeriesViewModel))]
[System.ComponentModel.ToolboxItem(false)]
[System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
public class Spline3DSeriesViewOptionsControl : ElementsOptionsControlBase {
    System.ComponentModel.IContainer components;

    public Spline3DSeriesViewOptionsControl() {
      InitializeComponent();
    }

    #region Designer generated code
    /// <summary>
    /// Each row is 26 pixels tall, with the label at x 0 and the editor at x 150. The General
    /// group's height of 127 is a 39-pixel title, plus a 10-pixel separator, plus three 26-pixel
    /// rows. The Appearance group starts at y 127 and is 75 pixels tall (39 + 10 + 26). The empty
    /// item fills the last 51 pixels of the 253.
    /// </summary>
    private void InitializeComponent() {
      global::CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new global::CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new global::CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new global::CYMENEX.Utils.SerializableAppearanceObject();
      global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation1 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
      global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation2 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
      global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink1 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
      global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink2 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
      global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink3 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
      global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink4 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
      this.spinEdit1 = new global::CYMENEX.XtraEditors.SpinEdit();
      this.layoutControl1 = new global::CYMENEX.XtraLayout.LayoutControl();
      this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
      this.labelControl1 = new global::CYMENEX.XtraEditors.LabelControl();
      this.labelControl2 = new global::CYMENEX.XtraEditors.LabelControl();
      this.spinEdit2 = new global::CYMENEX.XtraEditors.SpinEdit();
      this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
      this.labelControl3 = new global::CYMENEX.XtraEditors.LabelControl();
      this.colorPickEdit1 = new global::CYMENEX.XtraEditors.ColorPickEdit();
      this.layoutControlGroup1 = new global::CYMENEX.XtraLayout.LayoutControlGroup();
      this.GeneralGroup = new global::CYMENEX.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.simpleSeparator1 = new global::CYMENEX.XtraLayout.SimpleSeparator();
      this.layoutControlItem2 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.AppearanceGroup = new global::CYMENEX.XtraLayout.LayoutControlGroup();
      this.layoutControlItem6 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.simpleSeparator2 = new global::CYMENEX.XtraLayout.SimpleSeparator();
      this.layoutControlItem7 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.layoutControlItem8 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new global::CYMENEX.XtraLayout.EmptySpaceItem();
      this.uiOptionsBuilder1 = new global::CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
      this.labelControl4 = new global::CYMENEX.XtraEditors.LabelControl();
      this.comboBoxEdit2 = new global::CYMENEX.XtraEditors.ComboBoxEdit();
      this.layoutControlItem9 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      this.layoutControlItem10 = new global::CYMENEX.XtraLayout.LayoutControlItem();
      ((global::System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
      this.SuspendLayout();
      // 
      // spinEdit1
      // 
      this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit1.Location = new System.Drawing.Point(152, 78);
      this.spinEdit1.Name = "spinEdit1";
      editorButtonImageOptions1.EnableTransparency = false;
      this.spinEdit1.Properties.Buttons.AddRange(new global::CYMENEX.XtraEditors.Controls.EditorButton[] {
        new global::CYMENEX.XtraEditors.Controls.EditorButton(global::CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions1, new global::CYMENEX.Utils.KeyShortcut(global::System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, global::CYMENEX.Utils.ToolTipAnchor.Default)});
      this.spinEdit1.Properties.IsFloatValue = false;
      this.spinEdit1.Properties.Mask.EditMask = "N00";
      this.spinEdit1.Size = new System.Drawing.Size(136, 20);
      this.spinEdit1.StyleController = this.layoutControl1;
      this.spinEdit1.TabIndex = 6;
      // 
      // layoutControl1
      // 
      this.layoutControl1.AllowCustomization = false;
      this.layoutControl1.Controls.Add(this.labelControl4);
      this.layoutControl1.Controls.Add(this.comboBoxEdit2);
      this.layoutControl1.Controls.Add(this.titleElement1);
      this.layoutControl1.Controls.Add(this.labelControl1);
      this.layoutControl1.Controls.Add(this.spinEdit1);
      this.layoutControl1.Controls.Add(this.labelControl2);
      this.layoutControl1.Controls.Add(this.spinEdit2);
      this.layoutControl1.Controls.Add(this.titleElement2);
      this.layoutControl1.Controls.Add(this.labelControl3);
      this.layoutControl1.Controls.Add(this.colorPickEdit1);
      this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl1.Location = new System.Drawing.Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new System.Drawing.Size(300, 253);
      this.layoutControl1.TabIndex = 0;
      // 
      // titleElement1
      // 
      this.titleElement1.AllowHtmlString = true;
      this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
      // labelControl1
      // 
      this.labelControl1.Appearance.Options.UseTextOptions = true;
      this.labelControl1.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
      this.labelControl1.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
      this.labelControl1.AutoEllipsis = true;
      this.labelControl1.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.labelControl1.Location = new System.Drawing.Point(12, 81);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(136, 13);
      this.labelControl1.StyleController = this.layoutControl1;
      this.labelControl1.TabIndex = 5;
      this.labelControl1.Text = "Line Tension Percent:";
      // 
      // labelControl2
      // 
      this.labelControl2.Appearance.Options.UseTextOptions = true;
      this.labelControl2.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
      this.labelControl2.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
      this.labelControl2.AutoEllipsis = true;
      this.labelControl2.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.labelControl2.Location = new System.Drawing.Point(12, 107);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(136, 13);
      this.labelControl2.StyleController = this.layoutControl1;
      this.labelControl2.TabIndex = 7;
      this.labelControl2.Text = "Line Thickness:";
      // 
      // spinEdit2
      // 
      this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit2.Location = new System.Drawing.Point(152, 104);
      this.spinEdit2.Name = "spinEdit2";
      editorButtonImageOptions2.EnableTransparency = false;
      this.spinEdit2.Properties.Buttons.AddRange(new global::CYMENEX.XtraEditors.Controls.EditorButton[] {
        new global::CYMENEX.XtraEditors.Controls.EditorButton(global::CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions2, new global::CYMENEX.Utils.KeyShortcut(global::System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, global::CYMENEX.Utils.ToolTipAnchor.Default)});
      this.spinEdit2.Properties.IsFloatValue = false;
      this.spinEdit2.Properties.Mask.EditMask = "N00";
      this.spinEdit2.Size = new System.Drawing.Size(136, 20);
      this.spinEdit2.StyleController = this.layoutControl1;
      this.spinEdit2.TabIndex = 8;
      // 
      // titleElement2
      // 
      this.titleElement2.AllowHtmlString = true;
      this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.titleElement2.Appearance.Options.UseFont = true;
      this.titleElement2.Location = new System.Drawing.Point(12, 151);
      this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
      this.titleElement2.Name = "titleElement2";
      this.titleElement2.Prefix = "VIEW: ";
      this.titleElement2.Size = new System.Drawing.Size(286, 13);
      this.titleElement2.StyleController = this.layoutControl1;
      this.titleElement2.TabIndex = 9;
      this.titleElement2.Text = "VIEW: APPEARANCE";
      this.titleElement2.Title = "APPEARANCE";
      // 
      // labelControl3
      // 
      this.labelControl3.Appearance.Options.UseTextOptions = true;
      this.labelControl3.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
      this.labelControl3.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
      this.labelControl3.AutoEllipsis = true;
      this.labelControl3.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.labelControl3.Location = new System.Drawing.Point(12, 182);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(136, 13);
      this.labelControl3.StyleController = this.layoutControl1;
      this.labelControl3.TabIndex = 10;
      this.labelControl3.Text = "Color:";
      // 
      // colorPickEdit1
      // 
      this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
      this.colorPickEdit1.Location = new System.Drawing.Point(152, 179);
      this.colorPickEdit1.Name = "colorPickEdit1";
      this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
      this.colorPickEdit1.StyleController = this.layoutControl1;
      this.colorPickEdit1.TabIndex = 11;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.AppearanceGroup,
            this.emptySpaceItem1});
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(300, 253);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // GeneralGroup
      // 
      this.GeneralGroup.GroupBordersVisible = false;
      this.GeneralGroup.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem9,
            this.layoutControlItem10});
      this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
      this.GeneralGroup.Name = "GeneralGroup";
      this.GeneralGroup.Size = new System.Drawing.Size(300, 127);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.titleElement1;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
      this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
      this.layoutControlItem1.Size = new System.Drawing.Size(300, 39);
      this.layoutControlItem1.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // simpleSeparator1
      // 
      this.simpleSeparator1.AllowHotTrack = false;
      this.simpleSeparator1.Location = new System.Drawing.Point(0, 39);
      this.simpleSeparator1.Name = "simpleSeparator1";
      this.simpleSeparator1.Size = new System.Drawing.Size(300, 10);
      this.simpleSeparator1.Spacing = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.labelControl1;
      this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
      this.layoutControlItem2.FillControlToClientArea = false;
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 75);
      this.layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
      this.layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
      this.layoutControlItem2.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem2.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.spinEdit1;
      this.layoutControlItem3.Location = new System.Drawing.Point(150, 75);
      this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
      this.layoutControlItem3.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem3.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.labelControl2;
      this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
      this.layoutControlItem4.FillControlToClientArea = false;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 101);
      this.layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
      this.layoutControlItem4.MinSize = new System.Drawing.Size(150, 1);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
      this.layoutControlItem4.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem4.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.spinEdit2;
      this.layoutControlItem5.Location = new System.Drawing.Point(150, 101);
      this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
      this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
      this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem5.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem5.TextVisible = false;
      // 
      // AppearanceGroup
      // 
      this.AppearanceGroup.GroupBordersVisible = false;
      this.AppearanceGroup.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8});
      this.AppearanceGroup.Location = new System.Drawing.Point(0, 127);
      this.AppearanceGroup.Name = "AppearanceGroup";
      this.AppearanceGroup.Size = new System.Drawing.Size(300, 75);
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.titleElement2;
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 39);
      this.layoutControlItem6.MinSize = new System.Drawing.Size(40, 39);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
      this.layoutControlItem6.Size = new System.Drawing.Size(300, 39);
      this.layoutControlItem6.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem6.TextVisible = false;
      // 
      // simpleSeparator2
      // 
      this.simpleSeparator2.AllowHotTrack = false;
      this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
      this.simpleSeparator2.Name = "simpleSeparator2";
      this.simpleSeparator2.Size = new System.Drawing.Size(300, 10);
      this.simpleSeparator2.Spacing = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.labelControl3;
      this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
      this.layoutControlItem7.FillControlToClientArea = false;
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 49);
      this.layoutControlItem7.MaxSize = new System.Drawing.Size(150, 0);
      this.layoutControlItem7.MinSize = new System.Drawing.Size(150, 1);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
      this.layoutControlItem7.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem7.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem7.TextVisible = false;
      // 
      // layoutControlItem8
      // 
      this.layoutControlItem8.Control = this.colorPickEdit1;
      this.layoutControlItem8.Location = new System.Drawing.Point(150, 49);
      this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
      this.layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
      this.layoutControlItem8.Name = "layoutControlItem8";
      this.layoutControlItem8.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
      this.layoutControlItem8.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem8.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem8.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(0, 202);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(300, 51);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // labelControl4
      // 
      this.labelControl4.Appearance.Options.UseTextOptions = true;
      this.labelControl4.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
      this.labelControl4.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
      this.labelControl4.AutoEllipsis = true;
      this.labelControl4.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.labelControl4.Location = new System.Drawing.Point(12, 52);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(136, 20);
      this.labelControl4.StyleController = this.layoutControl1;
      this.labelControl4.TabIndex = 33;
      this.labelControl4.Text = "Spline Algorithm:";
      // 
      // comboBoxEdit2
      // 
      enumElementPresentation1.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.SplineAlgorithm);
      enumElementPresentation1.Name = "StrictMinMax";
      enumElementPresentation1.Value = global::CYMENEX.XtraCharts.Designer.Native.SplineAlgorithm.StrictMinMax;
      this.comboBoxEdit2.EditValue = enumElementPresentation1.Value;
      this.comboBoxEdit2.Location = new System.Drawing.Point(152, 52);
      this.comboBoxEdit2.Name = "comboBoxEdit2";
      this.comboBoxEdit2.Properties.Buttons.AddRange(new global::CYMENEX.XtraEditors.Controls.EditorButton[] {
            new global::CYMENEX.XtraEditors.Controls.EditorButton(global::CYMENEX.XtraEditors.Controls.ButtonPredefines.DropDown)});
      enumElementPresentation2.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.SplineAlgorithm);
      enumElementPresentation2.Name = "Cardinal";
      enumElementPresentation2.Value = global::CYMENEX.XtraCharts.Designer.Native.SplineAlgorithm.Cardinal;
      this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2});
      this.comboBoxEdit2.Properties.TextEditStyle = global::CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
      this.comboBoxEdit2.StyleController = this.layoutControl1;
      this.comboBoxEdit2.TabIndex = 34;
      this.comboBoxEdit2.Tag = "Kind";
      // 
      // layoutControlItem9
      // 
      this.layoutControlItem9.Control = this.comboBoxEdit2;
      this.layoutControlItem9.Location = new System.Drawing.Point(150, 49);
      this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
      this.layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
      this.layoutControlItem9.Name = "layoutControlItem9";
      this.layoutControlItem9.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
      this.layoutControlItem9.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem9.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem9.TextVisible = false;
      // 
      // layoutControlItem10
      // 
      this.layoutControlItem10.Control = this.labelControl4;
      this.layoutControlItem10.Location = new System.Drawing.Point(0, 49);
      this.layoutControlItem10.MaxSize = new System.Drawing.Size(150, 0);
      this.layoutControlItem10.MinSize = new System.Drawing.Size(150, 1);
      this.layoutControlItem10.Name = "layoutControlItem10";
      this.layoutControlItem10.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
      this.layoutControlItem10.Size = new System.Drawing.Size(150, 26);
      this.layoutControlItem10.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem10.TextVisible = false;
      // 
      // Spline3DSeriesViewOptionsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.Name = "Spline3DSeriesViewOptionsControl";
      propertyLink1.Editor = this.comboBoxEdit2;
      propertyLink1.PropertyName = "SplineAlgorithm";
      propertyLink1.PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.SplineAlgorithm);
      propertyLink1.TitleControl = this.labelControl4;
      propertyLink2.Editor = this.spinEdit1;
      propertyLink2.PropertyName = "LineTensionPercent";
      propertyLink2.PropertyType = typeof(int);
      propertyLink2.TitleControl = this.labelControl1;
      propertyLink3.Editor = this.spinEdit2;
      propertyLink3.PropertyName = "LineThickness";
      propertyLink3.PropertyType = typeof(int);
      propertyLink3.TitleControl = this.labelControl2;
      propertyLink4.Editor = this.colorPickEdit1;
      propertyLink4.PropertyName = "Color";
      propertyLink4.PropertyType = typeof(global::System.Drawing.Color);
      propertyLink4.TitleControl = this.labelControl3;
      this.PropertyLinks.Add(propertyLink1);
      this.PropertyLinks.Add(propertyLink2);
      this.PropertyLinks.Add(propertyLink3);
      this.PropertyLinks.Add(propertyLink4);
      this.Size = new System.Drawing.Size(300, 253);
      this.Titles.Add(this.titleElement1);
      this.Titles.Add(this.titleElement2);
      ((global::System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((global::System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
      ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Only the components container is disposed here; everything else is left to base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
    
    CYMENEX.XtraEditors.SpinEdit spinEdit1;
    CYMENEX.XtraLayout.LayoutControl layoutControl1;
    CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
    CYMENEX.XtraEditors.LabelControl labelControl1;
    CYMENEX.XtraEditors.SpinEdit spinEdit2;
    CYMENEX.XtraEditors.LabelControl labelControl2;
    CYMENEX.XtraEditors.LabelControl labelControl3;
    CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
    CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
    CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
    TitleElement titleElement1;
    TitleElement titleElement2;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
    CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
    CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
    CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    UIOptionsBuilder uiOptionsBuilder1;
    CYMENEX.XtraEditors.LabelControl labelControl4;
    CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
    CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
  }
}
