/*
 * Replaces every match of oldValue, ignoring case, with newValue: "Fill:#AB fill:#ab" with
 * "fill:#ab" → "X" gives "X X".
 */
using System;
using System.Text;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    internal static class StringExtensions
    {
        public static string ReplaceAll(this string @this, string oldValue, string newValue)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int start = 0;
            for (int index = @this.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase); index != -1; index = @this.IndexOf(oldValue, index, StringComparison.OrdinalIgnoreCase))
            {
                stringBuilder.Append(@this.Substring(start, index - start));
                stringBuilder.Append(newValue);
                // The search resumes after the match, so text inserted from newValue is never
                // searched again.
                index += oldValue.Length;
                start = index;
            }
            stringBuilder.Append(@this.Substring(start));
            return stringBuilder.ToString();
        }
    }
}
