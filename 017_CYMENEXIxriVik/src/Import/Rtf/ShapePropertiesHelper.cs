/*
 * Turns the keyword/value pairs gathered from an RTF shape group into drawing-model objects.
 * RtfShapePropertiesInfo stores the raw values; each helper here reads from that same instance and
 * fills one part of the model. Some helpers build others: the shape helper builds the fill,
 * outline, geometry, effect-style and transform helpers, and the blip-fill helper builds the blip
 * helper, which builds the effect-collection helper. ApplyProperties on the shape helper runs its
 * steps in a fixed order, because later steps read values that earlier ones wrote.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Utils;
using ModelUnitConverter = CYMENEX.Office.DocumentModelUnitConverter;
using CYMENEX.Office.Import.Binary;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfShapePropertiesHelper
	class RtfShapePropertiesHelper : RtfPropertyImportHelperBase<ShapeProperties> {
		public RtfShapePropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) 
			: base (importer, shapePropertiesInfo) {
		}
		/// <summary>
		/// Shape type and Transform2D must be set before ProcessAdjustValues, which reads both to
		/// scale the adjust values.
		/// </summary>
		public override void ApplyProperties(ShapeProperties shapeProperties) {
			ProcessShapeType(shapeProperties);
			ProcessTransform2D(shapeProperties.Transform2D);
			ProcessCustomGeometry(shapeProperties);
			ProcessAdjustValues(shapeProperties);
			ProcessBWMode(shapeProperties);
			ProcessEffectStyle(shapeProperties.EffectStyle);
			ProcessFill(shapeProperties);
			ProcessOutline(shapeProperties);
		}
		void ProcessFill(ShapeProperties shapeProperties) {
			RtfFillPropertiesHelper helper = new RtfFillPropertiesHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(shapeProperties);
		}
		/// <summary>
		/// When the keyword is absent, the shape becomes a rectangle; otherwise the raw binary
		/// shape id is mapped to a preset.
		/// </summary>
		void ProcessShapeType(ShapeProperties shapeProperties) {
			int? shapeType = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.ShapeType);
			if (!shapeType.HasValue)
				shapeProperties.ShapeType = ShapePreset.Rectangle;
			else {
				shapeProperties.ShapeType = BinaryDrawingObjectImportHelper.GetActualShapeType(shapeType.Value);
			}
		}
		/// <summary>
		/// The action runs only when the keyword is present, so BlackAndWhiteMode keeps its current
		/// value otherwise.
		/// </summary>
		void ProcessBWMode(ShapeProperties shapeProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.BWMode, (int value) => shapeProperties.BlackAndWhiteMode = GetOpenXmlBlackWhiteMode((RtfBWMode)value));
		}
		void ProcessCustomGeometry(ShapeProperties shapeProperties) {
			RtfShapeCustomGeometryHelper helper = new RtfShapeCustomGeometryHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(shapeProperties);
		}
		void ProcessEffectStyle(DrawingEffectStyle effectStyle) { 
			RtfEffectStyleHelper helper = new RtfEffectStyleHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(effectStyle);
		}
		void ProcessOutline(ShapeProperties shapeProperties) {
			RtfOutlinePropertiesHelper helper = new RtfOutlinePropertiesHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(shapeProperties);
		}
		#region ProcessTransform2D
		void ProcessTransform2D(Transform2D transform2D) {
			RtfSingleShapeTransform2DPropertiesHelper transform2DHelper = new RtfSingleShapeTransform2DPropertiesHelper(Importer, ShapePropertiesInfo);
			transform2DHelper.ApplyProperties(transform2D);
		}
		#endregion
		#region ProcessAdjustValues
		/// <summary>
		/// Collects up to ten optional adjust values: slot 0 comes from the plain AdjustValue
		/// keyword, and slots 1 to 9 come from the format string with index i + 1. For example, i =
		/// 1 formats the name with 2. Missing keywords leave null slots.
		/// </summary>
		void ProcessAdjustValues(ShapeProperties shapeProperties) {
			int?[] adjustValues = new int?[10];
			adjustValues[0] = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.AdjustValue);
			for (int i = 1; i < 10; i++) {
				string adjust = string.Format(RtfDrawingKeywords.AdjustFormatStringValue, i + 1);
				adjustValues[i] = ShapePropertiesInfo.GetNullableIntProperty(adjust);
			}
			// Width and height are converted to EMU with rounding up and taken from Transform2D,
			// so ProcessTransform2D must already have run.
			ModelUnitConverter modelUnitConverter = Importer.DocumentModel.UnitConverter;
			int width = modelUnitConverter.CeilingModelUnitsToEmu(shapeProperties.Transform2D.Cx);
			int height = modelUnitConverter.CeilingModelUnitsToEmu(shapeProperties.Transform2D.Cy);
			// The same array is then passed to SetupShapeAdjustList.
			AdjustValuesConverterFromBinaryFormat.Convert(width, height, shapeProperties.ShapeType, adjustValues);
			shapeProperties.SetupShapeAdjustList(adjustValues);
		}
		#endregion
		/// <summary>
		/// Casting an int to the enum never fails, so values with no matching member reach the
		/// default branch and become Auto, as NumberOfBlackAndWhiteModes does.
		/// </summary>
		OpenXmlBlackWhiteMode GetOpenXmlBlackWhiteMode(RtfBWMode rtfBWMode) {
			switch (rtfBWMode) {
				case RtfBWMode.Automatic:
					return OpenXmlBlackWhiteMode.Auto;
				case RtfBWMode.Black:
					return OpenXmlBlackWhiteMode.Black;
				case RtfBWMode.BlackTextLine:
					return OpenXmlBlackWhiteMode.BlackTextLine;
				case RtfBWMode.Color:
					return OpenXmlBlackWhiteMode.Color;
				case RtfBWMode.DoNotShow:
					return OpenXmlBlackWhiteMode.DoNotShow;
				case RtfBWMode.GrayOutline:
					return OpenXmlBlackWhiteMode.GrayOutline;
				case RtfBWMode.Grayscale:
					return OpenXmlBlackWhiteMode.Gray;
				case RtfBWMode.HighContrast:
					return OpenXmlBlackWhiteMode.Invert;
				case RtfBWMode.InverseGray:
					return OpenXmlBlackWhiteMode.GrayWhite;
				case RtfBWMode.LightGrayscale:
					return OpenXmlBlackWhiteMode.LightGray;
				case RtfBWMode.White:
					return OpenXmlBlackWhiteMode.White;
				case RtfBWMode.NumberOfBlackAndWhiteModes:
					return OpenXmlBlackWhiteMode.Auto;
				default:
					return OpenXmlBlackWhiteMode.Auto;
			}
		}
	}
	#endregion
	#region RtfDrawingEffectCollectionHelper
	/// <summary>
	/// Builds picture effects from brightness, contrast, grayscale and transparent-colour keywords,
	/// and adds them to the collection in that order.
	/// </summary>
	class RtfDrawingEffectCollectionHelper : RtfColorPropertiesHelper<DrawingEffectCollection> {
		public RtfDrawingEffectCollectionHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) 
			: base (importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingEffectCollection effectCollection) {
			ProcessLuminanceEffect(effectCollection);
			ProcessGrayscale(effectCollection);
			ProcessPictureTransparent(effectCollection);
		}
		void ProcessGrayscale(DrawingEffectCollection effectCollection) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.PictureGray, (bool value) => { if (value) effectCollection.Add(DrawingEffect.GrayScaleEffect); });
		}
		/// <summary>
		/// A luminance effect is added when at least one of the two keywords is present. A missing
		/// brightness is treated as raw 0, and a missing contrast as raw denominator, before both
		/// are converted.
		/// </summary>
		void ProcessLuminanceEffect(DrawingEffectCollection effectCollection) {
			int? rawBrightness = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.PictureBrightness);
			int? rawContrast = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.PictureContrast);
			if (rawBrightness == null && rawContrast == null)
				return;
			int? brightness = CalculateBrightness(rawBrightness.GetValueOrDefault());
			int? contrast = CalculateContrast(rawContrast.GetValueOrDefault(denominator));
			effectCollection.Add(new LuminanceEffect(brightness.Value, contrast.Value));
		}
		/// <summary>
		/// ProcessColorCore reads the colour into sourceColor; when it returns false, no effect is
		/// added. Otherwise the source colour is mapped to a transparent RGB colour.
		/// </summary>
		void ProcessPictureTransparent(DrawingEffectCollection effectCollection) {
			DrawingColor sourceColor = new DrawingColor(PieceTable.DocumentModel);
			if (!ProcessColorCore(RtfDrawingKeywords.PictureTransparent, sourceColor, CYMENEX.Utils.DXColor.Empty))
				return;
			DrawingColor toColor = new DrawingColor(PieceTable.DocumentModel);
			toColor.AssignInfo(new DrawingColorModelInfo() { Rgb = CYMENEX.Utils.DXColor.Transparent });
			effectCollection.Add(new ColorChangeEffect(sourceColor, toColor, true));
		}
		int CalculateBrightness(int rawValue) {
			return DrawingEffectsImportHelper.BrightnessFromBinaryToModelUnits(rawValue);
		}
		int CalculateContrast(int rawValue) {
			return DrawingEffectsImportHelper.ContrastFromBinaryToModelUnits(rawValue);
		}
	}
	#endregion
	#region RtfDrawingBlipHelper
	/// <summary>
	/// Fills the blip's image and then its effects; the effects are processed even when no image
	/// was found.
	/// </summary>
	class RtfDrawingBlipHelper : RtfPropertyImportHelperBase<DrawingBlipFill> {
		public RtfDrawingBlipHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) 
			: base (importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingBlipFill drawingBlipFill) {
			ProcessImage(drawingBlipFill);
			ProcessDrawingEffects(drawingBlipFill.Blip.Effects);
		}
		/// <summary>
		/// With no image, Blip.Image and Stretch are left unchanged; Stretch is set to true only
		/// when an image is assigned.
		/// </summary>
		void ProcessImage(DrawingBlipFill drawingBlipFill) {
			OfficeImage image = TryGetImage();
			if (image == null)
				return;
			drawingBlipFill.Blip.Image = image;
			drawingBlipFill.Stretch = true;
		}
		void ProcessDrawingEffects(DrawingEffectCollection drawingEffects) {
			RtfDrawingEffectCollectionHelper helper = new RtfDrawingEffectCollectionHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(drawingEffects);
		}
		/// <summary>
		/// Embedded binary picture data takes precedence. The external picture name is used only
		/// when no RtfImageInfo is stored and the name is non-empty; otherwise null is returned.
		/// </summary>
		OfficeImage TryGetImage() {
			RtfImageInfo imageInfo = ShapePropertiesInfo.GetPropertyOrNull<RtfImageInfo>(RtfDrawingKeywords.PictureBinaryData);
			if (imageInfo != null)
				return imageInfo.RtfImage;
			else {
				string imageUrl = ShapePropertiesInfo.GetPropertyOrNull<string>(RtfDrawingKeywords.ExternalPictureName);
				if (!string.IsNullOrEmpty(imageUrl))
					return new UriBasedOfficeImage(imageUrl, 0, 0, Importer.DocumentModel, false, false);
				return null;
			}
		}
	}
	#endregion
	#region RtfDrawingBlipFillHelper
	/// <summary>
	/// Fills the blip first, then sets the crop rectangle.
	/// </summary>
	class RtfDrawingBlipFillHelper : RtfPropertyImportHelperBase<DrawingBlipFill> {
		public RtfDrawingBlipFillHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo) 
			: base (importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingBlipFill drawingBlipFill) {
			ProcessBlip(drawingBlipFill);
			ProcessSourceRectProperties(drawingBlipFill);
		}
		void ProcessBlip(DrawingBlipFill drawingBlipFill) {
			RtfDrawingBlipHelper helper = new RtfDrawingBlipHelper(Importer, ShapePropertiesInfo);
			helper.ApplyProperties(drawingBlipFill);
		}
		/// <summary>
		/// Each side that is absent counts as 0. The arguments are passed in the order bottom,
		/// left, right, top.
		/// </summary>
		void ProcessSourceRectProperties(DrawingBlipFill blipFill) {
			int left = GetCropValue(RtfDrawingKeywords.CropFromLeft);
			int top = GetCropValue(RtfDrawingKeywords.CropFromTop);
			int right = GetCropValue(RtfDrawingKeywords.CropFromRight);
			int bottom = GetCropValue(RtfDrawingKeywords.CropFromBottom);
			blipFill.SourceRectangle = new CYMENEX.Office.Model.RectangleOffset(bottom, left, right, top);
		}
		/// <summary>
		/// Present values go through a checked fixed-point conversion to thousandths of a percent.
		/// </summary>
		int GetCropValue(string propertyName) {
			int? cropValue = ShapePropertiesInfo.GetNullableIntProperty(propertyName);
			if (!cropValue.HasValue)
				return 0;
			return MathUtils.FixedPointsToThousandthOfPercentChecked(cropValue.Value);
		}
	}
	#endregion
	#region RtfShapePropertiesInfo
	/// <summary>
	/// Holds one shape's raw properties in two separate maps: ints, and reference-type values. The
	/// same keyword may exist in both maps without conflict. Every getter returns null or a default
	/// for an absent key instead of throwing.
	/// </summary>
	public class RtfShapePropertiesInfo {
		readonly Dictionary<string, object> shapeComplexProperties;
		readonly Dictionary<string, int> shapeIntProperties;
		public RtfShapePropertiesInfo() {
			this.shapeComplexProperties = new Dictionary<string, object>();
			this.shapeIntProperties = new Dictionary<string, int>();
		}
		#region Properties
		/// <summary>
		/// True only when a ShapeType int is stored and equals 75.
		/// </summary>
		public bool IsPictureFrame {
			get {
				int? shapeType = GetNullableIntProperty(RtfDrawingKeywords.ShapeType);
				return shapeType.HasValue && shapeType.Value == 75;
			}
		}
		#endregion
		/// <summary>
		/// Uses indexer assignment, so a repeated keyword overwrites the earlier value instead of
		/// throwing.
		/// </summary>
		public void AddProperty<T>(string keyword, T value) where T : class {
			shapeComplexProperties[keyword] = value;
		}
		public void AddProperty(string keyword, int value) {
			shapeIntProperties[keyword] = value;
		}
		#region TrySetProperty
		/// <summary>
		/// Each TrySetProperty overload invokes the action only when a value exists, and returns
		/// whether it ran. A lambda typed as string resolves to the non-generic string overload.
		/// </summary>
		public bool TrySetProperty(string keyword, Action<bool> action) {
			return SetIfValueTypePropertyExist(keyword, GetNullableBoolProperty, action);
		}
		public bool TrySetProperty(string keyword, Action<int> action) {
			return SetIfValueTypePropertyExist(keyword, GetNullableIntProperty, action);
		}
		public bool TrySetProperty(string keyword, Action<string> action) {
			return SetIfPropertyExist(keyword, GetPropertyOrNull<string>, action);
		}
		public bool TrySetProperty<T>(string keyword, Action<T> action) where T : class {
			return SetIfPropertyExist(keyword, GetPropertyOrNull<T>, action);
		}
		#endregion
		#region GetProperty
		/// <summary>
		/// The default is used both when the key is missing and when the stored object is not a T.
		/// </summary>
		public T GetProperty<T>(string keyword, T defaultValue) where T : class {
			T result = GetPropertyOrNull<T>(keyword);
			if (result == null) {
				result = defaultValue;
			}
			return result;
		}
		public int GetProperty(string keyword, int defaultValue) {
			return GetNullableIntProperty(keyword).GetValueOrDefault(defaultValue);
		}
		#endregion
		public Color? GetNullableColorProperty(string name) {
			int? rawData = GetNullableIntProperty(name);
			if (!rawData.HasValue)
				return null;
			return DrawingEffectsImportHelper.GetColorProperty(rawData.Value);
		}
		/// <summary>
		/// Built on the int map: any non-zero value, including a negative one, is true, and 0 is
		/// false.
		/// </summary>
		public bool? GetNullableBoolProperty(string keyword) {
			int? result = GetNullableIntProperty(keyword);
			if (!result.HasValue)
				return null;
			return result.Value != 0;
		}
		public int? GetNullableIntProperty(string keyword) {
			int result;
			if (!shapeIntProperties.TryGetValue(keyword, out result))
				return null;
			return result;
		}
		/// <summary>
		/// The as cast yields null for a stored value of another type, so a type mismatch looks the
		/// same as absence.
		/// </summary>
		public T GetPropertyOrNull<T>(string keyword) where T : class {
			object result;
			if (!shapeComplexProperties.TryGetValue(keyword, out result))
				return null;
			return result as T;
		}
		#region PrivateMethods
		/// <summary>
		/// Shared core for the reference-type overloads: a null result from the getter skips the
		/// action.
		/// </summary>
		bool SetIfPropertyExist<T>(string keyword, Func<string, T> getter, Action<T> action) where T : class {
			T value = getter(keyword);
			if (value == null)
				return false;
			action(value);
			return true;
		}
		/// <summary>
		/// Struct counterpart, which unwraps the nullable before calling the action.
		/// </summary>
		bool SetIfValueTypePropertyExist<T>(string keyword, Func<string, T?> getter, Action<T> action) where T : struct {
			T? value = getter(keyword);
			if (!value.HasValue)
				return false;
			action(value.Value);
			return true;
		}
		#endregion
	}
	#endregion
	#region RtfTextPropertiesHelper
	/// <summary>
	/// Copies font name, font size and text from the shape properties into watermark text
	/// properties; each step runs only when its keyword exists.
	/// </summary>
	class RtfTextPropertiesHelper : RtfPropertyImportHelperBase<CYMENEX.IxriVik.Model.WatermarkTextProperties> {
		public RtfTextPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(CYMENEX.IxriVik.Model.WatermarkTextProperties textProperties) {
			ProcessFontName(textProperties);
			ProcessFontSize(textProperties);
			ProcessText(textProperties);
		}
		#region ProcessText
		void ProcessFontName(CYMENEX.IxriVik.Model.WatermarkTextProperties textProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.GTextFont, (string value) => textProperties.FontName = value);
		}
		/// <summary>
		/// The raw size is divided by 65536 and rounded with Math.Round's default to-even mode. For
		/// example, 720896 gives 11, and 65536 gives 1, which also sets AutoSize to true. Any other
		/// result sets AutoSize to false.
		/// </summary>
		void ProcessFontSize(CYMENEX.IxriVik.Model.WatermarkTextProperties textProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.GTextSize, (int value) => {
				int fontSize = (int)Math.Round((double)value / 65536);
				textProperties.FontSize = fontSize;
				textProperties.AutoSize = fontSize == 1;
			});
		}
		/// <summary>
		/// Both keywords are tried in turn, so when both are present the Unicode text overwrites
		/// the RTF text.
		/// </summary>
		void ProcessText(CYMENEX.IxriVik.Model.WatermarkTextProperties textProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.GTextRTF, (string value) => textProperties.Text = value);
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.GTextUNICODE, (string value) => textProperties.Text = value);
		}
		#endregion
	}
	#endregion
}
