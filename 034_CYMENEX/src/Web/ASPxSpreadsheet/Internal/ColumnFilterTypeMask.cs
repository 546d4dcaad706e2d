/*
 * Bit flags for the data types in a filtered column, plus the kinds of autofilter button image.
 */
using System;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal
{
    /// <summary>
    /// The flags combine; for example, Text | Date is 5.
    /// </summary>
    [Flags]
    enum ColumnFilterTypeMask : byte
    {
        None = 0,
        Text = 1,
        Number = 2,
        Date = 4
    }

    /// <summary>
    /// These are not flags: the combined states have their own values, 5 and 6.
    /// </summary>
    enum AutoFilterImageType
    {
        None = 0,
        DropDown = 1,
        Filtered = 2,
        Ascending = 3,
        Descending = 4,
        FilteredAndAscending = 5,
        FilteredAndDescending = 6
    }
}
