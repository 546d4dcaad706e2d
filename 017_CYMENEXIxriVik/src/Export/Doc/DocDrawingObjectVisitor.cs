/*
 * Converts document-model drawing objects into binary drawing records for the Doc export, acting
 * as a visitor. ExportDrawingObject stores the shape identifier and the object's original size,
 * then dispatches to a Visit method. That method builds a shape or group container, fills its
 * property tables and appends it to the destination list. Groups and canvases create one child
 * visitor per item, and every visitor in that tree shares a model-id-to-shape-id map and a
 * connector list. After the top-level visitor exports a group's children, it turns each collected
 * connector into a connection rule in the drawing's solver container.
 */
namespace CYMENEX.IxriVik.Export.Doc {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	using CYMENEX.Utils;

	using CYMENEX.Office.Utils;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Export.Binary;
	using CYMENEX.Office.Import.Binary;

	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Import.Doc;
	using CYMENEX.IxriVik.Internal;

	using color = System.Drawing.Color;
	#endregion 
	/// <summary>
	/// Writes one drawing object, and recursively its children, into a list of drawing parts;
	/// container-level layout settings apply only at the top level.
	/// </summary>
	class DocDrawingObjectVisitor : IDrawingObjectVisitor, IOfficeArtShapeContainerProperties {
		readonly IDocDrawingObjectsExporter exporter;
		/// <summary>
		/// Assigned only by the top-level constructor; child visitors leave it null, so
		/// ApplyContainerProperties and the ZOrder copy in AddContainer do nothing for group
		/// members.
		/// </summary>
		readonly DrawingObjectContainerProperties containerProperties;
		readonly IList<OfficeDrawingPartBase> destination;
		readonly IList<DocConnectorInfo> connectors;
		/// <summary>
		/// Maps each child's model NonVisualDrawingProperties.Id to the binary shape identifier it
		/// was exported under; connector ends are resolved through it.
		/// </summary>
		readonly Dictionary<int, int> shapeIdMap;
		/// <summary>
		/// Original width and height from ExportDrawingObject, used when building geometry adjust
		/// values; a Visit call made without ExportDrawingObject would see stale or zero values.
		/// </summary>
		float width;
		float height;
		readonly bool isGroupMember;
		/// <summary>
		/// Taken from the run's Inline flag; when true, the horizontal and vertical alignment
		/// positions are not written.
		/// </summary>
		readonly bool isPseudoInline;
		int shapeIdentifier;
		/// <summary>
		/// Start value for generated OLE ids. Each generated id takes the next number, so the first
		/// is "_1400014000". The counter is shared by all visitor instances.
		/// </summary>
		static int counter = 1400014000;
		
