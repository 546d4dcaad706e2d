using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraCharts.Designer.Native;

[ModelBinding(typeof(NestedDoughnutSeriesViewModel))]
[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
[ToolboxItem(false)]
public class NestedDoughnutSeriesViewOptionsControl : ElementsOptionsControlBase {
    private IContainer components;

    private UIOptionsBuilder uiOptionsBuilder1;
    private LayoutControl layoutControl1;
    private TitleElement titleElement1;
    private LabelControl labelControl1;
    private SpinEdit spinEdit1;
    private LabelControl labelControl2;
    private SpinEdit spinEdit2;
    private LabelControl labelControl3;
    private StackedGroupControl stackedGroupControl1;
    private LabelControl labelControl4;
    private SpinEdit spinEdit3;
    private LabelControl labelControl5;
    private SpinEdit spinEdit4;
    private LabelControl labelControl6;
    private SpinEdit spinEdit5;
    private LabelControl labelControl7;
    private SpinEdit spinEdit6;
    private LabelControl labelControl8;
    private ComboBoxEdit comboBoxEdit1;
    private LayoutControlGroup layoutControlGroup1;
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
    private LayoutControlItem layoutControlItem10;
    private LayoutControlItem layoutControlItem11;
    private LayoutControlItem layoutControlItem12;
    private LayoutControlItem layoutControlItem13;
    private LayoutControlItem layoutControlItem14;
    private LayoutControlItem layoutControlItem15;
    private LayoutControlItem layoutControlItem16;
    private LayoutControlItem layoutControlItem17;
    private EmptySpaceItem emptySpaceItem1;

    public NestedDoughnutSeriesViewOptionsControl() {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new CYMENEX.Utils.SerializableAppearanceObject();
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new CYMENEX.Utils.SerializableAppearanceObject();
        CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new CYMENEX.Utils.SerializableAppearanceObject();
        EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
        EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
        uiOptionsBuilder1 = new UIOptionsBuilder();
        layoutControl1 = new LayoutControl();
        layoutControlGroup1 = new LayoutControlGroup();
        GeneralGroup = new LayoutControlGroup();
        titleElement1 = new TitleElement();
        layoutControlItem1 = new LayoutControlItem();
        simpleSeparator1 = new SimpleSeparator();
        spinEdit1 = new SpinEdit();
        labelControl1 = new LabelControl();
        layoutControlItem2 = new LayoutControlItem();
        layoutControlItem3 = new LayoutControlItem();
        spinEdit2 = new SpinEdit();
        labelControl2 = new LabelControl();
        layoutControlItem4 = new LayoutControlItem();
        layoutControlItem5 = new LayoutControlItem();
        stackedGroupControl1 = new StackedGroupControl();
        labelControl3 = new LabelControl();
        layoutControlItem6 = new LayoutControlItem();
        layoutControlItem7 = new LayoutControlItem();
        spinEdit3 = new SpinEdit();
        labelControl4 = new LabelControl();
        layoutControlItem8 = new LayoutControlItem();
        layoutControlItem9 = new LayoutControlItem();
        spinEdit4 = new SpinEdit();
        labelControl5 = new LabelControl();
        layoutControlItem10 = new LayoutControlItem();
        layoutControlItem11 = new LayoutControlItem();
        spinEdit5 = new SpinEdit();
        labelControl6 = new LabelControl();
        layoutControlItem12 = new LayoutControlItem();
        layoutControlItem13 = new LayoutControlItem();
        spinEdit6 = new SpinEdit();
        labelControl7 = new LabelControl();
        layoutControlItem14 = new LayoutControlItem();
        layoutControlItem15 = new LayoutControlItem();
        comboBoxEdit1 = new ComboBoxEdit();
        labelControl8 = new LabelControl();
        layoutControlItem16 = new LayoutControlItem();
        layoutControlItem17 = new LayoutControlItem();
        emptySpaceItem1 = new EmptySpaceItem();
        ((System.ComponentModel.ISupportInitialize)uiOptionsBuilder1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)GeneralGroup).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit1.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit2.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit3.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit4.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit5.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit6.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
        ((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        SuspendLayout();
        // 
        // layoutControl1
        // 
        layoutControl1.AllowCustomization = false;
        layoutControl1.Controls.Add(titleElement1);
        layoutControl1.Controls.Add(labelControl1);
        layoutControl1.Controls.Add(spinEdit1);
        layoutControl1.Controls.Add(labelControl2);
        layoutControl1.Controls.Add(spinEdit2);
        layoutControl1.Controls.Add(labelControl3);
        layoutControl1.Controls.Add(stackedGroupControl1);
        layoutControl1.Controls.Add(labelControl4);
        layoutControl1.Controls.Add(spinEdit3);
        layoutControl1.Controls.Add(labelControl5);
        layoutControl1.Controls.Add(spinEdit4);
        layoutControl1.Controls.Add(labelControl6);
        layoutControl1.Controls.Add(spinEdit5);
        layoutControl1.Controls.Add(labelControl7);
        layoutControl1.Controls.Add(spinEdit6);
        layoutControl1.Controls.Add(labelControl8);
        layoutControl1.Controls.Add(comboBoxEdit1);
        layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        layoutControl1.Location = new System.Drawing.Point(0, 0);
        layoutControl1.Name = "layoutControl1";
        layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
        layoutControl1.Root = layoutControlGroup1;
        layoutControl1.Size = new System.Drawing.Size(300, 298);
        layoutControl1.TabIndex = 0;
        // 
        // layoutControlGroup1
        // 
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { GeneralGroup, emptySpaceItem1 });
        layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
        layoutControlGroup1.Name = "layoutControlGroup1";
        layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutControlGroup1.Size = new System.Drawing.Size(300, 298);
        layoutControlGroup1.TextVisible = false;
        // 
        // GeneralGroup
        // 
        GeneralGroup.GroupBordersVisible = false;
        GeneralGroup.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, simpleSeparator1, layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem5, layoutControlItem6, layoutControlItem7, layoutControlItem8, layoutControlItem9, layoutControlItem10, layoutControlItem11, layoutControlItem12, layoutControlItem13, layoutControlItem14, layoutControlItem15, layoutControlItem16, layoutControlItem17 });
        GeneralGroup.Location = new System.Drawing.Point(0, 0);
        GeneralGroup.Name = "GeneralGroup";
        GeneralGroup.Size = new System.Drawing.Size(300, 258);
        // 
        // titleElement1
        // 
        titleElement1.AllowHtmlString = true;
        titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        titleElement1.Appearance.Options.UseFont = true;
        titleElement1.Location = new System.Drawing.Point(12, 24);
        titleElement1.Margin = new System.Windows.Forms.Padding(0);
        titleElement1.Name = "titleElement1";
        titleElement1.Prefix = "VIEW: ";
        titleElement1.Size = new System.Drawing.Size(286, 13);
        titleElement1.StyleController = layoutControl1;
        titleElement1.TabIndex = 4;
        titleElement1.Text = "VIEW: GENERAL";
        titleElement1.Title = "GENERAL";
        // 
        // layoutControlItem1
        // 
        layoutControlItem1.Control = titleElement1;
        layoutControlItem1.Location = new System.Drawing.Point(0, 0);
        layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
        layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
        layoutControlItem1.Name = "layoutControlItem1";
        layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
        layoutControlItem1.Size = new System.Drawing.Size(300, 39);
        layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem1.TextVisible = false;
        // 
        // simpleSeparator1
        // 
        simpleSeparator1.AllowHotTrack = false;
        simpleSeparator1.Location = new System.Drawing.Point(0, 39);
        simpleSeparator1.Name = "simpleSeparator1";
        simpleSeparator1.Size = new System.Drawing.Size(300, 11);
        simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
        // 
        // spinEdit1
        // 
        spinEdit1.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit1.Location = new System.Drawing.Point(152, 53);
        spinEdit1.Name = "spinEdit1";
        spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
        spinEdit1.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
        spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false) });
        spinEdit1.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        spinEdit1.Size = new System.Drawing.Size(136, 20);
        spinEdit1.StyleController = layoutControl1;
        spinEdit1.TabIndex = 6;
        // 
        // labelControl1
        // 
        labelControl1.Appearance.Options.UseTextOptions = true;
        labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl1.AutoEllipsis = true;
        labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl1.Location = new System.Drawing.Point(12, 53);
        labelControl1.Name = "labelControl1";
        labelControl1.Size = new System.Drawing.Size(136, 20);
        labelControl1.StyleController = layoutControl1;
        labelControl1.TabIndex = 5;
        labelControl1.Text = "Inner Indent:";
        // 
        // layoutControlItem2
        // 
        layoutControlItem2.Control = labelControl1;
        layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem2.FillControlToClientArea = false;
        layoutControlItem2.Location = new System.Drawing.Point(0, 50);
        layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem2.Name = "layoutControlItem2";
        layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem2.Size = new System.Drawing.Size(150, 26);
        layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem2.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        layoutControlItem3.Control = spinEdit1;
        layoutControlItem3.Location = new System.Drawing.Point(150, 50);
        layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem3.Size = new System.Drawing.Size(150, 26);
        layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem3.TextVisible = false;
        // 
        // spinEdit2
        // 
        spinEdit2.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit2.Location = new System.Drawing.Point(152, 79);
        spinEdit2.Name = "spinEdit2";
        spinEdit2.Properties.Appearance.Options.UseTextOptions = true;
        spinEdit2.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
        spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, false) });
        spinEdit2.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        spinEdit2.Size = new System.Drawing.Size(136, 20);
        spinEdit2.StyleController = layoutControl1;
        spinEdit2.TabIndex = 8;
        // 
        // labelControl2
        // 
        labelControl2.Appearance.Options.UseTextOptions = true;
        labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl2.AutoEllipsis = true;
        labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl2.Location = new System.Drawing.Point(12, 79);
        labelControl2.Name = "labelControl2";
        labelControl2.Size = new System.Drawing.Size(136, 20);
        labelControl2.StyleController = layoutControl1;
        labelControl2.TabIndex = 7;
        labelControl2.Text = "Weight:";
        // 
        // layoutControlItem4
        // 
        layoutControlItem4.Control = labelControl2;
        layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem4.FillControlToClientArea = false;
        layoutControlItem4.Location = new System.Drawing.Point(0, 76);
        layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem4.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem4.Name = "layoutControlItem4";
        layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem4.Size = new System.Drawing.Size(150, 26);
        layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem4.TextVisible = false;
        // 
        // layoutControlItem5
        // 
        layoutControlItem5.Control = spinEdit2;
        layoutControlItem5.Location = new System.Drawing.Point(150, 76);
        layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem5.Name = "layoutControlItem5";
        layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem5.Size = new System.Drawing.Size(150, 26);
        layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem5.TextVisible = false;
        // 
        // stackedGroupControl1
        // 
        stackedGroupControl1.Location = new System.Drawing.Point(152, 105);
        stackedGroupControl1.Name = "stackedGroupControl1";
        stackedGroupControl1.Size = new System.Drawing.Size(136, 20);
        stackedGroupControl1.TabIndex = 10;
        stackedGroupControl1.Value = null;
        // 
        // labelControl3
        // 
        labelControl3.Appearance.Options.UseTextOptions = true;
        labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl3.AutoEllipsis = true;
        labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl3.Location = new System.Drawing.Point(12, 105);
        labelControl3.Name = "labelControl3";
        labelControl3.Size = new System.Drawing.Size(136, 20);
        labelControl3.StyleController = layoutControl1;
        labelControl3.TabIndex = 9;
        labelControl3.Text = "Group:";
        // 
        // layoutControlItem6
        // 
        layoutControlItem6.Control = labelControl3;
        layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem6.FillControlToClientArea = false;
        layoutControlItem6.Location = new System.Drawing.Point(0, 102);
        layoutControlItem6.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem6.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem6.Name = "layoutControlItem6";
        layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem6.Size = new System.Drawing.Size(150, 26);
        layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem6.TextVisible = false;
        // 
        // layoutControlItem7
        // 
        layoutControlItem7.Control = stackedGroupControl1;
        layoutControlItem7.Location = new System.Drawing.Point(150, 102);
        layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem7.Name = "layoutControlItem7";
        layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem7.Size = new System.Drawing.Size(150, 26);
        layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem7.TextVisible = false;
        // 
        // spinEdit3
        // 
        spinEdit3.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit3.Location = new System.Drawing.Point(152, 131);
        spinEdit3.Name = "spinEdit3";
        spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, false) });
        spinEdit3.Properties.IsFloatValue = false;
        spinEdit3.Properties.Mask.EditMask = "N00";
        spinEdit3.Size = new System.Drawing.Size(136, 20);
        spinEdit3.StyleController = layoutControl1;
        spinEdit3.TabIndex = 12;
        // 
        // labelControl4
        // 
        labelControl4.Appearance.Options.UseTextOptions = true;
        labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl4.AutoEllipsis = true;
        labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl4.Location = new System.Drawing.Point(12, 131);
        labelControl4.Name = "labelControl4";
        labelControl4.Size = new System.Drawing.Size(136, 20);
        labelControl4.StyleController = layoutControl1;
        labelControl4.TabIndex = 11;
        labelControl4.Text = "Hole Radius Percent:";
        // 
        // layoutControlItem8
        // 
        layoutControlItem8.Control = labelControl4;
        layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem8.FillControlToClientArea = false;
        layoutControlItem8.Location = new System.Drawing.Point(0, 128);
        layoutControlItem8.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem8.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem8.Name = "layoutControlItem8";
        layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem8.Size = new System.Drawing.Size(150, 26);
        layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem8.TextVisible = false;
        // 
        // layoutControlItem9
        // 
        layoutControlItem9.Control = spinEdit3;
        layoutControlItem9.Location = new System.Drawing.Point(150, 128);
        layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem9.Name = "layoutControlItem9";
        layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem9.Size = new System.Drawing.Size(150, 26);
        layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem9.TextVisible = false;
        // 
        // spinEdit4
        // 
        spinEdit4.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit4.Location = new System.Drawing.Point(152, 157);
        spinEdit4.Name = "spinEdit4";
        spinEdit4.Properties.Appearance.Options.UseTextOptions = true;
        spinEdit4.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
        spinEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, "", null, null, false) });
        spinEdit4.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        spinEdit4.Size = new System.Drawing.Size(136, 20);
        spinEdit4.StyleController = layoutControl1;
        spinEdit4.TabIndex = 14;
        // 
        // labelControl5
        // 
        labelControl5.Appearance.Options.UseTextOptions = true;
        labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl5.AutoEllipsis = true;
        labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl5.Location = new System.Drawing.Point(12, 157);
        labelControl5.Name = "labelControl5";
        labelControl5.Size = new System.Drawing.Size(136, 20);
        labelControl5.StyleController = layoutControl1;
        labelControl5.TabIndex = 13;
        labelControl5.Text = "Height To Width Ratio:";
        // 
        // layoutControlItem10
        // 
        layoutControlItem10.Control = labelControl5;
        layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem10.FillControlToClientArea = false;
        layoutControlItem10.Location = new System.Drawing.Point(0, 154);
        layoutControlItem10.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem10.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem10.Name = "layoutControlItem10";
        layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem10.Size = new System.Drawing.Size(150, 26);
        layoutControlItem10.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem10.TextVisible = false;
        // 
        // layoutControlItem11
        // 
        layoutControlItem11.Control = spinEdit4;
        layoutControlItem11.Location = new System.Drawing.Point(150, 154);
        layoutControlItem11.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem11.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem11.Name = "layoutControlItem11";
        layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem11.Size = new System.Drawing.Size(150, 26);
        layoutControlItem11.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem11.TextVisible = false;
        // 
        // spinEdit5
        // 
        spinEdit5.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit5.Location = new System.Drawing.Point(152, 183);
        spinEdit5.Name = "spinEdit5";
        spinEdit5.Properties.Appearance.Options.UseTextOptions = true;
        spinEdit5.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
        spinEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, "", null, null, false) });
        spinEdit5.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        spinEdit5.Size = new System.Drawing.Size(136, 20);
        spinEdit5.StyleController = layoutControl1;
        spinEdit5.TabIndex = 16;
        // 
        // labelControl6
        // 
        labelControl6.Appearance.Options.UseTextOptions = true;
        labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl6.AutoEllipsis = true;
        labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl6.Location = new System.Drawing.Point(12, 183);
        labelControl6.Name = "labelControl6";
        labelControl6.Size = new System.Drawing.Size(136, 20);
        labelControl6.StyleController = layoutControl1;
        labelControl6.TabIndex = 15;
        labelControl6.Text = "Min Allowed Size Percentage:";
        // 
        // layoutControlItem12
        // 
        layoutControlItem12.Control = labelControl6;
        layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem12.FillControlToClientArea = false;
        layoutControlItem12.Location = new System.Drawing.Point(0, 180);
        layoutControlItem12.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem12.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem12.Name = "layoutControlItem12";
        layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem12.Size = new System.Drawing.Size(150, 26);
        layoutControlItem12.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem12.TextVisible = false;
        // 
        // layoutControlItem13
        // 
        layoutControlItem13.Control = spinEdit5;
        layoutControlItem13.Location = new System.Drawing.Point(150, 180);
        layoutControlItem13.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem13.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem13.Name = "layoutControlItem13";
        layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem13.Size = new System.Drawing.Size(150, 26);
        layoutControlItem13.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem13.TextVisible = false;
        // 
        // spinEdit6
        // 
        spinEdit6.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinEdit6.Location = new System.Drawing.Point(152, 209);
        spinEdit6.Name = "spinEdit6";
        spinEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, "", null, null, false) });
        spinEdit6.Properties.IsFloatValue = false;
        spinEdit6.Properties.Mask.EditMask = "N00";
        spinEdit6.Size = new System.Drawing.Size(136, 20);
        spinEdit6.StyleController = layoutControl1;
        spinEdit6.TabIndex = 18;
        // 
        // labelControl7
        // 
        labelControl7.Appearance.Options.UseTextOptions = true;
        labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl7.AutoEllipsis = true;
        labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl7.Location = new System.Drawing.Point(12, 209);
        labelControl7.Name = "labelControl7";
        labelControl7.Size = new System.Drawing.Size(136, 20);
        labelControl7.StyleController = layoutControl1;
        labelControl7.TabIndex = 17;
        labelControl7.Text = "Rotation:";
        // 
        // layoutControlItem14
        // 
        layoutControlItem14.Control = labelControl7;
        layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem14.FillControlToClientArea = false;
        layoutControlItem14.Location = new System.Drawing.Point(0, 206);
        layoutControlItem14.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem14.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem14.Name = "layoutControlItem14";
        layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem14.Size = new System.Drawing.Size(150, 26);
        layoutControlItem14.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem14.TextVisible = false;
        // 
        // layoutControlItem15
        // 
        layoutControlItem15.Control = spinEdit6;
        layoutControlItem15.Location = new System.Drawing.Point(150, 206);
        layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem15.Name = "layoutControlItem15";
        layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem15.Size = new System.Drawing.Size(150, 26);
        layoutControlItem15.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem15.TextVisible = false;
        // 
        // comboBoxEdit1
        // 
        enumElementPresentation1.EnumType = typeof(PieSweepDirection);
        enumElementPresentation1.Name = "Counterclockwise";
        enumElementPresentation1.Value = PieSweepDirection.Counterclockwise;
        comboBoxEdit1.EditValue = enumElementPresentation1;
        comboBoxEdit1.Location = new System.Drawing.Point(152, 235);
        comboBoxEdit1.Name = "comboBoxEdit1";
        comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
        enumElementPresentation2.EnumType = typeof(PieSweepDirection);
        enumElementPresentation2.Name = "Clockwise";
        enumElementPresentation2.Value = PieSweepDirection.Clockwise;
        comboBoxEdit1.Properties.Items.AddRange(new object[] { enumElementPresentation1, enumElementPresentation2 });
        comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
        comboBoxEdit1.StyleController = layoutControl1;
        comboBoxEdit1.TabIndex = 20;
        comboBoxEdit1.Tag = "SweepDirection";
        // 
        // labelControl8
        // 
        labelControl8.Appearance.Options.UseTextOptions = true;
        labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        labelControl8.AutoEllipsis = true;
        labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
        labelControl8.Location = new System.Drawing.Point(12, 235);
        labelControl8.Name = "labelControl8";
        labelControl8.Size = new System.Drawing.Size(136, 20);
        labelControl8.StyleController = layoutControl1;
        labelControl8.TabIndex = 19;
        labelControl8.Text = "Sweep Direction:";
        // 
        // layoutControlItem16
        // 
        layoutControlItem16.Control = labelControl8;
        layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutControlItem16.FillControlToClientArea = false;
        layoutControlItem16.Location = new System.Drawing.Point(0, 232);
        layoutControlItem16.MaxSize = new System.Drawing.Size(150, 0);
        layoutControlItem16.MinSize = new System.Drawing.Size(150, 1);
        layoutControlItem16.Name = "layoutControlItem16";
        layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        layoutControlItem16.Size = new System.Drawing.Size(150, 26);
        layoutControlItem16.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem16.TextVisible = false;
        // 
        // layoutControlItem17
        // 
        layoutControlItem17.Control = comboBoxEdit1;
        layoutControlItem17.Location = new System.Drawing.Point(150, 232);
        layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
        layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
        layoutControlItem17.Name = "layoutControlItem17";
        layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        layoutControlItem17.Size = new System.Drawing.Size(150, 26);
        layoutControlItem17.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem17.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        emptySpaceItem1.Location = new System.Drawing.Point(0, 258);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new System.Drawing.Size(300, 40);
        emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
        // 
        // NestedDoughnutSeriesViewOptionsControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Name = "NestedDoughnutSeriesViewOptionsControl";
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit1, PropertyName = "InnerIndent", PropertyType = typeof(double), TitleControl = labelControl1 });
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit2, PropertyName = "Weight", PropertyType = typeof(double), TitleControl = labelControl2 });
        PropertyLinks.Add(new PropertyLink() { AdapterType = typeof(StackedGroupControlAdapter), Editor = stackedGroupControl1, PropertyName = "Group", PropertyType = typeof(object), TitleControl = labelControl3 });
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit3, PropertyName = "HoleRadiusPercent", PropertyType = typeof(int), TitleControl = labelControl4 });
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit4, PropertyName = "HeightToWidthRatio", PropertyType = typeof(double), TitleControl = labelControl5 });
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit5, PropertyName = "MinAllowedSizePercentage", PropertyType = typeof(double), TitleControl = labelControl6 });
        PropertyLinks.Add(new PropertyLink() { Editor = spinEdit6, PropertyName = "Rotation", PropertyType = typeof(int), TitleControl = labelControl7 });
        PropertyLinks.Add(new PropertyLink() { Editor = comboBoxEdit1, PropertyName = "SweepDirection", PropertyType = typeof(PieSweepDirection), TitleControl = labelControl8 });
        Size = new System.Drawing.Size(300, 298);
        Titles.Add(titleElement1);
        ((System.ComponentModel.ISupportInitialize)uiOptionsBuilder1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
        ((System.ComponentModel.ISupportInitialize)GeneralGroup).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit1.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit2.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit3.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit4.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit5.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
        ((System.ComponentModel.ISupportInitialize)spinEdit6.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem15).EndInit();
        ((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem16).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ResumeLayout(false);
    }
}
