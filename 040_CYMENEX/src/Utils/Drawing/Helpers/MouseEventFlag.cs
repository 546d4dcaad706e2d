/*
 * Holds TrackMouseEvent flag bits that request leave notifications, including for the non-client
 * area.
 */
namespace CYMENEX.Utils.Drawing.Helpers {
    public class MouseEventFlag {
        public const int TME_NONCLIENT = 0x00000010;
        public const int TME_LEAVE = 0x00000002;
    }
}
