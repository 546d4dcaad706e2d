/*
 * Hands one BuildServerInfo to handlers; Info is set only by the constructor.
 */
namespace Allabex.Smeta.Views.UI
{
    using DomainObjects;
    using System;

    public class DiffEventArgs : EventArgs
    {
        public BuildServerInfo Info { get; private set; }

        public DiffEventArgs(BuildServerInfo info)
        {
            this.Info = info;
        }
    }
}
