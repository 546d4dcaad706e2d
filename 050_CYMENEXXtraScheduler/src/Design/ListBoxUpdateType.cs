/*
 * Flags enum: None is 0, and the two Keep options, 1 and 2, combine to 3.
 */
namespace CYMENEX.XtraScheduler.Design {
    using System;

    [Flags]
    public enum ListBoxUpdateType
    {
        None = 0,
        KeepSelectedIndices = 1,
        KeepSelectedResources = 2
    }

}
