/*
 * Builds the outline drawn around a content control that may span pages, plus the clickable hot
 * zone attached after its last part. Update refreshes both layout positions to box detail and, for
 * the last part only, sizes a hot zone by control type and registers it with the view's last
 * document selection layout. GetPath first clamps start or end to a single page, then traces an
 * outline around the rows, adding the hot zone's rectangle if one was set. Update must therefore
 * run before GetPath for the hot zone to appear in the outline.
 */
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace CYMENEX.IxriVik.Layout {
	public class ContentControlSelectionLayout : ISelectionLayoutItem {
		readonly RichEditView view;
		readonly ContentControlBase control;
		readonly DocumentLayoutPosition start;
		readonly DocumentLayoutPosition end;
		readonly PieceTable pieceTable;
		ContentControlHotZone hotZone;
		/// <summary>
		/// Width of drop-down list and combo box hot zones; the date hot zone doubles it to 400.
		/// </summary>
		const int HotZoneDefaultWidth = 200;
		/// <summary>
		/// Side of the square group item hot zone, which is aligned to the end row's bottom edge.
		/// </summary>
		const int PlusHotZoneDefaultWidth = 250;
		/// <summary>
		/// True for the part that ends the control; only this part gets a hot zone.
		/// </summary>
		readonly bool lastPart;

		public ContentControlSelectionLayout(RichEditView view, ContentControlBase control, DocumentLayoutPosition start, DocumentLayoutPosition end, PieceTable pieceTable, bool lastPart) {
			this.view = view;
			this.control = control;
			this.start = start;
			this.end = end;
			this.pieceTable = pieceTable;
			this.lastPart = lastPart;
		}

		public ContentControlHotZone HotZone { get { return hotZone; } }

		public Color Color { get { return control.Color; } }

		public void Draw(ISelectionPainter selectionPainter) {
			selectionPainter.Draw(this);
		}

		public bool Update() {
			start.Update(view.DocumentLayout.Pages, DocumentLayoutDetailsLevel.Box);
			end.Update(view.DocumentLayout.Pages, DocumentLayoutDetailsLevel.Box);
			// Earlier parts skip hot zone creation and keep any earlier hotZone value.
			if (!lastPart)
				return true;
			Rectangle endBoxBounds = GetEndBoxBounds();
			InnerRichEditControl gestureStateIndicator = view.Control.InnerControl;
			Color borderColor = control.Color;
			Color backgroudColor = control.GetBackgroudColor();
			Rectangle bounds = Rectangle.Empty;
			// Span measured from the start box (same row) or the end row's left edge to the end
			// box's right edge.
			int width = GetWidth();
			// Other control types add no hot zone.
			switch (control.Type) {
				case ContentControlType.DropDownList:
					bounds = new Rectangle(endBoxBounds.Right, end.Row.Bounds.Top, HotZoneDefaultWidth, end.Row.Bounds.Height);
					AddHotZone(new ContentControlDropDownListHotZone(gestureStateIndicator, control, borderColor, backgroudColor, width), bounds);
					break;
				case ContentControlType.ComboBox:
					bounds = new Rectangle(endBoxBounds.Right, end.Row.Bounds.Top, HotZoneDefaultWidth, end.Row.Bounds.Height);
					AddHotZone(new ContentControlComboBoxHotZone(gestureStateIndicator, control, borderColor, backgroudColor, width), bounds);
					break;
				case ContentControlType.Date:
					bounds = new Rectangle(endBoxBounds.Right, end.Row.Bounds.Top, HotZoneDefaultWidth * 2, end.Row.Bounds.Height);
					AddHotZone(new ContentControlDateHotZone(gestureStateIndicator, control, borderColor, backgroudColor, width), bounds);
					break;
				case ContentControlType.GroupItem:
					// The square's top is the row bottom minus 250, so it can rise above a row
					// shorter than 250.
					bounds = new Rectangle(endBoxBounds.Right, end.Row.Bounds.Bottom - PlusHotZoneDefaultWidth, PlusHotZoneDefaultWidth, PlusHotZoneDefaultWidth);
					AddHotZone(new ContentControlGroupItemHotZone(gestureStateIndicator, control, borderColor, backgroudColor, width), bounds);
					break;
			}
			return true;
		}

		public GraphicsPath GetPath() {
			EnsureProperBounds();
			// Only the bounding-box appearance draws an outline; other appearances get an empty
			// path.
			if (control.AppearanceType != ContentControlAppearance.BoundingBox)
				return new GraphicsPath();
			GraphicsPath path = new GraphicsPath();
			Rectangle topLeft = start.Box.Bounds;
			Rectangle bottomRight = GetEndBoxBounds();
			Rectangle topLeftRow = start.Row.Bounds;
			Rectangle bottomRightRow = end.Row.Bounds;
			path.StartFigure();
			// Single row: a rectangle from the start box's left edge to the end box's right edge,
			// spanning the row's height.
			if (start.Row.Equals(end.Row)) {
				path.AddLine(bottomRight.Right, bottomRightRow.Bottom, topLeft.Left, topLeftRow.Bottom);
				path.AddLine(topLeft.Left, topLeftRow.Bottom, topLeft.Left, topLeftRow.Top);
				path.AddLine(topLeft.Left, topLeftRow.Top, bottomRight.Right, bottomRightRow.Top);
				path.AddLine(bottomRight.Right, bottomRightRow.Top, bottomRight.Right, bottomRightRow.Bottom);
			} else {
				// Multiple rows: a stepped shape covering the end row up to the end box, the
				// full-width rows between, and the start row from the start box.
				path.AddLine(bottomRight.Right, bottomRightRow.Bottom, bottomRightRow.Left, bottomRightRow.Bottom);
				path.AddLine(bottomRightRow.Left, bottomRightRow.Bottom, bottomRightRow.Left, topLeftRow.Bottom);
				path.AddLine(bottomRightRow.Left, topLeftRow.Bottom, topLeft.Left, topLeftRow.Bottom);
				path.AddLine(topLeft.Left, topLeftRow.Bottom, topLeft.Left, topLeftRow.Top);
				path.AddLine(topLeft.Left, topLeftRow.Top, topLeftRow.Right, topLeftRow.Top);
				path.AddLine(topLeftRow.Right, topLeftRow.Top, topLeftRow.Right, bottomRightRow.Top);
				path.AddLine(topLeftRow.Right, bottomRightRow.Top, bottomRight.Right, bottomRight.Top);
				path.AddLine(bottomRight.Right, bottomRight.Top, bottomRight.Right, bottomRightRow.Bottom);
			}
			// Draws three sides of the hot zone rectangle, bottom-aligned with the end row and
			// starting at the end box's right edge.
			if (this.hotZone != null) {
				int hotZoneBoundsWidth = this.hotZone.Bounds.Width;
				int hotZoneBoundsheight = this.hotZone.Bounds.Height;
				path.AddLine(bottomRight.Right, bottomRightRow.Bottom, bottomRight.Right + hotZoneBoundsWidth, bottomRightRow.Bottom);
				path.AddLine(bottomRight.Right + hotZoneBoundsWidth, bottomRightRow.Bottom, bottomRight.Right + hotZoneBoundsWidth, bottomRightRow.Bottom - hotZoneBoundsheight);
				path.AddLine(bottomRight.Right + hotZoneBoundsWidth, bottomRightRow.Bottom - hotZoneBoundsheight, bottomRight.Right, bottomRightRow.Bottom - hotZoneBoundsheight);
			}
			return path;
		}

		/// <summary>
		/// Across pages, the last part moves start to the first box of the end page's first row;
		/// earlier parts move end to the last box of the start page's last row. This changes the
		/// shared position objects.
		/// </summary>
		void EnsureProperBounds() {
			if (start.Page == end.Page)
				return;
			if (lastPart) {
				start.Row = end.Page.Areas.First.Columns.First.Rows.First;
				start.Box = start.Row.Boxes.First;
			} else {
				end.Row = start.Page.Areas.Last.Columns.Last.Rows.Last;
				end.Box = end.Row.Boxes.Last;
			}
		}

		/// <summary>
		/// For example, an end box right of 500 and a start box left of 120 on the same row give
		/// 380.
		/// </summary>
		int GetWidth() {
			Rectangle startBounds;
			if (start.Row.Equals(end.Row))
				startBounds = start.Box.Bounds;
			else
				startBounds = end.Row.Bounds;
			return GetEndBoxBounds().Right - startBounds.Left;
		}

		/// <summary>
		/// The zone joins the last document selection layout's HotZones and becomes its content
		/// control hot zone. It is also kept here for GetPath and the HotZone property.
		/// </summary>
		void AddHotZone(ContentControlHotZone hotZone, Rectangle bounds) {
			hotZone.Bounds = bounds;
			hotZone.ExtendedBounds = bounds;
			hotZone.GestureStateIndicator = view.Control.InnerControl;
			DocumentSelectionLayout selection = view.SelectionLayout.LastDocumentSelectionLayout;
			selection.HotZones.Add(hotZone);
			selection.ContentControlHotZone = hotZone;
			this.hotZone = hotZone;
		}

		/// <summary>
		/// The real end box is used only by the last part of a control that is not paragraph-tagged
		/// or whose end paragraph is last. Otherwise the outline reaches the row's last box or the
		/// whole end row.
		/// </summary>
		Rectangle GetEndBoxBounds() {
			if ((control.ContentControlTagType != ControlContentType.Paragraph || pieceTable.Runs[control.EndRunIndex].Paragraph.IsLast) && lastPart)
				return end.Box.Bounds;
			if (start.Row.Equals(end.Row))
				return end.Row.Boxes.Last.Bounds;
			return end.Row.Bounds;
		}

		public bool HitTest(DocumentLogPosition logPosition, Point logicalPoint) {
			return false;
		}

		public DocumentLogPosition GetStartLogPosition() {
			return start.LogPosition;
		}

		public DocumentLogPosition GetEndLogPosition() {
			return end.LogPosition;
		}
	}
}
