/*
 * Computes the four rectangles for a sliding transition between two snapshot images: where on
 * screen and from which part of each snapshot the outgoing and incoming slices are drawn.
 * Calculate stores the area, scroll length, orientation and direction, then derives all four
 * results from them, so those properties must be set before the Calc methods run. The horizontal
 * and vertical variants mirror each other, and the Calc methods are virtual so a subclass can
 * reshape a single slice.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.DirectXPaint;
using System.Drawing.Imaging;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Drawing {
	#region CalendarScrollInfo
	public class CalendarScrollInfo {
		public RectangleF PrevScreenBounds { get; set; }
		public RectangleF PrevSourceBounds { get; set; }
		public RectangleF NextScreenBounds { get; set; }
		public RectangleF NextSourceBounds { get; set; }
		public Rectangle ScrollAreaBounds { get; set; }
		public bool ScrollForward { get; set; }
		public int ScrollLength { get; set; }
		public Orientation Orientation { get; set; }
		/// <summary>
		/// Horizontal example with an area at X=10, Y=0, 200 by 150, scroll length 200, deltaF 50,
		/// scrolling forward: the previous slice goes to screen (10,0,150,150) from source
		/// (50,0,150,150), so the old image moves left by 50, and the incoming slice goes to
		/// (160,0,50,150) from source (0,0,50,150). Backward gives the previous slice at
		/// (60,0,150,150) from (0,0,150,150) and the incoming slice at (10,0,50,150) from
		/// (150,0,50,150).
		/// </summary>
		protected virtual RectangleF CalcPrevScreenBoundsHorizontal(float deltaF) {
			if(ScrollForward) return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Y, ScrollAreaBounds.Width - deltaF, ScrollAreaBounds.Height);
			else return new RectangleF(ScrollAreaBounds.X + deltaF, ScrollAreaBounds.Y, ScrollAreaBounds.Width - deltaF, ScrollAreaBounds.Height);
		}
		protected virtual RectangleF CalcPrevSourceBoundsHorizontal(float deltaF) {
			if(ScrollForward) return new RectangleF(0 + deltaF, 0, ScrollAreaBounds.Width - deltaF, ScrollAreaBounds.Height);
			else return new RectangleF(0, 0, ScrollAreaBounds.Width - deltaF, ScrollAreaBounds.Height);
		}
		protected virtual RectangleF CalcCurrScreenBoundsHorizontal(float deltaF) {
			if(ScrollForward) {
				return new RectangleF(ScrollAreaBounds.Right - deltaF, ScrollAreaBounds.Y, deltaF, ScrollAreaBounds.Height);
			}
			return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Y, deltaF, ScrollAreaBounds.Height);
		}
		/// <summary>
		/// Scrolling forward, the source X depends on ScrollLength and not on deltaF: with
		/// ScrollLength equal to the area width the slice starts at 0, and with a shorter length it
		/// starts at the width minus that length.
		/// </summary>
		protected virtual RectangleF CalcCurrSourceBoundsHorizontal(float deltaF) {
			if(ScrollForward)
				return new RectangleF(ScrollAreaBounds.Width - ScrollLength, 0, deltaF, ScrollAreaBounds.Height);
			return new RectangleF(ScrollLength - deltaF, 0, deltaF, ScrollAreaBounds.Height);
		}
		/// <summary>
		/// The vertical methods repeat the horizontal rules on Y and height; scrolling forward, the
		/// incoming slice enters from the bottom.
		/// </summary>
		protected virtual RectangleF CalcPrevScreenBoundsVertical(float deltaF) {
			if(ScrollForward) return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Y, ScrollAreaBounds.Width, ScrollAreaBounds.Height - deltaF);
			else return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Y + deltaF, ScrollAreaBounds.Width, ScrollAreaBounds.Height - deltaF);
		}
		protected virtual RectangleF CalcPrevSourceBoundsVertical(float deltaF) {
			if(ScrollForward) return new RectangleF(0, 0 + deltaF, ScrollAreaBounds.Width, ScrollAreaBounds.Height - deltaF);
			else return new RectangleF(0, 0, ScrollAreaBounds.Width, ScrollAreaBounds.Height - deltaF);
		}
		protected virtual RectangleF CalcCurrScreenBoundsVertical(float deltaF) {
			if(ScrollForward) {
				return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Bottom - deltaF, ScrollAreaBounds.Width, deltaF);
			}
			return new RectangleF(ScrollAreaBounds.X, ScrollAreaBounds.Y, ScrollAreaBounds.Width, deltaF);
		}
		protected virtual RectangleF CalcCurrSourceBoundsVertical(float deltaF) {
			if(ScrollForward)
				return new RectangleF(0, ScrollAreaBounds.Height - ScrollLength, ScrollAreaBounds.Width, deltaF);
			return new RectangleF(0, ScrollLength - deltaF, ScrollAreaBounds.Width, deltaF);
		}
		/// <summary>
		/// Any orientation other than Vertical uses the horizontal calculation.
		/// </summary>
		protected virtual RectangleF CalcPrevScreenBounds(float deltaF) {
			if(Orientation == Orientation.Vertical) return CalcPrevScreenBoundsVertical(deltaF);
			return CalcPrevScreenBoundsHorizontal(deltaF);
		}
		protected virtual RectangleF CalcPrevSourceBounds(float deltaF) {
			if(Orientation == Orientation.Vertical) return CalcPrevSourceBoundsVertical(deltaF);
			return CalcPrevSourceBoundsHorizontal(deltaF);
		}
		protected virtual RectangleF CalcCurrScreenBounds(float deltaF) {
			if(Orientation == Orientation.Vertical) return CalcCurrScreenBoundsVertical(deltaF);
			return CalcCurrScreenBoundsHorizontal(deltaF);
		}
		protected virtual RectangleF CalcCurrSourceBounds(float deltaF) {
			if(Orientation == Orientation.Vertical) return CalcCurrSourceBoundsVertical(deltaF);
			return CalcCurrSourceBoundsHorizontal(deltaF);
		}
		/// <summary>
		/// progress is a pixel offset, not a fraction: callers pass the animation fraction already
		/// multiplied by the scroll length. NextScreenBounds and NextSourceBounds hold the incoming
		/// slice.
		/// </summary>
		public void Calculate(Rectangle scrollAreaBounds, int scrollLength, Orientation orientation, float progress, bool scrollForward) {
			this.ScrollAreaBounds = scrollAreaBounds;
			this.ScrollLength = scrollLength;
			this.Orientation = orientation;
			this.ScrollForward = scrollForward;
			this.PrevScreenBounds = CalcPrevScreenBounds(progress);
			this.PrevSourceBounds = CalcPrevSourceBounds(progress);
			this.NextScreenBounds = CalcCurrScreenBounds(progress);
			this.NextSourceBounds = CalcCurrSourceBounds(progress);
		}
	}
	#endregion
}
