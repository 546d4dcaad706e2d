/*
 * Maps a formula autocomplete suggestion type (function, table or defined name) to a named image
 * and loads it through the supplied image-loading service. The static `IsSvgAllowed` switch picks
 * the image kind. When it is set, an SVG image is loaded and rendered to a 16x16 bitmap. When it
 * is not set, a small bitmap image is requested by its own name. With no service, or an SVG that
 * fails to load, the result is null.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;
using CYMENEX.SyvoRia.Services;
namespace CYMENEX.SyvoRia.Model {
	public static class FormulaAutoCompleteIcons {
		/// <summary>
		/// The three entries follow the order Function, Table, DefinedName and line up by index
		/// with `imageStrings`.
		/// </summary>
		static readonly string[] svgImageStrings = new string[] {
			"InsertEquationCaption",
			"InsertTable",
			"DefineName"
		};
		static readonly string[] imageStrings = new string[] {
			"FormulaBarInsertFunction",
			"SpreadsheetInsertTable",
			"DefineName"
		};
		static Size svgImageSize = new Size(16, 16);
		/// <summary>
		/// Global switch shared by every caller; it decides which loader `GetImage` uses.
		/// </summary>
		public static bool IsSvgAllowed { get; set; }
		public static DXImage GetDXImage(AutoCompleteSuggestedObjectType type, IExternalImageLoadingService service) {
			// Wraps whichever image `GetImage` returns, including a null one, in the drawing
			// layer's image type.
			return CYMENEX.Drawing.GdiPlus.Internal.GdiPlusImage.Wrap(GetImage(type, service));
		}
		public static Image GetImage(AutoCompleteSuggestedObjectType type, IExternalImageLoadingService service) {
			return IsSvgAllowed ? GetSvgImage(type, service) : GetBitmapImage(type, service);
		}
		public static Image GetSvgImage(AutoCompleteSuggestedObjectType type, IExternalImageLoadingService service) {
			string svgResourceString = String.Empty;
			switch (type) {
				case AutoCompleteSuggestedObjectType.Function:
					svgResourceString = svgImageStrings[0];
					break;
				case AutoCompleteSuggestedObjectType.Table:
					svgResourceString = svgImageStrings[1];
					break;
				case AutoCompleteSuggestedObjectType.DefinedName:
					svgResourceString = svgImageStrings[2];
					break;
			}
			SvgImage svgImage = service != null? service.LoadSvgImage(svgResourceString) : null;
			if (svgImage == null)
				return null;
			SvgBitmap svgBitmap = new SvgBitmap(svgImage);
			// Renders at the fixed 16x16 size with no palette and default options.
			return svgBitmap.Render(svgImageSize, null, DefaultBoolean.Default, DefaultBoolean.Default);
		}
		public static Image GetBitmapImage(AutoCompleteSuggestedObjectType type, IExternalImageLoadingService service) {
			string imageName = string.Empty;
			switch (type) {
				case AutoCompleteSuggestedObjectType.Function:
					imageName = imageStrings[0];
					break;
				case AutoCompleteSuggestedObjectType.Table:
					imageName = imageStrings[1];
					break;
				case AutoCompleteSuggestedObjectType.DefinedName:
					imageName = imageStrings[2];
					break;
			}
			// Bitmap names differ from the SVG names for the same type, so the two tables must
			// stay in step by index.
			return service != null? service.LoadSmallImage(imageName) : null;
		}
	}
}
