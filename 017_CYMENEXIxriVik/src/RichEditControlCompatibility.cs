using CYMENEX.Data.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Printing;
using CYMENEX.GraphicsInternal;
using CYMENEX.GraphicsInternal.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Pdf;
using CYMENEX.Printing.Native;
using CYMENEX.Utils.UI;
using CYMENEX.XtraPrinting.Native.DirectPrinting;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Printing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik {
	/// <summary>
	/// Process-wide settings kept in static fields, so a change affects every control that reads
	/// them afterwards.
	/// </summary>
	public static class RichEditControlCompatibility {
		#region DefaultFontName
		const string defaultFontNameValue = "Calibri";
		static string defaultFontName = defaultFontNameValue;
		[
 DefaultValue(defaultFontNameValue),
NotifyParentProperty(true)]
		public static string DefaultFontName {
			get { return defaultFontName; }
			set {
				// The stored name is never null or empty, so this early return never lets an
				// invalid value through; null or empty input is rejected before assignment.
				if (defaultFontName == value)
					return;
				if (String.IsNullOrEmpty(value))
					Exceptions.ThrowArgumentException("DefaultFontName", value);
				defaultFontName = value;
			}
		}
		#endregion
		#region UseThemeFonts
		/// <summary>
		/// Internal so other code can compare against the default; the attribute repeats the
		/// literal true, so both must change together.
		/// </summary>
		internal const bool defaultUseThemeFonts = true;
		static bool useThemeFonts = defaultUseThemeFonts;
		[
		DefaultValue(true),
		NotifyParentProperty(true)
		]
		public static bool UseThemeFonts {
			get { return useThemeFonts; }
			set {
				if (useThemeFonts == value)
					return;
				useThemeFonts = value;
			}
		}
		#endregion
		#region DefaultFontSize
		const float defaultFontSizeValue = 11.0f;
		static float defaultFontSize = defaultFontSizeValue;
		[
 DefaultValue(defaultFontSizeValue),
NotifyParentProperty(true)]
		public static float DefaultFontSize {
			get { return defaultFontSize; }
			set {
				// Only sizes above zero are accepted; zero and negative values are rejected before
				// assignment.
				if (defaultFontSize == value)
					return;
				if (value <= 0.0f)
					Exceptions.ThrowArgumentException("DefaultFontSize", value);
				defaultFontSize = value;
			}
		}
		#endregion
		/// <summary>
		/// Font size doubled and rounded to an integer with Math.Round's default
		/// round-half-to-even: 11.0 gives 22, and 10.25 gives 20.5, which rounds to 20.
		/// </summary>
		internal static int DefaultDoubleFontSize { get { return (int)Math.Round(defaultFontSize * 2); } }
		#region CompatibleRtfImportForRotatedImages
		/// <summary>
		/// Gets or sets whether RTF text with rotated images should import the images in a compatible mode. 
		/// </summary>		
		[DefaultValue(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool CompatibleRtfImportForRotatedImages { get; set; }
		#endregion
		#region UsePrintingSystemPdfExport
		/// <summary>
		/// For internal use only.
		/// Gets or sets whether the PDF documents are exported using Printing Subsystem. 
		/// </summary>		
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool UsePrintingSystemPdfExport { get; set; }
		#endregion
		#region EnableLegacyPdfExport
		/// <summary>
		/// Gets or sets whether the PDF documents are exported using Printing Subsystem. 
		/// </summary>
		[DefaultValue(false)]
		public static bool EnableLegacyPdfExport {
			// Alias of UsePrintingSystemPdfExport; both share one backing value, so setting either
			// changes the other.
			get { return UsePrintingSystemPdfExport; }
			set { UsePrintingSystemPdfExport = value; }
		}
		#endregion
		#region DisableCJKFontsCorrection
		/// <summary>
		/// Gets or sets a value indicating whether the Rich Edit Control performs hardcoded CJK font name corections.
		/// </summary>
		[DefaultValue(false)]
		public static bool DisableCJKFontsCorrection { get; set; }
		#endregion
		#region WriteDefaultRtfFontSize
		internal const bool defaultWriteDefaultRtfFontSize = true;
		static bool writeDefaultRtfFontSize = defaultWriteDefaultRtfFontSize;
		/// <summary>
		/// Gets or sets a value indicating whether the Rich Edit Control exports the default font size in the RTF document.
		/// </summary>
		[DefaultValue(defaultWriteDefaultRtfFontSize)]
		public static bool WriteDefaultRtfFontSize {
			get { return writeDefaultRtfFontSize; }
			set { writeDefaultRtfFontSize = value; }
		}
		#endregion
		#region KeepLastParagraphOnDeletion
		internal const bool defaultKeepLastParagraphOnDeletion = false;
		static bool keepLastParagraphOnDeletion = defaultKeepLastParagraphOnDeletion;
		/// <summary>
		/// Gets or sets a value indicating whether the Rich Edit Control deletes the last paragraph when you delete content that ends in the last paragraph of the document.
		/// </summary>
		[DefaultValue(defaultKeepLastParagraphOnDeletion)]
		public static bool KeepLastParagraphOnDeletion {
			get { return keepLastParagraphOnDeletion; }
			set { keepLastParagraphOnDeletion = value; }
		}
		#endregion
		#region EnableMSWordCompatibleFieldParser
		/// <summary>
		/// Gets or sets whether the field parser emulates MS Word behavior.
		///</summary>
		///<remarks>
		///In the Rich Edit Control, CustomizeFieldEventArgs are not able to determine field argument types. If the MS Word compatible mode is disabled, only HyperlinkField 
		///information is obtained.
		///</remarks>
		[DefaultValue(false)]
		public static bool EnableMSWordCompatibleFieldParser { get; set; }
		#endregion
		#region LoadHyperlinkAsField
		/// <summary>
		/// Unlike most settings here, the public property carries no DefaultValue attribute; its
		/// default is true.
		/// </summary>
		const bool DefaultLoadHyperlinkAsField = true;
		static bool loadHyperlinkAsField = DefaultLoadHyperlinkAsField;
		public static bool LoadHyperlinkAsField {
			get { return loadHyperlinkAsField; }
			set { loadHyperlinkAsField = value; }
		}
		#endregion
		#region EnableLegacyLayoutEngine
		/// <summary>
		/// Evaluated once at type initialization; the platform check is not repeated.
		/// </summary>
		static readonly bool isWindows = PlatformHelpers.IsWindows;
		static bool enableLegacyLayoutEngine = false;
		public static bool EnableLegacyLayoutEngine {
			// Off Windows the getter always returns false and the setter discards the value, so
			// setting true there has no effect.
			get { return isWindows ? enableLegacyLayoutEngine : false; }
			set { if(isWindows) enableLegacyLayoutEngine = value; }
		}
		#endregion
		/// <summary>
		/// Fixed at type initialization: Pixel when drawing runs on libgdiplus, otherwise Twip.
		/// </summary>
		internal static readonly DocumentLayoutUnit DefaultLayoutUnit = DXDrawingEngine.IsLibgdiplus ? DocumentLayoutUnit.Pixel : DocumentLayoutUnit.Twip; 
		#region EnableDirectWriteMeasurement
		static bool enableDirectWriteMeasurement = true;
		/// <summary>
		/// Sets a value indicating whether System.Drawing.Graphics methods can be used for measuring during document layout operations.
		/// </summary>
		[DefaultValue(true)]
		public static bool EnableDirectWriteMeasurement {
			get { return enableDirectWriteMeasurement; }
			set { enableDirectWriteMeasurement = value; }
		}
		#endregion
		#region MergeSuccessiveTables
		static bool mergeSuccessiveTables = true;
		/// <summary>
		/// Gets or sets whether successive tables can be merged while parsing RTF.
		/// </summary>
		[DefaultValue(true)]
		public static bool MergeSuccessiveTables {
			get { return mergeSuccessiveTables; }
			set { mergeSuccessiveTables = value; }
		}
		#endregion
		#region LoadInlineShapePictureAsDocumentImage
		static bool loadInlineShapePictureAsDocumentImage = false;
		/// <summary>
		/// Gets or sets whether the shape picture from shapeData is taken and loaded as a document image; otherwise, the picture stored in pictBin is used (by default). 
		/// </summary>
		[DefaultValue(false)]
		internal static bool LoadInlineShapePictureAsDocumentImage {
			get { return loadInlineShapePictureAsDocumentImage; }
			set { loadInlineShapePictureAsDocumentImage = value; }
		}
		#endregion
		#region UseTrackChanges
		const bool defaultUseTrackChanges = true;
		static bool useTrackChanges = defaultUseTrackChanges;
		[DefaultValue(true)]
		internal static bool UseTrackChanges {
			get { return useTrackChanges; }
			set { useTrackChanges = value; }
		}
		#endregion
	}
}
