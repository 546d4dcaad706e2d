/*
 * Folds one floating (not inline) drawing-object box into a paragraph's heights. If the object's
 * text wrap is None, the heights are returned unchanged. Otherwise the box is updated, its outline
 * is rotated by the object's angle, and the bounding width can raise MaxFloatingObjectWidth; every
 * other value is copied through.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Tables.Native {
	#region FloatingObjectHeightsCalculatorState
	internal class FloatingObjectHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public FloatingObjectHeightsCalculatorState(Paragraph paragraph) : base(paragraph) {
		}

		public override ParagraphHeights CalculateHeights(Box box, ParagraphHeights heights) {
			IDrawingObjectBox drawingObjectBox = box as IDrawingObjectBox;
			Debug.Assert(drawingObjectBox != null);

			DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
			Debug.Assert(drawingObjectRun.Inline == false);

			if (drawingObjectRun.TextWrap.Type == DrawingObjectTextWrapType.None)
				return heights;

			FloatingObjectSizeController sizeController = new FloatingObjectSizeController(PieceTable, null);
			// Updates the box from the run before its outline bounds are read below.
			sizeController.UpdateFloatingObjectBox(drawingObjectBox, drawingObjectRun);

			float angle = DocumentModel.UnitConverter.ModelUnitsToDegreeF(drawingObjectRun.DrawingObject.RotationAngle);

			RectangleF rotatedRect = RectangleUtils.BoundingRectangle(drawingObjectBox.RelativeOutlineBounds, angle);

			// The rotated width is truncated to int and kept only when it is larger, e.g. 120.7
			// becomes 120 and loses to an earlier 150.
			int maxFloatingObjectWidth = Math.Max((int)rotatedRect.Width, heights.MaxFloatingObjectWidth);

			return new ParagraphHeights(heights.MaxAscentAndFree, heights.MaxDescent, maxFloatingObjectWidth, 
				heights.MinHeight, heights.MaxHeight, heights.MaxSpaceHeight);
		}
	}
	#endregion
}
