/*
 * Contract for a date owner: it exposes its null date, and parsing or formatting an edit value
 * returns a ConvertEditValueEventArgs.
 */
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Repository
{
    public interface IDateTimeOwner
    {
        object NullDate { get; }
        ConvertEditValueEventArgs DoParseEditValue(object value);
        ConvertEditValueEventArgs DoFormatEditValue(object value);
    }
}
