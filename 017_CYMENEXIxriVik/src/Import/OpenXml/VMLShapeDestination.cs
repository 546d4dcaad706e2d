/*
 * Imports VML shape elements of a WordprocessingML document into drawing objects, along with the
 * text box, wrap and text path elements nested in them. VMLShapeDestination fills a WordVMLShape
 * from the element's attributes and hands child elements such as fill, stroke, path and image data
 * to their own destinations through a static handler table. On close it treats the shape as a
 * watermark, a picture, an inline picture or a plain shape. Position, wrapping and container
 * properties are read and written through the VMLContainerDestinationBase it receives, which also
 * takes the finished shape. VMLTextBoxDestination routes text box content into the text box's own
 * piece table between its construction and its close.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using System;
	using System.Xml;
	using System.Collections.Generic;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Import;
	using CYMENEX.Office.Import.OpenXml;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;
	#region VMLShapeDestination
	/// <summary>
	/// Destination for one VML shape element. It sits on the importer's destination stack from
	/// element open to element close, and its static handlers reach the current instance through
	/// GetThis.
	/// </summary>
	public class VMLShapeDestination : VMLDrawingObjectDestinationBase {
		#region Fields
		/// <summary>
		/// Shared by every instance and by the subclasses, because the handlers are static and find
		/// the current instance through the destination stack.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly VMLAttributeImportHelper helper;
		readonly WordVMLShape vmlShape;
		readonly VMLContainerDestinationBase vmlContainerDestinationBase;
		#endregion
		/// <summary>
		/// Starts from the base drawing object table and adds the shape-specific child elements.
		/// Each handler fills a part of the current VmlShape and returns the destination for that
		/// child.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = VMLDrawingObjectDestinationBase.CreateElementHandlerTable();
			table.Add("path", new ElementHandler(OnPath));
			table.Add("formulas", new ElementHandler(OnFormulas));
			table.Add("fill", new ElementHandler(OnFill));
			table.Add("stroke", new ElementHandler(OnStroke));
			table.Add("shadow", new ElementHandler(OnShadow));
			table.Add("textbox", new ElementHandler(OnTextBox));
			table.Add("textpath", new ElementHandler(OnTextPath));
			table.Add("imagedata", new ElementHandler(OnImageData));
			table.Add("lock", new ElementHandler(OnShapeProtections));
			table.Add("anchorlock", new ElementHandler(OnAnchorLock));
			return table;
		}
		/// <summary>
		/// The shape must be created before the helper, because CreateVMLAttributeImportHelper
		/// passes VmlShape into the helper and would otherwise pass null.
		/// </summary>
		public VMLShapeDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer) {
			this.vmlContainerDestinationBase = vmlContainerDestinationBase;
			this.vmlShape = CreateVmlShape(DocumentModel);
			this.helper = CreateVMLAttributeImportHelper();
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		/// <summary>
		/// Called from the base constructor, so an override runs before any subclass constructor
		/// body. ShapePreset is also read here; the subclass overrides return constants, so they
		/// already give the right value this early.
		/// </summary>
		protected virtual VMLAttributeImportHelper CreateVMLAttributeImportHelper() {
			return new VMLAttributeImportHelper(VmlShape, ContainerProperties, DrawingObjectProperties, ShapeTypeTable, ShapePreset);
		}
		protected virtual WordVMLShape CreateVMLShapeCore(DocumentModel documentModel) {
			return new WordVMLShape(documentModel);
		}
		protected DrawingTextBodyProperties BodyProperties { get { return helper.BodyProperties; } }
		protected ShapeTextBox ShapeTextBox { get { return helper.ShapeTextBox; } set { helper.ShapeTextBox = value; } }
		protected WordVMLShape VmlShape { get { return vmlShape; } }
		/// <summary>
		/// These members forward to the container destination. Wrap type, wrap side and container
		/// properties set by child elements such as VMLWrapDestination therefore land on the
		/// container, not on this object.
		/// </summary>
		protected NonVisualDrawingObjectProperties DrawingObjectProperties { get { return vmlContainerDestinationBase.DrawingObjectProperties; } }
		protected VmlShapeTypeTable ShapeTypeTable { get { return vmlContainerDestinationBase.ShapeTypeTable; } }
		protected VMLAttributeImportHelper VMLAttributeImportHelper { get { return helper; } }
		public override DrawingObjectContainerProperties ContainerProperties { get { return vmlContainerDestinationBase.ContainerProperties; } }
		public override DrawingObjectTextWrapType? TextWrapType { get { return vmlContainerDestinationBase.TextWrapType; } set { vmlContainerDestinationBase.TextWrapType = value; } }
		public override DrawingObjectTextWrapSide TextWrapSide { get { return vmlContainerDestinationBase.TextWrapSide; } set { vmlContainerDestinationBase.TextWrapSide = value; } }
		protected virtual ShapePreset ShapePreset { get { return ShapePreset.None; } }
		#region Symbols
		/// <summary>
		/// Assumes that this shape destination is on top of the importer's stack while a child
		/// element's handler runs; the cast fails if another kind of destination is on top.
		/// </summary>
		static VMLShapeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (VMLShapeDestination)importer.PeekDestination();
		}
		#endregion
		#region Events
		/// <summary>
		/// The helper processes the general attributes first. The horizontal-rule attributes are
		/// then read from the Office namespace, each falling back to its given default when
		/// missing. hralign is mapped through the exporter's table, so import and export use one
		/// mapping.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			helper.ProcessAttributes(Importer, reader);
			VmlShape.IsHr = Importer.GetOnOffValue(reader, "hr", Importer.OfficeNamespace, false);
			VmlShape.HrPct = Importer.GetIntegerValue(reader, "hrpct", Importer.OfficeNamespace, 1000);
			VmlShape.HrAlign = Importer.GetEnumValue(reader, "hralign", Importer.OfficeNamespace, CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLBaseExporter.hrAlignTable.Value, System.Drawing.StringAlignment.Near);
			VmlShape.HrNoShade = Importer.GetOnOffValue(reader, "hrnoshade", Importer.OfficeNamespace, false);
			VmlShape.HrStd = Importer.GetOnOffValue(reader, "hrstd", Importer.OfficeNamespace, false);
		}
		/// <summary>
		/// Runs after all child elements have been read, so ImageData, Path and the style
		/// properties are complete here. A watermark never takes the inline-picture path; a shape
		/// counts as one when the shape is flagged or the current structured document tag's part is
		/// a watermark. A non-watermark picture may also set the container's inline picture data,
		/// but PreprocessShapePicture runs for it either way.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			vmlContainerDestinationBase.PreprocessVmlShape(vmlShape);
			StructuredDocumentTag currentStructuredDocTag = Importer.CurrentStructuredDocTag;
			bool isTagWatermark = currentStructuredDocTag != null && currentStructuredDocTag.Properties.DocumentPart.IsWatermark;
			if (VmlShape.IsWatermark || isTagWatermark)
				PreprocessAsWatermark();
			else if (IsPicture()) {
				if (ShouldPreprocessAsInlinePicture())
					PreprocessInlinePicture();
				PreprocessShapePicture();
			}
			else
				PreprocessShape();
		}
		void PreprocessAsWatermark() {
			if (IsPicture())
				PreprocessShapePicture();
			else
				PreprocessShape();
		}
		/// <summary>
		/// Checks run in order. A horizontal rule never takes the inline path. Otherwise the
		/// compatibility flag makes the picture inline without the remaining checks. Without the
		/// flag, the shape must be inline and have no rotation, flip or cropping.
		/// </summary>
		bool ShouldPreprocessAsInlinePicture() {
			if (VmlShape.IsHr)
				return false;
			if (RichEditControlCompatibility.LoadInlineShapePictureAsDocumentImage)
				return true;
			if (!IsInlineShape(vmlShape))
				return false;
			if (!string.IsNullOrEmpty(vmlShape.ShapeStyleProperties.GetProperty("rotation")))
				return false;
			if (!string.IsNullOrEmpty(vmlShape.ShapeStyleProperties.GetProperty("flip")))
				return false;
			if (HasCropping())
				return false;
			return true;
		}
		/// <summary>
		/// With no ImageData, each null-conditional yields null, IsNullOrEmpty is true, and the
		/// method returns false. A single non-empty crop edge is enough to return true.
		/// </summary>
		bool HasCropping() {
			if (!string.IsNullOrEmpty(vmlShape.ImageData?.CropTop))
				return true;
			if (!string.IsNullOrEmpty(vmlShape.ImageData?.CropLeft))
				return true;
			if (!string.IsNullOrEmpty(vmlShape.ImageData?.CropBottom))
				return true;
			if (!string.IsNullOrEmpty(vmlShape.ImageData?.CropRight))
				return true;
			return false;
		}
		/// <summary>
		/// A shape counts as a picture when its image data has a loaded image or a non-empty source
		/// reference. Image data with neither counts as a plain shape.
		/// </summary>
		bool IsPicture() {
			if (vmlShape.ImageData == null)
				return false;
			if (vmlShape.ImageData.Image != null)
				return true;
			if (!string.IsNullOrEmpty(vmlShape.ImageData.Src))
				return true;
			return false;
		}
		/// <summary>
		/// Only copies the image data, size and fill color onto the container;
		/// PreprocessShapePicture still creates the drawing object afterwards.
		/// </summary>
		void PreprocessInlinePicture() {
			VMLStyleImportHelper shapeVMLStyleImportHelper = new VMLStyleImportHelper();
			vmlContainerDestinationBase.ImageData = vmlShape.ImageData;
			vmlContainerDestinationBase.InlinePictureSize = shapeVMLStyleImportHelper.GetInlinePictureSize(vmlShape.ShapeStyleProperties, DocumentModel);
			vmlContainerDestinationBase.InlinePictureFillColor = shapeVMLStyleImportHelper.GetFillColor(vmlShape);
		}
		/// <summary>
		/// A custom geometry that IsInvalidCustomGeometry rejects gets its Spt replaced before the
		/// picture shape is built. Common properties are then applied, and the container finishes
		/// the shape.
		/// </summary>
		void PreprocessShapePicture() {
			if (IsPicture() && IsInvalidCustomGeometry())
				vmlShape.Spt = 75;
			PreprocessShapeCommonProperties();
			IDrawingObject shape = helper.CreatePictureShape(Importer);
			vmlContainerDestinationBase.FinishShape(vmlShape, shape);
		}
		/// <summary>
		/// Returns true only for a custom-geometry Spt whose path is empty or exactly the fixed
		/// literal below; any other non-empty path keeps the geometry.
		/// </summary>
		bool IsInvalidCustomGeometry() {
			if (!BinaryDrawingObjectImportHelper.IsCustomGeometry((int)vmlShape.Spt))
				return false;
			if (vmlShape.Path != "m,l,21600r21600,l21600,xe" && !string.IsNullOrEmpty(vmlShape.Path))
				return false;
			return true;
		}
		/// <summary>
		/// Same sequence as the picture case, but the helper builds a generic shape from this
		/// destination's ShapePreset.
		/// </summary>
		void PreprocessShape() {
			PreprocessShapeCommonProperties();
			IDrawingObject shape = helper.CreateShapeBase(Importer, ShapePreset);
			vmlContainerDestinationBase.FinishShape(vmlShape, shape);
		}
		/// <summary>
		/// Style values go to the shared container properties and the text body properties before
		/// the wrap settings and wrap polygon are copied to the container. Horizontal-rule styling
		/// is applied last, over the regular style values.
		/// </summary>
		void PreprocessShapeCommonProperties() {
			VMLStyleImportHelper shapeVMLStyleImportHelper = CreateShapeVMLStyleImportHelper();
			shapeVMLStyleImportHelper.ApplyStyleContainerProperties(vmlShape.ShapeStyleProperties, ContainerProperties);
			shapeVMLStyleImportHelper.ApplyStyleBodyProperties(vmlShape.ShapeStyleProperties, BodyProperties);
			vmlContainerDestinationBase.IsInline = IsInlineShape(vmlShape);
			vmlContainerDestinationBase.TextWrapSide = TextWrapSide;
			vmlContainerDestinationBase.TextWrapType = TextWrapType;
			vmlContainerDestinationBase.WrapPolygon = helper.WrapPolygon;
			shapeVMLStyleImportHelper.ApplyHrStyleContainerProperties(vmlShape, ContainerProperties);
		}
		protected virtual VMLStyleImportHelper CreateShapeVMLStyleImportHelper() {
			return new VMLStyleImportHelper();
		}
		/// <summary>
		/// These are defaults that attributes and the stroke element may overwrite: a stroke weight
		/// of 0.75 pt converted to model units and rounded to an integer, and a black stroke color.
		/// </summary>
		WordVMLShape CreateVmlShape(DocumentModel documentModel) {
			WordVMLShape shape = CreateVMLShapeCore(documentModel);
			shape.StrokeWeight = (int)Math.Round(Importer.DocumentModel.UnitConverter.PointsToModelUnitsF(0.75f));
			shape.StrokeColor = CYMENEX.Utils.DXColor.Black;
			return shape;
		}
		/// <summary>
		/// Fill, shadow, stroke, path and lock reuse an existing object when one is present, so
		/// repeated elements update that one object. Formulas, image data and text box always start
		/// from a new object.
		/// </summary>
		static Destination OnFill(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			if (shapeType.Fill == null)
				shapeType.Fill = new VmlShapeFillProperties(importer.DocumentModel);
			return new VmlShapeFillPropertiesDestination(importer, shapeType.Fill);
		}
		static Destination OnShadow(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			if (shapeType.ShadowEffect == null)
				shapeType.ShadowEffect = new VmlShadowEffect(importer.DocumentModel);
			return new VmlShadowEffectDestination(importer, shapeType.ShadowEffect);
		}
		static Destination OnStroke(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			if (shapeType.Stroke == null)
				shapeType.Stroke = new VmlLineStrokeSettings(importer.DocumentModel);
			return new VmlLineStrokeSettingsDestination(importer, shapeType.Stroke);
		}
		static Destination OnPath(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			if (shapeType.ShapePath == null)
				shapeType.ShapePath = new VmlShapePath();
			return new VmlShapePathDestination(importer, shapeType.ShapePath);
		}
		/// <summary>
		/// Each formulas element replaces the collection, so a later formulas element discards the
		/// formulas read before it.
		/// </summary>
		static Destination OnFormulas(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			shapeType.Formulas = new VmlSingleFormulasCollection();
			return new VmlShapeFormulasDestination(importer, shapeType.Formulas);
		}
		/// <summary>
		/// The new text box is stored on the helper through the ShapeTextBox setter. The text box
		/// destination gets the body properties and the shape's style properties so that its
		/// attributes update them.
		/// </summary>
		static Destination OnTextBox(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			VMLShapeDestination destination = GetThis(importer);
			destination.ShapeTextBox = new ShapeTextBox(importer.DocumentModel);
			return new VMLTextBoxDestination(importer, destination.BodyProperties, destination.VmlShape.ShapeStyleProperties, destination.ShapeTextBox);
		}
		/// <summary>
		/// No object is created here; the text path destination writes straight into the shape's
		/// style properties and Text.
		/// </summary>
		static Destination OnTextPath(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			WordVMLShape vmlShape = GetThis(importer).VmlShape;
			return new VmlTextPathDestination(importer, vmlShape);
		}
		static Destination OnShapeProtections(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shapeType = GetThis(importer).VmlShape;
			if (shapeType.ShapeProtections == null)
				shapeType.ShapeProtections = new VmlShapeProtections();
			return new VmlShapeProtectionsDestination(importer, shapeType.ShapeProtections);
		}
		static Destination OnImageData(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			OfficeVmlShape shape = GetThis(importer).VmlShape;
			shape.ImageData = new VmlShapeImageData(importer.DocumentModel);
			return new VmlShapeImageDataDestination(importer, shape.ImageData);
		}
		/// <summary>
		/// Only sets the lock flag on the shared container properties; any content of the element
		/// goes to an EmptyDestination.
		/// </summary>
		static Destination OnAnchorLock(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			GetThis(importer).ContainerProperties.Locked = true;
			return new EmptyDestination(importer);
		}
		#endregion
	}
	#endregion
	#region VMLRectDestination
	/// <summary>
	/// The rect, round rect, oval, arc and curve destinations share all import logic. They change
	/// only the preset passed to the helper and to CreateShapeBase.
	/// </summary>
	public class VMLRectDestination : VMLShapeDestination {
		public VMLRectDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase) {
		}
		protected override ShapePreset ShapePreset { get { return ShapePreset.Rectangle; } }
	}
	#endregion
	#region VMLRoundRectDestination
	public class VMLRoundRectDestination : VMLShapeDestination {
		public VMLRoundRectDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase) {
		}
		protected override ShapePreset ShapePreset { get { return ShapePreset.RoundedRectangle; } }
	}
	#endregion
	#region VMLOvalDestination
	public class VMLOvalDestination : VMLShapeDestination {
		public VMLOvalDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase) {
		}
		protected override ShapePreset ShapePreset { get { return ShapePreset.Ellipse; } }
	}
	#endregion
	#region VMLArcDestination
	public class VMLArcDestination : VMLShapeDestination {
		public VMLArcDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase) {
		}
		protected override ShapePreset ShapePreset { get { return ShapePreset.ArcArrow; } }
	}
	#endregion
	#region VMLCurveDestination
	public class VMLCurveDestination : VMLShapeDestination {
		public VMLCurveDestination(WordProcessingMLBaseImporter importer, VMLContainerDestinationBase vmlContainerDestinationBase)
			: base(importer, vmlContainerDestinationBase) {
		}
		/// <summary>
		/// Reports None, the same value as the base class.
		/// </summary>
		protected override ShapePreset ShapePreset { get { return ShapePreset.None; } }
	}
	#endregion
	#region VMLTextBoxDestination
	/// <summary>
	/// Reads a VML text box element. Its style and inset attributes update the owning shape, and
	/// its txbxContent child is imported while the text box's own piece table is current.
	/// </summary>
	public class VMLTextBoxDestination : ElementDestination {
		#region Fields
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly DrawingTextBodyProperties bodyProperties;
		readonly VmlShapeStyleProperties shapeStyleProperties;
		readonly ShapeTextBox shapeTextBox;
		#endregion
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("txbxContent", new ElementHandler(OnTextBoxContent));
			return table;
		}
		/// <summary>
		/// Pushing the text box piece table here makes it the importer's current piece table for
		/// the content that follows. ProcessElementClose pops it again.
		/// </summary>
		public VMLTextBoxDestination(WordProcessingMLBaseImporter importer, DrawingTextBodyProperties bodyProperties, VmlShapeStyleProperties shapeStyleProperties, ShapeTextBox shapeTextBox)
			: base(importer) {
			this.bodyProperties = bodyProperties;
			this.shapeStyleProperties = shapeStyleProperties;
			this.shapeTextBox = shapeTextBox;
			Importer.PushCurrentPieceTable(shapeTextBox.Content.PieceTable);
		}
		#region Properties
		protected DrawingTextBodyProperties BodyProperties { get { return bodyProperties; } }
		protected ShapeTextBox ShapeTextBox { get { return shapeTextBox; } }
		#endregion
		#region Events
		/// <summary>
		/// Without an inset attribute, the existing body inset is left as it is. A negative margin
		/// is replaced by its default, and so is an unparsable one, which GetFloatValue reports as
		/// int.MinValue. The defaults are 30 document units for left and right and 15 for top and
		/// bottom.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			VmlDrawingImportHelper.PrepareShapeStyleProperties(shapeStyleProperties, Importer.ReadAttribute(reader, "style"));
			string insetString = reader.GetAttribute("inset");
			if (string.IsNullOrEmpty(insetString))
				return;
			DrawingTextInset inset = bodyProperties.Inset;
			int[] margins = GetMargins(insetString);
			inset.Left = GetValidMarginValue(margins[0], UnitConverter.DocumentsToModelUnits(30));
			inset.Top = GetValidMarginValue(margins[1], UnitConverter.DocumentsToModelUnits(15));
			inset.Right = GetValidMarginValue(margins[2], UnitConverter.DocumentsToModelUnits(30));
			inset.Bottom = GetValidMarginValue(margins[3], UnitConverter.DocumentsToModelUnits(15));
		}
		/// <summary>
		/// The fix-ups and the bookmark, permission and move-revision insertions run while the text
		/// box piece table is still current, so they act on the text box content. The pop comes
		/// last to restore the outer piece table.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			Importer.PieceTable.CheckIntegrity();
			Importer.PieceTable.FixLastParagraph();
			Importer.InsertBookmarks();
			Importer.InsertRangePermissions();
			Importer.InsertMoveFromRevisionBookmarks();
			Importer.InsertMoveToRevisionBookmarks();
			Importer.PieceTable.FixTables();
			Importer.PieceTable.CalculateRunsWithSurrogateHyperlinkStyle();
			Importer.PopCurrentPieceTable();
		}
		/// <summary>
		/// Entries beyond the fourth are ignored. Missing trailing entries get
		/// DocumentsToModelUnits(30) at indexes 0 and 1 and DocumentsToModelUnits(15) at indexes 2
		/// and 3. For example, "5pt" yields the parsed left value, 30 units at index 1, and 15
		/// units at indexes 2 and 3.
		/// </summary>
		int[] GetMargins(string strMargins) {
			int[] margins = new int[4];
			string[] strVal = strMargins.Split(',');
			int count = Math.Min(strVal.Length, margins.Length);
			for (int i = 0; i < count; i++)
				margins[i] = GetFloatValue(strVal[i]);
			if (strVal.Length < 4) {
				for (int i = strVal.Length; i < margins.Length; i++)
					margins[i] = UnitConverter.DocumentsToModelUnits(15 + (i < 2 ? 15 : 0));
			}
			return margins;
		}
		int GetValidMarginValue(int value, int defaultValue) {
			if (value < 0)
				return defaultValue;
			else
				return value;
		}
		/// <summary>
		/// An invalid number yields int.MinValue, which GetValidMarginValue turns into the default.
		/// A valid number is converted from its unit to model units, and the cast truncates it
		/// toward zero.
		/// </summary>
		int GetFloatValue(string number) {
			Office.Utils.ValueInfo result = Office.Utils.StringValueParser.TryParse(number);
			if (!result.IsValidNumber)
				return int.MinValue;
			UnitsConverter uc = new UnitsConverter(UnitConverter);
			return (int)uc.ValueUnitToModelUnitsF(result, false);
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnTextBoxContent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TextBoxContentDestination(importer);
		}
	}
	#endregion
	#region VMLWrapDestination
	/// <summary>
	/// Reads a wrap element and writes the wrap type, wrap side and anchor position types to the
	/// drawing object destination it was given. A shape destination forwards these to its
	/// container.
	/// </summary>
	public class VMLWrapDestination : LeafElementDestination {
		readonly VMLDrawingObjectDestinationBase vmlShapeDestination;
		public VMLWrapDestination(WordProcessingMLBaseImporter importer, VMLDrawingObjectDestinationBase vmlShapeDestination)
			: base(importer) {
			this.vmlShapeDestination = vmlShapeDestination;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			ImportTextWrapType(reader);
			ImportTextWrapSide(reader);
			ImportAnchorX(reader);
			ImportAnchorY(reader);
		}
		/// <summary>
		/// Compares the type attribute with each WordML value in the exporter's table; if nothing
		/// matches, TextWrapType keeps its current value.
		/// </summary>
		void ImportTextWrapType(XmlReader reader) {
			string textWrapType = reader.GetAttribute("type");
			Dictionary<DrawingObjectTextWrapType, CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLValue> table = CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLBaseExporter.drawingObjectTextWrapTypeTable.Value;
			foreach (DrawingObjectTextWrapType wrapType in table.Keys) {
				if (textWrapType == table[wrapType].WordMLValue)
					vmlShapeDestination.TextWrapType = wrapType;
			}
		}
		void ImportTextWrapSide(XmlReader reader) {
			string side = reader.GetAttribute("side");
			Dictionary<DrawingObjectTextWrapSide, CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLValue> table = CYMENEX.IxriVik.Export.OpenXml.WordProcessingMLBaseExporter.drawingObjectTextWrapSideTable.Value;
			foreach (DrawingObjectTextWrapSide wrapSide in table.Keys) {
				if (side == table[wrapSide].WordMLValue)
					vmlShapeDestination.TextWrapSide = wrapSide;
			}
		}
		/// <summary>
		/// Matching is case-insensitive because of ToUpper. A missing or unknown value gives Page,
		/// TEXT maps to Column and CHAR maps to Character.
		/// </summary>
		void ImportAnchorX(XmlReader reader) {
			string anchorX = reader.GetAttribute("anchorx");
			if (string.IsNullOrEmpty(anchorX))
				vmlShapeDestination.ContainerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Page;
			else {
				DrawingObjectHorizontalPositionType horizontalPositionType;
				switch (anchorX.ToUpper()) {
					case "MARGIN":
						horizontalPositionType = DrawingObjectHorizontalPositionType.Margin;
						break;
					case "PAGE":
						horizontalPositionType = DrawingObjectHorizontalPositionType.Page;
						break;
					case "TEXT":
						horizontalPositionType = DrawingObjectHorizontalPositionType.Column;
						break;
					case "CHAR":
						horizontalPositionType = DrawingObjectHorizontalPositionType.Character;
						break;
					default:
						horizontalPositionType = DrawingObjectHorizontalPositionType.Page;
						break;
				}
				vmlShapeDestination.ContainerProperties.HorizontalPositionType = horizontalPositionType;
			}
		}
		/// <summary>
		/// Same pattern for the vertical anchor: a missing or unknown value gives Page, TEXT maps
		/// to Paragraph and LINE maps to Line.
		/// </summary>
		void ImportAnchorY(XmlReader reader) {
			string anchorY = reader.GetAttribute("anchory");
			if (string.IsNullOrEmpty(anchorY))
				vmlShapeDestination.ContainerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Page;
			else {
				DrawingObjectVerticalPositionType verticalPositionType;
				switch (anchorY.ToUpper()) {
					case "MARGIN":
						verticalPositionType = DrawingObjectVerticalPositionType.Margin;
						break;
					case "PAGE":
						verticalPositionType = DrawingObjectVerticalPositionType.Page;
						break;
					case "TEXT":
						verticalPositionType = DrawingObjectVerticalPositionType.Paragraph;
						break;
					case "LINE":
						verticalPositionType = DrawingObjectVerticalPositionType.Line;
						break;
					default:
						verticalPositionType = DrawingObjectVerticalPositionType.Page;
						break;
				}
				vmlShapeDestination.ContainerProperties.VerticalPositionType = verticalPositionType;
			}
		}
	}
	#endregion
	#region VmlTextPathDestination
	/// <summary>
	/// Merges the textpath element's style into the shape's style properties and stores its string
	/// attribute as the shape's text, which is null when the attribute is absent.
	/// </summary>
	public class VmlTextPathDestination : LeafElementDestination {
		public VmlTextPathDestination(WordProcessingMLBaseImporter importer, WordVMLShape vmlShape)
			: base(importer) {
			VmlShape = vmlShape;
		}
		WordVMLShape VmlShape { get; }
		public override void ProcessElementOpen(XmlReader reader) {
			string styleValue = reader.GetAttribute("style");
			VmlDrawingImportHelper.PrepareShapeStyleProperties(VmlShape.ShapeStyleProperties, styleValue);
			VmlShape.Text = reader.GetAttribute("string");
		}
	}
	#endregion
	#region OpenXmlDocumentPropertiesOnlyImporter
	/// <summary>
	/// Uses OpenXmlImporter with an empty ImportMainDocument override, so the main document stream
	/// passed to it is never read.
	/// </summary>
	public class OpenXmlDocumentPropertiesOnlyImporter : OpenXmlImporter {
		public OpenXmlDocumentPropertiesOnlyImporter(DocumentModel documentModel, OpenXmlDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected override void ImportMainDocument(System.Xml.XmlReader reader, System.IO.Stream baseStream, string contentFileName) {
		}
	}
	#endregion
}
