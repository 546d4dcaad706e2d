/*
 * Defines a time cell that also carries an appointment and display text, plus a plain holder for
 * the time of the top visible row and the number of visible rows.
 */
#region Using Directives

namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.ComponentModel;
    #endregion

    public class ExtendedCell : TimeCell {
        string text;

        /// <summary>
        /// Creates a cell with no appointment, empty text and an empty interval.
        /// </summary>
        public ExtendedCell()
            : this(null, string.Empty, TimeInterval.Empty)
        {
        }
        public ExtendedCell(Appointment apt, string text, TimeInterval interval) {
            Appointment = apt;
            this.text = text;
            Interval = interval;
        }
        [ DescriptionAttribute("Gets the text displayed in the extended cell.") ]
        public string Text { get { return text; } set { text = value; } }
        public Appointment Appointment { get; private set; }
    }

    public class VisibleRowsInfo {
        /// <summary>
        /// Both values start at sentinel extremes until a caller assigns them.
        /// </summary>
        TimeSpan topRowTime = TimeSpan.MaxValue;
        int visibleRowCount = int.MinValue;

        public TimeSpan TopRowTime { get { return topRowTime; } set { topRowTime = value; } }
        public int VisibleRowCount { get { return visibleRowCount; } set { visibleRowCount = value; } }
    }
}
