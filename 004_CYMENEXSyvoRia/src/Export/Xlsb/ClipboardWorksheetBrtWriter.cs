/*
 * Writes a worksheet's cells as XLSB records for the clipboard, overriding shared-string cells so
 * they are written as rich-string records filled from the shared string table.
 */
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;
using System.IO;
using System.Runtime.Versioning;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    [SupportedOSPlatform("windows")]
    public class ClipboardWorksheetBrtWriter : WorksheetBrtWriter {
        public ClipboardWorksheetBrtWriter(XlsbExporter exporter, BinaryWriter writer, Worksheet worksheet)
            : base(exporter, writer, worksheet) { }
        #region CellWriters

        protected internal override void WriteSharedStringCell(ICell cell) {
            // Cells whose value is not a shared string produce no record from this method.
            if (!cell.Value.IsSharedString)
                return;
            XlsbCellRStringCommand command = new XlsbCellRStringCommand();
            InitializeCommand(command, cell);
            command.RichString = new XlsbRichString();
            // Converts the shared string index with ToInt and copies that table entry into the new
            // rich string before the record is written.
            SetRichStringFromSharedTable(cell.Value.SharedStringIndexValue.ToInt(), command.RichString);
            WriteCommand(command);
        }
        #endregion
    }
}
