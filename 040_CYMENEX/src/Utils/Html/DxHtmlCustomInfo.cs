/*
 * Supplies the accessibility name, description and role for an HTML element from its aria-label,
 * aria-description and role attributes. Each property returns null or Default when the element has
 * been released or the attribute is missing, and the name and description also return null when
 * the value is not a string.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Accessibility;

namespace CYMENEX.Utils.Html {
	
	public class DxHtmlCustomInfo : IDXAccessibleUserInfo, IDisposable {
		protected DxHtmlElement Element { get; private set; }
		public DxHtmlCustomInfo(DxHtmlElement element) {
			this.Element = element;
		}
		public string AccessibleName {
			get { return this.Element?.GetAttribute("aria-label") as string; }
		}
		public string DefaultAction {
			get { return null; }
		}
		public string AccessibleDescription {
			get { return this.Element?.GetAttribute("aria-description") as string; }
		}
		public AccessibleRole AccessibleRole {
			get {
				// A role attribute that is absent or empty gives Default, the same result as an
				// unrecognised value.
				string role = this.Element ?.GetAttribute("role") as string;
				if(string.IsNullOrEmpty(role))
					return AccessibleRole.Default;
				// Matching is case-sensitive. Unlisted roles fall back to Default, and "button" is
				// reported as PushButton.
				switch(role) {
					case "button":
						return AccessibleRole.PushButton;
					case "checkbox":
						return AccessibleRole.CheckButton;
					case "gridcell":
						return AccessibleRole.Cell;
					case "link":
						return AccessibleRole.Link;
					case "none":
						return AccessibleRole.None;
					case "menuitem":
					case "menuitemcheckbox":
					case "menuitemradio":
						return AccessibleRole.MenuItem;
					case "radio":
						return AccessibleRole.RadioButton;
					case "separator":
						return AccessibleRole.Separator;
					case "spinbutton":
						return AccessibleRole.SpinButton;
				}
				return AccessibleRole.Default;
			}
		}
		public void Dispose() {
			this.Element = null;
		}
	}
}
