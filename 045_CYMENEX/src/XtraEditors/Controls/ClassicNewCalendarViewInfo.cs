/*
 * Classic-style calendar layout that adds a delayed month-list popup to the base calendar. A press
 * on a header object starts a 300 ms timer. When the timer fires and the press is still on the
 * same object, a month popup editor opens over that header's bounds. Closing the popup unhooks its
 * handler and resets the pressed state. For a real date, it shifts the date back by the clicked
 * calendar's index before selecting it. The class also picks classic headers, calendar objects,
 * paint styles and arrow skins, and turns off asynchronous animation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Taskbar;
using CYMENEX.Sparkline.Core;
using CYMENEX.XtraEditors.Sparkline;
using CYMENEX.XtraEditors.ViewInfo;
using System.Windows.Forms.VisualStyles;
namespace CYMENEX.XtraEditors.Controls {
	public class ClassicNewCalendarViewInfo : CalendarViewInfo {
	  	public ClassicNewCalendarViewInfo(CalendarControlBase owner) : base(owner) { }
		/// <summary>
		/// Created lazily by PopupTimer, so IsPopupTimerActivated can report false without building
		/// a timer.
		/// </summary>
		Timer popupTimer;
		protected Timer PopupTimer {
			get {
				if(popupTimer == null) {
					popupTimer = new Timer();
					popupTimer.Interval = 300;
					popupTimer.Tick += new EventHandler(OnPopupTimerTick);
				}
				return popupTimer;
			}
		}
		protected bool IsPopupTimerActivated { get { return popupTimer != null && popupTimer.Enabled; } }
		private void OnPopupTimerTick(object sender, EventArgs e) {
			// The timer runs once per start: it stops before checking the press, so releasing or
			// moving to another object within 300 ms cancels the popup.
			PopupTimer.Stop();
			if(PressedInfo.HitObject != monthListObject)
				return;
			ShowPopupMonthList();
		}
		object monthListObject;
		protected internal virtual void CheckShowPopupMonthList() {
			// Repeated calls while the timer runs keep the first remembered object and do not
			// restart the delay.
			if(IsPopupTimerActivated)
				return;
			monthListObject = this.PressedInfo.HitObject;
			PopupTimer.Start();
		}
		protected virtual void ShowPopupMonthList() {
			PopupEditActivator activator = new PopupEditActivator();
			activator.UseEditValue = true;
			activator.EditValue = this.DateTime;
			activator.Owner = this.Calendar;
			// The popup sits over the pressed header and takes its width, or uses the whole
			// calendar's bounds when the remembered object is not a header.
			Rectangle ownerBounds = GetMonthListOwnerBounds();
			activator.OwnerFakeBounds = ownerBounds;
			RepositoryItemMonthPopupEdit editor = CreatePopupItem();
			editor.Tag = activator;
			editor.Closed += new ClosedEventHandler(OnPopupMonthListClosed);
			editor.PopupFormSize = new Size(ownerBounds.Width, 0);
			editor.MinValue = this.Calendar.MinValue;
			editor.MaxValue = this.Calendar.MaxValue;
			activator.PopupItem = editor;
			activator.ShowPopup(ownerBounds);
		}
		protected Rectangle GetMonthListOwnerBounds() {
			CalendarHeaderViewInfoBase header = monthListObject as CalendarHeaderViewInfoBase;
			if(header != null) return header.Bounds;
			return Bounds;
		}
		private void OnPopupMonthListClosed(object sender, ClosedEventArgs e) {
			MonthPopupEdit editor = (MonthPopupEdit)sender;
			editor.Properties.Closed -= new ClosedEventHandler(OnPopupMonthListClosed);
			((PopupEditActivator)editor.Properties.Tag).ClosePopup();
			// The pressed state is cleared before the value is read, so even a null or MinValue
			// result leaves no pressed object.
			this.PressedInfo = new CalendarHitInfo(Point.Empty);
			if(editor.EditValue != null) {
				DateTime dt = (DateTime)editor.EditValue;
				if(dt == DateTime.MinValue) return;
				CalendarObjectHeaderViewInfo hvi = monthListObject as CalendarObjectHeaderViewInfo;
				int index = 0;
				if(hvi != null) index = Calendars.IndexOf(hvi.CalendarObjectInfo);
				// Shifts back by the calendar's position: picking May in the calendar at index 2
				// selects March.
				dt = dt.AddMonths(-index);
				UpdateSelectionOnMonthListEditChanged(dt);
			}
		}
		protected virtual void UpdateSelectionOnMonthListEditChanged(DateTime newDate) {
			Calendar.Handler.SelectedDate = newDate;
		}
		RepositoryItemMonthPopupEdit CreatePopupItem() {
			RepositoryItemMonthPopupEdit result = new RepositoryItemMonthPopupEdit();
			result.AppearanceItem.TextOptions.HAlignment =
				result.AppearanceItemHighlight.TextOptions.HAlignment =
				result.AppearanceItemSelected.TextOptions.HAlignment = HorzAlignment.Center;
			return result;
		}
		protected override CalendarHeaderViewInfoBase CreateHeaderInfo() {
			return new ClassicNewCalendarHeaderViewInfo(this);
		}
		protected override CalendarObjectViewInfo CreateCalendar(int index) {
			return new ClassicNewCalendarObjectViewInfo(Calendar)
			{
				ShowHeader = ShowCalendarHeader(index),
				View = this.Calendar.View
			};
		}
		protected override CalendarPaintStyle CreatePaintStyle() {
			// A skinned active style gets the skinned variant; every other style gets the plain
			// one.
			if (LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) return new ClassicNewPaintStyleSkin(this);
			return new ClassicNewPaintStyle(this);
		}
		protected override bool AllowAsyncAnimation {
			get { return false;	}
		}
		protected internal override CalendarNavigationButtonViewInfo CreateNavigationButton(CalendarAreaViewInfoBase viewInfo, CalendarNavigationButtonPredefines kind) {
			ClassicNewCalendarNavigationButtonViewInfo info = new ClassicNewCalendarNavigationButtonViewInfo(viewInfo);
			info.Kind = kind;
			UpdateSkinNavigationButton(info);
			return info;
		}
		protected internal override void UpdateSkinNavigationButton(CalendarNavigationButtonViewInfo vi) {
			base.UpdateSkinNavigationButton(vi);
			if (vi.Kind == CalendarNavigationButtonPredefines.Left || vi.Kind == CalendarNavigationButtonPredefines.Right) {
				// Each arrow uses the header's element of its own side; other button kinds get no skin.
				vi.SkinElement = vi.Kind == CalendarNavigationButtonPredefines.Left ? ((ClassicNewCalendarHeaderViewInfo)Header).GetLeftArrowElement() : ((ClassicNewCalendarHeaderViewInfo)Header).GetRightArrowElement();
				vi.BackgroundElement = null;
			}
			else {
				vi.SkinElement = null;
				vi.BackgroundElement = null;
			}
		}
	}
}
