/*
 * Builds the clipboard link text that names a workbook file, a sheet and a range. The range is
 * written in R1C1 form using the culture's localized row and column letters. Build joins the
 * null-separated parts and hands the range to GetRangePart. GetRangePart switches the shared
 * formula context for the length of one ToString call and then restores it.
 */
using System;
using System.IO;
using System.Text;

namespace CYMENEX.SyvoRia.Model {
    using System.Globalization;
    using CYMENEX.Utils;

    public class ClipboardLinkBuilder {
        readonly string rcLetters;
        readonly string currentFileName;
        public ClipboardLinkBuilder(CultureInfo culture, string currentFileName) {
            Guard.ArgumentNotNull(culture, "culture");
            this.currentFileName = currentFileName;
            // The letters are fetched once per builder and upper-cased with invariant rules, so
            // their casing does not depend on the current culture.
            this.rcLetters = WorkbookDataContext.GetLocalizedRCLetters(culture).ToUpperInvariant();
        }

        // "Excel\0" + directory + "[" + file name + "]" + sheet name + "\0" + "R1C1:R2C2" + "\0\0"
        public string Build(CellRange range, WorkbookDataContext context) {
            Guard.ArgumentNotNull(range, "range");
            StringBuilder builder = new StringBuilder();
            string fileName = currentFileName;
            // Used when no current file name is given. It also stays in place if GetFileName
            // throws inside the try.
            string fileSystemFileName = "Book1";
            string directory = string.Empty;
            if (!string.IsNullOrEmpty(fileName)) {
                try {
                    fileSystemFileName = Path.GetFileName(fileName);
                    // The full path is resolved first, so a relative name still yields a
                    // directory. A trailing separator is then added so the bracketed file name
                    // follows it directly, for example a directory ending in Docs is written as
                    // Docs plus a separator and then [a.xlsx].
                    directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                    string separator = new string(Path.DirectorySeparatorChar, 1);
                    if (!string.IsNullOrEmpty(directory) && !directory.EndsWith(separator))
                        directory += separator;
                }
                catch {
                    // A path error drops only the directory, and the link still carries a file
                    // name.
                    directory = string.Empty;
                }
            }

            builder.Append("Excel\0");
            builder.Append(directory);
            builder.Append("[");
            builder.Append(fileSystemFileName);
            builder.Append("]");
            builder.Append(range.Worksheet.Name);
            builder.Append("\0");
            GetRangePart(range, builder, context);
            builder.Append("\0\0");
            return builder.ToString();
        }
        public void GetRangePart(CellRange relativeRange, StringBuilder builder, WorkbookDataContext context) {
            CellRange absoluteRange = (CellRange)relativeRange.GetWithModifiedPositionType(PositionType.Absolute);
            CellRange exportedRange = absoluteRange;
            // A range that covers the whole sheet as a column interval is written as the row
            // interval over the same rows.
            if (absoluteRange.IsWholeWorksheetRange() && absoluteRange.IsColumnRangeInterval()) {
                CellRange rowInterval = CellIntervalRange.CreateRowInterval(absoluteRange.Worksheet, absoluteRange.TopLeft.Row, absoluteRange.TopLeft.RowType, absoluteRange.BottomRight.Row, absoluteRange.BottomRight.RowType);
                exportedRange = rowInterval;
            }
            try {
                // Sets R1C1 style, the localized letters and a current cell of 0,0 for the
                // ToString call. The finally block pops them in reverse order, so the context is
                // restored even if formatting throws.
                context.PushUseR1C1(true);
                context.PushCurrentRCLetters(rcLetters);
                context.PushCurrentCell(0, 0);
                string stringRange = exportedRange.ToString(context);
                builder.Append(stringRange);
            }
            finally {
                context.PopCurrentCell();
                context.PopCurrentRCLetters();
                context.PopUseR1C1();
            }
        }
    }
}
