/*
 * Holds the settings of one ruler in a date-time range client and turns each tick's date into
 * label text. Every setter ignores an unchanged value and otherwise calls OnChanged, which
 * forwards to the owning client's OnPropertiesChanged when an Owner is set. GetLabelText picks a
 * format string by measure type. When AllowAdaptiveTicks is on, GetCurrentMeasureScaleType may
 * first coarsen that type at calendar boundaries, and the owner's RaiseCustomLabelText may then
 * rewrite the text. Get methods resolve Default settings to concrete values, and a smaller label
 * font is cached until the label appearance changes.
 */
using System;



using System.Windows.Forms;

using System.ComponentModel;

using System.Drawing;

using System.Drawing.Design;


using System.Xml.Serialization;



using CYMENEX.Utils;

using System.Globalization;



namespace CYMENEX.XtraEditors {
    public class DateTimeRangeClientRuler {

        /// <summary>
        /// Shared default for Margin and LabelPadding; their ShouldSerialize methods compare
        /// against this instance, so changing it changes which values the designer persists.
        /// </summary>
        private static readonly Padding defaultPadding = new Padding(2);

        /// <summary>
        /// These initial field values match the DefaultValue attributes on their properties, which
        /// the designer uses to decide what to persist; change both together.
        /// </summary>
        private DefaultBoolean drawTicks = DefaultBoolean.Default;

        private bool showAsContent = false;

        private int tickSize = 16;

        private DateTimeRangeClientMeasureType type = DateTimeRangeClientMeasureType.Day;

        private Alignment labelAlignment = Alignment.Default;

        private DateTimeRangeClientLabelVerticalAlignment labelVerticalAlignment = DateTimeRangeClientLabelVerticalAlignment.Default;

        private int measureScale = 1;

        private Padding margin = defaultPadding;

        private Padding labelPadding = defaultPadding;

        private bool drawGridLines = false;

        private Color lineColor = Color.Empty;

        private int lineThickness = 1;

        private int minGridDelta = 50;

        private AppearanceObject labelAppearance;

        private string formatString = null;

        private bool allowAdaptiveTicks = false;

        /// <summary>
        /// GetLabelText passes these to DateTime.ToString according to the resolved measure type,
        /// so they use .NET custom date format syntax and the current culture.
        /// </summary>
        private string formatStringHour = "hh", formatStringDay = "dd", formatStringWeek = "dd", formatStringMonth = "MMM", formatStringYear = "MMM'`'yy";

        /// <summary>
        /// Built on the first read of SmallLabelFont and cleared by OnAppearanceChanged, so it
        /// follows the label font.
        /// </summary>
        private Font smallLabelFont;

        private DefaultBoolean drawSeparator = DefaultBoolean.Default;

        private int horizontalIndent = 3;

        private bool mainRuler = false;

        #region Owner

        /// <summary>
        /// Set by the owning client; while it is null, setting changes notify no one and
        /// GetShowInContentArea uses only the ruler's own flag.
        /// </summary>
        protected internal DateTimeRangeControlClient Owner { get; set; }

        /// <summary>
        /// Single change hook reached from every setter and from label appearance changes, so a
        /// subclass overriding it sees every setting change.
        /// </summary>
        protected virtual void OnChanged() {

            if(Owner != null)

                Owner.OnPropertiesChanged();

        }

        #endregion

        #region ShowInContentArea

        [

        DefaultValue(false), DXCategory("Behavior"),

        ]

        public bool ShowInContentArea {

            get { return showAsContent; }

            set {

                // Returning early on an equal value keeps a repeated assignment from making the
                // owner process its properties again; the other setters follow the same pattern.
                if(ShowInContentArea == value) return;

                showAsContent = value;

                OnChanged();

            }

        }

        /// <summary>
        /// Both the owner's AllowRulerInContentArea and this flag must be true. For example,
        /// ShowInContentArea set to true under an owner that disallows it yields false.
        /// </summary>
        protected internal bool GetShowInContentArea() {

            if(Owner != null)

                return Owner.AllowRulerInContentArea && ShowInContentArea;

            else

                return ShowInContentArea;

        }

        #endregion

        #region DrawTicks

