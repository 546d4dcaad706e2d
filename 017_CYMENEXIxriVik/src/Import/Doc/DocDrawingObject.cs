/*
 * Turns binary drawing records into document-model drawing objects and the runs that host them.
 * DocDrawingObject<T> drives the common path. Insert adds a DrawingObjectRun and fills in the
 * run's address, naming, wrap and position settings. It then creates the typed object through the
 * subclass's PrepareDrawingObject, syncs its size with the container, applies names, hyperlink and
 * crop, and attaches the object to the run. DocShapeBase<T> adds geometry, fill, outline, WordArt
 * and text-body settings for shapes. DocContainerDrawingObject<T> builds child importers in its
 * constructor and later creates each child into the parent's InnerList, which is the list Insert
 * returns.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocDrawingObject
	public abstract class DocDrawingObject<T> : DocDrawingObjectBase where T : IDrawingObject {
		/// <summary>
		/// Collects created objects: the top-level object from Insert and, through InnerList,
		/// children built by container subclasses. Insert returns this same instance.
		/// </summary>
		readonly IList<IDrawingObject> innerList;
		protected DocDrawingObject(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, bool isShapeField)
			: base(objectInfo, propertyContainer, docDrawingObjectDataSource, isShapeField) {
			this.innerList = new List<IDrawingObject>();
		}
		protected IList<IDrawingObject> InnerList { get { return innerList; } }
		/// <summary>
		/// Path for objects that are not inserted as a run of their own. The object is added to the
		/// caller's location list and set up, but no run is created, no size sync is done and no id
		/// check is made.
		/// </summary>
		public override IDrawingObject CreateDrawingObject(PieceTable pieceTable, IList<IDrawingObject> location, DocContentBuilder contentBuilder) {
			T drawingObject = CreateDrawingObjectCore(pieceTable, location, contentBuilder);
			SetUpDrawingObject(drawingObject, pieceTable.DocumentModel);
			return drawingObject;
		}
		public override IList<IDrawingObject> Insert(PieceTable pieceTable, InputPosition inputPosition, List<DrawingObjectRun> drawingObjectRunsWithDuplicatedId, DocContentBuilder contentBuilder) {
			// The run is created and configured before the object exists, so its container
			// properties already hold the converted address when the size sync below reads them.
			DrawingObjectRun run = pieceTable.InsertDrawingObjectRunCore(inputPosition);
			SetUpDrawingObjectRun(run);
			DrawingObjectContainerProperties containerProperties = run.ContainerProperties;
			T sdo = CreateDrawingObjectCore(pieceTable, innerList, contentBuilder);
			// Must come after creation and before SetUpDrawingObject. This step overwrites the
			// shape transform from the container extents, and geometry setup later reads
			// transform.Cx and Cy.
			this.RotateAndSynchronizeContainerSize(containerProperties, sdo);
			this.SetUpDrawingObject(sdo, pieceTable.DocumentModel);
			// When HoldId returns false, the run is still inserted, but it is also added to
			// drawingObjectRunsWithDuplicatedId for the caller.
			if (!pieceTable.DocumentModel.DrawingObjectIdManager.HoldId(run.DrawingObjectProperties.Id))
				drawingObjectRunsWithDuplicatedId.Add(run);
			run.SetDrawingObject(sdo);
			// IsShapeField decides whether the run is inline. The AfterSetDrawingObjectInRun hook
			// runs only once the object is attached, and it is empty by default.
			run.SetInline(IsShapeField);
			AfterSetDrawingObjectInRun(sdo);
			return this.innerList;
		}
		public abstract void RotateAndSynchronizeContainerSize(DrawingObjectContainerProperties containerProperties, T drawingObject);
		public virtual void AfterSetDrawingObjectInRun(T drawingObject) {
		}
		protected abstract T PrepareDrawingObject(PieceTable pieceTable, DocContentBuilder contentBuilder);
		/// <summary>
		/// Offset written back to the shape transform once the container has taken over the
		/// position.
		/// </summary>
		readonly float DefaultShapeOffset = 0f;
		/// <summary>
		/// First clamps the size so that a zero or negative width or height becomes one EMU in
		/// model units. Then it applies the rotation from OfficeArtProperties, lets the transform
		/// swap its box for that rotation, and finishes with the shared binary helper.
		/// </summary>
		void SetupTransformProperties(Transform2D properties) {
			DocumentModelUnitConverter converter = properties.DocumentModel.UnitConverter;
			float minValueEmu = converter.EmuToModelUnitsF(1);
			properties.Cx = Math.Max(minValueEmu, properties.Cx);
			properties.Cy = Math.Max(minValueEmu, properties.Cy);
			properties.RotateCore(converter.DegreeToModelUnits((float)OfficeArtProperties.Rotation));
			properties.CheckRotationAndSwapBox();
			BinaryDrawingImportHelper.SetupTransformProperties(properties, OfficeArtProperties, OfficeArtShapeRecord);
		}
		/// <summary>
		/// Without a child anchor the transform is left unchanged here and is later sized by
		/// RotateAndSynchronizeContainerSizeCore.
		/// </summary>
		protected void SetupChildAnchor(Transform2D properties) {
			if (ChildAnchor == null)
				return;
			BinaryDrawingImportHelper.SetupChildAnchor(properties, ChildAnchor);
			SetupTransformProperties(properties);
		}
		/// <summary>
		/// Round-trips the run's position and size through the transform. Container offset and
		/// extent are copied in as floats, normalized by SetupTransformProperties, and rounded
		/// back; for example, a width that comes out as 999.6 is stored as 1000. The transform
		/// offsets are then reset to zero, so the position lives only in the container.
		/// </summary>
		protected void RotateAndSynchronizeContainerSizeCore(DrawingObjectContainerProperties containerProperties, Transform2D transform) {
			int width = containerProperties.ExtentWidth;
			int height = containerProperties.ExtentHeight;
			transform.OffsetX = (float)containerProperties.HorizontalOffset;
			transform.OffsetY = (float)containerProperties.VerticalOffset;
			transform.Cx = (float)width;
			transform.Cy = (float)height;
			SetupTransformProperties(transform);
			containerProperties.HorizontalOffset = (int)Math.Round(transform.OffsetX);
			containerProperties.VerticalOffset = (int)Math.Round(transform.OffsetY);
			containerProperties.ExtentWidth = (int)Math.Round(transform.Cx);
			containerProperties.ExtentHeight = (int)Math.Round(transform.Cy);
			transform.OffsetX = DefaultShapeOffset;
			transform.OffsetY = DefaultShapeOffset;
		}
		public void SetUpDrawingObjectRun(DrawingObjectContainerRun run) {
			ApplyFileShapeAddress(run);
			SetDrawingObjectProperties(run.DrawingObjectProperties);
			SetContainerProperties(run.ContainerProperties, run.DocumentModel.UnitConverter);
			run.GraphicFrameProperties.Locks.NoChangeAspect = IsPictureFrame(ShapeTypeCode);
			BinaryDrawingImportHelper.SetupCommonProtectionProperties(run.GraphicFrameProperties.Locks, OfficeArtProperties);
		}
		/// <summary>
		/// Nothing is applied when the source has no address. BeginUpdate and EndUpdate group the
		/// property changes into one update, and the text wrap is created after EndUpdate.
		/// </summary>
		void ApplyFileShapeAddress(DrawingObjectContainerRun run) {
			FileShapeAddress address = DrawingObjectDataSource.Address;
			if (address == null)
				return;
			DrawingObjectContainerProperties containerProperties = run.ContainerProperties;
			containerProperties.BeginUpdate();
			containerProperties.Locked = address.Locked;
			int left = containerProperties.DocumentModel.UnitConverter.TwipsToModelUnits(address.Left);
			int top = containerProperties.DocumentModel.UnitConverter.TwipsToModelUnits(address.Top);
			// Width and height are differences of already converted edges. For Left 1440 and Right
			// 2880 twips, the width is the model-unit value of 2880 minus that of 1440.
			int width = containerProperties.DocumentModel.UnitConverter.TwipsToModelUnits(address.Right) - left;
			int height = containerProperties.DocumentModel.UnitConverter.TwipsToModelUnits(address.Bottom) - top;
			// Offsets below -1073741824 model units are reset to 0. Width and height are not
			// adjusted.
			if (left < -1073741824)
				left = 0;
			if (top < -1073741824)
				top = 0;
			containerProperties.HorizontalOffset = left;
			containerProperties.VerticalOffset = top;
			containerProperties.ExtentWidth = width;
			containerProperties.ExtentHeight = height;
			containerProperties.HorizontalPositionType = address.HorisontalPositionType;
			containerProperties.VerticalPositionType = address.VericalPositionType;
			containerProperties.EndUpdate();
			run.CreateTextWrap(address.TextWrapType, address.TextWrapSide, null);
		}
		void SetDrawingObjectProperties(NonVisualDrawingObjectProperties drawingProperties) {
			if (drawingProperties == null)
				return;
			// The id copied here is the one Insert later passes to HoldId.
			drawingProperties.Id = OfficeArtShapeRecord.ShapeIdentifier;
			drawingProperties.Name = OfficeArtProperties.ShapeName;
			drawingProperties.Description = OfficeArtProperties.ShapeDescription;
			SetupHyperlink(drawingProperties);
		}
		internal void SetContainerProperties(DrawingObjectContainerProperties containerProperties, DocumentModelUnitConverter unitConverter) {
			// A ZOrder of 0 leaves the container's existing value in place.
			if (ZOrder != 0) containerProperties.ZOrder = ZOrder;
			if (OfficeArtProperties.UseIsBehindDoc)
				containerProperties.DisplayBehindDocumentText = OfficeArtProperties.IsBehindDoc;
			// Overlap stays allowed unless OfficeArtProperties explicitly sets it.
			containerProperties.AllowOverlap = true;
			if (OfficeArtProperties.UseAllowOverlap)
				containerProperties.AllowOverlap = OfficeArtProperties.AllowOverlap;
			// Each wrap distance uses the stored EMU value when its Use flag is set. Otherwise it
			// falls back to 114300 EMU for left and right and 0 for top and bottom, converted to
			// model units.
			containerProperties.LeftDistance = unitConverter.EmuToModelUnits(OfficeArtProperties.UseWrapLeftDistance ? OfficeArtProperties.WrapLeftDistance : 114300);
			containerProperties.RightDistance = unitConverter.EmuToModelUnits(OfficeArtProperties.UseWrapRightDistance ? OfficeArtProperties.WrapRightDistance : 114300);
			containerProperties.TopDistance = unitConverter.EmuToModelUnits(OfficeArtProperties.UseWrapTopDistance ? OfficeArtProperties.WrapTopDistance : 0);
			containerProperties.BottomDistance = unitConverter.EmuToModelUnits(OfficeArtProperties.UseWrapBottomDistance ? OfficeArtProperties.WrapBottomDistance : 0);
			// Everything below needs the tertiary properties. Without them the method stops here,
			// so LayoutInTableCell is not set at all.
			if (OfficeArtTertiaryProperties == null)
				return;
			if (OfficeArtTertiaryProperties.UseRelativeWidth)
				containerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(GetRelativeFrom(OfficeArtTertiaryProperties.SizeRelH), OfficeArtTertiaryProperties.PctHoriz * 100);
			if (OfficeArtTertiaryProperties.UseRelativeHeight)
				containerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize(GetRelativeFrom(OfficeArtTertiaryProperties.SizeRelV), OfficeArtTertiaryProperties.PctVert * 100);
			int percentHorizontalOffset = 0, percentVerticalOffset = 0;
			// Percent offsets default to 0. They are stored only when the matching UsePosH or
			// UsePosV flag is set, together with that axis's alignment and position type.
			if (OfficeArtTertiaryProperties.PctHorizPosValid || OfficeArtTertiaryProperties.PctVertPosValid) {
				percentHorizontalOffset = OfficeArtTertiaryProperties.PctHorizPosValid ? OfficeArtTertiaryProperties.PctHorizPos * 100 : 0;
				percentVerticalOffset = OfficeArtTertiaryProperties.PctVertPosValid ? OfficeArtTertiaryProperties.PctVertPos * 100 : 0;
			}
			if (OfficeArtTertiaryProperties.UsePosH) {
				containerProperties.HorizontalPositionAlignment = GetHorizontalPositionAlignment(OfficeArtTertiaryProperties.PosH);
				containerProperties.HorizontalPositionType = GetHorizontalPositionType(OfficeArtTertiaryProperties.PosRelH);
				containerProperties.PercentHorizontalOffset = percentHorizontalOffset;
			}
			if (OfficeArtTertiaryProperties.UsePosV) {
				containerProperties.VerticalPositionAlignment = GetVerticalPositionAlignment(OfficeArtTertiaryProperties.PosV);
				containerProperties.VerticalPositionType = GetVerticalPositionType(OfficeArtTertiaryProperties.PosRelV);
				containerProperties.PercentVerticalOffset = percentVerticalOffset;
			}
			// Uses the first source that applies: the tertiary flag, then the primary flag, then
			// the shape's default. Otherwise it is true only when the tertiary property list is
			// not empty.
			if (OfficeArtTertiaryProperties.UseLayoutInCell)
				containerProperties.LayoutInTableCell = OfficeArtTertiaryProperties.LayoutInCell;
			else if (OfficeArtProperties.UseLayoutInCell)
				containerProperties.LayoutInTableCell = OfficeArtProperties.LayoutInCell;
			else if (ShapeLayoutInCellByDefault)
				containerProperties.LayoutInTableCell = true;
			else
				containerProperties.LayoutInTableCell = OfficeArtTertiaryProperties.Properties.Count != 0;
		}
		/// <summary>
		/// Runs for both inserted and child objects, and subclasses call it before adding their own
		/// settings. Crop is applied only when the crop rectangle is not equal to
		/// RectangleOffset.Empty.
		/// </summary>
		public virtual void SetUpDrawingObject(T drawingObject, DocumentModel documentModel) {
			SetDrawingObjectProperties(drawingObject.NonVisualDrawingProperties);
			RectangleOffset sourceRect = CreateSourceRect();
			if (!sourceRect.Equals(RectangleOffset.Empty))
				SetSourceRect(drawingObject, documentModel, sourceRect);
		}
		protected abstract void SetSourceRect(T drawingObject, DocumentModel documentModel, RectangleOffset rect);
		/// <summary>
		/// Shape type and geometry come from the shape code except for WordArt. Geometry uses the
		/// transform's current Cx and Cy, so the transform must already be sized. Fill, shadow and
		/// outline follow, using the document palette.
		/// </summary>
		protected void SetupShapeProperties(ShapeProperties shapeProperties, DocumentModel documentModel, bool defaultFilled, bool isPictureFrame) {
			Transform2D transform = shapeProperties.Transform2D;
			if (!IsWordArt) {
				shapeProperties.ShapeType = BinaryDrawingObjectImportHelper.GetActualShapeType(ShapeTypeCode);
				ModelShapePathImportHelper.SetupShapeGeometry(shapeProperties, OfficeArtProperties, transform.Cx, transform.Cy, ShapeTypeCode);
			}
			BinaryDrawingImportHelper.SetupBlackAndWhiteMode(shapeProperties, OfficeArtProperties);
			ModelShapeImportFillHelper.SetupShapeProperties(this.BlipContainer, documentModel.Palette, shapeProperties, this.OfficeArtProperties, this.OfficeArtTertiaryProperties, defaultFilled);
			BinaryDrawingImportHelper.SetupOuterShadowProperties(shapeProperties, documentModel.Palette, this.OfficeArtProperties, this.OfficeArtTertiaryProperties);
			BinaryDrawingImportHelper.SetupOutlineProperties(shapeProperties.Outline, documentModel, documentModel.Palette, OfficeArtProperties, isPictureFrame);
		}
		/// <summary>
		/// The constructor takes the edges in bottom, left, right, top order, which differs from
		/// the order in which they are read here.
		/// </summary>
		RectangleOffset CreateSourceRect() {
			int left = ConvertFromFraction(OfficeArtProperties.CropFromLeft);
			int right = ConvertFromFraction(OfficeArtProperties.CropFromRight);
			int top = ConvertFromFraction(OfficeArtProperties.CropFromTop);
			int bottom = ConvertFromFraction(OfficeArtProperties.CropFromBottom);
			return new RectangleOffset(bottom, left, right, top);
		}
		/// <summary>
		/// Scales a fraction to an integer with rounding: 0.25 gives 25000, and 0.123456 gives
		/// 12346.
		/// </summary>
		int ConvertFromFraction(double value) {
			return (int)Math.Round(value * 100000d);
		}
		/// <summary>
		/// The tooltip is left unchanged when no tooltip property is present.
		/// </summary>
		void SetupTooltip(OfficeArtTertiaryProperties artTertiaryProperties, HyperlinkProperties properties) {
			DrawingShapeTooltip prop = OfficeArtPropertiesHelper.GetPropertyByType(artTertiaryProperties, typeof(DrawingShapeTooltip)) as DrawingShapeTooltip;
			if (prop != null)
				properties.Tooltip = prop.TrimmedData;
		}
		/// <summary>
		/// A null result leaves any existing ClickHyperlink in place.
		/// </summary>
		void SetupHyperlink(NonVisualDrawingObjectProperties properties) {
			HyperlinkProperties hyperlinkProperties = CreateHyperlinkProperties(this.OfficeArtProperties, this.OfficeArtTertiaryProperties, properties.PieceTable);
			if (hyperlinkProperties != null)
				properties.ClickHyperlink = hyperlinkProperties;
		}
		/// <summary>
		/// Returns null when there is no hyperlink property, when no target URI can be built, or
		/// when a moniker target fails Uri.TryCreate. For a moniker target with a location, the
		/// location is appended after '#', so a.htm with location top gives a.htm#top. Without a
		/// frame name, TargetFrame is an empty string.
		/// </summary>
		protected HyperlinkProperties CreateHyperlinkProperties(OfficeArtProperties artProperties, OfficeArtTertiaryProperties artTertiaryProperties, PieceTable pieceTable) {
			DrawingShapeHyperlink prop = OfficeArtPropertiesHelper.GetPropertyByType(artProperties, typeof(DrawingShapeHyperlink)) as DrawingShapeHyperlink;
			if (prop == null)
				return null;
			CYMENEX.Export.Binary.BinaryHyperlinkObject hyperlinkObject = CYMENEX.Export.Binary.BinaryHyperlinkObject.FromData(prop.HyperlinkData);
			string targetUri = BinaryDrawingImportHelper.GetHyperlinkTargetUri(hyperlinkObject);
			if (targetUri == null)
				return null;
			if (hyperlinkObject.HasMoniker) {
				if (!Uri.TryCreate(targetUri, UriKind.RelativeOrAbsolute, out var _))
					return null;
				if (hyperlinkObject.HasLocationString)
					targetUri += "#" + hyperlinkObject.Location;
			}
			HyperlinkProperties properties = new HyperlinkProperties(pieceTable);
			properties.NavigateUri = targetUri;
			properties.TargetFrame = hyperlinkObject.HasFrameName ? hyperlinkObject.FrameName : string.Empty;
			SetupTooltip(artTertiaryProperties, properties);
			return properties;
		}
		/// <summary>
		/// The object from PrepareDrawingObject is added to location before any setup runs on it.
		/// </summary>
		T CreateDrawingObjectCore(PieceTable pieceTable, IList<IDrawingObject> location, DocContentBuilder contentBuilder) {
			T drawingObject = PrepareDrawingObject(pieceTable, contentBuilder);
			location.Add(drawingObject);
			return drawingObject;
		}
	}
	#endregion
	#region DocShapeBase<T>
	public abstract class DocShapeBase<T> : DocDrawingObject<T> where T : ModelShapeBase {
		protected DocShapeBase(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, DocDrawingObjectSource docDrawingObjectDataSource, bool isShapeField)
			: base(objectInfo, propertyContainer, docDrawingObjectDataSource, isShapeField) {
		}
		/// <summary>
		/// Order matters here. The base step sets names, hyperlink and crop, then come the WordArt
		/// warp, shape geometry, fill and outline, text flow, insets and auto-fit, and finally the
		/// connection settings. Each inset side and the auto-fit mode change only when their Use
		/// flag is set.
		/// </summary>
		public override void SetUpDrawingObject(T drawingObject, DocumentModel documentModel) {
			base.SetUpDrawingObject(drawingObject, documentModel);
			if (IsWordArt)
				SetupWordArtPreset(drawingObject);
			SetupShapeProperties(drawingObject.ShapeProperties, documentModel, GetFilledDefaultValue(ShapeTypeCode), false);
			SetUpTextFlow(drawingObject.BodyProperties, OfficeArtProperties.TextFlow);
			DrawingTextInset inset = drawingObject.BodyProperties.Inset;
			DocumentModelUnitConverter converter = documentModel.UnitConverter;
			if (OfficeArtProperties.UseTextTop)
				inset.Top = converter.EmuToModelUnits(OfficeArtProperties.TextTop);
			if (OfficeArtProperties.UseTextBottom)
				inset.Bottom = converter.EmuToModelUnits(OfficeArtProperties.TextBottom);
			if (OfficeArtProperties.UseTextLeft)
				inset.Left = converter.EmuToModelUnits(OfficeArtProperties.TextLeft);
			if (OfficeArtProperties.UseTextRight)
				inset.Right = converter.EmuToModelUnits(OfficeArtProperties.TextRight);
			if (OfficeArtProperties.UseFitShapeToText)
				if (OfficeArtProperties.FitShapeToText)
					drawingObject.BodyProperties.AutoFit = DrawingTextAutoFit.Shape;
				else
					drawingObject.BodyProperties.AutoFit = DrawingTextAutoFit.None;
			BinaryDrawingImportHelper.SetupConnectionShapeProperties(drawingObject.ShapeProperties, OfficeArtProperties);
		}
		/// <summary>
		/// Flow values other than the four listed leave VerticalText unchanged.
		/// </summary>
		void SetUpTextFlow(DrawingTextBodyProperties bodyProperties, MsoTextFlow textFlow) {
			switch (textFlow) {
				case MsoTextFlow.TextInVerticalRight:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.WordArtVertical;
					break;
				case MsoTextFlow.TextInVerticalLeft:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.WordArtVerticalStacked;
					break;
				case MsoTextFlow.TextInVertical270:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical270;
					break;
				case MsoTextFlow.TextInVertical90:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.EastAsianVerticalSimple;
					break;
			}
		}
		protected void SetupWordArtPreset(ModelShapeBase drawingObject) {
			drawingObject.BodyProperties.PresetTextWarp = BinaryDrawingImportHelper.GetWordArtPreset(ShapeTypeCode);
			SetupWordArtAdjustValues(drawingObject);
		}
		/// <summary>
		/// Adjust values are computed from the object's current size and written into the existing
		/// PresetAdjustValues list, so the preset must already be set, as SetupWordArtPreset does.
		/// </summary>
		void SetupWordArtAdjustValues(ModelShapeBase drawingObject) {
			ModelShapeGuideList result = drawingObject.BodyProperties.PresetAdjustValues;
			DrawingPresetTextWarp preset = drawingObject.BodyProperties.PresetTextWarp;
			float width = drawingObject.Size.Width;
			float height = drawingObject.Size.Height;
			BinaryDrawingImportHelper.SetupWordArtAdjustValues(result, preset, width, height, OfficeArtProperties);
		}
		/// <summary>
		/// Crop is not applied to shapes, and the rectangle is ignored.
		/// </summary>
		protected override void SetSourceRect(T drawingObject, DocumentModel documentModel, RectangleOffset rect) {
		}
		public override void RotateAndSynchronizeContainerSize(DrawingObjectContainerProperties containerProperties, T drawingObject) {
			this.RotateAndSynchronizeContainerSizeCore(containerProperties, drawingObject.ShapeProperties.Transform2D);
		}
	}
	#endregion
	#region DocContainerDrawingObject<T>
	public abstract class DocContainerDrawingObject<T> : DocDrawingObject<T> where T : ContainerDrawingObject {
		/// <summary>
		/// Importers for the group's children. They are created once in the constructor and turned
		/// into model objects by CreateContainerItems.
		/// </summary>
		readonly List<DocDrawingObjectBase> items;
		const int countOwnContainersInGroup = 1;
		public DocContainerDrawingObject(DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, BlipsWithProperties blipsWithProperties, DocDrawingObjectSource source, bool isShapeField)
			: base(objectInfo, propertyContainer, source, isShapeField) {
			items = CreateDocContainerItems(source.GroupContainer, blipsWithProperties, objectInfo, propertyContainer, isShapeField);
		}
		protected List<DocDrawingObjectBase> Items { get { return items; } }
		protected List<DocDrawingObjectBase> CreateDocContainerItems(CompositeOfficeDrawingPartBase container, BlipsWithProperties blipsWithProperties, DocObjectInfo objectInfo, DocPropertyContainer propertyContainer, bool isShapeField) {
			List<DocDrawingObjectBase> collection = new List<DocDrawingObjectBase>();
			// The loop starts at countOwnContainersInGroup, so the first item of the group
			// container is skipped. Each remaining entry becomes a child importer with a source
			// built from that entry's identifier.
			for (int i = countOwnContainersInGroup; i < container.Items.Count; i++) {
				int identifier = DocDrawingObjectSource.GetIndetifier(container.Items[i]);
				DocDrawingObjectSource src = new DocDrawingObjectSource(identifier, blipsWithProperties);
				collection.Add(DocDrawingObjectBase.Create(src, blipsWithProperties, objectInfo, propertyContainer, isShapeField));
			}
			return collection;
		}
		/// <summary>
		/// Each child is created into this object's InnerList and then added to the container, in
		/// the same order as the items.
		/// </summary>
		protected void CreateContainerItems(PieceTable pieceTable, T container, DocContentBuilder contentBuilder) {
			for (int i = 0; i < items.Count; i++)
				container.AddItem(items[i].CreateDrawingObject(pieceTable, this.InnerList, contentBuilder));
		}
		/// <summary>
		/// Crop is ignored for containers.
		/// </summary>
		protected override void SetSourceRect(T drawingObject, DocumentModel documentModel, RectangleOffset rect) {
		}
	}
	#endregion
}
