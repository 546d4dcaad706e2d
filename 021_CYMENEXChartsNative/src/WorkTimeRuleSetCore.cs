/*
 * Turns work-time rules and workday options into rest-interval sets looked up by date, by weekday
 * or generically, and records whether the whole time is excluded. The constructor fills these in a
 * fixed order: non-workdays and holidays first, then the user rules, then exact workdays, and
 * finally weekdays without a rule of their own inherit the generic set. Each step goes through
 * SetRule, which converts a rule to rest intervals and overwrites any earlier entry for the same
 * date or weekday, so later steps win. AuxWorkTimeRule carries rest intervals built here, and
 * equality compares the derived fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.Charts.Native
{
    public class WorkTimeRuleSetCore
    {
        /// <summary>
        /// Copied from the rule collection. It stays false when no collection is given, which keeps
        /// Enabled false.
        /// </summary>
        readonly bool workTimeOnly;
        readonly bool wholeTimeExcluded;
        /// <summary>
        /// Rest intervals of a rule with neither a date nor weekdays. It is null until such a rule
        /// is set.
        /// </summary>
        TimeIntervalSetCore genericRestIntervals = null;
        /// <summary>
        /// Collects each weekday that received its own rule. The remaining weekdays are given
        /// genericRestIntervals at the end of the constructor.
        /// </summary>
        WeekdayCore genericIntervalsNotAppliedTo;
        /// <summary>
        /// Capacity is 7, one slot per weekday. Entries may be null when no generic rule was set.
        /// </summary>
        readonly SortedList<DayOfWeek, TimeIntervalSetCore> byDayOfWeekRestIntervalSets = new SortedList<DayOfWeek, TimeIntervalSetCore>(7);
        /// <summary>
        /// Keys are date parts only, because SetRule and both date lookups strip the time.
        /// </summary>
        readonly SortedList<DateTime, TimeIntervalSetCore> byDateRestIntervalSets = new SortedList<DateTime, TimeIntervalSetCore>();
        public bool WholeTimeExcluded { get { return wholeTimeExcluded; } }
        /// <summary>
        /// True only when work-time mode is on and some rest set exists: a non-empty generic set or
        /// any weekday or date entry.
        /// </summary>
        public bool Enabled { get { return workTimeOnly && ((genericRestIntervals != null && genericRestIntervals.Count > 0) || byDayOfWeekRestIntervalSets.Count > 0 || byDateRestIntervalSets.Count > 0); } }
        /// <summary>
        /// The indexers use the SortedList getter, which throws KeyNotFoundException for an absent
        /// key. For dates, check CustomDateExists first.
        /// </summary>
        public TimeIntervalSetCore this[DayOfWeek day] { get { return byDayOfWeekRestIntervalSets[day]; } }
        public TimeIntervalSetCore this[DateTime dateTime] { get { return byDateRestIntervalSets[dateTime.Date]; } }
        public bool HasCustomDate { get { return byDateRestIntervalSets.Count > 0; } }
        /// <summary>
        /// Yields custom dates in ascending order, because SortedList keeps its keys sorted.
        /// </summary>
        public IEnumerable<KeyValuePair<DateTime, TimeIntervalSetCore>> SortedByDateRestIntervalsForCustomDates
        {
            get
            {
                foreach (KeyValuePair<DateTime, TimeIntervalSetCore> keyValuePair in byDateRestIntervalSets)
                    yield return keyValuePair;
            }
        }
        /// <summary>
        /// Internal rule whose rest intervals are already computed. WorkIntervals is null and
        /// IsActive is true, so a weekday rule built with WeekdayCore.None is dropped by IsEmpty.
        /// </summary>
        class AuxWorkTimeRule : IWorkTimeRule
        {
            readonly DateTime? date;
            readonly WeekdayCore weekdays;
            readonly TimeIntervalSetCore restIntervals;
            public DateTime? Date { get { return date; } }
            public WeekdayCore Weekdays { get { return weekdays; } }
            public ITimeIntervalCollection WorkIntervals { get { return null; } }
            public TimeIntervalSetCore RestIntervals { get { return restIntervals; } }
            public bool IsActive { get { return true; } }
            public AuxWorkTimeRule(DateTime date, TimeIntervalSetCore restIntervals)
            {
                this.date = date;
                this.restIntervals = restIntervals;
            }
            public AuxWorkTimeRule(WeekdayCore weekendDays, TimeIntervalSetCore restIntervals)
            {
                this.weekdays = weekendDays;
                this.restIntervals = restIntervals;
            }
        }
        public WorkTimeRuleSetCore(IWorkTimeRuleCollection workTimeRules, IWorkdaysOptions workdaysOptions = null)
        {
            this.genericIntervalsNotAppliedTo = WeekdayCore.None;
            // Non-workdays and holidays are stored first as whole-day rest, so user rules for the
            // same weekday or date, applied next, replace them.
            if(workdaysOptions != null && workdaysOptions.WorkdaysOnly)
            {
                WeekdayCore inverseWorkdays = workdaysOptions.Workdays.Invert();
                SetRule(new AuxWorkTimeRule(inverseWorkdays, TimeIntervalSetCore.WholeDay));
                foreach (DateTime holiday in workdaysOptions.Holidays)
                    SetRule(new AuxWorkTimeRule(holiday.Date, TimeIntervalSetCore.WholeDay));
            }
            // User rules apply in collection order. A later rule for the same date, weekday or
            // generic slot overwrites an earlier one.
            if(workTimeRules != null)
            {
                workTimeOnly = workTimeRules.WorkTimeOnly; 
                for (int i = 0; i < workTimeRules.Count; i++)
                    SetRule(workTimeRules[i]);
            }
            // Runs after the user rules so that genericRestIntervals is final. A date already
            // present, such as a holiday or a user date rule, is left alone. A null generic set
            // makes SetRule fall back to that date's weekday set.
            if (workdaysOptions != null && workdaysOptions.WorkdaysOnly)
            {
                foreach (DateTime date in workdaysOptions.ExactWorkdays)
                    if (!byDateRestIntervalSets.ContainsKey(date.Date))
                        SetRule(new AuxWorkTimeRule(date.Date, genericRestIntervals));
            }
            // Weekdays that got no rule of their own share the generic rest set, which may be
            // null.
            WeekdayCore notAppliedTo = genericIntervalsNotAppliedTo.Invert();
            if (notAppliedTo != WeekdayCore.None)
            {
                if (notAppliedTo.HasFlag(WeekdayCore.Sunday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Sunday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Monday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Monday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Tuesday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Tuesday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Wednesday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Wednesday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Thursday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Thursday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Friday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Friday] = genericRestIntervals;
                if (notAppliedTo.HasFlag(WeekdayCore.Saturday))
                    byDayOfWeekRestIntervalSets[DayOfWeek.Saturday] = genericRestIntervals;
            }
            // Computed last, because it inspects every stored entry.
            wholeTimeExcluded = IsWholeTimeExcluded();
        }
        /// <summary>
        /// Converts a rule to a rest-interval set and stores it under its date, under each of its
        /// weekdays, or in the generic slot, in that order of priority.
        /// </summary>
        void SetRule(IWorkTimeRule rule)
        {
            // Rules with no work intervals, date or weekdays, and inactive rules, change nothing.
            if (IsEmpty(rule))
                return;
            if (!rule.IsActive)
                return;
            TimeIntervalSetCore setRule = null;
            AuxWorkTimeRule auxRule = rule as AuxWorkTimeRule;
            if (auxRule != null)
            {
                setRule = auxRule.RestIntervals;
                // When the aux rule carries no rest set, the rest set of its date's weekday is
                // reused. The inverse of WholeDay is used when that weekday has no set or rests
                // all day.
                if (setRule == null)
                {
                    DayOfWeek day = auxRule.Date.Value.DayOfWeek;
                    setRule = byDayOfWeekRestIntervalSets.ContainsKey(day) ? byDayOfWeekRestIntervalSets[day] : null;
                    if (setRule == null || setRule == TimeIntervalSetCore.WholeDay)
                        setRule = TimeIntervalSetCore.WholeDay.Invert();
                }
            }
            else if(rule.WorkIntervals != null)
            {
                // Rest time is the inverse of the given work intervals.
                TimeIntervalSetCore intervals = new TimeIntervalSetCore(rule.WorkIntervals);
                setRule = intervals.Invert();
            }
            else if (rule.WorkIntervals == null)
            {
                // A rule with a date or weekdays but no work intervals makes the whole day rest
                // time.
                setRule = TimeIntervalSetCore.WholeDay;
            }
            // A date takes precedence over any weekdays on the same rule.
            if (rule.Date.HasValue)
            {
                byDateRestIntervalSets[rule.Date.Value.Date] = setRule;
            }
            else if (rule.Weekdays != WeekdayCore.None)
            {
                // Each flagged weekday gets the same set instance and is marked so that the
                // generic set does not replace it later.
                if((rule.Weekdays & WeekdayCore.Sunday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Sunday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Sunday;
                }
                if ((rule.Weekdays & WeekdayCore.Monday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Monday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Monday;
                }
                if ((rule.Weekdays & WeekdayCore.Tuesday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Tuesday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Tuesday;
                }
                if ((rule.Weekdays & WeekdayCore.Wednesday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Wednesday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Wednesday;
                }
                if ((rule.Weekdays & WeekdayCore.Thursday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Thursday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Thursday;
                }
                if ((rule.Weekdays & WeekdayCore.Friday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Friday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Friday;
                }
                if ((rule.Weekdays & WeekdayCore.Saturday) != WeekdayCore.None)
                {
                    byDayOfWeekRestIntervalSets[DayOfWeek.Saturday] = setRule;
                    genericIntervalsNotAppliedTo |= WeekdayCore.Saturday;
                }
            }
            else if (!rule.Date.HasValue && rule.Weekdays == WeekdayCore.None)
                genericRestIntervals = setRule;
        }
        bool IsEmpty(IWorkTimeRule rule)
        {
            // A rule with absent or empty work intervals and no date or weekday targets nothing.
            if ((rule.WorkIntervals == null || rule.WorkIntervals.Count == 0) && !rule.Date.HasValue && rule.Weekdays == WeekdayCore.None)
                return true;
            return false;
        }
        /// <summary>
        /// Equal when both are null, or when they have the same count and, for each key of the
        /// first, the second holds the same instance or an Equals-equal set. A key missing from the
        /// second reads as null.
        /// </summary>
        bool CollectionEquals<TKey>(SortedList<TKey, TimeIntervalSetCore> timeIntervalSets1, SortedList<TKey, TimeIntervalSetCore> timeIntervalSets2)
        {
            if ((timeIntervalSets1 == null) && (timeIntervalSets2 == null))
                return true;
            else
                if (((timeIntervalSets1 == null) && (timeIntervalSets2 != null)) || ((timeIntervalSets1 != null) && (timeIntervalSets2 == null)))
                return false;
            else
                if (timeIntervalSets1.Count != timeIntervalSets2.Count)
                    return false;
            else
            { 
                foreach (TKey Obj in timeIntervalSets1.Keys)
                {
                    TimeIntervalSetCore timeIntervalSet1 = timeIntervalSets1[Obj];
                    TimeIntervalSetCore timeIntervalSet2 = timeIntervalSets2.TryGetValue(Obj, out TimeIntervalSetCore value) ? value : null;
                    if (ReferenceEquals(timeIntervalSet1, timeIntervalSet2))
                        continue;
                    if (timeIntervalSet1 == null)
                        return false;
                    if (!timeIntervalSet1.Equals(timeIntervalSet2))
                        return false;
                }
            }
            return true;        
        }
        bool IsWholeTimeExcluded()
        {
            // Vacuously true when both lists are empty. Any entry that is not the WholeDay set
            // makes it false.
            foreach (KeyValuePair<DayOfWeek, TimeIntervalSetCore> item in byDayOfWeekRestIntervalSets)
            {
                if (item.Value != TimeIntervalSetCore.WholeDay)
                    return false;
            }
            foreach (KeyValuePair<DateTime, TimeIntervalSetCore> item in byDateRestIntervalSets)
            {
                if (item.Value != TimeIntervalSetCore.WholeDay)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Checks reference identity first, then null on either side, then Equals. The casts to
        /// object keep the null checks from calling this operator recursively.
        /// </summary>
        public static bool operator ==(WorkTimeRuleSetCore wtrs1, WorkTimeRuleSetCore wtrs2)
        {
            if (ReferenceEquals(wtrs1, wtrs2))
                return true;
            if (((object)wtrs1 == null) || ((object)wtrs2 == null))
                return false;
            return wtrs1.Equals(wtrs2);
        }
        public static bool operator !=(WorkTimeRuleSetCore wtrs1, WorkTimeRuleSetCore wtrs2)
        {
            return !(wtrs1 == wtrs2);
        }
        public bool CustomDateExists(DateTime dateTime)
        {
            return byDateRestIntervalSets.ContainsKey(dateTime.Date);
        }
        public override bool Equals(object obj)
        {
            // Compares the flags, the generic set with its == operator, and both lists through
            // CollectionEquals.
            WorkTimeRuleSetCore workTimeRuleSet = obj as WorkTimeRuleSetCore;
            if (workTimeRuleSet == null)
                return false;
            else 
                if ((workTimeOnly == workTimeRuleSet.workTimeOnly) &&
                    (genericIntervalsNotAppliedTo == workTimeRuleSet.genericIntervalsNotAppliedTo) &&
                    (wholeTimeExcluded == workTimeRuleSet.wholeTimeExcluded) &&
                    (genericRestIntervals == workTimeRuleSet.genericRestIntervals) &&
                    CollectionEquals(byDayOfWeekRestIntervalSets, workTimeRuleSet.byDayOfWeekRestIntervalSets) &&
                    CollectionEquals(byDateRestIntervalSets, workTimeRuleSet.byDateRestIntervalSets))
                return true;
            return false;
        }
        public override int GetHashCode()
        {
            // The hash covers both lists and the two flags. genericRestIntervals and
            // genericIntervalsNotAppliedTo do not feed it.
            return HashCodeHelper.CalculateGeneric(HashCodeHelper.CalculateGenericList(byDayOfWeekRestIntervalSets), HashCodeHelper.CalculateGenericList(byDateRestIntervalSets), workTimeOnly, wholeTimeExcluded);
        }
    }
}
