using System;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Doc {
    #region DocHyperlinkObjectFlags
    /// <summary>
    /// There are ten single bits, from 0x0001 to 0x0200, and no member is zero. For example,
    /// HasMoniker | IsAbsolute is 0x0003, and masking with 0x03FF keeps every named flag.
    /// </summary>
    [Flags]
    public enum DocHyperlinkObjectFlags {
        HasMoniker = 0x0001,            // Has a moniker.
        IsAbsolute = 0x0002,            // Hyperlink is not relative to a base document.
        SiteGaveDisplayName = 0x0004,   // The site provides the name of the target.
        HasLocationString = 0x0008,     // Has a location in the target.
        HasDisplayName = 0x0010,        // Has a friendly name.
        HasGUID = 0x0020,               // Has a GUID (unused).
        HasCreationTime = 0x0040,       // Has creation time info (unused).
        HasFrameName = 0x0080,          // Has a target frame (browser http://).
        MonikerSavedAsString = 0x0100,  // For compatibility with Office95 "friendly" monikers. 
        AbsoluteFromRelative = 0x0200   // Wasn't absolute, but was made absolute by us.
    };
    #endregion
}
