/*
 * Flag enums for table properties and pivot filter state. TablePropertiesMask uses all eight bits
 * of its byte; for example, HeaderRow | BandedRows is 18. The pivot enums use int.
 */
using System;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal
{
    [Flags]
    enum TablePropertiesMask : byte {
        None = 0,
        FilteredOrSorted = 1,
        HeaderRow = 2,
        TotalRow = 4,
        BandedColumns = 8,
        BandedRows = 16,
        FirstColumn = 32,
        LastColumn = 64,
        IsFilterEnabled = 128
    }

    [Flags]
    enum PivotTableFilterButtonType {
        None = 0,
        LabelFilter = 1,
        PageFilter = 2,
        RowFilter = 4,
    }

    [Flags]
    enum PivotFieldFilterState {
        None = 0,
        LabelFilter = 1,
        ValueFilter = 2,
        ItemFilter = 4
    }
}
