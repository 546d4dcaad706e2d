/*
 * Holds the print layout for one document model: the list of page sets, the header/footer layout
 * and a DocumentLayoutCache built once in the constructor. The cache gets border line thicknesses,
 * two- and four-pixel text paddings and max digit widths, converted with the model's layout unit
 * converter or its column-width service. Reset empties the page sets, the header/footers and the
 * cache's display entries, but keeps the values computed at construction. The Visit methods hand
 * this layout to a visitor, which does the work.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public class DocumentLayout : IPrintDocumentLayout
	{
		readonly DocumentModel documentModel;
		readonly DocumentLayoutCache cache;
		readonly List<IPageSet> pageLayout;
		readonly PageSetHeaderFooterLayout headerFooterLayout;
		public DocumentLayout(DocumentModel documentModel)
		{
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			this.cache = CreateCache();
			this.pageLayout = new List<IPageSet>();
			this.headerFooterLayout = new PageSetHeaderFooterLayout();
		}
		#region Properties
		public DocumentModel DocumentModel { get { return documentModel; } }
		public DocumentLayoutCache Cache { get { return cache; } }
		public List<IPageSet> PageLayout { get { return pageLayout; } }
		public PageSetHeaderFooterLayout HeaderFooterLayout { get { return headerFooterLayout; } }
		#endregion
		DocumentLayoutCache CreateCache()
		{
			DocumentLayoutCache cache = new DocumentLayoutCache();
			DocumentLayoutUnitConverter unitConverter = documentModel.LayoutUnitConverter;
			// Reset keeps the thickness, padding and digit-width values, so they are computed only
			// here.
			CreateLinePixelThicknessCache(cache.LineThicknessCache, unitConverter);
			CreateTextPixelsPaddings(cache, unitConverter);
			CreateColumnWidth(cache, documentModel);
			return cache;
		}
		/// <summary>
		/// Each style in the shared table gets one entry. A zero width stays 0 and Hair is pinned
		/// to 1. Any other width is converted from screen pixels at screen DPI to layout units and
		/// rounded, with a floor of 1, so a nonzero style never maps to 0.
		/// </summary>
		void CreateLinePixelThicknessCache(Dictionary<XlBorderLineStyle, int> cache, DocumentLayoutUnitConverter unitConverter)
		{
			Dictionary<XlBorderLineStyle, int> table = BorderInfo.LinePixelThicknessTable;
			foreach (XlBorderLineStyle lineStyle in table.Keys)
			{
				int screenThickness = table[lineStyle];
				if (screenThickness != 0)
				{
					if (lineStyle == XlBorderLineStyle.Hair)
						cache.Add(lineStyle, 1);
					else
						cache.Add(lineStyle, Math.Max(1, (int)Math.Round(unitConverter.PixelsToLayoutUnitsF(screenThickness, unitConverter.ScreenDpi))));
				}
				else
					cache.Add(lineStyle, 0);
			}
		}
		void CreateTextPixelsPaddings(DocumentLayoutCache cache, DocumentLayoutUnitConverter unitConverter)
		{
			int paddings = CreateTwoPixelsPadding(unitConverter);
			cache.TwoPixelsPadding = paddings;
			// Four-pixel padding is twice the rounded two-pixel value, not rounded on its own: if
			// 2 px converts to 6.4 units, TwoPixelsPadding is 6 and FourPixelsPadding is 12, not
			// 13.
			cache.FourPixelsPadding = paddings * 2;
		}
		/// <summary>
		/// Virtual and reached from the constructor through CreateCache, so an override runs before
		/// a derived class's constructor body and cannot rely on fields set there.
		/// </summary>
		protected virtual int CreateTwoPixelsPadding(DocumentLayoutUnitConverter unitConverter)
		{
			return (int)Math.Round(unitConverter.Pixels96DPIToLayoutUnitsF(2, unitConverter.ScreenDpiX));
		}
		void CreateColumnWidth(DocumentLayoutCache cache, DocumentModel documentModel)
		{
			IColumnWidthCalculationService service = documentModel.GetService<IColumnWidthCalculationService>();
			cache.MaxDigitWidth = service.CalculateMaxDigitWidthInLayoutUnits(documentModel);
			cache.MaxDigitWidthInPixels = service.CalculateMaxDigitWidthInPixels(documentModel);
		}
		public void Reset()
		{
			pageLayout.Clear();
			headerFooterLayout.Clear();
			cache.Clear();
		}
		/// <summary>
		/// This layout supplies no custom font cache.
		/// </summary>
		CYMENEX.Office.Drawing.FontCache IPrintDocumentLayout.CustomFontCache { get { return null; } }
		public void Visit(PrintingSystemBase printingSystem, IPrintLayoutVisitor visitor)
		{
			// Double dispatch: the visitor does the work and receives this layout.
			visitor.Visit(printingSystem, this);
		}
		public void Visit(Chartsheet chartsheet, int index, IPrintLayoutVisitor visitor)
		{
			visitor.Visit(chartsheet, index, this);
		}
		public void Visit(Worksheet sheet, int index, IPrintLayoutVisitor visitor)
		{
			visitor.Visit(sheet, index, this);
		}
	}
}
