/*
 * Parses one sparkline record and adds it to the enclosing group within ReadCore itself. The first
 * formula in the header becomes the data range, and the top-left cell of the first range becomes
 * the position. The result goes into contentBuilder.SparklineCollection, which the group command
 * points at its own list in Initialize. If either step fails, the file is reported as invalid.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbSparklineCommand : XlsbCommandBase
    {
        public FRTHeader Header { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            Header = FRTHeader.FromStream(reader);
            ModelSparkline result = new ModelSparkline(contentBuilder.CurrentWorksheet);
            if (!TrySetDataRange(result, Header.Formulas.Elements[0].Formula.GetCommonFormat(), contentBuilder))
                contentBuilder.Importer.ThrowInvalidFile("Invalid data range formula");
            if (!TrySetPosition(result, Header.SquareRanges.Elements[0]))
                contentBuilder.Importer.ThrowInvalidFile("Invalid cell position");
            SparklineValidationHelper.ModifyExpressionFrom3D(result.Expression, contentBuilder.CurrentWorksheet);
            // This depends on SparklineCollection having been set by the group's Initialize before
            // this record is read.
            contentBuilder.SparklineCollection.AddCore(result);
        }
        /// <summary>
        /// Works like the group's TrySetDataRange: a null from BinaryToExpression means failure,
        /// and the sparkline is left unchanged.
        /// </summary>
        public static bool TrySetDataRange(ModelSparkline sparkline, byte[] data, XlsbContentBuilder contentBuilder)
        {
            ParsedExpression expression = contentBuilder.RPNContext.BinaryToExpression(data);
            if (expression != null)
            {
                sparkline.SetExpressionCore(expression);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Uses only the first raw range, and only its left column and top row. For a range with
        /// left column 2 and top row 4, the position is built as (2, 4). An invalid position
        /// returns false without being set.
        /// </summary>
        public bool TrySetPosition(ModelSparkline sparkline, FRTSqref sqref)
        {
            UncheckedRfx uncheckedRfx = sqref.Ranges.RawRanges[0];
            CellPosition position = new CellPosition(uncheckedRfx.LeftColumn, uncheckedRfx.TopRow);
            if (position.IsValid)
            {
                sparkline.SetPositionCore(position);
                return true;
            }
            return false;
        }
        protected override void WriteCore(BinaryWriter writer)
        {
            Header.Write(writer);
        }
        /// <summary>
        /// The size comes entirely from the header, which matches WriteCore, since it writes
        /// nothing else.
        /// </summary>
        protected override int GetSize()
        {
            return Header.GetSize();
        }
    }
}
