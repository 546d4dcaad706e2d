/*
 * Imports a VML group and supplies the line shape and its attribute reader. The group destination
 * builds a container drawing object on open and takes finished shapes through FinishShape. On
 * close it hands its container to the enclosing container destination, whose wrapping, extent and
 * drawing properties it shares. On a canvas, one child shape can act as property source instead of
 * a child, giving its fill, outline and geometry to the canvas. WordVMLLine and its helper turn
 * from and to attributes into a line's offset and size.
 */
using System;
using System.Drawing;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region VMLGroupDestination
	public class VMLGroupDestination : VMLContainerDestinationBase {
		readonly VMLAttributeImportHelper helper;
		readonly VMLContainerDestinationBase vmlContainerDestinationBase;
		readonly WordVMLShape vmlShape;
		IDrawingObject containerShape;
		ModelShape propertySourceShape;
		public VMLGroupDestination(WordProcessingMLBaseImporter importer, VmlShapeTypeTable shapeTypeTable, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, shapeTypeTable) {
			this.vmlContainerDestinationBase = vmlContainerDestinationBase;
			this.vmlShape = new WordVMLShape(DocumentModel);
			// The helper writes the group's attributes into the parent's container and drawing
			// properties, not into objects of its own.
			this.helper = new VMLAttributeImportHelper(vmlShape, vmlContainerDestinationBase.ContainerProperties, vmlContainerDestinationBase.DrawingObjectProperties, vmlContainerDestinationBase.ShapeTypeTable);
		}
		public override DrawingObjectTextWrapType? TextWrapType {
			get { return vmlContainerDestinationBase.TextWrapType; }
			set { vmlContainerDestinationBase.TextWrapType = value; }
		}
		public override DrawingObjectTextWrapSide TextWrapSide {
			get { return vmlContainerDestinationBase.TextWrapSide; }
			set { vmlContainerDestinationBase.TextWrapSide = value; }
		}
		public override bool IsTopmostContainer { get { return false; } }
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			helper.ProcessAttributes(Importer, reader);
			// The parent's IsTopmostContainer is passed, since this group's own is always false.
			containerShape = helper.CreateContainerShape(Importer, reader, vmlContainerDestinationBase.IsTopmostContainer);
		}
		public override void FinishShape(OfficeVmlShape vmlShape, IDrawingObject drawingObject) {
			// A property-source shape is consumed and never attached. Other shapes with non-visual
			// properties are queued for deferred id assignment and then attached.
			if (IsPropertySource(vmlShape, drawingObject)) {
				ProcessAsPropertySource(drawingObject);
			}
			else {
				if (drawingObject.NonVisualDrawingProperties != null)
					Importer.DeferredAssignIdHolders.Add(drawingObject);
				AppendAsChild(drawingObject);
			}
		}
		public override void ProcessElementClose(XmlReader reader) {
			vmlContainerDestinationBase.IsInline = IsInlineShape(vmlShape);
			vmlContainerDestinationBase.FinishShape(vmlShape, containerShape);
			if (containerShape.Type == DrawingObjectType.Canvas && propertySourceShape != null)
				ApplyChildTransform();
		}
		/// <summary>
		/// Maps the property source's space onto the container extent: scale is extent divided by
		/// source size, e.g. an extent width of 2000 over a source width of 1000 gives scaleX 2,
		/// and the offsets come from the source's Transform2D.
		/// </summary>
		void ApplyChildTransform() {
			ModelCanvas canvas = (ModelCanvas)containerShape;
			float offsetX = propertySourceShape.ShapeProperties.Transform2D.OffsetX;
			float offsetY = propertySourceShape.ShapeProperties.Transform2D.OffsetY;
			float scaleX = vmlContainerDestinationBase.ContainerProperties.ExtentWidth / propertySourceShape.Size.Width;
			float scaleY = vmlContainerDestinationBase.ContainerProperties.ExtentHeight / propertySourceShape.Size.Height;
			canvas.ApplyChildTransform2DCore(offsetX, offsetY, scaleX, scaleY);
		}
		bool IsPropertySource(OfficeVmlShape vmlShape, IDrawingObject drawingObject) {
			// A shape counts as property source only when its Spt is 75, it is a plain shape, and
			// the container is a canvas; a group container never takes one.
			return vmlShape.Spt == 75 && drawingObject.Type == DrawingObjectType.Shape && containerShape.Type == DrawingObjectType.Canvas;
		}
		void ProcessAsPropertySource(IDrawingObject drawingObject) {
			// If several children qualify, each call overwrites the previous one, so the last one
			// wins for the copied properties, the child transform and the later scaling.
			propertySourceShape = (ModelShape)drawingObject;
			ModelCanvas group = (ModelCanvas)containerShape;
			vmlContainerDestinationBase.DrawingObjectProperties.CopyFrom(propertySourceShape.NonVisualDrawingProperties);
			group.Background.Fill = propertySourceShape.ShapeProperties.Fill.CloneTo(PieceTable.DocumentModel);
			group.Whole.Outline.CopyFrom(propertySourceShape.ShapeProperties.Outline);
			Transform2D child = group.GroupShapeProperties.ChildTransform2D;
			child.SetCxCore(propertySourceShape.Size.Width);
			child.SetCyCore(propertySourceShape.Size.Height);
			child.SetOffsetXCore(propertySourceShape.Offset.X);
			child.SetOffsetYCore(propertySourceShape.Offset.Y);
		}
		void AppendAsChild(IDrawingObject drawingObject) {
			DrawingObjectSetterVisitor visitor = new DrawingObjectSetterVisitor(drawingObject);
			((IDrawingObjectContainerAcceptor)containerShape).Visit(visitor);
		}
	}
	#endregion
	#region WordVMLLine
	public class WordVMLLine : WordVMLShape {
		public WordVMLLine(DocumentModel documentModel) : base(documentModel) {
			// The defaults give a line from the origin to 10 pixels, converted to model units, on
			// both axes, so a line lacking from and to still has a non-zero size.
			this.From = new PointF(0, 0);
			int shiftToPixels = documentModel.UnitConverter.PixelsToModelUnits(10);
			this.To = new PointF(shiftToPixels, shiftToPixels);
		}
		public PointF From { get; set; }
		public PointF To { get; set; }
	}
	#endregion
	#region VMLLineAttributeImportHelper
	public class VMLLineAttributeImportHelper : VMLAttributeImportHelper {
		public VMLLineAttributeImportHelper(WordVMLShape vmlShape, DrawingObjectContainerProperties containerProperties, NonVisualDrawingObjectProperties nonVisualDrawingProperties, VmlShapeTypeTable shapeTypeTable, ShapePreset predefinedPreset)
			: base(vmlShape, containerProperties, nonVisualDrawingProperties, shapeTypeTable, predefinedPreset) {
		}
		#region Properties
		protected WordVMLLine VmlShape { get { return (WordVMLLine)base.VmlShape; } }
		#endregion
		/// <summary>
		/// Size is To minus From per axis: with the defaults it is the converted 10 pixels each
		/// way, and a component is negative where To lies left of or above From.
		/// </summary>
		public override SizeF GetSize() {
			float cx = VmlShape.To.X - VmlShape.From.X;
			float cy = VmlShape.To.Y - VmlShape.From.Y;
			return new SizeF(cx, cy);
		}
		public override PointF GetOffset() {
			float x = VmlShape.From.X;
			float y = VmlShape.From.Y;
			return new PointF(x, y);
		}
		public override void ProcessAttributes(WordProcessingMLBaseImporter importer, XmlReader reader) {
			base.ProcessAttributes(importer, reader);
			PrepareFromPoint(importer, reader);
			PrepareToPoint(importer, reader);
		}
		void PrepareFromPoint(WordProcessingMLBaseImporter importer, XmlReader reader) {
			PointF coord;
			if (TryPrepareLinePointCore(importer, reader, "from", out coord))
				VmlShape.From = coord;
		}
		void PrepareToPoint(WordProcessingMLBaseImporter importer, XmlReader reader) {
			PointF coord;
			if (TryPrepareLinePointCore(importer, reader, "to", out coord))
				VmlShape.To = coord;
		}
		bool TryPrepareLinePointCore(WordProcessingMLBaseImporter importer, XmlReader reader, string keyword, out PointF coord) {
			string value = importer.ReadAttribute(reader, keyword);
			if (String.IsNullOrEmpty(value)) {
				coord = PointF.Empty;
				return false;
			}
			// Empty entries are dropped, so a value of only commas returns false and keeps the
			// default. The first entry is x and the second is y; a missing y becomes 0 and further
			// entries are ignored.
			string[] coords = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (coords.Length == 0) {
				coord = PointF.Empty;
				return false;
			}
			VmlUnitConverter converter = new VmlUnitConverter(importer.DocumentModel.UnitConverter);
			float x = converter.ToModelUnitsF(new CYMENEX.Office.Utils.DXVmlUnit(coords[0]));
			float y = coords.Length > 1 ? converter.ToModelUnitsF(new CYMENEX.Office.Utils.DXVmlUnit(coords[1])) : 0;
			coord = new PointF(x, y);
			return true;
		}
	}
	#endregion
}
