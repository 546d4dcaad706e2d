/*
 * Two drawing-objects containers share a base and differ only in how they handle the background
 * shape. The plain one has no background shape and rejects requests to fill its properties. The
 * other creates a background shape container after the base items, or takes one from the stream
 * while reading, and fills its drawing properties before writing.
 */
using System.IO;

namespace CYMENEX.IxriVik.Import.Doc {
	#region OfficeArtDrawingObjectsContainer
	public class OfficeArtDrawingObjectsContainer : OfficeArtDrawingObjectsContainerBase {
		public static OfficeArtDrawingObjectsContainer FromStream(BinaryReader reader) {
			OfficeArtDrawingObjectsContainer result = new OfficeArtDrawingObjectsContainer();
			result.Read(reader);
			return result;
		}
		protected OfficeArtDrawingObjectsContainer() {
		}
		public OfficeArtDrawingObjectsContainer(byte location, int drawingId, int shapeIdentifier) : base(location, drawingId, shapeIdentifier) {
		}
		#region Background
		/// <summary>
		/// Returns null, so callers must check before using the background shape of this variant.
		/// </summary>
		public override OfficeArtShapeContainer BackgroundShape { get { return null; } }
		public override void SetBackgroundShapeProperties() {
			Office.Utils.Exceptions.ThrowInternalException();
		}
		#endregion
	}
	#endregion
	#region OfficeArtDrawingObjectsContainerSupprortsBackgroundShape
	public class OfficeArtDrawingObjectsContainerSupprortsBackgroundShape : OfficeArtDrawingObjectsContainerBase {
		const int fBackground = 0x00000400;
		OfficeArtShapeContainer backgroundShape;
		public static OfficeArtDrawingObjectsContainerSupprortsBackgroundShape FromStream(BinaryReader reader) {
			OfficeArtDrawingObjectsContainerSupprortsBackgroundShape result = new OfficeArtDrawingObjectsContainerSupprortsBackgroundShape();
			result.Read(reader);
			return result;
		}
		protected OfficeArtDrawingObjectsContainerSupprortsBackgroundShape() {
		}
		public OfficeArtDrawingObjectsContainerSupprortsBackgroundShape(byte location, int drawingId, int shapeIdentifier) : base(location, drawingId, shapeIdentifier) {
		}
		protected override void CreateShapeItems(byte location, int shapeIdentifier) {
			base.CreateShapeItems(location, shapeIdentifier);
			this.backgroundShape = CreateBackgroundShape(shapeIdentifier);
			Items.Add(backgroundShape);
		}
		#region Background
		public override OfficeArtShapeContainer BackgroundShape { get { return backgroundShape; } }
		OfficeArtShapeContainer CreateBackgroundShape(int shapeIdentifier) {
			// Shape type 1, neither topmost nor a group member, so it gets a client anchor; the
			// background flag is ORed into the record's existing flags.
			OfficeArtShapeContainer result = new OfficeArtShapeContainer(1, false, false);
			result.ShapeRecord.Flags |= fBackground;
			result.ShapeRecord.ShapeIdentifier = shapeIdentifier;
			return result;
		}
		public override void SetBackgroundShapeProperties() {
			System.Collections.Generic.List<Office.Utils.IOfficeDrawingProperty> list = BackgroundShape.ArtProperties.Properties;
			System.Drawing.Color fillColor = BackgroundShape.ArtProperties.FillColor;
			// Fill color and fill style are added only when a fill color is set, and the other
			// four entries are always appended, so each call adds four or six properties.
			if (!Utils.DXColor.IsEmpty(fillColor)) {
				list.Add(new Office.Utils.DrawingFillColor(fillColor));
				list.Add(new Office.Utils.DrawingFillStyleBooleanProperties());
			}
			list.Add(new Office.Utils.DrawingLineWidth());
			list.Add(new Office.Utils.DrawingLineStyleBooleanProperties());
			list.Add(new Office.Utils.DrawingBlackWhiteMode(Office.Utils.BlackWhiteMode.White));
			list.Add(new Office.Utils.DrawingShapeBooleanProperties());
		}
		#endregion
		protected override bool TryRead(BinaryReader reader, Office.Utils.OfficeArtRecordHeader header) {
			// At this level every shape container record (0xF004) becomes the background shape;
			// all other records go to the base reader.
			if (header.TypeCode == 0xF004) {
				this.backgroundShape = OfficeArtShapeContainer.FromStream(reader, header);
				return true;
			}
			return base.TryRead(reader, header);
		}
		protected override void WriteCore(BinaryWriter writer) {
			// SetBackgroundShapeProperties must run before writing, or this debug assertion fails
			// on the empty property list.
			System.Diagnostics.Debug.Assert(BackgroundShape.ArtProperties.Properties.Count > 0);
			base.WriteCore(writer);
		}
	}
	#endregion
}
