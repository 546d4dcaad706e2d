namespace CYMENEX.XtraCharts.Designer.Native {
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Design.Model;
    using CYMENEX.XtraLayout;
    using System;
    using System.Runtime.CompilerServices;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.DXErrorProvider;
    using CYMENEX.XtraEditors.Mask;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Layout;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.ViewInfo;
    using System.Runtime;
    using System.Collections.Generic;
    using CYMENEX.XtraLayout;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.Charts.Native;
    using CYMENEX.Data;
    using CYMENEX.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Layout;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraLayout;
    using CYMENEX.XtraLayout.Utils;

    [ToolboxItem(false)]
    [DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ModelBinding(typeof(Pie3DSeriesViewModel))]
    public class Pie3DSeriesViewOptionsControl : ElementsOptionsControlBase {
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder;
        private LayoutControl layoutControl;
        private TitleElement titleElement;
        private LabelControl depthLabel;
        private SpinEdit depthEdit;
        private LabelControl sweepDirectionLabel;
        private ComboBoxEdit sweepDirectionEdit;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlGroup GeneralGroup;
        private LayoutControlItem layoutControlItem;
        private SimpleSeparator simpleSeparator;
        private LayoutControlItem depthLabelItem;
        private LayoutControlItem depthEditItem;
        private LayoutControlItem sweepDirectionLabelItem;
        private LayoutControlItem sweepDirectionEditItem;
        private EmptySpaceItem emptySpaceItem1;

        public Pie3DSeriesViewOptionsControl() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            PropertyLink propertyLink1 = new PropertyLink();
            PropertyLink propertyLink2 = new PropertyLink();
            uiOptionsBuilder = new UIOptionsBuilder();
            layoutControl = new LayoutControl();
            layoutControlGroup = new LayoutControlGroup();
            GeneralGroup = new LayoutControlGroup();
            titleElement = new TitleElement();
            layoutControlItem = new LayoutControlItem();
            simpleSeparator = new SimpleSeparator();
            depthLabel = new LabelControl();
            depthEdit = new SpinEdit();
            depthLabelItem = new LayoutControlItem();
            depthEditItem = new LayoutControlItem();
            sweepDirectionLabel = new LabelControl();
            sweepDirectionEdit = new ComboBoxEdit();
            sweepDirectionLabelItem = new LayoutControlItem();
            sweepDirectionEditItem = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(GeneralGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(depthEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(depthLabelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(depthEditItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionLabelItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionEditItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(titleElement);
            layoutControl.Controls.Add(depthLabel);
            layoutControl.Controls.Add(depthEdit);
            layoutControl.Controls.Add(sweepDirectionLabel);
            layoutControl.Controls.Add(sweepDirectionEdit);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl1";
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup;
            layoutControl.Size = new System.Drawing.Size(300, 148);
            layoutControl.TabIndex = 0;
            layoutControlGroup.GroupBordersVisible = false;
            layoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            GeneralGroup,
            emptySpaceItem1});
            layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup.Name = "layoutControlGroup1";
            layoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup.Size = new System.Drawing.Size(300, 148);
            layoutControlGroup.TextVisible = false;
            GeneralGroup.GroupBordersVisible = false;
            GeneralGroup.Items.AddRange(new BaseLayoutItem[] {
            layoutControlItem,
            simpleSeparator,
            depthLabelItem,
            depthEditItem,
            sweepDirectionLabelItem,
            sweepDirectionEditItem});
            GeneralGroup.Location = new System.Drawing.Point(0, 0);
            GeneralGroup.Name = "GeneralGroup";
            GeneralGroup.Size = new System.Drawing.Size(300, 102);
            titleElement.AllowHtmlString = true;
            titleElement.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement.Appearance.Options.UseFont = true;
            titleElement.Location = new System.Drawing.Point(12, 24);
            titleElement.Margin = new System.Windows.Forms.Padding(0);
            titleElement.Name = "titleElement1";
            titleElement.Prefix = "VIEW: ";
            titleElement.Size = new System.Drawing.Size(286, 13);
            titleElement.StyleController = layoutControl;
            titleElement.TabIndex = 4;
            titleElement.Text = "VIEW: GENERAL";
            titleElement.Title = "GENERAL";
            layoutControlItem.Control = titleElement;
            layoutControlItem.Location = new System.Drawing.Point(0, 0);
            layoutControlItem.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem.Name = "layoutControlItem1";
            layoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem.Size = new System.Drawing.Size(300, 39);
            layoutControlItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem.TextVisible = false;
            simpleSeparator.AllowHotTrack = false;
            simpleSeparator.Location = new System.Drawing.Point(0, 39);
            simpleSeparator.Name = "simpleSeparator1";
            simpleSeparator.Size = new System.Drawing.Size(300, 11);
            simpleSeparator.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            depthLabel.Appearance.Options.UseTextOptions = true;
            depthLabel.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            depthLabel.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            depthLabel.AutoEllipsis = true;
            depthLabel.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            depthLabel.Location = new System.Drawing.Point(12, 53);
            depthLabel.Name = "labelControl1";
            depthLabel.Size = new System.Drawing.Size(136, 20);
            depthLabel.StyleController = layoutControl;
            depthLabel.TabIndex = 5;
            depthLabel.Text = "Depth:";
            depthEdit.EditValue = ((object)(0M));
            depthEdit.Location = new System.Drawing.Point(152, 53);
            depthEdit.Name = "spinEdit1";
            depthEdit.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
            depthEdit.Properties.IsFloatValue = false;
            depthEdit.Properties.Mask.EditMask = "N00";
            depthEdit.Size = new System.Drawing.Size(136, 20);
            depthEdit.StyleController = layoutControl;
            depthEdit.TabIndex = 6;
            depthLabelItem.Control = depthLabel;
            depthLabelItem.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            depthLabelItem.FillControlToClientArea = false;
            depthLabelItem.Location = new System.Drawing.Point(0, 50);
            depthLabelItem.MaxSize = new System.Drawing.Size(150, 0);
            depthLabelItem.MinSize = new System.Drawing.Size(150, 1);
            depthLabelItem.Name = "layoutControlItem2";
            depthLabelItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            depthLabelItem.Size = new System.Drawing.Size(150, 26);
            depthLabelItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            depthLabelItem.TextSize = new System.Drawing.Size(0, 0);
            depthLabelItem.TextVisible = false;
            depthEditItem.Control = depthEdit;
            depthEditItem.Location = new System.Drawing.Point(150, 50);
            depthEditItem.MaxSize = new System.Drawing.Size(0, 26);
            depthEditItem.MinSize = new System.Drawing.Size(75, 26);
            depthEditItem.Name = "layoutControlItem3";
            depthEditItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            depthEditItem.Size = new System.Drawing.Size(150, 26);
            depthEditItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            depthEditItem.TextSize = new System.Drawing.Size(0, 0);
            depthEditItem.TextVisible = false;
            sweepDirectionLabel.Appearance.Options.UseTextOptions = true;
            sweepDirectionLabel.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            sweepDirectionLabel.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            sweepDirectionLabel.AutoEllipsis = true;
            sweepDirectionLabel.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            sweepDirectionLabel.Location = new System.Drawing.Point(12, 79);
            sweepDirectionLabel.Name = "labelControl2";
            sweepDirectionLabel.Size = new System.Drawing.Size(136, 20);
            sweepDirectionLabel.StyleController = layoutControl;
            sweepDirectionLabel.TabIndex = 7;
            sweepDirectionLabel.Text = "Sweep Direction:";
            enumElementPresentation1.EnumType = typeof(PieSweepDirection);
            enumElementPresentation1.Name = "Counterclockwise";
            enumElementPresentation1.Value = PieSweepDirection.Counterclockwise;
            sweepDirectionEdit.EditValue = enumElementPresentation1;
            sweepDirectionEdit.Location = new System.Drawing.Point(152, 79);
            sweepDirectionEdit.Name = "comboBoxEdit1";
            sweepDirectionEdit.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation2.EnumType = typeof(PieSweepDirection);
            enumElementPresentation2.Name = "Clockwise";
            enumElementPresentation2.Value = PieSweepDirection.Clockwise;
            sweepDirectionEdit.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2});
            sweepDirectionEdit.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            sweepDirectionEdit.Size = new System.Drawing.Size(136, 20);
            sweepDirectionEdit.StyleController = layoutControl;
            sweepDirectionEdit.TabIndex = 8;
            sweepDirectionEdit.Tag = "SweepDirection";
            sweepDirectionLabelItem.Control = sweepDirectionLabel;
            sweepDirectionLabelItem.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            sweepDirectionLabelItem.FillControlToClientArea = false;
            sweepDirectionLabelItem.Location = new System.Drawing.Point(0, 76);
            sweepDirectionLabelItem.MaxSize = new System.Drawing.Size(150, 0);
            sweepDirectionLabelItem.MinSize = new System.Drawing.Size(150, 1);
            sweepDirectionLabelItem.Name = "layoutControlItem4";
            sweepDirectionLabelItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            sweepDirectionLabelItem.Size = new System.Drawing.Size(150, 26);
            sweepDirectionLabelItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            sweepDirectionLabelItem.TextSize = new System.Drawing.Size(0, 0);
            sweepDirectionLabelItem.TextVisible = false;
            sweepDirectionEditItem.Control = sweepDirectionEdit;
            sweepDirectionEditItem.Location = new System.Drawing.Point(150, 76);
            sweepDirectionEditItem.MaxSize = new System.Drawing.Size(0, 26);
            sweepDirectionEditItem.MinSize = new System.Drawing.Size(75, 26);
            sweepDirectionEditItem.Name = "layoutControlItem5";
            sweepDirectionEditItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            sweepDirectionEditItem.Size = new System.Drawing.Size(150, 26);
            sweepDirectionEditItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            sweepDirectionEditItem.TextSize = new System.Drawing.Size(0, 0);
            sweepDirectionEditItem.TextVisible = false;
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 102);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(300, 46);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(layoutControl);
            this.Name = "Pie3DSeriesViewOptionsControl";
            propertyLink1.Editor = depthEdit;
            propertyLink1.PropertyName = "Depth";
            propertyLink1.PropertyType = typeof(int);
            propertyLink1.TitleControl = depthLabel;
            propertyLink2.Editor = sweepDirectionEdit;
            propertyLink2.PropertyName = "SweepDirection";
            propertyLink2.PropertyType = typeof(PieSweepDirection);
            propertyLink2.TitleControl = sweepDirectionLabel;
            this.PropertyLinks.Add(propertyLink1);
            this.PropertyLinks.Add(propertyLink2);
            this.Size = new System.Drawing.Size(300, 148);
            this.Titles.Add(titleElement);
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(GeneralGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(depthEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(depthLabelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(depthEditItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionLabelItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sweepDirectionEditItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
