/*
 * A designer options panel for editing a full-stacked-area series label model. InitializeComponent
 * builds four titled sections (General, Text Options, Appearance, Border), each a column of label
 * and editor pairs, and binds each editor to a model property path through PropertyLinks, some of
 * them nested such as Border.Thickness or FillStyle.HatchFillOptionsModel.Color2. The constructor
 * then registers dependency rules that pair a source property with a target property and a
 * predicate over the source value. Most rules key off LabelsVisibility, Border.Visibility or
 * FillStyle.FillMode, and some predicates also read the current Model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.XtraCharts.Designer.Native
{
    /// <summary>
    /// ModelBinding ties this control to FullStackedAreaSeriesLabelModel, ToolboxItem(false) keeps
    /// it out of the toolbox, and DesignerSerializer names its serializer by assembly-qualified
    /// type string.
    /// </summary>
    [DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral"), ModelBinding(typeof(FullStackedAreaSeriesLabelModel)), ToolboxItem(false)]
    public class FullStackedAreaSeriesLabelOptionsControl : ElementsOptionsControlBase
    {
        /// <summary>
        /// Casts the base model on every read, so it throws InvalidCastException if a model of
        /// another type is bound. The dependency predicates call it when they are evaluated, not
        /// when they are registered, so they see current values.
        /// </summary>
        FullStackedAreaSeriesLabelModel Model { get { return (FullStackedAreaSeriesLabelModel)base.Model; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FullStackedAreaSeriesLabelOptionsControl"/> class.
        /// </summary>
        public FullStackedAreaSeriesLabelOptionsControl()
        {
            // Runs first so that every editor and property link exists before any dependency rule
            // is added.
            InitializeComponent();
            // The predicate returns true when Border.Visibility is True or Default and
            // LabelsVisibility is True. For example, Default border with True labels gives true,
            // but any border value with Default labels gives false.
            this.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color",
                visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            // Same condition as for Border.Color, applied to the thickness spin editor.
            this.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness",
                visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            // From here, LabelsVisibility is the source property and only True passes. Default and
            // False both give false.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor",
                visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor",
                visibility => visibility == DefaultBoolean.True);
            // The border visibility check box itself depends only on LabelsVisibility, not on its
            // own value.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility",
                visibility => visibility == DefaultBoolean.True);
            // Repeats the Border.Color condition with the roles swapped. This predicate receives
            // LabelsVisibility and reads Border.Visibility from Model, so the condition is
            // registered under both source properties.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color",
                visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            // Mirror of the Border.Color rule above for thickness. With LabelsVisibility True and
            // Border.Visibility False it gives false.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness",
                visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            // The fill mode combo depends on labels being visible, while the fill sub-editors
            // below depend on the fill mode.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode",
                visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility",
                visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern",
                visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextOrientation",
                visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment",
                visibility => visibility == DefaultBoolean.True);

            // These fill rules pass EditorActivity.Visible, which the LabelsVisibility rules do
            // not. Hatch style and its Color2 pass only for FillMode.Hatch, so Empty, Solid and
            // Gradient all give false for them.
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle",
                EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2",
                EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            // Rectangle gradient mode and its Color2 pass only for FillMode.Gradient. A mode is
            // never true for both hatch and gradient editors at once.
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode",
                EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2",
                EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            // PolygonGradientFillOptions are hidden
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode",
                EditorActivity.Visible, fillMode => false);
            // The predicate ignores fillMode and returns a constant false, so no fill mode makes
            // this editor's rule pass.
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2",
                EditorActivity.Visible, fillMode => false);
        }

        /// <summary>
        /// Follows the standard dispose pattern: disposing is true for an explicit Dispose call and
        /// false from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on explicit disposal and only if it is non-null.
            // Finalizer-time cleanup must not touch other managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs after the container has been disposed, so the base class cleans up last.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation5 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation6 = new EnumElementPresentation();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.titleElement1 = new TitleElement();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.titleElement2 = new TitleElement();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.patternControl1 = new PatternControl();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.titleElement3 = new TitleElement();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit6 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.titleElement4 = new TitleElement();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit6 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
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
            this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.patternControl1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.comboBoxEdit3);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.comboBoxEdit4);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.comboBoxEdit5);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.colorPickEdit4);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.comboBoxEdit6);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.colorPickEdit5);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.checkEdit3);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.colorPickEdit6);
            this.layoutControl1.Controls.Add(this.labelControl17);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 669);
            this.layoutControl1.TabIndex = 0;
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new System.Drawing.Size(286, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "GENERAL";
            this.titleElement1.Title = "GENERAL";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Visibility:";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(152, 41);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AllowGrayed = true;
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(136, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 6;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(12, 67);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Line Visibility:";
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 67);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.AllowGrayed = true;
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(136, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 8;
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 114);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(286, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 9;
            this.titleElement2.Text = "TEXT OPTIONS";
            this.titleElement2.Title = "TEXT OPTIONS";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(12, 143);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 10;
            this.labelControl3.Text = "Text Pattern:";
            // 
            // patternControl1
            // 
            this.patternControl1.EditValue = "";
            this.patternControl1.Location = new System.Drawing.Point(152, 143);
            this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
            this.patternControl1.Name = "patternControl1";
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton() });
            this.patternControl1.Size = new System.Drawing.Size(136, 20);
            this.patternControl1.StyleController = this.layoutControl1;
            this.patternControl1.TabIndex = 11;
            this.patternControl1.Value = "";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(12, 169);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Text Orientation:";
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            enumElementPresentation1.Name = "Horizontal";
            enumElementPresentation1.Value = CYMENEX.XtraCharts.TextOrientation.Horizontal;
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 169);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.TextOrientation), Name = "TopToBottom", Value = CYMENEX.XtraCharts.TextOrientation.TopToBottom },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.TextOrientation), Name = "BottomToTop", Value = CYMENEX.XtraCharts.TextOrientation.BottomToTop }});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 13;
            this.comboBoxEdit1.Tag = "TextOrientation";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(12, 195);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 14;
            this.labelControl5.Text = "Text Alignment:";
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation2.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation2.Name = "Near";
            enumElementPresentation2.Value = System.Drawing.StringAlignment.Near;
            this.comboBoxEdit2.EditValue = enumElementPresentation2;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 195);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation2,
            new EnumElementPresentation { EnumType = typeof(System.Drawing.StringAlignment), Name = "Center", Value = System.Drawing.StringAlignment.Center },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.StringAlignment), Name = "Far", Value = System.Drawing.StringAlignment.Far }});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 15;
            this.comboBoxEdit2.Tag = "TextAlignment";
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 242);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new System.Drawing.Size(286, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 16;
            this.titleElement3.Text = "APPEARANCE";
            this.titleElement3.Title = "APPEARANCE";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(12, 271);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(136, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 17;
            this.labelControl6.Text = "Text Color:";
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit1.Location = new System.Drawing.Point(152, 271);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit1.StyleController = this.layoutControl1;
            this.colorPickEdit1.TabIndex = 18;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.Location = new System.Drawing.Point(12, 297);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(136, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 19;
            this.labelControl7.Text = "Back Color:";
            // 
            // colorPickEdit2
            // 
            this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit2.Location = new System.Drawing.Point(152, 297);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit2.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit2.StyleController = this.layoutControl1;
            this.colorPickEdit2.TabIndex = 20;
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(12, 323);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(136, 20);
            this.labelControl8.StyleController = this.layoutControl1;
            this.labelControl8.TabIndex = 21;
            this.labelControl8.Text = "Fill Mode:";
            // 
            // comboBoxEdit3
            // 
            enumElementPresentation3.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation3.Name = "Empty";
            enumElementPresentation3.Value = CYMENEX.XtraCharts.FillMode.Empty;
            this.comboBoxEdit3.EditValue = enumElementPresentation3;
            this.comboBoxEdit3.Location = new System.Drawing.Point(152, 323);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            enumElementPresentation3,
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.FillMode), Name = "Solid", Value = CYMENEX.XtraCharts.FillMode.Solid },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.FillMode), Name = "Gradient", Value = CYMENEX.XtraCharts.FillMode.Gradient },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.FillMode), Name = "Hatch", Value = CYMENEX.XtraCharts.FillMode.Hatch }});
            this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit3.StyleController = this.layoutControl1;
            this.comboBoxEdit3.TabIndex = 22;
            this.comboBoxEdit3.Tag = "FillMode";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl9.AutoEllipsis = true;
            this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Location = new System.Drawing.Point(12, 349);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(136, 20);
            this.labelControl9.StyleController = this.layoutControl1;
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Hatch Style:";
            // 
            // comboBoxEdit4
            // 
            enumElementPresentation4.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation4.Name = "Horizontal";
            enumElementPresentation4.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            this.comboBoxEdit4.EditValue = enumElementPresentation4;
            this.comboBoxEdit4.Location = new System.Drawing.Point(152, 349);
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
            enumElementPresentation4,
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Horizontal", Value = System.Drawing.Drawing2D.HatchStyle.Horizontal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Vertical", Value = System.Drawing.Drawing2D.HatchStyle.Vertical },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "ForwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "BackwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LargeGrid", Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LargeGrid", Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LargeGrid", Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DiagonalCross", Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent05", Value = System.Drawing.Drawing2D.HatchStyle.Percent05 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent10", Value = System.Drawing.Drawing2D.HatchStyle.Percent10 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent20", Value = System.Drawing.Drawing2D.HatchStyle.Percent20 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent25", Value = System.Drawing.Drawing2D.HatchStyle.Percent25 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent30", Value = System.Drawing.Drawing2D.HatchStyle.Percent30 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent40", Value = System.Drawing.Drawing2D.HatchStyle.Percent40 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent50", Value = System.Drawing.Drawing2D.HatchStyle.Percent50 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent60", Value = System.Drawing.Drawing2D.HatchStyle.Percent60 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent70", Value = System.Drawing.Drawing2D.HatchStyle.Percent70 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent75", Value = System.Drawing.Drawing2D.HatchStyle.Percent75 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent80", Value = System.Drawing.Drawing2D.HatchStyle.Percent80 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Percent90", Value = System.Drawing.Drawing2D.HatchStyle.Percent90 },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LightDownwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LightUpwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DarkDownwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DarkUpwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "WideDownwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "WideUpwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LightVertical", Value = System.Drawing.Drawing2D.HatchStyle.LightVertical },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LightHorizontal", Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "NarrowVertical", Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "NarrowHorizontal", Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DarkVertical", Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DarkHorizontal", Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DashedDownwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DashedUpwardDiagonal", Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DashedHorizontal", Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DashedVertical", Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "SmallConfetti", Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LargeConfetti", Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "ZigZag", Value = System.Drawing.Drawing2D.HatchStyle.ZigZag },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Wave", Value = System.Drawing.Drawing2D.HatchStyle.Wave },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DiagonalBrick", Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "HorizontalBrick", Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Weave", Value = System.Drawing.Drawing2D.HatchStyle.Weave },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Plaid", Value = System.Drawing.Drawing2D.HatchStyle.Plaid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Divot", Value = System.Drawing.Drawing2D.HatchStyle.Divot },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DottedGrid", Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "DottedDiamond", Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Shingle", Value = System.Drawing.Drawing2D.HatchStyle.Shingle },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Trellis", Value = System.Drawing.Drawing2D.HatchStyle.Trellis },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "Sphere", Value = System.Drawing.Drawing2D.HatchStyle.Sphere },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "SmallGrid", Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "SmallCheckerBoard", Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "LargeCheckerBoard", Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "OutlinedDiamond", Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond },
            new EnumElementPresentation { EnumType = typeof(System.Drawing.Drawing2D.HatchStyle), Name = "SolidDiamond", Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond }});
            this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit4.StyleController = this.layoutControl1;
            this.comboBoxEdit4.TabIndex = 24;
            this.comboBoxEdit4.Tag = "HatchStyle";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl10.AutoEllipsis = true;
            this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(12, 375);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(136, 20);
            this.labelControl10.StyleController = this.layoutControl1;
            this.labelControl10.TabIndex = 25;
            this.labelControl10.Text = "Color 2:";
            // 
            // colorPickEdit3
            // 
            this.colorPickEdit3.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit3.Location = new System.Drawing.Point(152, 375);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit3.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit3.StyleController = this.layoutControl1;
            this.colorPickEdit3.TabIndex = 26;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl11.Location = new System.Drawing.Point(12, 401);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(136, 20);
            this.labelControl11.StyleController = this.layoutControl1;
            this.labelControl11.TabIndex = 27;
            this.labelControl11.Text = "Gradient Mode:";
            // 
            // comboBoxEdit5
            // 
            enumElementPresentation5.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation5.Name = "TopToBottom";
            enumElementPresentation5.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
            this.comboBoxEdit5.EditValue = enumElementPresentation5;
            this.comboBoxEdit5.Location = new System.Drawing.Point(152, 401);
            this.comboBoxEdit5.Name = "comboBoxEdit5";
            this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
            enumElementPresentation5,
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "BottomToTop", Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomToTop },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "LeftToRight", Value = CYMENEX.XtraCharts.RectangleGradientMode.LeftToRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "RightToLeft", Value = CYMENEX.XtraCharts.RectangleGradientMode.RightToLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "TopLeftToBottomRight", Value = CYMENEX.XtraCharts.RectangleGradientMode.TopLeftToBottomRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "BottomRightToTopLeft", Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomRightToTopLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "TopRightToBottomLeft", Value = CYMENEX.XtraCharts.RectangleGradientMode.TopRightToBottomLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "BottomLeftToTopRight", Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomLeftToTopRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "FromCenterHorizontal", Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterHorizontal },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "ToCenterHorizontal", Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterHorizontal },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "FromCenterVertical", Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterVertical },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), Name = "ToCenterVertical", Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterVertical }});
            this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit5.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit5.StyleController = this.layoutControl1;
            this.comboBoxEdit5.TabIndex = 28;
            this.comboBoxEdit5.Tag = "GradientMode";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl12.AutoEllipsis = true;
            this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(12, 427);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(136, 20);
            this.labelControl12.StyleController = this.layoutControl1;
            this.labelControl12.TabIndex = 29;
            this.labelControl12.Text = "Color 2:";
            // 
            // colorPickEdit4
            // 
            this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit4.Location = new System.Drawing.Point(152, 427);
            this.colorPickEdit4.Name = "colorPickEdit4";
            this.colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit4.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit4.StyleController = this.layoutControl1;
            this.colorPickEdit4.TabIndex = 30;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl13.Location = new System.Drawing.Point(12, 453);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 31;
            this.labelControl13.Text = "Gradient Mode:";
            // 
            // comboBoxEdit6
            // 
            enumElementPresentation6.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation6.Name = "TopToBottom";
            enumElementPresentation6.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
            this.comboBoxEdit6.EditValue = enumElementPresentation6;
            this.comboBoxEdit6.Location = new System.Drawing.Point(152, 453);
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            enumElementPresentation6,
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "BottomToTop", Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomToTop },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "LeftToRight", Value = CYMENEX.XtraCharts.PolygonGradientMode.LeftToRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "RightToLeft", Value = CYMENEX.XtraCharts.PolygonGradientMode.RightToLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "TopLeftToBottomRight", Value = CYMENEX.XtraCharts.PolygonGradientMode.TopLeftToBottomRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "BottomRightToTopLeft", Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomRightToTopLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "TopRightToBottomLeft", Value = CYMENEX.XtraCharts.PolygonGradientMode.TopRightToBottomLeft },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "BottomLeftToTopRight", Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomLeftToTopRight },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "ToCenter", Value = CYMENEX.XtraCharts.PolygonGradientMode.ToCenter },
            new EnumElementPresentation { EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), Name = "FromCenter", Value = CYMENEX.XtraCharts.PolygonGradientMode.FromCenter }});
            this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit6.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit6.StyleController = this.layoutControl1;
            this.comboBoxEdit6.TabIndex = 32;
            this.comboBoxEdit6.Tag = "GradientMode";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl14.AutoEllipsis = true;
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl14.Location = new System.Drawing.Point(12, 479);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(136, 20);
            this.labelControl14.StyleController = this.layoutControl1;
            this.labelControl14.TabIndex = 33;
            this.labelControl14.Text = "Color 2:";
            // 
            // colorPickEdit5
            // 
            this.colorPickEdit5.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit5.Location = new System.Drawing.Point(152, 479);
            this.colorPickEdit5.Name = "colorPickEdit5";
            this.colorPickEdit5.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit5.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit5.StyleController = this.layoutControl1;
            this.colorPickEdit5.TabIndex = 34;
            // 
            // titleElement4
            // 
            this.titleElement4.AllowHtmlString = true;
            this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement4.Appearance.Options.UseFont = true;
            this.titleElement4.Location = new System.Drawing.Point(12, 526);
            this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement4.Name = "titleElement4";
            this.titleElement4.Size = new System.Drawing.Size(286, 13);
            this.titleElement4.StyleController = this.layoutControl1;
            this.titleElement4.TabIndex = 35;
            this.titleElement4.Text = "BORDER";
            this.titleElement4.Title = "BORDER";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.Location = new System.Drawing.Point(12, 555);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(136, 20);
            this.labelControl15.StyleController = this.layoutControl1;
            this.labelControl15.TabIndex = 36;
            this.labelControl15.Text = "Border Visibility:";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(152, 555);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.AllowGrayed = true;
            this.checkEdit3.Properties.Caption = "";
            this.checkEdit3.Size = new System.Drawing.Size(136, 19);
            this.checkEdit3.StyleController = this.layoutControl1;
            this.checkEdit3.TabIndex = 37;
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl16.Location = new System.Drawing.Point(12, 581);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(136, 20);
            this.labelControl16.StyleController = this.layoutControl1;
            this.labelControl16.TabIndex = 38;
            this.labelControl16.Text = "Border Color:";
            // 
            // colorPickEdit6
            // 
            this.colorPickEdit6.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit6.Location = new System.Drawing.Point(152, 581);
            this.colorPickEdit6.Name = "colorPickEdit6";
            this.colorPickEdit6.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit6.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit6.StyleController = this.layoutControl1;
            this.colorPickEdit6.TabIndex = 39;
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl17.AutoEllipsis = true;
            this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl17.Location = new System.Drawing.Point(12, 607);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(136, 20);
            this.labelControl17.StyleController = this.layoutControl1;
            this.labelControl17.TabIndex = 40;
            this.labelControl17.Text = "Border Thickness:";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 607);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(136, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 41;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.layoutControlGroup2,
            this.AppearanceGroup,
            this.BorderGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 669);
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
            this.layoutControlItem5});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(300, 90);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(300, 27);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 38);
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
            this.layoutControlItem3.Control = this.checkEdit1;
            this.layoutControlItem3.Location = new System.Drawing.Point(150, 38);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 64);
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
            this.layoutControlItem5.Control = this.checkEdit2;
            this.layoutControlItem5.Location = new System.Drawing.Point(150, 64);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 90);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(300, 128);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.titleElement2;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem6.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl3;
            this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem7.FillControlToClientArea = false;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem7.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.patternControl1;
            this.layoutControlItem8.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem9.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.comboBoxEdit1;
            this.layoutControlItem10.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.labelControl5;
            this.layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem11.FillControlToClientArea = false;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 102);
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
            this.layoutControlItem12.Control = this.comboBoxEdit2;
            this.layoutControlItem12.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.simpleSeparator3,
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
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.layoutControlItem31});
            this.AppearanceGroup.Location = new System.Drawing.Point(0, 218);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new System.Drawing.Size(300, 284);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.titleElement3;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem13.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.labelControl6;
            this.layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem14.FillControlToClientArea = false;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem14.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.colorPickEdit1;
            this.layoutControlItem15.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem15.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.labelControl7;
            this.layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem16.FillControlToClientArea = false;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem16.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem16.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem16.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.colorPickEdit2;
            this.layoutControlItem17.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem17.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.labelControl8;
            this.layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem18.FillControlToClientArea = false;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem18.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem18.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem18.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.comboBoxEdit3;
            this.layoutControlItem19.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem19.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.labelControl9;
            this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem20.FillControlToClientArea = false;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 128);
            this.layoutControlItem20.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem20.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem20.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.comboBoxEdit4;
            this.layoutControlItem21.Location = new System.Drawing.Point(150, 128);
            this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem21.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.labelControl10;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem22.FillControlToClientArea = false;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 154);
            this.layoutControlItem22.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem22.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem22.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.colorPickEdit3;
            this.layoutControlItem23.Location = new System.Drawing.Point(150, 154);
            this.layoutControlItem23.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem23.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem23.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.labelControl11;
            this.layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem24.FillControlToClientArea = false;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 180);
            this.layoutControlItem24.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem24.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem24.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.comboBoxEdit5;
            this.layoutControlItem25.Location = new System.Drawing.Point(150, 180);
            this.layoutControlItem25.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem25.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem25.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.labelControl12;
            this.layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem26.FillControlToClientArea = false;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 206);
            this.layoutControlItem26.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem26.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem26.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.colorPickEdit4;
            this.layoutControlItem27.Location = new System.Drawing.Point(150, 206);
            this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem27.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem27.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.labelControl13;
            this.layoutControlItem28.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem28.FillControlToClientArea = false;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 232);
            this.layoutControlItem28.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem28.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem28.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.comboBoxEdit6;
            this.layoutControlItem29.Location = new System.Drawing.Point(150, 232);
            this.layoutControlItem29.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem29.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem29.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.labelControl14;
            this.layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem30.FillControlToClientArea = false;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 258);
            this.layoutControlItem30.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem30.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem30.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.colorPickEdit5;
            this.layoutControlItem31.Location = new System.Drawing.Point(150, 258);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem31.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // BorderGroup
            // 
            this.BorderGroup.GroupBordersVisible = false;
            this.BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem32,
            this.simpleSeparator4,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.layoutControlItem37,
            this.layoutControlItem38});
            this.BorderGroup.Location = new System.Drawing.Point(0, 502);
            this.BorderGroup.Name = "BorderGroup";
            this.BorderGroup.Size = new System.Drawing.Size(300, 128);
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.titleElement4;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem32.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem32.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem32.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            this.simpleSeparator4.AllowHotTrack = false;
            this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator4.Name = "simpleSeparator4";
            this.simpleSeparator4.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.labelControl15;
            this.layoutControlItem33.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem33.FillControlToClientArea = false;
            this.layoutControlItem33.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem33.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.checkEdit3;
            this.layoutControlItem34.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem34.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.labelControl16;
            this.layoutControlItem35.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem35.FillControlToClientArea = false;
            this.layoutControlItem35.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem35.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem35.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem35.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.colorPickEdit6;
            this.layoutControlItem36.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem36.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.labelControl17;
            this.layoutControlItem37.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem37.FillControlToClientArea = false;
            this.layoutControlItem37.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem37.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem37.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem37.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.Control = this.spinEdit1;
            this.layoutControlItem38.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem38.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem38.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem38.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem38.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 630);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(300, 39);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // FullStackedAreaSeriesLabelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "FullStackedAreaSeriesLabelOptionsControl";
            this.PropertyLinks.Add(new PropertyLink { Editor = this.checkEdit1, PropertyName = "LabelsVisibility", PropertyType = typeof(CYMENEX.Utils.DefaultBoolean), TitleControl = this.labelControl1 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit1, PropertyName = "TextColor", PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl6 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit2, PropertyName = "BackColor", PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl7 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.checkEdit3, PropertyFullName = new string[] {
            "Border",
            "Visibility"}, PropertyType = typeof(CYMENEX.Utils.DefaultBoolean), TitleControl = this.labelControl15 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit6, PropertyFullName = new string[] {
            "Border",
            "Color"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl16 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.spinEdit1, PropertyFullName = new string[] {
            "Border",
            "Thickness"}, PropertyType = typeof(int), TitleControl = this.labelControl17 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit3, PropertyFullName = new string[] {
            "FillStyle",
            "FillMode"}, PropertyType = typeof(CYMENEX.XtraCharts.FillMode), TitleControl = this.labelControl8 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit4, PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "HatchStyle"}, PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle), TitleControl = this.labelControl9 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit3, PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl10 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit5, PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), TitleControl = this.labelControl11 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit4, PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl12 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit6, PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), TitleControl = this.labelControl13 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.colorPickEdit5, PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl14 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.checkEdit2, PropertyName = "LineVisibility", PropertyType = typeof(CYMENEX.Utils.DefaultBoolean), TitleControl = this.labelControl2 });
            this.PropertyLinks.Add(new PropertyLink { AdapterType = typeof(PatternControlAdapter), Editor = this.patternControl1, PropertyName = "TextPattern", PropertyType = typeof(string), TitleControl = this.labelControl3 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit1, PropertyName = "TextOrientation", PropertyType = typeof(CYMENEX.XtraCharts.TextOrientation), TitleControl = this.labelControl4 });
            this.PropertyLinks.Add(new PropertyLink { Editor = this.comboBoxEdit2, PropertyName = "TextAlignment", PropertyType = typeof(System.Drawing.StringAlignment), TitleControl = this.labelControl5 });
            this.Size = new System.Drawing.Size(300, 669);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            this.Titles.Add(this.titleElement4);
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Component container that Dispose releases when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        /// <summary>
        /// Hosts every label and editor. It is docked to fill the control, and its root group
        /// stacks the four sections plus the trailing empty space.
        /// </summary>
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// AllowGrayed enables a third, indeterminate state. The editor is linked to
        /// LabelsVisibility, a DefaultBoolean, and is the source of most dependency rules.
        /// </summary>
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Linked to LineVisibility. It also allows the grayed state.
        /// </summary>
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// Linked to TextPattern through PatternControlAdapter instead of the default binding path.
        /// </summary>
        private PatternControl patternControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        /// <summary>
        /// Offers the three TextOrientation values and disables free text entry, so only listed
        /// items can be chosen.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private TitleElement titleElement3;
        private CYMENEX.XtraEditors.LabelControl labelControl6;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl7;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl8;
        /// <summary>
        /// Linked to FillStyle.FillMode with items Empty, Solid, Gradient and Hatch. It drives the
        /// visibility rules for the hatch and gradient editors below it.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Linked to FillStyle.HatchFillOptionsModel.HatchStyle and visible only in Hatch mode.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl11;
        /// <summary>
        /// Linked to the rectangle gradient mode and shown only for Gradient fill.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit5;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl13;
        /// <summary>
        /// Linked to PolygonGradientFillOptionsModel.GradientMode. Its constructor rule always
        /// returns false, together with that of colorPickEdit5.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl14;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit5;
        private TitleElement titleElement4;
        private CYMENEX.XtraEditors.LabelControl labelControl15;
        /// <summary>
        /// Linked to Border.Visibility. It also allows the grayed state, and Default counts as
        /// visible in the border rules.
        /// </summary>
        private CYMENEX.XtraEditors.CheckEdit checkEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl16;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl17;
        /// <summary>
        /// Linked to Border.Thickness as int. IsFloatValue is false and the mask is N00, so only
        /// whole numbers are entered.
        /// </summary>
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// First section: title, separator, then the Visibility and Line Visibility rows, 90 pixels
        /// tall at y 0.
        /// </summary>
        private CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        /// <summary>
        /// Appearance section at y 218, 284 pixels tall. It holds all nine color and fill rows,
        /// including the polygon gradient rows.
        /// </summary>
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        /// <summary>
        /// Border section at y 502, 128 pixels tall, ending at y 630.
        /// </summary>
        private CYMENEX.XtraLayout.LayoutControlGroup BorderGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem37;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem38;
        /// <summary>
        /// Fills the last 39 pixels, from y 630 to 669, so the sections stay packed at the top.
        /// </summary>
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
