/*
 * Custom format providers for axis labels. Each type hands itself out as the ICustomFormatter and
 * formats only when called as that provider. An empty format gets a compact default; any other
 * format is applied through string.Format, falling back to the plain value if the format throws.
 */
using System;
using System.Globalization;

namespace CYMENEX.Charts.Native
{
    #region NumericLabelFormatter

    public  class NumericLabelFormatter : IFormatProvider, ICustomFormatter
    {
        #region IFormatProvider Members

        object IFormatProvider.GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        #endregion

        #region ICustomFormatter Members

        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
        {
			// Calls made through a different provider return null here.
			if (!ReferenceEquals(this, formatProvider))
				return null;
            // With no format, numbers use one decimal and a K, M or B suffix, for example 2500
            // gives "2.5K" and 3400000 gives "3.4M". Below 1000, and for values from 999999 up to
            // but not including 1000000 or from 999999999 up to 1000000000, the general "G" format
            // is used with no suffix.
            if (string.IsNullOrWhiteSpace(format))
            {
                double num = Convert.ToDouble(arg);
                string newFormat = "G";
                string mark = "";
                if (num >= 1000 && num < 999999)
                {
                    newFormat = "F1";
                    mark = "K";
                    num = num / 1000;
                }
                else if (num >= 1000000 && num < 999999999)
                {
                    newFormat = "F1";
                    mark = "M";
                    num = num / 1000000;
                }
                else if (num >= 1000000000)
                {
                    newFormat = "F1";
                    mark = "B";
                    num = num / 1000000000;
                }
                return num.ToString(newFormat, CultureInfo.InvariantCulture) + mark;
            }
            // The format is spliced into a composite format string. Any exception it raises is
            // caught, and the value is printed without a format.
            try
            {
                return string.Format("{0:" + format + "}", arg);
            }
            catch
            {
                return string.Format("{0}", arg);
            }
        }

        #endregion
    }

    #endregion

    #region TimeSpanLabelFormatterBase

    /// <summary>
    /// Base for time span label formatters; subclasses supply the grid alignment that selects the
    /// default format.
    /// </summary>
    public  abstract class TimeSpanLabelFormatterBase : IFormatProvider, ICustomFormatter
    {
        #region IFormatProvider Members

        object IFormatProvider.GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        #endregion

        #region ICustomFormatter Members

        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
        {
			if (!ReferenceEquals(this, formatProvider))
				return null;
            if (string.IsNullOrWhiteSpace(format))
            {
                // The argument is cast to TimeSpan. The switch has only a default branch, so every
                // alignment currently uses the "g" format.
                TimeSpan time = (TimeSpan)arg;
                switch (GridAlignment)
                {
                    default:
                        return time.ToString("g") ?? "";
                }
            }
            try
            {
                return string.Format("{0:" + format + "}", arg);
            }
            catch
            {
                return string.Format("{0}", arg);
            }
        }

        /// <summary>
        /// Alignment that the default-format switch inspects.
        /// </summary>
        protected  abstract TimeSpanGridAlignmentNative GridAlignment { get; }

        #endregion
    }

    #endregion
}
