/*
 * Visitor-pattern entry point for a node; EditorBrowsable Advanced hides Visit from default editor
 * member lists.
 */
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public interface INode
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void Visit(INodeVisitor visitor);
    }
}
