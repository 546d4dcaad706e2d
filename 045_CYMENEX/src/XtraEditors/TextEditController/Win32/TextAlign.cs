/*
 * Win32 text-align flags: three names equal 0, and TA_CENTER (6) and TA_BASELINE (24) include the
 * TA_RIGHT and TA_BOTTOM bits.
 */
using System;
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    [Flags()]
    enum TextAlign : uint
    {
        TA_NOUPDATECP = 0,
        TA_UPDATECP = 1,
        TA_LEFT = 0,
        TA_RIGHT = 2,
        TA_CENTER = 6,
        TA_TOP = 0,
        TA_BOTTOM = 8,
        TA_BASELINE = 24,
        TA_RTLREADING = 256
    }
}
