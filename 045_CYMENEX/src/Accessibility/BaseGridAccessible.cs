/*
 * Presents grid data to accessibility clients as a hierarchy: a data panel, its rows, and each
 * row's cells, footers and summaries, with header cells as a separate kind of node. Each class
 * wraps an interface supplied by the grid and forwards bounds, name, role, state, value and
 * default action to it. The data panel sizes its rows from the grid's row count through a virtual
 * collection and maps hit-tests and selection onto row indexes. A cell exposes its editor as its
 * single child when one exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Accessibility {
	public abstract class BaseGridDataPanelAccessibleObject : BaseAccessible {
		IAccessibleGrid grid;
		/// <summary>
		/// The grid is stored before CreateCollection runs, so Grid is already set during
		/// collection setup.
		/// </summary>
		public BaseGridDataPanelAccessibleObject(IAccessibleGrid grid) {
			this.grid = grid;
			CreateCollection();
		}
		public abstract BaseAccessible CreateChild(int index);
		/// <summary>
		/// A negative selected row means nothing is selected; otherwise the row index is used
		/// directly as the child index.
		/// </summary>
		protected override BaseAccessible GetSelected() {
			int sel = Grid.SelectedRow;
			if(sel < 0) return null;
			return Children[sel];
		}
		protected IAccessibleGrid Grid { get { return grid; } }
		protected override ChildrenInfo GetChildrenInfo() {
			return new ChildrenInfo(ChildType.ChildRange, Grid.RowCount);
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Grouping;
		}
		protected override string GetName() {
			return GetString(AccStringId.DataPanel);
		}
		protected override BaseAccessibleCollection CreateCollectionInstance() {
			return new BaseGridRowVirtualCollection(this);
		}
		/// <summary>
		/// The screen point is converted to client coordinates for the grid's row lookup, but the
		/// original screen point is passed on when recursing into the row. With no row under the
		/// point, the panel returns itself if it is visible and contains the point, else null.
		/// </summary>
		public override BaseAccessible GetBaseAccessible(int x, int y, bool recursive) {
			Point pt = PointToClient(new Point(x, y));
			int index = Grid.FindRow(pt.X, pt.Y);
			if(index > -1) {
				BaseAccessible child = Children[index];
				if(child != null) {
					if(!recursive) return child;
					return child.GetBaseAccessible(x, y, recursive);
				}
			}
			if(IsVisible) {
				if(ScreenBounds.Contains(x, y))
					return this;
			}
			return null;
		}
		public override int FirstVisibleChildIndex {
			get { return Grid.FirstVisibleRowIndex; }
		}
		public override int LastVisibleChildIndex {
			get { return Grid.LastVisibleRowIndex; }
		}
	}

	/// <summary>
	/// Forwards to the header cell; with no header the role is None, the bounds are empty and the
	/// state is Unavailable.
	/// </summary>
	public class BaseGridHeaderAccessibleObject : BaseAccessible {
		IAccessibleGridHeaderCell header;
		public BaseGridHeaderAccessibleObject(IAccessibleGridHeaderCell header) {
			this.header = header;
		}
		protected override AccessibleRole GetRole() {
			return Header?.GetRole() ?? AccessibleRole.None;
		}
		public IAccessibleGridHeaderCell Header { get { return header; } }
		public override Rectangle ClientBounds {
			get { return Header?.Bounds ?? Rectangle.Empty; }
		}
		protected override AccessibleStates GetState() {
			return Header?.GetState() ?? AccessibleStates.Unavailable;
		}
		protected override string GetDefaultAction() {
			return Header.GetDefaultAction();
		}
		protected override void DoDefaultAction() {
			Header.DoDefaultAction();
		}
		protected override string GetName() {
			return Header?.GetName();
		}
	}

	public class BaseGridRowAccessibleObject : BaseAccessible {
		IAccessibleGridRow row;
		public BaseGridRowAccessibleObject(IAccessibleGridRow row) {
			this.row = row;
		}
		/// <summary>
		/// Cells form the indexed range; footer and summary counts are added only when the row has
		/// them.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = new ChildrenInfo(ChildType.ChildRange, Row.CellCount);
			if(Row.HasFooter) info["Footer"] = Row.FooterCount;
			if(Row.HasSummary) info["Summary"] = Row.SummaryCount;
			return info;
		}
		/// <summary>
		/// Children are added as all cells, then footers, then summaries. Cells without an
		/// accessible object are skipped, so with 4 cells where the second is null the first footer
		/// lands at index 3, not 4.
		/// </summary>
		protected override void OnChildrenCountChanged() {
			int count = Row.CellCount;
			for(int n = 0; n < count; n++) AddCell(n);
			if(Row.HasFooter) {
				for(int n = 0; n < Row.FooterCount; n++) AddFooter(n);
			}
			if(Row.HasSummary) {
				for(int n = 0; n < Row.SummaryCount; n++) AddSummary(n);
			}
		}
		void AddSummary(int i) {
			AddChild(Row.GetSummary(i));
		}
		void AddFooter(int i) {
			AddChild(Row.GetFooter(i));
		}
		public override AccessibleObject GetChild(int index) {
			return base.GetChild(index);
		}
		protected virtual void AddCell(int cellIndex) {
			BaseAccessible cell = CreateCellInstance(cellIndex, Row.GetCell(cellIndex));
			if(cell != null) AddChild(cell);
		}
		protected virtual BaseAccessible CreateCellInstance(int cellIndex, IAccessibleGridRowCell cell) {
			if(cell == null) return null;
			return new BaseGridCellAccessibleObject(cell);
		}
		public IAccessibleGridRow Row { get { return row; } }
		public override Rectangle ClientBounds {
			get { return Row?.Bounds ?? Rectangle.Empty; }
		}
		protected override AccessibleRole GetRole() {
			return Row?.Role ?? AccessibleRole.None;
		}
		protected override string GetName() {
			return Row?.GetName() ?? string.Empty;
		}
		protected override string GetDefaultAction() {
			return Row.GetDefaultAction();
		}
		protected override void DoDefaultAction() {
			Row.DoDefaultAction();
		}
		protected override AccessibleStates GetState() {
			return Row?.GetState() ?? AccessibleStates.Unavailable;
		}
		public override string Value {
			get { return Row.GetValue(); }
		}
		public int RowHandle { get { return Row.RowHandle; } }
	}

	public class BaseGridCellAccessibleObject : BaseAccessible {
		IAccessibleGridRowCell cell;
		public BaseGridCellAccessibleObject(IAccessibleGridRowCell cell) {
			this.cell = cell;
		}
		public IAccessibleGridRowCell Cell { get { return cell; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Cell;
		}
		public override Rectangle ClientBounds {
			get { return Cell?.Bounds ?? Rectangle.Empty; }
		}
		protected override string GetDefaultAction() {
			return Cell.GetDefaultAction();
		}
		protected override void DoDefaultAction() {
			Cell.DoDefaultAction();
		}
		protected override string GetName() {
			return Cell?.GetName() ?? string.Empty;
		}
		public override string Value {
			get { return Cell.GetValue(); }
		}
		protected override AccessibleStates GetState() {
			return Cell?.GetState() ?? AccessibleStates.Unavailable;
		}
		bool inRequestChildren = false;
		/// <summary>
		/// The flag blocks re-entry while base.RequestChildren runs. If the first child's hash code
		/// differs from the cell's current editor's, the collection is reset and rebuilt so the
		/// child follows the editor in use.
		/// </summary>
		protected override void RequestChildren() {
			if(inRequestChildren) return;
			inRequestChildren = true;
			try {
				base.RequestChildren();
				var edit = Cell == null ? null : Cell.GetEdit();
				if(this.Children != null && this.Children.Count > 0 && edit != null && this.Children[0].GetHashCode() != edit.GetHashCode()) {
					ResetCollection();
					OnChildrenCountChanged();
				}
			} finally { inRequestChildren = false; }
		}
		/// <summary>
		/// One default child when the cell has an editor, none otherwise.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = new ChildrenInfo();
			if(Cell?.GetEdit() != null) info[ChildType.Default] = 1;
			return info;
		}
		protected override void OnChildrenCountChanged() {
			if(Cell.GetEdit() != null) AddChild(Cell.GetEdit());
		}
		protected override void Select(AccessibleSelection flags) {
			Cell.Select(flags);
		}
	}
}
