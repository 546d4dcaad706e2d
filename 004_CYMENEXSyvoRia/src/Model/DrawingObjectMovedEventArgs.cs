/*
 * Reports a moved drawing object along with its real vertical and horizontal offsets.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class DrawingObjectMovedEventArgs : EventArgs {
		/// <summary>
		/// The Y offset comes before the X offset, and a null drawing object is rejected.
		/// </summary>
		public DrawingObjectMovedEventArgs(DrawingObject drawingObject, float realOffsetY, float realOffsetX) {
			Guard.ArgumentNotNull(drawingObject, "DrawingObject");
			DrawingObject = drawingObject;
			this.RealOffsetY = realOffsetY;
			this.RealOffsetX = realOffsetX;
		}
		public DrawingObject DrawingObject { get; }
		public float RealOffsetX { get; }
		public float RealOffsetY { get; }
	}
}
