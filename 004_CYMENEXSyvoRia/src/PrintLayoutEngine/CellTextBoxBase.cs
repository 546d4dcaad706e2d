/*
 * Lays out the text box for one cell: subclasses supply the box geometry and the worksheet
 * position from a page's column and row grids, and this class turns those into cell lookups and
 * text bounds. It stores the box's format index into the layout cache and a pivot-indent flag,
 * plus a settable clip column range and text width. GetTextBounds goes from box bounds to the
 * cached format, then the cached font, then font info. It passes them to TextBoundsCalculator
 * together with the indent type chosen in GetIndentType.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine
{
	public abstract class CellTextBoxBase
	{
		/// <summary>
		/// Index into DocumentLayoutCache.FormatCache; GetFormat needs it to name an entry that
		/// exists in the cache it is given.
		/// </summary>
		private readonly int displayFormatIndex;
		private readonly bool hasPivotIndent;
		private short clipFirstColumnIndex;
		private short clipLastColumnIndex;
		private int textWidth;
		public abstract bool HasCell { get; }
		public abstract Rectangle GetBounds(PageGrid gridColumns, PageGrid gridRows);
		public abstract Rectangle GetFillBounds(PageGrid gridColumns, PageGrid gridRows);
		public abstract Rectangle GetClipBounds(PageGrid gridColumns, PageGrid gridRows);
		public abstract CellPosition GetCellPosition(PageGrid gridColumns, PageGrid gridRows);
		protected CellTextBoxBase(int displayFormatIndex, bool hasPivotIndent)
		{
			this.displayFormatIndex = displayFormatIndex;
			this.hasPivotIndent = hasPivotIndent;
		}
		public short ClipFirstColumnIndex { get { return clipFirstColumnIndex; } set { clipFirstColumnIndex = value; } }
		public short ClipLastColumnIndex { get { return clipLastColumnIndex; } set { clipLastColumnIndex = value; } }
		public int TextWidth { get { return textWidth; } set { textWidth = value; } }
		public bool HasPivotIndent { get { return hasPivotIndent; } }
		public int DisplayFormatIndex { get { return displayFormatIndex; } }
		public VariantValue GetCellValue(Worksheet sheet, PageGrid gridColumns, PageGrid gridRows)
		{
			CellPosition position = GetCellPosition(gridColumns, gridRows);
			// The position is computed even when HasCell is false, but the sheet is read only when
			// a cell exists; otherwise VariantValue.Empty comes back.
			return HasCell ? sheet[position].Value : VariantValue.Empty;
		} 
		public ICell TryGetCell(Worksheet sheet, PageGrid gridColumns, PageGrid gridRows)
		{
			CellPosition position = GetCellPosition(gridColumns, gridRows);
			// Returns null instead of touching the sheet when the box has no cell, so callers must
			// check the result.
			return HasCell ? sheet[position] : null;
		}
		public CachedDisplayFormat GetFormat(DocumentLayoutCache cache)
		{
			return cache.FormatCache[displayFormatIndex];
		}
		public Rectangle GetTextBounds(DocumentModel documentModel, DocumentLayoutCache cache, PageGrid gridColumns, PageGrid gridRows)
		{
			Rectangle bounds = GetBounds(gridColumns, gridRows);
			CachedDisplayFormat format = GetFormat(cache);
			CachedDisplayFont cachedFont = format.GetCachedFont(cache.FontCache);
			CYMENEX.Office.Drawing.FontInfo fontInfo = cachedFont.CreateFontInfo(documentModel);
			return TextBoundsCalculator.CreateTextBounds(documentModel, cache, bounds, format.Alignment, GetIndentType(format), fontInfo, cachedFont.Script);
		}
		public DisplayTextIndentType GetIndentType(CachedDisplayFormat format)
		{
			// Icon-set indent from painted conditional formatting wins: a box with both an
			// icon-set indent and a pivot indent gets Icon.
			if (format.PaintedCFInfo.HasIconSetIndent)
				return DisplayTextIndentType.Icon;
			if (HasPivotIndent)
				return DisplayTextIndentType.Pivot;
			return DisplayTextIndentType.Normal;
		}
	}
}
