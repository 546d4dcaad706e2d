/*
 * Positions the horizontal current-time circle at the right edge of the available area, at a given
 * vertical position, with no size of its own.
 */
#region Using Directives

namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler.Internal;

	#endregion

	public class HorizontalTimeIndicatorCircleItem : TimeIndicatorCircleBaseItem {
		#region Properties

		internal override Color ForeColor { get; set; }

		#endregion

		/// <summary>
		/// The point is (availableBounds.Right, position), and its size comes from the override
		/// below.
		/// </summary>
		public override Rectangle CalculateBounds(Rectangle availableBounds, int position) {
			Size preferredSize = CalcContentSize(null, availableBounds);
			return new Rectangle(new Point(availableBounds.Right, position), preferredSize);
		}
		/// <summary>
		/// Replaces the base 3-pixel-wide size with an empty one.
		/// </summary>
		protected internal override Size CalcContentSize(GraphicsCache cache, Rectangle availableBounds) {
			return Size.Empty;
		}
	}
}
