/*
 * SCROLLINFO mask bits; SIF_ALL is 1 + 2 + 4 + 16 = 23, which leaves out SIF_DISABLENOSCROLL.
 */
namespace CYMENEX.XtraEditors.TextEditController.Win32
{
    enum ScrollInfoMask : uint
    {
        SIF_RANGE = 1,
        SIF_PAGE = 2,
        SIF_POS = 4,
        SIF_DISABLENOSCROLL = 8,
        SIF_TRACKPOS = 16,
        SIF_ALL = SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS
    }
}
