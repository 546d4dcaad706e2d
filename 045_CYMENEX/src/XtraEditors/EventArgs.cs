/*
 * Event argument types for the breadcrumb editor, each carrying the data of one notification
 * through read-only properties. The ValidatePath, NodeClick and ShowUserActionMenu arguments also
 * have one settable value that handlers can change.
 */
using System;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Carries only the new path text, not a node.
    /// </summary>
    public class BreadCrumbPathChangedEventArgs : EventArgs
    {
        string path;

        public BreadCrumbPathChangedEventArgs(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }
    }

    /// <summary>
    /// Handled starts false and is the only value a handler can change.
    /// </summary>
    public class BreadCrumbNodeClickEventArgs : EventArgs
    {
        BreadCrumbNode node;

        public BreadCrumbNodeClickEventArgs(BreadCrumbNode node)
        {
            this.node = node;
        }

        public BreadCrumbNode Node
        {
            get { return node; }
        }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Holds both the previously and the newly selected node so a handler can compare them.
    /// </summary>
    public class BreadCrumbSelectedNodeChangedEventArgs : EventArgs
    {
        BreadCrumbNode oldNode;
        BreadCrumbNode newNode;

        public BreadCrumbSelectedNodeChangedEventArgs(BreadCrumbNode oldNode, BreadCrumbNode newNode)
        {
            this.oldNode = oldNode;
            this.newNode = newNode;
        }

        public BreadCrumbNode OldNode
        {
            get { return oldNode; }
        }

        public BreadCrumbNode NewNode
        {
            get { return newNode; }
        }
    }

    /// <summary>
    /// Pairs the node whose children are queried with the editor's repository settings, so a
    /// handler can read options such as PathSeparator.
    /// </summary>
    public class BreadCrumbQueryChildNodesEventArgs : EventArgs
    {
        BreadCrumbNode node;
        Repository.RepositoryItemBreadCrumbEdit properties;

        public BreadCrumbQueryChildNodesEventArgs(BreadCrumbNode node, Repository.RepositoryItemBreadCrumbEdit properties)
        {
            this.node = node;
            this.properties = properties;
        }

        public BreadCrumbNode Node
        {
            get { return node; }
        }

        public Repository.RepositoryItemBreadCrumbEdit Properties
        {
            get { return properties; }
        }
    }

    /// <summary>
    /// ValidationResult starts as Cancel, so if no handler changes it the result stays Cancel.
    /// </summary>
    public class BreadCrumbValidatePathEventArgs : EventArgs
    {
        string path;
        Repository.RepositoryItemBreadCrumbEdit properties;
        BreadCrumbValidatePathResult validationResult;

        public BreadCrumbValidatePathEventArgs(string path, Repository.RepositoryItemBreadCrumbEdit properties)
        {
            this.path = path;
            this.properties = properties;
            this.validationResult = BreadCrumbValidatePathResult.Cancel;
        }

        public string Path
        {
            get { return path; }
        }

        public Repository.RepositoryItemBreadCrumbEdit Properties
        {
            get { return properties; }
        }

        public BreadCrumbValidatePathResult ValidationResult
        {
            get { return validationResult; }
            set { validationResult = value; }
        }
    }

    /// <summary>
    /// Carries only the path text that was rejected.
    /// </summary>
    public class BreadCrumbPathRejectedEventArgs : EventArgs
    {
        string path;

        public BreadCrumbPathRejectedEventArgs(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }
    }

    /// <summary>
    /// CreateNodes raises this after adding the new node to its collection, passing the path
    /// segment the node was built from.
    /// </summary>
    public class BreadCrumbNewNodeAddingEventArgs : EventArgs
    {
        string value;
        BreadCrumbNode node;

        public BreadCrumbNewNodeAddingEventArgs(string value, BreadCrumbNode node)
        {
            this.node = node;
            this.value = value;
        }

        public string Value
        {
            get { return value; }
        }

        public BreadCrumbNode Node
        {
            get { return node; }
        }
    }

    /// <summary>
    /// Cancel starts false and is the only value a handler can set.
    /// </summary>
    public class BreadCrumbShowUserActionMenuEventArgs : EventArgs
    {
        bool cancel;
        Utils.Menu.DXPopupMenu popupMenu;

        public BreadCrumbShowUserActionMenuEventArgs(Utils.Menu.DXPopupMenu popupMenu)
        {
            this.popupMenu = popupMenu;
            this.cancel = false;
        }

        public Utils.Menu.DXPopupMenu PopupMenu
        {
            get { return popupMenu; }
        }

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }

    /// <summary>
    /// Carries the node whose drop-down was shown.
    /// </summary>
    public class BreadCrumbShownNodeDropDownEventArgs : EventArgs
    {
        BreadCrumbNode node;

        public BreadCrumbShownNodeDropDownEventArgs(BreadCrumbNode node)
        {
            this.node = node;
        }

        public BreadCrumbNode Node
        {
            get { return node; }
        }
    }

    /// <summary>
    /// Carries the node whose drop-down was hidden.
    /// </summary>
    public class BreadCrumbHiddenNodeDropDownEventArgs : EventArgs
    {
        BreadCrumbNode node;

        public BreadCrumbHiddenNodeDropDownEventArgs(BreadCrumbNode node)
        {
            this.node = node;
        }

        public BreadCrumbNode Node
        {
            get { return node; }
        }
    }

    /// <summary>
    /// Has no data, so one shared Empty instance serves every raise within the assembly.
    /// </summary>
    public class BreadCrumbBeginEditEventArgs : EventArgs
    {
        internal static readonly BreadCrumbBeginEditEventArgs Empty = new BreadCrumbBeginEditEventArgs();
    }
    /// <summary>
    /// Has no data, so one shared Empty instance serves every raise within the assembly.
    /// </summary>
    public class BreadCrumbEndEditEventArgs : EventArgs
    {
        internal static readonly BreadCrumbEndEditEventArgs Empty = new BreadCrumbEndEditEventArgs();
    }
}
