/*
 * An owner identified by a Guid that is given its NodesCollection and told of each change as an
 * action plus node.
 */
using CYMENEX.Utils;

using System;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public interface INodeCollectionOwner
    {
        Guid Id { get; }
        void OnCollectionChanged(CollectionChangedAction action, INode node);
        void SetOwnerCollection(NodesCollection collection);
    }
}
