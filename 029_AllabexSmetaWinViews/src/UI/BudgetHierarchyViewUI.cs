/*
 * Shows the budget hierarchy from the model's outcome tree in an Infragistics tree control. Draw
 * configures the control and builds the tree before the base draw runs. RefreshViewAsync rebuilds
 * the tree and then defers to the base refresh. Both go through BuildUltraTree, which clears the
 * control, copies the domain tree recursively with siblings ordered by Order, and expands
 * everything. BuildUltraTreeNode maps each domain node to a tree node and picks a shared static
 * appearance by item type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using Allabex.Core.Tree;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.WinViews.ViewProvider;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.Views.UI;
using Infragistics.Win.UltraWinTree;
using Allabex.Core.DomainObjects.Abstract;
using Infragistics.Win;


namespace Allabex.Smeta.WinViews.UI
{


    public class BudgetHierarchyViewUI : NestedFormView, IBudgetHierarchyView
    {
      
        /// <summary>
        /// These appearances are static, so every instance of the view and every node share the
        /// same three objects, and each image is loaded once.
        /// </summary>
        private static readonly Infragistics.Win.Appearance MFolderImage = new Infragistics.Win.Appearance
        {
            Image = ResourceProvider.LoadImage ("folder")
        };
        private static readonly Infragistics.Win.Appearance MFolderOpenImage = new Infragistics.Win.Appearance
        {
            Image = ResourceProvider.LoadImage ("folder_open")
        };
        private static readonly Infragistics.Win.Appearance MOrgImage = new Infragistics.Win.Appearance
        {
            Image = ResourceProvider.LoadImage ("org")
        };


        private System.ComponentModel.IContainer components;

        private Infragistics.Win.UltraWinTree.UltraTree TreeMain;

        /// <summary>
        /// Данные 
        /// </summary>
        private TreeOutcome<BudgetHierarchyItem> Data
        {
            // The model outcome is cast on every access, so an outcome of any other type throws
            // InvalidCastException here.
            get { return (TreeOutcome<BudgetHierarchyItem>)Model.Outcome; }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public BudgetHierarchyViewUI()
        {
            InitializeComponent();
            Icon = Allabex.Core.WinViews.Utils.GdiImageUtils.ToIcon(ResourceProvider.LoadImage ("tree"));
        }


        /// <summary>
        /// Отрисовка представления
        /// </summary>
        /// <param name="viewState"></param>
        public override void Draw(IViewState viewState)
        {
            // Control settings are applied only here, not in RefreshViewAsync.
            TreeUtils.Configure (TreeMain);
            BuildUltraTree();
            base.Draw (viewState);
        }

        public async override Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
        {
            BuildUltraTree();
            await base.RefreshViewAsync (viewState, cancellationToken);
        }

        private void BuildUltraTree()
        {
            // When the outcome has no tree, the nodes already shown are left in place rather than
            // cleared.
            if (Data.Tree != null)
            {
                // Clearing first keeps a refresh from adding a second copy of every node.
                TreeMain.Nodes.Clear();
                BuildUltraTree (Data.Tree.DirectChildren, TreeMain.Nodes);
                if (TreeMain.Nodes.Count > 0)
                {
                    TreeMain.ExpandAll();
                }
            }
        }

        public static void BuildUltraTree(IEnumerableCollectionPair<BudgetHierarchyItem> nodes, TreeNodesCollection ultraNodes)
        {
            // Siblings are sorted ascending at each level independently, so Orders 3, 1, 2 become
            // 1, 2, 3. OrderBy is stable, so items with equal Order keep their source order.
            foreach (var child in nodes.Nodes.OrderBy(i => i.Data.Order))
            {
                var ultraNode = BuildUltraTreeNode (child);
                ultraNodes.Add (ultraNode);
                // Each node is added to its parent collection before its own children are built
                // into it, and recursion depth equals tree depth.
                BuildUltraTree (child.DirectChildren, ultraNode.Nodes);
            }
        }

        public static UltraTreeNode BuildUltraTreeNode(INode<BudgetHierarchyItem> node)
        {
            // The node key is null and the text is the item Name. DataKey carries the item Link,
            // and Tag holds the domain node itself for later lookup.
            var ultraNode = new UltraTreeNode (null, node.Data.Name)
            {
                DataKey = node.Data.Link,
                Tag = node
            };

            // Types other than Folder and Organization keep the default appearance. Folders also
            // switch to the open-folder image while expanded.
            switch (node.Data.Type)
            {
                case BudgetHierarchyItem.BudgetItemType.Folder:
                    ultraNode.Override.NodeAppearance = MFolderImage;
                    ultraNode.Override.ExpandedNodeAppearance = MFolderOpenImage;
                    break;
                case BudgetHierarchyItem.BudgetItemType.Organization:
                    ultraNode.Override.NodeAppearance = MOrgImage;
                    break;
            }

            return ultraNode;

        }



        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and only if it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TreeMain = new Infragistics.Win.UltraWinTree.UltraTree();
            ((System.ComponentModel.ISupportInitialize)(this.TreeMain)).BeginInit();
            this.SuspendLayout();
            // 
            // TreeMain
            // 
            this.TreeMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeMain.Location = new System.Drawing.Point(0, 0);
            this.TreeMain.Name = "TreeMain";
            this.TreeMain.Size = new System.Drawing.Size(284, 262);
            this.TreeMain.TabIndex = 0;
            // 
            // BudgetHierarchyViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.TreeMain);
            this.Name = "BudgetHierarchyViewUI";
            this.Text = "Бюджеты и организации";
            ((System.ComponentModel.ISupportInitialize)(this.TreeMain)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
