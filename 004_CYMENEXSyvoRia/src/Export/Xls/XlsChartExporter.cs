/*
 * Declares XLS chart export codes for how blank values are shown and which chart blocks have been
 * written.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Internal;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.SyvoRia.Import.Xls;

namespace CYMENEX.SyvoRia.Export.Xls {
    #region XlsExportDisplayBlankAs
    enum XlsExportDisplayBlankAs {
        None,
        Gap = 0x0067,
        Span = 0x0069
    }
    #endregion

    /// <summary>
    /// Each member is a single bit, so blocks combine with |. For example, Axis | Frame is 0x0024,
    /// and None (0) means no block has been written.
    /// </summary>
    [Flags]
    public enum XlsBlockWritten
    {
        None = 0x0000,
        AxisGroup = 0x0001,
        AttachedLabel = 0x0002,
        Axis = 0x0004,
        ChartGroup = 0x0008,
        DataTable = 0x0010,
        Frame = 0x0020,
        Legend = 0x0040,
        LegendException = 0x0080,
        Series = 0x0100,
        Chart = 0x0200,
        DataFormat = 0x0400,
        DropBar = 0x0800
    }
}
