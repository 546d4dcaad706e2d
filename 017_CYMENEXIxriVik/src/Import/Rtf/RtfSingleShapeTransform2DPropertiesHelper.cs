/*
 * Copies the bounds computed by GetShapeTransform2D into a shape's Transform2D and then applies
 * the RTF Rotation keyword. Offsets are copied only for child shapes, while size and flips are
 * copied for every shape. The flips must be set before ProcessRotation, because it reads them.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfSingleShapeTransform2DPropertiesHelper : RtfBoundsPropertyHelperBase<Transform2D> {
		public RtfSingleShapeTransform2DPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(Transform2D transform2D) {
			Transform2D shapeTransform2D = GetShapeTransform2D();
			if (IsChildShape()) {
				transform2D.SetOffsetXCore(shapeTransform2D.OffsetX);
				transform2D.SetOffsetYCore(shapeTransform2D.OffsetY);
			}
			transform2D.SetCxCore(shapeTransform2D.Cx);
			transform2D.SetCyCore(shapeTransform2D.Cy);
			transform2D.SetFlipHCore(shapeTransform2D.FlipH);
			transform2D.SetFlipVCore(shapeTransform2D.FlipV);
			ProcessRotation(transform2D);
		}
		void ProcessRotation(Transform2D transform2D) {
			ShapePropertiesInfo.TrySetProperty<int>(RtfDrawingKeywords.Rotation, value => {
				int modelUnits = Importer.UnitConverter.FDToModelUnits(value);
				// A rotation of zero leaves the existing rotation untouched. Each flip mirrors the
				// angle as 21600000 minus it: 5400000 with FlipH becomes 16200000, and with both
				// flips set it returns to 5400000.
				if (modelUnits != 0) {
					if (transform2D.FlipH)
						modelUnits = 21600000 - modelUnits;
					if (transform2D.FlipV)
						modelUnits = 21600000 - modelUnits;
					transform2D.SetRotationCore(modelUnits);
				}
			});
		}
	}
}
