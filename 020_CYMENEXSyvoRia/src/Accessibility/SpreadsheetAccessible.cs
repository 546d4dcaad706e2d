/*
 * Builds the accessibility tree for a spreadsheet control and its sheet-tab strip. Each object
 * wraps the control or the tab selector and reports a role, name, state and bounds. Child objects
 * are added in OnChildrenCountChanged, and their number and kinds match the counts that
 * GetChildrenInfo reports. On the tab selector, the non-tab buttons become ButtonAccessible
 * children and the TabNavigationButton entries are grouped under one SheetTabsPaneAccessible,
 * which makes a SheetTabAccessible per tab. Dispose clears the wrapped reference, after which most
 * objects report Unavailable and empty bounds.
 */
namespace CYMENEX.SyvoRia.Accessibility {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using CYMENEX.Accessibility;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.ButtonPanel;
	using CYMENEX.SyvoRia.Internal;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TabSelector;
	public class SpreadsheetTabSelectorAccessible : BaseAccessible {
		protected internal SpreadsheetTabSelector tabSelector;
		public SpreadsheetTabSelectorAccessible(SpreadsheetTabSelector tabSelector) {
			this.tabSelector = tabSelector;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PageTabList;
		}
		public SpreadsheetTabSelector SpreadsheetTabSelector { get { return tabSelector; } }
		public override Control GetOwnerControl()  {
			return tabSelector;
		}
		public override void Dispose() {
			tabSelector = null;
			base.Dispose();
		}
		/// <summary>
		/// This only checks that the Buttons list exists. GetChildrenInfo and
		/// OnChildrenCountChanged both depend on it, so the counts they report and the children
		/// they add stay in step.
		/// </summary>
		bool HasNavigationButtons { get { return tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons != null; } }
		protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = base.GetChildrenInfo();
			if(HasNavigationButtons) {
				// Tab buttons are not counted one by one here; they are all represented by one
				// pane child. For example, 4 other buttons and 3 tabs give "Navigation buttons" =
				// 4 and "Sheet tabs" = 1, which is five children.
				info["Navigation buttons"] = tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons.Count(n => n.Button.GetType() != typeof(TabNavigationButton));
				info["Sheet tabs"] = 1;
			}
			return info;
		}
		protected override void OnChildrenCountChanged() {
			if(HasNavigationButtons) {
				// Non-tab buttons are added in panel order and the tabs pane is added last. Each
				// ButtonAccessible is identified by its button type, not by its position in the
				// list.
				for(int i = 0; i < tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons.Count; i++) {
					if(tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons[i].Button.GetType() != typeof(TabNavigationButton))
						Children.Add(new ButtonAccessible(tabSelector, tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons[i].Button.GetType()));
				}
				Children.Add(new SheetTabsPaneAccessible(tabSelector));
			}
			base.OnChildrenCountChanged();
		}
		protected override string GetName() {
			return "SpreadSheetNavigation";
		}
	}
	public class SpreadsheetControlAccessible : ContainerBaseAccessible {
		SpreadsheetControl spreadSheetControl;
		public SpreadsheetControlAccessible(SpreadsheetControl owner)
		: base(owner) {
			this.spreadSheetControl = owner;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Client;
		}
		public SpreadsheetControl SpreadsheetControl { get { return spreadSheetControl; } }
		public override Control GetOwnerControl() {
			return spreadSheetControl;
		}
		public override void Dispose() {
			spreadSheetControl = null;
			base.Dispose();
		}
		protected override AccessibleStates GetState() {
			// After disposal the control reports Unavailable instead of the base state.
			if(base.IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetName() {
			return "Worksheet pane";
		}
		protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = base.GetChildrenInfo();
			// The count of 1 matches the single WorksheetControlAccessible added in
			// OnChildrenCountChanged.
			info["Worksheet"] = 1;
			return info;
		}
		protected override void OnChildrenCountChanged() {
			// A new worksheet child is added each time the children are rebuilt.
			Children.Add(new WorksheetControlAccessible(spreadSheetControl));
			base.OnChildrenCountChanged();
		}
	}
	public class PictureAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		protected Rectangle rect;
		protected string pictureName;
		/// <summary>
		/// This chart id is stored and exposed but is not used by this class.
		/// </summary>
		public int ChartId { get; private set; }
		public PictureAccessible(SpreadsheetControl spreadsheetControl, int chartId, Rectangle rect, string pictureName) {
			this.spreadsheetControl = spreadsheetControl;
			ChartId = chartId;
			this.rect = rect;
			// A null name becomes an empty string, so GetName does not return null.
			this.pictureName = pictureName ?? string.Empty;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Graphic;
		}
		protected override AccessibleStates GetState() {
			if(IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		/// <summary>
		/// The bounds are the rectangle captured in the constructor. They do not follow later
		/// layout changes, and they become empty only after disposal.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(IsDisposed)
					return Rectangle.Empty;
				return rect;
			}
		}
		protected override string GetName() {
			return pictureName;
		}
	}
	public class SelectAllButtonAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		public SelectAllButtonAccessible(SpreadsheetControl spreadsheetControl) {
			this.spreadsheetControl = spreadsheetControl;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		public override Rectangle ClientBounds {
			get {
				// When the layout has no headers, there is no select-all button to measure. The
				// bounds then come straight from the layout's SelectAllButton.
				if(spreadsheetControl == null || spreadsheetControl.InnerControl.DesignDocumentLayout.Headers == null)
					return Rectangle.Empty;
				return spreadsheetControl.InnerControl.DesignDocumentLayout.Headers.SelectAllButton.Bounds;
			}
		}
		protected override AccessibleStates GetState() {
			if(IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		protected override void DoDefaultAction() {
			base.DoDefaultAction();
			((InnerSpreadsheetDocumentServer)spreadsheetControl.InnerControl).DocumentModel.ActiveSheet.GetActualSelection().SelectAll();
		}
		protected override string GetName() {
			return "Select all";
		}
	}
	public class HeadersPaneAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		/// <summary>
		/// Vertical selects the row header boxes; any other value selects the column header boxes.
		/// </summary>
		readonly HeadersType headersType;
		public HeadersPaneAccessible(SpreadsheetControl spreadsheetControl, HeadersType headersType) {
			this.spreadsheetControl = spreadsheetControl;
			this.headersType = headersType;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		/// <summary>
		/// This dereferences spreadsheetControl without a null check, so callers test
		/// spreadsheetControl first.
		/// </summary>
		HeaderPage Headers { get { return spreadsheetControl.InnerControl.DesignDocumentLayout.Headers; } }
		/// <summary>
		/// Returns null after Dispose. Otherwise it returns the layout's row or column boxes,
		/// depending on headersType.
		/// </summary>
		protected List<HeaderTextBox> GetVisibleHeaders() {
			if(spreadsheetControl == null)
				return null;
			if(headersType == HeadersType.Vertical)
				return Headers.RowBoxes;
			return Headers.ColumnBoxes;
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
			CYMENEX.Accessibility.ChildrenInfo info = base.GetChildrenInfo();
			// The reported count equals the number of header boxes of the chosen orientation,
			// which is one per child that OnChildrenCountChanged adds.
			if(spreadsheetControl.InnerControl != null && Headers != null) {
				if(headersType == HeadersType.Vertical)
					info["RowHeaders"] = Headers.RowBoxes.Count;
				else
					info["ColumnHeaders"] = Headers.ColumnBoxes.Count;
			}
			return info;
		}
		protected override void OnChildrenCountChanged() {
			if(spreadsheetControl != null && Headers != null)
				if(headersType == HeadersType.Vertical) {
					// Each header child receives the box's display text and its model index, and
					// children follow the order of the boxes in the layout.
					foreach(HeaderTextBox rh in Headers.RowBoxes)
						Children.Add(new HeaderAccessible(spreadsheetControl, rh.Text, rh.ModelIndex, headersType));
				} else {
					foreach(HeaderTextBox ch in Headers.ColumnBoxes)
						Children.Add(new HeaderAccessible(spreadsheetControl, ch.Text, ch.ModelIndex, headersType));
				}
			base.OnChildrenCountChanged();
		}
		protected override AccessibleStates GetState() {
			if(IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		public override Rectangle ClientBounds {
			get {
				if(spreadsheetControl == null || Headers == null)
					return Rectangle.Empty;
				// Bounds are the union of all visible header boxes, e.g. boxes at x 0..40 and
				// 40..80 give a pane 80 wide. Min and Max throw on an empty list, so an empty
				// strip yields empty bounds.
				if(GetVisibleHeaders().Count == 0)
					return Rectangle.Empty;
				var x = GetVisibleHeaders().Min(n => n.Bounds.X);
				var y = GetVisibleHeaders().Min(n => n.Bounds.Y);
				var right = GetVisibleHeaders().Max(n => n.Bounds.Right);
				var bottom = GetVisibleHeaders().Max(n => n.Bounds.Bottom);
				return new Rectangle(x, y, right - x, bottom - y);
			}
		}
		protected override string GetName() {
			if(headersType == HeadersType.Vertical)
				return "Vertical headers";
			return "Horizontal headers";
		}
	}
	public class SheetTabsPaneAccessible : BaseAccessible {
		protected SpreadsheetTabSelector tabSelector;
		public SheetTabsPaneAccessible(SpreadsheetTabSelector tabSelector) {
			this.tabSelector = tabSelector;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PageTabList;
		}
		public override Control GetOwnerControl() {
			return tabSelector;
		}
		public override void Dispose() {
			tabSelector = null;
			base.Dispose();
		}
		/// <summary>
		/// Returns null if any link from the selector to the Buttons list is missing. Otherwise
		/// only the TabNavigationButton entries are kept, which leaves out the navigation buttons.
		/// </summary>
		BaseButtonInfo[] GetTabs() {
			if(tabSelector?.TabNavigationButtonsPanel?.ViewInfo?.Buttons == null)
				return null;
			return tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons.Where(n => n.Button.GetType() == typeof(TabNavigationButton)).ToArray();
		}
		public override Rectangle ClientBounds {
			get {
				// The pane bounds are the union of all tab bounds. For example, tabs at x 100..160
				// and 160..220 give a rectangle starting at x 100 that is 120 wide.
				var buttons = GetTabs()?.ToArray();
				if(buttons == null)
					return Rectangle.Empty;
				var x = buttons.Min(n => n.Bounds.X);
				var y = buttons.Min(n => n.Bounds.Y);
				var right = buttons.Max(n => n.Bounds.Right);
				var bottom = buttons.Max(n => n.Bounds.Bottom);
				return new Rectangle(x, y, right - x, bottom - y);
			}
		}
		protected override CYMENEX.Accessibility.ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = base.GetChildrenInfo();
			// This counts the same TabNavigationButton entries that OnChildrenCountChanged turns
			// into children.
			info["Tabs"] = tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons.Count(n => n.Button.GetType() == typeof(TabNavigationButton));
			return info;
		}
		protected override void OnChildrenCountChanged() {
			// The index i passed to each tab is its position in the full button list, including
			// navigation buttons. If two navigation buttons come first, the first tab gets index
			// 2.
			for(int i = 0; i < tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons.Count; i++) {
				if(tabSelector.TabNavigationButtonsPanel.ViewInfo.Buttons[i].Button.GetType() == typeof(TabNavigationButton))
					Children.Add(new SheetTabAccessible(tabSelector, i));
			}
			base.OnChildrenCountChanged();
		}
		protected override string GetName() {
			return "SheetTabs";
		}
	}
	public class SheetTabAccessible : BaseAccessible {
		/// <summary>
		/// Position in the full TabNavigationButtonsPanel button list, not among the tabs alone.
		/// </summary>
		readonly int buttonIndex;
		SpreadsheetTabSelector tabSelector;
		public SheetTabAccessible(SpreadsheetTabSelector tabSelector, int buttonIndex) {
			this.buttonIndex = buttonIndex;
			this.tabSelector = tabSelector;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PageTab;
		}
		protected BaseButtonInfo GetViewInfo() {
			// Returns null after Dispose. The index is read from the current list each time, so
			// the result follows whatever button now sits at that position.
			return tabSelector?.TabNavigationButtonsPanel.ViewInfo.Buttons[buttonIndex];
		}
		protected override string GetName() {
			return GetViewInfo()?.Caption ?? string.Empty;
		}
		public override Rectangle ClientBounds {
			get {
				// Bounds are reported only when the view info is a GraphicsInfoArgs; otherwise
				// they are empty.
				return (GetViewInfo() as GraphicsInfoArgs)?.Bounds ?? Rectangle.Empty;
			}
		}
		public override void Dispose() {
			tabSelector = null;
			base.Dispose();
		}
		bool IsPressed {
			get {
				// A pressed tab button is treated as the selected sheet tab.
				return (GetViewInfo() as TabNavigationButtonInfo)?.Pressed ?? false;
			}
		}
		protected override void DoDefaultAction() {
			// The tab caption is used as the key to find the sheet in SheetOrderCollection. That
			// sheet is made active before the base action runs.
			InternalSheetBase sheet = tabSelector.DocumentModel.SheetOrderCollection[GetViewInfo().Caption];
			tabSelector.DocumentModel.SetActiveSheetCore(sheet);
			base.DoDefaultAction();
		}
		protected override string GetDefaultAction() {
			return "Click";
		}
		protected override AccessibleStates GetState() {
			// A disposed tab reports None, unlike the Unavailable state the other classes here
			// return.
			if(IsDisposed)
				return AccessibleStates.None;
			AccessibleStates states = AccessibleStates.Selectable;
			// Every live tab is Selectable, and the pressed one also carries Selected.
			if(IsPressed) states |= AccessibleStates.Selected;
			return states;
		}
	}
}