        [

        DefaultValue(DefaultBoolean.Default), DXCategory("Behavior"),

        ]

        public DefaultBoolean DrawTicks {

            get { return drawTicks; }

            set {

                if(DrawTicks == value) return;

                drawTicks = value;

                OnChanged();

            }

        }

        #endregion

        /// <summary>
        /// Resolves Default to Center so callers always get a concrete alignment; any explicit
        /// value is returned unchanged.
        /// </summary>
        protected internal Alignment GetLabelAlignment() {

            if(LabelAlignment != Alignment.Default)

                return LabelAlignment;

            else

                return Alignment.Center;

        }

        #region LabelAlignment

        [

        DefaultValue(Alignment.Default), DXCategory("Layout"),

        ]

        public Alignment LabelAlignment {

            get { return labelAlignment; }

            set {

                if(LabelAlignment == value) return;

                labelAlignment = value;

                OnChanged();

            }

        }

        #endregion

        #region LabelVerticalAlignment

        [

        DefaultValue(DateTimeRangeClientLabelVerticalAlignment.Default), DXCategory("Layout"),

        ]

        public DateTimeRangeClientLabelVerticalAlignment LabelVerticalAlignment {

            get { return labelVerticalAlignment; }

            set {

                if(LabelVerticalAlignment == value) return;

                labelVerticalAlignment = value;

                OnChanged();

            }

        }

        /// <summary>
        /// Resolves Default to Bottom; any explicit value passes through unchanged.
        /// </summary>
        protected internal DateTimeRangeClientLabelVerticalAlignment GetLabelVerticalAlignment() {

            if(LabelVerticalAlignment != DateTimeRangeClientLabelVerticalAlignment.Default)

                return LabelVerticalAlignment;

            else

                return DateTimeRangeClientLabelVerticalAlignment.Bottom;

        }

        #endregion

        #region TickSize

        [

        DefaultValue(16), DXCategory("Layout"),

        ]

        public int TickSize {

            get { return tickSize; }

            set {

                if(TickSize == value) return;

                tickSize = value;

                OnChanged();

            }

        }

        #endregion

        #region Type

        [

        DefaultValue(DateTimeRangeClientMeasureType.Day), DXCategory("Behavior"),

        ]

        public DateTimeRangeClientMeasureType Type {

            get { return type; }

            set {

                if(Type == value) return;

                type = value;

                OnChanged();

            }

        }

        #endregion

        #region MeasureScale

        [

        DefaultValue(1), DXCategory("Layout"),

        ]

        public int MeasureScale {

            get { return measureScale; }

            set {

                if(MeasureScale == value) return;

                measureScale = value;

                OnChanged();

            }

        }

        #endregion

        #region Margin

        /// <summary>
        /// The WinForms designer and property grid find ShouldSerializeX and ResetX by name. They
        /// stand in for a DefaultValue attribute because a Padding cannot be an attribute argument.
        /// </summary>
        private bool ShouldSerializeMargin() { return Margin != defaultPadding; }

        private void ResetMargin() { Margin = defaultPadding; }



        [DXCategory("Layout")]

        public Padding Margin {

            get { return margin; }

            set {

                if(Margin == value) return;

                margin = value;

                OnChanged();

            }

        }

        #endregion

        #region LabelPadding

        /// <summary>
        /// Same convention as Margin, compared against the same shared default of 2 on every side.
        /// </summary>
        private bool ShouldSerializeLabelPadding() { return LabelPadding != defaultPadding; }

        private void ResetLabelPadding() { LabelPadding = defaultPadding; }



        [DXCategory("Layout")]

        public Padding LabelPadding {

            get { return labelPadding; }

            set {

                if(LabelPadding == value) return;

                labelPadding = value;

                OnChanged();

            }

        }

        #endregion

        #region DrawGridLines

        [

        DefaultValue(false), DXCategory("Behavior"),

        ]

        public bool DrawGridLines {

            get { return drawGridLines; }

            set {

                if(DrawGridLines == value) return;

                drawGridLines = value;

                OnChanged();

            }

        }

        #endregion

        #region LineColor

