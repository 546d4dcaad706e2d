/*
 * Flag set choosing which toolbar buttons a pivot grid filter popup shows.
 */
using CYMENEX.Utils;
using System;

namespace CYMENEX.XtraPivotGrid
{
    [Flags]
    public enum FilterPopupToolbarButtons {
        None = 0,
        ShowOnlyAvailableItems = 0x01,
        ShowNewValues = 0x02,
        IncrementalSearch = 0x04,
        MultiSelection = 0x08,
        RadioMode = 0x010,
        InvertFilter = 0x020,
        /// <summary>
        /// Combines all six flags above, so its value is 0x01+0x02+0x04+0x08+0x10+0x20 = 0x3F.
        /// </summary>
        All = ShowOnlyAvailableItems | ShowNewValues | IncrementalSearch | MultiSelection | RadioMode | InvertFilter
    }
}
