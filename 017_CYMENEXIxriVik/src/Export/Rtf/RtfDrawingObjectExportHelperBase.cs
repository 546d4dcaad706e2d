/*
 * Exports a drawing object's RTF shape properties through a visitor. Export calls Accept, which
 * dispatches to the Visit method for the concrete type. Each Visit method then runs property
 * helpers in a fixed order, and each helper writes to the shared RtfBuilder. Subclasses decide
 * whether the object is a child, how container locks are written, and which shape-property helpers
 * are used. Text box content is not written here: it is handed to the callback supplied at
 * construction, inside a shape-text group.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Export;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfDrawingObjectExportHelperBase
	public abstract class RtfDrawingObjectExportHelperBase : RtfShapeExportHelperBase<IDrawingObject>, IDrawingObjectVisitor {
		#region Fields
		readonly RtfDocumentExporterOptions documentExporterOptions;
		/// <summary>
		/// Called with the text box's own piece table, so nested document content is exported by
		/// the caller's exporter.
		/// </summary>
		readonly Action<PieceTable> exportTextBoxPieceTable;
		#endregion
		protected RtfDrawingObjectExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder, RtfDocumentExporterOptions documentExporterOptions, Action<PieceTable> exportTextBoxPieceTable) : base(pieceTable, rtfBuilder) {
			this.documentExporterOptions = documentExporterOptions;
			this.exportTextBoxPieceTable = exportTextBoxPieceTable;
		}
		protected RtfDocumentExporterOptions Options { get { return documentExporterOptions; } }
		#region Properties
		/// <summary>
		/// Passed to every non-visual properties helper so that it can write either the child or
		/// the top-level form.
		/// </summary>
		protected abstract bool ISChildDrawingObject { get; }
		#endregion
		public override void Export(IDrawingObject drawingObject) {
			// Double dispatch: Accept calls back one of the IDrawingObjectVisitor.Visit methods
			// below.
			drawingObject.Accept(this);
		}
		protected virtual RtfShapeExportHelperBase<ShapeProperties> CreateShapePropertiesExportHelper(ModelShapeBase shapeBase) {
			return new RtfShapePropertiesExportHelper(PieceTable, RtfBuilder, shapeBase.ShapeStyle, GetPredefinedTypeCode(shapeBase));
		}
		protected virtual RtfShapeExportHelperBase<ShapeProperties> CreatePictureShapePropertiesExportHelper() {
			return new RtfShapePropertiesExportHelper(PieceTable, RtfBuilder, 75);
		}
		protected abstract void ProcessContainerLocks(bool noChangeAspectDefaultValue);
		protected virtual void ProcessNonVisualDrawingProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
		}
		/// <summary>
		/// Checks are done in order. A watermark returns 136 even if it is a ModelShape. A
		/// non-shape such as a connector returns null. A shape flagged as a text box returns 202. A
		/// predefined-geometry shape that has text box content returns 100. Anything else returns
		/// null.
		/// </summary>
		protected int? GetPredefinedTypeCode(ModelShapeBase shapeBase) {
			if (shapeBase.IsWatermark)
				return 136;
			ModelShape shape = shapeBase as ModelShape;
			if (shape == null)
				return null;
			if(shape.DrawingShapeProperties.TextBox)
				return 202;
			if ((ModelShapeType.PredefinedGeometry == shape.ShapeProperties.ShapeType) && shape.TextBox != null)
				return 100;
			return null;
		}
		protected virtual void ProcessGroupShapeProperties(GroupShapeProperties groupShapeProperties) {
			RtfGroupShapePropertiesExportHelper groupShapePropertiesExportHelper = new RtfGroupShapePropertiesExportHelper(PieceTable, RtfBuilder);
			groupShapePropertiesExportHelper.Export(groupShapeProperties);
		}
		void ProcessBodyProperties(DrawingTextBodyProperties bodyProperties) {
			RtfTextBodyPropertiesExportHelper bodyPropertiesExportHelper = new RtfTextBodyPropertiesExportHelper(PieceTable, RtfBuilder);
			bodyPropertiesExportHelper.Export(bodyProperties);
		}
		void ProcessShapeProperties(ModelShapeBase shapeBase) {
			RtfShapeExportHelperBase<ShapeProperties> shapePropertiesExportHelper = CreateShapePropertiesExportHelper(shapeBase);
			shapePropertiesExportHelper.Export(shapeBase.ShapeProperties);
		}
		void ProcessPictureShapeProperties(ShapeProperties shapeProperties) {
			RtfShapeExportHelperBase<ShapeProperties> pictureShapePropertiesExportHelper = CreatePictureShapePropertiesExportHelper();
			pictureShapePropertiesExportHelper.Export(shapeProperties);
		}
		void ProcessTextBoxContent(ModelShape shape) {
			if (shape.TextBox == null)
				return;
			// The callback runs inside the shape-text group, so everything it writes is enclosed
			// in that group.
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeText), () => exportTextBoxPieceTable(shape.TextBox.Content.PieceTable));
		}
		void ProcessBlipFill(DrawingBlipFill blipFill) {
			RtfDrawingBlipFillExportHelper blipFillExportHelper = new RtfDrawingBlipFillExportHelper(PieceTable, RtfBuilder);
			blipFillExportHelper.Export(blipFill);
		}
		void ProcessPictureContent(ModelPicture picture) {
			RtfDrawingObjectPictureExportHelper pictureexportHelper = new RtfDrawingObjectPictureExportHelper(PieceTable, RtfBuilder, documentExporterOptions);
			pictureexportHelper.Export(picture);
		}
		void ProcessChartContent(ModelChart chart) {
			RtfDrawingObjectChartExportHelper chartExportHelper = new RtfDrawingObjectChartExportHelper(PieceTable, RtfBuilder, documentExporterOptions);
			chartExportHelper.Export(chart);
		}
		void ProcessNonVisualPictureProperties(NonVisualPictureProperties pictureProperties) {
			RtfNonVisualPicturePropertiesExportHelper picturePropertiesExportHelper = new RtfNonVisualPicturePropertiesExportHelper(PieceTable, RtfBuilder, ISChildDrawingObject);
			// Pictures and charts pass true as the aspect-lock default. Shapes, connectors and
			// groups pass false. Container locks come before the non-visual picture properties.
			ProcessContainerLocks(true);
			picturePropertiesExportHelper.Export(pictureProperties);
		}
		void ProcessNonVisualDrawingShapeProperties(NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties) {
			RtfNonVisualDrawingShapePropertiesExportHelper drawingShapePropertiesExportHelper = new RtfNonVisualDrawingShapePropertiesExportHelper(PieceTable, RtfBuilder, ISChildDrawingObject);
			ProcessContainerLocks(false);
			drawingShapePropertiesExportHelper.Export(nonVisualDrawingShapeProperties);
		}
		void ProcessNonVisualConnectorProperties(NonVisualConnectorProperties nonVisualConnectorProperties) {
			RtfNonVisualConnectorPropertiesExportHelper connectorPropertiesExportHelper = new RtfNonVisualConnectorPropertiesExportHelper(PieceTable, RtfBuilder, ISChildDrawingObject);
			ProcessContainerLocks(false);
			connectorPropertiesExportHelper.Export(nonVisualConnectorProperties);
		}
		void ProcessNonVisualGroupDrawingShapeProperties(NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties) {
			// Here the locks are written before the helper is even created; the output order is
			// the same as for the other non-visual kinds.
			ProcessContainerLocks(false);
			RtfNonVisualGroupDrawingShapePropertiesExportHelper groupDrawingShapePropertiesExportHelper = new RtfNonVisualGroupDrawingShapePropertiesExportHelper(PieceTable, RtfBuilder, ISChildDrawingObject);
			groupDrawingShapePropertiesExportHelper.Export(nonVisualGroupDrawingShapeProperties);
		}
		protected virtual void ProcessEmbeddedObject(EmbeddedObject embeddedObject) {
			// An embedded object is exported as a picture by default; subclasses can add output
			// around this.
			VisitPictureCore(embeddedObject);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			// Body properties come first and text box content last, so the shape-text group closes
			// the shape's output.
			ProcessBodyProperties(shape.BodyProperties);
			ProcessNonVisualDrawingShapeProperties(shape.DrawingShapeProperties);
			ProcessNonVisualDrawingProperties(shape.NonVisualDrawingProperties);
			ProcessShapeProperties(shape);
			ProcessTextBoxContent(shape);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			VisitPictureCore(picture);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			ProcessEmbeddedObject(embeddedObject);
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			ProcessNonVisualDrawingProperties(chart.NonVisualDrawingProperties);
			ProcessNonVisualPictureProperties(chart.PictureProperties);
			ProcessPictureShapeProperties(chart.ShapeProperties);
			ProcessChartContent(chart);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			ProcessBodyProperties(connector.BodyProperties);
			ProcessNonVisualConnectorProperties(connector.NonVisualConnectorProperties);
			ProcessNonVisualDrawingProperties(connector.NonVisualDrawingProperties);
			ProcessShapeProperties(connector);
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			ProcessGroupShapeProperties(group.GroupShapeProperties);
			ProcessNonVisualDrawingProperties(group.NonVisualDrawingProperties);
			ProcessNonVisualGroupDrawingShapeProperties(group.NonVisualGroupShapeProperties);			
		}
		/// <summary>
		/// A canvas writes nothing here; container-level output is handled before dispatch.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			// Fails an assertion in debug builds; in release builds nothing is written for this
			// type.
			System.Diagnostics.Debug.Assert(false);			
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			System.Diagnostics.Debug.Assert(false);			
		}
		/// <summary>
		/// A watermark has no non-visual shape properties, so no container locks are written for
		/// it. Its text properties come last.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			ProcessBodyProperties(watermark.BodyProperties);
			ProcessNonVisualDrawingProperties(watermark.NonVisualDrawingProperties);
			ProcessShapeProperties(watermark);
			ProcessTextProperties(watermark);			
		}
		#endregion
		void ProcessTextProperties(ModelWatermark watermark) {
			RtfTextPropertiesExportHelper textPropertiesExportHelper = new RtfTextPropertiesExportHelper(PieceTable, RtfBuilder);
			textPropertiesExportHelper.Export(watermark.TextProperties);
		}
		/// <summary>
		/// Shared by pictures and embedded objects. Non-visual drawing properties come before the
		/// blip fill, and the picture data is written last.
		/// </summary>
		void VisitPictureCore(ModelPicture picture) {
			ProcessNonVisualDrawingProperties(picture.NonVisualDrawingProperties);
			ProcessBlipFill(picture.BlipFill);
			ProcessNonVisualPictureProperties(picture.PictureProperties);
			ProcessPictureShapeProperties(picture.ShapeProperties);
			ProcessPictureContent(picture);
		}
	}
	#endregion
}
