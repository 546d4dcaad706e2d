namespace Allabex.Smeta.WinViews.UI
{
  using System.ComponentModel;
  using System.Windows.Forms;



  partial class UserOrganizationRightsViewUI
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
#pragma warning disable S125
#pragma warning disable S2368
    private void InitializeComponent()
    {
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ObjAccessToolbar");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSave");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ptoolSet");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ptoolReset");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolToolbar");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSave");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ptoolSet");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSet");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSetCurrent");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSetChild");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ptoolReset");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolReset");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolResetCurrent");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolResetChild");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolToolbar");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSet");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSetCurrent");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolSetChild");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolReset");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolResetCurrent");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btoolResetChild");
      this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.treeOrganizations = new Infragistics.Win.UltraWinTree.UltraTree();
      this.ultraToolbarsDockArea1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.objToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
      this.ultraToolbarsDockArea2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea3 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea4 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.treeOrganizationsZb = new Infragistics.Win.UltraWinTree.UltraTree();
      this.ultraToolbarsDockArea11 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
      this.ultraToolbarsDockArea12 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea5 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea6 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea10 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea7 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea9 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsDockArea8 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
      this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.btnApply = new Infragistics.Win.Misc.UltraButton();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOk = new Infragistics.Win.Misc.UltraButton();
      this.label1 = new System.Windows.Forms.Label();
      this.uteObject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ugbBoxes = new Infragistics.Win.Misc.UltraGroupBox();
      this.mainToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
      this._FormObjAccess_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._FormObjAccess_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._FormObjAccess_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._FormObjAccess_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraTabPageControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeOrganizations)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.objToolbarsManager)).BeginInit();
      this.ultraTabPageControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeOrganizationsZb)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
      this.ksPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uteObject)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ugbBoxes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainToolbarsManager)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraTabPageControl1
      // 
      this.ultraTabPageControl1.Controls.Add(this.treeOrganizations);
      this.ultraTabPageControl1.Controls.Add(this.ultraToolbarsDockArea1);
      this.ultraTabPageControl1.Controls.Add(this.ultraToolbarsDockArea2);
      this.ultraTabPageControl1.Controls.Add(this.ultraToolbarsDockArea3);
      this.ultraTabPageControl1.Controls.Add(this.ultraToolbarsDockArea4);
      this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 24);
      this.ultraTabPageControl1.Margin = new System.Windows.Forms.Padding(4);
      this.ultraTabPageControl1.Name = "ultraTabPageControl1";
      this.ultraTabPageControl1.Size = new System.Drawing.Size(544, 365);
      // 
      // treeOrganizations
      // 
      this.treeOrganizations.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeOrganizations.Location = new System.Drawing.Point(0, 0);
      this.treeOrganizations.Margin = new System.Windows.Forms.Padding(4);
      this.treeOrganizations.Name = "treeOrganizations";
      this.treeOrganizations.Size = new System.Drawing.Size(544, 365);
      this.treeOrganizations.TabIndex = 0;
      // 
      // ultraToolbarsDockArea1
      // 
      this.ultraToolbarsDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea1.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this.ultraToolbarsDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea1.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea1.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea1.Name = "ultraToolbarsDockArea1";
      this.ultraToolbarsDockArea1.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea1.ToolbarsManager = this.objToolbarsManager;
      // 
      // objToolbarsManager
      // 
      this.objToolbarsManager.DesignerFlags = 1;
      this.objToolbarsManager.SettingsKey = "";
      // 
      // ultraToolbarsDockArea2
      // 
      this.ultraToolbarsDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea2.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this.ultraToolbarsDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea2.Location = new System.Drawing.Point(544, 0);
      this.ultraToolbarsDockArea2.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea2.Name = "ultraToolbarsDockArea2";
      this.ultraToolbarsDockArea2.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea2.ToolbarsManager = this.objToolbarsManager;
      // 
      // ultraToolbarsDockArea3
      // 
      this.ultraToolbarsDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea3.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this.ultraToolbarsDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea3.Location = new System.Drawing.Point(0, 365);
      this.ultraToolbarsDockArea3.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea3.Name = "ultraToolbarsDockArea3";
      this.ultraToolbarsDockArea3.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea3.ToolbarsManager = this.objToolbarsManager;
      // 
      // ultraToolbarsDockArea4
      // 
      this.ultraToolbarsDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea4.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea4.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this.ultraToolbarsDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea4.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea4.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea4.Name = "ultraToolbarsDockArea4";
      this.ultraToolbarsDockArea4.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea4.ToolbarsManager = this.objToolbarsManager;
      // 
      // ultraTabPageControl2
      // 
      this.ultraTabPageControl2.Controls.Add(this.treeOrganizationsZb);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea11);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea12);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea5);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea6);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea10);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea7);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea9);
      this.ultraTabPageControl2.Controls.Add(this.ultraToolbarsDockArea8);
      this.ultraTabPageControl2.Location = new System.Drawing.Point(-13333, -12308);
      this.ultraTabPageControl2.Margin = new System.Windows.Forms.Padding(4);
      this.ultraTabPageControl2.Name = "ultraTabPageControl2";
      this.ultraTabPageControl2.Size = new System.Drawing.Size(544, 365);
      // 
      // treeOrganizationsZb
      // 
      this.treeOrganizationsZb.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeOrganizationsZb.Location = new System.Drawing.Point(0, 0);
      this.treeOrganizationsZb.Margin = new System.Windows.Forms.Padding(4);
      this.treeOrganizationsZb.Name = "treeOrganizationsZb";
      this.treeOrganizationsZb.Size = new System.Drawing.Size(544, 365);
      this.treeOrganizationsZb.TabIndex = 7;
      // 
      // ultraToolbarsDockArea11
      // 
      this.ultraToolbarsDockArea11.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea11.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea11.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this.ultraToolbarsDockArea11.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea11.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea11.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea11.Name = "ultraToolbarsDockArea11";
      this.ultraToolbarsDockArea11.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea11.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsManager1
      // 
      this.ultraToolbarsManager1.DesignerFlags = 1;
      this.ultraToolbarsManager1.DockWithinContainer = this.ultraTabPageControl2;
      this.ultraToolbarsManager1.SettingsKey = "";
      // 
      // ultraToolbarsDockArea12
      // 
      this.ultraToolbarsDockArea12.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea12.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea12.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this.ultraToolbarsDockArea12.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea12.Location = new System.Drawing.Point(544, 0);
      this.ultraToolbarsDockArea12.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea12.Name = "ultraToolbarsDockArea12";
      this.ultraToolbarsDockArea12.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea12.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea5
      // 
      this.ultraToolbarsDockArea5.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea5.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea5.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this.ultraToolbarsDockArea5.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea5.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea5.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea5.Name = "ultraToolbarsDockArea5";
      this.ultraToolbarsDockArea5.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea5.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea6
      // 
      this.ultraToolbarsDockArea6.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea6.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea6.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this.ultraToolbarsDockArea6.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea6.Location = new System.Drawing.Point(544, 0);
      this.ultraToolbarsDockArea6.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea6.Name = "ultraToolbarsDockArea6";
      this.ultraToolbarsDockArea6.Size = new System.Drawing.Size(0, 365);
      this.ultraToolbarsDockArea6.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea10
      // 
      this.ultraToolbarsDockArea10.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea10.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea10.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this.ultraToolbarsDockArea10.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea10.Location = new System.Drawing.Point(0, 365);
      this.ultraToolbarsDockArea10.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea10.Name = "ultraToolbarsDockArea10";
      this.ultraToolbarsDockArea10.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea10.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea7
      // 
      this.ultraToolbarsDockArea7.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea7.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea7.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this.ultraToolbarsDockArea7.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea7.Location = new System.Drawing.Point(0, 365);
      this.ultraToolbarsDockArea7.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea7.Name = "ultraToolbarsDockArea7";
      this.ultraToolbarsDockArea7.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea7.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea9
      // 
      this.ultraToolbarsDockArea9.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea9.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea9.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this.ultraToolbarsDockArea9.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea9.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea9.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea9.Name = "ultraToolbarsDockArea9";
      this.ultraToolbarsDockArea9.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea9.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ultraToolbarsDockArea8
      // 
      this.ultraToolbarsDockArea8.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.ultraToolbarsDockArea8.BackColor = System.Drawing.SystemColors.Control;
      this.ultraToolbarsDockArea8.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this.ultraToolbarsDockArea8.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ultraToolbarsDockArea8.Location = new System.Drawing.Point(0, 0);
      this.ultraToolbarsDockArea8.Margin = new System.Windows.Forms.Padding(4);
      this.ultraToolbarsDockArea8.Name = "ultraToolbarsDockArea8";
      this.ultraToolbarsDockArea8.Size = new System.Drawing.Size(544, 0);
      this.ultraToolbarsDockArea8.ToolbarsManager = this.ultraToolbarsManager1;
      // 
      // ksPanel1
      // 
      this.ksPanel1.AutoScroll = false;
      this.ksPanel1.Controls.Add(this.ultraTabControl1);
      this.ksPanel1.Controls.Add(this.btnApply);
      this.ksPanel1.Controls.Add(this.btnCancel);
      this.ksPanel1.Controls.Add(this.btnOk);
      this.ksPanel1.Controls.Add(this.label1);
      this.ksPanel1.Controls.Add(this.uteObject);
      this.ksPanel1.Controls.Add(this.ugbBoxes);
      this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ksPanel1.Location = new System.Drawing.Point(0, 27);
      this.ksPanel1.Margin = new System.Windows.Forms.Padding(4);
      this.ksPanel1.Name = "ksPanel1";
      this.ksPanel1.Size = new System.Drawing.Size(825, 486);
      this.ksPanel1.TabIndex = 1;
      // 
      // ultraTabControl1
      // 
      this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
      this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
      this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
      this.ultraTabControl1.Location = new System.Drawing.Point(20, 43);
      this.ultraTabControl1.Margin = new System.Windows.Forms.Padding(4);
      this.ultraTabControl1.Name = "ultraTabControl1";
      this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
      this.ultraTabControl1.Size = new System.Drawing.Size(548, 392);
      this.ultraTabControl1.TabIndex = 29;
      ultraTab1.TabPage = this.ultraTabPageControl1;
      ultraTab1.Text = "Организации";
      ultraTab2.TabPage = this.ultraTabPageControl2;
      ultraTab2.Text = "Организации ЦБ";
      this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
      // 
      // ultraTabSharedControlsPage1
      // 
      this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(4);
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(544, 365);
      // 
      // btnApply
      // 
      this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApply.Location = new System.Drawing.Point(703, 443);
      this.btnApply.Margin = new System.Windows.Forms.Padding(4);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(107, 28);
      this.btnApply.TabIndex = 28;
      this.btnApply.Text = "Применить";
      this.btnApply.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(588, 443);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(107, 28);
      this.btnCancel.TabIndex = 27;
      this.btnCancel.Text = "Отмена";
      this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(473, 443);
      this.btnOk.Margin = new System.Windows.Forms.Padding(4);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(107, 28);
      this.btnOk.TabIndex = 26;
      this.btnOk.Text = "ОК";
      this.btnOk.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Location = new System.Drawing.Point(16, 11);
      this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(156, 17);
      this.label1.TabIndex = 24;
      this.label1.Text = "Пользователь/Группа:";
      // 
      // uteObject
      // 
      this.uteObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uteObject.Location = new System.Drawing.Point(213, 6);
      this.uteObject.Margin = new System.Windows.Forms.Padding(4);
      this.uteObject.Name = "uteObject";
      this.uteObject.ReadOnly = true;
      this.uteObject.Size = new System.Drawing.Size(596, 24);
      this.uteObject.TabIndex = 23;
      this.uteObject.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // ugbBoxes
      // 
      this.ugbBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ugbBoxes.Location = new System.Drawing.Point(576, 39);
      this.ugbBoxes.Margin = new System.Windows.Forms.Padding(4);
      this.ugbBoxes.Name = "ugbBoxes";
      this.ugbBoxes.Size = new System.Drawing.Size(233, 396);
      this.ugbBoxes.TabIndex = 22;
      this.ugbBoxes.Text = "Права доступа";
      // 
      // mainToolbarsManager
      // 
      this.mainToolbarsManager.DesignerFlags = 0;
      this.mainToolbarsManager.DockWithinContainer = this;
      this.mainToolbarsManager.DockWithinContainerBaseType = typeof(Allabex.Smeta.WinViews.UI.BaseSmetaViewUI);
      this.mainToolbarsManager.LockToolbars = true;
      this.mainToolbarsManager.SettingsKey = "";
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            popupMenuTool1,
            popupMenuTool2,
            buttonTool2});
      ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.ShowInToolbarList = false;
      ultraToolbar1.Text = "ObjAccessToolbar";
      this.mainToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      buttonTool3.SharedPropsInternal.Caption = "Сохранить";
      popupMenuTool3.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
      popupMenuTool3.SharedPropsInternal.Caption = "Назначить у всех";
      popupMenuTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
      popupMenuTool4.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
      popupMenuTool4.SharedPropsInternal.Caption = "Сбросить у всех";
      popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9});
      buttonTool10.SharedPropsInternal.Caption = "Доступ к элементам панели инструментов";
      buttonTool11.SharedPropsInternal.Caption = "Назначить у всех...";
      buttonTool12.SharedPropsInternal.Caption = "Назначить у текущего...";
      buttonTool13.SharedPropsInternal.Caption = "Назначить у дочерних объектов...";
      buttonTool14.SharedPropsInternal.Caption = "Сбросить у всех...";
      buttonTool15.SharedPropsInternal.Caption = "Сбросить у текущего...";
      buttonTool16.SharedPropsInternal.Caption = "Сбросить у дочерних объектов...";
      this.mainToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            popupMenuTool3,
            popupMenuTool4,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16});
      this.mainToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // _FormObjAccess_Toolbars_Dock_Area_Top
      // 
      this._FormObjAccess_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._FormObjAccess_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
      this._FormObjAccess_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._FormObjAccess_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._FormObjAccess_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._FormObjAccess_Toolbars_Dock_Area_Top.Margin = new System.Windows.Forms.Padding(4);
      this._FormObjAccess_Toolbars_Dock_Area_Top.Name = "_FormObjAccess_Toolbars_Dock_Area_Top";
      this._FormObjAccess_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(825, 27);
      this._FormObjAccess_Toolbars_Dock_Area_Top.ToolbarsManager = this.mainToolbarsManager;
      // 
      // _FormObjAccess_Toolbars_Dock_Area_Bottom
      // 
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 513);
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.Margin = new System.Windows.Forms.Padding(4);
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.Name = "_FormObjAccess_Toolbars_Dock_Area_Bottom";
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(825, 0);
      this._FormObjAccess_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mainToolbarsManager;
      // 
      // _FormObjAccess_Toolbars_Dock_Area_Left
      // 
      this._FormObjAccess_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._FormObjAccess_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
      this._FormObjAccess_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._FormObjAccess_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._FormObjAccess_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
      this._FormObjAccess_Toolbars_Dock_Area_Left.Margin = new System.Windows.Forms.Padding(4);
      this._FormObjAccess_Toolbars_Dock_Area_Left.Name = "_FormObjAccess_Toolbars_Dock_Area_Left";
      this._FormObjAccess_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 486);
      this._FormObjAccess_Toolbars_Dock_Area_Left.ToolbarsManager = this.mainToolbarsManager;
      // 
      // _FormObjAccess_Toolbars_Dock_Area_Right
      // 
      this._FormObjAccess_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._FormObjAccess_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
      this._FormObjAccess_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._FormObjAccess_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._FormObjAccess_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(825, 27);
      this._FormObjAccess_Toolbars_Dock_Area_Right.Margin = new System.Windows.Forms.Padding(4);
      this._FormObjAccess_Toolbars_Dock_Area_Right.Name = "_FormObjAccess_Toolbars_Dock_Area_Right";
      this._FormObjAccess_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 486);
      this._FormObjAccess_Toolbars_Dock_Area_Right.ToolbarsManager = this.mainToolbarsManager;
      // 
      // UserOrganizationRightsViewUI
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(825, 513);
      this.Controls.Add(this.ksPanel1);
      this.Controls.Add(this._FormObjAccess_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._FormObjAccess_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._FormObjAccess_Toolbars_Dock_Area_Bottom);
      this.Controls.Add(this._FormObjAccess_Toolbars_Dock_Area_Top);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "UserOrganizationRightsViewUI";
      this.Text = "Права доступа на организации";
      this.ultraTabPageControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeOrganizations)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.objToolbarsManager)).EndInit();
      this.ultraTabPageControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeOrganizationsZb)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
      this.ksPanel1.ResumeLayout(false);
      this.ksPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uteObject)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ugbBoxes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainToolbarsManager)).EndInit();
      this.ResumeLayout(false);

    }
#pragma warning restore S125
#pragma warning restore S2368

    #endregion

    private Infragistics.Win.UltraWinTree.UltraTree treeOrganizations;
    private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;
    private Infragistics.Win.Misc.UltraGroupBox ugbBoxes;
    private System.Windows.Forms.Label label1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor uteObject;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mainToolbarsManager;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormObjAccess_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormObjAccess_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormObjAccess_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormObjAccess_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager objToolbarsManager;
    private Infragistics.Win.Misc.UltraButton btnApply;
    private Infragistics.Win.Misc.UltraButton btnCancel;
    private Infragistics.Win.Misc.UltraButton btnOk;
    private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea2;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea3;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea4;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea5;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea6;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea7;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea8;
    private Infragistics.Win.UltraWinTree.UltraTree treeOrganizationsZb;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea11;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea12;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea10;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea9;
  }
}
