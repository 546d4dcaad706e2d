/*
 * Adjusts an imported drawing object's size and position for its outline, with each subclass's
 * Multiplier scaling the outline width. Text boxes with a visible outline widen and shift up.
 * Other outlined objects shrink on both axes and shift inward. Without a visible outline, the
 * source values pass through unchanged.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	public abstract class DrawingObjectBoundsAdjusterBase {
		readonly Size sourceSize;
		readonly Point sourcePoint;
		readonly Color outlineColor;
		readonly int outlineWidth;
		readonly bool isTextBox;
		protected abstract int Multiplier { get; }
		protected DrawingObjectBoundsAdjusterBase(Size sourceSize, PointF sourcePoint, Color outlineColor, int outlineWidth, bool isTextBox) {
			this.sourceSize = sourceSize;
			this.sourcePoint = Point.Round(sourcePoint);
			this.outlineColor = outlineColor;
			this.outlineWidth = outlineWidth;
			this.isTextBox = isTextBox;
		}
		/// <summary>
		/// Example for a non-text box 100x50 with Multiplier 2 and width 3: 100-12=88 by 50-12=38;
		/// as a text box it is 106x50.
		/// </summary>
		public Size AdjustActualSize() {
			if (isTextBox && !DXColor.IsTransparentOrEmpty(outlineColor))
				return new Size(sourceSize.Width + Multiplier * outlineWidth, sourceSize.Height );
			else
				if (!DXColor.IsTransparentOrEmpty(outlineColor))
					return new Size(sourceSize.Width - 2 * Multiplier * outlineWidth, sourceSize.Height - 2 * Multiplier * outlineWidth);
				else
					return sourceSize;
		}
		public Point AdjustOffset() {
			if (isTextBox && !DXColor.IsTransparentOrEmpty(outlineColor))
					return new Point(sourcePoint.X, sourcePoint.Y - Multiplier * outlineWidth/2);
			else
				if (!DXColor.IsTransparentOrEmpty(outlineColor))
					return new Point(sourcePoint.X + Multiplier * outlineWidth, sourcePoint.Y + Multiplier * outlineWidth);
				else
					return sourcePoint;
		}
	}
}
