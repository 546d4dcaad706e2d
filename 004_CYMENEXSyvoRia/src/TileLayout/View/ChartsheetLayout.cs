/*
 * Lays out a chartsheet as a single chart inside a view, with no cells, pages, headers or groups.
 * ChartsheetLayout answers the sheet-layout interfaces with one fixed pane, with null or empty
 * results, or with InvalidOperationException for cell- and page-based queries.
 * ChartsheetLayoutCalculator.Calculate sizes the chart by zoom and stores the zoom and a scroll
 * state on the chartsheet. It then positions the chart and makes a new drawing box the layout's
 * box and the pane's only box. The view DrawingBoxFactory shifts absolute drawing bounds by header
 * and group offsets when a layout has them.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.SyvoRia.Printing;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.TileLayout.View {
	#region ChartsheetLayout
	public class ChartsheetLayout : ChartsheetLayoutBase, ISheetLayout, IDocumentLayout {
		#region Fields
		/// <summary>
		/// The layout's only pane. Every point maps to it, and after each Calculate its
		/// DrawingBoxes holds just the chart's box.
		/// </summary>
		readonly Pane paneForHotZonesCaching = new Pane(Rectangle.Empty, null, LayoutPosition.Empty, LayoutPosition.Empty, PanePosition.All);
		#endregion

		#region Constructors
		public ChartsheetLayout(Chartsheet chartsheet)
			: base(chartsheet) {
		}
		#endregion

		#region Properties
		public Pane PaneForHotZonesCaching { get { return this.paneForHotZonesCaching; } }
		#endregion

		#region ISheetLayout Members
		InternalSheetBase ISheetLayout.Sheet { get { return Chartsheet; } }
		/// <summary>
		/// A chartsheet has no groups or headers, so these return null; as a result,
		/// DrawingBoxFactory adds no offset for this layout.
		/// </summary>
		GroupItemsPage ISheetLayout.Groups { get { return null; } }
		HeaderPage ISheetLayout.Headers { get { return null; } }
		IScrollInfo ISheetLayout.ScrollInfo { get { return Chartsheet.Selection.ScrollInfo; } }
		#endregion

		#region Overrides of IDocumentLayout Members
		bool IDocumentLayout.IsTile { get { return true; } }
		bool IDocumentLayout.IsValid { get; set; }

		SheetBase IDocumentLayout.Sheet { get { return ((ISheetLayout)this).Sheet; } }
		GroupItemsPage IDocumentLayout.Groups { get { return ((ISheetLayout)this).Groups; } }
		HeaderPage IDocumentLayout.Headers { get { return ((ISheetLayout)this).Headers; } }
		IScrollInfo IDocumentLayout.ScrollInfo { get { return ((ISheetLayout)this).ScrollInfo; } }
		/// <summary>
		/// There are no pages or scrollable pane here, so these members throw instead of returning
		/// a value.
		/// </summary>
		ChunkedList<Page> IDocumentLayout.Pages { get {
			throw new InvalidOperationException();
		} }
		IDocumentLayoutPane IDocumentLayout.ScrollablePane { get {
			throw new InvalidOperationException();
		} }

		void IDocumentLayout.Visit(IDocumentLayoutVisitor visitor) {
			visitor.Visit(this);
		}

		void IDocumentLayout.Visit<T>(IDocumentLayoutVisitor<T> visitor, T obj) {
			visitor.Visit(this, obj);
		}

		T IDocumentLayout.Visit<T>(IDocumentLayoutVisitorT<T> visitor) {
			return visitor.Visit(this);
		}

		T IDocumentLayout.Visit<T, U>(IDocumentLayoutVisitorTU<T, U> visitor, U obj) {
			return visitor.Visit(this, obj);
		}

		/// <summary>
		/// Pane visitors receive the Pane inside the wrapper, or null when no wrapper is passed.
		/// </summary>
		void IDocumentLayout.Visit(IDocumentLayoutVisitorPane visitor, IDocumentLayoutPane pane) {
			visitor.Visit(this, pane == null ? null : pane.Pane);
		}

		void IDocumentLayout.Visit<T>(IDocumentLayoutVisitorPane<T> visitor, IDocumentLayoutPane pane, T obj) {
			visitor.Visit(this, pane == null ? null : pane.Pane, obj);
		}

		T IDocumentLayout.Visit<T>(IDocumentLayoutVisitorPaneT<T> visitor, IDocumentLayoutPane pane) {
			return visitor.Visit(this, pane == null ? null : pane.Pane);
		}

		T IDocumentLayout.Visit<T, U>(IDocumentLayoutVisitorPane<T, U> visitor, IDocumentLayoutPane pane, U obj) {
			return visitor.Visit(this, pane == null ? null : pane.Pane, obj);
		}
		Rectangle IDocumentLayout.CalculateBounds(IDocumentLayoutPane pane, CellPosition topLeft, CellPosition bottomRight) {
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Forwards to the ISheetLayout implementation, which is empty.
		/// </summary>
		void IDocumentLayout.Dispose() {
			((ISheetLayout)this).Dispose();
		}

		/// <summary>
		/// No comments, indexed drawings or cells exist here, so these lookups return null,
		/// Rectangle.Empty or false.
		/// </summary>
		CommentBox IDocumentLayout.FindCommentBox(CellPosition reference) {
			return null;
		}

		DrawingBox IDocumentLayout.FindDrawingBox(int drawingIndex) {
			return null;
		}

		CellPosition IDocumentLayout.GetBottomRight() {
			throw new InvalidOperationException();
		}

		Rectangle IDocumentLayout.GetCellBounds(CellRange range) {
			return Rectangle.Empty;
		}

		Rectangle IDocumentLayout.GetCellBounds(Rectangle range) {
			return Rectangle.Empty;
		}

		Point IDocumentLayout.GetLastNear(IDocumentLayoutPane iPane) {
			throw new InvalidOperationException();
		}

        IDocumentLayoutPane IDocumentLayout.GetPane(int column, int row) {
            throw new InvalidOperationException();
		}

		/// <summary>
		/// Any point resolves to PaneForHotZonesCaching.
		/// </summary>
		IDocumentLayoutPane IDocumentLayout.GetPane(Point point) {
			return ((ISheetLayout)this).GetPane(point);
		}

		int IDocumentLayout.IndexOf(IDocumentLayoutPane pane) {
			return ((ISheetLayout)this).IndexOf(pane == null ? null : pane.Pane);
		}


		bool IDocumentLayout.IsCellVisible(CellPosition position) {
			return false;
		}
		#endregion

		#region Overrides of ISheetLayout Members
		Pane ISheetLayout.GetPane(Point point){
			return PaneForHotZonesCaching;
		}

		int ISheetLayout.IndexOf(Pane pane) {
			// Compares by reference, so only the layout's own pane gets index 0.
			return ReferenceEquals(pane, PaneForHotZonesCaching) ? 0 : -1;
		}

		void ISheetLayout.Dispose() {
		}
		#endregion
	}
	#endregion

	#region ChartsheetLayoutCalculator
	public class ChartsheetLayoutCalculator : ChartsheetLayoutBaseCalculator<ChartsheetLayout> {
		/// <summary>
		/// Size of one scroll step in 96-DPI pixels; Calculate converts it to layout units.
		/// </summary>
		public const int ScrollScaleConst = 10;
		private const int TopLeftMarginScroll = 2;
		/// <summary>
		/// Margin measured in scroll steps, 2 * 2 + 2 = 6 in all, added to both chart dimensions to
		/// give the scrollable size.
		/// </summary>
		private const int TotalMarginScroll = TopLeftMarginScroll * 2 + 2;

		public ChartsheetLayoutCalculator(ChartsheetLayout layout)
			: base(layout) {
		}

		/// <summary>
		/// The order matters. The zoom fixes the chart size, the chart size plus the margin gives
		/// the scrollable size, and the scroll state then decides where the chart sits.
		/// </summary>
		public void Calculate(Rectangle viewBounds) {
			int zoomScale;
			var chartSize = CalculateChartSize(viewBounds, out zoomScale);
			Chartsheet.Properties.ChartsheetView.SetZoomScaleCore(zoomScale);

			int scrollScale = Chartsheet.Workbook.LayoutUnitConverter.Pixels96DPIToLayoutUnits(ScrollScaleConst);
			int totalMargin = TotalMarginScroll * scrollScale;

			ChartsheetScrollInfo scrollInfo = CalculateScrollInfo(new Size(chartSize.Width + totalMargin, chartSize.Height + totalMargin), scrollScale, Chartsheet.Selection.ScrollInfo, viewBounds);
			Chartsheet.Selection.ScrollInfo = scrollInfo;

			var chartBounds = CalculateChartBounds(new Size(chartSize.Width + totalMargin, chartSize.Height + totalMargin), chartSize, scrollScale, scrollInfo, viewBounds);
			// The engine factory is named in full because DrawingBoxFactory in this namespace
			// means the view class below, which needs a layout.
			var drawingBox = new CYMENEX.SyvoRia.Layout.Engine.DrawingBoxFactory().Create(Chartsheet.InnerDrawingObject, chartBounds);
			this.Layout.DrawingBox = drawingBox;

			// The old boxes are disposed before the list is cleared, leaving only the new box.
			this.Layout.PaneForHotZonesCaching.DrawingBoxes.ForEach(x => x.Dispose());
			this.Layout.PaneForHotZonesCaching.DrawingBoxes.Clear();
			this.Layout.PaneForHotZonesCaching.DrawingBoxes.Add(drawingBox);
		}

		/// <summary>
		/// With ZoomToFit, the zoom is the smaller of the view-to-chart width and height ratios, as
		/// a percentage. Example: a chart of 800x600 in a 400x600 view gives ratios 0.5 and 1.0, so
		/// zoom is 50 and the size is 400x300. A zero chart dimension gets float.MaxValue so that
		/// the other dimension decides.
		/// </summary>
		Size CalculateChartSize(Rectangle viewBounds, out int zoomScale) {
			DocumentModelUnitToLayoutUnitConverter converter = Chartsheet.Workbook.ToDocumentLayoutUnitConverter;
			var chartSize = new Size((int)Math.Round(converter.ToLayoutUnits(Chartsheet.InnerDrawingObject.Width)), (int)Math.Round(converter.ToLayoutUnits(Chartsheet.InnerDrawingObject.Height)));

			zoomScale = Chartsheet.Properties.ChartsheetView.ZoomScale;
			if (Chartsheet.Properties.ChartsheetView.ZoomToFit) {
				float widthK = chartSize.Width > 0 ? (float)viewBounds.Width / chartSize.Width : float.MaxValue;
				float heightK = chartSize.Height > 0 ? (float)viewBounds.Height / chartSize.Height : float.MaxValue;
				zoomScale = (int)Math.Round(Math.Min(widthK, heightK) * 100f);
			}
			var zoomValue = zoomScale / 100f;
			return new Size((int)Math.Round(chartSize.Width * zoomValue), (int)Math.Round(chartSize.Height * zoomValue));
		}

		/// <summary>
		/// Computed only while the state is not valid, so an existing scroll position survives
		/// later calls. Example with step 10, sheet width 1060 and view width 500: maximum 105,
		/// large change min(105, 49) + 1 = 50, index min(2, 56) = 2. A 2000-wide view gives a large
		/// change of 106 and an index of 0.
		/// </summary>
		ChartsheetScrollInfo CalculateScrollInfo(Size sheetSize, int scrollScale, ChartsheetScrollInfo scrollInfo, Rectangle viewBounds) {
			if (scrollInfo == null)
				scrollInfo = new ChartsheetScrollInfo();
			if (!scrollInfo.IsValid) {
				scrollInfo.MaximumColumn = (sheetSize.Width - 1) / scrollScale;
				scrollInfo.LargeChangeColumn = Math.Min(scrollInfo.MaximumColumn, Math.Max(0, (viewBounds.Width - 1) / scrollScale)) + 1;
				scrollInfo.ScrollColumnIndex = Math.Min(TopLeftMarginScroll, scrollInfo.MaximumColumn - scrollInfo.LargeChangeColumn + 1);

				scrollInfo.MaximumRow = (sheetSize.Height - 1) / scrollScale;
				scrollInfo.LargeChangeRow = Math.Min(scrollInfo.MaximumRow, Math.Max(0, (viewBounds.Height - 1) / scrollScale)) + 1;
				scrollInfo.ScrollRowIndex = Math.Min(TopLeftMarginScroll, scrollInfo.MaximumRow - scrollInfo.LargeChangeRow + 1);
				scrollInfo.IsValid = true;
			}
			return scrollInfo;
		}

		/// <summary>
		/// A sheet smaller than the view centres the chart; for example, a 400-wide chart in a
		/// 1000-wide view at X 0 gets x = 300. Otherwise the chart is shifted by (2 - scroll index)
		/// steps, so index 2 puts it at 0 and index 5 at minus 3 steps.
		/// </summary>
		Rectangle CalculateChartBounds(Size sheetSize, Size chartSize, int scrollScale, ChartsheetScrollInfo scrollInfo, Rectangle viewBounds) {
			return new Rectangle(
				sheetSize.Width < viewBounds.Width ? viewBounds.X + (viewBounds.Width - chartSize.Width) / 2 : (TopLeftMarginScroll - scrollInfo.ScrollColumnIndex) * scrollScale,
				sheetSize.Height < viewBounds.Height ? viewBounds.Y + (viewBounds.Height - chartSize.Height) / 2 : (TopLeftMarginScroll - scrollInfo.ScrollRowIndex) * scrollScale,
				chartSize.Width,
				chartSize.Height
			);
		}
	}
	#endregion

	#region DrawingBoxFactory
	/// <summary>
	/// Drawing box factory for sheet layouts that moves absolute bounds past the layout's header
	/// and group areas.
	/// </summary>
	public class DrawingBoxFactory : CYMENEX.SyvoRia.Layout.Engine.DrawingBoxFactory, IDrawingBoxFactory {
		public DrawingBoxFactory(ISheetLayout layout)
			: base() {
			this.Layout = layout;
		}
		ISheetLayout Layout { get; set; }
		IDrawingBox IDrawingBoxFactory.Create(IDrawingObject drawingObject, RectangleF bounds) {
			return Create(drawingObject, bounds);
		}

		/// <summary>
		/// Adds HeadersOffset and GroupItemsOffset only when each is present; for a
		/// ChartsheetLayout both are null, so bounds stay as the base returns them.
		/// </summary>
		protected override Rectangle GetAbsoluteBounds() {
			Rectangle result = base.GetAbsoluteBounds();
			int deltaX = 0;
			int deltaY = 0;
			if (Layout.Headers != null) {
				deltaX += Layout.Headers.HeadersOffset.Width;
				deltaY += Layout.Headers.HeadersOffset.Height;
			}
			if (Layout.Groups != null) {
				deltaX += Layout.Groups.GroupItemsOffset.Width;
				deltaY += Layout.Groups.GroupItemsOffset.Height;
			}
			result.Offset(deltaX, deltaY);
			return result;
		}
	}
	#endregion
}
