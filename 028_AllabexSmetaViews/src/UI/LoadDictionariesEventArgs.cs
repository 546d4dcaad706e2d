/*
 * Hands two host containers, ContainerLeft and ContainerRight, to handlers; both are fixed by the
 * constructor and read-only afterwards, and the debugger steps over that constructor.
 */
namespace Allabex.Smeta.Views.UI
{
    using Allabex.Core.Views.Abstract.HostContainer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class LoadDictionariesEventArgs : EventArgs
    {
        [DebuggerStepThrough]
        public LoadDictionariesEventArgs(IHostContainer containerLeft, IHostContainer containerRight)
        {
            this.ContainerLeft = containerLeft;
            this.ContainerRight = containerRight;
        }

        public IHostContainer ContainerLeft { get; private set; }

        public IHostContainer ContainerRight { get; private set; }
    }
}
