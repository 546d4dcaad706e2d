/*
 * Two watermark variants of drawing objects: a shape-based text watermark and a picture-based
 * image watermark. Each reports ShapeType.Watermark, hides the usual shape or picture format by
 * returning null, and instead exposes a NativeWatermarkFormat built for its kind.
 */
using System;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingWatermark
	class NativeDrawingWatermark : NativeDrawingShapeBase {
		internal NativeDrawingWatermark(NativeSubDocument subDocument, ModelWatermark modelWatermark, NativeShape owner)
			: base(subDocument, modelWatermark, owner) {
			ModelWatermark = modelWatermark;
			// The ModelWatermark overload fixes the format to text mode.
			NativeWatermarkFormat = new NativeWatermarkFormat(modelWatermark);
		}
		NativeWatermarkFormat NativeWatermarkFormat { get; set; }
		ModelWatermark ModelWatermark { get; set; }
		public override ShapeType Type {
			get { return ShapeType.Watermark; }
		}
		public override ShapeFormat ShapeFormat {
			get { return null; }
		}
		public override WatermarkFormat WatermarkFormat {
			get { return NativeWatermarkFormat; }
		}
		protected override bool CanRotate() {
			// The rotation lock comes from the watermark's own DrawingLocks, not from shape
			// properties.
			return !ModelWatermark.DrawingLocks.NoRotate;
		}
	}
	#endregion

	class NativeDrawingPictureWatermark : NativeDrawingPicture {
		internal NativeDrawingPictureWatermark(NativeSubDocument subDocument, ModelPicture modelPicture, NativeShape owner)
			: base(subDocument, modelPicture, owner) {
			// The ModelPicture overload fixes the format to image mode.
			NativeWatermarkFormat = new NativeWatermarkFormat(modelPicture);
		}
		NativeWatermarkFormat NativeWatermarkFormat { get; set; }
		public override ShapeType Type {
			get { return ShapeType.Watermark; }
		}
		public override PictureFormat PictureFormat {
			get { return null; }
		}
		public override WatermarkFormat WatermarkFormat {
			get { return NativeWatermarkFormat; }
		}
	}
}
