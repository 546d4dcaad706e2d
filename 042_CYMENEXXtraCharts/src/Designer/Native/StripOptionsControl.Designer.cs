using CYMENEX.XtraCharts.DesignerPresentation;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer.Native {
    partial class StripOptionsControl {
        IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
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
            uiOptionsBuilder1 = new UIOptionsBuilder();
            layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement1 = new CYMENEX.XtraCharts.DesignerPresentation.TitleElement();
            layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement2 = new CYMENEX.XtraCharts.DesignerPresentation.TitleElement();
            layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            textEdit1 = new CYMENEX.XtraEditors.TextEdit();
            labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlGroup3 = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement3 = new CYMENEX.XtraCharts.DesignerPresentation.TitleElement();
            layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            textEdit2 = new CYMENEX.XtraEditors.TextEdit();
            labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement4 = new CYMENEX.XtraCharts.DesignerPresentation.TitleElement();
            layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            BehaviorGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement5 = new CYMENEX.XtraCharts.DesignerPresentation.TitleElement();
            layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator5 = new CYMENEX.XtraLayout.SimpleSeparator();
            checkEdit4 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            textEdit3 = new CYMENEX.XtraEditors.TextEdit();
            labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            checkEdit5 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            textEdit4 = new CYMENEX.XtraEditors.TextEdit();
            labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)(uiOptionsBuilder1)).BeginInit();
            ((ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(GeneralGroup)).BeginInit();
            ((ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(simpleSeparator1)).BeginInit();
            ((ISupportInitialize)(checkEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(simpleSeparator2)).BeginInit();
            ((ISupportInitialize)(checkEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((ISupportInitialize)(textEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((ISupportInitialize)(simpleSeparator3)).BeginInit();
            ((ISupportInitialize)(checkEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((ISupportInitialize)(textEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((ISupportInitialize)(AppearanceGroup)).BeginInit();
            ((ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((ISupportInitialize)(simpleSeparator4)).BeginInit();
            ((ISupportInitialize)(colorPickEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem15)).BeginInit();
            ((ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((ISupportInitialize)(comboBoxEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem17)).BeginInit();
            ((ISupportInitialize)(layoutControlItem18)).BeginInit();
            ((ISupportInitialize)(comboBoxEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem19)).BeginInit();
            ((ISupportInitialize)(layoutControlItem20)).BeginInit();
            ((ISupportInitialize)(colorPickEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem21)).BeginInit();
            ((ISupportInitialize)(layoutControlItem22)).BeginInit();
            ((ISupportInitialize)(comboBoxEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem23)).BeginInit();
            ((ISupportInitialize)(layoutControlItem24)).BeginInit();
            ((ISupportInitialize)(colorPickEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem25)).BeginInit();
            ((ISupportInitialize)(layoutControlItem26)).BeginInit();
            ((ISupportInitialize)(comboBoxEdit4.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem27)).BeginInit();
            ((ISupportInitialize)(layoutControlItem28)).BeginInit();
            ((ISupportInitialize)(colorPickEdit4.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem29)).BeginInit();
            ((ISupportInitialize)(layoutControlItem30)).BeginInit();
            ((ISupportInitialize)(BehaviorGroup)).BeginInit();
            ((ISupportInitialize)(layoutControlItem31)).BeginInit();
            ((ISupportInitialize)(simpleSeparator5)).BeginInit();
            ((ISupportInitialize)(checkEdit4.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem32)).BeginInit();
            ((ISupportInitialize)(layoutControlItem33)).BeginInit();
            ((ISupportInitialize)(textEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem34)).BeginInit();
            ((ISupportInitialize)(layoutControlItem35)).BeginInit();
            ((ISupportInitialize)(checkEdit5.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem36)).BeginInit();
            ((ISupportInitialize)(layoutControlItem37)).BeginInit();
            ((ISupportInitialize)(textEdit4.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlItem38)).BeginInit();
            ((ISupportInitialize)(layoutControlItem39)).BeginInit();
            ((ISupportInitialize)(emptySpaceItem1)).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(titleElement1);
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(checkEdit1);
            layoutControl1.Controls.Add(titleElement2);
            layoutControl1.Controls.Add(labelControl2);
            layoutControl1.Controls.Add(checkEdit2);
            layoutControl1.Controls.Add(labelControl3);
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Controls.Add(titleElement3);
            layoutControl1.Controls.Add(labelControl4);
            layoutControl1.Controls.Add(checkEdit3);
            layoutControl1.Controls.Add(labelControl5);
            layoutControl1.Controls.Add(textEdit2);
            layoutControl1.Controls.Add(titleElement4);
            layoutControl1.Controls.Add(labelControl6);
            layoutControl1.Controls.Add(colorPickEdit1);
            layoutControl1.Controls.Add(labelControl7);
            layoutControl1.Controls.Add(comboBoxEdit1);
            layoutControl1.Controls.Add(labelControl8);
            layoutControl1.Controls.Add(comboBoxEdit2);
            layoutControl1.Controls.Add(labelControl9);
            layoutControl1.Controls.Add(colorPickEdit2);
            layoutControl1.Controls.Add(labelControl10);
            layoutControl1.Controls.Add(comboBoxEdit3);
            layoutControl1.Controls.Add(labelControl11);
            layoutControl1.Controls.Add(colorPickEdit3);
            layoutControl1.Controls.Add(labelControl12);
            layoutControl1.Controls.Add(comboBoxEdit4);
            layoutControl1.Controls.Add(labelControl13);
            layoutControl1.Controls.Add(colorPickEdit4);
            layoutControl1.Controls.Add(titleElement5);
            layoutControl1.Controls.Add(labelControl14);
            layoutControl1.Controls.Add(checkEdit4);
            layoutControl1.Controls.Add(labelControl15);
            layoutControl1.Controls.Add(textEdit3);
            layoutControl1.Controls.Add(labelControl16);
            layoutControl1.Controls.Add(checkEdit5);
            layoutControl1.Controls.Add(labelControl17);
            layoutControl1.Controls.Add(textEdit4);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(300, 721);
            layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { GeneralGroup, layoutControlGroup2, layoutControlGroup3, AppearanceGroup, BehaviorGroup, emptySpaceItem1 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(300, 721);
            layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            GeneralGroup.GroupBordersVisible = false;
            GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem1, simpleSeparator1, layoutControlItem2, layoutControlItem3 });
            GeneralGroup.Location = new System.Drawing.Point(0, 0);
            GeneralGroup.Name = "GeneralGroup";
            GeneralGroup.Size = new System.Drawing.Size(300, 64);
            // 
            // titleElement1
            // 
            titleElement1.AllowHtmlString = true;
            titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement1.Appearance.Options.UseFont = true;
            titleElement1.Location = new System.Drawing.Point(12, 12);
            titleElement1.Margin = new System.Windows.Forms.Padding(0);
            titleElement1.Name = "titleElement1";
            titleElement1.Size = new System.Drawing.Size(286, 13);
            titleElement1.StyleController = layoutControl1;
            titleElement1.TabIndex = 4;
            titleElement1.Text = "GENERAL";
            titleElement1.Title = "GENERAL";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = titleElement1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            layoutControlItem1.Size = new System.Drawing.Size(300, 27);
            layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new System.Drawing.Size(300, 11);
            simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new System.Drawing.Point(152, 41);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "";
            checkEdit1.Size = new System.Drawing.Size(136, 19);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 6;
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl1.AutoEllipsis = true;
            labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl1.Location = new System.Drawing.Point(12, 41);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(136, 20);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 5;
            labelControl1.Text = "Visible:";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new System.Drawing.Point(0, 38);
            layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem2.Size = new System.Drawing.Size(150, 26);
            layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = checkEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(150, 38);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem4, simpleSeparator2, layoutControlItem5, layoutControlItem6, layoutControlItem7, layoutControlItem8 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 64);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(300, 102);
            // 
            // titleElement2
            // 
            titleElement2.AllowHtmlString = true;
            titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement2.Appearance.Options.UseFont = true;
            titleElement2.Location = new System.Drawing.Point(12, 88);
            titleElement2.Margin = new System.Windows.Forms.Padding(0);
            titleElement2.Name = "titleElement2";
            titleElement2.Size = new System.Drawing.Size(286, 13);
            titleElement2.StyleController = layoutControl1;
            titleElement2.TabIndex = 7;
            titleElement2.Text = "MIN LIMIT";
            titleElement2.Title = "MIN LIMIT";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = titleElement2;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem4.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem4.Size = new System.Drawing.Size(300, 39);
            layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            simpleSeparator2.AllowHotTrack = false;
            simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            simpleSeparator2.Name = "simpleSeparator2";
            simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit2
            // 
            checkEdit2.Location = new System.Drawing.Point(152, 117);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.Caption = "";
            checkEdit2.Size = new System.Drawing.Size(136, 19);
            checkEdit2.StyleController = layoutControl1;
            checkEdit2.TabIndex = 9;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl2.AutoEllipsis = true;
            labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl2.Location = new System.Drawing.Point(12, 117);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(136, 20);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 8;
            labelControl2.Text = "Enabled:";
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = labelControl2;
            layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem5.FillControlToClientArea = false;
            layoutControlItem5.Location = new System.Drawing.Point(0, 50);
            layoutControlItem5.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem5.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = checkEdit2;
            layoutControlItem6.Location = new System.Drawing.Point(150, 50);
            layoutControlItem6.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem6.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem6.Size = new System.Drawing.Size(150, 26);
            layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // textEdit1
            // 
            textEdit1.Location = new System.Drawing.Point(152, 143);
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new System.Drawing.Size(136, 20);
            textEdit1.StyleController = layoutControl1;
            textEdit1.TabIndex = 11;
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl3.AutoEllipsis = true;
            labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl3.Location = new System.Drawing.Point(12, 143);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(136, 20);
            labelControl3.StyleController = layoutControl1;
            labelControl3.TabIndex = 10;
            labelControl3.Text = "Axis Value:";
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = labelControl3;
            layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem7.FillControlToClientArea = false;
            layoutControlItem7.Location = new System.Drawing.Point(0, 76);
            layoutControlItem7.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem7.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem7.Size = new System.Drawing.Size(150, 26);
            layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = textEdit1;
            layoutControlItem8.Location = new System.Drawing.Point(150, 76);
            layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem9, simpleSeparator3, layoutControlItem10, layoutControlItem11, layoutControlItem12, layoutControlItem13 });
            layoutControlGroup3.Location = new System.Drawing.Point(0, 166);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new System.Drawing.Size(300, 102);
            // 
            // titleElement3
            // 
            titleElement3.AllowHtmlString = true;
            titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement3.Appearance.Options.UseFont = true;
            titleElement3.Location = new System.Drawing.Point(12, 190);
            titleElement3.Margin = new System.Windows.Forms.Padding(0);
            titleElement3.Name = "titleElement3";
            titleElement3.Size = new System.Drawing.Size(286, 13);
            titleElement3.StyleController = layoutControl1;
            titleElement3.TabIndex = 12;
            titleElement3.Text = "MAX LIMIT";
            titleElement3.Title = "MAX LIMIT";
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = titleElement3;
            layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            layoutControlItem9.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem9.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem9.Size = new System.Drawing.Size(300, 39);
            layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            simpleSeparator3.AllowHotTrack = false;
            simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            simpleSeparator3.Name = "simpleSeparator3";
            simpleSeparator3.Size = new System.Drawing.Size(300, 11);
            simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit3
            // 
            checkEdit3.Location = new System.Drawing.Point(152, 219);
            checkEdit3.Name = "checkEdit3";
            checkEdit3.Properties.Caption = "";
            checkEdit3.Size = new System.Drawing.Size(136, 19);
            checkEdit3.StyleController = layoutControl1;
            checkEdit3.TabIndex = 14;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.Options.UseTextOptions = true;
            labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl4.AutoEllipsis = true;
            labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl4.Location = new System.Drawing.Point(12, 219);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(136, 20);
            labelControl4.StyleController = layoutControl1;
            labelControl4.TabIndex = 13;
            labelControl4.Text = "Enabled:";
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = labelControl4;
            layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem10.FillControlToClientArea = false;
            layoutControlItem10.Location = new System.Drawing.Point(0, 50);
            layoutControlItem10.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem10.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = checkEdit3;
            layoutControlItem11.Location = new System.Drawing.Point(150, 50);
            layoutControlItem11.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem11.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem11.Size = new System.Drawing.Size(150, 26);
            layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // textEdit2
            // 
            textEdit2.Location = new System.Drawing.Point(152, 245);
            textEdit2.Name = "textEdit2";
            textEdit2.Size = new System.Drawing.Size(136, 20);
            textEdit2.StyleController = layoutControl1;
            textEdit2.TabIndex = 16;
            // 
            // labelControl5
            // 
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl5.AutoEllipsis = true;
            labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl5.Location = new System.Drawing.Point(12, 245);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(136, 20);
            labelControl5.StyleController = layoutControl1;
            labelControl5.TabIndex = 15;
            labelControl5.Text = "Axis Value:";
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = labelControl5;
            layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem12.FillControlToClientArea = false;
            layoutControlItem12.Location = new System.Drawing.Point(0, 76);
            layoutControlItem12.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem12.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = textEdit2;
            layoutControlItem13.Location = new System.Drawing.Point(150, 76);
            layoutControlItem13.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem13.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem13.Size = new System.Drawing.Size(150, 26);
            layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            AppearanceGroup.GroupBordersVisible = false;
            AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem14, simpleSeparator4, layoutControlItem15, layoutControlItem16, layoutControlItem17, layoutControlItem18, layoutControlItem19, layoutControlItem20, layoutControlItem21, layoutControlItem22, layoutControlItem23, layoutControlItem24, layoutControlItem25, layoutControlItem26, layoutControlItem27, layoutControlItem28, layoutControlItem29, layoutControlItem30 });
            AppearanceGroup.Location = new System.Drawing.Point(0, 268);
            AppearanceGroup.Name = "AppearanceGroup";
            AppearanceGroup.Size = new System.Drawing.Size(300, 258);
            // 
            // titleElement4
            // 
            titleElement4.AllowHtmlString = true;
            titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement4.Appearance.Options.UseFont = true;
            titleElement4.Location = new System.Drawing.Point(12, 292);
            titleElement4.Margin = new System.Windows.Forms.Padding(0);
            titleElement4.Name = "titleElement4";
            titleElement4.Size = new System.Drawing.Size(286, 13);
            titleElement4.StyleController = layoutControl1;
            titleElement4.TabIndex = 17;
            titleElement4.Text = "APPEARANCE";
            titleElement4.Title = "APPEARANCE";
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = titleElement4;
            layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            layoutControlItem14.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem14.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem14.Size = new System.Drawing.Size(300, 39);
            layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            simpleSeparator4.AllowHotTrack = false;
            simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            simpleSeparator4.Name = "simpleSeparator4";
            simpleSeparator4.Size = new System.Drawing.Size(300, 11);
            simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // colorPickEdit1
            // 
            colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            colorPickEdit1.Location = new System.Drawing.Point(152, 321);
            colorPickEdit1.Name = "colorPickEdit1";
            colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit1.Size = new System.Drawing.Size(136, 20);
            colorPickEdit1.StyleController = layoutControl1;
            colorPickEdit1.TabIndex = 19;
            // 
            // labelControl6
            // 
            labelControl6.Appearance.Options.UseTextOptions = true;
            labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl6.AutoEllipsis = true;
            labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl6.Location = new System.Drawing.Point(12, 321);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(136, 20);
            labelControl6.StyleController = layoutControl1;
            labelControl6.TabIndex = 18;
            labelControl6.Text = "Color:";
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = labelControl6;
            layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem15.FillControlToClientArea = false;
            layoutControlItem15.Location = new System.Drawing.Point(0, 50);
            layoutControlItem15.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem15.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem15.Size = new System.Drawing.Size(150, 26);
            layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = colorPickEdit1;
            layoutControlItem16.Location = new System.Drawing.Point(150, 50);
            layoutControlItem16.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem16.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem16.Size = new System.Drawing.Size(150, 26);
            layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
            comboBoxEdit1.EditValue = enumElementPresentation1;
            comboBoxEdit1.Location = new System.Drawing.Point(152, 347);
            comboBoxEdit1.Name = "comboBoxEdit1";
            comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumElementPresentation1.EnumType = typeof(FillMode);
            enumElementPresentation1.Name = "Empty";
            enumElementPresentation1.Value = FillMode.Empty;
            enumElementPresentation2.EnumType = typeof(FillMode);
            enumElementPresentation2.Name = "Solid";
            enumElementPresentation2.Value = FillMode.Solid;
            enumElementPresentation3.EnumType = typeof(FillMode);
            enumElementPresentation3.Name = "Gradient";
            enumElementPresentation3.Value = FillMode.Gradient;
            enumElementPresentation4.EnumType = typeof(FillMode);
            enumElementPresentation4.Name = "Hatch";
            enumElementPresentation4.Value = FillMode.Hatch;
            comboBoxEdit1.Properties.Items.AddRange(new object[] { enumElementPresentation1, enumElementPresentation2, enumElementPresentation3, enumElementPresentation4 });
            comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit1.StyleController = layoutControl1;
            comboBoxEdit1.TabIndex = 21;
            comboBoxEdit1.Tag = "FillMode";
            // 
            // labelControl7
            // 
            labelControl7.Appearance.Options.UseTextOptions = true;
            labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl7.AutoEllipsis = true;
            labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl7.Location = new System.Drawing.Point(12, 347);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(136, 20);
            labelControl7.StyleController = layoutControl1;
            labelControl7.TabIndex = 20;
            labelControl7.Text = "Fill Mode:";
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = labelControl7;
            layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem17.FillControlToClientArea = false;
            layoutControlItem17.Location = new System.Drawing.Point(0, 76);
            layoutControlItem17.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem17.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem17.Size = new System.Drawing.Size(150, 26);
            layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = comboBoxEdit1;
            layoutControlItem18.Location = new System.Drawing.Point(150, 76);
            layoutControlItem18.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem18.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem18.Size = new System.Drawing.Size(150, 26);
            layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem18.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            EnumElementPresentation enumElementPresentation5 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation6 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation7 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation8 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation9 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation10 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation11 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation12 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation13 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation14 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation15 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation16 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation17 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation18 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation19 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation20 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation21 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation22 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation23 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation24 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation25 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation26 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation27 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation28 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation29 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation30 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation31 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation32 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation33 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation34 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation35 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation36 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation37 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation38 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation39 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation40 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation41 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation42 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation43 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation44 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation45 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation46 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation47 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation48 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation49 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation50 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation51 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation52 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation53 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation54 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation55 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation56 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation57 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation58 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation59 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation60 = new EnumElementPresentation();
            comboBoxEdit2.EditValue = enumElementPresentation5;
            comboBoxEdit2.Location = new System.Drawing.Point(152, 373);
            comboBoxEdit2.Name = "comboBoxEdit2";
            comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumElementPresentation5.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation5.Name = "Horizontal";
            enumElementPresentation5.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            enumElementPresentation6.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation6.Name = "Horizontal";
            enumElementPresentation6.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            enumElementPresentation7.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation7.Name = "Vertical";
            enumElementPresentation7.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
            enumElementPresentation8.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation8.Name = "ForwardDiagonal";
            enumElementPresentation8.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
            enumElementPresentation9.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation9.Name = "BackwardDiagonal";
            enumElementPresentation9.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            enumElementPresentation10.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation10.Name = "LargeGrid";
            enumElementPresentation10.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation11.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation11.Name = "LargeGrid";
            enumElementPresentation11.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation12.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation12.Name = "LargeGrid";
            enumElementPresentation12.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation13.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation13.Name = "DiagonalCross";
            enumElementPresentation13.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            enumElementPresentation14.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation14.Name = "Percent05";
            enumElementPresentation14.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
            enumElementPresentation15.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation15.Name = "Percent10";
            enumElementPresentation15.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
            enumElementPresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation16.Name = "Percent20";
            enumElementPresentation16.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
            enumElementPresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation17.Name = "Percent25";
            enumElementPresentation17.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
            enumElementPresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation18.Name = "Percent30";
            enumElementPresentation18.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
            enumElementPresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation19.Name = "Percent40";
            enumElementPresentation19.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
            enumElementPresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation20.Name = "Percent50";
            enumElementPresentation20.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
            enumElementPresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation21.Name = "Percent60";
            enumElementPresentation21.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
            enumElementPresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation22.Name = "Percent70";
            enumElementPresentation22.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
            enumElementPresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation23.Name = "Percent75";
            enumElementPresentation23.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
            enumElementPresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation24.Name = "Percent80";
            enumElementPresentation24.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
            enumElementPresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation25.Name = "Percent90";
            enumElementPresentation25.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
            enumElementPresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation26.Name = "LightDownwardDiagonal";
            enumElementPresentation26.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
            enumElementPresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation27.Name = "LightUpwardDiagonal";
            enumElementPresentation27.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            enumElementPresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation28.Name = "DarkDownwardDiagonal";
            enumElementPresentation28.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
            enumElementPresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation29.Name = "DarkUpwardDiagonal";
            enumElementPresentation29.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
            enumElementPresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation30.Name = "WideDownwardDiagonal";
            enumElementPresentation30.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
            enumElementPresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation31.Name = "WideUpwardDiagonal";
            enumElementPresentation31.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
            enumElementPresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation32.Name = "LightVertical";
            enumElementPresentation32.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
            enumElementPresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation33.Name = "LightHorizontal";
            enumElementPresentation33.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
            enumElementPresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation34.Name = "NarrowVertical";
            enumElementPresentation34.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
            enumElementPresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation35.Name = "NarrowHorizontal";
            enumElementPresentation35.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
            enumElementPresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation36.Name = "DarkVertical";
            enumElementPresentation36.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
            enumElementPresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation37.Name = "DarkHorizontal";
            enumElementPresentation37.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
            enumElementPresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation38.Name = "DashedDownwardDiagonal";
            enumElementPresentation38.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            enumElementPresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation39.Name = "DashedUpwardDiagonal";
            enumElementPresentation39.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
            enumElementPresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation40.Name = "DashedHorizontal";
            enumElementPresentation40.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            enumElementPresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation41.Name = "DashedVertical";
            enumElementPresentation41.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            enumElementPresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation42.Name = "SmallConfetti";
            enumElementPresentation42.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
            enumElementPresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation43.Name = "LargeConfetti";
            enumElementPresentation43.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
            enumElementPresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation44.Name = "ZigZag";
            enumElementPresentation44.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
            enumElementPresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation45.Name = "Wave";
            enumElementPresentation45.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
            enumElementPresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation46.Name = "DiagonalBrick";
            enumElementPresentation46.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
            enumElementPresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation47.Name = "HorizontalBrick";
            enumElementPresentation47.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            enumElementPresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation48.Name = "Weave";
            enumElementPresentation48.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
            enumElementPresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation49.Name = "Plaid";
            enumElementPresentation49.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
            enumElementPresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation50.Name = "Divot";
            enumElementPresentation50.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
            enumElementPresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation51.Name = "DottedGrid";
            enumElementPresentation51.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
            enumElementPresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation52.Name = "DottedDiamond";
            enumElementPresentation52.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            enumElementPresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation53.Name = "Shingle";
            enumElementPresentation53.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
            enumElementPresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation54.Name = "Trellis";
            enumElementPresentation54.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
            enumElementPresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation55.Name = "Sphere";
            enumElementPresentation55.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
            enumElementPresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation56.Name = "SmallGrid";
            enumElementPresentation56.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
            enumElementPresentation57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation57.Name = "SmallCheckerBoard";
            enumElementPresentation57.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
            enumElementPresentation58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation58.Name = "LargeCheckerBoard";
            enumElementPresentation58.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
            enumElementPresentation59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation59.Name = "OutlinedDiamond";
            enumElementPresentation59.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
            enumElementPresentation60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation60.Name = "SolidDiamond";
            enumElementPresentation60.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
            comboBoxEdit2.Properties.Items.AddRange(new object[] { enumElementPresentation5, enumElementPresentation6, enumElementPresentation7, enumElementPresentation8, enumElementPresentation9, enumElementPresentation10, enumElementPresentation11, enumElementPresentation12, enumElementPresentation13, enumElementPresentation14, enumElementPresentation15, enumElementPresentation16, enumElementPresentation17, enumElementPresentation18, enumElementPresentation19, enumElementPresentation20, enumElementPresentation21, enumElementPresentation22, enumElementPresentation23, enumElementPresentation24, enumElementPresentation25, enumElementPresentation26, enumElementPresentation27, enumElementPresentation28, enumElementPresentation29, enumElementPresentation30, enumElementPresentation31, enumElementPresentation32, enumElementPresentation33, enumElementPresentation34, enumElementPresentation35, enumElementPresentation36, enumElementPresentation37, enumElementPresentation38, enumElementPresentation39, enumElementPresentation40, enumElementPresentation41, enumElementPresentation42, enumElementPresentation43, enumElementPresentation44, enumElementPresentation45, enumElementPresentation46, enumElementPresentation47, enumElementPresentation48, enumElementPresentation49, enumElementPresentation50, enumElementPresentation51, enumElementPresentation52, enumElementPresentation53, enumElementPresentation54, enumElementPresentation55, enumElementPresentation56, enumElementPresentation57, enumElementPresentation58, enumElementPresentation59, enumElementPresentation60 });
            comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit2.StyleController = layoutControl1;
            comboBoxEdit2.TabIndex = 23;
            comboBoxEdit2.Tag = "HatchStyle";
            // 
            // labelControl8
            // 
            labelControl8.Appearance.Options.UseTextOptions = true;
            labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl8.AutoEllipsis = true;
            labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl8.Location = new System.Drawing.Point(12, 373);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(136, 20);
            labelControl8.StyleController = layoutControl1;
            labelControl8.TabIndex = 22;
            labelControl8.Text = "Hatch Style:";
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = labelControl8;
            layoutControlItem19.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem19.FillControlToClientArea = false;
            layoutControlItem19.Location = new System.Drawing.Point(0, 102);
            layoutControlItem19.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem19.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem19.Size = new System.Drawing.Size(150, 26);
            layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = comboBoxEdit2;
            layoutControlItem20.Location = new System.Drawing.Point(150, 102);
            layoutControlItem20.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem20.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem20.Size = new System.Drawing.Size(150, 26);
            layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem20.TextVisible = false;
            // 
            // colorPickEdit2
            // 
            colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            colorPickEdit2.Location = new System.Drawing.Point(152, 399);
            colorPickEdit2.Name = "colorPickEdit2";
            colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit2.Size = new System.Drawing.Size(136, 20);
            colorPickEdit2.StyleController = layoutControl1;
            colorPickEdit2.TabIndex = 25;
            // 
            // labelControl9
            // 
            labelControl9.Appearance.Options.UseTextOptions = true;
            labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl9.AutoEllipsis = true;
            labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl9.Location = new System.Drawing.Point(12, 399);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(136, 20);
            labelControl9.StyleController = layoutControl1;
            labelControl9.TabIndex = 24;
            labelControl9.Text = "Color 2:";
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = labelControl9;
            layoutControlItem21.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem21.FillControlToClientArea = false;
            layoutControlItem21.Location = new System.Drawing.Point(0, 128);
            layoutControlItem21.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem21.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem21.Size = new System.Drawing.Size(150, 26);
            layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = colorPickEdit2;
            layoutControlItem22.Location = new System.Drawing.Point(150, 128);
            layoutControlItem22.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem22.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem22.Size = new System.Drawing.Size(150, 26);
            layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem22.TextVisible = false;
            // 
            // comboBoxEdit3
            // 
            EnumElementPresentation enumElementPresentation61 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation62 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation63 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation64 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation65 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation66 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation67 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation68 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation69 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation70 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation71 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation72 = new EnumElementPresentation();
            comboBoxEdit3.EditValue = enumElementPresentation61;
            comboBoxEdit3.Location = new System.Drawing.Point(152, 425);
            comboBoxEdit3.Name = "comboBoxEdit3";
            comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumElementPresentation61.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation61.Name = "TopToBottom";
            enumElementPresentation61.Value = RectangleGradientMode.TopToBottom;
            enumElementPresentation62.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation62.Name = "BottomToTop";
            enumElementPresentation62.Value = RectangleGradientMode.BottomToTop;
            enumElementPresentation63.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation63.Name = "LeftToRight";
            enumElementPresentation63.Value = RectangleGradientMode.LeftToRight;
            enumElementPresentation64.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation64.Name = "RightToLeft";
            enumElementPresentation64.Value = RectangleGradientMode.RightToLeft;
            enumElementPresentation65.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation65.Name = "TopLeftToBottomRight";
            enumElementPresentation65.Value = RectangleGradientMode.TopLeftToBottomRight;
            enumElementPresentation66.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation66.Name = "BottomRightToTopLeft";
            enumElementPresentation66.Value = RectangleGradientMode.BottomRightToTopLeft;
            enumElementPresentation67.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation67.Name = "TopRightToBottomLeft";
            enumElementPresentation67.Value = RectangleGradientMode.TopRightToBottomLeft;
            enumElementPresentation68.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation68.Name = "BottomLeftToTopRight";
            enumElementPresentation68.Value = RectangleGradientMode.BottomLeftToTopRight;
            enumElementPresentation69.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation69.Name = "FromCenterHorizontal";
            enumElementPresentation69.Value = RectangleGradientMode.FromCenterHorizontal;
            enumElementPresentation70.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation70.Name = "ToCenterHorizontal";
            enumElementPresentation70.Value = RectangleGradientMode.ToCenterHorizontal;
            enumElementPresentation71.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation71.Name = "FromCenterVertical";
            enumElementPresentation71.Value = RectangleGradientMode.FromCenterVertical;
            enumElementPresentation72.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation72.Name = "ToCenterVertical";
            enumElementPresentation72.Value = RectangleGradientMode.ToCenterVertical;
            comboBoxEdit3.Properties.Items.AddRange(new object[] { enumElementPresentation61, enumElementPresentation62, enumElementPresentation63, enumElementPresentation64, enumElementPresentation65, enumElementPresentation66, enumElementPresentation67, enumElementPresentation68, enumElementPresentation69, enumElementPresentation70, enumElementPresentation71, enumElementPresentation72 });
            comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit3.StyleController = layoutControl1;
            comboBoxEdit3.TabIndex = 27;
            comboBoxEdit3.Tag = "GradientMode";
            // 
            // labelControl10
            // 
            labelControl10.Appearance.Options.UseTextOptions = true;
            labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl10.AutoEllipsis = true;
            labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl10.Location = new System.Drawing.Point(12, 425);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new System.Drawing.Size(136, 20);
            labelControl10.StyleController = layoutControl1;
            labelControl10.TabIndex = 26;
            labelControl10.Text = "Gradient Mode:";
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = labelControl10;
            layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem23.FillControlToClientArea = false;
            layoutControlItem23.Location = new System.Drawing.Point(0, 154);
            layoutControlItem23.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem23.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem23.Name = "layoutControlItem23";
            layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem23.Size = new System.Drawing.Size(150, 26);
            layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = comboBoxEdit3;
            layoutControlItem24.Location = new System.Drawing.Point(150, 154);
            layoutControlItem24.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem24.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem24.Size = new System.Drawing.Size(150, 26);
            layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem24.TextVisible = false;
            // 
            // colorPickEdit3
            // 
            colorPickEdit3.EditValue = System.Drawing.Color.Empty;
            colorPickEdit3.Location = new System.Drawing.Point(152, 451);
            colorPickEdit3.Name = "colorPickEdit3";
            colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit3.Size = new System.Drawing.Size(136, 20);
            colorPickEdit3.StyleController = layoutControl1;
            colorPickEdit3.TabIndex = 29;
            // 
            // labelControl11
            // 
            labelControl11.Appearance.Options.UseTextOptions = true;
            labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl11.AutoEllipsis = true;
            labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl11.Location = new System.Drawing.Point(12, 451);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new System.Drawing.Size(136, 20);
            labelControl11.StyleController = layoutControl1;
            labelControl11.TabIndex = 28;
            labelControl11.Text = "Color 2:";
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = labelControl11;
            layoutControlItem25.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem25.FillControlToClientArea = false;
            layoutControlItem25.Location = new System.Drawing.Point(0, 180);
            layoutControlItem25.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem25.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem25.Size = new System.Drawing.Size(150, 26);
            layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = colorPickEdit3;
            layoutControlItem26.Location = new System.Drawing.Point(150, 180);
            layoutControlItem26.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem26.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem26.Size = new System.Drawing.Size(150, 26);
            layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // comboBoxEdit4
            // 
            EnumElementPresentation enumElementPresentation73 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation74 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation75 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation76 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation77 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation78 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation79 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation80 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation81 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation82 = new EnumElementPresentation();
            comboBoxEdit4.EditValue = enumElementPresentation73;
            comboBoxEdit4.Location = new System.Drawing.Point(152, 477);
            comboBoxEdit4.Name = "comboBoxEdit4";
            comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumElementPresentation73.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation73.Name = "TopToBottom";
            enumElementPresentation73.Value = PolygonGradientMode.TopToBottom;
            enumElementPresentation74.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation74.Name = "BottomToTop";
            enumElementPresentation74.Value = PolygonGradientMode.BottomToTop;
            enumElementPresentation75.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation75.Name = "LeftToRight";
            enumElementPresentation75.Value = PolygonGradientMode.LeftToRight;
            enumElementPresentation76.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation76.Name = "RightToLeft";
            enumElementPresentation76.Value = PolygonGradientMode.RightToLeft;
            enumElementPresentation77.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation77.Name = "TopLeftToBottomRight";
            enumElementPresentation77.Value = PolygonGradientMode.TopLeftToBottomRight;
            enumElementPresentation78.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation78.Name = "BottomRightToTopLeft";
            enumElementPresentation78.Value = PolygonGradientMode.BottomRightToTopLeft;
            enumElementPresentation79.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation79.Name = "TopRightToBottomLeft";
            enumElementPresentation79.Value = PolygonGradientMode.TopRightToBottomLeft;
            enumElementPresentation80.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation80.Name = "BottomLeftToTopRight";
            enumElementPresentation80.Value = PolygonGradientMode.BottomLeftToTopRight;
            enumElementPresentation81.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation81.Name = "ToCenter";
            enumElementPresentation81.Value = PolygonGradientMode.ToCenter;
            enumElementPresentation82.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation82.Name = "FromCenter";
            enumElementPresentation82.Value = PolygonGradientMode.FromCenter;
            comboBoxEdit4.Properties.Items.AddRange(new object[] { enumElementPresentation73, enumElementPresentation74, enumElementPresentation75, enumElementPresentation76, enumElementPresentation77, enumElementPresentation78, enumElementPresentation79, enumElementPresentation80, enumElementPresentation81, enumElementPresentation82 });
            comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit4.StyleController = layoutControl1;
            comboBoxEdit4.TabIndex = 31;
            comboBoxEdit4.Tag = "GradientMode";
            // 
            // labelControl12
            // 
            labelControl12.Appearance.Options.UseTextOptions = true;
            labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl12.AutoEllipsis = true;
            labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl12.Location = new System.Drawing.Point(12, 477);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new System.Drawing.Size(136, 20);
            labelControl12.StyleController = layoutControl1;
            labelControl12.TabIndex = 30;
            labelControl12.Text = "Gradient Mode:";
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.Control = labelControl12;
            layoutControlItem27.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem27.FillControlToClientArea = false;
            layoutControlItem27.Location = new System.Drawing.Point(0, 206);
            layoutControlItem27.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem27.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem27.Name = "layoutControlItem27";
            layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem27.Size = new System.Drawing.Size(150, 26);
            layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = comboBoxEdit4;
            layoutControlItem28.Location = new System.Drawing.Point(150, 206);
            layoutControlItem28.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem28.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem28.Size = new System.Drawing.Size(150, 26);
            layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // colorPickEdit4
            // 
            colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            colorPickEdit4.Location = new System.Drawing.Point(152, 503);
            colorPickEdit4.Name = "colorPickEdit4";
            colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit4.Size = new System.Drawing.Size(136, 20);
            colorPickEdit4.StyleController = layoutControl1;
            colorPickEdit4.TabIndex = 33;
            // 
            // labelControl13
            // 
            labelControl13.Appearance.Options.UseTextOptions = true;
            labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl13.AutoEllipsis = true;
            labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl13.Location = new System.Drawing.Point(12, 503);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new System.Drawing.Size(136, 20);
            labelControl13.StyleController = layoutControl1;
            labelControl13.TabIndex = 32;
            labelControl13.Text = "Color 2:";
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = labelControl13;
            layoutControlItem29.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem29.FillControlToClientArea = false;
            layoutControlItem29.Location = new System.Drawing.Point(0, 232);
            layoutControlItem29.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem29.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem29.Size = new System.Drawing.Size(150, 26);
            layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = colorPickEdit4;
            layoutControlItem30.Location = new System.Drawing.Point(150, 232);
            layoutControlItem30.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem30.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem30.Size = new System.Drawing.Size(150, 26);
            layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem30.TextVisible = false;
            // 
            // BehaviorGroup
            // 
            BehaviorGroup.GroupBordersVisible = false;
            BehaviorGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem31, simpleSeparator5, layoutControlItem32, layoutControlItem33, layoutControlItem34, layoutControlItem35, layoutControlItem36, layoutControlItem37, layoutControlItem38, layoutControlItem39 });
            BehaviorGroup.Location = new System.Drawing.Point(0, 526);
            BehaviorGroup.Name = "BehaviorGroup";
            BehaviorGroup.Size = new System.Drawing.Size(300, 154);
            // 
            // titleElement5
            // 
            titleElement5.AllowHtmlString = true;
            titleElement5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement5.Appearance.Options.UseFont = true;
            titleElement5.Location = new System.Drawing.Point(12, 550);
            titleElement5.Margin = new System.Windows.Forms.Padding(0);
            titleElement5.Name = "titleElement5";
            titleElement5.Size = new System.Drawing.Size(286, 13);
            titleElement5.StyleController = layoutControl1;
            titleElement5.TabIndex = 34;
            titleElement5.Text = "BEHAVIOR";
            titleElement5.Title = "BEHAVIOR";
            // 
            // layoutControlItem31
            // 
            layoutControlItem31.Control = titleElement5;
            layoutControlItem31.Location = new System.Drawing.Point(0, 0);
            layoutControlItem31.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem31.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem31.Name = "layoutControlItem31";
            layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem31.Size = new System.Drawing.Size(300, 39);
            layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem31.TextVisible = false;
            // 
            // simpleSeparator5
            // 
            simpleSeparator5.AllowHotTrack = false;
            simpleSeparator5.Location = new System.Drawing.Point(0, 39);
            simpleSeparator5.Name = "simpleSeparator5";
            simpleSeparator5.Size = new System.Drawing.Size(300, 11);
            simpleSeparator5.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit4
            // 
            checkEdit4.Location = new System.Drawing.Point(152, 579);
            checkEdit4.Name = "checkEdit4";
            checkEdit4.Properties.Caption = "";
            checkEdit4.Size = new System.Drawing.Size(136, 19);
            checkEdit4.StyleController = layoutControl1;
            checkEdit4.TabIndex = 36;
            // 
            // labelControl14
            // 
            labelControl14.Appearance.Options.UseTextOptions = true;
            labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl14.AutoEllipsis = true;
            labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl14.Location = new System.Drawing.Point(12, 579);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new System.Drawing.Size(136, 20);
            labelControl14.StyleController = layoutControl1;
            labelControl14.TabIndex = 35;
            labelControl14.Text = "Show In Legend:";
            // 
            // layoutControlItem32
            // 
            layoutControlItem32.Control = labelControl14;
            layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem32.FillControlToClientArea = false;
            layoutControlItem32.Location = new System.Drawing.Point(0, 50);
            layoutControlItem32.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem32.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem32.Name = "layoutControlItem32";
            layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem32.Size = new System.Drawing.Size(150, 26);
            layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = checkEdit4;
            layoutControlItem33.Location = new System.Drawing.Point(150, 50);
            layoutControlItem33.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem33.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem33.Size = new System.Drawing.Size(150, 26);
            layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem33.TextVisible = false;
            // 
            // textEdit3
            // 
            textEdit3.Location = new System.Drawing.Point(152, 605);
            textEdit3.Name = "textEdit3";
            textEdit3.Size = new System.Drawing.Size(136, 20);
            textEdit3.StyleController = layoutControl1;
            textEdit3.TabIndex = 38;
            // 
            // labelControl15
            // 
            labelControl15.Appearance.Options.UseTextOptions = true;
            labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl15.AutoEllipsis = true;
            labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl15.Location = new System.Drawing.Point(12, 605);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new System.Drawing.Size(136, 20);
            labelControl15.StyleController = layoutControl1;
            labelControl15.TabIndex = 37;
            labelControl15.Text = "Legend Text:";
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = labelControl15;
            layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem34.FillControlToClientArea = false;
            layoutControlItem34.Location = new System.Drawing.Point(0, 76);
            layoutControlItem34.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem34.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem34.Size = new System.Drawing.Size(150, 26);
            layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = textEdit3;
            layoutControlItem35.Location = new System.Drawing.Point(150, 76);
            layoutControlItem35.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem35.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem35.Size = new System.Drawing.Size(150, 26);
            layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem35.TextVisible = false;
            // 
            // checkEdit5
            // 
            checkEdit5.Location = new System.Drawing.Point(152, 631);
            checkEdit5.Name = "checkEdit5";
            checkEdit5.Properties.Caption = "";
            checkEdit5.Size = new System.Drawing.Size(136, 19);
            checkEdit5.StyleController = layoutControl1;
            checkEdit5.TabIndex = 40;
            // 
            // labelControl16
            // 
            labelControl16.Appearance.Options.UseTextOptions = true;
            labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl16.AutoEllipsis = true;
            labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl16.Location = new System.Drawing.Point(12, 631);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new System.Drawing.Size(136, 20);
            labelControl16.StyleController = layoutControl1;
            labelControl16.TabIndex = 39;
            labelControl16.Text = "Show Axis Label:";
            // 
            // layoutControlItem36
            // 
            layoutControlItem36.Control = labelControl16;
            layoutControlItem36.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem36.FillControlToClientArea = false;
            layoutControlItem36.Location = new System.Drawing.Point(0, 102);
            layoutControlItem36.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem36.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem36.Name = "layoutControlItem36";
            layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem36.Size = new System.Drawing.Size(150, 26);
            layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            layoutControlItem37.Control = checkEdit5;
            layoutControlItem37.Location = new System.Drawing.Point(150, 102);
            layoutControlItem37.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem37.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem37.Name = "layoutControlItem37";
            layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem37.Size = new System.Drawing.Size(150, 26);
            layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem37.TextVisible = false;
            // 
            // textEdit4
            // 
            textEdit4.Location = new System.Drawing.Point(152, 657);
            textEdit4.Name = "textEdit4";
            textEdit4.Size = new System.Drawing.Size(136, 20);
            textEdit4.StyleController = layoutControl1;
            textEdit4.TabIndex = 42;
            // 
            // labelControl17
            // 
            labelControl17.Appearance.Options.UseTextOptions = true;
            labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl17.AutoEllipsis = true;
            labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl17.Location = new System.Drawing.Point(12, 657);
            labelControl17.Name = "labelControl17";
            labelControl17.Size = new System.Drawing.Size(136, 20);
            labelControl17.StyleController = layoutControl1;
            labelControl17.TabIndex = 41;
            labelControl17.Text = "Axis Label Text:";
            // 
            // layoutControlItem38
            // 
            layoutControlItem38.Control = labelControl17;
            layoutControlItem38.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem38.FillControlToClientArea = false;
            layoutControlItem38.Location = new System.Drawing.Point(0, 128);
            layoutControlItem38.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem38.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem38.Name = "layoutControlItem38";
            layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem38.Size = new System.Drawing.Size(150, 26);
            layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem38.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            layoutControlItem39.Control = textEdit4;
            layoutControlItem39.Location = new System.Drawing.Point(150, 128);
            layoutControlItem39.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem39.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem39.Name = "layoutControlItem39";
            layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem39.Size = new System.Drawing.Size(150, 26);
            layoutControlItem39.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem39.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 680);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(300, 41);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // StripOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "StripOptionsControl";
            propertyLink1.Editor = checkEdit1;
            propertyLink1.PropertyName = "Visible";
            propertyLink1.PropertyType = typeof(bool);
            propertyLink1.TitleControl = labelControl1;
            propertyLink2.Editor = colorPickEdit1;
            propertyLink2.PropertyName = "Color";
            propertyLink2.PropertyType = typeof(System.Drawing.Color);
            propertyLink2.TitleControl = labelControl6;
            propertyLink3.Editor = checkEdit4;
            propertyLink3.PropertyName = "ShowInLegend";
            propertyLink3.PropertyType = typeof(bool);
            propertyLink3.TitleControl = labelControl14;
            propertyLink4.Editor = textEdit3;
            propertyLink4.PropertyName = "LegendText";
            propertyLink4.PropertyType = typeof(string);
            propertyLink4.TitleControl = labelControl15;
            propertyLink5.Editor = checkEdit5;
            propertyLink5.PropertyName = "ShowAxisLabel";
            propertyLink5.PropertyType = typeof(bool);
            propertyLink5.TitleControl = labelControl16;
            propertyLink6.Editor = textEdit4;
            propertyLink6.PropertyName = "AxisLabelText";
            propertyLink6.PropertyType = typeof(string);
            propertyLink6.TitleControl = labelControl17;
            propertyLink7.Editor = checkEdit2;
            propertyLink7.PropertyFullName = new string[] {
                                        "MinLimit",
                                        "Enabled"};
            propertyLink7.PropertyType = typeof(bool);
            propertyLink7.TitleControl = labelControl2;
            propertyLink8.Editor = textEdit1;
            propertyLink8.PropertyFullName = new string[] {
                                        "MinLimit",
                                        "AxisValue"};
            propertyLink8.PropertyType = typeof(object);
            propertyLink8.TitleControl = labelControl3;
            propertyLink9.Editor = checkEdit3;
            propertyLink9.PropertyFullName = new string[] {
                                        "MaxLimit",
                                        "Enabled"};
            propertyLink9.PropertyType = typeof(bool);
            propertyLink9.TitleControl = labelControl4;
            propertyLink10.Editor = textEdit2;
            propertyLink10.PropertyFullName = new string[] {
                                        "MaxLimit",
                                        "AxisValue"};
            propertyLink10.PropertyType = typeof(object);
            propertyLink10.TitleControl = labelControl5;
            propertyLink11.Editor = comboBoxEdit1;
            propertyLink11.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "FillMode"};
            propertyLink11.PropertyType = typeof(FillMode);
            propertyLink11.TitleControl = labelControl7;
            propertyLink12.Editor = comboBoxEdit2;
            propertyLink12.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "HatchFillOptionsModel",
                                        "HatchStyle"};
            propertyLink12.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink12.TitleControl = labelControl8;
            propertyLink13.Editor = colorPickEdit2;
            propertyLink13.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "HatchFillOptionsModel",
                                        "Color2"};
            propertyLink13.PropertyType = typeof(System.Drawing.Color);
            propertyLink13.TitleControl = labelControl9;
            propertyLink14.Editor = comboBoxEdit3;
            propertyLink14.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "RectangleGradientFillOptionsModel",
                                        "GradientMode"};
            propertyLink14.PropertyType = typeof(RectangleGradientMode);
            propertyLink14.TitleControl = labelControl10;
            propertyLink15.Editor = colorPickEdit3;
            propertyLink15.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "RectangleGradientFillOptionsModel",
                                        "Color2"};
            propertyLink15.PropertyType = typeof(System.Drawing.Color);
            propertyLink15.TitleControl = labelControl11;
            propertyLink16.Editor = comboBoxEdit4;
            propertyLink16.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "PolygonGradientFillOptionsModel",
                                        "GradientMode"};
            propertyLink16.PropertyType = typeof(PolygonGradientMode);
            propertyLink16.TitleControl = labelControl12;
            propertyLink17.Editor = colorPickEdit4;
            propertyLink17.PropertyFullName = new string[] {
                                        "FillStyle",
                                        "PolygonGradientFillOptionsModel",
                                        "Color2"};
            propertyLink17.PropertyType = typeof(System.Drawing.Color);
            propertyLink17.TitleControl = labelControl13;
            PropertyLinks.Add(propertyLink1);
            PropertyLinks.Add(propertyLink2);
            PropertyLinks.Add(propertyLink3);
            PropertyLinks.Add(propertyLink4);
            PropertyLinks.Add(propertyLink5);
            PropertyLinks.Add(propertyLink6);
            PropertyLinks.Add(propertyLink7);
            PropertyLinks.Add(propertyLink8);
            PropertyLinks.Add(propertyLink9);
            PropertyLinks.Add(propertyLink10);
            PropertyLinks.Add(propertyLink11);
            PropertyLinks.Add(propertyLink12);
            PropertyLinks.Add(propertyLink13);
            PropertyLinks.Add(propertyLink14);
            PropertyLinks.Add(propertyLink15);
            PropertyLinks.Add(propertyLink16);
            PropertyLinks.Add(propertyLink17);
            Size = new System.Drawing.Size(300, 721);
            Titles.Add(titleElement1);
            Titles.Add(titleElement2);
            Titles.Add(titleElement3);
            Titles.Add(titleElement4);
            Titles.Add(titleElement5);
            ((ISupportInitialize)(uiOptionsBuilder1)).EndInit();
            ((ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(GeneralGroup)).EndInit();
            ((ISupportInitialize)(layoutControlItem1)).EndInit();
            ((ISupportInitialize)(simpleSeparator1)).EndInit();
            ((ISupportInitialize)(checkEdit1.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem2)).EndInit();
            ((ISupportInitialize)(layoutControlItem3)).EndInit();
            ((ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((ISupportInitialize)(layoutControlItem4)).EndInit();
            ((ISupportInitialize)(simpleSeparator2)).EndInit();
            ((ISupportInitialize)(checkEdit2.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem5)).EndInit();
            ((ISupportInitialize)(layoutControlItem6)).EndInit();
            ((ISupportInitialize)(textEdit1.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem7)).EndInit();
            ((ISupportInitialize)(layoutControlItem8)).EndInit();
            ((ISupportInitialize)(layoutControlGroup3)).EndInit();
            ((ISupportInitialize)(layoutControlItem9)).EndInit();
            ((ISupportInitialize)(simpleSeparator3)).EndInit();
            ((ISupportInitialize)(checkEdit3.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem10)).EndInit();
            ((ISupportInitialize)(layoutControlItem11)).EndInit();
            ((ISupportInitialize)(textEdit2.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem12)).EndInit();
            ((ISupportInitialize)(layoutControlItem13)).EndInit();
            ((ISupportInitialize)(AppearanceGroup)).EndInit();
            ((ISupportInitialize)(layoutControlItem14)).EndInit();
            ((ISupportInitialize)(simpleSeparator4)).EndInit();
            ((ISupportInitialize)(colorPickEdit1.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem15)).EndInit();
            ((ISupportInitialize)(layoutControlItem16)).EndInit();
            ((ISupportInitialize)(comboBoxEdit1.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem17)).EndInit();
            ((ISupportInitialize)(layoutControlItem18)).EndInit();
            ((ISupportInitialize)(comboBoxEdit2.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem19)).EndInit();
            ((ISupportInitialize)(layoutControlItem20)).EndInit();
            ((ISupportInitialize)(colorPickEdit2.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem21)).EndInit();
            ((ISupportInitialize)(layoutControlItem22)).EndInit();
            ((ISupportInitialize)(comboBoxEdit3.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem23)).EndInit();
            ((ISupportInitialize)(layoutControlItem24)).EndInit();
            ((ISupportInitialize)(colorPickEdit3.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem25)).EndInit();
            ((ISupportInitialize)(layoutControlItem26)).EndInit();
            ((ISupportInitialize)(comboBoxEdit4.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem27)).EndInit();
            ((ISupportInitialize)(layoutControlItem28)).EndInit();
            ((ISupportInitialize)(colorPickEdit4.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem29)).EndInit();
            ((ISupportInitialize)(layoutControlItem30)).EndInit();
            ((ISupportInitialize)(BehaviorGroup)).EndInit();
            ((ISupportInitialize)(layoutControlItem31)).EndInit();
            ((ISupportInitialize)(simpleSeparator5)).EndInit();
            ((ISupportInitialize)(checkEdit4.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem32)).EndInit();
            ((ISupportInitialize)(layoutControlItem33)).EndInit();
            ((ISupportInitialize)(textEdit3.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem34)).EndInit();
            ((ISupportInitialize)(layoutControlItem35)).EndInit();
            ((ISupportInitialize)(checkEdit5.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem36)).EndInit();
            ((ISupportInitialize)(layoutControlItem37)).EndInit();
            ((ISupportInitialize)(textEdit4.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlItem38)).EndInit();
            ((ISupportInitialize)(layoutControlItem39)).EndInit();
            ((ISupportInitialize)(emptySpaceItem1)).EndInit();
            ResumeLayout(false);
        }

        #endregion
        UIOptionsBuilder uiOptionsBuilder1;
        CYMENEX.XtraLayout.LayoutControl layoutControl1;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        TitleElement titleElement1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        CYMENEX.XtraEditors.CheckEdit checkEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
        TitleElement titleElement2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        CYMENEX.XtraEditors.CheckEdit checkEdit2;
        CYMENEX.XtraEditors.LabelControl labelControl2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        CYMENEX.XtraEditors.TextEdit textEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup3;
        TitleElement titleElement3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        CYMENEX.XtraEditors.CheckEdit checkEdit3;
        CYMENEX.XtraEditors.LabelControl labelControl4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        CYMENEX.XtraEditors.TextEdit textEdit2;
        CYMENEX.XtraEditors.LabelControl labelControl5;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        TitleElement titleElement4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl6;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl7;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        CYMENEX.XtraEditors.LabelControl labelControl8;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        CYMENEX.XtraEditors.LabelControl labelControl9;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
        CYMENEX.XtraEditors.LabelControl labelControl10;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        CYMENEX.XtraEditors.LabelControl labelControl11;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
        CYMENEX.XtraEditors.LabelControl labelControl12;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        CYMENEX.XtraEditors.LabelControl labelControl13;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        CYMENEX.XtraLayout.LayoutControlGroup BehaviorGroup;
        TitleElement titleElement5;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator5;
        CYMENEX.XtraEditors.CheckEdit checkEdit4;
        CYMENEX.XtraEditors.LabelControl labelControl14;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        CYMENEX.XtraEditors.TextEdit textEdit3;
        CYMENEX.XtraEditors.LabelControl labelControl15;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        CYMENEX.XtraEditors.CheckEdit checkEdit5;
        CYMENEX.XtraEditors.LabelControl labelControl16;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem37;
        CYMENEX.XtraEditors.TextEdit textEdit4;
        CYMENEX.XtraEditors.LabelControl labelControl17;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem38;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem39;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
