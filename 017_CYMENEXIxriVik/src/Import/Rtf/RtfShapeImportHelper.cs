/*
 * Inserts drawing and embedded-object runs during RTF import and copies the shape keyword values
 * gathered by the importer onto drawing model objects. One RtfShapePropertiesInfo is held for the
 * helper's lifetime, and each Apply step builds a fresh property helper over the same importer and
 * property set, so every part of a drawing reads from one shared keyword table. As an
 * IDrawingObjectVisitor, each Visit overload sends one kind of drawing object to the appliers that
 * fit it. ApplyDrawingObjectRunProperties covers the surrounding run separately. The static insert
 * methods wrap the piece-table insertion with revision bookkeeping before and after it.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.Office.Drawing.Geometry;
using CYMENEX.Utils.Serializing;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Office.Drawing.Charts;
using CYMENEX.Office.Import.Binary;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Native;
using CYMENEX.Office.Core.Utils;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfShapeImportHelper
	class RtfShapeImportHelper : IDrawingObjectVisitor {
		readonly RtfImporter importer;
		readonly RtfShapePropertiesInfo shapeProperties;
		public RtfShapeImportHelper(RtfImporter importer, RtfShapePropertiesInfo shapeProperties) {
			this.importer = importer;
			this.shapeProperties = shapeProperties;
		}
		RtfImporter Importer { get { return importer; } }
		RtfShapePropertiesInfo ShapeProperties { get { return shapeProperties; } }
		/// <summary>
		/// Creates run revisions before inserting, so they are set up ahead of the new run. Move
		/// revisions are created afterwards, using CurrentRunIndex as it stands once the insert has
		/// run. When the position has no CharacterRevisions, both steps are skipped and only the
		/// plain insertion happens.
		/// </summary>
		public static DrawingObjectRun InsertDrawingObjectRun(RtfImporter importer) {
			RtfInputPosition position = importer.Position;
			position.CharacterRevisions?.CreateRunRevisions(importer);
			DrawingObjectRun result = importer.PieceTable.InsertDrawingObjectRunCore(position);
			position.CharacterRevisions?.CreateMoveRevisions(importer, position.CurrentRunIndex);
			return result;
		}
		/// <summary>
		/// Follows the same revision order as InsertDrawingObjectRun, but inserts a run that
		/// carries the given embedded object.
		/// </summary>
		public static EmbeddedObjectRun InsertEmbeddedObjectRun(RtfImporter importer, EmbeddedObject embeddedObject) {
			RtfInputPosition position = importer.Position;
			position.CharacterRevisions?.CreateRunRevisions(importer);
			EmbeddedObjectRun result = importer.PieceTable.InsertEmbeddedObjectRunCore(position, embeddedObject);
			position.CharacterRevisions?.CreateMoveRevisions(importer, position.CurrentRunIndex);
			return result;
		}
		/// <summary>
		/// Seeds the property table for a plain picture so it can be applied like any other shape.
		/// The bounds run from 0,0 to the image's actual size, so a 200 by 100 image gets
		/// ShapeRight 200 and ShapeBottom 100. Shape type and pseudo-inline get fixed values, and
		/// the image itself is stored as the binary data property.
		/// </summary>
		public static void PrepareInfo(RtfShapePropertiesInfo shapeProperties, RtfImageInfo imageInfo) {
			shapeProperties.AddProperty(RtfDrawingKeywords.ShapeLeft, 0);
			shapeProperties.AddProperty(RtfDrawingKeywords.ShapeRight, imageInfo.ActualSize.Width);
			shapeProperties.AddProperty(RtfDrawingKeywords.ShapeTop, 0);
			shapeProperties.AddProperty(RtfDrawingKeywords.ShapeBottom, imageInfo.ActualSize.Height);
			shapeProperties.AddProperty(RtfDrawingKeywords.ShapeType, 75);
			shapeProperties.AddProperty(RtfDrawingKeywords.PseudoInline, 1);
			shapeProperties.AddProperty(RtfDrawingKeywords.PictureBinaryData, imageInfo);
		}
		/// <summary>
		/// Adds the Name property only after the base set has been added, on top of the picture
		/// defaults.
		/// </summary>
		public static void PrepareInfo(RtfShapePropertiesInfo shapeProperties, RtfImageInfo imageInfo, string id) {
			PrepareInfo(shapeProperties, imageInfo);
			shapeProperties.AddProperty(RtfDrawingKeywords.Name, id);
		}
		/// <summary>
		/// Fills the container run in four steps: run-level properties, container properties, the
		/// container's non-visual properties, then graphic frame properties. The drawing object
		/// inside the run is handled by the Visit overloads.
		/// </summary>
		public void ApplyDrawingObjectRunProperties(DrawingObjectContainerRun run) {
			ApplyRunProperties(run);
			ApplyContainerProperties(run.ContainerProperties);
			ApplyContainerNonVisualDrawingObjectProperties(run);
			ApplyGraphicFrameProperties(run.GraphicFrameProperties);
		}
		#region IDrawingObjectVisitor Members
		/// <summary>
		/// Applies the body, non-visual and shape properties first, and the text box last.
		/// </summary>
		public void Visit(ModelShape shape) {
			ApplyBodyProperties(shape.BodyProperties);
			ApplyNonVisualDrawingShapeProperties(shape.DrawingShapeProperties);
			ApplyNonVisualDrawingObjectProperties(shape.NonVisualDrawingProperties);
			ApplyShapeProperties(shape.ShapeProperties);
			ApplyTextBox(shape);
		}
		/// <summary>
		/// Connectors go through the same body, non-visual and shape steps as shapes, but use
		/// connector-specific non-visual properties and get no text box step.
		/// </summary>
		public void Visit(ModelConnector connector) {
			ApplyBodyProperties(connector.BodyProperties);
			ApplyNonVisualConnectorProperties(connector.NonVisualConnectorProperties);
			ApplyNonVisualDrawingObjectProperties(connector.NonVisualDrawingProperties);
			ApplyShapeProperties(connector.ShapeProperties);
		}
		/// <summary>
		/// Groups take group shape properties plus their own non-visual properties, and no body or
		/// shape-property steps.
		/// </summary>
		public void Visit(ModelGroup group) {
			ApplyGroupShapeProperties(group);
			ApplyNonVisualDrawingObjectProperties(group.NonVisualDrawingProperties);
			ApplyNonVisualGroupShapeProperties(group.NonVisualGroupShapeProperties);
		}
		public void Visit(ModelPicture picture) {
			VisitPictureCore(picture);
		}
		/// <summary>
		/// Embedded objects and charts reach VisitPictureCore, so they are handled as ModelPicture
		/// instances and share the picture path.
		/// </summary>
		public void Visit(EmbeddedObject embeddedObject) {
			VisitPictureCore(embeddedObject);
		}
		public void Visit(ModelChart chart) {
			VisitPictureCore(chart);
		}
		/// <summary>
		/// Canvases get no properties applied.
		/// </summary>
		public void Visit(ModelCanvas canvas) {
		}
		/// <summary>
		/// Debug.Assert(false) stops only debug builds that reach this overload; in release builds
		/// the call does nothing.
		/// </summary>
		public void Visit(ModelLockedCanvas lockedCanvas) {
			System.Diagnostics.Debug.Assert(false);
		}
		public void Visit(ModelGraphicFrame frame) {
			System.Diagnostics.Debug.Assert(false);
		}
		public void Visit(ModelWatermark watermark) {
			ApplyBodyProperties(watermark.BodyProperties);
			ApplyNonVisualDrawingObjectProperties(watermark.NonVisualDrawingProperties);
			ApplyShapeProperties(watermark.ShapeProperties);
			ApplyTextProperties(watermark.TextProperties);
			// Set after ApplyBodyProperties, so any warp the body helper assigned is replaced with
			// TextPlain.
			watermark.BodyProperties.PresetTextWarp = DrawingPresetTextWarp.TextPlain;
			// Adjust values come from the plain warp and the watermark's width and height, plus
			// two inputs. The first is the AdjustValue keyword, which may be null when the keyword
			// is missing; the second is always null.
			List<long> values = AdjustValuesConverterFromBinaryFormat.GetWordArtAdjustValues(DrawingPresetTextWarp.TextPlain, watermark.Size.Width, watermark.Size.Height, new int?[] { ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.AdjustValue), null });
			// Writes the computed values into the body's preset adjust values, so they match the
			// TextPlain warp set above.
			BinaryDrawingImportHelper.SetupWordArtAdjustValues(watermark.BodyProperties.PresetAdjustValues, values);
		}
		/// <summary>
		/// Shared path for pictures and picture-derived objects: blip fill first, then non-visual,
		/// picture and shape properties.
		/// </summary>
		void VisitPictureCore(ModelPicture picture) {
			ApplyDrawingBlipFill(picture.BlipFill);
			ApplyNonVisualDrawingObjectProperties(picture.NonVisualDrawingProperties);
			ApplyNonVisualPictureProperties(picture.PictureProperties);
			ApplyShapeProperties(picture.ShapeProperties);
		}
		#endregion
		/// <summary>
		/// Like every Apply method below, this builds a new helper per call over the shared
		/// importer and property table. No helper is cached between calls.
		/// </summary>
		void ApplyRunProperties(DrawingObjectContainerRun run) {
			RtfDrawingObjectRunPropertiesHelper helper = new RtfDrawingObjectRunPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(run);
		}
		void ApplyContainerProperties(DrawingObjectContainerProperties containerProperties) {
			RtfContainerPropertiesHelper helper = new RtfContainerPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(containerProperties);
		}
		void ApplyNonVisualDrawingObjectProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
			RtfNonVisualDrawingObjectPropertiesHelper helper = new RtfNonVisualDrawingObjectPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(nonVisualDrawingObjectProperties);
		}
		void ApplyContainerNonVisualDrawingObjectProperties(DrawingObjectContainerRun run) {
			RtfContainerNonVisualDrawingObjectPropertiesHelper helper = new RtfContainerNonVisualDrawingObjectPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(run);
		}
		void ApplyGraphicFrameProperties(NonVisualGraphicFrameProperties graphicFrameProperties) {
			RtfGraphicFramePropertiesHelper helper = new RtfGraphicFramePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(graphicFrameProperties);
		}
		void ApplyNonVisualDrawingShapeProperties(NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties) {
			RtfNonVisualDrawingShapePropertiesHelper helper = new RtfNonVisualDrawingShapePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(nonVisualDrawingShapeProperties);
		}
		void ApplyNonVisualConnectorProperties(NonVisualConnectorProperties nonVisualConnectorProperties) {
			RtfNonVisualConnectorPropertiesHelper helper = new RtfNonVisualConnectorPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(nonVisualConnectorProperties);
		}
		void ApplyNonVisualPictureProperties(NonVisualPictureProperties nonVisualPictureProperties) {
			RtfNonVisualPicturePropertiesHelper helper = new RtfNonVisualPicturePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(nonVisualPictureProperties);
		}
		void ApplyNonVisualGroupShapeProperties(NonVisualGroupDrawingShapeProperties nonVisualGroupDrawingShapeProperties) {
			RtfNonVisualGroupDrawingShapePropertiesHelper helper = new RtfNonVisualGroupDrawingShapePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(nonVisualGroupDrawingShapeProperties);
		}
		void ApplyShapeProperties(ShapeProperties shapeProperties) {
			RtfShapePropertiesHelper helper = new RtfShapePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(shapeProperties);
		}
		void ApplyBodyProperties(DrawingTextBodyProperties bodyProperties) {
			RtfDrawingTextBodyPropertiesHelper helper = new RtfDrawingTextBodyPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(bodyProperties);
		}
		void ApplyDrawingBlipFill(DrawingBlipFill drawingBlipFill) {
			RtfDrawingBlipFillHelper helper = new RtfDrawingBlipFillHelper(Importer, ShapeProperties);
			helper.ApplyProperties(drawingBlipFill);
		}
		void ApplyTextBox(ModelShape shape) {
			RtfModelShapePropertiesHelper helper = new RtfModelShapePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(shape);
		}
		void ApplyGroupShapeProperties(ModelGroup group) {
			GroupShapePropertiesHelper helper = new GroupShapePropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(group.GroupShapeProperties);
		}
		/// <summary>
		/// Used only by the watermark path, to carry its text properties from the keyword table.
		/// </summary>
		void ApplyTextProperties(WatermarkTextProperties textProperties) {
			RtfTextPropertiesHelper helper = new RtfTextPropertiesHelper(Importer, ShapeProperties);
			helper.ApplyProperties(textProperties);
		}
	}
	#endregion
}
