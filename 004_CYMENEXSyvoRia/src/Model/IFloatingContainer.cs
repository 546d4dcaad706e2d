/*
 * Positions and sizes floating drawing objects. Every member except Locks, GetResizingAnchorType
 * and the two range notifications takes the DrawingObject it acts on, so the container is asked
 * about a given object rather than bound to one. It reads and writes anchor type, resizing
 * behavior, from and to anchor points, size, coordinates and rotation, and it shifts or scales
 * objects.
 */
using CYMENEX.Office.Drawing;
namespace CYMENEX.SyvoRia.Model {
	public interface IFloatingContainer {
		ISupportsNoChangeAspect Locks { get; set; }
		AnchorType GetAnchorType(DrawingObject drawingObject);
		void SetAnchorType(DrawingObject drawingObject, AnchorType value);
		AnchorType GetResizingBehavior(DrawingObject drawingObject);
		void SetResizingBehavior(DrawingObject drawingObject, AnchorType value);
		AnchorData GetAnchorData(DrawingObject drawingObject);
		/// <summary>
		/// Offsets come Y before X, here and in Move; swapping them moves the object along the
		/// wrong axis.
		/// </summary>
		void MoveOnDrag(DrawingObject drawingObject, float angleInDegrees, float offsetY, float offsetX);
		void OnRangeRemoving(RemoveRangeNotificationContext context);
		void OnRangeInserting(InsertRangeNotificationContext context);
		AnchorType GetResizingAnchorType();
		AnchorPoint GetFrom(DrawingObject drawingObject);
		void SetFrom(DrawingObject drawingObject, AnchorPoint value);
		AnchorPoint GetTo(DrawingObject drawingObject);
		void SetTo(DrawingObject drawingObject, AnchorPoint value);
		float GetHeight(DrawingObject drawingObject);
		void SetHeight(DrawingObject drawingObject, float value);
		float GetWidth(DrawingObject drawingObject);
		void SetWidth(DrawingObject drawingObject, float value);
		float GetCoordinateX(DrawingObject drawingObject);
		void SetCoordinateX(DrawingObject drawingObject, float value);
		float GetCoordinateY(DrawingObject drawingObject);
		void SetCoordinateY(DrawingObject drawingObject, float value);
		void SetIndependentWidth(DrawingObject drawingObject, float value);
		void SetIndependentHeight(DrawingObject drawingObject, float value);
		void Move(DrawingObject drawingObject, float offsetY, float offsetX);
		/// <summary>
		/// noChangeAspect is passed on each call, separate from the Locks property.
		/// </summary>
		void EnlargeWidth(DrawingObject drawingObject, float scale, bool noChangeAspect);
		void EnlargeHeight(DrawingObject drawingObject, float scale, bool noChangeAspect);
		void ReduceWidth(DrawingObject drawingObject, float scale, bool noChangeAspect);
		void ReduceHeight(DrawingObject drawingObject, float scale, bool noChangeAspect);
		void ApplyToDrawingObject(DrawingObject drawingObject);
		void SetRotation(DrawingObject drawingObject, int rotation);
		void NormalizeAnchorPoints(DrawingObject drawingObject);
		void CheckAnchorPoints(DrawingObject drawingObject);
	}
}
