/*
 * Exposes an editor button as a PushButton that can be clicked only while it is enabled and
 * visible. Its name comes from its text, or from its tooltip when the text is empty, with
 * ampersand prefixes removed. CalculatorButtonAccessible adds a Pressed state read from the
 * button's view info.
 */
using System;
using System.Text;
using CYMENEX.XtraEditors;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Accessibility
{
	public class ButtonControlAccessible : BaseControlAccessible
	{
		public ButtonControlAccessible(CYMENEX.XtraEditors.BaseButton button) : base(button) { }
		protected CYMENEX.XtraEditors.BaseButton Control { get { return base.Control as CYMENEX.XtraEditors.BaseButton; } }

		protected override void DoDefaultAction()
		{
			if(AllowClick)
			{
				// A button that can take selection is clicked through PerformClick; one that can't
				// uses FireClick instead.
				if(Control.CanSelect)
					Control.PerformClick();
				else
					Control.FireClick();
			}
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.PushButton;
		}

		protected bool AllowClick { get { return Control.Enabled && Control.Visible; } }

		protected override string GetDefaultAction()
		{
			if(!AllowClick) return null;
			return base.GetString(AccStringId.BUTTON_Action);
		}
		protected override string GetName()
		{
			if(Control == null) return null;
			string result = Control.Text;
			if(string.IsNullOrEmpty(result))
				result = Control.ToolTip;
			// With hotkey prefixes off, the text is returned unchanged, so "&Save" stays "&Save";
			// otherwise every ampersand is removed and "&Save" becomes "Save".
			if(Control.Appearance.TextOptions.HotkeyPrefix == HKeyPrefix.None || string.IsNullOrEmpty(result))
				return result;
			return result.IndexOf('&') == -1 ?
				result :
				result.Replace("&", "");
		}

		protected override string GetAutomationId()
		{
			// A message box button with a dialog result gets that result's number as its
			// automation id; for example, DialogResult.OK gives "1".
			if(Control?.Parent is CYMENEX.XtraEditors.XtraMessageBoxForm && Control.DialogResult != DialogResult.None)
				return ((int)Control.DialogResult).ToString();
			return base.GetAutomationId();
		}
	}
	public class CalculatorButtonAccessible : ButtonControlAccessible
	{
		public CalculatorButtonAccessible(CYMENEX.XtraEditors.BaseButton button) : base(button) { }
		protected override AccessibleStates GetState()
		{
			AccessibleStates res = base.GetState();
			if(Control != null && Control.ViewInfo != null)
			{
				var s = Control.ViewInfo.State;
				// Only a pressed calculator button reports Pressed; hovering does not.
				if(s.HasFlag(ObjectState.Pressed))
					res |= AccessibleStates.Pressed;
			}
			return res;
		}
	}
}
