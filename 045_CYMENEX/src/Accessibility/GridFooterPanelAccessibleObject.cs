/*
 * Exposes a grid footer as a Row whose children are one FooterCellAccessibleObject for each
 * visible cell of the owner. GetChildrenInfo counts the visible cells and OnChildrenCountChanged
 * adds them in the same loop order, so the count and the children agree. Each cell is read-only
 * and takes its name, value, bounds and visibility from its IAccessibleFooterCell.
 */
using CYMENEX.XtraGrid.Views.Base;
using System.Windows.Forms;
using CYMENEX.XtraGrid.Accessibility;

namespace CYMENEX.Accessibility
{
	public class GridFooterPanelAccessibleObject : BaseAccessible
	{
		public GridFooterPanelAccessibleObject(IAccessibleFooterPanelOwner owner) { Owner = owner; }

		public IAccessibleFooterPanelOwner Owner { get; private set; }

		public override System.Drawing.Rectangle ClientBounds
		{
			get { return Owner?.PanelBounds ?? System.Drawing.Rectangle.Empty; }
		}

		protected override AccessibleStates GetState()
		{
			// The Focused flag is cleared, so the footer panel never reports focus.
			return base.GetState() & ~AccessibleStates.Focused;
		}
		protected override ChildrenInfo GetChildrenInfo()
		{
			var res = base.GetChildrenInfo();
			// The base may return null; a fresh ChildrenInfo is used so the Cells entry can be
			// set.
			if(res == null)
				res = new ChildrenInfo();
			// Example: 5 cells with 2 of them hidden give Cells = 3.
			int visCount = 0;
			for(int i = 0; i < Owner.CellCount; i++)
			{
				if(Owner.GetCell(i).Visible)
					visCount++;
			}
			res["Cells"] = visCount;
			return res;
		}

		protected override void OnChildrenCountChanged()
		{
			base.OnChildrenCountChanged();
			for(int i = 0; i < Owner.CellCount; i++)
			{
				var cell = Owner.GetCell(i);
				if(cell.Visible)
					AddChild(CreateFooterCell(cell));
			}
		}

		/// <summary>
		/// Override this to supply a different accessible for each footer cell.
		/// </summary>
		protected virtual BaseAccessible CreateFooterCell(IAccessibleFooterCell cell)
		{
			return new FooterCellAccessibleObject(cell);
		}

		protected override string GetName()
		{
			return "Footer Panel";
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Row;
		}
	}
	public class FooterCellAccessibleObject : BaseAccessible
	{
		public FooterCellAccessibleObject(IAccessibleFooterCell cell) { Cell = cell; }

		public IAccessibleFooterCell Cell { get; private set; }

		public override System.Drawing.Rectangle ClientBounds
		{
			get { return Cell?.Bounds ?? System.Drawing.Rectangle.Empty; }
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Cell;
		}

		protected override string GetName()
		{
			return Cell?.Name;
		}
		public override string Value
		{
			get
			{
				return Cell.Value;
			}
			// Assignments are ignored, in line with the ReadOnly state below.
			set
			{
			}
		}
		protected override AccessibleStates GetState()
		{
			// A missing cell reports only Unavailable; otherwise the state is ReadOnly, plus
			// Invisible when the cell is hidden.
			if(Cell == null) return AccessibleStates.Unavailable;
			AccessibleStates res = AccessibleStates.ReadOnly;
			if(!Cell.Visible)
				res |= AccessibleStates.Invisible;
			return res;
		}
	}
}
