/*
 * Builds the data for one spreadsheet tile that is sent to the browser: a Tile hashtable filled
 * from a layout Page through a RenderParser. The parser turns the page's text boxes, drawings,
 * border lines, merged ranges and comments into hashtables or containers with short keys, and each
 * container's GetNonDefaultProperties leaves out values that equal their defaults to keep the
 * output small. Tile calls the parser's Get methods one after another and adds each non-empty list
 * together with a checksum from the render helper. The render helper's DisplayedPictures and
 * DisplayedComments sets are shared by the parsers of different tiles, so a picture or comment
 * already emitted for one tile is not emitted again for another. HeaderInfo builds row or column
 * header data for a tile and pads it to the full tile size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using CYMENEX.Data.Utils;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Utils;
using CYMENEX.Web;
using CYMENEX.Web.Internal;
using CYMENEX.Utils;
using CYMENEX.Web.ASPxSpreadsheet.Server;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	/// <summary>
	/// Cell formatting under short property names. Every setter ANDs DefaultSettings with whether
	/// the new value equals its default, so the flag stays false once any non-default value has
	/// been set, even if the default is set again later.
	/// </summary>
	[Serializable]
	public class CellStyle {
		public const string DefaultFontName = "Calibri";
		public const double DefaultFontSize = 11.0;
		public const string DefaultTextAlign = "left";
		public const string DefaultDigitalAlign = "right";
		public const string DefaultVerticalAlign = "bottom";
		public const string DefaultPaddings = "0px 0px 0px 2px";
		public const string DefaultFontColor = "#000000";
		public const string DefaultDisplay = "table-cell";

		string fontName = DefaultFontName;
		double fontSize = DefaultFontSize;
		string fontColor = DefaultFontColor;
		string textAlign = DefaultTextAlign;
		string verticalAlign = DefaultVerticalAlign;
		string display = DefaultDisplay;
		string paddings = DefaultPaddings;

		/// <summary>
		/// Set by the TA setter: true for "right", false for "left", and left unchanged for any
		/// other alignment.
		/// </summary>
		internal bool isDigital;

		bool DefaultSettings = true;
		public string FC { get { return fontColor; } set { DefaultSettings &= DefaultFontColor == value; fontColor = value; } }
		public string FN { get { return fontName; } set { DefaultSettings &= value == DefaultFontName; fontName = value; } }
		public double FS { get { return fontSize; } set { DefaultSettings &= value == DefaultFontSize; fontSize = value; } }
		int isBold;
		/// <summary>
		/// The style flags are treated as 0 or 1. Any nonzero value clears DefaultSettings, but
		/// GetNonDefaultProperties adds the flag only when it is exactly 1, so B = 2 makes the
		/// style non-default yet leaves B out of the output.
		/// </summary>
		public int B { get { return isBold; } set { isBold = value; DefaultSettings &= (value == 0); } }
		int isUnderline;
		public int U { get { return isUnderline; } set { isUnderline = value; DefaultSettings &= (value == 0); } }
		int isItalic;
		public int I { get { return isItalic; } set { isItalic = value; DefaultSettings &= (value == 0); } }
		int isStrike;
		public int S { get { return isStrike; } set { isStrike = value; DefaultSettings &= (value == 0); } }
		/// <summary>
		/// Both "left" and "right" count as default alignment here. "right" also marks the cell as
		/// digital.
		/// </summary>
		public string TA { get { return textAlign; }
			set {
				if (value == DefaultTextAlign) isDigital = false;
				if (value == DefaultDigitalAlign) isDigital = true;

				DefaultSettings &= (value == DefaultTextAlign || value == DefaultDigitalAlign);
				textAlign = value;
			}
		}
		public string VA { get { return verticalAlign; } set {	DefaultSettings &= value == DefaultVerticalAlign; verticalAlign = value; }	}
		public string D { get { return display; } set { DefaultSettings &= value == DefaultDisplay; display = value; }	}
		public string P { get { return paddings; } 
			set {
				DefaultSettings &= value == DefaultPaddings;
				paddings = value;
			}
		}
		int isWrap;
		public int W { get { return isWrap; } set { DefaultSettings &= (value == 0); isWrap = value; } }

		public bool IsDefaultStyleSettings() {
			return this.DefaultSettings;
		}
		/// <summary>
		/// Compares the current values with the defaults and ignores the sticky flag, so a property
		/// that was set back to its default is omitted. TA is omitted for both "left" and "right".
		/// </summary>
		public Hashtable GetNonDefaultProperties() {
			Hashtable hash = new Hashtable();
			if (FC != DefaultFontColor) hash.Add("FC", FC);
			if (FN != DefaultFontName) hash.Add("FN", FN);
			if (FS != DefaultFontSize) hash.Add("FS", FS);
			if (B == 1) hash.Add("B", B);
			if (I == 1) hash.Add("I", I);
			if (S == 1) hash.Add("S", S);
			if (U == 1) hash.Add("U", U);
			if (TA != DefaultTextAlign && TA != DefaultDigitalAlign)
				hash.Add("TA", TA);
			if (VA != DefaultVerticalAlign) hash.Add("VA", VA);
			if (D != DefaultDisplay) hash.Add("D", D);
			if (P != DefaultPaddings) hash.Add("P", P);
			if (W == 1) hash.Add("W", W);
			return hash;
		}
	}
	[Serializable]
	public class ImageContainer {
		/// <summary>
		/// Bounds packed as width, height, top, left. BorderLine and CommentContainer use the same
		/// order.
		/// </summary>
		public int[] S { get; private set; }
		public string[] P { get; set; }
		public ImageContainer(Rectangle rect) {
			S = new int[] { rect.Width, rect.Height, rect.Top, rect.Left };
		}
		/// <summary>
		/// Packs every value as a string, in this order: url, drawing index, chart flag ("1" or
		/// "0"), z-order and drawing id.
		/// </summary>
		public void SetImageProperty(string url, int id, bool isChar, int zIndex, int gid){
			P= new string[] { url, id.ToString(), isChar ? "1" : "0", zIndex.ToString(), gid.ToString()};
		}
	}
	[Serializable]
	public class ImageLinkContainer : ImageContainer {
		public string[] L { get; private set; }
		public ImageLinkContainer(Rectangle rect) : base(rect) {
		}
		/// <summary>
		/// The url and the title are HTML-encoded before they are stored, and the bookmark flag
		/// becomes "1" or "0".
		/// </summary>
		public void SetLinkProperty(string url, bool isBookmark, string title) {
			L = new string[]{ HttpUtility.HtmlEncode(url), isBookmark?"1":"0", HttpUtility.HtmlEncode(title)};
		}
	}
	[Serializable]
	public class BorderLine {
		public int[] LayoutPosition { get; private set; }
		public string Color { get; private set; }
		public int Orientation { get; private set; }
		public int Style { get; private set; }
		public int[] GridPosition { get; set; }
		public BorderLine(Rectangle rect, Color color, int styleIndex, bool isVertical) {
			LayoutPosition = new int[] { rect.Width, rect.Height, rect.Top, rect.Left };
			// Color.FromArgb returns an unnamed color, so ToHtml gives the "#RRGGBB" form instead
			// of a color name, and any alpha is dropped.
			Color = ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(color.ToArgb()));
			Orientation = isVertical ? 1 : 0;
			Style = styleIndex;
		}
		/// <summary>
		/// position is the grid index the line lies on. firstIndex and lastIndex are the grid
		/// indices of the span it covers.
		/// </summary>
		public void SetGridLinePosition(int position, int firstIndex, int lastIndex) {
			GridPosition = new int[] { position, firstIndex, lastIndex };
		}
		/// <summary>
		/// Black is compared in the same "#RRGGBB" form the constructor produces, so black borders
		/// leave out "C".
		/// </summary>
		public bool ShouldSerializeColor() {
			return !string.IsNullOrEmpty(Color) && Color != ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(System.Drawing.Color.Black.ToArgb()));
		}
		public bool ShouldSerializeOrientation() {
			return Orientation == 1;
		}
		public bool ShouldSerializeLineStyle() {
			return Style != 0;
		}
		/// <summary>
		/// "S" and "G" are always added. "G" is null unless SetGridLinePosition was called first.
		/// Color, orientation and style are added only when they differ from black, horizontal and
		/// 0.
		/// </summary>
		public Hashtable GetNonDefaultProperties() {
			Hashtable hash = new Hashtable();
			hash.Add("S", LayoutPosition);
			if (ShouldSerializeColor()) hash.Add("C", Color);
			if (ShouldSerializeOrientation()) hash.Add("O", Orientation);
			if (ShouldSerializeLineStyle()) hash.Add("L", Style);
			hash.Add("G", GridPosition);
			return hash;
		}
	}
	[Serializable]
	public class CommentContainer {
		public int[] Position { get; private set; }
		public string Text { get; private set; }
		public int[] LayoutPosition { get; private set; }
		public bool IsVisible { get; private set; }
		/// <summary>
		/// IsHovered is set to the inverse of visibility while the text and bounds are read, and
		/// then the earlier value is put back, so the comment box's state is the same afterwards.
		/// </summary>
		public CommentContainer(CommentBox commentBox, Page layoutPage) {
			bool oldIsHovered = commentBox.IsHovered;
			Text = commentBox.GetNormalizedPlainText();
			// Row, column and comment index of the comment.
			Position = new int[] { commentBox.Reference.Row, commentBox.Reference.Column, commentBox.GetCommentIndex() };
			IsVisible = !commentBox.IsHidden;
			commentBox.IsHovered = !IsVisible;
			Rectangle webBounds = GetWebBounds(layoutPage, commentBox.Bounds);
			LayoutPosition = new int[] { webBounds.Width, webBounds.Height, webBounds.Top, webBounds.Left };
			commentBox.IsHovered = oldIsHovered;
		}
		public Hashtable GetNonDefaultProperties() {
			Hashtable hash = new Hashtable();
			hash.Add("P", Position);
			if (!string.IsNullOrEmpty(Text)) hash.Add("T", Text);
			if (IsVisible) hash.Add("V", 1);
			hash.Add("S", LayoutPosition);
			return hash;
		}
		/// <summary>
		/// Moves the bounds so that the near edges of the page's first actual column and row become
		/// the origin. Example: with column Near 300, row Near 100 and bounds at (350,120), the
		/// result is at (50,20).
		/// </summary>
		public Rectangle GetWebBounds(Page page, Rectangle bounds) {
			Rectangle layoutBounds = bounds;
			Point translate = Point.Empty;
			translate.X = - page.GridColumns.ActualFirst.Near;
			translate.Y = - page.GridRows.ActualFirst.Near;
			layoutBounds.Offset(translate);
			return layoutBounds;
		}
	}
	public partial class RenderParser {
		SpreadsheetRenderHelper RenderHelper;
		Page LayoutPage;
		/// <summary>
		/// Tile coordinates, used by PrepareGridIndex and CreateMergedCells.
		/// </summary>
		int ColIndex;
		int RowIndex;
		PanesType PaneType;
		/// <summary>
		/// These lists are only ever appended to, so calling a Get method twice on the same parser
		/// adds every item again.
		/// </summary>
		List<Hashtable> VisibleCells;
		List<ImageContainer> VisibleImages;
		List<Hashtable> VisibleBorders;
		List<Object> VisibleMergedCells;
		List<Hashtable> VisibleComments;
		public RenderParser(SpreadsheetRenderHelper renderHelper, Page page, int colIndex, int rowIndex, PanesType paneType) {
			LayoutPage = page;
			ColIndex = colIndex;
			RowIndex = rowIndex;
			PaneType = paneType;

			RenderHelper = renderHelper;
			VisibleCells = new List<Hashtable>();
			VisibleImages = new List<ImageContainer>();
			VisibleBorders = new List<Hashtable>();
			VisibleMergedCells = new List<Object>();
			VisibleComments = new List<Hashtable>();
		}
		/// <summary>
		/// Starts from the page size and takes 64 off the width when the tile reaches the
		/// worksheet's column limit, and 20 off the height when it reaches a row limit below
		/// IndicesChecker.MaxColumnCount. Both results are clamped at 0. Example: a width of 1000
		/// at the column limit gives 936.
		/// </summary>
		public int[] GetTileInfo(CellRange tileRange) {
			int height = LayoutPage.Bounds.Height;
			int width = LayoutPage.Bounds.Width;

			if (tileRange.RightColumnIndex >= tileRange.Worksheet.MaxColumnCount)
				width = Math.Max(width - 64, 0);
			if (tileRange.BottomRowIndex >= tileRange.Worksheet.MaxRowCount && tileRange.Worksheet.MaxRowCount < IndicesChecker.MaxColumnCount)
				height = Math.Max(height - 20, 0);
			return new int[] { width, height };
		}
		public List<Hashtable> GetVisibleCells() {
			// Simple boxes are added first, then complex ones, all into the same list.
			CreateTextBoxes(LayoutPage.Boxes, false);
			CreateTextBoxes(LayoutPage.ComplexBoxes, true);
			return VisibleCells;
		}
		public List<ImageContainer> GetVisibleImages() {			
			CreateDrawingBoxes(LayoutPage.DrawingBoxes);
			return VisibleImages;
		}
		public List<Hashtable> GetVisibleBorders() {			
			CreateHorizontalBorders();
			CreateVerticalBorders();
			return VisibleBorders;
		}
		public List<Object> GetMergedCells() {
			CreateMergedCells();
			return VisibleMergedCells;
		}
		public List<Hashtable> GetComments() {
			CreateComments(LayoutPage.CommentBoxes);
			return VisibleComments;
		}

		protected void CreateTextBoxes(IEnumerable<CellTextBoxBase> textBoxes, bool isComplex) {
			foreach (CellTextBoxBase boxBase in textBoxes) {
				TextCellContainer container = CreateBoxCore(boxBase, isComplex);
				VisibleCells.Add(container.GetNonDefaultProperties());
			}
		}
		TextCellContainer CreateBoxCore(CellTextBoxBase textBox, bool isComplex) {
			CellTextBox cellTextBox = new CellTextBox(RenderHelper, textBox, isComplex, LayoutPage);
			return cellTextBox.GetCellContainer();
		}
		static bool MergeResourceRequests => SpreadsheetTileHelper.IsMergeRequestProcessingModeOn;
		/// <summary>
		/// In merge mode the image is inlined as a base64 data URI. Otherwise the binary-storage
		/// path is used.
		/// </summary>
		public static string GetImageSource(ASPxWebControlBase spreadsheetControl, byte[] imageContent) {
			if (MergeResourceRequests)
				return GetImageContentInBase64String(imageContent);
			else
				return GetImageUrlFromBinaryStorage(spreadsheetControl, imageContent);
		}
		protected static string GetImageUrlFromBinaryStorage(ASPxWebControlBase spreadsheetControl, byte[] imageBytes) {
			return string.Empty;
		}
		protected static string GetImageContentInBase64String(byte[] imageContent) {
			return "data:image/png;base64," + Convert.ToBase64String(imageContent);
		}
		/// <summary>
		/// The drawing index is recorded before its source is resolved. A drawing whose source
		/// comes back null or empty is therefore still marked as displayed and is not tried again
		/// for later tiles.
		/// </summary>
		protected void CreateDrawingBoxes(List<DrawingBox> drawingBoxes) {
			foreach (DrawingBox drawingBox in drawingBoxes) {
				if (!RenderHelper.DisplayedPictures.Contains(drawingBox.DrawingIndex)) {
					this.RenderHelper.DisplayedPictures.Add(drawingBox.DrawingIndex);
					string imageSource = GetDrawingBoxSource(drawingBox);
					if (!string.IsNullOrEmpty(imageSource))
						CreateImageBox(drawingBox, imageSource);
				}
			}
		}
		/// <summary>
		/// Only pictures and charts produce a source. Any other drawing type gives null, and
		/// CreateDrawingBoxes skips it.
		/// </summary>
		protected string GetDrawingBoxSource(DrawingBox drawingBox) {
			PictureBox pictureBox = drawingBox as PictureBox;
			if (pictureBox != null)
				return GetPictureBoxSource(pictureBox);
			ChartBox chartBox = drawingBox as ChartBox;
			if (chartBox != null)
				return GetChartBoxSource(chartBox);
			return null;
		}
		protected string GetPictureBoxSource(PictureBox pictureBox) {
			return MergeResourceRequests ? GetPictureBoxContent(pictureBox) : GetPictureBoxUrl(pictureBox);
		}
		protected string GetPictureBoxUrl(PictureBox pictureBox) {
			string url = "DXS.ashx";
			string keyInQuery = CYMENEX.Web.Office.Internal.DocumentRequestHelper.SessionGuidStateKey;
			// Builds the handler URL with the work session ID under the session key, the command
			// value, the drawing's id and the sheet's id.
			return String.Format("{0}{1}?{2}={3}&commandID=w{4}&did={5}&sid={6}", GetAppUrl(), url, keyInQuery, RenderHelper.WorkSession.ID, 40, pictureBox.Drawing.DrawingObject.Properties.Id, pictureBox.Drawing.Worksheet.SheetId);
		}
		
		protected bool IsMetaFile(OfficeImage pictureBox) {
			return ((pictureBox.RawFormat == CYMENEX.Office.Utils.OfficeImageFormat.Wmf) || (pictureBox.RawFormat == CYMENEX.Office.Utils.OfficeImageFormat.Emf));
		}

		/// <summary>
		/// WMF and EMF images count as unsupported on platforms other than Windows, so
		/// GetPictureBoxContent returns null for them and no image box is created.
		/// </summary>
		bool IsPictureFormatNotSupported(PictureBox pictureBox) {		
			return IsMetaFile(pictureBox.Image)  && !PlatformHelpers.IsWindows;
		}
		
		protected string GetPictureBoxContent(PictureBox pictureBox) {
			if (IsPictureFormatNotSupported(pictureBox))
				return null;
			return GetImageContentInBase64String(pictureBox.Image.GetImageBytes(CYMENEX.Office.Utils.OfficeImageFormat.Png));
		}
		/// <summary>
		/// Renders the chart at the box's width and height through the document's
		/// IChartImageService, saves it as PNG and passes the bytes to GetImageSource with the null
		/// control from GetFakeControl. Returns null when no service is registered. The image and
		/// the stream are disposed by the using blocks.
		/// </summary>
		protected string GetChartBoxSource(ChartBox chartBox) {
			IChartBase chart = chartBox.Chart;
			CYMENEX.SyvoRia.Services.IChartImageService service = chart.DocumentModel.GetService<CYMENEX.SyvoRia.Services.IChartImageService>();
			if (service != null) {
				using (CYMENEX.Drawing.DXImage image = service.GetImage(chart, new Rectangle(0, 0, chartBox.Bounds.Width, chartBox.Bounds.Height))) {
					using (MemoryStream ms = new MemoryStream()) {
						image.Save(ms, CYMENEX.Drawing.DXImageFormat.Png);
						return GetImageSource(GetFakeControl(), ms.ToArray());
					}
				}
			}
			return null;
		}
		/// <summary>
		/// A non-empty TargetUri decides the container type, so the cast in the second check always
		/// finds an ImageLinkContainer. A link counts as a bookmark when Expression has at least
		/// one item.
		/// </summary>
		protected void CreateImageBox(DrawingBox drawingBox, string imageSource) {
			DrawingObject drawingObject = drawingBox.Drawing.DrawingObject;
			int zIndex = drawingBox.Drawing.ZOrder;
			Rectangle bounds = drawingBox.Bounds;
			ImageContainer info = null;
			if (!string.IsNullOrEmpty(drawingObject.TargetUri)) {
				info = new ImageLinkContainer(bounds);
			} else {
				info = new ImageContainer(bounds);
			}
			info.SetImageProperty(imageSource, drawingBox.DrawingIndex, drawingBox.DrawingType == DrawingObjectType.Chart, zIndex, drawingBox.Drawing.DrawingObject.Properties.Id);
			if (!string.IsNullOrEmpty(drawingObject.TargetUri)) {
				bool isBookmark = drawingObject.Expression != null && drawingObject.Expression.Count > 0;
				(info as ImageLinkContainer).SetLinkProperty(ClearUrl(drawingObject.TargetUri), isBookmark, drawingObject.TooltipText);
			}
			VisibleImages.Add(info);
		}
		private string ClearUrl(string url) {
			// Links starting with a data:, javascript: or vbscript: scheme, ignoring case and leading
			// whitespace, are replaced by an empty string. Other URLs pass unchanged.
			Regex reg = new Regex(@"^\s*(data|javascript|vbscript)\s*:\s*", RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
			if (reg.IsMatch(url)) {
				return string.Empty;
			}
			return url;
		}
		protected ASPxWebControlBase GetFakeControl() {
			return null;
		}
		protected void CreateHorizontalBorders() {
			CreateBorders(LayoutPage.HorizontalBorders, false);
		}
		protected void CreateVerticalBorders() {
			CreateBorders(LayoutPage.VerticalBorders, true);
		}
		/// <summary>
		/// GetVisibleBorders calls this for horizontal lines first and vertical lines second, so
		/// the output list keeps that order.
		/// </summary>
		protected void CreateBorders(List<PageBorderCollection> borders, bool isVertical) {
			foreach (PageBorderCollection borderCollecton in borders) {
				foreach(var boxBase in borderCollecton.Boxes) {
					CreateBorder(borderCollecton, boxBase, isVertical);
				}
			}
		}
		/// <summary>
		/// Lines with style None are skipped. The color is resolved from the color cache through
		/// the style sheet palette and the theme colors.
		/// </summary>
		protected void CreateBorder(PageBorderCollection pageBorderCollection, BorderLineBox borderLineBox, bool isVertical) {
			if (borderLineBox.LineStyle == XlBorderLineStyle.None) return;
			Rectangle shiftedWebBounds = GetCorrectedWebBounds(borderLineBox, pageBorderCollection);
			Color borderColor = RenderHelper.Model.Cache.ColorModelInfoCache[borderLineBox.ColorIndex].ToRgb(RenderHelper.Model.StyleSheet.Palette, RenderHelper.Model.OfficeTheme.Colors);
			int styleIndex = StyleHelper.GetBorderTypeClassNameIndex(borderLineBox.LineStyle);
			BorderLine borderLine = new BorderLine(shiftedWebBounds, borderColor, styleIndex, isVertical);
			// The collection's GridIndex is mapped with the opposite orientation from the box's
			// first and last indices. For a vertical line, its position is a column index while
			// its span runs over rows.
			borderLine.SetGridLinePosition(PrepareGridIndex(pageBorderCollection.GridIndex, !isVertical), PrepareGridIndex(borderLineBox.FirstGridIndex, isVertical), PrepareGridIndex(borderLineBox.LastGridIndex, isVertical));
			VisibleBorders.Add(borderLine.GetNonDefaultProperties());
		}
		/// <summary>
		/// Turns a grid index into an absolute one. An index of 30 or more is first reduced modulo
		/// the tile count, then the tile's offset is added. Example, with a count of 40, tile 2 and
		/// index 45: 45 becomes 5, and the result is 5 + 80 = 85. An index below 30 gets only the
		/// offset.
		/// </summary>
		protected int PrepareGridIndex(int index, bool isVertial) {
			int tileGridCount = isVertial ? SpreadsheetTileHelper.TileRowCount : SpreadsheetTileHelper.TileColumnCount;
			int tileIndex = isVertial ? RowIndex : ColIndex;
			if (index >= 30) index -= index / tileGridCount * tileGridCount;
			return index + tileIndex * tileGridCount;
		}
		/// <summary>
		/// Widens the border's web bounds by the line thickness for its style from
		/// LineThicknessTable. For Double, the amount added is 0.
		/// </summary>
		protected Rectangle GetCorrectedWebBounds(BorderLineBox borderLineBox, PageBorderCollection pageBorderCollection) {
			Rectangle shiftedWebBounds = borderLineBox.GetWebBounds(LayoutPage, pageBorderCollection);
			int lineThicknessWithSpacing = 0;
			if (borderLineBox.LineStyle == XlBorderLineStyle.Double)
				lineThicknessWithSpacing /= 2;
			else
				lineThicknessWithSpacing = LayoutPage.DocumentLayout.LineThicknessTable[borderLineBox.LineStyle];
			shiftedWebBounds.Width += lineThicknessWithSpacing;
			return shiftedWebBounds;
		}
		/// <summary>
		/// For each merged range in the page, adds {left column, top row, right column, bottom
		/// row}. The TileRanges lookup requires an entry for this tile position.
		/// </summary>
		public void CreateMergedCells() {
			WebDocumentLayout layout = RenderHelper.Layout;

			TilePosition pos = new TilePosition(ColIndex, RowIndex);

			int index = layout.TileRanges[pos].TopLeft.Row;
			int startIndex = layout.TileRanges[pos].TopLeft.Column;

			foreach (CellRange range in layout.GetMergedCells(LayoutPage)) {

				VisibleMergedCells.Add(new int[] { range.TopLeft.Column, range.TopLeft.Row, range.BottomRight.Column, range.BottomRight.Row});
			}
		}
		/// <summary>
		/// Uses the comment index to skip comments that another tile has already emitted through
		/// the same render helper.
		/// </summary>
		protected void CreateComments(List<CommentBox> commentBoxes) {
			foreach (CommentBox commentBox in commentBoxes) {
				if (!RenderHelper.DisplayedComments.Contains(commentBox.GetCommentIndex())) {
					RenderHelper.DisplayedComments.Add(commentBox.GetCommentIndex());
					CommentContainer info = new CommentContainer(commentBox, LayoutPage);
					VisibleComments.Add(info.GetNonDefaultProperties());
				}
			}
		}
	}
	/// <summary>
	/// A Hashtable with short keys: "S" for size and always present, "C" for cells, "P" for
	/// pictures, "B" for borders, "M" for merged ranges and "R" for comments. Every list except "M"
	/// gets a checksum entry. The constructor writes the checksums as hashtable entries and does
	/// not assign the like-named properties.
	/// </summary>
	[Serializable]
	public class Tile : Hashtable {
		public string CSC { get; set; }
		public string CSP { get; set; }
		public string CSB { get; set; }
		public Tile(SpreadsheetRenderHelper renderHelper, CellRange tileRange, Page page, int colIndex, int rowIndex, PanesType paneType) {
			RenderParser renderParser = new RenderParser(renderHelper, page, colIndex, rowIndex, paneType);
			Add("S", renderParser.GetTileInfo(tileRange));
			// A tile that starts beyond the sheet's last column or row keeps only its size entry.
			if (tileRange.LeftColumnIndex >= page.Sheet.MaxColumnCount || tileRange.TopRowIndex >= page.Sheet.MaxRowCount) return;
			List<Hashtable> cells = renderParser.GetVisibleCells();
			if (cells != null && cells.Count > 0){
				Add("C", cells);
				Add("CSC", renderHelper.GetCheckSum(cells));
			}
			List<ImageContainer> images = renderParser.GetVisibleImages();
			if (images != null && images.Count > 0){
				Add("P", images);
				Add("CSP", renderHelper.GetCheckSum(images));
			}

			List<Hashtable> borders = renderParser.GetVisibleBorders();
			if (borders != null && borders.Count > 0) {
				Add("B", borders);
				Add("CSB", renderHelper.GetCheckSum(borders));
			}

			List<Object> merged = renderParser.GetMergedCells();
			if (merged != null && merged.Count > 0) {
				Add("M", merged);
			}
			List<Hashtable> comments = renderParser.GetComments();
			if (comments != null && comments.Count > 0) {
				Add("R", comments);
				Add("CSR", renderHelper.GetCheckSum(comments));
			}
		}
	}
	/// <summary>
	/// Serializes the object to JSON, encodes it as UTF-16 bytes, takes an RH5 digest and returns
	/// it as base64. Equal JSON therefore gives an equal checksum.
	/// </summary>
	class CheckSum {
		public string GetCheckSum(object obj) {
			return Convert.ToBase64String(HashCodeHelper.Persistent.CreateRH5Digest(getByteArray(obj)));
		}
		static byte[] getByteArray(object obj) {
			if (obj == null)
				return null;
			string json = HtmlConvertor.ToJSON(obj);
			return System.Text.Encoding.Unicode.GetBytes(json);
		}
	}
	[Serializable]
	public abstract class HeaderInfo {
		public int index { get; set; }
		public int[] modelIndices { get; set; }
		public string CRC { get; set; }

		protected abstract void PopulateHeaderInfo(Page page);
		protected abstract void AssignedHeaderIndex(TilePosition tilePosition);

		/// <summary>
		/// The base constructor calls both abstract methods, AssignedHeaderIndex first. Overrides
		/// run before the derived constructor body, so they must not depend on state that body
		/// sets.
		/// </summary>
		public HeaderInfo(Page page, TilePosition tilePosition) {
			AssignedHeaderIndex(tilePosition);
			PopulateHeaderInfo(page);
		}
		/// <summary>
		/// Collects the model index and extent of every actual grid line. When the last index
		/// reaches maxIndex, or there are fewer lines than a tile holds, the list is padded to the
		/// tile count with the index just past the maximum and size 0. At least one actual line is
		/// required, because Last throws on an empty list.
		/// </summary>
		protected HeaderIndices PopulateTileInfo(PageGrid gridLines, int maxIndex, bool isCol) {
			int tileCount = isCol ? SpreadsheetTileHelper.TileColumnCount : SpreadsheetTileHelper.TileRowCount;

			List<int> modelIndices = new List<int>(gridLines.ActualCount);
			List<int> sizes = new List<int>(gridLines.ActualCount);

			for (int i = gridLines.ActualFirstIndex; i <= gridLines.ActualLastIndex; i++) {
				modelIndices.Add(gridLines[i].ModelIndex);
				sizes.Add(gridLines[i].Extent);
			}
			int lastXI = modelIndices.Last();
			if (lastXI >= maxIndex || modelIndices.Count < tileCount) {
				int newIndex = (isCol ? IndicesChecker.MaxColumnIndex : IndicesChecker.MaxRowIndex) + 1;
				// When the last index is past maxIndex, or the only line is index 0 with zero
				// extent, that last entry itself is replaced by the past-the-end index with size
				// 0.
				if (lastXI > maxIndex || (lastXI == 0 && gridLines.ActualExtent == 0)) {
					sizes[sizes.Count - 1] = 0;
					modelIndices[sizes.Count - 1] = newIndex;
				}
				while (modelIndices.Count < tileCount) {
					modelIndices.Add(newIndex);
					sizes.Add(0);
				}
			}
			// Every field of the struct is assigned before it is returned. totalSize is the sum of
			// the sizes, including the zero-size padding. Example, with a count of 4: sizes 20 and
			// 20 give [20,20,0,0] and a total of 40.
			HeaderIndices headerResult;
			headerResult.modelIndices = modelIndices.ToArray();
			headerResult.sizes = sizes.ToArray();
			headerResult.totalSize = sizes.Sum();
			return headerResult;
		}
	}
}
