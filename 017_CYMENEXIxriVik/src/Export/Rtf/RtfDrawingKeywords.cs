/*
 * Collects the RTF shape keywords, shape property names and enum-to-code tables used for RTF
 * export of drawing objects, all as static read-only members. The four tables are built by private
 * factory methods and wrapped in Lazy, so each dictionary is created once, on the first read of
 * Value, and then shared by every caller. Plain keyword constants carry no leading backslash,
 * while PatternFillFormatString holds a complete picture group with a placeholder for
 * String.Format.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfDrawingKeywords
	public static class RtfDrawingKeywords {
		#region Tables
		/// <summary>
		/// Maps each text wrap type to an integer code from 1 to 5, with no entry for 0.
		/// Dictionary.Add throws on a repeated key, so each enum member may appear only once, and
		/// looking up a member left out of the table through the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		static Dictionary<DrawingObjectTextWrapType, int> CreateDrawingObjectTextWrapTypeTable() {
			Dictionary<DrawingObjectTextWrapType, int> result = new Dictionary<DrawingObjectTextWrapType, int>();
			result.Add(DrawingObjectTextWrapType.TopAndBottom, 1);
			result.Add(DrawingObjectTextWrapType.Square, 2);
			result.Add(DrawingObjectTextWrapType.None, 3);
			result.Add(DrawingObjectTextWrapType.Tight, 4);
			result.Add(DrawingObjectTextWrapType.Through, 5);
			return result;
		}
		/// <summary>
		/// Horizontal position types map to codes 0 through 7 in listing order, e.g. Page gives 1,
		/// Character gives 3 and OutsideMargin gives 7; a member not listed here has no code.
		/// </summary>
		static Dictionary<DrawingObjectHorizontalPositionType, int> CreateDrawingObjectHorizontalPositionTypeTable() {
			Dictionary<DrawingObjectHorizontalPositionType, int> result = new Dictionary<DrawingObjectHorizontalPositionType, int>();
			result.Add(DrawingObjectHorizontalPositionType.Margin, 0);
			result.Add(DrawingObjectHorizontalPositionType.Page, 1);
			result.Add(DrawingObjectHorizontalPositionType.Column, 2);
			result.Add(DrawingObjectHorizontalPositionType.Character, 3);
			result.Add(DrawingObjectHorizontalPositionType.LeftMargin, 4);
			result.Add(DrawingObjectHorizontalPositionType.RightMargin, 5);
			result.Add(DrawingObjectHorizontalPositionType.InsideMargin, 6);
			result.Add(DrawingObjectHorizontalPositionType.OutsideMargin, 7);
			return result;
		}
		/// <summary>
		/// Uses the same 0 to 7 range as the horizontal table, but codes 2 and 3 mean different
		/// members: 2 is Paragraph here and Column there, 3 is Line here and Character there. The
		/// two tables are keyed by different enum types, so a value from one cannot be looked up in
		/// the other.
		/// </summary>
		static Dictionary<DrawingObjectVerticalPositionType, int> CreateDrawingObjectVerticalPositionTypeTable() {
			Dictionary<DrawingObjectVerticalPositionType, int> result = new Dictionary<DrawingObjectVerticalPositionType, int>();
			result.Add(DrawingObjectVerticalPositionType.Margin, 0);
			result.Add(DrawingObjectVerticalPositionType.Page, 1);
			result.Add(DrawingObjectVerticalPositionType.Paragraph, 2);
			result.Add(DrawingObjectVerticalPositionType.Line, 3);
			result.Add(DrawingObjectVerticalPositionType.TopMargin, 4);
			result.Add(DrawingObjectVerticalPositionType.BottomMargin, 5);
			result.Add(DrawingObjectVerticalPositionType.InsideMargin, 6);
			result.Add(DrawingObjectVerticalPositionType.OutsideMargin, 7);
			return result;
		}
		/// <summary>
		/// Maps the six scheme color slots to the accent keywords declared further down, e.g.
		/// ColorScheme3 gives "caccentthree"; scheme values other than ColorScheme1 to ColorScheme6
		/// have no entry.
		/// </summary>
		static Dictionary<SchemeColorValues, string> CreateDrawingObjectSchemeColorTable() {
			Dictionary<SchemeColorValues, string> result = new Dictionary<SchemeColorValues, string>();
			result.Add(SchemeColorValues.ColorScheme1, Accent1);
			result.Add(SchemeColorValues.ColorScheme2, Accent2);
			result.Add(SchemeColorValues.ColorScheme3, Accent3);
			result.Add(SchemeColorValues.ColorScheme4, Accent4);
			result.Add(SchemeColorValues.ColorScheme5, Accent5);
			result.Add(SchemeColorValues.ColorScheme6, Accent6);
			return result;
		}
		/// <summary>
		/// The factories run on the first read of Value rather than in the type initializer, and
		/// that order matters for the scheme color table: static initializers run in textual order
		/// and Accent1 to Accent6 are declared below, so building that dictionary eagerly here
		/// would store null for every accent keyword. Lazy's default constructor also makes the
		/// first build thread-safe, so concurrent first readers get the same instance.
		/// </summary>
		public static readonly Lazy<Dictionary<DrawingObjectTextWrapType, int>> DrawingObjectTextWrapTypeTable = new Lazy<Dictionary<DrawingObjectTextWrapType, int>>(CreateDrawingObjectTextWrapTypeTable);
		public static readonly Lazy<Dictionary<DrawingObjectHorizontalPositionType, int>> DrawingObjectHorizontalPositionTypeTable = new Lazy<Dictionary<DrawingObjectHorizontalPositionType, int>>(CreateDrawingObjectHorizontalPositionTypeTable);
		public static readonly Lazy<Dictionary<DrawingObjectVerticalPositionType, int>> DrawingObjectVerticalPositionTypeTable = new Lazy<Dictionary<DrawingObjectVerticalPositionType, int>>(CreateDrawingObjectVerticalPositionTypeTable);
		public static readonly Lazy<Dictionary<SchemeColorValues, string>> DrawingObjectSchemeColorTable = new Lazy<Dictionary<SchemeColorValues, string>>(CreateDrawingObjectSchemeColorTable);
		#endregion
		/// <summary>
		/// These three names start with an underscore, unlike every other property name in this
		/// class, so they cannot collide with any of them.
		/// </summary>
		public static readonly string DXInternalLegacyHorizontalPositionAlignment = "_dxInternalLegacyHorizontalPositionAlignment";
		public static readonly string DXInternalLegacyVerticalPositionAlignment = "_dxInternalLegacyVerticalPositionAlignment";
		public static readonly string DXInternalIsShape = "_dxInternalIsShape";
		/// <summary>
		/// Shape group keywords, stored without the backslash an RTF control word needs, so
		/// whatever writes them has to add it; PatternFillFormatString, by contrast, already
		/// contains full control words.
		/// </summary>
		public static readonly string Shape = "shp";
		public static readonly string ShapeInstance = "shpinst";
		public static readonly string ShapeGroup = "shpgrp";
		public static readonly string ShapeText = "shptxt";
		public static readonly string ShapeLid = "shplid";
		public static readonly string ShapeLeft = "shpleft";
		public static readonly string ShapeRight = "shpright";
		public static readonly string ShapeTop = "shptop";
		public static readonly string ShapeBottom = "shpbottom";
		public static readonly string ShapeZOrder = "shpz";
		/// <summary>
		/// Legacy anchoring keywords come in two parallel sets, shpbx for horizontal and shpby for
		/// vertical, each with a page and a margin variant, one further variant (column
		/// horizontally, paragraph vertically) and an ignore keyword.
		/// </summary>
		public static readonly string ShapeLegacyHorizontalPositionTypePage = "shpbxpage";
		public static readonly string ShapeLegacyHorizontalPositionTypeMargin = "shpbxmargin";
		public static readonly string ShapeLegacyHorizontalPositionTypeColumn = "shpbxcolumn";
		public static readonly string ShapeIgnoreLegacyHorizontalPositionType = "shpbxignore";
		public static readonly string ShapeLegacyVerticalPositionTypePage = "shpbypage";
		public static readonly string ShapeLegacyVerticalPositionTypeMargin = "shpbymargin";
		public static readonly string ShapeLegacyVerticalPositionTypeParagraph = "shpbypara";
		public static readonly string ShapeIgnoreLegacyVerticalPositionType = "shpbyignore";
		public static readonly string ShapeWrapTextType = "shpwr";
		public static readonly string ShapeWrapTextTypeZOrder = "shpfblwtxt";
		public static readonly string ShapeWrapTextSide = "shpwrk";
		public static readonly string ShapeLocked = "shplockanchor";
		/// <summary>
		/// From here on the values are shape property names rather than control words; casing is
		/// part of each name, e.g. "fFilled" against "fillColor", and RTF matches names
		/// case-sensitively, so they must be written exactly as stored.
		/// </summary>
		public static readonly string Name = "wzName";
		public static readonly string LockAspectRatio = "fLockAspectRatio";
		public static readonly string Rotation = "rotation";
		public static readonly string Filled = "fFilled";
		public static readonly string FillColor = "fillColor";
		public static readonly string LineWidth = "lineWidth";
		public static readonly string Line = "fLine";
		public static readonly string LineColor = "lineColor";
		public static readonly string CropFromTop = "cropFromTop";
		public static readonly string CropFromBottom = "cropFromBottom";
		public static readonly string CropFromLeft = "cropFromLeft";
		public static readonly string CropFromRight = "cropFromRight";
		public static readonly string FitShapeToText = "fFitShapeToText";
		public static readonly string WrapText = "WrapText";
		public static readonly string LayoutInCell = "fLayoutInCell";
		public static readonly string HorizontalPositionAlignment = "posh";
		public static readonly string HorizontalPositionType = "posrelh";
		public static readonly string VerticalPositionAlignment = "posv";
		public static readonly string VerticalPositionType = "posrelv";
		public static readonly string RelativeHorizontalSizeWidth = "pctHoriz";
		public static readonly string RelativeHorizontalSizeFrom = "sizerelh";
		public static readonly string RelativeVerticalSizeHeight = "pctVert";
		public static readonly string RelativeVerticalSizeFrom = "sizerelv";
		public static readonly string PictureBinaryData = "pib";
		public static readonly string ExternalPictureName = "pibName";
		public static readonly string WrapDistLeft = "dxWrapDistLeft";
		public static readonly string WrapDistRight = "dxWrapDistRight";
		public static readonly string WrapDistTop = "dyWrapDistTop";
		public static readonly string WrapDistBottom = "dyWrapDistBottom";
		public static readonly string Hidden = "fHidden";
		public static readonly string AllowOverlap = "fAllowOverlap";
		public static readonly string BehindDocument = "fBehindDocument";
		public static readonly string TextLeft = "dxTextLeft";
		public static readonly string TextTop = "dyTextTop";
		public static readonly string TextRight = "dxTextRight";
		public static readonly string TextBottom = "dyTextBottom";
		public static readonly string FlipH = "fFlipH";
		public static readonly string FlipV = "fFlipV";
		public static readonly string PctHorizPos = "pctHorizPos";
		public static readonly string PctVertPos = "pctVertPos";
		public static readonly string PseudoInline = "fPseudoInline";
		public static readonly string ShapeType = "shapeType";
		public static readonly string BWMode = "bWMode";
		public static readonly string GeoLeft = "geoLeft";
		public static readonly string GeoTop = "geoTop";
		public static readonly string GeoRight = "geoRight";
		public static readonly string GeoBottom = "geoBottom";
		public static readonly string ShapePath = "shapePath";
		public static readonly string Verticies = "pVerticies";
		public static readonly string SegmentInfo = "pSegmentInfo";
		public static readonly string ConnectionSites = "pConnectionSites";
		public static readonly string ConnectionSitesDir = "pConnectionSitesDir";
		public static readonly string ShadowType = "shadowType";
		public static readonly string ShadowColor = "shadowColor";
		public static readonly string ShadowOpacity = "shadowOpacity";
		public static readonly string ShadowOffsetX = "shadowOffsetX";
		public static readonly string ShadowOffsetY = "shadowOffsetY";
		public static readonly string ShadowScaleXToX = "shadowScaleXToX";
		public static readonly string ShadowScaleYToY = "shadowScaleYToY";
		public static readonly string ShadowScaleYToX = "shadowScaleYToX";
		public static readonly string ShadowScaleXToY = "shadowScaleXToY";
		public static readonly string ShadowOriginX = "shadowOriginX";
		public static readonly string ShadowOriginY = "shadowOriginY";
		public static readonly string Shadow = "fShadow";
		public static readonly string ShadowSoftness = "shadowSoftness";
		public static readonly string PictureBrightness = "pictureBrightness";
		public static readonly string PictureContrast = "pictureContrast";
		public static readonly string PictureGray = "pictureGray";
		public static readonly string PictureTransparent = "pictureTransparent";
		public static readonly string AdjustValue = "adjustValue";
		/// <summary>
		/// Composite format for numbered adjust properties: String.Format with index 2 yields
		/// "adjust2Value"; AdjustValue above is the unnumbered name.
		/// </summary>
		public static readonly string AdjustFormatStringValue = "adjust{0}Value";
		public static readonly string FillType = "fillType";
		public static readonly string Hsv = "hsv";
		/// <summary>
		/// These six values also become the values of DrawingObjectSchemeColorTable when that table
		/// is first built, so editing one here changes what the table returns.
		/// </summary>
		public static readonly string Accent1 = "caccentone";
		public static readonly string Accent2 = "caccenttwo";
		public static readonly string Accent3 = "caccentthree";
		public static readonly string Accent4 = "caccentfour";
		public static readonly string Accent5 = "caccentfive";
		public static readonly string Accent6 = "caccentsix";
		public static readonly string Tint = "ctint";
		public static readonly string Shade = "cshade";
		public static readonly string FillOpacity = "fillOpacity";
		public static readonly string FillBackColor = "fillBackColor";
		public static readonly string FillBackOpacity = "fillBackOpacity";
		public static readonly string FillAngle = "fillAngle";
		public static readonly string FillFocus = "fillFocus";
		public static readonly string FillToBottom = "fillToBottom";
		public static readonly string FillToTop = "fillToTop";
		public static readonly string FillToLeft = "fillToLeft";
		public static readonly string FillToRight = "fillToRight";
		public static readonly string LineMiterLimit = "lineMiterLimit";
		public static readonly string LineStyle = "lineStyle";
		public static readonly string LineDashing = "lineDashing";
		public static readonly string LineStartArrowhead = "lineStartArrowhead";
		public static readonly string LineEndArrowhead = "lineEndArrowhead";
		public static readonly string LineStartArrowWidth = "lineStartArrowWidth";
		public static readonly string LineEndArrowWidth = "lineEndArrowWidth";
		public static readonly string LineStartArrowLength = "lineStartArrowLength";
		public static readonly string LineEndArrowLength = "lineEndArrowLength";
		public static readonly string LineJoinStyle = "lineJoinStyle";
		public static readonly string LineEndCapStyle = "lineEndCapStyle";
		public static readonly string LineType = "lineType";
		public static readonly string LockAgainstGrouping = "fLockAgainstGrouping";
		public static readonly string LockAgainstSelect = "fLockAgainstSelect";
		public static readonly string LockPosition = "fLockPosition";
		public static readonly string LockRotation = "fLockRotation";
		public static readonly string LockVerticies = "fLockVerticies";
		public static readonly string LockAdjustHandles = "fLockAdjustHandles";
		public static readonly string LockShapeType = "fLockShapeType";
		public static readonly string LockText = "fLockText";
		public static readonly string LockAgainstUngrouping = "fLockAgainstUngrouping";
		public static readonly string LockCropping = "fLockCropping";
		public static readonly string FillShadeColors = "fillShadeColors";
		public static readonly string FillBlip = "fillBlip";
		public static readonly string LineFillBlip = "lineFillBlip";
		public static readonly string Description = "wzDescription";
		public static readonly string PihlShape = "pihlShape";
		public static readonly string MetroBlob = "metroBlob";
		public static readonly string Tooltip = "wzTooltip";
		/// <summary>
		/// Hyperlink keywords are short control words again, like the shp group near the top, not
		/// property names.
		/// </summary>
		public static readonly string ShapeHyperlink = "hl";
		public static readonly string ShapeHyperlinkFrame = "hlfr";
		public static readonly string ShapeHyperlinkSource = "hlsrc";
		public static readonly string ShapeHyperlinkLocation = "hlloc";
		public static readonly string AnchorText = "anchorText";
		public static readonly string TxflTextFlow = "txflTextFlow";
		public static readonly string GroupLeft = "groupLeft";
		public static readonly string GroupRight = "groupRight";
		public static readonly string GroupTop = "groupTop";
		public static readonly string GroupBottom = "groupBottom";
		public static readonly string Dhgt = "dhgt";
		public static readonly string RelLeft = "relLeft";
		public static readonly string RelRight = "relRight";
		public static readonly string RelTop = "relTop";
		public static readonly string RelBottom = "relBottom";
		public static readonly string RelFlipH = "fRelFlipH";
		public static readonly string RelFlipV = "fRelFlipV";
		public static readonly string WrapPolygonVertices = "pWrapPolygonVertices";
		public static readonly string EditedWrap = "fEditedWrap";
		public static readonly string Dgmt = "dgmt";
		public static readonly string PreferRelativeResize = "fPreferRelativeResize";
		public static readonly string XLimo = "xLimo";
		public static readonly string YLimo = "yLimo";
		public static readonly string LineOpacity = "lineOpacity";
		public static readonly string LineBackColor = "lineBackColor";
		public static readonly string PInscribe = "pInscribe";
		public static readonly string IsButton = "fIsButton";
		public static readonly string AlignHR = "alignHR";
		public static readonly string DxHeightHR = "dxHeightHR";
		public static readonly string DxWidthHR = "dxWidthHR";
		public static readonly string HorizRule = "fHorizRule";
		public static readonly string PctHR = "pctHR";
		public static readonly string StandardHR = "fStandardHR";
		public static readonly string NoShadeHR = "fNoShadeHR";
		/// <summary>
		/// Differs from NoShadeHR only in the case of the s, so a case-sensitive comparison treats
		/// the two as separate names and each needs its own constant.
		/// </summary>
		public static readonly string WordWrongNoShadeHR = "fNoshadeHR";
		/// <summary>
		/// Object keywords: objemb, objlink, objautlink and objocx name alternative object kinds,
		/// while objclass, objdata and objlock describe the object and result introduces its
		/// displayed result.
		/// </summary>
		public static readonly string Object = "object";
		public static readonly string ObjectEmbedded = "objemb";
		public static readonly string ObjectLinked = "objlink";
		public static readonly string ObjectAutoLinked = "objautlink";
		public static readonly string ActiveX = "objocx";
		public static readonly string ObjectClass = "objclass";
		public static readonly string ObjectData = "objdata";
		public static readonly string ObjectLocked = "objlock";
		public static readonly string ObjectResult = "result";
		public static readonly string GTextFont = "gtextFont";
		public static readonly string GTextSize = "gtextSize";
		public static readonly string GTextUNICODE = "gtextUNICODE";
		public static readonly string GTextRTF = "gtextRTF";
		public static readonly string FGText = "fGtext";
		/// <summary>
		/// Composite format for a complete pict group: doubled braces become single literal braces
		/// under String.Format and {0} receives the bliptag value, so an argument of 5 ends the
		/// output with \bliptag5\blipupi96}. Every other size and scaling value in the header is
		/// fixed.
		/// </summary>
		public static readonly string PatternFillFormatString = "{{\\pict\\picscalex-1\\picscaley-1\\piccropl0\\piccropr0\\piccropt0\\piccropb0\\picw212\\pich212\\picwgoal120\\pichgoal120\\wmetafile8\\bliptag{0}\\blipupi96}}";
  }
	#endregion
}
