/*
 * Provides accessibility objects for the filter control's node tree, and a way to find an editable
 * element again after that tree has been rebuilt. ElementPath records a chain from a node up to
 * the root and later replays it against a new root. At each step it stores the node's text, child
 * count and element count, plus the index of the child the chain passes through.
 * FilterControlAccessible is the outline at the top, with one element-list child for the root
 * node. It answers hit tests by rebuilding child objects and keeping the deepest one that contains
 * the point.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CYMENEX.Accessibility;
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.Filtering {
    internal class ElementPath {
        /// <summary>
        /// Marks the entry of the node that owns the element, where descent stops.
        /// </summary>
        const int finalIndex = -100;
        /// <summary>
        /// One step of a path, used both to check that a node still looks the same and to pick
        /// which child to descend into.
        /// </summary>
        class NodeInfo {
            public int elementsCount;
            public int childrenCount;
            public string Text = "";
            public int childIndex = finalIndex;
        }
        List<NodeInfo> elementPath = new List<NodeInfo>();
        int elementIndex = 0;
        string elementText = string.Empty;
        /// <summary>
        /// Walks elementPath from the root down to the owning node, requiring each node to match
        /// its recorded text, child count and element count. The element is returned only if the
        /// one at elementIndex still has the recorded text; any mismatch, or a child that is not a
        /// Node, gives null.
        /// </summary>
        public NodeEditableElement GetElementByRoot(Node root)
        {
            Node newNode = root;
            foreach (NodeInfo ni in elementPath)
            {
                if (newNode.Text == ni.Text && newNode.GetChildren().Count == ni.childrenCount && newNode.Elements.Count == ni.elementsCount)
                {
                    if (ni.childIndex == finalIndex)
                        break;
                    newNode = newNode.GetChildren()[ni.childIndex] as Node;
                    if (newNode == null)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            if (elementIndex <= newNode.Elements.Count && newNode.Elements[elementIndex].Text == elementText)
                return newNode.Elements[elementIndex];
            return null;
        }
        /// <summary>
        /// Climbs from node through ParentNode to the root. The first entry keeps finalIndex, and
        /// each parent stores the index of the node climbed from. Example: an element in the root's
        /// second child gives root{childIndex 1}, then child{childIndex -100}.
        /// </summary>
        public static ElementPath BuildElementPath(Node node, int elementIndex) {
            ElementPath res = new ElementPath();
            NodeEditableElement element = node.Elements[elementIndex];
            res.elementText = element.Text;
            res.elementIndex = element.Index;
            Node newNode = node;
            Node oldNode = null;
            while (newNode != null)
            {
                NodeInfo nodeInfo = new NodeInfo()
                {
                    elementsCount = newNode.Elements.Count,
                    childrenCount = newNode.GetChildren().Count,
                    Text = newNode.Text
                };
                if (oldNode != null)
                {
                    nodeInfo.childIndex = newNode.GetChildren().IndexOf(oldNode);
                }
                res.elementPath.Add(nodeInfo);
                oldNode = newNode;
                newNode = newNode.ParentNode;
            }
            // Reversal puts the root first, which GetElementByRoot needs because it descends from
            // the root.
            res.elementPath.Reverse();
            return res;
        }
    }
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class FilterControlNodeAccessibleBase : BaseAccessible {
		public FilterControlNodeAccessibleBase(Node node)
			: base() {
			this.Node = node;
		}
		public override object GetOwner() {
			return this.Node;
		}
		public Node Node { get; set; }
		public FilterControl FilterControl {
			get {
				return GetOwnerControl() as FilterControl;
			}
		}
		/// <summary>
		/// Children are discarded and rebuilt rather than updated in place.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			DestroyChildren();
			CreateCollection();
		}
		/// <summary>
		/// Each call rebuilds the children, so the returned objects are fresh and any earlier ones
		/// have been destroyed.
		/// </summary>
		public List<FilterControlNodeAccessibleBase> GetNewChildren() {
			OnChildrenCountChanged();
			return Children.OfType<FilterControlNodeAccessibleBase>().ToList();
		}
		/// <summary>
		/// The IsDisposed check keeps base.Dispose from running twice.
		/// </summary>
		public override void Dispose() {
			if(IsDisposed)
				return;
			base.Dispose();
		}
	}
}
namespace CYMENEX.XtraEditors.Filtering {
    public class SpaceNodeEditableElement : NodeEditableElement
    {
        public SpaceNodeEditableElement(Node node, ElementType elementType, string text, int realIndex) : base(node, elementType, text)
        {
            RealIndex = realIndex;
        }

        /// <summary>
        /// Set only by this constructor; the base constructor does not receive it.
        /// </summary>
        public int RealIndex { get; set; }
    }
}
namespace CYMENEX.XtraEditors.Filtering {
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class FilterControlAccessible : BaseControlAccessible {
		public FilterControlAccessible(Control control)
			: base(control) {
		}
		public FilterControl FilterControl {
			get {
				return GetOwnerControl() as FilterControl;
			}
		}
        internal ElementPath delayedFocusPath;
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Outline;
        }
        /// <summary>
        /// Focusable and Selectable are always set; Focused is added only while the owning control
        /// has focus.
        /// </summary>
        protected override AccessibleStates GetState()
        {
            AccessibleStates res = AccessibleStates.Focusable 
                | AccessibleStates.Selectable;
            if (FilterControl != null && FilterControl.Focused)
                res |= AccessibleStates.Focused;
            return res;
        }
        /// <summary>
        /// found and level are scratch state for one hit-test search and are reset before each
        /// top-level child in GetBaseAccessible.
        /// </summary>
        FilterControlNodeAccessibleBase found;
        int level;
        /// <summary>
        /// Replaces the current hit only for a strictly greater level, so among equal levels the
        /// first hit reached is kept.
        /// </summary>
        void SetFound(FilterControlNodeAccessibleBase node, int _level)
        {
            if (_level > level)
            {
                level = _level;
                found = node;
            }
        }
        /// <summary>
        /// Recurses into rebuilt children before testing them, so deeper descendants are offered
        /// first. A child containing the point is recorded at its parent's level, and the node
        /// itself at its own level.
        /// </summary>
        void DoRecursive(FilterControlNodeAccessibleBase node, int x, int y, int _level)
        {
            var newChildren = node.GetNewChildren();
            foreach (FilterControlNodeAccessibleBase fca in newChildren)
            {
                DoRecursive(fca, x, y, _level + 1);
                if (fca.ClientBounds.Contains(x, y))
                    SetFound(fca, _level);
            }
            if (node.ClientBounds.Contains(x, y))
                SetFound(node, _level);
        }
        /// <summary>
        /// Converts screen coordinates to client ones. It returns the deepest hit under the first
        /// top-level child that yields one, otherwise that child if it contains the point. Failing
        /// both, it returns this object if the point is inside the control, else null.
        /// </summary>
        public override BaseAccessible GetBaseAccessible(int x, int y, bool recursive)
        {
            Point p = PointToClient(new Point(x, y));
            x = p.X;
            y = p.Y;
            foreach (FilterControlNodeAccessibleBase fca in Children)
            {
                found = null;
                level = -1;
                DoRecursive(fca, x, y, 0);
                if (found != null)
                    return found;
                if (fca.ClientBounds.Contains(x, y))
                    return fca;
            }
            if (ClientBounds.Contains(x, y))
                return this;
            return null;
        }
        public override Rectangle ClientBounds
        {
            get
            {
                // Empty when the owner is not a FilterControl.
                return FilterControl?.ClientRectangle ?? Rectangle.Empty;
            }
        }
        protected override string GetName()
        {
            return "Filter control";
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Node", 1);
        }
        /// <summary>
        /// Adds a single element-list child for RootNode after the base rebuild, matching the count
        /// of one in GetChildrenInfo.
        /// </summary>
        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            Children.Add(new FilterControlElementListAccessible(FilterControl.RootNode));
        }
	}
}
