/*
 * Extends the button accessible for drop-down buttons. When the split arrow is visible, it gains a
 * SplitButton role, an arrow child and the ExpandCollapse pattern; otherwise it behaves as a plain
 * button. The nested SplitButtonAccessible stands for the arrow part: it takes its bounds from the
 * arrow's view info and clicks through OnArrowClick. Expand and Collapse open and close the
 * drop-down, and the reported state follows IsOpened.
 */
using CYMENEX.XtraEditors;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.UIAutomation;

namespace CYMENEX.Accessibility
{
	public class DropDownButtonAccessible : ButtonControlAccessible, IExpandCollapseProvider
	{
		public DropDownButtonAccessible(CYMENEX.XtraEditors.DropDownButton button) : base(button) { }

		protected CYMENEX.XtraEditors.DropDownButton Control { get { return base.Control as CYMENEX.XtraEditors.DropDownButton; } }

		protected override ChildrenInfo GetChildrenInfo()
		{
			// There is one Button child for the arrow only while it is visible; otherwise the base
			// children are used.
			if(Control != null && Control.IsSplitButtonVisible)
				return new ChildrenInfo(ChildType.Button, 1);
			return base.GetChildrenInfo();
		}

		protected override void OnChildrenCountChanged()
		{
			// Base children are added first and the arrow child last.
			base.OnChildrenCountChanged();
			if(Control != null && Control.IsSplitButtonVisible)
				AddChild(new SplitButtonAccessible(Control));
		}

		protected override AccessibleRole GetRole()
		{
			if(Control != null && Control.IsSplitButtonVisible)
				return AccessibleRole.SplitButton;
			return base.GetRole();
		}
		protected override object GetPatternProvider(AutomationPattern pattern)
		{
			// The ExpandCollapse pattern is offered only while the split arrow is visible.
			if(pattern == AutomationPattern.ExpandCollapse && Control.IsSplitButtonVisible)
				return this;
			return base.GetPatternProvider(pattern);
		}

		#region IExpandCollapse        
		void IExpandCollapseProvider.Expand()
		{
			// The IsOpened check means Expand on an open drop-down and Collapse on a closed one do
			// nothing.
			if(!Control.IsOpened)
				Control.ShowDropDown();
		}
		void IExpandCollapseProvider.Collapse()
		{
			if(Control.IsOpened)
				Control.HideDropDown();
		}
		ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
		{
			get
			{
				// LeafNode is returned when there is no arrow, which matches the pattern being
				// unavailable then.
				if(!Control.IsSplitButtonVisible)
					return ExpandCollapseState.LeafNode;
				else if(!Control.IsOpened)
					return ExpandCollapseState.Collapsed;
				else
					return ExpandCollapseState.Expanded;
			}
		}
		#endregion

		/// <summary>
		/// The arrow part of a split drop-down button, with its own bounds, name, default action
		/// and state.
		/// </summary>
		protected class SplitButtonAccessible : BaseAccessible
		{
			private DropDownButton dropDownButton;
			public SplitButtonAccessible(CYMENEX.XtraEditors.DropDownButton dropDownButton) { this.dropDownButton = dropDownButton; }

			public CYMENEX.XtraEditors.DropDownButton DropDownButton { get { return dropDownButton; } }

			public override System.Windows.Forms.Control GetOwnerControl()
			{
				return base.GetOwnerControl();
			}

			public override Rectangle ClientBounds
			{
				get
				{

					// Empty bounds are returned when the button is missing, hidden or has no
					// arrow, so the arrow takes no space then.
					if(DropDownButton == null || !DropDownButton.Visible || !DropDownButton.IsSplitButtonVisible)
						return Rectangle.Empty;
					return dropDownButton.ViewInfo.ButtonInfo.ArrowButtonInfo.Bounds;
				}
			}

			protected override AccessibleRole GetRole()
			{
				return AccessibleRole.PushButton;
			}

			protected override string GetName()
			{
				return GetString(AccStringId.DROPDOWN_BUTTON_Arrow);
			}

			protected virtual bool AllowClick
			{
				get
				{
					return DropDownButton != null && DropDownButton.Visible && DropDownButton.Enabled && DropDownButton.IsSplitButtonVisible;
				}
			}
			protected override string GetDefaultAction()
			{
				if(!AllowClick) return null;
				// The action name follows the drop-down: the arrow string while it is closed, and
				// the close string while it is open.
				if(!DropDownButton.IsOpened)
					return GetString(AccStringId.DROPDOWN_BUTTON_Arrow);
				return GetString(AccStringId.DROPDOWN_BUTTON_Arrow_Action_Close);
			}
			protected override void DoDefaultAction()
			{
				// The click is skipped unless the button exists, is visible and enabled, and shows
				// its arrow.
				if(!AllowClick)
					return;
				DropDownButton.OnArrowClick();
			}
			protected override AccessibleStates GetState()
			{
				AccessibleStates res = base.GetState();
				// Invisible takes priority, so a hidden and disabled arrow reports only Invisible,
				// not Unavailable.
				if(DropDownButton == null || !DropDownButton.Visible || !DropDownButton.IsSplitButtonVisible)
					res |= AccessibleStates.Invisible;
				else if(!DropDownButton.Enabled)
					res |= AccessibleStates.Unavailable;
				return res;
			}
		}
	}
}
