/*
 * Flags enum of debug categories; RichA11y | Current gives 3.
 */
using System;

namespace CYMENEX.RichEdit.Native
{
    [Flags]
    enum RichDebugCategory
    {
        RichA11y = 1,
        Current = 2
    }
}
