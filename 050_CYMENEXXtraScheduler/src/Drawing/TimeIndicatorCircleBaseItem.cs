/*
 * Base for the current-time indicator circles: subclasses place the item with CalculateBounds, and
 * Draw hands it to the time indicator painter under a fixed skin element name.
 */
#region Using Directives

namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing;
	using CYMENEX.XtraScheduler.Internal;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Skins;

	#endregion

	public abstract class TimeIndicatorCircleBaseItem : ViewInfoItem {
		public abstract Rectangle CalculateBounds(Rectangle availableBounds, int position);

		#region Properties

		public string SkinElementName {
            get { return SchedulerSkins.SkinTimeIndicatorCircle; }
		}
		internal override Color ForeColor { get; set; }
		#endregion

		/// <summary>
		/// The painter must be a TimeIndicatorPainter, or the cast throws.
		/// </summary>
		public override void Draw(GraphicsCache cache, IViewInfoItemPainter painter) {
			((TimeIndicatorPainter)painter).DrawCurrentTimeCircleItem(cache, this);
		}

		/// <summary>
		/// Default size is 3 pixels wide and the full available height.
		/// </summary>
		protected internal override Size CalcContentSize(GraphicsCache cache, Rectangle availableBounds) {
			return new Size(3, availableBounds.Height);
		}
	}
}
