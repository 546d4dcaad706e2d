/*
 * Declares the Page Setup choices: the starting tab, the field layout order for report filters,
 * and bit flags recording which ranges failed.
 */
using System;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.TileLayout.Print;

namespace CYMENEX.SyvoRia.Forms {
    #region PageSetupFormInitialTabPage
    public enum PageSetupFormInitialTabPage {
        Page,
        Margins,
        HeaderFooter,
        Sheet,
        Chartsheet

    }
    #endregion

    #region FieldsReportFilterArea
    public enum FieldsReportFilterArea {
        DownThenOver,
        OverThenDown
    }
    #endregion

    #region PageSetupMultiSelectError
    /// <summary>
    /// Each error is one bit, so All combines them. All is 0x0003 here and 0x0007 in the invalid
    /// range flags below, where PrintArea adds 0x0001.
    /// </summary>
    [Flags]
    public enum PageSetupMultiSelectError {
        None = 0x0000,
        ColumnPrintTitle = 0x0001,
        RowPrintTitle = 0x0002,
        All = ColumnPrintTitle | RowPrintTitle
    }
    #endregion

    #region PageSetupInvalidRangeError
    [Flags]
    public enum PageSetupInvalidRangeError {
        None = 0x0000,
        PrintArea = 0x0001,
        ColumnPrintTitle = 0x0002,
        RowPrintTitle = 0x0004,
        All = PrintArea | ColumnPrintTitle | RowPrintTitle
    }
    #endregion

}
