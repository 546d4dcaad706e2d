/*
 * Stores the argument of one chart point in four forms: text, number, DateTime and TimeSpan, with
 * a scale type recording which form was set last. Each setter fills its own nullable field and the
 * text, clears the other typed fields and sets the scale. Text input is parsed into the first
 * typed form that accepts it. Reads fall back to fixed defaults when a field is empty. The owning
 * series' scale, supplied by a subclass, decides which form is reported as the user argument and
 * which default text stands in for an empty argument.
 */
using System;
using System.Globalization;

namespace CYMENEX.Charts.Native
{
    public abstract class SeriesPointArgumentContainerBase : ISeriesPointArgument
    {
        /// <summary>
        /// The point that owns this argument; its Owner is the series whose scale type is read, and
        /// it may be null.
        /// </summary>
        private readonly ISeriesPoint seriesPoint;
        private string argument = string.Empty;
        private double? numericalArgument = null;
        private DateTime? dateTimeArgument = null;
        private TimeSpan? timeSpanArgument = null;
        private Scale argumentScaleType = Scale.Auto;
        /// <summary>
        /// The series axis scale that picks which typed form is exposed; subclasses choose the
        /// axis. It is read only after Series has been checked for null.
        /// </summary>
        protected abstract Scale SeriesArgumentScaleType { get; }
        protected ISeriesBase Series => seriesPoint?.Owner;
        protected object UserArgumentInternal
        {
            get
            {
                // Without a series, or when the series scale is not Numerical, DateTime or
                // TimeSpan, the text form from ActualArgument is returned instead.
                if (Series != null)
                    switch (SeriesArgumentScaleType)
                    {
                        case Scale.Numerical:
                            return NumericalArgument;
                        case Scale.DateTime:
                            return DateTimeArgument;
                        case Scale.TimeSpan:
                            return TimeSpanArgument;
                    }

                return ActualArgument;
            }
        }
        public string Argument
        {
            get
            {
                return argument;
            }
            set
            {
                SetQualitativeArgument(value);
            }
        }
        public double NumericalArgument
        {
            get
            {
                // An unset number reads as 0, the same value ActualArgument shows as text for a
                // numerical axis.
                return numericalArgument.HasValue ? numericalArgument.Value : 0;
            }
            set
            {
                SetNumericalArgument(value);
            }
        }
        public DateTime DateTimeArgument
        {
            get
            {
                // An unset date reads as today's date, so the value depends on the day it is read.
                return dateTimeArgument.HasValue ? dateTimeArgument.Value : DateTime.Today;
            }
            set
            {
                SetDateTimeArgument(value);
            }
        }
        public TimeSpan TimeSpanArgument
        {
            get
            {
                return timeSpanArgument.HasValue ? timeSpanArgument.Value : TimeSpan.Zero;
            }
            set
            {
                SetTimeSpanArgument(value);
            }
        }
        /// <summary>
        /// Gives a non-empty text when there is a series. Empty text is replaced by the default for
        /// the series scale: today's date in invariant format, the zero TimeSpan, or "0" for any
        /// other scale. With no series, empty text gives null.
        /// </summary>
        public string ActualArgument
        {
            get
            {
                if (!string.IsNullOrEmpty(argument))
                    return argument;
                if (Series == null)
                    return null;
                if (SeriesArgumentScaleType == Scale.DateTime)
                    return DateTime.Today.ToString(CultureInfo.InvariantCulture);
                if (SeriesArgumentScaleType == Scale.TimeSpan)
                    return TimeSpan.Zero.ToString();

                return "0";
            }
        }
        public Scale ArgumentScaleType => argumentScaleType;
        Scale ISeriesPointArgument.ArgumentScaleType => argumentScaleType;
        object ISeriesPointArgument.UserArgument => UserArgumentInternal;
        /// <summary>
        /// The interface's qualitative argument is the defaulted ActualArgument, not the raw
        /// Argument, so callers through the interface never see an empty string while a series is
        /// attached.
        /// </summary>
        string ISeriesPointArgument.QualitativeArgument => ActualArgument;
        double ISeriesPointArgument.NumericalArgument => NumericalArgument;
        DateTime ISeriesPointArgument.DateTimeArgument => DateTimeArgument;
        TimeSpan ISeriesPointArgument.TimeSpanArgument => TimeSpanArgument;
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint)
        {
            this.seriesPoint = seriesPoint;
        }
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint, double argument) : this(seriesPoint)
        {
            // Infinite numbers are ignored, which leaves the scale at Auto and the text empty. NaN
            // is not excluded.
            if (!double.IsInfinity(argument))
                SetNumericalArgument(argument);
        }
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint, DateTime argument) : this(seriesPoint)
        {
            SetDateTimeArgument(argument);
        }
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint, TimeSpan argument) : this(seriesPoint)
        {
            SetTimeSpanArgument(argument);
        }
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint, string argument) : this(seriesPoint)
        {
            SetQualitativeArgument(argument);
        }
        public SeriesPointArgumentContainerBase(ISeriesPoint seriesPoint, object argument) : this(seriesPoint)
        {
            SetArgument(argument);
        }
        private void ClearArguments()
        {
            argument = string.Empty;
            numericalArgument = null;
            dateTimeArgument = null;
            timeSpanArgument = null;
            argumentScaleType = Scale.Auto;
        }
        /// <summary>
        /// A null argument leaves everything unset. The exact runtime type is matched first
        /// (DateTime, then TimeSpan, then any type the helper treats as numeric), and any other
        /// type goes through its ToString text and is parsed like a string.
        /// </summary>
        private void SetArgument(object argument)
        {
            if (argument == null)
                return;

            var argumentType = argument.GetType();
            if (argumentType == typeof(DateTime))
                SetDateTimeArgument((DateTime)argument);
            else if (argumentType == typeof(TimeSpan))
                SetTimeSpanArgument((TimeSpan)argument);
            else if (PredefinedTypesHelper.IsNumericalType(argumentType))
                SetNumericalArgument(Convert.ToDouble(argument));
            else SetQualitativeArgument(argument.ToString());
        }
        private void SetNumericalArgument(double value)
        {
            numericalArgument = value;
            // The text is formatted with the invariant culture, so 1.5 becomes "1.5" whatever the
            // current culture is.
            argument = value.ToString(CultureInfo.InvariantCulture);
            dateTimeArgument = null;
            timeSpanArgument = null;
            argumentScaleType = Scale.Numerical;
        }
        private void SetDateTimeArgument(DateTime value)
        {
            dateTimeArgument = value;
            argument = value.ToString(CultureInfo.InvariantCulture);
            numericalArgument = null;
            timeSpanArgument = null;
            argumentScaleType = Scale.DateTime;
        }
        private void SetTimeSpanArgument(TimeSpan value)
        {
            timeSpanArgument = value;
            argument = value.ToString();
            numericalArgument = null;
            dateTimeArgument = null;
            argumentScaleType = Scale.TimeSpan;
        }
        private void SetQualitativeArgument(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                // Null or empty text resets every form and returns the scale to Auto.
                ClearArguments();
            }
            else
            {
                // A number is tried first, then a date, then a TimeSpan. Because of this order,
                // "2020" becomes numerical rather than a date, and a time-like string such as
                // "12:30" is accepted by DateTime.TryParse before the TimeSpan parse is reached.
                // Thousands separators are allowed, so "1,000" gives 1000.
                if (double.TryParse(argument, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var n))
                    SetNumericalArgument(n);
                else if (DateTime.TryParse(argument, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                    SetDateTimeArgument(result);
                else if (TimeSpan.TryParse(argument, out var t2))
                    SetTimeSpanArgument(t2);
                else
                    argumentScaleType = Scale.Qualitative;
                // The caller's original text replaces the formatted text written by the typed
                // setter. For example, "1,000" keeps that spelling even though the stored number
                // is 1000.
                this.argument = argument;
            }
        }
    }
}
