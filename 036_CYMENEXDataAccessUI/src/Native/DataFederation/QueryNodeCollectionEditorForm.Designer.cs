using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.DataAccess.UI.DataFederation;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid;
using Padding = CYMENEX.XtraLayout.Utils.Padding;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    partial class QueryNodeCollectionEditorForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(QueryNodeCollectionEditorForm));
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.memoEditQueryText = new CYMENEX.XtraEditors.MemoEdit();
            this.btnAdd = new CYMENEX.XtraEditors.SimpleButton();
            this.queryBuilder = new CYMENEX.DataAccess.UI.Native.DataFederation.QueryBuilderView();
            this.labelControlBottomSeparator = new CYMENEX.XtraEditors.LabelControl();
            this.gridControl = new CYMENEX.XtraGrid.GridControl();
            this.gridView = new CYMENEX.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.gridColumnCopyButton = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonCopy = new CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumnDeleteButton = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonDelete = new CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.layoutControlGroupRoot = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.layoutControlItemBtnOk = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.layoutControlItemBtnCancel = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItemSeparator = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItemQueryBuilder = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroupGrid = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItemQueriesGrid = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItemBtnAdd = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.splitterItem1 = new CYMENEX.XtraLayout.SplitterItem();
            this.layoutControlItemQueryText = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditQueryText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueryBuilder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueriesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueryText)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(1343, 734);
            this.btnCancel.MaximumSize = new System.Drawing.Size(83, 0);
            this.btnCancel.MinimumSize = new System.Drawing.Size(83, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 22);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.memoEditQueryText);
            this.layoutControl1.Controls.Add(this.btnAdd);
            this.layoutControl1.Controls.Add(this.queryBuilder);
            this.layoutControl1.Controls.Add(this.labelControlBottomSeparator);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.gridControl);
            this.layoutControl1.Controls.Add(this.btnOk);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new global::System.Drawing.Rectangle(558, 38, 688, 729);
            this.layoutControl1.Root = this.layoutControlGroupRoot;
            this.layoutControl1.Size = new System.Drawing.Size(1438, 758);
            this.layoutControl1.TabIndex = 1;
            // 
            // memoEditQueryText
            // 
            this.memoEditQueryText.Location = new System.Drawing.Point(250, 44);
            this.memoEditQueryText.Name = "memoEditQueryText";
            this.memoEditQueryText.Properties.ReadOnly = true;
            this.memoEditQueryText.Size = new System.Drawing.Size(93, 658);
            this.memoEditQueryText.StyleController = this.layoutControl1;
            this.memoEditQueryText.TabIndex = 9;
            // 
            // btnAdd
            // 
            this.btnAdd.AllowFocus = false;
            this.btnAdd.AutoWidthInLayoutControl = true;
            this.btnAdd.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleLeft;
            this.btnAdd.ImageOptions.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("btnAdd.ImageOptions.SvgImage")));
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Location = new System.Drawing.Point(14, 14);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnAdd.PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            this.btnAdd.Size = new System.Drawing.Size(45, 28);
            this.btnAdd.StyleController = this.layoutControl1;
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "Add";
            // 
            // queryBuilder
            // 
            this.queryBuilder.Location = new System.Drawing.Point(353, 20);
            this.queryBuilder.Name = "queryBuilder";
            this.queryBuilder.Size = new System.Drawing.Size(1075, 684);
            this.queryBuilder.TabIndex = 6;
            // 
            // labelControlBottomSeparator
            // 
            this.labelControlBottomSeparator.LineLocation = CYMENEX.XtraEditors.LineLocation.Top;
            this.labelControlBottomSeparator.LineOrientation = CYMENEX.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControlBottomSeparator.LineVisible = true;
            this.labelControlBottomSeparator.Location = new System.Drawing.Point(0, 715);
            this.labelControlBottomSeparator.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.labelControlBottomSeparator.Name = "labelControlBottomSeparator";
            this.labelControlBottomSeparator.Size = new System.Drawing.Size(1438, 17);
            this.labelControlBottomSeparator.StyleController = this.layoutControl1;
            this.labelControlBottomSeparator.TabIndex = 5;
            // 
            // gridControl
            // 
            this.gridControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl.Location = new System.Drawing.Point(12, 44);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemButtonCopy,
            this.repositoryItemButtonDelete});
            this.gridControl.Size = new System.Drawing.Size(225, 658);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnCopyButton,
            this.gridColumnDeleteButton});
            this.gridView.FocusRectStyle = CYMENEX.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowFixedGroups = CYMENEX.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.EditorShowMode = CYMENEX.Utils.EditorShowMode.MouseDown;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowColumnResizing = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsView.ShowColumnHeaders = false;
            this.gridView.OptionsView.ShowDetailButtons = false;
            this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = CYMENEX.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OptionsView.ShowVerticalLines = CYMENEX.Utils.DefaultBoolean.False;
            this.gridView.PreviewIndent = 0;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "Alias";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.ShowButtonMode = CYMENEX.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            this.gridColumnName.Width = 285;
            // 
            // gridColumnCopyButton
            // 
            this.gridColumnCopyButton.Caption = "gridColumn1";
            this.gridColumnCopyButton.ColumnEdit = this.repositoryItemButtonCopy;
            this.gridColumnCopyButton.Name = "gridColumnCopyButton";
            this.gridColumnCopyButton.Visible = true;
            this.gridColumnCopyButton.VisibleIndex = 1;
            // 
            // repositoryItemButtonCopy
            // 
            this.repositoryItemButtonCopy.AutoHeight = false;
            editorButtonImageOptions1.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            this.repositoryItemButtonCopy.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.repositoryItemButtonCopy.Name = "repositoryItemButtonCopy";
            this.repositoryItemButtonCopy.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // gridColumnDeleteButton
            // 
            this.gridColumnDeleteButton.Caption = "gridColumn1";
            this.gridColumnDeleteButton.ColumnEdit = this.repositoryItemButtonDelete;
            this.gridColumnDeleteButton.FieldName = "gridColumnDeleteButton";
            this.gridColumnDeleteButton.Name = "gridColumnDeleteButton";
            this.gridColumnDeleteButton.OptionsColumn.ShowCaption = false;
            this.gridColumnDeleteButton.ShowButtonMode = CYMENEX.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.gridColumnDeleteButton.UnboundType = CYMENEX.Data.UnboundColumnType.String;
            this.gridColumnDeleteButton.Visible = true;
            this.gridColumnDeleteButton.VisibleIndex = 2;
            // 
            // repositoryItemButtonDelete
            // 
            this.repositoryItemButtonDelete.AutoHeight = false;
            this.repositoryItemButtonDelete.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            editorButtonImageOptions2.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            this.repositoryItemButtonDelete.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.repositoryItemButtonDelete.Name = "repositoryItemButtonDelete";
            this.repositoryItemButtonDelete.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(1254, 734);
            this.btnOk.MaximumSize = new System.Drawing.Size(83, 0);
            this.btnOk.MinimumSize = new System.Drawing.Size(83, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 22);
            this.btnOk.StyleController = this.layoutControl1;
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // layoutControlGroupRoot
            // 
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem3,
            this.layoutControlItemBtnOk,
            this.emptySpaceItem4,
            this.layoutControlItemBtnCancel,
            this.layoutControlItemSeparator,
            this.layoutControlItemQueryBuilder,
            this.layoutControlGroupGrid,
            this.simpleSeparator2,
            this.splitterItem1,
            this.layoutControlItemQueryText});
            this.layoutControlGroupRoot.Name = "layoutControlGroupRoot";
            this.layoutControlGroupRoot.Padding = new Padding(0, 0, 0, 0);
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(1438, 758);
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 732);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(1254, 26);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemBtnOk
            // 
            this.layoutControlItemBtnOk.Control = this.btnOk;
            this.layoutControlItemBtnOk.Location = new System.Drawing.Point(1254, 732);
            this.layoutControlItemBtnOk.Name = "layoutControlItemBtnOk";
            this.layoutControlItemBtnOk.Padding = new Padding(0, 0, 2, 2);
            this.layoutControlItemBtnOk.Size = new System.Drawing.Size(83, 26);
            this.layoutControlItemBtnOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemBtnOk.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(1337, 732);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(6, 26);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(6, 26);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Padding = new Padding(0, 0, 2, 2);
            this.emptySpaceItem4.Size = new System.Drawing.Size(6, 26);
            this.emptySpaceItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemBtnCancel
            // 
            this.layoutControlItemBtnCancel.Control = this.btnCancel;
            this.layoutControlItemBtnCancel.Location = new System.Drawing.Point(1343, 732);
            this.layoutControlItemBtnCancel.Name = "layoutControlItemBtnCancel";
            this.layoutControlItemBtnCancel.Padding = new Padding(0, 12, 2, 2);
            this.layoutControlItemBtnCancel.Size = new System.Drawing.Size(95, 26);
            this.layoutControlItemBtnCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemBtnCancel.TextVisible = false;
            // 
            // layoutControlItemSeparator
            // 
            this.layoutControlItemSeparator.Control = this.labelControlBottomSeparator;
            this.layoutControlItemSeparator.Location = new System.Drawing.Point(0, 715);
            this.layoutControlItemSeparator.MaxSize = new System.Drawing.Size(0, 17);
            this.layoutControlItemSeparator.MinSize = new System.Drawing.Size(1, 17);
            this.layoutControlItemSeparator.Name = "layoutControlItemSeparator";
            this.layoutControlItemSeparator.Padding = new Padding(0, 0, 0, 0);
            this.layoutControlItemSeparator.Size = new System.Drawing.Size(1438, 17);
            this.layoutControlItemSeparator.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemSeparator.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSeparator.TextVisible = false;
            // 
            // layoutControlItemQueryBuilder
            // 
            this.layoutControlItemQueryBuilder.Control = this.queryBuilder;
            this.layoutControlItemQueryBuilder.Location = new System.Drawing.Point(353, 0);
            this.layoutControlItemQueryBuilder.Name = "layoutControlItemQueryBuilder";
            this.layoutControlItemQueryBuilder.Padding = new Padding(0, 10, 20, 10);
            this.layoutControlItemQueryBuilder.Size = new System.Drawing.Size(1085, 714);
            this.layoutControlItemQueryBuilder.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemQueryBuilder.TextVisible = false;
            // 
            // layoutControlGroupGrid
            // 
            this.layoutControlGroupGrid.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.layoutControlGroupGrid.GroupBordersVisible = false;
            this.layoutControlGroupGrid.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemQueriesGrid,
            this.layoutControlItemBtnAdd,
            this.emptySpaceItem1});
            this.layoutControlGroupGrid.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupGrid.Name = "layoutControlGroupGrid";
            this.layoutControlGroupGrid.Padding = new Padding(10, 0, 10, 10);
            this.layoutControlGroupGrid.Size = new System.Drawing.Size(239, 714);
            this.layoutControlGroupGrid.TextVisible = false;
            // 
            // layoutControlItemQueriesGrid
            // 
            this.layoutControlItemQueriesGrid.Control = this.gridControl;
            this.layoutControlItemQueriesGrid.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItemQueriesGrid.Name = "layoutControlItemQueriesGrid";
            this.layoutControlItemQueriesGrid.Padding = new Padding(0, 0, 0, 0);
            this.layoutControlItemQueriesGrid.Size = new System.Drawing.Size(225, 658);
            this.layoutControlItemQueriesGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemQueriesGrid.TextVisible = false;
            // 
            // layoutControlItemBtnAdd
            // 
            this.layoutControlItemBtnAdd.Control = this.btnAdd;
            this.layoutControlItemBtnAdd.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemBtnAdd.Name = "layoutControlItemBtnAdd";
            this.layoutControlItemBtnAdd.Size = new System.Drawing.Size(49, 32);
            this.layoutControlItemBtnAdd.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemBtnAdd.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(49, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(176, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 714);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(1438, 1);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(239, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 714);
            // 
            // layoutControlItemQueryText
            // 
            this.layoutControlItemQueryText.Control = this.memoEditQueryText;
            this.layoutControlItemQueryText.Location = new System.Drawing.Point(249, 0);
            this.layoutControlItemQueryText.Name = "layoutControlItemQueryText";
            this.layoutControlItemQueryText.Padding = new Padding(1, 10, 44, 12);
            this.layoutControlItemQueryText.Size = new System.Drawing.Size(104, 714);
            this.layoutControlItemQueryText.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemQueryText.TextVisible = false;
            this.layoutControlItemQueryText.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // QueryNodeCollectionEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1438, 768);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 418);
            this.Name = "QueryNodeCollectionEditorForm";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manage Queries";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditQueryText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueryBuilder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueriesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBtnAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemQueryText)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected CYMENEX.XtraGrid.GridControl gridControl;
        protected CYMENEX.XtraGrid.Views.Grid.GridView gridView;
        protected CYMENEX.XtraGrid.Columns.GridColumn gridColumnName;
        protected CYMENEX.XtraEditors.SimpleButton btnAdd;
        protected CYMENEX.XtraEditors.SimpleButton btnOk;
        protected CYMENEX.XtraEditors.SimpleButton btnCancel;
        protected CYMENEX.XtraLayout.LayoutControl layoutControl1;
        protected CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItemQueriesGrid;
        protected CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItemBtnOk;
        protected CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem4;
        protected CYMENEX.XtraLayout.LayoutControlItem layoutControlItemBtnCancel;
        CYMENEX.XtraEditors.LabelControl labelControlBottomSeparator;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItemSeparator;
        QueryBuilderView queryBuilder;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItemQueryBuilder;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroupGrid;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItemBtnAdd;
        CYMENEX.XtraLayout.SplitterItem splitterItem1;
        CYMENEX.XtraGrid.Columns.GridColumn gridColumnDeleteButton;
        CYMENEX.XtraGrid.Columns.GridColumn gridColumnCopyButton;
        CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonCopy;
        CYMENEX.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonDelete;
        CYMENEX.XtraEditors.MemoEdit memoEditQueryText;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItemQueryText;
    }


}
