/*
 * Shows the discovered schema of each MongoDB query as a checkable tree, so the user picks which
 * fields to keep and can give them display names. Initialize takes a map from query name to schema
 * root. The combo box lists the query names, and picking one rebinds the tree to that query's
 * flattened schema. Check changes are copied back into each record's Selected flag, and
 * display-name edits are checked against sibling names. When discovery was limited and a nonzero
 * limit is set, a button row appears; clicking it raises AnalyzeAllDocumentsRequested, and a
 * schema the handler returns replaces that query's entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;
using CYMENEX.XtraTreeList.Nodes;
using CYMENEX.XtraTreeList.Nodes.Operations;
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.Native.ObjectBinding;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Views;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
    /// <summary>
    /// Builds the content controls in code in the parameterized constructor; InitializeComponent
    /// only builds the button row placed in the base class's additional-buttons panel.
    /// </summary>
    public class ChooseMongoDBSchemaPageView : WizardViewBase, IChooseMongoDBSchemaPageView
    {
        /// <summary>
        /// Assigned only by the parameterized constructor, as are the other readonly content
        /// controls, so the parameterless constructor leaves them null.
        /// </summary>
        protected readonly ComboBoxEdit queryNameComboBox;
        protected readonly LayoutControlItem queryNameLayoutItem;
        protected LayoutControl layoutControlContent;
        protected readonly TreeList tree;
        protected LayoutControlItem treeLayoutItem;
        readonly TreeListColumn nameColumn;
        readonly TreeListColumn displayNameColumn;
        readonly TreeListColumn typeColumn;
        /// <summary>
        /// Shown on infoPicture; its text is set in UpdateAnalyzeAllRecordsVisibility from the
        /// current discovery limit.
        /// </summary>
        readonly SuperToolTip superToolTip1 = new SuperToolTip();
        readonly ToolTipItem toolTipItem1 = new ToolTipItem();
        System.ComponentModel.IContainer components;
        protected LayoutControl layoutControlButtons;
        protected SimpleButton buttonAnalyzeAllDocuments;
        protected LayoutControlGroup layoutGroupButtons;
        protected LayoutControlItem layoutItemAnalyzeAllDocumentsButton;
        protected EmptySpaceItem emptySpaceButtons;
        protected PictureEdit infoPicture;
        protected LayoutControlItem layoutControlItemInfoPicture;
        protected ToolTipController toolTipController;

        /// <summary>
        /// The handler is expected to fill args.Schema; leaving it null keeps the current tree and
        /// schema map unchanged.
        /// </summary>
        public event EventHandler<AnalyzeAllDocumentsArgs> AnalyzeAllDocumentsRequested;

        public ChooseMongoDBSchemaPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the designer-built button row exists before
        /// its caption, image and tooltip are set below.
        /// </summary>
        public ChooseMongoDBSchemaPageView(IRepositoryItemsProvider repositoryItemsProvider) : this()
        {
            layoutControlContent = new LayoutControl
            {
                Parent = panelBaseContent,
                Dock = DockStyle.Fill
            };

            queryNameLayoutItem = layoutControlContent.AddItem();
            queryNameLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaQueryNameLayoutItemCaption);

            queryNameComboBox = new ComboBoxEdit
            {
                Name = "queryNameComboBox",
            };
            // Keeps the selection limited to names in the list, so ActiveQueryName always matches
            // a key of QuerySchemas.
            queryNameComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            queryNameComboBox.SelectedValueChanged += OnQueryNameComboBoxOnSelectedValueChanged;
            queryNameLayoutItem.Control = queryNameComboBox;
            queryNameLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 2, 2);

            treeLayoutItem = layoutControlContent.AddItem();
            // Rows link to their parents through the records' Id and ParentId, and each check box
            // is bound to the record's Selected value.
            tree = new TreeList
            {
                Name = "fieldsTree",
                ParentFieldName = "ParentId",
                KeyFieldName = "Id",
                CheckBoxFieldName = "Selected"
            };
            tree.OptionsView.ShowCheckBoxes = true;
            tree.OptionsView.ShowIndicator = false;
            // Checking a parent also changes its children's check states; tree_AfterCheckNode
            // copies those states back into the records.
            tree.OptionsBehavior.AllowRecursiveNodeChecking = true;
            tree.OptionsCustomization.AllowColumnMoving = false;

            tree.AfterCheckNode += tree_AfterCheckNode;
            tree.CustomColumnDisplayText += TreeOnCustomColumnDisplayText;
            tree.ShowingEditor += TreeOnShowingEditor;
            tree.ValidatingEditor += TreeOnValidatingEditor;
            tree.NodeCellStyle += TreeOnNodeCellStyle;

            nameColumn = new TreeListColumn
            {
                Visible = true,
                VisibleIndex = 1,
                FieldName = "Name",
                Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaTreeNameColumnCaption)
            };
            tree.Columns.Add(nameColumn);

            displayNameColumn = new TreeListColumn
            {
                Visible = true,
                VisibleIndex = 2,
                FieldName = "DisplayName",
                Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaTreeDisplayNameColumnCaption)
            };
            tree.Columns.Add(displayNameColumn);

            typeColumn = new TreeListColumn
            {
                Visible = true,
                VisibleIndex = 3,
                FieldName = "Type",
                Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaTreeTypeColumnCaption)
            };
            // The type is shown but not editable, and the name column is blocked in
            // TreeOnShowingEditor, so only the display name can be edited.
            typeColumn.OptionsColumn.AllowEdit = false;
            // The provider must not be null; the returned string editor gets its display text
            // replaced by ColumnEditOnCustomDisplayText.
            RepositoryItem repositoryItem = repositoryItemsProvider.GetRepositoryItem(typeof(string));
            repositoryItem.CustomDisplayText += ColumnEditOnCustomDisplayText;
            tree.RepositoryItems.Add(repositoryItem);
            typeColumn.ColumnEdit = repositoryItem;
            tree.Columns.Add(typeColumn);

            treeLayoutItem.Control = tree;
            treeLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 4, 0);

            buttonAnalyzeAllDocuments.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaAnalyzeAllDocumentsButtonCaption);
            infoPicture.ToolTipController = toolTipController;
            infoPicture.SvgImage = ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.DataAccess.UI.Images.MessageBlue.svg", GetType().Assembly);
            superToolTip1.MaxWidth = 450;
            superToolTip1.Padding = new System.Windows.Forms.Padding(14);
            infoPicture.SuperTip = superToolTip1;
            infoPicture.SuperTip.Items.Add(toolTipItem1);
            // The maximum delay keeps the tooltip open until the pointer leaves the icon.
            toolTipController.AutoPopDelay = Int32.MaxValue;
        }

        /// <summary>
        /// querySchemas needs at least one entry: when empty, FirstOrDefault yields a null Value
        /// and GetFlatModel throws.
        /// </summary>
        public void Initialize(Dictionary<string, MongoDBSchemaNode> querySchemas, int schemaDiscoveryMaxItemCount)
        {
            // Must be set before SelectedIndex changes, because the selection handler looks up
            // QuerySchemas by the active name.
            QuerySchemas = querySchemas;
#pragma warning disable CS0618
            queryNameComboBox.Properties.Items.Clear();
            queryNameComboBox.Properties.Items.AddRange(querySchemas.Keys);
#pragma warning restore CS0618
            queryNameComboBox.SelectedIndex = 0;
            // The first pair matches index 0 in the combo box, since the items were added from the
            // same dictionary's Keys in enumeration order.
            MongoDBSchemaNode selectedModel = querySchemas.FirstOrDefault().Value;
            SetTreeDataSource(selectedModel.GetFlatModel());
            SchemaDiscoveryMaxItemCount = schemaDiscoveryMaxItemCount;
            // Run again because SetTreeDataSource computed visibility before the new limit was
            // stored.
            UpdateAnalyzeAllRecordsVisibility();
        }

        void OnQueryNameComboBoxOnSelectedValueChanged(object sender, EventArgs args)
        {
            UpdateTree();
            UpdateAnalyzeAllRecordsVisibility();
        }

        /// <summary>
        /// For example, with DiscoveryLimitApplied true and a limit of 100, the row is shown and
        /// the tooltip is formatted with 100; with a limit of 0 the row is hidden whatever the
        /// flag.
        /// </summary>
        void UpdateAnalyzeAllRecordsVisibility()
        {
            LayoutVisibility visibility =
                QuerySchemas[ActiveQueryName].DiscoveryLimitApplied && SchemaDiscoveryMaxItemCount != 0
                    ? LayoutVisibility.Always
                    : LayoutVisibility.Never;
            toolTipItem1.Text = String.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBAnalyzeAllDocumentsTooltipText),
                SchemaDiscoveryMaxItemCount);
            layoutGroupButtons.Visibility = visibility;
        }

        /// <summary>
        /// Only display-name edits are checked; the other columns pass unchanged.
        /// </summary>
        protected virtual void TreeOnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (tree.FocusedColumn == displayNameColumn)
            {
                string newName = e.Value == null ? null : e.Value.ToString();
                // Clearing the name is allowed and stores null, which makes the tree fall back to
                // showing Name.
                if (string.IsNullOrEmpty(newName))
                {
                    e.Value = null;
                    e.Valid = true;
                    return;
                }

                // Top-level nodes have no Parent, so their new names are not compared with
                // anything.
                if (FocusedNode.Parent != null)
                {
                    // Uses ordinal string equality on ActualName of every other child, so renaming
                    // sibling "b" to "a" fails when "a" exists, while "A" passes.
                    e.Valid = FocusedNode.Parent.Children.Except(new[] { FocusedNode })
                        .Cast<MongoDBSchemaNode>()
                        .All(ci => ci.ActualName != newName);
                }

                if (!e.Valid)
                {
                    e.ErrorText = String.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBDataModelBrowserNameChangeError), newName);
                }
            }
        }

        /// <summary>
        /// Cancelling here keeps the Name column read-only while the display name stays editable.
        /// </summary>
        void TreeOnShowingEditor(object sender, CancelEventArgs args)
        {
            if(tree.FocusedColumn == nameColumn)
                args.Cancel = true;
        }

        /// <summary>
        /// Takes the text from the focused node; with no focused node the editor's own text is
        /// kept.
        /// </summary>
        protected virtual void ColumnEditOnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            MongoDBSchemaNode node = FocusedNode;
            if (node != null)
                e.DisplayText = GetTypeDisplayText(node);
        }

        /// <summary>
        /// Scalars show the short name of their type, for example a string field shows the short
        /// form of its type name; other node kinds show the name of their MongoDBNodeType value.
        /// </summary>
        protected virtual string GetTypeDisplayText(MongoDBSchemaNode node)
        {
            return node.NodeType == MongoDBNodeType.Scalar ? TypeNamesHelper.ShortName(node.Type) : node.NodeType.ToString();
        }

        /// <summary>
        /// Sets the type text per row, since the data record is looked up from the row being drawn.
        /// </summary>
        void TreeOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            MongoDBSchemaNode node = (MongoDBSchemaNode)tree.GetDataRecordByNode(e.Node);
            if(node == null)
                return;
            if (e.Column == typeColumn)
            {
                e.DisplayText = GetTypeDisplayText(node);
            }

            // A node with DisplayName null or "" shows its Name, so the cell is never blank;
            // TreeOnNodeCellStyle greys such cells.
            if (e.Column == displayNameColumn)
            {
                if (String.IsNullOrEmpty(node.DisplayName))
                    e.DisplayText = node.Name;
            }
        }

        void TreeOnNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            MongoDBSchemaNode node = (MongoDBSchemaNode)tree.GetDataRecordByNode(e.Node);
            if (node == null)
                return;
            // Grey text on the window color marks a display name that is only the fallback to
            // Name.
            if (e.Column == displayNameColumn && String.IsNullOrEmpty(node.DisplayName))
            {
                e.Appearance.ForeColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.GrayText);
                e.Appearance.BackColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Window);
            }
        }

        void UpdateTree()
        {
            SetTreeDataSource(QuerySchemas[ActiveQueryName].GetFlatModel());
        }

        /// <summary>
        /// The first element of the flat model is left out, so it never appears as a row; the rest
        /// are bound and fully expanded.
        /// </summary>
        void SetTreeDataSource(MongoDBSchemaNode[] schema)
        {
            BindingList<MongoDBSchemaNode> result = new BindingList<MongoDBSchemaNode>(schema.Skip(1).ToArray());
            tree.DataSource = result;
            tree.ExpandAll();
            UpdateAnalyzeAllRecordsVisibility();
        }

        /// <summary>
        /// Stores the clicked node's state, then walks its child nodes so states changed by
        /// recursive checking reach their records too.
        /// </summary>
        void tree_AfterCheckNode(object sender, NodeEventArgs e)
        {
            MongoDBSchemaNode node = (MongoDBSchemaNode)e.Node.TreeList.GetDataRecordByNode(e.Node);
            node.Selected = e.Node.Checked;

            // Walks the nodes under the clicked one, running SetBoundFieldTreeListOperation on
            // each.
            e.Node.TreeList.NodesIterator.DoLocalOperation(new SetBoundFieldTreeListOperation(), e.Node.Nodes);
        }

        /// <summary>
        /// Does nothing without a subscriber; the args carry the active query name and the current
        /// discovery limit.
        /// </summary>
        void buttonAnalyzeAllDocuments_Click(object sender, EventArgs e)
        {
            if (AnalyzeAllDocumentsRequested != null)
            {
                AnalyzeAllDocumentsArgs args =
                    new AnalyzeAllDocumentsArgs(ActiveQueryName, SchemaDiscoveryMaxItemCount);
                AnalyzeAllDocumentsRequested(this, args);
                if (args.Schema == null)
                    return;
                // Kept in the map, so switching to another query and back shows the new schema
                // rather than the limited one.
                QuerySchemas[ActiveQueryName] = args.Schema;
                SetTreeDataSource(args.Schema.GetFlatModel());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            layoutControlButtons = new LayoutControl();
            infoPicture = new PictureEdit();
            buttonAnalyzeAllDocuments = new SimpleButton();
            layoutGroupButtons = new LayoutControlGroup();
            layoutItemAnalyzeAllDocumentsButton = new LayoutControlItem();
            emptySpaceButtons = new EmptySpaceItem();
            layoutControlItemInfoPicture = new LayoutControlItem();
            toolTipController = new ToolTipController(components);
            ((System.ComponentModel.ISupportInitialize)layoutControlBase).BeginInit();
            layoutControlBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutGroupBase).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemFinishButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemNextButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemHeaderLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemSeparatorTop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemPreviousButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelBaseContent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemBaseContentPanel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemAdditionalButtons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelAdditionalButtons).BeginInit();
            panelAdditionalButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlButtons).BeginInit();
            layoutControlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)infoPicture.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutGroupButtons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemAnalyzeAllDocumentsButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceButtons).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemInfoPicture).BeginInit();
            SuspendLayout();
            // 
            // layoutControlBase
            // 
            layoutControlBase.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(864, 200, 749, 738);
            layoutControlBase.Controls.SetChildIndex(buttonFinish, 0);
            layoutControlBase.Controls.SetChildIndex(buttonNext, 0);
            layoutControlBase.Controls.SetChildIndex(buttonPrevious, 0);
            layoutControlBase.Controls.SetChildIndex(panelBaseContent, 0);
            layoutControlBase.Controls.SetChildIndex(labelHeader, 0);
            layoutControlBase.Controls.SetChildIndex(separatorTop, 0);
            layoutControlBase.Controls.SetChildIndex(panelAdditionalButtons, 0);
            // 
            // panelAdditionalButtons
            // 
            panelAdditionalButtons.Controls.Add(layoutControlButtons);
            // 
            // layoutControlButtons
            // 
            layoutControlButtons.AllowCustomization = false;
            layoutControlButtons.Controls.Add(infoPicture);
            layoutControlButtons.Controls.Add(buttonAnalyzeAllDocuments);
            layoutControlButtons.Dock = DockStyle.Fill;
            layoutControlButtons.Location = new Point(0, 0);
            layoutControlButtons.Margin = new System.Windows.Forms.Padding(0);
            layoutControlButtons.Name = "layoutControlButtons";
            layoutControlButtons.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1185, 241, 735, 782);
            layoutControlButtons.Root = layoutGroupButtons;
            layoutControlButtons.Size = new Size(594, 26);
            layoutControlButtons.TabIndex = 1;
            // 
            // infoPicture
            // 
            infoPicture.Location = new Point(161, 2);
            infoPicture.Margin = new System.Windows.Forms.Padding(0);
            infoPicture.Name = "infoPicture";
            infoPicture.Properties.AllowFocused = false;
            infoPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoPicture.Properties.Appearance.Options.UseBackColor = true;
            infoPicture.Properties.BorderStyle = BorderStyles.NoBorder;
            infoPicture.Properties.SizeMode = PictureSizeMode.Squeeze;
            infoPicture.Size = new Size(22, 22);
            infoPicture.StyleController = layoutControlButtons;
            infoPicture.TabIndex = 6;
            // 
            // buttonAnalyzeAllDocuments
            // 
            buttonAnalyzeAllDocuments.Location = new Point(12, 2);
            buttonAnalyzeAllDocuments.Name = "buttonAnalyzeAllDocuments";
            buttonAnalyzeAllDocuments.Size = new Size(144, 22);
            buttonAnalyzeAllDocuments.StyleController = layoutControlButtons;
            buttonAnalyzeAllDocuments.TabIndex = 4;
            buttonAnalyzeAllDocuments.Text = "&Analyze all documents";
            buttonAnalyzeAllDocuments.Click += buttonAnalyzeAllDocuments_Click;
            // 
            // layoutGroupButtons
            // 
            layoutGroupButtons.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            layoutGroupButtons.GroupBordersVisible = false;
            layoutGroupButtons.Items.AddRange(new BaseLayoutItem[] { layoutItemAnalyzeAllDocumentsButton, emptySpaceButtons, layoutControlItemInfoPicture });
            layoutGroupButtons.Name = "Root";
            layoutGroupButtons.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutGroupButtons.Size = new Size(594, 26);
            layoutGroupButtons.TextVisible = false;
            // 
            // layoutItemAnalyzeAllDocumentsButton
            // 
            layoutItemAnalyzeAllDocumentsButton.Control = buttonAnalyzeAllDocuments;
            layoutItemAnalyzeAllDocumentsButton.Location = new Point(0, 0);
            layoutItemAnalyzeAllDocumentsButton.Name = "layoutItemAnalyzeAllDocumentsButton";
            layoutItemAnalyzeAllDocumentsButton.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 3, 2, 2);
            layoutItemAnalyzeAllDocumentsButton.Size = new Size(159, 26);
            layoutItemAnalyzeAllDocumentsButton.TextSize = new Size(0, 0);
            layoutItemAnalyzeAllDocumentsButton.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            emptySpaceButtons.AllowHotTrack = false;
            emptySpaceButtons.Location = new Point(185, 0);
            emptySpaceButtons.Name = "emptySpaceButtons";
            emptySpaceButtons.Size = new Size(409, 26);
            emptySpaceButtons.TextSize = new Size(0, 0);
            // 
            // layoutControlItemInfoPicture
            // 
            layoutControlItemInfoPicture.Control = infoPicture;
            layoutControlItemInfoPicture.Location = new Point(159, 0);
            layoutControlItemInfoPicture.Name = "layoutControlItemInfoPicture";
            layoutControlItemInfoPicture.Size = new Size(26, 26);
            layoutControlItemInfoPicture.TextSize = new Size(0, 0);
            layoutControlItemInfoPicture.TextVisible = false;
            // 
            // toolTipController
            // 
            toolTipController.ToolTipLocation = ToolTipLocation.TopRight;
            toolTipController.ToolTipType = ToolTipType.SuperTip;
            // 
            // ChooseMongoDBSchemaPageView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            Name = "ChooseMongoDBSchemaPageView";
            ((System.ComponentModel.ISupportInitialize)layoutControlBase).EndInit();
            layoutControlBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutGroupBase).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemFinishButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemNextButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemHeaderLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemSeparatorTop).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemPreviousButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelBaseContent).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemBaseContentPanel).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemAdditionalButtons).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelAdditionalButtons).EndInit();
            panelAdditionalButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlButtons).EndInit();
            layoutControlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)infoPicture.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutGroupButtons).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemAnalyzeAllDocumentsButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceButtons).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemInfoPicture).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Properties
        /// <summary>
        /// Reads the combo box value, which is null until an item is selected.
        /// </summary>
        public string ActiveQueryName
        {
            get { return (string)queryNameComboBox.EditValue; }
            private set { queryNameComboBox.EditValue = value; }
        }
        public override string HeaderDescription
        {
            get { return DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBChooseSchemaPageDescription); }
        }

        /// <summary>
        /// The data record behind the focused tree row, or null when there is none.
        /// </summary>
        MongoDBSchemaNode FocusedNode
        {
            get { return (MongoDBSchemaNode)tree.GetDataRecordByNode(tree.FocusedNode); }
        }
        /// <summary>
        /// Zero hides the analyze-all row in UpdateAnalyzeAllRecordsVisibility.
        /// </summary>
        int SchemaDiscoveryMaxItemCount { get; set; }
        public Dictionary<string, MongoDBSchemaNode> QuerySchemas { get; set; }
        #endregion

        /// <summary>
        /// Maps a record's nullable Selected onto the node check box: true is Checked, false is
        /// Unchecked, null is Indeterminate.
        /// </summary>
        class InitialStateTreeListOperation : TreeListOperation
        {
            public override void Execute(TreeListNode node)
            {
                MongoDBSchemaNode item = (MongoDBSchemaNode)node.TreeList.GetDataRecordByNode(node);
                if (item != null)
                    node.CheckState = item.Selected.HasValue ? (item.Selected.Value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// The reverse of InitialStateTreeListOperation: writes a node's check state into its
        /// record, with Indeterminate stored as null.
        /// </summary>
        class SetBoundFieldTreeListOperation : TreeListOperation
        {
            public override void Execute(TreeListNode node)
            {
                MongoDBSchemaNode item = (MongoDBSchemaNode)node.TreeList.GetDataRecordByNode(node);
                switch (node.CheckState)
                {
                    case CheckState.Checked:
                        item.Selected = true;
                        break;
                    case CheckState.Unchecked:
                        item.Selected = false;
                        break;
                    case CheckState.Indeterminate:
                        item.Selected = null;
                        break;
                }
            }
        }

    }
}
