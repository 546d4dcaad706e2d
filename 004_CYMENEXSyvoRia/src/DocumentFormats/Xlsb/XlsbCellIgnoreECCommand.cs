/*
 * Reads, applies and writes the worksheet record that says which error-checking warnings to ignore
 * over a set of cell ranges. ReadCore unpacks nine flag bits and the range list. Execute turns
 * them into one IgnoredError that it adds to the current worksheet. WriteCore and GetSize produce
 * the same layout again: one flag byte, a second byte carrying one more flag, two padding bytes,
 * then the ranges.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbCellIgnoreECCommand : XlsbCommandBase
    {
        public bool CalcError { get; set; }
        public bool EmptyCellRef { get; set; }
        public bool NumStoredAsText { get; set; }
        public bool InconsistRange { get; set; }
        public bool InconsistFmla { get; set; }
        public bool TextDateInsuff { get; set; }
        public bool UnprotectedFormula { get; set; }
        public bool DataValidation { get; set; }
        public bool InconsistColumnFormula { get; set; }
        public UncheckedSqRfx Sqrfxu { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            // Bits 0x01 to 0x80 of the first byte each set one property. For example, 0x05 sets
            // CalcError and NumStoredAsText and clears the other six.
            byte flags = reader.ReadByte();
            CalcError = ((flags & 0x01) > 0);
            EmptyCellRef = ((flags & 0x02) > 0);
            NumStoredAsText = ((flags & 0x04) > 0);
            InconsistRange = ((flags & 0x08) > 0);
            InconsistFmla = ((flags & 0x10) > 0);
            TextDateInsuff = ((flags & 0x20) > 0);
            UnprotectedFormula = ((flags & 0x40) > 0);
            DataValidation = ((flags & 0x80) > 0);

            // Only bit 0x01 of the second byte is kept. The two bytes after it are skipped, so the
            // range list starts at offset 4, which matches the 4 in GetSize.
            flags = reader.ReadByte();
            InconsistColumnFormula = ((flags & 0x01) > 0);
            reader.Seek(2, SeekOrigin.Current);

            Sqrfxu = UncheckedSqRfx.FromStream(reader);
        }

        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            Worksheet worksheet = contentBuilder.CurrentWorksheet;
            CellRangeBase range = Sqrfxu.ToCellRangeBase(worksheet);
            IgnoredErrorCollection ignErrs = worksheet.IgnoredErrors;
            IgnoredError err = new IgnoredError(worksheet, range);
            // The setters run between BeginUpdate and EndUpdate, and the finally block ensures
            // EndUpdate runs even if a setter throws. Record names differ from model names:
            // CalcError feeds EvaluateToError, InconsistRange feeds FormulaRangeError, and
            // TextDateInsuff feeds TwoDigitTextYear.
            err.BeginUpdate();
            try
            {
                err.EmptyCellReferences = EmptyCellRef;
                err.EvaluateToError = CalcError;
                err.FormulaRangeError = InconsistRange;
                err.InconsistentFormula = InconsistFmla;
                err.InconsistentColumnFormula = InconsistColumnFormula;
                err.ListDataValidation = DataValidation;
                err.NumberAsText = NumStoredAsText;
                err.TwoDigitTextYear = TextDateInsuff;
                err.UnlockedFormula = UnprotectedFormula;
            }
            finally
            {
                err.EndUpdate();
            }

            // The entry is added only after EndUpdate, so the collection receives it with every
            // flag already set.
            worksheet.IgnoredErrors.AddCore(err);
            return XlsbCommandReturnCode.None;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            byte flags = 0;
            if (CalcError) flags |= 0x01;
            if (EmptyCellRef) flags |= 0x02;
            if (NumStoredAsText) flags |= 0x04;
            if (InconsistRange) flags |= 0x08;
            if (InconsistFmla) flags |= 0x10;
            if (TextDateInsuff) flags |= 0x20;
            if (UnprotectedFormula) flags |= 0x40;
            if (DataValidation) flags |= 0x80;
            writer.Write(flags);

            // Writes the second flag byte and two zero bytes. This mirrors the 1 + 1 + 2 bytes
            // that ReadCore consumes before the ranges.
            writer.Write(new byte[] { (InconsistColumnFormula ? (byte)0x01 : (byte)0x00), 0x00, 0x00 } );

            Sqrfxu.Write(writer);
        }

        protected override int GetSize()
        {
            // Four fixed bytes of flags and padding, plus the size the range list reports for
            // itself.
            return 4 + Sqrfxu.GetSize();
        }
    }
}
