/*
 * Keeps a floating shape's bounds vertically inside an available rectangle. The abstract validator
 * first asks CanSkipValidation; if the shape is not skipped, it moves the shape up until its
 * bottom meets the area's bottom, then down to the area's top if that pushed it too high. Because
 * of that order, a shape taller than the area ends up top-aligned. The two subclasses differ in
 * the bounding rectangle (whole page or page client area) and in which placements they check. A
 * separate validator only stops a shape from starting above the placement origin.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.IxriVik.Model;
	using System;
	using System.Drawing;

	#region ShapeVerticalPositionValidator
	abstract class ShapeVerticalPositionValidator : IShapeVerticalPositionValidator {
		#region IShapeVerticalPositionValidator Members
		public Rectangle Validate(Rectangle shapeBounds, DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo) {
			if (CanSkipValidation(run, placementInfo))
				return shapeBounds;
			Rectangle availableBounds = GetAvailableBounds(placementInfo);
			// Example: with an area from 0 to 1000, a shape at Y 950 with height 100 has its
			// bottom at 1050, so Y moves up by 50 to 900.
			if(shapeBounds.Bottom >= availableBounds.Bottom)
				shapeBounds.Y -= shapeBounds.Bottom - availableBounds.Bottom;
			// This runs after the bottom shift, so the top edge wins when the shape cannot fit
			// both limits.
			if (shapeBounds.Y < availableBounds.Top)
				shapeBounds.Y = availableBounds.Top;
			return shapeBounds;
		}
		#endregion
		protected abstract Rectangle GetAvailableBounds(FloatingObjectTargetPlacementInfo placementInfo);
		/// <summary>
		/// Skips shapes in a table cell whose text direction is not the default, and shapes whose
		/// wrap type is None.
		/// </summary>
		protected virtual bool CanSkipValidation(DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo) {
			TableCell cell = run.Paragraph.GetCell();
			if (cell != null && cell.GetActualTextDirection() != default)
				return true;
			return run.TextWrap.Type == DrawingObjectTextWrapType.None;
		}
	}
	#endregion
	#region ShapeVerticalPositionValidatorWord2010
	class ShapeVerticalPositionValidatorWord2010 : ShapeVerticalPositionValidator {
		protected override Rectangle GetAvailableBounds(FloatingObjectTargetPlacementInfo placementInfo) {
			return placementInfo.PageBounds;
		}
		/// <summary>
		/// Checks run in order: base skips first; a shape inside a table with LayoutInTableCell set
		/// is validated; footer shapes are skipped; a line-relative vertical position with a
		/// column-relative horizontal one is validated; otherwise only paragraph-relative vertical
		/// positions are validated.
		/// </summary>
		protected override bool CanSkipValidation(DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo) {
			if(base.CanSkipValidation(run, placementInfo))
				return true;
			if(placementInfo.IsInsideTable && run.ContainerProperties.LayoutInTableCell)
				return false;
			if(run.PieceTable.IsFooter)
				return true;
			IFloatingDrawingObjectPlacement placement = run.ContainerProperties;
			if (placement.VerticalPositionType == DrawingObjectVerticalPositionType.Line && placement.HorizontalPositionType == DrawingObjectHorizontalPositionType.Column)
				return false;
			return !(placement.VerticalPositionType == DrawingObjectVerticalPositionType.Paragraph);
		}
	}
	#endregion
	#region ShapeVerticalPositionValidatorWord2013
	class ShapeVerticalPositionValidatorWord2013 : ShapeVerticalPositionValidator {
		protected override Rectangle GetAvailableBounds(FloatingObjectTargetPlacementInfo placementInfo) {
			return placementInfo.PageClientBounds;
		}
		/// <summary>
		/// Unlike the 2010 rules, any shape inside a table is validated regardless of
		/// LayoutInTableCell, header shapes are skipped as well as footer shapes, and both
		/// paragraph- and line-relative vertical positions are validated.
		/// </summary>
		protected override bool CanSkipValidation(DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo) {
			if(base.CanSkipValidation(run, placementInfo))
				return true;
			if(placementInfo.IsInsideTable)
				return false;
			if(run.PieceTable.IsHeaderFooter)
				return true;
			IFloatingDrawingObjectPlacement placement = run.ContainerProperties;
			return !(placement.VerticalPositionType == DrawingObjectVerticalPositionType.Paragraph || placement.VerticalPositionType == DrawingObjectVerticalPositionType.Line);
		}
	}
	#endregion
	#region SimpleViewIShapeVerticalPositionValidator
	class SimpleViewIShapeVerticalPositionValidator : IShapeVerticalPositionValidator {
		#region IShapeVerticalPositionValidator Members
		public Rectangle Validate(Rectangle shapeBounds, DrawingObjectContainerRun run, FloatingObjectTargetPlacementInfo placementInfo) {
			// Only the top is clamped, to OriginY; the bottom is never limited, and no skip rules
			// apply.
			shapeBounds.Y = Math.Max(placementInfo.OriginY, shapeBounds.Y);
			return shapeBounds;
			#endregion
		}
	}
	#endregion
}
