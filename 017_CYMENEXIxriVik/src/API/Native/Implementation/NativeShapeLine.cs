/*
 * Exposes a drawing object's outline as a public line. Most properties pass straight to the model
 * outline, while colour and fill go through a NativeLineFillFormat that reads and writes the
 * outline's fill. Thickness is converted between points and integer model units, and releasing the
 * line disposes its fill format before the base release.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	class NativeShapeLine : ModelObjectWrapper<Outline>, ShapeLine {
		internal NativeShapeLine(NativeDrawingObject drawingObject)
			: base(drawingObject.GetOutline()) {
				Guard.ArgumentNotNull(drawingObject, "drawingObject");

			this.DrawingObject = drawingObject;
			// The fill format keeps a reference back to this line for its model fill and its style
			// fallback.
			this.NativeFillFormat = new NativeLineFillFormat(this);
		}
		#region Properties

		internal NativeSubDocument Document { get { return this.DrawingObject.Document; } }

		internal Model.DocumentModel DocumentModel { get { return this.DrawingObject.DocumentModel; } }

		NativeDrawingObject DrawingObject { get; set; }
		internal NativeLineFillFormat NativeFillFormat { get; private set; }
		/// <summary>
		/// Raw model fill slot that the fill format reads and writes; setting it leaves the cached
		/// native fill alone, and GetFill rebuilds that wrapper when it sees a different object.
		/// </summary>
		internal IDrawingFill ModelFill {
			get { return this.ModelObject.Fill; }
			set {
				this.ModelObject.Fill = value;
			}
		}

		public LineArrowSize BeginArrowLength {
			get { return this.ModelObject.HeadLength; }
			set { this.ModelObject.HeadLength = value; }
		}
		public LineArrowType BeginArrowType {
			get { return this.ModelObject.HeadType; }
			set { this.ModelObject.HeadType = value; }
		}
		public LineArrowSize BeginArrowWidth {
			get { return this.ModelObject.HeadWidth; }
			set { this.ModelObject.HeadWidth = value; }
		}
		public LineCapType CapType {
			get { return this.ModelObject.EndCapStyle; }
			set { this.ModelObject.EndCapStyle = value; }
		}
		/// <summary>
		/// Colour goes through the fill format, so reading an automatic line fill returns the
		/// style's line colour, and writing replaces the fill with a solid one when the colour
		/// differs.
		/// </summary>
		public Color Color {
			get { return this.NativeFillFormat.Color; }
			set { this.NativeFillFormat.Color = value; }
		}
		public LineCompoundType CompoundType {
			get { return this.ModelObject.CompoundType; }
			set { this.ModelObject.CompoundType = value; }
		}
		public LineDashType DashType {
			get { return this.ModelObject.Dashing; }
			set { this.ModelObject.Dashing = value; }
		}
		public LineArrowSize EndArrowLength {
			get { return this.ModelObject.TailLength; }
			set { this.ModelObject.TailLength = value; }
		}
		public LineArrowType EndArrowType {
			get { return this.ModelObject.TailType; }
			set { this.ModelObject.TailType = value; }
		}
		public LineArrowSize EndArrowWidth {
			get { return this.ModelObject.TailWidth; }
			set { this.ModelObject.TailWidth = value; }
		}
		public LineJoinType JoinType {
			get { return this.ModelObject.JoinStyle; }
			set { this.ModelObject.JoinStyle = value; }
		}
		public LineAlignment LineAlignment {
			get { return this.ModelObject.StrokeAlignment; }
			set { this.ModelObject.StrokeAlignment = value; }
		}
		public LineType LineType {
			get { return this.ModelObject.Type; }
			set { this.ModelObject.Type = value; }
		}
		public float Thickness {
			// The model width is an integer, so the setter rounds the converted value with
			// Math.Round, whose default rounds a midpoint to the even neighbour.
			get { return this.DocumentModel.UnitConverter.ModelUnitsToPointsF(this.ModelObject.Width); }
			set { this.ModelObject.Width = (int)Math.Round(this.DocumentModel.UnitConverter.PointsToModelUnitsF(value)); }
		}

		public LineFillFormat Fill { get { return this.NativeFillFormat; } }

		#endregion

		#region Methods
		protected override void OnModelObjectReleased() {
			this.NativeFillFormat.Dispose();
			base.OnModelObjectReleased();
		}

		/// <summary>
		/// Lets the fill format reach the owning object's style for automatic fills.
		/// </summary>
		internal IDrawingFill GetStyleLineFill() => DrawingObject.GetStyleLineFill();
		#endregion
	}
}
