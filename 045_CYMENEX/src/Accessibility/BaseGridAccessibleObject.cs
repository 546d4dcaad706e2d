/*
 * Exposes a grid as a Table. Its children come in this order: a header panel, a data panel, then
 * the horizontal and vertical scroll bars, and each one is present only when the grid reports it.
 * GetChildrenInfo counts these children and OnChildrenCountChanged builds them in the same order,
 * saving each one in a field. The DataPanel and HeaderPanel properties call RequestChildren first
 * so that those fields are filled before they are read. The grid is also its own UI Automation
 * scroll provider and forwards scroll requests to the saved scroll bar accessibles.
 * BaseGridRowVirtualCollection creates row children on demand through the data panel and matches
 * rows by row index.
 */
using System;
using CYMENEX.XtraGrid.Accessibility;
using System.Collections.Generic;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using System.Windows.Forms;
using CYMENEX.UIAutomation;

namespace CYMENEX.Accessibility
{
	/// <summary>
	/// Subclasses supply the grid and the factories that build the header and data panel children.
	/// </summary>
	public abstract class BaseGridAccessibleObject : BaseAccessible, IScrollProvider
	{

		private BaseGridDataPanelAccessibleObject dataPanel;
		private BaseGridHeaderPanelAccessibleObject headerPanel;
		private ScrollBarAccessible hScrollAccessible, vScrollAccessible;

		protected abstract IAccessibleGrid Grid { get; }

		protected abstract BaseGridHeaderPanelAccessibleObject CreateHeader();
		protected abstract BaseGridDataPanelAccessibleObject CreateRows();

		public BaseGridAccessibleObject() { }

		protected override ChildrenInfo GetChildrenInfo()
		{
			var childrenInfo = new ChildrenInfo();
			if(Grid != null)
			{
				// The value is 1 when the grid has any header at all, not the header count; the
				// header panel exposes each header as its own child.
				childrenInfo["Header"] = Grid.HeaderCount > 0 ? 1 : 0;
				if(HasDataPanel)
					childrenInfo["Rows"] = 1;
				childrenInfo[ChildType.HScrollBar] = Grid.HScroll != null ? 1 : 0;
				childrenInfo[ChildType.VScrollBar] = Grid.VScroll != null ? 1 : 0;
			}
			return childrenInfo;
		}

		protected virtual bool HasDataPanel { get { return true; } }

		/// <summary>
		/// Reading the field directly could give null before the children are built, so
		/// RequestChildren runs first and lets OnChildrenCountChanged fill it.
		/// </summary>
		protected BaseGridDataPanelAccessibleObject DataPanel { get { RequestChildren(); return dataPanel; } }
		protected BaseGridHeaderPanelAccessibleObject HeaderPanel { get { RequestChildren(); return headerPanel; } }

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Table;
		}

		/// <summary>
		/// AddChild order matches the entries counted in GetChildrenInfo. The `as
		/// ScrollBarAccessible` cast leaves a field null when the scroll bar returns another
		/// accessible type, and scroll calls on that axis then do nothing.
		/// </summary>
		protected override void OnChildrenCountChanged()
		{
			if(Grid == null) return;
			if(Grid.HeaderCount > 0)
				AddChild(headerPanel = CreateHeader());
			if(HasDataPanel)
				AddChild(dataPanel = CreateRows());
			if(Grid.HScroll != null)
				AddChild(hScrollAccessible = Grid.HScroll.GetAccessible() as ScrollBarAccessible);
			if(Grid.VScroll != null)
				AddChild(vScrollAccessible = Grid.VScroll.GetAccessible() as ScrollBarAccessible);
		}

		/// <summary>
		/// Returns null for every id unless a subclass overrides it.
		/// </summary>
		public virtual AccessibleObject GetAccessibleObjectById(int objectId, int childId)
		{
			return null;
		}

		ScrollBarAccessible HScrollAccessible { get { return hScrollAccessible; } }
		ScrollBarAccessible VScrollAccessible { get { return vScrollAccessible; } }

		protected override object GetPatternProvider(AutomationPattern pattern)
		{
			if(pattern == AutomationPattern.Scroll)
				return this;
			return base.GetPatternProvider(pattern);
		}

