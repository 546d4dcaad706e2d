/*
 * Wraps the list of pivot field records. It reads and writes a 4-byte field count, and its factory
 * dispatches each nested field record to XlsbBeginPivotFieldCommand until the end record. On
 * Execute it asks PivotGenerateItemsCommand to generate items for the current pivot table.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xls;
using SR = CYMENEX.SyvoRia.Localization.SyvoRiaStringId;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    class XlsbBeginPivotFieldsCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginPivotField, typeof(XlsbBeginPivotFieldCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotFields, typeof(XlsbEndCommand)));
            return factory;
        }
        #region Properties
        public int FieldsCount { get; set; }
        #endregion
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // FieldsCount is kept for writing back. The nested records are read through the
            // factory until the end record, not counted against this value.
            FieldsCount = reader.ReadInt32();
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            // Works on CurrentPivotTable, which must already be set on the builder.
            PivotGenerateItemsCommand command = new PivotGenerateItemsCommand(contentBuilder.CurrentPivotTable);
            command.GenerateItemsAfterImport();
            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write(FieldsCount);
        }
        protected override int GetSize() {
            return 4;
        }
        public override IXlsbCommand GetInstance() {
            return this;
        }
    }
}
