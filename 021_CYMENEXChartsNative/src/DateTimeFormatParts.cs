/*
 * Pairs a DateTimeOptionsFormat value with a format string in an immutable value type.
 */
namespace CYMENEX.Charts.Native
{
    public struct DateTimeFormatParts
    {
        private readonly DateTimeOptionsFormat format;
        private readonly string formatString;
        public DateTimeOptionsFormat Format
        {
            get { return format; }
        }
        public string FormatString
        {
            get { return formatString; }
        }
        public DateTimeFormatParts(DateTimeOptionsFormat format, string formatString)
        {
            this.format = format;
            this.formatString = formatString;
        }
    }
}
