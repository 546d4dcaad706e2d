/*
 * Reads and writes the header of a pivot filter list, which is a single 4-byte count. Nested
 * filter records are dispatched to XlsbBeginPivotFilterCommand until the end record closes the
 * list.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBeginPivotFiltersCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginPivotFilter, typeof(XlsbBeginPivotFilterCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotFilters, typeof(XlsbEndCommand)));
            return factory;
        }
        #region Properties
        public int FiltersCount { get; set; }
        #endregion
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // The count is stored only so that WriteCore can emit it again, and GetSize stays at 4
            // to match.
            FiltersCount = reader.ReadInt32();
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write(FiltersCount);
        }
        protected override int GetSize() {
            return 4;
        }
        /// <summary>
        /// Returns this instance for reuse, since it holds only the count that ReadCore overwrites.
        /// </summary>
        public override IXlsbCommand GetInstance() {
            return this;
        }
    }
}
