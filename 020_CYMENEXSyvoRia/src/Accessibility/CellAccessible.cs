/*
 * Exposes one worksheet cell, or one merged range of cells, to accessibility clients as a cell
 * element that also answers the grid-item and table-item automation patterns. Both convenience
 * constructors reduce a position or range to a key string and an inclusive column/row rectangle.
 * Every state, span and header query is computed from that rectangle against the owning control's
 * active cell, selection and header layout at the time of the call. Dispose clears the owner
 * reference, after which bounds are empty, state is Unavailable, and control-dependent queries
 * return null or do nothing.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Accessibility {
	#region CellAccessible
	public class CellAccessible : BaseAccessible, IGridItemProvider, ITableItemProvider {
		#region Fields
		protected SpreadsheetControl spreadsheetControl;
		readonly string cellKey;
		readonly string displayName;
		Rectangle rectangle;
		public int leftColumnIndex;
		public int topRowIndex;
		public CellRange cellRange;
		#endregion
		/// <summary>
		/// A single position becomes a 1x1 range: its column and row serve as both the left/top and
		/// the right/bottom bounds.
		/// </summary>
		public CellAccessible(SpreadsheetControl owner, Rectangle rectangle, string text, CellPosition cellPosition)
			: this(owner, cellPosition.ToString(), rectangle, text, cellPosition.Column, cellPosition.Row, cellPosition.Column, cellPosition.Row) {
		}
		/// <summary>
		/// A merged range keeps its full extent, so spans and hit tests cover every cell it merges.
		/// </summary>
		public CellAccessible(SpreadsheetControl owner, Rectangle rectangle, string text, CellRange cellRange)
			: this(owner, cellRange.ToString(), rectangle, text, cellRange.LeftColumnIndex, cellRange.TopRowIndex, cellRange.RightColumnIndex, cellRange.BottomRowIndex) {
		}
		/// <summary>
		/// The initial value of 1 is always replaced, because both other constructors chain to the
		/// main constructor, which assigns these fields.
		/// </summary>
		public int rightColIndex = 1;
		public int bottomRowIndex = 1;
		#region Constructors
		/// <summary>
		/// The key string is kept both for looking the cell up in the worksheet's Cells collection
		/// and as the accessible name.
		/// </summary>
		public CellAccessible(SpreadsheetControl owner, string cellKey, Rectangle rectangle, string text, int leftColumnIndex, int topRowIndex, int rightColumnIndex, int bottomRowIndex) {
			spreadsheetControl = owner;
			this.cellKey = cellKey;
			this.rectangle = rectangle;
			this.leftColumnIndex = leftColumnIndex;
			this.topRowIndex = topRowIndex;
			Value = text;
			displayName = cellKey;
			this.rightColIndex = rightColumnIndex;
			this.bottomRowIndex = bottomRowIndex;
		}
		#endregion
		#region Overrides
		public override string Value { get; set; }
		#endregion
		public override Control GetOwnerControl() {
			return spreadsheetControl;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Cell;
		}
		/// <summary>
		/// Selection flags are ignored, so any select request performs the same work as the default
		/// action.
		/// </summary>
		protected override void Select(AccessibleSelection flags) {
			DoDefaultAction();
		}
		protected override void DoDefaultAction() {
			// The cell is resolved by its key on whichever worksheet is active when the call is
			// made, not on the one active when this object was built.
			if (spreadsheetControl != null)
				spreadsheetControl.SelectedCell = spreadsheetControl.ActiveWorksheet.Cells[cellKey];
		}
		protected override string GetDefaultAction() {
			return "Select";
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		public override Rectangle ClientBounds {
			get {
				return IsDisposed ? Rectangle.Empty : rectangle;
			}
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if (pattern == AutomationPattern.GridItem)
				return this;
			if (pattern == AutomationPattern.TableItem)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region IsFocused
		/// <summary>
		/// True when the active cell lies inside the inclusive rectangle; for a merged range
		/// spanning columns 1–2 and rows 1–2, an active cell at column 2, row 2 counts as focused.
		/// </summary>
		bool IsFocusedCore {
			get {
				return
					spreadsheetControl != null &&
					spreadsheetControl.ActiveCell != null &&
					(spreadsheetControl.ActiveCell.ColumnIndex >= leftColumnIndex &&
					spreadsheetControl.ActiveCell.RowIndex >= topRowIndex &&
					spreadsheetControl.ActiveCell.ColumnIndex <= rightColIndex &&
					spreadsheetControl.ActiveCell.RowIndex <= bottomRowIndex);
			}
		}
		#endregion
		#region IsSelected
		/// <summary>
		/// This is an overlap test rather than a containment test: the cell is reported selected if
		/// the selection shares at least one cell with it. A selection touching one corner of a
		/// merged range therefore marks the whole range as selected.
		/// </summary>
		bool IsSelectedCore {
			get {
				return spreadsheetControl != null &&
					spreadsheetControl.Selection != null &&
					(
						spreadsheetControl.Selection.RightColumnIndex >= leftColumnIndex &&
						spreadsheetControl.Selection.LeftColumnIndex <= rightColIndex &&
						spreadsheetControl.Selection.TopRowIndex <= bottomRowIndex &&
						spreadsheetControl.Selection.BottomRowIndex >= topRowIndex
					);
			}
		}
		#endregion
		int IGridItemProvider.Row {
			get { return topRowIndex; }
		}
		int IGridItemProvider.Column {
			get { return leftColumnIndex; }
		}
		/// <summary>
		/// The bounds are inclusive, hence the +1: rows 5 to 6 give a span of 2, and a single cell
		/// gives 1.
		/// </summary>
		int IGridItemProvider.RowSpan {
			get { return bottomRowIndex - topRowIndex + 1; }
		}
		int IGridItemProvider.ColumnSpan {
			get { return rightColIndex - leftColumnIndex + 1; }
		}
		IRawElementProviderSimple IGridItemProvider.ContainingGrid {
			get {
				if (spreadsheetControl == null)
					return null;
				// A new grid wrapper is created on each request.
				return new WorksheetControlAccessible(spreadsheetControl).AutomationElementProvider;
			}
		}
		IRawElementProviderSimple[] ITableItemProvider.GetRowHeaderItems() {
			if (spreadsheetControl == null)
				return null;
			// Only header boxes present in the current layout are considered, filtered to those
			// whose model index falls within this cell's rows.
			IRawElementProviderSimple[] headers = spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.RowBoxes.Where(n => (n.ModelIndex >= topRowIndex && n.ModelIndex <= bottomRowIndex)).Select(n => new HeaderAccessible(spreadsheetControl, n.Text, n.ModelIndex, HeadersType.Vertical).AutomationElementProvider).ToArray();
			return headers;
		}
		IRawElementProviderSimple[] ITableItemProvider.GetColumnHeaderItems() {
			if (spreadsheetControl == null)
				return null;
			IRawElementProviderSimple[] headers = spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.ColumnBoxes.Where(n => (n.ModelIndex >= leftColumnIndex && n.ModelIndex <= rightColIndex)).Select(n => new HeaderAccessible(spreadsheetControl, n.Text, n.ModelIndex, HeadersType.Horizontal).AutomationElementProvider).ToArray();
			return headers;
		}
		protected override AccessibleStates GetState() {
			if (IsDisposed)
				return AccessibleStates.Unavailable;
			// Every live cell reports focusable and selectable; the focused and selected flags are
			// added from the two checks above.
			AccessibleStates res = AccessibleStates.Focusable | AccessibleStates.Selectable;
			if (IsFocusedCore)
				res |= AccessibleStates.Focused;
			if (IsSelectedCore)
				res |= AccessibleStates.Selected;
			return res;
		}
		protected override string GetName() {
			return displayName;
		}
	}
	#endregion
}
