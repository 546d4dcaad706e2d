/*
 * Reads the attributes of a VML shape element into a WordVMLShape and into the shared container
 * and non-visual properties, then builds a document-model drawing object from that state: a shape,
 * connector, watermark, picture, group or canvas. ProcessAttributes has to run before any Create
 * method, because every builder reads the style, coordinate space, fill, stroke and adjust values
 * it stores. The shape, connector, watermark and picture paths all go through one common setup,
 * which applies style, geometry, fill, outline, shadow and black-and-white mode to ShapeProperties
 * and names the object after the VML id. Groups take a separate path that maps the coordinate
 * space to a child transform.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.OpenXml;
using CYMENEX.Office.OpenXml.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Export.Binary;
#region CYMENEX.IxriVik.Import.OpenXml
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region VMLAttributeImportHelper
	/// <summary>
	/// Holds one VML shape's import state, so use one instance per shape element. Everything it
	/// builds also writes into the containerProperties and nonVisualDrawingProperties handed to the
	/// constructor.
	/// </summary>
	public class VMLAttributeImportHelper {
		public const float DefaultStrokeWeight = 0.75f;
		readonly WordVMLShape vmlShape;
		readonly NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		readonly DrawingObjectContainerProperties containerProperties;
		readonly VmlShapeTypeTable shapeTypeTable;
		readonly DrawingTextBodyProperties bodyProperties;
		readonly PieceTable pieceTable;
		/// <summary>
		/// Set by the caller before CreateShapeBase; only BuildModelShape reads it, and a null
		/// value leaves the shape without a text box.
		/// </summary>
		ShapeTextBox shapeTextBox;
		/// <summary>
		/// When not None, SetupShapePreset uses this in place of the preset mapped from Spt.
		/// </summary>
		readonly ShapePreset predefinedPreset;
		/// <summary>
		/// Stays null unless ProcessAttributes meets a non-empty wrapcoords attribute.
		/// </summary>
		WrapPolygon wrapPolygon;
		/// <summary>
		/// Delegates with ShapePreset.None, so the shape type always comes from the Spt value.
		/// </summary>
		public VMLAttributeImportHelper(WordVMLShape vmlShape, DrawingObjectContainerProperties containerProperties, NonVisualDrawingObjectProperties nonVisualDrawingProperties, VmlShapeTypeTable shapeTypeTable)
			: this(vmlShape, containerProperties, nonVisualDrawingProperties, shapeTypeTable, ShapePreset.None) {
		}
		public VMLAttributeImportHelper(WordVMLShape vmlShape, DrawingObjectContainerProperties containerProperties, NonVisualDrawingObjectProperties nonVisualDrawingProperties, VmlShapeTypeTable shapeTypeTable, ShapePreset predefinedPreset) {
			this.pieceTable = containerProperties.PieceTable;
			this.vmlShape = vmlShape;
			this.nonVisualDrawingProperties = nonVisualDrawingProperties;
			this.containerProperties = containerProperties;
			this.shapeTypeTable = shapeTypeTable;
			// Starts empty; callers can fill it through BodyProperties before building, and
			// SetupShapeCommonProperties copies it into each shape-based object.
			this.bodyProperties = new DrawingTextBodyProperties(this.pieceTable.DocumentModel);
			this.predefinedPreset = predefinedPreset;
		}
		public DrawingTextBodyProperties BodyProperties { get { return bodyProperties; } }
		public ShapeTextBox ShapeTextBox { get { return shapeTextBox; } set { shapeTextBox = value; } }
		public WrapPolygon WrapPolygon { get { return wrapPolygon; } }
		protected WordVMLShape VmlShape { get { return vmlShape; } }
		protected PieceTable PieceTable { get { return pieceTable; } }
		#region GetSize
		/// <summary>
		/// Converts the "width" and "height" entries of the parsed style into model units. Fill,
		/// adjust values and named formula values all depend on this size, so an override changes
		/// all of them.
		/// </summary>
		public virtual System.Drawing.SizeF GetSize() {
			DocumentModelUnitConverter converter = pieceTable.DocumentModel.UnitConverter;
			float width = VmlDrawingImportHelper.GetModelUnitValue(vmlShape.ShapeStyleProperties.GetProperty("width"), converter);
			float height = VmlDrawingImportHelper.GetModelUnitValue(vmlShape.ShapeStyleProperties.GetProperty("height"), converter);
			return new System.Drawing.SizeF(width, height);
		}
		#endregion
		#region GetOffset
		/// <summary>
		/// Converts the style's "left" and "top" entries into model units; SetupCommonProperies
		/// passes the result to the style helper.
		/// </summary>
		public virtual System.Drawing.PointF GetOffset() {
			DocumentModelUnitConverter converter = pieceTable.DocumentModel.UnitConverter;
			float left = VmlDrawingImportHelper.GetModelUnitValue(vmlShape.ShapeStyleProperties.GetProperty("left"), converter);
			float top = VmlDrawingImportHelper.GetModelUnitValue(vmlShape.ShapeStyleProperties.GetProperty("top"), converter);
			return new PointF(left, top);
		}
		#endregion
		#region ProcessAttributes
		/// <summary>
		/// The referenced shape type is copied into vmlShape first. Later attributes such as path,
		/// filled, stroked, fillcolor, strokecolor and strokeweight then keep the copied value when
		/// they are absent, because they are applied only when present or get the current value as
		/// their fallback.
		/// </summary>
		public virtual void ProcessAttributes(WordProcessingMLBaseImporter importer, XmlReader reader) {
			vmlShape.Id = importer.ReadAttribute(reader, "id");
			vmlShape.SpId = importer.ReadAttribute(reader, "spid", "urn:schemas-microsoft-com:office:office");
			// The type attribute names a shape type by id with a leading '#', so "#t1" becomes
			// "t1" before the lookup.
			string shapeType = importer.ReadAttribute(reader, "type");
			if (!String.IsNullOrEmpty(shapeType))
				shapeType = shapeType.TrimStart('#');
			// Checked again because trimming can leave nothing, for example "#" becomes "".
			if (!String.IsNullOrEmpty(shapeType))
					LookUpVmlShapeType(shapeType);
			string path = importer.ReadAttribute(reader, "path");
			if (!string.IsNullOrEmpty(path))
				vmlShape.Path = path;
			VmlDrawingImportHelper.PrepareAdjustValues(VmlShape.AdjustValues, importer.ReadAttribute(reader, "adj"));
			VmlDrawingImportHelper.PrepareCoordSize(importer.ReadAttribute(reader, "coordsize"), VmlShape.CoordSize);
			VmlDrawingImportHelper.PrepareCoordOrigin(importer.ReadAttribute(reader, "coordorigin"), VmlShape.CoordOrigin);
			VmlDrawingImportHelper.PrepareShapeStyleProperties(vmlShape.ShapeStyleProperties, importer.ReadAttribute(reader, "style"));
			bool? filled = importer.GetOnOffNullValue(reader, "filled");
			if (filled.HasValue ) 
				vmlShape.Filled = filled;
			vmlShape.FillColor = VmlDrawingImportHelper.GetVmlSTColorValue(reader, "fillcolor", vmlShape.FillColor);
			// Unlike the neighbouring attributes, an absent insetmode falls back to Custom rather
			// than to the value copied from the shape type.
			vmlShape.InsetMode = importer.GetWpEnumValue(reader, "insetmode", OpenXmlExporterBase.VmlInsetModeTable, VmlInsetMode.Custom, "urn:schemas-microsoft-com:office:office");
			vmlShape.AltText = importer.ReadAttribute(reader, "alt");
			vmlShape.StrokeColor = VmlDrawingImportHelper.GetVmlSTColorValue(reader, "strokecolor", vmlShape.StrokeColor);
			vmlShape.StrokeWeight = VmlLineStrokeSettingsDestination.ConvertStrokeWeight(importer.ReadAttribute(reader, "strokeweight"), importer.DocumentModel.UnitConverter, vmlShape.StrokeWeight);
			// The filled variable is reused for the stroked attribute. Only a present value
			// overwrites Stroked, so GetStrokedCore can still report "unset" later.
			filled = importer.GetOnOffNullValue(reader, "stroked");
			if (filled.HasValue )
				vmlShape.Stroked = filled;
			vmlShape.BlackAndWhiteMode = importer.GetWpEnumValue<VmlBlackAndWhiteMode>(reader, "bwmode", OpenXmlExporterBase.VmlBlackAndWhiteModeTable, vmlShape.BlackAndWhiteMode, "urn:schemas-microsoft-com:office:office");
			ProcessHyperlink(importer, reader);
			string wrapcoords = importer.ReadAttribute(reader, "wrapcoords");
			if(!string.IsNullOrEmpty(wrapcoords))
				PrepareWrapcoords(importer, wrapcoords);
			// Both allowincell and allowoverlap are read directly in the office namespace. When
			// absent or empty they default to true; when present, an unparsable value becomes
			// false.
			string allowInCell = reader.GetAttribute("allowincell", "urn:schemas-microsoft-com:office:office");
			if (!string.IsNullOrEmpty(allowInCell))
				containerProperties.LayoutInTableCell = importer.GetOnOffValue(allowInCell, false);
			else
				containerProperties.LayoutInTableCell = true;
			string allowOverlap = reader.GetAttribute("allowoverlap", "urn:schemas-microsoft-com:office:office");
			if (!string.IsNullOrEmpty(allowOverlap))
				containerProperties.AllowOverlap = importer.GetOnOffValue(allowOverlap, false);
			else
				containerProperties.AllowOverlap = true;
			// Only a non-empty alt attribute replaces the description taken from the caller's
			// non-visual properties.
			if (!string.IsNullOrEmpty(vmlShape.AltText))
				nonVisualDrawingProperties.Description = vmlShape.AltText;
		}
		#endregion
		#region CreateShapeBase
		/// <summary>
		/// The watermark test comes first: the shape flag or an enclosing structured document tag
		/// in a watermark part decides it. With no preset given, the binary mapping of Spt picks
		/// the preset, and a connector preset yields a ModelConnector. This preset only chooses the
		/// class; SetupShapePreset sets ShapeType on its own.
		/// </summary>
		public IDrawingObject CreateShapeBase(WordProcessingMLBaseImporter importer, ShapePreset preset) {
			StructuredDocumentTag currentSdt = importer.CurrentStructuredDocTag;
			bool isWatermarkStructuredDocTag = currentSdt != null && currentSdt.Properties.DocumentPart.IsWatermark;
			if (vmlShape.IsWatermark || isWatermarkStructuredDocTag)
				return BuildWatermark(importer);
			if (preset == ShapePreset.None)
				preset = BinaryDrawingImportHelper.GetShapeType((int)vmlShape.Spt, ShapePreset.None);
			return BinaryDrawingExportHelper.IsConnector(preset) ? BuildModelConnector(importer) : BuildModelShape(importer);
		}
		#endregion
		#region CreatePictureShape
		/// <summary>
		/// Requires vmlShape.ImageData to be non-null, since the blip fill and the brightness and
		/// contrast setup both dereference it.
		/// </summary>
		public IDrawingObject CreatePictureShape(WordProcessingMLBaseImporter importer) {
			ModelPicture result = new ModelPicture(importer.PieceTable);
			SetupPictureProperties(result);
			return result;
		}
		#endregion
		#region CreateContainerShape
		/// <summary>
		/// Only the topmost container can become a canvas; nested containers always become groups.
		/// A canvas gets only the style's container properties applied, with no shape setup.
		/// </summary>
		public IDrawingObject CreateContainerShape(WordProcessingMLBaseImporter importer, XmlReader reader, bool isInTopmostContainer) {
			if (!isInTopmostContainer)
				return CreateGroup(importer);
			VmlGroupEditAs editAs = importer.GetWpEnumValue(reader, "editas", OpenXmlExporterBase.VmlGroupEditAsTable, VmlGroupEditAs.Group);
			if (editAs == VmlGroupEditAs.Canvas) {
				VMLStyleImportHelper styleHelper = new VMLStyleImportHelper();
				styleHelper.ApplyStyleContainerProperties(vmlShape.ShapeStyleProperties, containerProperties);
				return new ModelCanvas(importer.PieceTable);
			}
			return CreateGroup(importer);
		}
		#endregion
		/// <summary>
		/// The watermark uses plain-text warp. Its single WordArt adjust value comes from the first
		/// VML adj entry, or 50000 when that entry is null; the leading zero in 050000 is decimal
		/// in C#. The style is applied to the text properties last.
		/// </summary>
		public IDrawingObject BuildWatermark(WordProcessingMLBaseImporter importer) {
			ModelWatermark watermar = new ModelWatermark(importer.PieceTable);
			SetupShapeProperties(watermar, watermar.DrawingLocks);
			watermar.TextProperties.Text = VmlShape.Text;
			watermar.BodyProperties.PresetTextWarp = DrawingPresetTextWarp.TextPlainText;
			List<long> adjustValues = new List<long>() { VmlShape.AdjustValues[0] ?? 050000 };
			BinaryDrawingImportHelper.SetupWordArtAdjustValues(watermar.BodyProperties.PresetAdjustValues, adjustValues);
			VMLStyleImportHelper importHelper = new VMLStyleImportHelper();
			importHelper.ApplyWatermarkProperties(VmlShape.ShapeStyleProperties, watermar.TextProperties);
			return watermar;
		}
		#region SetupCustomGeometry
		/// <summary>
		/// Goes through the VmlShapeType view to get the path. An empty path leaves the shape
		/// properties without custom geometry. The named values give the VML formulas their
		/// coordinate and size context.
		/// </summary>
		protected virtual void SetupCustomGeometry(ShapeProperties shapeProperties) {
			string vmlPath = ((VmlShapeType)vmlShape).GetPath();
			if (String.IsNullOrEmpty(vmlPath))
				return;
			VmlDrawingImportHelper.SetupCustomGeometry(shapeProperties, pieceTable.DocumentModel, vmlPath, vmlShape.Formulas, CreateNamedValues());
		}
		#endregion
		#region CreateGroup
		/// <summary>
		/// Groups skip the common shape setup; SetupGroupShapeProperties maps the VML coordinate
		/// space instead.
		/// </summary>
		ModelGroup CreateGroup(WordProcessingMLBaseImporter importer) {
			ModelGroup group = new ModelGroup(importer.PieceTable);
			SetupGroupShapeProperties(group);
			return group;
		}
		#endregion
		#region BuildModelShape		
		/// <summary>
		/// The text box is attached only when the caller supplied one, and the text rectangle check
		/// runs only in that case.
		/// </summary>
		IDrawingObject BuildModelShape(WordProcessingMLBaseImporter importer) {
			ModelShape model = new ModelShape(importer.PieceTable);
			SetupShapeProperties(model, model.DrawingShapeProperties.Locks);
			if (this.ShapeTextBox != null) {
				model.TextBox = this.ShapeTextBox;
				ValidateShapeTextRectangle(model);
			}
			return model;
		}	
		#region ValidateShapeTextRectangle
		/// <summary>
		/// For a custom-geometry shape (preset None) that has no text rectangle, sets the rectangle
		/// to the guide names t, l, b and r. Without this the text box would have no text area;
		/// preset shapes keep their own rectangle.
		/// </summary>
		void ValidateShapeTextRectangle(ModelShape shape) {
			ShapeProperties properties = shape.ShapeProperties;
			ModelShapeCustomGeometry geometry = properties.CustomGeometry;
			if (properties.ShapeType == ShapePreset.None && geometry != null && geometry.ShapeTextRectangle.IsEmpty()) {
				geometry.ShapeTextRectangle.Top = AdjustableCoordinate.FromString("t");
				geometry.ShapeTextRectangle.Left = AdjustableCoordinate.FromString("l");
				geometry.ShapeTextRectangle.Bottom = AdjustableCoordinate.FromString("b");
				geometry.ShapeTextRectangle.Right = AdjustableCoordinate.FromString("r");
			}
		}
		#endregion
		#endregion
		#region BuildModelConnector
		/// <summary>
		/// Connectors take their locks from the connector's non-visual properties, not the shape's.
		/// </summary>
		IDrawingObject BuildModelConnector(WordProcessingMLBaseImporter importer) {
			ModelConnector connector = new ModelConnector(importer.PieceTable);
			SetupShapeProperties(connector, connector.NonVisualConnectorProperties.Locks);
			return connector;
		}
		#endregion
		#region SetupShapeProperties
		void SetupShapeProperties(ModelShapeBase shapeBase, IDrawingLocks locks) {
			SetupShapeCommonProperties(shapeBase);
			SetupShapeProtections(locks);
		}
		/// <summary>
		/// Non-visual properties are copied first and then the name is set to the VML id, so the id
		/// wins. coordsize sets the child extents and coordorigin the child offset, each passed
		/// through EmuToModelUnitsF. For example, a coordsize of 21600,21600 gives child cx and cy
		/// of 21600 EMUs converted to model units.
		/// </summary>
		void SetupGroupShapeProperties(ModelGroup group) {
			group.NonVisualDrawingProperties.CopyFrom(nonVisualDrawingProperties);
			group.NonVisualDrawingProperties.Name = vmlShape.Id;
			VMLStyleImportHelper styleHelper = new VMLStyleImportHelper();
			styleHelper.ApplyStyleShapeProperties(vmlShape.ShapeStyleProperties, group.GroupShapeProperties);
			DocumentModelUnitConverter converter = group.GroupShapeProperties.DocumentModel.UnitConverter;
			group.GroupShapeProperties.ChildTransform2D.SetCxCore(converter.EmuToModelUnitsF(vmlShape.CoordSize.X));
			group.GroupShapeProperties.ChildTransform2D.SetCyCore(converter.EmuToModelUnitsF(vmlShape.CoordSize.Y));
			group.GroupShapeProperties.ChildTransform2D.SetOffsetXCore(converter.EmuToModelUnitsF(vmlShape.CoordOrigin.X));
			group.GroupShapeProperties.ChildTransform2D.SetOffsetYCore(converter.EmuToModelUnitsF(vmlShape.CoordOrigin.Y));
			styleHelper.ApplyStyleContainerProperties(vmlShape.ShapeStyleProperties, containerProperties);
			if (vmlShape.ShapeProtections != null)
				VmlDrawingImportHelper.SetupGroupShapeProtections(group.NonVisualGroupShapeProperties.Locks, vmlShape.ShapeProtections);
		}
		/// <summary>
		/// Order matters here. SetupShapePreset must run before SetupShapeGeometry, which chooses
		/// between adjust values and custom geometry by ShapeType. Fill, outline, shadow and
		/// black-and-white mode then write onto the shape properties that the style helper has set
		/// up.
		/// </summary>
		void SetupCommonProperies(ShapeProperties shapeProperties) {
			VMLStyleImportHelper styleHelper = new VMLStyleImportHelper();
			PointF offset = GetOffset();
			SizeF size = GetSize();
			styleHelper.ApplyStyleShapeProperties(vmlShape.ShapeStyleProperties, shapeProperties, offset, size);
			SetupShapePreset(shapeProperties);
			SetupShapeGeometry(shapeProperties);
			SetupFillProperties(shapeProperties);
			SetupOutlineProperties(shapeProperties);
			SetupShadowProperties(shapeProperties);
			SetupBlackAndWhiteMode(shapeProperties);
		}
		void SetupShapeCommonProperties(ModelShapeBase shapeBase) {
			SetupCommonProperies(shapeBase.ShapeProperties);
			SetupDrawingProperties(shapeBase.NonVisualDrawingProperties);
			shapeBase.BodyProperties.CopyFrom(bodyProperties);
		}
		/// <summary>
		/// The blip fill is built before the common setup. SetupFillProperties then sees an image
		/// with no explicit fill and sets the shape fill to None, leaving the picture's blip fill
		/// as its only fill.
		/// </summary>
		void SetupPictureProperties(ModelPicture picture) {
			SetupPictureBlipFill(picture, vmlShape.ImageData);
			SetupCommonProperies(picture.ShapeProperties);
			SetupShapeProtections(picture.PictureProperties.Locks);
			SetupDrawingProperties(picture.NonVisualDrawingProperties);
			SetupBrightnessAndContrast(picture.BlipFill.Blip.Effects);
		}
		void SetupDrawingProperties(NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties) {
			nonVisualDrawingObjectProperties.CopyFrom(nonVisualDrawingProperties);
			nonVisualDrawingObjectProperties.Name = vmlShape.Id;
		}
		void SetupPictureBlipFill(ModelPicture picture, VmlShapeImageData imageData) {
			// The crop values are passed in the order bottom, left, right, top, matching
			// RectangleOffset's constructor parameters.
			picture.BlipFill.CopyFrom(DrawingBlipFill.Create(picture.ShapeProperties.DocumentModel, vmlShape.ImageData.Image));
			picture.BlipFill.SourceRectangle = new RectangleOffset(
				VmlDrawingImportHelper.CalculateCropUnit(imageData.CropBottom),
				VmlDrawingImportHelper.CalculateCropUnit(imageData.CropLeft),
				VmlDrawingImportHelper.CalculateCropUnit(imageData.CropRight),
				VmlDrawingImportHelper.CalculateCropUnit(imageData.CropTop)
				);
		}
		void SetupShapePreset(ShapeProperties shapeProperties) {
			if (predefinedPreset != ShapePreset.None)
				shapeProperties.ShapeType = predefinedPreset;
			else
				shapeProperties.ShapeType = BinaryDrawingObjectImportHelper.GetActualShapeType((int)vmlShape.Spt);
		}
		void SetupShapeGeometry(ShapeProperties shapeProperties) {
			if (shapeProperties.ShapeType != ShapePreset.None)
				SetupAdjustValues(shapeProperties);
			else
				SetupCustomGeometry(shapeProperties);
		}
		/// <summary>
		/// An image with no explicit fill element gets no fill. Otherwise the shape is filled only
		/// when GetFilled returns true, and then an empty fill color falls back to white. A null
		/// result means no fill.
		/// </summary>
		void SetupFillProperties(ShapeProperties shapeProperties) {
			if (vmlShape.ImageData != null && vmlShape.ImageData.Image != null && vmlShape.Fill == null) {
				shapeProperties.Fill = DrawingFill.None;
				return;
			}
			bool? filled = vmlShape.GetFilled();
			if (filled.HasValue && filled.Value)
				VmlDrawingImportHelper.SetupDrawingFill(shapeProperties, vmlShape.Fill, vmlShape.FillColor.IsEmpty ? System.Drawing.Color.White : vmlShape.FillColor);
			else
				shapeProperties.Fill = DrawingFill.None;
		}
		void SetupOutlineProperties(ShapeProperties shapeProperties) {
			bool? strokedCore = vmlShape.GetStrokedCore();
			// An explicit stroked value decides the outline. When stroked is unset, every shape is
			// stroked except one whose Spt equals 75.
			bool isStroked = strokedCore.HasValue ? strokedCore.GetValueOrDefault() : (VmlShape.Spt != 75f);
			if (isStroked)
				VmlDrawingImportHelper.SetupOutlineProperties(shapeProperties, vmlShape.Stroke, vmlShape.StrokeColor, vmlShape.StrokeWeight);
			else
				shapeProperties.OutlineType = OutlineType.None;
		}
		/// <summary>
		/// Shadow properties are applied only when GetShadowed is true; otherwise the shape
		/// properties keep no shadow from here.
		/// </summary>
		void SetupShadowProperties(ShapeProperties shapeProperties) {
			if (!vmlShape.GetShadowed())
				return;
			VmlDrawingImportHelper.SetupShadowProperties(shapeProperties, vmlShape.ShadowEffect);
		}
		void SetupBlackAndWhiteMode(ShapeProperties shapeProperties) {
			VmlDrawingImportHelper.SetupBlackAndWhiteMode(shapeProperties, vmlShape.BlackAndWhiteMode);
		}
		void SetupBrightnessAndContrast(DrawingEffectCollection effects) {
			// Skipped when both values are missing or unparsable. If only one is present, the
			// missing one is converted from 0.
			int? blackLevelBinaryValue = GetLuminanceValue(vmlShape.ImageData.BlackLevel);
			int? gainBinaryValue = GetLuminanceValue(vmlShape.ImageData.Gain);
			if (!blackLevelBinaryValue.HasValue && !gainBinaryValue.HasValue)
				return;
			int brightness = DrawingEffectsImportHelper.BrightnessFromBinaryToModelUnits(blackLevelBinaryValue.GetValueOrDefault());
			int contrast = DrawingEffectsImportHelper.ContrastFromBinaryToModelUnits(gainBinaryValue.GetValueOrDefault());
			effects.Add(new LuminanceEffect(brightness, contrast));
		}
		/// <summary>
		/// Strips a single trailing 'f' before parsing, so "1200f" gives 1200. An empty or
		/// non-integer value gives null.
		/// </summary>
		int? GetLuminanceValue(string value) {
			if (String.IsNullOrEmpty(value))
				return null;
			if (value.EndsWith('f'))
				value = value.Substring(0, value.Length - 1); 
			int result;
			if (!int.TryParse(value, out result))
				return null;
			return result;
		}
		/// <summary>
		/// Protections are copied only when the VML shape has a protections element; otherwise the
		/// locks stay as they are.
		/// </summary>
		void SetupShapeProtections(IDrawingLocks locks) {
			if (vmlShape.ShapeProtections == null)
				return;
			VmlDrawingImportHelper.SetupShapeProtections(locks, vmlShape.ShapeProtections);
		}
		/// <summary>
		/// The size is converted to EMUs, rounding up, so the converter can scale the adjust values
		/// to the shape's extents. The same array that Convert receives is then passed to
		/// SetupShapeAdjustList.
		/// </summary>
		void SetupAdjustValues(ShapeProperties shapeProperties) {
			DocumentModelUnitConverter converter = pieceTable.DocumentModel.UnitConverter;
			SizeF size = GetSize();
			int cx = converter.CeilingModelUnitsToEmu(size.Width);
			int cy = converter.CeilingModelUnitsToEmu(size.Height);
			int?[] adjustValues = vmlShape.AdjustValues;
			AdjustValuesConverterFromBinaryFormat.Convert(cx, cy, shapeProperties.ShapeType, adjustValues);
			shapeProperties.SetupShapeAdjustList(adjustValues);
		}
		/// <summary>
		/// Collects the values that VML formulas can reference. These are the coordinate-space
		/// origin, size and center, the stroke width in pixels, the shape's EMU and pixel size,
		/// whether a line is drawn, and the limo point.
		/// </summary>
		VmlFormulaNamedValues CreateNamedValues() {
			DocumentModelUnitConverter unitConverter = pieceTable.DocumentModel.UnitConverter;
			SizeF size = GetSize();
			VmlFormulaNamedValues values = new VmlFormulaNamedValues();
			values.CoordOriginX = VmlShape.CoordOrigin.X;
			values.CoordOriginY = VmlShape.CoordOrigin.Y;
			values.Width = VmlShape.CoordSize.X;
			values.Height = VmlShape.CoordSize.Y;
			// Center is the origin plus half the size. For example, coordsize 21600 with origin
			// 0 gives 10800.
			values.CenterX = VmlShape.CoordOrigin.X + VmlShape.CoordSize.X / 2;
			values.CenterY = VmlShape.CoordOrigin.Y + VmlShape.CoordSize.Y / 2;
			values.PixelLineWidth = unitConverter.ModelUnitsToPixels(VmlShape.StrokeWeight);
			values.EmuWidth = unitConverter.ModelUnitsToEmuF(size.Width);
			values.EmuHeight = unitConverter.ModelUnitsToEmuF(size.Height);
			// Half the EMU size, so width 914400 gives 457200.
			values.EmuWidth2 = values.EmuWidth / 2;
			values.EmuHeight2 = values.EmuHeight / 2;
			values.LineDrawn = VmlShape.GetStroked();
			// Pixel sizes are rounded to the nearest whole pixel from the floating-point
			// conversion.
			values.PixelWidth = (int) Math.Round(unitConverter.ModelUnitsToPixelsF(size.Width));
			values.PixelHeight = (int) Math.Round(unitConverter.ModelUnitsToPixelsF(size.Height));
			// Without a shape path, the limo values stay at whatever VmlFormulaNamedValues
			// initialises them to.
			if (VmlShape.ShapePath != null) {
				values.LimoX = vmlShape.ShapePath.LimoX;
				values.LimoY = vmlShape.ShapePath.LimoY;
			}
			// Copies exactly eight adjust values, so both arrays must hold at least eight entries.
			Array.Copy(VmlShape.AdjustValues, values.AdjustValues, 8);
			return values;
		}
		#endregion
		#region PrepareWrapcoords
		/// <summary>
		/// Splits on spaces, dropping empty entries, and reads the items as x y pairs. An odd count
		/// or a non-integer item calls ThrowInvalidFile. For example, "0 0 21600 0" gives the
		/// points (0,0) and (21600,0). A successful parse replaces any earlier polygon.
		/// </summary>
		void PrepareWrapcoords(WordProcessingMLBaseImporter importer, string value) {
			List<Point> points = new List<Point>();
			string[] items = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (items.Length % 2 != 0)
				importer.ThrowInvalidFile();
			for (int i = 0; i < items.Length; i += 2) {
				int x;
				if (!Int32.TryParse(items[i], out x))
					importer.ThrowInvalidFile();
				int y;
				if (!Int32.TryParse(items[i + 1], out y))
					importer.ThrowInvalidFile();
				points.Add(new Point(x, y));
			}
			this.wrapPolygon = new WrapPolygon(points);
		}
		#endregion
		#region ProcessHyperlink
		/// <summary>
		/// The link is split at the last '#': "doc.htm#sec" gives NavigateUri "doc.htm" and Anchor
		/// "sec", while "#top" gives an empty NavigateUri and Anchor "top". The hyperlink is
		/// attached to the shared non-visual properties before its fields are filled in.
		/// </summary>
		void ProcessHyperlink(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string href = importer.ReadAttribute(reader, "href");
			if (String.IsNullOrEmpty(href))
				return;
			HyperlinkProperties hyperlinkProperties = new HyperlinkProperties(importer.PieceTable);
			nonVisualDrawingProperties.ClickHyperlink = hyperlinkProperties;
			int anchorPos = href.LastIndexOf('#');
			if (anchorPos >= 0) {
				hyperlinkProperties.NavigateUri = href.Substring(0, anchorPos);
				hyperlinkProperties.Anchor = href.Substring(anchorPos + 1);
			}
			else
				hyperlinkProperties.NavigateUri = href;
			// title and target are read directly from the reader with no namespace, and only
			// non-empty values are stored.
			string title = reader.GetAttribute("title");
			if (!string.IsNullOrEmpty(title))
				hyperlinkProperties.Tooltip = title;
			string target = reader.GetAttribute("target");
			if (!string.IsNullOrEmpty(target))
				hyperlinkProperties.TargetFrame = target;
		}
		#endregion
		/// <summary>
		/// Shape types defined earlier in the document are checked first, then the built-in
		/// presets. If neither knows the name, vmlShape is left unchanged.
		/// </summary>
		void LookUpVmlShapeType(string value) {
			VmlShapeType shapeType;
			if (!shapeTypeTable.TryGetValue(value, out shapeType)) {
				shapeType = TryGetPresetShapeType(value);
			}
			if (shapeType != null) {
				vmlShape.CopyFrom(shapeType);
			}
		}
		VmlShapeType TryGetPresetShapeType(string shapeType) {
			return VmlShapeTypePresets.GetVmlShapeType(shapeType);
		}
	}
	#endregion
}
#endregion
