/*
 * Lays out a separator in a button panel. The image size is rotated for vertical layouts, and its
 * length across the panel is stretched to the painter's client rectangle. The painter then wraps
 * it in full bounds, and the offset is adjusted for direction.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.ButtonPanel {
	public class BaseSeparatorInfo : BaseButtonInfo {
		public BaseSeparatorInfo(IBaseButton separator) : base(separator, false) { }

		/// <summary>
		/// The separator always reports Normal and ignores any state assigned to it.
		/// </summary>
		public override ObjectState State { get { return ObjectState.Normal; } set { } }

		public override void Calc(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect, bool isHorizontal, bool calcIsLeft) {
			painter = painter.GetButtonPainter(Button.GetType());
			Content = Rectangle.Empty;
			ImageBounds = Rectangle.Empty;
			UpdateActualImage(painter);
			bool buttonHasItsOwnImage = CheckImage(Button.Properties);
			Size imageSize = GetImageSize(buttonHasItsOwnImage);
			// For vertical layouts, width and height are swapped: an 8x4 image becomes 4x8.
			if(!isHorizontal) imageSize = new Size(imageSize.Height, imageSize.Width);
			GetMinSize(painter, false, buttonHasItsOwnImage);
			// Bounds holds maxRect only while the painter's client rectangle is read; it is
			// replaced below.
			Bounds = maxRect;
			if(isHorizontal) {
				Rectangle client = painter.GetObjectClientRectangle(this);
				imageSize.Height = client.Height;
			} else {
				Rectangle client = painter.GetObjectClientRectangle(this);
				imageSize.Width = client.Width;
			}
			Rectangle fullBounds = painter.CalcBoundsByClientRectangle(this, new Rectangle(Point.Empty, imageSize));
			// Content and ImageBounds are read only after Bounds takes its final value.
			offset = UpdateOffset(offset, fullBounds.Size, isHorizontal, calcIsLeft);
			Bounds = new Rectangle(offset, fullBounds.Size);
			Content = painter.GetObjectClientRectangle(this);
			ImageBounds = Content;
		}

		public override Size CalcMinSize(GraphicsCache cache, BaseButtonPainter painter) {
			painter = painter.GetButtonPainter(Button.GetType());
			UpdateActualImage(painter);
			bool buttonHasItsOwnImage = CheckImage(Button.Properties);
			Size imageSize = GetImageSize(buttonHasItsOwnImage);
			// The minimum size is one pixel thick: an 8-wide image gives 8x1 horizontally and 1x8
			// vertically, before the painter adds its margins.
			if(((BaseButton)Button).GetOwner().Orientation == Orientation.Vertical) imageSize = new Size(1, imageSize.Width);
			else imageSize = new Size(imageSize.Width, 1);
			var rect = new Rectangle(Point.Empty, imageSize);
			return painter.CalcBoundsByClientRectangle(this, rect).Size;
		}
	}
}