		/// <summary>
		/// Top-level visitor: it writes into the shape group of the drawing selected by the
		/// exporter's current state, and starts a fresh id map and connector list.
		/// </summary>
		public DocDrawingObjectVisitor(IDocDrawingObjectsExporter exporter, DrawingObjectContainerRun run) {
			this.exporter = exporter;
			containerProperties = run.ContainerProperties;
			destination = ArtContent.GetDrawingByState(exporter.State).DrawingObjectsContainer.ShapeGroup.Items;
			this.isGroupMember = false;
			this.shapeIdMap = new Dictionary<int, int>();
			this.connectors = new List<DocConnectorInfo>();
			isPseudoInline = run.Inline;
		}
		/// <summary>
		/// Child visitor for a group or canvas item; it shares the parent's id map and connector
		/// list, so ids and connectors from every nesting level collect in one place.
		/// </summary>
		public DocDrawingObjectVisitor(DocDrawingObjectVisitor parent, IList<OfficeDrawingPartBase> destination) {
			this.exporter = parent.exporter;
			this.isGroupMember = true;
			this.destination = destination;
			this.shapeIdMap = parent.shapeIdMap;
			this.connectors = parent.connectors;
			isPseudoInline = false;
		}
		OfficeArtContent ArtContent { get { return exporter.OfficeArtContent; } }
		TextBoxesExporter TextBoxesExporter { get { return exporter.TextBoxesExporter; } }
		FileShapeAddressesExporter ShapeAddressesExporter { get { return exporter.ShapeAddressesExporter; } }
		OfficeArtSolverContainer SolverContainer { get { return ArtContent.GetDrawingByState(exporter.State).DrawingObjectsContainer.SolverContainer; } }		
		public bool IsGroupMember { get { return isGroupMember; } }
		public bool IsPseudoInline { get { return isPseudoInline; } }
		public int ShapeIdentifier { get { return shapeIdentifier; } }
		/// <summary>
		/// Must be the entry point, because width and height have to be set before Accept runs the
		/// type-specific Visit method.
		/// </summary>
		public void ExportDrawingObject(int shapeIdentifier, IDrawingObject drawingObject) {
			this.shapeIdentifier = shapeIdentifier;
			Transform2D originalTransform = GetOriginalTransform(drawingObject);
			width = originalTransform.Cx;
			height = originalTransform.Cy;
			drawingObject.Accept(this);
		}
		/// <summary>
		/// For group members, the size comes from the child's own Transform2D, since child visitors
		/// have no container properties; top-level objects derive it from the container properties.
		/// </summary>
		Transform2D GetOriginalTransform(IDrawingObject drawingObject) {
			if (this.isGroupMember) {
				DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(drawingObject);
 				if(accessor.Transform2D == null) {
 					Debug.Assert(false);
 					return BinaryDrawingObjectExportHelper.GetOriginalTransform(this.containerProperties, drawingObject);
				}
				else
					return GetOriginalTransform(accessor.Transform2D);
			}
			else
				return BinaryDrawingObjectExportHelper.GetOriginalTransform(this.containerProperties, drawingObject);
		}
		Transform2D GetOriginalTransform(Transform2D modelTransform) {
			return BinaryDrawingObjectExportHelper.GetOriginalTransform(modelTransform);
		}
		/// <summary>
		/// Appends after the caller has finished building the container, so each part keeps the
		/// order in which it was visited.
		/// </summary>
		void AddContainer(ShapeGroupContainerBase container) {
			destination.Add(container);
			if (this.containerProperties != null)
				container.ZOrder = this.containerProperties.ZOrder;
		}
		OfficeArtShapeContainer BeginOfficeArtShapeContainer(ModelPicture picture) {
			return BeginOfficeArtShapeContainer(picture, picture.BlipFill.Blip.Image);
		}
		/// <summary>
		/// The container is created first, then the source rectangle and the container layout are
		/// applied, then the picture-specific properties.
		/// </summary>
		OfficeArtShapeContainer BeginOfficeArtShapeContainer(ModelPicture picture, OfficeImage image) {
			OfficeArtShapeContainer result = ArtContent.CreatePictureContainer(this, picture, image);
			result.ArtProperties.ApplySourceRect(picture.BlipFill.SourceRectangle);
			ApplyContainerProperties(result.ArtProperties, result.ArtTertiaryProperties);
			ApplyPictureProperties(picture, result);
			return result;
		}
		/// <summary>
		/// CreateProperties finalizes the property tables, so every property has to be added before
		/// this call; the container joins the destination list only afterwards.
		/// </summary>
		void EndOfficeArtShapeContainer(OfficeArtShapeContainer container) {
			container.ArtProperties.CreateProperties();
			container.ArtTertiaryProperties.CreateProperties();
			AddContainer(container);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			OfficeArtShapeContainer container = BeginOfficeArtShapeContainer(picture);
			EndOfficeArtShapeContainer(container);
		}
		/// <summary>
		/// If the chart cannot be rendered to an image, nothing is exported for it. Otherwise the
		/// rendered image is used as the picture, and an embedded OLE payload is attached only when
		/// the serialization hint asks for "ole" storage.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			OfficeImage chartImage = ModelChart.RenderChartImage(chart, false);
			if (chartImage == null)
				return;
			OfficeArtShapeContainer container = BeginOfficeArtShapeContainer(chart, chartImage);
			if (chart.SerializationHint != null && chart.SerializationHint.RtfStorageType == "ole") {
				OleObject oleObject = CreateChartOleObject(chart);
				if (oleObject != null) {
					oleObject.ReferenceShapeName = chart.NonVisualDrawingProperties.Name;
					AppendOleShapeTextBoxWithEmbeddedContent(container, chart, oleObject);
				}
			}
			EndOfficeArtShapeContainer(container);
		}
		/// <summary>
		/// An existing non-zero OleObjectId is kept, so id 5 becomes "_5"; otherwise a new number
		/// is taken from the shared static counter.
		/// </summary>
		OleObject CreateChartOleObject(ModelChart chart) {
			OleObject result = ModelChart.CreateChartOleObject(chart);
			if (result == null)
				return null;
			if (chart.OleObjectId != 0)
				result.Id = String.Format("_{0}", chart.OleObjectId);
			else
				result.Id = GenerateOleObjectId();
			return result;
		}
		string GenerateOleObjectId() {
			return String.Format("_{0}", counter++);
		}
		/// <summary>
		/// The embedded content is wrapped as a proxy text box and registered under this shape's
		/// identifier. The returned text-box id is stored as the shape's picture identifier
		/// property, which links the shape to its OLE data.
		/// </summary>
		void AppendOleShapeTextBoxWithEmbeddedContent(OfficeArtShapeContainer container, ModelPicture embeddedObject, IEmbeddedObjectContent embeddedObjectContent) {
			ProxyOleShapeTextBox oleShapeWithEmbeddedContent = new ProxyOleShapeTextBox(embeddedObject, embeddedObjectContent);
			int textBoxId = this.TextBoxesExporter.RegisterTextBox(oleShapeWithEmbeddedContent, this.shapeIdentifier);
			DrawingPictureIdentifier prop = new DrawingPictureIdentifier();
			prop.Value = textBoxId;
			container.ArtProperties.Properties.Add(prop);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			OfficeArtShapeContainer container = BeginOfficeArtShapeContainer(embeddedObject);
			AppendOleShapeTextBoxWithEmbeddedContent(container, embeddedObject, embeddedObject.Content);
			EndOfficeArtShapeContainer(container);
		}
		/// <summary>
		/// Order matters: base setup and protection come before the fill, and the text box is
		/// registered last, just before the property tables are finalized.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			OfficeArtShapeContainer container = ArtContent.CreateShapeContainer(this, shape);
			SetupShapeBase(container, shape);
			BinaryDrawingExportHelper.CreateShapeProtectionProperties(shape.DrawingShapeProperties.Locks, container.ArtProperties);
			DrawingBlipFill blipFill = shape.ShapeProperties.Fill as DrawingBlipFill;
			// The blip-specific entries are added only when the fill is a DrawingBlipFill and
			// reports the BlipFill type; the general fill properties are written in either case.
			if (blipFill != null && shape.ShapeProperties.Fill.FillType == DrawingFillType.BlipFill)
				CreateBlipFillProperties(blipFill, container);
			BinaryDrawingExportHelper.CreateFillProperties(shape.ShapeProperties.Fill, shape.ShapeProperties.ShapeType, shape.ShapeStyle, container.ArtProperties, null);
			ProcessTextBox(container.ArtProperties, shape.TextBox);
			EndOfficeArtShapeContainer(container);
		}
		/// <summary>
		/// The blip identifier is the current count of blips in the drawing container's blip store,
		/// taken at the moment the shape is exported.
		/// </summary>
		void CreateBlipFillProperties(DrawingBlipFill fill, OfficeArtShapeContainer container) {
			List<IOfficeDrawingProperty> artProperties = container.ArtProperties.Properties;
			DrawingFillBlipIdentifier id = new DrawingFillBlipIdentifier();
			id.Value = this.ArtContent.DrawingContainer.BlipContainer.Blips.Count;
			artProperties.Add(id);
			artProperties.Add(new DrawingBlipBooleanProperties());
			if (fill.Stretch)
				artProperties.Add(new OfficeDrawingFillType() { FillType = OfficeFillType.Stretch });
			else
				artProperties.Add(new OfficeDrawingFillType() { FillType = OfficeFillType.Tile });
		}
		/// <summary>
		/// Only the connector's identifier and its connection properties are recorded here; the
		/// rule itself is built later, once every shape it may refer to has an identifier.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			OfficeArtShapeContainer container = ArtContent.CreateShapeContainer(this, connector);
			SetupShapeBase(container, connector);
			BinaryDrawingExportHelper.CreateConnectionStyleProperty(connector.ShapeProperties, container.ArtProperties);
			EndOfficeArtShapeContainer(container);
			connectors.Add(new DocConnectorInfo(shapeIdentifier, connector.NonVisualConnectorProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			OfficeArtShapeGroupContainer container = ArtContent.CreateShapeGroupContainer(this, group);
			ExportChildItems(container.Items, group.Items);
			AddContainer(container);
		}
		/// <summary>
		/// Unlike a group, a canvas container gets a newly calculated shape identifier instead of
		/// the one passed to ExportDrawingObject.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			OfficeArtShapeGroupContainer container = ArtContent.CreateCanvasContainer(this, ShapeAddressesExporter.CalcShapeIdentifier(), canvas);
			ExportChildItems(container.Items, canvas.Items);
			AddContainer(container);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
		}
		/// <summary>
		/// Follows the same steps as a shape without text-box processing, and finalizes the
		/// property tables itself instead of calling EndOfficeArtShapeContainer.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			OfficeArtShapeContainer container = ArtContent.CreateShapeContainer(this, watermark);
			container.ArtProperties.TextProperties = watermark.TextProperties;
			SetupShapeBase(container, watermark);
			BinaryDrawingExportHelper.CreateShapeProtectionProperties(watermark.DrawingLocks, container.ArtProperties);
			DrawingBlipFill blipFill = watermark.ShapeProperties.Fill as DrawingBlipFill;
			if (blipFill != null && watermark.ShapeProperties.Fill.FillType == DrawingFillType.BlipFill)
				CreateBlipFillProperties(blipFill, container);
			BinaryDrawingExportHelper.CreateFillProperties(watermark.ShapeProperties.Fill, watermark.ShapeProperties.ShapeType, watermark.ShapeStyle, container.ArtProperties, null);
			container.ArtProperties.CreateProperties();
			container.ArtTertiaryProperties.CreateProperties();
			AddContainer(container);
		}
		/// <summary>
		/// The source rectangle is applied only for blip fills. Container layout follows, then the
		/// shape's transform, geometry, outline and shadow.
		/// </summary>
		void SetupShapeBase(OfficeArtShapeContainer container, ModelShapeBase shape) {
			ApplySourceRect(container.ArtProperties, shape.ShapeProperties.Fill);
			ApplyContainerProperties(container.ArtProperties, container.ArtTertiaryProperties);
			ApplyShapeProperties(shape, container);
		}
		void ApplySourceRect(OfficeArtProperties artProperties, IDrawingFill fill) {
			DrawingBlipFill blipFill = fill as DrawingBlipFill;
			if (blipFill != null)
				artProperties.ApplySourceRect(blipFill.SourceRectangle);
		}
		/// <summary>
		/// Returns at once for child visitors, because containerProperties is null for them.
		/// </summary>
		void ApplyContainerProperties(OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryProperties) {
			if (this.containerProperties == null)
				return;
			SetGroupShapeBooleanProperties(artProperties, tertiaryProperties);
			SetDistances(artProperties);
			SetTertiaryProperties(tertiaryProperties);
		}
		/// <summary>
		/// Behind-document is written only when set, while overlap and layout-in-cell are always
		/// written; layout-in-cell goes into both the main and the tertiary table.
		/// </summary>
		void SetGroupShapeBooleanProperties(OfficeArtProperties artProperties, OfficeArtTertiaryProperties tertiaryProperties) {
			if (this.containerProperties.DisplayBehindDocumentText) {
				artProperties.IsBehindDoc = true;
				artProperties.UseIsBehindDoc = true;
			}
			artProperties.AllowOverlap = this.containerProperties.AllowOverlap;
			artProperties.UseAllowOverlap = true;
			artProperties.LayoutInCell = this.containerProperties.LayoutInTableCell;
			artProperties.UseLayoutInCell = true;
			tertiaryProperties.LayoutInCell = this.containerProperties.LayoutInTableCell;
			tertiaryProperties.UseLayoutInCell = true;
		}
		void SetDistances(OfficeArtProperties artProperties) {
			artProperties.WrapLeftDistance = this.containerProperties.LeftDistance;
			artProperties.UseWrapLeftDistance = true;
			artProperties.WrapRightDistance = this.containerProperties.RightDistance;
			artProperties.UseWrapRightDistance = true;
			artProperties.WrapBottomDistance = this.containerProperties.BottomDistance;
			artProperties.UseWrapBottomDistance = true;
			artProperties.WrapTopDistance = this.containerProperties.TopDistance;
			artProperties.UseWrapTopDistance = true;
		}
		/// <summary>
		/// SetPercentOffset runs last, so a percent offset overrides any alignment position that
		/// was written before it.
		/// </summary>
		void SetTertiaryProperties(OfficeArtTertiaryProperties tertiaryProperties) {
			SetRelativeWidth(tertiaryProperties);
			SetRelativeHeight(tertiaryProperties);
			SetHorizontalPositionAlignment(tertiaryProperties);
			SetVerticalPositionAlignment(tertiaryProperties);
			SetPercentOffset(tertiaryProperties);
		}
		void SetRelativeWidth(OfficeArtTertiaryProperties artTertiaryProperties) {
			if (!this.containerProperties.UseRelativeHorizontalSize)
				return;
			artTertiaryProperties.SizeRelH = this.containerProperties.RelativeHorizontalSize.From;
			// The relative size is divided by 100 before it is stored as the horizontal
			// percentage.
			artTertiaryProperties.PctHoriz = this.containerProperties.RelativeHorizontalSize.Width / 100;
			artTertiaryProperties.UseRelativeWidth = true;
		}
		void SetRelativeHeight(OfficeArtTertiaryProperties artTertiaryProperties) {
			if (!this.containerProperties.UseRelativeVerticalSize)
				return;
			artTertiaryProperties.SizeRelV = this.containerProperties.RelativeVerticalSize.From;
			// The same scaling as SetRelativeWidth, applied to the vertical size.
			artTertiaryProperties.PctVert = this.containerProperties.RelativeVerticalSize.Height / 100;
			artTertiaryProperties.UseRelativeHeight = true;
		}
		void SetHorizontalPositionAlignment(OfficeArtTertiaryProperties artTertiaryProperties) {
			if (IsPseudoInline)
				return;
			artTertiaryProperties.PosRelH = ArtContent.GetPosRelH(this.containerProperties.HorizontalPositionType);
			artTertiaryProperties.PosH = ArtContent.GetPosH(this.containerProperties.HorizontalPositionAlignment);
			artTertiaryProperties.UsePosH = true;
		}
		void SetVerticalPositionAlignment(OfficeArtTertiaryProperties artTertiaryProperties) {
			if (IsPseudoInline)
				return;
			artTertiaryProperties.PosRelV = ArtContent.GetPosRelV(this.containerProperties.VerticalPositionType);
			artTertiaryProperties.PosV = ArtContent.GetPosV(this.containerProperties.VerticalPositionAlignment);
			artTertiaryProperties.UsePosV = true;
		}
		/// <summary>
		/// A percent offset switches the position to absolute against the same relative frame.
		/// Unlike the alignment setters, this also applies to pseudo-inline objects.
		/// </summary>
		void SetPercentOffset(OfficeArtTertiaryProperties artTertiaryProperties) {
			if (this.containerProperties.UsePercentHorizontalOffset) {
				artTertiaryProperties.PctHorizPos = this.containerProperties.PercentHorizontalOffset / 100;
				artTertiaryProperties.PosRelH = ArtContent.GetPosRelH(this.containerProperties.HorizontalPositionType);
				artTertiaryProperties.PosH = DrawingGroupShapePosH.Msoph.msophAbs;
				artTertiaryProperties.UsePosH = true;
			}
			if (this.containerProperties.UsePercentVerticalOffset) {
				artTertiaryProperties.PctVertPos = this.containerProperties.PercentVerticalOffset / 100;
				artTertiaryProperties.PosRelV = ArtContent.GetPosRelV(this.containerProperties.VerticalPositionType);
				artTertiaryProperties.PosV = DrawingGroupShapePosV.Msopv.msopvAbs;
				artTertiaryProperties.UsePosV = true;
			}
		}
		/// <summary>
		/// The transform is written first because it also fills the shape record, and its
		/// HeaderInstanceInfo later selects custom geometry or adjust values.
		/// </summary>
		void ApplyPictureProperties(ModelPicture picture, OfficeArtShapeContainer container) {
			OfficeArtProperties artProperties = container.ArtProperties;
			OfficeArtTertiaryProperties artTertiaryProperties = container.ArtTertiaryProperties;
			OfficeArtShapeRecord shapeRecord = container.ShapeRecord;
			ShapeProperties shapeProperties = picture.ShapeProperties;
			BinaryDrawingExportHelper.CreateTransformProperties(shapeProperties.Transform2D, artProperties, shapeRecord);
			CreatePictureProtectionProperties(picture.PictureProperties.Locks, artProperties);
			SetUpBlipProperies(picture.BlipFill.Blip, artProperties);
			CreateFillProperties(picture.FillColor, artProperties);
			BinaryDrawingExportHelper.CreateShadowProperties(shapeProperties.EffectStyle.ContainerEffect.Effects, container);
			artProperties.Outline = shapeProperties.Outline;
			CreatePictureBlipEffects(picture, artProperties);
			CreateShapeBooleanProperties(picture, container.ArtProperties);
			SetUpShapeGeometry(shapeProperties, shapeRecord.HeaderInstanceInfo, artProperties);
		}
		void CreatePictureBlipEffects(ModelPicture picture, OfficeArtProperties artProperties) {
			DocDrawingEffectExportHelper effectExportHelper = new DocDrawingEffectExportHelper(artProperties);
			effectExportHelper.Export(picture.BlipFill.Blip.Effects);
		}
		void CreatePictureProtectionProperties(PictureLocks locks, OfficeArtProperties artProperties) {
			DrawingBooleanProtectionProperties protectionProperties = new DrawingBooleanProtectionProperties();
			protectionProperties.LockCropping = locks.NoCrop;
			protectionProperties.UseLockCropping = true;
			BinaryDrawingExportHelper.CreateDrawingProtectionProperties(locks, protectionProperties);
			artProperties.Properties.Add(protectionProperties);
		}
		void SetUpBlipProperies(DrawingBlip blip, OfficeArtProperties artProperties) {
			artProperties.Embedded = blip.Embedded;
			artProperties.Link = blip.Link;
		}
		void CreateFillProperties(color fillColor, OfficeArtProperties artProperties) {
			// The fill colour is written, and Filled set to true, only when the colour is neither
			// empty nor transparent; otherwise just Filled = false is written.
			bool isEmpty = !DXColor.IsEmpty(fillColor) && !DXColor.IsTransparentColor(fillColor);
			if (isEmpty)
				artProperties.Properties.Add(new DrawingFillColor(fillColor));
			DrawingFillStyleBooleanProperties filledProperty = new DrawingFillStyleBooleanProperties();
			filledProperty.Filled = isEmpty;
			filledProperty.UseFilled = true;
			artProperties.Properties.Add(filledProperty);
		}
		void CreateShapeBooleanProperties(ModelPicture picture, OfficeArtProperties artProperties) {
			DrawingShapeBooleanProperties shapeBooleans = new DrawingShapeBooleanProperties();
			// Clears every flag before the two used flags and their Use markers are set.
			shapeBooleans.Value = 0;
			shapeBooleans.UseLockShapeType = true;
			shapeBooleans.UsePreferRelativeResize = true;
			shapeBooleans.LockShapeType = picture.PictureProperties.Locks.NoChangeShapeType;
			shapeBooleans.PreferRelativeResize = picture.PictureProperties.PreferRelativeResize;
			artProperties.Properties.Add(shapeBooleans);
			BinaryDrawingExportHelper.CreateBlackAndWhiteMode(picture.ShapeProperties, artProperties);
		}
		/// <summary>
		/// A shape type code of 0 selects custom geometry, and any other code writes adjust values;
		/// both use the original width and height.
		/// </summary>
		void SetUpShapeGeometry(ShapeProperties shapeProperties, int shapeTypeCode, OfficeArtProperties artProperties) {
			if (shapeTypeCode == 0)
				BinaryDrawingExportHelper.CreateCustomGeometryProperties(shapeProperties, height, width, artProperties.Properties);
			else
				BinaryDrawingExportHelper.CreateAdjustValues(shapeProperties, width, height, artProperties);
		}
		void ApplyShapeProperties(ModelShapeBase shape, OfficeArtShapeContainer container) {
			ShapeProperties shapeProperties = shape.ShapeProperties;
			OfficeArtProperties artProperties = container.ArtProperties;
			OfficeArtShapeRecord container_record = container.ShapeRecord;
			BinaryDrawingExportHelper.CreateBlackAndWhiteMode(shapeProperties, artProperties);
			BinaryDrawingExportHelper.CreateTransformProperties(shapeProperties.Transform2D, artProperties, container_record);
			artProperties.BodyProperties = shape.BodyProperties;
			// Word art shapes get adjust values derived from the body properties instead of the
			// regular geometry.
			int shapeTypeCode = container_record.HeaderInstanceInfo;
			if (IsWordArt(shapeTypeCode))
				BinaryDrawingExportHelper.CreateWordArtAdjustValues(width, height, shape.BodyProperties, artProperties);
			else
				SetUpShapeGeometry(shapeProperties, shapeTypeCode, artProperties);
			artProperties.Outline = shapeProperties.Outline;
			BinaryDrawingExportHelper.CreateShadowProperties(shapeProperties.EffectStyle.ContainerEffect.Effects, container);
		}
		/// <summary>
		/// A null text box adds nothing. Otherwise the text box is registered under this shape's
		/// identifier, and the returned id becomes the shape's text index.
		/// </summary>
		void ProcessTextBox(OfficeArtProperties artProperties, ShapeTextBox textBox) {
			if (textBox != null) {
				int id = this.TextBoxesExporter.RegisterTextBox(textBox, shapeIdentifier);
				artProperties.TextIndex = id;
			}
		}
		bool IsWordArt(int shapeTypeCode) {
			return BinaryDrawingImportHelper.IsWordArtShape(shapeTypeCode);
		}
		/// <summary>
		/// Both ends are resolved to binary shape identifiers, and the rule gets a fresh id from
		/// the exporter together with the connector's own shape identifier and the connection-site
		/// indexes.
		/// </summary>
		void RegisterConnectionRule(DocConnectorInfo connector) {
			NonVisualConnectorProperties properties = connector.Properites;
			int startId = GetConnectionIdByModelId(properties.Start.Id);
			int endId = GetConnectionIdByModelId(properties.End.Id);
			int startConnectionIndex = properties.Start.Idx;
			int endConnectionIndex = properties.End.Idx;
			OfficeArtFConnectionRule connectionRule = new OfficeArtFConnectionRule(this.exporter.CalcRuleId(), startId, endId, connector.Id, startConnectionIndex, endConnectionIndex);
			this.SolverContainer.Items.Add(connectionRule);
		}
		/// <summary>
		/// A model id of 0 means the end is not connected and maps to 0. An id missing from the map
		/// also maps to 0 and trips a debug failure.
		/// </summary>
		int GetConnectionIdByModelId(int modelId) {
			if (modelId == 0)
				return 0;
			int result;
			if (!this.shapeIdMap.TryGetValue(modelId, out result)) {
				result = 0;
				Debug.Fail("Invalid connection id");
			}
			return result;
		}
		void ExportChildItems(IList<OfficeDrawingPartBase> targetContainerItems, IEnumerable<IDrawingObject> items) {
			foreach (IDrawingObject item in items) {
				// Each child gets a new shape identifier before it is visited, and its model id is
				// mapped only after its export, including any nested children.
				int childId = this.ShapeAddressesExporter.CalcShapeIdentifier();
				DocDrawingObjectVisitor visitor = new DocDrawingObjectVisitor(this, targetContainerItems);
				visitor.ExportDrawingObject(childId, item);
				// Dictionary.Add throws if two exported items share the same model id.
				this.shapeIdMap.Add(item.NonVisualDrawingProperties.Id, childId);
			}
			AfterExportChildItems();
		}
		/// <summary>
		/// Only the top-level visitor registers rules, after all nested levels have filled the
		/// shared map. A connector that is not inside a group or canvas is collected but never
		/// turned into a rule here.
		/// </summary>
		void AfterExportChildItems() {
			if (this.isGroupMember)
				return;
			for (int i = 0; i < connectors.Count; i++)
				RegisterConnectionRule(connectors[i]);
		}
		#region DocConnectorInfo
		/// <summary>
		/// Pairs a connector's binary shape identifier with its model connection properties until
		/// the connection rules are built.
		/// </summary>
		class DocConnectorInfo {
			readonly int id;
			readonly NonVisualConnectorProperties properties;
			public DocConnectorInfo(int id, NonVisualConnectorProperties properties) {
				this.id = id;
				this.properties = properties;
			}
			public int Id { get { return id; } }
			public NonVisualConnectorProperties Properites { get { return properties; } }
		}
		#endregion
	}
}