		#region IScrollProvider
		void IScrollProvider.Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
		{
			// An axis scrolls only when an amount was requested and the grid still has that scroll
			// bar.
			if(horizontalAmount != ScrollAmount.NoAmount && Grid?.HScroll != null) HScrollAccessible?.DoScroll(horizontalAmount);
			if(verticalAmount != ScrollAmount.NoAmount && Grid?.VScroll != null) VScrollAccessible?.DoScroll(verticalAmount);
		}
		void IScrollProvider.SetScrollPercent(double horizontalPercent, double verticalPercent)
		{
			// A negative percent, such as -1, leaves that axis where it is.
			if(horizontalPercent >= 0) HScrollAccessible?.SetScrollPercents(horizontalPercent);
			if(verticalPercent >= 0) VScrollAccessible?.SetScrollPercents(verticalPercent);
		}
		/// <summary>
		/// Reports 0 on an axis that has no scroll bar accessible.
		/// </summary>
		double IScrollProvider.HorizontalScrollPercent { get { if(HScrollAccessible == null) return 0.0d; else return HScrollAccessible.ScrollPercent; } }
		double IScrollProvider.VerticalScrollPercent { get { if(VScrollAccessible == null) return 0.0d; else return VScrollAccessible.ScrollPercent; } }
		/// <summary>
		/// The visible page as a percent of the scroll range; 100 when the grid has no scroll bar on that axis.
		/// </summary>
		double IScrollProvider.HorizontalViewSize { get { var s = Grid?.HScroll; if(s == null) return 100.0d; else return Math.Min(100.0d, 100.0d * s.LargeChange / (s.Maximum - s.Minimum + 1)); } }
		/// <summary>
		/// Example: LargeChange 20, Minimum 0 and Maximum 99 give 100*20/100 = 20 percent; a page
		/// larger than the range is capped at 100.
		/// </summary>
		double IScrollProvider.VerticalViewSize { get { var s = Grid?.VScroll; if(s == null) return 100.0d; else return Math.Min(100.0d, 100.0d * s.LargeChange / (s.Maximum - s.Minimum + 1)); } }
		bool IScrollProvider.HorizontallyScrollable { get { return Grid?.HScroll != null; } }
		bool IScrollProvider.VerticallyScrollable { get { return Grid?.VScroll != null; } }
		#endregion
	}
	/// <summary>
	/// Header row with one Item child per grid header, reported with role Row and UI Automation
	/// control type Header.
	/// </summary>
	public class BaseGridHeaderPanelAccessibleObject : BaseAccessible
	{
		private IAccessibleGrid grid;
		public BaseGridHeaderPanelAccessibleObject(IAccessibleGrid grid) { this.grid = grid; }
		protected IAccessibleGrid Grid { get { return grid; } }

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Row;
		}
		protected override CYMENEX.UIAutomation.AutomationControlType? GetAutomationControlType()
		{
			return CYMENEX.UIAutomation.AutomationControlType.Header;
		}
		protected override string GetName()
		{
			return GetString(AccStringId.GRID_ColumnPanel_Name);
		}

		protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo()
		{
			// The count is read from Grid.HeaderCount on each call, so header changes show after
			// the children are rebuilt.
			return new ChildrenInfo(ChildType.Item, Grid.HeaderCount);
		}

		public void ForceUpdateColumns()
		{
			ForceUpdateChildren();
		}

		protected override AccessibleStates GetState()
		{
			AccessibleStates res = base.GetState();
			// Empty bounds mark the panel Invisible, so a header row that takes no space is
			// reported as hidden.
			if(ClientBounds.IsEmpty)
				res |= AccessibleStates.Invisible;
			return res;
		}
	}
	/// <summary>
	/// Row children are created lazily by the owning data panel's CreateChild.
	/// </summary>
	public class BaseGridRowVirtualCollection : BaseAccessibleVirtualCollection
	{
		public BaseGridRowVirtualCollection(BaseGridDataPanelAccessibleObject owner) : base(owner) { }
		public new BaseGridDataPanelAccessibleObject Owner { get { return base.Owner as BaseGridDataPanelAccessibleObject; } }
		protected override BaseAccessible CreateChild(int index)
		{
			return Owner.CreateChild(index);
		}
		public override int IndexOf(BaseAccessible accessible)
		{
			// A row accessible's index is its row's Index rather than its position in the list;
			// any other accessible falls back to its list position.
			BaseGridRowAccessibleObject row = accessible as BaseGridRowAccessibleObject;
			if(row != null)
				return row.Row.Index;
			return base.List.IndexOf(accessible);
		}
		protected override bool AdvancedHash { get { return true; } }
		/// <summary>
		/// Two rows are equal only when the base check passes and both point at the same row index.
		/// A row never equals a non-row, and two non-rows are equal whenever the base check passes.
		/// </summary>
		protected override bool CompareChild(BaseAccessible acc1, BaseAccessible acc2)
		{
			if(!base.CompareChild(acc1, acc2))
				return false;
			var bro1 = acc1 as BaseGridRowAccessibleObject;
			var bro2 = acc2 as BaseGridRowAccessibleObject;
			if(bro1 != null && bro2 != null)
				return bro1.Row.Index == bro2.Row.Index;
			if(bro1 == null && bro2 == null)
				return true;
			return false;
		}
	}
}