        /// <summary>
        /// Color.Empty is the unset state, so only an explicitly chosen color is persisted.
        /// </summary>
        private bool ShouldSerializeLineColor() { return !LineColor.IsEmpty; }



        [DXCategory("Appearance")]

        public Color LineColor {

            get { return lineColor; }

            set {

                if(LineColor == value) return;

                lineColor = value;

                OnChanged();

            }

        }

        #endregion

        #region AppearanceLabel

        /// <summary>
        /// Reset and serialization delegate to the AppearanceObject's own Reset and
        /// ShouldSerialize; reading AppearanceLabel here creates it if needed.
        /// </summary>
        private void ResetAppearanceLabel() { AppearanceLabel.Reset(); }

        private bool ShouldSerializeAppearanceLabel() { return AppearanceLabel.ShouldSerialize(); }



        /// <summary>
        /// Content serialization makes the designer write the appearance's inner properties into
        /// the existing object, since the property has no setter.
        /// </summary>
        [

        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),

        DXCategory("Appearance"),

        ]

        public AppearanceObject AppearanceLabel {

            get {

                // Created lazily and subscribed only once, at creation, so later reads do not add
                // duplicate Changed handlers.
                if(labelAppearance == null) {

                    labelAppearance = new AppearanceObject();

                    labelAppearance.Changed += new EventHandler(OnAppearanceChanged);

                }

                return labelAppearance;

            }

        }

        /// <summary>
        /// Clears the cached small font before notifying, so the next SmallLabelFont read rebuilds
        /// it from the new label font.
        /// </summary>
        protected virtual void OnAppearanceChanged(object sender, EventArgs e) {

            this.smallLabelFont = null;

            OnChanged();

        }

        #endregion

        #region LineThickness

        [

        DefaultValue(1), DXCategory("Layout"),

        ]

        public int LineThickness {

            get { return lineThickness; }

            set {

                if(LineThickness == value) return;

                lineThickness = value;

                OnChanged();

            }

        }

        #endregion

        #region MinGridDelta

        [

        DefaultValue(50), DXCategory("Layout"),

        ]

        public int MinGridDelta {

            get { return minGridDelta; }

            set {

                if(MinGridDelta == value) return;

                minGridDelta = value;

                OnChanged();

            }

        }

        #endregion

        /// <summary>
        /// Overload for callers that need only the text. The Hour initializer is always replaced,
        /// because the other overload assigns the out parameter before doing anything else.
        /// </summary>
        protected internal virtual string GetLabelText(DateTime date, DateTimeFormatInfo info, DateTime? prevArg) {

            DateTimeRangeClientMeasureType actualScaleType = DateTimeRangeClientMeasureType.Hour;

            return GetLabelText(date, info, prevArg, out actualScaleType);

        }

        #region FormatString

        [

        DefaultValue(null), DXCategory("Format"),

        ]

        public string FormatString {

            get { return formatString; }

            set {

                if(FormatString == value) return;

                formatString = value;

                OnChanged();

            }

        }

        #endregion

        #region AllowAdaptiveTicks

        /// <summary>
        /// When on, GetCurrentMeasureScaleType decides per tick which of the format strings applies
        /// instead of always using Type.
        /// </summary>
        [

        DefaultValue(false), DXCategory("Behavior"),

        ]

        public bool AllowAdaptiveTicks {

            get { return allowAdaptiveTicks; }

            set {

                if(AllowAdaptiveTicks == value) return;

                allowAdaptiveTicks = value;

                OnChanged();

            }

        }

        #endregion

