using System.Globalization;
using CYMENEX.Data.Mask;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// This class is used to specify current culture for the TimeSpan edit control
    /// </summary>
    public class TimeSpanCultureInfo : TimeSpanCultureInfoBase
    {
        /// <summary>
        /// Initializes a new instance of the TimeSpanCultureInfo class based on the current culture name
        /// corresponding to the Thread.CurrentThread.CurrentCulture.Name property
        /// </summary>
        public TimeSpanCultureInfo()
            : base(CultureInfo.CurrentCulture.Name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TimeSpanCultureInfo class based on the the culture specified by name
        /// </summary>
        /// <param name="name">A string, specifying the culture name</param>
        public TimeSpanCultureInfo(string name) : base(name) {}

        /// <summary>
        /// Initializes a new instance of the TimeSpanCultureInfo class corresponding to the specified culture and
        /// whether to use the current user's overrides to culture settings based on a string that specifies the culture
        /// and a Boolean value specifying whether to use the current user's overrides to culture settings from
        /// Regional and Language Options
        /// </summary>
        /// <param name="name">A string, specifying the culture name</param>
        /// <param name="useUserOverride">A Boolean value, specifying whether to use the current user's overrides to
        /// culture settings from Regional and Language Options in Control Panel</param>
        public TimeSpanCultureInfo(string name, bool useUserOverride) : base(name, useUserOverride) {}

        /// <summary>
        /// Initializes a new instance of the TimeSpanCultureInfo class corresponding to the specified culture
        /// identifier
        /// </summary>
        /// <param name="culture">A 32-bit integer that specifies the unique identifier of a country or region, or an
        /// integer that is a combination of a language identifier and a country/region identifier</param>
        public TimeSpanCultureInfo(int culture) : base(culture) {}

        /// <summary>
        /// Initializes a new instance of the TimeSpanCultureInfo class that is a culture-specific subclass of the
        /// switched culture identified by the specified identifier and uses the values from either the user or the
        /// operating system, depending on the specified value
        /// </summary>
        /// <param name="culture">An integer that specifies the unique identifier of a country or region, or an integer
        /// that is a combination of a language identifier and a country/region identifier</param>
        /// <param name="useUserOverride">A Boolean value, specifying whether to use the current user's preferences
        /// formats of the .NET Framework 1.x</param>
        public TimeSpanCultureInfo(int culture, bool useUserOverride) : base(culture, useUserOverride) {}

        /// <summary>
        /// Returns the unit label for one part of a time span. The value matters only for the full
        /// forms. The short forms ignore it and always use the same string. The text comes from
        /// Localizer.Active on every call, so a change of the active localizer shows in the next
        /// label without rebuilding this object.
        /// </summary>
        public override string GetStringLiteral(TimeSpanStringLiteralType type, long value)
        {
            switch (type)
            {
                // The full forms pick the singular or plural string through IsPlural.
                case TimeSpanStringLiteralType.Day:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanDaysLiteral
                            : StringId.TimeSpanDayLiteral);
                // The short form has a single string whatever the value, so 1 and 5 days get the
                // same abbreviation.
                case TimeSpanStringLiteralType.DayShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanDaysShort);
                case TimeSpanStringLiteralType.Hour:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanHoursLiteral
                            : StringId.TimeSpanHourLiteral);
                case TimeSpanStringLiteralType.HourShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanHoursShort);
                case TimeSpanStringLiteralType.Minute:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanMinutesLiteral
                            : StringId.TimeSpanMinuteLiteral);
                case TimeSpanStringLiteralType.MinuteShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanMinutesShort);
                case TimeSpanStringLiteralType.Second:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanSecondsLiteral
                            : StringId.TimeSpanSecondLiteral);
                case TimeSpanStringLiteralType.SecondShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanSecondsShort);
                case TimeSpanStringLiteralType.FractionalSecond:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanFractionalSecondsLiteral
                            : StringId.TimeSpanFractionalSecondLiteral);
                case TimeSpanStringLiteralType.FractionalSecondShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanFractionalSecondsShort);
                case TimeSpanStringLiteralType.Millisecond:
                    return
                        Localizer.Active.GetLocalizedString(IsPlural(value)
                            ? StringId.TimeSpanMillisecondsLiteral
                            : StringId.TimeSpanMillisecondLiteral);
                case TimeSpanStringLiteralType.MillisecondShort:
                    return Localizer.Active.GetLocalizedString(StringId.TimeSpanMillisecondsShort);
                // Any value that is not one of the listed members, such as a cast integer, throws
                // instead of returning an empty label.
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Decides singular or plural for the full-form labels. It is virtual so a subclass can
        /// apply another plural rule, since this one has only two forms.
        /// </summary>
        protected virtual bool IsPlural(long value)
        {
            // Zero counts as plural, and the sign is ignored, so 0 gives "days", 1 and -1 give
            // "day", and 2 or -5 give "days". long.MinValue makes Math.Abs throw
            // OverflowException.
            return System.Math.Abs(value) != 1;
        }
    }
}
