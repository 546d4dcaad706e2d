/*
 * Gives chart-model and tree-map code one DPI source, a shared ScaleHelper. Both axis factors are
 * the width and height of the same ScaleFactor, and both font overloads scale by its ScaleDpi
 * through XPaint.
 */
namespace CYMENEX.SyvoRia.Drawing {
	using System.Drawing;
	using CYMENEX.Charts.Model;
	using CYMENEX.Drawing;
	using CYMENEX.Utils.DPI;
	using CYMENEX.Drawing.Internal;
	using CYMENEX.XtraTreeMap;
	using CYMENEX.Utils.Paint;
	using CYMENEX.Drawing.Internal.Fonts;

	internal class ChartModelDpiProvider : IModelChartDpiProvider, ITreeMapDpiProvider {
		readonly ScaleHelper scaleHelper;
		public ChartModelDpiProvider(ScaleHelper scaleHelper) {
			this.scaleHelper = scaleHelper;
		}
		public SizeF DpiScaleFactor { get { return scaleHelper.ScaleFactor; } }
		float IModelChartDpiProvider.DpiScaleFactorX { get { return scaleHelper.ScaleFactor.Width; } }
		float IModelChartDpiProvider.DpiScaleFactorY { get { return scaleHelper.ScaleFactor.Height; } }
		public DXFont ScaleFont(DXFont font) {
			// A DXFont has no direct scaling path here, so it is converted to a GDI+ Font, scaled,
			// and converted back; the using block disposes the temporary GDI+ font after
			// conversion.
			using (Font gdiPlusFont = SystemDrawingConverter.CreateFont(font, (GdiPlusFontProvider)null)) {
				return SystemDrawingConverter.CreateDXFont(XPaint.ScaleFont(gdiPlusFont, scaleHelper.ScaleDpi));
			}
		}
		public Font ScaleFont(Font font) {
			return XPaint.ScaleFont(font, scaleHelper.ScaleDpi);
		}
	}
}
