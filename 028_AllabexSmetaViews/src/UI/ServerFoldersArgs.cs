/*
 * Carries a single IsFrom flag fixed by the constructor, which the debugger steps over.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;
    using System.Diagnostics;

    public class ServerFoldersArgs : EventArgs
    {
        [DebuggerStepThrough]
        public ServerFoldersArgs(bool isFrom)
        {
            this.IsFrom = isFrom;
        }

        public bool IsFrom { get; private set; }
    }
}
