/*
 * Copies shape properties parsed from RTF into the document model's drawing objects. Each helper
 * is built from the same importer and shape-properties info and exposes one ApplyProperties entry
 * point, which reads keywords through ShapePropertiesInfo and writes them onto the target object.
 * The container helper fills positioning, wrapping distances, size and horizontal-rule data. The
 * run helper sets inline state and text wrap. A class hierarchy of lock helpers copies lock flags,
 * and the non-visual property helpers apply them to the Locks objects of graphic frames and
 * shapes.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfContainerPropertiesHelper
	/// <summary>
	/// Fills a DrawingObjectContainerProperties from shape keywords; extent and offset come from
	/// the container transform supplied by the bounds base class.
	/// </summary>
	class RtfContainerPropertiesHelper : RtfBoundsPropertyHelperBase<DrawingObjectContainerProperties> {
		public RtfContainerPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		/// <summary>
		/// Step order matters because several steps write the same property and the last write
		/// wins. HorizontalPositionType, for example, gets Margin from SetDefaults, may be
		/// overwritten by the legacy keyword, then by the ignore-legacy flag, and finally by the
		/// table lookup in ProcessDrawingObjectHorizontalPositionType. AllowOverlap starts true and
		/// only changes if its keyword is present.
		/// </summary>
		public override void ApplyProperties(DrawingObjectContainerProperties containerProperties) {
			SetDefaults(containerProperties);
			ProcessLeftDistance(containerProperties);
			ProcessRightDistance(containerProperties);
			ProcessLocked(containerProperties);
			ProcessHorizontalPositionType(containerProperties);
			ProcessVerticalPositionType(containerProperties);
			ProcessZOrder(containerProperties);
			ProcessDrawingObjectHorizontalPositionAlignment(containerProperties);
			ProcessDrawingObjectHorizontalPositionType(containerProperties);
			ProcessDrawingObjectVerticalPositionAlignment(containerProperties);
			ProcessDrawingObjectVerticalPositionType(containerProperties);
			ProcessPercentHorizontalOffset(containerProperties);
			ProcessPercentVerticalOffset(containerProperties);
			ProcessLayoutInTableCell(containerProperties);
			ProcessAllowOverlap(containerProperties);
			ProcessDisplayBehindDocumentText(containerProperties);
			ProcessTopDistance(containerProperties);
			ProcessBottomDistance(containerProperties);
			ProcessExtentAndOffset(containerProperties);
			ProcessRelativeHorizontalSize(containerProperties);
			ProcessRelativeVerticalSize(containerProperties);
			ProcessHorizontalLineProperies(containerProperties);
		}
		#region HorizontalRule
		/// <summary>
		/// Writes every horizontal-rule field on each call, whether or not the shape is a rule,
		/// using fixed fallbacks for missing keywords. The helper converts the raw integers into
		/// alignment, size and relative-size values.
		/// </summary>
		void ProcessHorizontalLineProperies(DrawingObjectContainerProperties containerProperties) {
			DocumentModelUnitConverter unitConverter = containerProperties.DocumentModel.UnitConverter;
			Internal.HorizontalLineObjectHelper helper = new Internal.HorizontalLineObjectHelper();
			// Missing AlignHR, DxWidthHR and DxHeightHR fall back to 0, and a missing PctHR falls
			// back to 1000 before conversion.
			containerProperties.HRHorizontalPositionAlignment = helper.GetHorizontalAlignmentFromBinary(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.AlignHR) ?? 0);
			containerProperties.DxWidth = helper.GetSizeValueFromBinary(unitConverter, ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.DxWidthHR) ?? 0);
			containerProperties.DxHeight = helper.GetSizeValueFromBinary(unitConverter, ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.DxHeightHR) ?? 0);
			containerProperties.HRRelativeHorizontalSize = helper.GetRelativeHorizontalSizeFromBinary(ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.PctHR) ?? 1000);
			// NoShadeHR is checked first and WordWrongNoShadeHR only when the first is absent. If
			// neither is present the value is false.
			containerProperties.NoShade = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.NoShadeHR) ?? ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.WordWrongNoShadeHR) ?? false;
			containerProperties.HorizontalRuleStandardDisplay = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.StandardHR) ?? false;
			containerProperties.HorizontalRule = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.HorizRule) ?? false;
		}
		#endregion
		/// <summary>
		/// Baseline values applied before any keyword is read, so a shape with no positioning
		/// keywords ends up margin-relative on both axes with overlap allowed.
		/// </summary>
		void SetDefaults(DrawingObjectContainerProperties containerProperties) {
			containerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Margin;
			containerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Margin;
			containerProperties.AllowOverlap = true;
		}
		void ProcessLocked(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.ShapeLocked, (value) => containerProperties.Locked = value);
		}
		/// <summary>
		/// The raw integer is cast straight to the enum with no range check, and the Margin default
		/// is kept when the keyword is absent.
		/// </summary>
		void ProcessHorizontalPositionType(DrawingObjectContainerProperties containerProperties) {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.DXInternalLegacyHorizontalPositionAlignment);
			if (propertyValue != null)
				containerProperties.HorizontalPositionType = (DrawingObjectHorizontalPositionType)propertyValue;
		}
		void ProcessVerticalPositionType(DrawingObjectContainerProperties containerProperties) {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.DXInternalLegacyVerticalPositionAlignment);
			if (propertyValue != null)
				containerProperties.VerticalPositionType = (DrawingObjectVerticalPositionType)propertyValue;
		}
		/// <summary>
		/// Dhgt takes priority, and ShapeZOrder is read only when the Dhgt TrySetProperty call
		/// returns false. If neither is present, ZOrder is left as it was.
		/// </summary>
		void ProcessZOrder(DrawingObjectContainerProperties containerProperties) {
			if (!ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.Dhgt, (value) => containerProperties.ZOrder = value))
				ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.ShapeZOrder, (value) => containerProperties.ZOrder = value);
		}
		void ProcessDrawingObjectHorizontalPositionAlignment(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.HorizontalPositionAlignment, (value) => ImportDrawingObjectHorizontalPositionAlignment(containerProperties, value));
		}
		/// <summary>
		/// When the ignore-legacy flag is true, Column replaces whatever the legacy step set. The
		/// HorizontalPositionType keyword, if present and found in the table, still overrides that.
		/// </summary>
		void ProcessDrawingObjectHorizontalPositionType(DrawingObjectContainerProperties containerProperties) {
			bool? ignoreLegacyValue = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.ShapeIgnoreLegacyHorizontalPositionType);
			if (ignoreLegacyValue != null && ignoreLegacyValue.Value)
				containerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Column;
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.HorizontalPositionType, (value) => ImportDrawingObjectHorizontalPositionType(containerProperties, value));
		}
		/// <summary>
		/// The keyword value is scaled by 100 before storing; for example, 25 becomes 2500. The
		/// vertical offset below uses the same scale.
		/// </summary>
		void ProcessPercentHorizontalOffset(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.PctHorizPos, (value) => containerProperties.PercentHorizontalOffset = value * 100);
		}
		void ProcessPercentVerticalOffset(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.PctVertPos, (value) => containerProperties.PercentVerticalOffset = value * 100);
		}
		void ProcessDrawingObjectVerticalPositionAlignment(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.VerticalPositionAlignment, (value) => ImportDrawingObjectVerticalPositionAlignment(containerProperties, value));
		}
		/// <summary>
		/// Same pattern as the horizontal case, except that the forced value is Paragraph instead
		/// of Column.
		/// </summary>
		void ProcessDrawingObjectVerticalPositionType(DrawingObjectContainerProperties containerProperties) {
			bool? ignoreLegacyValue = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.ShapeIgnoreLegacyVerticalPositionType);
			if (ignoreLegacyValue != null && ignoreLegacyValue.Value)
				containerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Paragraph;
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.VerticalPositionType, (value) => ImportDrawingObjectVerticalPositionType(containerProperties, value));
		}
		void ProcessLayoutInTableCell(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LayoutInCell, (value) => containerProperties.LayoutInTableCell = value);
		}
		void ProcessAllowOverlap(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.AllowOverlap, (value) => containerProperties.AllowOverlap = value);
		}
		/// <summary>
		/// ShapeWrapTextTypeZOrder wins over BehindDocument, and the second keyword is consulted
		/// only when the first is missing.
		/// </summary>
		void ProcessDisplayBehindDocumentText(DrawingObjectContainerProperties containerProperties) {
			if (!ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.ShapeWrapTextTypeZOrder, (value) => containerProperties.DisplayBehindDocumentText = value))
				ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.BehindDocument, (value) => containerProperties.DisplayBehindDocumentText = value);
		}
		/// <summary>
		/// Inline shapes skip this and keep their current LeftDistance. Otherwise a missing
		/// WrapDistLeft uses 114305 EMU, which is converted to model units. ProcessRightDistance
		/// mirrors this exactly.
		/// </summary>
		void ProcessLeftDistance(DrawingObjectContainerProperties containerProperties) {
			bool? isInline = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.PseudoInline);
			if (isInline != null && isInline.Value)
				return;
			containerProperties.LeftDistance = Importer.UnitConverter.EmuToModelUnits(ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.WrapDistLeft, 114305));
		}
		void ProcessRightDistance(DrawingObjectContainerProperties containerProperties) {
			bool? isInline = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.PseudoInline);
			if (isInline != null && isInline.Value)
				return;
			containerProperties.RightDistance = Importer.UnitConverter.EmuToModelUnits(ShapePropertiesInfo.GetProperty(RtfDrawingKeywords.WrapDistRight, 114305));
		}
		/// <summary>
		/// Unlike left and right, top and bottom have no default. They change only when WrapDistTop
		/// or WrapDistBottom is present, and they are applied whether or not the shape is inline.
		/// </summary>
		void ProcessTopDistance(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.WrapDistTop, (value) => containerProperties.TopDistance = Importer.UnitConverter.EmuToModelUnits(value));
		}
		void ProcessBottomDistance(DrawingObjectContainerProperties containerProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.WrapDistBottom, (value) => containerProperties.BottomDistance = Importer.UnitConverter.EmuToModelUnits(value));
		}
		/// <summary>
		/// The transform's offsets and sizes are rounded to whole model units. Math.Round uses
		/// round-half-to-even by default, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		void ProcessExtentAndOffset(DrawingObjectContainerProperties containerProperties) {
			Transform2D transform = GetContainerTransform2D();
			containerProperties.HorizontalOffset = (int)System.Math.Round((double)transform.OffsetX);
			containerProperties.VerticalOffset = (int)System.Math.Round((double)transform.OffsetY);
			containerProperties.ExtentWidth = (int)System.Math.Round((double)transform.Cx);
			containerProperties.ExtentHeight = (int)System.Math.Round((double)transform.Cy);
		}
		/// <summary>
		/// Without the width keyword RelativeHorizontalSize is left untouched. With it, the value
		/// is scaled by 100 (40 becomes 4000) and paired with the reference frame from
		/// GetDrawingObjectRelativeFromHorizontal.
		/// </summary>
		void ProcessRelativeHorizontalSize(DrawingObjectContainerProperties containerProperties) {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.RelativeHorizontalSizeWidth);
			if (propertyValue == null)
				return; 
			int percent = propertyValue.Value * 100;
			DrawingObjectRelativeFromHorizontal relativeFromHorizontal = GetDrawingObjectRelativeFromHorizontal();
			containerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(relativeFromHorizontal, percent);
		}
		/// <summary>
		/// Vertical counterpart of the relative-width step, using the height keyword and the
		/// vertical reference frame.
		/// </summary>
		void ProcessRelativeVerticalSize(DrawingObjectContainerProperties containerProperties) {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.RelativeVerticalSizeHeight);
			if (propertyValue == null)
				return; 
			int percent = propertyValue.Value * 100;
			DrawingObjectRelativeFromVertical relativeFromVertical = GetDrawingObjectRelativeFromVertical();
			containerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize(relativeFromVertical, percent);
		}
		/// <summary>
		/// A missing RelativeHorizontalSizeFrom defaults to Page. Any other value is cast directly
		/// to the enum.
		/// </summary>
		DrawingObjectRelativeFromHorizontal GetDrawingObjectRelativeFromHorizontal() {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.RelativeHorizontalSizeFrom);
			if (propertyValue == null)
				return DrawingObjectRelativeFromHorizontal.Page;
			return (DrawingObjectRelativeFromHorizontal)propertyValue;
		}
		DrawingObjectRelativeFromVertical GetDrawingObjectRelativeFromVertical() {
			int? propertyValue = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.RelativeVerticalSizeFrom);
			if (propertyValue == null)
				return DrawingObjectRelativeFromVertical.Page;
			return (DrawingObjectRelativeFromVertical)propertyValue;
		}
		void ImportDrawingObjectHorizontalPositionAlignment(DrawingObjectContainerProperties containerProperties, int propertyValue) {
			containerProperties.HorizontalPositionAlignment = (DrawingObjectHorizontalPositionAlignment)propertyValue;
		}
		/// <summary>
		/// Reverse lookup in the keyword table, which maps each position type to its RTF integer.
		/// Every key is scanned, so if two keys share a value the last one enumerated wins. An
		/// unmatched value leaves HorizontalPositionType unchanged.
		/// </summary>
		void ImportDrawingObjectHorizontalPositionType(DrawingObjectContainerProperties containerProperties, int propertyValue) {
			var drawingObjectHorizontalPositionTypeTable = RtfDrawingKeywords.DrawingObjectHorizontalPositionTypeTable.Value;
			foreach (DrawingObjectHorizontalPositionType positionType in drawingObjectHorizontalPositionTypeTable.Keys)
				if (propertyValue == drawingObjectHorizontalPositionTypeTable[positionType])
					containerProperties.HorizontalPositionType = positionType;
		}
		void ImportDrawingObjectVerticalPositionAlignment(DrawingObjectContainerProperties containerProperties, int propertyValue) {
			containerProperties.VerticalPositionAlignment = (DrawingObjectVerticalPositionAlignment)propertyValue;
		}
		/// <summary>
		/// Same reverse lookup as the horizontal case, applied to the vertical position-type table.
		/// </summary>
		void ImportDrawingObjectVerticalPositionType(DrawingObjectContainerProperties containerProperties, int propertyValue) {
			var drawingObjectVerticalPositionTypeTable = RtfDrawingKeywords.DrawingObjectVerticalPositionTypeTable.Value;
			foreach (DrawingObjectVerticalPositionType positionType in drawingObjectVerticalPositionTypeTable.Keys)
				if (propertyValue == drawingObjectVerticalPositionTypeTable[positionType])
					containerProperties.VerticalPositionType = positionType;
		}
	}
	#endregion
	#region RtfDrawingObjectRunPropertiesHelper
	/// <summary>
	/// Applies inline state first and then text wrap to a drawing-object run.
	/// </summary>
	class RtfDrawingObjectRunPropertiesHelper : RtfPropertyImportHelperBase<DrawingObjectContainerRun> {
		public RtfDrawingObjectRunPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingObjectContainerRun run) {
			ApplyPseudoInline(run);
			ApplyTextWrap(run);
		}
		#region PseudoInline
		/// <summary>
		/// A horizontal rule is always made inline, and PseudoInline is ignored in that case.
		/// Otherwise SetInline is called only when PseudoInline is present, so a run with neither
		/// keyword keeps its current inline state.
		/// </summary>
		void ApplyPseudoInline(DrawingObjectContainerRun run) {
			bool? hasHorizontalRule = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.HorizRule);
			if (hasHorizontalRule != null && hasHorizontalRule.Value)
				run.SetInline(true);
			else
				ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.PseudoInline, (value) => run.SetInline(value));
		}
		#endregion
		#region TextWrap
		/// <summary>
		/// Missing wrap type or side falls back to 0, and that value is cast directly to the
		/// corresponding enum.
		/// </summary>
		void ApplyTextWrap(DrawingObjectContainerRun run) {
			int type = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeWrapTextType) ?? 0;
			int side = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeWrapTextSide) ?? 0;
			run.CreateTextWrap((DrawingObjectTextWrapType)type, (DrawingObjectTextWrapSide)side, GetActualWrapPolygon(run));
		}
		/// <summary>
		/// Builds the wrap polygon from the vertex array string. A null or empty string, or a
		/// string that TryGetValuePairsFromArrayString cannot parse, yields the run's own
		/// CreateWrapPolygon result instead.
		/// </summary>
		WrapPolygon GetActualWrapPolygon(DrawingObjectContainerRun run) {
			string arrayString = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.WrapPolygonVertices);
			if (string.IsNullOrEmpty(arrayString))
				return run.CreateWrapPolygon();
			List<System.Tuple<int, int>> valuePairs;
			if (!TryGetValuePairsFromArrayString(arrayString, out valuePairs))
				return run.CreateWrapPolygon();
			bool isEditedWrap = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.EditedWrap) ?? false;
			// Each parsed pair becomes a Point with Item1 as X and Item2 as Y, so a pair (0,
			// 21600) gives Point(0, 21600). EditedWrap defaults to false.
			return new WrapPolygon(valuePairs.Select(p => new System.Drawing.Point(p.Item1, p.Item2)), isEditedWrap);
		}
		#endregion
	}
	#endregion
	#region RtfCommonDrawingLocksHelper
	/// <summary>
	/// Base of the lock-helper hierarchy. It handles the four flags shared by all lock types, and
	/// derived classes call base.ApplyProperties before adding their own flags. Except for the
	/// aspect-ratio flag, a missing keyword leaves the flag unchanged.
	/// </summary>
	abstract class RtfCommonDrawingLocksHelper<T> : RtfPropertyImportHelperBase<T> where T : ICommonDrawingLocks {
		protected RtfCommonDrawingLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(T locks) {
			ProcessLockAspectRatio(locks);
			ProcessLockAgainstGrouping(locks);
			ProcessLockPosition(locks);
			ProcessLockAgainstSelect(locks);
		}
		/// <summary>
		/// When LockAspectRatio is missing, NoChangeAspect becomes IsPictureFrame, so picture
		/// frames default to a locked aspect and other shapes default to unlocked.
		/// </summary>
		void ProcessLockAspectRatio(ICommonDrawingLocks locks) {
			if (!ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockAspectRatio, (value) => locks.NoChangeAspect = value))
				locks.NoChangeAspect = ShapePropertiesInfo.IsPictureFrame;
		}
		void ProcessLockAgainstGrouping(ICommonDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockAgainstGrouping, (value) => locks.NoGroup = value);
		}
		void ProcessLockAgainstSelect(ICommonDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockAgainstSelect, (value) => locks.NoSelect = value);
		}
		void ProcessLockPosition(ICommonDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockPosition, (value) => locks.NoMove = value);
		}
	}
	#endregion
	#region RtfDrawingLocksHelper
	/// <summary>
	/// Adds rotation, vertex, adjust-handle and shape-type locks on top of the common set, for lock
	/// types that implement IDrawingLocks.
	/// </summary>
	abstract class RtfDrawingLocksHelper<T> : RtfCommonDrawingLocksHelper<T> where T : IDrawingLocks {
		protected RtfDrawingLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		/// <summary>
		/// The common locks are applied first, then the four drawing-specific flags, each only when
		/// its keyword exists.
		/// </summary>
		public override void ApplyProperties(T locks) {
			base.ApplyProperties(locks);
			ProcessLockRotation(locks);
			ProcessLockVerticies(locks);
			ProcessLockAdjustHandles(locks);
			ProcessLockShapeType(locks);
		}
		void ProcessLockRotation(IDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockRotation, (value) => locks.NoRotate = value);
		}
		void ProcessLockVerticies(IDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockVerticies, (value) => locks.NoEditPoints = value);
		}
		void ProcessLockAdjustHandles(IDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockAdjustHandles, (value) => locks.NoAdjustHandles = value);
		}
		void ProcessLockShapeType(IDrawingLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockShapeType, (value) => locks.NoChangeShapeType = value);
		}
	}
	#endregion
	#region RtfGraphicalObjectFrameLockingHelper
	/// <summary>
	/// Graphic frames use only the common lock flags; there are no additional keywords.
	/// </summary>
	class RtfGraphicalObjectFrameLockingHelper : RtfCommonDrawingLocksHelper<GraphicalObjectFrameLocking> {
		public RtfGraphicalObjectFrameLockingHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
	}
	#endregion
	#region RtfShapeLocksHelper
	/// <summary>
	/// Shape locks add NoTextEdit on top of the full drawing-lock set.
	/// </summary>
	class RtfShapeLocksHelper : RtfDrawingLocksHelper<ShapeLocks> {
		public RtfShapeLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(ShapeLocks locks) {
			base.ApplyProperties(locks);
			ProcessLockText(locks);
		}
		void ProcessLockText(ShapeLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockText, (value) => locks.NoTextEdit = value);
		}
	}
	#endregion
	#region RtfConnectionShapeLocksHelper
	/// <summary>
	/// Connection shapes use the drawing-lock set unchanged.
	/// </summary>
	class RtfConnectionShapeLocksHelper : RtfDrawingLocksHelper<ConnectionShapeLocks> {
		public RtfConnectionShapeLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
	}
	#endregion
	#region RtfGroupShapeLocksHelper
	/// <summary>
	/// Group locks derive from the common set, not the drawing set, so rotation, vertex, handle and
	/// shape-type keywords are not read for groups. NoUngroup is then added.
	/// </summary>
	class RtfGroupShapeLocksHelper : RtfCommonDrawingLocksHelper<GroupShapeLocks> {
		public RtfGroupShapeLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(GroupShapeLocks locks) {
			base.ApplyProperties(locks);
			ProcessLockAgainstUngrouping(locks);
		}
		void ProcessLockAgainstUngrouping(GroupShapeLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockAgainstUngrouping, (value) => locks.NoUngroup = value);
		}
	}
	#endregion
	#region RtfPictureLocksHelper
	/// <summary>
	/// Picture locks add NoCrop on top of the full drawing-lock set.
	/// </summary>
	class RtfPictureLocksHelper : RtfDrawingLocksHelper<PictureLocks> {
		public RtfPictureLocksHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(PictureLocks locks) {
			base.ApplyProperties(locks);
			ProcessLockCropping(locks);
		}
		void ProcessLockCropping(PictureLocks locks) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.LockCropping, (value) => locks.NoCrop = value);
		}
	}
	#endregion
	#region RtfGraphicFramePropertiesHelper
	/// <summary>
	/// Applies lock flags to a graphic frame's non-visual properties by delegating to a new
	/// frame-locking helper.
	/// </summary>
	class RtfGraphicFramePropertiesHelper : RtfPropertyImportHelperBase<NonVisualGraphicFrameProperties> {
		public RtfGraphicFramePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties) {
			ProcessLocks(nonVisualGraphicFrameProperties.Locks);
		}
		/// <summary>
		/// A fresh helper is created for each call and shares this helper's importer and shape
		/// info, so it reads the same keyword set.
		/// </summary>
		void ProcessLocks(GraphicalObjectFrameLocking locks) {
			RtfGraphicalObjectFrameLockingHelper helper = new RtfGraphicalObjectFrameLockingHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(locks);
		}
	}
	#endregion
	#region RtfNonVisualDrawingShapePropertiesHelper
	/// <summary>
	/// Applies shape locks and the text-box flag to a shape's non-visual properties.
	/// </summary>
	class RtfNonVisualDrawingShapePropertiesHelper : RtfPropertyImportHelperBase<NonVisualDrawingShapeProperties> {
		public RtfNonVisualDrawingShapePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties) {
			ProcessLocks(nonVisualDrawingShapeProperties.Locks);
			ProcessTextBoxFlag(nonVisualDrawingShapeProperties);
		}
		void ProcessLocks(ShapeLocks locks) {
			RtfShapeLocksHelper helper = new RtfShapeLocksHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(locks);
		}
		/// <summary>
		/// TextBox is set to true only when ShapeType equals 202. For any other or missing type it
		/// is left as it was, never reset to false.
		/// </summary>
		void ProcessTextBoxFlag(NonVisualDrawingShapeProperties nonVisualDrawingShapeProperties) {
			int? shapeType = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeType);
			if (shapeType != null && shapeType.Value == 202)
				nonVisualDrawingShapeProperties.TextBox = true;
		}
	}
	#endregion
}
