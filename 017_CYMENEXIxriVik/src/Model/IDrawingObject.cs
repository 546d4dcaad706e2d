/*
 * Declares the disposable model contract for drawing objects. It covers geometry such as offset,
 * size, rotation and extended bounds, along with locks, the owning container, type, watermark flag
 * and shape id. It also covers cloning through a copy manager, reacting to container resize,
 * insertion and removal, visitor dispatch, and cached-image rendering within given bounds.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObject : IDisposable {
		#region Properties

		PointF Offset { get; set; }
		SizeF Size { get; set; }
		float Width { get; set; }
		float Height { get; set; }
		RectangleF ExtendedBounds { get; }
		int RotationAngle { get; set; }
		bool NeedToSwap { get; }
		bool HasEffects { get; }
		PieceTable PieceTable { get; }

		ICommonDrawingLocks Locks { get; }

		IDrawingObjectContainer Container { get; set; }
		DrawingObjectType Type { get; }
		NonVisualDrawingObjectProperties NonVisualDrawingProperties { get; }
		bool IsWatermark { get; }
		Guid ShapeId { get; }
		#endregion
		int GetEffectiveRotationAngle();
		IDrawingObject Clone(DocumentModelCopyManager copyManager);
		void OnContainerSizeChanged(bool keepAspectRatio);
		SizeF CalculateMinSize();
		void Accept(IDrawingObjectVisitor visitor);
		void ResetCachedImage();
		Rectangle GetRenderBounds();
		void OnContainerRemove();
		void OnContainerInsert();
		OfficeImage GetCachedImage(Rectangle bounds);
	}
}
