/*
 * Declares what every chart kind shares, combining invalidation, drawing object, disposal, aspect,
 * batch update and cloning contracts with chart state. Three members return images: two
 * GetCachedImage overloads, one of which takes a DPI scale and a DPI provider, and GetChartImage.
 * Referenced ranges are offered as chart ranges or as formula ranges, and the formula ranges can
 * be limited to one worksheet.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
	public interface IChartBase : CYMENEX.Office.Drawing.ISupportsInvalidate, IDrawingObject, IDisposable, CYMENEX.Office.Drawing.ISupportsNoChangeAspect, CYMENEX.Utils.IBatchUpdateable, CYMENEX.Office.ICloneable<IChartBase> {
		DocumentModel DocumentModel { get; }
		bool IsRegularChart { get; }
		bool Is3DChart { get; }
		bool IsProtected { get; }
		bool IsSupported { get; }
		bool BlackAndWhiteMode { get; set; }
		bool PlotVisibleOnly { get; }
		void UpdateData();
		OfficeImage GetCachedImage(Size size);
		OfficeImage GetCachedImage(Size size, float dpiScale, object dpiProvider);
		OfficeImage GetChartImage(Size size);
		ChartBase CreateModelChart();
		CYMENEX.Charts.Model.IController Controller { get; }
		ModelShapeCustomGeometry GetCalculatedGeometry(float width, float height);
		ShapeProperties ShapeProperties { get; }
		ChartReferencedRanges GetReferencedRanges();
		FormulaReferencedRanges GetAllReferencedRanges();
		FormulaReferencedRanges GetAllReferencedRanges(Worksheet sheet);
		bool IsInvalidateLocked { get; set; }
		void UpdateDataReferences();
	}
}
