/*
 * Resolves an edit value or typed path to a node in a breadcrumb tree, and creates missing nodes
 * when the strategy allows it. BreadCrumbTreeEvaluator forwards to a strategy, which copies the
 * tree settings into BreadCrumbTreeEvaluationOptions and gets a result from
 * BreadCrumbValidationUtils.IsMatch. The strategy then handles a match, an overflow or a mismatch.
 * The found or created node is kept in the strategy's Node field, which Evaluate returns. Validate
 * or ProcessMismatch must store Options first, because every helper reads it.
 */
using System;
using System.Collections.ObjectModel;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Holds what one evaluation needs: the node the search starts from, the tree's node
    /// collection, the path separator and the string comparison used for matching.
    /// </summary>
    public class BreadCrumbTreeEvaluationOptions
    {
        readonly BreadCrumbNode selectedNode;
        readonly string pathSeparator;
        readonly BreadCrumbNodeCollection nodes;
        readonly StringComparison stringComparison;

        public BreadCrumbTreeEvaluationOptions(
            BreadCrumbNode selectedNode,
            BreadCrumbNodeCollection nodes,
            string pathSeparator,
            StringComparison stringComparison)
        {
            this.selectedNode = selectedNode;
            this.nodes = nodes;
            this.pathSeparator = pathSeparator;
            this.stringComparison = stringComparison;
        }

        /// <summary>
        /// Reads Nodes, PathSeparator and GetStringComparisonOptions() from the item; a null
        /// selected node makes the candidate chain come from the root collection during matching.
        /// </summary>
        public static BreadCrumbTreeEvaluationOptions Create(
            BreadCrumbNode selectedNode,
            RepositoryItemBreadCrumbEdit item)
        {
            return new BreadCrumbTreeEvaluationOptions(
                selectedNode,
                item.Nodes,
                item.PathSeparator,
                item.GetStringComparisonOptions());
        }

        public BreadCrumbNode SelectedNode
        {
            get { return selectedNode; }
        }

        public string PathSeparator
        {
            get { return pathSeparator; }
        }

        public BreadCrumbNodeCollection Nodes
        {
            get { return nodes; }
        }

        public StringComparison StringComparison
        {
            get { return stringComparison; }
        }
    }

    /// <summary>
    /// Holds the whole algorithm; subclasses only decide through AllowModify whether overflowing or
    /// mismatched paths may add nodes. Options and Node are overwritten by each validation call.
    /// </summary>
    public abstract class BreadCrumbTreeEvaluationStrategyBase
    {
        BreadCrumbTreeEvaluationOptions options;
        BreadCrumbNode node;
        readonly RepositoryItemBreadCrumbEdit item;

        public abstract bool AllowModify { get; }

        public BreadCrumbTreeEvaluationStrategyBase(RepositoryItemBreadCrumbEdit item)
        {
            this.item = item;
            node = null;
            options = null;
        }

        /// <summary>
        /// Gets the path text through BreadCrumbUtils.GetPath and returns what validation left in
        /// Node; BeginUpdate wraps the work, so nodes added by CreateNodes are added inside that
        /// update bracket.
        /// </summary>
        public BreadCrumbNode Evaluate(BreadCrumbNode selectedNode, object editValue)
        {
            var editText = BreadCrumbUtils.GetPath(editValue);
            Item.BeginUpdate();
            try {
                // GetPath gives null for unknown value types, so those values and empty paths all
                // clear the result to null.
                if (string.IsNullOrEmpty(editText)) {
                    Node = null;
                    return Node;
                }
                Validate(BreadCrumbTreeEvaluationOptions.Create(selectedNode, Item), editText);
            } finally {
                // Runs on every exit, including the early return and exceptions, so BeginUpdate is
                // always paired.
                Item.CancelUpdate();
            }

            return Node;
        }

        public bool Validate(BreadCrumbTreeEvaluationOptions options, string path)
        {
            this.options = options;
            return ValidateCore(path);
        }

        public bool IsValid(BreadCrumbNode selectedNode, string path)
        {
            return Validate(BreadCrumbTreeEvaluationOptions.Create(selectedNode, Item), path);
        }

        /// <summary>
        /// Checks run in order: a full or partial match wins, then an overflow if modification is
        /// allowed, then a fatal mismatch rejects, and anything else goes to mismatch recovery.
        /// With a read-only strategy an overflow skips HandleOverflow and, unless flagged fatal,
        /// reaches ProcessMismatchCore, which can find an existing branch but creates nothing.
        /// </summary>
        protected bool ValidateCore(string path)
        {
            // An empty path is rejected only when the ValidatePath check runs and refuses it;
            // otherwise it goes on to IsMatch.
            if (string.IsNullOrEmpty(path) && !this.EnsureValidatePathRaised(path)) {
                return false;
            }

            var data = BreadCrumbValidationUtils.IsMatch(Options, path);
            if (data.IsMatch || data.IsPartialMatch) {
                HandleMatch(data);
                return true;
            }

            if (data.IsOverflow && AllowModify) {
                return this.HandleOverflow(data, path);
            }

            if (data.FatalMismatch) {
                return false;
            }

            return ProcessMismatchCore(data, path);
        }

        public bool ProcessMismatch(BreadCrumbNode selectedNode, BreadCrumbValidationData data, string path)
        {
            options = BreadCrumbTreeEvaluationOptions.Create(selectedNode, Item);
            return ProcessMismatchCore(data, path);
        }

        protected bool ProcessMismatchCore(BreadCrumbValidationData data, string path)
        {
            // The search starts from the failed node's parent (or the root nodes when the failed
            // node is a root), so a sibling branch that holds the rest of the path can still be
            // found.
            var parentNode = data.HasNode ? data.TargetNode.Parent : null;
            if (data.HasNode && DeepTreeTraverse(parentNode, data, path)) {
                return true;
            }

            if (!EnsureValidatePathRaised(path)) {
                return false;
            }

            return AllowModify ? CreateNodes(parentNode, data) : false;
        }

        protected void RaiseNewNodeAdding(string value, BreadCrumbNode newNode)
        {
            item.RaiseNewNodeAdding(new BreadCrumbNewNodeAddingEventArgs(value, newNode));
        }

        protected BreadCrumbNode Node
        {
            get { return node; }
            set
            {
                if (!ReferenceEquals(Node, value)) {
                    node = value;
                }
            }
        }

        protected RepositoryItemBreadCrumbEdit Item
        {
            get { return item; }
        }

        protected BreadCrumbTreeEvaluationOptions Options
        {
            get { return options; }
        }

        protected void HandleMatch(BreadCrumbValidationData data)
        {
            Node = data.TargetNode;
        }

        /// <summary>
        /// The overflow target is the last matched node, or null when none matched (then the root
        /// collection is used). The remaining values are searched for under it first, and created
        /// beneath it only if none is found and the ValidatePath check passes.
        /// </summary>
        protected bool HandleOverflow(BreadCrumbValidationData data, string path)
        {
            return DeepTreeTraverse(data.TargetNode, data, path) ? true :
                EnsureValidatePathRaised(path) && CreateNodes(data.TargetNode, data);
        }

        /// <summary>
        /// Walks data.Values level by level, reusing a node with the same value or adding one, then
        /// stores the deepest node in Node. For example, values ["a","b"] under a non-persistent
        /// parent P give P→a→b, and Node becomes b. With no values, Node becomes the parent itself.
        /// It always returns true.
        /// </summary>
        protected bool CreateNodes(BreadCrumbNode parent, BreadCrumbValidationData data)
        {
            var currentParent = parent;
            foreach (var v in data.Values) {
                // A null or persistent parent puts this level into the root collection
                // Options.Nodes instead of the parent's children.
                var nodeCollection = currentParent == null || currentParent.Persistent ? Options.Nodes : currentParent.ChildNodes;
                var n = nodeCollection.FindNode(v, false);
                if (n == null) {
                    n = new BreadCrumbNode(v, v);
                    nodeCollection.Add(n);
                    // Raised after the node is already in its collection, so handlers see it
                    // attached.
                    RaiseNewNodeAdding(v, n);
                }

                currentParent = n;
            }

            Node = currentParent;
            return true;
        }

        /// <summary>
        /// Joins the remaining values with the separator and asks each candidate from GetNodes for
        /// a matching child, also passing the full path; the first hit becomes Node and later
        /// candidates are skipped.
        /// </summary>
        protected bool DeepTreeTraverse(BreadCrumbNode node, BreadCrumbValidationData data, string fullPath)
        {
            var path = data.MakeValuesPath(Options.PathSeparator);
            foreach (var n in GetNodes(node)) {
                var child = n.GetChild(path, fullPath);
                if (child != null) {
                    Node = child;
                    return true;
                }
            }
            return false;
        }

        protected ReadOnlyCollection<BreadCrumbNode> GetNodes(BreadCrumbNode node)
        {
            return node == null ? Options.Nodes.GetNodes(false) : node.GetParentNodes(true, false);
        }

        protected bool EnsureValidatePathRaised(string path)
        {
            if (!RaiseValidatePath()) {
                return true;
            }

            return Item.RaiseValidatePath(path);
        }

        /// <summary>
        /// The item's ValidatePath event is consulted only when the collection has nodes and
        /// ArePersistent() is false; otherwise EnsureValidatePathRaised returns true unasked.
        /// </summary>
        protected bool RaiseValidatePath()
        {
            if (Options.Nodes.ArePersistent()) {
                return false;
            }

            return Options.Nodes.Count > 0;
        }
    }

    /// <summary>
    /// AllowModify is false, so CreateNodes is never reached and only nodes already in the tree can
    /// be returned.
    /// </summary>
    public class BreadCrumbTreeReadOnlyEvaluationStrategy : BreadCrumbTreeEvaluationStrategyBase
    {
        public BreadCrumbTreeReadOnlyEvaluationStrategy(RepositoryItemBreadCrumbEdit item)
            : base(item)
        {
        }

        public override bool AllowModify
        {
            get { return false; }
        }
    }

    public class BreadCrumbTreeDefaultEvaluationStrategy : BreadCrumbTreeEvaluationStrategyBase
    {
        public BreadCrumbTreeDefaultEvaluationStrategy(RepositoryItemBreadCrumbEdit item)
            : base(item)
        {
        }

        public override bool AllowModify
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Forwards each call to the one strategy chosen by its factory method.
    /// </summary>
    public class BreadCrumbTreeEvaluator
    {
        readonly RepositoryItemBreadCrumbEdit item;
        readonly BreadCrumbTreeEvaluationStrategyBase EvaluationStrategy;

        protected BreadCrumbTreeEvaluator(BreadCrumbTreeEvaluationStrategyBase evaluationStrategy,
                                          RepositoryItemBreadCrumbEdit item)
        {
            this.item = item;
            this.EvaluationStrategy = evaluationStrategy;
        }

        public static BreadCrumbTreeEvaluator CreateReadOnlyEvaluator(RepositoryItemBreadCrumbEdit item)
        {
            return new BreadCrumbTreeEvaluator(new BreadCrumbTreeReadOnlyEvaluationStrategy(item), item);
        }

        public static BreadCrumbTreeEvaluator CreateDefaultEvaluator(RepositoryItemBreadCrumbEdit item)
        {
            return new BreadCrumbTreeEvaluator(new BreadCrumbTreeDefaultEvaluationStrategy(item), item);
        }

        public BreadCrumbNode Evaluate(BreadCrumbNode selectedNode, object editValue)
        {
            return EvaluationStrategy.Evaluate(selectedNode, editValue);
        }

        public bool IsValid(BreadCrumbNode selectedNode, string path)
        {
            return EvaluationStrategy.IsValid(selectedNode, path);
        }

        public bool ProcessMismatch(BreadCrumbNode selectedNode, BreadCrumbValidationData data, string editText)
        {
            return EvaluationStrategy.ProcessMismatch(selectedNode, data, editText);
        }
    }
}
