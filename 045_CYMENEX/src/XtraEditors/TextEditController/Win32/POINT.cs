/*
 * Sequential-layout pair of ints for native point structures, implicitly convertible to and from
 * System.Drawing.Point.
 */
namespace CYMENEX.XtraEditors.TextEditController.Win32 {
    using System.Drawing;
    using System.Runtime.InteropServices;

    [StructLayout (LayoutKind.Sequential)]
    public struct POINT {
        public POINT(int x, int y) {
            X = x;
            Y = y;
        }
        public static implicit operator Point(POINT p) {
            return new Point(p.X, p.Y);
        }
        public static implicit operator POINT(Point p) {
            return new POINT(p.X, p.Y);
        }
        /// <summary>
        /// Needs a cast; X becomes Width and Y becomes Height.
        /// </summary>
        public static explicit operator Size(POINT p) {
            return new Size(p.X, p.Y);
        }
        public int X;
        public int Y;
    }
}
