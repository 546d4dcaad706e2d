/*
 * Builds the layout box for a single drawing object by double dispatch. Create rounds the float
 * bounds to whole units, computes a backward transform matrix from the absolute bounds, and then
 * lets the object call back the Visit overload for its own type. That overload stores a box of the
 * matching kind in a shared field, and Create returns that field. The fields hold the state of the
 * current Create call only, so calls on one instance must not overlap. Several Visit overloads
 * leave the result null when placeholders are turned off, and callers must handle that null.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public class DrawingBoxFactory : IDrawingObjectVisitor {
		/// <summary>
		/// Rounded bounds of the current Create call. Every box built during that call receives
		/// these bounds.
		/// </summary>
		Rectangle bounds;
		int drawingIndex;
		DrawingBox result;
		DXMatrix backwardTransformMatrix;
		/// <summary>
		/// Uses the object's own IndexInCollection as the drawing index.
		/// </summary>
		public DrawingBox Create(IDrawingObject drawingObject, RectangleF bounds) {
			return Create(drawingObject, bounds, drawingObject.IndexInCollection);
		}
		public DrawingBox Create(IDrawingObject drawingObject, RectangleF bounds, int drawingIndex) {
			// Cleared first so that a Visit overload that assigns nothing makes Create return null
			// instead of the box from an earlier call.
			result = null;
			// X and Y use the default round-half-to-even, while Width and Height round halves away
			// from zero. For example, an X of 2.5 becomes 2, but a Width of 2.5 becomes 3.
			this.bounds = new Rectangle((int)Math.Round(bounds.X), (int)Math.Round(bounds.Y), (int)Math.Round(bounds.Width, MidpointRounding.AwayFromZero), (int)Math.Round(bounds.Height, MidpointRounding.AwayFromZero));
			this.drawingIndex = drawingIndex;
			// Computed before the visit because every Visit overload passes this matrix into the
			// box it creates. The bounds come from the virtual GetAbsoluteBounds, so a subclass
			// can use different bounds for the transform than for the box.
			backwardTransformMatrix = DrawingBox.GetBackwardTransformMatrix(drawingObject, GetAbsoluteBounds());
			drawingObject.Visit(this);
			return result;
		}
		/// <summary>
		/// The base version treats the rounded local bounds as absolute.
		/// </summary>
		protected virtual Rectangle GetAbsoluteBounds() {
			return bounds;
		}
		#region IDrawingObjectVisitor Members
		public void Visit(Picture picture) {
			var image = picture.Image.DXImage;
			CYMENEX.Office.Model.RectangleOffset sourceRectangle = picture.PictureFill.SourceRectangle;
			RectangleF clipBoundsF = CalculatePictureClipBounds(sourceRectangle, image.Width, image.Height);
			result = new PictureBox(picture, bounds, Rectangle.Round(clipBoundsF), drawingIndex, backwardTransformMatrix);
		}
		/// <summary>
		/// Each side is cut by a fraction of the image size, and the remainder becomes the clip
		/// size. For example, if FromPercentage yields 0.1 for the left and 0.2 for the right on a
		/// 200-pixel-wide image, then left is 20, right is 40 and the width is 140.
		/// </summary>
		RectangleF CalculatePictureClipBounds(CYMENEX.Office.Model.RectangleOffset sourceRectangle, int imageWidth, int imageHeight) {
			float left = imageWidth * (float)DrawingValueConverter.FromPercentage(sourceRectangle.LeftOffset);
			float top = imageHeight * (float)DrawingValueConverter.FromPercentage(sourceRectangle.TopOffset);
			float right = imageWidth * (float)DrawingValueConverter.FromPercentage(sourceRectangle.RightOffset);
			float bottom = imageHeight * (float)DrawingValueConverter.FromPercentage(sourceRectangle.BottomOffset);
			RectangleF clipBoundsF = new RectangleF(left, top, imageWidth - left - right, imageHeight - top - bottom);
			return clipBoundsF;
		}
		public void Visit(Chart chart) {
			VisitChart(chart);
		}
		/// <summary>
		/// Shared by Chart and ChartEx. An unsupported chart gets a placeholder box only when
		/// placeholders are shown; otherwise the result stays null.
		/// </summary>
		void VisitChart(IChartBase chart) {
			if (chart.IsSupported)
				result = new ChartBox(chart, bounds, drawingIndex, backwardTransformMatrix);
			else if (chart.DocumentModel.ViewOptions.ShowPlaceholders)
				result = new UnsupportedChartBox(chart, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(ModelShape shape) {
			result = new ShapeBox(shape, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(GroupShape groupShape) {
			result = new GroupShapeBox(groupShape, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(ConnectionShape connectionShape) {
			result = new ShapeBox(connectionShape, bounds, drawingIndex, backwardTransformMatrix);
		}
		/// <summary>
		/// Form controls, SmartArt, slicers and timelines are drawn only as placeholder boxes, so
		/// when placeholders are hidden the result stays null.
		/// </summary>
		public void Visit(FormControlBase formControl) {
			if (!formControl.DrawingObject.DocumentModel.ViewOptions.ShowPlaceholders)
				return;
			result = new FormControlBox(formControl, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(SmartArtDiagram smartArt) {
			if (!smartArt.DrawingObject.DocumentModel.ViewOptions.ShowPlaceholders)
				return;
			result = new SmartArtGraphicBox(smartArt, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			if (!slicerFloatingObject.DrawingObject.DocumentModel.ViewOptions.ShowPlaceholders)
				return;
			result = new SlicerBox(slicerFloatingObject, bounds, drawingIndex, backwardTransformMatrix);
		}
		public virtual void Visit(TimelineFloatingObject timelineFloatingObject) {
			if (!timelineFloatingObject.DrawingObject.DocumentModel.ViewOptions.ShowPlaceholders)
				return;
			result = new TimelineBox(timelineFloatingObject, bounds, drawingIndex, backwardTransformMatrix);
		}
		public void Visit(ChartEx chartEx) {
			VisitChart(chartEx);
		}
		public void Visit(SimpleTextBox simpleTextBox) {
			result = new SimpleDrawingBox(simpleTextBox, bounds, drawingIndex, backwardTransformMatrix);
		}
		#endregion
	}
}
