/*
 * Writes each drawing-object run of a document into RTF: embedded objects, charts, pictures,
 * shapes, groups, canvases and horizontal rules. Export sorts a run by the kind of its drawing
 * object and by its inline flag. The run then takes one of three forms: a shape group holding
 * shape info and instance properties, a picture group, or a SHAPE field whose result holds the
 * shape and a placeholder picture. Containers recurse through their items, so nested groups come
 * out as nested shape groups. All output goes in call order through the content exporter's shared
 * RtfBuilder and id manager, so each group must be closed after the writes nested inside it.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Export.Rtf.DrawingML;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Import.Rtf;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office.Drawing;

using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Export.Rtf {
	/// <summary>
	/// Shape writer for one content exporter; it reads the piece table, builder, id manager,
	/// options and formatting exporters from that exporter instead of keeping its own copies.
	/// </summary>
	public class RtfShapeExportHelper : RtfShapeExportHelperBase<DrawingObjectContainerRun> {
		readonly RtfContentExporter rtfContentExporter;
		public RtfShapeExportHelper(RtfContentExporter rtfContentExporter)
			: base(rtfContentExporter.PieceTable, rtfContentExporter.RtfBuilder) {
			this.rtfContentExporter = rtfContentExporter;
		}
		protected UniqueIdManager IdManager { get { return rtfContentExporter.IdManager; } }
		protected RtfDocumentExporterOptions Options { get { return rtfContentExporter.Options; } }
		/// <summary>
		/// Objects are checked before charts, and charts before other shapes, so a chart never
		/// reaches the picture or shape path. For example, a floating ModelChart goes to
		/// ProcessFloatingChart, while a floating plain shape goes to ProcessShape.
		/// </summary>
		public override void Export(DrawingObjectContainerRun run) {
			if (IsObject(run))
				ProcessObject(run);
			else if (IsChart(run))
				ProcessChart(run);
			else if (run.Inline)
				ProcessInlineShape(run);
			else
				ProcessShape(run);
		}
		void ProcessObject(DrawingObjectContainerRun run) {
			if (run.Inline)
				ProcessInlineObject(run);
			else
				ProcessFloatingObject(run);
		}
		/// <summary>
		/// A floating object is a single shape whose shape-text group holds the same output an
		/// inline object gets, so both cases share ProcessInlineObject.
		/// </summary>
		void ProcessFloatingObject(DrawingObjectContainerRun run) {
			WriteSingleShape(run, () => WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeText), () => ProcessInlineObject(run)));
		}
		bool IsObject(DrawingObjectContainerRun run) {
			return run.DrawingObject is EmbeddedObject;
		}
		bool IsChart(DrawingObjectContainerRun run) {
			return run.DrawingObject is ModelChart;
		}
		void ProcessChart(DrawingObjectContainerRun run) {
			if (run.Inline)
				ProcessInlineChart(run);
			else
				ProcessFloatingChart(run);
		}
		/// <summary>
		/// Writes nothing if the run holds no chart, if the chart has no serialization hint, or if
		/// the storage type is neither "metroBlob" nor "ole".
		/// </summary>
		void ProcessFloatingChart(DrawingObjectContainerRun run) {
			ModelChart chart = run.DrawingObject as ModelChart;
			if (chart == null)
				return;
			if (chart.SerializationHint == null)
				return;
			string rtfStorageType = chart.SerializationHint.RtfStorageType;
			if (rtfStorageType == "metroBlob") {
				System.IO.MemoryStream metroBlobContent = ModelChart.CreateChartMetroBlobContent(chart);
				// A null or zero-length blob leaves the floating chart out entirely; no empty
				// shape group is written.
				if (metroBlobContent != null && metroBlobContent.Length > 0) {
					WriteSingleShape(run, () => RtfBuilder.WriteShapePropertyStreamAsHex(RtfDrawingKeywords.MetroBlob, metroBlobContent));
				}
			}
			else if (rtfStorageType == "ole") {
				// An OLE chart is wrapped like a floating embedded object: a shape whose shape
				// text holds the inline chart output.
				WriteSingleShape(run, () => WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeText), () => ProcessInlineChart(run)));
			}
		}
		/// <summary>
		/// An "ole" chart is turned into an OleObject and visited by the object content exporter; a
		/// "metroBlob" chart goes out as a picture with the blob attached. Any other storage type,
		/// or a missing hint, writes nothing.
		/// </summary>
		void ProcessInlineChart(DrawingObjectContainerRun run) {
			ModelChart chart = run.DrawingObject as ModelChart;
			if (chart == null)
				return;
			if (chart.SerializationHint == null)
				return;
			string rtfStorageType = chart.SerializationHint.RtfStorageType;
			if (rtfStorageType == "ole") {
				OleObject model = ModelChart.CreateChartOleObject(chart);
				if (model == null)
					return;
				RtfObjectContentExporter contentExporter = new RtfObjectContentExporter(this, run);
				model.Accept(contentExporter);
			}
			else if (rtfStorageType == "metroBlob")
				ProcessShpPict(run);
		}
		/// <summary>
		/// True only for a picture that has zero rotation and neither flip. For example, a picture
		/// rotated by any nonzero amount returns false, and the inline path then writes it as a
		/// SHAPE field instead of a plain picture. Any run that is not a ModelPicture returns
		/// false.
		/// </summary>
		public static bool IsShapePict(DrawingObjectContainerRun run) {
			ModelPicture picture = run.DrawingObject as ModelPicture;
			if (picture == null)
				return false;
			else {
				Transform2D xfrm = picture.ShapeProperties.Transform2D;
				if (xfrm.Rotation != 0)
					return false;
				if (xfrm.FlipH || xfrm.FlipV)
					return false;
				return true;
			}
		}
		/// <summary>
		/// A horizontal-rule run whose object is neither a picture nor a shape writes nothing.
		/// Other runs become a plain picture when IsShapePict allows it, and a SHAPE field
		/// otherwise.
		/// </summary>
		void ProcessInlineShape(DrawingObjectContainerRun run) {
			if (run.ContainerProperties.HorizontalRule) {
				if (run.DrawingObject.Type == DrawingObjectType.Picture)
					TryExportWithCharacterProperties(run, () => WriteHRPicture(run));
				else if (run.DrawingObject.Type == DrawingObjectType.Shape)
					TryExportWithCharacterProperties(run, () => WriteHRShape(run));
			}
			else if (IsShapePict(run))
				ProcessShpPict(run);
			else
				ProcessShapeField(run);
		}
		/// <summary>
		/// The object's content chooses how it is written by calling back into the visiting
		/// exporter, which gets this helper and the run.
		/// </summary>
		void ProcessInlineObject(DrawingObjectContainerRun run) {
			EmbeddedObject embeddedObject = run.DrawingObject as EmbeddedObject;
			if (embeddedObject == null)
				return;
			RtfObjectContentExporter contentExporter = new RtfObjectContentExporter(this, run);
			embeddedObject.Content.Accept(contentExporter);
		}
		/// <summary>
		/// Casts without checking, so callers must pass a ModelPicture run. Both callers do this:
		/// IsShapePict has confirmed it, or the run holds a ModelChart, which the pattern test
		/// below shows is a picture. Charts also carry their metro blob; non-visual properties from
		/// the run replace the defaults only when the run has them.
		/// </summary>
		public void ProcessShpPict(DrawingObjectContainerRun run) {
			RtfInlinePictureExportHelper helper = new RtfInlinePictureExportHelper();
			ModelPicture picture = (ModelPicture)run.DrawingObject;
			RtfShapePictureExportParameters parameters;
			if (picture is ModelChart chart) {
				parameters = RtfShapePictureExportParameters.FromChart(chart, Options.Compatibility.DuplicateObjectAsMetafile);
				parameters.MetroBlobContent = ModelChart.CreateChartMetroBlobContent(chart);
			}
			else
				parameters = RtfShapePictureExportParameters.FromModelPicture(picture, run, this.Options.Compatibility.DuplicateObjectAsMetafile);
			if (run.DrawingObjectProperties != null)
				parameters.NonVisualDrawingObjectProperties = run.DrawingObjectProperties;
			TryExportWithCharacterProperties(run, () => helper.Export(RtfBuilder, parameters));
		}
		/// <summary>
		/// Writes a field marked edited and locked. Its instructions are SHAPE with MERGEFORMAT,
		/// and its result holds the full shape followed by a placeholder picture.
		/// </summary>
		void ProcessShapeField(DrawingObjectContainerRun run) {
			WriteInsideGroup(RtfExportSR.Field, () => {
				RtfBuilder.WriteCommand(RtfExportSR.FieldEdit);
				RtfBuilder.WriteCommand(RtfExportSR.FieldLocked);
				WriteInsideGroup(RtfExportSR.FieldInstructions, () => {
					// The inner group keeps any character formatting written for the instruction
					// text from leaking past it; the finally block closes it even if writing
					// throws.
					RtfBuilder.OpenGroup();
					try {
						// The doubled backslashes in the C# literal put one escaped backslash into
						// the RTF text.
						TryExportWithCharacterProperties(run, () => RtfBuilder.WriteCommand(" SHAPE \\\\* MERGEFORMAT "));
					}
					finally {
						RtfBuilder.CloseGroup();
					}
				});
				WriteInsideGroup(RtfExportSR.FieldResult, () => {
					// The shape and the placeholder are each wrapped separately, so character
					// formatting is written twice when it applies.
					TryExportWithCharacterProperties(run, () => ProcessShape(run));
					TryExportWithCharacterProperties(run, () => ProcessShapeFieldPlaceholder(run));
				});
			});
		}
		/// <summary>
		/// Merges the run's character properties with theme fonts resolved. When
		/// ShouldExportCharacterProperties holds, the action runs inside a group that first gets
		/// font name, size, formatting and revision marks, so the formatting applies only to what
		/// the action writes. Otherwise the action runs alone.
		/// </summary>
		void TryExportWithCharacterProperties(DrawingObjectContainerRun run, Action action) {
			MergedCharacterProperties mergedCharacterProperties = rtfContentExporter.GetRunMergedCharacterProperties(run, CharacterPropertiesMergerFlags.ResolveThemeFonts);
			if (ShouldExportCharacterProperties(run, mergedCharacterProperties)) {
				rtfContentExporter.RtfBuilder.OpenGroup();
				const ExportCharacterPropertiesFlags flags = ExportCharacterPropertiesFlags.FontName | ExportCharacterPropertiesFlags.FontSize | ExportCharacterPropertiesFlags.AllFormattingOptions | ExportCharacterPropertiesFlags.Revision;
				rtfContentExporter.CharacterPropertiesExporter.ExportCharacterProperties(mergedCharacterProperties, run.FontSlot, flags);
				rtfContentExporter.RevisionExportHelper.ExportRunRevisions(run, mergedCharacterProperties);
				action();	
				rtfContentExporter.RtfBuilder.CloseGroup();
			}
			else
				action();
		}
		/// <summary>
		/// Formatting is needed when any merged option flag is set or when the run carries
		/// revisions.
		/// </summary>
		bool ShouldExportCharacterProperties(DrawingObjectContainerRun run, MergedCharacterProperties mergedCharacterProperties) {
			return (mergedCharacterProperties.Options.Value != 0) || (run.InnerRevisions != null);
		}
		/// <summary>
		/// Groups, canvases and locked canvases are written as container shapes with their
		/// children; every other type is written as a single shape.
		/// </summary>
		void ProcessShape(DrawingObjectContainerRun run) {
			switch (run.DrawingObject.Type) {
				case DrawingObjectType.Group:
				case DrawingObjectType.Canvas:
				case DrawingObjectType.LockedCanvas:
					WriteContainerShape(run);
					break;
				default:
					WriteSingleShape(run);
					break;
			}
		}
		/// <summary>
		/// Writes a picture group that has a default-shape property subgroup (shape type 75, no
		/// flips, pseudo-inline, laid out in cell, position and rotation locked). It sets scale to
		/// 100 on both axes and desired size to the run's extents, and writes a metafile keyword
		/// with no picture data after it.
		/// </summary>
		void ProcessShapeFieldPlaceholder(DrawingObjectContainerRun run) {
			RtfBuilder.OpenGroup();
			try {
				RtfBuilder.WriteCommand(RtfExportSR.Picture);
				RtfBuilder.OpenGroup();
				try {
					RtfBuilder.WriteCommand(RtfExportSR.PictureProperties);
					RtfBuilder.WriteCommand(RtfExportSR.Defshp);
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShapeType, 75);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipH, false);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipV, false);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.PseudoInline, true);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LayoutInCell, true);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockPosition, true);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockRotation, true);
				}
				finally {
					RtfBuilder.CloseGroup();
				}
				RtfBuilder.WriteCommand(RtfExportSR.PictureScaleX, 100);
				RtfBuilder.WriteCommand(RtfExportSR.PictureScaleY, 100);
				RtfBuilder.WriteCommand(RtfExportSR.PictureDesiredWidth, run.ContainerProperties.ExtentWidth);
				RtfBuilder.WriteCommand(RtfExportSR.PictureDesiredHeight, run.ContainerProperties.ExtentHeight);
				RtfBuilder.WriteCommand(@"\wmetafile8");
			}
			finally {
				RtfBuilder.CloseGroup();
			}
		}
		/// <summary>
		/// Container info and instance properties come before the children, all inside the one
		/// shape-instance group.
		/// </summary>
		void WriteContainerShape(DrawingObjectContainerRun run) {
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeGroup), () => {
				WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeInstance), () => {
					WriteContainerShpInfo(run);
					WriteContainerShpInst(run);
					WriteChildren((ContainerDrawingObject)run.DrawingObject);
				});
				WriteShpRslt();
			});
		}
		/// <summary>
		/// A nested container gets only a fresh shape id as its info, unlike a top-level container,
		/// which uses the container info helper with the run.
		/// </summary>
		void WriteNestedContainerShape(ContainerDrawingObject containerDrawingObject) {
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeGroup), () => {
				WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeInstance), () => {
					WriteNestedContainerShapeInfo();
					WriteNestedContainerShapeInst(containerDrawingObject);
					WriteChildren(containerDrawingObject);
				});
				WriteShpRslt();
			});
		}
		void WriteNestedContainerShapeInfo() {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeLid), IdManager.GetId());
		}
		void WriteNestedContainerShapeInst(ContainerDrawingObject containerDrawingObject) {
			WriteChildShpInst(containerDrawingObject);
		}
		/// <summary>
		/// The optional action is written last inside the shape-instance group, after the info and
		/// instance properties; that is where shape text or blob data belongs.
		/// </summary>
		void WriteSingleShape(DrawingObjectContainerRun run, Action action = null) {
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.Shape), () => {
				WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeInstance), () => {
					WriteShpInfo(run);
					WriteShpInst(run);
					if (action != null)
						action();
				});
				WriteShpRslt();
			});
		}
		/// <summary>
		/// The stored image is used when present, and a rendered image otherwise. When neither
		/// exists, the rule's properties are written with no image.
		/// </summary>
		void WriteHRPicture(DrawingObjectContainerRun run) {
			ModelPicture picture = (ModelPicture)run.DrawingObject;
			WriteHRObjectCore(run.ContainerProperties, picture.FillColor, () => {
				OfficeImage image = GetModelPictureImage(run);
				if (image == null)
					return;
				RtfShapePictureExportParameters parameters = RtfShapePictureExportParameters.FromModelPicture(picture, run, this.Options.Compatibility.DuplicateObjectAsMetafile);
				parameters.Image = image;
				RtfBlipFillPictureExportHelper helper = new RtfBlipFillPictureExportHelper();
				helper.Export(RtfBuilder, parameters);
			});
		}
		/// <summary>
		/// Returns the stored image first. Otherwise it renders the picture at DxWidth by DxHeight,
		/// starting at the origin, at scale 1.0. It returns null when no image service is set or
		/// the service returns nothing.
		/// </summary>
		OfficeImage GetModelPictureImage(DrawingObjectContainerRun run) {
			ModelPicture picture = (ModelPicture)run.DrawingObject;
			if (picture.Image != null)
				return picture.Image;
			DrawingObjectContainerProperties containerProperties = run.ContainerProperties;
			Size actualSize = new Size(containerProperties.DxWidth, containerProperties.DxHeight);
			Rectangle actualBounds = new Rectangle(Point.Empty, actualSize);
			ImageResult image = rtfContentExporter.ShapeImageService?.GetImage(picture, actualBounds, 1.0f);
			if (image == null)
				return null;
			return OfficeImage.CreateImage(new MemoryStreamBasedImage(image.Image));
		}
		/// <summary>
		/// A shape has no stored image, so a horizontal-rule shape is always rendered through the
		/// image service. Nothing follows the properties when rendering yields no result.
		/// </summary>
		void WriteHRShape(DrawingObjectContainerRun run) {
			ModelShape shape = (ModelShape)run.DrawingObject;
			DrawingObjectContainerProperties containerProperties = run.ContainerProperties;
			Size actualSize = new Size(containerProperties.DxWidth, containerProperties.DxHeight);
			WriteHRObjectCore(containerProperties, shape.FillColor, () => {
				Rectangle actualBounds = new Rectangle(Point.Empty, actualSize);
				ImageResult image = rtfContentExporter.ShapeImageService?.GetImage(shape, actualBounds, 1.0f);
				if (image == null)
					return;
				RtfShapePictureExportParameters parameters = new RtfShapePictureExportParameters();
				parameters.PieceTable = run.PieceTable;
				parameters.Image = OfficeImage.CreateImage(new MemoryStreamBasedImage(image.Image));
				// Actual and original sizes both come from the rendered bounds and the offset is
				// empty, so the picture is written unscaled and uncropped.
				parameters.ActualSize = image.ActualBounds.Size;
				parameters.OriginalSize = image.ActualBounds.Size;
				parameters.RectangleOffset = new Office.Model.RectangleOffset();
				parameters.UnitConverter = run.DocumentModel.UnitConverter;
				parameters.DuplicateObjectAsMetafile = this.Options.Compatibility.DuplicateObjectAsMetafile;
				RtfBlipFillPictureExportHelper helper = new RtfBlipFillPictureExportHelper();
				helper.Export(RtfBuilder, parameters);
			});
		}
		/// <summary>
		/// Writes a picture group whose properties mark the shape as a horizontal rule. It takes a
		/// new shape id on each call, and the helper converts alignment, height, width and
		/// percentage width to their stored values. The exportImage callback writes the image data
		/// after the properties, still inside the picture group.
		/// </summary>
		void WriteHRObjectCore(DrawingObjectContainerProperties containerProperties, Color fillColor, Action exportImage) {
			HorizontalLineObjectHelper helper = new HorizontalLineObjectHelper();
			WriteInsideGroup(RtfExportSR.Picture, () => {
				WriteInsideGroup(RtfExportSR.PictureProperties, () => {
					RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeLid), IdManager.GetId());
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.ShapeType, 1);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipH, false);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.FlipV, false);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Line, false);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LayoutInCell, true);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.HorizRule, true);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.NoShadeHR, containerProperties.NoShade);
					RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.StandardHR, containerProperties.HorizontalRuleStandardDisplay);
					RtfBuilder.WriteShapeColorProperty(RtfDrawingKeywords.FillColor, fillColor);
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.AlignHR, helper.GetHorizontalAlignmentToBinary(containerProperties.HRHorizontalPositionAlignment));
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.DxHeightHR, helper.GetSizeValueToBinary(UnitConverter, containerProperties.DxHeight));
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.DxWidthHR, helper.GetSizeValueToBinary(UnitConverter, containerProperties.DxWidth));
					RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.PctHR, helper.GetRelativeHorizontalSizeToBinary(containerProperties.HRRelativeHorizontalSize.Width));
				});
				exportImage();
			});
		}
		/// <summary>
		/// Container items recurse into nested container shapes; a leaf item becomes a shape with a
		/// child id and child instance properties.
		/// </summary>
		void WriteNestedShape(IDrawingObject drawingObject) {
			ContainerDrawingObject containerDrawingObject = drawingObject as ContainerDrawingObject;
			if (containerDrawingObject != null)
				WriteNestedContainerShape(containerDrawingObject);
			else 
			WriteInsideGroup(RtfBuilder.CreateKeyword(RtfDrawingKeywords.Shape), () => WriteInsideGroup(RtfBuilder.CreateOptionalKeyword(RtfDrawingKeywords.ShapeInstance),
				() => {
					WriteChildShpInfo(drawingObject);
					WriteChildShpInst(drawingObject);
				}));
		}
		/// <summary>
		/// A canvas writes its own properties before its items; groups and locked canvases go
		/// straight to their items, which are written in collection order.
		/// </summary>
		void WriteChildren(ContainerDrawingObject containerDrawingObject) {
			if (containerDrawingObject.Type == DrawingObjectType.Canvas) {
				ModelCanvas canvas = (ModelCanvas)containerDrawingObject;
				var exporter = new CanvasPropertiesExportHelper(PieceTable, RtfBuilder, IdManager);
				exporter.Export(canvas);
			}
			foreach (var item in containerDrawingObject.Items)
				WriteNestedShape(item);
		}
		void WriteShpInfo(DrawingObjectContainerRun run) {
			RtfShapeInfoExportHelper helper = new RtfShapeInfoExportHelper(PieceTable, RtfBuilder, IdManager);
			helper.Export(run);
		}
		void WriteShpInst(DrawingObjectContainerRun run) {
			// The callback sends nested piece tables met inside the shape back to the content
			// exporter, so their text is written with the same exporter.
			var helper = new RtfSingleDrawingObjectExportHelper(PieceTable, RtfBuilder, Options, pieceTable => rtfContentExporter.PerformExportPieceTable(pieceTable, rtfContentExporter.ExportPieceTable), run);
			helper.Export(run.DrawingObject);
		}
		void WriteChildShpInst(IDrawingObject drawingObject) {
			// Uses the same callback into the content exporter as WriteShpInst, but the child
			// helper gets no run.
			var helper = new RtfChildDrawingObjectExportHelper(PieceTable, RtfBuilder, Options, pieceTable => rtfContentExporter.PerformExportPieceTable(pieceTable, rtfContentExporter.ExportPieceTable));
			helper.Export(drawingObject);
		}
		void WriteChildShpInfo(IDrawingObject drawingObject) {
			RtfChildShapeInfoExportHelper helper = new RtfChildShapeInfoExportHelper(PieceTable, RtfBuilder, IdManager);
			helper.Export(drawingObject);
		}
		void WriteContainerShpInst(DrawingObjectContainerRun run) {
			var helper = new RtfContainerDrawingObjectExportHelper(PieceTable, RtfBuilder, Options, pieceTable => rtfContentExporter.PerformExportPieceTable(pieceTable, rtfContentExporter.ExportPieceTable), run);
			helper.Export(run.DrawingObject);
		}
		void WriteContainerShpInfo(DrawingObjectContainerRun run) {
			RtfContainerShapeInfoExportHelper helper = new RtfContainerShapeInfoExportHelper(PieceTable, RtfBuilder, IdManager);
			helper.Export(run);
		}
		void WriteShpRslt() {
		}
	}
	#region RtfShapeExportHelperBase (abstract class)
	/// <summary>
	/// Shared base for shape export helpers: it holds the piece table and builder, and derives the
	/// document model and unit converter from the piece table.
	/// </summary>
	public abstract class RtfShapeExportHelperBase<T> {
		protected const int denominator = 65536;
		readonly PieceTable pieceTable;
		readonly RtfBuilder rtfBuilder;
		public abstract void Export(T propertyHolder);
		protected RtfShapeExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder) {
			this.pieceTable = pieceTable;
			this.rtfBuilder = rtfBuilder;
		}
		public RtfBuilder RtfBuilder { get { return rtfBuilder; } }
		protected PieceTable PieceTable { get { return pieceTable; } }
		protected DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		protected DocumentModelUnitConverter UnitConverter { get { return DocumentModel.UnitConverter; } }
		/// <summary>
		/// Forwards to the builder, which writes the keyword and the action's output inside a
		/// group.
		/// </summary>
		protected void WriteInsideGroup(string keyword, Action action) {
			RtfBuilder.WriteInsideGroup(keyword, action);
		}
	}
	#endregion
	#region RtfShapeInfoExportHelperBase
	/// <summary>
	/// Adds a unique-id source so that derived info helpers can write shape ids.
	/// </summary>
	public abstract class RtfShapeInfoExportHelperBase<T> : RtfShapeExportHelperBase<T> {
		#region idManager
		readonly UniqueIdManager idManager;
		#endregion
		protected RtfShapeInfoExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder, UniqueIdManager idManager)
			: base(pieceTable, rtfBuilder) {
			this.idManager = idManager;
		}
		/// <summary>
		/// Each call takes the next id from the manager, so two calls write two different ids.
		/// </summary>
		protected void WriteShpLid() {
			RtfBuilder.WriteCommand(RtfBuilder.CreateKeyword(RtfDrawingKeywords.ShapeLid), idManager.GetId());
		}
	}
	#endregion
	#region RtfChildShapeInfoExportHelper
	/// <summary>
	/// Child shape info consists only of a shape id; no other info is written for child shapes.
	/// </summary>
	public class RtfChildShapeInfoExportHelper : RtfShapeInfoExportHelperBase<IDrawingObject> {
		public RtfChildShapeInfoExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, UniqueIdManager idManager)
			: base(pieceTable, rtfBuilder, idManager) {
		}
		public override void Export(IDrawingObject drawingObject) {
			WriteShpLid();
		}
	}
	#endregion
}