        /// <summary>
        /// Resolves the measure type for this tick, formats the date with that type's string,
        /// raises the owner's custom label text event and returns whatever text the handler left.
        /// For example, with adaptive ticks off and Type set to Month, a March tick is formatted
        /// with "MMM" and gives "Mar" under an English culture.
        /// </summary>
        protected internal string GetLabelText(DateTime date, DateTimeFormatInfo info, DateTime? prevArg, out DateTimeRangeClientMeasureType actualScaleType) {

            // Stays empty if the resolved type matches none of the five cases below; the owner's
            // handler still receives it and may supply text.
            string actualLabelText = string.Empty;

            actualScaleType = GetCurrentMeasureScaleType(date, info, prevArg, Type);

            switch(actualScaleType) {

                case DateTimeRangeClientMeasureType.Year:

                    actualLabelText = date.ToString(FormatStringYear);

                    break;

                case DateTimeRangeClientMeasureType.Week:

                    actualLabelText = date.ToString(FormatStringWeek);

                    break;

                case DateTimeRangeClientMeasureType.Month:

                    actualLabelText = date.ToString(FormatStringMonth);

                    break;

                case DateTimeRangeClientMeasureType.Day:

                    actualLabelText = date.ToString(FormatStringDay);

                    break;

                case DateTimeRangeClientMeasureType.Hour:

                    actualLabelText = date.ToString(FormatStringHour);

                    break;

            }

            // The handler sees the tick value, the previous tick and the default text, and may
            // replace Text; if it does not, the default text is returned.
            LabelTextEventArgs e = new LabelTextEventArgs() {

                Ruler = this,

                Value = date,

                Text = actualLabelText,

                PrevValue = prevArg

            };

            // Owner is used here without a null check, so label text can only be produced once the
            // ruler is attached to a client.
            Owner.RaiseCustomLabelText(e);

            return e.Text;

        }

        /// <summary>
        /// Returns the configured type unchanged unless AllowAdaptiveTicks is on. Otherwise the
        /// checks run from finest to coarsest, and each later match overwrites an earlier one, so
        /// the coarsest boundary the tick falls on wins. Each check is gated by comparing enum
        /// values numerically, so the result depends on the declared order of
        /// DateTimeRangeClientMeasureType. The examples below assume values ascending from Hour to
        /// Year.
        /// </summary>
        protected DateTimeRangeClientMeasureType GetCurrentMeasureScaleType(DateTime date, DateTimeFormatInfo info, DateTime? prevArg, DateTimeRangeClientMeasureType currentScaleType) {

            if(!AllowAdaptiveTicks)

                return currentScaleType;

            DateTimeRangeClientMeasureType actualMeasureType = currentScaleType;

            // Without a previous tick, boundaries are judged from the date alone: midnight, the
            // format info's first day of week, day 1 of a month, or January. For example, an Hour
            // ruler at midnight on 1 January passes the day, month and year checks and ends as
            // Year.
            if(!prevArg.HasValue) {

                if(date.Hour == 0 && currentScaleType <= DateTimeRangeClientMeasureType.Hour)

                    actualMeasureType = DateTimeRangeClientMeasureType.Day;

                if(date.DayOfWeek == info.FirstDayOfWeek && currentScaleType <= DateTimeRangeClientMeasureType.Day)

                    actualMeasureType = DateTimeRangeClientMeasureType.Week;

                if(date.Day == 1 && currentScaleType <= DateTimeRangeClientMeasureType.Week)

                    actualMeasureType = DateTimeRangeClientMeasureType.Month;

                // Only the month is tested here, not the day, so with no previous tick any January
                // date on a ruler at Month or finer resolves to Year.
                if(date.Month == 1 && currentScaleType <= DateTimeRangeClientMeasureType.Month)

                    actualMeasureType = DateTimeRangeClientMeasureType.Year;

            } else {

                // With a previous tick, a boundary is any change between the two dates in day of
                // month, week number, month or year. For example, a previous tick of 31 December
                // 23:00 and a date of 1 January 00:00 the next year on an Hour ruler change all
                // four, so the tick becomes Year.
                DateTime prev = prevArg.Value;

                if(date.Day != prev.Day && currentScaleType <= DateTimeRangeClientMeasureType.Hour) {

                    actualMeasureType = DateTimeRangeClientMeasureType.Day;

                }

                // Week numbers for both dates come from GetWeekOfYear under the same rule. Only
                // the numbers are compared, so week 53 followed by week 1 at a year end also
                // counts as a change.
                if(GetWeekOfYear(info, date) != GetWeekOfYear(info, prev) && currentScaleType <= DateTimeRangeClientMeasureType.Day) {

                    actualMeasureType = DateTimeRangeClientMeasureType.Week;

                }

                if(date.Month != prev.Month && currentScaleType <= DateTimeRangeClientMeasureType.Week) {

                    actualMeasureType = DateTimeRangeClientMeasureType.Month;

                }

                if(date.Year != prev.Year && currentScaleType <= DateTimeRangeClientMeasureType.Month) {

                    actualMeasureType = DateTimeRangeClientMeasureType.Year;

                }

            }

            return actualMeasureType;

        }

