/*
 * Extension methods that decide, for each part of a cell format, whether the value comes from the
 * format itself or from its style's format info. For a CellFormat, the format's own value is used
 * when its Apply flag for that part is set or when the style's matching Apply flag is clear;
 * otherwise the style's value is returned. Any other CellFormatBase returns its own value. Each
 * method checks only its own pair of flags, so border, fill, font, number format, alignment and
 * flags can each resolve to a different source.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export
{
    using System;

    internal static class CellFormatExportHelper
    {
        public static int GetActualBorderIndex(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            // Example: ApplyBorder false with the style's ApplyBorder true yields the style's
            // BorderIndex, while both false yields the cell's own BorderIndex.
            if(cellFormat != null)
                return (cellFormat.ApplyBorder || !cellFormat.Style.FormatInfo.ApplyBorder) ? cellFormat.BorderIndex : cellFormat.Style.FormatInfo.BorderIndex;

            return format.BorderIndex;
        }

        /// <summary>
        /// Returns the owning format object rather than an index, so callers read fill data from
        /// whichever object comes back.
        /// </summary>
        public static CellFormatBase GetActualFillOwner(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            if(cellFormat != null)
                return (cellFormat.ApplyFill || !cellFormat.Style.FormatInfo.ApplyFill) ? format : cellFormat.Style.FormatInfo;

            return format;
        }

        public static int GetActualFontIndex(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            if(cellFormat != null)
                return (cellFormat.ApplyFont || !cellFormat.Style.FormatInfo.ApplyFont) ? cellFormat.FontIndex : cellFormat.Style.FormatInfo.FontIndex;

            return format.FontIndex;
        }

        public static int GetActualNumberFormatIndex(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            if(cellFormat != null)
                return (cellFormat.ApplyNumberFormat || !cellFormat.Style.FormatInfo.ApplyNumberFormat) ? cellFormat.NumberFormatIndex : cellFormat.Style.FormatInfo.NumberFormatIndex;

            return format.NumberFormatIndex;
        }

        public static CellAlignmentInfo GetActualAlignment(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            if(cellFormat != null)
                return (cellFormat.ApplyAlignment || !cellFormat.Style.FormatInfo.ApplyAlignment) ? format.AlignmentInfo : cellFormat.Style.FormatInfo.AlignmentInfo;

            return format.AlignmentInfo;
        }

        public static CellFormatBaseFlags GetActualFormatFlags(this CellFormatBase format)
        {
            CellFormat cellFormat = format as CellFormat;
            // The protection flags decide which whole Flags value is returned.
            if(cellFormat != null)
                return (cellFormat.ApplyProtection || !cellFormat.Style.FormatInfo.ApplyProtection) ? format.Flags : cellFormat.Style.FormatInfo.Flags;

            return format.Flags;
        }
    }
}
