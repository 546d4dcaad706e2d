/*
 * Drives a touch-style drop-down picker for a time-span value. It builds one scrolling item
 * provider per editable mask element (days, hours, minutes, seconds, milliseconds). Each
 * provider's index range is set from the editor's minimum and maximum, the current value, and
 * which element is senior, meaning the largest unit in the mask, which shows a total instead of a
 * component. When a selection changes, OnDateChanged reads every panel's selected index back into
 * a TimeSpan and clamps it through the TimeSpan setter. It then asks the base class to update the
 * panels and re-lay out the calendar. The methods share the selected TimeSpan, the Providers list
 * and the PickContainer, whose Items are matched to Providers by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.Internal;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Popups;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Popup {
    #region TimeSpanEditTouchCalendarHandler

    /// <summary>
    /// Handler that turns a TimeSpan into per-unit panel indexes and back, limited by the editor's
    /// MinValue and MaxValue and by the mask layout.
    /// </summary>
    public class TimeSpanEditTouchCalendarHandler : TimeEditTouchCalendarHandler {
        /// <summary>
        /// Current picker value. It is only written through the TimeSpan setter, so it always lies
        /// within MinValue..MaxValue as they were when it was set.
        /// </summary>
        private TimeSpan selectedTimeSpan;

        public TimeSpanEditTouchCalendarHandler(TouchCalendar calendar) : base(calendar) { }

        public TimeSpan TimeSpan {
            get => selectedTimeSpan;
            // Clamps into range. With MaxValue 2 days, assigning 3 days stores 2 days. When
            // negatives are not allowed, MinValue is zero, so assigning -5 minutes stores zero.
            set {
                if(value > MaxValue)
                    selectedTimeSpan = MaxValue;
                else if(value < MinValue)
                    selectedTimeSpan = MinValue;
                else
                    selectedTimeSpan = value;
            }
        }

        /// <summary>
        /// The `as` cast yields null if the base calendar is another control type, and Properties
        /// would then throw when it dereferences it.
        /// </summary>
        public new DefaultTimeSpanDropDownControl Calendar => base.Calendar as DefaultTimeSpanDropDownControl;
        protected RepositoryItemTimeSpanEdit Properties => Calendar.Properties;

        public override void UpdateMaskManager() {
            // Without a time editor the existing MaskManager is kept unchanged.
            if(Calendar.TimeEdit == null)
                return;
            var mask = Calendar.TimeEdit.Properties.EditMask;
            // A lone "f" would be read as a standard .NET format string; the "%" prefix makes it
            // the one-character custom fraction specifier.
            if(mask == "f")
                mask = "%f";
            MaskManager = new DateTimeMaskManager(mask, true, CultureInfo.CurrentCulture, false, null, null);
        }

        protected override CalendarPickItemsContainer CreatePickContainer() {
            // The container's Owner is the calendar, so the container can reach the editor through
            // it.
            var res = new TimeSpanCalendarPickItemsContainer {
                Owner = Calendar
            };
            return res;
        }
        /// <summary>
        /// Panels are refreshed on every change, because each range depends on the current value.
        /// </summary>
        protected override bool ShouldUpdatePanels => true;


        protected virtual IItemsProvider CreateDaysProvider() {
            // Days and milliseconds step by 1. Minutes and seconds use the configured increments,
            // so their panels hold fewer items.
            return SetupProvider(new TimeSpanDaysItemsProvider(), TimeSpanMaskPart.Days, IsSeniorDay, MinValue.Days, MaxValue.Days, 1);
        }
        protected virtual IItemsProvider CreateHoursProvider() {
            return SetupProvider(new TimeSpanHoursItemsProvider(), TimeSpanMaskPart.Hours, IsSeniorHour, 0, (int)OneDay.TotalHours, 1);
        }
        protected virtual IItemsProvider CreateMinutesProvider() {
            return SetupProvider(new TimeSpanMinutesItemsProvider(), TimeSpanMaskPart.Minutes, IsSeniorMinute, 0, (int)OneHour.TotalMinutes, GetMinuteIncrement());
        }
        protected virtual IItemsProvider CreateSecondsProvider() {
            return SetupProvider(new TimeSpanSecondsItemsProvider(), TimeSpanMaskPart.Seconds, IsSeniorSecond, 0, (int)OneMin.TotalSeconds, GetSecondIncrement());
        }
        protected virtual IItemsProvider CreateMillisecondsProvider() {
            return SetupProvider(new TimeSpanMillisecondsItemsProvider(), TimeSpanMaskPart.Milliseconds, IsSeniorMillisecond, 0, (int)OneSec.TotalMilliseconds, 1);
        }

        /// <summary>
        /// Bounds for panel indexes: TimeSpan's day extremes (about ±10,675,199) divided by the
        /// item height, truncated toward zero. With height 50 this gives ±213,503. A zero height
        /// throws DivideByZeroException.
        /// </summary>
        int PickContainerMinValue => TimeSpan.MinValue.Days / PickContainer.OuterItemSize.Height;
        int PickContainerMaxValue => TimeSpan.MaxValue.Days / PickContainer.OuterItemSize.Height;

        /// <summary>
        /// Returns null when the range is empty, so that element gets no panel. Otherwise it sets
        /// the provider's bounds and item count.
        /// </summary>
        protected virtual IItemsProvider SetupProvider(TimeSpanElementsItemsProvider provider, TimeSpanMaskPart part, bool isSenior, int minFormat, int maxFormat, int increment) {
            // The start and last indexes are clamped into the pick-container bounds before the
            // range is taken.
            var MinRange = Math.Max(PickContainerMinValue, GetStartItemIndex(provider));
            var MaxRange = Math.Min(PickContainerMaxValue, GetLastItemIndex(provider));
            // Math.Abs keeps the count positive even if the bounds come out reversed.
            int range = Math.Abs(MaxRange - MinRange);
            if(range == 0)
                return null;
            provider.Increment = increment;
            provider.SetMinMaxValue(MinRange, MaxRange);
            // Example: minutes with increment 15, start 0 and last 60 give 60 / 15 = 4 items. They
            // stand for 0, 15, 30 and 45, because GetValueFromContainer multiplies the index by
            // the increment.
            provider.SetItemsCount(range / increment);
            return provider;
        }

        /// <summary>
        /// The Mid flags are true when every component larger than the named unit is zero in the
        /// current value, e.g. 00:00:45 makes IsMidToMin and IsMidToSec true. Then the unit's own
        /// component carries the sign, so the index methods may open negative ranges. Days never
        /// qualify.
        /// </summary>
        bool IsMidToDay => false;
        bool IsMidToHour => TimeSpan.Zero.Days == TimeSpan.Days;
        bool IsMidToMin => TimeSpan.Zero.Days == TimeSpan.Days && TimeSpan.Zero.Hours == TimeSpan.Hours;
        bool IsMidToSec => TimeSpan.Zero.Days == TimeSpan.Days && TimeSpan.Zero.Hours == TimeSpan.Hours && TimeSpan.Zero.Minutes == TimeSpan.Minutes;
        bool IsMidToMillisec => TimeSpan.Zero.Days == TimeSpan.Days && TimeSpan.Zero.Hours == TimeSpan.Hours && TimeSpan.Zero.Minutes == TimeSpan.Minutes && TimeSpan.Zero.Seconds == TimeSpan.Seconds;

        /// <summary>
        /// The Limit flags are true when all larger components equal those of MinValue (Left) or
        /// MaxValue (Right). In that case this unit's range must stop at the bound's component,
        /// e.g. MinValue 1.02:30 and value 1.02:10 make IsLeftLimitMin true. Days never qualify.
        /// </summary>
        bool IsLeftLimitDay => false;
        bool IsRightLimitDay => false;
        bool IsLeftLimitHour => MinValue.Days == TimeSpan.Days;
        bool IsRightLimitHour => MaxValue.Days == TimeSpan.Days;
        bool IsLeftLimitMin => MinValue.Days == TimeSpan.Days && MinValue.Hours == TimeSpan.Hours;
        bool IsRightLimitMin => MaxValue.Days == TimeSpan.Days && MaxValue.Hours == TimeSpan.Hours;
        bool IsLeftLimitSec => MinValue.Days == TimeSpan.Days && MinValue.Hours == TimeSpan.Hours && MinValue.Minutes == TimeSpan.Minutes;
        bool IsRightLimitSec => MaxValue.Days == TimeSpan.Days && MaxValue.Hours == TimeSpan.Hours && MaxValue.Minutes == TimeSpan.Minutes;
        bool IsLeftLimitMillisec => MinValue.Days == TimeSpan.Days && MinValue.Hours == TimeSpan.Hours && MinValue.Minutes == TimeSpan.Minutes && MinValue.Seconds == TimeSpan.Seconds;
        bool IsRightLimitMillisec => MaxValue.Days == TimeSpan.Days && MaxValue.Hours == TimeSpan.Hours && MaxValue.Minutes == TimeSpan.Minutes && MaxValue.Seconds == TimeSpan.Seconds;

        protected override int GetStartItemIndex(BaseCalendarItemsProvider provider) {
            // Dispatch by provider type to the shared core. Any other provider starts at index 0.
            if(provider is TimeSpanDaysItemsProvider)
                return GetStartItemIndexCore(TimeSpanMaskPart.Days, IsSeniorDay, IsLeftLimitDay, IsRightLimitDay, IsMidToDay);
            if(provider is TimeSpanHoursItemsProvider)
                return GetStartItemIndexCore(TimeSpanMaskPart.Hours, IsSeniorHour, IsLeftLimitHour, IsRightLimitHour, IsMidToHour);
            if(provider is TimeSpanMinutesItemsProvider)
                return GetStartItemIndexCore(TimeSpanMaskPart.Minutes, IsSeniorMinute, IsLeftLimitMin, IsRightLimitMin, IsMidToMin);
            if(provider is TimeSpanSecondsItemsProvider)
                return GetStartItemIndexCore(TimeSpanMaskPart.Seconds, IsSeniorSecond, IsLeftLimitSec, IsRightLimitSec, IsMidToSec);
            if(provider is TimeSpanMillisecondsItemsProvider)
                return GetStartItemIndexCore(TimeSpanMaskPart.Milliseconds, IsSeniorMillisecond, IsLeftLimitMillisec, IsRightLimitMillisec, IsMidToMillisec);
            return 0;
        }
        protected override int GetLastItemIndex(BaseCalendarItemsProvider provider) {
            // Same dispatch as GetStartItemIndex for the exclusive upper index. Unknown providers
            // give 0, which makes an empty range.
            if(provider is TimeSpanDaysItemsProvider)
                return GetLastItemIndexCore(TimeSpanMaskPart.Days, IsSeniorDay, IsLeftLimitDay, IsRightLimitDay, IsMidToDay);
            if(provider is TimeSpanHoursItemsProvider)
                return GetLastItemIndexCore(TimeSpanMaskPart.Hours, IsSeniorHour, IsLeftLimitHour, IsRightLimitHour, IsMidToHour);
            if(provider is TimeSpanMinutesItemsProvider)
                return GetLastItemIndexCore(TimeSpanMaskPart.Minutes, IsSeniorMinute, IsLeftLimitMin, IsRightLimitMin, IsMidToMin);
            if(provider is TimeSpanSecondsItemsProvider)
                return GetLastItemIndexCore(TimeSpanMaskPart.Seconds, IsSeniorSecond, IsLeftLimitSec, IsRightLimitSec, IsMidToSec);
            if(provider is TimeSpanMillisecondsItemsProvider)
                return GetLastItemIndexCore(TimeSpanMaskPart.Milliseconds, IsSeniorMillisecond, IsLeftLimitMillisec, IsRightLimitMillisec, IsMidToMillisec);
            return 0;
        }

        /// <summary>
        /// Returns an exclusive upper index, so last minus start is the item count.
        /// </summary>
        int GetLastItemIndexCore(TimeSpanMaskPart part, bool isSenior, bool isLeftLimit, bool isRightLimit, bool isMid) {
            // Restricted input shows the full unit: 24 hours, 60 minutes, 60 seconds, 1000
            // milliseconds, or TimeSpan.MaxValue.Days - 1 days.
            if(IsRestrictedMode) {
                return OneValue(part);
            }
            if(isMid) {
                // Example: hours senior and MaxValue 50h give 50 + 1 = 51. With a start of 0, that
                // is 51 items for 0..50.
                if(isSenior)
                    return (int)GetTotalValue(MaxValue, part) + 1;
                if(isRightLimit)
                    return (int)GetValue(MaxValue, part) + 1;
                return OneValue(part);
            }
            // In the first panel the bound is MinValue's own component, with no +1. Elsewhere a
            // negative MinValue gives |component| + 1 items of magnitude.
            if(isLeftLimit) {
                if(IsFirstPanel(part))
                    return (int)GetValue(MinValue, part);
                if(MinValue < TimeSpan.Zero && !isMid)
                    return Math.Abs((int)GetValue(MinValue, part)) + 1;
                return OneValue(part);
            }
            // At the upper bound a positive MaxValue limits this unit to its component + 1. A
            // negative MaxValue is used only when the Mid flag is also set.
            if(isRightLimit) {
                if(isSenior)
                    return (int)GetTotalValue(MaxValue, part) + 1;
                if(MaxValue < TimeSpan.Zero & isMid)
                    return Math.Abs((int)GetValue(MaxValue, part)) + 1;
                if(MaxValue > TimeSpan.Zero)
                    return (int)GetValue(MaxValue, part) + 1;
                return OneValue(part);
            }
            // Otherwise the senior unit spans up to the clamped total of MaxValue, and the other
            // units get the full count.
            if(isSenior)
                return (int)GetTotalValue(MaxValue, part) + 1;
            return OneValue(part);
        }
        /// <summary>
        /// Returns the inclusive first index, pairing with GetLastItemIndexCore.
        /// </summary>
        int GetStartItemIndexCore(TimeSpanMaskPart part, bool isSenior, bool isLeftLimit, bool isRightLimit, bool isMid) {
            if(isMid) {
                if(isSenior)
                    return (int)GetTotalValue(MinValue, part);
                // When negatives are allowed and MinValue is not hit, the range starts at -(unit -
                // 1). For seconds that is -59, so -59..60 gives 119 items covering both signs.
                if(AllowNegativeValue) {
                    if(!isLeftLimit) {
                        return -OneValue(part) + 1;
                    }
                    return (int)GetValue(MinValue, part);
                }
                // Without negative values, a Mid unit starts at zero.
                return 0;
            }
            if(isLeftLimit) {
                // Only the first visible panel starts at MinValue's value. Later panels restart at
                // 0.
                if(!IsFirstPanel(part))
                    return 0;
                if(!isSenior)
                    return (int)GetValue(MinValue, part);
                return (int)GetTotalValue(MinValue, part);
            }
            // The senior unit starts at MinValue's clamped total, e.g. MinValue 0 gives 0.
            if(isSenior)
                return (int)GetTotalValue(MinValue, part);
            return 0;
        }
        /// <summary>
        /// Every provider is refreshed, not only the ones whose unit changed.
        /// </summary>
        protected override bool ShouldUpdatePanel(IItemsProvider provider) {
            return true;
        }


        /// <summary>
        /// The order matters: the value must be read and clamped before UpdatePanels, because the
        /// ranges are computed from the Mid and Limit flags of the current value.
        /// </summary>
        public override void OnDateChanged() {
            TimeSpan = GetTimeSpanFromContainer();
            UpdatePanels();
            Calendar.LayoutChanged();
        }

        /// <summary>
        /// Unlike SetupProvider, the bounds are not clamped to the pick-container range and no
        /// Math.Abs is applied. The cast requires a TimeSpanElementsItemsProvider.
        /// </summary>
        protected override void UpdateMinMaxValue(BaseCalendarItemsProvider provider) {
            var startItemIndex = GetStartItemIndex(provider);
            var startLastItemIndex = GetLastItemIndex(provider);
            ((TimeSpanElementsItemsProvider)provider).SetMinMaxValue(startItemIndex, startLastItemIndex);
            ((TimeSpanElementsItemsProvider)provider).SetItemsCount((startLastItemIndex - startItemIndex) / provider.Increment);
        }

        /// <summary>
        /// Matches the exact runtime type, not subclasses. It relies on PickContainer.Items[i]
        /// belonging to Providers[i]. A unit without a panel contributes 0.
        /// </summary>
        protected override int GetValueFromContainer(Type type) {
            for(var i = 0; i < Providers.Count; i++) {
                if(Providers[i].GetType() == type) {
                    var panelValue = PickContainer.FindPanelByItem(PickContainer.Items[i]).SelectedItemIndex;
                    // The selected index is scaled back to units, e.g. minute increment 5 and
                    // index 7 give 35 minutes.
                    if(IsMinsItemsProvider(type))
                        return panelValue * GetMinuteIncrement();
                    if(IsSecondsItemsProvider(type))
                        return panelValue * GetSecondIncrement();
                    return panelValue;
                }
            }

            return 0;
        }
        protected override bool IsMinsItemsProvider(Type type) {
            return (type == typeof(TimeSpanMinutesItemsProvider));
        }
        protected override bool IsSecondsItemsProvider(Type type) {
            return (type == typeof(TimeSpanSecondsItemsProvider));
        }

        /// <summary>
        /// Inverse of GetValueFromContainer: the component is divided by the increment to get the
        /// panel index. With increment 5, 37 minutes maps to index 7 by truncating division, so an
        /// off-grid value shows the lower step.
        /// </summary>
        protected override int GetValueForPanel(IItemsProvider iItemsProvider) {
            if(iItemsProvider is TimeSpanDaysItemsProvider)
                return GetDaysForPanel(TimeSpan);
            if(iItemsProvider is TimeSpanHoursItemsProvider)
                return GetHoursForPanel(TimeSpan);
            if(iItemsProvider is TimeSpanMinutesItemsProvider)
                return GetMinutesForPanel(TimeSpan) / GetMinuteIncrement();
            if(iItemsProvider is TimeSpanSecondsItemsProvider)
                return (GetSecondsForPanel(TimeSpan) / GetSecondIncrement());
            if(iItemsProvider is TimeSpanMillisecondsItemsProvider)
                return GetMillisecondsForPanel(TimeSpan);
            return 0;
        }
        /// <summary>
        /// Starts from the container's date. A negative index maps to Properties.MaxDays - 1,
        /// otherwise to index + 1, e.g. index 4 gives day 5.
        /// </summary>
        public override DateTime GetDateFromIndex(IItemsProvider provider, int itemIndex) {
            var newDate = GetDateTimeFromContainer();
            var newValue = itemIndex < 0 ? Properties.MaxDays - 1 : itemIndex + 1;
            // Only a DaysItemsProvider changes the day of month, and only when the day exists in
            // that month. Every other case returns the container date unchanged.
            if(provider is DaysItemsProvider) {
                if(newValue > DateTime.DaysInMonth(newDate.Year, newDate.Month))
                    return newDate;
                return newDate = new DateTime(newDate.Year, newDate.Month, newValue);
            }
            return newDate;
        }

        /// <summary>
        /// Reads the "inputMode" mask setting and treats a missing setting as Default.
        /// </summary>
        protected bool IsRestrictedMode => Properties.MaskSettings.GetValueOrDefault<TimeSpanMaskInputMode>("inputMode", TimeSpanMaskInputMode.Default) == TimeSpanMaskInputMode.Restricted;
        /// <summary>
        /// At most one Senior flag is true, because each flag excludes all larger units. That flag
        /// marks the largest unit in the mask, whose panel shows totals. With hours and minutes but
        /// no days, hours is senior, so 1 day 2 hours shows as 26.
        /// </summary>
        protected bool IsSeniorDay => Formats.Any(x => x is DateTimeMaskFormatElement_d);
        protected bool IsSeniorHour => Formats.Any(x => x is DateTimeMaskFormatElement_h12) && !IsSeniorDay;
        protected bool IsSeniorMinute => Formats.Any(x => x is DateTimeMaskFormatElement_Min) && !IsSeniorHour && !IsSeniorDay;
        protected bool IsSeniorSecond => Formats.Any(x => x is DateTimeMaskFormatElement_s) && !IsSeniorMinute && !IsSeniorHour && !IsSeniorDay;
        protected bool IsSeniorMillisecond => Formats.Any(x => x is DateTimeMaskFormatElement_Millisecond) && !IsSeniorSecond && !IsSeniorMinute && !IsSeniorHour && !IsSeniorDay;
        protected bool AllowNegativeValue => Calendar.TimeSpanEdit.Properties.GetAllowNegativeValues();

        TimeSpan MinValue {
            get {
                // A null MinValue means no lower limit. When negatives are disallowed, a negative
                // minimum such as -1h becomes zero.
                TimeSpan minValue = Properties.MinValue ?? TimeSpan.MinValue;
                if(!AllowNegativeValue && minValue < TimeSpan.Zero)
                    return TimeSpan.Zero;
                return minValue;
            }
        }
        /// <summary>
        /// A null MaxValue means TimeSpan.MaxValue.
        /// </summary>
        TimeSpan MaxValue => Properties.MaxValue ?? TimeSpan.MaxValue;

        /// <summary>
        /// Unit constants, rebuilt on each access, used for panel sizes: 24 hours, 60 minutes, 60
        /// seconds, 1000 milliseconds.
        /// </summary>
        protected TimeSpan OneDay => new TimeSpan(1, 0, 0, 0);
        protected TimeSpan OneHour => new TimeSpan(0, 1, 0, 0);
        protected TimeSpan OneMin => new TimeSpan(0, 0, 1, 0);
        protected TimeSpan OneSec => new TimeSpan(0, 0, 0, 1);

        /// <summary>
        /// Maps a mask element to its provider. Any other element, and any provider whose range is
        /// empty, gives null.
        /// </summary>
        public override IItemsProvider CreateNewProvider(DateTimeMaskFormatElementEditable editableFormat) {
            if(editableFormat is DateTimeMaskFormatElement_d)
                return CreateDaysProvider();
            if(editableFormat is DateTimeMaskFormatElement_h12)
                return CreateHoursProvider();
            if(editableFormat is DateTimeMaskFormatElement_Min)
                return CreateMinutesProvider();
            if(editableFormat is DateTimeMaskFormatElement_s)
                return CreateSecondsProvider();
            if(editableFormat is DateTimeMaskFormatElement_Millisecond)
                return CreateMillisecondsProvider();
            return null;
        }

        protected virtual bool IsFirstFormat(TimeSpanMaskPart part) {
            // Literal separators are skipped, so the first real unit of the mask decides. An empty
            // mask gives false for all parts.
            DateTimeMaskFormatElement first = Formats.Where(f => !(f is DateTimeMaskFormatElementLiteral)).FirstOrDefault();
            if(first == null)
                return false;
            switch(part) {
                case TimeSpanMaskPart.Days:
                    return first is DateTimeMaskFormatElement_d;
                case TimeSpanMaskPart.Hours:
                    return first is DateTimeMaskFormatElement_h12;
                case TimeSpanMaskPart.Minutes:
                    return first is DateTimeMaskFormatElement_Min;
                case TimeSpanMaskPart.Seconds:
                    return first is DateTimeMaskFormatElement_s;
                case TimeSpanMaskPart.Milliseconds:
                    return first is DateTimeMaskFormatElement_Millisecond;
                default:
                    return false;
            }
        }
        protected virtual bool IsFirstPanel(TimeSpanMaskPart part) {
            // Unlike IsFirstFormat, this checks the first built panel. The cast throws if that
            // provider is not a TimeSpanElementsItemsProvider.
            var firsVisibleProvider = (TimeSpanElementsItemsProvider)Providers.FirstOrDefault();
            if(firsVisibleProvider == null)
                return false;
            switch(part) {
                case TimeSpanMaskPart.Days:
                    return firsVisibleProvider is TimeSpanDaysItemsProvider;
                case TimeSpanMaskPart.Hours:
                    return firsVisibleProvider is TimeSpanHoursItemsProvider;
                case TimeSpanMaskPart.Minutes:
                    return firsVisibleProvider is TimeSpanMinutesItemsProvider;
                case TimeSpanMaskPart.Seconds:
                    return firsVisibleProvider is TimeSpanSecondsItemsProvider;
                case TimeSpanMaskPart.Milliseconds:
                    return firsVisibleProvider is TimeSpanMillisecondsItemsProvider;
                default:
                    return false;
            }
        }
        /// <summary>
        /// The total is truncated toward zero and clamped to the pick-container bounds. For
        /// example, 90 minutes as Hours is TotalHours 1.5, giving 1, and -1.5h gives -1.
        /// </summary>
        protected long GetTotalValue(TimeSpan value, TimeSpanMaskPart format) {
            switch(format) {
                case TimeSpanMaskPart.Days:
                    return Math.Max(PickContainerMinValue, Math.Min((long)value.TotalDays, PickContainerMaxValue));
                case TimeSpanMaskPart.Hours:
                    return Math.Max(PickContainerMinValue, Math.Min((long)value.TotalHours, PickContainerMaxValue));
                case TimeSpanMaskPart.Minutes:
                    return Math.Max(PickContainerMinValue, Math.Min((long)value.TotalMinutes, PickContainerMaxValue));
                case TimeSpanMaskPart.Seconds:
                    return Math.Max(PickContainerMinValue, Math.Min((long)value.TotalSeconds, PickContainerMaxValue));
                case TimeSpanMaskPart.Milliseconds:
                    return Math.Max(PickContainerMinValue, Math.Min((long)value.TotalMilliseconds, PickContainerMaxValue));
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Components follow TimeSpan's sign, so every nonzero component of a negative value is
        /// negative.
        /// </summary>
        protected long GetValue(TimeSpan value, TimeSpanMaskPart part) {
            switch(part) {
                case TimeSpanMaskPart.Days:
                    return value.Days;
                case TimeSpanMaskPart.Hours:
                    return value.Hours;
                case TimeSpanMaskPart.Minutes:
                    return value.Minutes;
                case TimeSpanMaskPart.Seconds:
                    return value.Seconds;
                case TimeSpanMaskPart.Milliseconds:
                    return value.Milliseconds;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Full count of one unit inside the next larger one. Days use TimeSpan.MaxValue.Days - 1
        /// because they have no larger unit.
        /// </summary>
        int OneValue(TimeSpanMaskPart part) {
            switch(part) {
                case TimeSpanMaskPart.Days:
                    return TimeSpan.MaxValue.Days - 1;
                case TimeSpanMaskPart.Hours:
                    return (int)OneDay.TotalHours;
                case TimeSpanMaskPart.Minutes:
                    return (int)OneHour.TotalMinutes;
                case TimeSpanMaskPart.Seconds:
                    return (int)OneMin.TotalSeconds;
                case TimeSpanMaskPart.Milliseconds:
                    return (int)OneSec.TotalMilliseconds;
                default:
                    return 0;
            }
        }

        /// <summary>
        ///     Gets the time span from container.
        /// </summary>
        protected internal TimeSpan GetTimeSpanFromContainer() {
            // Each read is 0 for a unit without a panel, and minutes and seconds are already
            // scaled by their increments.
            var ticksofDays = GetValueFromContainer(typeof(TimeSpanDaysItemsProvider));
            var ticksofHours = GetValueFromContainer(typeof(TimeSpanHoursItemsProvider));
            var ticksofMintues = GetValueFromContainer(typeof(TimeSpanMinutesItemsProvider));
            var ticksofSeconds = GetValueFromContainer(typeof(TimeSpanSecondsItemsProvider));
            var ticksofMilisendes = GetValueFromContainer(typeof(TimeSpanMillisecondsItemsProvider));
            // A single negative part makes the whole value negative.
            var allPartsAreNegtive = ticksofDays < 0 || ticksofHours < 0 || ticksofMintues < 0 || ticksofSeconds < 0 || ticksofMilisendes < 0;
            // The value is built from magnitudes and negated afterwards. Example: days 0, hours
            // -2, minutes 30 give 02:30 and then -02:30.
            var timeSpan = new TimeSpan(Math.Abs(ticksofDays), Math.Abs(ticksofHours), Math.Abs(ticksofMintues),
                Math.Abs(ticksofSeconds), Math.Abs(ticksofMilisendes));
            if(allPartsAreNegtive)
                return TimeSpan.Zero - timeSpan;
            return timeSpan;
        }
        protected virtual long ConvertDaysToTicks(long days) {
            // A unit that cannot be edited takes its value from the editor's current TimeSpan
            // instead of the argument. Negative results floor to 0 ticks.
            long result = Math.Max(0, (Properties.AllowEditDays ? days : GetDaysForPanel(Calendar.TimeSpanEdit.TimeSpan)) * TimeSpan.TicksPerDay);
            return result;
        }
        protected virtual long ConvertHoursToTicks(long hours) {
            // Example: with AllowEditHours false and an editor value of 3h, the result is 3 ×
            // 36,000,000,000 = 108,000,000,000 ticks.
            long result = Math.Max(0, (Properties.AllowEditHours ? hours : GetHoursForPanel(Calendar.TimeSpanEdit.TimeSpan)) * TimeSpan.TicksPerHour);
            return result;
        }
        protected virtual long ConvertMinutesToTicks(long minutes) {
            long result = Math.Max(0, (Properties.AllowEditMinutes ? minutes : GetMinutesForPanel(Calendar.TimeSpanEdit.TimeSpan)) * TimeSpan.TicksPerMinute);
            return result;
        }

        protected virtual long ConvertSecondsToTicks(long seconds) {
            long result = Math.Max(0, (Properties.AllowEditSeconds ? seconds : GetSecondsForPanel(Calendar.TimeSpanEdit.TimeSpan)) * TimeSpan.TicksPerSecond);
            return result;
        }
        protected virtual long ConvertMillisecondsToTicks(long milliseconds) {
            long result = Math.Max(0, (Properties.AllowEditMilliseconds ? milliseconds : GetMillisecondsForPanel(Calendar.TimeSpanEdit.TimeSpan)) * TimeSpan.TicksPerMillisecond);
            return result;
        }
        /// <summary>
        /// Each wrapper passes its unit's Senior and Mid flags to GetValueForPanelCore.
        /// </summary>
        protected virtual int GetDaysForPanel(TimeSpan time) {
            return GetValueForPanelCore(IsSeniorDay, IsMidToDay, time, TimeSpanMaskPart.Days);
        }
        protected virtual int GetHoursForPanel(TimeSpan time) {
            return GetValueForPanelCore(IsSeniorHour, IsMidToHour, time, TimeSpanMaskPart.Hours);
        }
        protected virtual int GetMinutesForPanel(TimeSpan time) {
            return GetValueForPanelCore(IsSeniorMinute, IsMidToMin, time, TimeSpanMaskPart.Minutes);
        }
        protected virtual int GetSecondsForPanel(TimeSpan time) {
            return GetValueForPanelCore(IsSeniorSecond, IsMidToSec, time, TimeSpanMaskPart.Seconds);
        }
        protected virtual int GetMillisecondsForPanel(TimeSpan time) {
            return GetValueForPanelCore(IsSeniorMillisecond, IsMidToMillisec, time, TimeSpanMaskPart.Milliseconds);
        }


        /// <summary>
        /// Senior units use totals and the others use components. The sign survives only for the
        /// mask's first unit or a Mid unit. Example: -1:30:00 with hours first and senior gives
        /// hours -1, while minutes, being neither first nor Mid, give |−30| = 30.
        /// </summary>
        protected virtual int GetValueForPanelCore(bool isSeniorFormat, bool isMid, TimeSpan value, TimeSpanMaskPart part) {
            var result = isSeniorFormat ? GetTotalValue(value, part) : GetValue(value, part);
            if(IsFirstFormat(part) || isMid)
                return (int)result;
            return (int)Math.Abs(result);
        }

        /// <summary>
        /// Panels wrap around only when negatives are allowed and the senior unit is also the first
        /// in the mask.
        /// </summary>
        protected override bool AllowLoop(IItemsProvider provider) {
            return AllowNegativeValue && IsFirstSenior;
        }
        /// <summary>
        /// True when the senior unit is also the first non-literal element of the mask.
        /// </summary>
        protected bool IsFirstSenior {
            get {
                return (IsSeniorDay && IsFirstFormat(TimeSpanMaskPart.Days)) ||
                    (IsSeniorHour && IsFirstFormat(TimeSpanMaskPart.Hours)) ||
                    (IsSeniorMinute && IsFirstFormat(TimeSpanMaskPart.Minutes)) ||
                    (IsSeniorSecond && IsFirstFormat(TimeSpanMaskPart.Seconds)) ||
                    (IsSeniorMillisecond && IsFirstFormat(TimeSpanMaskPart.Milliseconds));
            }
        }
    }
    #endregion

    #region TimeSpanElementsItemsProvider

    /// <summary>
    /// Item source for one time-span panel. The handler sets its index bounds and item count. It is
    /// hidden from the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class TimeSpanElementsItemsProvider : BaseCalendarItemsProvider, IItemsProvider {
        /// <summary>
        /// Set only through SetItemsCount, with the value the handler computes as range divided by
        /// increment.
        /// </summary>
        int itemsCount;
        public TimeSpanElementsItemsProvider() {
        }
        public void SetItemsCount(int count) {
            itemsCount = count;
        }

        /// <summary>
        /// These expose the base class's minIndex and maxIndex as the drawable bounds.
        /// </summary>
        public int FirstDrawingItemIndex => minIndex;
        public int LastDrawingItemIndex => maxIndex;

        /// <summary>
        /// A new painter and a new calculator are created on each request. No instances are cached.
        /// </summary>
        protected virtual IItemPainter CreatePainter() {
            return new TimeSpanElementsItemsPainter();
        }
        IItemCalculator IItemsProvider.GetItemCalculator(int itemIndex) {
            return new TimeSpanItemsCalculator();
        }
        IItemPainter IItemsProvider.GetItemPainter(int itemIndex) {
            return CreatePainter();
        }
        /// <summary>
        /// An item's data is its own index, which is how the selected index maps back to a unit
        /// value.
        /// </summary>
        object IItemsProvider.GetItemData(int itemIndex) {
            return itemIndex;
        }
        /// <summary>
        /// The reported first index is fixed at 0, while the real bounds come from the drawing
        /// indexes.
        /// </summary>
        int IItemsProvider.FirstItemIndex => 0;
        int IItemsProvider.ItemsCount => itemsCount;
        /// <summary>
        /// At most five items are shown at a time.
        /// </summary>
        int IItemsProvider.MaxVisibleItemsCount => 5;
        public bool IsDateProvider => false;
    }
    #endregion

  
}
