/*
 * Reads and writes the header of a pivot field's item list, which is a 4-byte count. After it, the
 * factory dispatches item records to XlsbBeginPivotItemCommand until the end record closes the
 * list.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import;
using CYMENEX.SyvoRia.Import.Xlsb;
using SR = CYMENEX.SyvoRia.Localization.SyvoRiaStringId;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    class XlsbBeginPivotItemsCommand : XlsbBeginCommand {
        protected override XlsbCommandFactory CreateFactory() {
            XlsbCommandFactory factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtBeginPivotItem, typeof(XlsbBeginPivotItemCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandCode.BrtEndPivotItems, typeof(XlsbEndCommand)));
            return factory;
        }
        #region Properties
        public int ItemsCount { get; set; }
        #endregion
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            // ItemsCount is stored for writing back, and GetSize reports 4 to match.
            ItemsCount = reader.ReadInt32();
        }
        protected override void WriteCore(BinaryWriter writer) {
            writer.Write(ItemsCount);
        }
        protected override int GetSize() {
            return 4;
        }
        public override IXlsbCommand GetInstance() {
            return this;
        }
    }
}
