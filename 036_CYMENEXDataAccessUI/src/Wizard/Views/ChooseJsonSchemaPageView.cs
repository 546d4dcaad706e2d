/*
 * Shows a discovered JSON schema as a checkable tree of fields on a wizard page. The user picks
 * which element is the root, renames fields, chooses which fields to keep, and can ask for every
 * record to be analyzed. Initialize stores the full schema, fills the root combo box and builds
 * the tree. Each root choice calls UpdateTree, which binds the flattened subtree under that
 * element to the tree. Check changes are written back into the bound JsonSchemaNode records. A
 * successful full analysis replaces the schema and rebuilds the tree. Only the constructor that
 * takes a provider creates the tree, combo box and columns; the parameterless one leaves them
 * null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.Native.ObjectBinding;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Views;
using CYMENEX.DevUtils;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.UI;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;
using CYMENEX.XtraTreeList.Nodes.Operations;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
    public class ChooseJsonSchemaPageView : WizardViewBase, IChooseJsonSchemaPageView
    {
        protected LayoutControl layoutControlContent;
        protected LayoutControlItem treeLayoutItem;
        protected readonly LayoutControlItem rootElementLayoutItem;

        protected readonly TreeList tree;
        protected readonly  ComboBoxEdit rootComboBox;
        /// <summary>
        /// Full schema from Initialize or from the last full analysis; UpdateTree searches it for
        /// the node named by RootElement.
        /// </summary>
        private JsonSchemaNode root;
        private readonly TreeListColumn nameColumn;
        private readonly TreeListColumn displayNameColumn;
        private readonly TreeListColumn typeColumn;
        private System.ComponentModel.IContainer components;
        protected LayoutControl layoutControlButtons;
        protected SimpleButton buttonAnalyzeAllRecords;
        protected LayoutControlGroup layoutGroupButtons;
        protected LayoutControlItem layoutItemAnalyzeAllDocumentsButton;
        protected EmptySpaceItem emptySpaceButtons;
        protected PictureEdit infoPicture;
        protected LayoutControlItem layoutControlItemInfoPicture;
        protected ToolTipController toolTipController;
        /// <summary>
        /// Tooltip on the info picture; Initialize sets its text from the discovery item limit.
        /// </summary>
        private readonly SuperToolTip superToolTip1 = new SuperToolTip();
        private readonly ToolTipItem toolTipItem1 = new ToolTipItem();

        /// <summary>
        /// A handler may set Schema on the args to supply a new schema; if it stays null, the page
        /// does not change.
        /// </summary>
        public event EventHandler<AnalyzeAllRecordsArgs> AnalyzeAllRecordsRequested;

        public ChooseJsonSchemaPageView()
        {
            InitializeComponent();
        }
        
        public ChooseJsonSchemaPageView(IRepositoryItemsProvider repositoryItemsProvider) : this()
        {
            layoutControlContent = new LayoutControl {Parent = panelBaseContent, Dock = DockStyle.Fill};

            rootElementLayoutItem = layoutControlContent.AddItem();
            rootElementLayoutItem.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_RootElementLabel);
            rootComboBox = new ComboBoxEdit { Name = "rootComboBox" };
            // With the text editor disabled, the root can only be one of the listed roots, and
            // each change rebuilds the tree.
            rootComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            rootComboBox.SelectedValueChanged += (sender, args) => UpdateTree();
            rootElementLayoutItem.Control = rootComboBox;
            rootElementLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 2, 2);

            treeLayoutItem = layoutControlContent.AddItem();
            // The tree builds its hierarchy from the flat node list by matching each ParentId to
            // an Id, and binds its checkboxes to Selected.
            tree = new TreeList {ParentFieldName = "ParentId", KeyFieldName = "Id", CheckBoxFieldName = "Selected"};
            tree.Name = "fieldsTree";
            tree.OptionsView.ShowCheckBoxes = true;
            tree.OptionsView.ShowIndicator = false;
            // A check on one node can change the check states of related nodes, so
            // tree_AfterCheckNode also copies the child nodes' states into their records.
            tree.OptionsBehavior.AllowRecursiveNodeChecking = true;
            tree.OptionsCustomization.AllowColumnMoving = false;
            tree.AfterCheckNode += tree_AfterCheckNode;
            tree.CustomColumnDisplayText += TreeOnCustomColumnDisplayText;
            tree.ShowingEditor += TreeOnShowingEditor;
            tree.ValidatingEditor += TreeOnValidatingEditor;
            tree.NodeCellStyle += TreeOnNodeCellStyle;

            nameColumn =
                new TreeListColumn {
                    Visible = true,
                    VisibleIndex = 1,
                    FieldName = "Name",
                    Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_Field_Name)
                };
            tree.Columns.Add(nameColumn);

            displayNameColumn = new TreeListColumn {
                Visible = true,
                VisibleIndex = 2,
                FieldName = "DisplayName",
                Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_Field_DisplayName)
            };
            tree.Columns.Add(displayNameColumn);

            typeColumn = new TreeListColumn{Visible = true, VisibleIndex = 3, FieldName = "Type", Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_Field_Type)};
            // Type is derived from the schema and can only be read.
            typeColumn.OptionsColumn.AllowEdit = false;

            // The provider's editor for strings shows the type cell, and its CustomDisplayText
            // hook swaps the raw value for the type display text.
            RepositoryItem repositoryItem = repositoryItemsProvider.GetRepositoryItem(typeof(string));

            repositoryItem.CustomDisplayText += ColumnEditOnCustomDisplayText;
            tree.RepositoryItems.Add(repositoryItem);

            typeColumn.ColumnEdit = repositoryItem;
            tree.Columns.Add(typeColumn);

            treeLayoutItem.Control = tree;
            treeLayoutItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(0,0,4,0);

            buttonAnalyzeAllRecords.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_AnalyzeAllDataButton);
            infoPicture.ToolTipController = toolTipController;
            infoPicture.SvgImage = ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.DataAccess.UI.Images.MessageBlue.svg", GetType().Assembly);
            superToolTip1.MaxWidth = 450;
            superToolTip1.Padding = new System.Windows.Forms.Padding(14, 14, 14, 14);
            infoPicture.SuperTip = superToolTip1;
            infoPicture.SuperTip.Items.Add(toolTipItem1);
            // The largest delay keeps the tooltip open for as long as the pointer stays on the
            // picture.
            toolTipController.AutoPopDelay = int.MaxValue;
        }

        /// <summary>
        /// Checks only the display name column. An empty or null value is stored as null, so the
        /// cell falls back to Name. Any other value must differ from the ActualName of every
        /// sibling. For example, "id" is rejected when a sibling's ActualName is "id", and the
        /// error text is the localized format filled with "id". Nodes with no Parent skip the
        /// sibling check, so e.Valid keeps the value it came in with.
        /// </summary>
        protected virtual void TreeOnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (tree.FocusedColumn == displayNameColumn)
            {
                string newName = e.Value == null ? null : e.Value.ToString();

                if (string.IsNullOrEmpty(newName))
                {
                    e.Value = null;
                    e.Valid = true;
                    return;
                }

                if (FocusedNode.Parent != null)
                    e.Valid = FocusedNode.Parent.Children.Except(new[] {FocusedNode}).Cast<JsonSchemaNode>().All(ci => ci.ActualName != newName);

                if (!e.Valid)
                    e.ErrorText = string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_Field_DisplayName_ErrorMessageFormatString), newName);
            }
        }

        /// <summary>
        /// Blocks editing for nodes whose ParentId is negative and for the Name column; the type
        /// column is already read-only.
        /// </summary>
        void TreeOnShowingEditor(object sender, System.ComponentModel.CancelEventArgs args)
        {
            if (FocusedNode.ParentId < 0)
                args.Cancel = true;
            if (tree.FocusedColumn == nameColumn)
                args.Cancel = true;
        }

        /// <summary>
        /// Uses the focused node's record, because this hook belongs to the editor and not to a
        /// particular row.
        /// </summary>
        protected virtual void ColumnEditOnCustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            var node = FocusedNode;
            if (node != null)
                e.DisplayText = GetTypeDisplayText(node);
        }

        /// <summary>
        /// Runs for each drawn cell. Type cells show GetTypeDisplayText, and a display name cell
        /// with no DisplayName shows the node's Name instead.
        /// </summary>
        void TreeOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var node = (JsonSchemaNode)tree.GetDataRecordByNode(e.Node);
            if (node == null)
                return;
            if (e.Column == typeColumn)
                e.DisplayText = GetTypeDisplayText(node);
            if (e.Column == displayNameColumn && string.IsNullOrEmpty(node.DisplayName))
                e.DisplayText = node.Name;
        }

        /// <summary>
        /// The Name shown in place of a missing display name is drawn in gray on the window color,
        /// so it reads as a default and not as a chosen name.
        /// </summary>
        void TreeOnNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var node = (JsonSchemaNode)tree.GetDataRecordByNode(e.Node);
            if (node == null)
                return;
            if (e.Column == displayNameColumn && string.IsNullOrEmpty(node.DisplayName)) 
            {
                e.Appearance.ForeColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.GrayText);
                e.Appearance.BackColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Window);
            }
        }

        /// <summary>
        /// Property nodes show the short name of their type. Every other node shows its JSON node
        /// type.
        /// </summary>
        protected virtual string GetTypeDisplayText(JsonSchemaNode node)
        {
            return (node.NodeType == JsonNodeType.Property) ? TypeNamesHelper.ShortName(node.Type) : node.NodeType.ToString();
        }

        private void UpdateTree()
        {
            // An empty or null RootElement shows the whole schema. Otherwise the first node whose
            // full name equals RootElement becomes the tree's root, and First throws if no node
            // matches.
            JsonSchemaNode focusRoot = string.IsNullOrEmpty(RootElement) ? root : root.GetFlatModel().First(node => node.GetFullName() == RootElement);
            SetTreeDataSource(focusRoot.GetFlatModel());
        }

        public void Initialize(JsonSchemaNode schema, string rootElement, string[] roots, int schemaDiscoveryMaxItemCount, bool maxItemCountApplied)
        {
            // Root is assigned before RootElement, so an UpdateTree raised by the combo box change
            // already has a schema to search.
            root = schema;
            RootElement = rootElement;
            // Schema holds the whole flattened schema, not only the subtree shown in the tree.
            Schema = schema.GetFlatModel();
            rootComboBox.Properties.Items.Clear();
            rootComboBox.Properties.Items.AddRange(roots);
            UpdateTree();

            toolTipItem1.Text = string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_AnalyzeAllDataButton_ToolTip), schemaDiscoveryMaxItemCount);
            // The analyze button group appears only when discovery stopped at a nonzero item
            // limit.
            layoutGroupButtons.Visibility = (maxItemCountApplied && schemaDiscoveryMaxItemCount != 0) ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        private void SetTreeDataSource(JsonSchemaNode[] schema)
        {
            // Wraps the flat node array so the tree can bind to it; ExpandAll then opens every
            // level.
            var bindingList = new System.ComponentModel.BindingList<JsonSchemaNode>(schema);

            tree.DataSource = bindingList;
            tree.ExpandAll();
        }

        public JsonSchemaNode[] Schema { get; private set; }

        public string RootElement
        {
            // The combo box's current value; null or empty means the whole schema is shown.
            get { return (string)rootComboBox.EditValue; }
            private set { rootComboBox.EditValue = value; }
        }

        /// <summary>
        /// Stores the clicked node's check state in its record, then runs
        /// SetBoundFieldTreeListOperation over its child nodes so their records match the tree.
        /// Parent records are not updated here.
        /// </summary>
        void tree_AfterCheckNode(object sender, NodeEventArgs e)
        {
            ((JsonSchemaNode)e.Node.TreeList.GetDataRecordByNode(e.Node)).Selected = e.Node.Checked;
            e.Node.TreeList.NodesIterator.DoLocalOperation(new SetBoundFieldTreeListOperation(), e.Node.Nodes);
        }

        JsonSchemaNode FocusedNode
        {
            get { return (JsonSchemaNode)tree.GetDataRecordByNode(tree.FocusedNode); }
        }

        private class InitialStateTreeListOperation : TreeListOperation
        {
            public override void Execute(XtraTreeList.Nodes.TreeListNode node)
            {
                var nodeRecord = (JsonSchemaNode)node.TreeList.GetDataRecordByNode(node);
                if (nodeRecord != null)
                    node.CheckState = nodeRecord.Selected.HasValue ? (nodeRecord.Selected.Value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// Converts a node's check state into its record's Selected value: Checked gives true,
        /// Unchecked gives false, and Indeterminate gives null.
        /// </summary>
        private class SetBoundFieldTreeListOperation : TreeListOperation
        {
            public override void Execute(XtraTreeList.Nodes.TreeListNode node)
            {
                JsonSchemaNode nodeRecord = (JsonSchemaNode)node.TreeList.GetDataRecordByNode(node);

                switch (node.CheckState)
                {
                    case CheckState.Checked:
                        nodeRecord.Selected = true;
                        break;
                    case CheckState.Unchecked:
                        nodeRecord.Selected = false;
                        break;
                    case CheckState.Indeterminate:
                        nodeRecord.Selected = null;
                        break;
                    default:
                        break;
                }
            }
        }



        public override string HeaderDescription
        {
            get { return DataAccessUILocalizer.GetString(DataAccessUIStringId.ChooseJsonSchemaPage_RootElementCaption); }
        }

        /// <summary>
        /// Does nothing when no handler is attached or when the handler supplies no schema.
        /// Otherwise it replaces root and Schema, rebuilds the tree for the current root element
        /// and hides the button group, because the new schema already covers all records.
        /// </summary>
        private void buttonAnalyzeAllRecords_Click(object sender, EventArgs e)
        {
            if (AnalyzeAllRecordsRequested == null)
                return;

            var args = new AnalyzeAllRecordsArgs();
            AnalyzeAllRecordsRequested(this, args);
            
            if (args.Schema == null)
                return;

            root = args.Schema;
            Schema = args.Schema.GetFlatModel();
            UpdateTree();

            layoutGroupButtons.Visibility = LayoutVisibility.Never;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.layoutControlButtons = new CYMENEX.XtraLayout.LayoutControl();
            this.infoPicture = new CYMENEX.XtraEditors.PictureEdit();
            this.buttonAnalyzeAllRecords = new CYMENEX.XtraEditors.SimpleButton();
            this.layoutGroupButtons = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutItemAnalyzeAllDocumentsButton = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceButtons = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.layoutControlItemInfoPicture = new CYMENEX.XtraLayout.LayoutControlItem();
            this.toolTipController = new CYMENEX.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlBase)).BeginInit();
            this.layoutControlBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFinishButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHeaderLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSeparatorTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPreviousButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBaseContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBaseContentPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAdditionalButtons)).BeginInit();
            this.panelAdditionalButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlButtons)).BeginInit();
            this.layoutControlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnalyzeAllDocumentsButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInfoPicture)).BeginInit();
            this.SuspendLayout();
            this.layoutControlBase.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(864, 200, 749, 738);
            this.layoutControlBase.Controls.SetChildIndex(this.buttonFinish, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.buttonNext, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.buttonPrevious, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.panelBaseContent, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.labelHeader, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.separatorTop, 0);
            this.layoutControlBase.Controls.SetChildIndex(this.panelAdditionalButtons, 0);
            // 
            // panelAdditionalButtons
            // 
            this.panelAdditionalButtons.Controls.Add(this.layoutControlButtons);
            // 
            // layoutControlButtons
            // 
            this.layoutControlButtons.AllowCustomization = false;
            this.layoutControlButtons.Controls.Add(this.infoPicture);
            this.layoutControlButtons.Controls.Add(this.buttonAnalyzeAllRecords);
            this.layoutControlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlButtons.Location = new System.Drawing.Point(0, 0);
            this.layoutControlButtons.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControlButtons.Name = "layoutControlButtons";
            this.layoutControlButtons.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(638, 195, 735, 782);
            this.layoutControlButtons.Root = this.layoutGroupButtons;
            this.layoutControlButtons.Size = new System.Drawing.Size(594, 26);
            this.layoutControlButtons.TabIndex = 2;
            // 
            // infoPicture
            // 
            this.infoPicture.Location = new System.Drawing.Point(161, 2);
            this.infoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.infoPicture.Name = "infoPicture";
            this.infoPicture.Properties.AllowFocused = false;
            this.infoPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoPicture.Properties.Appearance.Options.UseBackColor = true;
            this.infoPicture.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.infoPicture.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.infoPicture.Size = new System.Drawing.Size(22, 22);
            this.infoPicture.StyleController = this.layoutControlButtons;
            this.infoPicture.TabIndex = 5;
            // 
            // buttonAnalyzeAllRecords
            // 
            this.buttonAnalyzeAllRecords.Location = new System.Drawing.Point(12, 2);
            this.buttonAnalyzeAllRecords.Name = "buttonAnalyzeAllRecords";
            this.buttonAnalyzeAllRecords.Size = new System.Drawing.Size(144, 22);
            this.buttonAnalyzeAllRecords.StyleController = this.layoutControlButtons;
            this.buttonAnalyzeAllRecords.TabIndex = 4;
            this.buttonAnalyzeAllRecords.Text = "&Analyze all records";
            this.buttonAnalyzeAllRecords.Click += new System.EventHandler(this.buttonAnalyzeAllRecords_Click);
            // 
            // layoutGroupButtons
            // 
            this.layoutGroupButtons.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.layoutGroupButtons.GroupBordersVisible = false;
            this.layoutGroupButtons.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutItemAnalyzeAllDocumentsButton,
            this.emptySpaceButtons,
            this.layoutControlItemInfoPicture});
            this.layoutGroupButtons.Name = "Root";
            this.layoutGroupButtons.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupButtons.Size = new System.Drawing.Size(594, 26);
            this.layoutGroupButtons.TextVisible = false;
            // 
            // layoutItemAnalyzeAllDocumentsButton
            // 
            this.layoutItemAnalyzeAllDocumentsButton.Control = this.buttonAnalyzeAllRecords;
            this.layoutItemAnalyzeAllDocumentsButton.Location = new System.Drawing.Point(0, 0);
            this.layoutItemAnalyzeAllDocumentsButton.Name = "layoutItemAnalyzeAllDocumentsButton";
            this.layoutItemAnalyzeAllDocumentsButton.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 3, 2, 2);
            this.layoutItemAnalyzeAllDocumentsButton.Size = new System.Drawing.Size(159, 26);
            this.layoutItemAnalyzeAllDocumentsButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAnalyzeAllDocumentsButton.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            this.emptySpaceButtons.AllowHotTrack = false;
            this.emptySpaceButtons.Location = new System.Drawing.Point(185, 0);
            this.emptySpaceButtons.Name = "emptySpaceButtons";
            this.emptySpaceButtons.Size = new System.Drawing.Size(409, 26);
            this.emptySpaceButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemInfoPicture
            // 
            this.layoutControlItemInfoPicture.Control = this.infoPicture;
            this.layoutControlItemInfoPicture.Location = new System.Drawing.Point(159, 0);
            this.layoutControlItemInfoPicture.Name = "layoutControlItemInfoPicture";
            this.layoutControlItemInfoPicture.Size = new System.Drawing.Size(26, 26);
            this.layoutControlItemInfoPicture.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemInfoPicture.TextVisible = false;
            // 
            // toolTipController
            // 
            this.toolTipController.ToolTipLocation = CYMENEX.Utils.ToolTipLocation.RightCenter;
            this.toolTipController.ToolTipType = CYMENEX.Utils.ToolTipType.SuperTip;
            // 
            // ChooseJsonSchemaPageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ChooseJsonSchemaPageView";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlBase)).EndInit();
            this.layoutControlBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFinishButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemHeaderLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSeparatorTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPreviousButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBaseContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBaseContentPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAdditionalButtons)).EndInit();
            this.panelAdditionalButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlButtons)).EndInit();
            this.layoutControlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAnalyzeAllDocumentsButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemInfoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// components owns the tooltip controller created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
