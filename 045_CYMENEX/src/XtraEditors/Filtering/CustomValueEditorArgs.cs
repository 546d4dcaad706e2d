/*
 * Event data that lets a handler swap the editor used for one value element of a clause node. The
 * node, the value and the element index are fixed at construction.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering
{
    public class CustomValueEditorArgs : BaseNodeEventArgs
    {
        readonly ClauseNode node;
        readonly object value;
        readonly int elementIndex;
        readonly RepositoryItem defaultRepositoryItem;
        RepositoryItem customRepositoryItem;

        public CustomValueEditorArgs(ClauseNode node, object value, int elementIndex, RepositoryItem repositoryItem) : base(node.Property?.Name, node.Property?.Type) {
            this.node = node;
            this.value = value;
            this.elementIndex = elementIndex;
            this.defaultRepositoryItem = repositoryItem;
        }

        public ClauseNode Node => node;
        public object Value => value;
        public ClauseType Operation => this.Node.Operation;
        public int ElementIndex => elementIndex;
        /// <summary>
        /// The getter prefers a repository item assigned by the handler and otherwise returns the
        /// one passed to the constructor. Assigning null therefore brings the default back.
        /// </summary>
        public RepositoryItem RepositoryItem
        {
            get => this.customRepositoryItem ?? this.defaultRepositoryItem;
            set => this.customRepositoryItem = value;
        }
    }
}
