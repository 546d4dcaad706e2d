/*
 * Feeds the date navigator's calendar with its special-date and cell-style decisions, and keeps a
 * date-range collection with a running hash. A date counts as special only when a scheduler
 * control is attached, BoldAppointmentDates is on, and the controller's appointment-date map
 * contains the date. Cell styling clones the appearance before changing it, so the original
 * appearance object is left untouched. The collection folds each range's hash in or out with XOR
 * on every insert, remove and replace. Because XOR is order-independent and self-cancelling,
 * removing a range undoes its insertion, and bulk clears and empty-range removal recompute the
 * hash from scratch.
 */
using System;
using CYMENEX.XtraEditors.Controls;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Internal;
using UPaint = CYMENEX.Utils.Drawing.Paint;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.XtraScheduler.Drawing;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler {
	#region DateNavigatorSpecialDateProvider
	public class DateNavigatorSpecialDateProvider : ICalendarSpecialDateProvider {
		DateNavigator dateNavigator;
		public DateNavigatorSpecialDateProvider(DateNavigator calendar) {
			this.dateNavigator = calendar;
		}
		public bool IsSpecialDate(DateTime date, DateEditCalendarViewType view) {
			return (dateNavigator.SchedulerControl != null) && (dateNavigator.BoldAppointmentDates) && (dateNavigator.Controller.AppointmentDatesMap.ContainsKey(date));
		}
	}
	#endregion
	#region DateNavigatorCellAppearanceProvider
	public class DateNavigatorCellAppearanceProvider : ICalendarCellStyleProvider {
		DateNavigator dateNavigator;
		public DateNavigatorCellAppearanceProvider(DateNavigator calendar) {
			this.dateNavigator = calendar;
		}
		/// <summary>
		/// The holiday colour is skipped when the date lies inside a selected range. The special
		/// font is applied regardless of selection. When both apply, the appearance is cloned twice
		/// and the second clone keeps the colour change.
		/// </summary>
		public void UpdateAppearance(CalendarCellStyle cell) {
			if (cell.Holiday && cell.Active && dateNavigator.HighlightHolidays && !ContainsSelection(cell.Date)) {
				cell.Appearance = (AppearanceObject)cell.Appearance.Clone();
				cell.Appearance.ForeColor = cell.PaintStyle.HolidayCellAppearance.ForeColor;
			}
			if (cell.IsSpecial) {
				cell.Appearance = (AppearanceObject)cell.Appearance.Clone();
				cell.Appearance.Font = cell.PaintStyle.DayCellSpecialAppearance.Font;
			}
		}
		/// <summary>
		/// The date is wrapped as a single-day range, and it counts as selected only when one
		/// selected range fully contains it.
		/// </summary>
		bool ContainsSelection(DateTime date) {
			DateRange range = new DateRange(date);
			foreach (DateRange dateRange in dateNavigator.SelectedRanges) {
				if (dateRange.Contains(range))
					return true;
			}
			return false;
		}
	}
	#endregion
	#region SchedulerDateRangeCollection
	public class SchedulerDateRangeCollection :DateRangeCollection {
		/// <summary>
		/// Starts at 0, the XOR identity, which is the value for an empty collection.
		/// </summary>
		int collectionHash = 0;
		public SchedulerDateRangeCollection(IDateRangeCollectionOwner owner)
			: base(owner) {
		}
		protected internal int CollectionHash { get { return collectionHash; } }
		public void AddTimeIntervals(TimeIntervalCollection timeIntervals) {
			foreach (TimeInterval interval in timeIntervals) {
				Add(new DateRange(interval.Start, interval.End));
			}
		}
		protected override void ClearItems() {
			base.ClearItems();
			RebuildCollectionHash();
		}
		protected override void RemoveEmptyItems() {
			base.RemoveEmptyItems();
			RebuildCollectionHash();
		}
		protected override void InsertItem(int index, DateRange item) {
			base.InsertItem(index, item);
			ModifyCollectionHash(item);
		}
		protected override void RemoveItem(int index) {
			// The item is read before removal so its hash can be XORed back out afterwards.
			DateRange item = this[index];
			base.RemoveItem(index);
			ModifyCollectionHash(item);
		}
		protected override void SetItem(int index, DateRange item) {
			// The old item's hash is removed before the slot is overwritten, and then the new
			// item's hash is added.
			ModifyCollectionHash(this[index]);
			base.SetItem(index, item);
			ModifyCollectionHash(item);
		}
		/// <summary>
		/// Reverses the byte order of the start hash before XORing it with the end hash. For
		/// example, 0x11223344 becomes 0x44332211. The masks also remove the sign bits carried in
		/// by the right shifts of negative values. Because of the swap, a range whose start and end
		/// are equal does not hash to zero unless its hash reads the same in both byte orders.
		/// </summary>
		protected int CalcItemHash(DateRange item) {
			int result = item.StartDate.GetHashCode();
			result = ((result >> 24) & 0xFF) | ((result >> 8) & 0xFF00)
				| ((result << 8) & 0xFF0000) | (int)((result << 24) & 0xFF000000);
			int end = item.EndDate.GetHashCode();
			return result ^ end;
		}
		protected void ModifyCollectionHash(DateRange item) {
			collectionHash ^= CalcItemHash(item);
		}
		protected void RebuildCollectionHash() {
			this.collectionHash = 0;
			foreach (DateRange item in this) {
				this.ModifyCollectionHash(item);
			}
		}
	}
	#endregion
}
