/*
 * Base for selection rectangles over a table cell or a shape's text box. Subclasses supply the
 * start and end log positions and recompute Bounds in Update. Drawing hands the item to the
 * painter, and hit testing only checks whether the point lies inside Bounds. When no cell is
 * given, the constructor looks for a shape text box behind the content type.
 * UpdateBoundsInVerticalCell then uses whichever of the two is present to fit Bounds into a
 * vertical cell.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Drawing;
	#region RowSelectionLayoutBase (abstract class)
	public abstract class RowSelectionLayoutBase : ISelectionLayoutItem {
		Rectangle bounds;
		readonly Page page;
		readonly TableLayout.TableCellViewInfo cell;
		readonly Model.ShapeTextBox textBox;
		protected RowSelectionLayoutBase(Page page, TableLayout.TableCellViewInfo cell, Model.ContentTypeBase contentType) {
			this.page = page;
			this.cell = cell;
			// The text box is only looked up when there is no cell, so at most one of the two is
			// set.
			if (this.cell == null)
				textBox = TryGetCellViewInfoFromContentType(contentType);
		}
		protected internal Rectangle Bounds { get { return bounds; } set { bounds = value; } }
		public Page Page { get { return page; } }
		protected TableLayout.TableCellViewInfo Cell { get { return cell; } }
		internal abstract Model.DocumentLogPosition StartLogPosition { get; }
		internal abstract Model.DocumentLogPosition EndLogPosition { get; }
		public virtual void Draw(ISelectionPainter selectionPainter) {
			selectionPainter.Draw(this);
		}
		/// <summary>
		/// The log position is ignored; the result depends only on the point and the current
		/// Bounds.
		/// </summary>
		public bool HitTest(Model.DocumentLogPosition logPosition, Point logicalPoint) {
			return Bounds.Contains(logicalPoint);
		}
		/// <summary>
		/// Walks content type, drawing object run, shape and then text box. If any step is null or
		/// of another type, the result is null.
		/// </summary>
		Model.ShapeTextBox TryGetCellViewInfoFromContentType(Model.ContentTypeBase contentType) {
			if (cell != null)
				return null;
			if (contentType == null)
				return null;
			Model.ShapeTextBoxContentType container = contentType as Model.ShapeTextBoxContentType;
			if (container == null)
				return null;
			Model.DrawingObjectRun run = container.PieceTableObject as Model.DrawingObjectRun;
			if (run == null)
				return null;
			Model.ModelShape modelShape = run.DrawingObject as Model.ModelShape;
			if (modelShape == null)
				return null;
			return modelShape.TextBox;
		}
		public void UpdateBoundsInVerticalCell() {
			// With a direct cell, Bounds are rotated by that cell. Otherwise they are shifted by
			// the offset that the text box's containing cell computes from the drawing object's
			// bounds. If no such cell exists, Bounds stay unchanged.
			if (Cell != null) {
				Bounds = Cell.RotateBoundsInVerticalCell(Bounds);
				return;
			}
			if (textBox == null)
				return;
			if (textBox.DrawingObjectBox == null)
				return;
			TableLayout.TableCellViewInfo cell = textBox.DrawingObjectBox.TableCellViewInfo;
			if (cell == null)
				return;
			Bounds = Office.Utils.RectangleUtils.Offset(Bounds, cell.CalculateBoundsOffsetForRotatedContentInVerticalCell(textBox.DrawingObjectBox.Bounds));
		}
		public abstract bool Update();
		#region ISelectionLayoutItem Members
		public Model.DocumentLogPosition GetStartLogPosition() {
			return StartLogPosition;
		}
		public Model.DocumentLogPosition GetEndLogPosition() {
			return EndLogPosition;
		}
		#endregion
	}
	#endregion
}
