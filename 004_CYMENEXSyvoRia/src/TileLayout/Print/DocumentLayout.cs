/*
 * Holds one slot per sheet for that sheet's print layout, and exposes the print unit manager, font
 * cache and unit converter that the layouts share. The Visit methods hand this object to an
 * IPrintLayoutVisitor together with the printing system or the sheet, so the visitor chooses how
 * each kind is handled.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Printing;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class DocumentLayout : IPrintDocumentLayout, IDisposable
{
	private readonly DocumentModel documentModel;
	private readonly ISheetLayout[] sheetLayouts;
	private readonly PrintLayoutUnitManager layoutUnitManager;

	public DocumentLayout(DocumentModel documentModel, int sheetCount)
	{
		Guard.ArgumentNotNull(documentModel, "documentModel");

		this.documentModel = documentModel;
		// The array length is fixed by sheetCount, and every slot starts null.
		sheetLayouts = new ISheetLayout[sheetCount];
		layoutUnitManager = documentModel.PrintLayoutUnitManager;
	}

	public DocumentModel DocumentModel { get { return documentModel; } }
	public ISheetLayout[] SheetLayouts { get { return sheetLayouts; } }
	public PrintLayoutUnitManager LayoutUnitManager { get { return layoutUnitManager; } }
	public FontCache FontCache { get { return LayoutUnitManager.FontCache; } }
	public DocumentLayoutUnitConverter LayoutUnitConverter { get { return FontCache.UnitConverter; } }

	/// <summary>
	/// Counts pages across the slots: an empty slot adds nothing, a WorksheetLayout adds its page
	/// count and any other layout adds one. Example: a worksheet layout with 3 pages, an empty slot
	/// and one other layout total 4.
	/// </summary>
	public int GetTotalPagesCount()
	{
		int result = 0;
		for (int i = 0; i < sheetLayouts.Length; i++)
		{
			ISheetLayout layout = sheetLayouts[i];
			if (layout == null) continue;
			WorksheetLayout worksheetLayout = layout as WorksheetLayout;
			if (worksheetLayout != null)
				result += worksheetLayout.Pages.Count;
			else
				result += 1;
		}
		return result;
	}

	public void Reset()
	{
		Dispose();
	}

	public void Dispose()
	{
	}

	#region IPrintDocumentLayout Members

	FontCache IPrintDocumentLayout.CustomFontCache { get { return FontCache; } }

	public void Visit(PrintingSystemBase printingSystem, IPrintLayoutVisitor visitor)
	{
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

	#endregion
}