        /// <summary>
        /// Uses the current culture's calendar, but takes the week rule and first day of week from
        /// info. If info belongs to another culture, the two sources can differ.
        /// </summary>
        protected int GetWeekOfYear(DateTimeFormatInfo info, DateTime date) {

            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, info.CalendarWeekRule, info.FirstDayOfWeek);

        }

        #region FormatStringHour

        /// <summary>
        /// "hh" is the 12-hour clock without an AM/PM designator, so ticks at 01:00 and 13:00 are
        /// both labelled "01".
        /// </summary>
        [

        DefaultValue("hh"), DXCategory("Format"),

        ]

        public string FormatStringHour {

            get { return formatStringHour; }

            set {

                if(FormatStringHour == value) return;

                formatStringHour = value;

                OnChanged();

            }

        }

        #endregion

        #region FormatStringDay

        [

        DefaultValue("dd"), DXCategory("Format"),

        ]

        public string FormatStringDay {

            get { return formatStringDay; }

            set {

                if(FormatStringDay == value) return;

                formatStringDay = value;

                OnChanged();

            }

        }

        #endregion

        #region FormatStringWeek

        /// <summary>
        /// Week ticks default to the day number, the same as FormatStringDay, so week and day
        /// labels look alike until one of them is changed.
        /// </summary>
        [

        DefaultValue("dd"), DXCategory("Format"),

        ]

        public string FormatStringWeek {

            get { return formatStringWeek; }

            set {

                if(FormatStringWeek == value) return;

                formatStringWeek = value;

                OnChanged();

            }

        }

        #endregion

        #region FormatStringMonth

        [

        DefaultValue("MMM"), DXCategory("Format"),

        ]

        public string FormatStringMonth {

            get { return formatStringMonth; }

            set {

                if(FormatStringMonth == value) return;

                formatStringMonth = value;

                OnChanged();

            }

        }

        #endregion

        #region FormatStringYear

        /// <summary>
        /// The quoted backtick is emitted literally between the abbreviated month name and the
        /// two-digit year.
        /// </summary>
        [

        DefaultValue("MMM'`'yy"), DXCategory("Format"),

        ]

        public string FormatStringYear {

            get { return formatStringYear; }

            set {

                if(FormatStringYear == value) return;

                formatStringYear = value;

                OnChanged();

            }

        }

        #endregion

        /// <summary>
        /// Built in the label font's family with a size 2 smaller than AppearanceLabel.Font.Size,
        /// in regular style, so bold or italic is not carried over. A label font of size 2 or less
        /// gives a non-positive size, which the Font constructor rejects.
        /// </summary>
        protected internal Font SmallLabelFont {

            get {

                if(smallLabelFont == null)

                    smallLabelFont = new Font(AppearanceLabel.Font.FontFamily, AppearanceLabel.Font.Size - 2);

                return smallLabelFont;

            }

        }

        #region DrawSeparator

        [

        DefaultValue(DefaultBoolean.Default), DXCategory("Behavior"),

        ]

        public DefaultBoolean DrawSeparator {

            get { return drawSeparator; }

            set {

                if(DrawSeparator == value) return;

                drawSeparator = value;

                OnChanged();

            }

        }

        #endregion

        #region HorizontalIndent

        [

        DefaultValue(3), DXCategory("Layout"),

        ]

        public int HorizontalIndent {

            get { return horizontalIndent; }

            set {

                if(HorizontalIndent == value) return;

                horizontalIndent = value;

                OnChanged();

            }

        }

        #endregion

        #region MainRuler

        [

        DefaultValue(false), DXCategory("Behavior"),

        ]

        public bool MainRuler {

            get { return mainRuler; }

            set {

                if(MainRuler == value) return;

                mainRuler = value;

                OnChanged();

            }

        }

        #endregion

    }

}
