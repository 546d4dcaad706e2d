/*
 * Provides a designer panel that edits four funnel view settings: centering, automatic
 * height-to-width ratio, the ratio itself and point distance. InitializeComponent lays out a title
 * and four label/editor rows, then binds each editor to a property name through PropertyLinks; the
 * constructor then links the ratio to its auto flag.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraLayout;
    using CYMENEX.XtraLayout.Utils;
    using Padding = CYMENEX.XtraLayout.Utils.Padding;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [ModelBinding(typeof(FunnelSeriesViewModel)), ToolboxItem(false), DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    public class FunnelSeriesViewOptionsControl : ElementsOptionsControlBase {
        IContainer components;
        UIOptionsBuilder uiOptionsBuilder1;
        LayoutControl layoutControl1;
        TitleElement titleElement1;
        CheckEdit checkEdit1;
        LabelControl labelControl1;
        LayoutControlItem layoutControlItem1;
        SimpleSeparator simpleSeparator1;
        CheckEdit checkEdit2;
        LabelControl labelControl2;
        LayoutControlItem layoutControlItem2;
        LayoutControlItem layoutControlItem3;
        LayoutControlItem layoutControlItem4;
        LayoutControlItem layoutControlItem5;
        LabelControl labelControl3;
        SpinEdit spinEdit1;
        LayoutControlItem layoutControlItem6;
        LayoutControlItem layoutControlItem7;
        LabelControl labelControl4;
        SpinEdit spinEdit2;
        LayoutControlItem layoutControlItem8;
        LayoutControlItem layoutControlItem9;
        LayoutControlGroup layoutControlGroup1;
        LayoutControlGroup GeneralGroup;
        EmptySpaceItem emptySpaceItem1;

        public FunnelSeriesViewOptionsControl() {
            InitializeComponent();
            // Derives HeightToWidthRatio's state from HeightToWidthRatioAuto by negation, so auto
            // true gives false; both strings must match the PropertyName values set in
            // InitializeComponent.
            this.AddDependence<bool>("HeightToWidthRatioAuto", "HeightToWidthRatio", auto => !auto);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every item is wrapped in BeginInit/SuspendLayout before its properties are set and
        /// EndInit/ResumeLayout after. The ratio spinner's decimal {1,0,0,65536} has scale 1,
        /// giving a 0.1 step; the distance spinner's IsFloatValue false and mask N00 match its int
        /// PropertyType.
        /// </summary>
        void InitializeComponent() {
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            PropertyLink linkControl = new PropertyLink();
            PropertyLink linkControl1 = new PropertyLink();
            PropertyLink linkControl2 = new PropertyLink();
            PropertyLink linkControl3 = new PropertyLink();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.GeneralGroup = new LayoutControlGroup();
            this.titleElement1 = new TitleElement();
            this.layoutControlItem1 = new LayoutControlItem();
            this.simpleSeparator1 = new SimpleSeparator();
            this.checkEdit1 = new CheckEdit();
            this.labelControl1 = new LabelControl();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.checkEdit2 = new CheckEdit();
            this.labelControl2 = new LabelControl();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.spinEdit1 = new SpinEdit();
            this.labelControl3 = new LabelControl();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.spinEdit2 = new SpinEdit();
            this.labelControl4 = new LabelControl();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.GeneralGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // uiOptionsBuilder1
            // 
            this.uiOptionsBuilder1.DesignControl = this;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.spinEdit2);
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
            this.layoutControlGroup1.Padding = new Padding(0, 0, 0, 0);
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
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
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
            this.layoutControlItem1.Padding = new Padding(12, 2, 24, 2);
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
            this.simpleSeparator1.Spacing = new Padding(0, 0, 0, 9);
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
            this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new Point(12, 53);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Align To Center:";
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
            this.layoutControlItem2.Padding = new Padding(12, 2, 3, 3);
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
            this.layoutControlItem3.Padding = new Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new Size(150, 26);
            this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new Point(152, 79);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new Size(136, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 8;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new Point(12, 79);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Height To Width Ratio Auto:";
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
            this.layoutControlItem4.Padding = new Padding(12, 2, 3, 3);
            this.layoutControlItem4.Size = new Size(150, 26);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEdit2;
            this.layoutControlItem5.Location = new Point(150, 76);
            this.layoutControlItem5.MaxSize = new Size(0, 26);
            this.layoutControlItem5.MinSize = new Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new Size(150, 26);
            this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new Point(152, 105);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
            this.spinEdit1.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.spinEdit1.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo, "0", -1, true, true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, false)});
            this.spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEdit1.Size = new Size(136, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 10;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new Point(12, 105);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Height To Width Ratio:";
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
            this.layoutControlItem6.Padding = new Padding(12, 2, 3, 3);
            this.layoutControlItem6.Size = new Size(150, 26);
            this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.spinEdit1;
            this.layoutControlItem7.Location = new Point(150, 102);
            this.layoutControlItem7.MaxSize = new Size(0, 26);
            this.layoutControlItem7.MinSize = new Size(75, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new Padding(2, 12, 3, 3);
            this.layoutControlItem7.Size = new Size(150, 26);
            this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new Point(152, 131);
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo, "0", -1, true, true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), serializableAppearanceObject2, "", null, null, false)});
            this.spinEdit2.Properties.IsFloatValue = false;
            this.spinEdit2.Properties.Mask.EditMask = "N00";
            this.spinEdit2.Size = new Size(136, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 12;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new Point(12, 131);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "Point Distance:";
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
            this.layoutControlItem8.Padding = new Padding(12, 2, 3, 3);
            this.layoutControlItem8.Size = new Size(150, 26);
            this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.spinEdit2;
            this.layoutControlItem9.Location = new Point(150, 128);
            this.layoutControlItem9.MaxSize = new Size(0, 26);
            this.layoutControlItem9.MinSize = new Size(75, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new Padding(2, 12, 3, 3);
            this.layoutControlItem9.Size = new Size(150, 26);
            this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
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
            // FunnelSeriesViewOptionsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "FunnelSeriesViewOptionsControl";
            linkControl.Editor = this.checkEdit1;
            linkControl.PropertyName = "AlignToCenter";
            linkControl.PropertyType = typeof(bool);
            linkControl.TitleControl = this.labelControl1;
            linkControl1.Editor = this.checkEdit2;
            linkControl1.PropertyName = "HeightToWidthRatioAuto";
            linkControl1.PropertyType = typeof(bool);
            linkControl1.TitleControl = this.labelControl2;
            linkControl2.Editor = this.spinEdit1;
            linkControl2.PropertyName = "HeightToWidthRatio";
            linkControl2.PropertyType = typeof(double);
            linkControl2.TitleControl = this.labelControl3;
            linkControl3.Editor = this.spinEdit2;
            linkControl3.PropertyName = "PointDistance";
            linkControl3.PropertyType = typeof(int);
            linkControl3.TitleControl = this.labelControl4;
            this.PropertyLinks.Add(linkControl);
            this.PropertyLinks.Add(linkControl1);
            this.PropertyLinks.Add(linkControl2);
            this.PropertyLinks.Add(linkControl3);
            this.Size = new Size(300, 173);
            this.Titles.Add(this.titleElement1);
            ((ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.GeneralGroup)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
