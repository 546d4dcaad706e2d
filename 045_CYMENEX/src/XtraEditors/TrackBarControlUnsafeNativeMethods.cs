/*
 * Derives a preferred trackbar size from the horizontal scroll bar height. With a height of 17
 * pixels, 17*8/3 gives 45 after integer division.
 */
namespace CYMENEX.XtraEditors {
    class TrackBarControlUnsafeNativeMethods {
        public static int SM_CYHSCROLL = 3;
        public static int PreferredDimension {
            get { 
                 return Native.EditorsNativeMethods.GetSystemMetrics(SM_CYHSCROLL) * 8 / 3;
            }
        }
        //
        // APP Command codes
        //
        public static int IDC_IO_INSERTCONTROL = 8468;
        public static int IDC_IO_ADDCONTROL = 8469;
    }
}
