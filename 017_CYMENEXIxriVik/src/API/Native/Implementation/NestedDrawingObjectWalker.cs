/*
 * Flattens the shapes nested inside a group or canvas into one depth-first, pre-order sequence.
 * Each child comes before its own descendants, the outer shape itself is not yielded, and a shape
 * of any other type yields nothing.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	static class NestedDrawingObjectWalker {
		public static IEnumerable<NestedShape> Walk(DrawingObject shape) {
			foreach (NativeDrawingObject drawingObject in EnumerateChildren(shape))
				yield return drawingObject;
		}

		static IEnumerable<NativeDrawingObject> EnumerateChildren(DrawingObject drawingObject) {
			if (drawingObject.Type == ShapeType.Group) {
				foreach (NativeDrawingObject shape in EnumerateItems(drawingObject.GroupItems))
					yield return shape;
			}
			if (drawingObject.Type == ShapeType.Canvas) {
				foreach (NativeDrawingObject shape in EnumerateItems(drawingObject.CanvasItems))
					yield return shape;
			}
		}

		static IEnumerable<NativeDrawingObject> EnumerateItems(IEnumerable<NestedShape> items) {
			// Every item is cast to NativeDrawingObject, so an item of another type throws
			// InvalidCastException while the sequence is being enumerated.
			foreach (NativeDrawingObject childObject in items) {
				yield return childObject;
				foreach (NativeDrawingObject shape in EnumerateChildren(childObject))
					yield return shape;
			}
		}
	}
}
