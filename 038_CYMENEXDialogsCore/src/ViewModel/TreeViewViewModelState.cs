using System;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    /// <summary>
    /// Expansion state flags; powers of two, so they can be combined.
    /// </summary>
    [Flags]
    internal enum TreeViewViewModelState
    {
        None = 0,
        InternalExpand = 1,
        RaiseExpand = 1 << 1,
        Expand = 1 << 2
    }
}
