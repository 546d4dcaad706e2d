/*
 * Flags for where section properties apply. WholeDocument is zero, so it is the default value
 * rather than a bit.
 */
using System;

namespace CYMENEX.IxriVik.Forms {
    #region SectionPropertiesApplyType
    [Flags]
    public enum SectionPropertiesApplyType {
        WholeDocument = 0x0000,
        CurrentSection = 0x0001,
        SelectedSections = 0x0002,
        ThisPointForward = 0x0004
    }
    #endregion
}
