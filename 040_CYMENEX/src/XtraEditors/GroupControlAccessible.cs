/*
 * Exposes a GroupControl to accessibility clients, adding one accessible child per header button
 * to the children that the scrollable base class reports.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Accessibility;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraEditors
{
	public class GroupControlAccessible : XtraScrollableControlAccessible
	{
		readonly GroupControl ownerCore;
		public GroupControlAccessible(GroupControl owner) : base(owner)
		{
			ownerCore = owner;
		}
		
        public override System.Windows.Forms.Control GetOwnerControl()
		{
			return ownerCore;
		}
		public override void RemoveChild(object child, Func<BaseAccessible, bool> match = null)
		{
			// The given predicate is replaced: an entry matches only when child is a GroupControl
			// and is that entry's owner control, so other kinds of child remove nothing here.
			base.RemoveChild(child, accessible => IsChildAccessible(child, accessible));
		}
		static bool IsChildAccessible(object child, BaseAccessible accessible)
		{
			if(child is GroupControl)
			{
				var control = accessible.GetOwnerControl();
				return child == control;
			}
			return false;
		}

		protected IList<BaseButtonInfo> GetButtons()
		{
			// Returns null when no view info or button panel exists yet; callers treat that as
			// having no buttons.
			if(ownerCore.ViewInfo == null || ownerCore.ViewInfo.ButtonsPanel == null) return null;
			return ownerCore.ViewInfo.ButtonsPanel.ViewInfo.Buttons;
		}
		protected virtual int GetButtonCount()
		{
			var buttons = GetButtons();
			return buttons == null ? 0 : buttons.Count;
		}
		protected override ChildrenInfo GetChildrenInfo()
		{
			var childrenInfo = base.GetChildrenInfo();
			if(GetButtons() != null)
				childrenInfo["Buttons"] = GetButtonCount();
			return childrenInfo;
		}
		protected override void OnChildrenCountChanged()
		{
			var buttons = GetButtons();
			if(buttons != null)
			{
				foreach(var button in buttons)
				{
					// A new accessible is built for every button each time the child count
					// changes, before the base class handles the change.
					AddChild(new BaseButtonAccessible(ownerCore, ownerCore.ViewInfo.ButtonsPanel, button.Button));
				}
			}
			base.OnChildrenCountChanged();
		}
	}
}
