using System;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Doc {
    #region DocHyperlinkInformationFlags
    /// <summary>
    /// No member is 0, so a value with no bits set has no name. Test each bit with &amp;.
    /// </summary>
    [Flags]
    public enum DocHyperlinkInformationFlags {
        NewWindow = 0x0001,     // Hyperlink is to be opened in a new window. 
        NoHistory = 0x0002,     // Hyperlink is not to be recorded in history.
        ImageMap = 0x0004,      // Juicy info in hint comes from server.
        Location = 0x0008,      //  Hint must be pulled from URL wBuffer;  punInfo + cch points to the text.
        Tooltip = 0x0010        // There is a suggestion info about hyperlink.
    };    
    #endregion
}
