/*
 * Flags enum with one bit per side; All, 15, is all four combined.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;

    [Flags]
    public enum DependencyConnectionDirectionType
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        All = 15
    }
}
