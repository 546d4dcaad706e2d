/*
 * Holds layout results for worksheet overlays: cell indicators, comments, sparklines, border line
 * segments and row or column header labels. Comment boxes are shifted by memberwise copies that
 * point back to their source through Parent, so every copy reads and writes the hover state of the
 * first box. Border line boxes store grid index ranges and turn them into rectangles on a Page by
 * dispatching through their horizontal or vertical collection. Header text boxes form a chain
 * through Previous that sets their position. They can insert zero-size boxes into the shared list
 * for a skipped model index or a fake last row or column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Layout {
	public class IndicatorBox {
		readonly Rectangle clipBounds;
		readonly IndicatorType type;
		public IndicatorBox(Rectangle clipBounds, IndicatorType type, CellKey cellKey) {
			this.clipBounds = clipBounds;
			this.type = type;
			this.CellKey = cellKey;
		}
		public Rectangle ClipBounds { get { return clipBounds; } }
		public IndicatorType Type { get { return type; } }
		public CellKey CellKey { get; private set; }
	}
	public class CommentBox : IShiftableBox<Comment> {
		readonly Comment comment;
		Rectangle bounds;
		Point defaultLocation;
		Point endLinePoint;
		bool isHovered = false;
		/// <summary>
		/// Set only on shifted copies. Hover reads and writes climb this link to the first box in
		/// the chain.
		/// </summary>
		CommentBox Parent { get; set; } = null;
		public CommentBox(Comment comment, Rectangle bounds, Point defaultLocation, Point endLinePoint) {
			Guard.ArgumentNotNull(comment, "comment");
			this.comment = comment;
			this.bounds = bounds;
			this.defaultLocation = defaultLocation;
			this.endLinePoint = endLinePoint;
		}
		/// <summary>
		/// While hovered, the stored size is placed at the default location instead of the stored
		/// one.
		/// </summary>
		public Rectangle Bounds { get { return IsHovered ? GetHoveredBounds() : this.bounds; } }
		public Color FillColor { get { return GetFillColor(); } }
		public CommentRunCollection TextRuns { get { return comment.Runs; } }
		public bool IsHidden { get { return comment.Shape.IsHidden; } }
		public bool LockAspectRatio { get { return comment.Shape.LockAspectRatio; } }
		public CellPosition Reference { get { return comment.Reference; } }
		public bool IsHovered {
			get { return GetIsHovered(); }
			set { SetIsHovered(value); }
		}
		internal Worksheet Worksheet { get { return comment.Worksheet; } }
		public Comment Comment { get { return comment; } }
		public Point EndLinePoint { get { return endLinePoint; } }
		public Point DefaultLocation { get { return defaultLocation; } }
		public int ZOrder { get { return comment.ShapeId; } }
		/// <summary>
		/// A hidden comment is drawn only while it is hovered.
		/// </summary>
		public bool CanDraw() {
			return !IsHidden || IsHovered;
		}
		/// <summary>
		/// Uses Bounds, so while hovered the line starts from the default location.
		/// </summary>
		public Point GetIndicatorLineStartPoint() {
			return new Point(Bounds.Left, Bounds.Top);
		}
		public Point GetIndicatorLineEndPoint() {
			return endLinePoint;
		}
		public string GetNormalizedPlainText() {
			return comment.GetNormalizedLineBreaksPlainText();
		}
		public int GetCommentIndex() {
			return ((SimpleCollection<Comment>)comment.Worksheet.Comments).IndexOf(this.comment);
		}
		Color GetFillColor() {
			VmlShape shape = comment.Shape;
			// Only an explicit false for Filled gives a transparent fill; both null and true use
			// the shape's fill color.
			if (shape.Filled.HasValue && !shape.Filled.Value) return DXColor.Transparent;
			return shape.FillColor;
		}
		bool GetIsHovered() {
			if (Parent != null) return Parent.IsHovered;
			return isHovered;
		}
		void SetIsHovered(bool value) {
			if (Parent != null) Parent.IsHovered = value;
			else isHovered = value;
		}
		Rectangle GetHoveredBounds() {
			return new Rectangle(defaultLocation, bounds.Size);
		}
		Comment IShiftableBox<Comment>.InnerObject {
			get { return Comment; }
		}
		/// <summary>
		/// MemberwiseClone copies the Rectangle and Point fields as values, so the offsets move
		/// only the copy. For example, bounds at (10, 20) shifted by (5, -3) become (15, 17) in the
		/// copy, while the original stays at (10, 20).
		/// </summary>
		IShiftableBox<Comment> IShiftableBox<Comment>.CreateShifted(int offsetX, int offsetY) {
			CommentBox result = (CommentBox)this.MemberwiseClone();
			result.bounds.Offset(offsetX, offsetY);
			result.defaultLocation.Offset(offsetX, offsetY);
			result.endLinePoint.Offset(offsetX, offsetY);
			result.Parent = this;
			return result;
		}
	}
	public class SparklineBox {
		readonly SparklineGroup group;
		readonly ModelSparkline sparkline;
		Rectangle bounds;
		public SparklineBox(SparklineGroup group, ModelSparkline sparkline, Rectangle bounds) {
			this.group = group;
			this.sparkline = sparkline;
			this.bounds = bounds;
		}
		public SparklineGroup Group { get { return group; } }
		public ModelSparkline Sparkline { get { return sparkline; } }
		public Rectangle Bounds { get { return bounds; } }
		public bool IsRendered { get; set; }
	}
	/// <summary>
	/// The grid indexes give an inclusive span of columns or rows along the line, and LineStyle
	/// picks its thickness from the layout's table.
	/// </summary>
	public struct BorderLineBox {
		int firstGridIndex;
		int lastGridIndex;
		int colorIndex;
		XlBorderLineStyle lineStyle;
		public int FirstGridIndex { get { return firstGridIndex; } set { firstGridIndex = value; } }
		public int LastGridIndex { get { return lastGridIndex; } set { lastGridIndex = value; } }
		public int ColorIndex { get { return colorIndex; } set { colorIndex = value; } }
		public XlBorderLineStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
		/// <summary>
		/// The collection calls GetHorizontalBounds or GetVerticalBounds, depending on its
		/// orientation.
		/// </summary>
		public Rectangle GetBounds(Page page, PageBorderCollection borders) {
			return borders.GetBounds(page, this);
		}
		/// <summary>
		/// The near edge of the first actual column or row becomes the origin. If the first
		/// column's Near is 300, x shrinks by 300; the page client offset stays included.
		/// </summary>
		public Rectangle GetWebBounds(Page page, PageBorderCollection borders) {
			Rectangle rect = borders.GetBounds(page, this);
			Point loc = Point.Empty;
			loc.X = -page.GridColumns.ActualFirst.Near;
			loc.Y = -page.GridRows.ActualFirst.Near;
			rect.Offset(loc);
			return rect;
		}
		internal Rectangle GetHorizontalBounds(Page page, PageHorizontalBorders borders) {
			PageGrid cols = page.GridColumns;
			// The span is clipped to the visible columns. With indexes 2 to 9 and visible columns
			// 5 to 7, the line runs from the near edge of column 5 to the far edge of column 7.
			// With no overlap (a > b), the result is empty.
			int a = Math.Max(FirstGridIndex, cols.ActualFirstIndex);
			int b = Math.Min(LastGridIndex, cols.ActualLastIndex);
			if (a > b)
				return Rectangle.Empty;
			int left = cols[a].Near;
			int width = cols[b].Far - left;
			int thickness = page.DocumentLayout.LineThicknessTable[LineStyle];
			int index = borders.GridIndex;
			PageGrid rows = page.GridRows;
			// A grid index at or past the row count puts the line on the far edge of the last row.
			int topY = (index >= rows.Count) ? rows.Last.Far : rows[index].Near;
			// A double line is centered on the grid line by moving it up half its thickness
			// (integer division, so a thickness of 3 moves it by 1). Other styles hang below the
			// grid line.
			if (LineStyle == XlBorderLineStyle.Double)
				return new Rectangle(page.ClientLeft + left, page.ClientTop + topY - thickness / 2, width, thickness);
			return new Rectangle(page.ClientLeft + left, page.ClientTop + topY, width, thickness);
		}
		internal Rectangle GetVerticalBounds(Page page, PageVerticalBorders borders) {
			int index = borders.GridIndex;
			PageGrid cols = page.GridColumns;
			int leftX = (index >= cols.Count) ? cols.Last.Far : cols[index].Near;
			PageGrid rows = page.GridRows;
			// Rows are not clipped here; the line runs from the near edge of the first row to the
			// far edge of the last row.
			int top = rows[FirstGridIndex].Near;
			int height = rows[LastGridIndex].Far - top;
			int thickness = page.DocumentLayout.LineThicknessTable[LineStyle];
			if (LineStyle == XlBorderLineStyle.Double)
				return new Rectangle(page.ClientLeft + leftX - thickness / 2, page.ClientTop + top, thickness, height);
			return new Rectangle(page.ClientLeft + leftX, page.ClientTop + top, thickness, height);
		}
	}
	public class HeaderTextBox {
		HeaderTextBox previous;
		Rectangle bounds;
		HeaderBoxSelectType selectType;
		/// <summary>
		/// The shared list that receives each zero-size or fake box created by this box.
		/// </summary>
		readonly List<HeaderTextBox> parentCollection;
		public HeaderTextBox(Rectangle bounds, HeaderBoxType boxType, int modelIndex, HeaderTextBox previous, List<HeaderTextBox> parentCollection) {
			this.previous = previous;
			SetBounds(bounds);
			this.BoxType = boxType;
			this.ModelIndex = modelIndex;
			this.parentCollection = parentCollection;
			// A snapshot of the computed bounds at construction; later changes to the chain do not
			// update it.
			this.ViewBounds = this.Bounds;
		}
		public string Text { get; set; }
		public Rectangle Bounds {
			get { return GetBounds(); }
			set { SetBounds(value); }
		}
		public Rectangle ViewBounds { get; set; }
		public HeaderBoxType BoxType { get; private set; }
		public int ModelIndex { get; private set; }
		/// <summary>
		/// These edit the stored size, and GetBounds sums stored sizes along the chain, so a new
		/// width moves every later box.
		/// </summary>
		public int Width { get { return bounds.Width; } set { bounds.Width = value; } }
		public int Height { get { return bounds.Height; } set { bounds.Height = value; } }
		public HeaderTextBox Previous { get { return previous; } }
		/// <summary>
		/// True when the previous box is not the model index just before this one. For example, a
		/// previous box at index 3 before a box at index 5 gives true.
		/// </summary>
		internal bool HasZeroPrevious { get { return previous != null && !(previous.ModelIndex == this.ModelIndex - 1); } }
		public HeaderBoxSelectType SelectType { get { return selectType; } set { selectType = value; } }
		void SetBounds(Rectangle bounds) {
			this.bounds = bounds;
		}
		/// <summary>
		/// With a previous box, the position along the header axis is the stored Right or Bottom of
		/// the chain's first box plus the stored sizes of all boxes between. If the first box has X
		/// 40 and width 60 and the next box has width 50, the third box gets X = 100 + 50 = 150.
		/// The stored location is used for the other axis and for other box types.
		/// </summary>
		Rectangle GetBounds() {
			Point location = bounds.Location;
			if (previous != null) {
				if (BoxType == HeaderBoxType.ColumnHeader) {
					int width = 0;
					HeaderTextBox box = previous;
					while (box.previous != null) {
						width += box.bounds.Width;
						box = box.previous;
					}
					width += box.bounds.Right;
					location.X = width;
				}
				if (BoxType == HeaderBoxType.RowHeader) {
					int height = 0;
					HeaderTextBox box = previous;
					while (box.previous != null) {
						height += box.bounds.Height;
						box = box.previous;
					}
					height += box.bounds.Bottom;
					location.Y = height;
				}
			}
			return new Rectangle(location, bounds.Size);
		}
		/// <summary>
		/// Returns null for every box type except column and row headers.
		/// </summary>
		internal HeaderTextBox GetZeroPrevious(Worksheet sheet) {
			if (BoxType == HeaderBoxType.ColumnHeader) return GetColumnZeroPrevious(sheet);
			if (BoxType == HeaderBoxType.RowHeader) return GetRowZeroPrevious(sheet);
			return null;
		}
		HeaderTextBox GetColumnZeroPrevious(Worksheet sheet) {
			// A column box is created only when the sheet finds a column for the preceding model
			// index.
			int columnIndex = sheet.Columns.TryGetColumnIndex(this.ModelIndex - 1);
			if (columnIndex >= 0) {
				return CreateZeroPrevious(
					this.ModelIndex - 1,
					new Rectangle(this.Bounds.Location, new Size(0, this.Bounds.Height)),
					GetColumnText(sheet, this.ModelIndex));
			}
			return null;
		}
		HeaderTextBox GetRowZeroPrevious(Worksheet sheet) {
			return CreateZeroPrevious(
				this.ModelIndex - 1,
				new Rectangle(this.Bounds.Location, new Size(this.Bounds.Width, 0)),
				(this.ModelIndex).ToString());
		}
		/// <summary>
		/// The new box takes over this box's previous and becomes the new previous, and it is
		/// inserted just before this box in the list. Its zero size leaves later positions
		/// unchanged. This box must be in the list, or IndexOf gives -1 and Insert throws.
		/// </summary>
		HeaderTextBox CreateZeroPrevious(int modelIndex, Rectangle newBounds, string text) {
			HeaderTextBox result = new HeaderTextBox(
				newBounds,
				this.BoxType,
				modelIndex,
				previous,
				parentCollection);
			result.Text = text;
			parentCollection.Insert(parentCollection.IndexOf(this), result);
			previous = result;
			return result;
		}
		string GetColumnText(Worksheet sheet, int index) {
			// R1C1 style prints the given number; A1 style converts the zero-based index one below
			// it.
			if (sheet.Workbook.Properties.UseR1C1ReferenceStyle) return index.ToString();
			return CellReferenceParser.ColumnIndexToString(index - 1);
		}
		/// <summary>
		/// Works only for fake last row or column boxes. If the box already sits on the sheet's
		/// last model index, Previous is returned. Otherwise a zero-size box is appended past the
		/// far edge of Previous's bounds, so Previous must be set. For a sheet with 1000 rows, the
		/// new box has index 999 and text "1000".
		/// </summary>
		internal HeaderTextBox GetNext(Worksheet sheet) {
			if (BoxType == HeaderBoxType.FakeLastRow) {
				int lastModelIndex = sheet.MaxRowCount - 1;
				if (ModelIndex == lastModelIndex) return Previous;
				else {
					Rectangle prevBounds = Previous.Bounds;
					Rectangle newBounds = new Rectangle(prevBounds.X, prevBounds.Bottom, prevBounds.Width, 0);
					HeaderTextBox newBox = new HeaderTextBox(newBounds, BoxType, lastModelIndex, this, parentCollection);
					newBox.Text = sheet.MaxRowCount.ToString();
					parentCollection.Insert(parentCollection.Count, newBox);
					return newBox;
				}
			}
			if (BoxType == HeaderBoxType.FakeLastColumn) {
				int lastModelIndex = sheet.MaxColumnCount - 1;
				if (ModelIndex == lastModelIndex) return Previous;
				else {
					Rectangle prevBounds = Previous.Bounds;
					Rectangle newBounds = new Rectangle(prevBounds.Right, prevBounds.Y, 0, prevBounds.Height);
					HeaderTextBox newBox = new HeaderTextBox(newBounds, BoxType, lastModelIndex, this, parentCollection);
					newBox.Text = GetColumnText(sheet, sheet.MaxColumnCount);
					parentCollection.Insert(parentCollection.Count, newBox);
					return newBox;
				}
			}
			return null;
		}
	}
	/// <summary>
	/// Pairs one grid line index with its border segments; each subclass picks which bounds method
	/// the segments use. The list is exposed as given.
	/// </summary>
	public abstract class PageBorderCollection {
		readonly int gridIndex;
		readonly List<BorderLineBox> boxes;
		protected PageBorderCollection(int gridIndex, List<BorderLineBox> boxes) {
			Guard.ArgumentNotNull(boxes, "boxes");
			this.gridIndex = gridIndex;
			this.boxes = boxes;
		}
		public int GridIndex { get { return gridIndex; } }
		public List<BorderLineBox> Boxes { get { return boxes; } }
		public abstract Rectangle GetBounds(Page page, BorderLineBox box);
	}
	public class PageHorizontalBorders : PageBorderCollection {
		public PageHorizontalBorders(int gridIndex, List<BorderLineBox> boxes)
			: base(gridIndex, boxes) {
		}
		public override Rectangle GetBounds(Page page, BorderLineBox box) {
			return box.GetHorizontalBounds(page, this);
		}
	}
	public class PageVerticalBorders : PageBorderCollection {
		public PageVerticalBorders(int gridIndex, List<BorderLineBox> boxes)
			: base(gridIndex, boxes) {
		}
		public override Rectangle GetBounds(Page page, BorderLineBox box) {
			return box.GetVerticalBounds(page, this);
		}
	}
}
