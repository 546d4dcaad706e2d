/*
 * Builds the designer panel that edits an axis's options. InitializeComponent creates labelled
 * editors and stacks them in seven titled layout groups: general, grid lines, tickmarks, label,
 * title, visual range and whole range. It then registers one PropertyLink per editor, 22 in all,
 * pairing the editor and its caption label with a property name or path and a declared type. The
 * constructor adds dependence rules on top, so one property's value governs another property's
 * editor.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    using System;
    using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
    using CYMENEX.Charts.Native;
using CYMENEX.Data.Designer;
using CYMENEX.Utils;
    using CYMENEX.Utils.UI;
    using CYMENEX.Utils.UI.Native;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.DXErrorProvider;
    /// <summary>
    /// The property names in the links and rules below are plain strings, so renaming a model
    /// property is not caught by the compiler.
    /// </summary>
    [ModelBinding(typeof(AxisXModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ToolboxItem(false)]
    public class AxisOptionsControl : ElementsOptionsControlBase {
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;
        UIOptionsBuilder uiOptionsBuilder1;
        CYMENEX.XtraLayout.LayoutControl layoutControl1;
        TitleElement titleElement1;
        LabelControl labelControl1;
        /// <summary>
        /// AllowGrayed adds an indeterminate state alongside checked and unchecked, giving three
        /// states for the three-valued DefaultBoolean Visibility it is linked to; checkEdit9 is set
        /// up the same way for Title.Visibility.
        /// </summary>
        CheckEdit checkEdit1;
        LabelControl labelControl2;
        /// <summary>
        /// Offers four AxisAlignment entries (Near, Far, Zero, Center) and starts on Near; the text
        /// editor is disabled, so only a listed entry can be chosen.
        /// </summary>
        ComboBoxEdit comboBoxEdit1;
        LabelControl labelControl3;
        /// <summary>
        /// Linked to the int MinorCount; IsFloatValue false and the N00 mask keep entry to whole
        /// numbers, and spinEdit3 for Title.MaxLineCount is configured the same way.
        /// </summary>
        SpinEdit spinEdit1;
        LabelControl labelControl4;
        CheckEdit checkEdit2;
        LabelControl labelControl5;
        CheckEdit checkEdit3;
        LabelControl labelControl6;
        /// <summary>
        /// Linked to the double LogarithmicBase; its Increment is built as decimal(1, 0, 0, 65536),
        /// whose scale field is 1, so each spin step is 0.1.
        /// </summary>
        SpinEdit spinEdit2;
        TitleElement titleElement2;
        LabelControl labelControl7;
        CheckEdit checkEdit4;
        LabelControl labelControl8;
        CheckEdit checkEdit5;
        TitleElement titleElement3;
        LabelControl labelControl9;
        CheckEdit checkEdit6;
        LabelControl labelControl10;
        CheckEdit checkEdit7;
        TitleElement titleElement4;
        LabelControl labelControl11;
        CheckEdit checkEdit8;
        LabelControl labelControl12;
        /// <summary>
        /// Its link is the only one given an AdapterType (PatternControlAdapter) between the editor
        /// and Label.TextPattern.
        /// </summary>
        PatternControl patternControl1;
        TitleElement titleElement5;
        LabelControl labelControl13;
        CheckEdit checkEdit9;
        LabelControl labelControl14;
        CheckEdit checkEdit10;
        LabelControl labelControl15;
        SpinEdit spinEdit3;
        LabelControl labelControl16;
        TextEdit textEdit1;
        TitleElement titleElement6;
        LabelControl labelControl17;
        CheckEdit checkEdit11;
        LabelControl labelControl18;
        /// <summary>
        /// This and textEdit3 hold VisualRange.MinValue and MaxValue as strings; textEdit4 and
        /// textEdit5 do the same for WholeRange.
        /// </summary>
        TextEdit textEdit2;
        LabelControl labelControl19;
        TextEdit textEdit3;
        TitleElement titleElement7;
        LabelControl labelControl20;
        CheckEdit checkEdit12;
        LabelControl labelControl21;
        TextEdit textEdit4;
        LabelControl labelControl22;
        TextEdit textEdit5;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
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
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        CYMENEX.XtraLayout.LayoutControlGroup TickmarksGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        CYMENEX.XtraLayout.LayoutControlGroup LabelGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        CYMENEX.XtraLayout.LayoutControlGroup TitleGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator5;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem37;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem38;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator6;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem39;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem40;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem41;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem42;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem43;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem44;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem45;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator7;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem46;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem47;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem48;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem49;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem50;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem51;
        /// <summary>
        /// Fills the 10 px left at the bottom of the root group after the last range group.
        /// </summary>
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        #region Init
        public AxisOptionsControl() {
            // Called first so the editors and links are already registered when the rules below
            // are added.
            this.InitializeComponent();
            // Each rule passes the source property's value to the lambda and applies the result to
            // the target's editor; with VisualRange.Auto true, !true gives false for both Min and
            // Max.
            this.AddDependence<bool>("VisualRange.Auto", "VisualRange.MinValue", (x) => !x);
            this.AddDependence<bool>("VisualRange.Auto", "VisualRange.MaxValue", (x) => !x);
            this.AddDependence<bool>("WholeRange.Auto", "WholeRange.MinValue", (x) => !x);
            this.AddDependence<bool>("WholeRange.Auto", "WholeRange.MaxValue", (x) => !x);
            // The base editor follows the Logarithmic flag directly.
            this.AddDependence<bool>("Logarithmic", "LogarithmicBase", (x) => x);
            this.AddDependence<bool>("Label.Visible", "Label.TextPattern", (visibility) => visibility);
            // These two rules pass EditorActivity.Visible, so the logarithmic editors are shown
            // only when ScaleType is Logarithmic; the other rules use the overload without an
            // activity argument.
            this.AddDependence<ActualScaleTypeCore>("ScaleType", "Logarithmic", EditorActivity.Visible, (x) => x == ActualScaleTypeCore.Logarithmic);
            this.AddDependence<ActualScaleTypeCore>("ScaleType", "LogarithmicBase", EditorActivity.Visible, (x) => x == ActualScaleTypeCore.Logarithmic);
            // This test and the != False tests below accept the same values, Default and True,
            // because DefaultBoolean has only those and False.
            this.AddDependence<DefaultBoolean>("Title.Visibility", "Title.Text", (x) => x == DefaultBoolean.Default || x == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("Title.Visibility", "Title.WordWrap", (visibility) => visibility != DefaultBoolean.False);
            this.AddDependence<DefaultBoolean>("Title.Visibility", "Title.MaxLineCount", (visibility) => visibility != DefaultBoolean.False);
        }
        /// <summary>
        /// Releases the container only on explicit disposal (disposing true), then lets the base
        /// class dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Wraps all setup in BeginInit/SuspendLayout and EndInit/ResumeLayout(false) so layout is
        /// not recomputed as each property changes. Labels sit in a 150 px column and editors start
        /// at x=150, with rows 26 px high. Heights add up as follows: general is 27 + 11 + 6×26 =
        /// 194, the three two-row groups are 39 + 11 + 52 = 102 each, title is 154 and each range
        /// group is 128. That makes 910, plus the 10 px spacer, matching the root's 920.
        /// </summary>
        void InitializeComponent() {
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new CYMENEX.Utils.SerializableAppearanceObject();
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
            PropertyLink propertyLink11 = new PropertyLink();
            PropertyLink propertyLink12 = new PropertyLink();
            PropertyLink propertyLink13 = new PropertyLink();
            PropertyLink propertyLink14 = new PropertyLink();
            PropertyLink propertyLink15 = new PropertyLink();
            PropertyLink propertyLink16 = new PropertyLink();
            PropertyLink propertyLink17 = new PropertyLink();
            PropertyLink propertyLink18 = new PropertyLink();
            PropertyLink propertyLink19 = new PropertyLink();
            PropertyLink propertyLink20 = new PropertyLink();
            PropertyLink propertyLink21 = new PropertyLink();
            PropertyLink propertyLink22 = new PropertyLink();
            this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit9 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit10 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit8 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.patternControl1 = new CYMENEX.XtraCharts.Designer.Native.PatternControl();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit1 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit3 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit5 = new CYMENEX.XtraEditors.CheckEdit();
            this.checkEdit7 = new CYMENEX.XtraEditors.CheckEdit();
            this.checkEdit4 = new CYMENEX.XtraEditors.CheckEdit();
            this.checkEdit6 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit11 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit2 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl18 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit3 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl19 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit12 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl20 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit4 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl21 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit5 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl22 = new CYMENEX.XtraEditors.LabelControl();
            this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement4 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement5 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement6 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.titleElement7 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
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
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.TickmarksGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.LabelGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.TitleGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator5 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator6 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem40 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem43 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem44 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem45 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator7 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem46 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem47 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem48 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem49 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem50 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem51 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TickmarksGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).BeginInit();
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
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.checkEdit3);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.spinEdit2);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.checkEdit4);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.checkEdit5);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.checkEdit6);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.checkEdit7);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.checkEdit8);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.patternControl1);
            this.layoutControl1.Controls.Add(this.titleElement5);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.checkEdit9);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.checkEdit10);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.spinEdit3);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Controls.Add(this.titleElement6);
            this.layoutControl1.Controls.Add(this.labelControl17);
            this.layoutControl1.Controls.Add(this.checkEdit11);
            this.layoutControl1.Controls.Add(this.labelControl18);
            this.layoutControl1.Controls.Add(this.textEdit2);
            this.layoutControl1.Controls.Add(this.labelControl19);
            this.layoutControl1.Controls.Add(this.textEdit3);
            this.layoutControl1.Controls.Add(this.titleElement7);
            this.layoutControl1.Controls.Add(this.labelControl20);
            this.layoutControl1.Controls.Add(this.checkEdit12);
            this.layoutControl1.Controls.Add(this.labelControl21);
            this.layoutControl1.Controls.Add(this.textEdit4);
            this.layoutControl1.Controls.Add(this.labelControl22);
            this.layoutControl1.Controls.Add(this.textEdit5);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 672);
            this.layoutControl1.TabIndex = 0;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(152, 41);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AllowGrayed = true;
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(119, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Visibility:";
            // 
            // checkEdit9
            // 
            this.checkEdit9.Location = new System.Drawing.Point(152, 553);
            this.checkEdit9.Name = "checkEdit9";
            this.checkEdit9.Properties.AllowGrayed = true;
            this.checkEdit9.Properties.Caption = "";
            this.checkEdit9.Size = new System.Drawing.Size(119, 19);
            this.checkEdit9.StyleController = this.layoutControl1;
            this.checkEdit9.TabIndex = 34;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.Location = new System.Drawing.Point(12, 553);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 33;
            this.labelControl13.Text = "Visibility:";
            // 
            // checkEdit10
            // 
            this.checkEdit10.Location = new System.Drawing.Point(152, 579);
            this.checkEdit10.Name = "checkEdit10";
            this.checkEdit10.Properties.Caption = "";
            this.checkEdit10.Size = new System.Drawing.Size(119, 19);
            this.checkEdit10.StyleController = this.layoutControl1;
            this.checkEdit10.TabIndex = 36;
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl14.AutoEllipsis = true;
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(12, 579);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(136, 20);
            this.labelControl14.StyleController = this.layoutControl1;
            this.labelControl14.TabIndex = 35;
            this.labelControl14.Text = "Word Wrap:";
            // 
            // checkEdit8
            // 
            this.checkEdit8.Location = new System.Drawing.Point(152, 451);
            this.checkEdit8.Name = "checkEdit8";
            this.checkEdit8.Properties.Caption = "";
            this.checkEdit8.Size = new System.Drawing.Size(119, 19);
            this.checkEdit8.StyleController = this.layoutControl1;
            this.checkEdit8.TabIndex = 29;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(12, 451);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(136, 20);
            this.labelControl11.StyleController = this.layoutControl1;
            this.labelControl11.TabIndex = 28;
            this.labelControl11.Text = "Show Label:";
            // 
            // patternControl1
            // 
            this.patternControl1.EditValue = "";
            this.patternControl1.Location = new System.Drawing.Point(152, 477);
            this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
            this.patternControl1.Name = "patternControl1";
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new EditorButton()});
            this.patternControl1.Size = new System.Drawing.Size(119, 20);
            this.patternControl1.StyleController = this.layoutControl1;
            this.patternControl1.TabIndex = 31;
            this.patternControl1.Value = "";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl12.AutoEllipsis = true;
            this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl12.Location = new System.Drawing.Point(12, 477);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(136, 20);
            this.labelControl12.StyleController = this.layoutControl1;
            this.labelControl12.TabIndex = 30;
            this.labelControl12.Text = "Text Pattern:";
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 119);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(119, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 12;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(12, 119);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "Interlaced:";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(152, 145);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "";
            this.checkEdit3.Size = new System.Drawing.Size(119, 19);
            this.checkEdit3.StyleController = this.layoutControl1;
            this.checkEdit3.TabIndex = 14;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(12, 145);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 13;
            this.labelControl5.Text = "Logarithmic:";
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(AxisAlignment);
            enumElementPresentation1.Name = "Near";
            enumElementPresentation1.Value = AxisAlignment.Near;
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 67);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation2.EnumType = typeof(AxisAlignment);
            enumElementPresentation2.Name = "Far";
            enumElementPresentation2.Value = AxisAlignment.Far;
            enumElementPresentation3.EnumType = typeof(AxisAlignment);
            enumElementPresentation3.Name = "Zero";
            enumElementPresentation3.Value = AxisAlignment.Zero;
            enumElementPresentation4.EnumType = typeof(AxisAlignment);
            enumElementPresentation4.Name = "Center";
            enumElementPresentation4.Value = AxisAlignment.Center;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 8;
            this.comboBoxEdit1.Tag = "Alignment";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(12, 67);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Alignment:";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 93);
            this.spinEdit1.Name = "spinEdit1";
            editorButtonImageOptions1.EnableTransparency = false;
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions1, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(119, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 10;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(12, 93);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Minor Count:";
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(152, 171);
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Appearance.Options.UseTextOptions = true;
            this.spinEdit2.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            editorButtonImageOptions2.EnableTransparency = false;
            this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions2, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit2.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEdit2.Size = new System.Drawing.Size(119, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 16;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(12, 171);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(136, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 15;
            this.labelControl6.Text = "Logarithmic Base:";
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(152, 631);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(119, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 40;
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl16.Location = new System.Drawing.Point(12, 631);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(136, 20);
            this.labelControl16.StyleController = this.layoutControl1;
            this.labelControl16.TabIndex = 39;
            this.labelControl16.Text = "Text:";
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(152, 605);
            this.spinEdit3.Name = "spinEdit3";
            editorButtonImageOptions3.EnableTransparency = false;
            this.spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions3, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit3.Properties.IsFloatValue = false;
            this.spinEdit3.Properties.Mask.EditMask = "N00";
            this.spinEdit3.Size = new System.Drawing.Size(119, 20);
            this.spinEdit3.StyleController = this.layoutControl1;
            this.spinEdit3.TabIndex = 38;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl15.Location = new System.Drawing.Point(12, 605);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(136, 20);
            this.labelControl15.StyleController = this.layoutControl1;
            this.labelControl15.TabIndex = 37;
            this.labelControl15.Text = "Max Line Count:";
            // 
            // checkEdit5
            // 
            this.checkEdit5.Location = new System.Drawing.Point(152, 273);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "";
            this.checkEdit5.Size = new System.Drawing.Size(119, 19);
            this.checkEdit5.StyleController = this.layoutControl1;
            this.checkEdit5.TabIndex = 21;
            // 
            // checkEdit7
            // 
            this.checkEdit7.Location = new System.Drawing.Point(152, 375);
            this.checkEdit7.Name = "checkEdit7";
            this.checkEdit7.Properties.Caption = "";
            this.checkEdit7.Size = new System.Drawing.Size(119, 19);
            this.checkEdit7.StyleController = this.layoutControl1;
            this.checkEdit7.TabIndex = 26;
            // 
            // checkEdit4
            // 
            this.checkEdit4.Location = new System.Drawing.Point(152, 247);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "";
            this.checkEdit4.Size = new System.Drawing.Size(119, 19);
            this.checkEdit4.StyleController = this.layoutControl1;
            this.checkEdit4.TabIndex = 19;
            // 
            // checkEdit6
            // 
            this.checkEdit6.Location = new System.Drawing.Point(152, 349);
            this.checkEdit6.Name = "checkEdit6";
            this.checkEdit6.Properties.Caption = "";
            this.checkEdit6.Size = new System.Drawing.Size(119, 19);
            this.checkEdit6.StyleController = this.layoutControl1;
            this.checkEdit6.TabIndex = 24;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(12, 247);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(136, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 18;
            this.labelControl7.Text = "Show Major Grid Lines:";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl8.Location = new System.Drawing.Point(12, 273);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(136, 20);
            this.labelControl8.StyleController = this.layoutControl1;
            this.labelControl8.TabIndex = 20;
            this.labelControl8.Text = "Show Minor Grid Lines:";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl9.AutoEllipsis = true;
            this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(12, 349);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(136, 20);
            this.labelControl9.StyleController = this.layoutControl1;
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Show Major Tickmarks:";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl10.AutoEllipsis = true;
            this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl10.Location = new System.Drawing.Point(12, 375);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(136, 20);
            this.labelControl10.StyleController = this.layoutControl1;
            this.labelControl10.TabIndex = 25;
            this.labelControl10.Text = "Show Minor Tickmarks:";
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new System.Drawing.Size(269, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "GENERAL";
            this.titleElement1.Title = "GENERAL";
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 218);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(269, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 17;
            this.titleElement2.Text = "GRID LINES";
            this.titleElement2.Title = "GRID LINES";
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 320);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new System.Drawing.Size(269, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 22;
            this.titleElement3.Text = "TICKMARKS";
            this.titleElement3.Title = "TICKMARKS";
            // 
            // titleElement4
            // 
            this.titleElement4.AllowHtmlString = true;
            this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement4.Appearance.Options.UseFont = true;
            this.titleElement4.Location = new System.Drawing.Point(12, 422);
            this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement4.Name = "titleElement4";
            this.titleElement4.Size = new System.Drawing.Size(269, 13);
            this.titleElement4.StyleController = this.layoutControl1;
            this.titleElement4.TabIndex = 27;
            this.titleElement4.Text = "LABEL";
            this.titleElement4.Title = "LABEL";
            // 
            // titleElement5
            // 
            this.titleElement5.AllowHtmlString = true;
            this.titleElement5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement5.Appearance.Options.UseFont = true;
            this.titleElement5.Location = new System.Drawing.Point(12, 524);
            this.titleElement5.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement5.Name = "titleElement5";
            this.titleElement5.Size = new System.Drawing.Size(269, 13);
            this.titleElement5.StyleController = this.layoutControl1;
            this.titleElement5.TabIndex = 32;
            this.titleElement5.Text = "TITLE";
            this.titleElement5.Title = "TITLE";
            // 
            // titleElement6
            // 
            this.titleElement6.AllowHtmlString = true;
            this.titleElement6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement6.Appearance.Options.UseFont = true;
            this.titleElement6.Location = new System.Drawing.Point(12, 678);
            this.titleElement6.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement6.Name = "titleElement6";
            this.titleElement6.Size = new System.Drawing.Size(269, 13);
            this.titleElement6.StyleController = this.layoutControl1;
            this.titleElement6.TabIndex = 41;
            this.titleElement6.Text = "VISUAL RANGE";
            this.titleElement6.Title = "VISUAL RANGE";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl17.AutoEllipsis = true;
            this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl17.Location = new System.Drawing.Point(12, 707);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(136, 20);
            this.labelControl17.StyleController = this.layoutControl1;
            this.labelControl17.TabIndex = 42;
            this.labelControl17.Text = "Auto:";
            // 
            // checkEdit11
            // 
            this.checkEdit11.Location = new System.Drawing.Point(152, 707);
            this.checkEdit11.Name = "checkEdit11";
            this.checkEdit11.Properties.Caption = "";
            this.checkEdit11.Size = new System.Drawing.Size(119, 19);
            this.checkEdit11.StyleController = this.layoutControl1;
            this.checkEdit11.TabIndex = 43;
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl18.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl18.AutoEllipsis = true;
            this.labelControl18.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl18.Location = new System.Drawing.Point(12, 733);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(136, 20);
            this.labelControl18.StyleController = this.layoutControl1;
            this.labelControl18.TabIndex = 44;
            this.labelControl18.Text = "Min Value:";
            // 
            // textEdit2
            // 
            this.textEdit2.Location = new System.Drawing.Point(152, 733);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(119, 20);
            this.textEdit2.StyleController = this.layoutControl1;
            this.textEdit2.TabIndex = 45;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl19.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl19.AutoEllipsis = true;
            this.labelControl19.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(12, 759);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(136, 20);
            this.labelControl19.StyleController = this.layoutControl1;
            this.labelControl19.TabIndex = 46;
            this.labelControl19.Text = "Max Value:";
            // 
            // textEdit3
            // 
            this.textEdit3.Location = new System.Drawing.Point(152, 759);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(119, 20);
            this.textEdit3.StyleController = this.layoutControl1;
            this.textEdit3.TabIndex = 47;
            // 
            // titleElement7
            // 
            this.titleElement7.AllowHtmlString = true;
            this.titleElement7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement7.Appearance.Options.UseFont = true;
            this.titleElement7.Location = new System.Drawing.Point(12, 806);
            this.titleElement7.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement7.Name = "titleElement7";
            this.titleElement7.Size = new System.Drawing.Size(269, 13);
            this.titleElement7.StyleController = this.layoutControl1;
            this.titleElement7.TabIndex = 48;
            this.titleElement7.Text = "WHOLE RANGE";
            this.titleElement7.Title = "WHOLE RANGE";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl20.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl20.AutoEllipsis = true;
            this.labelControl20.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl20.Location = new System.Drawing.Point(12, 835);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(136, 20);
            this.labelControl20.StyleController = this.layoutControl1;
            this.labelControl20.TabIndex = 49;
            this.labelControl20.Text = "Auto:";
            // 
            // checkEdit12
            // 
            this.checkEdit12.Location = new System.Drawing.Point(152, 835);
            this.checkEdit12.Name = "checkEdit12";
            this.checkEdit12.Properties.Caption = "";
            this.checkEdit12.Size = new System.Drawing.Size(119, 19);
            this.checkEdit12.StyleController = this.layoutControl1;
            this.checkEdit12.TabIndex = 50;
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl21.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl21.AutoEllipsis = true;
            this.labelControl21.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl21.Location = new System.Drawing.Point(12, 861);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(136, 20);
            this.labelControl21.StyleController = this.layoutControl1;
            this.labelControl21.TabIndex = 51;
            this.labelControl21.Text = "Min Value:";
            // 
            // textEdit4
            // 
            this.textEdit4.Location = new System.Drawing.Point(152, 861);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(119, 20);
            this.textEdit4.StyleController = this.layoutControl1;
            this.textEdit4.TabIndex = 52;
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl22.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl22.AutoEllipsis = true;
            this.labelControl22.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl22.Location = new System.Drawing.Point(12, 887);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(136, 20);
            this.labelControl22.StyleController = this.layoutControl1;
            this.labelControl22.TabIndex = 53;
            this.labelControl22.Text = "Max Value:";
            // 
            // textEdit5
            // 
            this.textEdit5.Location = new System.Drawing.Point(152, 887);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(119, 20);
            this.textEdit5.StyleController = this.layoutControl1;
            this.textEdit5.TabIndex = 54;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.layoutControlGroup2,
            this.TickmarksGroup,
            this.LabelGroup,
            this.TitleGroup,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(283, 920);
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
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(283, 194);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(283, 27);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(283, 11);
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
            this.layoutControlItem3.Size = new System.Drawing.Size(133, 26);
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
            this.layoutControlItem5.Control = this.comboBoxEdit1;
            this.layoutControlItem5.Location = new System.Drawing.Point(150, 64);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.labelControl3;
            this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem6.FillControlToClientArea = false;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 90);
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
            this.layoutControlItem7.Control = this.spinEdit1;
            this.layoutControlItem7.Location = new System.Drawing.Point(150, 90);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem7.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.labelControl4;
            this.layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem8.FillControlToClientArea = false;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 116);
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
            this.layoutControlItem9.Location = new System.Drawing.Point(150, 116);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem9.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.labelControl5;
            this.layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem10.FillControlToClientArea = false;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 142);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.checkEdit3;
            this.layoutControlItem11.Location = new System.Drawing.Point(150, 142);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem11.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl6;
            this.layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem12.FillControlToClientArea = false;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 168);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.spinEdit2;
            this.layoutControlItem13.Location = new System.Drawing.Point(150, 168);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem13.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.simpleSeparator2,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 194);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(283, 102);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.titleElement2;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem14.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.labelControl7;
            this.layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem15.FillControlToClientArea = false;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem16.Control = this.checkEdit4;
            this.layoutControlItem16.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem16.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem16.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem16.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.labelControl8;
            this.layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem17.FillControlToClientArea = false;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem18.Control = this.checkEdit5;
            this.layoutControlItem18.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem18.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem18.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem18.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // TickmarksGroup
            // 
            this.TickmarksGroup.GroupBordersVisible = false;
            this.TickmarksGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem19,
            this.simpleSeparator3,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem23});
            this.TickmarksGroup.Location = new System.Drawing.Point(0, 296);
            this.TickmarksGroup.Name = "TickmarksGroup";
            this.TickmarksGroup.Size = new System.Drawing.Size(283, 102);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.titleElement3;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem19.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem19.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.labelControl9;
            this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem20.FillControlToClientArea = false;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem21.Control = this.checkEdit6;
            this.layoutControlItem21.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem21.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.labelControl10;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem22.FillControlToClientArea = false;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem23.Control = this.checkEdit7;
            this.layoutControlItem23.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem23.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem23.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem23.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // LabelGroup
            // 
            this.LabelGroup.GroupBordersVisible = false;
            this.LabelGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem24,
            this.simpleSeparator4,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28});
            this.LabelGroup.Location = new System.Drawing.Point(0, 398);
            this.LabelGroup.Name = "LabelGroup";
            this.LabelGroup.Size = new System.Drawing.Size(283, 102);
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.titleElement4;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem24.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem24.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem24.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            this.simpleSeparator4.AllowHotTrack = false;
            this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator4.Name = "simpleSeparator4";
            this.simpleSeparator4.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.labelControl11;
            this.layoutControlItem25.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem25.FillControlToClientArea = false;
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem26.Control = this.checkEdit8;
            this.layoutControlItem26.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem26.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem26.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem26.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.labelControl12;
            this.layoutControlItem27.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem27.FillControlToClientArea = false;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem27.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem27.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem27.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.patternControl1;
            this.layoutControlItem28.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem28.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem28.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem28.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // TitleGroup
            // 
            this.TitleGroup.GroupBordersVisible = false;
            this.TitleGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem29,
            this.simpleSeparator5,
            this.layoutControlItem30,
            this.layoutControlItem31,
            this.layoutControlItem32,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.layoutControlItem37});
            this.TitleGroup.Location = new System.Drawing.Point(0, 500);
            this.TitleGroup.Name = "TitleGroup";
            this.TitleGroup.Size = new System.Drawing.Size(283, 154);
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.titleElement5;
            this.layoutControlItem29.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem29.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem29.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem29.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // simpleSeparator5
            // 
            this.simpleSeparator5.AllowHotTrack = false;
            this.simpleSeparator5.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator5.Name = "simpleSeparator5";
            this.simpleSeparator5.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator5.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.labelControl13;
            this.layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem30.FillControlToClientArea = false;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem31.Control = this.checkEdit9;
            this.layoutControlItem31.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem31.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.labelControl14;
            this.layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem32.FillControlToClientArea = false;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem32.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem32.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem32.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.checkEdit10;
            this.layoutControlItem33.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem33.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.labelControl15;
            this.layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem34.FillControlToClientArea = false;
            this.layoutControlItem34.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem34.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.spinEdit3;
            this.layoutControlItem35.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem35.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem35.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem35.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.labelControl16;
            this.layoutControlItem36.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem36.FillControlToClientArea = false;
            this.layoutControlItem36.Location = new System.Drawing.Point(0, 128);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem36.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.textEdit1;
            this.layoutControlItem37.Location = new System.Drawing.Point(150, 128);
            this.layoutControlItem37.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem37.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem37.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem38,
            this.simpleSeparator6,
            this.layoutControlItem39,
            this.layoutControlItem40,
            this.layoutControlItem41,
            this.layoutControlItem42,
            this.layoutControlItem43,
            this.layoutControlItem44});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 654);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(283, 128);
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.Control = this.titleElement6;
            this.layoutControlItem38.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem38.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem38.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem38.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem38.TextVisible = false;
            // 
            // simpleSeparator6
            // 
            this.simpleSeparator6.AllowHotTrack = false;
            this.simpleSeparator6.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator6.Name = "simpleSeparator6";
            this.simpleSeparator6.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator6.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.labelControl17;
            this.layoutControlItem39.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem39.FillControlToClientArea = false;
            this.layoutControlItem39.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem39.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem39.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem39.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem39.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem39.TextVisible = false;
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.checkEdit11;
            this.layoutControlItem40.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem40.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem40.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem40.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem40.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.labelControl18;
            this.layoutControlItem41.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem41.FillControlToClientArea = false;
            this.layoutControlItem41.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem41.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem41.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem41.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem41.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            this.layoutControlItem42.Control = this.textEdit2;
            this.layoutControlItem42.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem42.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem42.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem42.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem42.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem42.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.labelControl19;
            this.layoutControlItem43.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem43.FillControlToClientArea = false;
            this.layoutControlItem43.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem43.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem43.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem43.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem43.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem43.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItem44
            // 
            this.layoutControlItem44.Control = this.textEdit3;
            this.layoutControlItem44.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem44.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem44.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem44.Name = "layoutControlItem44";
            this.layoutControlItem44.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem44.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem44.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem44.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem45,
            this.simpleSeparator7,
            this.layoutControlItem46,
            this.layoutControlItem47,
            this.layoutControlItem48,
            this.layoutControlItem49,
            this.layoutControlItem50,
            this.layoutControlItem51});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 782);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(283, 128);
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.titleElement7;
            this.layoutControlItem45.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem45.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem45.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem45.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem45.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem45.TextVisible = false;
            // 
            // simpleSeparator7
            // 
            this.simpleSeparator7.AllowHotTrack = false;
            this.simpleSeparator7.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator7.Name = "simpleSeparator7";
            this.simpleSeparator7.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator7.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.labelControl20;
            this.layoutControlItem46.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem46.FillControlToClientArea = false;
            this.layoutControlItem46.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem46.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem46.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem46.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem46.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem46.TextVisible = false;
            // 
            // layoutControlItem47
            // 
            this.layoutControlItem47.Control = this.checkEdit12;
            this.layoutControlItem47.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem47.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem47.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem47.Name = "layoutControlItem47";
            this.layoutControlItem47.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem47.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem47.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem47.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem47.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            this.layoutControlItem48.Control = this.labelControl21;
            this.layoutControlItem48.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem48.FillControlToClientArea = false;
            this.layoutControlItem48.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem48.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem48.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem48.Name = "layoutControlItem48";
            this.layoutControlItem48.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem48.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem48.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem48.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem48.TextVisible = false;
            // 
            // layoutControlItem49
            // 
            this.layoutControlItem49.Control = this.textEdit4;
            this.layoutControlItem49.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem49.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem49.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem49.Name = "layoutControlItem49";
            this.layoutControlItem49.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem49.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem49.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem49.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem49.TextVisible = false;
            // 
            // layoutControlItem50
            // 
            this.layoutControlItem50.Control = this.labelControl22;
            this.layoutControlItem50.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem50.FillControlToClientArea = false;
            this.layoutControlItem50.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem50.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem50.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem50.Name = "layoutControlItem50";
            this.layoutControlItem50.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem50.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem50.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem50.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem50.TextVisible = false;
            // 
            // layoutControlItem51
            // 
            this.layoutControlItem51.Control = this.textEdit5;
            this.layoutControlItem51.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem51.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem51.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem51.Name = "layoutControlItem51";
            this.layoutControlItem51.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem51.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem51.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem51.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem51.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 910);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(283, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AxisOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AxisOptionsControl";
            propertyLink1.Editor = this.checkEdit1;
            propertyLink1.PropertyName = "Visibility";
            propertyLink1.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink1.TitleControl = this.labelControl1;
            propertyLink2.Editor = this.comboBoxEdit1;
            propertyLink2.PropertyName = "Alignment";
            propertyLink2.PropertyType = typeof(AxisAlignment);
            propertyLink2.TitleControl = this.labelControl2;
            propertyLink3.Editor = this.checkEdit6;
            propertyLink3.PropertyFullName = new string[] {
        "Tickmarks",
        "Visible"};
            propertyLink3.PropertyType = typeof(bool);
            propertyLink3.TitleControl = this.labelControl9;
            propertyLink4.Editor = this.checkEdit7;
            propertyLink4.PropertyFullName = new string[] {
        "Tickmarks",
        "MinorVisible"};
            propertyLink4.PropertyType = typeof(bool);
            propertyLink4.TitleControl = this.labelControl10;
            propertyLink5.Editor = this.textEdit1;
            propertyLink5.PropertyFullName = new string[] {
        "Title",
        "Text"};
            propertyLink5.PropertyType = typeof(string);
            propertyLink5.TitleControl = this.labelControl16;
            propertyLink6.Editor = this.checkEdit9;
            propertyLink6.PropertyFullName = new string[] {
        "Title",
        "Visibility"};
            propertyLink6.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink6.TitleControl = this.labelControl13;
            propertyLink7.Editor = this.checkEdit10;
            propertyLink7.PropertyFullName = new string[] {
        "Title",
        "WordWrap"};
            propertyLink7.PropertyType = typeof(bool);
            propertyLink7.TitleControl = this.labelControl14;
            propertyLink8.Editor = this.spinEdit3;
            propertyLink8.PropertyFullName = new string[] {
        "Title",
        "MaxLineCount"};
            propertyLink8.PropertyType = typeof(int);
            propertyLink8.TitleControl = this.labelControl15;
            propertyLink9.Editor = this.checkEdit8;
            propertyLink9.PropertyFullName = new string[] {
        "Label",
        "Visible"};
            propertyLink9.PropertyType = typeof(bool);
            propertyLink9.TitleControl = this.labelControl11;
            propertyLink10.AdapterType = typeof(PatternControlAdapter);
            propertyLink10.Editor = this.patternControl1;
            propertyLink10.PropertyFullName = new string[] {
        "Label",
        "TextPattern"};
            propertyLink10.PropertyType = typeof(string);
            propertyLink10.TitleControl = this.labelControl12;
            propertyLink11.Editor = this.checkEdit2;
            propertyLink11.PropertyName = "Interlaced";
            propertyLink11.PropertyType = typeof(bool);
            propertyLink11.TitleControl = this.labelControl4;
            propertyLink12.Editor = this.checkEdit3;
            propertyLink12.PropertyName = "Logarithmic";
            propertyLink12.PropertyType = typeof(bool);
            propertyLink12.TitleControl = this.labelControl5;
            propertyLink13.Editor = this.spinEdit1;
            propertyLink13.PropertyName = "MinorCount";
            propertyLink13.PropertyType = typeof(int);
            propertyLink13.TitleControl = this.labelControl3;
            propertyLink14.Editor = this.spinEdit2;
            propertyLink14.PropertyName = "LogarithmicBase";
            propertyLink14.PropertyType = typeof(double);
            propertyLink14.TitleControl = this.labelControl6;
            propertyLink15.Editor = this.checkEdit11;
            propertyLink15.PropertyFullName = new string[] {
        "VisualRange",
        "Auto"};
            propertyLink15.PropertyType = typeof(bool);
            propertyLink15.TitleControl = this.labelControl17;
            propertyLink16.Editor = this.textEdit2;
            propertyLink16.PropertyFullName = new string[] {
        "VisualRange",
        "MinValue"};
            propertyLink16.PropertyType = typeof(string);
            propertyLink16.TitleControl = this.labelControl18;
            propertyLink17.Editor = this.textEdit3;
            propertyLink17.PropertyFullName = new string[] {
        "VisualRange",
        "MaxValue"};
            propertyLink17.PropertyType = typeof(string);
            propertyLink17.TitleControl = this.labelControl19;
            propertyLink18.Editor = this.checkEdit12;
            propertyLink18.PropertyFullName = new string[] {
        "WholeRange",
        "Auto"};
            propertyLink18.PropertyType = typeof(bool);
            propertyLink18.TitleControl = this.labelControl20;
            propertyLink19.Editor = this.textEdit4;
            propertyLink19.PropertyFullName = new string[] {
        "WholeRange",
        "MinValue"};
            propertyLink19.PropertyType = typeof(string);
            propertyLink19.TitleControl = this.labelControl21;
            propertyLink20.Editor = this.textEdit5;
            propertyLink20.PropertyFullName = new string[] {
        "WholeRange",
        "MaxValue"};
            propertyLink20.PropertyType = typeof(string);
            propertyLink20.TitleControl = this.labelControl22;
            propertyLink21.Editor = this.checkEdit4;
            propertyLink21.PropertyFullName = new string[] {
        "GridLines",
        "Visible"};
            propertyLink21.PropertyType = typeof(bool);
            propertyLink21.TitleControl = this.labelControl7;
            propertyLink22.Editor = this.checkEdit5;
            propertyLink22.PropertyFullName = new string[] {
        "GridLines",
        "MinorVisible"};
            propertyLink22.PropertyType = typeof(bool);
            propertyLink22.TitleControl = this.labelControl8;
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
            this.PropertyLinks.Add(propertyLink11);
            this.PropertyLinks.Add(propertyLink12);
            this.PropertyLinks.Add(propertyLink13);
            this.PropertyLinks.Add(propertyLink14);
            this.PropertyLinks.Add(propertyLink15);
            this.PropertyLinks.Add(propertyLink16);
            this.PropertyLinks.Add(propertyLink17);
            this.PropertyLinks.Add(propertyLink18);
            this.PropertyLinks.Add(propertyLink19);
            this.PropertyLinks.Add(propertyLink20);
            this.PropertyLinks.Add(propertyLink21);
            this.PropertyLinks.Add(propertyLink22);
            this.Size = new System.Drawing.Size(300, 672);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            this.Titles.Add(this.titleElement4);
            this.Titles.Add(this.titleElement5);
            this.Titles.Add(this.titleElement6);
            this.Titles.Add(this.titleElement7);
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TickmarksGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
