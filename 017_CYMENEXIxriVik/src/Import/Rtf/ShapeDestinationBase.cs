/*
 * Imports RTF shape and shape-group destinations and turns the collected shape properties into
 * drawing objects in the document model. A single shape hands its property bag to a
 * ShapeInstanceDestination and later builds a picture, chart, watermark, connector or plain shape
 * from it through CreateDrawingObject. A group destination and its clones share one
 * ContainerShapeInfo. The group's ShapeGroupInstanceDestination adds each finished nested shape or
 * subgroup to that shared child list, or keeps it as the property source shape. When the state of
 * a top-level ShapeGroupDestination pops, it inserts a drawing run, builds a group or canvas from
 * the children and assigns ids to every nested item.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region ShapeDestinationBase
	public abstract class ShapeDestinationBase : ShapePropertiesDestinationBase {
		/// <summary>
		/// Built once per type: the base keyword table plus the shape-instance keyword.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = ShapeDestinationCreateKeywordTable();
		static KeywordTranslatorTable ShapeDestinationCreateKeywordTable() {
			KeywordTranslatorTable result = CreateKeywordTable();
			result.Add(RtfDrawingKeywords.ShapeInstance, OnShapeInstanceKeyword);
			return result;
		}
		/// <summary>
		/// The static keyword handlers have no instance, so they cast the importer's current
		/// destination. This throws if a handler fires while another destination type is current.
		/// </summary>
		protected static ShapeDestinationBase GetThis(RtfImporter rtfImporter) {
			return (ShapeDestinationBase)rtfImporter.Destination;
		}
		/// <summary>
		/// Passes this shape's ShapeProperties to the instance destination, so properties read
		/// inside the instance group are collected for this shape.
		/// </summary>
		static void OnShapeInstanceKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new ShapeInstanceDestination(importer, GetThis(importer).ShapeProperties);
		}
		public ShapeDestinationBase(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public ShapeDestinationBase(RtfImporter rtfImporter, RtfShapePropertiesInfo properties)
			: base(rtfImporter, properties) {
		}
		#region Process Methods
		/// <summary>
		/// Control characters inside a shape group are ignored; ControlCharHT is null as well.
		/// </summary>
		protected override void ProcessControlCharCore(char ch) {
		}
		/// <summary>
		/// Returns true only for keywords in this type's table; false reports the keyword as not
		/// handled here.
		/// </summary>
		protected override bool ProcessKeywordCore(string keyword, int parameterValue, bool hasParameter) {
			TranslateKeywordHandler handler;
			if (KeywordHT.TryGetValue(keyword, out handler)) {
				handler(Importer, parameterValue, hasParameter);
				return true;
			}
			return false;
		}
		protected override void ProcessCharCore(char ch) {
		}
		#endregion
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		#region CreateDrawingObject
		/// <summary>
		/// Tries an embedded object or chart first, then the property-driven factory. It returns
		/// null when neither yields an object, and applies the shape properties to whatever object
		/// is returned.
		/// </summary>
		public IDrawingObject CreateDrawingObject() {
			IDrawingObject embeddedObject = TryCreateEmbeddedObject();
			if (embeddedObject == null)
				embeddedObject = CreateDrawingObjectCore();
			if (embeddedObject == null)
				return null;
			ApplyDrawingObjectProperties(embeddedObject);
			return embeddedObject;
		}
		/// <summary>
		/// An embedded object is used only when the shape has both picture data with a decoded
		/// image and shape text. The text's first run must also be a DrawingObjectContainerRun
		/// holding an object that is either an EmbeddedObjectRun's object or a ModelChart.
		/// Otherwise it returns null.
		/// </summary>
		IDrawingObject TryCreateEmbeddedObject() {
			RtfImageInfo imageInfo = ShapeProperties.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData);
			ShapeTextBox textBox = ShapeProperties.GetPropertyOrNull<ShapeTextBox>(RtfDrawingKeywords.ShapeText);
			if (imageInfo?.RtfImage != null && textBox != null) {
				DrawingObjectContainerRun drawingObjectContainerRun = textBox.Content.PieceTable.Runs.First as DrawingObjectContainerRun;
				if (drawingObjectContainerRun != null && drawingObjectContainerRun.DrawingObject != null) { 
					ModelChart modelChart = drawingObjectContainerRun.DrawingObject as ModelChart;
					if (drawingObjectContainerRun is EmbeddedObjectRun || modelChart != null) {
						// When charts are allowed, the fallback picture data is replaced with
						// null, so later reads of PictureBinaryData for this shape get null.
						if (modelChart != null && Importer.DocumentModel.ChartsAllowed)
							ShapeProperties.AddProperty<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData, null);
						ApplyDrawingObjectProperties(drawingObjectContainerRun.DrawingObject);
						return drawingObjectContainerRun.DrawingObject;
					}
				} 
			} 
			return null;
		}
		/// <summary>
		/// Runs a fresh RtfShapeImportHelper over the current ShapeProperties as a visitor on the
		/// object, so each object type picks the properties it needs.
		/// </summary>
		protected void ApplyDrawingObjectProperties(IDrawingObject drawingObject) {
			RtfShapeImportHelper importHelper = new RtfShapeImportHelper(Importer, ShapeProperties);
			drawingObject.Accept(importHelper);
		}
		/// <summary>
		/// Checks are ordered: a chart built from the blob wins, then picture data, then an
		/// external picture name, then the numeric shape type. Picture and watermark cases can
		/// return null when the image is missing or watermarks are disabled.
		/// </summary>
		IDrawingObject CreateDrawingObjectCore() {
			ModelChart modelChart = Importer.CreateModelChartFromMetroBlob(ShapeProperties);
			if (modelChart != null) {
				// Clears the picture data after a chart is built from the blob, as in the
				// embedded-chart path.
				ShapeProperties.AddProperty<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData, null);
				return modelChart;
			} 
			string name = ShapeProperties.GetPropertyOrNull<string>(RtfDrawingKeywords.Name);
			// The watermark test is an ordinal prefix match on the shape name; a missing name
			// counts as not a watermark.
			bool isWatermark = name?.StartsWith("WordPictureWatermark", StringComparison.Ordinal) ?? false;
			RtfImageInfo imageInfo = ShapeProperties.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData);
			if (imageInfo != null) {
				// Picture data without a decoded image ends the search with null; it does not fall
				// through to the external-name or shape-type checks.
				if (imageInfo.RtfImage == null)
					return null;
				else if (isWatermark && !Importer.DocumentModel.DocumentCapabilities.WatermarksAllowed)
					return null;
				else
					return new ModelPicture(PieceTable);
			}
			string externalPictureName = ShapeProperties.GetPropertyOrNull<string>(RtfDrawingKeywords.ExternalPictureName);
			if (!string.IsNullOrEmpty(externalPictureName)) {
				if (isWatermark && !Importer.DocumentModel.DocumentCapabilities.WatermarksAllowed)
					return null;
				else
					return new ModelPicture(PieceTable);
			} else {
				// A missing ShapeType property is treated as 0.
				int shapeType = ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.ShapeType).GetValueOrDefault();
				ShapePreset shapePreset;
				// Shape type 136 becomes a ModelWatermark, or nothing when watermarks are
				// disabled.
				if (shapeType == 136) {
					if (!Importer.DocumentModel.DocumentCapabilities.WatermarksAllowed)
						return null;
					else
						return new ModelWatermark(PieceTable);
				}
				// Maps the numeric type to a preset, with preset 0 as the fallback argument.
				// Connector presets get a ModelConnector; every other type, including 0, gets a
				// ModelShape.
				shapePreset = CYMENEX.Office.Import.Binary.BinaryDrawingImportHelper.GetShapeType(shapeType, (ShapePreset)0);
				if (CYMENEX.Office.Export.Binary.BinaryDrawingExportHelper.IsConnector(shapePreset))
					return new ModelConnector(PieceTable);
				else
					return new ModelShape(PieceTable);
			} 
		}
		#endregion
	}
	#endregion
	#region ShapeInsideGroupDestination
	/// <summary>
	/// A shape nested inside a group; the enclosing ShapeGroupInstanceDestination turns it into a
	/// child or the property source shape once it finishes.
	/// </summary>
	public class ShapeInsideGroupDestination : ShapeDestinationBase {
		public ShapeInsideGroupDestination(RtfImporter importer)
			: base(importer) {
		}
		public ShapeInsideGroupDestination(RtfImporter importer, RtfShapePropertiesInfo properties)
			: base(importer, properties) {
		}
		/// <summary>
		/// Forces ShapeType to 1 in this shape's property bag, overwriting any type that was read,
		/// before building the ModelShape. A top-level group later copies fill, outline, transform
		/// and hyperlink from this shape.
		/// </summary>
		public ModelShape CreatePropertySourceShape() {
			ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeType, 1);
			ModelShape result = new ModelShape(PieceTable);
			ApplyDrawingObjectProperties(result);
			return result;
		}
		/// <summary>
		/// The clone keeps the same ShapeProperties, so nested RTF groups keep filling this shape's
		/// property bag.
		/// </summary>
		protected override DestinationBase CreateClone() {
			return new ShapeInsideGroupDestination(Importer, ShapeProperties);
		}
	}
	#endregion
	#region ShapeGroupDestinationBase
	public abstract class ShapeGroupDestinationBase : ShapePropertiesDestinationBase {
		/// <summary>
		/// Shared by reference with clones and with the instance destination, which fills it with
		/// children while this group is being read.
		/// </summary>
		readonly ContainerShapeInfo groupContentInfo;
		#region Fields
		static readonly KeywordTranslatorTable keywordHT = ShapeDestinationCreateKeywordTable();
		#endregion
		static KeywordTranslatorTable ShapeDestinationCreateKeywordTable() {
			KeywordTranslatorTable result = CreateKeywordTable();
			result.Add(RtfDrawingKeywords.ShapeInstance, OnShapeInstanceKeyword);
			return result;
		}
		protected abstract ContainerDrawingObject CreateContainerDrawingObjectCore();
		static ShapeGroupDestinationBase GetThis(RtfImporter rtfImporter) {
			return (ShapeGroupDestinationBase)rtfImporter.Destination;
		}
		/// <summary>
		/// Passes this group destination itself, so the instance destination can write children and
		/// the property source shape into this group's ContainerShapeInfo.
		/// </summary>
		static void OnShapeInstanceKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			ShapeGroupDestinationBase thisDestination = GetThis(importer);
			importer.Destination = new ShapeGroupInstanceDestination(importer, thisDestination);
		}
		/// <summary>
		/// A new group starts with an empty property bag and an empty ContainerShapeInfo.
		/// </summary>
		protected ShapeGroupDestinationBase(RtfImporter importer)
			: this(importer, new RtfShapePropertiesInfo(), new ContainerShapeInfo()) {
		}
		protected ShapeGroupDestinationBase(RtfImporter importer, RtfShapePropertiesInfo properties, ContainerShapeInfo groupContentInfo)
			: base(importer, properties) {
			this.groupContentInfo = groupContentInfo;
		}
		#region Properties
		public ModelShape PropertySourceShape { get { return groupContentInfo.PropertySourceShape; } set { groupContentInfo.PropertySourceShape = value; } }
		public List<IDrawingObject> Childs { get { return groupContentInfo.Childs; } }		
		protected ContainerShapeInfo GroupContentInfo { get { return groupContentInfo; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } } 
		#endregion
		/// <summary>
		/// The subclass creates the container, which may already hold the property source shape.
		/// The children are then appended in the order they were read, and the group's properties
		/// are applied to the container after all children are in place.
		/// </summary>
		protected ContainerDrawingObject CreateContainerDrawingObject() {
			ContainerDrawingObject container = CreateContainerDrawingObjectCore();
			RtfShapeImportHelper importHelper = new RtfShapeImportHelper(Importer, ShapeProperties);
			Childs.ForEach(child => container.AddItem(child));
			container.Accept(importHelper);
			return container;
		}
	}
	#endregion
	#region ShapeGroupInsideGroupDestination
	public class ShapeGroupInsideGroupDestination : ShapeGroupDestinationBase {
		ContainerDrawingObject containerDrawingObject;
		public ShapeGroupInsideGroupDestination(RtfImporter importer)
			: this(importer, new RtfShapePropertiesInfo(), new ContainerShapeInfo()) {
		}
		public ShapeGroupInsideGroupDestination(RtfImporter importer, RtfShapePropertiesInfo properties, ContainerShapeInfo groupContentInfo)
			: base(importer, properties, groupContentInfo) {
		}
		public ContainerDrawingObject ContainerDrawingObject { get { return containerDrawingObject; } }
		/// <summary>
		/// The property source shape, if any, becomes the first item. It is then cleared on the
		/// shared ContainerShapeInfo, so a later call will not add it again.
		/// </summary>
		protected override ContainerDrawingObject CreateContainerDrawingObjectCore() {
			ModelGroup container = new ModelGroup(PieceTable);
			if (PropertySourceShape != null) {
				container.AddItem(PropertySourceShape);
				PropertySourceShape = null;
			}
			return container;
		}
		protected override DestinationBase CreateClone() {
			return new ShapeGroupInsideGroupDestination(Importer, ShapeProperties, GroupContentInfo);
		}
		/// <summary>
		/// The container is built when this group's state pops; ContainerDrawingObject is null
		/// until then.
		/// </summary>
		public override void BeforePopRtfState() {
			this.containerDrawingObject = CreateContainerDrawingObject();
		}
	}
	#endregion
	#region ShapeGroupInstanceDestination
	/// <summary>
	/// Reads the instance part of a group, where nested shape and shape-group keywords open child
	/// destinations. It uses the group's ShapeProperties, so instance-level properties are
	/// collected for the group.
	/// </summary>
	public class ShapeGroupInstanceDestination : ShapePropertiesDestinationBase {
		#region Static Members
		static readonly KeywordTranslatorTable keywordHT = ShapeDestinationCreateKeywordTable();
		#endregion
		readonly ShapeGroupDestinationBase shapeGroupDestination;
		static KeywordTranslatorTable ShapeDestinationCreateKeywordTable() {
			KeywordTranslatorTable result = CreateKeywordTable();
			result.Add(RtfDrawingKeywords.Shape, OnShapeKeyword);
			result.Add(RtfDrawingKeywords.ShapeGroup, OnShapeGroupKeyword);
			return result;
		}
		static ShapeGroupInstanceDestination GetThis(RtfImporter rtfImporter) {
			return (ShapeGroupInstanceDestination)rtfImporter.Destination;
		}
		static void OnShapeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new ShapeInsideGroupDestination(importer);
		}
		/// <summary>
		/// Raises the importer's ShapeGroupNestedLevel before entering the subgroup; no decrement
		/// happens in this file.
		/// </summary>
		static void OnShapeGroupKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.ShapeGroupNestedLevel++;
			importer.Destination = new ShapeGroupInsideGroupDestination(importer);
		}
		public ShapeGroupInstanceDestination(RtfImporter importer, ShapeGroupDestinationBase shapeGroupDestination)
			: base(importer, shapeGroupDestination.ShapeProperties) {
			this.shapeGroupDestination = shapeGroupDestination;
		}
		#region Properties
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected ShapeGroupDestinationBase ShapeGroupDestination { get { return shapeGroupDestination; } } 
		#endregion
		/// <summary>
		/// Reads the group from the current destination, which is expected to be this instance, so
		/// the clone writes into the same group.
		/// </summary>
		protected override DestinationBase CreateClone() {
			ShapeGroupInstanceDestination thisDestination = GetThis(Importer);
			return new ShapeGroupInstanceDestination(Importer, thisDestination.ShapeGroupDestination);
		}
		/// <summary>
		/// A finished nested shape becomes either the property source shape or a child, and a shape
		/// that yields no drawing object is dropped. A finished subgroup adds its built container,
		/// and any other nested destination is ignored.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			ShapeInsideGroupDestination shapeInsideGroup = nestedDestination as ShapeInsideGroupDestination;
			if (shapeInsideGroup != null) {
				if (ShouldCreatePropertySourceShape(shapeInsideGroup))
					ShapeGroupDestination.PropertySourceShape = shapeInsideGroup.CreatePropertySourceShape();
				else {
					IDrawingObject drawingObject = shapeInsideGroup.CreateDrawingObject();
					if (drawingObject == null)
						return;
					ShapeGroupDestination.Childs.Add(drawingObject);
				}
			} else {
				ShapeGroupInsideGroupDestination shapeGroupInsideGroup = nestedDestination as ShapeGroupInsideGroupDestination;
				if (shapeGroupInsideGroup != null) {
					this.ShapeGroupDestination.Childs.Add(shapeGroupInsideGroup.ContainerDrawingObject);
				}
			}
		}
		/// <summary>
		/// Only a picture-frame shape can become the property source, and only while the group has
		/// none and the group's own Dgmt is set to 0. For example, with Dgmt 0 the first picture
		/// frame is taken and a second one is added as an ordinary child.
		/// </summary>
		bool ShouldCreatePropertySourceShape(ShapeInsideGroupDestination shapeInsideGroupDestination) {
			if (!shapeInsideGroupDestination.ShapeProperties.IsPictureFrame)
				return false;
			if (this.ShapeGroupDestination.PropertySourceShape != null)
				return false;
			int? dgmt = ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.Dgmt);
			if (!dgmt.HasValue)
				return false;
			return dgmt.Value == 0;
		}
	}
	#endregion
	/// <summary>
	/// Holds the child list and the property source shape for one group. Destinations share it by
	/// reference, and children keep their insertion order.
	/// </summary>
	public class ContainerShapeInfo {
		readonly List<IDrawingObject> childs;
		public ContainerShapeInfo() {
			childs = new List<IDrawingObject>();
		}
		public List<IDrawingObject> Childs { get { return childs; } }
		public ModelShape PropertySourceShape { get; set; }
	}
	#region ShapeGroupDestination
	public class ShapeGroupDestination : ShapeGroupDestinationBase {
		public ShapeGroupDestination(RtfImporter importer)
			: this(importer, new RtfShapePropertiesInfo(), new ContainerShapeInfo()) {
		}
		public ShapeGroupDestination(RtfImporter importer, RtfShapePropertiesInfo properties, ContainerShapeInfo groupContentInfo) : base(importer, properties, groupContentInfo) {
		}
		/// <summary>
		/// A canvas is built only when a property source shape exists and the group has any Dgmt
		/// value. Otherwise a plain ModelGroup is built, and in that case the property source shape
		/// is not added to the items. A canvas takes a clone of the source shape's fill for this
		/// document model and a copy of its outline.
		/// </summary>
		protected override ContainerDrawingObject CreateContainerDrawingObjectCore() {
			if (PropertySourceShape == null || !ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.Dgmt).HasValue)
				return new ModelGroup(PieceTable);
			ModelCanvas canvas = new ModelCanvas(PieceTable);
			CopyBackgroundProperties(canvas);
			CopyWholeProperties(canvas);
			return canvas;
		}
		protected override DestinationBase CreateClone() {
			return new ShapeGroupDestination(Importer, ShapeProperties, GroupContentInfo);
		}
		/// <summary>
		/// The run is inserted before the container is built and attached. Run properties and ids
		/// come next, and a canvas then also gets its child transform and hyperlink from the
		/// property source shape.
		/// </summary>
		public override void BeforePopRtfState() {
			DrawingObjectRun run = RtfShapeImportHelper.InsertDrawingObjectRun(Importer);
			ContainerDrawingObject container = CreateContainerDrawingObject();
			run.SetDrawingObject(container);
			ApplyRunProperties(run);
			ApplyChildNonVisualDrawingProperties(container);
			if(container.Type == DrawingObjectType.Canvas) {
				ApplyChildTransform((ModelCanvas)container);
				ApplyHyperlinkProperties(run);
			}
		}
		void ApplyHyperlinkProperties(DrawingObjectRun run) {
			if (PropertySourceShape == null)
				return;
			HyperlinkProperties clickHyperlink = PropertySourceShape.NonVisualDrawingProperties.ClickHyperlink;
			if (clickHyperlink == null)
				return;
			run.DrawingObjectProperties.ClickHyperlink = clickHyperlink;
		}
		void CopyBackgroundProperties(ModelCanvas canvas) {
			canvas.Background.Fill = this.PropertySourceShape.ShapeProperties.Fill.CloneTo(PieceTable.DocumentModel);
		}
		void CopyWholeProperties(ModelCanvas canvas) {
			canvas.Whole.Outline.CopyFrom(this.PropertySourceShape.ShapeProperties.Outline);
		}
		/// <summary>
		/// The canvas child coordinate space comes from the property source shape's offset and
		/// size.
		/// </summary>
		void ApplyChildTransform(ModelCanvas canvas) {
			float offsetX = this.PropertySourceShape.ShapeProperties.Transform2D.OffsetX;
			float offsetY = this.PropertySourceShape.ShapeProperties.Transform2D.OffsetY;
			float extentsX = PropertySourceShape.Size.Width;
			float extentsY = this.PropertySourceShape.Size.Height;
			canvas.ApplyChildTransform2D(offsetX, offsetY, extentsX, extentsY);
		}
		void ApplyRunProperties(DrawingObjectRun run) {
			RtfShapeImportHelper importHelper = new RtfShapeImportHelper(Importer, ShapeProperties);
			importHelper.ApplyDrawingObjectRunProperties(run);
		}
		/// <summary>
		/// Gives every item at every depth a new id from the document's id manager by recursing
		/// into nested containers; the top container itself gets no id here.
		/// </summary>
		void ApplyChildNonVisualDrawingProperties(ContainerDrawingObject containerDrawingObject) {
			foreach (IDrawingObject drawingObject in containerDrawingObject.Items) {
				drawingObject.NonVisualDrawingProperties.Id = Importer.DocumentModel.DrawingObjectIdManager.GetId();
				ContainerDrawingObject childContainerDrawingObject = drawingObject as ContainerDrawingObject;
				if (childContainerDrawingObject != null)
					ApplyChildNonVisualDrawingProperties(childContainerDrawingObject);
			}
		}
	}
	#endregion
	#region ShapeInstanceDestination
	/// <summary>
	/// Reads the properties of a single shape into the bag it was given by its shape destination.
	/// </summary>
	public class ShapeInstanceDestination : ShapePropertiesDestinationBase {
		public ShapeInstanceDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public ShapeInstanceDestination(RtfImporter rtfImporter, RtfShapePropertiesInfo properties)
			: base(rtfImporter, properties) {
		}
		protected override DestinationBase CreateClone() {
			return new ShapeInstanceDestination(Importer, ShapeProperties);
		}
		#region NestedGroupFinishedMethods
		/// <summary>
		/// A nested piece-table destination that built its own piece table is finalized here; one
		/// writing into this destination's piece table is left alone.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			DestinationPieceTable generalDestination = nestedDestination as DestinationPieceTable;
			if (generalDestination != null) {
				if (generalDestination.PieceTable != PieceTable)
					generalDestination.FinalizePieceTableCreation();
			}
		}
		#endregion
	}
	#endregion
}
