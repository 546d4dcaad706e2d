using System.Collections.Generic;
using Allabex.Core.DomainObjects;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Редактор проводок
    /// </summary>
    public partial class SmetaOperationViewUI
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGridNastrDoc = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGridDep = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.labelJournal = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.SplitContainer = new System.Windows.Forms.SplitContainer();
            this.KSGridLeft = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.KSGridRight = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ksPanelSumma = new Allabex.Core.WinViews.Controls.KSPanel();
            this.textBoxSumma = new Allabex.Core.WinViews.KSControls.KSNumericEditor2();
            this.ksPanelDateDt = new Allabex.Core.WinViews.Controls.KSPanel();
            this.dateDt = new Allabex.Core.WinViews.KSControls.KSDateTimeEditor2();
            this.ksLabel24 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.dateKt = new Allabex.Core.WinViews.KSControls.KSDateTimeEditor2();
            this.ksLabel26 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksPanelCount = new Allabex.Core.WinViews.Controls.KSPanel();
            this.textBoxPrice = new Allabex.Core.WinViews.KSControls.KSNumericEditor2();
            this.textBoxCount = new Allabex.Core.WinViews.KSControls.KSNumericEditor2();
            this.labelCount = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksLabel25 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksLabel23 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksPanel3 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ksTabNastr = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ksPanelOrganization = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ksCheckUseCB = new Allabex.Core.WinViews.KSControls.KSCheckEditor2();
            this.comboEditorOrganization = new Allabex.Core.WinViews.KSControls.KSComboEditor2();
            this.ksLabel27 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksPanel2 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.textBoxOperation = new Allabex.Core.WinViews.KSControls.KSTextBox2();
            this.ksLabel22 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.textBoxNote = new Allabex.Core.WinViews.KSControls.KSTextBox2();
            this.ksLabel28 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.ksLabel21 = new Allabex.Core.WinViews.KSControls.KSLabel2();
            this.textBoxKT = new Allabex.Core.WinViews.KSControls.KSTextBox2();
            this.textBoxDT = new Allabex.Core.WinViews.KSControls.KSTextBox2();
            this.textBoxHozOperation = new Allabex.Core.WinViews.KSControls.KSTextBox2();
            this.linkLabelKT = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.linkLabelDT = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.linkLabelHozOperation = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.panelSelectable = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            this.ksPanelSumma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSumma)).BeginInit();
            this.ksPanelDateDt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt.Properties.CalendarTimeProperties)).BeginInit();
            this.ksPanelCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCount)).BeginInit();
            this.ksPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ksTabNastr)).BeginInit();
            this.ksTabNastr.SuspendLayout();
            this.ksPanelOrganization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ksCheckUseCB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboEditorOrganization)).BeginInit();
            this.ksPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOperation)).BeginInit();
            this.ksPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxKT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHozOperation)).BeginInit();
            this.panelSelectable.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ksGridNastrDoc);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 24);
            this.ultraTabPageControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(965, 492);
            // 
            // ksGridNastrDoc
            // 
            this.ksGridNastrDoc.AddRowPluginName = null;
            this.ksGridNastrDoc.AllowEmpty = false;
            this.ksGridNastrDoc.AltEnterMode = false;
            this.ksGridNastrDoc.AltVisible = false;
            this.ksGridNastrDoc.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksGridNastrDoc.BindingPropertyName = null;
            this.ksGridNastrDoc.DictionaryEnabled = false;
            this.ksGridNastrDoc.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGridNastrDoc.EnableAddRowOnEnter = false;
            this.ksGridNastrDoc.EnabledGroup = false;
            this.ksGridNastrDoc.GridSchema = null;
            this.ksGridNastrDoc.KeyColumn = null;
            this.ksGridNastrDoc.KSControls = null;
            this.ksGridNastrDoc.LabelControl = null;
            this.ksGridNastrDoc.LeftRigthAsTab = false;
            this.ksGridNastrDoc.Location = new System.Drawing.Point(0, 0);
            this.ksGridNastrDoc.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.ksGridNastrDoc.MultiBand = false;
            this.ksGridNastrDoc.Name = "ksGridNastrDoc";
            this.ksGridNastrDoc.NeedDictionaryCall = false;
            this.ksGridNastrDoc.ProfileKey = null;
            this.ksGridNastrDoc.Schema = null;
            this.ksGridNastrDoc.SetActiveRowAfterFilter = false;
            this.ksGridNastrDoc.Size = new System.Drawing.Size(965, 492);
            this.ksGridNastrDoc.SyncFilterWithGroup = true;
            this.ksGridNastrDoc.TabIndex = 0;
            this.ksGridNastrDoc.UseDetails = false;
            this.ksGridNastrDoc.UseMiniToolbar = true;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ksGridDep);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-13333, -12308);
            this.ultraTabPageControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(965, 494);
            // 
            // ksGridDep
            // 
            this.ksGridDep.AddRowPluginName = null;
            this.ksGridDep.AllowEmpty = false;
            this.ksGridDep.AltEnterMode = false;
            this.ksGridDep.AltVisible = false;
            this.ksGridDep.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksGridDep.BindingPropertyName = null;
            this.ksGridDep.DictionaryEnabled = false;
            this.ksGridDep.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGridDep.EnableAddRowOnEnter = false;
            this.ksGridDep.EnabledGroup = false;
            this.ksGridDep.GridSchema = null;
            this.ksGridDep.KeyColumn = null;
            this.ksGridDep.KSControls = null;
            this.ksGridDep.LabelControl = null;
            this.ksGridDep.LeftRigthAsTab = false;
            this.ksGridDep.Location = new System.Drawing.Point(0, 0);
            this.ksGridDep.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.ksGridDep.MultiBand = false;
            this.ksGridDep.Name = "ksGridDep";
            this.ksGridDep.NeedDictionaryCall = false;
            this.ksGridDep.ProfileKey = null;
            this.ksGridDep.Schema = null;
            this.ksGridDep.SetActiveRowAfterFilter = false;
            this.ksGridDep.Size = new System.Drawing.Size(965, 494);
            this.ksGridDep.SyncFilterWithGroup = true;
            this.ksGridDep.TabIndex = 1;
            this.ksGridDep.UseDetails = false;
            this.ksGridDep.UseMiniToolbar = true;
            // 
            // labelJournal
            // 
            this.labelJournal.AllowEmpty = false;
            this.labelJournal.AltVisible = false;
            this.labelJournal.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.labelJournal.AutoSize = true;
            this.labelJournal.BindingPropertyName = null;
            this.labelJournal.DictionaryEnabled = false;
            this.labelJournal.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.labelJournal.IsBindable = true;
            this.labelJournal.KSControls = null;
            this.labelJournal.LabelControl = null;
            this.labelJournal.Location = new System.Drawing.Point(582, 5);
            this.labelJournal.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelJournal.MaximumSize = new System.Drawing.Size(200, 0);
            this.labelJournal.Name = "labelJournal";
            this.labelJournal.ProfileEnabled = false;
            this.labelJournal.ProfileKey = null;
            this.labelJournal.ReadOnly = false;
            this.labelJournal.Schema = null;
            this.labelJournal.Size = new System.Drawing.Size(0, 0);
            this.labelJournal.TabIndex = 9;
            // 
            // SplitContainer
            // 
            this.SplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.SplitContainer.Name = "SplitContainer";
            // 
            // SplitContainer.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.KSGridLeft);
            // 
            // SplitContainer.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.KSGridRight);
            this.SplitContainer.Panel2.Controls.Add(this.ksPanelSumma);
            this.SplitContainer.Panel2.Controls.Add(this.ksPanel3);
            this.SplitContainer.Panel2.Controls.Add(this.ksPanel1);
            this.SplitContainer.Size = new System.Drawing.Size(1328, 687);
            this.SplitContainer.SplitterDistance = 350;
            this.SplitContainer.SplitterWidth = 5;
            this.SplitContainer.TabIndex = 20;
            // 
            // KSGridLeft
            // 
            this.KSGridLeft.AddRowPluginName = null;
            this.KSGridLeft.AllowEmpty = false;
            this.KSGridLeft.AltEnterMode = false;
            this.KSGridLeft.AltVisible = false;
            this.KSGridLeft.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.KSGridLeft.BindingPropertyName = null;
            this.KSGridLeft.DictionaryEnabled = false;
            this.KSGridLeft.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.KSGridLeft.EnableAddRowOnEnter = false;
            this.KSGridLeft.EnabledGroup = false;
            this.KSGridLeft.GridSchema = null;
            this.KSGridLeft.KeyColumn = null;
            this.KSGridLeft.KSControls = null;
            this.KSGridLeft.LabelControl = null;
            this.KSGridLeft.LeftRigthAsTab = false;
            this.KSGridLeft.Location = new System.Drawing.Point(0, 0);
            this.KSGridLeft.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.KSGridLeft.MultiBand = false;
            this.KSGridLeft.Name = "KSGridLeft";
            this.KSGridLeft.NeedDictionaryCall = false;
            this.KSGridLeft.ProfileKey = null;
            this.KSGridLeft.Schema = null;
            this.KSGridLeft.SetActiveRowAfterFilter = false;
            this.KSGridLeft.Size = new System.Drawing.Size(346, 683);
            this.KSGridLeft.SyncFilterWithGroup = true;
            this.KSGridLeft.TabIndex = 0;
            this.KSGridLeft.UseDetails = false;
            this.KSGridLeft.UseMiniToolbar = true;
            // 
            // KSGridRight
            // 
            this.KSGridRight.AddRowPluginName = null;
            this.KSGridRight.AllowEmpty = false;
            this.KSGridRight.AltEnterMode = false;
            this.KSGridRight.AltVisible = false;
            this.KSGridRight.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.KSGridRight.BindingPropertyName = null;
            this.KSGridRight.DictionaryEnabled = false;
            this.KSGridRight.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.KSGridRight.EnableAddRowOnEnter = false;
            this.KSGridRight.EnabledGroup = false;
            this.KSGridRight.GridSchema = null;
            this.KSGridRight.KeyColumn = null;
            this.KSGridRight.KSControls = null;
            this.KSGridRight.LabelControl = null;
            this.KSGridRight.LeftRigthAsTab = false;
            this.KSGridRight.Location = new System.Drawing.Point(0, 82);
            this.KSGridRight.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.KSGridRight.MultiBand = false;
            this.KSGridRight.Name = "KSGridRight";
            this.KSGridRight.NeedDictionaryCall = false;
            this.KSGridRight.ProfileKey = null;
            this.KSGridRight.Schema = null;
            this.KSGridRight.SetActiveRowAfterFilter = false;
            this.KSGridRight.Size = new System.Drawing.Size(969, 601);
            this.KSGridRight.SyncFilterWithGroup = true;
            this.KSGridRight.TabIndex = 1;
            this.KSGridRight.UseDetails = false;
            this.KSGridRight.UseMiniToolbar = true;
            // 
            // ksPanelSumma
            // 
            this.ksPanelSumma.AutoScroll = false;
            this.ksPanelSumma.Controls.Add(this.textBoxNote);
            this.ksPanelSumma.Controls.Add(this.ksLabel21);
            this.ksPanelSumma.Dock = System.Windows.Forms.DockStyle.Top;
            this.ksPanelSumma.Location = new System.Drawing.Point(0, 55);
            this.ksPanelSumma.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanelSumma.Name = "ksPanelSumma";
            this.ksPanelSumma.Size = new System.Drawing.Size(969, 27);
            this.ksPanelSumma.TabIndex = 17;
            // 
            // textBoxSumma
            // 
            this.textBoxSumma.AllowEmpty = false;
            this.textBoxSumma.AllowZero = false;
            this.textBoxSumma.AltVisible = false;
            this.textBoxSumma.AlwaysInEditMode = true;
            this.textBoxSumma.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxSumma.AutoSize = false;
            this.textBoxSumma.BindingPropertyName = "Value";
            this.textBoxSumma.DictionaryEnabled = false;
            this.textBoxSumma.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxSumma.KSControls = null;
            this.textBoxSumma.LabelControl = null;
            this.textBoxSumma.Location = new System.Drawing.Point(77, 28);
            this.textBoxSumma.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxSumma.MaskDisplayMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)1;
            this.textBoxSumma.MaskInput = "{double:-14.2}";
            this.textBoxSumma.MaxValue = (double)(double.MaxValue);
            this.textBoxSumma.MinValue = (double)(double.MinValue);
            this.textBoxSumma.Name = "textBoxSumma";
            this.textBoxSumma.Nullable = true;
            this.textBoxSumma.NumericType = (Infragistics.Win.UltraWinEditors.NumericType)1;
            this.textBoxSumma.OldValue = ((object)(0D));
            this.textBoxSumma.ProfileKey = null;
            this.textBoxSumma.PromptChar = ((char)(32));
            this.textBoxSumma.Schema = null;
            this.textBoxSumma.Size = new System.Drawing.Size(120, 23);
            this.textBoxSumma.TabIndex = 12;
            this.textBoxSumma.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            // 
            // ksPanelDateDt
            // 
            this.ksPanelDateDt.AutoScroll = false;
            this.ksPanelDateDt.Controls.Add(this.dateDt);
            this.ksPanelDateDt.Controls.Add(this.ksLabel24);
            this.ksPanelDateDt.Controls.Add(this.dateKt);
            this.ksPanelDateDt.Controls.Add(this.ksLabel26);
            this.ksPanelDateDt.Location = new System.Drawing.Point(524, 26);
            this.ksPanelDateDt.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanelDateDt.Name = "ksPanelDateDt";
            this.ksPanelDateDt.Size = new System.Drawing.Size(395, 31);
            this.ksPanelDateDt.TabIndex = 18;
            // 
            // dateDt
            // 
            this.dateDt.AllowEmpty = false;
            this.dateDt.AltVisible = false;
            this.dateDt.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.dateDt.DictionaryEnabled = false;
            this.dateDt.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.dateDt.EditValue = new System.DateTime(2011, 12, 27, 0, 0, 0, 0);
            this.dateDt.Format = "d";
            this.dateDt.KSControls = null;
            this.dateDt.LabelControl = null;
            this.dateDt.Location = new System.Drawing.Point(75, 1);
            this.dateDt.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateDt.Name = "dateDt";
            this.dateDt.OldCell = null;
            this.dateDt.OldValue = null;
            this.dateDt.ProfileEnabled = false;
            this.dateDt.ProfileKey = null;
            this.dateDt.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.dateDt.Properties.Appearance.Options.UseBackColor = true;
            this.dateDt.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.dateDt.Properties.CalendarTimeEditing = CYMENEX.Utils.DefaultBoolean.False;
            this.dateDt.Properties.CalendarTimeProperties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.dateDt.Properties.CalendarView = CYMENEX.XtraEditors.Repository.CalendarView.Vista;
            this.dateDt.Properties.Mask.MaskType = CYMENEX.XtraEditors.Mask.MaskType.None;
            this.dateDt.Properties.MaxValue = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
            this.dateDt.Properties.MinValue = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateDt.Properties.VistaDisplayMode = CYMENEX.Utils.DefaultBoolean.False;
            this.dateDt.Schema = null;
            this.dateDt.Size = new System.Drawing.Size(109, 22);
            this.dateDt.TabIndex = 0;
            // 
            // ksLabel24
            // 
            this.ksLabel24.AllowEmpty = false;
            this.ksLabel24.AltVisible = false;
            this.ksLabel24.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel24.AutoSize = true;
            this.ksLabel24.BindingPropertyName = null;
            this.ksLabel24.DictionaryEnabled = false;
            this.ksLabel24.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel24.IsBindable = true;
            this.ksLabel24.KSControls = null;
            this.ksLabel24.LabelControl = null;
            this.ksLabel24.Location = new System.Drawing.Point(4, 4);
            this.ksLabel24.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel24.Name = "ksLabel24";
            this.ksLabel24.ProfileEnabled = false;
            this.ksLabel24.ProfileKey = null;
            this.ksLabel24.ReadOnly = false;
            this.ksLabel24.Schema = null;
            this.ksLabel24.Size = new System.Drawing.Size(87, 21);
            this.ksLabel24.TabIndex = 10;
            this.ksLabel24.Text = "Дата (Дт)";
            // 
            // dateKt
            // 
            this.dateKt.AllowEmpty = false;
            this.dateKt.AltVisible = false;
            this.dateKt.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.dateKt.DictionaryEnabled = false;
            this.dateKt.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.dateKt.EditValue = new System.DateTime(2011, 12, 27, 0, 0, 0, 0);
            this.dateKt.Format = "d";
            this.dateKt.KSControls = null;
            this.dateKt.LabelControl = null;
            this.dateKt.Location = new System.Drawing.Point(269, 1);
            this.dateKt.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dateKt.Name = "dateKt";
            this.dateKt.OldCell = null;
            this.dateKt.OldValue = null;
            this.dateKt.ProfileEnabled = false;
            this.dateKt.ProfileKey = null;
            this.dateKt.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.dateKt.Properties.Appearance.Options.UseBackColor = true;
            this.dateKt.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.dateKt.Properties.CalendarTimeEditing = CYMENEX.Utils.DefaultBoolean.False;
            this.dateKt.Properties.CalendarTimeProperties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.dateKt.Properties.CalendarView = CYMENEX.XtraEditors.Repository.CalendarView.Vista;
            this.dateKt.Properties.Mask.MaskType = CYMENEX.XtraEditors.Mask.MaskType.None;
            this.dateKt.Properties.MaxValue = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
            this.dateKt.Properties.MinValue = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateKt.Properties.VistaDisplayMode = CYMENEX.Utils.DefaultBoolean.False;
            this.dateKt.Schema = null;
            this.dateKt.Size = new System.Drawing.Size(109, 22);
            this.dateKt.TabIndex = 0;
            // 
            // ksLabel26
            // 
            this.ksLabel26.AllowEmpty = false;
            this.ksLabel26.AltVisible = false;
            this.ksLabel26.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel26.AutoSize = true;
            this.ksLabel26.BindingPropertyName = null;
            this.ksLabel26.DictionaryEnabled = false;
            this.ksLabel26.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel26.IsBindable = true;
            this.ksLabel26.KSControls = null;
            this.ksLabel26.LabelControl = null;
            this.ksLabel26.Location = new System.Drawing.Point(197, 4);
            this.ksLabel26.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel26.Name = "ksLabel26";
            this.ksLabel26.ProfileEnabled = false;
            this.ksLabel26.ProfileKey = null;
            this.ksLabel26.ReadOnly = false;
            this.ksLabel26.Schema = null;
            this.ksLabel26.Size = new System.Drawing.Size(85, 21);
            this.ksLabel26.TabIndex = 10;
            this.ksLabel26.Text = "Дата (Кт)";
            // 
            // ksPanelCount
            // 
            this.ksPanelCount.AutoScroll = false;
            this.ksPanelCount.Controls.Add(this.textBoxPrice);
            this.ksPanelCount.Controls.Add(this.textBoxCount);
            this.ksPanelCount.Controls.Add(this.labelCount);
            this.ksPanelCount.Controls.Add(this.ksLabel25);
            this.ksPanelCount.Location = new System.Drawing.Point(204, 27);
            this.ksPanelCount.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanelCount.Name = "ksPanelCount";
            this.ksPanelCount.Size = new System.Drawing.Size(324, 30);
            this.ksPanelCount.TabIndex = 16;
            // 
            // textBoxPrice
            // 
            this.textBoxPrice.AllowEmpty = false;
            this.textBoxPrice.AllowZero = false;
            this.textBoxPrice.AltVisible = false;
            this.textBoxPrice.AlwaysInEditMode = true;
            this.textBoxPrice.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxPrice.AutoSize = false;
            this.textBoxPrice.BindingPropertyName = "Value";
            this.textBoxPrice.DictionaryEnabled = false;
            this.textBoxPrice.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxPrice.KSControls = null;
            this.textBoxPrice.LabelControl = null;
            this.textBoxPrice.Location = new System.Drawing.Point(212, 1);
            this.textBoxPrice.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxPrice.MaskDisplayMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)1;
            this.textBoxPrice.MaskInput = "{double:-14.2}";
            this.textBoxPrice.MaxValue = (double)(double.MaxValue);
            this.textBoxPrice.MinValue = (double)(double.MinValue);
            this.textBoxPrice.Name = "textBoxPrice";
            this.textBoxPrice.Nullable = true;
            this.textBoxPrice.NumericType = (Infragistics.Win.UltraWinEditors.NumericType)1;
            this.textBoxPrice.OldValue = ((object)(0D));
            this.textBoxPrice.ProfileKey = null;
            this.textBoxPrice.PromptChar = ((char)(32));
            this.textBoxPrice.Schema = null;
            this.textBoxPrice.Size = new System.Drawing.Size(100, 23);
            this.textBoxPrice.TabIndex = 17;
            this.textBoxPrice.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            // 
            // textBoxCount
            // 
            this.textBoxCount.AllowEmpty = false;
            this.textBoxCount.AllowZero = false;
            this.textBoxCount.AltVisible = false;
            this.textBoxCount.AlwaysInEditMode = true;
            this.textBoxCount.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxCount.AutoSize = false;
            this.textBoxCount.BindingPropertyName = "Value";
            this.textBoxCount.DictionaryEnabled = false;
            this.textBoxCount.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxCount.KSControls = null;
            this.textBoxCount.LabelControl = null;
            this.textBoxCount.Location = new System.Drawing.Point(96, 1);
            this.textBoxCount.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxCount.MaskDisplayMode = (Infragistics.Win.UltraWinMaskedEdit.MaskMode)1;
            this.textBoxCount.MaskInput = "{double:-28.4}";
            this.textBoxCount.MaxValue = (double)(double.MaxValue);
            this.textBoxCount.MinValue = (double)(double.MinValue);
            this.textBoxCount.Name = "textBoxCount";
            this.textBoxCount.Nullable = true;
            this.textBoxCount.NumericType = (Infragistics.Win.UltraWinEditors.NumericType)1;
            this.textBoxCount.OldValue = ((object)(0D));
            this.textBoxCount.ProfileKey = null;
            this.textBoxCount.PromptChar = ((char)(32));
            this.textBoxCount.Schema = null;
            this.textBoxCount.Size = new System.Drawing.Size(87, 23);
            this.textBoxCount.TabIndex = 16;
            this.textBoxCount.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            // 
            // labelCount
            // 
            this.labelCount.AllowEmpty = false;
            this.labelCount.AltVisible = false;
            this.labelCount.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.labelCount.AutoSize = true;
            this.labelCount.BindingPropertyName = null;
            this.labelCount.DictionaryEnabled = false;
            this.labelCount.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.labelCount.IsBindable = true;
            this.labelCount.KSControls = null;
            this.labelCount.LabelControl = null;
            this.labelCount.Location = new System.Drawing.Point(1, 4);
            this.labelCount.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelCount.Name = "labelCount";
            this.labelCount.ProfileEnabled = false;
            this.labelCount.ProfileKey = null;
            this.labelCount.ReadOnly = false;
            this.labelCount.Schema = null;
            this.labelCount.Size = new System.Drawing.Size(104, 21);
            this.labelCount.TabIndex = 12;
            this.labelCount.Text = "Количество";
            // 
            // ksLabel25
            // 
            this.ksLabel25.AllowEmpty = false;
            this.ksLabel25.AltVisible = false;
            this.ksLabel25.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel25.AutoSize = true;
            this.ksLabel25.BindingPropertyName = null;
            this.ksLabel25.DictionaryEnabled = false;
            this.ksLabel25.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel25.IsBindable = true;
            this.ksLabel25.KSControls = null;
            this.ksLabel25.LabelControl = null;
            this.ksLabel25.Location = new System.Drawing.Point(191, 4);
            this.ksLabel25.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel25.Name = "ksLabel25";
            this.ksLabel25.ProfileEnabled = false;
            this.ksLabel25.ProfileKey = null;
            this.ksLabel25.ReadOnly = false;
            this.ksLabel25.Schema = null;
            this.ksLabel25.Size = new System.Drawing.Size(19, 21);
            this.ksLabel25.TabIndex = 14;
            this.ksLabel25.Text = "X";
            // 
            // ksLabel23
            // 
            this.ksLabel23.AllowEmpty = false;
            this.ksLabel23.AltVisible = false;
            this.ksLabel23.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel23.AutoSize = true;
            this.ksLabel23.BindingPropertyName = null;
            this.ksLabel23.DictionaryEnabled = false;
            this.ksLabel23.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel23.IsBindable = true;
            this.ksLabel23.KSControls = null;
            this.ksLabel23.LabelControl = null;
            this.ksLabel23.Location = new System.Drawing.Point(5, 31);
            this.ksLabel23.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel23.Name = "ksLabel23";
            this.ksLabel23.ProfileEnabled = false;
            this.ksLabel23.ProfileKey = null;
            this.ksLabel23.ReadOnly = false;
            this.ksLabel23.Schema = null;
            this.ksLabel23.Size = new System.Drawing.Size(64, 21);
            this.ksLabel23.TabIndex = 10;
            this.ksLabel23.Text = "Сумма";
            // 
            // ksPanel3
            // 
            this.ksPanel3.AutoScroll = false;
            this.ksPanel3.Controls.Add(this.ksTabNastr);
            this.ksPanel3.Controls.Add(this.ksPanelOrganization);
            this.ksPanel3.Controls.Add(this.ksPanel2);
            this.ksPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel3.Location = new System.Drawing.Point(0, 55);
            this.ksPanel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ksPanel3.Name = "ksPanel3";
            this.ksPanel3.Size = new System.Drawing.Size(969, 628);
            this.ksPanel3.TabIndex = 6;
            // 
            // ksTabNastr
            // 
            this.ksTabNastr.AllowTabClosing = false;
            this.ksTabNastr.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ksTabNastr.Controls.Add(this.ultraTabPageControl1);
            this.ksTabNastr.Controls.Add(this.ultraTabPageControl2);
            this.ksTabNastr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksTabNastr.Location = new System.Drawing.Point(0, 109);
            this.ksTabNastr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ksTabNastr.Name = "ksTabNastr";
            this.ksTabNastr.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ksTabNastr.Size = new System.Drawing.Size(969, 519);
            this.ksTabNastr.TabIndex = 5;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Документы";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Используется в учреждениях";
            this.ksTabNastr.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(965, 492);
            // 
            // ksPanelOrganization
            // 
            this.ksPanelOrganization.AutoScroll = false;
            this.ksPanelOrganization.Controls.Add(this.ksCheckUseCB);
            this.ksPanelOrganization.Controls.Add(this.comboEditorOrganization);
            this.ksPanelOrganization.Controls.Add(this.ksLabel27);
            this.ksPanelOrganization.Dock = System.Windows.Forms.DockStyle.Top;
            this.ksPanelOrganization.Location = new System.Drawing.Point(0, 43);
            this.ksPanelOrganization.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanelOrganization.Name = "ksPanelOrganization";
            this.ksPanelOrganization.Size = new System.Drawing.Size(969, 66);
            this.ksPanelOrganization.TabIndex = 4;
            this.ksPanelOrganization.Visible = false;
            // 
            // ksCheckUseCB
            // 
            this.ksCheckUseCB.AllowEmpty = false;
            this.ksCheckUseCB.AltVisible = false;
            this.ksCheckUseCB.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksCheckUseCB.BindingPropertyName = "CheckedValue";
            this.ksCheckUseCB.DictionaryEnabled = false;
            this.ksCheckUseCB.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksCheckUseCB.KSControls = null;
            this.ksCheckUseCB.LabelControl = null;
            this.ksCheckUseCB.LabelOnLeft = false;
            this.ksCheckUseCB.Location = new System.Drawing.Point(15, 31);
            this.ksCheckUseCB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ksCheckUseCB.Name = "ksCheckUseCB";
            this.ksCheckUseCB.ProfileEnabled = false;
            this.ksCheckUseCB.ProfileKey = null;
            this.ksCheckUseCB.Schema = null;
            this.ksCheckUseCB.Size = new System.Drawing.Size(431, 25);
            this.ksCheckUseCB.TabIndex = 10;
            this.ksCheckUseCB.Text = "Использовать во всех организациях ЦБ";
            // 
            // comboEditorOrganization
            // 
            this.comboEditorOrganization.AllowEmpty = false;
            this.comboEditorOrganization.AltVisible = false;
            this.comboEditorOrganization.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left | Allabex.Core.Views.Controls.KSAnchorStyles.Right;
            this.comboEditorOrganization.AutoSize = false;
            this.comboEditorOrganization.BindingPropertyName = null;
            this.comboEditorOrganization.DictionaryEnabled = false;
            this.comboEditorOrganization.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.comboEditorOrganization.KSControls = null;
            this.comboEditorOrganization.LabelControl = null;
            this.comboEditorOrganization.Location = new System.Drawing.Point(121, 2);
            this.comboEditorOrganization.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboEditorOrganization.Name = "comboEditorOrganization";
            this.comboEditorOrganization.OldValue = null;
            this.comboEditorOrganization.ProfileEnabled = false;
            this.comboEditorOrganization.ProfileKey = null;
            this.comboEditorOrganization.Schema = null;
            this.comboEditorOrganization.Size = new System.Drawing.Size(827, 26);
            this.comboEditorOrganization.TabIndex = 9;
            // 
            // ksLabel27
            // 
            this.ksLabel27.AllowEmpty = false;
            this.ksLabel27.AltVisible = false;
            this.ksLabel27.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel27.AutoSize = true;
            this.ksLabel27.BindingPropertyName = null;
            this.ksLabel27.DictionaryEnabled = false;
            this.ksLabel27.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel27.IsBindable = true;
            this.ksLabel27.KSControls = null;
            this.ksLabel27.LabelControl = null;
            this.ksLabel27.Location = new System.Drawing.Point(13, 9);
            this.ksLabel27.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel27.Name = "ksLabel27";
            this.ksLabel27.ProfileEnabled = false;
            this.ksLabel27.ProfileKey = null;
            this.ksLabel27.ReadOnly = false;
            this.ksLabel27.Schema = null;
            this.ksLabel27.Size = new System.Drawing.Size(116, 21);
            this.ksLabel27.TabIndex = 8;
            this.ksLabel27.Text = "Организация";
            // 
            // ksPanel2
            // 
            this.ksPanel2.AutoScroll = false;
            this.ksPanel2.Controls.Add(this.textBoxOperation);
            this.ksPanel2.Controls.Add(this.ksLabel22);
            this.ksPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ksPanel2.Location = new System.Drawing.Point(0, 0);
            this.ksPanel2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanel2.Name = "ksPanel2";
            this.ksPanel2.Size = new System.Drawing.Size(969, 43);
            this.ksPanel2.TabIndex = 2;
            // 
            // textBoxOperation
            // 
            this.textBoxOperation.AllowEmpty = false;
            this.textBoxOperation.AltVisible = false;
            this.textBoxOperation.AlwaysInEditMode = true;
            this.textBoxOperation.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left | Allabex.Core.Views.Controls.KSAnchorStyles.Right;
            this.textBoxOperation.AutoCompleteDataView = null;
            this.textBoxOperation.AutoSize = false;
            this.textBoxOperation.DefaultEditMode = false;
            this.textBoxOperation.DictionaryEnabled = false;
            this.textBoxOperation.DictionaryName = null;
            this.textBoxOperation.DisallowNewLine = false;
            this.textBoxOperation.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxOperation.DoNotShowSelectForm = false;
            this.textBoxOperation.EnableButtonClean = false;
            this.textBoxOperation.KSControls = null;
            this.textBoxOperation.LabelControl = null;
            this.textBoxOperation.Location = new System.Drawing.Point(121, 12);
            this.textBoxOperation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxOperation.MaxLength = 0;
            this.textBoxOperation.Name = "textBoxOperation";
            this.textBoxOperation.ProfileKey = null;
            this.textBoxOperation.RealSelectionStart = 0;
            this.textBoxOperation.SaveTextInProfile = false;
            this.textBoxOperation.Schema = null;
            this.textBoxOperation.Size = new System.Drawing.Size(827, 26);
            this.textBoxOperation.TabIndex = 9;
            this.textBoxOperation.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            this.textBoxOperation.VisibleFields = null;
            // 
            // ksLabel22
            // 
            this.ksLabel22.AllowEmpty = false;
            this.ksLabel22.AltVisible = false;
            this.ksLabel22.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel22.AutoSize = true;
            this.ksLabel22.BindingPropertyName = null;
            this.ksLabel22.DictionaryEnabled = false;
            this.ksLabel22.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel22.IsBindable = true;
            this.ksLabel22.KSControls = null;
            this.ksLabel22.LabelControl = null;
            this.ksLabel22.Location = new System.Drawing.Point(13, 18);
            this.ksLabel22.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel22.Name = "ksLabel22";
            this.ksLabel22.ProfileEnabled = false;
            this.ksLabel22.ProfileKey = null;
            this.ksLabel22.ReadOnly = false;
            this.ksLabel22.Schema = null;
            this.ksLabel22.Size = new System.Drawing.Size(89, 21);
            this.ksLabel22.TabIndex = 8;
            this.ksLabel22.Text = "Операция";
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.textBoxSumma);
            this.ksPanel1.Controls.Add(this.labelJournal);
            this.ksPanel1.Controls.Add(this.ksLabel28);
            this.ksPanel1.Controls.Add(this.ksPanelDateDt);
            this.ksPanel1.Controls.Add(this.textBoxKT);
            this.ksPanel1.Controls.Add(this.textBoxDT);
            this.ksPanel1.Controls.Add(this.ksPanelCount);
            this.ksPanel1.Controls.Add(this.ksLabel23);
            this.ksPanel1.Controls.Add(this.textBoxHozOperation);
            this.ksPanel1.Controls.Add(this.linkLabelKT);
            this.ksPanel1.Controls.Add(this.linkLabelDT);
            this.ksPanel1.Controls.Add(this.linkLabelHozOperation);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(969, 55);
            this.ksPanel1.TabIndex = 1;
            // 
            // textBoxNote
            // 
            this.textBoxNote.AllowEmpty = false;
            this.textBoxNote.AltVisible = false;
            this.textBoxNote.AlwaysInEditMode = true;
            this.textBoxNote.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left | Allabex.Core.Views.Controls.KSAnchorStyles.Right;
            this.textBoxNote.AutoCompleteDataView = null;
            this.textBoxNote.AutoSize = false;
            this.textBoxNote.DefaultEditMode = false;
            this.textBoxNote.DictionaryEnabled = false;
            this.textBoxNote.DictionaryName = null;
            this.textBoxNote.DisallowNewLine = false;
            this.textBoxNote.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxNote.DoNotShowSelectForm = false;
            this.textBoxNote.EnableButtonClean = false;
            this.textBoxNote.KSControls = null;
            this.textBoxNote.LabelControl = null;
            this.textBoxNote.Location = new System.Drawing.Point(117, 1);
            this.textBoxNote.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxNote.MaxLength = 0;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.ProfileKey = null;
            this.textBoxNote.RealSelectionStart = 0;
            this.textBoxNote.SaveTextInProfile = false;
            this.textBoxNote.Schema = null;
            this.textBoxNote.Size = new System.Drawing.Size(778, 23);
            this.textBoxNote.TabIndex = 8;
            this.textBoxNote.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            this.textBoxNote.VisibleFields = null;
            // 
            // ksLabel28
            // 
            this.ksLabel28.AllowEmpty = false;
            this.ksLabel28.AltVisible = false;
            this.ksLabel28.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel28.AutoSize = true;
            this.ksLabel28.BindingPropertyName = null;
            this.ksLabel28.DictionaryEnabled = false;
            this.ksLabel28.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel28.IsBindable = true;
            this.ksLabel28.KSControls = null;
            this.ksLabel28.LabelControl = null;
            this.ksLabel28.Location = new System.Drawing.Point(510, 5);
            this.ksLabel28.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel28.Name = "ksLabel28";
            this.ksLabel28.ProfileEnabled = false;
            this.ksLabel28.ProfileKey = null;
            this.ksLabel28.ReadOnly = false;
            this.ksLabel28.Schema = null;
            this.ksLabel28.Size = new System.Drawing.Size(72, 21);
            this.ksLabel28.TabIndex = 7;
            this.ksLabel28.Text = "Журнал";
            // 
            // ksLabel21
            // 
            this.ksLabel21.AllowEmpty = false;
            this.ksLabel21.AltVisible = false;
            this.ksLabel21.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.ksLabel21.AutoSize = true;
            this.ksLabel21.BindingPropertyName = null;
            this.ksLabel21.DictionaryEnabled = false;
            this.ksLabel21.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksLabel21.IsBindable = true;
            this.ksLabel21.KSControls = null;
            this.ksLabel21.LabelControl = null;
            this.ksLabel21.Location = new System.Drawing.Point(5, 2);
            this.ksLabel21.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ksLabel21.Name = "ksLabel21";
            this.ksLabel21.ProfileEnabled = false;
            this.ksLabel21.ProfileKey = null;
            this.ksLabel21.ReadOnly = false;
            this.ksLabel21.Schema = null;
            this.ksLabel21.Size = new System.Drawing.Size(121, 21);
            this.ksLabel21.TabIndex = 7;
            this.ksLabel21.Text = "Комментарий";
            // 
            // textBoxKT
            // 
            this.textBoxKT.AllowEmpty = false;
            this.textBoxKT.AltVisible = false;
            this.textBoxKT.AlwaysInEditMode = true;
            this.textBoxKT.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxKT.AutoCompleteDataView = null;
            this.textBoxKT.AutoSize = false;
            this.textBoxKT.DefaultEditMode = false;
            this.textBoxKT.DictionaryEnabled = false;
            this.textBoxKT.DictionaryName = null;
            this.textBoxKT.DisallowNewLine = false;
            this.textBoxKT.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxKT.DoNotShowSelectForm = false;
            this.textBoxKT.EnableButtonClean = false;
            this.textBoxKT.KSControls = null;
            this.textBoxKT.LabelControl = null;
            this.textBoxKT.Location = new System.Drawing.Point(194, 1);
            this.textBoxKT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxKT.MaxLength = 0;
            this.textBoxKT.Name = "textBoxKT";
            this.textBoxKT.ProfileKey = null;
            this.textBoxKT.RealSelectionStart = 0;
            this.textBoxKT.SaveTextInProfile = false;
            this.textBoxKT.Schema = null;
            this.textBoxKT.Size = new System.Drawing.Size(100, 23);
            this.textBoxKT.TabIndex = 6;
            this.textBoxKT.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            this.textBoxKT.VisibleFields = null;
            // 
            // textBoxDT
            // 
            this.textBoxDT.AllowEmpty = false;
            this.textBoxDT.AltVisible = false;
            this.textBoxDT.AlwaysInEditMode = true;
            this.textBoxDT.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxDT.AutoCompleteDataView = null;
            this.textBoxDT.AutoSize = false;
            this.textBoxDT.DefaultEditMode = false;
            this.textBoxDT.DictionaryEnabled = false;
            this.textBoxDT.DictionaryName = null;
            this.textBoxDT.DisallowNewLine = false;
            this.textBoxDT.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxDT.DoNotShowSelectForm = false;
            this.textBoxDT.EnableButtonClean = false;
            this.textBoxDT.KSControls = null;
            this.textBoxDT.LabelControl = null;
            this.textBoxDT.Location = new System.Drawing.Point(40, 1);
            this.textBoxDT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxDT.MaxLength = 0;
            this.textBoxDT.Name = "textBoxDT";
            this.textBoxDT.ProfileKey = null;
            this.textBoxDT.RealSelectionStart = 0;
            this.textBoxDT.SaveTextInProfile = false;
            this.textBoxDT.Schema = null;
            this.textBoxDT.Size = new System.Drawing.Size(100, 23);
            this.textBoxDT.TabIndex = 5;
            this.textBoxDT.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            this.textBoxDT.VisibleFields = null;
            // 
            // textBoxHozOperation
            // 
            this.textBoxHozOperation.AllowEmpty = false;
            this.textBoxHozOperation.AltVisible = false;
            this.textBoxHozOperation.AlwaysInEditMode = true;
            this.textBoxHozOperation.Anchor = Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left;
            this.textBoxHozOperation.AutoCompleteDataView = null;
            this.textBoxHozOperation.AutoSize = false;
            this.textBoxHozOperation.DefaultEditMode = false;
            this.textBoxHozOperation.DictionaryEnabled = false;
            this.textBoxHozOperation.DictionaryName = null;
            this.textBoxHozOperation.DisallowNewLine = false;
            this.textBoxHozOperation.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.textBoxHozOperation.DoNotShowSelectForm = false;
            this.textBoxHozOperation.EnableButtonClean = false;
            this.textBoxHozOperation.KSControls = null;
            this.textBoxHozOperation.LabelControl = null;
            this.textBoxHozOperation.Location = new System.Drawing.Point(413, 1);
            this.textBoxHozOperation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxHozOperation.MaxLength = 0;
            this.textBoxHozOperation.Name = "textBoxHozOperation";
            this.textBoxHozOperation.ProfileKey = null;
            this.textBoxHozOperation.RealSelectionStart = 0;
            this.textBoxHozOperation.SaveTextInProfile = false;
            this.textBoxHozOperation.Schema = null;
            this.textBoxHozOperation.Size = new System.Drawing.Size(75, 23);
            this.textBoxHozOperation.TabIndex = 3;
            this.textBoxHozOperation.TextRenderingMode = (Infragistics.Win.TextRenderingMode)1;
            this.textBoxHozOperation.VisibleFields = null;
            // 
            // linkLabelKT
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelKT.Appearance = appearance1;
            this.linkLabelKT.AutoSize = true;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelKT.LinkAppearance = appearance2;
            this.linkLabelKT.Location = new System.Drawing.Point(154, 5);
            this.linkLabelKT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.linkLabelKT.Name = "linkLabelKT";
            this.linkLabelKT.Size = new System.Drawing.Size(28, 20);
            this.linkLabelKT.TabIndex = 2;
            this.linkLabelKT.TabStop = true;
            this.linkLabelKT.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.linkLabelKT.Value = "КТ";
            // 
            // linkLabelDT
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelDT.Appearance = appearance3;
            this.linkLabelDT.AutoSize = true;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelDT.LinkAppearance = appearance4;
            this.linkLabelDT.Location = new System.Drawing.Point(5, 5);
            this.linkLabelDT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.linkLabelDT.Name = "linkLabelDT";
            this.linkLabelDT.Size = new System.Drawing.Size(29, 20);
            this.linkLabelDT.TabIndex = 1;
            this.linkLabelDT.TabStop = true;
            this.linkLabelDT.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.linkLabelDT.Value = "ДТ";
            // 
            // linkLabelHozOperation
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelHozOperation.Appearance = appearance5;
            this.linkLabelHozOperation.AutoSize = true;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelHozOperation.LinkAppearance = appearance6;
            this.linkLabelHozOperation.Location = new System.Drawing.Point(306, 5);
            this.linkLabelHozOperation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.linkLabelHozOperation.Name = "linkLabelHozOperation";
            this.linkLabelHozOperation.Size = new System.Drawing.Size(117, 20);
            this.linkLabelHozOperation.TabIndex = 0;
            this.linkLabelHozOperation.TabStop = true;
            this.linkLabelHozOperation.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.linkLabelHozOperation.Value = "Вид операции";
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubCancel.Location = new System.Drawing.Point(1217, 7);
            this.ubCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(100, 28);
            this.ubCancel.TabIndex = 3;
            this.ubCancel.Text = "Отмена";
            this.ubCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // panelSelectable
            // 
            this.panelSelectable.AutoScroll = false;
            this.panelSelectable.Controls.Add(this.ubCancel);
            this.panelSelectable.Controls.Add(this.ubOK);
            this.panelSelectable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSelectable.Location = new System.Drawing.Point(0, 687);
            this.panelSelectable.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelSelectable.Name = "panelSelectable";
            this.panelSelectable.Size = new System.Drawing.Size(1328, 42);
            this.panelSelectable.TabIndex = 21;
            // 
            // ubOK
            // 
            this.ubOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubOK.Location = new System.Drawing.Point(1109, 7);
            this.ubOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(100, 28);
            this.ubOK.TabIndex = 2;
            this.ubOK.Text = "ОК";
            this.ubOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // SmetaOperationViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1328, 729);
            this.Controls.Add(this.SplitContainer);
            this.Controls.Add(this.panelSelectable);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SmetaOperationViewUI";
            this.Text = "SmetaOperationViewUI";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
            this.SplitContainer.ResumeLayout(false);
            this.ksPanelSumma.ResumeLayout(false);
            this.ksPanelSumma.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSumma)).EndInit();
            this.ksPanelDateDt.ResumeLayout(false);
            this.ksPanelDateDt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateDt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateKt)).EndInit();
            this.ksPanelCount.ResumeLayout(false);
            this.ksPanelCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCount)).EndInit();
            this.ksPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ksTabNastr)).EndInit();
            this.ksTabNastr.ResumeLayout(false);
            this.ksPanelOrganization.ResumeLayout(false);
            this.ksPanelOrganization.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ksCheckUseCB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboEditorOrganization)).EndInit();
            this.ksPanel2.ResumeLayout(false);
            this.ksPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOperation)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxKT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHozOperation)).EndInit();
            this.panelSelectable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
