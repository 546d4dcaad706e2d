/*
 * Backs a picture-formatting dialog. It holds size, rotation, crop, color mode, brightness and
 * contrast values, and exposes each in model units and also as strings or floats in the user's
 * measurement unit. Size math is delegated to a PictureMeasurementsCalculator built from the same
 * view info, while crop, rotation and color state live in this class's fields. UI-unit setters
 * convert to model units, pass the value through the plain model-unit property, then raise change
 * notifications so the view re-reads every value the change could move. Color-mode presets and
 * manual brightness or contrast edits keep each other consistent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Office;
using CYMENEX.Office.Design.Internal;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class FormatPictureViewModel : ViewModelBase {
		readonly ISpreadsheetControl control;
		readonly PictureMeasurementsCalculator calculator;
		readonly UIUnitConverter unitConverter;
		/// <summary>
		/// Centimeters or inches, chosen once from the document culture; every UI-unit conversion
		/// uses it.
		/// </summary>
		readonly DocumentUnit defaultUnit;
		/// <summary>
		/// Percent values: the view info's fractions times 100, rounded.
		/// </summary>
		int contrast, brightness;
		float rotation;
		float cropLeft;
		float cropRight;
		float cropTop;
		float cropBottom;
		string colorTypeValue;
		/// <summary>
		/// Formatted once from the picture's original size and never recomputed.
		/// </summary>
		readonly string originalHeightValue;
		readonly string originalWidthValue;
		/// <summary>
		/// Size limit in model units; MaxSizeValueInUIUnits holds the same limit converted once to
		/// the UI unit.
		/// </summary>
		const int maxSizeValue = 3381120;
		readonly float maxSizeValueInUIUnits;
		/// <summary>
		/// Maps localized captions to color modes, and the view lists the keys. The empty key
		/// stands for Mixed, which is used once brightness or contrast no longer match a preset.
		/// The collection initializer calls Add, so two captions that localize to the same text
		/// throw ArgumentException.
		/// </summary>
		readonly Dictionary<string, PictureColorType> colorTypeTable = new Dictionary<string, PictureColorType>(){
			{ SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_FormatPictureAutomatic), PictureColorType.Automatic },
			{ SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_FormatPictureGrayscale), PictureColorType.Grayscale },
			{ SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_FormatPictureBlackAndWhite), PictureColorType.BlackAndWhite },
			{ SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_FormatPictureWashout), PictureColorType.Watermark },
			{ string.Empty, PictureColorType.Mixed}
		};
		/// <summary>
		/// Order matters here. control must be set before GetMeasurementUnit reads the document
		/// culture, and defaultUnit and unitConverter must exist before the ConvertValueToString
		/// and ToUIUnit calls below. The calculator copies its own crop values from info, so later
		/// crop edits here do not change its cropped sizes.
		/// </summary>
		public FormatPictureViewModel(ISpreadsheetControl control, IFormatPictureViewInfo info) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
			this.defaultUnit = GetMeasurementUnit();
			this.unitConverter = new UIUnitConverter(UnitPrecisionDictionary.DefaultPrecisions);
			calculator = new PictureMeasurementsCalculator(info);
			colorTypeValue = GetColorType(info.ColorType);
			// Rounded half away from zero, so a fraction of 0.125 gives 12.5 and then 13.
			brightness = Round(info.Brightness * 100);
			contrast = Round(info.Contrast * 100);
			cropLeft = info.CropLeft;
			cropRight = info.CropRight;
			cropTop = info.CropTop;
			cropBottom = info.CropBottom;
			originalHeightValue = ConvertValueToString(info.OriginalHeight);
			originalWidthValue = ConvertValueToString(info.OriginalWidth);
			maxSizeValueInUIUnits = ToUIUnit(maxSizeValue).Value;
		}
		#region Properties
		public ISpreadsheetControl Control { get { return control; } }
		DocumentModel DocumentModel { get { return control.InnerControl.DocumentModel; } }
		public IEnumerable<string> ColorTypeDataSource { get { return colorTypeTable.Keys; } }
		public int MaxSizeValue { get { return maxSizeValue; } }
		public float MaxSizeValueInUIUnits { get { return maxSizeValueInUIUnits; } }
		public DocumentUnit DefaultUnit { get { return defaultUnit; } }
		public bool IsUpdateAllowed { get; set; }
		#region Size section		
		public string OriginalHeightValue { get { return originalHeightValue; } }
		public string OriginalWidthValue { get { return originalWidthValue; } }
		public string HeightValue { get { return ConvertValueToString(Height); } }
		public string WidthValue { get { return ConvertValueToString(Width); } }
		/// <summary>
		/// Raises no change notification; the UI-unit setters raise them. When the aspect ratio is
		/// locked, the calculator also changes Width.
		/// </summary>
		public float Height {
			get { return calculator.Height; }
			set {
				if (Height != value)
					calculator.Height = value;
			}
		}
		/// <summary>
		/// All four size properties are notified because a locked aspect ratio also moves the other
		/// dimension and both percentages.
		/// </summary>
		public float HeightInUIUnits {
			get { return ToUIUnit(Height).Value; }
			set {
				Height = ToModelUnit(value);
				UpdateSizesInUIUnits();
			}
		}
		public float Width {
			get { return calculator.Width; }
			set {
				if (Width != value)
					calculator.Width = value;
			}
		}
		public float WidthInUIUnits {
			get { return ToUIUnit(Width).Value; }
			set {
				Width = ToModelUnit(value);
				UpdateSizesInUIUnits();
			}
		}
		/// <summary>
		/// Compares against the rounded percentage, so setting the value the view already shows
		/// does nothing. Otherwise the calculator adds the percentage difference to the current
		/// size.
		/// </summary>
		public int HeightInPercents {
			get { return Round(calculator.HeightInPercents); }
			set {
				if (HeightInPercents == value)
					return;
				calculator.SetHeightInPercents(value);
				UpdateSizesInUIUnits();
			}
		}
		public int WidthInPercents {
			get { return Round(calculator.WidthInPercents); }
			set {
				if (WidthInPercents == value)
					return;
				calculator.SetWidthInPercents(value);
				UpdateSizesInUIUnits();
			}
		}
		public bool LockAspectRatio {
			get { return calculator.LockAspectRatio; }
			set {
				if (LockAspectRatio == value)
					return;
				calculator.LockAspectRatio = value;
				OnPropertyChanged("LockAspectRatio");
			}
		}
		/// <summary>
		/// Switching the base between the cropped original size and the starting size changes both
		/// percentages, hence the size notifications.
		/// </summary>
		public bool RelativeResize {
			get { return calculator.RelativeResize; }
			set {
				if (RelativeResize == value) return;
				calculator.RelativeResize = value;
				UpdateSizesInUIUnits();
			}
		}
		public float Rotation {
			get { return rotation; }
			set { 
				if (rotation == value)
					return;
				rotation = value;
				OnPropertyChanged("Rotation");
			}
		}
		public bool RotationEnabled { get; set; }
		#endregion
		#region Picture Section
		#region Crop
		public string CropLeftValue { get { return ConvertValueToString(cropLeft); } }
		public string CropRightValue { get { return ConvertValueToString(cropRight); } }
		public string CropTopValue { get { return ConvertValueToString(cropTop); } }
		public string CropBottomValue { get { return ConvertValueToString(cropBottom); } }
		/// <summary>
		/// Plain crop setters raise no notification. The UI-unit setters notify only their own
		/// property, and ResetPictureTab notifies all four.
		/// </summary>
		public float CropLeft {
			get { return cropLeft; }
			set {
				if (cropLeft != value)
					cropLeft = value;
			}
		}
		public float CropLeftInUIUnits {
			get { return ToUIUnit(cropLeft).Value; }
			set {
				CropLeft = ToModelUnit(value);
				OnPropertyChanged("CropLeftInUIUnits");
			}
		}
		public float CropRight {
			get { return cropRight; }
			set {
				if (cropRight != value)
					cropRight = value;
			}
		}
		public float CropRightInUIUnits {
			get { return ToUIUnit(cropRight).Value; }
			set {
				CropRight = ToModelUnit(value);
				OnPropertyChanged("CropRightInUIUnits");
			}
		}
		public float CropTop {
			get { return cropTop; }
			set {
				if (cropTop != value)
					cropTop = value;
			}
		}
		public float CropTopInUIUnits {
			get { return ToUIUnit(cropTop).Value; }
			set {
				CropTop = ToModelUnit(value);
				OnPropertyChanged("CropTopInUIUnits");
			}
		}
		public float CropBottom {
			get { return cropBottom; }
			set {
				if (cropBottom != value)
					cropBottom = value;
			}
		}
		public float CropBottomInUIUnits {
			get { return ToUIUnit(cropBottom).Value; }
			set {
				CropBottom = ToModelUnit(value);
				OnPropertyChanged("CropBottomInUIUnits");
			}
		}
		#endregion
		/// <summary>
		/// colorTypeValue must be a table key; any other string makes this getter throw
		/// KeyNotFoundException.
		/// </summary>
		public PictureColorType ColorType {
			get { return colorTypeTable[colorTypeValue]; }
			set {
				if (ColorType != value)
					SetColorTypeCore(GetColorType(value));
			}
		}
		/// <summary>
		/// Null or empty input is ignored, so the view cannot choose the Mixed entry directly. It
		/// is reached only through SwitchColorType or a Mixed initial type.
		/// </summary>
		public string ColorTypeValue {
			get { return colorTypeValue; }
			set {
				if (!string.IsNullOrEmpty(value) && ColorTypeValue != value)
					SetColorTypeCore(value);
			}
		}
		/// <summary>
		/// A manual edit leaves the Automatic or Watermark preset, so SwitchColorType moves the
		/// selection to the empty Mixed entry and the view is told the caption changed. Other color
		/// modes are kept.
		/// </summary>
		public int Brightness {
			get { return brightness; }
			set {
				if (brightness == value)
					return;
				brightness = value;
				SwitchColorType();
				OnPropertyChanged("Brightness");
				OnPropertyChanged("ColorTypeValue");
			}
		}
		public int Contrast {
			get { return contrast; }
			set {
				if (contrast == value)
					return;
				contrast = value;
				SwitchColorType();
				OnPropertyChanged("Contrast");
				OnPropertyChanged("ColorTypeValue");
			}
		}
		#endregion
		#endregion
		/// <summary>
		/// Returns the first caption mapped to colorType, or the empty Mixed key when none matches.
		/// </summary>
		string GetColorType(PictureColorType colorType) {
			foreach (string key in colorTypeTable.Keys) {
				if (colorTypeTable[key] == colorType)
					return key;
			}
			return string.Empty;
		}
		/// <summary>
		/// Stores the caption, then applies its preset, so brightness and contrast are notified
		/// along with it.
		/// </summary>
		void SetColorTypeCore(string value) {
			colorTypeValue = value;
			SetBrigtnessAndContrast(ColorType);
			OnPropertyChanged("ColorTypeValue");
			OnPropertyChanged("Contrast");
			OnPropertyChanged("Brightness");
		}
		/// <summary>
		/// Only Automatic and Watermark have presets; Grayscale, BlackAndWhite and Mixed leave the
		/// current values.
		/// </summary>
		void SetBrigtnessAndContrast(PictureColorType colorType) {
			if (colorType == PictureColorType.Automatic) {
				brightness = 50;
				contrast = 50;
			}
			else if (colorType == PictureColorType.Watermark) {
				brightness = 85;
				contrast = 15;
			}
		}
		void SwitchColorType() {
			PictureColorType colorType = ColorType;
			if (colorType is PictureColorType.Automatic || colorType == PictureColorType.Watermark)
				colorTypeValue = string.Empty;
		}
		string ConvertValueToString(float modelValue) {
			return ToUIUnit(modelValue).ToString();
		}
		/// <summary>
		/// Half away from zero: 2.5 gives 3 and -2.5 gives -3, where the default banker's rounding
		/// would give 2 and -2.
		/// </summary>
		public int Round(float value) {
			return (int)Math.Round(value, MidpointRounding.AwayFromZero);
		}
		/// <summary>
		/// The model value is rounded to a whole number before conversion, so 12.6 is converted as
		/// 13.
		/// </summary>
		UIUnit ToUIUnit(float modelValue) {
			return unitConverter.ToUIUnit(Round(modelValue), defaultUnit);
		}
		/// <summary>
		/// Converts through twips. The cast truncates the float twips toward zero, so 1439.9 twips
		/// become 1439 before conversion to model units.
		/// </summary>
		float ToModelUnit(float uiUnitValue) {
			UIUnit uiUnit = new UIUnit(uiUnitValue, defaultUnit, UnitPrecisionDictionary.DefaultPrecisions);
			float twips = unitConverter.ToTwipsUnitF(uiUnit);
			return DocumentModel.UnitConverter.TwipsToModelUnits((int)twips);
		}
		/// <summary>
		/// Uses the region derived from the document culture's LCID: metric regions get
		/// centimeters, all others inches.
		/// </summary>
		DocumentUnit GetMeasurementUnit() {
			RegionInfo region = new RegionInfo(DocumentModel.DataContext.Culture.LCID);
			return region.IsMetric ? DocumentUnit.Centimeter : DocumentUnit.Inch;
		}
		/// <summary>
		/// Restores the cropped original size without touching the lock or relative-resize flags.
		/// </summary>
		public void ResetSizesTab() {
			calculator.Reset();
			UpdateSizesInUIUnits();
		}
		/// <summary>
		/// Setting ColorType to Automatic resets brightness and contrast to 50 only when the type
		/// is not already Automatic. Crop notifications are raised explicitly because the plain
		/// crop setters raise none.
		/// </summary>
		public void ResetPictureTab() {
			CropLeft = 0;
			CropRight = 0;
			CropTop = 0;
			CropBottom = 0;
			ColorType = PictureColorType.Automatic;
			UpdateCropInUIUnits();
		}
		void UpdateSizesInUIUnits() {
			OnPropertyChanged("HeightInPercents");
			OnPropertyChanged("WidthInPercents");
			OnPropertyChanged("HeightInUIUnits");
			OnPropertyChanged("WidthInUIUnits");
		}
		void UpdateCropInUIUnits() {
			OnPropertyChanged("CropLeftInUIUnits");
			OnPropertyChanged("CropRightInUIUnits");
			OnPropertyChanged("CropTopInUIUnits");
			OnPropertyChanged("CropBottomInUIUnits");
		}
	}
}
