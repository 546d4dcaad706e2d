namespace CYMENEX.XtraCharts.Designer.Native {
    partial class StockSeriesLabelOptionsControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation1 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation2 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation3 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation4 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation5 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation6 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation7 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation8 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation9 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation10 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation11 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation12 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation13 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation14 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation15 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation16 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation17 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation18 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation19 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation20 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation21 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation22 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation23 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation24 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation25 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation26 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation27 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation28 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation29 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation30 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation31 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation32 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation33 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation34 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation35 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation36 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation37 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation38 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation39 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation40 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation41 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation42 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation43 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation44 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation45 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation46 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation47 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation48 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation49 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation50 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation51 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation52 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation53 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation54 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation55 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation56 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation57 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation58 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation59 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation60 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation61 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation62 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation63 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation64 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation65 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation66 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation67 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation68 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation69 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation70 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation71 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation72 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation73 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation74 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation75 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation76 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation77 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation78 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation79 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation80 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation81 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation82 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation83 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation84 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation85 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation86 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation87 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.XtraCharts.Wizard.EnumElementPresentation enumElementPresentation88 = new CYMENEX.XtraCharts.Wizard.EnumElementPresentation();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink1 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink2 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink3 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink4 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink5 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink6 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink7 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink8 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink9 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink10 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink11 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink12 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink13 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink14 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink15 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink16 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            CYMENEX.XtraCharts.Wizard.PropertyLink propertyLink17 = new CYMENEX.XtraCharts.Wizard.PropertyLink();
            this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Wizard.UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.titleElement1 = new CYMENEX.XtraCharts.Wizard.TitleElement();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.titleElement2 = new CYMENEX.XtraCharts.Wizard.TitleElement();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.patternControl1 = new CYMENEX.XtraCharts.Designer.Native.PatternControl();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.titleElement3 = new CYMENEX.XtraCharts.Wizard.TitleElement();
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
            this.titleElement4 = new CYMENEX.XtraCharts.Wizard.TitleElement();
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
            this.layoutControl1.Size = new System.Drawing.Size(300, 658);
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
            this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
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
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            enumElementPresentation2.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            enumElementPresentation2.Name = "TopToBottom";
            enumElementPresentation2.Value = CYMENEX.XtraCharts.TextOrientation.TopToBottom;
            enumElementPresentation3.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            enumElementPresentation3.Name = "BottomToTop";
            enumElementPresentation3.Value = CYMENEX.XtraCharts.TextOrientation.BottomToTop;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(12, 195);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 14;
            this.labelControl5.Text = "Text Alignment:";
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation4.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation4.Name = "Near";
            enumElementPresentation4.Value = System.Drawing.StringAlignment.Near;
            this.comboBoxEdit2.EditValue = enumElementPresentation4;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 195);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation5.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation5.Name = "Center";
            enumElementPresentation5.Value = System.Drawing.StringAlignment.Center;
            enumElementPresentation6.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation6.Name = "Far";
            enumElementPresentation6.Value = System.Drawing.StringAlignment.Far;
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation4,
            enumElementPresentation5,
            enumElementPresentation6});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl8.Location = new System.Drawing.Point(12, 323);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(136, 20);
            this.labelControl8.StyleController = this.layoutControl1;
            this.labelControl8.TabIndex = 21;
            this.labelControl8.Text = "Fill Mode:";
            // 
            // comboBoxEdit3
            // 
            enumElementPresentation7.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation7.Name = "Empty";
            enumElementPresentation7.Value = CYMENEX.XtraCharts.FillMode.Empty;
            this.comboBoxEdit3.EditValue = enumElementPresentation7;
            this.comboBoxEdit3.Location = new System.Drawing.Point(152, 323);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation8.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation8.Name = "Solid";
            enumElementPresentation8.Value = CYMENEX.XtraCharts.FillMode.Solid;
            enumElementPresentation9.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation9.Name = "Gradient";
            enumElementPresentation9.Value = CYMENEX.XtraCharts.FillMode.Gradient;
            enumElementPresentation10.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation10.Name = "Hatch";
            enumElementPresentation10.Value = CYMENEX.XtraCharts.FillMode.Hatch;
            this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            enumElementPresentation7,
            enumElementPresentation8,
            enumElementPresentation9,
            enumElementPresentation10});
            this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(12, 349);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(136, 20);
            this.labelControl9.StyleController = this.layoutControl1;
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Hatch Style:";
            // 
            // comboBoxEdit4
            // 
            enumElementPresentation11.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation11.Name = "Horizontal";
            enumElementPresentation11.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            this.comboBoxEdit4.EditValue = enumElementPresentation11;
            this.comboBoxEdit4.Location = new System.Drawing.Point(152, 349);
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation12.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation12.Name = "Horizontal";
            enumElementPresentation12.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            enumElementPresentation13.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation13.Name = "Vertical";
            enumElementPresentation13.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
            enumElementPresentation14.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation14.Name = "ForwardDiagonal";
            enumElementPresentation14.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
            enumElementPresentation15.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation15.Name = "BackwardDiagonal";
            enumElementPresentation15.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            enumElementPresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation16.Name = "LargeGrid";
            enumElementPresentation16.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation17.Name = "LargeGrid";
            enumElementPresentation17.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation18.Name = "LargeGrid";
            enumElementPresentation18.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation19.Name = "DiagonalCross";
            enumElementPresentation19.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            enumElementPresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation20.Name = "Percent05";
            enumElementPresentation20.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
            enumElementPresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation21.Name = "Percent10";
            enumElementPresentation21.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
            enumElementPresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation22.Name = "Percent20";
            enumElementPresentation22.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
            enumElementPresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation23.Name = "Percent25";
            enumElementPresentation23.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
            enumElementPresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation24.Name = "Percent30";
            enumElementPresentation24.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
            enumElementPresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation25.Name = "Percent40";
            enumElementPresentation25.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
            enumElementPresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation26.Name = "Percent50";
            enumElementPresentation26.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
            enumElementPresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation27.Name = "Percent60";
            enumElementPresentation27.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
            enumElementPresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation28.Name = "Percent70";
            enumElementPresentation28.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
            enumElementPresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation29.Name = "Percent75";
            enumElementPresentation29.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
            enumElementPresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation30.Name = "Percent80";
            enumElementPresentation30.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
            enumElementPresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation31.Name = "Percent90";
            enumElementPresentation31.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
            enumElementPresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation32.Name = "LightDownwardDiagonal";
            enumElementPresentation32.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
            enumElementPresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation33.Name = "LightUpwardDiagonal";
            enumElementPresentation33.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            enumElementPresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation34.Name = "DarkDownwardDiagonal";
            enumElementPresentation34.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
            enumElementPresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation35.Name = "DarkUpwardDiagonal";
            enumElementPresentation35.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
            enumElementPresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation36.Name = "WideDownwardDiagonal";
            enumElementPresentation36.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
            enumElementPresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation37.Name = "WideUpwardDiagonal";
            enumElementPresentation37.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
            enumElementPresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation38.Name = "LightVertical";
            enumElementPresentation38.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
            enumElementPresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation39.Name = "LightHorizontal";
            enumElementPresentation39.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
            enumElementPresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation40.Name = "NarrowVertical";
            enumElementPresentation40.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
            enumElementPresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation41.Name = "NarrowHorizontal";
            enumElementPresentation41.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
            enumElementPresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation42.Name = "DarkVertical";
            enumElementPresentation42.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
            enumElementPresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation43.Name = "DarkHorizontal";
            enumElementPresentation43.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
            enumElementPresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation44.Name = "DashedDownwardDiagonal";
            enumElementPresentation44.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            enumElementPresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation45.Name = "DashedUpwardDiagonal";
            enumElementPresentation45.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
            enumElementPresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation46.Name = "DashedHorizontal";
            enumElementPresentation46.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            enumElementPresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation47.Name = "DashedVertical";
            enumElementPresentation47.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            enumElementPresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation48.Name = "SmallConfetti";
            enumElementPresentation48.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
            enumElementPresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation49.Name = "LargeConfetti";
            enumElementPresentation49.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
            enumElementPresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation50.Name = "ZigZag";
            enumElementPresentation50.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
            enumElementPresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation51.Name = "Wave";
            enumElementPresentation51.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
            enumElementPresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation52.Name = "DiagonalBrick";
            enumElementPresentation52.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
            enumElementPresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation53.Name = "HorizontalBrick";
            enumElementPresentation53.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            enumElementPresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation54.Name = "Weave";
            enumElementPresentation54.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
            enumElementPresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation55.Name = "Plaid";
            enumElementPresentation55.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
            enumElementPresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation56.Name = "Divot";
            enumElementPresentation56.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
            enumElementPresentation57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation57.Name = "DottedGrid";
            enumElementPresentation57.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
            enumElementPresentation58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation58.Name = "DottedDiamond";
            enumElementPresentation58.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            enumElementPresentation59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation59.Name = "Shingle";
            enumElementPresentation59.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
            enumElementPresentation60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation60.Name = "Trellis";
            enumElementPresentation60.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
            enumElementPresentation61.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation61.Name = "Sphere";
            enumElementPresentation61.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
            enumElementPresentation62.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation62.Name = "SmallGrid";
            enumElementPresentation62.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
            enumElementPresentation63.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation63.Name = "SmallCheckerBoard";
            enumElementPresentation63.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
            enumElementPresentation64.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation64.Name = "LargeCheckerBoard";
            enumElementPresentation64.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
            enumElementPresentation65.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation65.Name = "OutlinedDiamond";
            enumElementPresentation65.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
            enumElementPresentation66.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation66.Name = "SolidDiamond";
            enumElementPresentation66.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
            this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
            enumElementPresentation11,
            enumElementPresentation12,
            enumElementPresentation13,
            enumElementPresentation14,
            enumElementPresentation15,
            enumElementPresentation16,
            enumElementPresentation17,
            enumElementPresentation18,
            enumElementPresentation19,
            enumElementPresentation20,
            enumElementPresentation21,
            enumElementPresentation22,
            enumElementPresentation23,
            enumElementPresentation24,
            enumElementPresentation25,
            enumElementPresentation26,
            enumElementPresentation27,
            enumElementPresentation28,
            enumElementPresentation29,
            enumElementPresentation30,
            enumElementPresentation31,
            enumElementPresentation32,
            enumElementPresentation33,
            enumElementPresentation34,
            enumElementPresentation35,
            enumElementPresentation36,
            enumElementPresentation37,
            enumElementPresentation38,
            enumElementPresentation39,
            enumElementPresentation40,
            enumElementPresentation41,
            enumElementPresentation42,
            enumElementPresentation43,
            enumElementPresentation44,
            enumElementPresentation45,
            enumElementPresentation46,
            enumElementPresentation47,
            enumElementPresentation48,
            enumElementPresentation49,
            enumElementPresentation50,
            enumElementPresentation51,
            enumElementPresentation52,
            enumElementPresentation53,
            enumElementPresentation54,
            enumElementPresentation55,
            enumElementPresentation56,
            enumElementPresentation57,
            enumElementPresentation58,
            enumElementPresentation59,
            enumElementPresentation60,
            enumElementPresentation61,
            enumElementPresentation62,
            enumElementPresentation63,
            enumElementPresentation64,
            enumElementPresentation65,
            enumElementPresentation66});
            this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(12, 401);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(136, 20);
            this.labelControl11.StyleController = this.layoutControl1;
            this.labelControl11.TabIndex = 27;
            this.labelControl11.Text = "Gradient Mode:";
            // 
            // comboBoxEdit5
            // 
            enumElementPresentation67.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation67.Name = "TopToBottom";
            enumElementPresentation67.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
            this.comboBoxEdit5.EditValue = enumElementPresentation67;
            this.comboBoxEdit5.Location = new System.Drawing.Point(152, 401);
            this.comboBoxEdit5.Name = "comboBoxEdit5";
            this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation68.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation68.Name = "BottomToTop";
            enumElementPresentation68.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomToTop;
            enumElementPresentation69.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation69.Name = "LeftToRight";
            enumElementPresentation69.Value = CYMENEX.XtraCharts.RectangleGradientMode.LeftToRight;
            enumElementPresentation70.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation70.Name = "RightToLeft";
            enumElementPresentation70.Value = CYMENEX.XtraCharts.RectangleGradientMode.RightToLeft;
            enumElementPresentation71.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation71.Name = "TopLeftToBottomRight";
            enumElementPresentation71.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopLeftToBottomRight;
            enumElementPresentation72.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation72.Name = "BottomRightToTopLeft";
            enumElementPresentation72.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomRightToTopLeft;
            enumElementPresentation73.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation73.Name = "TopRightToBottomLeft";
            enumElementPresentation73.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopRightToBottomLeft;
            enumElementPresentation74.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation74.Name = "BottomLeftToTopRight";
            enumElementPresentation74.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomLeftToTopRight;
            enumElementPresentation75.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation75.Name = "FromCenterHorizontal";
            enumElementPresentation75.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterHorizontal;
            enumElementPresentation76.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation76.Name = "ToCenterHorizontal";
            enumElementPresentation76.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterHorizontal;
            enumElementPresentation77.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation77.Name = "FromCenterVertical";
            enumElementPresentation77.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterVertical;
            enumElementPresentation78.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation78.Name = "ToCenterVertical";
            enumElementPresentation78.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterVertical;
            this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
            enumElementPresentation67,
            enumElementPresentation68,
            enumElementPresentation69,
            enumElementPresentation70,
            enumElementPresentation71,
            enumElementPresentation72,
            enumElementPresentation73,
            enumElementPresentation74,
            enumElementPresentation75,
            enumElementPresentation76,
            enumElementPresentation77,
            enumElementPresentation78});
            this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.Location = new System.Drawing.Point(12, 453);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 31;
            this.labelControl13.Text = "Gradient Mode:";
            // 
            // comboBoxEdit6
            // 
            enumElementPresentation79.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation79.Name = "TopToBottom";
            enumElementPresentation79.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
            this.comboBoxEdit6.EditValue = enumElementPresentation79;
            this.comboBoxEdit6.Location = new System.Drawing.Point(152, 453);
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation80.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation80.Name = "BottomToTop";
            enumElementPresentation80.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomToTop;
            enumElementPresentation81.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation81.Name = "LeftToRight";
            enumElementPresentation81.Value = CYMENEX.XtraCharts.PolygonGradientMode.LeftToRight;
            enumElementPresentation82.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation82.Name = "RightToLeft";
            enumElementPresentation82.Value = CYMENEX.XtraCharts.PolygonGradientMode.RightToLeft;
            enumElementPresentation83.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation83.Name = "TopLeftToBottomRight";
            enumElementPresentation83.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopLeftToBottomRight;
            enumElementPresentation84.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation84.Name = "BottomRightToTopLeft";
            enumElementPresentation84.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomRightToTopLeft;
            enumElementPresentation85.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation85.Name = "TopRightToBottomLeft";
            enumElementPresentation85.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopRightToBottomLeft;
            enumElementPresentation86.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation86.Name = "BottomLeftToTopRight";
            enumElementPresentation86.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomLeftToTopRight;
            enumElementPresentation87.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation87.Name = "ToCenter";
            enumElementPresentation87.Value = CYMENEX.XtraCharts.PolygonGradientMode.ToCenter;
            enumElementPresentation88.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation88.Name = "FromCenter";
            enumElementPresentation88.Value = CYMENEX.XtraCharts.PolygonGradientMode.FromCenter;
            this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            enumElementPresentation79,
            enumElementPresentation80,
            enumElementPresentation81,
            enumElementPresentation82,
            enumElementPresentation83,
            enumElementPresentation84,
            enumElementPresentation85,
            enumElementPresentation86,
            enumElementPresentation87,
            enumElementPresentation88});
            this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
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
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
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
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 658);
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
            this.emptySpaceItem1.Size = new System.Drawing.Size(300, 28);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // StockSeriesLabelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "StockSeriesLabelOptionsControl";
            propertyLink1.Editor = this.checkEdit1;
            propertyLink1.PropertyName = "LabelsVisibility";
            propertyLink1.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink1.TitleControl = this.labelControl1;
            propertyLink2.Editor = this.colorPickEdit1;
            propertyLink2.PropertyName = "TextColor";
            propertyLink2.PropertyType = typeof(System.Drawing.Color);
            propertyLink2.TitleControl = this.labelControl6;
            propertyLink3.Editor = this.colorPickEdit2;
            propertyLink3.PropertyName = "BackColor";
            propertyLink3.PropertyType = typeof(System.Drawing.Color);
            propertyLink3.TitleControl = this.labelControl7;
            propertyLink4.Editor = this.checkEdit3;
            propertyLink4.PropertyFullName = new string[] {
        "Border",
        "Visibility"};
            propertyLink4.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink4.TitleControl = this.labelControl15;
            propertyLink5.Editor = this.colorPickEdit6;
            propertyLink5.PropertyFullName = new string[] {
        "Border",
        "Color"};
            propertyLink5.PropertyType = typeof(System.Drawing.Color);
            propertyLink5.TitleControl = this.labelControl16;
            propertyLink6.Editor = this.spinEdit1;
            propertyLink6.PropertyFullName = new string[] {
        "Border",
        "Thickness"};
            propertyLink6.PropertyType = typeof(int);
            propertyLink6.TitleControl = this.labelControl17;
            propertyLink7.Editor = this.comboBoxEdit3;
            propertyLink7.PropertyFullName = new string[] {
        "FillStyle",
        "FillMode"};
            propertyLink7.PropertyType = typeof(CYMENEX.XtraCharts.FillMode);
            propertyLink7.TitleControl = this.labelControl8;
            propertyLink8.Editor = this.comboBoxEdit4;
            propertyLink8.PropertyFullName = new string[] {
        "FillStyle",
        "HatchFillOptionsModel",
        "HatchStyle"};
            propertyLink8.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink8.TitleControl = this.labelControl9;
            propertyLink9.Editor = this.colorPickEdit3;
            propertyLink9.PropertyFullName = new string[] {
        "FillStyle",
        "HatchFillOptionsModel",
        "Color2"};
            propertyLink9.PropertyType = typeof(System.Drawing.Color);
            propertyLink9.TitleControl = this.labelControl10;
            propertyLink10.Editor = this.comboBoxEdit5;
            propertyLink10.PropertyFullName = new string[] {
        "FillStyle",
        "RectangleGradientFillOptionsModel",
        "GradientMode"};
            propertyLink10.PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            propertyLink10.TitleControl = this.labelControl11;
            propertyLink11.Editor = this.colorPickEdit4;
            propertyLink11.PropertyFullName = new string[] {
        "FillStyle",
        "RectangleGradientFillOptionsModel",
        "Color2"};
            propertyLink11.PropertyType = typeof(System.Drawing.Color);
            propertyLink11.TitleControl = this.labelControl12;
            propertyLink12.Editor = this.comboBoxEdit6;
            propertyLink12.PropertyFullName = new string[] {
        "FillStyle",
        "PolygonGradientFillOptionsModel",
        "GradientMode"};
            propertyLink12.PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            propertyLink12.TitleControl = this.labelControl13;
            propertyLink13.Editor = this.colorPickEdit5;
            propertyLink13.PropertyFullName = new string[] {
        "FillStyle",
        "PolygonGradientFillOptionsModel",
        "Color2"};
            propertyLink13.PropertyType = typeof(System.Drawing.Color);
            propertyLink13.TitleControl = this.labelControl14;
            propertyLink14.Editor = this.checkEdit2;
            propertyLink14.PropertyName = "LineVisibility";
            propertyLink14.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink14.TitleControl = this.labelControl2;
            propertyLink15.AdapterType = typeof(CYMENEX.XtraCharts.Designer.Native.PatternControlAdapter);
            propertyLink15.Editor = this.patternControl1;
            propertyLink15.PropertyName = "TextPattern";
            propertyLink15.PropertyType = typeof(string);
            propertyLink15.TitleControl = this.labelControl3;
            propertyLink16.Editor = this.comboBoxEdit1;
            propertyLink16.PropertyName = "TextOrientation";
            propertyLink16.PropertyType = typeof(CYMENEX.XtraCharts.TextOrientation);
            propertyLink16.TitleControl = this.labelControl4;
            propertyLink17.Editor = this.comboBoxEdit2;
            propertyLink17.PropertyName = "TextAlignment";
            propertyLink17.PropertyType = typeof(System.Drawing.StringAlignment);
            propertyLink17.TitleControl = this.labelControl5;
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
            this.Size = new System.Drawing.Size(300, 658);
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

        private CYMENEX.XtraCharts.Wizard.UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private CYMENEX.XtraCharts.Wizard.TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private CYMENEX.XtraCharts.Wizard.TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private PatternControl patternControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private CYMENEX.XtraCharts.Wizard.TitleElement titleElement3;
        private CYMENEX.XtraEditors.LabelControl labelControl6;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl7;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl8;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl11;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit5;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl13;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl14;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit5;
        private CYMENEX.XtraCharts.Wizard.TitleElement titleElement4;
        private CYMENEX.XtraEditors.LabelControl labelControl15;
        private CYMENEX.XtraEditors.CheckEdit checkEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl16;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl17;
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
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
        private CYMENEX.XtraLayout.LayoutControlGroup BorderGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem37;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem38;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

    }
}
