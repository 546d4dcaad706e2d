/*
 * Holds the image export settings, which default to PNG, DifferentFiles and 96 DPI, and maps them
 * onto the printing library's ImageExportOptions. Transparency is not set on its own; it is
 * derived from the alpha of BackgroundColor.
 */
using System.Drawing.Imaging;
using CYMENEX.XtraPrinting;
using CYMENEX.Drawing;

namespace CYMENEX.IxriVik.Export.Image {
	public class RichEditImageExportOptions {
		const int DefaultResolution = 96;
		const RichEditImageExportMode DefaultExportMode = RichEditImageExportMode.DifferentFiles;
		const int DefaultPageBorderWidth = 0;
		DXImageFormat format;
		RichEditImageExportMode exportMode;
		int resolution;
		int largestEdgeLength;
		string pageRange;
		System.Drawing.Color? backgroundColor;
		public DXImageFormat Format { get { return format; } set { format = value; } }
		public RichEditImageExportMode ExportMode { get { return exportMode; } set { exportMode = value; } }
		public int Resolution { get { return resolution; } set { resolution = value; } }
		public int LargestEdgeLength { get { return largestEdgeLength; } set { largestEdgeLength = value; } }
		public System.Drawing.Color? BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; } }
		public string PageRange { get { return pageRange; } set { pageRange = value; } }
		/// <summary>
		/// True only when a color is set and it is not fully opaque: A=128 gives true, A=255 or no
		/// color gives false.
		/// </summary>
		internal bool IsTransparentColor { get { return BackgroundColor != null && BackgroundColor.Value.A < 255; } }
		public RichEditImageExportOptions() {
			SetDefaults();
		}
		void SetDefaults() {
			Format = DefaultImageFormat;
			exportMode = RichEditImageExportMode.DifferentFiles;
			Resolution = DefaultResolution;
		}
		internal ImageExportOptions ConvertToPrintingOptions() {
			ImageExportOptions options = new ImageExportOptions(Format);
			options.ExportMode = ExportMode;
			options.RetainBackgroundTransparency = IsTransparentColor;
			options.PageRange = PageRange;
			options.Resolution = Resolution;
			// The page border is always zero; callers cannot change it.
			options.PageBorderWidth = DefaultPageBorderWidth;
			options.LargestEdgeLength = LargestEdgeLength;
			return options;
		}
		/// <summary>
		/// Static initializers run before any instance constructor, so SetDefaults already sees Png
		/// here.
		/// </summary>
		static readonly DXImageFormat DefaultImageFormat = DXImageFormat.Png;
	}
}
