/*
 * Gathers the results of a VML element's children and, when the element closes, inserts one run
 * into the piece table for them. The handler table creates a child destination for each known VML
 * element. Each child receives this container, found on top of the importer's destination stack,
 * and reports back through FinishShape, FinishOleObject or FinishActiveXObject, or by setting
 * ShapeProtections, ImageData and the wrap and inline properties. ProcessElementClose reads that
 * shared state, so every child must have finished first. It then inserts an ActiveX embedded
 * object, an OLE embedded object or Excel chart, an inline picture, or a plain drawing object run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region VMLContainerDestinationBase
	public abstract class VMLContainerDestinationBase : VMLDrawingObjectDestinationBase {
		#region Static Members
		/// <summary>
		/// Built once and shared by every instance of the class; derived destinations build their
		/// own table by calling CreateElementHandlerTable and adding entries to the result.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#endregion
		readonly VmlShapeTypeTable shapeTypeTable;
		readonly DrawingObjectContainerProperties containerProperties;
		readonly NonVisualDrawingObjectProperties drawingObjectProperties;
		VmlShapeProtections shapeProtections;
		/// <summary>
		/// Extends the base drawing-object table with VML child element names. Each handler finds
		/// its container through GetThis, so it relies on this destination being the current one
		/// when the child element opens.
		/// </summary>
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = VMLDrawingObjectDestinationBase.CreateElementHandlerTable();
			result.Add("shapetype", OnShapeType);
			result.Add("lock", OnShapeProtections);
			result.Add("shape", OnShape);
			result.Add("rect", OnRect);
			result.Add("roundrect", OnRoundRect);
			result.Add("oval", OnOval);
			result.Add("group", OnGroup);
			result.Add("arc", OnArc);
			result.Add("line", OnLine);
			result.Add("curve", OnCurve);
			result.Add("polyline", OnPolyline);
			result.Add("OLEObject", OnOleObject);
			result.Add("control", OnControl);
			return result;
		}
		/// <summary>
		/// Both property objects are created for the importer's piece table and later copied into
		/// whichever run ProcessElementClose inserts.
		/// </summary>
		public VMLContainerDestinationBase(WordProcessingMLBaseImporter importer, VmlShapeTypeTable shapeTypeTable)
			: base(importer) {
			this.shapeTypeTable = shapeTypeTable;
			this.containerProperties = new DrawingObjectContainerProperties(importer.PieceTable);
			this.drawingObjectProperties = new NonVisualDrawingObjectProperties(importer.PieceTable);
			this.OleObjects = new List<Model.OleObject>();
		}
		#region ElementHandlerTable ElementHandlerTable { get; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		public virtual bool IsTopmostContainer { get { return true; } }
		public VmlShapeTypeTable ShapeTypeTable { get { return shapeTypeTable; } }
		public VmlShapeProtections ShapeProtections {
			get { return shapeProtections; }
			set {
				shapeProtections = value;
			}
		}
		public override DrawingObjectContainerProperties ContainerProperties { get { return containerProperties; } }
		public NonVisualDrawingObjectProperties DrawingObjectProperties { get { return drawingObjectProperties; } }
		public virtual void PreprocessVmlShape(OfficeVmlShape vmlShape) {
		}
		/// <summary>
		/// Each finished shape overwrites the root, so when several shapes finish in one container,
		/// the last one is the one inserted.
		/// </summary>
		public virtual void FinishShape(OfficeVmlShape vmlShape, IDrawingObject drawingObject) {
			RootDrawingObject = drawingObject;
		}
		/// <summary>
		/// A null object is ignored, as when VMLOleObjectDestination found no ProgID and never
		/// created one.
		/// </summary>
		public void FinishOleObject(Model.OleObject oleObject) {
			if (oleObject != null)
				OleObjects.Add(oleObject);
		}
		/// <summary>
		/// A null control is ignored; otherwise the latest control replaces any earlier one.
		/// </summary>
		public void FinishActiveXObject(ActiveX activeX) {
			if (activeX != null)
				ActiveX = activeX;
		}
		public IDrawingObject RootDrawingObject { get; set; }
		public VmlShapeImageData ImageData { get; set; }
		public List<Model.OleObject> OleObjects { get; }
		public Model.ActiveX ActiveX { get; set; }
		public Size InlinePictureSize { get; set; }
		public Color InlinePictureFillColor { get; set; }
		public bool IsInline { get; set; }
		public override DrawingObjectTextWrapType? TextWrapType { get; set; }
		public override DrawingObjectTextWrapSide TextWrapSide { get; set; }
		public WrapPolygon WrapPolygon { get; set; }
		/// <summary>
		/// Valid only while this container is the destination on top of the importer's stack, which
		/// holds when one of the static element handlers runs.
		/// </summary>
		static VMLContainerDestinationBase GetThis(WordProcessingMLBaseImporter importer) { return (VMLContainerDestinationBase)importer.PeekDestination(); }
		/// <summary>
		/// The checks run in priority order. A picture root with both ActiveX content and a
		/// matching OLE object becomes an ActiveX object. Image data is used only when neither
		/// applies.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			if (ShouldProcessAsActiveX())
				ProcessAsActiveX();
			else if (ShouldProcessAsOleObject())
				ProcessAsOleObject();
			else if (ImageData != null)
				ProcessInlinePicture();
			else
				ProcessDrawingObject();
		}
		/// <summary>
		/// All three conditions are needed: ActiveX must be allowed, a control with content must
		/// have been read, and the root must be a picture. This lets ProcessEmbeddedObjectCore cast
		/// the root to ModelPicture.
		/// </summary>
		bool ShouldProcessAsActiveX() {
			if (!DocumentModel.DocumentCapabilities.ActiveXAllowed)
				return false;
			if (ActiveX?.Content == null)
				return false;
			if (RootDrawingObject == null || RootDrawingObject.Type != DrawingObjectType.Picture)
				return false;
			return true;
		}
		/// <summary>
		/// Only the first OLE object is compared with the root picture. A mismatch in its ShapeID
		/// sends the element to the later branches, where the OLE data can still be used for group
		/// children.
		/// </summary>
		bool ShouldProcessAsOleObject() {
			if (!DocumentModel.DocumentCapabilities.OleObjectsAllowed)
				return false;
			if (OleObjects.Count == 0)
				return false;
			if (RootDrawingObject == null)
				return false;
			if (RootDrawingObject.Type != DrawingObjectType.Picture)
				return false;
			Debug.Assert(OleObjects.Count == 1);
			if (OleObjects[0].ReferenceShapeName != RootDrawingObject.NonVisualDrawingProperties.Name)
				return false;
			return true;
		}
		/// <summary>
		/// The embedded object copies the picture's settings through CopyFrom. It then gets the
		/// same run, wrap and lock setup as any other drawing object.
		/// </summary>
		void ProcessEmbeddedObjectCore(IEmbeddedObjectContent objectContent) {
			EmbeddedObject embedded = new EmbeddedObject(PieceTable, objectContent);
			embedded.CopyFrom((ModelPicture)RootDrawingObject);
			EmbeddedObjectRun embedRun = Importer.PieceTable.InsertEmbeddedObjectRunCore(Importer.Position, embedded);
			SetupDrawingObjectRunProperties(embedRun);
			ApplyShapeProtections(embedded);
		}
		/// <summary>
		/// Returns false when no chart can be built from the embedded content, and the caller then
		/// inserts a plain embedded object instead.
		/// </summary>
		bool ProcessExcelChart8Object(OleObject objectContent) {
			ModelChart chart = ModelChart.CreateModelChartFromXl8EmbeddedContent(PieceTable, objectContent);
			if (chart == null) return false;
			chart.OleObjectId = ParseOleObjectId(objectContent.Id);
			ModelPicture rootPicture = (ModelPicture)RootDrawingObject;
			// Clears the image on the root picture itself before the chart copies the picture's
			// settings, so the chart gets no image from it.
			rootPicture.Image = null;
			chart.CopyFrom(rootPicture);
			DrawingObjectRun drawingRun = PieceTable.InsertDrawingObjectRunCore(Importer.Position, chart, IsInline, false);
			SetupDrawingObjectRunProperties(drawingRun);
			ApplyShapeProtections(chart);
			return true;
		}
		/// <summary>
		/// Trims spaces and underscores from both ends, so " _12_" gives 12. A null, empty or
		/// non-numeric value such as "abc" instead takes a fresh id from the document's
		/// DrawingObjectIdManager.
		/// </summary>
		int ParseOleObjectId(string value) {
			int result;
			if (String.IsNullOrEmpty(value) || !int.TryParse(value.Trim(' ', '_'), out result))
				return DocumentModel.DrawingObjectIdManager.GetId();
			return result;
		}
		/// <summary>
		/// A file name is generated only for embedded content that has none. Each generation
		/// consumes one id from the importer's OleObjectIdManager.
		/// </summary>
		void ProcessAsOleObject() {
			OleObject objectContent = OleObjects[0];
			EmbeddedOleObjectContent content = objectContent.Content as EmbeddedOleObjectContent;
			if (content != null && String.IsNullOrEmpty(content.FileName))
				content.FileName = OleObjectNameResolver.GenerateFileName(DocumentModel.CompatibilitySettings.CompatibilityMode, objectContent.Type, Importer.OleObjectIdManager.GetId());
			if (ShouldInsertExcelChart8Object(objectContent)) {
				if (!ProcessExcelChart8Object(objectContent))
					ProcessEmbeddedObjectCore(objectContent);
				return;
			}
			ProcessEmbeddedObjectCore(objectContent);
		}
		bool ShouldInsertExcelChart8Object(Model.OleObject objectContent) {
			// The ProgID comparison uses ==, so it is case-sensitive, and linked objects never
			// become charts.
			return DocumentModel.ChartsAllowed && (objectContent.ConnectionType == OleConnectionType.Embed) && objectContent.Type == "Excel.Chart.8";
		}
		void ProcessAsActiveX() {
			ProcessEmbeddedObjectCore(ActiveX);
		}
		/// <summary>
		/// The run is added to DeferredAssignIdHolders so that it gets its id later. Group roots
		/// are then scanned, because OLE objects can refer to pictures inside the group instead of
		/// the root.
		/// </summary>
		void ProcessDrawingObject() {
			if (!CheckShapeCapabilities())
				return;
			if (RootDrawingObject == null) {
				Debug.Assert(false);
				return;
			}
			DrawingObjectRun drawingRun = Importer.PieceTable.InsertDrawingObjectRunCore(Importer.Position);
			SetupDrawingObjectRunProperties(drawingRun);
			Importer.DeferredAssignIdHolders.Add(drawingRun);
			drawingRun.SetDrawingObject(RootDrawingObject);
			ApplyShapeProtections(RootDrawingObject);
			if (RootDrawingObject.Type == DrawingObjectType.Group)
				TryConvertChildrenToOleObjects((ModelGroup)RootDrawingObject);
		}
		/// <summary>
		/// With no wrap type, CreateTextWrap gets the enum's default value, and z-order decides the
		/// layering. For example, ZOrder -3 puts the object behind the text, while 0 or 5 keeps it
		/// in front. With a wrap type set, the copied DisplayBehindDocumentText stays as it was.
		/// </summary>
		void SetupDrawingObjectRunProperties(DrawingObjectContainerRun run) {
			run.SetInline(IsInline);
			run.CreateTextWrap(TextWrapType.GetValueOrDefault(), TextWrapSide);
			run.ContainerProperties.CopyFrom(ContainerProperties);
			if (!TextWrapType.HasValue)
				run.ContainerProperties.DisplayBehindDocumentText = ContainerProperties.ZOrder < 0;
			run.DrawingObjectProperties.CopyFrom(DrawingObjectProperties);
		}
		/// <summary>
		/// The first pass only collects replacements, so group.Items is not changed while it is
		/// enumerated. The second pass swaps each matched picture for its embedded object, in both
		/// the group and DeferredAssignIdHolders. Unlike ProcessAsOleObject, this method generates
		/// a file name even when the content already has one.
		/// </summary>
		void TryConvertChildrenToOleObjects(ModelGroup group) {
			Dictionary<ModelPicture, EmbeddedObject> items = new Dictionary<ModelPicture, EmbeddedObject>();
			foreach (IDrawingObject item in group.Items) {
				if (item.Type != DrawingObjectType.Picture)
					continue;
				ModelPicture child = (ModelPicture)item;
				OleObject ole = OleObjects.Find((OleObject obj) => obj.ReferenceShapeName == child.NonVisualDrawingProperties.Name);
				if (ole == null) {
					continue;
				}
				EmbeddedObject embedded = new EmbeddedObject(PieceTable, ole);
				embedded.CopyFrom(child);
				EmbeddedOleObjectContent embeddedContent = ole.Content as EmbeddedOleObjectContent;
				if (embeddedContent != null)
					embeddedContent.FileName = OleObjectNameResolver.GenerateFileName(DocumentModel.CompatibilitySettings.CompatibilityMode, ole.Type, Importer.OleObjectIdManager.GetId());
				items.Add(child, embedded);
			}
			foreach (KeyValuePair<ModelPicture, EmbeddedObject> kv in items) {
				group.RemoveItem(kv.Key);
				Importer.DeferredAssignIdHolders.Remove(kv.Key);
				group.AddItem(kv.Value);
				Importer.DeferredAssignIdHolders.Add((IDrawingObject)kv.Value);
			}
		}
		/// <summary>
		/// A watermark is refused when watermarks are not allowed. An inline shape that is not
		/// allowed leaves a single space at the import position in its place, and a floating shape
		/// is governed by FloatingObjectsAllowed.
		/// </summary>
		bool CheckShapeCapabilities() {
			if (RootDrawingObject != null && RootDrawingObject.IsWatermark && !DocumentModel.DocumentCapabilities.WatermarksAllowed)
				return false;
			if (IsInline) {
				if (DocumentModel.DocumentCapabilities.InlineShapesAllowed)
					return true;
				Importer.PieceTable.InsertTextCore(Importer.Position, " ");
				return false;
			}
			return DocumentModel.DocumentCapabilities.FloatingObjectsAllowed;
		}
		/// <summary>
		/// Nothing is inserted when inline pictures are disabled or the image data has no image.
		/// The four crop values are converted in left, top, right, bottom order.
		/// </summary>
		void ProcessInlinePicture() {
			if (!DocumentModel.DocumentCapabilities.InlinePicturesAllowed)
				return;
			if (ImageData.Image == null)
				return;
			RelativeRect sourceRect = new RelativeRect(VmlDrawingImportHelper.CalculateCropUnit(ImageData.CropLeft), VmlDrawingImportHelper.CalculateCropUnit(ImageData.CropTop), VmlDrawingImportHelper.CalculateCropUnit(ImageData.CropRight), VmlDrawingImportHelper.CalculateCropUnit(ImageData.CropBottom));
			AppendImage(Importer.Position, ImageData.Image, InlinePictureSize, InlinePictureFillColor, sourceRect);
		}
		protected virtual void AppendImage(ImportInputPosition position, OfficeImage image, Size actualSize, Color fillColor, RelativeRect sourceRect) {
			Importer.PieceTable.AppendImage(Importer.Position, image, actualSize, fillColor, false, sourceRect);
		}
		/// <summary>
		/// Runs only when a lock element was read. The visitor chooses which Locks object to fill
		/// from the drawing object's type.
		/// </summary>
		void ApplyShapeProtections(IDrawingObject drawingObject) {
			if (ShapeProtections == null)
				return;
			VmlShapeProtectionsSetter setter = new VmlShapeProtectionsSetter(ShapeProtections);
			drawingObject.Accept(setter);
		}
		#region Element Handlers
		static Destination OnShapeType(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VmlDrawingShapeTypeDestination(importer, GetThis(importer).ShapeTypeTable);
		}
		/// <summary>
		/// Each lock element replaces any protections read earlier in this container, so the last
		/// one wins.
		/// </summary>
		static Destination OnShapeProtections(WordProcessingMLBaseImporter importer, XmlReader reader) {
			VmlShapeProtections protections = new VmlShapeProtections();
			GetThis(importer).ShapeProtections = protections;
			return new VmlShapeProtectionsDestination(importer, protections);
		}
		static Destination OnShape(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLShapeDestination(importer, GetThis(importer));
		}
		static Destination OnRect(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLRectDestination(importer, GetThis(importer));
		}
		static Destination OnRoundRect(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLRoundRectDestination(importer, GetThis(importer));
		}
		static Destination OnOval(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLOvalDestination(importer, GetThis(importer));
		}
		/// <summary>
		/// Unlike the other handlers, this one passes the importer's shape type table, not this
		/// container's ShapeTypeTable.
		/// </summary>
		static Destination OnGroup(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLGroupDestination(importer, importer.ShapeTypeTable, GetThis(importer));
		}
		static Destination OnArc(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLArcDestination(importer, GetThis(importer));
		}
		static Destination OnLine(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLLineDestination(importer, GetThis(importer));
		}
		static Destination OnCurve(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLCurveDestination(importer, GetThis(importer));
		}
		static Destination OnPolyline(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLPolylineDestination(importer, GetThis(importer));
		}
		static Destination OnOleObject(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLOleObjectDestination(importer, GetThis(importer));
		}
		static Destination OnControl(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VMLControlDestination(importer, GetThis(importer));
		}
		#endregion
	}
	#endregion
	#region VmlShapeProtectionsSetter
	/// <summary>
	/// Copies VML lock flags onto the Locks object that each drawing object type keeps. Groups use
	/// their non-visual group properties, shapes use their shape properties, and pictures and
	/// embedded objects use their picture properties.
	/// </summary>
	class VmlShapeProtectionsSetter : DrawingObjectVisitorBase {
		#region Fields
		readonly VmlShapeProtections shapeProtections;
		#endregion
		public VmlShapeProtectionsSetter(VmlShapeProtections shapeProtections) {
			this.shapeProtections = shapeProtections;
		}
		public override void Visit(ModelGroup group) {
			VmlDrawingImportHelper.SetupGroupShapeProtections(group.NonVisualGroupShapeProperties.Locks, shapeProtections);
		}
		public override void Visit(ModelShape shape) {
			VmlDrawingImportHelper.SetupShapeProtections(shape.DrawingShapeProperties.Locks, shapeProtections);
		}
		public override void Visit(ModelPicture picture) {
			VmlDrawingImportHelper.SetupShapeProtections(picture.PictureProperties.Locks, shapeProtections);
		}
		public override void Visit(EmbeddedObject embeddedObject) {
			VmlDrawingImportHelper.SetupShapeProtections(embeddedObject.PictureProperties.Locks, shapeProtections);
		}
	}
	#endregion
	#region VMLPictureDestination
	/// <summary>
	/// Inherits every handler and all close-time behaviour unchanged.
	/// </summary>
	public class VMLPictureDestination : VMLContainerDestinationBase {
		public VMLPictureDestination(WordProcessingMLBaseImporter importer, VmlShapeTypeTable shapeTypeTable)
			: base(importer, shapeTypeTable) {
		}
	}
	#endregion
	#region VMLObjectDestination
	public class VMLObjectDestination : VMLContainerDestinationBase {
		public VMLObjectDestination(WordProcessingMLBaseImporter importer, VmlShapeTypeTable shapeTypeTable)
			: base(importer, shapeTypeTable) {
		}
		/// <summary>
		/// Replaces the inherited open handling with an empty body, so nothing is done when this
		/// element opens.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
		}
	}
	#endregion
}
