/*
 * Exposes a plain model shape as a drawing object of type Shape, with a shape format wrapper built
 * in the constructor and released before the base release. Rotation is refused when the shape's
 * NoRotate lock is set.
 */
using System.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	class NativeDrawingShape : NativeDrawingShapeBase {
		/// <summary>
		/// Fixed original size that these shapes use as the reference for their scale calculations.
		/// </summary>
		internal static readonly SizeF DefaultSize = new SizeF(1440, 1440);

		internal NativeDrawingShape(NativeSubDocument subDocument, ModelShape modelShape, NativeShape owner) :
			base(subDocument, modelShape, owner) {
			ModelShape = modelShape;
			NativeShapeFormat = new NativeShapeFormat(Document, modelShape);
		}
		NativeShapeFormat NativeShapeFormat { get; set; }
		internal ModelShape ModelShape { get; set; }

		public override ShapeType Type {
			get { return ShapeType.Shape; }
		}
		public override ShapeFormat ShapeFormat {
			get { return NativeShapeFormat; }
		}

		protected override bool CanRotate() {
			return !ModelShape.DrawingShapeProperties.Locks.NoRotate;
		}

		protected internal override SizeF GetOriginalSize() {
			return DefaultSize;
		}

		protected override void OnModelObjectReleased() {
			this.NativeShapeFormat.ReleaseModelObject();
			base.OnModelObjectReleased();
		}
	}
}
