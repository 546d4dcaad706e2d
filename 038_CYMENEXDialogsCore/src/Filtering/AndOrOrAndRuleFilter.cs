/*
 * Building blocks of a filter tree: nodes yield a filter, know their parent and clone themselves.
 * A filter matches one item and supports equality, and Operator names And and Or.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Filtering
{
    public interface IFilterTreeNode<TItem>
    {
        IFilter<TItem> GetFilter();

        IFilterTreeNode<TItem> ParentNode { get; set; }

        IFilterTreeNode<TItem> Clone();
    }

    public interface IFilter<TItem> : IEquatable<IFilter<TItem>>
    {
        bool Match(TItem item);
    }

    public enum Operator
    {
        And,

        Or,
    }
}
