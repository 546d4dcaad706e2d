/*
 * Positions the vertical current-time circle at a given horizontal position along the top of the
 * available area, with no size of its own.
 */
#region Using Directives

namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing;
	using CYMENEX.XtraScheduler.Internal;

	#endregion

	public class VerticalTimeIndicatorCircleItem : TimeIndicatorCircleBaseItem {
		#region Properties

		internal override Color ForeColor { get; set; }

		#endregion

		/// <summary>
		/// The point is (position, availableBounds.Top), and the size comes from the override
		/// below.
		/// </summary>
		public override Rectangle CalculateBounds(Rectangle availableBounds, int position) {
			Size preferredSize = CalcContentSize(null, availableBounds);
			return new Rectangle(new Point(position, availableBounds.Top), preferredSize);
		}
		/// <summary>
		/// Overrides the base 3-pixel-wide size with an empty one.
		/// </summary>
		protected internal override Size CalcContentSize(CYMENEX.Utils.Drawing.GraphicsCache cache, Rectangle availableBounds) {
			return Size.Empty;
		}
	}
}
