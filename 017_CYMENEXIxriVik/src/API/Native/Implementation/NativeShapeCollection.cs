/*
 * Exposes the shapes of one sub-document as a collection. Shapes are not stored anywhere: every
 * lookup scans the piece table's runs for drawing-object container runs and wraps each match in a
 * new NativeShape keyed by its run index. Indexers, Get, Count, CopyTo, Remove and Clear all rest
 * on that scan. Each insert method normalizes the position, builds a model object, inserts it as a
 * run inside DoTransactedFunc so the edit is bracketed by BeginUpdate/EndUpdate, and then sizes
 * and positions the wrapper. GroupShapes replaces several shape runs with one group run, and
 * UngroupShapes turns a group run back into one run per child.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeShapeCollection
	/// <summary>
	/// Every read builds fresh NativeShape wrappers from run indices, so two reads of the same
	/// shape return distinct wrapper instances.
	/// </summary>
	public class NativeShapeCollection : NativeShapeCollectionBase, ShapeCollection {
		#region Fields
		private readonly NativeSubDocument document;
		/// <summary>
		/// Computed on first use and cached afterwards: 1440 twips (one inch) is converted to model
		/// units and then to the API units of the owning document.
		/// </summary>
		private readonly Lazy<float> oneInchInUnitsLazy;
		readonly List<Shape> innerList = new ();
		#endregion
		public NativeShapeCollection(NativeSubDocument document) {
			Guard.ArgumentNotNull(document, "document");
			this.document = document;
			// The lambda captures the constructor argument, so the lazy value reads the same
			// document that the field holds.
			this.oneInchInUnitsLazy = new Lazy<float>(() => {
				float oneInchInModelUnits = DocumentModel.UnitConverter.TwipsToModelUnits(1440);
				return document.ModelUnitsToUnitsF(oneInchInModelUnits);
			});
		}
		#region Properties
		PieceTable PieceTable { get { return document.PieceTable; } }
		protected override DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		float OneInchInUnits { get { return oneInchInUnitsLazy.Value; } }

		public List<Shape> InnerList => innerList;
		#endregion
		#region ICollection implementation
		/// <summary>
		/// There is no cached count; each call walks every run of the piece table.
		/// </summary>
		int System.Collections.ICollection.Count { get { return EnumerateShapeRuns().Count(); } }
		public object SyncRoot { get { return this; } }
		public bool IsSynchronized { get { return false; } }
		#endregion
		public Shape this[int index] {
			get {
				document.CheckValid();
				// Skip treats a negative count as zero, so index -1 returns the first shape. An
				// index past the end returns null instead of throwing; with three shapes, index 5
				// gives null.
				return EnumerateShapes().Skip(index).FirstOrDefault();
			}
		}
		public Shape this[string name] {
			get {
				document.CheckValid();
				// Returns the first shape in run order whose Name equals the argument exactly, so
				// with duplicate names the earliest one wins. Returns null when nothing matches.
				return EnumerateShapes().SkipWhile(o => o.Name != name).FirstOrDefault();
			}
		}
		#region ReadOnlyShapeCollection implementation
		public ReadOnlyShapeCollection Get(DocumentRange range) {
			document.CheckValid();
			document.CheckDocumentRange(range);
			NativeDocumentRange normalizedRange = (NativeDocumentRange)range;
			RunIndex firstRunIndex = normalizedRange.NormalizedStart.Position.RunIndex;
			RunIndex lastRunIndex = normalizedRange.NormalizedEnd.Position.RunIndex;
			// An end at offset 0 sits at the very start of its run, so that run lies outside the
			// range; a range ending at the start of run 7 therefore inspects runs up to 6. If the
			// start is also at offset 0 of that same run, last falls below first and the result is
			// empty.
			if (normalizedRange.NormalizedEnd.Position.RunOffset == 0)
				lastRunIndex--;
			NativeReadOnlyShapeCollection result = new NativeReadOnlyShapeCollection();
			foreach (NativeShape shape in EnumerateShapes(firstRunIndex, lastRunIndex))
				result.Add(shape);
			return result;
		}
		#endregion
		IEnumerable<NativeShape> EnumerateShapes() {
			// With no runs the upper bound is -1, so the loop in the range overload yields
			// nothing.
			return EnumerateShapes(new RunIndex(0), new RunIndex(PieceTable.Runs.Count - 1));
		}
		IEnumerable<NativeShape> EnumerateShapes(RunIndex firstRunIndex, RunIndex lastRunIndex) {
			foreach (RunIndex runIndex in EnumerateShapeRuns(firstRunIndex, lastRunIndex))
				yield return new NativeShape(document, runIndex);
		}
		IEnumerable<RunIndex> EnumerateShapeRuns() {
			return EnumerateShapeRuns(new RunIndex(0), new RunIndex(PieceTable.Runs.Count - 1));
		}
		IEnumerable<RunIndex> EnumerateShapeRuns(RunIndex firstRunIndex, RunIndex lastRunIndex) {
			TextRunCollection runs = PieceTable.Runs;
			// Both bounds are inclusive, and only runs of type DrawingObjectContainerRun count as
			// shapes.
			for (RunIndex index = firstRunIndex; index <= lastRunIndex; index++)
				if (runs[index] is DrawingObjectContainerRun)
					yield return index;
		}
		#region ShapeCollection implementation
		public Shape GroupShapes(IEnumerable<Shape> shapes) {
			document.CheckValid();
			Guard.ArgumentNotNull(shapes, "shapes");
			// Validation happens before any edit: at least two shapes, none inline with text, no
			// canvas, and all from a single piece table. Any failure throws ArgumentException and
			// leaves the document unchanged.
			Guard.ArgumentMatch<IEnumerable<Shape>>(shapes, "shapes", v => v.Count() > 1);
			if (!shapes.All(s => (s.TextWrapping != TextWrappingType.InLineWithText)))
				throw new ArgumentException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_CannotGroupInlineShapes));
			if (!shapes.All(s => (s.Type != ShapeType.Canvas)))
				throw new ArgumentException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_GroupCannotContainCanvas));
			if (shapes.Cast<NativeShape>().Select(s => s.PieceTable).Distinct().Count() > 1)
				throw new ArgumentException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_CannotGroupShapesLocatedInDifferentSubdocuments));
			DocumentModel.BeginUpdate();
			try {
				List<RunIndex> indices = new List<RunIndex>();
				foreach (var shape in shapes)
					indices.Add(((NativeShape)shape).RunIndex);
				// Ascending order puts the earliest shape first, and the group is inserted at the
				// start of that shape's paragraph. The position is read before any run is deleted.
				indices.Sort((x, y) => x.CompareTo(y));
				ModelGroup modelGroup = new ModelGroup(PieceTable);
				RunIndex firstRunIndex = indices.First();
				DocumentLogPosition logPosition = PieceTable.Runs[firstRunIndex].Paragraph.LogPosition;
				RectangleF shapeBounds = new RectangleF();
				for (int i = 0; i < indices.Count; i++) {
					RunIndex shapeRunIndex = indices[i];
					DrawingObjectRun runBefore = (DrawingObjectRun)PieceTable.Runs[shapeRunIndex];
					IDrawingObject drawingObject = runBefore.DrawingObject;
					// Each member's run-level non-visual properties and extent are copied onto its
					// drawing object so they survive the deletion of the run.
					drawingObject.NonVisualDrawingProperties.CopyFrom(runBefore.DrawingObjectProperties);
					drawingObject.Size = new Size(runBefore.ContainerProperties.ExtentWidth, runBefore.ContainerProperties.ExtentHeight);
					// Every member's offset is reset to the origin, so the union is just the
					// largest width by the largest height. For example, members of 100x50 and
					// 80x120 give bounds of 100x120.
					drawingObject.Offset = new PointF(0, 0);
					RectangleF shapeRectangle = new RectangleF(drawingObject.Offset, drawingObject.Size);
					if (i == 0)
						shapeBounds = shapeRectangle;
					else
						shapeBounds = RectangleF.Union(shapeBounds, shapeRectangle);
					modelGroup.AddItem(drawingObject);
				}
				// Deleting from the highest index down keeps the lower indices still to be deleted
				// valid; going upward would shift them after the first deletion.
				for (int i = indices.Count - 1; i >= 0; i--)
					DocumentModel.UnsafeEditor.DeleteRuns(PieceTable, indices[i], 1);
				// SizeF.ToSize truncates the fractional part of the bounds.
				Size shapesSize = shapeBounds.Size.ToSize();
				modelGroup.Size = shapesSize;
				// The child extent matches the group extent, so child coordinates map one to one
				// onto the group.
				modelGroup.GroupShapeProperties.ChildTransform2D.Cx = shapesSize.Width;
				modelGroup.GroupShapeProperties.ChildTransform2D.Cy = shapesSize.Height;
				DrawingObjectContainerRun groupRun = PieceTable.InsertDrawingGroup(logPosition, modelGroup, false);
				return new NativeShape(document, groupRun.GetRunIndex());
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		public IEnumerable<Shape> UngroupShapes(Shape groupShape) {
			document.CheckValid();
			Guard.ArgumentNotNull(groupShape, "groupShape");
			// A shape that is not a group gives null rather than an exception, and nothing is
			// edited.
			if (groupShape.Type != ShapeType.Group)
				return null;
			DocumentModel.BeginUpdate();
			try {
				NativeShape shape = (NativeShape)groupShape;
				// The group's run is captured before deletion so its text-wrap type can still be
				// read for the children afterwards.
				DrawingObjectContainerRun objectRun = shape.DrawingObjectRun;
				DocumentModel.UnsafeEditor.DeleteRuns(PieceTable, shape.ParagraphIndex, shape.RunIndex, 1);
				DocumentLogPosition position = shape.LogPosition;
				List<Shape> result = new List<Shape>();
				NativeDrawingGroup drawingGroup = (NativeDrawingGroup)shape.DrawingObject;
				// Children are inserted one after another starting at the group's old position,
				// and the position advances by one per inserted run so they keep the group's item
				// order.
				foreach (IDrawingObject drawingObject in drawingGroup.ModelGroup.Items) {
					DrawingObjectRun groupItem = PieceTable.InsertDrawingObjectRunCore(shape.ParagraphIndex, position, drawingObject, false, false, true, false);
					groupItem.DrawingObjectProperties.CopyFrom(drawingObject.NonVisualDrawingProperties);
					// Each child takes the group's wrap type and wraps on both sides, and its
					// offset inside the former group is reset to zero.
					groupItem.CreateTextWrap(objectRun.TextWrap.Type, DrawingObjectTextWrapSide.Both, null);
					drawingObject.Offset = new PointF(0, 0);
					NativeShape nativeShape = new NativeShape(document, groupItem.GetRunIndex());
					result.Add(nativeShape);
					position++;
				}
				// The group wrapper is released after its run is gone; Remove later rejects
				// released wrappers through CheckIsReleased.
				shape.ReleaseModelObject();
				return result;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// This is an iterator, so CheckValid and the scan run only when enumeration starts, not
		/// when Flatten is called. Each top-level shape is yielded before the nested objects the
		/// walker finds inside it.
		/// </summary>
		public IEnumerable<DrawingObject> Flatten() {
			document.CheckValid();
			foreach (var drawingObject in EnumerateShapes()) {
				yield return drawingObject;
				foreach (var nestedObject in NestedDrawingObjectWalker.Walk(drawingObject))
					yield return nestedObject;
			}
		}
		public Shape InsertPicture(DocumentPosition pos, DocumentImageSource imageSource) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			// The picture run is inserted empty and the image is then set through the wrapper, all
			// inside one update batch.
			return DoTransactedFunc(() => {
				DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
				ModelPicture modelPicture = new ModelPicture(PieceTable);
				DrawingObjectRun objectRun = PieceTable.InsertDrawingPicture(normalizedLogPosition, modelPicture, false, true);
				NativeShape result = new NativeShape(document, objectRun.GetRunIndex());
				result.PictureFormat.SetPicture(imageSource);
				return result;
			});
		}
		public Shape InsertPicture(DocumentPosition pos, Image image) {
			return InsertPicture(pos, DocumentImageSource.FromGdiImage(image));
		}
		/// <summary>
		/// The stream and image overloads embed the stream's content. Image arguments are converted
		/// with FromGdiImage before being passed on.
		/// </summary>
		public Shape InsertOleObject(DocumentPosition pos, Stream stream, string progId, DocumentImageSource presentation) {
			return InsertOleObjectCore(pos, this.CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, presentation);
		}
		public Shape InsertOleObject(DocumentPosition pos, Stream stream, string progId, Image presentation) {
			return InsertOleObjectCore(pos, this.CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation));
		}
		public Shape InsertOleObject(DocumentPosition pos, string fileName, string progId, DocumentImageSource presentation) {
			return InsertOleObjectFromFilename(pos, fileName, progId, OleObjectRepresentationType.Content, presentation);
		}
		public Shape InsertOleObject(DocumentPosition pos, string fileName, string progId, Image presentation) {
			return InsertOleObjectFromFilename(pos, fileName, progId, OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation));
		}
		/// <summary>
		/// Overloads without a progId derive it from the file name through DetectProgId.
		/// </summary>
		public Shape InsertOleObject(DocumentPosition pos, string fileName, DocumentImageSource presentation) {
			return InsertOleObjectFromFilename(pos, fileName, DetectProgId(fileName), OleObjectRepresentationType.Content, presentation);
		}
		public Shape InsertOleObject(DocumentPosition pos, string fileName, Image presentation) {
			return InsertOleObjectFromFilename(pos, fileName, DetectProgId(fileName), OleObjectRepresentationType.Content, DocumentImageSource.FromGdiImage(presentation));
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, Stream stream, string progId, DocumentImageSource icon) {
			return InsertOleObjectCore(pos, this.CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, icon);
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, Stream stream, string progId, Image icon) {
			return InsertOleObjectCore(pos, this.CreateEmbeddedOleObjectContent(stream), OleInsertType.Embedded, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon));
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, string fileName, string progId, DocumentImageSource icon) {
			return InsertOleObjectFromFilename(pos, fileName, progId, OleObjectRepresentationType.Icon, icon);
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, string fileName, string progId, Image icon) {
			return InsertOleObjectFromFilename(pos, fileName, progId, OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon));
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, string fileName, DocumentImageSource icon) {
			return InsertOleObjectFromFilename(pos, fileName, DetectProgId(fileName), OleObjectRepresentationType.Icon, icon);
		}
		public Shape InsertOleObjectAsIcon(DocumentPosition pos, string fileName, Image icon) {
			return InsertOleObjectFromFilename(pos, fileName, DetectProgId(fileName), OleObjectRepresentationType.Icon, DocumentImageSource.FromGdiImage(icon));
		}
		Shape InsertOleObjectCore(DocumentPosition pos, OleObjectContent content, OleInsertType connectionType, string progId, OleObjectRepresentationType drawAspect, DocumentImageSource imageSource) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			// The content and progId are attached only after the run exists, because SetContent
			// takes the name the embedded object received on creation. The representation (content
			// or icon) is applied last.
			return DoTransactedFunc(() => {
				OleObject oleObject = new OleObject();
				DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
				EmbeddedObject embeddedObject = new EmbeddedObject(PieceTable, oleObject);
				ConfigureDrawingObject(embeddedObject);
				EmbeddedObjectRun objRun = PieceTable.InsertEmbeddedObjectRun(normalizedLogPosition, embeddedObject, false);
				NativeShape result = new NativeShape(document, objRun.GetRunIndex());
				NativeOleFormat nativeOle = (NativeOleFormat)result.OleFormat;
				nativeOle.SetContent(content, connectionType, progId, embeddedObject.NonVisualDrawingProperties.Name);
				nativeOle.ChangeRepresentation(drawAspect, imageSource);
				return result;
			});
		}
		Shape InsertOleObjectFromFilename(DocumentPosition pos, string fileName, string progId, OleObjectRepresentationType drawAspect, DocumentImageSource imageSource) {
			OleInsertType connectionType;
			OleObjectContent content;
			// The progId "Package" reads the file and embeds its bytes. The file is opened
			// read-only with FileShare.ReadWrite, so a file that another writer holds open can
			// still be read, and the stream is disposed once the content is built. Any other
			// progId links to the file path without reading the file here.
			if (progId == "Package") {
				connectionType = OleInsertType.Embedded;
				using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					content = this.CreateEmbeddedOleObjectContent(stream);
				}
			}
			else {
				connectionType = OleInsertType.Linked;
				content = this.CreateExternalOleObjectContent(fileName);
			}
			return InsertOleObjectCore(pos, content, connectionType, progId, drawAspect, imageSource);
		}
		public Shape InsertChart(DocumentPosition pos, ChartType chartType) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			// Without a registered chart service, null is returned and no run is inserted.
			ISpreadsheetChartModelService service = DocumentModel.GetService<ISpreadsheetChartModelService>();
			if (service == null)
				return null;
			return DoTransactedFunc(() => {
				DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
				ModelChart modelChart = new ModelChart(PieceTable);
				modelChart.CreateChart(chartType);
				ConfigureDrawingObject(modelChart);
				DrawingObjectRun objectRun = PieceTable.InsertDrawingPicture(normalizedLogPosition, modelChart, false, true);
				NativeShape result = new NativeShape(document, objectRun.GetRunIndex());
				// The chart gets NativeChart.DefaultSize converted from model units to API units,
				// and it is anchored relative to the column and the paragraph.
				SetUpShapeProperties(result, new SizeF(document.ModelUnitsToUnitsF(NativeChart.DefaultSize.Width), document.ModelUnitsToUnitsF(NativeChart.DefaultSize.Height)));
				return result;
			});
		}
		public Shape InsertTextBox(DocumentPosition pos, SizeF size) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeTextBox(pos);
				SetUpShapeProperties(shape, size);
				return shape;
			});
		}
		public Shape InsertTextBox(DocumentPosition pos) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeTextBox(pos);
				// The default text box is 3 by 2 inches; with units in points that is 216 by 144.
				// Unlike the other overloads, only Size is set here, and the relative-position
				// settings are left as inserted.
				shape.Size = new SizeF(3 * OneInchInUnits, 2 * OneInchInUnits);
				return shape;
			});
		}
		public Shape InsertTextBox(DocumentPosition pos, RectangleF bounds) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeTextBox(pos);
				SetUpShapeProperties(shape, bounds);
				return shape;
			});
		}
		NativeShape InsertNativeTextBox(DocumentPosition pos) {
			DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
			ModelShape modelShape = new ModelShape(PieceTable);
			DrawingObjectRun objectRun = PieceTable.InsertDrawingTextBox(normalizedLogPosition, modelShape, false);
			return new NativeShape(document, objectRun.GetRunIndex());
		}
		public Shape InsertCanvas(DocumentPosition pos) {
			// The available width is the section's page width minus its left and right margins,
			// taken from the main document. The canvas width is the smaller of that and the
			// default width, and the height keeps the default aspect ratio. For example, with a
			// default of 5000x3000 and 4000 available, the canvas becomes 4000x2400 model units
			// before conversion to API units.
			Section section = document.MainDocument.GetSection(pos);
			int sectionWidthInModelUnits = document.UnitsToModelUnits(section.Page.Width - section.Margins.Left - section.Margins.Right);
			float width = sectionWidthInModelUnits;
			var size = NativeDrawingCanvas.DefaultSize;
			float widthInUnits = Math.Min(width, size.Width);
			float widthUnits = document.ModelUnitsToUnitsF(widthInUnits);
			size = NativeDrawingCanvas.DefaultSize;
			float aspect = size.Height / size.Width;
			SizeF actualSize = new SizeF(widthUnits, widthUnits * aspect);
			return InsertCanvas(pos, actualSize);
		}
		/// <summary>
		/// The size overload anchors to the column and paragraph, while the bounds overload anchors
		/// to the page.
		/// </summary>
		public Shape InsertCanvas(DocumentPosition pos, SizeF size) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeCanvas(pos);
				SetUpShapeProperties(shape, size);
				return shape;
			});
		}
		public Shape InsertCanvas(DocumentPosition pos, RectangleF bounds) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = InsertNativeCanvas(pos);
				SetUpShapeProperties(shape, bounds);
				return shape;
			});
		}
		NativeShape InsertNativeCanvas(DocumentPosition pos) {
			DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
			ModelCanvas modelDrawingCanvas = new ModelCanvas(PieceTable);
			DrawingObjectRun objectRun = PieceTable.InsertDrawingCanvas(normalizedLogPosition, modelDrawingCanvas, false);
			NativeShape result = new NativeShape(document, objectRun.GetRunIndex());
			return result;
		}
		/// <summary>
		/// Without a size, NativeDrawingShape.DefaultSize is converted to API units and used.
		/// </summary>
		public Shape InsertShape(DocumentPosition pos, ShapeGeometryPreset preset) {
			return InsertShape(pos, preset, new SizeF(document.ModelUnitsToUnitsF(NativeDrawingShape.DefaultSize.Width),
				document.ModelUnitsToUnitsF(NativeDrawingShape.DefaultSize.Height)));
		}
		public Shape InsertShape(DocumentPosition pos, ShapeGeometryPreset preset, SizeF size) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeShape(pos, preset);
				SetUpShapeProperties(shape, size);
				return shape;
			});
		}
		public Shape InsertShape(DocumentPosition pos, ShapeGeometryPreset preset, RectangleF bounds) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeShape(pos, preset);
				SetUpShapeProperties(shape, bounds);
				return shape;
			});
		}
		NativeShape InsertNativeShape(DocumentPosition pos, ShapeGeometryPreset preset) {
			DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
			ModelShape modelDrawingShape = new ModelShape(PieceTable);
			// The preset is cast by numeric value, so each ShapeGeometryPreset value must match
			// the ShapePreset value with the same meaning.
			modelDrawingShape.ShapeProperties.ShapeType = (ShapePreset)preset;
			modelDrawingShape.SetUpDefaultStyle();
			DrawingObjectRun objectRun = PieceTable.InsertDrawingShape(normalizedLogPosition, modelDrawingShape, false, false, true);
			return new NativeShape(document, objectRun.GetRunIndex());
		}
		public Shape InsertLine(DocumentPosition pos, PointF start, PointF end) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			// The bounds are normalized so width and height are never negative, and the direction
			// is kept by the flip flags. For example, start (100,50) and end (20,80) give a box at
			// 20,50 of size 80x30 with FlipH true and FlipV false.
			float left = Math.Min(start.X, end.X);
			float top = Math.Min(start.Y, end.Y);
			float right = Math.Max(start.X, end.X);
			float bottom = Math.Max(start.Y, end.Y);
			RectangleF bounds = RectangleF.FromLTRB(left, top, right, bottom);
			return DoTransactedFunc(() => {
				NativeShape shape = this.InsertNativeConnector(pos, ConnectorType.Straight);
				SetUpShapeProperties(shape, bounds);
				Transform2D transform2D = new DrawingObjectPropertiesAccessor(shape.ModelDrawingObject).Transform2D;
				transform2D.FlipH = start.X > end.X;
				transform2D.FlipV = start.Y > end.Y;
				return shape;
			});
		}
		NativeShape InsertNativeConnector(DocumentPosition pos, ConnectorType type) {
			DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
			ModelConnector modelDrawingConnector = new ModelConnector(PieceTable);
			modelDrawingConnector.SetUpDefaultStyle();
			DrawingObjectRun objectRun = PieceTable.InsertDrawingConnector(normalizedLogPosition, modelDrawingConnector, false, false, true);
			NativeShape result = new NativeShape(document, objectRun.GetRunIndex());
			// The connector type is set through the wrapper after the run exists.
			result.ConnectorFormat.ConnectorType = type;
			return result;
		}
		/// <summary>
		/// The group is inserted empty, and no size or position is applied.
		/// </summary>
		public Shape InsertGroup(DocumentPosition pos) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			return DoTransactedFunc(() => {
				return this.InsertNativeGroup(pos);
			});
		}
		NativeShape InsertNativeGroup(DocumentPosition pos) {
			DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
			ModelGroup modelGroup = new ModelGroup(PieceTable);
			DrawingObjectRun objectRun = PieceTable.InsertDrawingGroup(normalizedLogPosition, modelGroup, false);
			NativeShape result = new NativeShape(document, objectRun.GetRunIndex());
			return result;
		}
		public Shape InsertImageWatermark(DocumentPosition pos, Image image, ImageWatermarkOptions watermarkOptions) {
			return InsertImageWatermark(pos, DocumentImageSource.FromGdiImage(image), watermarkOptions);
		}
		public Shape InsertImageWatermark(DocumentPosition pos, DocumentImageSource imageSource, ImageWatermarkOptions watermarkOptions) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			// Watermarks go only into header piece tables; anywhere else the call returns null
			// without an error.
			if (!PieceTable.IsHeader)
				return null;
			// A null image source throws, while null options are replaced by the defaults.
			if (imageSource == null)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_InvalidImageFile);
			if (watermarkOptions == null)
				watermarkOptions = new ImageWatermarkOptions();
			return DoTransactedFunc(() => {
				DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
				// The image is created against this document model before the command inserts the
				// watermark run, and the returned shape wraps the run the command reports.
				OfficeImage image = imageSource.CreateImage(DocumentModel);
				PieceTableInsertPictureWatermarkAtLogPositionCommand command = new PieceTableInsertPictureWatermarkAtLogPositionCommand(PieceTable, normalizedLogPosition, image, watermarkOptions.Washout, watermarkOptions.Scale, true);
				command.Execute();
				NativeShape result = new NativeShape(document, command.DrawingObjectRun.GetRunIndex());
				return result;   
			});
		}
		public Shape InsertTextWatermark(DocumentPosition pos, string text, TextWatermarkOptions watermarkOptions) {
			document.CheckValid();
			document.CheckDocumentPosition(pos);
			if (!PieceTable.IsHeader)
				return null;
			// Null, empty or whitespace-only text throws before any edit is made.
			if (string.IsNullOrWhiteSpace(text))
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_InvalidString);
			if (watermarkOptions == null)
				watermarkOptions = new TextWatermarkOptions();
			return DoTransactedFunc(() => {
				DocumentLogPosition normalizedLogPosition = document.PieceTable.NormalizeLogPosition(pos.LogPosition);
				TextWatermarkInsertOptions insertOptions = GetTextWatermarkInsertOptions(text, watermarkOptions);
				PieceTableInsertModelWatermarkAtLogPositionCommand command = new PieceTableInsertModelWatermarkAtLogPositionCommand(PieceTable, normalizedLogPosition, insertOptions, true);
				command.Execute();
				NativeShape result = new NativeShape(document, command.DrawingObjectRun.GetRunIndex());
				return result;
			});
		}
		/// <summary>
		/// Semitransparent maps to an opacity of 0.5, otherwise 1. The numeric value of Layout is
		/// passed directly as the rotation angle.
		/// </summary>
		TextWatermarkInsertOptions GetTextWatermarkInsertOptions(string text, TextWatermarkOptions options) {
			return new TextWatermarkInsertOptions() {
				Color = options.Color,
				FontFamily = options.FontFamily,
				FontSize = options.FontSize,
				Opacity = options.Semitransparent ? 0.5f : 1,
				WatermarkRotationAngle = (int)options.Layout,
				Text = text
			};
		}
		/// <summary>
		/// The bounds variant anchors the shape to the page and applies both offset and size. The
		/// size variant anchors it to the column and paragraph and leaves the offset as inserted.
		/// </summary>
		void SetUpShapeProperties(NativeShape shape, RectangleF bounds) {
			shape.RelativeHorizontalPosition = ShapeRelativeHorizontalPosition.Page;
			shape.RelativeVerticalPosition = ShapeRelativeVerticalPosition.Page;
			shape.Offset = bounds.Location;
			shape.Size = bounds.Size;
		}
		void SetUpShapeProperties(NativeShape shape, SizeF size) {
			shape.RelativeHorizontalPosition = ShapeRelativeHorizontalPosition.Column;
			shape.RelativeVerticalPosition = ShapeRelativeVerticalPosition.Paragraph;
			shape.Size = size;
		}
		/// <summary>
		/// EndUpdate runs in finally, so the update batch is closed even when the function throws.
		/// </summary>
		T DoTransactedFunc<T>(Func<T> func) {
			DocumentModel.BeginUpdate();
			try {
				return func();
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		#endregion
		#region IEnumerable<Shape> implementation
		public IEnumerator<Shape> GetEnumerator() {
			return EnumerateShapes().GetEnumerator();
		}
		public void CopyTo(Array array, int index) {
			document.CheckValid();
			Guard.ArgumentNotNull(array, "array");
			// The whole collection is copied. The array must hold every shape, and the index may
			// range from 0 to Length minus the shape count; three shapes into a length-5 array
			// allow indices 0 to 2.
			NativeShape[] shapes = EnumerateShapes().ToArray();
			Guard.ArgumentMatch<Array>(array, "array", (arr) => arr.Length >= shapes.Length);
			Guard.ArgumentIsInRange(0, array.Length - shapes.Length, index, "index");
			System.Array.Copy(shapes.ToArray(), 0, array, index, shapes.Length);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		public bool Remove(Shape shape) {
			Guard.ArgumentNotNull(shape, "shape");
			document.CheckValid();
			// The cast throws InvalidCastException for any other Shape implementation. A released
			// wrapper is rejected before the piece table is compared.
			NativeShape nativeShape = (NativeShape)shape;
			nativeShape.CheckIsReleased();
			// A shape from another sub-document gives false and nothing is deleted; otherwise the
			// shape's range is deleted.
			if (nativeShape.PieceTable != document.PieceTable)
				return false;
			document.Delete(shape.Range);
			return true;
		}
		public void RemoveAt(int index) {
			// An index past the end gives null, so nothing happens. Through the indexer's Skip, a
			// negative index removes the first shape.
			Shape shape = this[index];
			if (shape != null)
				Remove(shape);
		}
		public void Clear() {
			document.CheckValid();
			DocumentModel.DoAtomicAction(() => {
				// The shapes are snapshotted first and removed from last to first, so each
				// deletion leaves the run indices of the shapes still waiting unchanged.
				// DoAtomicAction groups all the removals into one action.
				var shapes = EnumerateShapes().ToArray();
				for (int i = shapes.Length - 1; i >= 0; i--)
					this.Remove(shapes[i]);
			});
		}
		/// <summary>
		/// These overloads fill in default watermark options and delegate to the full versions,
		/// which keep the header-only rule.
		/// </summary>
		public Shape InsertImageWatermark(DocumentPosition pos, Image image) {
			return InsertImageWatermark(pos, DocumentImageSource.FromGdiImage(image));
		}
		public Shape InsertImageWatermark(DocumentPosition pos, DocumentImageSource imageSource) {
			return InsertImageWatermark(pos, imageSource, new ImageWatermarkOptions());
		}
		public Shape InsertTextWatermark(DocumentPosition pos, string text) {
			return InsertTextWatermark(pos, text, new TextWatermarkOptions());
		}
		#endregion
	}
	#endregion
}
