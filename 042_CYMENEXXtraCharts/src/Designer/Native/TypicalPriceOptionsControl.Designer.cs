using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Filtering;
namespace CYMENEX.XtraCharts.Designer.Native {
	partial class TypicalPriceOptionsControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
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
        PropertyLink propertyLink1 = new PropertyLink();
        PropertyLink propertyLink2 = new PropertyLink();
        PropertyLink propertyLink3 = new PropertyLink();
        this.uiOptionsBuilder1 = new UIOptionsBuilder();
        this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
        this.titleElement1 = new TitleElement();
        this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
        this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
        this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
        this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
        this.titleElement2 = new TitleElement();
        this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
        this.textEdit1 = new CYMENEX.XtraEditors.TextEdit();
        this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
        this.BehaviorGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
        this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
        this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.MiscGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
        this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
        this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
        this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
        ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
        this.layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.BehaviorGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MiscGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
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
        this.layoutControl1.Controls.Add(this.textEdit1);
        this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControl1.Location = new Point(0, 0);
        this.layoutControl1.Name = "layoutControl1";
        this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
        this.layoutControl1.Root = this.layoutControlGroup1;
        this.layoutControl1.Size = new Size(300, 188);
        this.layoutControl1.TabIndex = 0;
        // 
        // layoutControlGroup1
        // 
        this.layoutControlGroup1.GroupBordersVisible = false;
        this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.BehaviorGroup,
            this.MiscGroup,
            this.emptySpaceItem1});
        this.layoutControlGroup1.Location = new Point(0, 0);
        this.layoutControlGroup1.Name = "layoutControlGroup1";
        this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.layoutControlGroup1.Size = new Size(300, 188);
        this.layoutControlGroup1.TextVisible = false;
        // 
        // BehaviorGroup
        // 
        this.BehaviorGroup.GroupBordersVisible = false;
        this.BehaviorGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
        this.BehaviorGroup.Location = new Point(0, 0);
        this.BehaviorGroup.Name = "BehaviorGroup";
        this.BehaviorGroup.Size = new Size(300, 90);
        // 
        // titleElement1
        // 
        this.titleElement1.AllowHtmlString = true;
        this.titleElement1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.titleElement1.Appearance.Options.UseFont = true;
        this.titleElement1.Location = new Point(12, 12);
        this.titleElement1.Margin = new Padding(0);
        this.titleElement1.Name = "titleElement1";
        this.titleElement1.Size = new Size(286, 13);
        this.titleElement1.StyleController = this.layoutControl1;
        this.titleElement1.TabIndex = 4;
        this.titleElement1.Text = "BEHAVIOR";
        this.titleElement1.Title = "BEHAVIOR";
        // 
        // layoutControlItem1
        // 
        this.layoutControlItem1.Control = this.titleElement1;
        this.layoutControlItem1.Location = new Point(0, 0);
        this.layoutControlItem1.MaxSize = new Size(0, 27);
        this.layoutControlItem1.MinSize = new Size(40, 27);
        this.layoutControlItem1.Name = "layoutControlItem1";
        this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
        this.layoutControlItem1.Size = new Size(300, 27);
        this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem1.TextSize = new Size(0, 0);
        this.layoutControlItem1.TextVisible = false;
        // 
        // simpleSeparator1
        // 
        this.simpleSeparator1.AllowHotTrack = false;
        this.simpleSeparator1.Location = new Point(0, 27);
        this.simpleSeparator1.Name = "simpleSeparator1";
        this.simpleSeparator1.Size = new Size(300, 11);
        this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
        // 
        // checkEdit1
        // 
        this.checkEdit1.Location = new Point(152, 41);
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
        this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
        this.labelControl1.Location = new Point(12, 41);
        this.labelControl1.Name = "labelControl1";
        this.labelControl1.Size = new Size(136, 20);
        this.labelControl1.StyleController = this.layoutControl1;
        this.labelControl1.TabIndex = 5;
        this.labelControl1.Text = "Visible:";
        // 
        // layoutControlItem2
        // 
        this.layoutControlItem2.Control = this.labelControl1;
        this.layoutControlItem2.ControlAlignment = ContentAlignment.MiddleRight;
        this.layoutControlItem2.FillControlToClientArea = false;
        this.layoutControlItem2.Location = new Point(0, 38);
        this.layoutControlItem2.MaxSize = new Size(150, 0);
        this.layoutControlItem2.MinSize = new Size(150, 1);
        this.layoutControlItem2.Name = "layoutControlItem2";
        this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        this.layoutControlItem2.Size = new Size(150, 26);
        this.layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem2.TextSize = new Size(0, 0);
        this.layoutControlItem2.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        this.layoutControlItem3.Control = this.checkEdit1;
        this.layoutControlItem3.Location = new Point(150, 38);
        this.layoutControlItem3.MaxSize = new Size(0, 26);
        this.layoutControlItem3.MinSize = new Size(75, 26);
        this.layoutControlItem3.Name = "layoutControlItem3";
        this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        this.layoutControlItem3.Size = new Size(150, 26);
        this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem3.TextSize = new Size(0, 0);
        this.layoutControlItem3.TextVisible = false;
        // 
        // checkEdit2
        // 
        this.checkEdit2.Location = new Point(152, 67);
        this.checkEdit2.Name = "checkEdit2";
        this.checkEdit2.Properties.Caption = "";
        this.checkEdit2.Size = new Size(136, 19);
        this.checkEdit2.StyleController = this.layoutControl1;
        this.checkEdit2.TabIndex = 8;
        // 
        // labelControl2
        // 
        this.labelControl2.Appearance.Options.UseTextOptions = true;
        this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        this.labelControl2.AutoEllipsis = true;
        this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
        this.labelControl2.Location = new Point(12, 67);
        this.labelControl2.Name = "labelControl2";
        this.labelControl2.Size = new Size(136, 20);
        this.labelControl2.StyleController = this.layoutControl1;
        this.labelControl2.TabIndex = 7;
        this.labelControl2.Text = "Show In Legend:";
        // 
        // layoutControlItem4
        // 
        this.layoutControlItem4.Control = this.labelControl2;
        this.layoutControlItem4.ControlAlignment = ContentAlignment.MiddleRight;
        this.layoutControlItem4.FillControlToClientArea = false;
        this.layoutControlItem4.Location = new Point(0, 64);
        this.layoutControlItem4.MaxSize = new Size(150, 0);
        this.layoutControlItem4.MinSize = new Size(150, 1);
        this.layoutControlItem4.Name = "layoutControlItem4";
        this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        this.layoutControlItem4.Size = new Size(150, 26);
        this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem4.TextSize = new Size(0, 0);
        this.layoutControlItem4.TextVisible = false;
        // 
        // layoutControlItem5
        // 
        this.layoutControlItem5.Control = this.checkEdit2;
        this.layoutControlItem5.Location = new Point(150, 64);
        this.layoutControlItem5.MaxSize = new Size(0, 26);
        this.layoutControlItem5.MinSize = new Size(75, 26);
        this.layoutControlItem5.Name = "layoutControlItem5";
        this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        this.layoutControlItem5.Size = new Size(150, 26);
        this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem5.TextSize = new Size(0, 0);
        this.layoutControlItem5.TextVisible = false;
        // 
        // MiscGroup
        // 
        this.MiscGroup.GroupBordersVisible = false;
        this.MiscGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8});
        this.MiscGroup.Location = new Point(0, 90);
        this.MiscGroup.Name = "MiscGroup";
        this.MiscGroup.Size = new Size(300, 76);
        // 
        // titleElement2
        // 
        this.titleElement2.AllowHtmlString = true;
        this.titleElement2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.titleElement2.Appearance.Options.UseFont = true;
        this.titleElement2.Location = new Point(12, 114);
        this.titleElement2.Margin = new Padding(0);
        this.titleElement2.Name = "titleElement2";
        this.titleElement2.Size = new Size(286, 13);
        this.titleElement2.StyleController = this.layoutControl1;
        this.titleElement2.TabIndex = 9;
        this.titleElement2.Text = "MISC";
        this.titleElement2.Title = "MISC";
        // 
        // layoutControlItem6
        // 
        this.layoutControlItem6.Control = this.titleElement2;
        this.layoutControlItem6.Location = new Point(0, 0);
        this.layoutControlItem6.MaxSize = new Size(0, 39);
        this.layoutControlItem6.MinSize = new Size(40, 39);
        this.layoutControlItem6.Name = "layoutControlItem6";
        this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
        this.layoutControlItem6.Size = new Size(300, 39);
        this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem6.TextSize = new Size(0, 0);
        this.layoutControlItem6.TextVisible = false;
        // 
        // simpleSeparator2
        // 
        this.simpleSeparator2.AllowHotTrack = false;
        this.simpleSeparator2.Location = new Point(0, 39);
        this.simpleSeparator2.Name = "simpleSeparator2";
        this.simpleSeparator2.Size = new Size(300, 11);
        this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
        // 
        // textEdit1
        // 
        this.textEdit1.Location = new Point(152, 143);
        this.textEdit1.Name = "textEdit1";
        this.textEdit1.Size = new Size(136, 20);
        this.textEdit1.StyleController = this.layoutControl1;
        this.textEdit1.TabIndex = 11;
        // 
        // labelControl3
        // 
        this.labelControl3.Appearance.Options.UseTextOptions = true;
        this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
        this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
        this.labelControl3.AutoEllipsis = true;
        this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Horizontal;
        this.labelControl3.Location = new Point(12, 143);
        this.labelControl3.Name = "labelControl3";
        this.labelControl3.Size = new Size(136, 20);
        this.labelControl3.StyleController = this.layoutControl1;
        this.labelControl3.TabIndex = 10;
        this.labelControl3.Text = "Name:";
        // 
        // layoutControlItem7
        // 
        this.layoutControlItem7.Control = this.labelControl3;
        this.layoutControlItem7.ControlAlignment = ContentAlignment.MiddleRight;
        this.layoutControlItem7.FillControlToClientArea = false;
        this.layoutControlItem7.Location = new Point(0, 50);
        this.layoutControlItem7.MaxSize = new Size(150, 0);
        this.layoutControlItem7.MinSize = new Size(150, 1);
        this.layoutControlItem7.Name = "layoutControlItem7";
        this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
        this.layoutControlItem7.Size = new Size(150, 26);
        this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem7.TextSize = new Size(0, 0);
        this.layoutControlItem7.TextVisible = false;
        // 
        // layoutControlItem8
        // 
        this.layoutControlItem8.Control = this.textEdit1;
        this.layoutControlItem8.Location = new Point(150, 50);
        this.layoutControlItem8.MaxSize = new Size(0, 26);
        this.layoutControlItem8.MinSize = new Size(75, 26);
        this.layoutControlItem8.Name = "layoutControlItem8";
        this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
        this.layoutControlItem8.Size = new Size(150, 26);
        this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
        this.layoutControlItem8.TextSize = new Size(0, 0);
        this.layoutControlItem8.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        this.emptySpaceItem1.AllowHotTrack = false;
        this.emptySpaceItem1.Location = new Point(0, 166);
        this.emptySpaceItem1.Name = "emptySpaceItem1";
        this.emptySpaceItem1.Size = new Size(300, 22);
        this.emptySpaceItem1.TextSize = new Size(0, 0);
        // 
        // TypicalPriceOptionsControl
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.layoutControl1);
        this.Name = "TypicalPriceOptionsControl";
        propertyLink1.Editor = this.checkEdit1;
        propertyLink1.PropertyName = "Visible";
        propertyLink1.PropertyType = typeof(bool);
        propertyLink1.TitleControl = this.labelControl1;
        propertyLink2.Editor = this.textEdit1;
        propertyLink2.PropertyName = "Name";
        propertyLink2.PropertyType = typeof(string);
        propertyLink2.TitleControl = this.labelControl3;
        propertyLink3.Editor = this.checkEdit2;
        propertyLink3.PropertyName = "ShowInLegend";
        propertyLink3.PropertyType = typeof(bool);
        propertyLink3.TitleControl = this.labelControl2;
        this.PropertyLinks.Add(propertyLink1);
        this.PropertyLinks.Add(propertyLink2);
        this.PropertyLinks.Add(propertyLink3);
        this.Size = new Size(300, 188);
        this.Titles.Add(this.titleElement1);
        this.Titles.Add(this.titleElement2);
        ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
        this.layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.BehaviorGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MiscGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
        this.ResumeLayout(false);
        }

		#endregion

        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private CYMENEX.XtraEditors.TextEdit textEdit1;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlGroup BehaviorGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraLayout.LayoutControlGroup MiscGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
