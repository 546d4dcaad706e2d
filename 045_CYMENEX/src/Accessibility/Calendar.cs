/*
 * Builds the accessibility objects for calendar parts: the header's navigation buttons and
 * month/year captions, the footer's Today and Clear buttons, the day cells, and the items of the
 * touch calendar. Most objects store a delegate, an index or an offset instead of a view-info
 * object. They look up the current view info again whenever bounds, name or state are read, so
 * they follow the calendar after its layout is rebuilt. AccessibleCalendarButtons fills its
 * Buttons list once, from the header's visibility flags, by calling the virtual Initialize from
 * its constructor; subclasses add to that list or drop parts of it. The touch calendar creates
 * three cells per items provider, placed around each panel's selected item, and can map a picked
 * item back to its cell.
 */
namespace CYMENEX.Accessibility {
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Popups;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors;

	/// <summary>
	/// Keeps the base navigation buttons, then adds the caption button and, when shown, the Today
	/// button. It also suppresses the month and year text objects.
	/// </summary>
	public class AccessibleVistaCalendarButtons : AccessibleCalendarButtons {
		/// <summary>
		/// Null when the header is not the Vista kind; Initialize then keeps only what the base
		/// class added.
		/// </summary>
		VistaCalendarHeaderViewInfo VistaHeader { get { return Header as VistaCalendarHeaderViewInfo; } }
		public AccessibleVistaCalendarButtons(CalendarHeaderViewInfo headerInfo) : base(headerInfo) { }
		/// <summary>
		/// Runs from the base constructor, so it can rely only on state that constructor has
		/// already set: Header and Buttons.
		/// </summary>
		protected override void Initialize() {
			base.Initialize();
			if(VistaHeader == null) return;
			// The lambda reads the header property at each call, so the accessible object follows
			// whatever caption button instance is current.
			var getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => VistaHeader?.CaptionButton);
			var getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => button.Text);
			Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
			// Visibility is checked only once, when the list is built; later changes to
			// ShowTodayButton do not add or remove this entry.
			if(VistaHeader.ShowTodayButton) {
				getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => VistaHeader?.TodayButton);
				getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => button.Text);
				Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
			}
		}
		/// <summary>
		/// Left empty, so a Vista header gets no month or year static-text children even though the
		/// base Initialize calls this method as its last step.
		/// </summary>
		protected override void AddStaticTextObjects() {
			
		}
	}
	public class ClassicCalendarButtons : AccessibleCalendarButtons { 
		public ClassicCalendarButtons(CalendarHeaderViewInfo headerInfo) : base(headerInfo) { }
		protected override void Initialize() {
			base.Initialize();
		}
	}
	/// <summary>
	/// Holds the accessible children of one calendar header; the list is filled in the constructor
	/// and not rebuilt afterwards.
	/// </summary>
	public class AccessibleCalendarButtons {
		public AccessibleCalendarButtons(CalendarHeaderViewInfo headerInfo) {
			Header = headerInfo;
			Buttons = new List<BaseAccessible>();
			// Virtual call from the constructor; subclass overrides run here before their own
			// constructor bodies.
			Initialize();
		}
		public List<BaseAccessible> Buttons { get; }
		protected CalendarHeaderViewInfo Header { get; }
		/// <summary>
		/// Resulting order is month increase, month decrease, year increase, year decrease, then
		/// the static text objects. Each button needs both its own Show flag and its group's flag.
		/// </summary>
		protected virtual void Initialize() {
			// The lambda calls the header getter only when the accessible object asks for the
			// button; the variable is reused for each later button.
			var getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => Header.GetMonthIncreaseButton());
			// Names are fixed strings that ignore the button argument, so the month and year pairs
			// report the same names.
			var getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => "Increase");
			if(Header.ShowMonthNavigationButtons) {
				if(Header.ShowMonthIncreaseButton)
					Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
				if(Header.ShowMonthDecreaseButton) {
					getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => Header.GetMonthDecreaseButton());
					getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => "Decrease");
					Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
				}
			}
			if(Header.ShowYearNavigationButtons) {
				if(Header.ShowYearIncreaseButton) {
					getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => Header.GetYearIncreaseButton());
					getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => "Increase");
					Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
				}
				if(Header.ShowYearDecreaseButton) {
					getButtonFunc = new Func<CalendarNavigationButtonViewInfo>(() => Header.GetYearDecreaseButton());
					getNameFunc = new Func<CalendarNavigationButtonViewInfo, string>((button) => "Decrease");
					Buttons.Add(new AccessibleCalendarButton(getButtonFunc, getNameFunc));
				}
			}
			// Done last so that an override can drop or replace the text objects without affecting
			// the buttons.
			AddStaticTextObjects();
		}
		protected virtual void AddStaticTextObjects() {
			Buttons.Add(new AccessibleCalendarMonthText(Header));
			Buttons.Add(new AccessibleCalendarYearText(Header));
		}
	}
	/// <summary>
	/// Reuses the year text's state logic; only the bounds, name, hit-test type and role differ.
	/// </summary>
	public class AccessibleCalendarMonthText : AccessibleCalendarYearText {
		public AccessibleCalendarMonthText(CalendarHeaderViewInfo header) : base(header) { }
		public override Rectangle ClientBounds => Header?.MonthCaptionBounds ?? Rectangle.Empty;
		protected override string GetName() => Header == null ? string.Empty : Header.MonthCaption;
		protected override CalendarHitInfoType HitTestType { get { return CalendarHitInfoType.EditMonth; } }
		protected override AccessibleRole GetRole() { return AccessibleRole.StaticText; }
	}
	public class AccessibleCalendarYearText : BaseAccessible {
		public AccessibleCalendarYearText(CalendarHeaderViewInfo header) {
			this.Header = header;
		}
		protected CalendarHeaderViewInfo Header { get; }
		public override Rectangle ClientBounds => Header?.YearCaptionBounds ?? Rectangle.Empty;
		protected override string GetName() => Header == null ? string.Empty : Header.YearCaption;
		/// <summary>
		/// Focused means hovered: it is set when the calendar's hover hit-test equals HitTestType,
		/// which is EditYear here and EditMonth in the month subclass.
		/// </summary>
		protected override AccessibleStates GetState() {
			if(Header == null) return AccessibleStates.Unavailable;
			AccessibleStates states = AccessibleStates.Focusable;
			CalendarHitInfo info = Header.ViewInfo.HoverInfo;
			if(info != null && info.HitTest == HitTestType)
				states |= AccessibleStates.Focused;
			return states;
		}
		/// <summary>
		/// Hook read by GetState; the month subclass overrides it.
		/// </summary>
		protected virtual CalendarHitInfoType HitTestType { get { return CalendarHitInfoType.EditYear; } }
		protected override AccessibleRole GetRole() { return AccessibleRole.Text; }
	}
	/// <summary>
	/// The derived Button property resolves the footer button on every access; if it is null,
	/// bounds are empty, the name is empty and the state is Unavailable.
	/// </summary>
	public abstract class AccessibleCalendarFooterButton : BaseAccessible {
		protected CalendarControl Calendar { get; }
		public AccessibleCalendarFooterButton(CalendarControl calendar) {
			Calendar = calendar;
		}
		public override Rectangle ClientBounds => Button?.Bounds ?? Rectangle.Empty;
		protected override string GetName() {
			var buttonInfo = Button;
			if(buttonInfo?.Button == null) return string.Empty;
			return buttonInfo.Button.Caption;
		}
		protected override AccessibleStates GetState() {
			var buttonInfo = Button;
			if(buttonInfo == null) return AccessibleStates.Unavailable;
			AccessibleStates states = AccessibleStates.Focusable;
			// Focused reflects the button's Hot drawing state, not keyboard focus.
			if(buttonInfo?.State.HasFlag(Utils.Drawing.ObjectState.Hot) == true)
				states |= AccessibleStates.Focused;
			return states;
		}
		protected override AccessibleRole GetRole() { return AccessibleRole.PushButton; }
		protected abstract XtraEditors.Drawing.EditorButtonObjectInfoArgs Button { get; }
	}
	public class AccessibleCalendarFooterTodayButton : AccessibleCalendarFooterButton {
		public AccessibleCalendarFooterTodayButton(CalendarControl calendar) : base(calendar) { }
		protected override XtraEditors.Drawing.EditorButtonObjectInfoArgs Button {
			get {
				// If the footer is not a CalendarFooterViewInfo, the cast yields null and the
				// object reports Unavailable.
				var footerInfo = Calendar?.ViewInfo?.Footer as CalendarFooterViewInfo;
				return footerInfo?.TodayButtonInfo;
			}
		}
	}
	public class AccessibleCalendarFooterClearButton : AccessibleCalendarFooterButton {
		public AccessibleCalendarFooterClearButton(CalendarControl calendar) : base(calendar) { }
		protected override XtraEditors.Drawing.EditorButtonObjectInfoArgs Button {
			get {
				var footerInfo = Calendar?.ViewInfo?.Footer as CalendarFooterViewInfo;
				return footerInfo?.ClearButtonInfo;
			}
		}
	}
	/// <summary>
	/// Wraps one navigation button through two delegates: one fetches the current button view info,
	/// the other turns it into a name.
	/// </summary>
	public class AccessibleCalendarButton : BaseAccessible {
		public AccessibleCalendarButton(Func<CalendarNavigationButtonViewInfo> getButton, Func<CalendarNavigationButtonViewInfo, string> getName) {
			GetButtonFunc = getButton;
			GetNameFunc = getName;
		}
		Func<CalendarNavigationButtonViewInfo> GetButtonFunc { get; }
		Func<CalendarNavigationButtonViewInfo, string> GetNameFunc { get; } 
		public override Rectangle ClientBounds => GetButtonFunc?.Invoke()?.Bounds ?? Rectangle.Empty;
		protected override string GetName() {
			// Returns null rather than an empty string when either delegate is missing.
			if(GetButtonFunc == null || GetNameFunc == null) return null;
			var button = GetButtonFunc.Invoke();
			return GetNameFunc.Invoke(button);
		}
		protected override AccessibleStates GetState() {
			// Only a missing delegate gives Unavailable; if the delegate returns no button, the
			// object still reports Focusable.
			if(GetButtonFunc == null) return AccessibleStates.Unavailable;
			AccessibleStates states = AccessibleStates.Focusable;
			CalendarNavigationButtonViewInfo buttonInfo = GetButtonFunc.Invoke();
			if(buttonInfo?.State.HasFlag(Utils.Drawing.ObjectState.Hot) == true)
				states |= AccessibleStates.Focused;
			return states;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
	}
	/// <summary>
	/// Identifies a day cell by its position in the calendar's current DayCells collection, which
	/// is read again on each access.
	/// </summary>
	public class AccessibleCalendarCell : BaseAccessible {
		public AccessibleCalendarCell(AccessibleCalendar calendar, int cellIndex) { 
			CellIndex = cellIndex;
			Calendar = calendar;
		}
		AccessibleCalendar Calendar { get; set; }
		public int CellIndex { get; }
		public CalendarCellViewInfo CellInfo {
			get {
				var calendarInfo = Calendar?.CalendarInfo;
				if(calendarInfo == null) return null;
				DayNumberCellInfoCollection cells = calendarInfo.DayCells;
				// An index past the end returns null; for example, with 30 cells, index 30 gives
				// empty bounds and a null name.
				if(cells.Count <= CellIndex) return null;
				return cells[CellIndex];
			}
		}
		public override Rectangle ClientBounds => CellInfo?.Bounds ?? Rectangle.Empty;
		protected override string GetName() {
			var cellInfo = CellInfo;
			if(cellInfo == null) return null;
			// Month view names a cell by its long date, and year view by the culture's year-month
			// pattern ("Y"). Other views use the cell's display text.
			if(cellInfo.Calendar.View == DateEditCalendarViewType.MonthInfo) {
				return cellInfo.Date.ToLongDateString();
			} else if(cellInfo.Calendar.View == DateEditCalendarViewType.YearInfo) {
				return cellInfo.Date.ToString("Y");
			} else {
				return cellInfo.Text;
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ListItem;
		}
		protected override AccessibleStates GetState() {
			AccessibleStates states = AccessibleStates.Focusable;
			// Focus is found by reference equality with the owning calendar's FocusedObject.
			if(Calendar == null) return AccessibleStates.Unavailable;
			if(Calendar.FocusedObject == this) states |= AccessibleStates.Focused;
			return states;
		}
	}
	public class AccessibleTouchCalendar : BaseControlAccessible {
		public AccessibleTouchCalendar(Control owner) : base(owner) {
			// The child collection must exist before ResetContent forces the children to update.
			CreateCollection();
			ResetContent();
		}
		public ITouchCalendarControl Owner {
			get { return Control as ITouchCalendarControl; }
		}
		protected override string GetName() {
			return "Touch Calendar"; 
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		public override string Value {
			get { return GetName(); }
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = base.GetChildrenInfo();
			// Reports providers times cells per panel as the column count; for example, 3
			// providers with 3 cells each give 9.
			result[ChildType.Columns] = AccessibleElementCount;
			return result;
		}
		protected virtual int AccessibleElementCount {
			get {
				// Zero when either the handler or the calendar view info is missing.
				if(Owner?.Handler == null || Owner.CalendarViewInfo == null) return 0;
				return Owner.Handler.Providers.Count * Owner.CalendarViewInfo.PanelCellsCount;
			}
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			// Rebuilds the children whenever the count changes.
			CreateChildrenCore();
		}
		protected virtual void CreateChildrenCore() {
			if(Owner != null) {
				// Adds three cells per provider, for the previous, the selected and the next item;
				// two providers therefore give six children.
				foreach(XtraEditors.IItemsProvider provider in Owner.Handler.Providers) {
					AddChild(CreateCellAccessible(provider, -1));
					AddChild(CreateCellAccessible(provider, 0));
					AddChild(CreateCellAccessible(provider, 1));
				}
			}
		}
		AccessibleTouchCalendarCell CreateCellAccessible(IItemsProvider provider, int offset) {
			return new AccessibleTouchCalendarCell(this, provider, offset);
		}
		public virtual void ResetContent() {
			ForceUpdateChildren();
		}
		/// <summary>
		/// Compares the provider's runtime type first, then checks whether that cell currently
		/// resolves to the same item instance; the first match wins.
		/// </summary>
		internal BaseAccessible GetAccessibleByItem(PickItemInfo itemInfo) {
			if(itemInfo == null) return null;
			Type type = itemInfo.Panel.ItemsProvider.GetType();
			foreach(BaseAccessible child in Children) {
				AccessibleTouchCalendarCell childAcc = child as AccessibleTouchCalendarCell;
				if(childAcc != null && childAcc.Provider.GetType() == type && childAcc.AreEqual(itemInfo))
					return childAcc;
			}
			return null;
		}
	}
	/// <summary>
	/// A cell is defined by a provider and an offset from its panel's selected item; the actual
	/// item is resolved on every access.
	/// </summary>
	public class AccessibleTouchCalendarCell : BaseAccessible {
		public AccessibleTouchCalendarCell(AccessibleTouchCalendar owner, IItemsProvider provider, int offset) { 
			this.Owner = owner;
			this.Provider = provider;
			this.Offset = offset;
		}
		public AccessibleTouchCalendar Owner { get; set; }
		public IItemsProvider Provider { get; set; }
		public int Offset { get; set; }
		public override Rectangle ClientBounds => GetItemInfo()?.ContentBounds ?? Rectangle.Empty;
		internal bool AreEqual(PickItemInfo itemInfo) {
			if(itemInfo == null) return false;
			return GetItemInfo() == itemInfo;
		}
		PickItemInfo GetItemInfo() {
			if(Owner?.Owner?.Handler == null) return null;
			// Finds the panel by the provider's runtime type, so each provider type maps to a
			// single panel.
			var panel = Owner.Owner.Handler.GetPanelFromType(Provider.GetType());
			// In a looping panel the index wraps: with 12 items, selected index 0 and offset -1
			// give (−1 + 12) % 12 = 11. Without looping, −1 matches no item, and the cell resolves
			// to null.
			int itemIndex = panel.SelectedItemIndex + Offset;
			if(panel.Loop)
				itemIndex = (itemIndex + Provider.ItemsCount) % Provider.ItemsCount;
			// Searches only the items the panel currently holds, comparing their ItemIndex values.
			foreach(PickItemInfo itemInfo in panel.Items) {
				if(itemInfo.ItemIndex == itemIndex)
					return itemInfo;
			}
			return null;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ListItem;
		}
		protected override string GetName() {
			var itemInfo = GetItemInfo();
			if(itemInfo == null) return string.Empty;
			// The name comes from the painter of that item; any painter that is not an
			// ItemPainterBase gives an empty name.
			var itemPainter = Provider.GetItemPainter(itemInfo.ItemIndex) as ItemPainterBase;
			if(itemPainter == null) return string.Empty;
			return itemPainter.GetAccessibleText(itemInfo);
		}
		protected override AccessibleStates GetState() {
			if(Owner == null) return AccessibleStates.Unavailable;
			AccessibleStates states = AccessibleStates.Selectable | AccessibleStates.Focusable;
			// Uses the pick container's selected panel, which may not be the panel of this cell's
			// own provider.
			var panel = Owner.Owner?.Handler?.PickContainer?.SelectedPanel;
			if(panel != null) {
				// Focused only when this cell resolves to the selected item of the selected panel.
				if(AreEqual(panel.FindItemByIndex(panel.SelectedItemIndex)))
					states |= AccessibleStates.Focused;
				// Selected is set for every offset-0 cell in any panel, as long as a selected
				// panel exists.
				if(Offset == 0)
					states |= AccessibleStates.Selected;
			}
			return states;
		}
		protected override string GetDefaultAction() {
			return string.Empty;
		}
		/// <summary>
		/// No action is performed, which matches the empty default-action text.
		/// </summary>
		protected override void DoDefaultAction() {}
		public override Control GetOwnerControl() {
			return Owner.Owner as Control;
		}
	}
}
