/*
 * Tree node with parent, level, children, and expanded and visible flags.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraEditors
{
    public interface IHierarchyItem
    {
        IHierarchyItem Parent { get; }
        int Level { get;  }
        /// <summary>
        /// A HashSet keeps no child order and holds no duplicates.
        /// </summary>
        HashSet<IHierarchyItem> Children { get; }
        bool HasChildren { get; }
        bool Expanded { get; set; }
        bool Visible { get; set; }
    }
}
