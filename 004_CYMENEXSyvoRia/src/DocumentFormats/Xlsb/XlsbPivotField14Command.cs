/*
 * Reads and writes a 12-byte record of extra pivot field settings and applies its fill-down-labels
 * flag to the builder's current pivot field.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using SR = CYMENEX.SyvoRia.Localization.SyvoRiaStringId;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbPivotField14Command : XlsbCommandBase {
        #region Properties
        public bool FillDownLabel { get; set; } //fFillDownLabels 
        public bool Ignorable { get; set; } //fIgnorable

        #endregion
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // The first 4 bytes are skipped on read and written back as zero, so their content
            // does not survive a round trip.
            reader.Seek(4, SeekOrigin.Current);
            FillDownLabel = reader.ReadInt32() != 0;
            // Any non-zero integer reads as true and is written back as 1. Ignorable is kept for
            // writing but is not applied to the field.
            Ignorable = reader.ReadInt32() != 0;
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            PivotField current = contentBuilder.CurrentPivotField;
            current.SetFillDownLabels(FillDownLabel);
            return XlsbCommandReturnCode.None;
        }
        public override IXlsbCommand GetInstance() {
            return this;
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write(0);
            writer.Write(FillDownLabel ? 1 : 0);
            writer.Write(Ignorable ? 1 : 0);
        }
        protected override int GetSize() {
            return 12;
        }
    }
}
