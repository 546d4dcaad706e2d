/*
 * Printable placeholder of a fixed size that draws nothing. Measure reports the width and height
 * given to the constructor, and Bounds keeps whatever the layout assigns.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Printing.Native {
	internal class BlankCellPrintViewInfo : IPrintableObject, IPrintableObjectViewInfo {
		int width;
		int height;
		Rectangle bounds;
		Size minSize;
		public BlankCellPrintViewInfo(int width, int height) {
			this.width = width;
			this.height = height;
		}
		#region IPrintableObject Members
		/// <summary>
		/// Stays 0 by 0 until Measure has run at least once.
		/// </summary>
		public Size MinSize {
			get { return minSize; }
		}
		#endregion
		#region IPrintableObjectViewInfo Members
		public Rectangle Bounds {
			get { return bounds; }
			set { bounds = value; }
		}
		public Size Measure(GraphicsCache cache, int maxWidth) {
			minSize = new Size(width, height);
			return minSize;
		}
		/// <summary>
		/// Intentionally empty, so the cell only reserves space on the page.
		/// </summary>
		public void Print(GraphicsInfoArgs graphicsInfoArgs) {
		}
		#endregion
	}
}
