/*
 * Represents the worksheet's cell area as a list element whose children are built by walking the
 * current layout pane by pane. For each pane, it adds comment boxes, then charts and pictures that
 * intersect the pane, then unmerged cells, and finally merged ranges, each as its own accessible
 * object. The child count is computed once and kept in a field. The area's bounds are also cached,
 * taken from the header boxes when headers exist or from the union of enumerated cell bounds
 * otherwise. Dispose drops the control reference, which makes bounds empty and child building a
 * no-op.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
namespace CYMENEX.SyvoRia.Accessibility {
	#region CellAreaAccessible
	public class CellAreaAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		/// <summary>
		/// Holds -1 until the child count has been computed; any other value is reused as is.
		/// </summary>
		public int cacheChildrenInfo = -1;
		Rectangle rect = Rectangle.Empty;
		#region Constructors
		public CellAreaAccessible(SpreadsheetControl spreadsheetControl) {
			this.spreadsheetControl = spreadsheetControl;
		}
		#endregion
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		/// <summary>
		/// Returns the layout's own list of row header boxes, or a new empty list when the control,
		/// its inner control or the headers are missing.
		/// </summary>
		protected List<HeaderTextBox> GetVisibleVerticalHeaders() {
			if (spreadsheetControl != null &&
				spreadsheetControl.InnerControl != null &&
				spreadsheetControl.InnerControl.DesignDocumentLayout.Headers != null)
				return spreadsheetControl?.InnerControl.DesignDocumentLayout.Headers.RowBoxes;
			else
				return new List<HeaderTextBox>();
		}
		protected List<HeaderTextBox> GetVisibleHorizontalHeaders() {
			if (spreadsheetControl != null &&
				spreadsheetControl.InnerControl != null &&
				spreadsheetControl.InnerControl.DesignDocumentLayout.Headers != null)
				return spreadsheetControl?.InnerControl.DesignDocumentLayout.Headers.ColumnBoxes;
			else
				return new List<HeaderTextBox>();
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		#region Childrens
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = base.GetChildrenInfo();
			if (cacheChildrenInfo == -1) {
				// This collection is filled only to count the children; the objects it holds are
				// not kept.
				BaseAccessibleCollection Children = new BaseAccessibleCollection(null);
				AddCellsToCollection(Children);
				cacheChildrenInfo = Children.Count;
			}
			// The count reported under this key includes comments, charts and pictures, not only
			// cells.
			result["Cells"] = cacheChildrenInfo;
			return result;
		}
		protected void AddCellsToCollection(BaseAccessibleCollection Children) {
			if (spreadsheetControl == null)
				return;
			WorksheetLayout layout = spreadsheetControl.InnerControl.DesignDocumentLayout as WorksheetLayout;
			Action<LayoutTileCell, CellPosition, Rectangle, LayoutTile, LayoutPosition> action = (cell, cellPosition, bounds, tile, layoutPosition) => {
				// Cells belonging to a merged region are skipped here; the range pass below adds
				// each merged region once as a whole.
				if (cell?.IsMergedCell == true)
					return;
				Rectangle rect = bounds;
				var text = cell?.TextFormat?.Text ?? string.Empty;
				var item = new CellAccessible(spreadsheetControl, rect, text, cellPosition);
				Children.Add(item);
			};
			layout?.Panes.ForEach(p => {
				foreach (var curr in p.CommentBoxes) {
					StringBuilder strBuilder = new StringBuilder();
					if (curr.TextRuns != null && curr.TextRuns.Count > 0) {
						foreach (var run in curr.TextRuns) {
							// Each run is appended followed by a line break, so two runs produce
							// two lines with a trailing break.
							strBuilder.AppendLine(run.Content);
						}
					}
					Children.Add(new CommentAccessible(spreadsheetControl, curr.Bounds, strBuilder.ToString()));
				}
				Rectangle paneBounds = p.Bounds;
				p.DrawingBoxes.ForEach(db => {
					var type = db.DrawingType;
					if (type == DrawingObjectType.Chart || type == DrawingObjectType.ChartWithOleObject) {
						Rectangle dbBounds = db.Bounds;
						var chartBox = db as ChartBox;
						// Charts outside the pane's bounds are left out, and the title's plain
						// text becomes the name when one is available.
						if (paneBounds.IntersectsWith(dbBounds))
							Children.Add(new ChartAccessible(spreadsheetControl, db.DrawingIndex, dbBounds, (chartBox.Chart as Chart)?.Title?.Text?.PlainText));
					}
					if (type == DrawingObjectType.Picture) {
						Rectangle dbBounds = db.Bounds;
						var pictureBox = db as PictureBox;
						if (paneBounds.IntersectsWith(dbBounds)) {
							var objProps = pictureBox?.Picture?.DrawingObject;
							// A picture is added only when it has drawing-object properties, whose
							// description serves as its name.
							if (objProps != null)
								Children.Add(new PictureAccessible(spreadsheetControl, db.DrawingIndex, dbBounds, objProps.Description));
						}
					}
				});
				var cellsEnumerator = new LayoutTileCellPainterEnumerator(p.Bounds, layout, p.TopLeft, p.BottomRight);
				// Limiting the enumeration to the pane bounds restricts the children to cells
				// shown in that pane.
				cellsEnumerator.SetVisibleArea(paneBounds);
				cellsEnumerator.ForEachTileCell(action, false);
				cellsEnumerator.ForEachTileRange((range, cellRange, cellPosition, bounds, tile) => {
					// Only merged ranges pass this check; unmerged cells were already added one by
					// one in the cell pass.
					if (!range.IsMergedCell)
						return;
					Rectangle rect = bounds;
					var text = range?.TextFormat?.Text ?? string.Empty;
					var item = new CellAccessible(spreadsheetControl, rect, text, cellRange);
					Children.Add(item);
				});
			});
		}
		protected override void OnChildrenCountChanged() {
			// Cells are rebuilt into the live collection before the base notification runs.
			AddCellsToCollection(Children);
			base.OnChildrenCountChanged();
		}
		#endregion
		#region GetBounds
		Rectangle GetCellAreaBoundsSlow() {
			WorksheetLayout layout = spreadsheetControl.InnerControl.DesignDocumentLayout as WorksheetLayout;
			// The minimums start at int.MaxValue and the maximums at 0, so the first bounds seen
			// replace them. Cells at (10,10,50,20) and (60,10,50,20) give X1=10, Y1=10, X2=110 and
			// Y2=30, which yields (10,10,100,20).
			int X1 = int.MaxValue;
			int X2 = 0;
			int Y1 = int.MaxValue;
			int Y2 = 0;
			Action<Rectangle> action = bounds => {
				if (bounds.X < X1)
					X1 = bounds.X;
				if (bounds.Y < Y1)
					Y1 = bounds.Y;
				if (bounds.Right > X2)
					X2 = bounds.Right;
				if (bounds.Bottom > Y2)
					Y2 = bounds.Bottom;
			};
			layout?.Panes.ForEach(p => {
				Rectangle paneBounds = p.Bounds;
				var cellsEnumerator = new LayoutTileCellPainterEnumerator(p.Bounds, layout, p.TopLeft, p.BottomRight);
				cellsEnumerator.SetVisibleArea(paneBounds);
				cellsEnumerator.ForEachTileCell((cell, cellPosition, bounds, tile, layoutPosition) => {
					if (cell?.IsMergedCell == true)
						return;
					action(bounds);
				}, false);
				cellsEnumerator.ForEachTileRange((range, cellRange, cellPosition, bounds, tile) => {
					if (!range.IsMergedCell)
						return;
					action(bounds);
				});
			});
			return new Rectangle(X1, Y1, X2 - X1, Y2 - Y1);
		}
		#endregion
		bool HasHeaders {
			get {
				return spreadsheetControl.InnerControl.DesignDocumentLayout.Headers != null;
			}
		}
		public override Rectangle ClientBounds {
			get {
				if (spreadsheetControl == null)
					return Rectangle.Empty;
				// Empty means not yet computed; once set, the stored rectangle is returned on
				// later calls.
				if (rect == Rectangle.Empty) {
					if (HasHeaders) {
						var headersH = GetVisibleHorizontalHeaders();
						var headersV = GetVisibleVerticalHeaders();
						// The outer edges of the first and last header boxes give the area. Column
						// headers from x=40 to a right edge of 640, and row headers from y=20 to a
						// bottom edge of 500, yield (40, 20, 600, 480).
						int left = headersH.First().Bounds.X;
						int top = headersV.First().Bounds.Y;
						int right = headersH.Last().Bounds.Right;
						int bottom = headersV.Last().Bounds.Bottom;
						rect = new Rectangle(left, top, right - left, bottom - top);
					} else {
						rect = GetCellAreaBoundsSlow();
					}
				}
				return rect;
			}
		}
		protected override AccessibleStates GetState() {
			if (IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetName() {
			return "Cells area";
		}
	}
	#endregion
}
