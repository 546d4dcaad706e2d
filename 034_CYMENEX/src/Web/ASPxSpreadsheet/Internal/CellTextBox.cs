/*
 * Turns one laid-out cell text box of a page into a TextCellContainer for the web spreadsheet. The
 * bounds rectangles and the fill colour are computed on first read and then cached, and the
 * text-wrapper and fill bounds read CellContainerSizeBounds, so they are measured from the cell
 * container's corner. GetCellContainer is the entry point: it builds the container, adds a wrapper
 * and fill box for complex cells, then attaches a plain or hyperlink text cell with its calculated
 * style.
 */
using System;
using System.Linq;
using System.Drawing;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
using System.Drawing.Drawing2D;
using CYMENEX.SyvoRia.DocumentFormat.OpenXml.Office2010.Excel;
using CYMENEX.XtraPrinting.Native;
using System.Text.RegularExpressions;
using CYMENEX.SyvoRia.Utils;
using Convert = System.Convert;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	class CellTextBox {
		CellTextBoxBase VisualCellTextBox {get; set; }
		bool IsComplexCell {get; set;}
		Page LayoutPage {get; set;}
		SpreadsheetRenderHelper RenderHelper { get; set; }

		Rectangle cellContainerSizeBounds = Rectangle.Empty;
		Rectangle textWrapperSizeBounds = Rectangle.Empty;
		Rectangle fillContainerSizeBounds = Rectangle.Empty;
		string fillColorHtml = string.Empty;

		/// <summary>
		/// Separate flags are kept because a computed result may itself equal Rectangle.Empty or an
		/// empty string, which would otherwise be recomputed on every read.
		/// </summary>
		bool fillColorInitialized = false;
		bool cellContainerSizeBoundsInitialized = false;
		bool texWrapperSizeBoundsInitialized = false;
		bool fillContainerSizeBoundsInitialized = false;

		public Rectangle CellContainerSizeBounds {
			get { 
				if(!cellContainerSizeBoundsInitialized) {
					cellContainerSizeBounds = GetCellContainerSizeBounds();
					cellContainerSizeBoundsInitialized = true;
				}
				return cellContainerSizeBounds;
			 }
		}
		public Rectangle TextWrapperSizeBounds {
			get {
				if(!texWrapperSizeBoundsInitialized) {
					textWrapperSizeBounds = GetTextWrapperSizeBounds();
					texWrapperSizeBoundsInitialized = true;
				}
				return textWrapperSizeBounds; 
			 }
		}
		public Rectangle FillContainerSizeBounds { 
			get  { 
				if(!fillContainerSizeBoundsInitialized) {
					fillContainerSizeBounds = GetFillContainerSizeBounds();
					fillContainerSizeBoundsInitialized = true; 
				}
				return fillContainerSizeBounds; 
			} 
		}
		/// <summary>
		/// A fill box is only added for complex cells that actually have a background colour.
		/// </summary>
		public bool FillContainerRequired { get {
			return IsComplexCell && !string.IsNullOrEmpty(FillColorHtml);
		} }
		public bool TextWrapperRequired {get {return IsComplexCell ;}}
		public string FillColorHtml {  
			get { 
				if(!fillColorInitialized) {
					var fill = VisualCellTextBox.GetFill(LayoutPage.DocumentLayout.DocumentModel);
					// An empty back colour gives an empty string; otherwise the colour is rebuilt
					// from its ARGB value, so ToHtml yields a hex form such as "#336699" for ARGB
					// FF336699, and the alpha part is not carried over.
					fillColorHtml = fill. PatternFill.BackColor.IsEmpty  ? string.Empty : System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb( fill.PatternFill.BackColor.ToArgb()));
					fillColorInitialized = true;
				}
				return fillColorHtml;
			
			}
		}
		/// <summary>
		/// Not cached: each read asks the layout box for its position again, and Cell reads the
		/// sheet at that position.
		/// </summary>
		public CellPosition CellDisplayPosition {get{return VisualCellTextBox.GetCellPosition(LayoutPage);}}
		public ICell Cell { get { return LayoutPage.Sheet[CellDisplayPosition]; } }

		public CellTextBox(SpreadsheetRenderHelper renderHelper, CellTextBoxBase box, bool isComplex, Page layoutPage) {
			VisualCellTextBox = box;
			IsComplexCell = isComplex;
			LayoutPage = layoutPage;
			RenderHelper = renderHelper;
		}

		public TextCellContainer GetCellContainer() {
			// The fill colour is passed even for simple cells, where no separate fill box is
			// created.
			TextCellContainer cc = new TextCellContainer(RenderHelper, CellContainerSizeBounds, CellDisplayPosition, FillColorHtml);
			if(TextWrapperRequired)
				cc.SetTextBoxWrapper(new TextBoxWrapperContainer(TextWrapperSizeBounds));
			if(FillContainerRequired)
				cc.SetFillBox(new FillBoxContainer(FillContainerSizeBounds));
			var textContainer = GetTextContainer();
			// Styling runs after the text cell exists because it may attach a style and always
			// sets the digital flag on it.
			CalculateCellStyle(ref textContainer);
			cc.SetTextCell(textContainer);
			
			return cc;
		}
		protected TextCell GetTextContainer() {
			// A box with no backing cell produces a text cell with null text info.
			if(!VisualCellTextBox.HasCell)
				return GetTextContainerBase(null);
			// A negative index means the cell has no hyperlink, so a plain text cell is used.
			int hyperlinkIndex = LayoutPage.Sheet.Hyperlinks.GetHyperlink(Cell);
			if(hyperlinkIndex < 0)
				return GetTextContainerBase(GetCellTextInfo());
			LinkCell cell = new LinkCell(RenderHelper, GetCellTextInfo(), TextWrapperSizeBounds);
			ModelHyperlink hyperlink = LayoutPage.Sheet.Hyperlinks[hyperlinkIndex];
			string url = ClearUrl(hyperlink.TargetUri);
			// The last argument is true only when the hyperlink has a non-null expression with at
			// least one item.
			cell.SetLinkProperties(url, hyperlink.TooltipText, hyperlink.Expression != null && hyperlink.Expression.Count>0);

			return cell;
		}
		protected TextCellTextInfo GetCellTextInfo() {
			var foregroundFormat = LayoutPage.DocumentLayout.DisplayFormatBuilder.CreateForegroundFormat(LayoutPage, VisualCellTextBox, 
				new DefaultCellErrorTextProvider(), LayoutPage.DocumentLayout.DocumentModel, true, false);
			var nfInfo = foregroundFormat.NFAsteriskResult;
			// When the format has no asterisk result, -1 and '\0' stand for "no repeat-fill
			// position or symbol".
			int textPos = nfInfo?.TextPosition ?? -1;
			char symbol = nfInfo?.Symbol ?? '\0';
			return new TextCellTextInfo(foregroundFormat.TextToMeasure, textPos, symbol);
		}
		protected void CalculateCellStyle(ref TextCell textContainer) {
			CellStyle style = GetCalculatedStyle();
			// Simple cells have no wrapper element, so paddings are derived from how the text
			// bounds sit inside the cell bounds.
			if(!IsComplexCell) {
				StyleHelper.ApplyPaddings(style, TextWrapperSizeBounds, CellContainerSizeBounds);
			}
			// A style is attached only when it differs from the defaults; the digital flag is set
			// either way.
			if(!style.IsDefaultStyleSettings()) {
				textContainer.SetCellStyle(style);
			}
			textContainer.SetCellIsDigital(style.isDigital);
		}
		protected TextCell GetTextContainerBase(TextCellTextInfo textInfo) {
			return new TextCell(RenderHelper, textInfo, TextWrapperSizeBounds);
		}
		protected CellStyle GetCalculatedStyle() {
			CellStyle style = null;
			if(VisualCellTextBox.HasCell)
				style = StyleHelper.CreateStyle(LayoutPage.DocumentLayout.DocumentModel, VisualCellTextBox.DisplayFormat, Cell);
			else
				style = StyleHelper.CreateStyle(LayoutPage.DocumentLayout.DocumentModel, VisualCellTextBox.DisplayFormat);
			return style;
		}
		protected Rectangle GetCellContainerSizeBounds() {
			Rectangle bounds = Rectangle.Empty;
			if(IsComplexCell) {
				// Complex cells use the clip bounds, limited to the page, instead of the plain web
				// bounds.
				bounds = GetWebClipBounds();
			} else {
				bounds = VisualCellTextBox.GetWebBounds(LayoutPage);
			}
			return bounds;
		}
		protected Rectangle GetWebClipBounds() {
			Rectangle bounds = VisualCellTextBox.GetClipBounds(LayoutPage);
			// Intersect clamps the rectangle to the page; with no overlap it becomes
			// Rectangle.Empty.
			bounds.Intersect(LayoutPage.Bounds);
			Point offsetPoint = Point.Empty;
			// Moves the origin to the near edge of the page's first visible column and row; e.g. a
			// Near of 120 and bounds X of 150 give X 30.
			offsetPoint.X = -LayoutPage.GridColumns.ActualFirst.Near;
			offsetPoint.Y = -LayoutPage.GridRows.ActualFirst.Near;
			bounds.Offset(offsetPoint);
			return bounds;
		}
		protected Rectangle GetTextWrapperSizeBounds() {
			Rectangle bounds = VisualCellTextBox.GetTextBounds(LayoutPage);
			Point offsetPoint = Point.Empty;
			offsetPoint.X = -LayoutPage.GridColumns.ActualFirst.Near;
			offsetPoint.Y = -LayoutPage.GridRows.ActualFirst.Near;
			bounds.Offset(offsetPoint);
			// For complex cells the text is placed inside the cell container, so its coordinates
			// are made relative to that container; e.g. text X 30 in a container at X 20 becomes
			// 10.
			if(IsComplexCell) {
				offsetPoint = Point.Empty;
				offsetPoint.X = -CellContainerSizeBounds.X;
				offsetPoint.Y = -CellContainerSizeBounds.Y;
				bounds.Offset(offsetPoint);
			}
			return bounds;
		}
		protected Rectangle GetFillContainerSizeBounds() {
			Rectangle bounds = VisualCellTextBox.GetFillBounds(LayoutPage);
			bounds.Intersect(LayoutPage.Bounds);
			Point offsetPoint = Point.Empty;
			offsetPoint.X = -LayoutPage.GridColumns.ActualFirst.Near;
			offsetPoint.Y = -LayoutPage.GridRows.ActualFirst.Near;
			bounds.Offset(offsetPoint);
			offsetPoint = Point.Empty;
			// Unlike the text bounds, fill bounds are always made relative to the cell container,
			// whether or not the cell is complex.
			offsetPoint.X -= CellContainerSizeBounds.X;
			offsetPoint.Y -= CellContainerSizeBounds.Y;
			bounds.Offset(offsetPoint);
			return bounds;
		}
		private string ClearUrl(string url) {
			// Any target starting with "data:", "javascript:" or "vbscript:" is dropped, ignoring case and whitespace around the
			// scheme and colon, so such links are rendered with an empty URL. Other targets pass
			// through unchanged.
			Regex safe = new Regex(@"^\s*(data|javascript|vbscript)\s*:\s*", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
			return safe.IsMatch(url) ? string.Empty : url;
		}
	}
}
