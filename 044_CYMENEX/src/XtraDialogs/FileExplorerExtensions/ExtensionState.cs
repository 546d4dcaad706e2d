/*
 * Lifecycle flags for an extension. Each non-zero member is its own bit, from 1 up to 64, so
 * states combine with bitwise OR and are tested with AND.
 */
using System;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    [Flags]
    internal enum ExtensionState
    {
        None = 0,
        AttachedToAssistant = 1 << 0,
        ApplySettingIsAllowed = 1 << 1,
        PostponedApplySettings = 1 << 2,
        ResourcesInitialized = 1 << 3,
        SettingsApplied = 1 << 4,
        Disposing = 1 << 5,
        Disposed = 1 << 6
    }
}
