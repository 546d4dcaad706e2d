/*
 * Carries the drawing, typed by its interface, that is involved in a drawing collection change;
 * null is rejected.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class DrawingObjectsCollectionChangedEventArgs : EventArgs {
		public DrawingObjectsCollectionChangedEventArgs(IDrawingObject drawing) {
			Guard.ArgumentNotNull(drawing, nameof(drawing));
			Drawing = drawing;
		}
		public IDrawingObject Drawing { get; }
	}
}
