/*
 * Shared base for the horizontal and vertical time indicators: each subclass supplies an image
 * index and its bounds, while the skin element name and the drawing step are common, with Draw
 * handing the item to a TimeIndicatorPainter.
 */
#region Using Directives
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using DrawingRectangle = System.Drawing.Rectangle;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeIndicatorBaseItem
	public abstract class TimeIndicatorBaseItem : ViewInfoItem {
		protected TimeIndicatorBaseItem()
			: base() {
		}
		public abstract int ImageIndex { get; }
		public abstract DrawingRectangle CalculateBounds(DrawingRectangle availableBounds, int position, CYMENEX.Utils.Drawing.GraphicsCache cache);
		public string SkinElementName { get { return SchedulerSkins.SkinTimeIndicator; } }
		internal override System.Drawing.Color ForeColor { get; set; }
		public override void Draw(CYMENEX.Utils.Drawing.GraphicsCache cache, IViewInfoItemPainter painter) {
			// A painter that is not a TimeIndicatorPainter makes this cast throw
			// InvalidCastException.
			TimeIndicatorPainter timeIndicatorPainter = (TimeIndicatorPainter)painter;
			timeIndicatorPainter.DrawCurrentTimeItem(cache, this);
		}
	}
	#endregion
}
