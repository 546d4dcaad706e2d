/*
 * Exposes two kinds of spreadsheet UI elements to accessibility clients as push buttons:
 * auto-filter drop-down hot zones and tab-selector navigation buttons. Neither class holds the
 * element itself. Each keeps a way to find it again, an index into the active view's auto-filter
 * hot zones or a button's runtime type in the tab navigation panel. Bounds, names and the click
 * action look the element up on every call. Dispose clears the owning-control reference, so later
 * null-conditional lookups return empty results instead of reaching the control.
 */
namespace CYMENEX.SyvoRia.Accessibility {
	using System.Windows.Forms;
	using CYMENEX.Accessibility;
	using System.Drawing;
	using CYMENEX.SyvoRia.Layout;
	using Control = System.Windows.Forms.Control;
	using BaseButtonInfo = CYMENEX.XtraEditors.ButtonPanel.BaseButtonInfo;
	using SpreadsheetTabSelector = CYMENEX.SyvoRia.TabSelector.SpreadsheetTabSelector;
	using CYMENEX.XtraEditors.ButtonPanel;
	using System.Linq;
	using System;

	/// <summary>
	/// Wraps one auto-filter drop-down, identified only by its position in the active view's
	/// auto-filter hot-zone list.
	/// </summary>
	public class AutoFilterAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		readonly int autoFilterIndex;
		public AutoFilterAccessible(SpreadsheetControl spreadsheetControl, int autoFilterIndex) {
			this.spreadsheetControl = spreadsheetControl;
			this.autoFilterIndex = autoFilterIndex;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		public override void Dispose() {
			this.spreadsheetControl = null;
			base.Dispose();
		}
		/// <summary>
		/// Resolved fresh on each access so it follows layout rebuilds; it is null after Dispose,
		/// when any link in the chain is null, or when the entry at the index is not an
		/// AutoFilterColumnHotZone.
		/// </summary>
		AutoFilterColumnHotZone HotZone {
			get => spreadsheetControl?.ActiveView?.AutoFilterLayout?.HotZones[autoFilterIndex] as AutoFilterColumnHotZone;
		}
		public override Rectangle ClientBounds {
			// Falls back to Rectangle.Empty whenever the hot zone cannot be resolved.
			get => HotZone?.Bounds ?? Rectangle.Empty;
		}
		protected override AccessibleStates GetState() {
			// Once disposed, the element reports Unavailable in place of whatever the base state
			// would be.
			if (IsDisposed) return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		protected override void DoDefaultAction() {
			base.DoDefaultAction();
			// The base action runs first, then the hot zone is activated with null arguments, as a
			// click on it would do.
			HotZone.Activate(null, null);
		}
		protected override string GetName() {
			return "Auto filter " + HotZone?.Position ?? string.Empty;
		}
	}

	/// <summary>
	/// Identifies a tab-navigation button by its runtime type rather than by reference, so it is
	/// found again after the panel's view info is rebuilt.
	/// </summary>
	public class ButtonAccessible : BaseAccessible {
		internal Type buttonType;
		protected SpreadsheetTabSelector tabSelector;
		public ButtonAccessible(SpreadsheetTabSelector tabSelector, Type buttonType) {
			this.tabSelector = tabSelector;
			this.buttonType = buttonType;
		}
		public override void Dispose() {
			tabSelector = null;
			base.Dispose();
		}
		protected BaseButtonInfo GetButtonViewInfo() {
			// First returns the first button whose Button has exactly buttonType as its runtime
			// type, so a subclass of that type does not match; a null link before Buttons yields
			// null.
			return tabSelector?.TabNavigationButtonsPanel?.ViewInfo?.Buttons?.First(n => n.Button.GetType() == buttonType);
		}
		/// <summary>
		/// Last bounds that were resolved; ClientBounds keeps returning them when the view info
		/// cannot be found, for example after Dispose clears tabSelector.
		/// </summary>
		Rectangle cachedBounds = Rectangle.Empty;
		public override Rectangle ClientBounds {
			get {
				var viewInfo = GetButtonViewInfo();
				if (viewInfo != null) {
					cachedBounds = viewInfo.Bounds;
				}
				return cachedBounds;
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		/// <summary>
		/// The five known navigation types get fixed names; any other type uses the button's
		/// caption, or an empty string when none is found.
		/// </summary>
		protected override string GetName() {
			if (buttonType == typeof(FirstNavigationButton))
				return "First";
			if (buttonType == typeof(PrevNavigationButton))
				return "Previous";
			if (buttonType == typeof(NextNavigationButton))
				return "Next";
			if (buttonType == typeof(LastNavigationButton))
				return "Last";
			if (buttonType == typeof(NewTabButton))
				return "New tab";
			return GetButtonViewInfo()?.Caption ?? string.Empty;
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		internal void InvokeDefaultActionForTests() {
			DoDefaultAction();
		}
		protected override void DoDefaultAction() {
			// Clicks the panel's button, then runs the base action, then refreshes the tab
			// selector.
			IBaseButton button = GetButtonViewInfo().Button;
			tabSelector.TabNavigationButtonsPanel?.PerformClick(button);
			base.DoDefaultAction();
			tabSelector.Refresh();
		}
	}
}
