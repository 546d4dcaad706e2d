/*
 * Holds the layout data for printed header and footer sections. Each section part keeps its text
 * runs and an optional picture. Each text run turns its field codes into plain text for a given
 * page, and its page-number codes take their offsets from PageModifiers in the order the codes
 * appear.
 */
using System.Drawing;
using System.Text;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.TileLayout.Print {
	#region HeaderFooterLayoutItemPart
	public class HeaderFooterLayoutItemPart {
		readonly List<HeaderFooterTextRun> textRuns;
		readonly CYMENEX.SyvoRia.Model.HeaderFooterSection section;
		public HeaderFooterLayoutItemPart(CYMENEX.SyvoRia.Model.HeaderFooterSection section) {
			this.textRuns = new List<HeaderFooterTextRun>();
			this.section = section;
		}
		public HeaderFooterPictureBox PictureBox { get; set; }
		public List<HeaderFooterTextRun> TextRuns { get { return textRuns; } }
		/// <summary>
		/// A part with no runs and no picture counts as empty.
		/// </summary>
		public bool IsEmpty { get { return textRuns.Count == 0 && PictureBox == null; } }
		public CYMENEX.SyvoRia.Model.HeaderFooterSection Section { get { return section; } }
		public bool HasTotalPages { get; set; }
	}
	#endregion
	#region HeaderFooterTextRun
	public class HeaderFooterTextRun {
		readonly List<int> pageModifiers;
		readonly string text;
		readonly int fontIndex;
		readonly CYMENEX.Office.Drawing.FontInfo fontInfo;
		public HeaderFooterTextRun(string text, int fontIndex, CYMENEX.Office.Drawing.FontInfo fontInfo) {
			this.pageModifiers = new List<int>();
			this.text = text;
			this.fontIndex = fontIndex;
			this.fontInfo = fontInfo;
		}
		public string Text { get { return text; } }
		public int FontIndex { get { return fontIndex; } }
		public CYMENEX.Office.Drawing.FontInfo FontInfo { get { return fontInfo; } }
		public List<int> PageModifiers { get { return pageModifiers; } }
		/// <summary>
		/// Only a run whose whole text is exactly &amp;G counts as a picture run.
		/// </summary>
		public bool IsPictureRun { get { return text == "&G"; } }
		public CYMENEX.SyvoRia.Model.RunFontInfo GetRunFontInfo(CYMENEX.SyvoRia.Model.DocumentModel documentModel) {
			// A negative font index yields null; any other index is looked up in the document's
			// font cache.
			return FontIndex < 0 ? null : documentModel.Cache.FontInfoCache[FontIndex];
		}
		/// <summary>
		/// &amp;A expands to the sheet name, &amp;Z to the file path, &amp;F to the file name, and
		/// &amp;P and &amp;N to the page index and total page count plus their modifiers.
		/// &amp;&amp; becomes a single &amp;, and any other &amp;x is copied as it is. Example:
		/// "Page &amp;P of &amp;N" with modifiers 1 and 0, page index 0 and 5 pages gives "Page 1
		/// of 5".
		/// </summary>
		public string GetPlainText(CYMENEX.SyvoRia.Model.InternalSheetBase sheet, StringBuilder stringBuilder, int pageIndex, int totalPagesCount) {
			// The builder is shared scratch space, so it is cleared before each use.
			stringBuilder.Clear();
			bool specialSymbol = false;
			int modifierIndex = 0;
			for (int i = 0; i < text.Length; i++) {
				char ch = text[i];
				if (specialSymbol) {
					if (ch == 'A')
						stringBuilder.Append(sheet.Name);
					else if (ch == 'Z')
						stringBuilder.Append(CYMENEX.SyvoRia.Model.FileInfoHelper.GetFilePath(sheet));
					else if (ch == 'F')
						stringBuilder.Append(CYMENEX.SyvoRia.Model.FileInfoHelper.GetFileName(sheet));
					else if (ch == 'P')
						stringBuilder.Append(GetModifiedPageNumber(pageIndex, modifierIndex++));
					else if (ch == 'N')
						stringBuilder.Append(GetModifiedPageNumber(totalPagesCount, modifierIndex++));
					else if (ch == '&')
						stringBuilder.Append(ch);
					else
						stringBuilder.Append("&" + ch);
					// Each code consumes exactly one following character, so a lone & at the end
					// of the text adds nothing.
					specialSymbol = false;
				}
				else if (ch == '&')
					specialSymbol = true;
				else
					stringBuilder.Append(ch);
			}
			return stringBuilder.ToString();
		}
		string GetModifiedPageNumber(int pageNumber, int index) {
			// PageModifiers needs one entry for each &P or &N in the text, or this index runs past
			// its end.
			pageNumber += pageModifiers[index]; 
			return pageNumber.ToString();
		}
	}
	#endregion
	#region HeaderFooterPictureBox
	public class HeaderFooterPictureBox {
		readonly SizeF clipSize;
		readonly RectangleF imageBounds;
		readonly CYMENEX.SyvoRia.Model.HFPicture picture;
		public HeaderFooterPictureBox(SizeF clipSize, RectangleF imageBounds, CYMENEX.SyvoRia.Model.HFPicture picture) {
			this.clipSize = clipSize;
			this.imageBounds = imageBounds;
			this.picture = picture;
		}
		public SizeF ClipSize { get { return clipSize; } }
		public RectangleF ImageBounds { get { return imageBounds; } }
		public CYMENEX.SyvoRia.Model.HFPicture Picture { get { return picture; } }
	}
	#endregion
}
