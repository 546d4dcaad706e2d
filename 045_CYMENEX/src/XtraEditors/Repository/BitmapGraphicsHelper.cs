using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraEditors.Repository {
    /// <summary>
    /// The BitmapGraphicsHelper class is used to create bitmaps or take snapshots of drag effects and so on.
    /// </summary>
    public class BitmapGraphicsHelper : System.IDisposable {
        /// <summary>
        /// Both fields are owned here and released together in Dispose. Each read of MemSafeBitmap
        /// returns a fresh copy that the caller must dispose, and later drawing does not change it.
        /// </summary>
        private System.Drawing.Bitmap bmpCore;
        private System.Drawing.Graphics graphicsCore;
        /// <summary>
        /// Initializes a new instance of the BitmapGraphicsHelper class with the specified width and height.
        /// </summary>
        /// <param name="width">The System.Int32 value specifying the width.</param>
        /// <param name="height">The System.Int32 value specifying the height.</param>
        public BitmapGraphicsHelper(int width, int height) {
            // Width and height must be positive, or Bitmap throws ArgumentException.
            bmpCore = new Bitmap(width, height);
            graphicsCore = Graphics.FromImage(bmpCore);
        }
        /// <summary>
        /// Gets the System.Drawing.Graphics of the current BitmapGraphicsHelper object.
        /// </summary>
        public System.Drawing.Graphics Graphics { get { return graphicsCore; } }
        /// <summary>
        /// Gets the System.Drawing.Bitmap, associated with the current BitmapGraphicsHelper.
        /// </summary>
        public System.Drawing.Bitmap Bitmap { get { return bmpCore; } }
        /// <summary>
        /// Gets a new copy of the bitmap.
        /// </summary>
        /// <value>A copy of the bitmap.</value>
        public System.Drawing.Bitmap MemSafeBitmap { get { return new Bitmap(bmpCore); } }
        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose() {
            // The Graphics is released before the bitmap it draws on.
            graphicsCore.Dispose();
            bmpCore.Dispose();
        }
    }
}
