/*
 * Builds DrawingColor values for RTF shape import from the shared ShapePropertiesInfo.
 * ProcessColorCore first looks for an HsvInfo under the color keyword; if one is found, it maps
 * that record's integer color, scheme color and tint or shade onto the color. Otherwise it assigns
 * a plain RGB value and falls back to the caller's default. The fill subclass applies the opacity
 * keyword before the color and uses white as the default.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System.Drawing;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfColorPropertiesHelper
	abstract class RtfColorPropertiesHelper<T> : RtfPropertyImportHelperBase<T> {
		protected RtfColorPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		/// <summary>
		/// The raw value is scaled so that 65536 maps to 1.0; for example, 32768 becomes 32768 /
		/// 65536 = 0.5 before it reaches SetupFillOpacity.
		/// </summary>
		protected void ProcessOpacityKeyword(DrawingColor color, string keyword) {
			ShapePropertiesInfo.TrySetProperty(keyword,
				value => BinaryDrawingImportHelper.SetupFillOpacity(color, value / 65536d));
		}
		/// <summary>
		/// Returns true when the keyword held an HSV record or an explicit RGB color, and false
		/// when the default color was used; a color is assigned in every case.
		/// </summary>
		protected bool ProcessColorCore(string colorKeyword, DrawingColor drawingColor, Color defaultColor) {
			HsvInfo hsvInfo = ShapePropertiesInfo.GetPropertyOrNull<HsvInfo>(colorKeyword);
			if (hsvInfo != null) {
				DrawingSolidFill fill = new DrawingSolidFill(PieceTable.DocumentModel);
				ProcessDrawingColor(drawingColor, hsvInfo);
				return true;
			}

			Color? retVal = ShapePropertiesInfo.GetNullableColorProperty(colorKeyword);
			drawingColor.AssignInfo(new DrawingColorModelInfo() { Rgb = retVal ?? defaultColor });
			return retVal != null;
		}
		void ProcessDrawingColor(DrawingColor drawingColor, HsvInfo hsvInfo) {
			DrawingColorModelInfo info = new DrawingColorModelInfo();
			info.Rgb = hsvInfo.IntColor.HasValue ? DrawingEffectsImportHelper.GetColorProperty(hsvInfo.IntColor.Value) : DXColor.Empty;
			if (hsvInfo.SchemeColor.HasValue)
				info.SchemeColor = hsvInfo.SchemeColor.Value;
			drawingColor.AssignInfo(info);
			// Tint takes precedence over shade, and a value of 255 adds no transform. Values are
			// rescaled from 0–255 to 0–100000, so a tint of 128 gives 128 * 100000 / 255 ≈ 50196.
			if (hsvInfo.Tint != null && hsvInfo.Tint != 255)
				drawingColor.Transforms.Add(new Office.Drawing.TintColorTransform(Utils.MathUtils.MulDivRoundChecked(hsvInfo.Tint.Value, 100000, 255)));
			else if (hsvInfo.Shade != null && hsvInfo.Shade != 255)
				drawingColor.Transforms.Add(new Office.Drawing.ShadeColorTransform(Utils.MathUtils.MulDivRoundChecked(hsvInfo.Shade.Value, 100000, 255)));
		}
	}
	#endregion 

	#region RtfFillPropertiesHelperBase
	abstract class RtfFillPropertiesHelperBase<T> : RtfColorPropertiesHelper<T> {
		protected RtfFillPropertiesHelperBase(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		protected bool ProcessFillColorCore(DrawingColor drawingColor, string fillColorKeyword, string fillColorOpacityKeyword) {
			return ProcessFillColorCore(drawingColor, fillColorKeyword, fillColorOpacityKeyword, Color.White);
		}
		protected bool ProcessFillColorCore(DrawingColor drawingColor, string fillColorKeyword, string fillColorOpacityKeyword, Color defaultColor) {
			ProcessOpacityKeyword(drawingColor, fillColorOpacityKeyword);
			return ProcessColorCore(fillColorKeyword, drawingColor, defaultColor);
		}
	}
	#endregion
}
